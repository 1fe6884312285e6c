/*
 * Edits rows of the Elririo_Cards table in the DataSet that Cards.GetCards returns. Load disables
 * the MDI parent's menu, builds the grid style and binds the grid and the upper boxes to one
 * DataView, so they share a CurrencyManager. The toolbar adds, deletes, saves or cancels changes.
 * Save sends only the changes to UpdateCards and accepts them when the result lacks 失败. Exit
 * re-enables the menu. The pickers fill names from other tables in the same DataSet.
 */
namespace Bralatia.Elririo.ElririoClient
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using Bralatia.Elririo.ElririoBusiness;

	/// <summary>
	/// 合格证录入：上方文本框编辑当前合格证，下方列表显示全部合格证。
	/// </summary>
	public class frmCardInput : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilCardInput;
		private System.Windows.Forms.ToolBar tbCardInput;
		private System.Windows.Forms.ToolBarButton tbCardInputNew;
		private System.Windows.Forms.ToolBarButton tbCardInputDelete;
		private System.Windows.Forms.ToolBarButton tbCardInputSave;
		private System.Windows.Forms.ToolBarButton tbCardInputCancel;
		private System.Windows.Forms.ToolBarButton tbCardInputExit;
		private System.Windows.Forms.GroupBox gbBasicInfo;
		private System.Windows.Forms.Label lblCardId;
		private System.Windows.Forms.TextBox txtCardId;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.TextBox txtProductName;
		private System.Windows.Forms.Button btnProductSearch;
		private System.Windows.Forms.Label lblColorName;
		private System.Windows.Forms.TextBox txtColorName;
		private System.Windows.Forms.Button btnColorSearch;
		private System.Windows.Forms.Label lblTypeName;
		private System.Windows.Forms.TextBox txtTypeName;
		private System.Windows.Forms.Button btnTypeSearch;
		private System.Windows.Forms.Label lblFrameId;
		private System.Windows.Forms.TextBox txtFrameId;
		private System.Windows.Forms.Label lblEnginId;
		private System.Windows.Forms.TextBox txtEnginId;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.DateTimePicker dtpStartDate;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.TextBox txtRemark;
		private System.Windows.Forms.DataGrid dgCardInput;
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;
		/// <summary>
		/// Supplies the CardId and EmployeeId for rows added by the New button.
		/// </summary>
		private Assist assist = null;
		/// <summary>
		/// Set when loading fails, so Exit skips the unsaved-change check, which would use a null
		/// cards or dv.
		/// </summary>
		private bool isError = false;
		/// <summary>
		/// Null if GetCards throws or returns null. Besides Elririo_Cards, it holds the
		/// Elririo_Products, Elririo_Colors and Elririo_Types tables used by the pickers.
		/// </summary>
		private DataSet cards = null;
		private Cards card = new Cards();
		/// <summary>
		/// Every BindingContext[dv] lookup returns the one CurrencyManager that drives both the
		/// grid and the bound boxes.
		/// </summary>
		private DataView dv = null;

		public frmCardInput(frmMain parent, Assist iAssist)
		{
			InitializeComponent();
			this.MdiParent = parent;
			assist = iAssist;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// The order in which the toolbar buttons are added fixes the indices 0 to 4 used by the
		/// click switch and by ZeroButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCardInput));
			this.ilCardInput = new System.Windows.Forms.ImageList(this.components);
			this.tbCardInput = new System.Windows.Forms.ToolBar();
			this.tbCardInputNew = new System.Windows.Forms.ToolBarButton();
			this.tbCardInputDelete = new System.Windows.Forms.ToolBarButton();
			this.tbCardInputSave = new System.Windows.Forms.ToolBarButton();
			this.tbCardInputCancel = new System.Windows.Forms.ToolBarButton();
			this.tbCardInputExit = new System.Windows.Forms.ToolBarButton();
			this.gbBasicInfo = new System.Windows.Forms.GroupBox();
			this.lblCardId = new System.Windows.Forms.Label();
			this.txtCardId = new System.Windows.Forms.TextBox();
			this.lblProductName = new System.Windows.Forms.Label();
			this.txtProductName = new System.Windows.Forms.TextBox();
			this.btnProductSearch = new System.Windows.Forms.Button();
			this.lblColorName = new System.Windows.Forms.Label();
			this.txtColorName = new System.Windows.Forms.TextBox();
			this.btnColorSearch = new System.Windows.Forms.Button();
			this.lblTypeName = new System.Windows.Forms.Label();
			this.txtTypeName = new System.Windows.Forms.TextBox();
			this.btnTypeSearch = new System.Windows.Forms.Button();
			this.lblFrameId = new System.Windows.Forms.Label();
			this.txtFrameId = new System.Windows.Forms.TextBox();
			this.lblEnginId = new System.Windows.Forms.Label();
			this.txtEnginId = new System.Windows.Forms.TextBox();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
			this.lblRemark = new System.Windows.Forms.Label();
			this.txtRemark = new System.Windows.Forms.TextBox();
			this.dgCardInput = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			this.gbBasicInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCardInput)).BeginInit();
			this.SuspendLayout();
			// 
			// ilCardInput
			// 
			this.ilCardInput.ImageSize = new System.Drawing.Size(16, 16);
			this.ilCardInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilCardInput.ImageStream")));
			this.ilCardInput.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbCardInput
			// 
			this.tbCardInput.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbCardInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbCardInput.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.tbCardInputNew,
																						   this.tbCardInputDelete,
																						   this.tbCardInputSave,
																						   this.tbCardInputCancel,
																						   this.tbCardInputExit});
			this.tbCardInput.DropDownArrows = true;
			this.tbCardInput.ImageList = this.ilCardInput;
			this.tbCardInput.Location = new System.Drawing.Point(0, 0);
			this.tbCardInput.Name = "tbCardInput";
			this.tbCardInput.ShowToolTips = true;
			this.tbCardInput.Size = new System.Drawing.Size(600, 42);
			this.tbCardInput.TabIndex = 0;
			this.tbCardInput.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbCardInput_ButtonClick);
			// 
			// tbCardInputNew
			// 
			this.tbCardInputNew.ImageIndex = 4;
			this.tbCardInputNew.Tag = "tbCardInputNew";
			this.tbCardInputNew.Text = "新增";
			this.tbCardInputNew.ToolTipText = "新增";
			// 
			// tbCardInputDelete
			// 
			this.tbCardInputDelete.ImageIndex = 5;
			this.tbCardInputDelete.Tag = "tbCardInputDelete";
			this.tbCardInputDelete.Text = "删除";
			this.tbCardInputDelete.ToolTipText = "删除";
			// 
			// tbCardInputSave
			// 
			this.tbCardInputSave.ImageIndex = 6;
			this.tbCardInputSave.Tag = "tbCardInputSave";
			this.tbCardInputSave.Text = "保存";
			this.tbCardInputSave.ToolTipText = "保存";
			// 
			// tbCardInputCancel
			// 
			this.tbCardInputCancel.ImageIndex = 7;
			this.tbCardInputCancel.Tag = "tbCardInputCancel";
			this.tbCardInputCancel.Text = "取消";
			this.tbCardInputCancel.ToolTipText = "取消";
			// 
			// tbCardInputExit
			// 
			this.tbCardInputExit.ImageIndex = 9;
			this.tbCardInputExit.Tag = "tbCardInputExit";
			this.tbCardInputExit.Text = "退出";
			this.tbCardInputExit.ToolTipText = "退出";
			// 
			// gbBasicInfo
			// 
			this.gbBasicInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.txtCardId,
																					  this.txtProductName,
																					  this.btnProductSearch,
																					  this.txtColorName,
																					  this.btnColorSearch,
																					  this.txtTypeName,
																					  this.btnTypeSearch,
																					  this.txtFrameId,
																					  this.txtEnginId,
																					  this.dtpStartDate,
																					  this.txtRemark,
																					  this.lblCardId,
																					  this.lblProductName,
																					  this.lblColorName,
																					  this.lblTypeName,
																					  this.lblFrameId,
																					  this.lblEnginId,
																					  this.lblStartDate,
																					  this.lblRemark});
			this.gbBasicInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbBasicInfo.Location = new System.Drawing.Point(8, 48);
			this.gbBasicInfo.Name = "gbBasicInfo";
			this.gbBasicInfo.Size = new System.Drawing.Size(584, 112);
			this.gbBasicInfo.TabIndex = 1;
			this.gbBasicInfo.TabStop = false;
			this.gbBasicInfo.Text = "合格证信息";
			// 
			// lblCardId
			// 
			this.lblCardId.Location = new System.Drawing.Point(8, 19);
			this.lblCardId.Name = "lblCardId";
			this.lblCardId.Size = new System.Drawing.Size(56, 16);
			this.lblCardId.Text = "出厂编号";
			// 
			// txtCardId
			// 
			this.txtCardId.BackColor = System.Drawing.Color.Ivory;
			this.txtCardId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCardId.Location = new System.Drawing.Point(64, 16);
			this.txtCardId.MaxLength = 13;
			this.txtCardId.Name = "txtCardId";
			this.txtCardId.ReadOnly = true;
			this.txtCardId.Size = new System.Drawing.Size(120, 21);
			this.txtCardId.TabIndex = 20;
			this.txtCardId.Text = "";
			// 
			// lblProductName
			// 
			this.lblProductName.Location = new System.Drawing.Point(200, 19);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new System.Drawing.Size(56, 16);
			this.lblProductName.Text = "产品型号";
			// 
			// txtProductName
			// 
			this.txtProductName.BackColor = System.Drawing.Color.Ivory;
			this.txtProductName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProductName.Location = new System.Drawing.Point(256, 16);
			this.txtProductName.Name = "txtProductName";
			this.txtProductName.ReadOnly = true;
			this.txtProductName.Size = new System.Drawing.Size(96, 21);
			this.txtProductName.TabIndex = 1;
			this.txtProductName.Text = "";
			// 
			// btnProductSearch
			// 
			this.btnProductSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnProductSearch.ImageIndex = 11;
			this.btnProductSearch.ImageList = this.ilCardInput;
			this.btnProductSearch.Location = new System.Drawing.Point(352, 16);
			this.btnProductSearch.Name = "btnProductSearch";
			this.btnProductSearch.Size = new System.Drawing.Size(24, 21);
			this.btnProductSearch.TabIndex = 2;
			this.btnProductSearch.Click += new System.EventHandler(this.btnProductSearch_Click);
			// 
			// lblColorName
			// 
			this.lblColorName.Location = new System.Drawing.Point(392, 19);
			this.lblColorName.Name = "lblColorName";
			this.lblColorName.Size = new System.Drawing.Size(56, 16);
			this.lblColorName.Text = "产品颜色";
			// 
			// txtColorName
			// 
			this.txtColorName.BackColor = System.Drawing.Color.Ivory;
			this.txtColorName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtColorName.Location = new System.Drawing.Point(448, 16);
			this.txtColorName.Name = "txtColorName";
			this.txtColorName.ReadOnly = true;
			this.txtColorName.Size = new System.Drawing.Size(96, 21);
			this.txtColorName.TabIndex = 3;
			this.txtColorName.Text = "";
			// 
			// btnColorSearch
			// 
			this.btnColorSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnColorSearch.ImageIndex = 11;
			this.btnColorSearch.ImageList = this.ilCardInput;
			this.btnColorSearch.Location = new System.Drawing.Point(544, 16);
			this.btnColorSearch.Name = "btnColorSearch";
			this.btnColorSearch.Size = new System.Drawing.Size(24, 21);
			this.btnColorSearch.TabIndex = 4;
			this.btnColorSearch.Click += new System.EventHandler(this.btnColorSearch_Click);
			// 
			// lblTypeName
			// 
			this.lblTypeName.Location = new System.Drawing.Point(8, 51);
			this.lblTypeName.Name = "lblTypeName";
			this.lblTypeName.Size = new System.Drawing.Size(56, 16);
			this.lblTypeName.Text = "车架规格";
			// 
			// txtTypeName
			// 
			this.txtTypeName.BackColor = System.Drawing.Color.Ivory;
			this.txtTypeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTypeName.Location = new System.Drawing.Point(64, 48);
			this.txtTypeName.Name = "txtTypeName";
			this.txtTypeName.ReadOnly = true;
			this.txtTypeName.Size = new System.Drawing.Size(96, 21);
			this.txtTypeName.TabIndex = 5;
			this.txtTypeName.Text = "";
			// 
			// btnTypeSearch
			// 
			this.btnTypeSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnTypeSearch.ImageIndex = 11;
			this.btnTypeSearch.ImageList = this.ilCardInput;
			this.btnTypeSearch.Location = new System.Drawing.Point(160, 48);
			this.btnTypeSearch.Name = "btnTypeSearch";
			this.btnTypeSearch.Size = new System.Drawing.Size(24, 21);
			this.btnTypeSearch.TabIndex = 6;
			this.btnTypeSearch.Click += new System.EventHandler(this.btnTypeSearch_Click);
			// 
			// lblFrameId
			// 
			this.lblFrameId.Location = new System.Drawing.Point(200, 51);
			this.lblFrameId.Name = "lblFrameId";
			this.lblFrameId.Size = new System.Drawing.Size(56, 16);
			this.lblFrameId.Text = "车架编号";
			// 
			// txtFrameId
			// 
			this.txtFrameId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFrameId.Location = new System.Drawing.Point(256, 48);
			this.txtFrameId.MaxLength = 50;
			this.txtFrameId.Name = "txtFrameId";
			this.txtFrameId.Size = new System.Drawing.Size(120, 21);
			this.txtFrameId.TabIndex = 7;
			this.txtFrameId.Text = "";
			// 
			// lblEnginId
			// 
			this.lblEnginId.Location = new System.Drawing.Point(392, 51);
			this.lblEnginId.Name = "lblEnginId";
			this.lblEnginId.Size = new System.Drawing.Size(56, 16);
			this.lblEnginId.Text = "电机编号";
			// 
			// txtEnginId
			// 
			this.txtEnginId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEnginId.Location = new System.Drawing.Point(448, 48);
			this.txtEnginId.MaxLength = 50;
			this.txtEnginId.Name = "txtEnginId";
			this.txtEnginId.Size = new System.Drawing.Size(120, 21);
			this.txtEnginId.TabIndex = 8;
			this.txtEnginId.Text = "";
			// 
			// lblStartDate
			// 
			this.lblStartDate.Location = new System.Drawing.Point(8, 83);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.Size = new System.Drawing.Size(56, 16);
			this.lblStartDate.Text = "出厂日期";
			// 
			// dtpStartDate
			// 
			this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpStartDate.Location = new System.Drawing.Point(64, 80);
			this.dtpStartDate.Name = "dtpStartDate";
			this.dtpStartDate.Size = new System.Drawing.Size(120, 21);
			this.dtpStartDate.TabIndex = 9;
			// 
			// lblRemark
			// 
			this.lblRemark.Location = new System.Drawing.Point(200, 83);
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.Size = new System.Drawing.Size(56, 16);
			this.lblRemark.Text = "备注信息";
			// 
			// txtRemark
			// 
			this.txtRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRemark.Location = new System.Drawing.Point(256, 80);
			this.txtRemark.MaxLength = 250;
			this.txtRemark.Name = "txtRemark";
			this.txtRemark.Size = new System.Drawing.Size(312, 21);
			this.txtRemark.TabIndex = 10;
			this.txtRemark.Text = "";
			// 
			// dgCardInput
			// 
			this.dgCardInput.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgCardInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgCardInput.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgCardInput.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgCardInput.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgCardInput.CaptionText = "                                合格证列表";
			this.dgCardInput.DataMember = "";
			this.dgCardInput.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgCardInput.Location = new System.Drawing.Point(8, 168);
			this.dgCardInput.Name = "dgCardInput";
			this.dgCardInput.ReadOnly = true;
			this.dgCardInput.Size = new System.Drawing.Size(584, 240);
			this.dgCardInput.TabIndex = 17;
			this.dgCardInput.CurrentCellChanged += new System.EventHandler(this.dgCardInput_CurrentCellChanged);
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(416, 419);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 21;
			this.lblNavigation.Text = "记录导航";
			// 
			// txtNavigation
			// 
			this.txtNavigation.BackColor = System.Drawing.Color.Ivory;
			this.txtNavigation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigation.Location = new System.Drawing.Point(472, 416);
			this.txtNavigation.Name = "txtNavigation";
			this.txtNavigation.ReadOnly = true;
			this.txtNavigation.Size = new System.Drawing.Size(120, 21);
			this.txtNavigation.TabIndex = 20;
			this.txtNavigation.Text = "";
			this.txtNavigation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// frmCardInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(600, 445);
			this.ControlBox = false;
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgCardInput);
			this.Controls.Add(this.gbBasicInfo);
			this.Controls.Add(this.tbCardInput);
			this.Name = "frmCardInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "合格证录入";
			this.Load += new System.EventHandler(this.frmCardInput_Load);
			this.gbBasicInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgCardInput)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void tbCardInput_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// 按按钮位置分派：0新增 1删除 2保存 3取消 4退出，ZeroButton 用同样的位置。
			switch(tbCardInput.Buttons.IndexOf(e.Button))
			{
				case 0:                             //新增
					try
					{
						// 先把文本框里的修改写回当前合格证（Mono 换行时不写回）。
						ClientAssist.EndCurrentEdit(this.BindingContext[dv]);
						// NewRow only creates a detached row with the table's columns; the row
						// joins the table at Rows.Add below.
						DataRow dr=cards.Tables["Elririo_Cards"].NewRow();
						dr["CardId"]=assist.GetPrimaryKeyByDate();
						dr["StartDate"]=DateTime.Today;
						// 制表人为当前登录的员工。
						dr["EmployeeId"]=assist.EmployeeId;
						// 加行、删行和取消时列表重新绑定：Mono 的列表在空表加第一行时出错，此后点选不再移动当前行；
						// 删掉最后一行后它的当前单元格留在已不存在的行上。
						dgCardInput.DataSource=null;
						cards.Tables["Elririo_Cards"].Rows.Add(dr);
						dgCardInput.DataSource=dv;
						// dv has no sort, so the added row is last. With three rows after the add,
						// Position becomes 2 and the navigator reads 3/3.
						this.BindingContext[dv].Position=dv.Count-1;
						// 表原来为空时 Mono 不刷新绑定的控件，这里刷新一次。
						((CurrencyManager)this.BindingContext[dv]).Refresh();
						UpdateNavigator(dv.Count,dv.Count);
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 1:                             //删除
					try
					{
						ClientAssist.UnSelectRows(dgCardInput);
						dgCardInput.DataSource=null;
						// A row loaded from the database stays in the table as Deleted, so the
						// next save sends a delete. A row added since the last save is removed
						// outright.
						this.BindingContext[dv].RemoveAt(this.BindingContext[dv].Position);
						dgCardInput.DataSource=dv;
						// 列表移到文本框所示的当前行。
						((CurrencyManager)this.BindingContext[dv]).Refresh();
						ClearBoxesIfEmpty();
						// Position is zero-based and -1 on an empty list. Deleting the second of
						// three rows shows 2/2, and deleting the only row shows 0/0.
						UpdateNavigator(this.BindingContext[dv].Position+1,dv.Count);
					}
					catch(Exception err)
					{
						// 删除失败时列表仍绑定到合格证。
						dgCardInput.DataSource=dv;
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 2:                                //保存
					// CheckChanged first writes pending box values and drops no-op edits, so Save
					// does nothing unless a row really changed.
					if(CheckChanged())
					{
						try
						{
							String strErr=SaveCards();
							if(strErr.IndexOf("失败")==-1)
								MessageBox.Show(strErr,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
							else
								MessageBox.Show(strErr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						catch(Exception err)
						{
							MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					break;
				case 3:                               //取消
					try
					{
						if(CheckChanged())
						{
							ClientAssist.UnSelectRows(dgCardInput);
							dgCardInput.DataSource=null;
							// Rolls back every table in the DataSet to its last accepted state:
							// added rows disappear and deleted rows return.
							cards.RejectChanges();
							dgCardInput.DataSource=dv;
							// 绑定的控件重新显示恢复后的值（Mono 不会因 RejectChanges 刷新），列表也回到它们所示的行。
							((CurrencyManager)this.BindingContext[dv]).Refresh();
							ClearBoxesIfEmpty();
							UpdateNavigator(this.BindingContext[dv].Position+1,dv.Count);
						}
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 4:                                 //退出
					// 加载失败时 cards 可能为空，直接关闭。
					if(!isError && CheckChanged())
					{
						// Yes closes only if saving succeeds, No closes and discards the edits,
						// and Cancel keeps the form open.
						DialogResult result=MessageBox.Show("记录还未保存, 是否要保存","提示",
							MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
						if(result==DialogResult.Cancel)
							return;
						if(result==DialogResult.Yes)
						{
							try
							{
								String strErr=SaveCards();
								if(strErr.IndexOf("失败")!=-1)
								{
									// 保存失败时窗口留着，修改仍待保存。
									MessageBox.Show(strErr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}
								MessageBox.Show(strErr,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							catch(Exception err)
							{
								MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",
									MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
						}
					}
					// Load 里禁用了主菜单，关闭前要重新启用。
					ClientAssist.EnableMenu(this.MdiParent);
					this.Close();
					break;
			}
		}

		private void frmCardInput_Load(object sender, System.EventArgs e)
		{
			ClientAssist.UnableMenu(this.MdiParent);
			try
			{
				// GetCards may throw or return null; both paths disable every button except Exit
				// and set isError.
				cards=card.GetCards();
			}
			catch(Exception err)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				ZeroButton();
				isError=true;
				return;
			}
			if(cards==null)
			{
				MessageBox.Show("数据库出现错误，请与数据库管理员联系！","错误",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				ZeroButton();
				isError=true;
			}
			else
			{
				try
				{
					CreateStyles(dgCardInput);
					dv=new DataView(cards.Tables["Elririo_Cards"]);
					// 只能用新增按钮加行，由它填编号、日期和制表人。
					dv.AllowNew=false;
					dgCardInput.DataSource=dv;
					BindData();
					// An empty table shows 0/0; otherwise the first row is current and the
					// navigator reads 1/N.
					UpdateNavigator(dv.Count==0?0:1,dv.Count);
				}
				catch(Exception err)
				{
					MessageBox.Show("数据库出现错误，请与数据库管理员联系！"+err.Message,"错误",
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					ZeroButton();
					isError=true;
				}
			}
		}

		/// <summary>
		/// 保存全部修改，返回保存结果；结果不含"失败"时才接受修改。
		/// </summary>
		private string SaveCards()
		{
			// Both callers get here only after CheckChanged returned true, so GetChanges has rows
			// to send.
			string strErr=card.UpdateCards(cards.GetChanges());
			// On failure the changes stay pending, so the user can correct them and save again, or
			// cancel.
			if(strErr.IndexOf("失败")==-1)
				cards.AcceptChanges();
			return strErr;
		}

		private bool CheckChanged()
		{
			try
			{
				// The order matters: box values go into the row before no-op rows are rejected,
				// and both happen before HasChanges. Otherwise edits still in the boxes are
				// missed, or no-op rows are counted.
				ClientAssist.EndCurrentEdit(this.BindingContext[dv]);
				ClientAssist.RejectUnchangedRows(cards.Tables["Elririo_Cards"]);
				return cards.HasChanges();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// An error is reported and treated as no changes, so Save, Cancel and Exit then
				// act as if nothing was edited.
				return false;
			}
		}

		/// <summary>
		/// 列表空了（最后一张删掉或取消了）时 Mono 不清空绑定的文本框，这里清空。
		/// </summary>
		private void ClearBoxesIfEmpty()
		{
			// Only TextBox bindings are cleared; the date picker keeps its last value.
			if(dv.Count==0)
				foreach(Binding binding in this.BindingContext[dv].Bindings)
					if(binding.Control is TextBox)
						binding.Control.Text="";
		}

		private void UpdateNavigator(int iPosition, int iRecordCount)
		{
			txtNavigation.Text="第"+iPosition+"/"+iRecordCount+"张合格证";
		}

		/// <summary>
		/// Disables buttons 0 to 3 but leaves Exit, index 4, enabled so the form can still be
		/// closed.
		/// </summary>
		private void ZeroButton()
		{
			tbCardInput.Buttons[0].Enabled=false;          //新增
			tbCardInput.Buttons[1].Enabled=false;          //删除
			tbCardInput.Buttons[2].Enabled=false;          //保存
			tbCardInput.Buttons[3].Enabled=false;          //取消
		}

		private void CreateStyles(DataGrid dg)
		{
			DataGridTableStyle dgStyle=new DataGridTableStyle();
			// 必须与表名相同，否则列表不用这个样式。
			dgStyle.MappingName="Elririo_Cards";
			dgStyle.HeaderBackColor=Color.Ivory;
			// The three arrays are matched by index and must stay the same length. Remark is bound
			// to a box but has no grid column.
			string[] names={"CardId","ProductName","ColorName","TypeName","FrameId","EnginId","StartDate"};
			string[] headers={"出厂编号","产品型号","产品颜色","车架规格","车架编号","电机编号","出厂日期"};
			int[] widths={96,80,64,64,86,86,64};
			for(int i=0;i<names.Length;i++)
			{
				DataGridTextBoxColumn column=new DataGridTextBoxColumn();
				column.HeaderText=headers[i];
				column.MappingName=names[i];
				column.Width=widths[i];
				column.NullText="";
				dgStyle.GridColumnStyles.Add(column);
			}
			((DataGridTextBoxColumn)dgStyle.GridColumnStyles["StartDate"]).Format="yy-MM-dd";
			dg.TableStyles.Add(dgStyle);
		}

		private void BindData()
		{
			// 文本框与列表绑定到同一个 dv，显示列表的当前行。
			txtCardId.DataBindings.Add("Text",dv,"CardId");
			txtProductName.DataBindings.Add("Text",dv,"ProductName");
			txtColorName.DataBindings.Add("Text",dv,"ColorName");
			txtTypeName.DataBindings.Add("Text",dv,"TypeName");
			txtFrameId.DataBindings.Add("Text",dv,"FrameId");
			txtEnginId.DataBindings.Add("Text",dv,"EnginId");
			dtpStartDate.DataBindings.Add("Value",dv,"StartDate");
			txtRemark.DataBindings.Add("Text",dv,"Remark");
		}

		private void dgCardInput_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// dv is null when loading failed. RowNumber is zero-based, so the first row shows as
			// 1.
			if(dv!=null)
				UpdateNavigator(dgCardInput.CurrentCell.RowNumber+1,dv.Count);
		}

		#region 选择产品型号、颜色、车架规格
		// 选择窗口把选中的名称放在 frmCardQuery 的静态变量里，读出后清空，并马上写回当前合格证
		// （文本框没有得到过焦点，Mono 换行时也不写回）。
		private void btnProductSearch_Click(object sender, System.EventArgs e)
		{
			if(cards==null)
			{
				MessageBox.Show("暂无数据可以添加！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			new frmCardInputProduct(cards.Tables["Elririo_Products"]).ShowDialog();
			if(frmCardQuery.productName!="")
			{
				txtProductName.Text=frmCardQuery.productName;
				frmCardQuery.productName="";
				// EndCurrentEdit writes the box into the row because it now differs. With an empty
				// list, Count is 0, so the name is shown but not stored.
				ClientAssist.EndCurrentEdit(this.BindingContext[dv]);
			}
		}

		private void btnColorSearch_Click(object sender, System.EventArgs e)
		{
			if(cards==null)
			{
				MessageBox.Show("暂无数据可以添加！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			new frmCardInputColor(cards.Tables["Elririo_Colors"]).ShowDialog();
			if(frmCardQuery.colorName!="")
			{
				txtColorName.Text=frmCardQuery.colorName;
				frmCardQuery.colorName="";
				ClientAssist.EndCurrentEdit(this.BindingContext[dv]);
			}
		}

		private void btnTypeSearch_Click(object sender, System.EventArgs e)
		{
			if(cards==null)
			{
				MessageBox.Show("暂无数据可以添加！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			new frmCardInputType(cards.Tables["Elririo_Types"]).ShowDialog();
			if(frmCardQuery.typeName!="")
			{
				txtTypeName.Text=frmCardQuery.typeName;
				frmCardQuery.typeName="";
				ClientAssist.EndCurrentEdit(this.BindingContext[dv]);
			}
		}
		#endregion
	}
}
