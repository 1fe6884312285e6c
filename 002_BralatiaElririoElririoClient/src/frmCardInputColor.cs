using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmCardInputColor : Form
	{
		public frmCardInputColor(System.Data.DataTable iTable) { }
	}
}
