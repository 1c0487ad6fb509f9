/*
 * Shows the school types from Manager.Instance in a read-only banded grid. Modal dialogs let the
 * user add, edit, delete, import and export entries, or the user can pick one type and close with
 * OK. Load disables the editing buttons for non-admin users, hides Select in edit mode, and then
 * binds the grid. Add, edit, delete and import all end with DataBind, which reloads the list. The
 * focus handler keeps _schoolTypeID and _currentType in step with the focused row, and Edit and
 * Delete act on _currentType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace Schools
{
	/// <summary>
	/// Grid of school types, opened either to edit the list or to pick one type.
	/// </summary>
	public class frmSchoolTypes : Form
	{
		private List<SchoolType> _ds;
		/// <summary>
		/// TypeID of the focused row, which FindSchoolTypeByID reads as its search key.
		/// </summary>
		private int _schoolTypeID;
		/// <summary>
		/// Entry in _ds that matches _schoolTypeID. While it is null, Edit opens nothing and Delete
		/// removes nothing.
		/// </summary>
		private SchoolType _currentType;
		/// <summary>
		/// Fixed at construction. The parameterless constructor picks EditDictionary, so Select
		/// stays hidden.
		/// </summary>
		private readonly DictionaryShow _showMode;

		private IContainer components;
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
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn TypeID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn TypeName;
		private ToolStripButton btnSelect;
		private ToolStripButton mnuImport;
		private ToolStripButton mnuExport;


		public frmSchoolTypes()
		{
			_showMode = DictionaryShow.EditDictionary;
			InitializeComponent();
		}

		public frmSchoolTypes(DictionaryShow showMode)
		{
			_showMode = showMode;
			InitializeComponent();
		}

		/// <summary>
		/// Holds the ID of the focused row, and 0 while no row has focus. Callers read
		/// it after the dialog returns OK.
		/// </summary>
		public int SelectedSchoolTypeID
		{
			get { return _schoolTypeID; }
		}
		#region Кнопки
		
		/// <summary>
		/// New mode passes no existing type. The grid reloads after the dialog closes, whatever its
		/// result.
		/// </summary>
		private void mnuAdd_Click(object sender, EventArgs e)
		{
			var edit = new frmEditSchoolType(SchoolMode.New, null);
			edit.ShowDialog(this);
			edit.Dispose();
			this.DataBind();
		}

		private void mnuEdit_Click(object sender, EventArgs e)
		{
			if (_currentType != null)
			{
				var edit = new frmEditSchoolType(SchoolMode.Edit, _currentType);
				edit.ShowDialog(this);
				edit.Dispose();
				this.DataBind();
			}			
		}

		private void mnuDelete_Click(object sender, EventArgs e)
		{
			if (_currentType != null)
			{
				switch (MessageBox.Show("Вы хотите удалить тип заведения?", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					case DialogResult.OK:
						// Runs only when the user answers OK. Cancel, or closing the box, skips
						// it.
						Manager.Instance.DeleteSchoolType(_currentType);
						break;
				}
			}
			// The grid reloads whether or not the deletion was confirmed.
			this.DataBind();
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		private void frmSchoolTypes_Load(object sender, EventArgs e)
		{
			var conf = Manager.Instance.GetConfig();
			// Any user type other than exactly "admin" (the comparison is case-sensitive) leaves
			// Add, Edit and Delete disabled.
			if (conf.UserType != "admin")
			{
				mnuAdd.Enabled = false;
				mnuEdit.Enabled = false;
				mnuDelete.Enabled = false;
			}

			// The Select button only appears when the form is opened to pick a type.
			if (_showMode == DictionaryShow.EditDictionary)
				btnSelect.Visible = false;

			this.DataBind();
		}

		private void DataBind()
		{
			// Replaces the list the focus handler searches, so a rebind after a dialog shows the
			// stored changes.
			_ds = Manager.Instance.GetSchoolTypes();
			gridControl1.DataSource = _ds;
		}

		private void advBandedGridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			var view = sender as ColumnView;
			// The column is fetched by the name "TypeID", so that name must match the column Name
			// set in InitializeComponent.
			var val = view.GetRowCellValue(e.FocusedRowHandle, view.Columns["TypeID"]);
			// A null cell value, as in an empty grid, clears the ID and type.
			if (val != null)
			{
				// The cast expects the bound TypeID values to be ints.
				_schoolTypeID = (int) val;
				// Find matches against _schoolTypeID through FindSchoolTypeByID, so the ID must be
				// assigned first. It yields null when the reloaded list no longer holds that ID.
				_currentType = _ds.Find(FindSchoolTypeByID);
			}
			else
			{
				_schoolTypeID = 0;
				_currentType = null;
			}
		}

		/// <summary>
		/// Predicate for List.Find. It compares with the field rather than a parameter, so with
		/// _schoolTypeID = 3, Find returns the first entry whose TypeID is 3.
		/// </summary>
		private bool FindSchoolTypeByID(SchoolType sc)
		{
			if (sc.TypeID == _schoolTypeID)
				return true;
			return false;
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			// A ShowDialog caller then sees OK and reads SelectedSchoolTypeID, which holds the
			// last focused row's ID.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void mnuImport_Click(object sender, EventArgs e)
		{
			var importDictionary = new frmImportDictionary(DictionaryType.SchoolType);
			importDictionary.ShowDialog();
			importDictionary.Dispose();

			// Import can change the stored list, so the grid reloads here. Export does not rebind.
			this.DataBind();
		}

		private void mnuExport_Click(object sender, EventArgs e)
		{
			var exportDictionary = new frmExportDictionary(DictionaryType.SchoolType);
			exportDictionary.ShowDialog();
			exportDictionary.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the toolbar and the grid. Columns bind by FieldName to the TypeID and TypeName
		/// properties, and the view is not editable, so changes go only through the dialogs.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(frmSchoolTypes));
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
			this.TypeID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.TypeName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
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
			this.panel1.Size = new Size(605, 24);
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
			this.toolStrip1.Size = new Size(605, 25);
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
			this.mnuAdd.Size = new Size(143, 22);
			this.mnuAdd.Text = "Создать новую запись";
			this.mnuAdd.ToolTipText = "Создать новую запись";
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
			this.panel2.Size = new Size(605, 350);
			this.panel2.TabIndex = 1;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new Point(0, 0);
			this.gridControl1.MainView = this.advBandedGridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new Size(605, 350);
			this.gridControl1.TabIndex = 1;
			this.gridControl1.ViewCollection.AddRange(new BaseView[] {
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
				this.TypeID,
				this.TypeName});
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
			this.advBandedGridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
			// 
			// gridBand2
			// 
			this.gridBand2.Columns.Add(this.TypeID);
			this.gridBand2.Columns.Add(this.TypeName);
			this.gridBand2.Name = "gridBand2";
			this.gridBand2.Width = 810;
			// 
			// TypeID
			// 
			this.TypeID.Caption = "ID";
			this.TypeID.FieldName = "TypeID";
			this.TypeID.Name = "TypeID";
			this.TypeID.Visible = true;
			this.TypeID.Width = 52;
			// 
			// TypeName
			// 
			this.TypeName.Caption = "Наименование";
			this.TypeName.FieldName = "TypeName";
			this.TypeName.Name = "TypeName";
			this.TypeName.Visible = true;
			this.TypeName.Width = 758;
			// 
			// frmSchoolTypes
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(605, 374);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "frmSchoolTypes";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Справочник типов общеобразовательных учреждений";
			this.WindowState = FormWindowState.Maximized;
			this.Load += new EventHandler(this.frmSchoolTypes_Load);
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
