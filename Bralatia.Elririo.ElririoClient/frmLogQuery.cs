/*
 * An MDI child form that queries log records by date range, shows them read-only in a grid, resets
 * the query, and deletes every log through the business-layer Logs object. Toolbar clicks are
 * dispatched by button index, and the Enter key reaches the same search through a zero-size accept
 * button. Button enablement doubles as form state: search enabled means no results are bound,
 * while buttons 1 and 2 enabled mean a result set is loaded. Load calls ClientAssist.UnableMenu on
 * the parent, and only the exit button calls ClientAssist.EnableMenu before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// frmLogQuery 的摘要说明。
	/// </summary>
	public class frmLogQuery : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Assist assist=null;

		/// <summary>
		/// View over the Elririo_Logs table of the latest non-empty result; a new one is created
		/// and bound to the grid on each such search.
		/// </summary>
		private System.Data.DataView dv=null;
		private System.Windows.Forms.ImageList ilLogQuery;
		private System.Windows.Forms.ToolBar tbLogQuery;
		private System.Windows.Forms.Label lblEndDate;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.CheckBox chkDateIgnore;
		private System.Windows.Forms.ToolBarButton tbLogQueryExit;
		private System.Windows.Forms.ToolBarButton tbLogQuerySearch;
		private System.Windows.Forms.ToolBarButton tbLogQueryReSearch;
		
		/// <summary>
		/// Business object behind both the query (GetLogs) and the delete-all (DeleteLogs) calls.
		/// </summary>
		private Bralatia.Elririo.ElririoBusiness.Logs log=new Logs();
		private System.Windows.Forms.ToolBarButton tbLogQueryDelete;
		private System.Windows.Forms.GroupBox gbQuery;
		private System.Windows.Forms.DataGrid dgLogQuery;
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;
		private System.Windows.Forms.DateTimePicker dtpOperationTime2;
		private System.Windows.Forms.DateTimePicker dtpOperationTime1;
		/// <summary>
		/// Zero size keeps it out of sight, but as the form's AcceptButton its Click still fires on
		/// Enter.
		/// </summary>
		private System.Windows.Forms.Button btnHidden;
		
		/// <summary>
		/// Dataset from the last query; null before the first search, and possibly null if GetLogs
		/// returns null.
		/// </summary>
		private System.Data.DataSet logs=null;
		/// <summary>
		/// Row count of the last non-empty result, used as the denominator of the navigator text.
		/// </summary>
		private int recordCount=0;

		public frmLogQuery(frmMain parent,Assist iAssist)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Makes the form open inside the main window; exit and load hand this parent to
			// ClientAssist.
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
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmLogQuery));
			this.ilLogQuery = new System.Windows.Forms.ImageList(this.components);
			this.tbLogQuery = new System.Windows.Forms.ToolBar();
			this.tbLogQuerySearch = new System.Windows.Forms.ToolBarButton();
			this.tbLogQueryReSearch = new System.Windows.Forms.ToolBarButton();
			this.tbLogQueryDelete = new System.Windows.Forms.ToolBarButton();
			this.tbLogQueryExit = new System.Windows.Forms.ToolBarButton();
			this.gbQuery = new System.Windows.Forms.GroupBox();
			this.dtpOperationTime2 = new System.Windows.Forms.DateTimePicker();
			this.dtpOperationTime1 = new System.Windows.Forms.DateTimePicker();
			this.lblEndDate = new System.Windows.Forms.Label();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.chkDateIgnore = new System.Windows.Forms.CheckBox();
			this.dgLogQuery = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			this.btnHidden = new System.Windows.Forms.Button();
			this.gbQuery.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgLogQuery)).BeginInit();
			this.SuspendLayout();
			// 
			// ilLogQuery
			// 
			this.ilLogQuery.ImageSize = new System.Drawing.Size(16, 16);
			this.ilLogQuery.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLogQuery.ImageStream")));
			this.ilLogQuery.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbLogQuery
			// 
			this.tbLogQuery.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbLogQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbLogQuery.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.tbLogQuerySearch,
																						  this.tbLogQueryReSearch,
																						  this.tbLogQueryDelete,
																						  this.tbLogQueryExit});
			this.tbLogQuery.DropDownArrows = true;
			this.tbLogQuery.ImageList = this.ilLogQuery;
			this.tbLogQuery.Location = new System.Drawing.Point(0, 0);
			this.tbLogQuery.Name = "tbLogQuery";
			this.tbLogQuery.ShowToolTips = true;
			this.tbLogQuery.Size = new System.Drawing.Size(488, 42);
			this.tbLogQuery.TabIndex = 1;
			this.tbLogQuery.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbLogQuery_ButtonClick);
			// 
			// tbLogQuerySearch
			// 
			this.tbLogQuerySearch.ImageIndex = 12;
			this.tbLogQuerySearch.Tag = "tbLogQuerySearch";
			this.tbLogQuerySearch.Text = "查询";
			this.tbLogQuerySearch.ToolTipText = "查询";
			// 
			// tbLogQueryReSearch
			// 
			this.tbLogQueryReSearch.ImageIndex = 10;
			this.tbLogQueryReSearch.Tag = "tbLogQueryReSearch";
			this.tbLogQueryReSearch.Text = "重查";
			this.tbLogQueryReSearch.ToolTipText = "重新查询";
			// 
			// tbLogQueryDelete
			// 
			this.tbLogQueryDelete.ImageIndex = 5;
			this.tbLogQueryDelete.Tag = "tbLogQueryDelete";
			this.tbLogQueryDelete.Text = "清空";
			this.tbLogQueryDelete.ToolTipText = "全部清空";
			// 
			// tbLogQueryExit
			// 
			this.tbLogQueryExit.ImageIndex = 9;
			this.tbLogQueryExit.Tag = "tbLogQueryExit";
			this.tbLogQueryExit.Text = "退出";
			this.tbLogQueryExit.ToolTipText = "退出";
			// 
			// gbQuery
			// 
			this.gbQuery.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.dtpOperationTime2,
																				  this.dtpOperationTime1,
																				  this.lblEndDate,
																				  this.lblStartDate,
																				  this.chkDateIgnore});
			this.gbQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbQuery.Location = new System.Drawing.Point(8, 48);
			this.gbQuery.Name = "gbQuery";
			this.gbQuery.Size = new System.Drawing.Size(472, 48);
			this.gbQuery.TabIndex = 2;
			this.gbQuery.TabStop = false;
			this.gbQuery.Text = "查询条件";
			// 
			// dtpOperationTime2
			// 
			this.dtpOperationTime2.Location = new System.Drawing.Point(256, 16);
			this.dtpOperationTime2.Name = "dtpOperationTime2";
			this.dtpOperationTime2.Size = new System.Drawing.Size(120, 21);
			this.dtpOperationTime2.TabIndex = 3;
			// 
			// dtpOperationTime1
			// 
			this.dtpOperationTime1.Location = new System.Drawing.Point(64, 16);
			this.dtpOperationTime1.Name = "dtpOperationTime1";
			this.dtpOperationTime1.Size = new System.Drawing.Size(120, 21);
			this.dtpOperationTime1.TabIndex = 2;
			// 
			// lblEndDate
			// 
			this.lblEndDate.Location = new System.Drawing.Point(200, 19);
			this.lblEndDate.Name = "lblEndDate";
			this.lblEndDate.TabIndex = 1;
			this.lblEndDate.Text = "结束日期";
			// 
			// lblStartDate
			// 
			this.lblStartDate.Location = new System.Drawing.Point(8, 19);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.TabIndex = 0;
			this.lblStartDate.Text = "起始日期";
			// 
			// chkDateIgnore
			// 
			this.chkDateIgnore.Checked = true;
			this.chkDateIgnore.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDateIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDateIgnore.Location = new System.Drawing.Point(392, 16);
			this.chkDateIgnore.Name = "chkDateIgnore";
			this.chkDateIgnore.Size = new System.Drawing.Size(72, 24);
			this.chkDateIgnore.TabIndex = 4;
			this.chkDateIgnore.Text = "日期忽略";
			// 
			// dgLogQuery
			// 
			this.dgLogQuery.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgLogQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgLogQuery.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgLogQuery.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgLogQuery.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgLogQuery.CaptionText = "                                日志列表";
			this.dgLogQuery.DataMember = "";
			this.dgLogQuery.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgLogQuery.Location = new System.Drawing.Point(8, 104);
			this.dgLogQuery.Name = "dgLogQuery";
			this.dgLogQuery.Size = new System.Drawing.Size(472, 248);
			this.dgLogQuery.TabIndex = 19;
			this.dgLogQuery.CurrentCellChanged += new System.EventHandler(this.dgLogQuery_CurrentCellChanged);
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(296, 363);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 22;
			this.lblNavigation.Text = "记录导航";
			// 
			// txtNavigation
			// 
			this.txtNavigation.BackColor = System.Drawing.Color.Ivory;
			this.txtNavigation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigation.Location = new System.Drawing.Point(352, 360);
			this.txtNavigation.Name = "txtNavigation";
			this.txtNavigation.ReadOnly = true;
			this.txtNavigation.Size = new System.Drawing.Size(120, 21);
			this.txtNavigation.TabIndex = 21;
			this.txtNavigation.Text = "";
			this.txtNavigation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnHidden
			// 
			this.btnHidden.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHidden.Location = new System.Drawing.Point(32, 360);
			this.btnHidden.Name = "btnHidden";
			this.btnHidden.Size = new System.Drawing.Size(0, 0);
			this.btnHidden.TabIndex = 23;
			this.btnHidden.Text = "查询";
			this.btnHidden.Click += new System.EventHandler(this.btnHidden_Click);
			// 
			// frmLogQuery
			// 
			this.AcceptButton = this.btnHidden;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(488, 389);
			this.ControlBox = false;
			this.Controls.Add(this.btnHidden);
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgLogQuery);
			this.Controls.Add(this.gbQuery);
			this.Controls.Add(this.tbLogQuery);
			this.Name = "frmLogQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "查看日志";
			this.Load += new System.EventHandler(this.frmLogQuery_Load);
			this.gbQuery.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgLogQuery)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void tbLogQuery_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Cases follow the AddRange order: 0 search, 1 re-search, 2 delete all, 3 exit;
			// reordering buttons changes which action runs, here and in UnableButton/EnableButton.
			switch(this.tbLogQuery.Buttons.IndexOf(e.Button))
			{
				case 0: //查询
					DateTime startDate=System.DateTime.Now;
					DateTime endDate=System.DateTime.Now;
					startDate=this.dtpOperationTime1.Value;
					// The end value is pushed one day later, so an end pick on the 5th is passed
					// as the same time of day on the 6th.
					endDate=this.dtpOperationTime2.Value.AddDays(1);

					try
					{
						// The checkbox starts checked, so a default search passes true for the
						// third argument.
						this.logs=this.log.GetLogs(startDate,endDate,this.chkDateIgnore.Checked);
					}
					catch(Exception ex)
					{
						MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						// After a failure buttons 0, 1 and 2 are all disabled, leaving only exit
						// usable.
						this.UnableButton();
						this.tbLogQuery.Buttons[0].Enabled=false;
						return;
					}

					if(this.logs==null)
					{
						MessageBox.Show("数据库出现错误，请与数据库管理员联系！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						this.UnableButton();
						this.tbLogQuery.Buttons[0].Enabled=false;
					}
					else
					{
						try
						{
							int intCount=this.logs.Tables["Elririo_Logs"].Rows.Count;
							// With no rows the search button stays enabled and the conditions
							// reset, so the user can retry; the grid binding is left as it was.
							if(intCount==0)
							{
								MessageBox.Show("查无资料!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
								this.ClearText();
							}
							else
							{
								dv=new DataView(logs.Tables["Elririo_Logs"]);
								this.dgLogQuery.DataSource=dv;
								this.dgLogQuery.ReadOnly=true;
							
								this.recordCount=this.logs.Tables["Elririo_Logs"].Rows.Count;

								// Navigator starts at record 1 of N; disabling search marks the
								// loaded state that CurrentCellChanged checks.
								this.UpdateNavigator(1,this.recordCount);
								this.EnableButton();
								this.tbLogQuery.Buttons[0].Enabled=false;
							}
						}
						catch(Exception ex)
						{
							MessageBox.Show("数据库出现错误，请与数据库管理员联系！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
							this.UnableButton();
							this.tbLogQuery.Buttons[0].Enabled=false;
						}
					}
					break;

				case 1:	//重查
					try
					{
						// Button 1 is enabled only after a non-empty search, so logs is set here;
						// clearing its rows empties the bound view and the refreshed grid.
						this.ClearText();
						this.txtNavigation.Text="";
						this.logs.Clear();
						this.dgLogQuery.Refresh();
						this.UnableButton();
						this.tbLogQuery.Buttons[0].Enabled=true;
					}
					catch(Exception ex)
					{
						MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;

				case 2: //清空表中所有记录
					// Deletion runs only after the user confirms with OK.
					DialogResult result=MessageBox.Show("你真的要清空日志吗?","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
					if(result==DialogResult.OK)
					{
						try
						{
							string strResult=log.DeleteLogs();
						
							// Success means the returned message lacks this marker text; either
							// way the same message is shown, as information or as error.
							if(strResult.IndexOf("失败")==-1)
							{
								this.ClearText();
								this.txtNavigation.Text="";
								this.logs.Clear();
								this.dgLogQuery.Refresh();

								this.UnableButton();
								this.tbLogQuery.Buttons[0].Enabled=true;

								MessageBox.Show(strResult,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show(strResult,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						catch(Exception ex)
						{
							MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					break;

				case 3:	//退出
					// Must come before Close so the parent's menus are restored.
					ClientAssist.EnableMenu(this.MdiParent);
					this.Close();
					break;

				default:
					break;
			}
		}

		private void frmLogQuery_Load(object sender, System.EventArgs e)
		{
			ClientAssist.UnableMenu(this.MdiParent);
	
			this.UnableButton();
			
			// Styles are registered before any data is bound, keyed by table name.
			this.CreateStyles(this.dgLogQuery);			
		}

		//set the records button enabled to be false
		private void UnableButton()
		{
			this.tbLogQuery.Buttons[1].Enabled=false;
			this.tbLogQuery.Buttons[2].Enabled=false;
		}

		//set the records button enabled to be true
		private void EnableButton()
		{
			this.tbLogQuery.Buttons[1].Enabled=true;
			this.tbLogQuery.Buttons[2].Enabled=true;
		}

		//update the navigator text
		private void UpdateNavigator(int iPosition,int iRecordCount)
		{
			// For position 3 of 10 records this builds "第3/10个日志".
			this.txtNavigation.Text="第"+iPosition+"/"+iRecordCount+"个日志";
		}

		//create table styles for data grid
		private void CreateStyles(DataGrid dg)
		{
			DataGridTableStyle gridTableStyle=new DataGridTableStyle();
			// Must equal the DataTable name the view wraps; otherwise the grid falls back to
			// default columns for every field.
			gridTableStyle.MappingName="Elririo_Logs";
			gridTableStyle.HeaderBackColor=System.Drawing.Color.Ivory;

			DataGridTextBoxColumn logNamecolumn=new DataGridTextBoxColumn();
			logNamecolumn.HeaderText="日志名称";
			logNamecolumn.MappingName="LogName";
			// Column widths total 216+80+120 = 416 pixels, inside the 472-pixel grid.
			logNamecolumn.Width=216;
			logNamecolumn.NullText="";
			logNamecolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Left;

			DataGridTextBoxColumn operatorcolumn=new DataGridTextBoxColumn();
			operatorcolumn.HeaderText="操作者";
			operatorcolumn.MappingName="Operator";
			operatorcolumn.Width=80;
			operatorcolumn.NullText="";
			operatorcolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Center;

			DataGridTextBoxColumn operationTimecolumn=new DataGridTextBoxColumn();
			operationTimecolumn.HeaderText="操作时间";
			operationTimecolumn.MappingName="OperationTime";
			operationTimecolumn.Width=120;
			operationTimecolumn.NullText="";
			operationTimecolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Center;

			gridTableStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[]{logNamecolumn,operatorcolumn,operationTimecolumn});
			dg.TableStyles.Add(gridTableStyle);
		}

		private void dgLogQuery_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only updates while results are loaded (search off, re-search on), so cell moves
				// on an empty grid are ignored.
				if(this.tbLogQuery.Buttons[0].Enabled==false && this.tbLogQuery.Buttons[1].Enabled==true)
				{
					// RowNumber is zero-based, hence +1 for display.
					this.UpdateNavigator(this.dgLogQuery.CurrentCell.RowNumber+1,recordCount);	
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		//reset the query conditions
		private void ClearText()
		{
			// Resets both pickers to now and re-checks the ignore box, matching the form's initial
			// query state.
			this.dtpOperationTime1.Value=System.DateTime.Now;
			this.dtpOperationTime2.Value=System.DateTime.Now;
			this.chkDateIgnore.Checked=true;
		}

		private void btnHidden_Click(object sender, System.EventArgs e)
		{
			// Enter mirrors toolbar case 0 but does nothing once results are loaded and search is
			// disabled.
			if(this.tbLogQuery.Buttons[0].Enabled==true)
			{
				System.DateTime startDate=System.DateTime.Now;
				System.DateTime endDate=System.DateTime.Now;
				startDate=this.dtpOperationTime1.Value;
				// Same one-day extension of the end date as the toolbar search.
				endDate=this.dtpOperationTime2.Value.AddDays(1);

				try
				{
					this.logs=this.log.GetLogs(startDate,endDate,this.chkDateIgnore.Checked);
				}
				catch(Exception ex)
				{
					MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.UnableButton();
					this.tbLogQuery.Buttons[0].Enabled=false;
					return;
				}

				if(this.logs==null)
				{
					MessageBox.Show("数据库出现错误，请与数据库管理员联系！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.UnableButton();
					this.tbLogQuery.Buttons[0].Enabled=false;
				}
				else
				{
					int intCount=this.logs.Tables["Elririo_Logs"].Rows.Count;
					if(intCount==0)
					{
						MessageBox.Show("查无资料!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
						this.ClearText();
					}
					else
					{
						dv=new DataView(logs.Tables["Elririo_Logs"]);
						this.dgLogQuery.DataSource=dv;
						this.dgLogQuery.ReadOnly=true;
						
						this.recordCount=this.logs.Tables["Elririo_Logs"].Rows.Count;

						this.UpdateNavigator(1,this.recordCount);
						this.EnableButton();
						this.tbLogQuery.Buttons[0].Enabled=false;
					}
				}
			}
		}
	}
}
