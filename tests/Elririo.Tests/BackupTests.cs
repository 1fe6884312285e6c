/*
 * Drives backup restore and start-date conversion through real forms opened over a main window.
 * The restore tests call the load window's Restore by name and read the message it returns, where
 * an empty string counts as success. The conversion test answers the frmConvert dialog from a
 * WhenShown handler that is registered before the click that opens it. One static Assist is shared
 * by all three tests, and OpenMain sets its employee id each time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class BackupTests
	{
		static Assist assist = new Assist();

		static frmMain OpenMain()
		{
			assist.EmployeeId = "888888";
			frmMain main = new frmMain(assist);
			main.Show();
			return main;
		}

		[Fact]
		public void RestorePutsBackTheBackup()
		{
			TestFolder.Reset();
			using (frmMain main = OpenMain())
			{
				frmLoad load = new frmLoad(main, assist);
				load.Show();
				Assert.False(main.Menu.MenuItems[0].Enabled);
				// the backup as frmBackup's handler makes it
				File.Copy("Data/Elririo.mdb", "Data/Backup/Elririo.mdb", true);
				// This row is added after the copy was taken, so a restore that really puts the
				// file back removes it.
				TestFolder.Scalar("INSERT INTO Elririo_Colors (ColorId, ColorName) VALUES ('T1', '测试色')");
				Assert.Equal("", TestFolder.Call(load, "Restore"));
				Assert.Equal(0L, Convert.ToInt64(TestFolder.Scalar("SELECT COUNT(*) FROM Elririo_Colors WHERE ColorId = 'T1'")));
				TestFolder.ClickToolBar(load, "tbLoad", 1);
				Assert.True(main.Menu.MenuItems[0].Enabled);
			}
		}

		[Fact]
		public void RestoreWithoutBackupSaysSo()
		{
			TestFolder.Reset();
			using (frmMain main = OpenMain())
			using (frmLoad load = new frmLoad(main, assist))
			{
				load.Show();
				Assert.Equal("备份文件找不到！", TestFolder.Call(load, "Restore"));
			}
		}

		[Fact]
		public void ConvertSetsTheCompanyStartDate()
		{
			TestFolder.Reset();
			using (frmMain main = OpenMain())
			using (frmCompanyInput company = new frmCompanyInput(main, assist))
			{
				company.Show();
				string message = null;
				TestFolder.WhenShown<frmConvert>(f =>
				{
					// The 15:30 time is set on purpose, because the value read back below must
					// carry only the date.
					TestFolder.Field<DateTimePicker>(f, "dtpCompanyStartDate1").Value = new DateTime(2027, 3, 1, 15, 30, 0);
					message = (string)TestFolder.Call(f, "ConvertStartDate");
				});
				TestFolder.Call(company, "btnConvert_Click", null, EventArgs.Empty);
				Assert.DoesNotContain("失败", message);
				Assert.Equal(new DateTime(2027, 3, 1), Convert.ToDateTime(TestFolder.Scalar("SELECT CompanyStartDate1 FROM Elririo_Companys")));
			}
		}
	}
}
