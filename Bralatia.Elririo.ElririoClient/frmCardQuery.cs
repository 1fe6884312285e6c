/*
 * Serves as an MDI child form that searches certificate records and browses the results. On Load
 * it fetches the product, colour and type lookup DataSets and installs the grid's column styles.
 * The search criteria come from text boxes, three picker dialogs and a date range with an ignore
 * flag, and go to card.GetCards; a result with rows is bound to the grid through a DataView over
 * the "Elririo_Cards" table. The form's state lives in the Enabled flags of toolbar buttons 0 and
 * 1, which the search paths set and the cell-change handler reads. Enter runs a duplicate of the
 * Search logic, Print hands the whole result DataSet to a report form, and a double-click opens a
 * detail form for one row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Bralatia.Elririo.ElririoBusiness;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace Bralatia.Elririo.ElririoClient
{
	/// <summary>
	/// Certificate query window, opened inside the main MDI form. Lookup lists for model, colour
	/// and frame spec load when the form loads. Results come back as a DataSet table named
	/// "Elririo_Cards".
	/// </summary>
	public class frmCardQuery : System.Windows.Forms.Form
	{
        #region 控件定义
        private System.Windows.Forms.ImageList ilCardQuery;
        private System.Windows.Forms.ToolBar tbCardQuery;
        private System.Windows.Forms.ToolBarButton tbCardQuerySearch;
        private System.Windows.Forms.ToolBarButton tbCardQueryReSearch;
        private System.Windows.Forms.ToolBarButton tbCardQueryFirst;
        private System.Windows.Forms.ToolBarButton tbCardQueryPrevious;
        private System.Windows.Forms.ToolBarButton tbCardQueryNext;
        private System.Windows.Forms.ToolBarButton tbCardQueryLast;
        private System.Windows.Forms.ToolBarButton tbCardQueryPrint;
        private System.Windows.Forms.ToolBarButton tbCardQueryExit;
        private System.Windows.Forms.GroupBox gbQuery;
        private System.Windows.Forms.Label lblCardId;
        private System.Windows.Forms.TextBox txtCardId;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label lblColorName;
        private System.Windows.Forms.Label lblTypeName;
        private System.Windows.Forms.TextBox txtEnginId;
        private System.Windows.Forms.Label lblEnginId;
        private System.Windows.Forms.TextBox txtFrameId;
        private System.Windows.Forms.Label lblFrameId;
        private System.Windows.Forms.Label lblStartDate;
        /// <summary>
        /// Sent to GetCards on every search as the flag that goes with the two dates. Its checked
        /// state is the starting state and is restored by ClearText.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDateIgnore;
        private System.Windows.Forms.DataGrid dgCardQuery;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Read-only text box that shows the "position/count" text written by UpdateNavigator.
        /// </summary>
        private System.Windows.Forms.TextBox txtNavigation;
        private System.Windows.Forms.Label lblNavigation;
        private System.Windows.Forms.TextBox txtProductName;
        private System.Windows.Forms.Button btnProductSearch;
        private System.Windows.Forms.TextBox txtColorName;
        private System.Windows.Forms.Button btnColorSearch;
        private System.Windows.Forms.TextBox txtTypeName;
        private System.Windows.Forms.Button btnTypeSearch;
        /// <summary>
        /// Lower end of the date range. The value is passed with its time of day.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpStartDate1;
        /// <summary>
        /// Upper end of the date range. Searches pass this value plus one day.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpStartDate2;
        private System.Windows.Forms.Label lblTo;
        /// <summary>
        /// Zero-sized button that the form uses as its AcceptButton, so Enter reaches
        /// btnHidden_Click.
        /// </summary>
        private System.Windows.Forms.Button btnHidden;
        #endregion

        #region 变量定义
        /// <summary>
        /// Passed to the detail form and supplies the report header text.
        /// </summary>
        private Assist assist = null;
        /// <summary>
        /// View over the table from the latest query that returned rows, and the grid's DataSource.
        /// It is replaced on each such query and is null until the first one.
        /// </summary>
        private DataView dv = null;
        /// <summary>
        /// One business object of each kind is created with the form and reused for every call, so
        /// a call does not create a new one.
        /// </summary>
        private Products product = new Products();
        private Colors color = new Colors();
        private Types type = new Types();
        /// <summary>
        /// GetCards is called on this instance by both search paths.
        /// </summary>
        private Cards card = new Cards();
        /// <summary>
        /// Lookup sets fetched in Load. Each stays null if its fetch failed or was never reached,
        /// and each picker button checks only its own set.
        /// </summary>
        private DataSet products = null;
        private DataSet colors = null;
        private DataSet types = null;
        /// <summary>
        /// Result of the latest GetCards call, or null before any call and after a call that
        /// returned null. ReSearch empties it in place, while Print and double-click check it for
        /// null.
        /// </summary>
        private DataSet cards = null;
        /// <summary>
        /// Set elsewhere while a picker dialog is open. Read and reset to "" after the dialog
        /// closes.
        /// </summary>
        public static string productName = "";
        /// <summary>
        /// Picker hand-off for colour, used like productName.
        /// </summary>
        public static string colorName = "";
        /// <summary>
        /// Picker hand-off for frame spec, used like productName.
        /// </summary>
        public static string typeName = "";
        /// <summary>
        /// Updated on each search that returns a DataSet, and read only to detect zero rows.
        /// </summary>
        private int cardsCount = 0;
        /// <summary>
        /// Row count of the last successful query. The navigator shows "current/recordCount".
        /// </summary>
        private int recordCount = 0;
        /// <summary>
        /// Number of rows moved by Previous and Next.
        /// </summary>
        private int pageSize = 17;
        #endregion

        #region 窗口构造函数
        /// <summary>
        /// InitializeComponent must run first so the controls exist. MdiParent then places the form
        /// inside the main window, and the Assist object is kept for the report header and the
        /// detail form.
        /// </summary>
        public frmCardQuery(frmMain parent, Assist iAssist)
        {
            InitializeComponent();
            this.MdiParent = parent;
            assist = iAssist;
        }

		#endregion

		#region 窗口资源清理函数
		/// <summary>
		/// The components container holds only the image list, because that is the one control
		/// created with this.components. The other controls are released by the base Form through
		/// its Controls collection.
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
		#endregion

        #region 设计器生成代码
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCardQuery));
			this.ilCardQuery = new System.Windows.Forms.ImageList(this.components);
			this.tbCardQuery = new System.Windows.Forms.ToolBar();
			this.tbCardQuerySearch = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryReSearch = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryFirst = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryPrevious = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryNext = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryLast = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryPrint = new System.Windows.Forms.ToolBarButton();
			this.tbCardQueryExit = new System.Windows.Forms.ToolBarButton();
			this.gbQuery = new System.Windows.Forms.GroupBox();
			this.dtpStartDate2 = new System.Windows.Forms.DateTimePicker();
			this.btnTypeSearch = new System.Windows.Forms.Button();
			this.txtTypeName = new System.Windows.Forms.TextBox();
			this.btnColorSearch = new System.Windows.Forms.Button();
			this.txtColorName = new System.Windows.Forms.TextBox();
			this.btnProductSearch = new System.Windows.Forms.Button();
			this.txtProductName = new System.Windows.Forms.TextBox();
			this.chkDateIgnore = new System.Windows.Forms.CheckBox();
			this.dtpStartDate1 = new System.Windows.Forms.DateTimePicker();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.txtEnginId = new System.Windows.Forms.TextBox();
			this.lblEnginId = new System.Windows.Forms.Label();
			this.txtFrameId = new System.Windows.Forms.TextBox();
			this.lblFrameId = new System.Windows.Forms.Label();
			this.lblTypeName = new System.Windows.Forms.Label();
			this.lblColorName = new System.Windows.Forms.Label();
			this.lblProductName = new System.Windows.Forms.Label();
			this.txtCardId = new System.Windows.Forms.TextBox();
			this.lblCardId = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.dgCardQuery = new System.Windows.Forms.DataGrid();
			this.txtNavigation = new System.Windows.Forms.TextBox();
			this.lblNavigation = new System.Windows.Forms.Label();
			this.btnHidden = new System.Windows.Forms.Button();
			this.gbQuery.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCardQuery)).BeginInit();
			this.SuspendLayout();
			// 
			// ilCardQuery
			// 
			this.ilCardQuery.ImageSize = new System.Drawing.Size(16, 16);
			this.ilCardQuery.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilCardQuery.ImageStream")));
			this.ilCardQuery.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbCardQuery
			// 
			this.tbCardQuery.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbCardQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbCardQuery.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.tbCardQuerySearch,
																						   this.tbCardQueryReSearch,
																						   this.tbCardQueryFirst,
																						   this.tbCardQueryPrevious,
																						   this.tbCardQueryNext,
																						   this.tbCardQueryLast,
																						   this.tbCardQueryPrint,
																						   this.tbCardQueryExit});
			this.tbCardQuery.DropDownArrows = true;
			this.tbCardQuery.ImageList = this.ilCardQuery;
			this.tbCardQuery.Location = new System.Drawing.Point(0, 0);
			this.tbCardQuery.Name = "tbCardQuery";
			this.tbCardQuery.ShowToolTips = true;
			this.tbCardQuery.Size = new System.Drawing.Size(788, 42);
			this.tbCardQuery.TabIndex = 0;
			this.tbCardQuery.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbCardQuery_ButtonClick);
			// 
			// tbCardQuerySearch
			// 
			this.tbCardQuerySearch.ImageIndex = 12;
			this.tbCardQuerySearch.Tag = "tbCardQuerySearch";
			this.tbCardQuerySearch.Text = "查询";
			this.tbCardQuerySearch.ToolTipText = "查询";
			// 
			// tbCardQueryReSearch
			// 
			this.tbCardQueryReSearch.ImageIndex = 10;
			this.tbCardQueryReSearch.Tag = "tbCardQueryReSearch";
			this.tbCardQueryReSearch.Text = "重查";
			this.tbCardQueryReSearch.ToolTipText = "重新查询";
			// 
			// tbCardQueryFirst
			// 
			this.tbCardQueryFirst.ImageIndex = 0;
			this.tbCardQueryFirst.Tag = "tbCardQueryFirst";
			this.tbCardQueryFirst.Text = "首页";
			this.tbCardQueryFirst.ToolTipText = "第一页";
			// 
			// tbCardQueryPrevious
			// 
			this.tbCardQueryPrevious.ImageIndex = 1;
			this.tbCardQueryPrevious.Tag = "tbCardQueryPrevious";
			this.tbCardQueryPrevious.Text = "上页";
			this.tbCardQueryPrevious.ToolTipText = "上一页";
			// 
			// tbCardQueryNext
			// 
			this.tbCardQueryNext.ImageIndex = 2;
			this.tbCardQueryNext.Tag = "tbCardQueryNext";
			this.tbCardQueryNext.Text = "下页";
			this.tbCardQueryNext.ToolTipText = "下一页";
			// 
			// tbCardQueryLast
			// 
			this.tbCardQueryLast.ImageIndex = 3;
			this.tbCardQueryLast.Tag = "tbCardQueryLast";
			this.tbCardQueryLast.Text = "末行";
			this.tbCardQueryLast.ToolTipText = "最后一行";
			// 
			// tbCardQueryPrint
			// 
			this.tbCardQueryPrint.ImageIndex = 8;
			this.tbCardQueryPrint.Tag = "tbCardQueryPrint";
			this.tbCardQueryPrint.Text = "打印";
			this.tbCardQueryPrint.ToolTipText = "打印";
			// 
			// tbCardQueryExit
			// 
			this.tbCardQueryExit.ImageIndex = 9;
			this.tbCardQueryExit.Tag = "tbCardQueryExit";
			this.tbCardQueryExit.Text = "退出";
			this.tbCardQueryExit.ToolTipText = "退出";
			// 
			// gbQuery
			// 
			this.gbQuery.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.dtpStartDate2,
																				  this.btnTypeSearch,
																				  this.txtTypeName,
																				  this.btnColorSearch,
																				  this.txtColorName,
																				  this.btnProductSearch,
																				  this.txtProductName,
																				  this.chkDateIgnore,
																				  this.dtpStartDate1,
																				  this.lblStartDate,
																				  this.txtEnginId,
																				  this.lblEnginId,
																				  this.txtFrameId,
																				  this.lblFrameId,
																				  this.lblTypeName,
																				  this.lblColorName,
																				  this.lblProductName,
																				  this.txtCardId,
																				  this.lblCardId,
																				  this.lblTo});
			this.gbQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbQuery.Location = new System.Drawing.Point(8, 48);
			this.gbQuery.Name = "gbQuery";
			this.gbQuery.Size = new System.Drawing.Size(776, 80);
			this.gbQuery.TabIndex = 1;
			this.gbQuery.TabStop = false;
			this.gbQuery.Text = "查询条件";
			// 
			// dtpStartDate2
			// 
			this.dtpStartDate2.Location = new System.Drawing.Point(576, 48);
			this.dtpStartDate2.Name = "dtpStartDate2";
			this.dtpStartDate2.Size = new System.Drawing.Size(112, 21);
			this.dtpStartDate2.TabIndex = 61;
			// 
			// btnTypeSearch
			// 
			this.btnTypeSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnTypeSearch.ImageIndex = 11;
			this.btnTypeSearch.ImageList = this.ilCardQuery;
			this.btnTypeSearch.Location = new System.Drawing.Point(736, 16);
			this.btnTypeSearch.Name = "btnTypeSearch";
			this.btnTypeSearch.Size = new System.Drawing.Size(24, 21);
			this.btnTypeSearch.TabIndex = 60;
			this.btnTypeSearch.Click += new System.EventHandler(this.btnTypeSearch_Click);
			// 
			// txtTypeName
			// 
			this.txtTypeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTypeName.Location = new System.Drawing.Point(640, 16);
			this.txtTypeName.Name = "txtTypeName";
			this.txtTypeName.TabIndex = 59;
			this.txtTypeName.Text = "";
			// 
			// btnColorSearch
			// 
			this.btnColorSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnColorSearch.ImageIndex = 11;
			this.btnColorSearch.ImageList = this.ilCardQuery;
			this.btnColorSearch.Location = new System.Drawing.Point(544, 16);
			this.btnColorSearch.Name = "btnColorSearch";
			this.btnColorSearch.Size = new System.Drawing.Size(24, 21);
			this.btnColorSearch.TabIndex = 58;
			this.btnColorSearch.Click += new System.EventHandler(this.btnColorSearch_Click);
			// 
			// txtColorName
			// 
			this.txtColorName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtColorName.Location = new System.Drawing.Point(448, 16);
			this.txtColorName.Name = "txtColorName";
			this.txtColorName.TabIndex = 57;
			this.txtColorName.Text = "";
			// 
			// btnProductSearch
			// 
			this.btnProductSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnProductSearch.ImageIndex = 11;
			this.btnProductSearch.ImageList = this.ilCardQuery;
			this.btnProductSearch.Location = new System.Drawing.Point(352, 16);
			this.btnProductSearch.Name = "btnProductSearch";
			this.btnProductSearch.Size = new System.Drawing.Size(24, 21);
			this.btnProductSearch.TabIndex = 56;
			this.btnProductSearch.Click += new System.EventHandler(this.btnProductSearch_Click);
			// 
			// txtProductName
			// 
			this.txtProductName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProductName.Location = new System.Drawing.Point(256, 16);
			this.txtProductName.Name = "txtProductName";
			this.txtProductName.TabIndex = 55;
			this.txtProductName.Text = "";
			// 
			// chkDateIgnore
			// 
			this.chkDateIgnore.Checked = true;
			this.chkDateIgnore.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDateIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDateIgnore.Location = new System.Drawing.Point(696, 48);
			this.chkDateIgnore.Name = "chkDateIgnore";
			this.chkDateIgnore.Size = new System.Drawing.Size(72, 24);
			this.chkDateIgnore.TabIndex = 54;
			this.chkDateIgnore.Text = "日期忽略";
			// 
			// dtpStartDate1
			// 
			this.dtpStartDate1.Location = new System.Drawing.Point(448, 48);
			this.dtpStartDate1.Name = "dtpStartDate1";
			this.dtpStartDate1.Size = new System.Drawing.Size(112, 21);
			this.dtpStartDate1.TabIndex = 53;
			// 
			// lblStartDate
			// 
			this.lblStartDate.Location = new System.Drawing.Point(392, 51);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.TabIndex = 52;
			this.lblStartDate.Text = "出厂日期";
			// 
			// txtEnginId
			// 
			this.txtEnginId.BackColor = System.Drawing.Color.White;
			this.txtEnginId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEnginId.Location = new System.Drawing.Point(256, 48);
			this.txtEnginId.MaxLength = 50;
			this.txtEnginId.Name = "txtEnginId";
			this.txtEnginId.Size = new System.Drawing.Size(120, 21);
			this.txtEnginId.TabIndex = 51;
			this.txtEnginId.Text = "";
			// 
			// lblEnginId
			// 
			this.lblEnginId.Location = new System.Drawing.Point(200, 51);
			this.lblEnginId.Name = "lblEnginId";
			this.lblEnginId.Size = new System.Drawing.Size(72, 16);
			this.lblEnginId.TabIndex = 50;
			this.lblEnginId.Text = "电机编号";
			// 
			// txtFrameId
			// 
			this.txtFrameId.BackColor = System.Drawing.Color.White;
			this.txtFrameId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFrameId.Location = new System.Drawing.Point(64, 48);
			this.txtFrameId.MaxLength = 50;
			this.txtFrameId.Name = "txtFrameId";
			this.txtFrameId.Size = new System.Drawing.Size(120, 21);
			this.txtFrameId.TabIndex = 49;
			this.txtFrameId.Text = "";
			// 
			// lblFrameId
			// 
			this.lblFrameId.Location = new System.Drawing.Point(8, 51);
			this.lblFrameId.Name = "lblFrameId";
			this.lblFrameId.Size = new System.Drawing.Size(72, 16);
			this.lblFrameId.TabIndex = 48;
			this.lblFrameId.Text = "车架编号";
			// 
			// lblTypeName
			// 
			this.lblTypeName.Location = new System.Drawing.Point(584, 19);
			this.lblTypeName.Name = "lblTypeName";
			this.lblTypeName.TabIndex = 46;
			this.lblTypeName.Text = "车架规格";
			// 
			// lblColorName
			// 
			this.lblColorName.Location = new System.Drawing.Point(392, 19);
			this.lblColorName.Name = "lblColorName";
			this.lblColorName.Size = new System.Drawing.Size(112, 23);
			this.lblColorName.TabIndex = 43;
			this.lblColorName.Text = "产品颜色";
			// 
			// lblProductName
			// 
			this.lblProductName.Location = new System.Drawing.Point(200, 19);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.TabIndex = 41;
			this.lblProductName.Text = "产品型号";
			// 
			// txtCardId
			// 
			this.txtCardId.BackColor = System.Drawing.Color.White;
			this.txtCardId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCardId.Location = new System.Drawing.Point(64, 16);
			this.txtCardId.MaxLength = 13;
			this.txtCardId.Name = "txtCardId";
			this.txtCardId.Size = new System.Drawing.Size(120, 21);
			this.txtCardId.TabIndex = 40;
			this.txtCardId.Text = "";
			// 
			// lblCardId
			// 
			this.lblCardId.Location = new System.Drawing.Point(8, 19);
			this.lblCardId.Name = "lblCardId";
			this.lblCardId.Size = new System.Drawing.Size(72, 16);
			this.lblCardId.TabIndex = 4;
			this.lblCardId.Text = "出厂编号";
			// 
			// lblTo
			// 
			this.lblTo.Location = new System.Drawing.Point(560, 51);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(24, 23);
			this.lblTo.TabIndex = 62;
			this.lblTo.Text = "至";
			// 
			// dgCardQuery
			// 
			this.dgCardQuery.BackgroundColor = System.Drawing.Color.Ivory;
			this.dgCardQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgCardQuery.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgCardQuery.CaptionFont = new System.Drawing.Font("华文新魏", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.dgCardQuery.CaptionForeColor = System.Drawing.Color.Black;
			this.dgCardQuery.CaptionText = "                                                            合格证列表";
			this.dgCardQuery.DataMember = "";
			this.dgCardQuery.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgCardQuery.Location = new System.Drawing.Point(8, 136);
			this.dgCardQuery.Name = "dgCardQuery";
			this.dgCardQuery.Size = new System.Drawing.Size(776, 336);
			this.dgCardQuery.TabIndex = 9;
			this.dgCardQuery.DoubleClick += new System.EventHandler(this.dgCardQuery_DoubleClick);
			this.dgCardQuery.CurrentCellChanged += new System.EventHandler(this.dgCardQuery_CurrentCellChanged);
			// 
			// txtNavigation
			// 
			this.txtNavigation.BackColor = System.Drawing.Color.Ivory;
			this.txtNavigation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNavigation.Location = new System.Drawing.Point(664, 480);
			this.txtNavigation.Name = "txtNavigation";
			this.txtNavigation.ReadOnly = true;
			this.txtNavigation.Size = new System.Drawing.Size(120, 21);
			this.txtNavigation.TabIndex = 16;
			this.txtNavigation.Text = "";
			this.txtNavigation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblNavigation
			// 
			this.lblNavigation.Location = new System.Drawing.Point(608, 483);
			this.lblNavigation.Name = "lblNavigation";
			this.lblNavigation.Size = new System.Drawing.Size(56, 13);
			this.lblNavigation.TabIndex = 17;
			this.lblNavigation.Text = "记录导航";
			// 
			// btnHidden
			// 
			this.btnHidden.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnHidden.Location = new System.Drawing.Point(56, 480);
			this.btnHidden.Name = "btnHidden";
			this.btnHidden.Size = new System.Drawing.Size(0, 0);
			this.btnHidden.TabIndex = 18;
			this.btnHidden.Text = "查询";
			this.btnHidden.Click += new System.EventHandler(this.btnHidden_Click);
			// 
			// frmCardQuery
			// 
			this.AcceptButton = this.btnHidden;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(788, 508);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnHidden,
																		  this.lblNavigation,
																		  this.txtNavigation,
																		  this.dgCardQuery,
																		  this.gbQuery,
																		  this.tbCardQuery});
			this.Name = "frmCardQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "合格证查询";
			this.Load += new System.EventHandler(this.frmCardQuery_Load);
			this.gbQuery.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgCardQuery)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region 窗口工具条按钮单击事件处理过程
        /// <summary>
        /// Every toolbar click arrives here. All cases except Exit wrap their work in try/catch and
        /// show any failure in a message box.
        /// </summary>
        private void tbCardQuery_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Toolbar buttons are dispatched by their position in tbCardQuery.Buttons, not by Tag.
            // The positions are: 0 Search, 1 ReSearch, 2 First, 3 Previous, 4 Next, 5 Last, 6
            // Print, 7 Exit. Reordering the AddRange list in InitializeComponent changes what
            // every case here does, and UnableButton, EnableButton and the Buttons[0] checks
            // depend on the same positions.
            switch(tbCardQuery.Buttons.IndexOf(e.Button))
            {
                // Search. Each string parameter ends up equal to its box's text, so an empty box
                // reaches GetCards as "".
                case 0:
                    string iCardId = "";
                    string iProductName = "";
                    string iColorName = "";
                    string iTypeName = "";
                    string iFrameId = "";
                    string iEnginId = "";
                    // These starting values are always overwritten from the pickers further down.
                    DateTime iStartDate1 = DateTime.Now;
                    DateTime iStartDate2 = DateTime.Now;
                    if(txtCardId.Text != "")
                        iCardId = txtCardId.Text;
                    if(txtProductName.Text != "")
                        iProductName = txtProductName.Text;
                    if(txtColorName.Text != "")
                        iColorName = txtColorName.Text;
                    if(txtTypeName.Text != "")
                        iTypeName = txtTypeName.Text;
                    if(txtFrameId.Text != "")
                        iFrameId = txtFrameId.Text;
                    if(txtEnginId.Text != "")
                        iEnginId = txtEnginId.Text;
                    // Example for the range: a start pick of day D at 09:00 and an end pick of day
                    // E at 14:30 pass as D 09:00 and (E+1) 14:30.
                    iStartDate1 = dtpStartDate1.Value;
                    // The upper bound is moved one day past the picked end value before being
                    // passed to GetCards. Both picker values keep the time of day they hold.
                    iStartDate2 = dtpStartDate2.Value.AddDays(1);
                    // Only the GetCards call is guarded here. Table access has its own try further
                    // down.
                    try
                    {
                        // The ignore flag goes along with the dates. It starts checked and
                        // ClearText re-checks it, so the dates are passed but the flag stays set
                        // until the user unchecks it.
                        cards = card.GetCards(iCardId, iProductName, iColorName, iTypeName, iFrameId, iEnginId, 
                            iStartDate1, iStartDate2, chkDateIgnore.Checked);
                    }
                    catch(Exception ex)
                    {
                        // The exception text is appended to the fixed message so the cause can be
                        // seen.
                        MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ex.Message, "错误", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // UnableButton turns off buttons 1 to 6 and this line turns off Search, so
                        // after a failure only Exit remains usable.
                        this.UnableButton();
                        this.tbCardQuery.Buttons[0].Enabled = false;
                        // Leaves the whole switch, skipping the null and row-count checks below.
                        break;
                    }
                    // A null DataSet gets the same lock-down as an exception. Only Exit stays
                    // usable until the form is reopened.
                    if(cards == null)
                    {
                        MessageBox.Show("数据库出现错误，请与数据库管理员联系！", "错误", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.UnableButton();
                        this.tbCardQuery.Buttons[0].Enabled = false;
                    }
                    else
                    {
                        // If the returned DataSet has no "Elririo_Cards" table, the Tables indexer
                        // yields null and .Rows throws, which lands in the catch below.
                        try
                        {
                            // A table with zero rows is reported as no data, and the criteria are
                            // reset for a fresh entry.
                            cardsCount = cards.Tables["Elririo_Cards"].Rows.Count;
                            // Zero rows leaves every button as it was. Search stays enabled, so
                            // the user can edit and retry at once.
                            if(cardsCount == 0)
                            {
                                MessageBox.Show("查无资料!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // ClearText also puts both pickers back to now and re-checks the
                                // ignore box.
                                ClearText();
                                txtCardId.Focus();
                            }
                            else
                            {
                                // A fresh view is built on each success. Grid sorting acts on this
                                // view and leaves the table's row order unchanged.
                                dv = new DataView(cards.Tables["Elririo_Cards"]);
                                // Binding goes through the view, so the column styles keyed on
                                // "Elririo_Cards" apply because the view's table has that name.
                                dgCardQuery.DataSource = dv;
                                // Edits in the grid are blocked, so the table keeps what GetCards
                                // returned until the next search or ReSearch.
                                dgCardQuery.ReadOnly = true;
                                // Same value as cardsCount. This one drives the navigator.
                                recordCount = cards.Tables["Elririo_Cards"].Rows.Count;
                                // The navigator starts at 1 of N. Later moves update it through
                                // dgCardQuery_CurrentCellChanged.
                                UpdateNavigator(1, recordCount);
                                // Turns on ReSearch through Print. Together with the next line,
                                // this gives the "results shown" state.
                                EnableButton();
                                // Search stays disabled while results are shown. ReSearch is the
                                // way back to a new query.
                                tbCardQuery.Buttons[0].Enabled = false;
                            }
                        }
                        catch(Exception ex)
                        {
                            MessageBox.Show("数据库出现错误，请与数据库管理员联系！" + ex.Message, "错误", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            UnableButton();
                            tbCardQuery.Buttons[0].Enabled = false;
                            // Leaves the switch just as the break after the else block would.
                            break;
                        }
                    }
                    break;
                // ReSearch returns the form to its ready state: criteria cleared, result emptied,
                // only Search and Exit enabled.
                case 1:
                    try
                    {
                        ClearText();
                        txtNavigation.Text = "";
                        // Clears the DataSet the grid is viewing through dv, so the grid empties
                        // without rebinding. If no query has succeeded, cards is null and the
                        // exception is shown by the catch below.
                        cards.Clear();
                        // Repaints the grid so the emptied rows disappear at once.
                        dgCardQuery.Refresh();
                        // Search is re-enabled after the other buttons are turned off, so Enter
                        // works again through btnHidden.
                        UnableButton();
                        tbCardQuery.Buttons[0].Enabled = true;
                    }
                    catch(Exception ex)
                    {
                        // The error shown here can come from ClearText, the null result or
                        // Refresh.
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                // First. Example: with the cursor on row 25, column 3, it moves to row 0, column
                // 3.
                case 2:
                    try
                    {
                        // First and Last keep the current column. With no rows bound, setting
                        // CurrentCell throws and the message box shows the error.
                        dgCardQuery.CurrentCell = new DataGridCell(0, dgCardQuery.CurrentCell.ColumnNumber);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The First, Previous, Next and Last moves all change CurrentCell, which
                    // raises CurrentCellChanged and refreshes the navigator.
                    break;
                case 3:
                    try
                    {
                        // Above the first 17 rows, Previous stops at row 0 instead of going
                        // negative. From row 20 it goes to row 3, and from row 10 to row 0.
                        if(dgCardQuery.CurrentCell.RowNumber < pageSize)
                            dgCardQuery.CurrentCell = new DataGridCell(0, dgCardQuery.CurrentCell.ColumnNumber);
                        else
                            dgCardQuery.CurrentCell = new DataGridCell(dgCardQuery.CurrentCell.RowNumber - pageSize, 
                                dgCardQuery.CurrentCell.ColumnNumber);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                // Next. Example with 10 rows and the cursor on row 2: the first step is skipped
                // because 10 < 17, then 10 - 1 - 2 = 7 <= 17, so it lands on row 9.
                case 4:
                    try
                    {
                        // In the first page, with at least 17 rows loaded, the cursor first jumps
                        // to row 16.
                        if(dgCardQuery.CurrentCell.RowNumber < pageSize && cards.Tables["Elririo_Cards"].Rows.Count >= pageSize)
                            dgCardQuery.CurrentCell = new DataGridCell(pageSize - 1, dgCardQuery.CurrentCell.ColumnNumber);
                        // This check reads CurrentCell after the assignment above, so both moves
                        // can apply on one click. With 40 rows and the cursor on row 0, the first
                        // step goes to row 16 and this step goes to row 33. When 17 or fewer rows
                        // lie below the current one, it lands on the last row instead.
                        if(cards.Tables["Elririo_Cards"].Rows.Count - 1 - dgCardQuery.CurrentCell.RowNumber <= pageSize)
                            dgCardQuery.CurrentCell = new DataGridCell(cards.Tables["Elririo_Cards"].Rows.Count - 1, 
                                dgCardQuery.CurrentCell.ColumnNumber);
                        else
                            dgCardQuery.CurrentCell = new DataGridCell(dgCardQuery.CurrentCell.RowNumber + pageSize, 
                                dgCardQuery.CurrentCell.ColumnNumber);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                // Last. Example: with 40 rows it moves to row 39 in the current column. If cards
                // is null, the exception is shown.
                case 5:
                    try
                    {
                        // Last uses the table's row count, which equals the grid's row count
                        // because dv has no filter.
                        dgCardQuery.CurrentCell = new DataGridCell(cards.Tables["Elririo_Cards"].Rows.Count - 1, 
                            dgCardQuery.CurrentCell.ColumnNumber);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                // Print. The working directory is captured so the finally block can restore it.
                // The relative report paths below resolve against this directory.
                case 6:
                    //定义当前目录
                    string currentPath = Directory.GetCurrentDirectory();
                    try
                    {
                        // An empty path means no report file was found, and no report form is
                        // opened in that case.
                        string iReportPath = "";
                        // The file is tried beside the working directory first, then two folders
                        // up.
                        if (File.Exists(@"CrystalReport/crtCardQuery.rpt"))
                            iReportPath = @"CrystalReport/crtCardQuery.rpt";
                        else if (File.Exists(@"../../CrystalReport/crtCardQuery.rpt"))
                            iReportPath = @"../../CrystalReport/crtCardQuery.rpt";
                        else
                        {
                            // Because of this break, nothing after the lookup runs when the file
                            // is missing.
                            iReportPath = "";
                            MessageBox.Show("报表文件找不到", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // This break still runs the finally block, so the directory is
                            // restored.
                            break;
                        }
                        // Checked after the report file lookup, so a missing file is reported even
                        // before any query.
                        if(cards == null)
                        {
                            // Print is disabled until a query succeeds, so this branch is reached
                            // only if the button state and cards disagree.
                            MessageBox.Show("请先查询数据！", "提示", 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                        // The report gets the whole cards DataSet, not the grid's DataView, so
                        // sorting done in the grid does not carry into the printout.
                        frmCrystalReport fcrReport = new frmCrystalReport(cards, iReportPath, 
                            assist.CompanyReportHeader + "合格证列表");
                        // Shown modally, so this handler waits until the report window closes.
                        fcrReport.ShowDialog();
                        // Forms shown with ShowDialog are not disposed when closed, so disposal is
                        // done here.
                        fcrReport.Dispose();
                    }
                    catch(Exception ex)
                    {
                        // Failures from the report form, including loading the .rpt file, end up
                        // here.
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs on every exit from the try, including the two breaks above.
                        Directory.SetCurrentDirectory(currentPath);
                    }
                    break;
                // Exit has no try/catch. A failure in EnableMenu leaves the form open.
                case 7:
                    // ControlBox is off, so this button is the only way to close the form. The
                    // main menu disabled in Load is re-enabled here before closing.
                    ClientAssist.EnableMenu(this.MdiParent);
                    // Closing here goes through the normal form close, so Dispose runs afterwards.
                    this.Close();
                    break;
            }
        }
        #endregion

        #region 窗口重载装入事件处理过程
        /// <summary>
        /// Runs once when the form first shows. It sets the initial button state and decides
        /// whether column styles are installed.
        /// </summary>
        private void frmCardQuery_Load(object sender, System.EventArgs e)
        {
            // The main menu stays disabled for as long as this form is open. Exit turns it back
            // on.
            ClientAssist.UnableMenu(this.MdiParent);
            //禁用菜单栏上所有菜单项
            try
            {
                // The three fetches run in order. If one throws, the fields assigned before it
                // keep their sets, so some pickers can still open after a load failure.
                products = product.GetProducts();
                colors = color.GetColors();
                types = type.GetTypes();
            }
            catch(Exception ex)
            {
                MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ex.Message, "错误", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Same lock-down as a failed search: only Exit stays enabled.
                this.UnableButton();
                this.tbCardQuery.Buttons[0].Enabled = false;
                // Returns before CreateStyles, so the grid keeps no column styles if results ever
                // bind.
                return;
            }
            // Any one lookup set missing leaves only Exit usable, and no table style is created.
            if(products == null || types == null || colors == null)
            {
                // A null set is reported as a database error, and Search is disabled so no query
                // can run.
                MessageBox.Show("数据库出现错误，请与数据库管理员联系！", "错误", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.UnableButton();
                this.tbCardQuery.Buttons[0].Enabled = false;
            }
            else
            {
                // On success, only Search and Exit remain enabled until a query returns rows.
                this.UnableButton();
                // Called only here, once per form. If it were called again, a second style with
                // the same mapping name would be added to TableStyles.
                CreateStyles(dgCardQuery);
            }
        }
        #endregion

        #region 自定义函数CreateStyles(DataGrid dg)
        /// <summary>
        /// Builds the one table style for the grid. Its MappingName and every column MappingName
        /// must match the table and column names GetCards returns, or the style or that column does
        /// not show.
        /// </summary>
        private void CreateStyles(DataGrid dg)
        {
            // Once this style applies, only the nine columns added below appear. Any other columns
            // in the result stay hidden in the grid.
            DataGridTableStyle ts = new DataGridTableStyle();
            //设置DATAGRID的主标签TABLESTYLE,指明相应的数据源表名
            ts.MappingName="Elririo_Cards";
            //设置DATAGRID的HEADER栏的背景色
            ts.HeaderBackColor = Color.Ivory;
            //设置DATAGRID各列的标题与属性
            DataGridTextBoxColumn cardIdCol = new DataGridTextBoxColumn();
            cardIdCol.HeaderText = "出厂编号"; 
            cardIdCol.MappingName = "CardId"; 
            // Widths are in pixels. The nine widths add up to 733, against a grid 776 pixels wide.
            cardIdCol.Width = 90; 
            // An empty NullText shows DBNull cells as blank instead of the grid's default
            // "(null)".
            cardIdCol.NullText = ""; 
            cardIdCol.Alignment = HorizontalAlignment.Left; 
            DataGridTextBoxColumn productNameCol = new DataGridTextBoxColumn();
            productNameCol.HeaderText = "产品型号"; 
            productNameCol.MappingName = "ProductName"; 
            productNameCol.Width = 90; 
            productNameCol.NullText = ""; 
            productNameCol.Alignment = HorizontalAlignment.Left; 
            DataGridTextBoxColumn colorNameCol = new DataGridTextBoxColumn();
            colorNameCol.HeaderText = "产品颜色"; 
            colorNameCol.MappingName = "ColorName"; 
            colorNameCol.Width = 80; 
            colorNameCol.NullText = ""; 
            colorNameCol.Alignment = HorizontalAlignment.Left; 
            DataGridTextBoxColumn typeNameCol = new DataGridTextBoxColumn();
            typeNameCol.HeaderText = "车架规格"; 
            typeNameCol.MappingName = "TypeName";
            typeNameCol.Width = 80;
            typeNameCol.NullText = "";
            typeNameCol.Alignment = HorizontalAlignment.Left;
            DataGridTextBoxColumn empNameCol = new DataGridTextBoxColumn();
            empNameCol.HeaderText = "制表人";
            // EmployeeName appears only in the grid. No search criterion uses it.
            empNameCol.MappingName = "EmployeeName"; 
            empNameCol.Width = 45; 
            empNameCol.NullText = ""; 
            empNameCol.Alignment = HorizontalAlignment.Center; 
            DataGridTextBoxColumn frameIdCol = new DataGridTextBoxColumn();
            frameIdCol.HeaderText = "车架编号";
            frameIdCol.MappingName = "FrameId";
            frameIdCol.Width = 80; 
            frameIdCol.NullText = ""; 
            frameIdCol.Alignment = HorizontalAlignment.Left; 
            DataGridTextBoxColumn enginIdCol = new DataGridTextBoxColumn();
            enginIdCol.HeaderText = "电机编号";
            enginIdCol.MappingName = "EnginId";
            enginIdCol.Width = 80;
            enginIdCol.NullText = "";
            enginIdCol.Alignment = HorizontalAlignment.Left;
            DataGridTextBoxColumn startDateCol = new DataGridTextBoxColumn();
            startDateCol.HeaderText = "出厂日期";
            startDateCol.MappingName = "StartDate"; 
            startDateCol.Width = 64; 
            startDateCol.NullText = ""; 
            // Dates are centred in a 64-pixel column, which suits the short format set below.
            startDateCol.Alignment = HorizontalAlignment.Center; 
            // Shows two-digit years only. The full date stays in the row passed to the detail
            // form.
            startDateCol.Format = "yy-MM-dd"; 
            // Remark gets the widest column at 124 pixels because it is last and fills most of the
            // space left.
            DataGridTextBoxColumn remarkCol = new DataGridTextBoxColumn();
            remarkCol.HeaderText = "备注信息";
            remarkCol.MappingName = "Remark"; 
            remarkCol.Width = 124; 
            remarkCol.NullText = ""; 
            remarkCol.Alignment = HorizontalAlignment.Left; 
            //设置DATAGRID的样式的GRIDCOLUMN
            ts.GridColumnStyles.AddRange(new DataGridColumnStyle[] {cardIdCol, productNameCol, colorNameCol, 
                typeNameCol, empNameCol, frameIdCol, enginIdCol, startDateCol, remarkCol});
              
            //添加设置好的DATAGRID的STYLE
            dg.TableStyles.Add(ts);
        }
        #endregion

        #region 自定义函数UnableButton()
        /// <summary>
        /// Leaves Search (0) and Exit (7) untouched. Callers set Search themselves.
        /// </summary>
        private void UnableButton()
        {
            // Together with the next five lines, turns off ReSearch, First, Previous, Next, Last
            // and Print, indexed by toolbar position as in the switch.
            this.tbCardQuery.Buttons[1].Enabled = false;
            this.tbCardQuery.Buttons[2].Enabled = false;
            this.tbCardQuery.Buttons[3].Enabled = false;
            this.tbCardQuery.Buttons[4].Enabled = false;
            this.tbCardQuery.Buttons[5].Enabled = false;
            this.tbCardQuery.Buttons[6].Enabled = false;
        }
        #endregion

        #region 自定义函数EnableButton()
        /// <summary>
        /// Search is left as is. Callers disable it right after.
        /// </summary>
        private void EnableButton()
        {
            // Together with the next five lines, turns on the same six buttons that UnableButton
            // turns off. Only a search that returns rows calls it.
            this.tbCardQuery.Buttons[1].Enabled = true;
            this.tbCardQuery.Buttons[2].Enabled = true;
            this.tbCardQuery.Buttons[3].Enabled = true;
            this.tbCardQuery.Buttons[4].Enabled = true;
            this.tbCardQuery.Buttons[5].Enabled = true;
            this.tbCardQuery.Buttons[6].Enabled = true;
        }
        #endregion

        #region 自定义函数UpdateNavigator(int iPosition, int iRecordCount)
        /// <summary>
        /// Example: with the cursor on grid row 4 of 40, the caller passes 5 and 40, giving
        /// "第5/40张合格证".
        /// </summary>
        private void UpdateNavigator(int iPosition, int iRecordCount)
        {
            // Position is 1-based, so the caller adds 1 to the grid's 0-based row number.
            txtNavigation.Text = "第" + iPosition + "/" + iRecordCount + "张合格证";
        }
        #endregion

        #region 自定义事件处理过程
        /// <summary>
        /// Fires on every cell move, whether from the mouse, the keyboard or the toolbar moves.
        /// </summary>
        private void dgCardQuery_CurrentCellChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Buttons[0] disabled with Buttons[1] enabled is the state meaning results are on
                // screen. Only in that state is the navigator text refreshed. After a failed
                // query, Search is also disabled but ReSearch is off, so no update happens.
                if(!tbCardQuery.Buttons[0].Enabled)
                    if(tbCardQuery.Buttons[1].Enabled)
                        UpdateNavigator(dgCardQuery.CurrentCell.RowNumber + 1, recordCount);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets all criteria to their starting state, with dates ignored.
        /// </summary>
        private void ClearText()
        {
            // Clears every free-text and picked criterion. The picker hand-off fields are not
            // touched here, because they are reset after each dialog.
            this.txtCardId.Text = "";
            this.txtProductName.Text = "";
            this.txtColorName.Text = "";
            this.txtTypeName.Text = "";
            this.txtFrameId.Text = "";
            this.txtEnginId.Text = "";
            // DateTime.Now carries the current time of day, which is what later searches pass
            // unless the user changes it.
            this.dtpStartDate1.Value = DateTime.Now;
            this.dtpStartDate2.Value = DateTime.Now;
            // Re-checking makes a new search ignore dates again, whatever was chosen before.
            chkDateIgnore.Checked = true;
        }
        #endregion

        #region 打开合格证工具条的查询产品型号的窗口
        /// <summary>
        /// Opens the model picker over the Elririo_Products table. The result comes back through
        /// the static productName.
        /// </summary>
        private void btnProductSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(products != null)
                {
                    // Only the table is passed, not the whole DataSet.
                    frmCardInputProduct fipProduct = 
                        new frmCardInputProduct(products.Tables["Elririo_Products"]);
                    // Modal, so productName is read only after the picker closes.
                    fipProduct.ShowDialog();
                    // A non-empty value is copied into the box and then reset, so the next opening
                    // starts from "". If the dialog leaves it empty, the box keeps its current
                    // text.
                    if(productName != "")
                    {
                        txtProductName.Text = productName;
                        productName = "";
                    }
                }
                else
                {
                    // Shown when the product set failed to load in Load.
                    MessageBox.Show("暂无数据可以添加！", "提示", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 打开合格证工具条的查询产品颜色的窗口
        /// <summary>
        /// Colour picker, same pattern as the product picker but over the Elririo_Colors table.
        /// </summary>
        private void btnColorSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(colors != null)
                {
                    // The Elririo_Colors table from the lookup set is the picker's only input.
                    frmCardInputColor ficColor = new frmCardInputColor(colors.Tables["Elririo_Colors"]);
                    ficColor.ShowDialog();
                    // Same hand-off as the product picker, through the static colorName.
                    if(colorName != "")
                    {
                        txtColorName.Text = colorName;
                        colorName = "";
                    }
                }
                else
                {
                    MessageBox.Show("暂无数据可以添加！", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 打开合格证工具条的查询产品类型的窗口
        /// <summary>
        /// Frame-spec picker, same pattern over the Elririo_Types table.
        /// </summary>
        private void btnTypeSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(types != null)
                {
                    // The Elririo_Types table from the lookup set is the picker's only input.
                    frmCardInputType fitType = new frmCardInputType(types.Tables["Elririo_Types"]);
                    fitType.ShowDialog();
                    // Same hand-off as the product picker, through the static typeName.
                    if(typeName != "")
                    {
                        txtTypeName.Text = typeName;
                        typeName = "";
                    }
                }
                else
                {
                    MessageBox.Show("暂无数据可以添加！", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 打开合格证详细资料窗口
        /// <summary>
        /// Opens the detail form for the row under the cursor. Does nothing before a query has run.
        /// </summary>
        private void dgCardQuery_DoubleClick(object sender, System.EventArgs e)
        {
            // Any failure is shown, for example reading the current cell when nothing is bound.
            try
            {
                // cards can be non-null but empty after ReSearch. The loop below then finds no row
                // and nothing opens.
                if(cards != null)
                {
                    // Column 0 is CardId only because cardIdCol is the first style added in
                    // CreateStyles. The row is then searched by CardId in the table rather than
                    // taken by index, because the grid's row number need not match the table's row
                    // order. If CardIds repeat, the first match opens.
                    string iCardId = dgCardQuery[dgCardQuery.CurrentCell.RowNumber, 0].ToString();
                    // Linear scan of the table. Example: with 500 rows and the match at index 320,
                    // it does 321 comparisons.
                    for(int i=0; i<cards.Tables["Elririo_Cards"].Rows.Count;i++)
                    {
                        DataRow dr;
                        dr = cards.Tables["Elririo_Cards"].Rows[i];
                        // Both sides are compared as strings, so the match works whatever the
                        // CardId column's data type is.
                        if(dr["CardId"].ToString() == iCardId)
                        {
                            // The DataRow reference itself is passed, so the detail form works on
                            // the row held in cards.
                            frmCardQueryDetail fcqdDetail = new frmCardQueryDetail(dr, assist);
                            fcqdDetail.ShowDialog(); 
                            fcqdDetail.Dispose();
                            // Stops after the first match, so only one detail form opens per
                            // double-click.
                            break;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 用不可见的按钮响应回车操作
        /// <summary>
        /// This button is the form's AcceptButton and is sized 0×0, so pressing Enter runs a
        /// search. It repeats the Search case of the toolbar handler and must be kept in step with
        /// it. It only acts while Search is enabled, so Enter does nothing once results are shown.
        /// </summary>
        private void btnHidden_Click(object sender, System.EventArgs e)
        {
            // Search disabled covers both the results-shown state and the locked state after a
            // failure, so Enter does nothing in either.
            if(tbCardQuery.Buttons[0].Enabled)
            {
                string iCardId = "";
                string iProductName = "";
                string iColorName = "";
                string iTypeName = "";
                string iFrameId = "";
                string iEnginId = "";
                DateTime iStartDate1 = DateTime.Now;
                DateTime iStartDate2 = DateTime.Now;
                if(txtCardId.Text != "")
                    iCardId = txtCardId.Text;
                if(txtProductName.Text != "")
                    iProductName = txtProductName.Text;
                if(txtColorName.Text != "")
                    iColorName = txtColorName.Text;
                if(txtTypeName.Text != "")
                    iTypeName = txtTypeName.Text;
                if(txtFrameId.Text != "")
                    iFrameId = txtFrameId.Text;
                if(txtEnginId.Text != "")
                    iEnginId = txtEnginId.Text;
                iStartDate1 = dtpStartDate1.Value;
                // Same one-day extension of the upper bound as the toolbar Search.
                iStartDate2 = dtpStartDate2.Value.AddDays(1);
                try
                {
                    // Same call and arguments as the toolbar Search, including the ignore flag.
                    cards = card.GetCards(iCardId, iProductName, iColorName, iTypeName, iFrameId, iEnginId, 
                        iStartDate1, iStartDate2, chkDateIgnore.Checked);
                }
                catch(Exception ex)
                {
                    MessageBox.Show("出现不可预知的错误，可能是网络不通或服务器忙！" + ex.Message, "错误", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.UnableButton();
                    this.tbCardQuery.Buttons[0].Enabled = false;
                    // Returns rather than breaks. After this, only Exit stays enabled, as in the
                    // toolbar path.
                    return;
                }
                // A null result locks the form just as in the toolbar path.
                if(cards == null)
                {
                    MessageBox.Show("数据库出现错误，请与数据库管理员联系！", "错误", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.UnableButton();
                    this.tbCardQuery.Buttons[0].Enabled = false;
                }
                else
                {
                    // Guards the table access, as the toolbar path does.
                    try
                    {
                        cardsCount = cards.Tables["Elririo_Cards"].Rows.Count;
                        if(cardsCount == 0)
                        {
                            MessageBox.Show("查无资料!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // No rows: criteria are reset and focus goes back to the first box,
                            // while Search stays enabled for another try.
                            ClearText();
                            txtCardId.Focus();
                        }
                        else
                        {
                            // Each success rebinds the grid through a new view, so later moves and
                            // sorts act on this result.
                            dv = new DataView(cards.Tables["Elririo_Cards"]);
                            dgCardQuery.DataSource = dv;
                            dgCardQuery.ReadOnly = true;
                            recordCount = cards.Tables["Elririo_Cards"].Rows.Count;
                            // Navigator starts at 1 of N, as in the toolbar path.
                            UpdateNavigator(1, recordCount);
                            EnableButton();
                            // Disabling Search after EnableButton gives the "results shown" state,
                            // so further Enter presses do nothing until ReSearch.
                            tbCardQuery.Buttons[0].Enabled = false;
                        }
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show("数据库出现错误，请与数据库管理员联系！" + ex.Message, "错误", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        UnableButton();
                        // Locks the form as in the other failure paths. The method then ends,
                        // since nothing follows this catch.
                        tbCardQuery.Buttons[0].Enabled = false;
                    }
                }
            }
        }
		#endregion
    }
}
