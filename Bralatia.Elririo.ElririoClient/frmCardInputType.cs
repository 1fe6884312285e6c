/*
 * Reuses the product picker to list the TypeName column and puts the confirmed choice in
 * frmCardQuery.typeName.
 */
using System.Data;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 选择车架规格：选中的名称放在 frmCardQuery.typeName，未选择则保持为空。
	/// </summary>
	public class frmCardInputType : frmCardInputProduct
	{
		public frmCardInputType(DataTable iTable) : base(iTable,"TypeName","选择车架规格")
		{
		}

		protected override void SetName(string iName)
		{
			frmCardQuery.typeName=iName;
		}
	}
}
