/*
 * Lets the user choose the database file the program connects to. On load the form parses the
 * current connection string from Manager and shows its Data Source; the "..." button fills the
 * same box from a file dialog. Saving checks that the box is not empty, wraps the path in a Jet
 * OLEDB string and hands it to Manager for both the settings file and the running program, then
 * updates the loaded connectionStrings entry.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Настройка: файл базы данных, с которым работает программа.
	/// </summary>
	public class frmSettings : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private TextBox txtFile;
		private Button btnFile;
		private OpenFileDialog _fileDialog;
		private StringBuilder strErr;

		public frmSettings()
		{
			// The dialog is created once and reused on every click of the file button; the filter
			// lists *.db first, so database files are shown by default.
			_fileDialog = new OpenFileDialog();
			_fileDialog.Filter = "База данных (*.db)|*.db|Все файлы (*.*)|*.*";
			InitializeComponent();
		}

		private void frmSettings_Load(object sender, EventArgs e)
		{
			// В поле показывается файл из строки подключения, с которой работает программа.
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = Manager.Instance.GetConnectionString();
			object file;
			// The key lookup ignores case; if the string has no Data Source, the box stays empty.
			if (builder.TryGetValue("Data Source", out file))
				txtFile.Text = file.ToString();
		}

		private void btnFile_Click(object sender, EventArgs e)
		{
			if (_fileDialog.ShowDialog() == DialogResult.OK)
			{
				// Cancelling the dialog leaves the typed path untouched.
				txtFile.Text = _fileDialog.FileName;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			strErr = new StringBuilder();
			CheckField(txtFile.Text, " - файл базы данных");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Only the file path varies; the provider part is always the same Jet OLEDB 4.0
			// prefix.
			string conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + txtFile.Text;
			// Строка пишется в файл настроек программы, и программа сразу переходит на новую базу.
			// Импорт читает строку "conn" из раздела connectionStrings: .NET перечитывает его из файла,
			// Mono раздел не перечитывает, и там меняется уже загруженная строка.
			Manager.Instance.WriteSetting("conn", conn, Application.ExecutablePath);
			Manager.Instance.SetConnectionString(conn);
			ConfigurationManager.RefreshSection("connectionStrings");
			if (ConfigurationManager.ConnectionStrings["conn"].ConnectionString != conn)
				ConfigurationManager.ConnectionStrings["conn"].ConnectionString = conn;
			MessageBox.Show("Настройки сохранены.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано или пустая строка.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			// A value made of spaces counts as filled; only null or an empty string is reported.
			if (strToCompare == null || strToCompare.ToString() == "")
			{
				// The newline goes only between messages, so two missing fields give " - a\n - b"
				// with no leading break.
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
		/// AcceptButton makes Enter run btnOk_Click, and btnCancel with DialogResult.Cancel closes
		/// the dialog on click or Esc without saving.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.panel2 = new Panel();
			this.label1 = new Label();
			this.txtFile = new TextBox();
			this.btnFile = new Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 60);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(600, 38);
			this.panel1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnOk.Location = new Point(350, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(116, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Сохранить";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnCancel.Location = new Point(472, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(116, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Закрыть";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.txtFile);
			this.panel2.Controls.Add(this.btnFile);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(600, 60);
			this.panel2.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(12, 22);
			this.label1.Name = "label1";
			this.label1.Size = new Size(110, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Файл базы данных";
			// 
			// txtFile
			// 
			this.txtFile.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtFile.Location = new Point(140, 19);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new Size(396, 23);
			this.txtFile.TabIndex = 1;
			// 
			// btnFile
			// 
			this.btnFile.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnFile.Location = new Point(542, 19);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new Size(46, 23);
			this.btnFile.TabIndex = 2;
			this.btnFile.Text = "...";
			this.btnFile.UseVisualStyleBackColor = true;
			this.btnFile.Click += new EventHandler(this.btnFile_Click);
			// 
			// frmSettings
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(600, 98);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Настройка";
			this.Load += new EventHandler(this.frmSettings_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
