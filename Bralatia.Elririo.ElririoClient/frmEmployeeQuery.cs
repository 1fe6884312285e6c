/*
 * Searches employees by id and name and lists the matches read-only in a grid, with a box showing
 * the current position. The enabled state of the first two toolbar buttons acts as the form's
 * mode. Search on with re-search off means waiting for criteria; search off with re-search on
 * means results are shown; both off means an error left only exit usable. Search, the hidden
 * default button and the grid's cell-change handler all read or set these states. The parent's
 * menu is disabled on load and re-enabled on exit.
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
	/// 员工查询窗口。
	/// </summary>
	public class frmEmployeeQuery : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Assist assist=null;

		/// <summary>
		/// View over the last result table, bound to the grid; it is replaced by each search that
		/// finds rows.
		/// </summary>
		private System.Data.DataView dv=null;
		private System.Windows.Forms.ImageList ilEmployeeQuery;
		private System.Windows.Forms.ToolBar tbEmployeeQuery;
		private System.Windows.Forms.ToolBarButton tbEmployeeQuerySearch;
		private System.Windows.Forms.ToolBarButton tbEmployeeQueryReSearch;
		private System.Windows.Forms.ToolBarButton tbEmployeeQueryExit;
		private System.Windows.Forms.GroupBox gbQuery;
		private System.Windows.Forms.Label lblEmployeeId;
		private System.Windows.Forms.TextBox txtEmployeeId;
		private System.Windows.Forms.Label lblEmployeeName;
		private System.Windows.Forms.TextBox txtEmployeeName;
		private System.Windows.Forms.DataGrid dgEmployeeQuery;
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;
		/// <summary>
		/// 窗口的AcceptButton：回车时与工具栏的查询按钮相同，仅在该按钮可用时查询。
		/// </summary>
		private System.Windows.Forms.Button btnHidden;

		private Employees employee=new Employees();
		/// <summary>
		/// Last result DataSet: null until the first search, and emptied by re-search.
		/// </summary>
		private System.Data.DataSet employees=null;
		/// <summary>
		/// Row count of the last non-empty result. The navigator uses it, since the read-only grid
		/// cannot change the count.
		/// </summary>
		private int recordCount=0;

		/// <summary>
		/// Only stores the MDI parent and Assist; nothing is fetched until the user searches.
		/// </summary>
		public frmEmployeeQuery(frmMain parent,Assist iAssist)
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
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEmployeeQuery));
			this.ilEmployeeQuery = new System.Windows.Forms.ImageList(this.components);
			this.tbEmployeeQuery = new System.Windows.Forms.ToolBar();
			this.tbEmployeeQuerySearch = new System.Windows.Forms.ToolBarButton();
			this.tbEmployeeQueryReSearch = new System.Windows.Forms.ToolBarButton();
			this.tbEmployeeQueryExit = new System.Windows.Forms.ToolBarButton();
			this.gbQuery = new System.Windows.Forms.GroupBox();
			this.lblEmployeeId = new System.Windows.Forms.Label();
			this.txtEmployeeId = new System.Windows.Forms.TextBox();
			this.lblEmployeeName = new System.Windows.Forms.Label();
			this.txtEmployeeName = new System.Windows.Forms.TextBox();
			this.dgEmployeeQuery = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			this.btnHidden = new System.Windows.Forms.Button();
			this.gbQuery.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgEmployeeQuery)).BeginInit();
			this.SuspendLayout();
			// 
			// ilEmployeeQuery
			// 
			this.ilEmployeeQuery.ImageSize = new System.Drawing.Size(16, 16);
			this.ilEmployeeQuery.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilEmployeeQuery.ImageStream")));
			this.ilEmployeeQuery.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbEmployeeQuery
			// 
			this.tbEmployeeQuery.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbEmployeeQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbEmployeeQuery.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.tbEmployeeQuerySearch,
																						  this.tbEmployeeQueryReSearch,
																						  this.tbEmployeeQueryExit});
			this.tbEmployeeQuery.DropDownArrows = true;
			this.tbEmployeeQuery.ImageList = this.ilEmployeeQuery;
			this.tbEmployeeQuery.Location = new System.Drawing.Point(0, 0);
			this.tbEmployeeQuery.Name = "tbEmployeeQuery";
			this.tbEmployeeQuery.ShowToolTips = true;
			this.tbEmployeeQuery.Size = new System.Drawing.Size(408, 42);
			this.tbEmployeeQuery.TabIndex = 1;
			this.tbEmployeeQuery.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbEmployeeQuery_ButtonClick);
			// 
			// tbEmployeeQuerySearch
			// 
			this.tbEmployeeQuerySearch.ImageIndex = 12;
			this.tbEmployeeQuerySearch.Tag = "tbEmployeeQuerySearch";
			this.tbEmployeeQuerySearch.Text = "查询";
			this.tbEmployeeQuerySearch.ToolTipText = "查询";
			// 
			// tbEmployeeQueryReSearch
			// 
			this.tbEmployeeQueryReSearch.ImageIndex = 10;
			this.tbEmployeeQueryReSearch.Tag = "tbEmployeeQueryReSearch";
			this.tbEmployeeQueryReSearch.Text = "重查";
			this.tbEmployeeQueryReSearch.ToolTipText = "重新查询";
			// 
			// tbEmployeeQueryExit
			// 
			this.tbEmployeeQueryExit.ImageIndex = 9;
			this.tbEmployeeQueryExit.Tag = "tbEmployeeQueryExit";
			this.tbEmployeeQueryExit.Text = "退出";
			this.tbEmployeeQueryExit.ToolTipText = "退出";
			// 
			// gbQuery
			// 
			this.gbQuery.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.lblEmployeeId,
																				  this.txtEmployeeId,
																				  this.lblEmployeeName,
																				  this.txtEmployeeName});
			this.gbQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbQuery.Location = new System.Drawing.Point(8, 48);
			this.gbQuery.Name = "gbQuery";
			this.gbQuery.Size = new System.Drawing.Size(392, 48);
			this.gbQuery.TabIndex = 2;
			this.gbQuery.TabStop = false;
			this.gbQuery.Text = "查询条件";
			// 
			// lblEmployeeId
			// 
			this.lblEmployeeId.Location = new System.Drawing.Point(8, 19);
			this.lblEmployeeId.Name = "lblEmployeeId";
			this.lblEmployeeId.Size = new System.Drawing.Size(56, 16);
			this.lblEmployeeId.TabIndex = 0;
			this.lblEmployeeId.Text = "员工代号";
			// 
			// txtEmployeeId
			// 
			this.txtEmployeeId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmployeeId.Location = new System.Drawing.Point(64, 16);
			this.txtEmployeeId.MaxLength = 10;
			this.txtEmployeeId.Name = "txtEmployeeId";
			this.txtEmployeeId.Size = new System.Drawing.Size(120, 21);
			this.txtEmployeeId.TabIndex = 1;
			this.txtEmployeeId.Text = "";
			// 
			// lblEmployeeName
			// 
			this.lblEmployeeName.Location = new System.Drawing.Point(200, 19);
			this.lblEmployeeName.Name = "lblEmployeeName";
			this.lblEmployeeName.Size = new System.Drawing.Size(56, 16);
			this.lblEmployeeName.TabIndex = 2;
			this.lblEmployeeName.Text = "员工姓名";
			// 
			// txtEmployeeName
			// 
			this.txtEmployeeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmployeeName.Location = new System.Drawing.Point(256, 16);
			this.txtEmployeeName.MaxLength = 8;
			this.txtEmployeeName.Name = "txtEmployeeName";
			this.txtEmployeeName.Size = new System.Drawing.Size(120, 21);
			this.txtEmployeeName.TabIndex = 3;
			this.txtEmployeeName.Text = "";
			// 
			// dgEmployeeQuery
			// 
			this.dgEmployeeQuery.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgEmployeeQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgEmployeeQuery.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgEmployeeQuery.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgEmployeeQuery.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgEmployeeQuery.CaptionText = "                        员工列表";
			this.dgEmployeeQuery.DataMember = "";
			this.dgEmployeeQuery.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgEmployeeQuery.Location = new System.Drawing.Point(8, 104);
			this.dgEmployeeQuery.Name = "dgEmployeeQuery";
			this.dgEmployeeQuery.Size = new System.Drawing.Size(392, 248);
			this.dgEmployeeQuery.TabIndex = 19;
			this.dgEmployeeQuery.CurrentCellChanged += new System.EventHandler(this.dgEmployeeQuery_CurrentCellChanged);
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(216, 363);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 22;
			this.lblNavigation.Text = "记录导航";
			// 
			// txtNavigation
			// 
			this.txtNavigation.BackColor = System.Drawing.Color.Ivory;
			this.txtNavigation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigation.Location = new System.Drawing.Point(272, 360);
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
			// frmEmployeeQuery
			// 
			this.AcceptButton = this.btnHidden;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(408, 389);
			this.ControlBox = false;
			this.Controls.Add(this.btnHidden);
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgEmployeeQuery);
			this.Controls.Add(this.gbQuery);
			this.Controls.Add(this.tbEmployeeQuery);
			this.Name = "frmEmployeeQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "员工查询";
			this.Load += new System.EventHandler(this.frmEmployeeQuery_Load);
			this.gbQuery.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgEmployeeQuery)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Case numbers are button positions, matching the indexes used by UnableButton,
		/// EnableButton and the mode checks.
		/// </summary>
		private void tbEmployeeQuery_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// 按按钮位置分派：查询、重查、退出。
			switch(this.tbEmployeeQuery.Buttons.IndexOf(e.Button))
			{
				case 0: //查询
					this.Search();
					break;

				case 1:	//重查
					try
					{
						// Re-search is enabled only after a search that returned rows, so
						// employees is not null here.
						this.ClearText();
						this.txtNavigation.Text="";
						// 清空绑定的数据集即清空网格。
						this.employees.Clear();
						this.dgEmployeeQuery.Refresh();
						this.UnableButton();
						// Returns the form to waiting-for-criteria mode.
						this.tbEmployeeQuery.Buttons[0].Enabled=true;
					}
					catch(Exception ex)
					{
						MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;

				case 2:	//退出
					ClientAssist.EnableMenu(this.MdiParent);
					this.Close();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// 方法 - 按代号和姓名（部分匹配）查询员工
		/// </summary>
		private void Search()
		{
			try
			{
				// The trimmed criteria are passed as typed; the text boxes cap them at 10 and 8
				// characters.
				this.employees=this.employee.GetEmployees(this.txtEmployeeId.Text.Trim(),this.txtEmployeeName.Text.Trim());
			}
			catch(Exception ex)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// 出错后只留退出按钮可用。
				this.UnableButton();
				this.tbEmployeeQuery.Buttons[0].Enabled=false;
				return;
			}

			if(this.employees==null)
			{
				MessageBox.Show("数据库出现错误，请与数据库管理员联系！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.UnableButton();
				this.tbEmployeeQuery.Buttons[0].Enabled=false;
			}
			else
			{
				try
				{
					int intCount=this.employees.Tables["Elririo_Employees"].Rows.Count;
					// An empty result clears the criteria but leaves the buttons as they are, so
					// the user can search again at once.
					if(intCount==0)
					{
						MessageBox.Show("查无资料!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
						this.ClearText();
					}
					else
					{
						dv=new DataView(employees.Tables["Elririo_Employees"]);
						this.dgEmployeeQuery.DataSource=dv;
						this.dgEmployeeQuery.ReadOnly=true;

						this.recordCount=intCount;
						this.UpdateNavigator(1,this.recordCount);
						this.EnableButton();
						// Disabling search also makes Enter do nothing until re-search resets the
						// form.
						this.tbEmployeeQuery.Buttons[0].Enabled=false;
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show("数据库出现错误，请与数据库管理员联系！"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.UnableButton();
					this.tbEmployeeQuery.Buttons[0].Enabled=false;
				}
			}
		}

		private void frmEmployeeQuery_Load(object sender, System.EventArgs e)
		{
			// The search button starts enabled and re-search disabled, which is
			// waiting-for-criteria mode. The grid style is attached before any data is bound.
			ClientAssist.UnableMenu(this.MdiParent);
			this.UnableButton();
			this.CreateStyles(this.dgEmployeeQuery);
		}

		//重查按钮不可用
		private void UnableButton()
		{
			this.tbEmployeeQuery.Buttons[1].Enabled=false;
		}

		//重查按钮可用
		private void EnableButton()
		{
			this.tbEmployeeQuery.Buttons[1].Enabled=true;
		}

		//更新记录导航
		private void UpdateNavigator(int iPosition,int iRecordCount)
		{
			// For example, position 3 of 12 shows 第3/12个员工.
			this.txtNavigation.Text="第"+iPosition+"/"+iRecordCount+"个员工";
		}

		//网格样式：密码列不显示
		private void CreateStyles(DataGrid dg)
		{
			DataGridTableStyle gridTableStyle=new DataGridTableStyle();
			// Must equal the result table's name for the grid to use these four columns instead of
			// every column in the table.
			gridTableStyle.MappingName="Elririo_Employees";
			gridTableStyle.HeaderBackColor=System.Drawing.Color.Ivory;

			DataGridTextBoxColumn employeeIdcolumn=new DataGridTextBoxColumn();
			employeeIdcolumn.HeaderText="员工代号";
			employeeIdcolumn.MappingName="EmployeeId";
			employeeIdcolumn.Width=80;
			employeeIdcolumn.NullText="";
			employeeIdcolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Left;

			DataGridTextBoxColumn employeeNamecolumn=new DataGridTextBoxColumn();
			employeeNamecolumn.HeaderText="员工姓名";
			employeeNamecolumn.MappingName="EmployeeName";
			employeeNamecolumn.Width=80;
			employeeNamecolumn.NullText="";
			employeeNamecolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Left;

			DataGridTextBoxColumn operatorcolumn=new DataGridTextBoxColumn();
			operatorcolumn.HeaderText="操作者";
			operatorcolumn.MappingName="Operator";
			operatorcolumn.Width=64;
			operatorcolumn.NullText="";
			operatorcolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Center;

			DataGridTextBoxColumn operationTimecolumn=new DataGridTextBoxColumn();
			operationTimecolumn.HeaderText="操作时间";
			operationTimecolumn.MappingName="OperationTime";
			operationTimecolumn.Width=120;
			operationTimecolumn.NullText="";
			operationTimecolumn.Alignment=System.Windows.Forms.HorizontalAlignment.Center;

			gridTableStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[]{employeeIdcolumn,employeeNamecolumn,operatorcolumn,operationTimecolumn});
			dg.TableStyles.Add(gridTableStyle);
		}

		private void dgEmployeeQuery_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				// 只在有查询结果时（查询不可用、重查可用）更新导航。
				if(this.tbEmployeeQuery.Buttons[0].Enabled==false && this.tbEmployeeQuery.Buttons[1].Enabled==true)
				{
					// RowNumber is 0-based, so the first row shows as 1 of recordCount.
					this.UpdateNavigator(this.dgEmployeeQuery.CurrentCell.RowNumber+1,recordCount);	
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		//清空查询条件
		private void ClearText()
		{
			this.txtEmployeeId.Text="";
			this.txtEmployeeName.Text="";
		}

		private void btnHidden_Click(object sender, System.EventArgs e)
		{
			// Checking the toolbar button keeps Enter from running a new search while results are
			// shown or after an error.
			if(this.tbEmployeeQuery.Buttons[0].Enabled==true)
				this.Search();
		}
	}
}
