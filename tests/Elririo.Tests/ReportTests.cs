/*
 * Drives each entry form's print button end to end. Reset gives a fresh database, and Save adds
 * one row through the matching business class, found by reflection. The form is then built with
 * frmMain and the Assist. WhenShown reads the report window's title, first column header and row
 * keys, then closes it.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;
using Bralatia.Elririo.ElririoClient;
using CrystalDecisions.Windows.Forms;
using Xunit;

namespace Elririo.Tests
{
	public class ReportTests
	{
		// Each print button opens the report window with its title and the rows its form holds.
		[Theory]
		[InlineData("Cards", "frmCardQuery", 6, "合格证列表")]
		[InlineData("Colors", "frmColorInput", 4, "颜色列表")]
		[InlineData("Types", "frmTypeInput", 4, "车架规格列表")]
		[InlineData("Products", "frmProductInput", 4, "产品型号列表")]
		[InlineData("Companys", "frmCompanyInput", 2, "")]
		public void PrintShowsTheFormsRows(string entity, string form, int print, string title)
		{
			TestFolder.Reset();
			// The company row comes with the schema; the others are saved through their business class.
			string key = entity == "Companys" ? "0001" : Save(entity, "R1");
			Assist assist = new Assist();
			frmMain main = new frmMain(assist);
			main.Show();
			// The form is looked up by name in the client assembly and built with a (main, assist)
			// constructor, so each listed form needs one.
			Form f = (Form)Activator.CreateInstance(typeof(frmMain).Assembly.GetType("Bralatia.Elririo.ElririoClient." + form), main, assist);
			f.Show();
			// The toolbar field is named after the form without "frm", e.g. frmColorInput gives
			// tbColorInput.
			string toolBar = "tb" + form.Substring(3);
			// Only the card query gets a click on button 0 before its print button, which is at
			// index 6.
			if (entity == "Cards")
				TestFolder.ClickToolBar(f, toolBar, 0);
			string shownTitle = null, header = null;
			string[] keys = null;
			// This is armed before the click because the report window may be modal and would
			// block ClickToolBar until closed.
			TestFolder.WhenShown<frmCrystalReport>(report =>
			{
				CrystalReportViewer viewer = TestFolder.Field<CrystalReportViewer>(report, "crvReport");
				ListView rows = TestFolder.Field<ListView>(viewer, "lvRows");
				shownTitle = TestFolder.Field<Label>(viewer, "lblTitle").Text;
				header = rows.Columns[0].Text;
				keys = rows.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
			});
			TestFolder.ClickToolBar(f, toolBar, print);
			f.Dispose();
			main.Dispose();
			// For Companys the title is empty, so the shown title must equal the header alone.
			Assert.Equal(assist.CompanyReportHeader + title, shownTitle);
			// TrimEnd gives the key column, e.g. Colors gives ColorId and Companys gives
			// CompanyId.
			Assert.Equal(entity.TrimEnd('s') + "Id", header);
			Assert.Equal(new[] { key }, keys);
		}

		static string Save(string entity, string key)
		{
			object business = Activator.CreateInstance(typeof(Assist).Assembly.GetType("Bralatia.Elririo.ElririoBusiness." + entity));
			// The parameterless Get method returns a DataSet whose table is named Elririo_ plus
			// the entity, e.g. Elririo_Colors.
			DataSet data = (DataSet)business.GetType().GetMethod("Get" + entity, Type.EmptyTypes).Invoke(business, null);
			DataTable table = data.Tables["Elririo_" + entity];
			DataRow row = table.NewRow();
			row[entity.TrimEnd('s') + "Id"] = key;
			table.Rows.Add(row);
			// Only the new rows go to the Update method, and the text it returns must not contain
			// 失败.
			Assert.DoesNotContain("失败", (string)TestFolder.Call(business, "Update" + entity, data.GetChanges()));
			return key;
		}
	}
}
