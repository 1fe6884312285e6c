/*
 * Covers employees through their windows and the login check. An employee added in the grid logs
 * in with the initial password, part of a name finds its employee, and password changes are either
 * taken or refused. Login opens a throwaway frmLogin and calls its Login by name, and an empty
 * string means the id and password were accepted.
 */
using System.Data;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class EmployeeTests
	{
		static string Login(string id, string password)
		{
			using (frmLogin login = new frmLogin())
				return (string)TestFolder.Call(login, "Login", id, password);
		}

		[Fact]
		public void AddedEmployeeLogsInWithInitialPassword()
		{
			TestFolder.Reset();
			Assist assist = new Assist { EmployeeId = "888888" };
			using (frmMain main = new frmMain(assist))
			{
				main.Show();
				frmEmployeeInput f = new frmEmployeeInput(main, assist);
				f.Show();
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 0);
				DataGrid dg = TestFolder.Field<DataGrid>(f, "dgEmployeeInput");
				// Row 1 is the new row after the existing 888888 employee; column 0 takes the id
				// and column 1 the name.
				dg[1, 0] = "zhang";
				dg[1, 1] = "张小三";
				TestFolder.Call(f, "MoveCurrencyCell");
				Assert.DoesNotContain("失败", (string)TestFolder.Call(f, "Save"));
				f.Dispose();
			}
			Assert.Equal("张小三", TestFolder.Scalar("SELECT EmployeeName FROM Elririo_Employees WHERE EmployeeId='zhang'"));
			// No password was typed for the new employee, yet 888888 is accepted.
			Assert.Equal("", Login("zhang", "888888"));
		}

		[Fact]
		public void QueryFindsEmployeeByPartOfName()
		{
			TestFolder.Reset();
			TestFolder.Scalar("INSERT INTO Elririo_Employees VALUES ('zhang', '张小三', '', '', '888888', '2026-01-01 00:00:00')");
			Assist assist = new Assist { EmployeeId = "888888" };
			using (frmMain main = new frmMain(assist))
			{
				main.Show();
				frmEmployeeQuery f = new frmEmployeeQuery(main, assist);
				f.Show();
				// 小 is the middle character of 张小三, so the query matches inside the name, not only
				// at its start.
				TestFolder.Field<TextBox>(f, "txtEmployeeName").Text = "小";
				TestFolder.ClickToolBar(f, "tbEmployeeQuery", 0);
				DataTable found = TestFolder.Field<DataSet>(f, "employees").Tables["Elririo_Employees"];
				Assert.Equal(1, found.Rows.Count);
				Assert.Equal("zhang", found.Rows[0]["EmployeeId"]);
				f.Dispose();
			}
		}

		[Fact]
		public void ChangedPasswordLogsInWithNewPasswordOnly()
		{
			TestFolder.Reset();
			Assist assist = new Assist { EmployeeId = "888888" };
			using (frmMain main = new frmMain(assist))
			{
				main.Show();
				frmPassword f = new frmPassword(main, assist);
				f.Show();
				// The arguments are the old password, the new one and its repeat.
				Assert.DoesNotContain("失败", (string)TestFolder.Call(f, "ChangePassword", "888888", "abc123", "abc123"));
				f.Dispose();
			}
			Assert.Equal("", Login("888888", "abc123"));
			Assert.NotEqual("", Login("888888", "888888"));
		}

		[Fact]
		public void PasswordChangeRefusals()
		{
			TestFolder.Reset();
			Assist assist = new Assist { EmployeeId = "888888" };
			using (frmMain main = new frmMain(assist))
			using (frmPassword f = new frmPassword(main, assist))
			{
				// An empty new password, a repeat that differs and a wrong old password are each
				// refused, and the old password still works afterwards.
				Assert.Contains("失败", (string)TestFolder.Call(f, "ChangePassword", "888888", "", ""));
				Assert.Contains("失败", (string)TestFolder.Call(f, "ChangePassword", "888888", "abc123", "abc124"));
				Assert.Contains("失败", (string)TestFolder.Call(f, "ChangePassword", "wrong", "abc123", "abc123"));
			}
			Assert.Equal("", Login("888888", "888888"));
		}
	}
}
