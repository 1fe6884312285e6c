/*
 * Edits a company record in an MDI child form. Load fetches a DataSet through the Companys
 * business object and binds the current row of its Elririo_Companys table to the text boxes. A
 * save runs CheckChanged, which commits the edit being typed and tests HasChanges. UpdateTrace
 * then stamps Operator and OperationTime on modified rows, and only the changed rows are sent
 * through UpdateCompanys. The DataSet, the isError flag set by Load, and the shared assist object
 * tie the toolbar handlers together; assist supplies the employee id and carries the report header
 * used when printing.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data; 

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// frmCompanyInput 的摘要说明。
	/// </summary>
	public class frmCompanyInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the toolbar icons; the four buttons pick theirs by ImageIndex 6 to 9, so the
		/// stored image stream must hold at least ten images.
		/// </summary>
		private System.Windows.Forms.ImageList ilCompanyInput;
		private System.Windows.Forms.ToolBar tbCompanyInput;
		private System.Windows.Forms.ToolBarButton tbCompanyInputSave;
		private System.Windows.Forms.ToolBarButton tbCompanyInputCancel;
		private System.Windows.Forms.ToolBarButton tbCompanyInputPrint;
		private System.Windows.Forms.ToolBarButton tbCompanyInputExit;
		/// <summary>
		/// Owns the image list and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbBasicInfo;
		private System.Windows.Forms.TextBox txtCompanyName;
		private System.Windows.Forms.TextBox txtCompanyId;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.Label lblCompanyId;
		private System.Windows.Forms.GroupBox gbSetInfo;
		private System.Windows.Forms.TextBox txtCompanyWebSite;
		private System.Windows.Forms.TextBox txtCompanyLinkman;
		private System.Windows.Forms.TextBox txtCompanyLinkmanPhone;
		private System.Windows.Forms.TextBox txtCompanyPhone;
		private System.Windows.Forms.TextBox txtCompanyEmail;
		private System.Windows.Forms.TextBox txtCompanyAddress;
		private System.Windows.Forms.TextBox txtCompanyFax;
		private System.Windows.Forms.Label lblCompanyLinkmanPhone;
		private System.Windows.Forms.Label lblCompanyLinkman;
		private System.Windows.Forms.Label lblCompanyAddress;
		private System.Windows.Forms.Label lblCompanyFax;
		private System.Windows.Forms.Label lblCompanyPhone;
		private System.Windows.Forms.Label lblCompanyEmail;
		private System.Windows.Forms.Label lblCompanyWebSite;
		private System.Windows.Forms.TextBox txtCompanyShortName;
		private System.Windows.Forms.Label lblCompanyShortName;
		private System.Windows.Forms.TextBox txtCompanyBank;
		private System.Windows.Forms.Label lblCompanyBank;
		private System.Windows.Forms.Label lblCompanyBankAccount;
		private System.Windows.Forms.TextBox txtCompanyTaxAccounts;
		private System.Windows.Forms.Label lblCompanyTaxAccounts;
		private System.Windows.Forms.GroupBox gbRemark;
		private System.Windows.Forms.TextBox txtRemark;

		/// <summary>
		/// Shared object passed in by the creator: read for EmployeeId when stamping rows, and
		/// written with the report header after each successful save.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Assist assist=null;
		/// <summary>
		/// Set by Load on any fetch or bind failure and read only by Exit, which then closes
		/// without checking for changes.
		/// </summary>
		private bool isError=false;
		/// <summary>
		/// Stays null until GetCompanys returns; bindings, CheckChanged, UpdateTrace, save and
		/// print all read its Elririo_Companys table.
		/// </summary>
		private DataSet companys=null;
		/// <summary>
		/// Created with the form and used both to fetch the data in Load and to send changes on
		/// save.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Companys company=new Bralatia.Elririo.ElririoBusiness.Companys();
		/// <summary>
		/// After a successful save, its text is copied into assist.CompanyReportHeader.
		/// </summary>
		private System.Windows.Forms.TextBox txtCompanyReportHeader;
		private System.Windows.Forms.Label lblCompanyReportHeader;
		private System.Windows.Forms.TextBox txtCompanyBankAccounts;
		/// <summary>
		/// The only button outside the toolbar; it opens the conversion dialog.
		/// </summary>
		private System.Windows.Forms.Button btnConvert;

		public frmCompanyInput(frmMain parent,Bralatia.Elririo.ElririoBusiness.Assist iAssist)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// Makes this form an MDI child of the main window, whose menus Load disables.
			this.MdiParent=parent;
			// Only stored here; nothing is fetched until Load runs.
			assist=iAssist;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from the finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCompanyInput));
			this.ilCompanyInput = new System.Windows.Forms.ImageList(this.components);
			this.tbCompanyInput = new System.Windows.Forms.ToolBar();
			this.tbCompanyInputSave = new System.Windows.Forms.ToolBarButton();
			this.tbCompanyInputCancel = new System.Windows.Forms.ToolBarButton();
			this.tbCompanyInputPrint = new System.Windows.Forms.ToolBarButton();
			this.tbCompanyInputExit = new System.Windows.Forms.ToolBarButton();
			this.gbBasicInfo = new System.Windows.Forms.GroupBox();
			this.txtCompanyName = new System.Windows.Forms.TextBox();
			this.txtCompanyId = new System.Windows.Forms.TextBox();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.lblCompanyId = new System.Windows.Forms.Label();
			this.gbSetInfo = new System.Windows.Forms.GroupBox();
			this.txtCompanyTaxAccounts = new System.Windows.Forms.TextBox();
			this.lblCompanyTaxAccounts = new System.Windows.Forms.Label();
			this.txtCompanyBankAccounts = new System.Windows.Forms.TextBox();
			this.lblCompanyBankAccount = new System.Windows.Forms.Label();
			this.txtCompanyBank = new System.Windows.Forms.TextBox();
			this.lblCompanyBank = new System.Windows.Forms.Label();
			this.txtCompanyReportHeader = new System.Windows.Forms.TextBox();
			this.txtCompanyShortName = new System.Windows.Forms.TextBox();
			this.txtCompanyWebSite = new System.Windows.Forms.TextBox();
			this.txtCompanyLinkman = new System.Windows.Forms.TextBox();
			this.txtCompanyLinkmanPhone = new System.Windows.Forms.TextBox();
			this.txtCompanyPhone = new System.Windows.Forms.TextBox();
			this.txtCompanyEmail = new System.Windows.Forms.TextBox();
			this.txtCompanyAddress = new System.Windows.Forms.TextBox();
			this.txtCompanyFax = new System.Windows.Forms.TextBox();
			this.lblCompanyShortName = new System.Windows.Forms.Label();
			this.lblCompanyLinkmanPhone = new System.Windows.Forms.Label();
			this.lblCompanyLinkman = new System.Windows.Forms.Label();
			this.lblCompanyAddress = new System.Windows.Forms.Label();
			this.lblCompanyFax = new System.Windows.Forms.Label();
			this.lblCompanyPhone = new System.Windows.Forms.Label();
			this.lblCompanyEmail = new System.Windows.Forms.Label();
			this.lblCompanyWebSite = new System.Windows.Forms.Label();
			this.lblCompanyReportHeader = new System.Windows.Forms.Label();
			this.gbRemark = new System.Windows.Forms.GroupBox();
			this.txtRemark = new System.Windows.Forms.TextBox();
			this.btnConvert = new System.Windows.Forms.Button();
			this.gbBasicInfo.SuspendLayout();
			this.gbSetInfo.SuspendLayout();
			this.gbRemark.SuspendLayout();
			this.SuspendLayout();
			// 
			// ilCompanyInput
			// 
			this.ilCompanyInput.ImageSize = new System.Drawing.Size(16, 16);
			this.ilCompanyInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilCompanyInput.ImageStream")));
			this.ilCompanyInput.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbCompanyInput
			// 
			this.tbCompanyInput.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbCompanyInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbCompanyInput.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							  this.tbCompanyInputSave,
																							  this.tbCompanyInputCancel,
																							  this.tbCompanyInputPrint,
																							  this.tbCompanyInputExit});
			this.tbCompanyInput.DropDownArrows = true;
			this.tbCompanyInput.ImageList = this.ilCompanyInput;
			this.tbCompanyInput.Location = new System.Drawing.Point(0, 0);
			this.tbCompanyInput.Name = "tbCompanyInput";
			this.tbCompanyInput.ShowToolTips = true;
			this.tbCompanyInput.Size = new System.Drawing.Size(712, 42);
			this.tbCompanyInput.TabIndex = 1;
			this.tbCompanyInput.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbCompanyInput_ButtonClick);
			// 
			// tbCompanyInputSave
			// 
			this.tbCompanyInputSave.ImageIndex = 6;
			this.tbCompanyInputSave.Tag = "tbCompanyInputSave";
			this.tbCompanyInputSave.Text = "保存";
			this.tbCompanyInputSave.ToolTipText = "保存";
			// 
			// tbCompanyInputCancel
			// 
			this.tbCompanyInputCancel.ImageIndex = 7;
			this.tbCompanyInputCancel.Tag = "tbCompanyInputCancel";
			this.tbCompanyInputCancel.Text = "取消";
			this.tbCompanyInputCancel.ToolTipText = "取消";
			// 
			// tbCompanyInputPrint
			// 
			this.tbCompanyInputPrint.ImageIndex = 8;
			this.tbCompanyInputPrint.Tag = "tbCompanyInputPrint";
			this.tbCompanyInputPrint.Text = "打印";
			this.tbCompanyInputPrint.ToolTipText = "打印";
			// 
			// tbCompanyInputExit
			// 
			this.tbCompanyInputExit.ImageIndex = 9;
			this.tbCompanyInputExit.Tag = "tbCompanyInputExit";
			this.tbCompanyInputExit.Text = "退出";
			this.tbCompanyInputExit.ToolTipText = "退出";
			// 
			// gbBasicInfo
			// 
			this.gbBasicInfo.Controls.Add(this.txtCompanyName);
			this.gbBasicInfo.Controls.Add(this.txtCompanyId);
			this.gbBasicInfo.Controls.Add(this.lblCompanyName);
			this.gbBasicInfo.Controls.Add(this.lblCompanyId);
			this.gbBasicInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbBasicInfo.Location = new System.Drawing.Point(8, 48);
			this.gbBasicInfo.Name = "gbBasicInfo";
			this.gbBasicInfo.Size = new System.Drawing.Size(696, 48);
			this.gbBasicInfo.TabIndex = 7;
			this.gbBasicInfo.TabStop = false;
			this.gbBasicInfo.Text = "基本信息";
			// 
			// txtCompanyName
			// 
			this.txtCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyName.Location = new System.Drawing.Point(256, 16);
			this.txtCompanyName.MaxLength = 100;
			this.txtCompanyName.Name = "txtCompanyName";
			this.txtCompanyName.Size = new System.Drawing.Size(432, 21);
			this.txtCompanyName.TabIndex = 3;
			this.txtCompanyName.Text = "";
			// 
			// txtCompanyId
			// 
			this.txtCompanyId.BackColor = System.Drawing.Color.Ivory;
			this.txtCompanyId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyId.Location = new System.Drawing.Point(64, 16);
			this.txtCompanyId.MaxLength = 10;
			this.txtCompanyId.Name = "txtCompanyId";
			this.txtCompanyId.ReadOnly = true;
			this.txtCompanyId.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyId.TabIndex = 20;
			this.txtCompanyId.Text = "";
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.Location = new System.Drawing.Point(200, 19);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.TabIndex = 1;
			this.lblCompanyName.Text = "公司名称";
			// 
			// lblCompanyId
			// 
			this.lblCompanyId.Location = new System.Drawing.Point(8, 19);
			this.lblCompanyId.Name = "lblCompanyId";
			this.lblCompanyId.TabIndex = 0;
			this.lblCompanyId.Text = "公司编号";
			// 
			// gbSetInfo
			// 
			this.gbSetInfo.Controls.Add(this.btnConvert);
			this.gbSetInfo.Controls.Add(this.txtCompanyTaxAccounts);
			this.gbSetInfo.Controls.Add(this.lblCompanyTaxAccounts);
			this.gbSetInfo.Controls.Add(this.txtCompanyBankAccounts);
			this.gbSetInfo.Controls.Add(this.lblCompanyBankAccount);
			this.gbSetInfo.Controls.Add(this.txtCompanyBank);
			this.gbSetInfo.Controls.Add(this.lblCompanyBank);
			this.gbSetInfo.Controls.Add(this.txtCompanyReportHeader);
			this.gbSetInfo.Controls.Add(this.txtCompanyShortName);
			this.gbSetInfo.Controls.Add(this.txtCompanyWebSite);
			this.gbSetInfo.Controls.Add(this.txtCompanyLinkman);
			this.gbSetInfo.Controls.Add(this.txtCompanyLinkmanPhone);
			this.gbSetInfo.Controls.Add(this.txtCompanyPhone);
			this.gbSetInfo.Controls.Add(this.txtCompanyEmail);
			this.gbSetInfo.Controls.Add(this.txtCompanyAddress);
			this.gbSetInfo.Controls.Add(this.txtCompanyFax);
			this.gbSetInfo.Controls.Add(this.lblCompanyShortName);
			this.gbSetInfo.Controls.Add(this.lblCompanyLinkmanPhone);
			this.gbSetInfo.Controls.Add(this.lblCompanyLinkman);
			this.gbSetInfo.Controls.Add(this.lblCompanyAddress);
			this.gbSetInfo.Controls.Add(this.lblCompanyFax);
			this.gbSetInfo.Controls.Add(this.lblCompanyPhone);
			this.gbSetInfo.Controls.Add(this.lblCompanyEmail);
			this.gbSetInfo.Controls.Add(this.lblCompanyWebSite);
			this.gbSetInfo.Controls.Add(this.lblCompanyReportHeader);
			this.gbSetInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbSetInfo.Location = new System.Drawing.Point(8, 104);
			this.gbSetInfo.Name = "gbSetInfo";
			this.gbSetInfo.Size = new System.Drawing.Size(696, 192);
			this.gbSetInfo.TabIndex = 8;
			this.gbSetInfo.TabStop = false;
			this.gbSetInfo.Text = "设置信息";
			// 
			// txtCompanyTaxAccounts
			// 
			this.txtCompanyTaxAccounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyTaxAccounts.Location = new System.Drawing.Point(448, 120);
			this.txtCompanyTaxAccounts.MaxLength = 30;
			this.txtCompanyTaxAccounts.Name = "txtCompanyTaxAccounts";
			this.txtCompanyTaxAccounts.Size = new System.Drawing.Size(240, 21);
			this.txtCompanyTaxAccounts.TabIndex = 32;
			this.txtCompanyTaxAccounts.Text = "";
			// 
			// lblCompanyTaxAccounts
			// 
			this.lblCompanyTaxAccounts.Location = new System.Drawing.Point(392, 123);
			this.lblCompanyTaxAccounts.Name = "lblCompanyTaxAccounts";
			this.lblCompanyTaxAccounts.TabIndex = 31;
			this.lblCompanyTaxAccounts.Text = "公司税号";
			// 
			// txtCompanyBankAccounts
			// 
			this.txtCompanyBankAccounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyBankAccounts.Location = new System.Drawing.Point(448, 88);
			this.txtCompanyBankAccounts.MaxLength = 30;
			this.txtCompanyBankAccounts.Name = "txtCompanyBankAccounts";
			this.txtCompanyBankAccounts.Size = new System.Drawing.Size(240, 21);
			this.txtCompanyBankAccounts.TabIndex = 30;
			this.txtCompanyBankAccounts.Text = "";
			// 
			// lblCompanyBankAccount
			// 
			this.lblCompanyBankAccount.Location = new System.Drawing.Point(392, 91);
			this.lblCompanyBankAccount.Name = "lblCompanyBankAccount";
			this.lblCompanyBankAccount.TabIndex = 29;
			this.lblCompanyBankAccount.Text = "公司帐号";
			// 
			// txtCompanyBank
			// 
			this.txtCompanyBank.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyBank.Location = new System.Drawing.Point(448, 56);
			this.txtCompanyBank.MaxLength = 100;
			this.txtCompanyBank.Name = "txtCompanyBank";
			this.txtCompanyBank.Size = new System.Drawing.Size(240, 21);
			this.txtCompanyBank.TabIndex = 28;
			this.txtCompanyBank.Text = "";
			// 
			// lblCompanyBank
			// 
			this.lblCompanyBank.Location = new System.Drawing.Point(392, 59);
			this.lblCompanyBank.Name = "lblCompanyBank";
			this.lblCompanyBank.TabIndex = 27;
			this.lblCompanyBank.Text = "开户银行";
			// 
			// txtCompanyReportHeader
			// 
			this.txtCompanyReportHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyReportHeader.Location = new System.Drawing.Point(448, 24);
			this.txtCompanyReportHeader.MaxLength = 50;
			this.txtCompanyReportHeader.Name = "txtCompanyReportHeader";
			this.txtCompanyReportHeader.Size = new System.Drawing.Size(240, 21);
			this.txtCompanyReportHeader.TabIndex = 26;
			this.txtCompanyReportHeader.Text = "";
			// 
			// txtCompanyShortName
			// 
			this.txtCompanyShortName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyShortName.Location = new System.Drawing.Point(256, 88);
			this.txtCompanyShortName.MaxLength = 50;
			this.txtCompanyShortName.Name = "txtCompanyShortName";
			this.txtCompanyShortName.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyShortName.TabIndex = 25;
			this.txtCompanyShortName.Text = "";
			// 
			// txtCompanyWebSite
			// 
			this.txtCompanyWebSite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyWebSite.Location = new System.Drawing.Point(64, 120);
			this.txtCompanyWebSite.MaxLength = 150;
			this.txtCompanyWebSite.Name = "txtCompanyWebSite";
			this.txtCompanyWebSite.Size = new System.Drawing.Size(312, 21);
			this.txtCompanyWebSite.TabIndex = 24;
			this.txtCompanyWebSite.Text = "";
			// 
			// txtCompanyLinkman
			// 
			this.txtCompanyLinkman.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyLinkman.Location = new System.Drawing.Point(256, 24);
			this.txtCompanyLinkman.MaxLength = 8;
			this.txtCompanyLinkman.Name = "txtCompanyLinkman";
			this.txtCompanyLinkman.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyLinkman.TabIndex = 23;
			this.txtCompanyLinkman.Text = "";
			// 
			// txtCompanyLinkmanPhone
			// 
			this.txtCompanyLinkmanPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyLinkmanPhone.Location = new System.Drawing.Point(256, 56);
			this.txtCompanyLinkmanPhone.MaxLength = 30;
			this.txtCompanyLinkmanPhone.Name = "txtCompanyLinkmanPhone";
			this.txtCompanyLinkmanPhone.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyLinkmanPhone.TabIndex = 22;
			this.txtCompanyLinkmanPhone.Text = "";
			// 
			// txtCompanyPhone
			// 
			this.txtCompanyPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyPhone.Location = new System.Drawing.Point(64, 56);
			this.txtCompanyPhone.MaxLength = 30;
			this.txtCompanyPhone.Name = "txtCompanyPhone";
			this.txtCompanyPhone.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyPhone.TabIndex = 21;
			this.txtCompanyPhone.Text = "";
			// 
			// txtCompanyEmail
			// 
			this.txtCompanyEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyEmail.Location = new System.Drawing.Point(64, 24);
			this.txtCompanyEmail.MaxLength = 50;
			this.txtCompanyEmail.Name = "txtCompanyEmail";
			this.txtCompanyEmail.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyEmail.TabIndex = 19;
			this.txtCompanyEmail.Text = "";
			// 
			// txtCompanyAddress
			// 
			this.txtCompanyAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyAddress.Location = new System.Drawing.Point(64, 152);
			this.txtCompanyAddress.MaxLength = 150;
			this.txtCompanyAddress.Name = "txtCompanyAddress";
			this.txtCompanyAddress.Size = new System.Drawing.Size(312, 21);
			this.txtCompanyAddress.TabIndex = 18;
			this.txtCompanyAddress.Text = "";
			// 
			// txtCompanyFax
			// 
			this.txtCompanyFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyFax.Location = new System.Drawing.Point(64, 88);
			this.txtCompanyFax.MaxLength = 30;
			this.txtCompanyFax.Name = "txtCompanyFax";
			this.txtCompanyFax.Size = new System.Drawing.Size(120, 21);
			this.txtCompanyFax.TabIndex = 15;
			this.txtCompanyFax.Text = "";
			// 
			// lblCompanyShortName
			// 
			this.lblCompanyShortName.Location = new System.Drawing.Point(200, 91);
			this.lblCompanyShortName.Name = "lblCompanyShortName";
			this.lblCompanyShortName.Size = new System.Drawing.Size(72, 16);
			this.lblCompanyShortName.TabIndex = 11;
			this.lblCompanyShortName.Text = "公司简称";
			// 
			// lblCompanyLinkmanPhone
			// 
			this.lblCompanyLinkmanPhone.Location = new System.Drawing.Point(200, 59);
			this.lblCompanyLinkmanPhone.Name = "lblCompanyLinkmanPhone";
			this.lblCompanyLinkmanPhone.Size = new System.Drawing.Size(56, 16);
			this.lblCompanyLinkmanPhone.TabIndex = 6;
			this.lblCompanyLinkmanPhone.Text = "联系电话";
			// 
			// lblCompanyLinkman
			// 
			this.lblCompanyLinkman.Location = new System.Drawing.Point(200, 27);
			this.lblCompanyLinkman.Name = "lblCompanyLinkman";
			this.lblCompanyLinkman.Size = new System.Drawing.Size(56, 16);
			this.lblCompanyLinkman.TabIndex = 5;
			this.lblCompanyLinkman.Text = "联系人员";
			// 
			// lblCompanyAddress
			// 
			this.lblCompanyAddress.Location = new System.Drawing.Point(8, 155);
			this.lblCompanyAddress.Name = "lblCompanyAddress";
			this.lblCompanyAddress.Size = new System.Drawing.Size(64, 16);
			this.lblCompanyAddress.TabIndex = 4;
			this.lblCompanyAddress.Text = "公司地址";
			// 
			// lblCompanyFax
			// 
			this.lblCompanyFax.Location = new System.Drawing.Point(8, 91);
			this.lblCompanyFax.Name = "lblCompanyFax";
			this.lblCompanyFax.Size = new System.Drawing.Size(56, 16);
			this.lblCompanyFax.TabIndex = 3;
			this.lblCompanyFax.Text = "公司传真";
			// 
			// lblCompanyPhone
			// 
			this.lblCompanyPhone.Location = new System.Drawing.Point(8, 59);
			this.lblCompanyPhone.Name = "lblCompanyPhone";
			this.lblCompanyPhone.Size = new System.Drawing.Size(64, 16);
			this.lblCompanyPhone.TabIndex = 2;
			this.lblCompanyPhone.Text = "公司电话";
			// 
			// lblCompanyEmail
			// 
			this.lblCompanyEmail.Location = new System.Drawing.Point(8, 27);
			this.lblCompanyEmail.Name = "lblCompanyEmail";
			this.lblCompanyEmail.Size = new System.Drawing.Size(64, 16);
			this.lblCompanyEmail.TabIndex = 1;
			this.lblCompanyEmail.Text = "电子邮箱";
			// 
			// lblCompanyWebSite
			// 
			this.lblCompanyWebSite.Location = new System.Drawing.Point(8, 123);
			this.lblCompanyWebSite.Name = "lblCompanyWebSite";
			this.lblCompanyWebSite.Size = new System.Drawing.Size(64, 16);
			this.lblCompanyWebSite.TabIndex = 0;
			this.lblCompanyWebSite.Text = "公司网址";
			// 
			// lblCompanyReportHeader
			// 
			this.lblCompanyReportHeader.Location = new System.Drawing.Point(392, 27);
			this.lblCompanyReportHeader.Name = "lblCompanyReportHeader";
			this.lblCompanyReportHeader.TabIndex = 9;
			this.lblCompanyReportHeader.Text = "报表标题";
			// 
			// gbRemark
			// 
			this.gbRemark.Controls.Add(this.txtRemark);
			this.gbRemark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbRemark.Location = new System.Drawing.Point(8, 304);
			this.gbRemark.Name = "gbRemark";
			this.gbRemark.Size = new System.Drawing.Size(696, 88);
			this.gbRemark.TabIndex = 9;
			this.gbRemark.TabStop = false;
			this.gbRemark.Text = "备注信息";
			// 
			// txtRemark
			// 
			this.txtRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRemark.Location = new System.Drawing.Point(16, 16);
			this.txtRemark.MaxLength = 250;
			this.txtRemark.Multiline = true;
			this.txtRemark.Name = "txtRemark";
			this.txtRemark.Size = new System.Drawing.Size(672, 64);
			this.txtRemark.TabIndex = 0;
			this.txtRemark.Text = "";
			// 
			// btnConvert
			// 
			this.btnConvert.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnConvert.Location = new System.Drawing.Point(448, 152);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.TabIndex = 33;
			this.btnConvert.Text = "转换";
			this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
			// 
			// frmCompanyInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(712, 405);
			this.ControlBox = false;
			this.Controls.Add(this.gbRemark);
			this.Controls.Add(this.gbSetInfo);
			this.Controls.Add(this.gbBasicInfo);
			this.Controls.Add(this.tbCompanyInput);
			this.Name = "frmCompanyInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "公司信息";
			this.Load += new System.EventHandler(this.frmCompanyInput_Load);
			this.gbBasicInfo.ResumeLayout(false);
			this.gbSetInfo.ResumeLayout(false);
			this.gbRemark.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ToolBar_Click
		private void tbCompanyInput_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatches by button position, so the AddRange order in InitializeComponent fixes 0
			// Save, 1 Cancel, 2 Print, 3 Exit; ZeroButton disables by the same positions.
			switch (tbCompanyInput.Buttons.IndexOf(e.Button))
			{
				case 0: //保存
					if(CheckChanged())
					{
						// Stamps the operator and time before GetChanges, so the stamp goes out in
						// the same change set as the user's edits.
						UpdateTrace();
						try
						{		 
							// Only changed rows are sent. Success is judged solely by the returned
							// text lacking "失败"; AcceptChanges runs only then, so a failed save
							// keeps the edits pending and a retry resends them.
							string message=company.UpdateCompanys(companys.GetChanges());
							if(message.IndexOf("失败")==-1)
							{
								companys.AcceptChanges();
								// Updates the shared report header only after a successful save,
								// so prints use the saved title.
								assist.CompanyReportHeader=txtCompanyReportHeader.Text;
								MessageBox.Show(message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show(message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						catch(Exception ee)
						{
							// Reached when the call throws; AcceptChanges is skipped, so the edits
							// stay pending just as after a reported failure.
							MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					break;
				case 1://取消
					try
					{
						if(CheckChanged()) 
						{
							// Restores the loaded values, and the bound text boxes show them
							// again.
							companys.RejectChanges();
							BindingContext[companys,"Elririo_Companys"].CancelCurrentEdit();
						}
					}
					catch(Exception ee)
					{
						MessageBox.Show(ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 2://打印
					//此Button用于打印报表,按新的报表规范，报表路径用相对地址
					string curdir=Directory.GetCurrentDirectory();
					try
					{
						// Commits the pending edit so the report shows what is on screen, saved or
						// not; the result is ignored.
						CheckChanged();
						string curreport="";
						// Looks first relative to the current directory, then two levels up; if
						// neither file exists, the method returns before opening a report.
						if(File.Exists("CrystalReport/crtCompanyInput.rpt"))
							curreport="CrystalReport/crtCompanyInput.rpt";
						else if(File.Exists("../../CrystalReport/crtCompanyInput.rpt"))
							curreport="../../CrystalReport/crtCompanyInput.rpt";
						else
						{
							curreport="";
							MessageBox.Show("报表文件找不到","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return ;
						}
						if(companys==null)
						{
							MessageBox.Show("请先查询数据！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return ;
						}					
						// Appending "" turns a null header into an empty string.
						frmCrystalReport frmcrt =new frmCrystalReport(companys,curreport,assist.CompanyReportHeader+"");      
						// ShowDialog blocks until the report window closes; a form shown modally
						// is not disposed on close, so it is disposed here.
						frmcrt.ShowDialog();
						frmcrt.Dispose();
					}
					catch(Exception ee)
					{
						MessageBox.Show(ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					finally
					{
						// The report paths are relative, so the current directory is put back
						// after every print, whatever happened.
						Directory.SetCurrentDirectory(curdir);
					}
					break;
				case 3://退出
					// After a failed load the data may be missing or unbound, so Exit skips the
					// change check and just closes.
					if(!isError)
					{
						if(CheckChanged()) 
						{
							// Cancel, or a failed save, leaves the form open with the edits kept.
							DialogResult rs = MessageBox.Show("记录还未保存, 是否要保存","提示",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question); 
							if (rs == DialogResult.Yes)
							{
								UpdateTrace();
								try
								{
									// Same save sequence as Save, except the form closes only when
									// the returned text shows success.
									string message=company.UpdateCompanys(companys.GetChanges());
									if(message.IndexOf("失败")==-1)
									{
										companys.AcceptChanges();
										assist.CompanyReportHeader=txtCompanyReportHeader.Text;
										MessageBox.Show(message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
										// Every closing path must re-enable the menus disabled in
										// Load.
										ClientAssist.EnableMenu(this.MdiParent);
										this.Close();
									}
									else
									{
										MessageBox.Show(message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
									}
								}
								catch(Exception ee)
								{
									MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
							}
							else if(rs==DialogResult.No)
							{
								ClientAssist.EnableMenu(this.MdiParent);
								this.Close();
							}
						}
						else
						{
							ClientAssist.EnableMenu(this.MdiParent);
							this.Close();
						}
					}
					else
					{
						// Failed-load path: isError is set, so the form closes at once and any
						// unsaved state is ignored.
						ClientAssist.EnableMenu(this.MdiParent);
						this.Close();
					}
					break;
			}
		}
		#endregion

		#region Function define

		private void frmCompanyInput_Load(object sender, System.EventArgs e)
		{
			// Menus stay disabled while this form is open; each Exit path re-enables them.
			ClientAssist.UnableMenu(this.MdiParent);
			try
			{
				// Two failure modes are handled apart: a thrown exception, such as a network
				// fault, and a null result from the business layer.
				companys=company.GetCompanys();
			}
			catch(Exception ee)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Leaves only Exit usable.
				ZeroButton();
				isError=true;
				return ;
			}
			
			if(companys==null)
			{
				MessageBox.Show("数据库出现错误，请与数据库管理员联系！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				ZeroButton();
				isError=true;
			}
			else
			{
				try
				{
					// Binding throws if a named column is missing from the table; the form then
					// stays open with only Exit usable.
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
			// The indices follow the AddRange order, so Save, Cancel and Print are greyed while
			// Exit at index 3 stays enabled.
			tbCompanyInput.Buttons[0].Enabled=false;
			tbCompanyInput.Buttons[1].Enabled=false;
			tbCompanyInput.Buttons[2].Enabled=false;
		}

		/// <summary>
		/// Check if the data has changed
		/// </summary>
		private bool CheckChanged()
		{
			try
			{
				// Pushes the value still being typed in the focused text box into the row; without
				// it, HasChanges misses that edit. On any failure this returns false, so callers
				// treat it as "nothing to save".
				ClientAssist.EndCurrentEdit(BindingContext[companys,"Elririo_Companys"]);
				return companys.HasChanges();
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			// Reached only after an exception, for example when companys is null, so a failure
			// reads as "no changes".
			return false;
		}

		/// <summary>
		/// 修改修改人和修改日期
		/// </summary>
		private void UpdateTrace()
		{
			try
			{			
				// Walks every row of the table, not just the bound current row, so each modified
				// row gets a stamp.
				for(int i=0;i<companys.Tables["Elririo_Companys"].Rows.Count;i++)
				{
					DataRow row=companys.Tables["Elririo_Companys"].Rows[i];
					// Deleted rows are skipped first, because writing a field of a deleted row
					// throws. Added and unchanged rows are left alone: an unchanged row would
					// become Modified and be sent needlessly.
					if(row.RowState!=DataRowState.Deleted)
						if(row.RowState==DataRowState.Modified)
						{				
							// Example: after editing CompanyName, the row is Modified, so it gets
							// Operator set to the employee id and OperationTime set to the current
							// time. Both go out in the next GetChanges.
							row["Operator"]=assist.EmployeeId;
							row["OperationTime"]=DateTime.Now;
						}
				}
			}
			catch(Exception ee)
			{
				// The error is only shown; the caller goes on to send the changes without the
				// stamps.
				MessageBox.Show(ee.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void btnConvert_Click(object sender, System.EventArgs e)
		{
			// Opens modally with the same shared assist, so this handler returns only when that
			// dialog closes.
			frmConvert frm=new frmConvert(assist);
			frm.ShowDialog();
		}

		#endregion

		#region CONTROL's DataBinding
		//数据与控件绑定
		//为了使程序具有更好更方便的维护性，把控件的数据绑定都集中在这里，
		private void BindData()
		{
			// All bindings use the same data source and table path, so they share the one currency
			// manager that CheckChanged ends edits on, and they show the current row of that
			// table.
			txtCompanyId.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyId");
			txtCompanyName.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyName");
			txtCompanyEmail.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyEmail");
			txtCompanyPhone.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyPhone");
			txtCompanyFax.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyFax");
			txtCompanyLinkman.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyLinkman");
			txtCompanyLinkmanPhone.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyLinkmanPhone");
			txtCompanyShortName.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyShortName");
			txtCompanyWebSite.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyWebSite");
			txtCompanyAddress.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyAddress");
			// The data member must match the column name exactly as spelled in the table.
			txtCompanyReportHeader.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyRoportHeader");
			txtCompanyBank.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyBank");
			txtCompanyBankAccounts.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyBankAccounts");
			txtCompanyTaxAccounts.DataBindings.Add("Text",companys,"Elririo_Companys.CompanyTaxAccounts");			
			// The remark box is multiline and limited to 250 characters; the binding adds no
			// length check of its own.
			txtRemark.DataBindings.Add("Text",companys,"Elririo_Companys.Remark");
		}
		#endregion

	}
}
