/*
 * Shows the institution directory in a banded grid. It loads the schools from Manager.Instance,
 * sorts them by name and binds them to the grid. When the focused row changes, its hidden ID cell
 * is mapped back to the School object in the loaded list. Toolbar actions open modal dialogs,
 * rebind the grid, and restore focus through PublicVariables.CurrentSchoolID. Other screens share
 * that variable, and in select mode it also carries the chosen ID back to the caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	public class frmSchools : Form
	{
		/// <summary>
		/// Designer container; Dispose releases it together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Panel panel1;
		private ToolStrip mnuCalculate;
		private ToolStripButton mnuAdd;
		private Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolName;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn YearFrom;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn YearTo;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn TypeName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn ProprietyName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn CuratorName;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Address;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Phone;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn RajonName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn OblName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn Locality;
		private ToolStripButton mnuEdit;
		private ToolStripButton mnuDelete;
		private ToolStripButton mnuChange;
		private ToolStripButton mnuExit;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn ID;
		private ToolStripButton mnuSelect;
		private ToolStripButton mnuDocs;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn NDoc;
		private ToolStripButton mnuItogDoc;
		private ToolStripButton mnuList;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolName1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolName2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolName3;
		/// <summary>
		/// Sorted list currently bound to the grid; each DataBind replaces it with a fresh list
		/// from Manager.Instance.
		/// </summary>
		private System.Collections.Generic.List<School> _ds;
		/// <summary>
		/// ID read from the focused row, kept as a field because FindSchoolByID compares against it
		/// during List.Find.
		/// </summary>
		private int _schoolID;
		/// <summary>
		/// School object behind the focused row, or null when no data row is focused; every action
		/// button checks it before acting.
		/// </summary>
		private School _currentSchool;
		/// <summary>
		/// Fixed by the constructor and read only in the Load handler.
		/// </summary>
		private DictionaryShow _showMode;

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

		/// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSchools));
			this.panel1 = new System.Windows.Forms.Panel();
			this.mnuCalculate = new System.Windows.Forms.ToolStrip();
			this.mnuSelect = new System.Windows.Forms.ToolStripButton();
			this.mnuAdd = new System.Windows.Forms.ToolStripButton();
			this.mnuEdit = new System.Windows.Forms.ToolStripButton();
			this.mnuDelete = new System.Windows.Forms.ToolStripButton();
			this.mnuChange = new System.Windows.Forms.ToolStripButton();
			this.mnuDocs = new System.Windows.Forms.ToolStripButton();
			this.mnuList = new System.Windows.Forms.ToolStripButton();
			this.mnuItogDoc = new System.Windows.Forms.ToolStripButton();
			this.mnuExit = new System.Windows.Forms.ToolStripButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.SchoolName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.SchoolName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.SchoolName2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.SchoolName3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.Locality = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.YearFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.YearTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.TypeName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.ProprietyName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.CuratorName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.Address = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.Phone = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.RajonName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.NDoc = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.OblName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.ID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.panel1.SuspendLayout();
			this.mnuCalculate.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.advBandedGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.mnuCalculate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(932, 24);
			this.panel1.TabIndex = 0;
			// 
			// mnuCalculate
			// 
			this.mnuCalculate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelect,
            this.mnuAdd,
            this.mnuEdit,
            this.mnuDelete,
            this.mnuChange,
            this.mnuDocs,
            this.mnuList,
            this.mnuItogDoc,
            this.mnuExit});
			this.mnuCalculate.Location = new System.Drawing.Point(0, 0);
			this.mnuCalculate.Name = "mnuCalculate";
			this.mnuCalculate.Size = new System.Drawing.Size(932, 25);
			this.mnuCalculate.TabIndex = 0;
			this.mnuCalculate.Text = "Итого документов";
			// 
			// mnuSelect
			// 
			this.mnuSelect.Image = ((System.Drawing.Image) (resources.GetObject("mnuSelect.Image")));
			this.mnuSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuSelect.Name = "mnuSelect";
			this.mnuSelect.Size = new System.Drawing.Size(71, 22);
			this.mnuSelect.Text = "Выбрать";
			this.mnuSelect.Click += new System.EventHandler(this.mnuSelect_Click);
			// 
			// mnuAdd
			// 
			this.mnuAdd.Image = ((System.Drawing.Image) (resources.GetObject("mnuAdd.Image")));
			this.mnuAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuAdd.Name = "mnuAdd";
			this.mnuAdd.Size = new System.Drawing.Size(143, 22);
			this.mnuAdd.Text = "Создать новую запись";
			this.mnuAdd.ToolTipText = "Создать новую запись";
			this.mnuAdd.Click += new System.EventHandler(this.mnuAdd_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Image = ((System.Drawing.Image) (resources.GetObject("mnuEdit.Image")));
			this.mnuEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Size = new System.Drawing.Size(106, 22);
			this.mnuEdit.Text = "Редактировать";
			this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Image = ((System.Drawing.Image) (resources.GetObject("mnuDelete.Image")));
			this.mnuDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuDelete.Name = "mnuDelete";
			this.mnuDelete.Size = new System.Drawing.Size(71, 22);
			this.mnuDelete.Text = "Удалить";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuChange
			// 
			this.mnuChange.Image = ((System.Drawing.Image) (resources.GetObject("mnuChange.Image")));
			this.mnuChange.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuChange.Name = "mnuChange";
			this.mnuChange.Size = new System.Drawing.Size(136, 22);
			this.mnuChange.Text = "Заменить учреждение";
			this.mnuChange.Click += new System.EventHandler(this.mnuChange_Click);
			// 
			// mnuDocs
			// 
			this.mnuDocs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.mnuDocs.Image = ((System.Drawing.Image) (resources.GetObject("mnuDocs.Image")));
			this.mnuDocs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuDocs.Name = "mnuDocs";
			this.mnuDocs.Size = new System.Drawing.Size(69, 22);
			this.mnuDocs.Text = "Документы";
			this.mnuDocs.Click += new System.EventHandler(this.mnuDocs_Click);
			// 
			// mnuList
			// 
			this.mnuList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.mnuList.Image = ((System.Drawing.Image) (resources.GetObject("mnuList.Image")));
			this.mnuList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuList.Name = "mnuList";
			this.mnuList.Size = new System.Drawing.Size(108, 22);
			this.mnuList.Text = "Список для печати";
			this.mnuList.Click += new System.EventHandler(this.mnuList_Click);
			// 
			// mnuItogDoc
			// 
			this.mnuItogDoc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.mnuItogDoc.Image = ((System.Drawing.Image) (resources.GetObject("mnuItogDoc.Image")));
			this.mnuItogDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mnuItogDoc.Name = "mnuItogDoc";
			this.mnuItogDoc.Size = new System.Drawing.Size(85, 22);
			this.mnuItogDoc.Text = "Итого док-тов";
			this.mnuItogDoc.Click += new System.EventHandler(this.mnuItogDoc_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Image = ((System.Drawing.Image) (resources.GetObject("mnuExit.Image")));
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
			this.panel2.Size = new System.Drawing.Size(932, 376);
			this.panel2.TabIndex = 2;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.MainView = this.advBandedGridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(932, 376);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
			// 
			// advBandedGridView1
			// 
			this.advBandedGridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((byte) (192)), ((byte) (255)), ((byte) (255)));
			this.advBandedGridView1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.advBandedGridView1.Appearance.FocusedCell.Options.UseBackColor = true;
			this.advBandedGridView1.Appearance.FocusedCell.Options.UseForeColor = true;
			this.advBandedGridView1.Appearance.GroupPanel.BackColor = System.Drawing.SystemColors.Info;
			this.advBandedGridView1.Appearance.GroupPanel.Options.UseBackColor = true;
			this.advBandedGridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((byte) (192)), ((byte) (255)), ((byte) (255)));
			this.advBandedGridView1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Red;
			this.advBandedGridView1.Appearance.SelectedRow.Options.UseBackColor = true;
			this.advBandedGridView1.Appearance.SelectedRow.Options.UseForeColor = true;
			this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2,
            this.gridBand4,
            this.gridBand1,
            this.gridBand3});
			this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.TypeName,
            this.SchoolName,
            this.RajonName,
            this.OblName,
            this.CuratorName,
            this.ProprietyName,
            this.Locality,
            this.Address,
            this.Phone,
            this.YearFrom,
            this.YearTo,
            this.ID,
            this.NDoc,
            this.SchoolName1,
            this.SchoolName2,
            this.SchoolName3});
			this.advBandedGridView1.GridControl = this.gridControl1;
			this.advBandedGridView1.GroupPanelText = "Для группировки по выбранной колонке перетащите ее сюда при помощи мыши";
			this.advBandedGridView1.Name = "advBandedGridView1";
			this.advBandedGridView1.OptionsBehavior.AllowIncrementalSearch = true;
			this.advBandedGridView1.OptionsBehavior.Editable = false;
			this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
			// 
			// gridBand2
			// 
			this.gridBand2.Columns.Add(this.SchoolName);
			this.gridBand2.Columns.Add(this.SchoolName1);
			this.gridBand2.Columns.Add(this.SchoolName2);
			this.gridBand2.Columns.Add(this.SchoolName3);
			this.gridBand2.Columns.Add(this.Locality);
			this.gridBand2.Name = "gridBand2";
			this.gridBand2.Width = 339;
			// 
			// SchoolName
			// 
			this.SchoolName.AppearanceHeader.Options.UseTextOptions = true;
			this.SchoolName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.SchoolName.AutoFillDown = true;
			this.SchoolName.Caption = "Наименование учреждения";
			this.SchoolName.FieldName = "SchoolName";
			this.SchoolName.Name = "SchoolName";
			this.SchoolName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.SchoolName.Width = 339;
			// 
			// SchoolName1
			// 
			this.SchoolName1.Caption = "Наименование учреждения";
			this.SchoolName1.FieldName = "SchoolName1";
			this.SchoolName1.Name = "SchoolName1";
			this.SchoolName1.Visible = true;
			this.SchoolName1.Width = 339;
			// 
			// SchoolName2
			// 
			this.SchoolName2.Caption = " ";
			this.SchoolName2.FieldName = "SchoolName2";
			this.SchoolName2.Name = "SchoolName2";
			this.SchoolName2.OptionsColumn.AllowEdit = false;
			this.SchoolName2.OptionsColumn.AllowFocus = false;
			this.SchoolName2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.SchoolName2.OptionsColumn.AllowIncrementalSearch = false;
			this.SchoolName2.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.SchoolName2.OptionsColumn.AllowMove = false;
			this.SchoolName2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.SchoolName2.OptionsColumn.ReadOnly = true;
			this.SchoolName2.OptionsColumn.ShowCaption = false;
			this.SchoolName2.OptionsFilter.AllowFilter = false;
			this.SchoolName2.RowIndex = 1;
			this.SchoolName2.Visible = true;
			// 
			// SchoolName3
			// 
			this.SchoolName3.Caption = " ";
			this.SchoolName3.FieldName = "SchoolName3";
			this.SchoolName3.Name = "SchoolName3";
			this.SchoolName3.OptionsColumn.AllowEdit = false;
			this.SchoolName3.OptionsColumn.AllowFocus = false;
			this.SchoolName3.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.SchoolName3.OptionsColumn.AllowIncrementalSearch = false;
			this.SchoolName3.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.SchoolName3.OptionsColumn.AllowMove = false;
			this.SchoolName3.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.SchoolName3.OptionsColumn.ReadOnly = true;
			this.SchoolName3.OptionsColumn.ShowCaption = false;
			this.SchoolName3.OptionsFilter.AllowFilter = false;
			this.SchoolName3.RowIndex = 2;
			this.SchoolName3.Visible = true;
			// 
			// Locality
			// 
			this.Locality.Caption = "Местность";
			this.Locality.FieldName = "Locality";
            this.Locality.Name = "Locality";
            this.Locality.RowIndex = 4;
            this.Locality.Width = 63;
			// 
			// gridBand4
			// 
			this.gridBand4.Columns.Add(this.YearFrom);
			this.gridBand4.Columns.Add(this.YearTo);
			this.gridBand4.Name = "gridBand4";
			this.gridBand4.Width = 77;
			// 
			// YearFrom
			// 
			this.YearFrom.AutoFillDown = true;
			this.YearFrom.Caption = "с";
			this.YearFrom.FieldName = "YearFrom";
			this.YearFrom.Name = "YearFrom";
			this.YearFrom.Visible = true;
			this.YearFrom.Width = 36;
			// 
			// YearTo
			// 
			this.YearTo.AutoFillDown = true;
			this.YearTo.Caption = "по";
			this.YearTo.FieldName = "YearTo";
			this.YearTo.Name = "YearTo";
			this.YearTo.Visible = true;
			this.YearTo.Width = 41;
			// 
			// gridBand1
			// 
			this.gridBand1.Columns.Add(this.TypeName);
			this.gridBand1.Columns.Add(this.ProprietyName);
			this.gridBand1.Columns.Add(this.CuratorName);
			this.gridBand1.Name = "gridBand1";
			this.gridBand1.Width = 340;
			// 
			// TypeName
			// 
			this.TypeName.Caption = "Тип учреждения";
			this.TypeName.FieldName = "TypeName";
			this.TypeName.Name = "TypeName";
			this.TypeName.Visible = true;
			this.TypeName.Width = 340;
			// 
			// ProprietyName
			// 
			this.ProprietyName.Caption = "Форма собственности";
			this.ProprietyName.FieldName = "ProprietyName";
			this.ProprietyName.Name = "ProprietyName";
			this.ProprietyName.RowIndex = 1;
			this.ProprietyName.Visible = true;
			this.ProprietyName.Width = 340;
			// 
			// CuratorName
			// 
			this.CuratorName.Caption = "Орган управления";
			this.CuratorName.FieldName = "CuratorName";
			this.CuratorName.Name = "CuratorName";
			this.CuratorName.RowIndex = 2;
			this.CuratorName.Visible = true;
			this.CuratorName.Width = 340;
			// 
			// gridBand3
			// 
			this.gridBand3.Columns.Add(this.Address);
			this.gridBand3.Columns.Add(this.Phone);
			this.gridBand3.Columns.Add(this.RajonName);
			this.gridBand3.Columns.Add(this.NDoc);
			this.gridBand3.Columns.Add(this.OblName);
			this.gridBand3.Columns.Add(this.ID);
			this.gridBand3.Name = "gridBand3";
			this.gridBand3.Width = 237;
			// 
			// Address
			// 
			this.Address.Caption = "Адрес";
			this.Address.FieldName = "Address";
			this.Address.Name = "Address";
			this.Address.Visible = true;
			this.Address.Width = 151;
			// 
			// Phone
			// 
			this.Phone.Caption = "Телефон";
			this.Phone.FieldName = "Phone";
			this.Phone.Name = "Phone";
			this.Phone.Visible = true;
			this.Phone.Width = 86;
			// 
			// RajonName
			// 
			this.RajonName.Caption = "Район";
			this.RajonName.FieldName = "RajonName";
			this.RajonName.Name = "RajonName";
			this.RajonName.RowIndex = 1;
			this.RajonName.Visible = true;
			this.RajonName.Width = 151;
			// 
			// NDoc
			// 
			this.NDoc.Caption = "Док-тов";
			this.NDoc.FieldName = "NDoc";
			this.NDoc.Name = "NDoc";
			this.NDoc.RowIndex = 1;
			this.NDoc.Visible = true;
			this.NDoc.Width = 86;
			// 
			// OblName
			// 
			this.OblName.Caption = "Область";
			this.OblName.FieldName = "OblName";
			this.OblName.Name = "OblName";
			this.OblName.RowIndex = 2;
			this.OblName.Visible = true;
			this.OblName.Width = 237;
			// 
			// ID
			// 
			this.ID.Caption = "ID";
			this.ID.FieldName = "ID";
			this.ID.Name = "ID";
			this.ID.RowIndex = 2;
			this.ID.Width = 20;
			// 
			// frmSchools
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(932, 400);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "frmSchools";
			this.ShowInTaskbar = false;
			this.Text = "Справочник общеобразовательных учреждений";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmSchools_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.mnuCalculate.ResumeLayout(false);
			this.mnuCalculate.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.advBandedGridView1)).EndInit();
			this.ResumeLayout(false);
		}

		public frmSchools()
		{
			// The parameterless constructor opens the form in Normal mode, so Load hides the
			// select button.
			this._showMode = DictionaryShow.Normal;
			InitializeComponent();
		}

		public frmSchools(DictionaryShow showMode)
		{
			this._showMode = showMode;
			InitializeComponent();
		}

		private void frmSchools_Load(object sender, EventArgs e)
		{
			// The select button is only meaningful when another screen opened this form to pick an
			// institution.
			if(this._showMode == DictionaryShow.Normal)
				this.mnuSelect.Visible = false;

			DataBind();

			// In select mode the previously chosen institution is focused so the user starts from
			// it.
			if(_showMode == DictionaryShow.Select)
				SetFocuse();
		}

		private void DataBind()
		{
			_ds = Manager.Instance.GetSchools();
			// List.Sort is not stable, so schools with equal names may change order between
			// rebinds.
			_ds.Sort(SchoolComparer);
			// Assigning a new list replaces all grid rows; any previously focused object reference
			// is then stale.
			this.gridControl1.DataSource = _ds;
		}

		private int SchoolComparer(School s1, School s2)
		{
            // Sorting is ordinal-insensitive string comparison by name; a null SchoolName on s1
            // would throw.
            return s1.SchoolName.CompareTo(s2.SchoolName);
		}
		
		private void gridControl1_Click(object sender, EventArgs e)
		{
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void mnuAdd_Click(object sender, System.EventArgs e)
		{
			// Add mode receives no existing school.
			frmEditSchool f = new frmEditSchool(SchoolMode.Add, null);
			f.ShowDialog(this);
			f.Dispose();

			// Rebinds however the dialog was closed. Focus is not restored because a new record
			// has no ID known here.
			DataBind();
		}

		private void mnuChange_Click(object sender, System.EventArgs e)
		{
			if(_currentSchool != null)
			{
				// The ID is stored before the dialog opens so that SetFocuse can return focus to
				// this institution after the rebind.
				PublicVariables.CurrentSchoolID = _currentSchool.ID;

				// The replacement dialog receives only the ID, not the School object.
				frmChangeSchool f = new frmChangeSchool(_currentSchool.ID);
				f.ShowDialog(this);
				f.Dispose();

				DataBind();
				SetFocuse();
			}
		}

		private void mnuEdit_Click(object sender, System.EventArgs e)
		{
			if(_currentSchool != null)
			{
				// The ID is stored before the dialog opens so that SetFocuse can return focus to
				// this institution after the rebind.
				PublicVariables.CurrentSchoolID = _currentSchool.ID;

				frmEditSchool f = new frmEditSchool(SchoolMode.Edit, _currentSchool);
				f.ShowDialog(this);
				f.Dispose();

				DataBind();
				SetFocuse();
			}
		}
		
		/// <summary>
		/// Callers must set PublicVariables.CurrentSchoolID before calling, because the target row
		/// is located by that value.
		/// </summary>
		public void SetFocuse()
		{
			DevExpress.XtraGrid.Views.Base.ColumnView view = (DevExpress.XtraGrid.Views.Base.ColumnView)this.gridControl1.FocusedView;
			// The ID column is hidden, but it is still in the view's Columns collection, so the
			// lookup finds it; removing the column from the view would turn this method into a
			// no-op.
			DevExpress.XtraGrid.Columns.GridColumn column = view.Columns["ID"];
			if(column != null)
			{
				// LocateByValue starts at the focused row and searches for the ID stored in
				// PublicVariables.CurrentSchoolID; if no row holds it, focus stays where it is.
				int rowHandle = view.LocateByValue(view.FocusedRowHandle, column, PublicVariables.CurrentSchoolID);
				// A miss returns InvalidRowHandle; the guard keeps the view from being focused on
				// a non-row.
				if(rowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
				{
					view.FocusedRowHandle = rowHandle;
					view.FocusedColumn = column;
				}
			}
		}

		private void advBandedGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			DevExpress.XtraGrid.Views.Base.ColumnView view = sender as DevExpress.XtraGrid.Views.Base.ColumnView;
			// On an empty grid or a group row the ID cell value is null, and no school is current.
			object schoolIDObj = view.GetRowCellValue(e.FocusedRowHandle, view.Columns["ID"]);
			if(schoolIDObj != null)
			{
				// The cast requires the cell to hold a boxed int; any other type throws
				// InvalidCastException here.
				this._schoolID = (int)schoolIDObj;
				// _currentSchool is taken from _ds, so every DataBind replaces the list and the
				// focused row must be re-read through this handler to point at the new object.
				this._currentSchool = this._ds.Find(this.FindSchoolByID);
			}
			else
				this._currentSchool = null;
		}

		/// <summary>
		/// Predicate for List.Find, which returns the first school whose ID equals _schoolID, or
		/// null if none matches.
		/// </summary>
		private bool FindSchoolByID(School sc)
		{
			if(sc.ID == this._schoolID)
				return true;
			return false;
		}

		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			if(this._currentSchool != null)
			{
				// Nothing is deleted unless the user confirms with OK.
				if(MessageBox.Show("Вы хотите удалить учреждение образования из справочника?", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					// An institution with issued documents is never deleted here; the user is told
					// to remove its documents first.
					if(Manager.Instance.IsDocumentsExist(this._currentSchool.ID))
					{
						MessageBox.Show("Для удаления учреждения из справочника необходимо вначале удалить из БД информацию о всех документах, выданных данным учреждением.", "Внимание. Запись не может быть удалена!");
					}
					else
					{
						Manager.Instance.DeleteSchool(this._currentSchool);
					}
				}
			}

			// The grid is rebound on every path, including cancel and the refused delete, so it
			// always reflects the current state of the store.
			DataBind();
		}

		private void mnuSelect_Click(object sender, System.EventArgs e)
		{
			// Without a focused school the form stays open and the shared ID is left untouched.
			if(this._currentSchool == null)
				return;
			// The caller reads the chosen ID from PublicVariables.CurrentSchoolID after this form
			// closes; closing without a selection leaves it unchanged.
			PublicVariables.CurrentSchoolID = this._currentSchool.ID;
			this.Close();
		}

		private void mnuDocs_Click(object sender, System.EventArgs e)
		{
			if(_currentSchool == null)
				return;
			// The documents dialog is modal and the grid is not rebound afterwards, so NDoc keeps
			// its old value until totals are recalculated.
			frmDocuments doc = new frmDocuments(_currentSchool.ID);
			doc.ShowDialog();
			doc.Dispose();
		}

		private void mnuItogDoc_Click(object sender, System.EventArgs e)
		{
			// Totals are recomputed in the store first, then rebound so the NDoc column shows the
			// new counts.
			Manager.Instance.CalculateNumDocs();
			DataBind();
		}

		private void mnuList_Click(object sender, System.EventArgs e)
		{
			// The print list does not depend on the focused school and opens even when none is
			// selected.
			frmUVZList f = new frmUVZList();
			f.ShowDialog();
			f.Dispose();
		}
	}
}
