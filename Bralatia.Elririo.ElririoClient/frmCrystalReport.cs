/*
 * Loads a report definition from the given path, binds the caller's DataSet and title to it, and
 * shows it in a viewer that fills the form. All of this happens in the constructor, so the report
 * is ready before the form is shown.
 */
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 报表窗口：按报表文件显示数据集，标题由调用者给出
	/// </summary>
	public class frmCrystalReport : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crvReport;
		private System.ComponentModel.Container components = null;

		public frmCrystalReport(DataSet iDataSet, string iReportPath, string iTitle)
		{
			InitializeComponent();
			// 报表路径是相对路径，调用者在 ShowDialog 之后才恢复当前目录，所以在这里载入
			ReportDocument report = new ReportDocument();
			report.Load(iReportPath);
			// SetDataSource must come after Load, because the data is bound to the definition that
			// Load brought in.
			report.SetDataSource(iDataSet);
			report.SummaryInfo.ReportTitle = iTitle;
			crvReport.ReportSource = report;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.crvReport = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crvReport
			// 
			this.crvReport.BackColor = System.Drawing.Color.Ivory;
			this.crvReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crvReport.Location = new System.Drawing.Point(0, 0);
			this.crvReport.Name = "crvReport";
			this.crvReport.Size = new System.Drawing.Size(792, 553);
			this.crvReport.TabIndex = 0;
			// 
			// frmCrystalReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(792, 553);
			this.Controls.Add(this.crvReport);
			this.MinimizeBox = false;
			this.Name = "frmCrystalReport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "报表";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
