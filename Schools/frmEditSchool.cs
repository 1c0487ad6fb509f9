/*
 * Dialog that creates or edits one school record. Load fills the ownership-form and region lists
 * and, in Edit mode, copies the passed School into the controls. The school type and the governing
 * body are picked in separate dictionary dialogs: their IDs are kept in _typeId and _curatorId,
 * and the read-only boxes show only the names. Saving checks the required fields, builds a new
 * School, rejects duplicates through Manager, writes the record and stores its ID in
 * PublicVariables.CurrentSchoolID before closing with OK.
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
	/// Добавление и редактирование учреждения образования
	/// </summary>
	public class frmEditSchool : Form
	{
		private SchoolMode _mode;
		private School _school;
		/// <summary>
		/// ID of the chosen school type. txtType shows only the name, so this field is the value
		/// that gets saved.
		/// </summary>
		private int _typeId;
		private int _curatorId;
		private StringBuilder strErr;
		/// <summary>
		/// Stays false while Load binds cmbObls, so the binding does not trigger a district reload.
		/// It becomes true once the region list is ready.
		/// </summary>
		private bool _handleSelIndex;

		private IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private TextBox txtName;
		private Label label2;
		private TextBox txtYearFrom;
		private Label label3;
		private TextBox txtYearTo;
		private Label label4;
		private TextBox txtType;
		private Button btnType;
		private Label label5;
		private ComboBox cmbPropriety;
		private Label label6;
		private TextBox txtCurator;
		private Button btnCurator;
		private Label label7;
		private ComboBox cmbObls;
		private Label label8;
		private ComboBox cmbRajons;
		private Label label9;
		private TextBox txtLocality;
		private Label label10;
		private TextBox txtAddress;
		private Label label11;
		private TextBox txtPhone;

		public frmEditSchool(SchoolMode mode, School school)
		{
			_mode = mode;
			_school = school;
			InitializeComponent();
		}

		private void frmEditSchool_Load(object sender, EventArgs e)
		{
			cmbPropriety.DataSource = Manager.Instance.GetProprietyTypes();
			cmbPropriety.DisplayMember = "ProprietyName";
			cmbPropriety.ValueMember = "ProprietyID";
			// Index -1 leaves nothing selected, so SelectedValue is null until the user picks an
			// entry, and CheckField then reports the field.
			cmbPropriety.SelectedIndex = -1;
			cmbObls.DataSource = Manager.Instance.GetObls();
			cmbObls.DisplayMember = "Name";
			cmbObls.ValueMember = "Obl";
			cmbObls.SelectedIndex = -1;
			// Районы загружаются только после привязки списка областей.
			_handleSelIndex = true;

			if (_mode == SchoolMode.Edit)
			{
				Text = "Редактирование учреждения образования";
				txtName.Text = _school.SchoolName;
				txtYearFrom.Text = _school.YearFrom;
				txtYearTo.Text = _school.YearTo;
				_typeId = _school.TypeId;
				txtType.Text = _school.TypeName;
				_curatorId = _school.CuratorID;
				txtCurator.Text = _school.CuratorName;
				cmbPropriety.SelectedValue = _school.ProprietyID;
				// Selecting the region fires cmbObls_SelectedValueChanged, which loads that
				// region's districts. cmbRajons.SelectedValue can only find a match after this
				// line, so these two lines must keep this order.
				cmbObls.SelectedValue = _school.Obl;
				cmbRajons.SelectedValue = _school.Rajon;
				txtLocality.Text = _school.Locality;
				txtAddress.Text = _school.Address;
				txtPhone.Text = _school.Phone;
			}
		}

		private void cmbObls_SelectedValueChanged(object sender, EventArgs e)
		{
			if (_handleSelIndex && cmbObls.SelectedIndex != -1)
			{
				// Each reload replaces the district list and clears the district choice.
				cmbRajons.DataSource = Manager.Instance.GetRajons(cmbObls.SelectedValue.ToString());
				cmbRajons.DisplayMember = "Name";
				cmbRajons.ValueMember = "Rajon";
				cmbRajons.SelectedIndex = -1;
			}
		}

		private void btnType_Click(object sender, EventArgs e)
		{
			frmSchoolTypes f = new frmSchoolTypes(DictionaryShow.Select);
			// A zero ID from the picker means nothing was chosen, so the current type is kept.
			if (f.ShowDialog(this) == DialogResult.OK && f.SelectedSchoolTypeID != 0)
			{
				_typeId = f.SelectedSchoolTypeID;
				// The displayed name comes from the dictionary entry whose TypeID equals the
				// picked ID.
				foreach (SchoolType t in Manager.Instance.GetSchoolTypes())
				{
					if (t.TypeID == _typeId)
						txtType.Text = t.TypeName;
				}
			}
		}

		private void btnCurator_Click(object sender, EventArgs e)
		{
			frmCurators f = new frmCurators(DictionaryShow.Select);
			if (f.ShowDialog(this) == DialogResult.OK && f.SelectedCuratorTypeID != 0)
			{
				_curatorId = f.SelectedCuratorTypeID;
				foreach (CuratorType c in Manager.Instance.GetCuratorTypes())
				{
					if (c.CuratorID == _curatorId)
						txtCurator.Text = c.CuratorName;
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Every required field is checked before any return, so the warning lists all the
			// missing ones at once. Year to, locality, address and phone are optional.
			strErr = new StringBuilder();
			CheckField(txtName.Text, " - наименование учреждения");
			CheckField(txtYearFrom.Text, " - год начала деятельности");
			// The type and the governing body are checked through their read-only text boxes,
			// which only the pickers or Load in Edit mode fill.
			CheckField(txtType.Text, " - тип учреждения");
			CheckField(cmbPropriety.SelectedValue, " - форма собственности");
			CheckField(txtCurator.Text, " - орган управления");
			CheckField(cmbObls.SelectedValue, " - область");
			CheckField(cmbRajons.SelectedValue, " - район");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			School s = new School();
			s.ID = _mode == SchoolMode.Edit ? _school.ID : 0;
			s.SchoolName = txtName.Text;
			s.YearFrom = txtYearFrom.Text;
			s.YearTo = txtYearTo.Text;
			s.TypeId = _typeId;
			s.ProprietyID = (int)cmbPropriety.SelectedValue;
			s.CuratorID = _curatorId;
			s.Obl = cmbObls.SelectedValue.ToString();
			s.Rajon = cmbRajons.SelectedValue.ToString();
			s.Locality = txtLocality.Text;
			s.Address = txtAddress.Text;
			s.Phone = txtPhone.Text;

			if (_mode == SchoolMode.Edit)
			{
				// A nonzero result from GetExistedSchoolID stops the update with the same warning
				// used for a new record.
				if (Manager.Instance.GetExistedSchoolID(s) != 0)
				{
					MessageBox.Show("Учреждение с такими данными уже есть в справочнике.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				Manager.Instance.UpdateSchool(s);
				PublicVariables.CurrentSchoolID = s.ID;
			}
			else
			{
				if (Manager.Instance.IsSchoolExists(s))
				{
					MessageBox.Show("Учреждение с такими данными уже есть в справочнике.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				Manager.Instance.CreateNewSchool(s);
				// The new ID is read back as the largest school ID after the insert.
				PublicVariables.CurrentSchoolID = Manager.Instance.GetMaxSchoolID();
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			// Null covers a combo box with no selection. If the name and the region are both
			// missing, strErr becomes " - наименование учреждения\n - область". strErr must
			// already have been created by btnOk_Click.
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

		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.panel2 = new Panel();
			this.label1 = new Label();
			this.txtName = new TextBox();
			this.label2 = new Label();
			this.txtYearFrom = new TextBox();
			this.label3 = new Label();
			this.txtYearTo = new TextBox();
			this.label4 = new Label();
			this.txtType = new TextBox();
			this.btnType = new Button();
			this.label5 = new Label();
			this.cmbPropriety = new ComboBox();
			this.label6 = new Label();
			this.txtCurator = new TextBox();
			this.btnCurator = new Button();
			this.label7 = new Label();
			this.cmbObls = new ComboBox();
			this.label8 = new Label();
			this.cmbRajons = new ComboBox();
			this.label9 = new Label();
			this.txtLocality = new TextBox();
			this.label10 = new Label();
			this.txtAddress = new TextBox();
			this.label11 = new Label();
			this.txtPhone = new TextBox();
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
			this.panel2.Controls.Add(this.txtName);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtYearFrom);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txtYearTo);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.txtType);
			this.panel2.Controls.Add(this.btnType);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.cmbPropriety);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.txtCurator);
			this.panel2.Controls.Add(this.btnCurator);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.cmbObls);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.cmbRajons);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.txtLocality);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.txtAddress);
			this.panel2.Controls.Add(this.label11);
			this.panel2.Controls.Add(this.txtPhone);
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
			this.label1.Text = "Наименование учреждения";
			// 
			// txtName
			// 
			this.txtName.Location = new Point(210, 15);
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(418, 23);
			this.txtName.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 51);
			this.label2.Name = "label2";
			this.label2.Text = "Годы деятельности: с";
			// 
			// txtYearFrom
			// 
			this.txtYearFrom.Location = new Point(210, 48);
			this.txtYearFrom.MaxLength = 4;
			this.txtYearFrom.Name = "txtYearFrom";
			this.txtYearFrom.Size = new Size(60, 23);
			this.txtYearFrom.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(280, 51);
			this.label3.Name = "label3";
			this.label3.Text = "по";
			// 
			// txtYearTo
			// 
			this.txtYearTo.Location = new Point(310, 48);
			this.txtYearTo.MaxLength = 4;
			this.txtYearTo.Name = "txtYearTo";
			this.txtYearTo.Size = new Size(60, 23);
			this.txtYearTo.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(15, 84);
			this.label4.Name = "label4";
			this.label4.Text = "Тип учреждения";
			// 
			// txtType
			// 
			this.txtType.Location = new Point(210, 81);
			this.txtType.Name = "txtType";
			this.txtType.ReadOnly = true;
			this.txtType.Size = new Size(366, 23);
			this.txtType.TabStop = false;
			// 
			// btnType
			// 
			this.btnType.Location = new Point(582, 81);
			this.btnType.Name = "btnType";
			this.btnType.Size = new Size(46, 23);
			this.btnType.TabIndex = 3;
			this.btnType.Text = "...";
			this.btnType.UseVisualStyleBackColor = true;
			this.btnType.Click += new EventHandler(this.btnType_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(15, 117);
			this.label5.Name = "label5";
			this.label5.Text = "Форма собственности";
			// 
			// cmbPropriety
			// 
			this.cmbPropriety.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbPropriety.Location = new Point(210, 114);
			this.cmbPropriety.Name = "cmbPropriety";
			this.cmbPropriety.Size = new Size(418, 24);
			this.cmbPropriety.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(15, 150);
			this.label6.Name = "label6";
			this.label6.Text = "Орган управления";
			// 
			// txtCurator
			// 
			this.txtCurator.Location = new Point(210, 147);
			this.txtCurator.Name = "txtCurator";
			this.txtCurator.ReadOnly = true;
			this.txtCurator.Size = new Size(366, 23);
			this.txtCurator.TabStop = false;
			// 
			// btnCurator
			// 
			this.btnCurator.Location = new Point(582, 147);
			this.btnCurator.Name = "btnCurator";
			this.btnCurator.Size = new Size(46, 23);
			this.btnCurator.TabIndex = 5;
			this.btnCurator.Text = "...";
			this.btnCurator.UseVisualStyleBackColor = true;
			this.btnCurator.Click += new EventHandler(this.btnCurator_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(15, 183);
			this.label7.Name = "label7";
			this.label7.Text = "Область";
			// 
			// cmbObls
			// 
			this.cmbObls.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbObls.Location = new Point(210, 180);
			this.cmbObls.Name = "cmbObls";
			this.cmbObls.Size = new Size(260, 24);
			this.cmbObls.TabIndex = 6;
			this.cmbObls.SelectedValueChanged += new EventHandler(this.cmbObls_SelectedValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new Point(15, 216);
			this.label8.Name = "label8";
			this.label8.Text = "Район";
			// 
			// cmbRajons
			// 
			this.cmbRajons.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbRajons.Location = new Point(210, 213);
			this.cmbRajons.Name = "cmbRajons";
			this.cmbRajons.Size = new Size(260, 24);
			this.cmbRajons.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new Point(15, 249);
			this.label9.Name = "label9";
			this.label9.Text = "Местность";
			// 
			// txtLocality
			// 
			this.txtLocality.Location = new Point(210, 246);
			this.txtLocality.MaxLength = 1;
			this.txtLocality.Name = "txtLocality";
			this.txtLocality.Size = new Size(30, 23);
			this.txtLocality.TabIndex = 8;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new Point(15, 282);
			this.label10.Name = "label10";
			this.label10.Text = "Адрес";
			// 
			// txtAddress
			// 
			this.txtAddress.Location = new Point(210, 279);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new Size(418, 23);
			this.txtAddress.TabIndex = 9;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new Point(15, 315);
			this.label11.Name = "label11";
			this.label11.Text = "Телефон";
			// 
			// txtPhone
			// 
			this.txtPhone.Location = new Point(210, 312);
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new Size(200, 23);
			this.txtPhone.TabIndex = 10;
			// 
			// frmEditSchool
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
			this.Name = "frmEditSchool";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Новое учреждение образования";
			this.Load += new EventHandler(this.frmEditSchool_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
