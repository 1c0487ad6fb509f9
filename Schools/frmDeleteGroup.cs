/*
 * Dialog that deletes all documents of an Obl, optionally narrowed to a Rajon or a single school.
 * Three cascading combo boxes are filled from Manager.Instance: choosing an Obl reloads the Rajon
 * list, and choosing a Rajon reloads the school list. The "..." button can also pick the school
 * through frmSchools via PublicVariables.CurrentSchoolID. OK requires an Obl, asks for
 * confirmation naming the narrowest chosen level, and passes empty strings for unchosen levels to
 * DeleteDocuments.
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
	/// Удаление документов области, района или учреждения
	/// </summary>
	public class frmDeleteGroup : Form
	{
		/// <summary>
		/// Collects missing-field messages; btnOk_Click replaces it on every click, so messages
		/// never carry over between clicks.
		/// </summary>
		private StringBuilder strErr;
		/// <summary>
		/// Stays false while Load binds cmbObls, because assigning DataSource raises
		/// SelectedValueChanged while the binding is still being set up.
		/// </summary>
		private bool _handleSelIndex;

		private IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private ComboBox cmbObls;
		private Label label2;
		private ComboBox cmbRajons;
		private Label label3;
		private ComboBox cmbUVZ;
		private Button btnUvz;

		public frmDeleteGroup()
		{
			InitializeComponent();
		}

		private void frmDeleteGroup_Load(object sender, EventArgs e)
		{
			cmbObls.DataSource = Manager.Instance.GetObls();
			cmbObls.DisplayMember = "Name";
			cmbObls.ValueMember = "Obl";
			cmbObls.SelectedIndex = -1;
			// Как в frmExport: обработка включается после привязки списка областей.
			_handleSelIndex = true;
		}

		private void cmbObls_SelectedValueChanged(object sender, EventArgs e)
		{
			if (_handleSelIndex && cmbObls.SelectedIndex != -1)
			{
				cmbRajons.DataSource = Manager.Instance.GetRajons(cmbObls.SelectedValue.ToString());
				cmbRajons.DisplayMember = "Name";
				cmbRajons.ValueMember = "Rajon";
				// Setting -1 after the new list is bound leaves no Rajon chosen. The resulting
				// SelectedIndexChanged reaches the else branch below and clears the school list.
				cmbRajons.SelectedIndex = -1;
			}
		}

		private void cmbRajons_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Список учреждений зависит от района; без района учреждение не выбрать.
			if (cmbRajons.SelectedIndex != -1)
			{
				cmbUVZ.DataSource = Manager.Instance.GetSchools(cmbObls.SelectedValue.ToString(), cmbRajons.SelectedValue.ToString());
				cmbUVZ.DisplayMember = "SchoolName";
				cmbUVZ.ValueMember = "ID";
				cmbUVZ.SelectedIndex = -1;
			}
			else
				cmbUVZ.DataSource = null;
		}

		private void btnUvz_Click(object sender, EventArgs e)
		{
			// Reset to 0 first, so a picker closed without a choice can be told apart from a
			// selection.
			PublicVariables.CurrentSchoolID = 0;
			frmSchools sch = new frmSchools(DictionaryShow.Select);
			sch.ShowDialog(this);
			// Выбор применяется, только если учреждение есть в списке выбранного района.
			if (PublicVariables.CurrentSchoolID != 0)
			{
				cmbUVZ.SelectedValue = PublicVariables.CurrentSchoolID;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			strErr = new StringBuilder();
			// Only the Obl is required; Rajon and school may stay empty to widen the deletion.
			CheckField(cmbObls.SelectedValue, " - область");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string obl = cmbObls.SelectedValue.ToString();
			// Unchosen levels become empty strings, which is the form in which DeleteDocuments
			// receives them.
			string rajon = cmbRajons.SelectedIndex != -1 ? cmbRajons.SelectedValue.ToString() : "";
			string schoolid = cmbUVZ.SelectedIndex != -1 ? cmbUVZ.SelectedValue.ToString() : "";
			string what = "области " + cmbObls.Text;
			// The wording follows the narrowest level: a school beats a Rajon, which beats the
			// Obl. For example, an Obl and a Rajon with no school give the Rajon text with the Obl
			// name in brackets.
			if (schoolid != "")
				what = "учреждения " + cmbUVZ.Text;
			else if (rajon != "")
				what = "района " + cmbRajons.Text + " (" + cmbObls.Text + ")";
			if (MessageBox.Show("Вы хотите удалить все документы " + what + "?", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				return;
			// Deletion happens only after OK in the confirmation box, and the returned count is
			// then shown.
			int deleted = Manager.Instance.DeleteDocuments(obl, rajon, schoolid);
			MessageBox.Show("Удалено документов: " + deleted, "Удалить группу", MessageBoxButtons.OK, MessageBoxIcon.Information);
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			// Needs strErr created beforehand, as btnOk_Click does. A null value and an empty
			// string both count as missing.
			if (strToCompare == null || strToCompare.ToString() == "")
			{
				// A newline goes only between entries, so two missing fields give two lines with
				// no blank line before the first.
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
			this.cmbObls = new ComboBox();
			this.label2 = new Label();
			this.cmbRajons = new ComboBox();
			this.label3 = new Label();
			this.cmbUVZ = new ComboBox();
			this.btnUvz = new Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 120);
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
			this.btnOk.Text = "Удалить";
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
			this.btnCancel.Text = "Закрыть";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.cmbObls);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.cmbRajons);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.cmbUVZ);
			this.panel2.Controls.Add(this.btnUvz);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(640, 120);
			this.panel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 18);
			this.label1.Name = "label1";
			this.label1.Text = "Область";
			// 
			// cmbObls
			// 
			this.cmbObls.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbObls.Location = new Point(190, 15);
			this.cmbObls.Name = "cmbObls";
			this.cmbObls.Size = new Size(260, 24);
			this.cmbObls.TabIndex = 0;
			this.cmbObls.SelectedValueChanged += new EventHandler(this.cmbObls_SelectedValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 51);
			this.label2.Name = "label2";
			this.label2.Text = "Район";
			// 
			// cmbRajons
			// 
			this.cmbRajons.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbRajons.Location = new Point(190, 48);
			this.cmbRajons.Name = "cmbRajons";
			this.cmbRajons.Size = new Size(260, 24);
			this.cmbRajons.TabIndex = 1;
			this.cmbRajons.SelectedIndexChanged += new EventHandler(this.cmbRajons_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(15, 84);
			this.label3.Name = "label3";
			this.label3.Text = "Учреждение образования";
			// 
			// cmbUVZ
			// 
			this.cmbUVZ.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbUVZ.Location = new Point(190, 81);
			this.cmbUVZ.Name = "cmbUVZ";
			this.cmbUVZ.Size = new Size(386, 24);
			this.cmbUVZ.TabIndex = 2;
			// 
			// btnUvz
			// 
			this.btnUvz.Location = new Point(582, 81);
			this.btnUvz.Name = "btnUvz";
			this.btnUvz.Size = new Size(46, 23);
			this.btnUvz.TabIndex = 3;
			this.btnUvz.Text = "...";
			this.btnUvz.UseVisualStyleBackColor = true;
			this.btnUvz.Click += new EventHandler(this.btnUvz_Click);
			// 
			// frmDeleteGroup
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(640, 158);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDeleteGroup";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Удалить группу";
			this.Load += new EventHandler(this.frmDeleteGroup_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
