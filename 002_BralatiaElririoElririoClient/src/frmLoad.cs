using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmLoad : Form
	{
		public frmLoad(frmMain parent, Assist iAssist) { }
	}
}
