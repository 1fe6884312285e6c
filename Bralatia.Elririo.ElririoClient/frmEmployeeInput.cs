/*
 * Edits the employee list in a grid. The grid is bound to a DataView over the Elririo_Employees
 * table, which Employees.GetEmployees fetches when the form loads. Toolbar actions add, delete,
 * save, cancel and exit. Each action first calls MoveCurrencyCell, so an unfinished cell edit
 * reaches the DataSet before HasChanges, GetChanges or RejectChanges reads it. Changes stay
 * pending in the DataSet until Save sends them with UpdateEmployees, and they are accepted only
 * when that succeeds. The parent's menu is disabled while the form is open, and each path that
 * closes the form re-enables it first.
 */
namespace Bralatia.Elririo.ElririoClient
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	using System.Data;
	using Bralatia.Elririo.ElririoBusiness;

	/// <summary>
	/// 员工录入窗口。
	/// </summary>
	public class frmEmployeeInput : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilEmployeeInput;
		private System.Windows.Forms.ToolBar tbEmployeeInput;
		private System.Windows.Forms.ToolBarButton tbEmployeeInputNew;
		private System.Windows.Forms.ToolBarButton tbEmployeeInputDelete;
		private System.Windows.Forms.ToolBarButton tbEmployeeInputSave;
		private System.Windows.Forms.ToolBarButton tbEmployeeInputCancel;
		private System.Windows.Forms.ToolBarButton tbEmployeeInputExit;
		/// <summary>
		/// Supplies the operator id stamped on rows and the GetHashPassword call used for new rows.
		/// </summary>
		private Assist assist = null;
		/// <summary>
		/// Set when loading fails. Exit then skips all DataSet access, and ZeroButton has already
		/// left only the exit button enabled.
		/// </summary>
		private bool isError = false;
		private System.Windows.Forms.DataGrid dgEmployeeInput;
		/// <summary>
		/// Holds the loaded rows and their pending changes. It stays null until the Load handler
		/// fetches it.
		/// </summary>
		private DataSet employees = null;
		private Employees employee = new Employees();
		/// <summary>
		/// View bound to the grid. With no sort, a newly added row shows last, which the add action
		/// relies on. Its Count leaves out deleted rows, unlike the table's Rows.Count.
		/// </summary>
		private DataView dv = null;
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;

		/// <summary>
		/// Only stores the MDI parent and Assist; data is fetched later in the Load handler.
		/// </summary>
		public frmEmployeeInput(frmMain parent,Assist iAssist)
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEmployeeInput));
			this.ilEmployeeInput = new System.Windows.Forms.ImageList(this.components);
			this.tbEmployeeInput = new System.Windows.Forms.ToolBar();
			this.tbEmployeeInputNew = new System.Windows.Forms.ToolBarButton();
			this.tbEmployeeInputDelete = new System.Windows.Forms.ToolBarButton();
			this.tbEmployeeInputSave = new System.Windows.Forms.ToolBarButton();
			this.tbEmployeeInputCancel = new System.Windows.Forms.ToolBarButton();
			this.tbEmployeeInputExit = new System.Windows.Forms.ToolBarButton();
			this.dgEmployeeInput = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dgEmployeeInput)).BeginInit();
			this.SuspendLayout();
			// 
			// ilEmployeeInput
			// 
			this.ilEmployeeInput.ImageSize = new System.Drawing.Size(16, 16);
			this.ilEmployeeInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilEmployeeInput.ImageStream")));
			this.ilEmployeeInput.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbEmployeeInput
			// 
			this.tbEmployeeInput.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbEmployeeInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbEmployeeInput.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.tbEmployeeInputNew,
																							this.tbEmployeeInputDelete,
																							this.tbEmployeeInputSave,
																							this.tbEmployeeInputCancel,
																							this.tbEmployeeInputExit});
			this.tbEmployeeInput.DropDownArrows = true;
			this.tbEmployeeInput.ImageList = this.ilEmployeeInput;
			this.tbEmployeeInput.Location = new System.Drawing.Point(0, 0);
			this.tbEmployeeInput.Name = "tbEmployeeInput";
			this.tbEmployeeInput.ShowToolTips = true;
			this.tbEmployeeInput.Size = new System.Drawing.Size(232, 42);
			this.tbEmployeeInput.TabIndex = 0;
			this.tbEmployeeInput.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbEmployeeInput_ButtonClick);
			// 
			// tbEmployeeInputNew
			// 
			this.tbEmployeeInputNew.ImageIndex = 4;
			this.tbEmployeeInputNew.Tag = "tbEmployeeInputNew";
			this.tbEmployeeInputNew.Text = "新增";
			this.tbEmployeeInputNew.ToolTipText = "新增";
			// 
			// tbEmployeeInputDelete
			// 
			this.tbEmployeeInputDelete.ImageIndex = 5;
			this.tbEmployeeInputDelete.Tag = "tbEmployeeInputDelete";
			this.tbEmployeeInputDelete.Text = "删除";
			this.tbEmployeeInputDelete.ToolTipText = "删除";
			// 
			// tbEmployeeInputSave
			// 
			this.tbEmployeeInputSave.ImageIndex = 6;
			this.tbEmployeeInputSave.Tag = "tbEmployeeInputSave";
			this.tbEmployeeInputSave.Text = "保存";
			this.tbEmployeeInputSave.ToolTipText = "保存";
			// 
			// tbEmployeeInputCancel
			// 
			this.tbEmployeeInputCancel.ImageIndex = 7;
			this.tbEmployeeInputCancel.Tag = "tbEmployeeInputCancel";
			this.tbEmployeeInputCancel.Text = "取消";
			this.tbEmployeeInputCancel.ToolTipText = "取消";
			// 
			// tbEmployeeInputExit
			// 
			this.tbEmployeeInputExit.ImageIndex = 9;
			this.tbEmployeeInputExit.Tag = "tbEmployeeInputExit";
			this.tbEmployeeInputExit.Text = "退出";
			this.tbEmployeeInputExit.ToolTipText = "退出";
			// 
			// dgEmployeeInput
			// 
			this.dgEmployeeInput.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgEmployeeInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgEmployeeInput.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgEmployeeInput.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgEmployeeInput.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgEmployeeInput.CaptionText = "           员工列表";
			this.dgEmployeeInput.DataMember = "";
			this.dgEmployeeInput.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgEmployeeInput.Location = new System.Drawing.Point(8, 48);
			this.dgEmployeeInput.Name = "dgEmployeeInput";
			this.dgEmployeeInput.Size = new System.Drawing.Size(216, 200);
			this.dgEmployeeInput.TabIndex = 17;
			this.dgEmployeeInput.CurrentCellChanged += new System.EventHandler(this.dgEmployeeInput_CurrentCellChanged);
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(48, 259);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 21;
			this.lblNavigation.Text = "记录导航";
			// 
			// txtNavigation
			// 
			this.txtNavigation.BackColor = System.Drawing.Color.Ivory;
			this.txtNavigation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigation.Location = new System.Drawing.Point(104, 256);
			this.txtNavigation.Name = "txtNavigation";
			this.txtNavigation.ReadOnly = true;
			this.txtNavigation.Size = new System.Drawing.Size(120, 21);
			this.txtNavigation.TabIndex = 20;
			this.txtNavigation.Text = "";
			this.txtNavigation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// frmEmployeeInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(232, 285);
			this.ControlBox = false;
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgEmployeeInput);
			this.Controls.Add(this.tbEmployeeInput);
			this.Name = "frmEmployeeInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "员工信息";
			this.Load += new System.EventHandler(this.frmEmployeeInput_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgEmployeeInput)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The case numbers are toolbar positions. Reordering the buttons changes which action a
		/// click runs, and ZeroButton depends on the same positions.
		/// </summary>
		private void tbEmployeeInput_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// 按按钮在工具栏中的位置分派：新增、删除、保存、取消、退出。
			switch(tbEmployeeInput.Buttons.IndexOf(e.Button))
			{
				case 0:                             //新增
					MoveCurrencyCell();
					try
					{
						DataRow dr=employees.Tables["Elririo_Employees"].NewRow();
						// 员工代号即登录名，由用户输入。
						dr["EmployeeId"]="";
						dr["EmployeeName"]="";
						// 新员工的初始密码与注册窗口所示相同：888888。
						dr["EmployeePassword"]=assist.GetHashPassword("888888");
						dr["EmployeeBackground"]="";
						dr["Operator"]=assist.EmployeeId;
						dr["OperationTime"]=System.DateTime.Now;
						// 加行、删行和取消时重新绑定网格：Mono 的网格在空表加第一行时出错，
						// 删掉最后一行后当前单元格留在已不存在的行上。
						dgEmployeeInput.DataSource=null;
						employees.Tables["Elririo_Employees"].Rows.Add(dr);
						dgEmployeeInput.DataSource=dv;
						dgEmployeeInput.Refresh();
						// Selects the new last row. For example, with three existing rows dv.Count
						// becomes 4, the cell moves to row 3 and the navigator reads 第4/4个员工.
						dgEmployeeInput.CurrentCell=new DataGridCell(dv.Count-1,0);
						UpdateNavigator(dgEmployeeInput.CurrentCell.RowNumber+1,
							dv.Count);
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 1:                             //删除
					MoveCurrencyCell();
					try
					{
						// Walks the table, not the view, to find the DataRow object behind the
						// grid's current view row; rows already marked Deleted are skipped.
						for(int i=0;i<employees.Tables["Elririo_Employees"].Rows.Count;i++)
						{
							DataRow dr=employees.Tables["Elririo_Employees"].Rows[i];
							if(dr.RowState!=System.Data.DataRowState.Deleted)
							{
								// 网格的当前行即视图 dv 中同一序号的行（新增的代号在保存前可能与已有的重复）。
								if(dr==dv[dgEmployeeInput.CurrentCell.RowNumber].Row)
								{
									ClientAssist.UnSelectRows(dgEmployeeInput);
									dgEmployeeInput.DataSource=null;
									// Delete removes an added, unsaved row outright. A loaded row
									// is only marked Deleted, so Save still sends it and Cancel
									// can restore it.
									dr.Delete();
									dgEmployeeInput.DataSource=dv;
									UpdateNavigator(dgEmployeeInput.CurrentCell.RowNumber+1,dv.Count);
									// Leaves right after the one match. An added row drops out of
									// the collection when deleted, so carrying on would step over
									// shifted indexes.
									return;
								}
							}
						}
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 2:                                //保存
					MoveCurrencyCell();
					try
					{
						// Save is reached only when changes are pending, so GetChanges inside it
						// has rows to return.
						if(CheckChanged())
						{
							try
							{
								String strErr=Save();
								// Save reports through text: any result containing 失败 is a
								// failure. Returning here skips the navigator refresh and keeps
								// the changes pending for another try.
								if(strErr.IndexOf("失败")==-1)
									MessageBox.Show(strErr,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
								else
								{
									MessageBox.Show(strErr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}
							}
							catch(Exception err)
							{
								MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
						}
						// After a successful save, AcceptChanges has dropped deleted rows, so
						// Rows.Count matches the rows in the grid; an empty table shows 0/0.
						int iCount=employees.Tables["Elririo_Employees"].Rows.Count;
						if(iCount==0)
							UpdateNavigator(0,iCount);
						else
							UpdateNavigator(dgEmployeeInput.CurrentCell.RowNumber+1,iCount);
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 3:                               //取消
					MoveCurrencyCell();
					try
					{
						if(CheckChanged())
						{
							ClientAssist.UnSelectRows(dgEmployeeInput);
							dgEmployeeInput.DataSource=null;
							// RejectChanges drops added rows and restores deleted and edited rows
							// to their loaded values, across every table in the DataSet.
							employees.RejectChanges();
							dgEmployeeInput.DataSource=dv;
							UpdateNavigator(dgEmployeeInput.CurrentCell.RowNumber+1,employees.Tables["Elririo_Employees"].Rows.Count);
						}
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 4:                                 //退出
					// 载入失败时employees为空，直接关闭。
					if(!isError)
					{
						MoveCurrencyCell();
						if(CheckChanged())
						{
							// Yes saves, then closes only if the save succeeded. No discards the
							// changes and closes. Cancel keeps the form open.
							DialogResult result=MessageBox.Show("记录还未保存, 是否要保存","提示",
								System.Windows.Forms.MessageBoxButtons.YesNoCancel,
								System.Windows.Forms.MessageBoxIcon.Question);
							if(result == DialogResult.Yes)
							{
								try
								{
									String strErr=Save();
									if(strErr.IndexOf("失败")==-1)
									{
										MessageBox.Show(strErr,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
										ClientAssist.EnableMenu(this.MdiParent);
										this.Close();
									}
									else
									{
										MessageBox.Show(strErr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
										return;
									}
								}
								catch(Exception err)
								{
									MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",
										MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}
							}
							else if(result==DialogResult.No)
							{
								ClientAssist.EnableMenu(this.MdiParent);
								this.Close();
							}
							else
								return;
						}
						else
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
					break;

			}
		}

		/// <summary>
		/// 方法 - 保存改动，成功时接受改动
		/// </summary>
		/// <returns>保存结果，含"失败"表示失败</returns>
		private string Save()
		{
			// 先写操作者和时间，再取改动。
			UpdateTrace();
			string strErr=employee.UpdateEmployees(employees.GetChanges());
			if(strErr.IndexOf("失败")==-1)
				employees.AcceptChanges();
			return strErr;
		}

		private void frmEmployeeInput_Load(object sender, System.EventArgs e)
		{
			// The menu is disabled before anything can fail, so every path leaves it for an exit
			// action to re-enable. Each failure (a fetch exception, a null DataSet or a binding
			// error) disables editing and sets isError.
			ClientAssist.UnableMenu(this.MdiParent);
			try
			{
				employees=employee.GetEmployees();
			}
			catch(Exception err)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				ZeroButton();
				isError=true;
				return;
			}
			if(employees==null)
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
					CreateStyles(dgEmployeeInput);
					ClientAssist.IgnoreTabChar(dgEmployeeInput);
					dv=new DataView(employees.Tables["Elririo_Employees"]);
					// 只能用新增按钮加行，它填好密码和操作记录。
					dv.AllowNew=false;
					dgEmployeeInput.DataSource=dv;
					int iCount=employees.Tables["Elririo_Employees"].Rows.Count;
					// An empty table shows 0/0; otherwise the first row is reported as current.
					if(iCount==0)
						UpdateNavigator(0,iCount);
					else 
						UpdateNavigator(1,iCount);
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

		private bool CheckChanged()
		{
			try
			{
				return employees.HasChanges();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Any error during the check counts as no changes, so save, cancel and exit go
				// ahead as if nothing were pending.
				return false;
			}

		}

		private void MoveCurrencyCell()
		{
			try
			{
				// Nothing to commit when loading failed or the view is empty, since an empty grid
				// has no current cell to move back to.
				if(employees !=null && dv.Count>0)
				{
					// 移开再移回当前单元格，使正在输入的内容写入数据行。
					int iRow=dgEmployeeInput.CurrentCell.RowNumber;
					int iCol=dgEmployeeInput.CurrentCell.ColumnNumber;
					dgEmployeeInput.CurrentCell=new DataGridCell(-1,-1);
					dgEmployeeInput.CurrentCell=new DataGridCell(iRow,iCol);
					// EndCurrentEdit pushes the edit held by the binding manager into the DataRow,
					// so HasChanges sees it.
					this.BindingContext[dv].EndCurrentEdit();
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void UpdateNavigator(int iPosition, int iRecordCount)
		{
			try
			{
				// Builds text such as 第2/5个员工 for position 2 of 5. Callers pass a 1-based
				// position.
				txtNavigation.Text="第"+iPosition+"/"+iRecordCount+"个员工";
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void ZeroButton()
		{
			// Positions 0 to 3 are disabled and position 4, exit, stays usable, so a form that
			// failed to load can still close.
			tbEmployeeInput.Buttons[0].Enabled=false;          //新增
			tbEmployeeInput.Buttons[1].Enabled=false;          //删除
			tbEmployeeInput.Buttons[2].Enabled=false;         //保存
			tbEmployeeInput.Buttons[3].Enabled=false;         //取消
		}

		private void CreateStyles(DataGrid dg)
		{
			// 密码列不显示。
			DataGridTableStyle dgStyle=new DataGridTableStyle();
			// Must equal the table name for the grid to apply this style to the bound view; only
			// the two listed columns are then shown.
			dgStyle.MappingName="Elririo_Employees";
			dgStyle.HeaderBackColor=Color.Ivory;
			DataGridTextBoxColumn dgEmployeeId=new DataGridTextBoxColumn();
			dgEmployeeId.HeaderText="员工代号";
			dgEmployeeId.MappingName="EmployeeId";
			dgEmployeeId.Width=80;
			dgEmployeeId.NullText="";
			dgEmployeeId.Alignment=HorizontalAlignment.Left;
			DataGridTextBoxColumn dgEmployeeName=new DataGridTextBoxColumn();
			dgEmployeeName.HeaderText="员工姓名";
			dgEmployeeName.MappingName="EmployeeName";
			dgEmployeeName.Width=92;
			dgEmployeeName.NullText="";
			dgEmployeeName.Alignment=HorizontalAlignment.Left;
			dgStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[]{dgEmployeeId,dgEmployeeName});
			dg.TableStyles.Add(dgStyle);
		}

		private void dgEmployeeInput_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The grid's row number is 0-based, hence the +1. The null check skips the update
				// when loading failed.
				if(employees!=null)
					UpdateNavigator(dgEmployeeInput.CurrentCell.RowNumber+1,
						dv.Count);
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void UpdateTrace()
		{
			try
			{
				// Stamps only Modified rows. Added rows were stamped when the add action created
				// them, and the fields of Deleted rows cannot be written.
				for(int i=0;i<employees.Tables["Elririo_Employees"].Rows.Count;i++)
				{
					DataRow dr=employees.Tables["Elririo_Employees"].Rows[i];
					if(dr.RowState==System.Data.DataRowState.Modified)
					{
						dr["Operator"]=assist.EmployeeId;
						dr["OperationTime"]=DateTime.Now;
					}
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
