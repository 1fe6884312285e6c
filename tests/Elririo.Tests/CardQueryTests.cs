/*
 * Runs one card search from start to finish: a product-name filter, tool bar navigation, the
 * detail opened by a double-click, and the reset. Button 0 searches and is then disabled, 5 moves
 * to the last row, 2 goes back to the first, and 1 clears the filter and enables search again.
 */
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class CardQueryTests
	{
		[Fact]
		public void SearchNavigateAndDoubleClickOpensTheDetail()
		{
			TestFolder.Reset();
			// Even i gets XY-1 and odd i gets ZZ-9, so "XY" matches 10 of the 20 cards. The id is
			// C plus two digits, and the day of the month is i.
			for (int i = 1; i <= 20; i++)
				TestFolder.Scalar("INSERT INTO Elririo_Cards VALUES ('C" + i.ToString("00") + "', '" + (i % 2 == 0 ? "XY-1" : "ZZ-9")
					+ "', '红', '踏板车', 'F" + i + "', 'E" + i + "', '2026-03-" + i.ToString("00") + " 00:00:00', '888888', '')");
			Assist assist = new Assist();
			frmMain main = new frmMain(assist);
			main.Show();
			frmCardQuery query = new frmCardQuery(main, assist);
			query.Show();
			TestFolder.Field<TextBox>(query, "txtProductName").Text = "XY";
			TestFolder.ClickToolBar(query, "tbCardQuery", 0);
			DataGrid grid = TestFolder.Field<DataGrid>(query, "dgCardQuery");
			Assert.Equal("第1/10张合格证", TestFolder.Field<TextBox>(query, "txtNavigation").Text);
			Assert.False(TestFolder.Field<ToolBar>(query, "tbCardQuery").Buttons[0].Enabled);

			TestFolder.ClickToolBar(query, "tbCardQuery", 5);
			Assert.Equal(9, grid.CurrentCell.RowNumber);
			Assert.Equal("第10/10张合格证", TestFolder.Field<TextBox>(query, "txtNavigation").Text);
			TestFolder.ClickToolBar(query, "tbCardQuery", 2);
			Assert.Equal(0, grid.CurrentCell.RowNumber);

			string shown = null;
			TestFolder.WhenShown<frmCardQueryDetail>(detail => shown = TestFolder.Field<TextBox>(detail, "txtCardId").Text
				+ " " + TestFolder.Field<TextBox>(detail, "txtEmployeeName").Text + " " + TestFolder.Field<TextBox>(detail, "txtStartDate").Text);
			TestFolder.Call(query, "dgCardQuery_DoubleClick", null, null);
			// C02 is the first even card, employee 888888 is shown by name, and the date is shown
			// without its time.
			Assert.Equal("C02 管理员 2026-03-02", shown);

			TestFolder.ClickToolBar(query, "tbCardQuery", 1);
			Assert.True(TestFolder.Field<ToolBar>(query, "tbCardQuery").Buttons[0].Enabled);
			Assert.Equal("", TestFolder.Field<TextBox>(query, "txtProductName").Text);
			query.Dispose();
		}
	}
}
