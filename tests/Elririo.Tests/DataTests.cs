/*
 * Tests the business classes directly against the reset database and, in the last theory, the
 * master-data windows built on them. Saves go through each class's Update method with a DataSet
 * taken from GetChanges. Results come back as message strings that give the action, success or
 * failure, and the row count. Card and log searches take a from/to range plus a flag. The failure
 * test covers a duplicate key, a locked settings file and a deleted database file.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Bralatia.Elririo.ElririoConfiguration;
using Xunit;

namespace Elririo.Tests
{
	public class DataTests
	{
		// Adds a row stamped like the forms' New button does and returns the changes the forms save.
		static DataSet Added(DataSet data, string table, params object[] columnsAndValues)
		{
			// columnsAndValues alternates column name and value, so ("ColorId", "C1", "ColorName",
			// "红") sets two columns; an odd count fails at i + 1.
			DataRow row = data.Tables[table].NewRow();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
				row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
			data.Tables[table].Rows.Add(row);
			// GetChanges takes every pending row in the set, not only this one, so a second call
			// on the same DataSet returns both added rows.
			return data.GetChanges();
		}

		static DataRow[] Find(DataSet data, string table, string filter)
		{
			return data.Tables[table].Select(filter);
		}

		[Fact]
		public void MasterDataSavedThroughTheBusinessClassesComesBack()
		{
			TestFolder.Reset();
			Colors colors = new Colors();
			Assert.Equal("插入成功，已插入1行。", colors.UpdateColors(Added(colors.GetColors(), "Elririo_Colors",
				"ColorId", "C1", "ColorName", "红", "Operator", "888888", "OperationTime", DateTime.Now)));
			DataSet saved = colors.GetColors();
			Assert.IsType<DateTime>(saved.Tables[0].Rows[0]["OperationTime"]);
			saved.Tables[0].Rows[0]["ColorName"] = "蓝";
			// Only the edited row is pending, hence the count of 1.
			Assert.Equal("更新成功，已更新1行。", colors.UpdateColors(saved.GetChanges()));
			Assert.Equal("蓝", colors.GetColors().Tables[0].Rows[0]["ColorName"]);

			Types types = new Types();
			types.UpdateTypes(Added(types.GetTypes(), "Elririo_Types", "TypeId", "T1", "TypeName", "踏板车"));
			Assert.Single(Find(types.GetTypes(), "Elririo_Types", "TypeName='踏板车'"));
			Products products = new Products();
			products.UpdateProducts(Added(products.GetProducts(), "Elririo_Products", "ProductId", "P1", "ProductName", "XY-1", "ProductAlias", "小鹰"));
			Assert.Single(Find(products.GetProducts(), "Elririo_Products", "ProductAlias='小鹰'"));
			Companys companys = new Companys();
			companys.UpdateCompanys(Added(companys.GetCompanys(), "Elririo_Companys", "CompanyId", "0002", "CompanyName", "分厂"));
			Assert.Single(Find(companys.GetCompanys(), "Elririo_Companys", "CompanyName='分厂'"));
			Employees employees = new Employees();
			employees.UpdateEmployees(Added(employees.GetEmployees(), "Elririo_Employees", "EmployeeId", "000001", "EmployeeName", "张三"));
			Assert.Single(Find(employees.GetEmployees("000001", ""), "Elririo_Employees", "EmployeeName='张三'"));

			DataSet deleting = colors.GetColors();
			// Delete only marks the row, so GetChanges carries it to UpdateColors as a deletion.
			deleting.Tables[0].Rows[0].Delete();
			Assert.Equal("删除成功，已删除1行。", colors.UpdateColors(deleting.GetChanges()));
			Assert.Empty(colors.GetColors().Tables[0].Rows);
		}

		[Fact]
		public void CardsAreFoundByProductNameAndByDateRange()
		{
			TestFolder.Reset();
			Cards cards = new Cards();
			DataSet data = cards.GetCards();
			Added(data, "Elririo_Cards", "CardId", "A1", "ProductName", "XY-1 电动车", "StartDate", new DateTime(2026, 3, 5, 14, 30, 0), "EmployeeId", "888888");
			// The result of the first Added was never saved, so this change set holds A1 and A2
			// and reports 2 inserted rows.
			Assert.Equal("插入成功，已插入2行。", cards.UpdateCards(Added(data, "Elririo_Cards",
				"CardId", "A2", "ProductName", "XY-2 摩托车", "StartDate", new DateTime(2026, 3, 6), "EmployeeId", "888888")));

			// With the flag true, the Now-to-Now range does not filter out A1, which is found by
			// part of its product name.
			DataTable byName = cards.GetCards("", "电动", "", "", "", "", DateTime.Now, DateTime.Now, true).Tables["Elririo_Cards"];
			Assert.Equal("A1", ((DataRow)Assert.Single(byName.Rows))["CardId"]);
			Assert.Equal("管理员", byName.Rows[0]["EmployeeName"]);
			Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), byName.Rows[0]["StartDate"]);
			// With the flag false the range counts: 18:00 to 23:00 on A1's day misses A1 at 14:30
			// and A2 at midnight, while running on to 9:00 the next day takes both.
			DataTable byDate = cards.GetCards("", "", "", "", "", "", new DateTime(2026, 3, 5, 18, 0, 0), new DateTime(2026, 3, 5, 23, 0, 0), false).Tables["Elririo_Cards"];
			Assert.Empty(byDate.Rows);
			byDate = cards.GetCards("", "", "", "", "", "", new DateTime(2026, 3, 5, 18, 0, 0), new DateTime(2026, 3, 6, 9, 0, 0), false).Tables["Elririo_Cards"];
			Assert.Equal(2, byDate.Rows.Count);
		}

		[Fact]
		public void LoginLogsAndCompanyStartDate()
		{
			TestFolder.Reset();
			Employees employees = new Employees();
			Assert.Single(employees.GetEmployeesByIdAndPassword("888888", "888888").Tables[0].Rows);
			Assert.Empty(employees.GetEmployeesByIdAndPassword("888888", "888889").Tables[0].Rows);

			Logs logs = new Logs();
			Assert.Equal("插入成功，已插入1行。", logs.InsertAnLog("登录系统", "888888", new DateTime(2026, 5, 1, 8, 0, 0)));
			logs.InsertAnLog("退出系统", "888888", new DateTime(2026, 5, 2, 8, 0, 0));
			DataTable found = logs.GetLogs(new DateTime(2026, 5, 1, 12, 0, 0), new DateTime(2026, 5, 2, 12, 0, 0), false).Tables[0];
			Assert.Equal("登录系统", ((DataRow)Assert.Single(found.Rows))["LogName"]);
			Assert.Equal(new DateTime(2026, 5, 1, 8, 0, 0), found.Rows[0]["OperationTime"]);
			// DeleteLogs clears both entries, so the search after it, with the flag true, finds
			// nothing.
			Assert.Equal("删除成功，已删除2行。", logs.DeleteLogs());
			Assert.Empty(logs.GetLogs(DateTime.Now, DateTime.Now, true).Tables[0].Rows);

			Companys companys = new Companys();
			// This call returns its own message wording, unlike the table updates.
			Assert.Equal("操作成功，影响的行数为1行。", companys.UpdateCompanyStartDate1(new DateTime(2027, 2, 3)));
			Assert.Equal(new DateTime(2027, 2, 3), companys.GetCompanys().Tables[0].Rows[0]["CompanyStartDate1"]);
		}

		[Fact]
		public void FailuresComeBackAsFailureMessages()
		{
			TestFolder.Reset();
			Colors colors = new Colors();
			colors.UpdateColors(Added(colors.GetColors(), "Elririo_Colors", "ColorId", "C1", "ColorName", "红"));
			// Reusing ColorId C1 makes the second insert fail, and the failure comes back as a
			// message instead of an exception.
			Assert.StartsWith("插入失败，已插入0行", colors.UpdateColors(Added(colors.GetColors(), "Elririo_Colors", "ColorId", "C1", "ColorName", "绿")));

			// Settings that cannot be written (the file held by another) are not taken as saved.
			ModuleSettings settings = ModuleConfig.GetSettings();
			// FileShare.None keeps the config file locked, so SaveSettings throws. The reads after
			// it check that the stored connection string is unchanged and that a save works once
			// the lock is gone.
			using (new FileStream("Config/Elririo.Config", FileMode.Open, FileAccess.Read, FileShare.None))
				Assert.Throws<IOException>(() => ModuleConfig.SaveSettings(settings));
			Assert.Equal(settings.ConnectionString, ModuleConfig.GetSettings().ConnectionString);
			ModuleConfig.SaveSettings(settings);
			Assert.Equal(settings.ConnectionString, ModuleConfig.GetSettings().ConnectionString);

			// With the database file gone, GetColors returns null and does not create a new file.
			File.Delete("Data/Elririo.mdb");
			Assert.Null(colors.GetColors());
			Assert.False(File.Exists("Data/Elririo.mdb"));
		}

		/// <summary>
		/// Each case gives the form, the name of its DataSet field, the table and its tool bar.
		/// frmCompanyInput has no tool bar, so its SELECT inserts nothing, the one row is the one
		/// already in the reset database, and the New step is skipped.
		/// </summary>
		[Theory]
		[InlineData("frmColorInput", "colors", "Elririo_Colors", "tbColorInput", "INSERT INTO Elririo_Colors VALUES ('C1', '红', '888888', '2026-01-01 00:00:00')")]
		[InlineData("frmTypeInput", "types", "Elririo_Types", "tbTypeInput", "INSERT INTO Elririo_Types VALUES ('T1', '踏板车', '888888', '2026-01-01 00:00:00')")]
		[InlineData("frmProductInput", "products", "Elririo_Products", "tbProductInput", "INSERT INTO Elririo_Products VALUES ('P1', 'XY-1', '小鹰', '888888', '2026-01-01 00:00:00')")]
		[InlineData("frmCompanyInput", "companys", "Elririo_Companys", null, "SELECT 1")]
		public void MasterDataWindowOpensWithItsRowsAndNewStampsTheEmployee(string form, string field, string table, string toolBar, string insert)
		{
			TestFolder.Reset();
			TestFolder.Scalar(insert);
			Assist assist = new Assist();
			assist.EmployeeId = "000009";
			frmMain main = new frmMain(assist);
			main.Show();
			// The form type is looked up by name in the client assembly and built with its
			// (frmMain, Assist) constructor.
			Form f = (Form)Activator.CreateInstance(typeof(frmMain).Assembly.GetType("Bralatia.Elririo.ElririoClient." + form), main, assist);
			f.Show();
			DataTable rows = TestFolder.Field<DataSet>(f, field).Tables[table];
			Assert.Single(rows.Rows);
			if (toolBar != null)
			{
				// Button 0 adds a second row whose Operator is the window's employee id, 000009
				// here.
				TestFolder.ClickToolBar(f, toolBar, 0);
				Assert.Equal(2, rows.Rows.Count);
				Assert.Equal("000009", rows.Rows[1]["Operator"]);
			}
			f.Dispose();
			main.Dispose();
		}
	}
}
