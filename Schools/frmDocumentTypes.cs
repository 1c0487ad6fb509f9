/*
 * Keeps the list of education document types in a grid and lets the user add or delete entries, or
 * import and export the list through separate dialogs. Every change goes through Manager.Instance
 * and is followed by DataBind, which reloads the whole list and rebinds the grid. Focusing a grid
 * row copies that row into the code and name boxes at the bottom and marks it as the row to
 * delete. Add reads those same boxes, so it sends whatever they hold, including a just-focused
 * row's values if they were not edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Справочник видов документов об образовании: добавление и удаление.
	/// </summary>
	public class frmDocumentTypes : Form
	{
		/// <summary>
		/// The list last loaded by DataBind; it is replaced on every reload, never edited in place.
		/// </summary>
		private List<DocumentType> _ds;
		/// <summary>
		/// Only the focus handler sets this, and delete reads it.
		/// </summary>
		private DocumentType _current;
		private StringBuilder strErr;

		private IContainer components = null;
		private Panel panel1;
		private ToolStrip toolStrip1;
		private ToolStripButton mnuAdd;
		private ToolStripButton mnuDelete;
		private ToolStripButton mnuImport;
		private ToolStripButton mnuExport;
		private ToolStripButton mnuExit;
		private Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocTypeID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocTypeName;
		private Panel panel3;
		private Label label1;
		private TextBox txtID;
		private Label label2;
		private TextBox txtName;

		public frmDocumentTypes()
		{
			InitializeComponent();
		}

		private void mnuAdd_Click(object sender, EventArgs e)
		{
			DocumentType item = new DocumentType();
			if (FillItem(item))
			{
				Manager.Instance.CreateNewDocumentType(item);
				DataBind();
			}
		}

		/// <summary>
		/// Проверяет поля записи на форме и переносит их в item; false, если поля заполнены неверно.
		/// </summary>
		private bool FillItem(DocumentType item)
		{
			// A new builder on every call, so errors from an earlier attempt are not shown again.
			strErr = new StringBuilder();
			int doctypeid;
			// A code that does not parse is passed as an empty string so that CheckField records
			// it. For example, "12a" is reported, while "-5" is accepted.
			CheckField(int.TryParse(txtID.Text, out doctypeid) ? txtID.Text : "", " - код (целое число)");
			CheckField(txtName.Text, " - наименование");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// doctypeid is copied only after both checks have passed, so a failed parse never
			// reaches the item.
			item.DocTypeID = doctypeid;
			item.DocTypeName = txtName.Text;
			return true;
		}

		private void mnuDelete_Click(object sender, EventArgs e)
		{
			if (_current != null && MessageBox.Show("Вы хотите удалить запись?",
				"Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				Manager.Instance.DeleteDocumentType(_current);
			}
			// The list is reloaded even when the user cancels the confirmation.
			DataBind();
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void frmDocumentTypes_Load(object sender, EventArgs e)
		{
			Config config = Manager.Instance.GetConfig();
			// Изменять справочник может только администратор; импорт и экспорт доступны всем.
			if (config.UserType != "admin")
			{
				mnuAdd.Enabled = false;
				mnuDelete.Enabled = false;
			}
			DataBind();
		}

		private void DataBind()
		{
			_ds = Manager.Instance.GetDocumentTypes();
			gridControl1.DataSource = _ds;
		}

		private void advBandedGridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			ColumnView view = sender as ColumnView;
			DocumentType item = view.GetRow(e.FocusedRowHandle) as DocumentType;
			// Без строки в фокусе (пустой список) прежняя запись остается текущей.
			if (item != null)
			{
				_current = item;
				txtID.Text = item.DocTypeID.ToString();
				txtName.Text = item.DocTypeName;
			}
		}

		private void mnuExport_Click(object sender, EventArgs e)
		{
			frmExportDictionary f = new frmExportDictionary(DictionaryType.DocumentTypes);
			f.ShowDialog();
		}

		private void mnuImport_Click(object sender, EventArgs e)
		{
			frmImportDictionary f = new frmImportDictionary(DictionaryType.DocumentTypes);
			f.ShowDialog();
			// The list is reloaded after the import dialog closes, whatever its result, so
			// imported rows show up in the grid.
			DataBind();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано или пустая строка.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			if (strToCompare == null || strToCompare.ToString() == "")
			{
				// A newline is added only between messages. When both fields fail, the text is " -
				// код (целое число)\n - наименование" with no leading newline.
				if (strErr.Length != 0)
					strErr.Append("\n");
				strErr.Append(msg);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid view is read-only (Editable = false), so values reach the record only through
		/// the text boxes. FocusedRowChanged and the toolbar clicks are connected here.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.toolStrip1 = new ToolStrip();
			this.mnuAdd = new ToolStripButton();
			this.mnuDelete = new ToolStripButton();
			this.mnuImport = new ToolStripButton();
			this.mnuExport = new ToolStripButton();
			this.mnuExit = new ToolStripButton();
			this.panel2 = new Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.DocTypeID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.DocTypeName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.panel3 = new Panel();
			this.label1 = new Label();
			this.txtID = new TextBox();
			this.label2 = new Label();
			this.txtName = new TextBox();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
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
				this.mnuAdd,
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
			// mnuAdd
			// 
			this.mnuAdd.Name = "mnuAdd";
			this.mnuAdd.Text = "Добавить";
			this.mnuAdd.Click += new EventHandler(this.mnuAdd_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Name = "mnuDelete";
			this.mnuDelete.Text = "Удалить";
			this.mnuDelete.Click += new EventHandler(this.mnuDelete_Click);
			// 
			// mnuImport
			// 
			this.mnuImport.Name = "mnuImport";
			this.mnuImport.Text = "Импорт";
			this.mnuImport.Click += new EventHandler(this.mnuImport_Click);
			// 
			// mnuExport
			// 
			this.mnuExport.Name = "mnuExport";
			this.mnuExport.Text = "Экспорт";
			this.mnuExport.Click += new EventHandler(this.mnuExport_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Text = "Выход";
			this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 24);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(580, 282);
			this.panel2.TabIndex = 1;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new Point(0, 0);
			this.gridControl1.MainView = this.advBandedGridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new Size(580, 282);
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
			this.advBandedGridView1.Appearance.SelectedRow.BackColor = Color.FromArgb(192, 255, 255);
			this.advBandedGridView1.Appearance.SelectedRow.ForeColor = Color.Red;
			this.advBandedGridView1.Appearance.SelectedRow.Options.UseBackColor = true;
			this.advBandedGridView1.Appearance.SelectedRow.Options.UseForeColor = true;
			this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
				this.gridBand2});
			this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
				this.DocTypeID,
				this.DocTypeName});
			this.advBandedGridView1.GridControl = this.gridControl1;
			this.advBandedGridView1.Name = "advBandedGridView1";
			this.advBandedGridView1.OptionsBehavior.AllowIncrementalSearch = true;
			this.advBandedGridView1.OptionsBehavior.Editable = false;
			this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
			this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
			// 
			// gridBand2
			// 
			this.gridBand2.Columns.Add(this.DocTypeID);
			this.gridBand2.Columns.Add(this.DocTypeName);
			this.gridBand2.Name = "gridBand2";
			this.gridBand2.Width = 580;
			// 
			// DocTypeID
			// 
			this.DocTypeID.Caption = "Код";
			this.DocTypeID.FieldName = "DocTypeID";
			this.DocTypeID.Name = "DocTypeID";
			this.DocTypeID.Visible = true;
			this.DocTypeID.Width = 80;
			// 
			// DocTypeName
			// 
			this.DocTypeName.Caption = "Наименование";
			this.DocTypeName.FieldName = "DocTypeName";
			this.DocTypeName.Name = "DocTypeName";
			this.DocTypeName.Visible = true;
			this.DocTypeName.Width = 500;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.txtID);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.txtName);
			this.panel3.Dock = DockStyle.Bottom;
			this.panel3.Location = new Point(0, 306);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(580, 68);
			this.panel3.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(12, 11);
			this.label1.Name = "label1";
			this.label1.Size = new Size(150, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Код";
			// 
			// txtID
			// 
			this.txtID.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtID.Location = new Point(190, 8);
			this.txtID.Name = "txtID";
			this.txtID.Size = new Size(100, 23);
			this.txtID.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new Point(12, 39);
			this.label2.Name = "label2";
			this.label2.Size = new Size(150, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Наименование";
			// 
			// txtName
			// 
			this.txtName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtName.Location = new Point(190, 36);
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(370, 23);
			this.txtName.TabIndex = 3;
			// 
			// frmDocumentTypes
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(580, 374);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Name = "frmDocumentTypes";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Виды документов об образовании";
			this.WindowState = FormWindowState.Maximized;
			this.Load += new EventHandler(this.frmDocumentTypes_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((ISupportInitialize)(this.gridControl1)).EndInit();
			((ISupportInitialize)(this.advBandedGridView1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
