/*
 * Shows the education institutions of a chosen oblast and, if one is picked, one of its districts
 * in a read-only grid that can be sent to print preview. Load fills the oblast list. Choosing an
 * oblast refills the district list. Each of these steps, and any district choice, re-reads the
 * grid through DataBind. _handleSelIndex keeps the events raised while a list is being rebound
 * from reloading the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Список учреждений образования области или района для печати
	/// </summary>
	public class frmUVZList : Form
	{
		/// <summary>
		/// False until Load has bound the oblasts, and again while the district list is being
		/// rebound; both selection handlers do nothing while it is false.
		/// </summary>
		private bool _handleSelIndex;

		private IContainer components = null;
		private Panel panel1;
		private Label label1;
		private ComboBox cmbObls;
		private Label label2;
		private ComboBox cmbRajons;
		private Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SchoolName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn YearFrom;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn YearTo;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn NDoc;
		private Panel panel3;
		private Button btnPrint;
		private Button btnCancel;

		public frmUVZList()
		{
			InitializeComponent();
		}

		private void frmUVZList_Load(object sender, EventArgs e)
		{
			cmbObls.DataSource = Manager.Instance.GetObls();
			cmbObls.DisplayMember = "Name";
			cmbObls.ValueMember = "Obl";
			// Binding a DataSource selects its first row. Resetting to -1 leaves no oblast chosen,
			// so the first DataBind sends empty strings for both filters.
			cmbObls.SelectedIndex = -1;
			_handleSelIndex = true;
			DataBind();
		}

		private void DataBind()
		{
			string obl = cmbObls.SelectedIndex != -1 ? cmbObls.SelectedValue.ToString() : "";
			string rajon = cmbRajons.SelectedIndex != -1 ? cmbRajons.SelectedValue.ToString() : "";
			gridControl1.DataSource = Manager.Instance.GetListUVZ(obl, rajon);
		}

		private void cmbObls_SelectedValueChanged(object sender, EventArgs e)
		{
			if (_handleSelIndex && cmbObls.SelectedIndex != -1)
			{
				// Привязка районов сбрасывает выбор района, и список перечитывается по области.
				_handleSelIndex = false;
				cmbRajons.DataSource = Manager.Instance.GetRajons(cmbObls.SelectedValue.ToString());
				cmbRajons.DisplayMember = "Name";
				cmbRajons.ValueMember = "Rajon";
				cmbRajons.SelectedIndex = -1;
				_handleSelIndex = true;
				DataBind();
			}
		}

		private void cmbRajons_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_handleSelIndex)
				DataBind();
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			gridControl1.ShowPrintPreview();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.label1 = new Label();
			this.cmbObls = new ComboBox();
			this.label2 = new Label();
			this.cmbRajons = new ComboBox();
			this.panel2 = new Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.SchoolName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.YearFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.YearTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.NDoc = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.panel3 = new Panel();
			this.btnPrint = new Button();
			this.btnCancel = new Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((ISupportInitialize)(this.gridControl1)).BeginInit();
			((ISupportInitialize)(this.advBandedGridView1)).BeginInit();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cmbObls);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.cmbRajons);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(740, 44);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Text = "Область";
			// 
			// cmbObls
			// 
			this.cmbObls.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbObls.Location = new Point(80, 10);
			this.cmbObls.Name = "cmbObls";
			this.cmbObls.Size = new Size(260, 24);
			this.cmbObls.TabIndex = 0;
			this.cmbObls.SelectedValueChanged += new EventHandler(this.cmbObls_SelectedValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(360, 14);
			this.label2.Name = "label2";
			this.label2.Text = "Район";
			// 
			// cmbRajons
			// 
			this.cmbRajons.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbRajons.Location = new Point(415, 10);
			this.cmbRajons.Name = "cmbRajons";
			this.cmbRajons.Size = new Size(260, 24);
			this.cmbRajons.TabIndex = 1;
			this.cmbRajons.SelectedIndexChanged += new EventHandler(this.cmbRajons_SelectedIndexChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 44);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(740, 368);
			this.panel2.TabIndex = 1;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new Point(0, 0);
			this.gridControl1.MainView = this.advBandedGridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new Size(740, 368);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.advBandedGridView1});
			// 
			// advBandedGridView1
			// 
			this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
				this.gridBand1});
			this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
				this.SchoolName,
				this.YearFrom,
				this.YearTo,
				this.NDoc});
			this.advBandedGridView1.GridControl = this.gridControl1;
			this.advBandedGridView1.Name = "advBandedGridView1";
			this.advBandedGridView1.OptionsBehavior.Editable = false;
			this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
			// 
			// gridBand1
			// 
			this.gridBand1.Caption = "Список учреждений образования";
			this.gridBand1.Columns.Add(this.SchoolName);
			this.gridBand1.Columns.Add(this.YearFrom);
			this.gridBand1.Columns.Add(this.YearTo);
			this.gridBand1.Columns.Add(this.NDoc);
			this.gridBand1.Name = "gridBand1";
			this.gridBand1.Width = 700;
			// 
			// SchoolName
			// 
			this.SchoolName.Caption = "Наименование учреждения";
			this.SchoolName.FieldName = "SchoolName";
			this.SchoolName.Name = "SchoolName";
			this.SchoolName.Visible = true;
			this.SchoolName.Width = 500;
			// 
			// YearFrom
			// 
			this.YearFrom.Caption = "с";
			this.YearFrom.FieldName = "YearFrom";
			this.YearFrom.Name = "YearFrom";
			this.YearFrom.Visible = true;
			this.YearFrom.Width = 60;
			// 
			// YearTo
			// 
			this.YearTo.Caption = "по";
			this.YearTo.FieldName = "YearTo";
			this.YearTo.Name = "YearTo";
			this.YearTo.Visible = true;
			this.YearTo.Width = 60;
			// 
			// NDoc
			// 
			this.NDoc.Caption = "Док-тов";
			this.NDoc.FieldName = "NDoc";
			this.NDoc.Name = "NDoc";
			this.NDoc.Visible = true;
			this.NDoc.Width = 80;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnPrint);
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Dock = DockStyle.Bottom;
			this.panel3.Location = new Point(0, 412);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(740, 38);
			this.panel3.TabIndex = 2;
			// 
			// btnPrint
			// 
			this.btnPrint.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnPrint.Location = new Point(490, 6);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new Size(116, 23);
			this.btnPrint.TabIndex = 0;
			this.btnPrint.Text = "Печать";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnCancel.Location = new Point(612, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(116, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Закрыть";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmUVZList
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(740, 450);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Name = "frmUVZList";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Список для печати";
			this.Load += new EventHandler(this.frmUVZList_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			((ISupportInitialize)(this.gridControl1)).EndInit();
			((ISupportInitialize)(this.advBandedGridView1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
