/*
 * An MDI child form that loads product model rows from a Products service into a DataSet and shows
 * the "Elririo_Products" table in a DataGrid through a DataView. The toolbar lets the user add,
 * delete, save, revert, print and exit. Each toolbar action first calls MoveCurrencyCell so that a
 * pending grid edit reaches the DataSet, then works on the shared products DataSet and dv view.
 * Saving sends only GetChanges() to the service, and accepts the changes locally only when the
 * reply text lacks the failure marker. A read-only text box shows the current position and the row
 * count through UpdateNavigator.
 */
using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;
using System.Data ;
using Bralatia.Elririo.ElririoBusiness ;
using System.IO ;

namespace Bralatia.Elririo.ElririoClient
{
	public class frmProductInput : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList ilProductInput;
		private System.Windows.Forms.ToolBar tbProductInput;
		private System.Windows.Forms.ToolBarButton tbProductInputNew;
		private System.Windows.Forms.ToolBarButton tbProductInputDelete;
		private System.Windows.Forms.ToolBarButton tbProductInputSave;
		private System.Windows.Forms.ToolBarButton tbProductInputCancel;
		private System.Windows.Forms.ToolBarButton tbProductInputPrint;
		private System.Windows.Forms.ToolBarButton tbProductInputExit;
		private System.Windows.Forms.DataGrid dgProductInput;
		private System.ComponentModel.IContainer components;

		// 定义成员范围对象
		private Assist assist = null ;
		/// <summary>
		/// Set by the Load handler when fetching or binding fails; Exit then closes without the
		/// unsaved-changes check, because products or dv may be unusable.
		/// </summary>
		private bool isError = false ;                                  //是否有错
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;
		/// <summary>
		/// Stays null until Load gets data; the print and cell-change paths test it before use.
		/// </summary>
		private DataSet products = null ;                               //客户引用的明细数据集对象
		private Products product = new Products() ;	                    //客户引用的服务对象
		/// <summary>
		/// A DataView hides Deleted rows by default, so dv.Count counts only visible rows while the
		/// table's Rows.Count still includes rows pending deletion.
		/// </summary>
		private DataView dv = null ;		                            //用于过滤操作方式为删除的DataView
		
		// 构造函数
		public frmProductInput(frmMain parent , Assist iAssist)
		{
			InitializeComponent();
			// The parent is later passed to ClientAssist.UnableMenu and EnableMenu, so it must be
			// set here.
			base.MdiParent = parent ;
			this.assist = iAssist ;
		}

		//清除正在使用的资源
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmProductInput));
			this.ilProductInput = new System.Windows.Forms.ImageList(this.components);
			this.tbProductInput = new System.Windows.Forms.ToolBar();
			this.tbProductInputNew = new System.Windows.Forms.ToolBarButton();
			this.tbProductInputDelete = new System.Windows.Forms.ToolBarButton();
			this.tbProductInputSave = new System.Windows.Forms.ToolBarButton();
			this.tbProductInputCancel = new System.Windows.Forms.ToolBarButton();
			this.tbProductInputPrint = new System.Windows.Forms.ToolBarButton();
			this.tbProductInputExit = new System.Windows.Forms.ToolBarButton();
			this.dgProductInput = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dgProductInput)).BeginInit();
			this.SuspendLayout();
			// 
			// ilProductInput
			// 
			this.ilProductInput.ImageSize = new System.Drawing.Size(16, 16);
			this.ilProductInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilProductInput.ImageStream")));
			this.ilProductInput.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbProductInput
			// 
			this.tbProductInput.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbProductInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbProductInput.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							  this.tbProductInputNew,
																							  this.tbProductInputDelete,
																							  this.tbProductInputSave,
																							  this.tbProductInputCancel,
																							  this.tbProductInputPrint,
																							  this.tbProductInputExit});
			this.tbProductInput.DropDownArrows = true;
			this.tbProductInput.ImageList = this.ilProductInput;
			this.tbProductInput.Location = new System.Drawing.Point(0, 0);
			this.tbProductInput.Name = "tbProductInput";
			this.tbProductInput.ShowToolTips = true;
			this.tbProductInput.Size = new System.Drawing.Size(292, 42);
			this.tbProductInput.TabIndex = 1;
			this.tbProductInput.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbProductInput_ButtonClick);
			// 
			// tbProductInputNew
			// 
			this.tbProductInputNew.ImageIndex = 4;
			this.tbProductInputNew.Tag = "tbProductInputNew";
			this.tbProductInputNew.Text = "新增";
			this.tbProductInputNew.ToolTipText = "新增";
			// 
			// tbProductInputDelete
			// 
			this.tbProductInputDelete.ImageIndex = 5;
			this.tbProductInputDelete.Tag = "tbProductInputDelete";
			this.tbProductInputDelete.Text = "删除";
			this.tbProductInputDelete.ToolTipText = "删除";
			// 
			// tbProductInputSave
			// 
			this.tbProductInputSave.ImageIndex = 6;
			this.tbProductInputSave.Tag = "tbProductInputSave";
			this.tbProductInputSave.Text = "保存";
			this.tbProductInputSave.ToolTipText = "保存";
			// 
			// tbProductInputCancel
			// 
			this.tbProductInputCancel.ImageIndex = 7;
			this.tbProductInputCancel.Tag = "tbProductInputCancel";
			this.tbProductInputCancel.Text = "取消";
			this.tbProductInputCancel.ToolTipText = "取消";
			// 
			// tbProductInputPrint
			// 
			this.tbProductInputPrint.ImageIndex = 8;
			this.tbProductInputPrint.Tag = "tbProductInputPrint";
			this.tbProductInputPrint.Text = "打印";
			this.tbProductInputPrint.ToolTipText = "打印";
			// 
			// tbProductInputExit
			// 
			this.tbProductInputExit.ImageIndex = 9;
			this.tbProductInputExit.Tag = "tbProductInputExit";
			this.tbProductInputExit.Text = "退出";
			this.tbProductInputExit.ToolTipText = "退出";
			// 
			// dgProductInput
			// 
			this.dgProductInput.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgProductInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgProductInput.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgProductInput.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgProductInput.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgProductInput.CaptionText = "             产品型号列表";
			this.dgProductInput.DataMember = "";
			this.dgProductInput.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgProductInput.Location = new System.Drawing.Point(8, 48);
			this.dgProductInput.Name = "dgProductInput";
			this.dgProductInput.Size = new System.Drawing.Size(280, 200);
			this.dgProductInput.TabIndex = 18;
			this.dgProductInput.CurrentCellChanged += new System.EventHandler(this.dgProductInput_CurrentCellChanged);
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(112, 259);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 20;
			this.lblNavigation.Text = "记录导航";
			// 
			// txtNavigation
			// 
			this.txtNavigation.BackColor = System.Drawing.Color.Ivory;
			this.txtNavigation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigation.Location = new System.Drawing.Point(168, 256);
			this.txtNavigation.Name = "txtNavigation";
			this.txtNavigation.ReadOnly = true;
			this.txtNavigation.Size = new System.Drawing.Size(120, 21);
			this.txtNavigation.TabIndex = 19;
			this.txtNavigation.Text = "";
			this.txtNavigation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// frmProductInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(292, 285);
			this.ControlBox = false;
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgProductInput);
			this.Controls.Add(this.tbProductInput);
			this.Name = "frmProductInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "产品型号信息";
			this.Load += new System.EventHandler(this.frmProductInput_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgProductInput)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void tbProductInput_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are chosen by position in the toolbar's Buttons collection, in the order
			// added in InitializeComponent (0 New through 5 Exit); reordering them changes which
			// case runs, and ZeroButton depends on the same order.
			switch(this.tbProductInput.Buttons.IndexOf(e.Button))
			{
				case 0:    //新增
					MoveCurrencyCell() ;
					try
					{
						// 生成新行
						DataRow newProductRow = products.Tables["Elririo_Products"].NewRow() ;
						// The delete case finds rows by comparing this key with grid column 0, so
						// it relies on each generated key being distinct.
						newProductRow["ProductId"] = assist.GetPrimaryKeyByDate();
						newProductRow["ProductName"] = "";
						newProductRow["ProductAlias"] = "";
						// Added rows keep these stamps; UpdateTrace restamps only Modified rows.
						newProductRow["Operator"] = assist.EmployeeId;
						newProductRow["OperationTime"] = System.DateTime.Now;
						// 加行、删行和取消时重新绑定网格：Mono 的网格在空表加第一行时出错，
						// 删掉最后一行后当前单元格留在已不存在的行上。
						dgProductInput.DataSource = null ;
						products.Tables["Elririo_Products"].Rows.Add(newProductRow) ;
						dgProductInput.DataSource = dv ;
						// 刷新DataGrid
						dgProductInput.Refresh() ;
						// 将当前单元格移动到新加行
						dgProductInput.CurrentCell = new DataGridCell(dv.Count - 1 , 1) ;
						// 更新计数据显示
						this.UpdateNavigator(dgProductInput.CurrentCell.RowNumber + 1 , dv.Count) ;
					}
					catch(Exception error)
					{
						MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
					}
					break;
				case 1:    //删除
					MoveCurrencyCell() ;
					try
					{
						int counter;
						// The loop walks every table row, including deleted ones, which are
						// skipped because reading a deleted row's current values throws.
						for(counter = 0; counter < products.Tables["Elririo_Products"].Rows.Count; counter ++)
						{
							DataRow deleteRow = products.Tables["Elririo_Products"].Rows[counter] ;
							// 判断行的状态是否为删除
							if(deleteRow.RowState != DataRowState.Deleted)
							{
								// 判断行的主键是否与当前行的主键相等
								if(deleteRow["ProductId"].ToString() == dgProductInput[dgProductInput.CurrentCell.RowNumber , 0].ToString())
								{
									ClientAssist.UnSelectRows(dgProductInput);
									dgProductInput.DataSource = null ;
									// Deleting an Added row removes it from the table at once; an
									// existing row is only marked Deleted so the next save sends
									// it to the service.
									deleteRow.Delete() ;
									dgProductInput.DataSource = dv ;
									// 更新计数据显示
									this.UpdateNavigator(dgProductInput.CurrentCell.RowNumber + 1 , dv.Count) ;
									// Returning here stops at the first match, so each click
									// deletes one row and leaves the switch.
									return ;
								}
							}
						}
					}
					catch(Exception error)
					{
						MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
					}
					break;
				case 2:    //保存
					MoveCurrencyCell() ;
					try
					{
						// 判断是否存在更新记录
						if(this.CheckChanged())
						{
							// Stamping runs before GetChanges so the operator and time are part of
							// the change set sent.
							UpdateTrace() ;
							try
							{
								string strReturn = product.UpdateProducts(products.GetChanges()) ;
								// Success is judged only by the absence of "失败" in the returned
								// message.
								if(strReturn.IndexOf("失败") == -1)
								{
									// Reached only on success, so a failed save keeps every
									// pending row; accepting also drops Deleted rows from the
									// table.
									products.AcceptChanges() ;                    //将所有的数据全部修改为未更改状态
									MessageBox.Show(strReturn , "提示" ,MessageBoxButtons.OK , MessageBoxIcon.Information) ;
								}
								else
								{
									MessageBox.Show(strReturn , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
									// This break leaves the whole switch case, skipping the
									// navigator update below.
									break ;
								}
							}
							catch(Exception error)
							{
								MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
								break ;
							}
						}
						//更新指示器
						int nCounter = products.Tables["Elririo_Products"].Rows.Count ;
						if(nCounter == 0)
							UpdateNavigator(0 , nCounter);
						else
							UpdateNavigator(dgProductInput.CurrentCell.RowNumber + 1 , nCounter);
					}
					catch(Exception error)
					{
						MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
						break ;
					}
					break;
				case 3:    //取消
					MoveCurrencyCell() ;
					try
					{
						// 判断是否存在更新记录
						if(this.CheckChanged())
						{
							ClientAssist.UnSelectRows(dgProductInput);
							dgProductInput.DataSource = null ;
							// RejectChanges undoes every pending add, edit and delete in the
							// DataSet, not just the current row; the grid is unbound first because
							// rows disappear.
							products.RejectChanges() ;
							dgProductInput.DataSource = dv ;
							// 更新计数据显示
							this.UpdateNavigator(dgProductInput.CurrentCell.RowNumber + 1 , products.Tables["Elririo_Products"].Rows.Count) ;
						}
					}
					catch(Exception error)
					{
						MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
					}
					break;
				case 4:    //打印
					MoveCurrencyCell() ;
					// The working directory is restored in finally, so whatever the print path
					// does to it does not change how the relative report paths resolve next time.
					string strOldPath = Directory.GetCurrentDirectory() ;
					try
					{
						string ReportFileName;
						// The report is looked up relative to the working directory, first under
						// CrystalReport/ and then two levels up.
						if (File.Exists("CrystalReport/crtProductInput.rpt"))
							ReportFileName ="CrystalReport/crtProductInput.rpt";
						else if (File.Exists("../../CrystalReport/crtProductInput.rpt"))
							ReportFileName="../../CrystalReport/crtProductInput.rpt";
						else
						{
							ReportFileName="";
							MessageBox.Show("报表文件找不到","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							break;
						}
						//报表接口文件
						if(this.products == null)
						{
							MessageBox.Show("请先查询数据！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							break;
						}
						// The whole DataSet is passed, including edits not yet saved.
						frmCrystalReport newfrmReport = new frmCrystalReport(this.products , ReportFileName , assist.CompanyReportHeader + "产品型号列表");
						newfrmReport.ShowDialog() ;
						newfrmReport.Dispose() ;
					}
					catch(Exception error)
					{
						MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
					}
					finally
					{
						Directory.SetCurrentDirectory(strOldPath) ;
					}
					break;
				case 5:    //退出
					if(!this.isError)                       //数据集正常使用
					{
						MoveCurrencyCell() ;
						if(this.CheckChanged())
						{
							// Yes saves and closes only if the save succeeds; No closes and
							// discards the edits; Cancel keeps the form open.
							DialogResult result = MessageBox.Show("记录还未保存, 是否要保存" , "提示" ,
								MessageBoxButtons.YesNoCancel , MessageBoxIcon.Question ,
								MessageBoxDefaultButton.Button1 ) ;
							if(result == DialogResult.Yes)
							{
								UpdateTrace() ;
								try
								{
									string strReturn = product.UpdateProducts(products.GetChanges()) ;
									if(strReturn.IndexOf("失败") == -1)
									{
										products.AcceptChanges() ;                    //将所有的数据全部修改为未更改状态
										MessageBox.Show(strReturn , "提示" ,MessageBoxButtons.OK , MessageBoxIcon.Information) ;
										// This re-enables the parent menus that were disabled in
										// Load; every close path here does the same.
										ClientAssist.EnableMenu(this.MdiParent) ;
										this.Close() ;
									}
									else
									{
										MessageBox.Show(strReturn , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
										break ;
									}
								}
								catch(Exception error)
								{
									MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
									break ;
								}
							}
							else if(result == DialogResult.No)
							{
									ClientAssist.EnableMenu(this.MdiParent) ;
									this.Close();
							}
							else
							{
								break ;
							}
						}
						else
						{
							ClientAssist.EnableMenu(this.MdiParent) ;
							this.Close();
						}
					}
					else
					{
						ClientAssist.EnableMenu(this.MdiParent) ;
						this.Close() ;
					}
					break;
				default:
					break;
			}
		}

		//窗体加载时引发的事件
		private void frmProductInput_Load(object sender, System.EventArgs e)
		{
			// The parent's menus stay disabled while this form is open.
			ClientAssist.UnableMenu(this.MdiParent) ;
			try
			{
				products = product.GetProducts() ;
			}
			catch(Exception error1)
			{
				MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + error1.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
				// After a failed load only Exit stays enabled.
				this.ZeroButton();
				this.isError = true ;
				return ;
			}
			// A null result from GetProducts is treated as a database error.
			if(products == null)
			{
				MessageBox.Show("数据库出现错误，请与数据库管理员联系！" , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
				this.ZeroButton();
				this.isError = true ;
			}
			else
			{
				try
				{
					// 创建DataGridTableStyle
					CreateStyles(this.dgProductInput);
					ClientAssist.IgnoreTabChar(this.dgProductInput);
					// 初始化DataView形成过滤视图
					dv = new DataView(products.Tables["Elririo_Products"]);
					dv.AllowNew = false;                                       //不允许在DataGrid新增数据
					// 绑定DataGrid
					this.dgProductInput.DataSource = dv ;
					// 更新计数据显示
					int nCounter = products.Tables["Elririo_Products"].Rows.Count;
					// The navigator shows 0/0 for an empty table; otherwise it shows 1/n, because
					// the grid starts on the first row.
					if(nCounter == 0)
						 UpdateNavigator(0 , nCounter);
					else
						UpdateNavigator(1 , nCounter);

				}
				catch(Exception error)
				{
					MessageBox.Show("数据库出现错误，请与数据库管理员联系！" + error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
					this.ZeroButton();
					this.isError = true ;
				}
			}
		}
		// 判断数据是否发生变化
		private bool CheckChanged()
		{
			try
			{
				// HasChanges is true if any row in the DataSet is added, modified or deleted.
				return this.products.HasChanges() ;
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
				return false ;
			}
		}
		//将当前的单元格记录修改状态
		private void MoveCurrencyCell()
		{
			try
			{
				// This is skipped when no row is visible, since there is no current cell to move.
				if(this.products != null && this.dv.Count > 0)
				{
					int intRowNumber = this.dgProductInput.CurrentCell.RowNumber ;
					int intColumnNumber = this.dgProductInput.CurrentCell.ColumnNumber ;
					// Moving the current cell away and back makes the grid commit the text being
					// typed into the row. EndCurrentEdit then ends the row edit so that HasChanges
					// and GetChanges can see it.
					this.dgProductInput.CurrentCell = new DataGridCell(-1 , -1);
					this.dgProductInput.CurrentCell = new DataGridCell(intRowNumber , intColumnNumber) ;
					this.BindingContext[dv].EndCurrentEdit() ;
				}
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
			}
		}

		//将ToolBar中除了"退出"以外的所有按钮设置为不可用
		private void ZeroButton()
		{
			// Indices 0 to 4 cover every button except Exit at index 5.
			this.tbProductInput.Buttons[0].Enabled=false;
			this.tbProductInput.Buttons[1].Enabled=false;
			this.tbProductInput.Buttons[2].Enabled=false;
			this.tbProductInput.Buttons[3].Enabled=false;
			this.tbProductInput.Buttons[4].Enabled=false;
		}

		//创建DataGrid
		private void CreateStyles(DataGrid dg)
		{
			DataGridTableStyle sty = new DataGridTableStyle();
			// This must equal the table name exposed by the DataView, or the grid ignores the
			// style.
			sty.MappingName = "Elririo_Products";
			sty.HeaderBackColor = Color.Ivory;
			DataGridTextBoxColumn col1=new DataGridTextBoxColumn();
			col1.HeaderText = "产品型号编号";
			col1.MappingName = "ProductId";
			// A width of 0 hides ProductId but keeps it as column 0, which the delete case reads.
			col1.Width=0;
			col1.NullText="";
			col1.Alignment=HorizontalAlignment.Left;
			col1.ReadOnly=true;
			DataGridTextBoxColumn col2=new DataGridTextBoxColumn();
			col2.HeaderText = "产品型号名称";
			col2.MappingName = "ProductName";
			col2.Width=146;
			col2.NullText="";
			col2.Alignment=HorizontalAlignment.Left;
			DataGridTextBoxColumn col3=new DataGridTextBoxColumn();
			col3.HeaderText = "产品型号别名";
			col3.MappingName = "ProductAlias";
			col3.Width=90;
			col3.NullText="";
			col3.Alignment=HorizontalAlignment.Left;
			sty.GridColumnStyles.AddRange(new DataGridColumnStyle[]{col1,col2,col3});
			dg.TableStyles.Add(sty) ;
		}

		//更新导航数据
		private void UpdateNavigator(int iPosition , int iRecordCount)
		{
			try
			{
				// For example, position 2 of 5 gives "第2/5种产品型号".
				this.txtNavigation.Text = "第" + iPosition + "/" + iRecordCount + "种产品型号" ;
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
			}
		}
		
		// DataGrid单元格发生变化时引发的事件
		private void dgProductInput_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.products != null)
					// 更新计数据显示
					this.UpdateNavigator(dgProductInput.CurrentCell.RowNumber + 1 , dv.Count) ;
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
			}
		}

		//更新修改的数据集
		private void UpdateTrace()
		{
			try
			{
				for(int i = 0; i < this.products.Tables["Elririo_Products"].Rows.Count; i++)
				{
					DataRow row = this.products.Tables["Elririo_Products"].Rows[i] ;
					// Deleted rows are skipped because their values cannot be written; Added rows
					// were stamped when created.
					if(row.RowState != DataRowState.Deleted)
					{
						if(row.RowState == DataRowState.Modified)
						{
							row["Operator"] = assist.EmployeeId;
							row["OperationTime"] = System.DateTime.Now;
						}
					}
				}
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Error) ;
			}
		}
	}
}
