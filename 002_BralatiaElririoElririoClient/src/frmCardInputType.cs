using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	// PLACEHOLDER: to be written.
	public class frmCardInputType : Form
	{
		public frmCardInputType(System.Data.DataTable iTable) { }
	}
}
