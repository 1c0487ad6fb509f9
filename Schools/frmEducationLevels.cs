/*
 * Dictionary window for education levels: a read-only grid lists the records, and a panel below
 * shows the focused one. Focusing a row copies its values into the text boxes and makes it the
 * current record. Add builds a new record from those boxes, and Delete removes the current one.
 * Add and Delete are disabled at Load for non-admin users. Every change and every import is
 * followed by DataBind, which reloads the whole list from Manager.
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
	/// Справочник уровней образования: добавление и удаление.
	/// </summary>
	public class frmEducationLevels : Form
	{
		/// <summary>
		/// The list last loaded from Manager, used as the grid's data source.
		/// </summary>
		private List<EducationLevel> _ds;
		/// <summary>
		/// Record from the last focused row; Delete acts on it.
		/// </summary>
		private EducationLevel _current;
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
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn ID;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn LevelName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocumentTypeFrom;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn DocumentTypeTo;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn UVZFrom;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn UVZTo;
		private Panel panel3;
		private Label label1;
		private TextBox txtID;
		private Label label2;
		private TextBox txtName;
		private Label label3;
		private TextBox txtDocFrom;
		private Label label4;
		private TextBox txtDocTo;
		private Label label5;
		private TextBox txtUvzFrom;
		private Label label6;
		private TextBox txtUvzTo;

		public frmEducationLevels()
		{
			InitializeComponent();
		}

		private void mnuAdd_Click(object sender, EventArgs e)
		{
			EducationLevel item = new EducationLevel();
			// Nothing is written when FillItem finds an error. The values of the focused row can
			// serve as the starting point for a new record.
			if (FillItem(item))
			{
				Manager.Instance.CreateNewEducationLevel(item);
				DataBind();
			}
		}

		/// <summary>
		/// Проверяет поля записи на форме и переносит их в item; false, если поля заполнены неверно.
		/// </summary>
		private bool FillItem(EducationLevel item)
		{
			strErr = new StringBuilder();
			int id;
			// Each numeric box is checked with TryParse and passed to CheckField as an empty
			// string when parsing fails, so the message names the field. For example, txtDocTo =
			// "abc" adds " - виды документов по (целое число)". All errors are collected before
			// the method returns.
			CheckField(int.TryParse(txtID.Text, out id) ? txtID.Text : "", " - код (целое число)");
			CheckField(txtName.Text, " - наименование");
			int documenttypefrom;
			CheckField(int.TryParse(txtDocFrom.Text, out documenttypefrom) ? txtDocFrom.Text : "", " - виды документов с (целое число)");
			int documenttypeto;
			CheckField(int.TryParse(txtDocTo.Text, out documenttypeto) ? txtDocTo.Text : "", " - виды документов по (целое число)");
			int uvzfrom;
			CheckField(int.TryParse(txtUvzFrom.Text, out uvzfrom) ? txtUvzFrom.Text : "", " - типы учреждений с (целое число)");
			int uvzto;
			CheckField(int.TryParse(txtUvzTo.Text, out uvzto) ? txtUvzTo.Text : "", " - типы учреждений по (целое число)");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Values are written to item only after every check passes, so a failed call leaves
			// item untouched.
			item.ID = id;
			item.LevelName = txtName.Text;
			item.DocumentTypeFrom = documenttypefrom;
			item.DocumentTypeTo = documenttypeto;
			item.UVZFrom = uvzfrom;
			item.UVZTo = uvzto;
			return true;
		}

		private void mnuDelete_Click(object sender, EventArgs e)
		{
			// Nothing is deleted when no row has been focused yet or when the user cancels.
			if (_current != null && MessageBox.Show("Вы хотите удалить запись?",
				"Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				Manager.Instance.DeleteEducationLevel(_current);
			}
			// The list is reloaded in every case, even when nothing was deleted.
			DataBind();
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void frmEducationLevels_Load(object sender, EventArgs e)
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
			_ds = Manager.Instance.GetEducationLevels();
			// Rebinding replaces the grid contents with the freshly loaded list.
			gridControl1.DataSource = _ds;
		}

		private void advBandedGridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			ColumnView view = sender as ColumnView;
			// GetRow gives null for a handle with no data row, and the as-cast also gives null if
			// the row is not an EducationLevel.
			EducationLevel item = view.GetRow(e.FocusedRowHandle) as EducationLevel;
			// Без строки в фокусе (пустой список) прежняя запись остается текущей.
			if (item != null)
			{
				_current = item;
				txtID.Text = item.ID.ToString();
				txtName.Text = item.LevelName;
				txtDocFrom.Text = item.DocumentTypeFrom.ToString();
				txtDocTo.Text = item.DocumentTypeTo.ToString();
				txtUvzFrom.Text = item.UVZFrom.ToString();
				txtUvzTo.Text = item.UVZTo.ToString();
			}
		}

		private void mnuExport_Click(object sender, EventArgs e)
		{
			frmExportDictionary f = new frmExportDictionary(DictionaryType.EducationLevels);
			// Unlike import, export is not followed by a reload.
			f.ShowDialog();
		}

		private void mnuImport_Click(object sender, EventArgs e)
		{
			frmImportDictionary f = new frmImportDictionary(DictionaryType.EducationLevels);
			f.ShowDialog();
			// The grid is reloaded after the import dialog closes, so imported rows appear.
			DataBind();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано или пустая строка.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			// strErr must already have been created by FillItem. Messages after the first are
			// separated by a newline.
			if (strToCompare == null || strToCompare.ToString() == "")
			{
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
		/// The grid columns bind by FieldName to EducationLevel properties, and the view is not
		/// editable, so records change only through the toolbar and the lower panel.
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
			this.ID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.LevelName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.DocumentTypeFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.DocumentTypeTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.UVZFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.UVZTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.panel3 = new Panel();
			this.label1 = new Label();
			this.txtID = new TextBox();
			this.label2 = new Label();
			this.txtName = new TextBox();
			this.label3 = new Label();
			this.txtDocFrom = new TextBox();
			this.label4 = new Label();
			this.txtDocTo = new TextBox();
			this.label5 = new Label();
			this.txtUvzFrom = new TextBox();
			this.label6 = new Label();
			this.txtUvzTo = new TextBox();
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
			this.panel2.Size = new Size(580, 170);
			this.panel2.TabIndex = 1;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new Point(0, 0);
			this.gridControl1.MainView = this.advBandedGridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new Size(580, 170);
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
				this.ID,
				this.LevelName,
				this.DocumentTypeFrom,
				this.DocumentTypeTo,
				this.UVZFrom,
				this.UVZTo});
			this.advBandedGridView1.GridControl = this.gridControl1;
			this.advBandedGridView1.Name = "advBandedGridView1";
			this.advBandedGridView1.OptionsBehavior.AllowIncrementalSearch = true;
			this.advBandedGridView1.OptionsBehavior.Editable = false;
			this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
			this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
			// 
			// gridBand2
			// 
			this.gridBand2.Columns.Add(this.ID);
			this.gridBand2.Columns.Add(this.LevelName);
			this.gridBand2.Columns.Add(this.DocumentTypeFrom);
			this.gridBand2.Columns.Add(this.DocumentTypeTo);
			this.gridBand2.Columns.Add(this.UVZFrom);
			this.gridBand2.Columns.Add(this.UVZTo);
			this.gridBand2.Name = "gridBand2";
			this.gridBand2.Width = 610;
			// 
			// ID
			// 
			this.ID.Caption = "Код";
			this.ID.FieldName = "ID";
			this.ID.Name = "ID";
			this.ID.Visible = true;
			this.ID.Width = 40;
			// 
			// LevelName
			// 
			this.LevelName.Caption = "Наименование";
			this.LevelName.FieldName = "LevelName";
			this.LevelName.Name = "LevelName";
			this.LevelName.Visible = true;
			this.LevelName.Width = 240;
			// 
			// DocumentTypeFrom
			// 
			this.DocumentTypeFrom.Caption = "Вид документа с";
			this.DocumentTypeFrom.FieldName = "DocumentTypeFrom";
			this.DocumentTypeFrom.Name = "DocumentTypeFrom";
			this.DocumentTypeFrom.Visible = true;
			this.DocumentTypeFrom.Width = 110;
			// 
			// DocumentTypeTo
			// 
			this.DocumentTypeTo.Caption = "по";
			this.DocumentTypeTo.FieldName = "DocumentTypeTo";
			this.DocumentTypeTo.Name = "DocumentTypeTo";
			this.DocumentTypeTo.Visible = true;
			this.DocumentTypeTo.Width = 50;
			// 
			// UVZFrom
			// 
			this.UVZFrom.Caption = "Тип учреждения с";
			this.UVZFrom.FieldName = "UVZFrom";
			this.UVZFrom.Name = "UVZFrom";
			this.UVZFrom.Visible = true;
			this.UVZFrom.Width = 120;
			// 
			// UVZTo
			// 
			this.UVZTo.Caption = "по";
			this.UVZTo.FieldName = "UVZTo";
			this.UVZTo.Name = "UVZTo";
			this.UVZTo.Visible = true;
			this.UVZTo.Width = 50;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.txtID);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.txtName);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.txtDocFrom);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.txtDocTo);
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.txtUvzFrom);
			this.panel3.Controls.Add(this.label6);
			this.panel3.Controls.Add(this.txtUvzTo);
			this.panel3.Dock = DockStyle.Bottom;
			this.panel3.Location = new Point(0, 194);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(580, 180);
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
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new Point(12, 67);
			this.label3.Name = "label3";
			this.label3.Size = new Size(150, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Виды документов с";
			// 
			// txtDocFrom
			// 
			this.txtDocFrom.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtDocFrom.Location = new Point(190, 64);
			this.txtDocFrom.Name = "txtDocFrom";
			this.txtDocFrom.Size = new Size(100, 23);
			this.txtDocFrom.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label4.Location = new Point(12, 95);
			this.label4.Name = "label4";
			this.label4.Size = new Size(150, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Виды документов по";
			// 
			// txtDocTo
			// 
			this.txtDocTo.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtDocTo.Location = new Point(190, 92);
			this.txtDocTo.Name = "txtDocTo";
			this.txtDocTo.Size = new Size(100, 23);
			this.txtDocTo.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label5.Location = new Point(12, 123);
			this.label5.Name = "label5";
			this.label5.Size = new Size(150, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Типы учреждений с";
			// 
			// txtUvzFrom
			// 
			this.txtUvzFrom.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtUvzFrom.Location = new Point(190, 120);
			this.txtUvzFrom.Name = "txtUvzFrom";
			this.txtUvzFrom.Size = new Size(100, 23);
			this.txtUvzFrom.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label6.Location = new Point(12, 151);
			this.label6.Name = "label6";
			this.label6.Size = new Size(150, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Типы учреждений по";
			// 
			// txtUvzTo
			// 
			this.txtUvzTo.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtUvzTo.Location = new Point(190, 148);
			this.txtUvzTo.Name = "txtUvzTo";
			this.txtUvzTo.Size = new Size(100, 23);
			this.txtUvzTo.TabIndex = 11;
			// 
			// frmEducationLevels
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(580, 374);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Name = "frmEducationLevels";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Уровни образования";
			this.WindowState = FormWindowState.Maximized;
			this.Load += new EventHandler(this.frmEducationLevels_Load);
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
