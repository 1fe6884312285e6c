/*
 * Lets the logged-in employee change their password in a form inside the main window. Loading it
 * disables the parent's menus, and the exit button re-enables them before closing. Save runs
 * ChangePassword, which checks the new password here and otherwise passes the EmployeeId from
 * Assist and both passwords to Employees.UpdateAnPassword. The result text is shown either way;
 * whether it contains 失败 picks the icon and decides whether the fields are cleared.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 修改当前登录员工密码的窗口。
	/// </summary>
	public class frmPassword : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Assist assist=null;
		private Employees employee=new Employees();
		private System.Windows.Forms.ImageList ilPassword;
		private System.Windows.Forms.ToolBar tbPassword;
		private System.Windows.Forms.ToolBarButton tbPasswordSave;
		private System.Windows.Forms.ToolBarButton tbPasswordExit;
		private System.Windows.Forms.Label lblOldPassword;
		private System.Windows.Forms.TextBox txtOldPassword;
		private System.Windows.Forms.Label lblNewPassword;
		private System.Windows.Forms.TextBox txtNewPassword;
		private System.Windows.Forms.Label lblNewPasswordAgain;
		private System.Windows.Forms.TextBox txtNewPasswordAgain;

		public frmPassword(frmMain parent,Assist iAssist)
		{
			InitializeComponent();
			this.MdiParent=parent;
			assist=iAssist;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPassword));
			this.ilPassword = new System.Windows.Forms.ImageList(this.components);
			this.tbPassword = new System.Windows.Forms.ToolBar();
			this.tbPasswordSave = new System.Windows.Forms.ToolBarButton();
			this.tbPasswordExit = new System.Windows.Forms.ToolBarButton();
			this.lblOldPassword = new System.Windows.Forms.Label();
			this.txtOldPassword = new System.Windows.Forms.TextBox();
			this.lblNewPassword = new System.Windows.Forms.Label();
			this.txtNewPassword = new System.Windows.Forms.TextBox();
			this.lblNewPasswordAgain = new System.Windows.Forms.Label();
			this.txtNewPasswordAgain = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// ilPassword
			// 
			this.ilPassword.ImageSize = new System.Drawing.Size(16, 16);
			this.ilPassword.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPassword.ImageStream")));
			this.ilPassword.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbPassword
			// 
			this.tbPassword.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbPassword.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.tbPasswordSave,
																						  this.tbPasswordExit});
			this.tbPassword.DropDownArrows = true;
			this.tbPassword.ImageList = this.ilPassword;
			this.tbPassword.Location = new System.Drawing.Point(0, 0);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.ShowToolTips = true;
			this.tbPassword.Size = new System.Drawing.Size(216, 42);
			this.tbPassword.TabIndex = 0;
			this.tbPassword.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbPassword_ButtonClick);
			// 
			// tbPasswordSave
			// 
			this.tbPasswordSave.ImageIndex = 6;
			this.tbPasswordSave.Tag = "tbPasswordSave";
			this.tbPasswordSave.Text = "保存";
			this.tbPasswordSave.ToolTipText = "保存新密码";
			// 
			// tbPasswordExit
			// 
			this.tbPasswordExit.ImageIndex = 9;
			this.tbPasswordExit.Tag = "tbPasswordExit";
			this.tbPasswordExit.Text = "退出";
			this.tbPasswordExit.ToolTipText = "退出";
			// 
			// lblOldPassword
			// 
			this.lblOldPassword.Location = new System.Drawing.Point(16, 59);
			this.lblOldPassword.Name = "lblOldPassword";
			this.lblOldPassword.Size = new System.Drawing.Size(64, 16);
			this.lblOldPassword.TabIndex = 1;
			this.lblOldPassword.Text = "原密码";
			// 
			// txtOldPassword
			// 
			this.txtOldPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOldPassword.Location = new System.Drawing.Point(80, 56);
			this.txtOldPassword.MaxLength = 20;
			this.txtOldPassword.Name = "txtOldPassword";
			this.txtOldPassword.PasswordChar = '*';
			this.txtOldPassword.Size = new System.Drawing.Size(120, 21);
			this.txtOldPassword.TabIndex = 2;
			this.txtOldPassword.Text = "";
			// 
			// lblNewPassword
			// 
			this.lblNewPassword.Location = new System.Drawing.Point(16, 91);
			this.lblNewPassword.Name = "lblNewPassword";
			this.lblNewPassword.Size = new System.Drawing.Size(64, 16);
			this.lblNewPassword.TabIndex = 3;
			this.lblNewPassword.Text = "新密码";
			// 
			// txtNewPassword
			// 
			this.txtNewPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNewPassword.Location = new System.Drawing.Point(80, 88);
			this.txtNewPassword.MaxLength = 20;
			this.txtNewPassword.Name = "txtNewPassword";
			this.txtNewPassword.PasswordChar = '*';
			this.txtNewPassword.Size = new System.Drawing.Size(120, 21);
			this.txtNewPassword.TabIndex = 4;
			this.txtNewPassword.Text = "";
			// 
			// lblNewPasswordAgain
			// 
			this.lblNewPasswordAgain.Location = new System.Drawing.Point(16, 123);
			this.lblNewPasswordAgain.Name = "lblNewPasswordAgain";
			this.lblNewPasswordAgain.Size = new System.Drawing.Size(64, 16);
			this.lblNewPasswordAgain.TabIndex = 5;
			this.lblNewPasswordAgain.Text = "确认密码";
			// 
			// txtNewPasswordAgain
			// 
			this.txtNewPasswordAgain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNewPasswordAgain.Location = new System.Drawing.Point(80, 120);
			this.txtNewPasswordAgain.MaxLength = 20;
			this.txtNewPasswordAgain.Name = "txtNewPasswordAgain";
			this.txtNewPasswordAgain.PasswordChar = '*';
			this.txtNewPasswordAgain.Size = new System.Drawing.Size(120, 21);
			this.txtNewPasswordAgain.TabIndex = 6;
			this.txtNewPasswordAgain.Text = "";
			// 
			// frmPassword
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(216, 157);
			this.ControlBox = false;
			this.Controls.Add(this.txtNewPasswordAgain);
			this.Controls.Add(this.lblNewPasswordAgain);
			this.Controls.Add(this.txtNewPassword);
			this.Controls.Add(this.lblNewPassword);
			this.Controls.Add(this.txtOldPassword);
			this.Controls.Add(this.lblOldPassword);
			this.Controls.Add(this.tbPassword);
			this.Name = "frmPassword";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "修改密码";
			this.Load += new System.EventHandler(this.frmPassword_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void tbPassword_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// 按按钮位置分派：0 保存，1 退出。
			switch(this.tbPassword.Buttons.IndexOf(e.Button))
			{
				case 0: //保存
					try
					{
						string message=ChangePassword(txtOldPassword.Text,txtNewPassword.Text,txtNewPasswordAgain.Text);
						// Success is judged only from the text: any message without 失败, including
						// one returned by UpdateAnPassword, counts as success, so failure messages
						// must contain that word.
						if(message.IndexOf("失败")==-1)
						{
							// Fields are cleared only on success; after a failure the typed values
							// stay for correction.
							txtOldPassword.Text="";
							txtNewPassword.Text="";
							txtNewPasswordAgain.Text="";
							MessageBox.Show(message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show(message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;

				case 1: //退出
					// Re-enables the parent menus that frmPassword_Load disabled, before closing.
					ClientAssist.EnableMenu(this.MdiParent);
					this.Close();
					break;
			}
		}

		/// <summary>
		/// 方法 - 检查新密码后更新当前员工的密码
		/// </summary>
		/// <returns>更新结果，含"失败"表示失败</returns>
		private string ChangePassword(string iOldPassword,string iNewPassword,string iNewPasswordAgain)
		{
			// An empty new password is refused before any database call; the old password is not
			// checked here and is passed on as typed.
			if(iNewPassword=="")
				return "失败原因：新密码不能为空！";
			// The two entries are compared exactly, case and spaces included, so "abc" and "abc "
			// do not match.
			if(iNewPassword!=iNewPasswordAgain)
				return "失败原因：两次输入的新密码不一致！";
			// Relies on the Assist from the constructor for the EmployeeId of the current
			// employee.
			return employee.UpdateAnPassword(assist.EmployeeId,iOldPassword,iNewPassword);
		}

		private void frmPassword_Load(object sender, System.EventArgs e)
		{
			// Disables the parent's menus while this form is open.
			ClientAssist.UnableMenu(this.MdiParent);
		}
	}
}
