using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmCardInput : Form
	{
		public frmCardInput(frmMain parent, Assist iAssist) { }
	}
}
