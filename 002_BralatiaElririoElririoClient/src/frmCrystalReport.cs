using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmCrystalReport : Form
	{
		public frmCrystalReport(System.Data.DataSet iDataSet, string iReportPath, string iTitle) { }
	}
}
