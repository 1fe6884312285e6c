using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	/// <summary>The editable grids (colours, frame types, product models, employees) used as a person does under Mono.</summary>
	public class GridTests
	{
		static TextBox EditBox(DataGrid grid, int column)
		{
			return ((DataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles[column]).TextBox;
		}

		// Typing into the current cell: its edit box takes the text.
		static void Type(DataGrid grid, int column, string text)
		{
			EditBox(grid, column).Text = text;
		}

		// The Tab key as the edit box gets it: the key (the grid moves to the next cell), then its character.
		static void Tab(DataGrid grid, int column)
		{
			TextBox box = EditBox(grid, column);
			foreach (int message in new[] { 0x100, 0x102 })
				TestFolder.Call(box, "ProcessKeyMessage", Message.Create(box.Handle, message, (IntPtr)Keys.Tab, IntPtr.Zero));
		}

		// 新增 keys a row by the time to the second and one random digit (Assist.GetPrimaryKeyByDate), so two rows
		// added within one second may share a key; a person takes longer than that between two rows.
		static void NextSecond()
		{
			int second = DateTime.Now.Second;
			while (DateTime.Now.Second == second)
				System.Threading.Thread.Sleep(20);
		}

		[Theory]
		[InlineData("frmColorInput", "ColorName", "Elririo_Colors")]
		[InlineData("frmTypeInput", "TypeName", "Elririo_Types")]
		[InlineData("frmProductInput", "ProductName", "Elririo_Products")]
		public void FirstRowsOfAnEmptyTableAreTypedSavedAndTheLastOneDeleted(string form, string name, string table)
		{
			TestFolder.Reset();
			Assist assist = new Assist { EmployeeId = "888888" };
			string kind = form.Substring(3, form.Length - 8);
			using (frmMain main = new frmMain(assist))
			{
				main.Show();
				Form f = (Form)Activator.CreateInstance(typeof(frmMain).Assembly.GetType("Bralatia.Elririo.ElririoClient." + form), main, assist);
				f.Show();
				DataGrid grid = TestFolder.Field<DataGrid>(f, "dg" + kind + "Input");
				List<string> shown = TestFolder.CloseMessageBoxes();
				foreach (string typed in new[] { "甲", "乙" })
				{
					NextSecond();
					TestFolder.ClickToolBar(f, "tb" + kind + "Input", 0);
					Type(grid, 1, typed);
				}
				TestFolder.ClickToolBar(f, "tb" + kind + "Input", 2);
				Assert.Equal("甲,乙", TestFolder.Scalar("SELECT group_concat(" + name + ") FROM " + table));

				// The last row picked by its header, 删除, a click in another row, then 保存.
				TestFolder.ClickGrid(grid, 1, true);
				TestFolder.ClickToolBar(f, "tb" + kind + "Input", 1);
				TestFolder.ClickGrid(grid, 0, false);
				TestFolder.ClickToolBar(f, "tb" + kind + "Input", 2);
				Assert.Equal("甲", TestFolder.Scalar("SELECT group_concat(" + name + ") FROM " + table));

				// 取消 shows the restored name, not the typed one.
				grid.CurrentCell = new DataGridCell(0, 1);
				Type(grid, 1, "丙");
				TestFolder.ClickToolBar(f, "tb" + kind + "Input", 3);
				Assert.Equal("甲", EditBox(grid, 1).Visible ? EditBox(grid, 1).Text : grid[0, 1]);
				Assert.Equal(new[] { "提示: 插入成功，已插入2行。", "提示: 删除成功，已删除1行。" }, shown);
				f.Dispose();
			}
		}

		[Fact]
		public void EmployeesTypedWithTabAreAddedAndOtherRowsKept()
		{
			TestFolder.Reset();
			Assist assist = new Assist { EmployeeId = "888888" };
			using (frmMain main = new frmMain(assist))
			{
				main.Show();
				frmEmployeeInput f = new frmEmployeeInput(main, assist);
				f.Show();
				DataGrid grid = TestFolder.Field<DataGrid>(f, "dgEmployeeInput");
				List<string> shown = TestFolder.CloseMessageBoxes();
				foreach (string[] employee in new[] { new[] { "1001", "张三" }, new[] { "1002", "李四" } })
				{
					TestFolder.ClickToolBar(f, "tbEmployeeInput", 0);
					Type(grid, 0, employee[0]);
					Tab(grid, 0);
					Type(grid, 1, employee[1]);
				}
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 2);
				Assert.Equal(new[] { "提示: 插入成功，已插入2行。" }, shown);
				Assert.Equal("1001 张三,1002 李四,888888 管理员", TestFolder.Scalar(
					"SELECT group_concat(EmployeeId || ' ' || EmployeeName) FROM (SELECT * FROM Elririo_Employees ORDER BY EmployeeId)"));

				// 取消 of a new row picked by its header leaves the cursor on a row that is there, the grid takes
				// clicks, and 退出 shows no error.
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 0);
				Type(grid, 0, "1003");
				TestFolder.ClickGrid(grid, 3, true);
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 3);
				TestFolder.ClickGrid(grid, 0, false);
				Assert.Equal("第1/3个员工", TestFolder.Field<TextBox>(f, "txtNavigation").Text);

				// A new row repeating a stored ID, refused by 保存, then picked by its header and deleted: the stored
				// row stays.
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 0);
				Type(grid, 0, "1002");
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 2);
				TestFolder.ClickGrid(grid, 3, true);
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 1);
				Assert.Equal("1002 李四", grid[2, 0] + " " + grid[2, 1]);
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 2);
				Assert.Equal("1001 张三,1002 李四,888888 管理员", TestFolder.Scalar(
					"SELECT group_concat(EmployeeId || ' ' || EmployeeName) FROM (SELECT * FROM Elririo_Employees ORDER BY EmployeeId)"));
				TestFolder.ClickToolBar(f, "tbEmployeeInput", 4);
				Assert.Equal(2, shown.Count);
				Assert.True(f.IsDisposed);
			}
		}
	}
}
