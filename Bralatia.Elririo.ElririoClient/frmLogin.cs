/*
 * Checks an employee id and password and, on success, builds the Assist session object and closes
 * with DialogResult.OK; the caller reads the result through the Assist property. btnOk_Click trims
 * the id and calls Login. It then either closes the form or shows the returned reason, clears the
 * password and puts focus back on the id box. Login looks up the employee, then reads the first
 * company row for the report header and the first print-settings row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 登录窗口：用户代号和口令正确时填好Assist并以OK关闭。
	/// </summary>
	public class frmLogin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblEmployeeId;
		private System.Windows.Forms.TextBox txtEmployeeId;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private Assist assist = null;
		private Employees employee = new Employees();

		public frmLogin()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 属性 - 登录成功后的Assist
		/// </summary>
		public Assist Assist
		{
			get { return this.assist; }
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lblEmployeeId = new System.Windows.Forms.Label();
			this.txtEmployeeId = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblEmployeeId.Location = new System.Drawing.Point(16, 19);
			this.lblEmployeeId.Size = new System.Drawing.Size(64, 16);
			this.lblEmployeeId.Text = "用户代号";
			this.txtEmployeeId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmployeeId.Location = new System.Drawing.Point(80, 16);
			this.txtEmployeeId.MaxLength = 10;
			this.txtEmployeeId.Name = "txtEmployeeId";
			this.txtEmployeeId.Size = new System.Drawing.Size(120, 21);
			this.txtEmployeeId.TabIndex = 0;
			this.lblPassword.Location = new System.Drawing.Point(16, 51);
			this.lblPassword.Size = new System.Drawing.Size(64, 16);
			this.lblPassword.Text = "用户口令";
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Location = new System.Drawing.Point(80, 48);
			this.txtPassword.MaxLength = 20;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(120, 21);
			this.txtPassword.TabIndex = 1;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(40, 88);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "登录";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(120, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "退出";
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(224, 125);
			this.Controls.Add(this.lblEmployeeId);
			this.Controls.Add(this.txtEmployeeId);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "用户登录";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only the id is trimmed; the password is passed exactly as typed.
				string message = Login(txtEmployeeId.Text.Trim(), txtPassword.Text);
				if (message == "")
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					txtPassword.Text = "";
					txtEmployeeId.Focus();
				}
			}
			catch (Exception err)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 方法 - 检查用户代号和口令，成功时填好Assist
		/// </summary>
		/// <returns>空字符串表示成功，否则为拒绝的原因</returns>
		private string Login(string iEmployeeId, string iPassword)
		{
			if (iEmployeeId == "")
				return "请输入用户代号！";
			DataSet employees = employee.GetEmployeesByIdAndPassword(iEmployeeId, iPassword);
			// A null DataSet is treated as a database failure, which is kept apart from an empty
			// table, meaning a wrong id or password.
			if (employees == null)
				return "数据库出现错误，请与数据库管理员联系！";
			if (employees.Tables["Elririo_Employees"].Rows.Count == 0)
				return "用户代号或口令错误！";
			Assist newAssist = new Assist();
			newAssist.EmployeeId = iEmployeeId;
			// Only the first matching row is read, for its background setting.
			newAssist.BackgroundImageUrl = employees.Tables["Elririo_Employees"].Rows[0]["EmployeeBackground"].ToString();
			DataSet companys = new Companys().GetCompanys();
			// Company and print rows are optional: when there are none, the header and
			// PrintsSetting keep the new Assist's defaults and the login still succeeds.
			if (companys != null && companys.Tables["Elririo_Companys"].Rows.Count > 0)
				newAssist.CompanyReportHeader = companys.Tables["Elririo_Companys"].Rows[0]["CompanyRoportHeader"].ToString();
			DataSet prints = new Prints().GetPrints();
			if (prints != null && prints.Tables["Elririo_Prints"].Rows.Count > 0)
				newAssist.PrintsSetting = GetPrintsSetting(prints.Tables["Elririo_Prints"].Rows[0]);
			// The field is assigned only after every lookup has finished, so an exception partway
			// through leaves the earlier value in place.
			assist = newAssist;
			return "";
		}

		/// <summary>
		/// 方法 - 由打印设置记录得到PrintsSettings
		/// </summary>
		public static PrintsSettings GetPrintsSetting(DataRow iPrint)
		{
			PrintsSettings setting = new PrintsSettings();
			// Each public property of PrintsSettings is filled from the row column of the same
			// name, converted to int; a missing column or a DBNull value throws.
			foreach (System.Reflection.PropertyInfo property in typeof(PrintsSettings).GetProperties())
				property.SetValue(setting, Convert.ToInt32(iPrint[property.Name]), null);
			return setting;
		}
	}
}
