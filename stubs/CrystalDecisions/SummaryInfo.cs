// Stand-in for Crystal Reports (CrystalDecisions.Shared.SummaryInfo): the report's title.
namespace CrystalDecisions.Shared
{
	public class SummaryInfo
	{
		private string reportTitle = "";

		public string ReportTitle
		{
			get { return reportTitle; }
			set { reportTitle = value; }
		}
	}
}
