/*
 * Dialog that moves every document of one school to another. The constructor takes the source ID,
 * and Load shows that school. The "..." button picks the target through frmSchools and the shared
 * PublicVariables.CurrentSchoolID. OK asks for confirmation, then calls
 * Manager.Instance.ChangeSchool and reports how many documents moved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Перенос всех документов учреждения в другое учреждение
	/// </summary>
	public class frmChangeSchool : Form
	{
		private int _schoolId;
		/// <summary>
		/// Target school; 0 means none has been chosen yet, which btnOk_Click rejects.
		/// </summary>
		private int _newSchoolId;

		private IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private TextBox txtSchool;
		private Label label2;
		private TextBox txtNewSchool;
		private Button btnNewSchool;

		public frmChangeSchool(int schoolId)
		{
			_schoolId = schoolId;
			InitializeComponent();
		}

		private void frmChangeSchool_Load(object sender, EventArgs e)
		{
			txtSchool.Text = SchoolText(_schoolId);
		}

		private string SchoolText(int schoolId)
		{
			School s = Manager.Instance.GetSchool(schoolId.ToString());
			// Builds "name c from по to" for both text boxes; the years are strings and are joined
			// as stored.
			return s.SchoolName + " c " + s.YearFrom + " по " + s.YearTo;
		}

		private void btnNewSchool_Click(object sender, EventArgs e)
		{
			// frmSchools сообщает выбор через PublicVariables.CurrentSchoolID; после выбора там
			// снова ставится заменяемое учреждение, на котором frmSchools восстанавливает фокус.
			PublicVariables.CurrentSchoolID = _schoolId;
			frmSchools f = new frmSchools(DictionaryShow.Select);
			f.ShowDialog(this);
			// A result equal to the source or equal to 0 is ignored, so cancelling the picker or
			// picking the same school keeps any earlier target.
			if (PublicVariables.CurrentSchoolID != _schoolId && PublicVariables.CurrentSchoolID != 0)
			{
				_newSchoolId = PublicVariables.CurrentSchoolID;
				txtNewSchool.Text = SchoolText(_newSchoolId);
			}
			// This reset runs whatever was picked, so the shared variable always holds the source
			// ID again afterwards.
			PublicVariables.CurrentSchoolID = _schoolId;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (_newSchoolId == 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n - учреждение, которым заменяется данное", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (MessageBox.Show("Все документы учреждения\n" + txtSchool.Text + "\nбудут перенесены в учреждение\n" + txtNewSchool.Text + "\nПродолжить?", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				return;
			// Runs only after the user confirms; the returned count is shown as is.
			int moved = Manager.Instance.ChangeSchool(_schoolId, _newSchoolId);
			MessageBox.Show("Перенесено документов: " + moved, "Заменить учреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
			// DialogResult OK tells the caller the move happened, while btnCancel closes the form
			// with DialogResult.Cancel.
			DialogResult = DialogResult.OK;
			Close();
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
			this.txtSchool = new TextBox();
			this.label2 = new Label();
			this.txtNewSchool = new TextBox();
			this.btnNewSchool = new Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 90);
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
			this.btnOk.Text = "Заменить";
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
			this.panel2.Controls.Add(this.txtSchool);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtNewSchool);
			this.panel2.Controls.Add(this.btnNewSchool);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(640, 90);
			this.panel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 18);
			this.label1.Name = "label1";
			this.label1.Text = "Учреждение";
			// 
			// txtSchool
			// 
			this.txtSchool.Location = new Point(130, 15);
			this.txtSchool.Name = "txtSchool";
			this.txtSchool.ReadOnly = true;
			this.txtSchool.Size = new Size(498, 23);
			this.txtSchool.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 51);
			this.label2.Name = "label2";
			this.label2.Text = "Заменить на";
			// 
			// txtNewSchool
			// 
			this.txtNewSchool.Location = new Point(130, 48);
			this.txtNewSchool.Name = "txtNewSchool";
			this.txtNewSchool.ReadOnly = true;
			this.txtNewSchool.Size = new Size(446, 23);
			this.txtNewSchool.TabStop = false;
			// 
			// btnNewSchool
			// 
			this.btnNewSchool.Location = new Point(582, 48);
			this.btnNewSchool.Name = "btnNewSchool";
			this.btnNewSchool.Size = new Size(46, 23);
			this.btnNewSchool.TabIndex = 0;
			this.btnNewSchool.Text = "...";
			this.btnNewSchool.UseVisualStyleBackColor = true;
			this.btnNewSchool.Click += new EventHandler(this.btnNewSchool_Click);
			// 
			// frmChangeSchool
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(640, 128);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmChangeSchool";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Заменить учреждение";
			this.Load += new EventHandler(this.frmChangeSchool_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
