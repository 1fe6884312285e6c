using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmCardPrintSetup : Form
	{
		public frmCardPrintSetup(frmMain parent, Assist iAssist) { }
	}
}
