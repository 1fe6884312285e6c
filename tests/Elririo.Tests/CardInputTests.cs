using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class CardInputTests
	{
		static Assist Start()
		{
			TestFolder.Reset();
			TestFolder.Scalar("INSERT INTO Elririo_Products (ProductId, ProductName) VALUES ('1', 'TDR-8');" +
				"INSERT INTO Elririo_Colors (ColorId, ColorName) VALUES ('1', '银灰');" +
				"INSERT INTO Elririo_Types (TypeId, TypeName) VALUES ('1', '22寸')");
			Assist assist = new Assist();
			assist.EmployeeId = "888888";
			return assist;
		}

		// Chooses the first name in the picker that opens next, as a click on 确定 does.
		static void Pick<T>() where T : Form
		{
			TestFolder.WhenShown<T>(p =>
			{
				p.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
				TestFolder.Call(p, "btnOK_Click", null, EventArgs.Empty);
			});
		}

		static string Save(frmCardInput f)
		{
			Assert.True((bool)TestFolder.Call(f, "CheckChanged"));
			return (string)TestFolder.Call(f, "SaveCards");
		}

		[Fact]
		public void NewCardWithPickedNamesIsSavedAndFoundByTheQuery()
		{
			Assist assist = Start();
			var main = new frmMain(assist);
			main.Show();
			var f = new frmCardInput(main, assist);
			f.Show();
			string before = DateTime.Now.ToString("yyMMddHHmmss");
			TestFolder.ClickToolBar(f, "tbCardInput", 0);
			Pick<frmCardInputProduct>();
			TestFolder.Call(f, "btnProductSearch_Click", null, EventArgs.Empty);
			Pick<frmCardInputColor>();
			TestFolder.Call(f, "btnColorSearch_Click", null, EventArgs.Empty);
			Pick<frmCardInputType>();
			TestFolder.Call(f, "btnTypeSearch_Click", null, EventArgs.Empty);
			TestFolder.Field<TextBox>(f, "txtFrameId").Text = "F-001";
			Assert.DoesNotContain("失败", Save(f));
			Assert.Equal("", frmCardQuery.productName + frmCardQuery.colorName + frmCardQuery.typeName);

			DataSet cards = new Cards().GetCards("", "TDR", "银灰", "22寸", "F-001", "", DateTime.Now, DateTime.Now.AddDays(1), false);
			DataRow card = cards.Tables["Elririo_Cards"].Rows[0];
			Assert.Equal(13, card["CardId"].ToString().Length);
			// The key is the time of 新增 on the 24-hour clock, then one digit.
			Assert.InRange(card["CardId"].ToString().Substring(0, 12), before, DateTime.Now.ToString("yyMMddHHmmss"));
			Assert.Equal("管理员", card["EmployeeName"]);
			Assert.Equal(DateTime.Today, Convert.ToDateTime(card["StartDate"]));
			f.Dispose();
			main.Dispose();
		}

		[Fact]
		public void SecondCardIsAddedThenDeleted()
		{
			Assist assist = Start();
			TestFolder.Scalar("INSERT INTO Elririo_Cards (CardId, FrameId, StartDate) VALUES ('0000000000001', 'F-001', '2026-01-01 00:00:00')");
			var main = new frmMain(assist);
			main.Show();
			var f = new frmCardInput(main, assist);
			f.Show();
			Assert.Equal("第1/1张合格证", TestFolder.Field<TextBox>(f, "txtNavigation").Text);
			TestFolder.ClickToolBar(f, "tbCardInput", 0);
			TestFolder.Field<TextBox>(f, "txtFrameId").Text = "F-002";
			Assert.DoesNotContain("失败", Save(f));
			Assert.Equal(2L, TestFolder.Scalar("SELECT COUNT(*) FROM Elririo_Cards"));

			TestFolder.ClickToolBar(f, "tbCardInput", 1);
			Assert.DoesNotContain("失败", Save(f));
			Assert.Equal("0000000000001", TestFolder.Scalar("SELECT group_concat(CardId) FROM Elririo_Cards"));

			// 取消 puts the saved value back in the box, and nothing is left to save.
			TestFolder.Field<TextBox>(f, "txtFrameId").Text = "F-009";
			TestFolder.ClickToolBar(f, "tbCardInput", 3);
			Assert.Equal("F-001", TestFolder.Field<TextBox>(f, "txtFrameId").Text);
			Assert.False((bool)TestFolder.Call(f, "CheckChanged"));
			f.Dispose();
			main.Dispose();
		}

		[Fact]
		public void CardsAddedToAnEmptyListAreKeptAndTheOneChosenInTheListIsDeleted()
		{
			Assist assist = Start();
			var main = new frmMain(assist);
			main.Show();
			var f = new frmCardInput(main, assist);
			f.Show();
			DataGrid list = TestFolder.Field<DataGrid>(f, "dgCardInput");
			foreach (string frame in new[] { "F-001", "F-002", "F-003" })
			{
				TestFolder.ClickToolBar(f, "tbCardInput", 0);
				// Keys made from the time of day can repeat within a second, so each card gets its own.
				TestFolder.Field<TextBox>(f, "txtCardId").Text = frame.Replace("F", "C");
				TestFolder.Field<TextBox>(f, "txtFrameId").Text = frame;
			}
			Assert.DoesNotContain("失败", Save(f));

			// A click on the second card in the list shows it in the boxes; a name picked for it stays with it
			// when another card is chosen; 删除 takes the card chosen.
			list.CurrentCell = new DataGridCell(1, 1);
			Assert.Equal("F-002", TestFolder.Field<TextBox>(f, "txtFrameId").Text);
			Pick<frmCardInputProduct>();
			TestFolder.Call(f, "btnProductSearch_Click", null, EventArgs.Empty);
			list.CurrentCell = new DataGridCell(0, 1);
			Assert.Equal("F-001/TDR-8", TestFolder.Field<TextBox>(f, "txtFrameId").Text + "/" + list[1, 1]);
			list.CurrentCell = new DataGridCell(1, 1);
			TestFolder.ClickToolBar(f, "tbCardInput", 1);
			Assert.DoesNotContain("失败", Save(f));
			Assert.Equal("F-001,F-003", TestFolder.Scalar("SELECT group_concat(FrameId) FROM Elririo_Cards"));
			Assert.Equal(list[list.CurrentRowIndex, 4], TestFolder.Field<TextBox>(f, "txtFrameId").Text);
			// After 取消 the list stays on the card the boxes show.
			TestFolder.Field<TextBox>(f, "txtFrameId").Text = "F-009";
			TestFolder.ClickToolBar(f, "tbCardInput", 3);
			Assert.Equal("F-003/F-003", list[list.CurrentRowIndex, 4] + "/" + TestFolder.Field<TextBox>(f, "txtFrameId").Text);
			// The last card picked by its row header, 删除, then a click in the list: no error.
			var shown = TestFolder.CloseMessageBoxes();
			TestFolder.ClickGrid(list, 1, true);
			TestFolder.ClickToolBar(f, "tbCardInput", 1);
			TestFolder.ClickGrid(list, 0, false);
			Application.DoEvents();
			Assert.Empty(shown);
			Assert.DoesNotContain("失败", Save(f));
			Assert.Equal("F-001", TestFolder.Scalar("SELECT group_concat(FrameId) FROM Elririo_Cards"));
			f.Dispose();
			main.Dispose();
		}

		[Fact]
		public void MovingThroughCardsIsNoChangeAndDeletingTheLastCardEmptiesTheBoxes()
		{
			Assist assist = Start();
			TestFolder.Scalar("INSERT INTO Elririo_Cards (CardId, FrameId, StartDate) VALUES ('0000000000001', 'F-001', '2026-01-01 00:00:00');" +
				"INSERT INTO Elririo_Cards (CardId, FrameId, StartDate) VALUES ('0000000000002', 'F-002', '2026-01-01 00:00:00')");
			var main = new frmMain(assist);
			main.Show();
			var f = new frmCardInput(main, assist);
			f.Show();
			DataGrid list = TestFolder.Field<DataGrid>(f, "dgCardInput");
			var shown = TestFolder.CloseMessageBoxes();
			// Focus leaving the boxes of a card without typing, as Mono's bindings see it.
			Action leave = () =>
			{
				foreach (string box in new[] { "txtFrameId", "txtEnginId" })
					TestFolder.Call(TestFolder.Field<TextBox>(f, box), "OnValidating", new System.ComponentModel.CancelEventArgs());
			};
			foreach (int row in new[] { 1, 0 })
			{
				leave();
				list.CurrentCell = new DataGridCell(row, 1);
			}
			Assert.False((bool)TestFolder.Call(f, "CheckChanged"));

			list.CurrentCell = new DataGridCell(1, 1);
			TestFolder.Field<TextBox>(f, "txtFrameId").Text = "F-009";
			leave();
			TestFolder.ClickToolBar(f, "tbCardInput", 2);
			Application.DoEvents();
			Assert.Equal(new[] { "提示: 更新成功，已更新1行。" }, shown);
			Assert.Equal("F-001 ,F-009 ", TestFolder.Scalar("SELECT group_concat(FrameId || ' ' || ifnull(EnginId, '')) FROM Elririo_Cards WHERE EnginId IS NULL"));

			TestFolder.ClickToolBar(f, "tbCardInput", 1);
			TestFolder.ClickToolBar(f, "tbCardInput", 1);
			Assert.Equal("", TestFolder.Field<TextBox>(f, "txtCardId").Text + TestFolder.Field<TextBox>(f, "txtFrameId").Text);
			// 删除 on the empty list fails as before; 取消 then brings both cards back, and a click moves the boxes.
			TestFolder.ClickToolBar(f, "tbCardInput", 1);
			TestFolder.ClickToolBar(f, "tbCardInput", 3);
			Application.DoEvents();
			Assert.Equal(2, shown.Count);
			list.CurrentCell = new DataGridCell(1, 1);
			Assert.Equal("F-009", TestFolder.Field<TextBox>(f, "txtFrameId").Text);
			Assert.False((bool)TestFolder.Call(f, "CheckChanged"));
			f.Dispose();
			main.Dispose();
		}

		[Fact]
		public void QuerySearchButtonsFillTheirBoxesThroughThePickers()
		{
			Assist assist = Start();
			var main = new frmMain(assist);
			main.Show();
			var f = new frmCardQuery(main, assist);
			f.Show();
			// Closed without a choice, the box stays as it was.
			TestFolder.WhenShown<frmCardInputProduct>(p => { });
			TestFolder.Call(f, "btnProductSearch_Click", null, EventArgs.Empty);
			Assert.Equal("", TestFolder.Field<TextBox>(f, "txtProductName").Text);
			Pick<frmCardInputProduct>();
			TestFolder.Call(f, "btnProductSearch_Click", null, EventArgs.Empty);
			Pick<frmCardInputColor>();
			TestFolder.Call(f, "btnColorSearch_Click", null, EventArgs.Empty);
			Pick<frmCardInputType>();
			TestFolder.Call(f, "btnTypeSearch_Click", null, EventArgs.Empty);
			Assert.Equal("TDR-8/银灰/22寸", TestFolder.Field<TextBox>(f, "txtProductName").Text + "/" +
				TestFolder.Field<TextBox>(f, "txtColorName").Text + "/" + TestFolder.Field<TextBox>(f, "txtTypeName").Text);
			f.Dispose();
			main.Dispose();
		}
	}
}
