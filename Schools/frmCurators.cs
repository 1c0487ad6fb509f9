/*
 * Shows the curator-type dictionary from Manager.Instance in a DevExpress grid, sorted by short
 * name, and offers add, edit, delete, import and export through modal dialogs. Every action that
 * can change the data calls DataBind, which fetches the list again and rebinds the grid. The
 * focused-row event keeps _curatorTypeID and _currentCuratorType in step with the grid, and edit
 * and delete act on that entry. In picker modes the Select button closes the form with OK so the
 * caller can then read SelectedCuratorTypeID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
    /// <summary>
    /// Сводка справочника "Типы кураторов"
    /// </summary>
    public class frmCurators : Form
    {
        /// <summary>
        /// The list from the last DataBind; FocusedRowChanged searches it, and each rebind replaces
        /// it.
        /// </summary>
        private List<CuratorType> _ds;
        /// <summary>
        /// The key FindCuratorTypeByID matches against when the focused row changes.
        /// </summary>
        private int _curatorTypeID = 0;
        /// <summary>
        /// The entry that edit and delete act on; null when no row is focused or no entry in _ds
        /// has the focused ID.
        /// </summary>
        private CuratorType _currentCuratorType;
        /// <summary>
        /// Defaults to Admin, so the parameterless constructor always hides the Select button.
        /// </summary>
        private DictionaryShow _showMode = DictionaryShow.Admin;

        private IContainer components = null;
        private Panel panel1;
        private ToolStrip toolStrip1;
        private ToolStripButton mnuAdd;
        private ToolStripButton mnuEdit;
        private ToolStripButton mnuDelete;
        private ToolStripButton mnuExit;
        private Panel panel2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn CuratorID;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn CuratorName;
        private ToolStripButton btnSelect;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn CuratorShortName;
        private ToolStripButton mnuExport;
        private ToolStripButton mnuImport;

        public frmCurators()
        {
            InitializeComponent();
        }
        public frmCurators(DictionaryShow showMode)
        {
            // Load reads the mode, so it must be set in the constructor.
            _showMode = showMode;
            InitializeComponent();
        }
        /// <summary>
        /// This is the ID of the focused row, and 0 while no row has focus.
        /// </summary>
        public int SelectedCuratorTypeID
        {
            get { return _curatorTypeID; }
        }

        private void mnuAdd_Click(object sender, EventArgs e)
        {
            // Add mode gets no existing entry; the dialog is modal and is disposed once it closes.
            frmEditCurator f = new frmEditCurator(SchoolMode.Add, null);
            f.ShowDialog(this);
            f.Dispose();
            // The list reloads after the dialog closes, even if it was cancelled.
            DataBind();
        }

        private void mnuEdit_Click(object sender, EventArgs e)
        {
            // Nothing happens while no row is focused.
            if (_currentCuratorType != null)
            {
                frmEditCurator f = new frmEditCurator(SchoolMode.Edit, _currentCuratorType);
                f.ShowDialog(this);
                f.Dispose();
                DataBind();
            }
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            if (_currentCuratorType != null && MessageBox.Show("Вы хотите удалить запись?",
                "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The grid shows the removal only after DataBind fetches the list again.
                Manager.Instance.DeleteCuratorType(_currentCuratorType);
            }
            // The list reloads whether or not the deletion was confirmed.
            DataBind();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmCurators_Load(object sender, EventArgs e)
        {
            Config config = Manager.Instance.GetConfig();
            // Any user type other than "admin" gets a read-only view. Import and export stay
            // enabled for everyone.
            if (config.UserType != "admin")
            {
                mnuAdd.Enabled = false;
                mnuEdit.Enabled = false;
                mnuDelete.Enabled = false;
            }
            // Admin mode hides the picker button. Other modes show it so the caller can read
            // SelectedCuratorTypeID.
            if (_showMode == DictionaryShow.Admin)
            {
                btnSelect.Visible = false;
            }
            DataBind();
        }

        private void DataBind()
        {
            _ds = Manager.Instance.GetCuratorTypes();
            // The grid first shows entries in ascending short-name order, using the current
            // culture's string comparison.
            _ds.Sort(CuratorsComparer);
            gridControl1.DataSource = _ds;
        }

        /// <summary>
        /// Returns a negative, zero or positive value, so "A" against "B" gives a negative result
        /// and "A" sorts first.
        /// </summary>
        private int CuratorsComparer(CuratorType s1, CuratorType s2)
        {
            return s1.CuratorShortName.CompareTo(s2.CuratorShortName);
        }

        private void advBandedGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // The sender is the view that raised the event, and casting it to ColumnView gives
            // access to the CuratorID column by name.
            DevExpress.XtraGrid.Views.Base.ColumnView view = sender as DevExpress.XtraGrid.Views.Base.ColumnView;
            object cell = view.GetRowCellValue(e.FocusedRowHandle, view.Columns["CuratorID"]);
            // With no focused row, as in an empty grid, the cell is null and nothing is selected.
            if (cell != null)
            {
                _curatorTypeID = (int)cell;
                // Find reads _curatorTypeID through FindCuratorTypeByID, so the ID has to be
                // assigned first. If no entry in _ds has that ID, the current entry becomes null.
                _currentCuratorType = _ds.Find(this.FindCuratorTypeByID);
            }
            else
            {
                _curatorTypeID = 0;
                _currentCuratorType = null;
            }
        }

        /// <summary>
        /// Predicate for List.Find, which returns the first match, so if IDs repeat the entry
        /// earliest in short-name order wins.
        /// </summary>
        private bool FindCuratorTypeByID(CuratorType sc)
        {
            if (sc.CuratorID == _curatorTypeID)
            {
                return true;
            }
            return false;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The OK result tells the ShowDialog caller that an entry was chosen.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void mnuExport_Click(object sender, EventArgs e)
        {
            // Export does not change the entries, so no rebind follows.
            frmExportDictionary f = new frmExportDictionary(DictionaryType.CuratorTypes);
            f.ShowDialog();
            f.Dispose();
        }

        private void mnuImport_Click(object sender, EventArgs e)
        {
            frmImportDictionary f = new frmImportDictionary(DictionaryType.CuratorTypes);
            f.ShowDialog();
            f.Dispose();
            // Import can change the entries, so the list reloads.
            DataBind();
        }

        /// <summary>
        /// Frees the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid column binds by FieldName to a CuratorType property, and FocusedRowChanged
        /// reads the CuratorID column, so renaming that column breaks selection.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCurators));
            this.panel1 = new Panel();
            this.toolStrip1 = new ToolStrip();
            this.btnSelect = new ToolStripButton();
            this.mnuAdd = new ToolStripButton();
            this.mnuEdit = new ToolStripButton();
            this.mnuDelete = new ToolStripButton();
            this.mnuImport = new ToolStripButton();
            this.mnuExport = new ToolStripButton();
            this.mnuExit = new ToolStripButton();
            this.panel2 = new Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.CuratorID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.CuratorName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.CuratorShortName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.gridControl1)).BeginInit();
            ((ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(580, 24);
            this.panel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnSelect,
                this.mnuAdd,
                this.mnuEdit,
                this.mnuDelete,
                this.mnuImport,
                this.mnuExport,
                this.mnuExit});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(580, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSelect
            // 
            this.btnSelect.Image = ((Image)(resources.GetObject("btnSelect.Image")));
            this.btnSelect.ImageTransparentColor = Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(71, 22);
            this.btnSelect.Text = "Выбрать";
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // mnuAdd
            // 
            this.mnuAdd.Image = ((Image)(resources.GetObject("mnuAdd.Image")));
            this.mnuAdd.ImageTransparentColor = Color.Magenta;
            this.mnuAdd.Name = "mnuAdd";
            this.mnuAdd.Size = new Size(108, 22);
            this.mnuAdd.Text = "Создать новый ";
            this.mnuAdd.ToolTipText = "Создать новый тип";
            this.mnuAdd.Click += new EventHandler(this.mnuAdd_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Image = ((Image)(resources.GetObject("mnuEdit.Image")));
            this.mnuEdit.ImageTransparentColor = Color.Magenta;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new Size(106, 22);
            this.mnuEdit.Text = "Редактировать";
            this.mnuEdit.Click += new EventHandler(this.mnuEdit_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Image = ((Image)(resources.GetObject("mnuDelete.Image")));
            this.mnuDelete.ImageTransparentColor = Color.Magenta;
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new Size(71, 22);
            this.mnuDelete.Text = "Удалить";
            this.mnuDelete.Click += new EventHandler(this.mnuDelete_Click);
            // 
            // mnuImport
            // 
            this.mnuImport.Image = ((Image)(resources.GetObject("mnuImport.Image")));
            this.mnuImport.ImageTransparentColor = Color.Magenta;
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Size = new Size(64, 22);
            this.mnuImport.Text = "Импорт";
            this.mnuImport.Click += new EventHandler(this.mnuImport_Click);
            // 
            // mnuExport
            // 
            this.mnuExport.Image = ((Image)(resources.GetObject("mnuExport.Image")));
            this.mnuExport.ImageTransparentColor = Color.Magenta;
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Size = new Size(69, 22);
            this.mnuExport.Text = "Экспорт";
            this.mnuExport.Click += new EventHandler(this.mnuExport_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Image = ((Image)(resources.GetObject("mnuExit.Image")));
            this.mnuExit.ImageTransparentColor = Color.Magenta;
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new Size(60, 22);
            this.mnuExit.Text = "Выход";
            this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(580, 350);
            this.panel2.TabIndex = 1;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new Point(0, 0);
            this.gridControl1.MainView = this.advBandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new Size(580, 350);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.advBandedGridView1});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 255, 255);
            this.advBandedGridView1.Appearance.FocusedCell.ForeColor = Color.Black;
            this.advBandedGridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.advBandedGridView1.Appearance.GroupPanel.BackColor = SystemColors.Info;
            this.advBandedGridView1.Appearance.GroupPanel.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.SelectedRow.BackColor = Color.FromArgb(192, 255, 255);
            this.advBandedGridView1.Appearance.SelectedRow.ForeColor = Color.Red;
            this.advBandedGridView1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.SelectedRow.Options.UseForeColor = true;
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
                this.gridBand2});
            this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
                this.CuratorID,
                this.CuratorName,
                this.CuratorShortName});
            this.advBandedGridView1.GridControl = this.gridControl1;
            this.advBandedGridView1.GroupPanelText = "Для группировки по выбранной колонке перетащите ее сюда при помощи мыши";
            this.advBandedGridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "DocumentID", null, "(Всего документов: {0})")});
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.advBandedGridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.advBandedGridView1.OptionsBehavior.Editable = false;
            this.advBandedGridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
            this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
            // 
            // gridBand2
            // 
            this.gridBand2.Columns.Add(this.CuratorID);
            this.gridBand2.Columns.Add(this.CuratorName);
            this.gridBand2.Columns.Add(this.CuratorShortName);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.Width = 828;
            // 
            // CuratorID
            // 
            this.CuratorID.Caption = "ID";
            this.CuratorID.FieldName = "CuratorID";
            this.CuratorID.Name = "CuratorID";
            this.CuratorID.Visible = true;
            this.CuratorID.Width = 56;
            // 
            // CuratorName
            // 
            this.CuratorName.Caption = "Наименование";
            this.CuratorName.FieldName = "CuratorName";
            this.CuratorName.Name = "CuratorName";
            this.CuratorName.Visible = true;
            this.CuratorName.Width = 589;
            // 
            // CuratorShortName
            // 
            this.CuratorShortName.Caption = "Краткое наимен";
            this.CuratorShortName.FieldName = "CuratorShortName";
            this.CuratorShortName.Name = "CuratorShortName";
            this.CuratorShortName.Visible = true;
            this.CuratorShortName.Width = 183;
            // 
            // frmCurators
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(580, 374);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmCurators";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Классификатор органов государственной власти и управления";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frmCurators_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControl1)).EndInit();
            ((ISupportInitialize)(this.advBandedGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
