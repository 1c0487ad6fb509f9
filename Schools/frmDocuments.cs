/*
 * Shows a list of documents in a DevExpress banded grid, loaded through Manager.Instance either
 * for every school or for one school. The Load handler binds the list and sets the first band's
 * caption. The toolbar and context-menu handlers open modal dialogs or call Manager directly.
 * FocusedRowChanged keeps _documentID and _currentDocument in step with the focused row. Edit,
 * single delete, hide and open act on that document, while multi-row delete walks the grid's
 * selected row handles. The add, edit, delete, import, group-delete, hide and open actions each
 * end with a full DataBind.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUANODEX.BusinessLayer.Core;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;


namespace Schools
{
	public class frmDocuments : System.Windows.Forms.Form
	{
        
		/// <summary>
		/// This list is bound to the grid, and every DataBind replaces it. Row lookups for editing
		/// and deleting go through it.
		/// </summary>
		private List<Document> _ds;
		/// <summary>
		/// ID of the focused row, or 0 when no data row has focus. FindDocumentByID compares
		/// against it.
		/// </summary>
		private int _documentID;
		/// <summary>
		/// The Document from _ds that matches the focused row, or null. Edit, single delete, hide
		/// and open check it before acting.
		/// </summary>
		private Document _currentDocument;
       

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton mnuAdd;
		private System.Windows.Forms.ToolStripButton mnuEdit;
		private System.Windows.Forms.ToolStripButton mnuDelete;
		private System.Windows.Forms.ToolStripButton mnuExit;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn ID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocumentID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocumentTypeID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn FirstName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn LastName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn FatherName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn YearBorn;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn YearComplete;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DateIssue;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Series;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocNumber;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocumentTypeName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DateCreated;
		private ToolStripDropDownButton nmuServices;
		private ToolStripMenuItem mnuImport;
		private ToolStripMenuItem mnuExport;
		private ToolStripDropDownButton reports;
		private ToolStripMenuItem mnuDbl;
		private ToolStripMenuItem mnuProtocol;
		private BandedGridColumn NDoc;
        private BandedGridColumn RajonName;
        private BandedGridColumn CuratorName;
        private ToolStripMenuItem mnuDelGroup;
        private BandedGridColumn IdNumber;
        private doubleDocReport report;
        private protocolReport protocol;
        /// <summary>
        /// Search key read by the FindDocument predicate: series, document type ID, the ID to
        /// exclude, and document number.
        /// </summary>
        private string ser;
        private int docType;
        private int docID;
        private string docNum;
        private ContextMenuStrip mnuRightClick;
        private ToolStripMenuItem mnuHide;
        private ToolStripMenuItem mnuOpen;
        private BandedGridColumn IsHidden;
        /// <summary>
        /// School filter for DataBind. Only the int constructor sets it, so it otherwise stays 0.
        /// </summary>
        private int _schoolId;
      

        /// <summary>
        /// A schoolId of 0 has the same effect as the parameterless constructor.
        /// </summary>
        public frmDocuments(int schoolId)
        {
            this._schoolId = schoolId;
            // The field is stored before the controls are built, but it is read only later, when
            // Load calls DataBind.
            InitializeComponent();
        }

        public frmDocuments()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the context menu strip, and it is released only on an explicit
            // dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the right-click menu and the grid with two bands. OblName is a local
        /// column that takes part only in sorting and grouping. GroupCount = 4 makes the first four
        /// SortInfo entries (OblName, RajonName, CuratorName, SchoolName) group levels, and each
        /// group's summary counts DocumentID values. A format condition paints every row whose
        /// IsHidden equals true in red strikeout. Multi-select is on, the grid is read-only, and
        /// events for focus, header menu, selection and filter dialog are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn OblName;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocuments));
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.IsHidden = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.mnuAdd = new System.Windows.Forms.ToolStripButton();
            this.mnuEdit = new System.Windows.Forms.ToolStripButton();
            this.mnuDelete = new System.Windows.Forms.ToolStripButton();
            this.reports = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuDbl = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProtocol = new System.Windows.Forms.ToolStripMenuItem();
            this.nmuServices = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.mnuRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuHide = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.LastName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.FirstName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.DocumentID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.FatherName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.YearBorn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.SchoolName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.DocumentTypeName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Series = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.DocNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.YearComplete = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.DateIssue = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.DateCreated = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.IdNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.ID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.DocumentTypeID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.SchoolID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.NDoc = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.RajonName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.CuratorName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            OblName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.mnuRightClick.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // OblName
            // 
            OblName.Caption = "Область";
            OblName.FieldName = "OblName";
            OblName.Name = "OblName";
            OblName.Visible = true;
            // 
            // IsHidden
            // 
            this.IsHidden.Caption = "IsHidden";
            this.IsHidden.FieldName = "IsHidden";
            this.IsHidden.Name = "IsHidden";
            this.IsHidden.Visible = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(742, 24);
            this.panel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAdd,
            this.mnuEdit,
            this.mnuDelete,
            this.reports,
            this.nmuServices,
            this.mnuExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(742, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // mnuAdd
            // 
            this.mnuAdd.Image = ((System.Drawing.Image)(resources.GetObject("mnuAdd.Image")));
            this.mnuAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuAdd.Name = "mnuAdd";
            this.mnuAdd.Size = new System.Drawing.Size(143, 22);
            this.mnuAdd.Text = "Создать новую запись";
            this.mnuAdd.ToolTipText = "Создать новую запись";
            this.mnuAdd.Click += new System.EventHandler(this.mnuAdd_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Image = ((System.Drawing.Image)(resources.GetObject("mnuEdit.Image")));
            this.mnuEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(106, 22);
            this.mnuEdit.Text = "Редактировать";
            this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnuDelete.Image")));
            this.mnuDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(71, 22);
            this.mnuDelete.Text = "Удалить";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // reports
            // 
            this.reports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.reports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDbl,
            this.mnuProtocol});
            this.reports.Image = ((System.Drawing.Image)(resources.GetObject("reports.Image")));
            this.reports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.reports.Name = "reports";
            this.reports.Size = new System.Drawing.Size(60, 22);
            this.reports.Text = "Отчеты";
            // 
            // mnuDbl
            // 
            this.mnuDbl.Name = "mnuDbl";
            this.mnuDbl.Size = new System.Drawing.Size(244, 22);
            this.mnuDbl.Text = "продублированные документы";
            this.mnuDbl.Click += new System.EventHandler(this.mnuDbl_Click);
            // 
            // mnuProtocol
            // 
            this.mnuProtocol.Name = "mnuProtocol";
            this.mnuProtocol.Size = new System.Drawing.Size(244, 22);
            this.mnuProtocol.Text = "протокол";
            this.mnuProtocol.Click += new System.EventHandler(this.mnuProtocol_Click);
            // 
            // nmuServices
            // 
            this.nmuServices.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.nmuServices.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExport,
            this.mnuImport,
            this.mnuDelGroup});
            this.nmuServices.Image = ((System.Drawing.Image)(resources.GetObject("nmuServices.Image")));
            this.nmuServices.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nmuServices.Name = "nmuServices";
            this.nmuServices.Size = new System.Drawing.Size(56, 22);
            this.nmuServices.Text = "Сервис";
            // 
            // mnuExport
            // 
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Size = new System.Drawing.Size(167, 22);
            this.mnuExport.Text = "Экспорт";
            this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuImport
            // 
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Size = new System.Drawing.Size(167, 22);
            this.mnuImport.Text = "Импорт";
            this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
            // 
            // mnuDelGroup
            // 
            this.mnuDelGroup.Name = "mnuDelGroup";
            this.mnuDelGroup.Size = new System.Drawing.Size(167, 22);
            this.mnuDelGroup.Text = "Удалить группу";
            this.mnuDelGroup.Click += new System.EventHandler(this.mnuDelGroup_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Image = ((System.Drawing.Image)(resources.GetObject("mnuExit.Image")));
            this.mnuExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(60, 22);
            this.mnuExit.Text = "Выход";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(742, 350);
            this.panel2.TabIndex = 1;
            // 
            // gridControl1
            // 
            this.gridControl1.ContextMenuStrip = this.mnuRightClick;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.advBandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(742, 350);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            // 
            // mnuRightClick
            // 
            this.mnuRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHide,
            this.mnuOpen});
            this.mnuRightClick.Name = "mnuRightClick";
            this.mnuRightClick.Size = new System.Drawing.Size(235, 48);
            // 
            // mnuHide
            // 
            this.mnuHide.Name = "mnuHide";
            this.mnuHide.Size = new System.Drawing.Size(234, 22);
            this.mnuHide.Text = "Признать недействительным";
            this.mnuHide.Click += new System.EventHandler(this.mnuHide_Click);
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(234, 22);
            this.mnuOpen.Text = "Признать действительным";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.advBandedGridView1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.advBandedGridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.advBandedGridView1.Appearance.GroupPanel.BackColor = System.Drawing.SystemColors.Info;
            this.advBandedGridView1.Appearance.GroupPanel.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.advBandedGridView1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Red;
            this.advBandedGridView1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.SelectedRow.Options.UseForeColor = true;
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2,
            this.gridBand3});
            this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.ID,
            this.DocumentID,
            this.DocumentTypeID,
            this.FirstName,
            this.LastName,
            this.FatherName,
            this.YearBorn,
            this.YearComplete,
            this.SchoolID,
            this.DateIssue,
            this.Series,
            this.DocNumber,
            this.SchoolName,
            this.DocumentTypeName,
            this.DateCreated,
            this.NDoc,
            OblName,
            this.RajonName,
            this.CuratorName,
            this.IdNumber,
            this.IsHidden});
            styleFormatCondition1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Strikeout);
            styleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Red;
            styleFormatCondition1.Appearance.Options.UseFont = true;
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Column = this.IsHidden;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition1.Value1 = true;
            this.advBandedGridView1.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.advBandedGridView1.GridControl = this.gridControl1;
            this.advBandedGridView1.GroupCount = 4;
            this.advBandedGridView1.GroupPanelText = "Для группировки по выбранной колонке перетащите ее сюда при помощи мыши";
            this.advBandedGridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "DocumentID", null, "(Всего документов: {0})")});
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.advBandedGridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.advBandedGridView1.OptionsBehavior.Editable = false;
            this.advBandedGridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.advBandedGridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            this.advBandedGridView1.OptionsSelection.MultiSelect = true;
            this.advBandedGridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(OblName, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.RajonName, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.CuratorName, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.SchoolName, DevExpress.Data.ColumnSortOrder.Descending)});
            this.advBandedGridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.advBandedGridView1_SelectionChanged);
            this.advBandedGridView1.CustomFilterDialog += new DevExpress.XtraGrid.Views.Grid.CustomFilterDialogEventHandler(this.advBandedGridView1_CustomFilterDialog);
            this.advBandedGridView1.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.advBandedGridView1_ShowGridMenu);
            this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
            // 
            // gridBand2
            // 
            this.gridBand2.Columns.Add(this.LastName);
            this.gridBand2.Columns.Add(this.FirstName);
            this.gridBand2.Columns.Add(this.DocumentID);
            this.gridBand2.Columns.Add(this.FatherName);
            this.gridBand2.Columns.Add(this.YearBorn);
            this.gridBand2.Columns.Add(this.SchoolName);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.Width = 420;
            // 
            // LastName
            // 
            this.LastName.AutoFillDown = true;
            this.LastName.Caption = "Фамилия";
            this.LastName.FieldName = "LastName";
            this.LastName.Name = "LastName";
            this.LastName.Visible = true;
            this.LastName.Width = 164;
            // 
            // FirstName
            // 
            this.FirstName.AutoFillDown = true;
            this.FirstName.Caption = "Имя";
            this.FirstName.FieldName = "FirstName";
            this.FirstName.Name = "FirstName";
            this.FirstName.Visible = true;
            // 
            // DocumentID
            // 
            this.DocumentID.Caption = "Запись N";
            this.DocumentID.FieldName = "DocumentID";
            this.DocumentID.Name = "DocumentID";
            this.DocumentID.Width = 74;
            // 
            // FatherName
            // 
            this.FatherName.AutoFillDown = true;
            this.FatherName.Caption = "Отчество";
            this.FatherName.FieldName = "FatherName";
            this.FatherName.Name = "FatherName";
            this.FatherName.Visible = true;
            this.FatherName.Width = 111;
            // 
            // YearBorn
            // 
            this.YearBorn.AutoFillDown = true;
            this.YearBorn.Caption = "Год р.";
            this.YearBorn.FieldName = "YearBorn";
            this.YearBorn.Name = "YearBorn";
            this.YearBorn.Visible = true;
            this.YearBorn.Width = 70;
            // 
            // SchoolName
            // 
            this.SchoolName.Caption = "Учреждение образования";
            this.SchoolName.FieldName = "SchoolName";
            this.SchoolName.Name = "SchoolName";
            this.SchoolName.OptionsColumn.AllowMove = false;
            this.SchoolName.RowIndex = 1;
            this.SchoolName.Width = 431;
            // 
            // gridBand3
            // 
            this.gridBand3.Columns.Add(this.DocumentTypeName);
            this.gridBand3.Columns.Add(this.Series);
            this.gridBand3.Columns.Add(this.DocNumber);
            this.gridBand3.Columns.Add(this.YearComplete);
            this.gridBand3.Columns.Add(this.DateIssue);
            this.gridBand3.Columns.Add(this.DateCreated);
            this.gridBand3.Columns.Add(this.IdNumber);
            this.gridBand3.Columns.Add(this.ID);
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.Width = 783;
            // 
            // DocumentTypeName
            // 
            this.DocumentTypeName.AutoFillDown = true;
            this.DocumentTypeName.Caption = "Документ";
            this.DocumentTypeName.FieldName = "DocumentTypeName";
            this.DocumentTypeName.Name = "DocumentTypeName";
            this.DocumentTypeName.Visible = true;
            this.DocumentTypeName.Width = 325;
            // 
            // Series
            // 
            this.Series.Caption = "Серия";
            this.Series.FieldName = "Series";
            this.Series.Name = "Series";
            this.Series.Visible = true;
            this.Series.Width = 74;
            // 
            // DocNumber
            // 
            this.DocNumber.Caption = "Номер ";
            this.DocNumber.FieldName = "DocNumber";
            this.DocNumber.Name = "DocNumber";
            this.DocNumber.Visible = true;
            this.DocNumber.Width = 93;
            // 
            // YearComplete
            // 
            this.YearComplete.AutoFillDown = true;
            this.YearComplete.Caption = "Год окончания";
            this.YearComplete.FieldName = "YearComplete";
            this.YearComplete.Name = "YearComplete";
            this.YearComplete.Visible = true;
            // 
            // DateIssue
            // 
            this.DateIssue.Caption = "Выдан";
            this.DateIssue.FieldName = "DateIssue";
            this.DateIssue.Name = "DateIssue";
            this.DateIssue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.DateIssue.Visible = true;
            // 
            // DateCreated
            // 
            this.DateCreated.Caption = "Введен";
            this.DateCreated.FieldName = "DateCreated";
            this.DateCreated.Name = "DateCreated";
            this.DateCreated.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.DateCreated.Visible = true;
            this.DateCreated.Width = 66;
            // 
            // IdNumber
            // 
            this.IdNumber.Caption = "Идентиф. №";
            this.IdNumber.FieldName = "IdNumber";
            this.IdNumber.Name = "IdNumber";
            this.IdNumber.Visible = true;
            // 
            // ID
            // 
            this.ID.Caption = "ID";
            this.ID.FieldName = "DocumentID";
            this.ID.Name = "ID";
            this.ID.RowIndex = 2;
            this.ID.Width = 20;
            // 
            // DocumentTypeID
            // 
            this.DocumentTypeID.Caption = "DocumentTypeID";
            this.DocumentTypeID.FieldName = "DocumentTypeID";
            this.DocumentTypeID.Name = "DocumentTypeID";
            // 
            // SchoolID
            // 
            this.SchoolID.Caption = "SchoolID";
            this.SchoolID.FieldName = "SchoolID";
            this.SchoolID.Name = "SchoolID";
            // 
            // NDoc
            // 
            this.NDoc.Caption = "Док-тов";
            this.NDoc.FieldName = "NDoc";
            this.NDoc.Name = "NDoc";
            this.NDoc.Visible = true;
            // 
            // RajonName
            // 
            this.RajonName.Caption = "Район";
            this.RajonName.FieldName = "RajonName";
            this.RajonName.Name = "RajonName";
            this.RajonName.Visible = true;
            // 
            // CuratorName
            // 
            this.CuratorName.Caption = "Орган управления";
            this.CuratorName.FieldName = "CuratorName";
            this.CuratorName.Name = "CuratorName";
            this.CuratorName.Visible = true;
            // 
            // frmDocuments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 374);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmDocuments";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Список документов";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmDocuments_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.mnuRightClick.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each call fetches the whole list again. Because _ds and the grid's data source are
        /// always the same list, FocusedRowChanged can look the focused document up in _ds.
        /// </summary>
        private void DataBind()
        {
            // A schoolId of 0 means every school is listed. The parameterless constructor leaves
            // _schoolId at 0, so it always shows all documents.
            if(_schoolId == 0)
                _ds = Manager.Instance.GetDocuments();
            else
                _ds = Manager.Instance.GetDocuments(_schoolId);

            // Assigning a new list replaces the grid's data source. Selection and focus from the
            // previous list are not carried over.
            gridControl1.DataSource = _ds;
        }

        private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        private void gridControl1_Click(object sender, System.EventArgs e)
        {

        }

		private void frmDocuments_Load(object sender, System.EventArgs e)
		{
			this.DataBind();
			// MultiSelect has to stay on, because mnuDelete's multi-row branch relies on
			// GetSelectedRows returning more than one handle.
			this.advBandedGridView1.OptionsSelection.MultiSelect = true;
            // The caption shows a count taken from the database. It is not the number of rows in
            // _ds, so it can differ when the form is limited to one school.
            this.advBandedGridView1.Bands[0].Caption = "Всего документов в базе данных " + Manager.Instance.GetDocumentsCount().ToString();
		}

        private void advBandedGridView1_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only the column-header menu is altered. Other grid menus keep their default items.
            if (e.MenuType == GridMenuType.Header)
            {
                // These menu items are picked by position within the grid's own header menu. The
                // captions and the hidden third item depend on that order staying the same.
                e.Menu.Items[0].Caption = "Раскрыть все";
                e.Menu.Items[1].Caption = "Закрыть все";
                e.Menu.Items[2].Visible = false;
            }
        }

        private void advBandedGridView1_CustomFilterDialog(object sender, CustomFilterDialogEventArgs e)
        {
               
            
        }

		private void mnuAdd_Click(object sender, System.EventArgs e)
		{
			// New mode passes no document, so the dialog works without an existing record.
			frmEditDocument frm = new frmEditDocument(DocumentMode.New, null);
			frm.ShowDialog(this);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// explicitly.
			frm.Dispose();
			// The list is reloaded whatever the dialog returned, so a cancelled add still costs a
			// full reload.
			this.DataBind();
		}

		private void mnuEdit_Click(object sender, System.EventArgs e)
		{
            if (_currentDocument != null)
            {
                // The dialog receives the Document instance taken from _ds for the focused row.
                frmEditDocument frm = new frmEditDocument(DocumentMode.Update, _currentDocument);
                frm.ShowDialog(this);
                frm.Dispose();
                // Rebinding may fire FocusedRowChanged, which resets _documentID and
                // _currentDocument from whatever row gets focus.
                this.DataBind();
                ColumnView SelView = (ColumnView)this.gridControl1.FocusedView;
                GridColumn SelColumn = SelView.Columns["DocumentID"];
                if (SelColumn != null)
                {
                    // After the rebind, focus is found again by matching DocumentID against
                    // PublicVariables.CurrentDocumentID. If no row matches, focus stays wherever
                    // the rebind left it.
                    int RowHandle = SelView.LocateByValue(SelView.FocusedRowHandle, SelColumn, PublicVariables.CurrentDocumentID);
                    if (RowHandle != GridControl.InvalidRowHandle)
                    {
                        SelView.FocusedRowHandle = RowHandle;
                        SelView.FocusedColumn = SelColumn;
                    }
                }
            }
            else
            {
                MessageBox.Show("Необходимо выбрать документ.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}

		private void advBandedGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// The sender is the view this handler is attached to, so View.Columns resolves against
			// advBandedGridView1.
			ColumnView View = sender as ColumnView;

			object o = View.GetRowCellValue(e.FocusedRowHandle, View.Columns["DocumentID"]);
			
			if(o != null)
			{
				// This cast assumes the DocumentID column holds an int. A null value, for example
				// when no data row has focus, takes the else branch and clears the current
				// document.
				_documentID = (int)o;
                // FindDocumentByID reads _documentID rather than taking an argument, so the field
                // has to be assigned before this Find call. The lookup goes through _ds, so after
                // a rebind the current document comes from the newest list.
                _currentDocument = _ds.Find(FindDocumentByID);
			}
			else
			{
				_documentID = 0;
				_currentDocument = null;
			}

		}

        /// <summary>
        /// Predicate for List.Find. For example, with _documentID = 42, Find returns the first
        /// Document whose DocumentID is 42, or null if no such Document exists.
        /// </summary>
        private bool FindDocumentByID(Document sc)
        {
            if (sc.DocumentID == _documentID)
                return true;
            else
                return false;

        }


		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
            ColumnView SelView = (ColumnView)this.gridControl1.Views[0];
            // With exactly one row selected, the deletion uses the focused document
            // (_currentDocument) rather than the selected row handle.
            if (SelView.SelectedRowsCount == 1)
            {
                if (_currentDocument != null)
                {

                    if (MessageBox.Show("Вы хотите удалить документ?", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // Deletion goes through Manager. The grid changes only when DataBind runs
                        // below.
                        Manager.Instance.DeleteDocument(_currentDocument);
                    }
                }
            }
            else
            {
                // This branch also runs when nothing is selected. In that case the prompt still
                // appears, but the loop deletes nothing.
                int[] Rows = SelView.GetSelectedRows();

                if (MessageBox.Show("Вы хотите удалить выделенные документы?", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // Worked example: for selected handles {-1, 2, 5}, the group row -1 is skipped
                    // and only rows 2 and 5 reach DeleteDocument.
                    for (int i = 0; i < Rows.Length; i++)
                    {
                        // The selected handles can include negative values, which the grid uses
                        // for group rows. Those rows hold no Document, so they are skipped rather
                        // than cast.
                        if (Rows[i] >= 0)
                        {
                            // GetRow returns the bound object for the handle, which is a Document
                            // from the current _ds.
                            Document SelRow = (Document)SelView.GetRow(Rows[i]);
                            Manager.Instance.DeleteDocument(SelRow);
                        }
                    }
                }
            }
            // The selection is cleared before the rebind so that no stale row handles stay
            // selected against the new list.
            SelView.ClearSelection();
            // The rebind runs on every path, including a cancelled prompt and an empty selection.
            this.DataBind();
		}

       

        private void nmuServices_Click(object sender, System.EventArgs e)
        {

        }

        private void mnuImport_Click(object sender, System.EventArgs e)
        {
            frmImport frm = new frmImport();
            // Shown without an owner window. The rebind afterwards picks up any rows the import
            // added.
            frm.ShowDialog();
            frm.Dispose();
            DataBind();

        }

        private void mnuExport_Click(object sender, System.EventArgs e)
        {
            frmExport frm = new frmExport();
            frm.ShowDialog();
            // No rebind follows, so the grid keeps its current rows.
            frm.Dispose();

        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void mnuProtocol_Click(object sender, EventArgs e)
        {
            frmProtocol frm = new frmProtocol();
            frm.ShowDialog();
            // Shown modally with no rebind afterwards.
            frm.Dispose();
        }


        private void mnuDbl_Click(object sender, EventArgs e)
        {
            // Shown modally with no rebind afterwards.
            FrmDouble frm = new FrmDouble();
            frm.ShowDialog();
            frm.Dispose();
        }



        /// <summary>
        /// This orders documents by ascending DocumentID, and equal IDs compare as 0. It compares
        /// with &lt; and &gt; instead of subtracting, so the result cannot overflow.
        /// </summary>
        private int CompareDocuments(Document s1, Document s2)
        {
            if (s1.DocumentID > s2.DocumentID)
                return 1;
            if (s1.DocumentID < s2.DocumentID)
                return -1;

            return 0;
        }

        /// <summary>
        /// This is a predicate for List.Find or FindAll. It matches another record with the same
        /// series, type and number, while excluding the record itself by ID. The fields ser,
        /// docType, docNum and docID must be set before it is used.
        /// </summary>
        private bool FindDocument(Document doc)
        {
            // Worked example: with ser = "A", docType = 2, docNum = "100" and docID = 7, a record
            // with those three values and ID 9 matches, but the record with ID 7 does not. String
            // comparison is exact and case-sensitive.
            if (doc.Series == ser &&
                doc.DocumentTypeID == docType &&
                doc.DocNumber == docNum &&
                doc.DocumentID != docID)
                return true;

            return false;

        }

        private void advBandedGridView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void mnuDelGroup_Click(object sender, EventArgs e)
        {
            frmDeleteGroup frm = new frmDeleteGroup();
            frm.ShowDialog();
            frm.Dispose();
            // The group deletion happens inside the dialog, and the rebind afterwards drops the
            // removed rows from the grid.
            DataBind();
        }

        /// <summary>
        /// Пометить документ как не действующий
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuHide_Click(object sender, EventArgs e)
        {
            // Without a focused document, the command does nothing.
            if (_currentDocument == null)
                return;
            // After the flag changes, the rebind is needed so the IsHidden format condition can
            // redraw the row. That condition shows hidden rows in red with strikeout.
            Manager.Instance.UpdateHiddenField(_currentDocument.DocumentID, true);
            this.DataBind();
        }

        /// <summary>
        /// Признать документ как действителный
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuOpen_Click(object sender, EventArgs e)
        {
            // Without a focused document, the command does nothing.
            if (_currentDocument == null)
                return;
            // Clearing the flag makes the IsHidden format condition stop matching, so after the
            // rebind the row loses its red strikeout.
            Manager.Instance.UpdateHiddenField(_currentDocument.DocumentID, false);
            this.DataBind();
        }

	}
}
