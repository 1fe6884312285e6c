/*
 * Static helpers for the client forms. SetMenu, called by UnableMenu and EnableMenu, toggles each
 * top-level item of the MDI parent's menu. The other methods work around Mono binding and DataGrid
 * behaviour. frmCardInput calls EndCurrentEdit and then RejectUnchangedRows before asking its
 * DataSet for HasChanges, and calls UnSelectRows before unbinding its grid. None of the helpers
 * keeps state.
 */
using System;
using System.ComponentModel;
using System.Data;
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

		/// <summary>
		/// 方法 - 结束当前行的编辑：把与当前行不同的绑定控件的值写回当前行。
		/// Mono 的 EndCurrentEdit 不把控件的值写回，没有修改也会把当前行标成已修改，
		/// 所以只在控件的值与当前行不同时才写回并结束编辑，HasChanges 才看得到真正的修改。
		/// </summary>
		public static void EndCurrentEdit(BindingManagerBase iManager)
		{
			// With no rows there is no current row to compare, so nothing is written.
			if (iManager.Count == 0)
				return;
			// Current is cast to DataRowView, so the manager must be bound to a DataView or a
			// DataTable.
			DataRow row = ((DataRowView)iManager.Current).Row;
			// Both sides are compared as strings, so a DBNull field and an empty text box count as
			// equal and cause no write.
			foreach (Binding binding in iManager.Bindings)
				if (Convert.ToString(row[binding.BindingMemberInfo.BindingField, DataRowVersion.Current]) != Convert.ToString(
					TypeDescriptor.GetProperties(binding.Control)[binding.PropertyName].GetValue(binding.Control)))
				{
					binding.WriteValue();
					iManager.EndCurrentEdit();
				}
		}

		/// <summary>
		/// 方法 - 撤销没有真正修改的行。Mono 的绑定控件每次失去焦点都把值写回当前行（空值写成空串），
		/// 换行时这一行便标成已修改；值与原来相同（空值与空串算相同）的列放回原值，没有一列真正修改的行撤销修改。
		/// </summary>
		public static void RejectUnchangedRows(DataTable iTable)
		{
			// Select returns an array, so rejecting rows inside the loop does not disturb the
			// iteration; only rows in the Modified state are checked.
			foreach (DataRow row in iTable.Select("", "", DataViewRowState.ModifiedCurrent))
			{
				bool changed = false;
				foreach (DataColumn column in iTable.Columns)
				{
					object original = row[column, DataRowVersion.Original];
					// For example, an original DBNull and a current empty string both convert to
					// "", so the column is no change, and the else branch puts DBNull back.
					if (Convert.ToString(row[column]) != Convert.ToString(original))
						changed = true;
					else if (!row[column].Equals(original))
						row[column] = original;
				}
				// The columns of a row that did change are still restored one by one; the whole
				// row is rejected only when no column differed.
				if (!changed)
					row.RejectChanges();
			}
		}

		/// <summary>
		/// 方法 - 网格里按 Tab 时，Mono 把 Tab 字符交给刚离开的单元格的编辑框，编辑框便当作内容已改，
		/// 以后移到这一列的别的行时把这段旧内容写进那一行；这里让 Tab 字符不算修改。
		/// </summary>
		public static void IgnoreTabChar(DataGrid iGrid)
		{
			// Needs a first table style whose columns are all DataGridTextBoxColumn; otherwise the
			// index or the cast throws.
			foreach (DataGridColumnStyle column in iGrid.TableStyles[0].GridColumnStyles)
				((DataGridTextBoxColumn)column).TextBox.KeyPress += new KeyPressEventHandler(TabCharPressed);
		}

		private static void TabCharPressed(object sender, KeyPressEventArgs e)
		{
			// Any other key is left to the text box as usual.
			if (e.KeyChar == '\t')
				((DataGridTextBox)sender).IsInEditOrNavigateMode = true;
		}

		/// <summary>
		/// 方法 - 取消网格选中的行。Mono 的网格重新绑定后仍记着原来选中的行，
		/// 选中的行删掉或取消后，再点网格就出错；所以删行和取消前先取消选中。
		/// </summary>
		public static void UnSelectRows(DataGrid iGrid)
		{
			// Indices run from zero over the rows that the grid's data source has in its
			// BindingContext.
			for (int i = 0; i < iGrid.BindingContext[iGrid.DataSource].Count; i++)
				if (iGrid.IsSelected(i))
					iGrid.UnSelect(i);
		}

		private static void SetMenu(Form iParent, bool iEnabled)
		{
			// A form with no MDI parent or no menu is skipped without error.
			if (iParent == null || iParent.Menu == null)
				return;
			foreach (MenuItem menuItem in iParent.Menu.MenuItems)
				menuItem.Enabled = iEnabled;
		}
	}
}
