/*
 * Opens the register dialog to check that its machine code is sixteen uppercase hex digits, then
 * writes a bad serial to the licence file and checks that it is refused.
 */
using System.IO;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class RegisterTests
	{
		[Fact]
		public void DialogShowsMachineCodeAndWrongSerialIsRefused()
		{
			TestFolder.Reset();
			frmSoftwareRegisterNow f = new frmSoftwareRegisterNow();
			f.Show();
			Assert.Matches("^[0-9A-F]{16}$", TestFolder.Field<TextBox>(f, "txtMachine1").Text);
			f.Close();

			// 序列号只由0-9A-F组成，这个16位的一定不对
			File.WriteAllText("Files/ElririoBralatia.dll", "ABCDEFGHIJKLMNOP\r\n");
			Assert.False(Program.IsRegistered());
			// A refused serial leaves the file exactly as written.
			Assert.Equal("ABCDEFGHIJKLMNOP\r\n", File.ReadAllText("Files/ElririoBralatia.dll"));
		}
	}
}
