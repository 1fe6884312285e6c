/*
 * Hosts the application's MDI workspace. Most main menu items open a modeless child form and pass
 * it this window and the shared assist object. The right-click context menu swaps the workspace
 * background. Background pictures are looked up by file name under Images relative to the working
 * directory, shown at once, then saved as the logged-in employee's path through employee, and
 * frmMain_Load restores that path on the next start. Leaving by the Exit item or by closing the
 * window goes through the same confirmation and log entry, unhooks the Closing handler and ends
 * the application.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// Main MDI window: opens each feature form, writes a log entry on exit, and applies the
	/// background picture saved for the employee who is logged in.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer-built menu fields, ordered by the Index values set in InitializeComponent; the
		/// items whose Text is "-" are separators and have no Click handler.
		/// </summary>
		private System.Windows.Forms.MainMenu mmElririo;
		private System.Windows.Forms.MenuItem menuCard;
		private System.Windows.Forms.MenuItem menuItemCardInput;
		private System.Windows.Forms.MenuItem menuItemCardQuery;
		private System.Windows.Forms.MenuItem menuItemCardPrintSetup;
		private System.Windows.Forms.MenuItem menuItemCardSept0;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuInfo;
		private System.Windows.Forms.MenuItem menuItemInfoCompany;
		private System.Windows.Forms.MenuItem menuItemInfoColor;
		private System.Windows.Forms.MenuItem menuItemInfoType;
		private System.Windows.Forms.MenuItem menuItemInfoProduct;
		private System.Windows.Forms.MenuItem menuItemInfoSept0;
		private System.Windows.Forms.MenuItem menuItemInfoEmployee;
		private System.Windows.Forms.MenuItem menuItemInfoEmployeeInput;
		private System.Windows.Forms.MenuItem menuItemInfoEmployeeQuery;
		private System.Windows.Forms.MenuItem menuSystem;
		private System.Windows.Forms.MenuItem menuItemSystemPassword;
		private System.Windows.Forms.MenuItem menuItemSystemSept0;
		private System.Windows.Forms.MenuItem menuItemSystemLog;
		private System.Windows.Forms.MenuItem menuItemSystemSept1;
		private System.Windows.Forms.MenuItem menuItemSystemBackup;
		private System.Windows.Forms.MenuItem menuItemSystemRestore;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuItemHelpFiles;
		private System.Windows.Forms.MenuItem menuItemHelpContactUs;
		private System.Windows.Forms.MenuItem menuItemHelpSept0;
		private System.Windows.Forms.MenuItem menuItemHelpAbout;
		/// <summary>
		/// This menu is assigned to the form's own ContextMenu, so right-clicking the workspace
		/// lists the background pictures.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmElririo;
		private System.Windows.Forms.MenuItem menuItemIceMountain;
		private System.Windows.Forms.MenuItem menuItemLongLeaf;
		private System.Windows.Forms.MenuItem menuItemMorning;
		/// <summary>
		/// The designer creates this tray icon inside components and makes it visible, with the
		/// same text as the window title.
		/// </summary>
		private System.Windows.Forms.NotifyIcon niElririo;
		private System.Windows.Forms.MenuItem menuItemFireMountain;
		private System.Windows.Forms.MenuItem menuItemLittleHouse;
		private System.Windows.Forms.MenuItem menuItemSand;
		private System.Windows.Forms.MenuItem menuItemBasin;
		private System.Windows.Forms.MenuItem menuItemInCloud;
		private System.Windows.Forms.MenuItem menuItemMoreImages;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemHelpSept1;
		private System.Windows.Forms.MenuItem menuItemHelpNet;

		/// <summary>
		/// Session data supplied by the caller: EmployeeId and BackgroundImageUrl are read from it
		/// here, and every child form receives the same instance.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Assist assist=null;
		/// <summary>
		/// One Logs instance is reused for the exit entry written by both exit paths.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Logs log=new Bralatia.Elririo.ElririoBusiness.Logs();
		/// <summary>
		/// Used only to save the chosen background path against assist.EmployeeId.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Employees employee=new Bralatia.Elririo.ElririoBusiness.Employees();


		/// <summary>
		/// The exit and background handlers read assist without a null check, so the caller must
		/// pass a non-null instance.
		/// </summary>
		public frmMain(Bralatia.Elririo.ElririoBusiness.Assist iAssist)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Assigning after InitializeComponent is enough, because InitializeComponent does not
			// read assist and frmMain_Load, which does, runs only when the form is shown.
			assist=iAssist;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the designer-created notify icon, so disposing it here removes that
			// icon.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.mmElririo = new System.Windows.Forms.MainMenu();
			this.menuCard = new System.Windows.Forms.MenuItem();
			this.menuItemCardInput = new System.Windows.Forms.MenuItem();
			this.menuItemCardQuery = new System.Windows.Forms.MenuItem();
			this.menuItemCardPrintSetup = new System.Windows.Forms.MenuItem();
			this.menuItemCardSept0 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuInfo = new System.Windows.Forms.MenuItem();
			this.menuItemInfoCompany = new System.Windows.Forms.MenuItem();
			this.menuItemInfoColor = new System.Windows.Forms.MenuItem();
			this.menuItemInfoType = new System.Windows.Forms.MenuItem();
			this.menuItemInfoProduct = new System.Windows.Forms.MenuItem();
			this.menuItemInfoSept0 = new System.Windows.Forms.MenuItem();
			this.menuItemInfoEmployee = new System.Windows.Forms.MenuItem();
			this.menuItemInfoEmployeeInput = new System.Windows.Forms.MenuItem();
			this.menuItemInfoEmployeeQuery = new System.Windows.Forms.MenuItem();
			this.menuSystem = new System.Windows.Forms.MenuItem();
			this.menuItemSystemPassword = new System.Windows.Forms.MenuItem();
			this.menuItemSystemSept0 = new System.Windows.Forms.MenuItem();
			this.menuItemSystemLog = new System.Windows.Forms.MenuItem();
			this.menuItemSystemSept1 = new System.Windows.Forms.MenuItem();
			this.menuItemSystemBackup = new System.Windows.Forms.MenuItem();
			this.menuItemSystemRestore = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpFiles = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSept0 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpContactUs = new System.Windows.Forms.MenuItem();
			this.menuItemHelpNet = new System.Windows.Forms.MenuItem();
			this.menuItemHelpSept1 = new System.Windows.Forms.MenuItem();
			this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
			this.cmElririo = new System.Windows.Forms.ContextMenu();
			this.menuItemIceMountain = new System.Windows.Forms.MenuItem();
			this.menuItemMorning = new System.Windows.Forms.MenuItem();
			this.menuItemFireMountain = new System.Windows.Forms.MenuItem();
			this.menuItemSand = new System.Windows.Forms.MenuItem();
			this.menuItemLongLeaf = new System.Windows.Forms.MenuItem();
			this.menuItemInCloud = new System.Windows.Forms.MenuItem();
			this.menuItemLittleHouse = new System.Windows.Forms.MenuItem();
			this.menuItemBasin = new System.Windows.Forms.MenuItem();
			this.menuItemMoreImages = new System.Windows.Forms.MenuItem();
			this.niElririo = new System.Windows.Forms.NotifyIcon(this.components);
			// 
			// mmElririo
			// 
			this.mmElririo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuCard,
																						this.menuInfo,
																						this.menuSystem,
																						this.menuHelp});
			// 
			// menuCard
			// 
			this.menuCard.Index = 0;
			this.menuCard.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemCardInput,
																					  this.menuItemCardQuery,
																					  this.menuItemCardPrintSetup,
																					  this.menuItemCardSept0,
																					  this.menuItemExit});
			this.menuCard.Text = "合格证管理";
			// 
			// menuItemCardInput
			// 
			this.menuItemCardInput.Index = 0;
			this.menuItemCardInput.Text = "合格证录入";
			this.menuItemCardInput.Click += new System.EventHandler(this.menuItemCardInput_Click);
			// 
			// menuItemCardQuery
			// 
			this.menuItemCardQuery.Index = 1;
			this.menuItemCardQuery.Text = "合格证查询";
			this.menuItemCardQuery.Click += new System.EventHandler(this.menuItemCardQuery_Click);
			// 
			// menuItemCardPrintSetup
			// 
			this.menuItemCardPrintSetup.Index = 2;
			this.menuItemCardPrintSetup.Text = "合格证打印设置";
			this.menuItemCardPrintSetup.Click += new System.EventHandler(this.menuItemCardPrintSetup_Click);
			// 
			// menuItemCardSept0
			// 
			this.menuItemCardSept0.Index = 3;
			this.menuItemCardSept0.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 4;
			this.menuItemExit.Text = "退出系统";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuInfo
			// 
			this.menuInfo.Index = 1;
			this.menuInfo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemInfoCompany,
																					 this.menuItemInfoColor,
																					 this.menuItemInfoType,
																					 this.menuItemInfoProduct,
																					 this.menuItemInfoSept0,
																					 this.menuItemInfoEmployee});
			this.menuInfo.Text = "基本信息";
			// 
			// menuItemInfoCompany
			// 
			this.menuItemInfoCompany.Index = 0;
			this.menuItemInfoCompany.Text = "公司信息";
			this.menuItemInfoCompany.Click += new System.EventHandler(this.menuItemInfoCompany_Click);
			// 
			// menuItemInfoColor
			// 
			this.menuItemInfoColor.Index = 1;
			this.menuItemInfoColor.Text = "颜色信息";
			this.menuItemInfoColor.Click += new System.EventHandler(this.menuItemInfoColor_Click);
			// 
			// menuItemInfoType
			// 
			this.menuItemInfoType.Index = 2;
			this.menuItemInfoType.Text = "车架规格信息";
			this.menuItemInfoType.Click += new System.EventHandler(this.menuItemInfoType_Click);
			// 
			// menuItemInfoProduct
			// 
			this.menuItemInfoProduct.Index = 3;
			this.menuItemInfoProduct.Text = "产品型号信息";
			this.menuItemInfoProduct.Click += new System.EventHandler(this.menuItemInfoProduct_Click);
			// 
			// menuItemInfoSept0
			// 
			this.menuItemInfoSept0.Index = 4;
			this.menuItemInfoSept0.Text = "-";
			// 
			// menuItemInfoEmployee
			// 
			this.menuItemInfoEmployee.Index = 5;
			this.menuItemInfoEmployee.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.menuItemInfoEmployeeInput,
																								  this.menuItemInfoEmployeeQuery});
			this.menuItemInfoEmployee.Text = "员工信息";
			// 
			// menuItemInfoEmployeeInput
			// 
			this.menuItemInfoEmployeeInput.Index = 0;
			this.menuItemInfoEmployeeInput.Text = "员工录入";
			this.menuItemInfoEmployeeInput.Click += new System.EventHandler(this.menuItemInfoEmployeeInput_Click);
			// 
			// menuItemInfoEmployeeQuery
			// 
			this.menuItemInfoEmployeeQuery.Index = 1;
			this.menuItemInfoEmployeeQuery.Text = "员工查询";
			this.menuItemInfoEmployeeQuery.Click += new System.EventHandler(this.menuItemInfoEmployeeQuery_Click);
			// 
			// menuSystem
			// 
			this.menuSystem.Index = 2;
			this.menuSystem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItemSystemPassword,
																					   this.menuItemSystemSept0,
																					   this.menuItemSystemLog,
																					   this.menuItemSystemSept1,
																					   this.menuItemSystemBackup,
																					   this.menuItemSystemRestore});
			this.menuSystem.Text = "系统管理";
			// 
			// menuItemSystemPassword
			// 
			this.menuItemSystemPassword.Index = 0;
			this.menuItemSystemPassword.Text = "修改密码";
			this.menuItemSystemPassword.Click += new System.EventHandler(this.menuItemSystemPassword_Click);
			// 
			// menuItemSystemSept0
			// 
			this.menuItemSystemSept0.Index = 1;
			this.menuItemSystemSept0.Text = "-";
			// 
			// menuItemSystemLog
			// 
			this.menuItemSystemLog.Index = 2;
			this.menuItemSystemLog.Text = "查看日志";
			this.menuItemSystemLog.Click += new System.EventHandler(this.menuItemSystemLog_Click);
			// 
			// menuItemSystemSept1
			// 
			this.menuItemSystemSept1.Index = 3;
			this.menuItemSystemSept1.Text = "-";
			// 
			// menuItemSystemBackup
			// 
			this.menuItemSystemBackup.Index = 4;
			this.menuItemSystemBackup.Text = "数据备份";
			this.menuItemSystemBackup.Click += new System.EventHandler(this.menuItemSystemBackup_Click);
			// 
			// menuItemSystemRestore
			// 
			this.menuItemSystemRestore.Index = 5;
			this.menuItemSystemRestore.Text = "数据恢复";
			this.menuItemSystemRestore.Click += new System.EventHandler(this.menuItemSystemRestore_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 3;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemHelpFiles,
																					 this.menuItemHelpSept0,
																					 this.menuItemHelpContactUs,
																					 this.menuItemHelpNet,
																					 this.menuItemHelpSept1,
																					 this.menuItemHelpAbout});
			this.menuHelp.Text = "帮助";
			// 
			// menuItemHelpFiles
			// 
			this.menuItemHelpFiles.Index = 0;
			this.menuItemHelpFiles.Text = "帮助";
			this.menuItemHelpFiles.Click += new System.EventHandler(this.menuItemHelpFiles_Click);
			// 
			// menuItemHelpSept0
			// 
			this.menuItemHelpSept0.Index = 1;
			this.menuItemHelpSept0.Text = "-";
			// 
			// menuItemHelpContactUs
			// 
			this.menuItemHelpContactUs.Index = 2;
			this.menuItemHelpContactUs.Text = "联系我们";
			this.menuItemHelpContactUs.Click += new System.EventHandler(this.menuItemHelpContactUs_Click);
			// 
			// menuItemHelpNet
			// 
			this.menuItemHelpNet.Index = 3;
			this.menuItemHelpNet.Text = "网上注册";
			this.menuItemHelpNet.Click += new System.EventHandler(this.menuItemHelpNet_Click);
			// 
			// menuItemHelpSept1
			// 
			this.menuItemHelpSept1.Index = 4;
			this.menuItemHelpSept1.Text = "-";
			// 
			// menuItemHelpAbout
			// 
			this.menuItemHelpAbout.Index = 5;
			this.menuItemHelpAbout.Text = "关于";
			this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
			// 
			// cmElririo
			// 
			this.cmElririo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemIceMountain,
																						this.menuItemMorning,
																						this.menuItemFireMountain,
																						this.menuItemSand,
																						this.menuItemLongLeaf,
																						this.menuItemInCloud,
																						this.menuItemLittleHouse,
																						this.menuItemBasin,
																						this.menuItemMoreImages});
			// 
			// menuItemIceMountain
			// 
			this.menuItemIceMountain.Index = 0;
			this.menuItemIceMountain.Text = "冰山";
			this.menuItemIceMountain.Click += new System.EventHandler(this.menuItemIceMountain_Click);
			// 
			// menuItemMorning
			// 
			this.menuItemMorning.Index = 1;
			this.menuItemMorning.Text = "晨曦";
			this.menuItemMorning.Click += new System.EventHandler(this.menuItemMorning_Click);
			// 
			// menuItemFireMountain
			// 
			this.menuItemFireMountain.Index = 2;
			this.menuItemFireMountain.Text = "祥云";
			this.menuItemFireMountain.Click += new System.EventHandler(this.menuItemFireMountain_Click);
			// 
			// menuItemSand
			// 
			this.menuItemSand.Index = 3;
			this.menuItemSand.Text = "斜纹沙";
			this.menuItemSand.Click += new System.EventHandler(this.menuItemSand_Click);
			// 
			// menuItemLongLeaf
			// 
			this.menuItemLongLeaf.Index = 4;
			this.menuItemLongLeaf.Text = "长春蔓";
			this.menuItemLongLeaf.Click += new System.EventHandler(this.menuItemLongLeaf_Click);
			// 
			// menuItemInCloud
			// 
			this.menuItemInCloud.Index = 5;
			this.menuItemInCloud.Text = "云中峭壁";
			this.menuItemInCloud.Click += new System.EventHandler(this.menuItemInCloud_Click);
			// 
			// menuItemLittleHouse
			// 
			this.menuItemLittleHouse.Index = 6;
			this.menuItemLittleHouse.Text = "旷野中的小屋";
			this.menuItemLittleHouse.Click += new System.EventHandler(this.menuItemLittleHouse_Click);
			// 
			// menuItemBasin
			// 
			this.menuItemBasin.Index = 7;
			this.menuItemBasin.Text = "约塞米蒂山谷";
			this.menuItemBasin.Click += new System.EventHandler(this.menuItemBasin_Click);
			// 
			// menuItemMoreImages
			// 
			this.menuItemMoreImages.Index = 8;
			this.menuItemMoreImages.Text = "更多背景图片";
			// 
			// niElririo
			// 
			this.niElririo.Icon = ((System.Drawing.Icon)(resources.GetObject("niElririo.Icon")));
			this.niElririo.Text = "祥云电动车合格证管理系统 V2.1版";
			this.niElririo.Visible = true;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(760, 441);
			this.ContextMenu = this.cmElririo;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mmElririo;
			this.Name = "frmMain";
			this.Text = "祥云电动车合格证管理系统 V2.1版";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);

		}
		#endregion

		/// <summary>
		/// Asks for confirmation first. Cancel leaves the application running.
		/// </summary>
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			// Only OK continues; Cancel, or dismissing the box, returns without logging or
			// exiting.
			if (MessageBox.Show("您是否真的要退出本系统？","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information)==DialogResult.OK)
			{
				try
				{
					// The entry records the employee id from assist and the local time at the
					// moment the user confirmed.
					log.InsertAnLog("退出系统",assist.EmployeeId,System.DateTime.Now);
				}
					//如果发生错误，就显示错误提示
				catch(Exception ex)
				{
					// The exception text is appended to the fixed message so the user sees the
					// underlying cause.
					MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
					//使用finally无论是否发生异常都会执行的语句
				finally
				{
					// The exit runs in finally, so a failed log write is reported but never keeps
					// the user from quitting.
					this.Closing-=new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
					// The Closing handler was removed on the line above so that, as
					// Application.Exit closes this window, frmMain_Closing does not prompt again
					// or write a second log entry.
					Application.Exit();
				}
			}
		}

		/// <summary>
		/// Covers closing the window directly, such as with the title bar button. It uses the same
		/// prompt and log entry as the Exit menu item.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If the user declines, e.Cancel keeps the window open and nothing is logged.
			if (MessageBox.Show("您是否真的要退出本系统？","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information)==DialogResult.OK)
			{
				// Reached only after OK, with the same try, catch and finally shape as
				// menuItemExit_Click, so a log failure is shown but still ends the application.
				try
				{
					log.InsertAnLog("退出系统",assist.EmployeeId,System.DateTime.Now);
				}
					//如果发生错误，就显示错误提示
				catch(Exception ex)
				{
					MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
					//使用finally无论是否发生异常都会执行的语句
				finally
				{
					// Exit is started from inside this Closing event, so the handler removes
					// itself first and is not run again for the same window.
					this.Closing-=new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
					Application.Exit();
				}
			}
			else
				e.Cancel=true;
		}

		/// <summary>
		/// Each feature form gets this window and the shared assist. It is shown modelessly, so
		/// several can be open at once.
		/// </summary>
		private void menuItemCardInput_Click(object sender, System.EventArgs e)
		{
			frmCardInput frmCardInput=new frmCardInput(this,assist);
			frmCardInput.Show();
		}

		private void menuItemCardQuery_Click(object sender, System.EventArgs e)
		{
			// A new instance is created per click, so choosing the item twice opens two separate
			// query windows.
			frmCardQuery frmCardQuery=new frmCardQuery(this,assist);
			frmCardQuery.Show();
		}

		private void menuItemCardPrintSetup_Click(object sender, System.EventArgs e)
		{
			frmCardPrintSetup frmCardPrintSetup=new frmCardPrintSetup(this,assist);
			frmCardPrintSetup.Show();
		}

		/// <summary>
		/// The base-information items all follow the same pattern, each passing this form and
		/// assist to its own input form.
		/// </summary>
		private void menuItemInfoCompany_Click(object sender, System.EventArgs e)
		{
			frmCompanyInput frmCompanyInput=new frmCompanyInput(this,assist);
			frmCompanyInput.Show();
		}

		private void menuItemInfoColor_Click(object sender, System.EventArgs e)
		{
			frmColorInput frmColorInput=new frmColorInput(this,assist);
			frmColorInput.Show();
		}

		private void menuItemInfoType_Click(object sender, System.EventArgs e)
		{
			frmTypeInput frmTypeInput=new frmTypeInput(this,assist);
			frmTypeInput.Show();		
		}

		private void menuItemInfoProduct_Click(object sender, System.EventArgs e)
		{
			frmProductInput frmProductInput=new frmProductInput(this,assist);
			frmProductInput.Show();
		}

		/// <summary>
		/// The two employee items sit under a submenu and open separate input and query forms.
		/// </summary>
		private void menuItemInfoEmployeeInput_Click(object sender, System.EventArgs e)
		{
			frmEmployeeInput frmEmployeeInput=new frmEmployeeInput(this,assist);
			frmEmployeeInput.Show();
		}

		private void menuItemInfoEmployeeQuery_Click(object sender, System.EventArgs e)
		{
			frmEmployeeQuery frmEmployeeQuery=new frmEmployeeQuery(this,assist);
			frmEmployeeQuery.Show();
		}

		private void menuItemSystemPassword_Click(object sender, System.EventArgs e)
		{
			// The password form receives assist, which carries the EmployeeId of the employee who
			// is logged in.
			frmPassword frmPassword=new frmPassword(this,assist);
			frmPassword.Show();
		}

		private void menuItemSystemLog_Click(object sender, System.EventArgs e)
		{
			frmLogQuery frmLogQuery=new frmLogQuery(this,assist);
			frmLogQuery.Show();
		}

		private void menuItemSystemBackup_Click(object sender, System.EventArgs e)
		{
			frmBackup frmBackup=new frmBackup(this,assist);
			frmBackup.Show();
		}
	
		private void menuItemSystemRestore_Click(object sender, System.EventArgs e)
		{
			// Restore opens frmLoad; like backup it is modeless, so it can be open alongside other
			// child forms.
			frmLoad frmLoad=new frmLoad(this,assist);
			frmLoad.Show();
		}

		private void menuItemHelpContactUs_Click(object sender, System.EventArgs e)
		{
			// Process.Start hands the web address to the shell, which opens it in the default
			// browser; there is no try here, so a failure escapes this handler.
			System.Diagnostics.Process.Start("http://www.vendor.example");
		}

		private void menuItemHelpAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frmAbout=new frmAbout(this,assist);
			frmAbout.Show();
		}

		/// <summary>
		/// Background order: the employee's saved path if it is non-empty and the file exists, then
		/// the default picture found by GetBackgroundImageUrl. If neither is found, the image from
		/// the form's resources stays.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The field now refers to a new NotifyIcon with no Icon, Text or Visible set, while
			// the designer's icon stays owned by components.
			niElririo=new NotifyIcon();
			try
			{
				// The && stops on an empty path, so File.Exists is only called for a stored value;
				// a stored path that no longer resolves falls through to the default.
				if (assist.BackgroundImageUrl!="" && File.Exists(assist.BackgroundImageUrl))
					this.BackgroundImage=Image.FromFile(assist.BackgroundImageUrl);
				else if (GetBackgroundImageUrl("火山.jpg")!="")
					this.BackgroundImage=Image.FromFile(GetBackgroundImageUrl("火山.jpg"));
			}
			catch(Exception ex)
			{
				// A picture that cannot be loaded is only reported. The form still opens.
				MessageBox.Show(ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}							
		}

		/// <summary>
		/// Relative paths resolve against the current working directory. Images\ is tried first,
		/// then two levels up, for example when running from bin\Debug. "冰山.jpg" gives
		/// "Images/冰山.jpg" or "../../Images/冰山.jpg".
		/// </summary>
		private string GetBackgroundImageUrl(string iImageUrl)
		{
			// Returns "" when neither location has the file, and callers test for "" before
			// loading.
			if (File.Exists("Images/"+iImageUrl))
				return "Images/"+iImageUrl;
			else if (File.Exists("../../Images/"+iImageUrl))
				return "../../Images/"+iImageUrl;			
			else
				return "";
		}

		/// <summary>
		/// Each background item follows the same steps: find the file, show it, then store the path
		/// on the employee record. A missing file does nothing.
		/// </summary>
		private void menuItemIceMountain_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The chosen file name is resolved first; if neither folder has it the result is
				// "" and the click has no effect.
				string tempImageUrl=GetBackgroundImageUrl("冰山.jpg");
				if (tempImageUrl!="")
				{
					// The picture is shown before it is saved. If the save throws, the new
					// background stays for this session but is not stored.
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					// The stored path is relative, so the File.Exists check at load only finds it
					// again when the working directory resolves it the same way.
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 
				}
			}
					//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				// Both a picture that cannot be read and a failed save end up here with the same
				// message.
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void menuItemMorning_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same steps as menuItemIceMountain_Click with a different file name.
				string tempImageUrl=GetBackgroundImageUrl("晨曦.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 	
				}
			}
					//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void menuItemFireMountain_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This is the file frmMain_Load falls back to, so choosing it stores the same
				// picture that appears when no saved path resolves.
				string tempImageUrl=GetBackgroundImageUrl("火山.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 					}
			}
					//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void menuItemSand_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same find, show and save sequence; the saved value is the relative string
				// returned, not an absolute path.
				string tempImageUrl=GetBackgroundImageUrl("斜纹沙.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 					}
			}
					//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void menuItemLongLeaf_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same sequence again; only the file name passed to GetBackgroundImageUrl differs.
				string tempImageUrl=GetBackgroundImageUrl("长春蔓.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 					}
			}
					//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}	
		}

		private void menuItemInCloud_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same sequence; a save that throws after the picture is shown leaves it visible
				// but unsaved.
				string tempImageUrl=GetBackgroundImageUrl("云中峭壁.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 					}
			}
			//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}	
		}

		private void menuItemLittleHouse_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same sequence with a different file name.
				string tempImageUrl=GetBackgroundImageUrl("旷野中的小屋.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);	
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl); 					}
			}

					//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void menuItemBasin_Click(object sender, System.EventArgs e)
		{
			try
			{
				// File.Exists is the only test, so a file that exists but is not a valid image
				// makes Image.FromFile throw, and the catch below reports it.
				string tempImageUrl=GetBackgroundImageUrl("约塞米蒂山谷.jpg");
				if (tempImageUrl!="")
				{
					this.BackgroundImage=Image.FromFile(tempImageUrl);
					employee.UpdateEmployeeBackgroundImage(assist.EmployeeId,tempImageUrl);
				}
			}
			//如果发生错误，就显示错误提示
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The help file is found the same way as the pictures: Files\ first, then two levels up.
		/// </summary>
		private void menuItemHelpFiles_Click(object sender, System.EventArgs e)
		{
			// Stays "" only on the warning branch, where it is never used.
			string helpUrl="";
			// Backslashes are used here and forward slashes in GetBackgroundImageUrl; Windows
			// accepts both, and both resolve against the same working directory.
			if (File.Exists(@"Files\ElririoHelp.chm"))
			{
				helpUrl=@"Files\ElririoHelp.chm";
				// Process.Start opens the .chm with whatever program the shell associates with it.
				Process.Start(helpUrl);
			}
			else if (File.Exists(@"..\..\Files\ElririoHelp.chm"))
			{
				// Fallback for running two levels below the application folder, matching the image
				// lookup.
				helpUrl=@"..\..\Files\ElririoHelp.chm";
				Process.Start(helpUrl);
			}
			else
				MessageBox.Show("帮助文件找不到！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);			
		}

		private void menuItemHelpNet_Click(object sender, System.EventArgs e)
		{
			// Opens a fixed web address through the shell, like menuItemHelpContactUs_Click; the
			// search term is part of that fixed string, and a failure is not caught here either.
			System.Diagnostics.Process.Start("http://www.pcsoft.com.cn/Card/list_card_info.aspx?SearchType=&SearchText=祥云");
		}

	}
}
