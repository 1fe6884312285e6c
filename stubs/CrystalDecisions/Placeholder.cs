namespace CrystalDecisions.CrystalReports.Engine { public class ReportDocument { } }
namespace CrystalDecisions.Shared { public class SummaryInfo { } }
