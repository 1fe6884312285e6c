using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmEmployeeInput : Form
	{
		public frmEmployeeInput(frmMain parent, Assist iAssist) { }
	}
}
