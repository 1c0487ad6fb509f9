/*
 * Reads a dictionary back from an XML file written by frmExportDictionary and replaces the stored
 * entries with it. SendType maps the constructor's DictionaryType to a Send… class, and
 * XmlSerializer turns the file into an object of that class. btnOk_Click then clears the
 * dictionary through Manager.Instance and recreates each item, counting them. CheckFields must run
 * first because it creates the strErr buffer that CheckField appends to. If the file does not
 * deserialize, an error is shown and the dictionary is left unchanged, because clearing happens
 * only after a successful read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Загрузка справочника из XML-файла, записанного frmExportDictionary: прежние записи заменяются.
	/// </summary>
	public class frmImportDictionary : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private Panel panel2;
		private Label label1;
		private TextBox txtFile;
		private Button btnFile;
		private DictionaryType _type;
		/// <summary>
		/// An OpenFileDialog with the XML filter, created once and reused on every click of
		/// btnFile.
		/// </summary>
		private FileDialog _fileDialog;
		private StringBuilder strErr;

		public frmImportDictionary(DictionaryType type)
		{
			_type = type;
			_fileDialog = new OpenFileDialog();
			_fileDialog.Filter = "Файлы XML (*.xml)|*.xml|Все файлы (*.*)|*.*";
			InitializeComponent();
		}

		private void btnFile_Click(object sender, EventArgs e)
		{
			if (_fileDialog.ShowDialog() == DialogResult.OK)
			{
				txtFile.Text = _fileDialog.FileName;
			}
		}

		private bool CheckFields()
		{
			strErr = new StringBuilder();
			CheckField(txtFile.Text, " - файл для импорта");
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Класс, в котором справочник записан в файл.
		/// </summary>
		private Type SendType()
		{
			// Must agree with the class frmExportDictionary writes for each type. Any value not
			// listed here, not only EducationLevels, falls to SendEducationLevels.
			switch (_type)
			{
				case DictionaryType.CuratorTypes:
					return typeof(SendCurators);
				case DictionaryType.SchoolType:
					return typeof(SendSchoolTypes);
				case DictionaryType.Propriety:
					return typeof(SendPropriety);
				case DictionaryType.SOATO:
					return typeof(SendSOATO);
				case DictionaryType.DocumentTypes:
					return typeof(SendDocumentTypes);
				default: // EducationLevels
					return typeof(SendEducationLevels);
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!CheckFields())
				return;
			object data;
			XmlSerializer xmlS = new XmlSerializer(SendType());
			StreamReader sr = File.OpenText(txtFile.Text);
			try
			{
				// Throws on malformed XML or on a root that does not match the expected class, for
				// example a school type file opened from the propriety dictionary. The catch turns
				// any exception into a message and returns before anything is cleared.
				data = xmlS.Deserialize(sr);
			}
			catch (Exception)
			{
				MessageBox.Show("Информация не была импортирована.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				// Runs on both paths, including the return from the catch, so the reader is closed
				// before the dictionary is touched or the form exits.
				sr.Close();
			}
			// Справочник заменяется записями из файла.
			int count = 0;
			switch (_type)
			{
				case DictionaryType.CuratorTypes:
					// Clearing comes before insertion, so the file's items replace the old ones
					// instead of merging with them, and IDs come from the file as written.
					Manager.Instance.ClearCuratorTypes();
					// The cast relies on SendType having chosen SendCurators for this same _type;
					// each case below follows the same pairing.
					foreach (CuratorType item in ((SendCurators)data).listCurators)
					{
						Manager.Instance.CreateNewCuratorType(item);
						count++;
					}
					break;
				case DictionaryType.SchoolType:
					Manager.Instance.ClearSchoolTypes();
					foreach (SchoolType item in ((SendSchoolTypes)data).listSchoolTypes)
					{
						Manager.Instance.CreateNewSchoolType(item);
						count++;
					}
					break;
				case DictionaryType.Propriety:
					Manager.Instance.ClearProprietiesTypes();
					foreach (ProprietyType item in ((SendPropriety)data).listProprieties)
					{
						Manager.Instance.CreateNewProprietyType(item);
						count++;
					}
					break;
				case DictionaryType.SOATO:
					Manager.Instance.ClearSOATO();
					foreach (OblRajon item in ((SendSOATO)data).listSOATO)
					{
						Manager.Instance.CreateNewSOATO(item);
						count++;
					}
					break;
				case DictionaryType.DocumentTypes:
					Manager.Instance.ClearDocumentTypes();
					foreach (DocumentType item in ((SendDocumentTypes)data).listDocumentTypes)
					{
						Manager.Instance.CreateNewDocumentType(item);
						count++;
					}
					break;
				case DictionaryType.EducationLevels:
					Manager.Instance.ClearEducationLevels();
					foreach (EducationLevel item in ((SendEducationLevels)data).listEducationLevels)
					{
						Manager.Instance.CreateNewEducationLevel(item);
						count++;
					}
					break;
			}
			MessageBox.Show("Справочник успешно импортирован. Загружено записей: " + count, "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
			// OK tells the caller that the data changed. frmPropriety reloads its grid after this
			// dialog whatever the result.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Добавляет msg в strErr, если значение не задано или пустая строка.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			// Null or empty text counts as missing, while whitespace passes. Each further message
			// is put on its own line.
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
			this.panel1.Location = new Point(0, 50);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(600, 38);
			this.panel1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnOk.Location = new Point(346, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(126, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Импортировать";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnCancel.Location = new Point(478, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(116, 23);
			this.btnCancel.TabIndex = 5;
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
			this.panel2.Size = new Size(600, 50);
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
			this.label1.Text = "Укажите файл";
			// 
			// txtFile
			// 
			this.txtFile.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.txtFile.Location = new Point(190, 15);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new Size(340, 23);
			this.txtFile.TabIndex = 1;
			// 
			// btnFile
			// 
			this.btnFile.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnFile.Location = new Point(542, 15);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new Size(46, 23);
			this.btnFile.TabIndex = 3;
			this.btnFile.Text = "...";
			this.btnFile.UseVisualStyleBackColor = true;
			this.btnFile.Click += new EventHandler(this.btnFile_Click);
			// 
			// frmImportDictionary
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(600, 88);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImportDictionary";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Импорт справочника";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
