/*
 * Lets the user list, add, delete, save, cancel, print and close frame specification records kept
 * in the "Elririo_Types" table of one DataSet. The Load handler disables the parent window's menu
 * and fetches the DataSet through the Types business object. It then binds a DataView over the
 * table to a DataGrid with a two-column style. Toolbar clicks are dispatched by button position,
 * and most actions first commit any pending grid edit so the DataSet matches the screen. Save
 * sends only the changed rows to UpdateTypes and accepts them locally when the returned message
 * does not contain 失败. The shared state is the types DataSet and the dv view, and isError records
 * a failed load so that Exit just closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
    /// <summary>
    /// Summary description for frmTypeInput.
    /// </summary>
    public class frmTypeInput : System.Windows.Forms.Form
    {
		/// <summary>
		/// Owns the ImageList, which is created with it, and is released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton tbTypeInputNew;
		private System.Windows.Forms.ToolBarButton tbTypeInputDelete;
		private System.Windows.Forms.ToolBarButton tbTypeInputSave;
		private System.Windows.Forms.ToolBarButton tbTypeInputCancel;
		private System.Windows.Forms.ToolBarButton tbTypeInputPrint;
		private System.Windows.Forms.ToolBarButton tbTypeInputExit;
		private System.Windows.Forms.ImageList ilTypeInput;
		private System.Windows.Forms.DataGrid dgTypeInput;
		private System.Windows.Forms.ToolBar tbTypeInput;
		private System.Windows.Forms.Label lblNavigation;
		private System.Windows.Forms.TextBox txtNavigation;

        /// <summary>
        /// Supplies the key for new rows, the employee id stamped on rows and the report header
        /// prefix, so every use below assumes the constructor received a non-null instance.
        /// </summary>
        private Assist assist = null;

        /// <summary>
        /// 获取数据时是否出错
        /// </summary>
        private bool isError = false;

        /// <summary>
        /// The loaded data set. It is null until Load succeeds, and the whole form edits its
        /// "Elririo_Types" table.
        /// </summary>
        private System.Data.DataSet types = null;
        /// <summary>
        /// Business object used once by Load to read the DataSet and by Save and Exit to write the
        /// changed rows back.
        /// </summary>
        private Types type = new Types();
		/// <summary>
		/// View over the table with AllowNew off, so rows can only be added through the New button;
		/// it stays null unless Load gets as far as creating it.
		/// </summary>
		private System.Data.DataView dv = null;

        public frmTypeInput(frmMain parent, Assist iAssist)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Makes the form an MDI child; the Load handler then disables the parent's menu until
            // Exit re-enables it.
            this.MdiParent = parent;
            this.assist = iAssist;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // True only for an explicit Dispose call, so the container is released only on that
            // path.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmTypeInput));
			this.tbTypeInput = new System.Windows.Forms.ToolBar();
			this.tbTypeInputNew = new System.Windows.Forms.ToolBarButton();
			this.tbTypeInputDelete = new System.Windows.Forms.ToolBarButton();
			this.tbTypeInputSave = new System.Windows.Forms.ToolBarButton();
			this.tbTypeInputCancel = new System.Windows.Forms.ToolBarButton();
			this.tbTypeInputPrint = new System.Windows.Forms.ToolBarButton();
			this.tbTypeInputExit = new System.Windows.Forms.ToolBarButton();
			this.ilTypeInput = new System.Windows.Forms.ImageList(this.components);
			this.dgTypeInput = new System.Windows.Forms.DataGrid();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dgTypeInput)).BeginInit();
			this.SuspendLayout();
			// 
			// tbTypeInput
			// 
			this.tbTypeInput.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbTypeInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbTypeInput.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.tbTypeInputNew,
																						   this.tbTypeInputDelete,
																						   this.tbTypeInputSave,
																						   this.tbTypeInputCancel,
																						   this.tbTypeInputPrint,
																						   this.tbTypeInputExit});
			this.tbTypeInput.DropDownArrows = true;
			this.tbTypeInput.ImageList = this.ilTypeInput;
			this.tbTypeInput.Location = new System.Drawing.Point(0, 0);
			this.tbTypeInput.Name = "tbTypeInput";
			this.tbTypeInput.ShowToolTips = true;
			this.tbTypeInput.Size = new System.Drawing.Size(232, 42);
			this.tbTypeInput.TabIndex = 1;
			this.tbTypeInput.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbTypeInput_ButtonClick);
			// 
			// tbTypeInputNew
			// 
			this.tbTypeInputNew.ImageIndex = 4;
			this.tbTypeInputNew.Tag = "tbTypeInputNew";
			this.tbTypeInputNew.Text = "新增";
			this.tbTypeInputNew.ToolTipText = "新增";
			// 
			// tbTypeInputDelete
			// 
			this.tbTypeInputDelete.ImageIndex = 5;
			this.tbTypeInputDelete.Tag = "tbTypeInputDelete";
			this.tbTypeInputDelete.Text = "删除";
			this.tbTypeInputDelete.ToolTipText = "删除";
			// 
			// tbTypeInputSave
			// 
			this.tbTypeInputSave.ImageIndex = 6;
			this.tbTypeInputSave.Tag = "tbTypeInputSave";
			this.tbTypeInputSave.Text = "保存";
			this.tbTypeInputSave.ToolTipText = "保存";
			// 
			// tbTypeInputCancel
			// 
			this.tbTypeInputCancel.ImageIndex = 7;
			this.tbTypeInputCancel.Tag = "tbTypeInputCancel";
			this.tbTypeInputCancel.Text = "取消";
			this.tbTypeInputCancel.ToolTipText = "取消";
			// 
			// tbTypeInputPrint
			// 
			this.tbTypeInputPrint.ImageIndex = 8;
			this.tbTypeInputPrint.Tag = "tbTypeInputPrint";
			this.tbTypeInputPrint.Text = "打印";
			this.tbTypeInputPrint.ToolTipText = "打印";
			// 
			// tbTypeInputExit
			// 
			this.tbTypeInputExit.ImageIndex = 9;
			this.tbTypeInputExit.Tag = "tbTypeInputExit";
			this.tbTypeInputExit.Text = "退出";
			this.tbTypeInputExit.ToolTipText = "退出";
			// 
			// ilTypeInput
			// 
			this.ilTypeInput.ImageSize = new System.Drawing.Size(16, 16);
			this.ilTypeInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTypeInput.ImageStream")));
			this.ilTypeInput.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// dgTypeInput
			// 
			this.dgTypeInput.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgTypeInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgTypeInput.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgTypeInput.CaptionFont = new System.Drawing.Font("华文新魏", 15F, System.Drawing.FontStyle.Bold);
			this.dgTypeInput.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgTypeInput.CaptionText = "        车架规格列表";
			this.dgTypeInput.DataMember = "";
			this.dgTypeInput.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgTypeInput.Location = new System.Drawing.Point(8, 48);
			this.dgTypeInput.Name = "dgTypeInput";
			this.dgTypeInput.Size = new System.Drawing.Size(216, 200);
			this.dgTypeInput.TabIndex = 18;
			this.dgTypeInput.CurrentCellChanged += new System.EventHandler(this.dgTypeInput_CurrentCellChanged);
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(48, 259);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 20;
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
			this.txtNavigation.TabIndex = 19;
			this.txtNavigation.Text = "";
			this.txtNavigation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// frmTypeInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(232, 285);
			this.ControlBox = false;
			this.Controls.Add(this.lblNavigation);
			this.Controls.Add(this.txtNavigation);
			this.Controls.Add(this.dgTypeInput);
			this.Controls.Add(this.tbTypeInput);
			this.Name = "frmTypeInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "车架规格信息";
			this.Load += new System.EventHandler(this.frmTypeInput_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgTypeInput)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region 重载事件函数

        /// <summary>
        /// 按下工具栏按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTypeInput_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The case numbers are button positions, not Tags, following the order of AddRange in
			// InitializeComponent; reordering the buttons changes which action runs.
			switch(tbTypeInput.Buttons.IndexOf(e.Button))
            {
                case 0://新增
                    this.MoveCurrencyCell();
                    try
                    {
                        System.Data.DataRow drNewRow = types.Tables["Elririo_Types"].NewRow();

                        //车型编号根据日期然后取序列
                        drNewRow["TypeId"] = assist.GetPrimaryKeyByDate();
                        // An empty name is left for the user to type into the grid.
                        drNewRow["TypeName"] = "";
                        drNewRow["Operator"] = assist.EmployeeId;
                        // Added rows keep these creation stamps at save, because UpdateTrace
                        // re-stamps only Modified rows.
                        drNewRow["OperationTime"] = System.DateTime.Now;
                        // 加行、删行和取消时重新绑定网格：Mono 的网格在空表加第一行时出错，
                        // 删掉最后一行后当前单元格留在已不存在的行上。
                        dgTypeInput.DataSource = null;
                        types.Tables["Elririo_Types"].Rows.Add(drNewRow);
                        dgTypeInput.DataSource = dv;

                        dgTypeInput.Refresh();

                        // The view has no sort, so the appended row is last; column 1 is the
                        // visible name column. With 3 rows before, dv.Count is 4, the cell becomes
                        // (3,1) and the navigator shows 4/4.
                        dgTypeInput.CurrentCell = new DataGridCell(dv.Count - 1, 1);
                        this.UpdateNavigator(dgTypeInput.CurrentCell.RowNumber + 1, dv.Count);
                    }
                    catch(System.Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case 1://删除
                    this.MoveCurrencyCell();
                    try
                    {
                        //查找当前行对应的记录
                        for(int i = 0; i < types.Tables["Elririo_Types"].Rows.Count; i ++)
                        {
                            // Finds the table row whose TypeId equals column 0 of the current grid
                            // row; Deleted rows are skipped because reading their fields throws.
                            System.Data.DataRow drCompare = types.Tables["Elririo_Types"].Rows[i];
                            if(drCompare.RowState == System.Data.DataRowState.Deleted)
                            {
                                continue;
                            }
                            if(drCompare["TypeId"].ToString() == dgTypeInput[dgTypeInput.CurrentCell.RowNumber, 0].ToString())
                            {
                                ClientAssist.UnSelectRows(dgTypeInput);
                                dgTypeInput.DataSource = null;
                                // Delete removes an Added row outright but only marks an unchanged
                                // or Modified row Deleted, so GetChanges still sends it on the
                                // next save.
                                drCompare.Delete();
                                dgTypeInput.DataSource = dv;
                                this.UpdateNavigator(dgTypeInput.CurrentCell.RowNumber + 1, dv.Count);
                                // Leaves the handler after the first match; if nothing matches,
                                // the loop ends and nothing changes.
                                return;
                            }
                        }
                    }
                    catch(System.Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case 2: //保存
                    this.MoveCurrencyCell();
                    try
                    {
                        //检查是否有改变并进行相应处理
                        if(this.CheckChanged())
                        {
                            // Stamps Modified rows before GetChanges so the stamps travel with the
                            // update.
                            this.UpdateTrace();//更新痕迹：操作员和操作时间
                            //执行数据更新
                            try
                            {
                                // GetChanges holds only added, modified and deleted rows;
                                // CheckChanged has already confirmed there is at least one.
                                string strResult = type.UpdateTypes(types.GetChanges());
                                // Success is judged only by the message text: any result not
                                // containing 失败 counts as saved.
                                if(strResult.IndexOf("失败") == -1)
                                {
                                    // AcceptChanges marks every row unchanged and drops Deleted
                                    // rows, so the next save does not resend them; on failure the
                                    // pending changes stay for a retry or Cancel.
                                    types.AcceptChanges();
                                    MessageBox.Show(strResult, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show(strResult, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // Leaves the switch, skipping the navigator refresh below.
                                    break;
                                }
                            }
                            catch(System.Exception ex)
                            {
                                MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        // After a successful save there are no Deleted rows left, so the table's
                        // row count equals the visible count.
                        int iCount = types.Tables["Elririo_Types"].Rows.Count;
                        // An empty table shows 0/0 rather than 1/0.
                        if(iCount == 0)
                        {
                            this.UpdateNavigator(0, iCount);
                        }
                        else
                        {
                            this.UpdateNavigator(dgTypeInput.CurrentCell.RowNumber + 1, iCount);
                        }
                    }
                    catch(System.Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case 3: //取消
                    this.MoveCurrencyCell();
                    try
                    {
                        if(this.CheckChanged())
                        {
                            ClientAssist.UnSelectRows(dgTypeInput);
                            dgTypeInput.DataSource = null;
                            // RejectChanges drops Added rows and restores Modified and Deleted
                            // rows to their last accepted values.
                            types.RejectChanges();
                            dgTypeInput.DataSource = dv;
                            this.UpdateNavigator(dgTypeInput.CurrentCell.RowNumber + 1, types.Tables["Elririo_Types"].Rows.Count);
                        }
                   }
                    catch(System.Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case 4://打印
                    this.MoveCurrencyCell();
                    // Kept so the finally block restores the working directory on every exit from
                    // the try, including the early returns.
                    string sCurrentDir = System.IO.Directory.GetCurrentDirectory();
                    try
                    {
                        string sFileName = "";
                        // Relative paths resolve against the working directory: first a
                        // CrystalReport folder under it, then one two levels up.
                        if(System.IO.File.Exists(@"CrystalReport/crtTypeInput.rpt"))
                        {
                            sFileName = @"CrystalReport/crtTypeInput.rpt";
                        }
                        else if(System.IO.File.Exists(@"../../CrystalReport/crtTypeInput.rpt"))
                        {
                            sFileName = @"../../CrystalReport/crtTypeInput.rpt";
                        }
                        else
                        {
                            sFileName = "";
                            System.Windows.Forms.MessageBox.Show("报表文件找不到", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Checked after the file lookup; normally unreachable because a failed
                        // load disables this button.
                        if(types == null)
                        {
                            System.Windows.Forms.MessageBox.Show("请先查询数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // The report gets the in-memory DataSet, so unsaved edits appear in the
                        // printout.
                        frmCrystalReport frmCryRep = new frmCrystalReport(types, sFileName, assist.CompanyReportHeader + "车架规格列表");
                        frmCryRep.ShowDialog();
                        // A form shown with ShowDialog is hidden, not disposed, on close, hence
                        // the explicit Dispose.
                        frmCryRep.Dispose();
                    }
                    catch(System.Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        System.IO.Directory.SetCurrentDirectory(sCurrentDir);
                    }
                    break;
                case 5://退出
					// After a failed load, types may be null, so the commit and change check are
					// skipped and the form just closes.
					if(!this.isError)
					{
						//移动当前行保证数据正确性
						this.MoveCurrencyCell();
						//检查是否有改动
						if(CheckChanged())
						{
							// Yes saves and closes only if the save succeeds, No discards and
							// closes, and Cancel keeps the form open.
							DialogResult drMessage = MessageBox.Show("记录还未保存, 是否要保存", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
							if(drMessage == DialogResult.Yes)
							{
								this.UpdateTrace();//更新痕迹：操作员和操作时间
								//执行数据更新
								try
								{
									string strResult = type.UpdateTypes(types.GetChanges());
									if(strResult.IndexOf("失败") == -1)
									{
										types.AcceptChanges();
										MessageBox.Show(strResult, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
										//允许父窗体激活
										ClientAssist.EnableMenu(this.MdiParent);
										this.Close();
									}
									else
									{
										// The form stays open with its changes intact so the user
										// can retry or cancel.
										MessageBox.Show(strResult, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
								}
								catch(System.Exception ex)
								{
									MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
							else if(drMessage == DialogResult.No)
							{
								//允许父窗体激活
								ClientAssist.EnableMenu(this.MdiParent);
								this.Close();
							}
							else
							{
								//表单保留活动
							}
						}
						else
						{
							//允许父窗体激活
							ClientAssist.EnableMenu(this.MdiParent);
							this.Close();
						}
					}
					else
					{
						//允许父窗体激活
						ClientAssist.EnableMenu(this.MdiParent);
						this.Close();
					}
                    break;
            }
		}

        /// <summary>
        /// 加载窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTypeInput_Load(object sender, System.EventArgs e)
        {
            //不允许父窗体激活
            ClientAssist.UnableMenu(this.MdiParent);
            //获取数据
            try
            {
                // A thrown exception and a null result are handled separately, but each disables
                // the data buttons and sets isError.
                types = type.GetTypes();
            }
            catch(System.Exception ex)
            {
                MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ZeroButton();
                this.isError = true;
                return;
            }
            
            if(types == null)
            {
                MessageBox.Show("数据库出现错误，请与数据库管理员联系！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ZeroButton();
                this.isError = true;
                return;
            }

            try
            {
                //为表格类准备样式
                this.CreateStyles(dgTypeInput);
                // The table style is added before binding; it applies because its MappingName
                // equals the table name.
                ClientAssist.IgnoreTabChar(dgTypeInput);
                //创建自定义视图
                dv = new System.Data.DataView(types.Tables["Elririo_Types"]);
                // Keeps the grid from offering its own blank new row, which would bypass the key
                // and trace stamping done by New.
                dv.AllowNew = false;
                dgTypeInput.DataSource = dv;
                int iCount = types.Tables["Elririo_Types"].Rows.Count;
                // Shows 0/0 for an empty table, otherwise 1 of n, e.g. 1/7 for seven rows.
                if(iCount == 0)
                {
                    this.UpdateNavigator(0, iCount);
                }
                else
                {
                    this.UpdateNavigator(1, iCount);
                }
            }
            catch(System.Exception ex)
            {
                MessageBox.Show("数据库出现错误，请与数据库管理员联系！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ZeroButton();
                this.isError = true;
            }
        }

        #endregion

        #region 普通私有函数

        /// <summary>
        /// 更新记录导航
        /// </summary>
        /// <param name="iPosition">当前位置</param>
        /// <param name="iRecordCount">总记录行数</param>
        private void UpdateNavigator(int iPosition, int iRecordCount)
        {
            try
            {
                // For position 2 of 5, the text reads 第2/5种车架规格.
                txtNavigation.Text = "第" + iPosition + "/" + iRecordCount + "种车架规格";
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 检查数据是否改变
        /// </summary>
        /// <returns>检查是否有改变</returns>
        private bool CheckChanged()
        {
            try
            {
                // True if any row is added, modified or deleted. If this throws, the catch returns
                // false, so callers treat it as nothing to save.
                return types.HasChanges();
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// 移动表格当前单元到指定的行保证数据正确性
        /// </summary>
        private void MoveCurrencyCell()
        {
            try
            {
                // Skipped before a successful load or on an empty view, where there is no current
                // cell to move.
                if(types != null && dv.Count > 0)
                {
                    int iRow = dgTypeInput.CurrentCell.RowNumber, iCol = dgTypeInput.CurrentCell.ColumnNumber;
                    // Moving off the cell and back forces the grid to end cell editing and push
                    // the typed text into the row. EndCurrentEdit then commits that row, so
                    // HasChanges and GetChanges see it. Without this, text still being typed would
                    // be missed by Save and Exit.
                    dgTypeInput.CurrentCell = new DataGridCell(-1, -1);
                    dgTypeInput.CurrentCell = new DataGridCell(iRow, iCol);
                    this.BindingContext[dv].EndCurrentEdit();
                }
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 当ADO获取数据发生错误时候只能查看不能进行新增删除保存取消等操作
        /// </summary>
        private void ZeroButton()
        {
            // Disables buttons 0 to 4 (New through Print); index 5, Exit, stays enabled so the
            // form can still be closed.
            tbTypeInput.Buttons[0].Enabled = false;
            tbTypeInput.Buttons[1].Enabled = false;
            tbTypeInput.Buttons[2].Enabled = false;
            tbTypeInput.Buttons[3].Enabled = false;
            tbTypeInput.Buttons[4].Enabled = false;
        }

        /// <summary>
        /// 改变数据格当前单元更新状态栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTypeInput_CurrentCellChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Skipped when load failed; otherwise the navigator shows the 1-based grid row
                // over the view count.
                if(types != null)
                    this.UpdateNavigator(dgTypeInput.CurrentCell.RowNumber + 1, dv.Count);
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 给表格设样式
        /// </summary>
        /// <param name="dg"></param>
        private void CreateStyles(DataGrid dg)
        {
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = "Elririo_Types";
            ts.HeaderBackColor = Color.Ivory;

            DataGridTextBoxColumn textColId;
            textColId = new DataGridTextBoxColumn();
            textColId.HeaderText = "车型编号";
            textColId.MappingName = "TypeId";
            // Width 0 hides the key, but it remains column 0, which Delete reads to find the row;
            // ReadOnly stops the key from being edited.
            textColId.Width = 0;
            textColId.NullText = "";
            textColId.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            textColId.ReadOnly = true;

            DataGridTextBoxColumn textColName;
            textColName = new DataGridTextBoxColumn();
            textColName.HeaderText = "车型规格";
            textColName.MappingName = "TypeName";
            textColName.Width = 172;
            textColName.NullText = "";
            textColName.Alignment = System.Windows.Forms.HorizontalAlignment.Left;

            // The order fixes the indices the handlers rely on: 0 is TypeId and 1 is TypeName.
            ts.GridColumnStyles.AddRange(new DataGridColumnStyle[]{textColId, textColName});
            dg.TableStyles.Add(ts);
        }

        /// <summary>
        /// 更新痕迹：操作员和操作时间
        /// </summary>
        private void UpdateTrace()
        {
            try
            {
                for(int i = 0; i < types.Tables["Elririo_Types"].Rows.Count; i ++)
                {
                    System.Data.DataRow drModified = types.Tables["Elririo_Types"].Rows[i];
                    // Deleted rows are skipped because their fields cannot be written; Added rows
                    // already carry stamps from New.
                    if(drModified.RowState == System.Data.DataRowState.Deleted)
                    {
                        continue;
                    }
                    if(drModified.RowState == System.Data.DataRowState.Modified)
                    {
                        drModified["Operator"] = assist.EmployeeId;
                        // Writing fields of a Modified row leaves it Modified, so GetChanges still
                        // includes it.
                        drModified["OperationTime"] = System.DateTime.Now;
                    }
                }
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
