/*
 * Edits the left and top print offsets for eight certificate fields. On load it fetches a DataSet
 * through Prints.GetPrints and binds the sixteen text boxes to the Elririo_Prints table. The
 * toolbar saves, reverts or exits. Saving sends only the changed rows to UpdatePrints. When the
 * reply lacks "失败", it accepts the changes and rebuilds assist.PrintsSetting from the first row.
 * The main menu is disabled from load until exit. A failed load sets isError and disables save and
 * cancel, so only exit works.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 合格证打印设置：合格证上八项内容的打印位置（左边距、上边距）
	/// </summary>
	public class frmCardPrintSetup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList ilCardPrintSetup;
		private System.Windows.Forms.ToolBar tbCardPrintSetup;
		private System.Windows.Forms.ToolBarButton tbCardPrintSetupSave;
		private System.Windows.Forms.ToolBarButton tbCardPrintSetupCancel;
		private System.Windows.Forms.ToolBarButton tbCardPrintSetupExit;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbPrintInfo;
		private System.Windows.Forms.Label lblLeft;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.TextBox txtPrintLeft1;
		private System.Windows.Forms.TextBox txtPrintTop1;
		private System.Windows.Forms.Label lblFrameId;
		private System.Windows.Forms.TextBox txtPrintLeft2;
		private System.Windows.Forms.TextBox txtPrintTop2;
		private System.Windows.Forms.Label lblEnginId;
		private System.Windows.Forms.TextBox txtPrintLeft3;
		private System.Windows.Forms.TextBox txtPrintTop3;
		private System.Windows.Forms.Label lblCardId;
		private System.Windows.Forms.TextBox txtPrintLeft4;
		private System.Windows.Forms.TextBox txtPrintTop4;
		private System.Windows.Forms.Label lblYear;
		private System.Windows.Forms.TextBox txtPrintLeft5;
		private System.Windows.Forms.TextBox txtPrintTop5;
		private System.Windows.Forms.Label lblMonth;
		private System.Windows.Forms.TextBox txtPrintLeft6;
		private System.Windows.Forms.TextBox txtPrintTop6;
		private System.Windows.Forms.Label lblDay;
		private System.Windows.Forms.TextBox txtPrintLeft7;
		private System.Windows.Forms.TextBox txtPrintTop7;
		private System.Windows.Forms.Label lblChecker;
		private System.Windows.Forms.TextBox txtPrintLeft8;
		private System.Windows.Forms.TextBox txtPrintTop8;
		/// <summary>
		/// This is the caller's shared object; its PrintsSetting is replaced after each successful
		/// save.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Assist assist=null;
		/// <summary>
		/// It is set by any of the three load failures. Exit then skips the change check, because
		/// prints may be null or unbound.
		/// </summary>
		private bool isError=false;
		/// <summary>
		/// It is null until GetPrints succeeds, and it is the source of every text box binding.
		/// </summary>
		private DataSet prints=null;
		/// <summary>
		/// The same instance loads the settings and saves the changes.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Prints print=new Bralatia.Elririo.ElririoBusiness.Prints();

		public frmCardPrintSetup(frmMain parent,Bralatia.Elririo.ElririoBusiness.Assist iAssist)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// Load relies on MdiParent to disable the main menu, so the parent must be set here.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCardPrintSetup));
			this.ilCardPrintSetup = new System.Windows.Forms.ImageList(this.components);
			this.tbCardPrintSetup = new System.Windows.Forms.ToolBar();
			this.tbCardPrintSetupSave = new System.Windows.Forms.ToolBarButton();
			this.tbCardPrintSetupCancel = new System.Windows.Forms.ToolBarButton();
			this.tbCardPrintSetupExit = new System.Windows.Forms.ToolBarButton();
			this.gbPrintInfo = new System.Windows.Forms.GroupBox();
			this.lblLeft = new System.Windows.Forms.Label();
			this.lblTop = new System.Windows.Forms.Label();
			this.lblProductName = new System.Windows.Forms.Label();
			this.txtPrintLeft1 = new System.Windows.Forms.TextBox();
			this.txtPrintTop1 = new System.Windows.Forms.TextBox();
			this.lblFrameId = new System.Windows.Forms.Label();
			this.txtPrintLeft2 = new System.Windows.Forms.TextBox();
			this.txtPrintTop2 = new System.Windows.Forms.TextBox();
			this.lblEnginId = new System.Windows.Forms.Label();
			this.txtPrintLeft3 = new System.Windows.Forms.TextBox();
			this.txtPrintTop3 = new System.Windows.Forms.TextBox();
			this.lblCardId = new System.Windows.Forms.Label();
			this.txtPrintLeft4 = new System.Windows.Forms.TextBox();
			this.txtPrintTop4 = new System.Windows.Forms.TextBox();
			this.lblYear = new System.Windows.Forms.Label();
			this.txtPrintLeft5 = new System.Windows.Forms.TextBox();
			this.txtPrintTop5 = new System.Windows.Forms.TextBox();
			this.lblMonth = new System.Windows.Forms.Label();
			this.txtPrintLeft6 = new System.Windows.Forms.TextBox();
			this.txtPrintTop6 = new System.Windows.Forms.TextBox();
			this.lblDay = new System.Windows.Forms.Label();
			this.txtPrintLeft7 = new System.Windows.Forms.TextBox();
			this.txtPrintTop7 = new System.Windows.Forms.TextBox();
			this.lblChecker = new System.Windows.Forms.Label();
			this.txtPrintLeft8 = new System.Windows.Forms.TextBox();
			this.txtPrintTop8 = new System.Windows.Forms.TextBox();
			this.gbPrintInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// ilCardPrintSetup
			// 
			this.ilCardPrintSetup.ImageSize = new System.Drawing.Size(16, 16);
			this.ilCardPrintSetup.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilCardPrintSetup.ImageStream")));
			this.ilCardPrintSetup.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbCardPrintSetup
			// 
			this.tbCardPrintSetup.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbCardPrintSetup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbCardPrintSetup.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																								this.tbCardPrintSetupSave,
																								this.tbCardPrintSetupCancel,
																								this.tbCardPrintSetupExit});
			this.tbCardPrintSetup.DropDownArrows = true;
			this.tbCardPrintSetup.ImageList = this.ilCardPrintSetup;
			this.tbCardPrintSetup.Location = new System.Drawing.Point(0, 0);
			this.tbCardPrintSetup.Name = "tbCardPrintSetup";
			this.tbCardPrintSetup.ShowToolTips = true;
			this.tbCardPrintSetup.Size = new System.Drawing.Size(312, 42);
			this.tbCardPrintSetup.TabIndex = 1;
			this.tbCardPrintSetup.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbCardPrintSetup_ButtonClick);
			// 
			// tbCardPrintSetupSave
			// 
			this.tbCardPrintSetupSave.ImageIndex = 0;
			this.tbCardPrintSetupSave.Tag = "tbCardPrintSetupSave";
			this.tbCardPrintSetupSave.Text = "保存";
			this.tbCardPrintSetupSave.ToolTipText = "保存";
			// 
			// tbCardPrintSetupCancel
			// 
			this.tbCardPrintSetupCancel.ImageIndex = 1;
			this.tbCardPrintSetupCancel.Tag = "tbCardPrintSetupCancel";
			this.tbCardPrintSetupCancel.Text = "取消";
			this.tbCardPrintSetupCancel.ToolTipText = "取消";
			// 
			// tbCardPrintSetupExit
			// 
			this.tbCardPrintSetupExit.ImageIndex = 2;
			this.tbCardPrintSetupExit.Tag = "tbCardPrintSetupExit";
			this.tbCardPrintSetupExit.Text = "退出";
			this.tbCardPrintSetupExit.ToolTipText = "退出";
			// 
			// gbPrintInfo
			// 
			this.gbPrintInfo.Controls.Add(this.lblLeft);
			this.gbPrintInfo.Controls.Add(this.lblTop);
			this.gbPrintInfo.Controls.Add(this.lblProductName);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft1);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop1);
			this.gbPrintInfo.Controls.Add(this.lblFrameId);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft2);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop2);
			this.gbPrintInfo.Controls.Add(this.lblEnginId);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft3);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop3);
			this.gbPrintInfo.Controls.Add(this.lblCardId);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft4);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop4);
			this.gbPrintInfo.Controls.Add(this.lblYear);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft5);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop5);
			this.gbPrintInfo.Controls.Add(this.lblMonth);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft6);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop6);
			this.gbPrintInfo.Controls.Add(this.lblDay);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft7);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop7);
			this.gbPrintInfo.Controls.Add(this.lblChecker);
			this.gbPrintInfo.Controls.Add(this.txtPrintLeft8);
			this.gbPrintInfo.Controls.Add(this.txtPrintTop8);
			this.gbPrintInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbPrintInfo.Location = new System.Drawing.Point(8, 48);
			this.gbPrintInfo.Name = "gbPrintInfo";
			this.gbPrintInfo.Size = new System.Drawing.Size(296, 272);
			this.gbPrintInfo.TabIndex = 2;
			this.gbPrintInfo.TabStop = false;
			this.gbPrintInfo.Text = "打印位置";
			// 
			// lblLeft
			// 
			this.lblLeft.Location = new System.Drawing.Point(96, 16);
			this.lblLeft.Name = "lblLeft";
			this.lblLeft.Size = new System.Drawing.Size(80, 16);
			this.lblLeft.TabIndex = 0;
			this.lblLeft.Text = "左边距";
			// 
			// lblTop
			// 
			this.lblTop.Location = new System.Drawing.Point(184, 16);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(80, 16);
			this.lblTop.TabIndex = 1;
			this.lblTop.Text = "上边距";
			// 
			// lblProductName
			// 
			this.lblProductName.Location = new System.Drawing.Point(8, 43);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new System.Drawing.Size(80, 16);
			this.lblProductName.TabIndex = 2;
			this.lblProductName.Text = "产品型号";
			// 
			// txtPrintLeft1
			// 
			this.txtPrintLeft1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft1.Location = new System.Drawing.Point(96, 40);
			this.txtPrintLeft1.MaxLength = 4;
			this.txtPrintLeft1.Name = "txtPrintLeft1";
			this.txtPrintLeft1.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft1.TabIndex = 3;
			this.txtPrintLeft1.Text = "";
			// 
			// txtPrintTop1
			// 
			this.txtPrintTop1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop1.Location = new System.Drawing.Point(184, 40);
			this.txtPrintTop1.MaxLength = 4;
			this.txtPrintTop1.Name = "txtPrintTop1";
			this.txtPrintTop1.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop1.TabIndex = 4;
			this.txtPrintTop1.Text = "";
			// 
			// lblFrameId
			// 
			this.lblFrameId.Location = new System.Drawing.Point(8, 71);
			this.lblFrameId.Name = "lblFrameId";
			this.lblFrameId.Size = new System.Drawing.Size(80, 16);
			this.lblFrameId.TabIndex = 5;
			this.lblFrameId.Text = "车架编号";
			// 
			// txtPrintLeft2
			// 
			this.txtPrintLeft2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft2.Location = new System.Drawing.Point(96, 68);
			this.txtPrintLeft2.MaxLength = 4;
			this.txtPrintLeft2.Name = "txtPrintLeft2";
			this.txtPrintLeft2.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft2.TabIndex = 6;
			this.txtPrintLeft2.Text = "";
			// 
			// txtPrintTop2
			// 
			this.txtPrintTop2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop2.Location = new System.Drawing.Point(184, 68);
			this.txtPrintTop2.MaxLength = 4;
			this.txtPrintTop2.Name = "txtPrintTop2";
			this.txtPrintTop2.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop2.TabIndex = 7;
			this.txtPrintTop2.Text = "";
			// 
			// lblEnginId
			// 
			this.lblEnginId.Location = new System.Drawing.Point(8, 99);
			this.lblEnginId.Name = "lblEnginId";
			this.lblEnginId.Size = new System.Drawing.Size(80, 16);
			this.lblEnginId.TabIndex = 8;
			this.lblEnginId.Text = "电机编号";
			// 
			// txtPrintLeft3
			// 
			this.txtPrintLeft3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft3.Location = new System.Drawing.Point(96, 96);
			this.txtPrintLeft3.MaxLength = 4;
			this.txtPrintLeft3.Name = "txtPrintLeft3";
			this.txtPrintLeft3.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft3.TabIndex = 9;
			this.txtPrintLeft3.Text = "";
			// 
			// txtPrintTop3
			// 
			this.txtPrintTop3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop3.Location = new System.Drawing.Point(184, 96);
			this.txtPrintTop3.MaxLength = 4;
			this.txtPrintTop3.Name = "txtPrintTop3";
			this.txtPrintTop3.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop3.TabIndex = 10;
			this.txtPrintTop3.Text = "";
			// 
			// lblCardId
			// 
			this.lblCardId.Location = new System.Drawing.Point(8, 127);
			this.lblCardId.Name = "lblCardId";
			this.lblCardId.Size = new System.Drawing.Size(80, 16);
			this.lblCardId.TabIndex = 11;
			this.lblCardId.Text = "出厂编号";
			// 
			// txtPrintLeft4
			// 
			this.txtPrintLeft4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft4.Location = new System.Drawing.Point(96, 124);
			this.txtPrintLeft4.MaxLength = 4;
			this.txtPrintLeft4.Name = "txtPrintLeft4";
			this.txtPrintLeft4.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft4.TabIndex = 12;
			this.txtPrintLeft4.Text = "";
			// 
			// txtPrintTop4
			// 
			this.txtPrintTop4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop4.Location = new System.Drawing.Point(184, 124);
			this.txtPrintTop4.MaxLength = 4;
			this.txtPrintTop4.Name = "txtPrintTop4";
			this.txtPrintTop4.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop4.TabIndex = 13;
			this.txtPrintTop4.Text = "";
			// 
			// lblYear
			// 
			this.lblYear.Location = new System.Drawing.Point(8, 155);
			this.lblYear.Name = "lblYear";
			this.lblYear.Size = new System.Drawing.Size(80, 16);
			this.lblYear.TabIndex = 14;
			this.lblYear.Text = "年";
			// 
			// txtPrintLeft5
			// 
			this.txtPrintLeft5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft5.Location = new System.Drawing.Point(96, 152);
			this.txtPrintLeft5.MaxLength = 4;
			this.txtPrintLeft5.Name = "txtPrintLeft5";
			this.txtPrintLeft5.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft5.TabIndex = 15;
			this.txtPrintLeft5.Text = "";
			// 
			// txtPrintTop5
			// 
			this.txtPrintTop5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop5.Location = new System.Drawing.Point(184, 152);
			this.txtPrintTop5.MaxLength = 4;
			this.txtPrintTop5.Name = "txtPrintTop5";
			this.txtPrintTop5.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop5.TabIndex = 16;
			this.txtPrintTop5.Text = "";
			// 
			// lblMonth
			// 
			this.lblMonth.Location = new System.Drawing.Point(8, 183);
			this.lblMonth.Name = "lblMonth";
			this.lblMonth.Size = new System.Drawing.Size(80, 16);
			this.lblMonth.TabIndex = 17;
			this.lblMonth.Text = "月";
			// 
			// txtPrintLeft6
			// 
			this.txtPrintLeft6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft6.Location = new System.Drawing.Point(96, 180);
			this.txtPrintLeft6.MaxLength = 4;
			this.txtPrintLeft6.Name = "txtPrintLeft6";
			this.txtPrintLeft6.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft6.TabIndex = 18;
			this.txtPrintLeft6.Text = "";
			// 
			// txtPrintTop6
			// 
			this.txtPrintTop6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop6.Location = new System.Drawing.Point(184, 180);
			this.txtPrintTop6.MaxLength = 4;
			this.txtPrintTop6.Name = "txtPrintTop6";
			this.txtPrintTop6.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop6.TabIndex = 19;
			this.txtPrintTop6.Text = "";
			// 
			// lblDay
			// 
			this.lblDay.Location = new System.Drawing.Point(8, 211);
			this.lblDay.Name = "lblDay";
			this.lblDay.Size = new System.Drawing.Size(80, 16);
			this.lblDay.TabIndex = 20;
			this.lblDay.Text = "日";
			// 
			// txtPrintLeft7
			// 
			this.txtPrintLeft7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft7.Location = new System.Drawing.Point(96, 208);
			this.txtPrintLeft7.MaxLength = 4;
			this.txtPrintLeft7.Name = "txtPrintLeft7";
			this.txtPrintLeft7.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft7.TabIndex = 21;
			this.txtPrintLeft7.Text = "";
			// 
			// txtPrintTop7
			// 
			this.txtPrintTop7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop7.Location = new System.Drawing.Point(184, 208);
			this.txtPrintTop7.MaxLength = 4;
			this.txtPrintTop7.Name = "txtPrintTop7";
			this.txtPrintTop7.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop7.TabIndex = 22;
			this.txtPrintTop7.Text = "";
			// 
			// lblChecker
			// 
			this.lblChecker.Location = new System.Drawing.Point(8, 239);
			this.lblChecker.Name = "lblChecker";
			this.lblChecker.Size = new System.Drawing.Size(80, 16);
			this.lblChecker.TabIndex = 23;
			this.lblChecker.Text = "检验员";
			// 
			// txtPrintLeft8
			// 
			this.txtPrintLeft8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintLeft8.Location = new System.Drawing.Point(96, 236);
			this.txtPrintLeft8.MaxLength = 4;
			this.txtPrintLeft8.Name = "txtPrintLeft8";
			this.txtPrintLeft8.Size = new System.Drawing.Size(80, 21);
			this.txtPrintLeft8.TabIndex = 24;
			this.txtPrintLeft8.Text = "";
			// 
			// txtPrintTop8
			// 
			this.txtPrintTop8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrintTop8.Location = new System.Drawing.Point(184, 236);
			this.txtPrintTop8.MaxLength = 4;
			this.txtPrintTop8.Name = "txtPrintTop8";
			this.txtPrintTop8.Size = new System.Drawing.Size(80, 21);
			this.txtPrintTop8.TabIndex = 25;
			this.txtPrintTop8.Text = "";
			// 
			// frmCardPrintSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(312, 328);
			this.ControlBox = false;
			this.Controls.Add(this.gbPrintInfo);
			this.Controls.Add(this.tbCardPrintSetup);
			this.Name = "frmCardPrintSetup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "合格证打印设置";
			this.Load += new System.EventHandler(this.frmCardPrintSetup_Load);
			this.gbPrintInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ToolBar_Click
		private void tbCardPrintSetup_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// 按按钮位置分派：0保存，1取消，2退出
			switch (tbCardPrintSetup.Buttons.IndexOf(e.Button))
			{
				// CheckChanged ends the current edit first so a value still being typed counts.
				// Saving happens only when something changed.
				case 0: //保存
					if(CheckChanged())
						Save();
					break;
				case 1://取消
					try
					{
						if(CheckChanged())
						{
							// This reverts every row to its state at load or at the last
							// successful save, because SavePrints calls AcceptChanges.
							prints.RejectChanges();
							// 文本框重新显示恢复后的值（Mono不会因RejectChanges刷新绑定的文本框）
							BindingContext[prints,"Elririo_Prints"].CancelCurrentEdit();
						}
					}
					catch(Exception ee)
					{
						MessageBox.Show(ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 2://退出
					// 加载失败时数据可能不存在，不检查修改，直接关闭
					if(!isError && CheckChanged())
					{
						// 选择取消或保存失败时，窗口保持打开，修改保留
						DialogResult rs = MessageBox.Show("记录还未保存, 是否要保存","提示",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
						if(rs==DialogResult.Cancel || (rs==DialogResult.Yes && !Save()))
							break;
					}
					// This re-enables the menu that frmCardPrintSetup_Load disabled.
					ClientAssist.EnableMenu(this.MdiParent);
					this.Close();
					break;
			}
		}
		#endregion

		#region Function define

		/// <summary>
		/// The load can fail in three ways: GetPrints throws, GetPrints returns null, or binding
		/// fails. Each shows its own message, disables save and cancel, and sets isError. BindData
		/// runs only when a DataSet arrived.
		/// </summary>
		private void frmCardPrintSetup_Load(object sender, System.EventArgs e)
		{
			// 窗口打开期间主菜单不可用，退出时再打开
			ClientAssist.UnableMenu(this.MdiParent);
			try
			{
				prints=print.GetPrints();
			}
			catch(Exception ee)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				ZeroButton();
				isError=true;
				return ;
			}
			
			if(prints==null)
			{
				MessageBox.Show("数据库出现错误，请与数据库管理员联系！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				ZeroButton();
				isError=true;
			}
			else
			{
				try
				{
					BindData();
				}
				catch(Exception ee)
				{
					MessageBox.Show("数据库出现错误，请与数据库管理员联系！"+ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					ZeroButton();
					isError=true;
				}
			}
		}

		/// <summary>
		/// 如果加载出现错误，则把除退出以外的按钮置灰
		/// </summary>
		private void ZeroButton()
		{
			// Indexes 0 and 1 are save and cancel in the toolbar's button order; exit at index 2
			// stays usable.
			tbCardPrintSetup.Buttons[0].Enabled=false;
			tbCardPrintSetup.Buttons[1].Enabled=false;
		}

		/// <summary>
		/// 检查数据是否被修改（先把正在输入的值写入记录）
		/// </summary>
		private bool CheckChanged()
		{
			try
			{
				ClientAssist.EndCurrentEdit(BindingContext[prints,"Elririo_Prints"]);
				return prints.HasChanges();
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			// On an error the method shows the message and reports no change. Save is then
			// skipped, and exit closes without asking.
			return false;
		}

		/// <summary>
		/// 保存并显示结果，成功时返回true
		/// </summary>
		private bool Save()
		{
			try
			{
				string message=SavePrints();
				// Success is judged only by "失败" being absent from the returned text. An exception
				// also shows an error and returns false.
				if(message.IndexOf("失败")==-1)
				{
					MessageBox.Show(message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return true;
				}
				MessageBox.Show(message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			catch(Exception ee)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			return false;
		}

		/// <summary>
		/// 保存修改；成功后（结果不含"失败"）下次打印即用新的位置
		/// </summary>
		/// <returns>保存结果</returns>
		private string SavePrints()
		{
			// GetChanges passes only the modified rows, so unchanged settings are not resent.
			string message=print.UpdatePrints(prints.GetChanges());
			if(message.IndexOf("失败")==-1)
			{
				// Accepting makes the saved values the new baseline, so HasChanges turns false and
				// a later cancel reverts to them.
				prints.AcceptChanges();
				// Only the first row is read; the table is treated as holding a single settings
				// record.
				assist.PrintsSetting=frmLogin.GetPrintsSetting(prints.Tables["Elririo_Prints"].Rows[0]);
			}
			return message;
		}

		#endregion

		#region CONTROL's DataBinding
		//数据与控件绑定，显示第一条打印设置记录
		private void BindData()
		{
			// The "Elririo_Prints." member path gives the same binding manager that CheckChanged
			// and cancel look up with BindingContext[prints,"Elririo_Prints"]. Their edits and
			// reverts therefore reach these boxes.
			txtPrintLeft1.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft1");
			txtPrintTop1.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop1");
			txtPrintLeft2.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft2");
			txtPrintTop2.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop2");
			txtPrintLeft3.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft3");
			txtPrintTop3.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop3");
			txtPrintLeft4.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft4");
			txtPrintTop4.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop4");
			txtPrintLeft5.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft5");
			txtPrintTop5.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop5");
			txtPrintLeft6.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft6");
			txtPrintTop6.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop6");
			txtPrintLeft7.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft7");
			txtPrintTop7.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop7");
			txtPrintLeft8.DataBindings.Add("Text",prints,"Elririo_Prints.PrintLeft8");
			txtPrintTop8.DataBindings.Add("Text",prints,"Elririo_Prints.PrintTop8");
		}
		#endregion

	}
}
