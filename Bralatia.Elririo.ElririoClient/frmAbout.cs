/*
 * Shows a fixed About panel inside the main MDI window: a picture, version and support labels, and
 * two clickable labels whose clicks pass a mail link and a web link to the shell. Loading the form
 * locks the parent's menu through ClientAssist. The OK button, which Enter also triggers, unlocks
 * the menu and then closes the form.
 */
using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;
using Bralatia.Elririo.ElririoBusiness ;
using System.Diagnostics ;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 关于窗口
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilAbout;
		private System.Windows.Forms.PictureBox pbAbout;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblSupport;
		private System.Windows.Forms.Label lblMail;
		private System.Windows.Forms.Label lblWebSite;
		private System.Windows.Forms.Label lblCopyright;

		//帮助类
		private Assist assist = null ;

		#region 自动创建代码

		
		public frmAbout( frmMain parent , Assist iAssist )
		{
			InitializeComponent();
			// Must be set before Load fires, because frmAbout_Load and btnExit_Click both pass
			// MdiParent to ClientAssist.
			this.MdiParent = parent ;
			assist = iAssist ;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns the image list and is created in InitializeComponent, so it is
				// null only if construction failed first.
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.ilAbout = new System.Windows.Forms.ImageList(this.components);
			this.pbAbout = new System.Windows.Forms.PictureBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblSupport = new System.Windows.Forms.Label();
			this.lblMail = new System.Windows.Forms.Label();
			this.lblWebSite = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ilAbout
			// 
			this.ilAbout.ImageSize = new System.Drawing.Size(16, 16);
			this.ilAbout.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilAbout.ImageStream")));
			this.ilAbout.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pbAbout
			// 
			this.pbAbout.Image = ((System.Drawing.Image)(resources.GetObject("pbAbout.Image")));
			this.pbAbout.Location = new System.Drawing.Point(0, 0);
			this.pbAbout.Name = "pbAbout";
			this.pbAbout.Size = new System.Drawing.Size(504, 304);
			this.pbAbout.TabIndex = 1;
			this.pbAbout.TabStop = false;
			// 
			// btnExit
			// 
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExit.Location = new System.Drawing.Point(408, 336);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(72, 23);
			this.btnExit.TabIndex = 10;
			this.btnExit.Text = "确定";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblVersion.ForeColor = System.Drawing.Color.Black;
			this.lblVersion.Location = new System.Drawing.Point(8, 312);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(240, 23);
			this.lblVersion.TabIndex = 27;
			this.lblVersion.Text = "版本信息: 2.1";
			// 
			// lblSupport
			// 
			this.lblSupport.Location = new System.Drawing.Point(8, 328);
			this.lblSupport.Name = "lblSupport";
			this.lblSupport.Size = new System.Drawing.Size(208, 23);
			this.lblSupport.TabIndex = 29;
			this.lblSupport.Text = "技术支持: 000-0000000 转 0000";
			// 
			// lblMail
			// 
			this.lblMail.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblMail.Location = new System.Drawing.Point(8, 344);
			this.lblMail.Name = "lblMail";
			this.lblMail.Size = new System.Drawing.Size(208, 23);
			this.lblMail.TabIndex = 30;
			this.lblMail.Text = "电子邮件: service@helpdesk.example";
			this.lblMail.Click += new System.EventHandler(this.lblMail_Click);
			// 
			// lblWebSite
			// 
			this.lblWebSite.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblWebSite.Location = new System.Drawing.Point(8, 360);
			this.lblWebSite.Name = "lblWebSite";
			this.lblWebSite.Size = new System.Drawing.Size(192, 23);
			this.lblWebSite.TabIndex = 31;
			this.lblWebSite.Text = "官方网站: http://www.helpdesk.example";
			this.lblWebSite.Click += new System.EventHandler(this.lblWebSite_Click);
			// 
			// lblCopyright
			// 
			this.lblCopyright.BackColor = System.Drawing.Color.White;
			this.lblCopyright.Location = new System.Drawing.Point(8, 376);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(344, 23);
			this.lblCopyright.TabIndex = 32;
			this.lblCopyright.Text = "版权所有(C) 2003-2005 示例信息技术有限公司";
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnExit;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(504, 397);
			this.ControlBox = false;
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblWebSite);
			this.Controls.Add(this.lblMail);
			this.Controls.Add(this.lblSupport);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.pbAbout);
			this.Name = "frmAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "关于";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// The form has no control box, so this button (also the Enter key via AcceptButton) is
			// the only way out; it must re-enable the menu locked in frmAbout_Load.
			ClientAssist.EnableMenu( this.MdiParent ) ;
			this.Close() ;		
		}

		/// <summary>
		/// 不可以选择菜单
		/// </summary>
		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			// Paired with EnableMenu in btnExit_Click; the constructor has already set MdiParent
			// when Load runs.
			ClientAssist.UnableMenu( this.MdiParent ) ;
		}

		private void lblMail_Click(object sender, System.EventArgs e)
		{
			// The shell opens the mailto URI in the default mail client.
			Process.Start( "mailto:service@helpdesk.example" ) ;		
		}

		private void lblWebSite_Click(object sender, System.EventArgs e)
		{
			// The shell hands the http URI to the default browser.
			Process.Start( "http://www.helpdesk.example" ) ;		
		}
	}
}
