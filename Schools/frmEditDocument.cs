/*
 * Dialog for creating or editing a document on education. On load, the document-type combo box is
 * filled from the type list; in Update mode the fields are also filled from the given document.
 * The school is picked in the frmSchools dialog, and the two forms exchange the ID through
 * PublicVariables.CurrentSchoolID. Save checks the required fields, builds a new Document, and
 * calls update or create. It then stores the saved document's ID in
 * PublicVariables.CurrentDocumentID for the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Добавление и редактирование документа об образовании
	/// </summary>
	public class frmEditDocument : Form
	{
		private DocumentMode _mode;
		private Document _doc;
		/// <summary>
		/// The ID of the chosen school. It comes from _doc in Update mode and stays 0 for a new
		/// document until a school is picked.
		/// </summary>
		private int _schoolId;
		private StringBuilder strErr;

		private IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private ComboBox cmbDocType;
		private Label label2;
		private TextBox txtSeries;
		private Label label3;
		private TextBox txtDocNumber;
		private Label label4;
		private MaskedTextBox txtDateIssue;
		private Label label5;
		private TextBox txtSchool;
		private Button btnSchool;
		private Label label6;
		private TextBox txtLastName;
		private Label label7;
		private TextBox txtFirstName;
		private Label label8;
		private TextBox txtFatherName;
		private Label label9;
		private TextBox txtYearBorn;
		private Label label10;
		private TextBox txtYearComplete;
		private Label label11;
		private TextBox txtIdNumber;

		public frmEditDocument(DocumentMode mode, Document doc)
		{
			_mode = mode;
			_doc = doc;
			InitializeComponent();
		}

		private void frmEditDocument_Load(object sender, EventArgs e)
		{
			cmbDocType.DataSource = Manager.Instance.GetDocumentTypes();
			cmbDocType.DisplayMember = "DocTypeName";
			cmbDocType.ValueMember = "DocTypeID";
			// No type is preselected, so SelectedValue stays null and fails validation until the
			// user picks one.
			cmbDocType.SelectedIndex = -1;

			if (_mode == DocumentMode.Update)
			{
				Text = "Редактирование документа";
				// The item is matched through ValueMember, that is, by DocTypeID.
				cmbDocType.SelectedValue = _doc.DocumentTypeID;
				txtSeries.Text = _doc.Series;
				txtDocNumber.Text = _doc.DocNumber;
				txtDateIssue.Text = _doc.DateIssue;
				_schoolId = _doc.SchoolID;
				txtSchool.Text = _doc.SchoolName;
				txtLastName.Text = _doc.LastName;
				txtFirstName.Text = _doc.FirstName;
				txtFatherName.Text = _doc.FatherName;
				txtYearBorn.Text = _doc.YearBorn;
				txtYearComplete.Text = _doc.YearComplete;
				txtIdNumber.Text = _doc.IdNumber;
			}
		}

		private void btnSchool_Click(object sender, EventArgs e)
		{
			// frmSchools сообщает выбор через PublicVariables.CurrentSchoolID.
			PublicVariables.CurrentSchoolID = _schoolId;
			frmSchools f = new frmSchools(DictionaryShow.Select);
			f.ShowDialog(this);
			if (PublicVariables.CurrentSchoolID != 0 && PublicVariables.CurrentSchoolID != _schoolId)
			{
				_schoolId = PublicVariables.CurrentSchoolID;
				School s = Manager.Instance.GetSchool(_schoolId.ToString());
				// The box shows the name and years, for example "Школа c 1990 по 2000".
				txtSchool.Text = s.SchoolName + " c " + s.YearFrom + " по " + s.YearTo;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			DateTime dt;
			strErr = new StringBuilder();
			CheckField(cmbDocType.SelectedValue, " - вид документа");
			CheckField(txtDocNumber.Text, " - номер документа");
			// The date must parse with DateTime.TryParse. Only the text is stored, and dt is not
			// used afterwards.
			CheckField(DateTime.TryParse(txtDateIssue.Text, out dt) ? txtDateIssue.Text : "", " - дата выдачи");
			// The check relies on the read-only school box, which only loading or the school
			// picker can fill.
			CheckField(txtSchool.Text, " - учреждение образования");
			CheckField(txtLastName.Text, " - фамилия");
			CheckField(txtFirstName.Text, " - имя");
			CheckField(txtYearComplete.Text, " - год окончания");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Document d = new Document();
			// A fresh object is built. In Update mode it keeps _doc's ID and hidden flag; a new
			// document gets 0 and false.
			d.DocumentID = _mode == DocumentMode.Update ? _doc.DocumentID : 0;
			d.IsHidden = _mode == DocumentMode.Update ? _doc.IsHidden : false;
			// Validation has already rejected a null SelectedValue, so the cast only needs
			// DocTypeID values to be int.
			d.DocumentTypeID = (int)cmbDocType.SelectedValue;
			d.Series = txtSeries.Text;
			d.DocNumber = txtDocNumber.Text;
			d.DateIssue = txtDateIssue.Text;
			d.SchoolID = _schoolId;
			d.LastName = txtLastName.Text;
			d.FirstName = txtFirstName.Text;
			d.FatherName = txtFatherName.Text;
			d.YearBorn = txtYearBorn.Text;
			d.YearComplete = txtYearComplete.Text;
			d.IdNumber = txtIdNumber.Text;

			if (_mode == DocumentMode.Update)
			{
				Manager.Instance.UpdateDocument(d);
				PublicVariables.CurrentDocumentID = d.DocumentID;
			}
			else
			{
				Manager.Instance.CreateNewDocument(d);
				// For a new document, the ID is read back as the largest document ID after it is
				// created.
				PublicVariables.CurrentDocumentID = Manager.Instance.GetMaxDocumentID();
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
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
		/// panel2's font is inherited by its child controls. txtSchool is read-only and skipped by
		/// Tab, so only btnSchool can change it. The year boxes allow at most 4 characters.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.panel2 = new Panel();
			this.label1 = new Label();
			this.cmbDocType = new ComboBox();
			this.label2 = new Label();
			this.txtSeries = new TextBox();
			this.label3 = new Label();
			this.txtDocNumber = new TextBox();
			this.label4 = new Label();
			this.txtDateIssue = new MaskedTextBox();
			this.label5 = new Label();
			this.txtSchool = new TextBox();
			this.btnSchool = new Button();
			this.label6 = new Label();
			this.txtLastName = new TextBox();
			this.label7 = new Label();
			this.txtFirstName = new TextBox();
			this.label8 = new Label();
			this.txtFatherName = new TextBox();
			this.label9 = new Label();
			this.txtYearBorn = new TextBox();
			this.label10 = new Label();
			this.txtYearComplete = new TextBox();
			this.label11 = new Label();
			this.txtIdNumber = new TextBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 367);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(640, 38);
			this.panel1.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnOk.Location = new Point(390, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(116, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Сохранить";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnCancel.Location = new Point(512, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(116, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.cmbDocType);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtSeries);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txtDocNumber);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.txtDateIssue);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.txtSchool);
			this.panel2.Controls.Add(this.btnSchool);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.txtLastName);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.txtFirstName);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.txtFatherName);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.txtYearBorn);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.txtYearComplete);
			this.panel2.Controls.Add(this.label11);
			this.panel2.Controls.Add(this.txtIdNumber);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(640, 367);
			this.panel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 18);
			this.label1.Name = "label1";
			this.label1.Text = "Вид документа";
			// 
			// cmbDocType
			// 
			this.cmbDocType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbDocType.Location = new Point(230, 15);
			this.cmbDocType.Name = "cmbDocType";
			this.cmbDocType.Size = new Size(398, 24);
			this.cmbDocType.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 51);
			this.label2.Name = "label2";
			this.label2.Text = "Серия";
			// 
			// txtSeries
			// 
			this.txtSeries.Location = new Point(230, 48);
			this.txtSeries.Name = "txtSeries";
			this.txtSeries.Size = new Size(80, 23);
			this.txtSeries.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(330, 51);
			this.label3.Name = "label3";
			this.label3.Text = "Номер";
			// 
			// txtDocNumber
			// 
			this.txtDocNumber.Location = new Point(390, 48);
			this.txtDocNumber.Name = "txtDocNumber";
			this.txtDocNumber.Size = new Size(120, 23);
			this.txtDocNumber.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(15, 84);
			this.label4.Name = "label4";
			this.label4.Text = "Дата выдачи";
			// 
			// txtDateIssue
			// 
			this.txtDateIssue.Location = new Point(230, 81);
			this.txtDateIssue.Mask = "00/00/0000";
			this.txtDateIssue.Name = "txtDateIssue";
			this.txtDateIssue.Size = new Size(80, 23);
			this.txtDateIssue.TabIndex = 3;
			this.txtDateIssue.ValidatingType = typeof(System.DateTime);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(15, 117);
			this.label5.Name = "label5";
			this.label5.Text = "Учреждение образования";
			// 
			// txtSchool
			// 
			this.txtSchool.Location = new Point(230, 114);
			this.txtSchool.Name = "txtSchool";
			this.txtSchool.ReadOnly = true;
			this.txtSchool.Size = new Size(346, 23);
			this.txtSchool.TabStop = false;
			// 
			// btnSchool
			// 
			this.btnSchool.Location = new Point(582, 114);
			this.btnSchool.Name = "btnSchool";
			this.btnSchool.Size = new Size(46, 23);
			this.btnSchool.TabIndex = 4;
			this.btnSchool.Text = "...";
			this.btnSchool.UseVisualStyleBackColor = true;
			this.btnSchool.Click += new EventHandler(this.btnSchool_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(15, 150);
			this.label6.Name = "label6";
			this.label6.Text = "Фамилия";
			// 
			// txtLastName
			// 
			this.txtLastName.Location = new Point(230, 147);
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new Size(280, 23);
			this.txtLastName.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(15, 183);
			this.label7.Name = "label7";
			this.label7.Text = "Имя";
			// 
			// txtFirstName
			// 
			this.txtFirstName.Location = new Point(230, 180);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new Size(280, 23);
			this.txtFirstName.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new Point(15, 216);
			this.label8.Name = "label8";
			this.label8.Text = "Отчество";
			// 
			// txtFatherName
			// 
			this.txtFatherName.Location = new Point(230, 213);
			this.txtFatherName.Name = "txtFatherName";
			this.txtFatherName.Size = new Size(280, 23);
			this.txtFatherName.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new Point(15, 249);
			this.label9.Name = "label9";
			this.label9.Text = "Год рождения";
			// 
			// txtYearBorn
			// 
			this.txtYearBorn.Location = new Point(230, 246);
			this.txtYearBorn.MaxLength = 4;
			this.txtYearBorn.Name = "txtYearBorn";
			this.txtYearBorn.Size = new Size(60, 23);
			this.txtYearBorn.TabIndex = 8;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new Point(15, 282);
			this.label10.Name = "label10";
			this.label10.Text = "Год окончания";
			// 
			// txtYearComplete
			// 
			this.txtYearComplete.Location = new Point(230, 279);
			this.txtYearComplete.MaxLength = 4;
			this.txtYearComplete.Name = "txtYearComplete";
			this.txtYearComplete.Size = new Size(60, 23);
			this.txtYearComplete.TabIndex = 9;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new Point(15, 315);
			this.label11.Name = "label11";
			this.label11.Text = "Идентификационный №";
			// 
			// txtIdNumber
			// 
			this.txtIdNumber.Location = new Point(230, 312);
			this.txtIdNumber.Name = "txtIdNumber";
			this.txtIdNumber.Size = new Size(200, 23);
			this.txtIdNumber.TabIndex = 10;
			// 
			// frmEditDocument
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(640, 405);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditDocument";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Новый документ";
			this.Load += new EventHandler(this.frmEditDocument_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
