// Stand-in for Crystal Reports (CrystalDecisions.Windows.Forms.CrystalReportViewer): shows the report's
// title and the rows of its table, the columns as headers.
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private Label lblTitle = new Label();
		private ListView lvRows = new ListView();
		private object reportSource;

		public CrystalReportViewer()
		{
			lblTitle.Dock = DockStyle.Top;
			lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lvRows.Dock = DockStyle.Fill;
			lvRows.View = View.Details;
			lvRows.GridLines = true;
			Controls.Add(lvRows);
			Controls.Add(lblTitle);
		}

		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				ReportDocument report = (ReportDocument)value;
				lblTitle.Text = report.SummaryInfo.ReportTitle;
				lvRows.Columns.Clear();
				lvRows.Items.Clear();
				foreach (DataColumn column in report.Table.Columns)
					lvRows.Columns.Add(column.ColumnName, 100, HorizontalAlignment.Left);
				// Rows deleted but not yet saved are not shown.
				foreach (DataRowView row in new DataView(report.Table))
					lvRows.Items.Add(new ListViewItem(System.Array.ConvertAll(row.Row.ItemArray, System.Convert.ToString)));
			}
		}
	}
}
