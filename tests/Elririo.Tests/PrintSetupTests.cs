/*
 * Tests the card print setup and the card print that uses it. Saved positions are checked by
 * drawing the detail's print page into a white bitmap and looking for ink where the value should
 * be. Cancel must put the loaded positions back, and the print preview's button must leave a new
 * PDF in the user's PDF folder.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using Xunit;

namespace Elririo.Tests
{
	public class PrintSetupTests
	{
		static frmCardPrintSetup Open(Assist assist)
		{
			frmMain main = new frmMain(assist);
			main.Show();
			frmCardPrintSetup setup = new frmCardPrintSetup(main, assist);
			setup.Show();
			return setup;
		}

		static frmCardQueryDetail Detail(Assist assist)
		{
			DataTable cards = new DataTable();
			foreach (string column in new[] { "CardId", "ProductName", "ColorName", "TypeName", "FrameId", "EnginId", "EmployeeId", "EmployeeName", "StartDate", "Remark" })
				cards.Columns.Add(column);
			// The columns added by name hold strings, so every value here, the date included, is
			// given as text.
			cards.Rows.Add("0001", "XY-100", "红", "26寸", "F01", "E01", "888888", "管理员", "2026-03-04", "");
			frmCardQueryDetail detail = new frmCardQueryDetail(cards.Rows[0], assist);
			detail.Show();
			return detail;
		}

		static bool Inked(Bitmap page, int left, int top)
		{
			// Scans a 30 by 16 pixel box from (left, top); a red channel under 128 counts as ink,
			// which the white-cleared page never has.
			for (int x = left; x < left + 30; x++)
				for (int y = top; y < top + 16; y++)
					if (page.GetPixel(x, y).R < 128) return true;
			return false;
		}

		[Fact]
		public void SavedPositionsMoveTheValueOnTheCardPrint()
		{
			TestFolder.Reset();
			Assist assist = new Assist();
			assist.EmployeeId = "888888";
			using (frmCardPrintSetup setup = Open(assist))
			{
				Assert.Equal("120", TestFolder.Field<TextBox>(setup, "txtPrintLeft1").Text);
				TextBox left = TestFolder.Field<TextBox>(setup, "txtPrintLeft1"), top = TestFolder.Field<TextBox>(setup, "txtPrintTop1");
				// Typed as a user does: leaving a box writes it to the row, the box still focused is written by the save.
				left.Focus();
				left.Text = "500";
				top.Focus();
				top.Text = "700";
				Assert.True((bool)TestFolder.Call(setup, "CheckChanged"));
				Assert.DoesNotContain("失败", (string)TestFolder.Call(setup, "SavePrints"));
			}
			// The row now holds the typed top, read back as a 64-bit integer.
			Assert.Equal(700L, TestFolder.Scalar("SELECT PrintTop1 FROM Elririo_Prints"));
			using (frmCardQueryDetail detail = Detail(assist))
			using (Bitmap page = new Bitmap(850, 1100))
			using (Graphics graphics = Graphics.FromImage(page))
			{
				graphics.Clear(Color.White);
				// The handler draws straight onto the bitmap's Graphics, given empty bounds and
				// null page settings.
				TestFolder.Call(detail, "pdCardQueryDetail_PrintPage", null, new PrintPageEventArgs(graphics, Rectangle.Empty, Rectangle.Empty, null));
				// Ink at the saved (500, 700) and none at (120, 60) show that the value moved.
				Assert.True(Inked(page, 500, 700));
				Assert.False(Inked(page, 120, 60));
			}
		}

		[Fact]
		public void CancelPutsBackTheLoadedPositions()
		{
			TestFolder.Reset();
			using (frmCardPrintSetup setup = Open(new Assist()))
			{
				TextBox top = TestFolder.Field<TextBox>(setup, "txtPrintTop8");
				top.Focus();
				top.Text = "999";
				TestFolder.ClickToolBar(setup, "tbCardPrintSetup", 1);
				// Button 1 cancels, and the top loaded for the eighth field, 260, comes back in
				// place of 999.
				Assert.Equal("260", top.Text);
				Assert.False((bool)TestFolder.Call(setup, "CheckChanged"));
			}
		}

		[Fact]
		public void PrintingTheCardWritesAPdf()
		{
			TestFolder.Reset();
			string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			Directory.CreateDirectory(pdfs);
			string[] before = Directory.GetFiles(pdfs, "*.pdf");
			// The print button of the detail's print preview, as a user prints the card.
			// After the preview has drawn its page, as a user clicks it.
			TestFolder.WhenShown<PrintPreviewDialog>(preview =>
			{
				// About one second of message pumping lets the preview draw before its print
				// button is pressed.
				for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(100); }
				TestFolder.ClickToolBar(preview.Controls.OfType<ToolBar>().Single(), 0);
			});
			using (frmCardQueryDetail detail = Detail(new Assist()))
				TestFolder.Call(detail, "btnPrint_Click", null, null);
			// Waits up to 150 times 200 ms, 30 seconds in all, for a PDF that is not in the
			// earlier listing.
			for (int i = 0; i < 150 && Directory.GetFiles(pdfs, "*.pdf").Except(before).Count() == 0; i++)
				Thread.Sleep(200);
			Assert.NotEmpty(Directory.GetFiles(pdfs, "*.pdf").Except(before));
		}
	}
}
