using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmPassword : Form
	{
		public frmPassword(frmMain parent, Assist iAssist) { }
	}
}
