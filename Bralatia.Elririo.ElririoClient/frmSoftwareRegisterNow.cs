/*
 * Registration dialog. On load it shows the machine code from a Registers instance. The user types
 * a 16-character serial across four 4-character boxes, and focus moves to the next box as each one
 * fills. OK checks the serial against the code Registers derives from the machine code. On a match
 * it writes the serial into an existing file and closes the dialog. Clear empties the boxes, and
 * the online button opens a registration web page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
//产品类
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// frmSoftwareRegisterNow 的摘要说明。
	/// </summary>
	public class frmSoftwareRegisterNow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnRegisterNet;
		private System.Windows.Forms.TextBox txtOrder4;
		private System.Windows.Forms.TextBox txtOrder3;
		private System.Windows.Forms.TextBox txtOrder2;
		private System.Windows.Forms.Label lblLine6;
		private System.Windows.Forms.Label lblLine5;
		private System.Windows.Forms.Label lblLine4;
		private System.Windows.Forms.TextBox txtOrder1;
		private System.Windows.Forms.Label lblOrder;
		private System.Windows.Forms.TextBox txtMachine1;
		private System.Windows.Forms.Label lblMachine;
		private System.Windows.Forms.Label lblInitialUser;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared by Load and btnOk. btnOk asks it for the machine code once for the empty check
		/// and again to compute the expected serial, unless an earlier check fails first.
		/// </summary>
		private Registers register = new Registers();


		public frmSoftwareRegisterNow()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the explicit Dispose path releases the designer container. On the finalizer
			// path, managed components are left alone.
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
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSoftwareRegisterNow));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnRegisterNet = new System.Windows.Forms.Button();
			this.txtOrder4 = new System.Windows.Forms.TextBox();
			this.txtOrder3 = new System.Windows.Forms.TextBox();
			this.txtOrder2 = new System.Windows.Forms.TextBox();
			this.lblLine6 = new System.Windows.Forms.Label();
			this.lblLine5 = new System.Windows.Forms.Label();
			this.lblLine4 = new System.Windows.Forms.Label();
			this.txtOrder1 = new System.Windows.Forms.TextBox();
			this.lblOrder = new System.Windows.Forms.Label();
			this.txtMachine1 = new System.Windows.Forms.TextBox();
			this.lblMachine = new System.Windows.Forms.Label();
			this.lblInitialUser = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(80, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(56, 23);
			this.btnCancel.TabIndex = 85;
			this.btnCancel.Text = "重写";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.Color.Transparent;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(16, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(56, 23);
			this.btnOk.TabIndex = 84;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnRegisterNet
			// 
			this.btnRegisterNet.BackColor = System.Drawing.Color.Transparent;
			this.btnRegisterNet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRegisterNet.Location = new System.Drawing.Point(144, 72);
			this.btnRegisterNet.Name = "btnRegisterNet";
			this.btnRegisterNet.Size = new System.Drawing.Size(64, 23);
			this.btnRegisterNet.TabIndex = 86;
			this.btnRegisterNet.Text = "在线注册";
			this.btnRegisterNet.Click += new System.EventHandler(this.btnRegisterNet_Click);
			// 
			// txtOrder4
			// 
			this.txtOrder4.BackColor = System.Drawing.Color.White;
			this.txtOrder4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOrder4.Location = new System.Drawing.Point(176, 40);
			this.txtOrder4.MaxLength = 4;
			this.txtOrder4.Name = "txtOrder4";
			this.txtOrder4.Size = new System.Drawing.Size(32, 21);
			this.txtOrder4.TabIndex = 94;
			this.txtOrder4.Text = "";
			// 
			// txtOrder3
			// 
			this.txtOrder3.BackColor = System.Drawing.Color.White;
			this.txtOrder3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOrder3.Location = new System.Drawing.Point(136, 40);
			this.txtOrder3.MaxLength = 4;
			this.txtOrder3.Name = "txtOrder3";
			this.txtOrder3.Size = new System.Drawing.Size(32, 21);
			this.txtOrder3.TabIndex = 93;
			this.txtOrder3.Text = "";
			this.txtOrder3.TextChanged += new System.EventHandler(this.txtOrder3_TextChanged);
			// 
			// txtOrder2
			// 
			this.txtOrder2.BackColor = System.Drawing.Color.White;
			this.txtOrder2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOrder2.Location = new System.Drawing.Point(96, 40);
			this.txtOrder2.MaxLength = 4;
			this.txtOrder2.Name = "txtOrder2";
			this.txtOrder2.Size = new System.Drawing.Size(32, 21);
			this.txtOrder2.TabIndex = 92;
			this.txtOrder2.Text = "";
			this.txtOrder2.TextChanged += new System.EventHandler(this.txtOrder2_TextChanged);
			// 
			// lblLine6
			// 
			this.lblLine6.BackColor = System.Drawing.Color.Transparent;
			this.lblLine6.Location = new System.Drawing.Point(168, 43);
			this.lblLine6.Name = "lblLine6";
			this.lblLine6.Size = new System.Drawing.Size(16, 23);
			this.lblLine6.TabIndex = 97;
			this.lblLine6.Text = "-";
			// 
			// lblLine5
			// 
			this.lblLine5.BackColor = System.Drawing.Color.Transparent;
			this.lblLine5.Location = new System.Drawing.Point(128, 43);
			this.lblLine5.Name = "lblLine5";
			this.lblLine5.Size = new System.Drawing.Size(16, 23);
			this.lblLine5.TabIndex = 96;
			this.lblLine5.Text = "-";
			// 
			// lblLine4
			// 
			this.lblLine4.BackColor = System.Drawing.Color.Transparent;
			this.lblLine4.Location = new System.Drawing.Point(88, 43);
			this.lblLine4.Name = "lblLine4";
			this.lblLine4.Size = new System.Drawing.Size(16, 23);
			this.lblLine4.TabIndex = 95;
			this.lblLine4.Text = "-";
			// 
			// txtOrder1
			// 
			this.txtOrder1.BackColor = System.Drawing.Color.White;
			this.txtOrder1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOrder1.Location = new System.Drawing.Point(56, 40);
			this.txtOrder1.MaxLength = 4;
			this.txtOrder1.Name = "txtOrder1";
			this.txtOrder1.Size = new System.Drawing.Size(32, 21);
			this.txtOrder1.TabIndex = 91;
			this.txtOrder1.Text = "";
			this.txtOrder1.TextChanged += new System.EventHandler(this.txtOrder1_TextChanged);
			// 
			// lblOrder
			// 
			this.lblOrder.BackColor = System.Drawing.Color.Transparent;
			this.lblOrder.Location = new System.Drawing.Point(8, 43);
			this.lblOrder.Name = "lblOrder";
			this.lblOrder.Size = new System.Drawing.Size(72, 16);
			this.lblOrder.TabIndex = 90;
			this.lblOrder.Text = "序列号";
			// 
			// txtMachine1
			// 
			this.txtMachine1.BackColor = System.Drawing.Color.White;
			this.txtMachine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMachine1.Location = new System.Drawing.Point(56, 8);
			this.txtMachine1.MaxLength = 50;
			this.txtMachine1.Name = "txtMachine1";
			this.txtMachine1.ReadOnly = true;
			this.txtMachine1.Size = new System.Drawing.Size(152, 21);
			this.txtMachine1.TabIndex = 89;
			this.txtMachine1.Text = "";
			// 
			// lblMachine
			// 
			this.lblMachine.BackColor = System.Drawing.Color.Transparent;
			this.lblMachine.Location = new System.Drawing.Point(8, 11);
			this.lblMachine.Name = "lblMachine";
			this.lblMachine.Size = new System.Drawing.Size(72, 16);
			this.lblMachine.TabIndex = 88;
			this.lblMachine.Text = "注册码";
			// 
			// lblInitialUser
			// 
			this.lblInitialUser.Location = new System.Drawing.Point(8, 104);
			this.lblInitialUser.Name = "lblInitialUser";
			this.lblInitialUser.Size = new System.Drawing.Size(208, 16);
			this.lblInitialUser.TabIndex = 98;
			this.lblInitialUser.Text = "初始用户名称和密码为：888888";
			this.lblInitialUser.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// frmSoftwareRegisterNow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(224, 125);
			this.Controls.Add(this.lblInitialUser);
			this.Controls.Add(this.txtOrder4);
			this.Controls.Add(this.txtOrder3);
			this.Controls.Add(this.txtOrder2);
			this.Controls.Add(this.lblLine6);
			this.Controls.Add(this.lblLine5);
			this.Controls.Add(this.lblLine4);
			this.Controls.Add(this.txtOrder1);
			this.Controls.Add(this.lblOrder);
			this.Controls.Add(this.txtMachine1);
			this.Controls.Add(this.lblMachine);
			this.Controls.Add(this.btnRegisterNet);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSoftwareRegisterNow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "软件注册";
			this.Load += new System.EventHandler(this.frmSoftwareRegisterNow_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private void frmSoftwareRegisterNow_Load(object sender, System.EventArgs e)
		{			
			// btnOk asks for the machine code again rather than reading this box.
			this.txtMachine1.Text = register.GetMachineCode0();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing fires each box's TextChanged, but the length is then 0, so focus does not
			// jump. The read-only machine code box is left untouched.
			this.txtOrder1.Text = "";
			this.txtOrder2.Text = "";
			this.txtOrder3.Text = "";
			this.txtOrder4.Text = "";
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string order1;
			// Boxes are joined without separators and each holds at most 4 characters, so only
			// four full boxes reach 16, e.g. "ABCD"+"EFGH"+"IJKL"+"MNOP".
			order1 = this.txtOrder1.Text + this.txtOrder2.Text + this.txtOrder3.Text + this.txtOrder4.Text;
			// Every length other than 16 stops here, before any machine code is fetched. For
			// example, "ABC"+"DEFG"+"HIJK"+"LMNO" is 15 characters and is rejected.
			if (order1.Length != 16)
			{
				MessageBox.Show("序列号一共有16位！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else if (register.GetMachineCode0() == "")
			{
				// With an empty machine code no serial can be checked, so the user is asked to
				// retry rather than told the serial is wrong.
				MessageBox.Show("请重新点击注册，若还有问题请与本公司联系！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else if (register.GetOrderCode0(register.GetMachineCode0()).Trim() != order1.Trim())
			{
				// Both sides are trimmed, so leading or trailing spaces don't fail the match,
				// though the length check above still counts them.
				MessageBox.Show("注册失败, 您输入的序列号无效！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
                // A blank name means neither location had the file. The branch below relies on
                // this.
                string strFileName = "";
                // The file must already exist; it is looked for under Files in the working
                // directory, then two levels up.
                if (System.IO.File.Exists("Files/ElririoBralatia.dll"))
                {
                    strFileName = "Files/ElririoBralatia.dll";
                }
                else if (System.IO.File.Exists("../../Files/ElririoBralatia.dll"))
                {
                    strFileName = "../../Files/ElririoBralatia.dll";
                }
                else
                {
                    strFileName = "";
                }

                // If the file is missing, nothing is created, and the user only gets the warning.
                if (strFileName != "")
                {
                    try
                    {
                        // This constructor overwrites the file, so it keeps only the latest serial
                        // on one line.
                        System.IO.StreamWriter sr = new System.IO.StreamWriter(strFileName);
                        // The entered serial is written exactly as typed, without the trimming
                        // used in the comparison.
                        sr.WriteLine(order1);
                        sr.Close();
                        MessageBox.Show("注册成功, 感谢您使用我们的软件。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Reached only after a successful write; on an exception the dialog stays
                        // open with the serial still entered.
                        this.Close();
                    }
                    catch (System.Exception err)
                    {
                        // Any I/O failure is shown as its exception message, and registration is
                        // not reported as successful.
                        MessageBox.Show(err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("注册文件找不到，注册失败，请与相关人员联系！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
		}

		private void btnRegisterNet_Click(object sender, System.EventArgs e)
		{
			// Process.Start with a URL hands it to the system's default handler, so the browser
			// used depends on the machine.
			System.Diagnostics.Process.Start("http://www.pcsoft.com.cn/Card/list_card_info.aspx?SearchType=&SearchText=示例");			
		}

		private void txtOrder1_TextChanged(object sender, System.EventArgs e)
		{
			// Focus moves only once the box holds its maximum of 4 characters.
			if (this.txtOrder1.Text.Length == 4) this.txtOrder2.Focus();
		}

		private void txtOrder2_TextChanged(object sender, System.EventArgs e)
		{
			// txtOrder4 has no TextChanged handler, so focus stays in the last box once it is
			// full.
			if (this.txtOrder2.Text.Length == 4 ) this.txtOrder3.Focus();
		}

		private void txtOrder3_TextChanged(object sender, System.EventArgs e)
		{
			if (this.txtOrder3.Text.Length == 4 ) this.txtOrder4.Focus();
		}

		private void lblPhone_Click(object sender, System.EventArgs e)
		{
		}

	}
}
