// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine.ReportDocument), which can't be had
// here: a report file only names the DataSet table it shows.
using System.Data;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		private string tableName;
		private DataSet dataSource;
		private SummaryInfo summaryInfo = new SummaryInfo();

		public void Load(string filename)
		{
			tableName = File.ReadAllText(filename).Trim();
		}

		public void SetDataSource(DataSet dataSet)
		{
			dataSource = dataSet;
		}

		public SummaryInfo SummaryInfo
		{
			get { return summaryInfo; }
		}

		internal DataTable Table
		{
			get { return dataSource.Tables[tableName]; }
		}
	}
}
