/*
 * Lists one name column of a DataTable and hands the confirmed selection to the virtual SetName,
 * then closes. OK, Enter and a double-click all confirm. Subclasses change only the column, the
 * title and the static field SetName writes. Exit cancels without setting anything.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 选择产品型号：选中的名称放在 frmCardQuery.productName，未选择则保持为空。
	/// frmCardInputColor 和 frmCardInputType 以同样的方式选择颜色和车架规格。
	/// </summary>
	public class frmCardInputProduct : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnExit;

		public frmCardInputProduct(DataTable iTable) : this(iTable,"ProductName","选择产品型号")
		{
		}

		/// <summary>
		/// Binding DataSource after DisplayMember makes the list show that column's value for each
		/// row.
		/// </summary>
		protected frmCardInputProduct(DataTable iTable,string iNameColumn,string iText)
		{
			InitializeComponent();
			this.Text=iText;
			lstName.DisplayMember=iNameColumn;
			lstName.DataSource=iTable;
		}

		/// <summary>
		/// 方法 - 把选中的名称交给打开本窗口的窗体
		/// </summary>
		protected virtual void SetName(string iName)
		{
			frmCardQuery.productName=iName;
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lstName = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstName
			// 
			this.lstName.Location = new System.Drawing.Point(8, 8);
			this.lstName.Name = "lstName";
			this.lstName.Size = new System.Drawing.Size(176, 200);
			this.lstName.TabIndex = 0;
			this.lstName.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(16, 216);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExit.Location = new System.Drawing.Point(104, 216);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 2;
			this.btnExit.Text = "退出";
			// 
			// frmCardInputProduct
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(192, 248);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstName);
			this.Name = "frmCardInputProduct";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, confirming does nothing and the form stays open.
			if(lstName.SelectedIndex!=-1)
			{
				SetName(lstName.Text);
				this.Close();
			}
		}
	}
}
