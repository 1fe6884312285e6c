using System;
using System.Data;
using System.Windows.Forms;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 选择车架规格：选中的名称放在 frmCardQuery.typeName，未选择则保持为空。
	/// </summary>
	public class frmCardInputType : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstType;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnExit;

		public frmCardInputType(DataTable iTable)
		{
			InitializeComponent();
			lstType.DisplayMember="TypeName";
			lstType.DataSource=iTable;
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lstType = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstType
			// 
			this.lstType.Location = new System.Drawing.Point(8, 8);
			this.lstType.Name = "lstType";
			this.lstType.Size = new System.Drawing.Size(176, 200);
			this.lstType.TabIndex = 0;
			this.lstType.DoubleClick += new System.EventHandler(this.btnOK_Click);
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
			// frmCardInputType
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(192, 248);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstType);
			this.Name = "frmCardInputType";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "选择车架规格";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(lstType.SelectedIndex!=-1)
			{
				frmCardQuery.typeName=lstType.Text;
				this.Close();
			}
		}
	}
}
