/*
 * A dialog that stores the picked day through Companys.UpdateCompanyStartDate1 when OK is pressed.
 * A reply without "失败" is shown as information and closes the dialog with DialogResult.OK. A reply
 * containing it, or an exception, shows an error and leaves the dialog open for another try.
 * Cancel closes through CancelButton with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 转换窗口：修改单位的建立日期。
	/// </summary>
	public class frmConvert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblCompanyStartDate1;
		private System.Windows.Forms.DateTimePicker dtpCompanyStartDate1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private Assist assist = null;
		private Companys company = new Companys();

		public frmConvert(Assist iAssist)
		{
			InitializeComponent();
			assist = iAssist;
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lblCompanyStartDate1 = new System.Windows.Forms.Label();
			this.dtpCompanyStartDate1 = new System.Windows.Forms.DateTimePicker();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblCompanyStartDate1.Location = new System.Drawing.Point(16, 19);
			this.lblCompanyStartDate1.Size = new System.Drawing.Size(64, 16);
			this.lblCompanyStartDate1.Text = "建立日期";
			this.dtpCompanyStartDate1.Location = new System.Drawing.Point(80, 16);
			this.dtpCompanyStartDate1.Name = "dtpCompanyStartDate1";
			this.dtpCompanyStartDate1.Size = new System.Drawing.Size(120, 21);
			this.dtpCompanyStartDate1.TabIndex = 0;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(40, 56);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(120, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(224, 93);
			this.Controls.Add(this.lblCompanyStartDate1);
			this.Controls.Add(this.dtpCompanyStartDate1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConvert";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "转换";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				string message = ConvertStartDate();
				if (message.IndexOf("失败") == -1)
				{
					MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					MessageBox.Show(message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ee)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 方法 - 把选定的日期存为单位的建立日期
		/// </summary>
		/// <returns>操作结果，含“失败”表示失败</returns>
		private string ConvertStartDate()
		{
			// Value.Date keeps only the day, so a picked time such as 14:30 is sent as 00:00.
			return company.UpdateCompanyStartDate1(dtpCompanyStartDate1.Value.Date);
		}
	}
}
