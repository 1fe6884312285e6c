/*
 * Restores the data file from its backup inside the main MDI window. Loading the form disables the
 * parent's menus, and only the exit button turns them back on, so those two calls bracket the
 * form's whole life. The restore button asks for confirmation first. Restore then copies the
 * backup over the live database and ticks the progress list, and the string it returns decides
 * which message box the user sees.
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
	/// 恢复数据窗口。
	/// </summary>
	public class frmLoad : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList ilLoad;
		private System.ComponentModel.IContainer components;
		private Assist assist = null ;
		private System.Windows.Forms.ToolBar tbLoad;
		private System.Windows.Forms.ToolBarButton tbLoadExit;
		private System.Windows.Forms.ToolBarButton tbLoadLoad;
		private System.Windows.Forms.CheckedListBox clstProcess;

		#region 自动创建代码

		
		public frmLoad( frmMain parent , Assist iAssist )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmLoad));
			this.ilLoad = new System.Windows.Forms.ImageList(this.components);
			this.tbLoad = new System.Windows.Forms.ToolBar();
			this.tbLoadLoad = new System.Windows.Forms.ToolBarButton();
			this.tbLoadExit = new System.Windows.Forms.ToolBarButton();
			this.clstProcess = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// ilLoad
			// 
			this.ilLoad.ImageSize = new System.Drawing.Size(16, 16);
			this.ilLoad.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLoad.ImageStream")));
			this.ilLoad.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbLoad
			// 
			this.tbLoad.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbLoad.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbLoad.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.tbLoadLoad,
																					  this.tbLoadExit});
			this.tbLoad.DropDownArrows = true;
			this.tbLoad.ImageList = this.ilLoad;
			this.tbLoad.Location = new System.Drawing.Point(0, 0);
			this.tbLoad.Name = "tbLoad";
			this.tbLoad.ShowToolTips = true;
			this.tbLoad.Size = new System.Drawing.Size(200, 42);
			this.tbLoad.TabIndex = 0;
			this.tbLoad.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbLoad_ButtonClick);
			// 
			// tbLoadLoad
			// 
			this.tbLoadLoad.ImageIndex = 14;
			this.tbLoadLoad.Tag = "tbLoadLoad";
			this.tbLoadLoad.Text = "恢复";
			this.tbLoadLoad.ToolTipText = "数据恢复";
			// 
			// tbLoadExit
			// 
			this.tbLoadExit.ImageIndex = 9;
			this.tbLoadExit.Tag = "tbLoadExit";
			this.tbLoadExit.Text = "退出";
			this.tbLoadExit.ToolTipText = "退出";
			// 
			// clstProcess
			// 
			this.clstProcess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.clstProcess.Items.AddRange(new object[] {
															 "正在检测目录",
															 "正在恢复数据",
															 "恢复数据结束"});
			this.clstProcess.Location = new System.Drawing.Point(8, 56);
			this.clstProcess.Name = "clstProcess";
			this.clstProcess.Size = new System.Drawing.Size(176, 114);
			this.clstProcess.TabIndex = 1;
			// 
			// frmLoad
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(200, 181);
			this.ControlBox = false;
			this.Controls.Add(this.clstProcess);
			this.Controls.Add(this.tbLoad);
			this.Name = "frmLoad";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "数据恢复";
			this.Load += new System.EventHandler(this.frmLoad_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		#region 恢复函数
		private void tbLoad_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatches by the button's position in the toolbar, not by its Tag, so the order
			// given to Buttons.AddRange fixes the cases: 0 is restore and 1 is exit.
			switch( this.tbLoad.Buttons.IndexOf(e.Button) )
			{
					// 恢复
				case 0 :
					if( MessageBox.Show( "你确认要恢复数据吗？" , "提示" , MessageBoxButtons.YesNo , MessageBoxIcon.Question ) == DialogResult.Yes )
					{
						try
						{
							string message = Restore() ;
							// An empty string means the copy ran; any other text is the not-found
							// notice, shown as a warning. Exceptions from File.Copy reach the
							// catch below.
							if( message == "" )
								MessageBox.Show( "恢复数据完毕" , "提示" , MessageBoxButtons.OK ,MessageBoxIcon.Information ) ;
							else
								MessageBox.Show( message , "提示" , MessageBoxButtons.OK ,MessageBoxIcon.Warning ) ;
						}
						catch( Exception ex )
						{
							MessageBox.Show( ex.Message ,"错误" ,MessageBoxButtons.OK ,MessageBoxIcon.Error) ;
						}
					}
					break;

					// 退出
				case 1 :
					// Re-enables the parent menus that frmLoad_Load disabled; closing without this
					// call would leave them off.
					ClientAssist.EnableMenu( this.MdiParent ) ;
					this.Close() ;
					break;
			}		
		}

		/// <summary>
		/// 方法 - 用Data/Backup下的备份文件覆盖数据文件
		/// </summary>
		/// <returns>空字符串表示成功，否则为找不到备份文件的提示</returns>
		private string Restore()
		{
			string sourcepath = "" ;
			string destpath = "" ;

			// 先找当前目录下的Data，再找上两级目录下的Data
			if( File.Exists( "Data/Backup/Elririo.mdb" ) )
			{
				sourcepath = "Data/Backup/Elririo.mdb" ;
				destpath = "Data/Elririo.mdb" ;
			}
			else if( File.Exists( "../../Data/Backup/Elririo.mdb" ) )
			{
				// Relative paths resolve against the working directory, so this pair serves a
				// process started two levels below the folder that holds Data.
				sourcepath = "../../Data/Backup/Elririo.mdb" ;
				destpath = "../../Data/Elririo.mdb" ;
			}
			else
			{
				// On this path no file is copied and no progress item is ticked.
				return "备份文件找不到！" ;
			}

			// Item 0 is ticked only once a backup is found, and items 1 and 2 only after the copy
			// returns, so a failing copy leaves just item 0 checked.
			clstProcess.SetItemChecked( 0 , true ) ;
			// The overwrite flag is true, so an existing data file is replaced rather than causing
			// an error.
			File.Copy( sourcepath , destpath , true ) ;
			clstProcess.SetItemChecked( 1 , true ) ;
			clstProcess.SetItemChecked( 2, true ) ;
			return "" ;
		}

		private void frmLoad_Load(object sender, System.EventArgs e)
		{
			// Disables the parent's menus while this form is open; the exit case undoes this.
			ClientAssist.UnableMenu( this.MdiParent ) ;
		}
		#endregion
	}
}
