/*
 * Loads the color list into a DataSet through the Colors business object, binds its Elririo_Colors
 * table to a grid through a DataView, and runs the toolbar's add, delete, save, cancel, print and
 * exit actions against that shared data. Each action first calls MoveCurrencyCell so text still
 * being typed reaches its DataRow before changes are checked or sent. Saving stamps edited rows,
 * sends only GetChanges() to UpdateColors, and accepts the changes locally only when the reply
 * lacks "失败". If Load fails, the other actions are disabled and isError lets Exit close without
 * touching the data.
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
	/// frmColorInput 的摘要说明。
	/// </summary>
	public class frmColorInput : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilColorInput;
		private System.Windows.Forms.ToolBar tbColorInput;
		private System.Windows.Forms.ToolBarButton tbColorInputNew;
		private System.Windows.Forms.ToolBarButton tbColorInputDelete;
		private System.Windows.Forms.ToolBarButton tbColorInputSave;
		private System.Windows.Forms.ToolBarButton tbColorInputCancel;
		private System.Windows.Forms.ToolBarButton tbColorInputPrint;
		private System.Windows.Forms.ToolBarButton tbColorInputExit;
		/// <summary>
		/// Supplies the date-based key for new rows, the current EmployeeId for the Operator field,
		/// and the report header text. It is set once by the constructor.
		/// </summary>
		private Assist assist = null;
		/// <summary>
		/// Set only by Load when the data could not be loaded or bound. Exit reads it to skip the
		/// change check and save prompt.
		/// </summary>
		private bool isError = false;
		private System.Windows.Forms.DataGrid dgColorInput;
		/// <summary>
		/// Stays null until GetColors returns. It may stay null after a failed load, which is why
		/// several methods test it before use.
		/// </summary>
		private DataSet colors = null;
		private Colors color = new Colors();
		/// <summary>
		/// Created in Load over the Elririo_Colors table and unsorted. Its Count leaves out deleted
		/// rows while the table's Rows.Count includes them until changes are accepted or rejected.
		/// </summary>
		private DataView dv = null;
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;

		/// <summary>
		/// Only wires up the form. Nothing is fetched until the Load event runs.
		/// </summary>
		public frmColorInput(frmMain parent,Assist iAssist)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmColorInput));
			this.ilColorInput = new System.Windows.Forms.ImageList(this.components);
			this.tbColorInput = new System.Windows.Forms.ToolBar();
			this.tbColorInputNew = new System.Windows.Forms.ToolBarButton();
			this.tbColorInputDelete = new System.Windows.Forms.ToolBarButton();
			this.tbColorInputSave = new System.Windows.Forms.ToolBarButton();
			this.tbColorInputCancel = new System.Windows.Forms.ToolBarButton();
			this.tbColorInputPrint = new System.Windows.Forms.ToolBarButton();
			this.tbColorInputExit = new System.Windows.Forms.ToolBarButton();
			this.dgColorInput = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dgColorInput)).BeginInit();
			this.SuspendLayout();
			// 
			// ilColorInput
			// 
			this.ilColorInput.ImageSize = new System.Drawing.Size(16, 16);
			this.ilColorInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilColorInput.ImageStream")));
			this.ilColorInput.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbColorInput
			// 
			this.tbColorInput.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbColorInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbColorInput.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.tbColorInputNew,
																							this.tbColorInputDelete,
																							this.tbColorInputSave,
																							this.tbColorInputCancel,
																							this.tbColorInputPrint,
																							this.tbColorInputExit});
			this.tbColorInput.DropDownArrows = true;
			this.tbColorInput.ImageList = this.ilColorInput;
			this.tbColorInput.Location = new System.Drawing.Point(0, 0);
			this.tbColorInput.Name = "tbColorInput";
			this.tbColorInput.ShowToolTips = true;
			this.tbColorInput.Size = new System.Drawing.Size(232, 42);
			this.tbColorInput.TabIndex = 0;
			this.tbColorInput.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbColorInput_ButtonClick);
			// 
			// tbColorInputNew
			// 
			this.tbColorInputNew.ImageIndex = 4;
			this.tbColorInputNew.Tag = "tbColorInputNew";
			this.tbColorInputNew.Text = "新增";
			this.tbColorInputNew.ToolTipText = "新增";
			// 
			// tbColorInputDelete
			// 
			this.tbColorInputDelete.ImageIndex = 5;
			this.tbColorInputDelete.Tag = "tbColorInputDelete";
			this.tbColorInputDelete.Text = "删除";
			this.tbColorInputDelete.ToolTipText = "删除";
			// 
			// tbColorInputSave
			// 
			this.tbColorInputSave.ImageIndex = 6;
			this.tbColorInputSave.Tag = "tbColorInputSave";
			this.tbColorInputSave.Text = "保存";
			this.tbColorInputSave.ToolTipText = "保存";
			// 
			// tbColorInputCancel
			// 
			this.tbColorInputCancel.ImageIndex = 7;
			this.tbColorInputCancel.Tag = "tbColorInputCancel";
			this.tbColorInputCancel.Text = "取消";
			this.tbColorInputCancel.ToolTipText = "取消";
			// 
			// tbColorInputPrint
			// 
			this.tbColorInputPrint.ImageIndex = 8;
			this.tbColorInputPrint.Tag = "tbColorInputPrint";
			this.tbColorInputPrint.Text = "打印";
			this.tbColorInputPrint.ToolTipText = "打印";
			// 
			// tbColorInputExit
			// 
			this.tbColorInputExit.ImageIndex = 9;
			this.tbColorInputExit.Tag = "tbColorInputExit";
			this.tbColorInputExit.Text = "退出";
			this.tbColorInputExit.ToolTipText = "退出";
			// 
			// dgColorInput
			// 
			this.dgColorInput.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgColorInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgColorInput.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgColorInput.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgColorInput.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgColorInput.CaptionText = "           颜色列表";
			this.dgColorInput.DataMember = "";
			this.dgColorInput.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgColorInput.Location = new System.Drawing.Point(8, 48);
			this.dgColorInput.Name = "dgColorInput";
			this.dgColorInput.Size = new System.Drawing.Size(216, 200);
			this.dgColorInput.TabIndex = 17;
			this.dgColorInput.CurrentCellChanged += new System.EventHandler(this.dgColorInput_CurrentCellChanged);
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
			// frmColorInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(232, 285);
			this.ControlBox = false;
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgColorInput);
			this.Controls.Add(this.tbColorInput);
			this.Name = "frmColorInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "颜色信息";
			this.Load += new System.EventHandler(this.frmColorInput_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgColorInput)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void tbColorInput_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are dispatched by their position in the toolbar, so reordering the AddRange
			// list changes what each button does. ZeroButton also relies on these indexes.
			switch(tbColorInput.Buttons.IndexOf(e.Button))
			{
				case 0:                             //新增
					MoveCurrencyCell();
					try
					{
						DataRow dr=colors.Tables["Elririo_Colors"].NewRow();
						// Each new row gets its key at creation, so an unsaved row can be found by
						// ColorId like any loaded row.
						dr["ColorId"]=assist.GetPrimaryKeyByDate();
						dr["ColorName"]="";
						dr["Operator"]=assist.EmployeeId;
						// New rows are stamped here because UpdateTrace only restamps Modified
						// rows.
						dr["OperationTime"]=System.DateTime.Now;
						// 加行、删行和取消时重新绑定网格：Mono 的网格在空表加第一行时出错，
						// 删掉最后一行后当前单元格留在已不存在的行上。
						dgColorInput.DataSource=null;
						// The row is appended to the table, and the view has no sort, so it
						// becomes the last row of dv. That is why the cursor is set to dv.Count-1.
						colors.Tables["Elririo_Colors"].Rows.Add(dr);
						dgColorInput.DataSource=dv;
						dgColorInput.Refresh();
						// Column 1 is ColorName, so the cursor lands where the user types.
						dgColorInput.CurrentCell=new DataGridCell(dv.Count-1,1);
						UpdateNavigator(dgColorInput.CurrentCell.RowNumber+1,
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
						for(int i=0;i<colors.Tables["Elririo_Colors"].Rows.Count;i++)
						{
							DataRow dr=colors.Tables["Elririo_Colors"].Rows[i];
							// Reading a field of a row marked Deleted throws, so such rows are
							// skipped.
							if(dr.RowState!=System.Data.DataRowState.Deleted)
							{
								// Column 0 of the grid is the hidden ColorId column. Rows are
								// matched by id because the view hides deleted rows, so grid and
								// table indexes can differ.
								if(dr["ColorId"].ToString()==dgColorInput[dgColorInput.CurrentCell.RowNumber,0].ToString())
								{
									ClientAssist.UnSelectRows(dgColorInput);
									dgColorInput.DataSource=null;
									dr.Delete();
									dgColorInput.DataSource=dv;
									UpdateNavigator(dgColorInput.CurrentCell.RowNumber+1,dv.Count);
									// Returning after the first match deletes only the current
									// row. If no id matches, nothing is deleted and the navigator
									// is left as it was.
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
						// With nothing pending, no server call is made and only the navigator is
						// refreshed.
						if(CheckChanged())
						{
							// Stamps must be written before GetChanges so they go out with the
							// changes.
							UpdateTrace();
							try
							{
								String strErr=color.UpdateColors(colors.GetChanges());
								// Success is judged only by the returned message not containing
								// "失败". On failure the changes stay pending for retry or discard.
								if(strErr.IndexOf("失败")==-1)
								{
									// Clearing row states keeps the next save from resending these
									// rows and stops exit from asking again.
									colors.AcceptChanges();
									MessageBox.Show(strErr,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
								}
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
						// After a successful AcceptChanges, deleted rows are gone from the table,
						// so Rows.Count matches the rows the grid shows.
						int iCount=colors.Tables["Elririo_Colors"].Rows.Count;
						if(iCount==0)
							UpdateNavigator(0,iCount);
						else
							UpdateNavigator(dgColorInput.CurrentCell.RowNumber+1,iCount);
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
						// Cancel only rebinds when something is pending. RejectChanges drops added
						// rows and restores deleted and edited rows to their loaded values.
						if(CheckChanged())
						{
							ClientAssist.UnSelectRows(dgColorInput);
							dgColorInput.DataSource=null;
							colors.RejectChanges();
							dgColorInput.DataSource=dv;
							// After the reject no row is left in the Deleted state, so the table
							// count equals the view count.
							UpdateNavigator(dgColorInput.CurrentCell.RowNumber+1,colors.Tables["Elririo_Colors"].Rows.Count);
						}
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					break;
				case 4:                            //打印
					MoveCurrencyCell();
					// The report file is found by relative path. The original directory is
					// restored in finally even when break leaves the try.
					String oldPath=System.IO.Directory.GetCurrentDirectory();
					try
					{
						String strFile="";
						// The working directory is tried first, then two levels up.
						if(System.IO.File.Exists("CrystalReport/crtColorInput.rpt"))
							strFile="CrystalReport/crtColorInput.rpt";
						else if(System.IO.File.Exists("../../CrystalReport/crtColorInput.rpt"))
							strFile="../../CrystalReport/crtColorInput.rpt";
						else
						{
							strFile="";
							MessageBox.Show("报表文件找不到","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							break;
						}
						// The report file is checked before the data, so a missing file is
						// reported even when no data was loaded.
						if(colors==null)
						{
							MessageBox.Show("请先查询数据！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							break;
						}
						frmCrystalReport report=new frmCrystalReport(colors,
							strFile,assist.CompanyReportHeader+"颜色列表");
						// ShowDialog blocks until the report window is closed, and only then is
						// the report disposed.
						report.ShowDialog();
						report.Dispose();
					}
					catch(Exception err)
					{
						MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					finally
					{
						System.IO.Directory.SetCurrentDirectory(oldPath);
					}
					break;
				case 5:                                 //退出
					// After a failed load, colors may be null, so the change check and save are
					// skipped and the form just closes.
					if(!isError)
					{
						MoveCurrencyCell();
						if(CheckChanged())
						{
							// Yes saves the same way the Save button does, No closes and discards
							// the edits, and Cancel returns with the form and its pending changes
							// kept.
							DialogResult result=MessageBox.Show("记录还未保存, 是否要保存","提示",
								System.Windows.Forms.MessageBoxButtons.YesNoCancel,
								System.Windows.Forms.MessageBoxIcon.Question);
							if(result == DialogResult.Yes)
							{
								UpdateTrace();
								try
								{
									String strErr=color.UpdateColors(colors.GetChanges());
									if(strErr.IndexOf("失败")==-1)
									{
										colors.AcceptChanges();
										MessageBox.Show(strErr,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
										// Load disables the parent menu, so every path that closes
										// the form re-enables it first. Choosing Cancel keeps the
										// form open.
										ClientAssist.EnableMenu(this.MdiParent);
										this.Close();
									}
									else
									{
										MessageBox.Show(strErr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
										// After a rejected save the form stays open and the
										// changes remain pending.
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

		private void frmColorInput_Load(object sender, System.EventArgs e)
		{
			// The parent menu is disabled before loading is tried, so it stays disabled even on
			// failure until Exit re-enables it.
			ClientAssist.UnableMenu(this.MdiParent);
			try
			{
				// Two failures are handled separately: a thrown exception suggests a network or
				// server problem, and a null result is reported as a database error.
				colors=color.GetColors();
			}
			catch(Exception err)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！"+err.Message,"错误",
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Only Exit stays enabled, since the other actions assume colors was loaded.
				ZeroButton();
				isError=true;
				return;
			}
			if(colors==null)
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
					// The table style is added before the grid is bound, so the hidden ColorId
					// column and the ColorName width apply from the first display.
					CreateStyles(dgColorInput);
					ClientAssist.IgnoreTabChar(dgColorInput);
					dv=new DataView(colors.Tables["Elririo_Colors"]);
					// Rows can be added only through the New button, which fills the key and trace
					// fields.
					dv.AllowNew=false;
					dgColorInput.DataSource=dv;
					int iCount=colors.Tables["Elririo_Colors"].Rows.Count;
					// An empty table shows 0/0 rather than 1/0.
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

		/// <summary>
		/// Reports whether the DataSet holds added, edited or deleted rows. Its callers use this to
		/// decide whether to save, roll back or prompt.
		/// </summary>
		private bool CheckChanged()
		{
			try
			{
				// If the check throws, this reports no changes, so callers proceed as if nothing
				// is pending.
				return colors.HasChanges();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

		}

		/// <summary>
		/// Does nothing when the data is missing or the view is empty, since then there is no
		/// current cell to commit.
		/// </summary>
		private void MoveCurrencyCell()
		{
			try
			{
				if(colors !=null && dv.Count>0)
				{
					int iRow=dgColorInput.CurrentCell.RowNumber;
					int iCol=dgColorInput.CurrentCell.ColumnNumber;
					// Moving the cell away and back makes the grid commit the text being typed.
					// EndCurrentEdit then pushes it into the DataRow, so HasChanges and saving see
					// the edit.
					dgColorInput.CurrentCell=new DataGridCell(-1,-1);
					dgColorInput.CurrentCell=new DataGridCell(iRow,iCol);
					this.BindingContext[dv].EndCurrentEdit();
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shows the one-based position and the record count. Callers pass 0 as the position for an
		/// empty table.
		/// </summary>
		private void UpdateNavigator(int iPosition, int iRecordCount)
		{
			try
			{
				// Position 3 of 10 shows "第3/10种颜色".
				txtNavigation.Text="第"+iPosition+"/"+iRecordCount+"种颜色";
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The indexes follow the toolbar order used by the click switch. Button 5, Exit, is left
		/// enabled so a failed form can still be closed.
		/// </summary>
		private void ZeroButton()
		{
			tbColorInput.Buttons[0].Enabled=false;          //新增
			tbColorInput.Buttons[1].Enabled=false;          //删除
			tbColorInput.Buttons[2].Enabled=false;         //保存
			tbColorInput.Buttons[3].Enabled=false;         //取消
			tbColorInput.Buttons[4].Enabled=false;          //打印
		}

		/// <summary>
		/// Builds two columns: a hidden, read-only ColorId and an editable ColorName. At width 172,
		/// ColorName fits inside the 216-pixel grid. NullText is empty so null values show as blank
		/// cells.
		/// </summary>
		private void CreateStyles(DataGrid dg)
		{
			DataGridTableStyle dgStyle=new DataGridTableStyle();
			// This must equal the table name, or the grid ignores the style.
			dgStyle.MappingName="Elririo_Colors";
			dgStyle.HeaderBackColor=Color.Ivory;
			DataGridTextBoxColumn dgColorId=new DataGridTextBoxColumn();
			dgColorId.HeaderText="颜色编号";
			dgColorId.MappingName="ColorId";
			// Width 0 hides ColorId but keeps it as column 0, which Delete reads.
			dgColorId.Width=0;
			dgColorId.NullText="";
			dgColorId.Alignment=HorizontalAlignment.Left;
			dgColorId.ReadOnly=true;
			DataGridTextBoxColumn dgColorName=new DataGridTextBoxColumn();
			dgColorName.HeaderText="颜色名称";
			dgColorName.MappingName="ColorName";
			dgColorName.Width=172;
			dgColorName.NullText="";
			dgColorName.Alignment=HorizontalAlignment.Left;
			dgStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[]{dgColorId,dgColorName});
			dg.TableStyles.Add(dgStyle);
		}

		/// <summary>
		/// Keeps the navigator in step as the user moves through the grid. It is skipped while
		/// colors is null, as after a failed load.
		/// </summary>
		private void dgColorInput_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(colors!=null)
					UpdateNavigator(dgColorInput.CurrentCell.RowNumber+1,
						dv.Count);
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Restamps Operator and OperationTime on edited rows just before a save. For example, with
		/// rows in the states Unchanged, Modified, Added and Deleted, only the Modified row is
		/// changed. Writing to a Modified row leaves it Modified, so it is still included in
		/// GetChanges.
		/// </summary>
		private void UpdateTrace()
		{
			try
			{
				for(int i=0;i<colors.Tables["Elririo_Colors"].Rows.Count;i++)
				{
					DataRow dr=colors.Tables["Elririo_Colors"].Rows[i];
					// Reading or writing fields of a Deleted row throws, so such rows are skipped
					// before their state is checked further.
					if(dr.RowState!=System.Data.DataRowState.Deleted)
					{
						// Added rows are left alone here because their stamp was set when created.
						if(dr.RowState==System.Data.DataRowState.Modified)
						{
							dr["Operator"]=assist.EmployeeId;
							dr["OperationTime"]=DateTime.Now;
						}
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
