/*
 * Covers start-up: the licence check on a fresh folder, the login routine called through
 * reflection, and every menu window opening and closing again. Each test begins with Reset, so
 * earlier writes are gone.
 */
using System.Linq;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class StartTests
	{
		[Fact]
		public void LicenceCheckRefusesAnUnregisteredMachine()
		{
			TestFolder.Reset();
			Assert.False(Program.IsRegistered());
		}

		[Fact]
		public void LoginFillsTheAssistAndRefusesWrongOrEmptyIds()
		{
			TestFolder.Reset();
			using (frmLogin login = new frmLogin())
			{
				// Login returns an error text on failure and an empty string on success, and only
				// success fills Assist.
				Assert.Equal("请输入用户代号！", TestFolder.Call(login, "Login", "", "888888"));
				Assert.Equal("用户代号或口令错误！", TestFolder.Call(login, "Login", "888888", "wrong"));
				Assert.Null(login.Assist);
				Assert.Equal("", TestFolder.Call(login, "Login", "888888", "888888"));
				Assert.Equal("888888", login.Assist.EmployeeId);
				Assert.Equal("祥云电动车", login.Assist.CompanyReportHeader);
				Assert.Equal(120, login.Assist.PrintsSetting.PrintLeft1);
			}
		}

		[Fact]
		public void EveryMenuWindowOpensAndItsExitTurnsTheMenuBackOn()
		{
			TestFolder.Reset();
			Assist assist = new Assist();
			assist.EmployeeId = "888888";
			frmMain main = new frmMain(assist);
			main.Show();
			foreach (string item in new[] { "menuItemCardInput", "menuItemCardQuery", "menuItemCardPrintSetup", "menuItemInfoCompany",
				"menuItemInfoColor", "menuItemInfoType", "menuItemInfoProduct", "menuItemInfoEmployeeInput", "menuItemInfoEmployeeQuery",
				"menuItemSystemPassword", "menuItemSystemLog", "menuItemSystemBackup", "menuItemSystemRestore", "menuItemHelpAbout" })
			{
				TestFolder.Field<MenuItem>(main, item).PerformClick();
				// Exactly one visible child must exist after each click; Single throws if a window
				// from the previous item is still open.
				Form child = main.MdiChildren.Single(f => f.Visible);
				Assert.False(main.Menu.MenuItems[0].Enabled, item);
				ToolBar bar = child.Controls.OfType<ToolBar>().SingleOrDefault();
				// A window with a toolbar exits through its last button, and any other through its
				// btnExit_Click handler with null arguments.
				if (bar != null)
					TestFolder.ClickToolBar(child, bar.Name, bar.Buttons.Count - 1);
				else
					TestFolder.Call(child, "btnExit_Click", null, null);
				// The item name is the assertion message, so a failure tells which window left a
				// menu disabled.
				Assert.True(main.Menu.MenuItems.Cast<MenuItem>().All(m => m.Enabled), item);
				Assert.False(child.Visible, item);
			}
		}
	}
}
