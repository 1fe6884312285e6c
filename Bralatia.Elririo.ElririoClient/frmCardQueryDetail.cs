/*
 * Shows one product certificate record in read-only boxes and prints its values onto a pre-printed
 * form. The constructor stores a DataRow and an Assist. Load copies the row's columns into the
 * text boxes. The Print button opens a preview whose document draws from those text boxes, not
 * from the row, at positions read from assist.PrintsSetting. Printing therefore shows whatever
 * BindData managed to fill. Under Mono, the constructor also wires the preview toolbar's first
 * button to send the page to the printer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using Bralatia.Elririo.ElririoBusiness;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// 产品合格证详细信息界面
	/// </summary>
	public class frmCardQueryDetail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbBasicInfo;
		private System.Windows.Forms.TextBox txtProductName;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.TextBox txtCardId;
		private System.Windows.Forms.Label lblCardId;
		private System.Windows.Forms.GroupBox gbRemark;
		private System.Windows.Forms.TextBox txtRemark;
		private System.Windows.Forms.GroupBox gbInfo;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.TextBox txtEnginId;
		private System.Windows.Forms.Label lblEnginId;
		private System.Windows.Forms.TextBox txtFrameId;
		private System.Windows.Forms.Label lblFrameId;
		private System.Windows.Forms.TextBox txtEmployeeName;
		private System.Windows.Forms.Label lblEmployeeName;
		private System.Windows.Forms.TextBox txtEmployeeId;
		private System.Windows.Forms.Label lblEmployeeId;
        private System.Windows.Forms.TextBox txtTypeName;
		private System.Windows.Forms.Label lblTypeName;
		private System.Windows.Forms.TextBox txtColorName;
		private System.Windows.Forms.Label lblColorName;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnPrint;
		private System.Drawing.Printing.PrintDocument pdCardQueryDetail;
		private System.Windows.Forms.PrintPreviewDialog dlgPrintPreview;
		private System.Windows.Forms.TextBox txtStartDate;
		/// <summary>
		/// Read only while drawing a page, where it supplies the eight coordinate pairs through
		/// PrintsSetting.
		/// </summary>
		private Assist assist = null;
		private DataRow dr = null;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 初始化窗口
        /// </summary>
		public frmCardQueryDetail(DataRow iDr,Assist iAssist)
		{
			InitializeComponent();

			// dr is read on Load and assist when printing, so both must be non-null. dr must also
			// hold every column BindData reads.
			dr = iDr;
			assist = iAssist;
			// Mono 的打印预览窗口的打印按钮不打印（只在控制台写一行），这里接上；
			// 预览把文档的 PrintController 换成了预览用的，打印前换回打印机的。
			if (Type.GetType("Mono.Runtime") != null)
				foreach (Control control in dlgPrintPreview.Controls)
					if (control is ToolBar)
						((ToolBar)control).ButtonClick += delegate(object s, ToolBarButtonClickEventArgs ev)
						{
							// Only the first toolbar button prints; clicks on any other button get
							// no extra handling here.
							if (((ToolBar)s).Buttons.IndexOf(ev.Button) == 0)
							{
								pdCardQueryDetail.PrintController = new StandardPrintController();
								// This raises PrintPage again, so the page is drawn afresh from
								// the current box contents, and the preview dialog stays open.
								pdCardQueryDetail.Print();
							}
						};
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
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCardQueryDetail));
			this.gbBasicInfo = new System.Windows.Forms.GroupBox();
			this.txtProductName = new System.Windows.Forms.TextBox();
			this.lblProductName = new System.Windows.Forms.Label();
			this.txtCardId = new System.Windows.Forms.TextBox();
			this.lblCardId = new System.Windows.Forms.Label();
			this.gbRemark = new System.Windows.Forms.GroupBox();
			this.txtRemark = new System.Windows.Forms.TextBox();
			this.gbInfo = new System.Windows.Forms.GroupBox();
			this.txtStartDate = new System.Windows.Forms.TextBox();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.txtEnginId = new System.Windows.Forms.TextBox();
			this.lblEnginId = new System.Windows.Forms.Label();
			this.txtFrameId = new System.Windows.Forms.TextBox();
			this.lblFrameId = new System.Windows.Forms.Label();
			this.txtEmployeeName = new System.Windows.Forms.TextBox();
			this.lblEmployeeName = new System.Windows.Forms.Label();
			this.txtEmployeeId = new System.Windows.Forms.TextBox();
			this.lblEmployeeId = new System.Windows.Forms.Label();
			this.txtTypeName = new System.Windows.Forms.TextBox();
			this.lblTypeName = new System.Windows.Forms.Label();
			this.txtColorName = new System.Windows.Forms.TextBox();
			this.lblColorName = new System.Windows.Forms.Label();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.pdCardQueryDetail = new System.Drawing.Printing.PrintDocument();
			this.dlgPrintPreview = new System.Windows.Forms.PrintPreviewDialog();
			this.gbBasicInfo.SuspendLayout();
			this.gbRemark.SuspendLayout();
			this.gbInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbBasicInfo
			// 
			this.gbBasicInfo.Controls.Add(this.txtProductName);
			this.gbBasicInfo.Controls.Add(this.lblProductName);
			this.gbBasicInfo.Controls.Add(this.txtCardId);
			this.gbBasicInfo.Controls.Add(this.lblCardId);
			this.gbBasicInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbBasicInfo.Location = new System.Drawing.Point(8, 8);
			this.gbBasicInfo.Name = "gbBasicInfo";
			this.gbBasicInfo.Size = new System.Drawing.Size(576, 48);
			this.gbBasicInfo.TabIndex = 2;
			this.gbBasicInfo.TabStop = false;
			this.gbBasicInfo.Text = "基本信息";
			// 
			// txtProductName
			// 
			this.txtProductName.BackColor = System.Drawing.Color.Ivory;
			this.txtProductName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProductName.Location = new System.Drawing.Point(256, 16);
			this.txtProductName.MaxLength = 150;
			this.txtProductName.Name = "txtProductName";
			this.txtProductName.ReadOnly = true;
			this.txtProductName.Size = new System.Drawing.Size(120, 21);
			this.txtProductName.TabIndex = 5;
			this.txtProductName.Text = "";
			// 
			// lblProductName
			// 
			this.lblProductName.Location = new System.Drawing.Point(200, 19);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.TabIndex = 4;
			this.lblProductName.Text = "产品型号";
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
			this.txtCardId.TabIndex = 3;
			this.txtCardId.Text = "";
			// 
			// lblCardId
			// 
			this.lblCardId.Location = new System.Drawing.Point(8, 19);
			this.lblCardId.Name = "lblCardId";
			this.lblCardId.Size = new System.Drawing.Size(72, 16);
			this.lblCardId.TabIndex = 2;
			this.lblCardId.Text = "出厂编号";
			// 
			// gbRemark
			// 
			this.gbRemark.Controls.Add(this.txtRemark);
			this.gbRemark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbRemark.Location = new System.Drawing.Point(8, 184);
			this.gbRemark.Name = "gbRemark";
			this.gbRemark.Size = new System.Drawing.Size(576, 96);
			this.gbRemark.TabIndex = 5;
			this.gbRemark.TabStop = false;
			this.gbRemark.Text = "备注信息";
			// 
			// txtRemark
			// 
			this.txtRemark.BackColor = System.Drawing.Color.Ivory;
			this.txtRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRemark.Location = new System.Drawing.Point(8, 16);
			this.txtRemark.MaxLength = 250;
			this.txtRemark.Multiline = true;
			this.txtRemark.Name = "txtRemark";
			this.txtRemark.ReadOnly = true;
			this.txtRemark.Size = new System.Drawing.Size(560, 72);
			this.txtRemark.TabIndex = 0;
			this.txtRemark.Text = "";
			// 
			// gbInfo
			// 
			this.gbInfo.Controls.Add(this.txtStartDate);
			this.gbInfo.Controls.Add(this.lblStartDate);
			this.gbInfo.Controls.Add(this.txtEnginId);
			this.gbInfo.Controls.Add(this.lblEnginId);
			this.gbInfo.Controls.Add(this.txtFrameId);
			this.gbInfo.Controls.Add(this.lblFrameId);
			this.gbInfo.Controls.Add(this.txtEmployeeName);
			this.gbInfo.Controls.Add(this.lblEmployeeName);
			this.gbInfo.Controls.Add(this.txtEmployeeId);
			this.gbInfo.Controls.Add(this.lblEmployeeId);
			this.gbInfo.Controls.Add(this.txtTypeName);
			this.gbInfo.Controls.Add(this.lblTypeName);
			this.gbInfo.Controls.Add(this.txtColorName);
			this.gbInfo.Controls.Add(this.lblColorName);
			this.gbInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbInfo.Location = new System.Drawing.Point(8, 64);
			this.gbInfo.Name = "gbInfo";
			this.gbInfo.Size = new System.Drawing.Size(576, 112);
			this.gbInfo.TabIndex = 4;
			this.gbInfo.TabStop = false;
			this.gbInfo.Text = "设置信息";
			// 
			// txtStartDate
			// 
			this.txtStartDate.BackColor = System.Drawing.Color.Ivory;
			this.txtStartDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtStartDate.Location = new System.Drawing.Point(64, 80);
			this.txtStartDate.MaxLength = 10;
			this.txtStartDate.Name = "txtStartDate";
			this.txtStartDate.ReadOnly = true;
			this.txtStartDate.Size = new System.Drawing.Size(120, 21);
			this.txtStartDate.TabIndex = 43;
			this.txtStartDate.Text = "";
			// 
			// lblStartDate
			// 
			this.lblStartDate.Location = new System.Drawing.Point(8, 83);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.TabIndex = 42;
			this.lblStartDate.Text = "出厂日期";
			// 
			// txtEnginId
			// 
			this.txtEnginId.BackColor = System.Drawing.Color.Ivory;
			this.txtEnginId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEnginId.Location = new System.Drawing.Point(448, 48);
			this.txtEnginId.MaxLength = 50;
			this.txtEnginId.Name = "txtEnginId";
			this.txtEnginId.ReadOnly = true;
			this.txtEnginId.Size = new System.Drawing.Size(120, 21);
			this.txtEnginId.TabIndex = 41;
			this.txtEnginId.Text = "";
			// 
			// lblEnginId
			// 
			this.lblEnginId.Location = new System.Drawing.Point(392, 51);
			this.lblEnginId.Name = "lblEnginId";
			this.lblEnginId.Size = new System.Drawing.Size(72, 16);
			this.lblEnginId.TabIndex = 40;
			this.lblEnginId.Text = "电机编号";
			// 
			// txtFrameId
			// 
			this.txtFrameId.BackColor = System.Drawing.Color.Ivory;
			this.txtFrameId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFrameId.Location = new System.Drawing.Point(448, 16);
			this.txtFrameId.MaxLength = 50;
			this.txtFrameId.Name = "txtFrameId";
			this.txtFrameId.ReadOnly = true;
			this.txtFrameId.Size = new System.Drawing.Size(120, 21);
			this.txtFrameId.TabIndex = 39;
			this.txtFrameId.Text = "";
			// 
			// lblFrameId
			// 
			this.lblFrameId.Location = new System.Drawing.Point(392, 19);
			this.lblFrameId.Name = "lblFrameId";
			this.lblFrameId.Size = new System.Drawing.Size(72, 16);
			this.lblFrameId.TabIndex = 38;
			this.lblFrameId.Text = "车架编号";
			// 
			// txtEmployeeName
			// 
			this.txtEmployeeName.BackColor = System.Drawing.Color.Ivory;
			this.txtEmployeeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmployeeName.Location = new System.Drawing.Point(256, 48);
			this.txtEmployeeName.MaxLength = 8;
			this.txtEmployeeName.Name = "txtEmployeeName";
			this.txtEmployeeName.ReadOnly = true;
			this.txtEmployeeName.Size = new System.Drawing.Size(120, 21);
			this.txtEmployeeName.TabIndex = 37;
			this.txtEmployeeName.Text = "";
			// 
			// lblEmployeeName
			// 
			this.lblEmployeeName.Location = new System.Drawing.Point(200, 51);
			this.lblEmployeeName.Name = "lblEmployeeName";
			this.lblEmployeeName.TabIndex = 36;
			this.lblEmployeeName.Text = "员工姓名";
			// 
			// txtEmployeeId
			// 
			this.txtEmployeeId.BackColor = System.Drawing.Color.Ivory;
			this.txtEmployeeId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmployeeId.Location = new System.Drawing.Point(64, 48);
			this.txtEmployeeId.MaxLength = 10;
			this.txtEmployeeId.Name = "txtEmployeeId";
			this.txtEmployeeId.ReadOnly = true;
			this.txtEmployeeId.Size = new System.Drawing.Size(120, 21);
			this.txtEmployeeId.TabIndex = 34;
			this.txtEmployeeId.Text = "";
			// 
			// lblEmployeeId
			// 
			this.lblEmployeeId.Location = new System.Drawing.Point(8, 51);
			this.lblEmployeeId.Name = "lblEmployeeId";
			this.lblEmployeeId.TabIndex = 33;
			this.lblEmployeeId.Text = "员工编号";
			// 
			// txtTypeName
			// 
			this.txtTypeName.BackColor = System.Drawing.Color.Ivory;
			this.txtTypeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTypeName.Location = new System.Drawing.Point(256, 16);
			this.txtTypeName.MaxLength = 150;
			this.txtTypeName.Name = "txtTypeName";
			this.txtTypeName.ReadOnly = true;
			this.txtTypeName.Size = new System.Drawing.Size(120, 21);
			this.txtTypeName.TabIndex = 31;
			this.txtTypeName.Text = "";
			// 
			// lblTypeName
			// 
			this.lblTypeName.Location = new System.Drawing.Point(200, 19);
			this.lblTypeName.Name = "lblTypeName";
			this.lblTypeName.TabIndex = 30;
			this.lblTypeName.Text = "车架规格";
			// 
			// txtColorName
			// 
			this.txtColorName.BackColor = System.Drawing.Color.Ivory;
			this.txtColorName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtColorName.Location = new System.Drawing.Point(64, 16);
			this.txtColorName.MaxLength = 30;
			this.txtColorName.Name = "txtColorName";
			this.txtColorName.ReadOnly = true;
			this.txtColorName.Size = new System.Drawing.Size(120, 21);
			this.txtColorName.TabIndex = 28;
			this.txtColorName.Text = "";
			// 
			// lblColorName
			// 
			this.lblColorName.Location = new System.Drawing.Point(8, 19);
			this.lblColorName.Name = "lblColorName";
			this.lblColorName.TabIndex = 0;
			this.lblColorName.Text = "产品颜色";
			// 
			// btnExit
			// 
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExit.Location = new System.Drawing.Point(303, 288);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 6;
			this.btnExit.Text = "退出";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrint.Location = new System.Drawing.Point(215, 288);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.TabIndex = 7;
			this.btnPrint.Text = "打印";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// pdCardQueryDetail
			// 
			this.pdCardQueryDetail.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pdCardQueryDetail_PrintPage);
			// 
			// dlgPrintPreview
			// 
			this.dlgPrintPreview.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.dlgPrintPreview.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.dlgPrintPreview.ClientSize = new System.Drawing.Size(400, 300);
			this.dlgPrintPreview.Document = this.pdCardQueryDetail;
			this.dlgPrintPreview.Enabled = true;
			this.dlgPrintPreview.Icon = ((System.Drawing.Icon)(resources.GetObject("dlgPrintPreview.Icon")));
			this.dlgPrintPreview.Location = new System.Drawing.Point(132, 60);
			this.dlgPrintPreview.MinimumSize = new System.Drawing.Size(375, 250);
			this.dlgPrintPreview.Name = "dlgPrintPreview";
			this.dlgPrintPreview.TransparencyKey = System.Drawing.Color.Empty;
			this.dlgPrintPreview.Visible = false;
			// 
			// frmCardQueryDetail
			// 
			this.AcceptButton = this.btnExit;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(592, 325);
			this.ControlBox = false;
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.gbRemark);
			this.Controls.Add(this.gbInfo);
			this.Controls.Add(this.gbBasicInfo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmCardQueryDetail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "合格证详细信息";
			this.Load += new System.EventHandler(this.frmCardQueryDetail_Load);
			this.gbBasicInfo.ResumeLayout(false);
			this.gbRemark.ResumeLayout(false);
			this.gbInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With ControlBox turned off, this button is the form's only visible close control.
		/// Pressing Enter also triggers it, because it is the AcceptButton.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The preview renders through the PrintPage handler, which catches its own errors,
				// so this catch sees only dialog failures.
				this.dlgPrintPreview.ShowDialog();
			}
			catch(Exception err)
			{
				MessageBox.Show("打印预览出错！" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region 窗口加载事件
		private void frmCardQueryDetail_Load(object sender, System.EventArgs e)
		{
			// Filling happens on Load rather than in the constructor, so the boxes stay empty
			// until the form is shown.
			BindData();
		}
		#endregion

		#region 卷标打印
		/// <summary>
		/// Draws a single page, since HasMorePages is never set. Each value goes to the
		/// PrintLeftN/PrintTopN pair of its own index, so the numbers must match the boxes on the
		/// pre-printed form.
		/// </summary>
		private void pdCardQueryDetail_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// One font for the eight values of a page, released when the page is drawn.
			Font font=new Font("宋体",12,FontStyle.Bold);
			try
			{
				// For example, PrintLeft1 = 100 and PrintTop1 = 50 place the top-left corner of
				// the product name text at (100, 50) in the page units of e.Graphics.
				e.Graphics.DrawString(this.txtProductName.Text, 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft1,
					assist.PrintsSetting.PrintTop1);

				e.Graphics.DrawString(this.txtFrameId.Text, 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft2,
					assist.PrintsSetting.PrintTop2);

				e.Graphics.DrawString(this.txtEnginId.Text, 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft3,
					assist.PrintsSetting.PrintTop3);

				e.Graphics.DrawString(this.txtCardId.Text, 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft4,
					assist.PrintsSetting.PrintTop4);
				
				// The date is parsed back from the box that BindData filled as yyyy-MM-dd, then
				// split into year, month and day for slots 5 to 7. If the text does not parse,
				// this throws, and the page keeps only the four values already drawn.
				e.Graphics.DrawString(Convert.ToDateTime(this.txtStartDate.Text).ToString("yyyy"), 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft5,
					assist.PrintsSetting.PrintTop5);

				// MM and dd are zero-padded to two digits, so month three prints as 03 and day
				// seven as 07.
				e.Graphics.DrawString(Convert.ToDateTime(this.txtStartDate.Text).ToString("MM"), 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft6,
					assist.PrintsSetting.PrintTop6);

				// Each of the three slots parses the same box text again, so year, month and day
				// always come from one value.
				e.Graphics.DrawString(Convert.ToDateTime(this.txtStartDate.Text).ToString("dd"), 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft7,
					assist.PrintsSetting.PrintTop7);

				// A fixed inspector stamp text, not taken from the record.
				e.Graphics.DrawString("检1", 
					font, 
					Brushes.Black, 
					assist.PrintsSetting.PrintLeft8,
					assist.PrintsSetting.PrintTop8);
			}
			catch(Exception err)
			{
				// The message appears during the preview or print run, once each time the page is
				// rendered. The page is not cancelled, and it still comes out with whatever was
				// drawn before the error.
				MessageBox.Show(err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				font.Dispose();
			}
		}
		#endregion

		#region 绑定数据
		private void BindData()
		{
			try
			{
				// Boxes fill in order. A missing column stops the fill and shows the message,
				// leaving the later boxes empty.
				this.txtCardId.Text = dr["CardId"].ToString();
				// A DBNull column gives an empty string through ToString, so null text columns
				// appear as blank boxes instead of stopping the fill.
				this.txtProductName.Text = dr["ProductName"].ToString();
				this.txtColorName.Text = dr["ColorName"].ToString();
				this.txtTypeName.Text = dr["TypeName"].ToString();
				this.txtFrameId.Text = dr["FrameId"].ToString();
                this.txtEnginId.Text = dr["EnginId"].ToString();
                this.txtEmployeeId.Text = dr["EmployeeId"].ToString();
				this.txtEmployeeName.Text = dr["EmployeeName"].ToString();
				// A null StartDate throws here, which also leaves Remark below it unfilled.
				this.txtStartDate.Text = Convert.ToDateTime(dr["StartDate"]).ToString("yyyy-MM-dd");
				this.txtRemark.Text = dr["Remark"].ToString();
			}
			catch(Exception err)
			{
				// After an error the form stays open with the boxes filled so far, and Print is
				// still enabled, so the form can print a partial page.
				MessageBox.Show(err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}
