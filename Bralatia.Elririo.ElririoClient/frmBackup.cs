/*
 * An MDI child window that copies the Access database file into a Backup subfolder next to it.
 * Loading it disables the parent's menus, and the exit button re-enables them before closing. The
 * backup button asks for confirmation, finds the data file, copies it with overwrite, and ticks
 * the three progress items in turn.
 */
using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;
using Bralatia.Elririo.ElririoBusiness ;
using System.IO ;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 备份数据窗口。
	/// </summary>
	public class frmBackup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList ilBackup;
		private System.ComponentModel.IContainer components;
		private Assist assist = null ;
		private System.Windows.Forms.ToolBar tbBackup;
		private System.Windows.Forms.ToolBarButton tbBackupExit;
		private System.Windows.Forms.ToolBarButton tbBackupBackup;
		private System.Windows.Forms.CheckedListBox clstProcess;

		#region 自动创建代码

		
		/// <summary>
		/// The parent becomes the MDI parent, which the menu disable and enable calls rely on.
		/// </summary>
		public frmBackup( frmMain parent , Assist iAssist )
		{
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBackup));
			this.ilBackup = new System.Windows.Forms.ImageList(this.components);
			this.tbBackup = new System.Windows.Forms.ToolBar();
			this.tbBackupBackup = new System.Windows.Forms.ToolBarButton();
			this.tbBackupExit = new System.Windows.Forms.ToolBarButton();
			this.clstProcess = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// ilBackup
			// 
			this.ilBackup.ImageSize = new System.Drawing.Size(16, 16);
			this.ilBackup.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilBackup.ImageStream")));
			this.ilBackup.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbBackup
			// 
			this.tbBackup.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbBackup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbBackup.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbBackupBackup,
																						this.tbBackupExit});
			this.tbBackup.DropDownArrows = true;
			this.tbBackup.ImageList = this.ilBackup;
			this.tbBackup.Location = new System.Drawing.Point(0, 0);
			this.tbBackup.Name = "tbBackup";
			this.tbBackup.ShowToolTips = true;
			this.tbBackup.Size = new System.Drawing.Size(200, 42);
			this.tbBackup.TabIndex = 0;
			this.tbBackup.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbBackup_ButtonClick);
			// 
			// tbBackupBackup
			// 
			this.tbBackupBackup.ImageIndex = 14;
			this.tbBackupBackup.Tag = "tbBackupBackup";
			this.tbBackupBackup.Text = "备份";
			this.tbBackupBackup.ToolTipText = "数据备份";
			// 
			// tbBackupExit
			// 
			this.tbBackupExit.ImageIndex = 9;
			this.tbBackupExit.Tag = "tbBackupExit";
			this.tbBackupExit.Text = "退出";
			this.tbBackupExit.ToolTipText = "退出";
			// 
			// clstProcess
			// 
			this.clstProcess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.clstProcess.Items.AddRange(new object[] {
															 "正在检测目录",
															 "正在备份数据",
															 "备份数据结束"});
			this.clstProcess.Location = new System.Drawing.Point(8, 56);
			this.clstProcess.Name = "clstProcess";
			this.clstProcess.Size = new System.Drawing.Size(176, 114);
			this.clstProcess.TabIndex = 1;
			// 
			// frmBackup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(200, 181);
			this.ControlBox = false;
			this.Controls.Add(this.clstProcess);
			this.Controls.Add(this.tbBackup);
			this.Name = "frmBackup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "数据备份";
			this.Load += new System.EventHandler(this.frmBackup_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		#region 备份函数
		private void tbBackup_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Cases follow button order: index 0 is backup, 1 is exit.
			switch( this.tbBackup.Buttons.IndexOf(e.Button) )
			{
					// 备份
				case 0 :
					if( MessageBox.Show( "你确认要备份数据吗？" , "提示" , MessageBoxButtons.YesNo , MessageBoxIcon.Question ) == DialogResult.Yes )
					{
						try
						{
							// Data\\Elririo.mdb
							string sourcepath = "" ;
							string destpath = "" ;

							// Checks the run folder first, then two levels up, and the destination
							// mirrors whichever source is found.
							if( File.Exists( "Data/Elririo.mdb" ) )
							{
								sourcepath = "Data/Elririo.mdb" ;
								destpath = "Data/Backup/Elririo.mdb" ;
							}
							else if( File.Exists( "../../Data/Elririo.mdb" ) )
							{
								sourcepath = "../../Data/Elririo.mdb" ;
								destpath = "../../Data/Backup/Elririo.mdb" ;
							}
							else
							{
								MessageBox.Show( "数据文件找不到！" , "提示" , MessageBoxButtons.OK ,MessageBoxIcon.Warning ) ;
								// Leaves the switch with no progress items ticked.
								break ;
							}
							
							clstProcess.SetItemChecked( 0 , true ) ;
							// If this throws, for example because the Backup folder is missing,
							// only the first item stays ticked.
							File.Copy( sourcepath , destpath , true ) ;
							clstProcess.SetItemChecked( 1 , true ) ;
							clstProcess.SetItemChecked( 2, true ) ;
							MessageBox.Show( "备份数据完毕" , "提示" , MessageBoxButtons.OK ,MessageBoxIcon.Information ) ;
						}
						catch( Exception ex )
						{
							MessageBox.Show( ex.Message ,"错误" ,MessageBoxButtons.OK ,MessageBoxIcon.Error) ;
						}
					}
					break;

					// 退出
				case 1 :
					// Without this the parent's menus would stay disabled after the form closes.
					ClientAssist.EnableMenu( this.MdiParent ) ;
					this.Close() ;
					break;
			}		
		}

		private void frmBackup_Load(object sender, System.EventArgs e)
		{
			ClientAssist.UnableMenu( this.MdiParent ) ;
		}
		#endregion
	}
}
