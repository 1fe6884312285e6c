using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmCardInputProduct : Form
	{
		public frmCardInputProduct(System.Data.DataTable iTable) { }
	}
}
