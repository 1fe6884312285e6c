/*
 * Reuses the product picker to list the table's ColorName column and puts the confirmed choice in
 * frmCardQuery.colorName.
 */
using System.Data;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 选择产品颜色：选中的名称放在 frmCardQuery.colorName，未选择则保持为空。
	/// </summary>
	public class frmCardInputColor : frmCardInputProduct
	{
		public frmCardInputColor(DataTable iTable) : base(iTable,"ColorName","选择产品颜色")
		{
		}

		protected override void SetName(string iName)
		{
			frmCardQuery.colorName=iName;
		}
	}
}
