using System.Windows.Forms;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 客户端助手：子窗口打开时关闭主窗口的菜单，退出时再打开。
	/// </summary>
	public class ClientAssist
	{
		/// <summary>
		/// 方法 - 禁用MDI父窗口的主菜单
		/// </summary>
		public static void UnableMenu(Form iParent)
		{
			SetMenu(iParent, false);
		}

		/// <summary>
		/// 方法 - 启用MDI父窗口的主菜单
		/// </summary>
		public static void EnableMenu(Form iParent)
		{
			SetMenu(iParent, true);
		}

		private static void SetMenu(Form iParent, bool iEnabled)
		{
			if (iParent == null || iParent.Menu == null)
				return;
			foreach (MenuItem menuItem in iParent.Menu.MenuItems)
				menuItem.Enabled = iEnabled;
		}
	}
}
