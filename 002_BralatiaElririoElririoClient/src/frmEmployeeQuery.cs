using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmEmployeeQuery : Form
	{
		public frmEmployeeQuery(frmMain parent, Assist iAssist) { }
	}
}
