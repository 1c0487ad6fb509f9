/*
 * Dialog that adds a management body or edits an existing one, depending on the mode passed in. On
 * Save it checks that the code is an integer and that both names are filled in. It then writes the
 * values either into the record it was given (Edit) or into a new record (Add), and calls the
 * matching Manager method. DialogResult.OK tells the caller that something was saved.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Добавление или изменение органа управления.
	/// </summary>
	public class frmEditCurator : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private TextBox txtID;
		private Label label2;
		private TextBox txtName;
		private Label label3;
		private TextBox txtShortName;
		/// <summary>
		/// Decides both whether Load fills the boxes and whether Save calls update or create.
		/// </summary>
		private SchoolMode _mode;
		/// <summary>
		/// In Edit mode this object is changed in place, so the caller's instance holds the new
		/// values after Save.
		/// </summary>
		private CuratorType _curator;
		private StringBuilder strErr;

		/// <summary>
		/// В режиме Edit поля заполняются из переданной записи, в режиме Add запись создается.
		/// </summary>
		public frmEditCurator(SchoolMode mode, CuratorType curator)
		{
			_mode = mode;
			_curator = curator;
			InitializeComponent();
		}


		private void frmEditCurator_Load(object sender, EventArgs e)
		{
			if (_mode == SchoolMode.Edit)
			{
				txtID.Text = _curator.CuratorID.ToString();
				txtName.Text = _curator.CuratorName;
				txtShortName.Text = _curator.CuratorShortName;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			strErr = new StringBuilder();
			int id;
			// A code that does not parse becomes an empty string, so CheckField reports it.
			CheckField(int.TryParse(txtID.Text, out id) ? txtID.Text : "", " - код (целое число)");
			CheckField(txtName.Text, " - наименование");
			CheckField(txtShortName.Text, " - краткое наименование");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// При изменении прежний код остается в поле *_Original записи: по нему Update находит строку.
			CuratorType item = _mode == SchoolMode.Edit ? _curator : new CuratorType();
			item.CuratorID = id;
			item.CuratorName = txtName.Text;
			item.CuratorShortName = txtShortName.Text;
			if (_mode == SchoolMode.Edit)
				Manager.Instance.UpdateCuratorType(item);
			else
				Manager.Instance.CreateNewCuratorType(item);
			// Closing through btnCancel gives DialogResult.Cancel instead, so the caller can tell
			// a save from a cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано или пустая строка.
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
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AcceptButton and CancelButton link Enter to Save and Esc to Close.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.panel2 = new Panel();
			this.label1 = new Label();
			this.txtID = new TextBox();
			this.label2 = new Label();
			this.txtName = new TextBox();
			this.label3 = new Label();
			this.txtShortName = new TextBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 110);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(500, 38);
			this.panel1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnOk.Location = new Point(246, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(126, 23);
			this.btnOk.TabIndex = 8;
			this.btnOk.Text = "Сохранить";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnCancel.Location = new Point(378, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(116, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Закрыть";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.txtID);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtName);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txtShortName);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(500, 110);
			this.panel2.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new Size(150, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Код";
			// 
			// txtID
			// 
			this.txtID.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtID.Location = new Point(190, 15);
			this.txtID.Name = "txtID";
			this.txtID.Size = new Size(100, 23);
			this.txtID.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new Point(12, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(150, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Наименование";
			// 
			// txtName
			// 
			this.txtName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtName.Location = new Point(190, 45);
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(290, 23);
			this.txtName.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new Point(12, 78);
			this.label3.Name = "label3";
			this.label3.Size = new Size(150, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Краткое наименование";
			// 
			// txtShortName
			// 
			this.txtShortName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtShortName.Location = new Point(190, 75);
			this.txtShortName.Name = "txtShortName";
			this.txtShortName.Size = new Size(290, 23);
			this.txtShortName.TabIndex = 5;
			// 
			// frmEditCurator
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(500, 148);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditCurator";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Орган управления";
			this.Load += new EventHandler(this.frmEditCurator_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
