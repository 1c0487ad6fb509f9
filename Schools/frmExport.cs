/*
 * Exports documents and schools to one XML file, filtered by region, district, school, issue
 * period and dates. Load binds the three combo boxes. Choosing a region reloads the districts, and
 * choosing a district reloads the schools. btnOk_Click validates input through CheckFields and
 * CheckField, which share strErr. It then builds a query fragment for the period and refuses to
 * export when the duplicate query returns rows. Otherwise it fills SendData, serializes it and
 * opens frmExportResult. The duplicate report comes from ShowDoubleDocuments. Its parameterless
 * overload finds pairs through FindDocument, which reads the key fields set before each List.Find.
 */
#region

using System;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;

#endregion

namespace Schools
{
    /// <summary>
    /// Collects export filters, blocks the export when duplicate documents exist, writes SendData
    /// as XML and shows a summary.
    /// </summary>
    public class frmExport : Form
    {
        /// <summary>
        /// Designer component container. Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private Label label3;
        private ComboBox cmbRajons;
        private Label label2;
        private ComboBox cmbObls;
        private Label label4;
        private ComboBox cmbUVZ;
        private TextBox txtNumber;
        private Label label6;
        private Button btnOk;
        private Button btnCancel;
        private Label label7;
        private TextBox txtFolder;
        private Button btnFolder;
        private FolderBrowserDialog _fldBrowse;
        private Button btnUvz;
        private MaskedTextBox txtFrom;
        private MaskedTextBox txtTo;
        private Label label8;
        private Label label5;
        /// <summary>
        /// The four radio buttons share groupBox1, so only one is checked at a time. btnOk_Click
        /// tests each one with its own if, and PogonyaAll starts checked.
        /// </summary>
        private RadioButton BeforePogonya;
        private RadioButton Pogonya;
        private RadioButton AfterPogonya;
        private GroupBox groupBox1;
        private RadioButton PogonyaAll;
        /// <summary>
        /// Schools of the selected district, bound to cmbUVZ with ID as value. Load starts it
        /// empty, and each district selection replaces it.
        /// </summary>
        private List<School> _schools_original;
        /// <summary>
        /// Regions loaded once in Load. The Obl property is the code passed to the export queries,
        /// and Name is shown.
        /// </summary>
        private List<OblRajon> _obl;
        /// <summary>
        /// Districts of the selected region. It is null at Load, so cmbRajons has no items until a
        /// region is picked.
        /// </summary>
        private List<OblRajon> _rajon;
        /// <summary>
        /// Validation messages. btnOk_Click recreates it, CheckField appends to it and CheckFields
        /// reads its length.
        /// </summary>
        private StringBuilder strErr;
        /// <summary>
        /// Stays false until Load has bound every combo box, and gates
        /// cmbObls_SelectedValueChanged.
        /// </summary>
        private bool _handleSelIndex;

        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, so managed components are not
            // touched from the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler used here: the three button clicks, both
        /// combo box change events and Load. btnCancel has no Click handler; its
        /// DialogResult.Cancel closes the form when it is shown modally. The date boxes use the
        /// mask 00/00/0000, but btnOk_Click reads their Text directly as strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PogonyaAll = new System.Windows.Forms.RadioButton();
            this.BeforePogonya = new System.Windows.Forms.RadioButton();
            this.AfterPogonya = new System.Windows.Forms.RadioButton();
            this.Pogonya = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.MaskedTextBox();
            this.txtFrom = new System.Windows.Forms.MaskedTextBox();
            this.btnUvz = new System.Windows.Forms.Button();
            this.btnFolder = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbUVZ = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbRajons = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbObls = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 231);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(791, 38);
            this.panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Location = new System.Drawing.Point(531, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(126, 23);
            this.btnOk.TabIndex = 22;
            this.btnOk.Text = "Экспортировать";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Location = new System.Drawing.Point(663, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 23);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Закрыть";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.txtTo);
            this.panel2.Controls.Add(this.txtFrom);
            this.panel2.Controls.Add(this.btnUvz);
            this.panel2.Controls.Add(this.btnFolder);
            this.panel2.Controls.Add(this.txtFolder);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.txtNumber);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.cmbUVZ);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.cmbRajons);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.cmbObls);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(791, 231);
            this.panel2.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.groupBox1.Controls.Add(this.PogonyaAll);
            this.groupBox1.Controls.Add(this.BeforePogonya);
            this.groupBox1.Controls.Add(this.AfterPogonya);
            this.groupBox1.Controls.Add(this.Pogonya);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.groupBox1.Location = new System.Drawing.Point(429, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(302, 91);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Экспорт информации о документах, выданных:";
            // 
            // PogonyaAll
            // 
            this.PogonyaAll.AutoSize = true;
            this.PogonyaAll.Checked = true;
            this.PogonyaAll.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.PogonyaAll.Location = new System.Drawing.Point(16, 18);
            this.PogonyaAll.Name = "PogonyaAll";
            this.PogonyaAll.Size = new System.Drawing.Size(170, 20);
            this.PogonyaAll.TabIndex = 32;
            this.PogonyaAll.TabStop = true;
            this.PogonyaAll.Text = "за весь период времени";
            this.PogonyaAll.UseVisualStyleBackColor = true;
            // 
            // BeforePogonya
            // 
            this.BeforePogonya.AutoSize = true;
            this.BeforePogonya.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.BeforePogonya.Location = new System.Drawing.Point(16, 35);
            this.BeforePogonya.Name = "BeforePogonya";
            this.BeforePogonya.Size = new System.Drawing.Size(102, 20);
            this.BeforePogonya.TabIndex = 28;
            this.BeforePogonya.Text = "до 1992 года";
            this.BeforePogonya.UseVisualStyleBackColor = true;
            // 
            // AfterPogonya
            // 
            this.AfterPogonya.AutoSize = true;
            this.AfterPogonya.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.AfterPogonya.Location = new System.Drawing.Point(16, 70);
            this.AfterPogonya.Name = "AfterPogonya";
            this.AfterPogonya.Size = new System.Drawing.Size(122, 20);
            this.AfterPogonya.TabIndex = 31;
            this.AfterPogonya.Text = "после 1995 года";
            this.AfterPogonya.UseVisualStyleBackColor = true;
            // 
            // Pogonya
            // 
            this.Pogonya.AutoSize = true;
            this.Pogonya.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.Pogonya.Location = new System.Drawing.Point(16, 53);
            this.Pogonya.Name = "Pogonya";
            this.Pogonya.Size = new System.Drawing.Size(201, 20);
            this.Pogonya.TabIndex = 30;
            this.Pogonya.Text = "в период с 1992 г.  по 1995 г.";
            this.Pogonya.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(631, 137);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(22, 16);
            this.label8.TabIndex = 16;
            this.label8.Text = "по";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(501, 137);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 16);
            this.label5.TabIndex = 15;
            this.label5.Text = "с";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(659, 133);
            this.txtTo.Mask = "00/00/0000";
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(72, 20);
            this.txtTo.TabIndex = 19;
            this.txtTo.ValidatingType = typeof(System.DateTime);
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(521, 133);
            this.txtFrom.Mask = "00/00/0000";
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(72, 20);
            this.txtFrom.TabIndex = 18;
            this.txtFrom.ValidatingType = typeof(System.DateTime);
            // 
            // btnUvz
            // 
            this.btnUvz.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnUvz.Location = new System.Drawing.Point(733, 166);
            this.btnUvz.Name = "btnUvz";
            this.btnUvz.Size = new System.Drawing.Size(46, 23);
            this.btnUvz.TabIndex = 27;
            this.btnUvz.Text = "...";
            this.btnUvz.UseVisualStyleBackColor = true;
            this.btnUvz.Click += new System.EventHandler(this.btnUvz_Click);
            // 
            // btnFolder
            // 
            this.btnFolder.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnFolder.Location = new System.Drawing.Point(733, 199);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(46, 23);
            this.btnFolder.TabIndex = 26;
            this.btnFolder.Text = "...";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.AcceptsReturn = true;
            this.txtFolder.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtFolder.Location = new System.Drawing.Point(193, 199);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(538, 23);
            this.txtFolder.TabIndex = 21;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(15, 202);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(150, 16);
            this.label7.TabIndex = 24;
            this.label7.Text = "Укажите папку на диске";
            // 
            // txtNumber
            // 
            this.txtNumber.AcceptsReturn = true;
            this.txtNumber.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtNumber.Location = new System.Drawing.Point(193, 166);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(538, 23);
            this.txtNumber.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(15, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(162, 16);
            this.label6.TabIndex = 22;
            this.label6.Text = "Порядковый номер файла";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(15, 137);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(477, 16);
            this.label4.TabIndex = 18;
            this.label4.Text = "Период выдачи документов,  подлежащих включению в экспортируемый файл";
            // 
            // cmbUVZ
            // 
            this.cmbUVZ.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbUVZ.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbUVZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUVZ.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbUVZ.FormattingEnabled = true;
            this.cmbUVZ.Location = new System.Drawing.Point(193, 101);
            this.cmbUVZ.Name = "cmbUVZ";
            this.cmbUVZ.Size = new System.Drawing.Size(538, 24);
            this.cmbUVZ.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(15, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(161, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Учреждение образования";
            // 
            // cmbRajons
            // 
            this.cmbRajons.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbRajons.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbRajons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRajons.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbRajons.FormattingEnabled = true;
            this.cmbRajons.Location = new System.Drawing.Point(193, 71);
            this.cmbRajons.Name = "cmbRajons";
            this.cmbRajons.Size = new System.Drawing.Size(225, 24);
            this.cmbRajons.TabIndex = 15;
            this.cmbRajons.SelectedIndexChanged += new System.EventHandler(this.cmbRajons_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(133, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "Район";
            // 
            // cmbObls
            // 
            this.cmbObls.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbObls.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbObls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbObls.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbObls.FormattingEnabled = true;
            this.cmbObls.Location = new System.Drawing.Point(193, 38);
            this.cmbObls.Name = "cmbObls";
            this.cmbObls.Size = new System.Drawing.Size(225, 24);
            this.cmbObls.TabIndex = 13;
            this.cmbObls.SelectedValueChanged += new System.EventHandler(this.cmbObls_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(119, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 16);
            this.label1.TabIndex = 12;
            this.label1.Text = "Область";
            // 
            // frmExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 269);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Экспорт информации";
            this.Load += new System.EventHandler(this.frmExport_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The folder dialog is created before InitializeComponent and does not allow new folders,
        /// so the export folder must already exist.
        /// </summary>
        public frmExport()
        {
            _fldBrowse = new FolderBrowserDialog();
            _fldBrowse.Description = "Выберите папку";
            _fldBrowse.ShowNewFolderButton = false;
            InitializeComponent();
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // Only an OK result changes txtFolder, so cancelling the dialog keeps whatever path is
            // already typed.
            DialogResult dr = _fldBrowse.ShowDialog();
            if (dr == DialogResult.OK)
            {
                this.txtFolder.Text = _fldBrowse.SelectedPath;
            }
        }

        private void btnUvz_Click(object sender, EventArgs e)
        {
            // The school dialog is shown modally with this form as owner, so the code below runs
            // only after it closes.
            frmSchools sch = new frmSchools(DictionaryShow.SelectDialog);
            sch.ShowDialog(this);
            sch.Dispose();
            // frmSchools reports its choice through PublicVariables.CurrentSchoolID, and 0 means
            // no school was picked. The value is applied only if that school is in cmbUVZ's
            // current list.
            if (PublicVariables.CurrentSchoolID != 0)
            {
                cmbUVZ.SelectedValue = PublicVariables.CurrentSchoolID;
            }
        }

        private void frmExport_Load(object sender, EventArgs e)
        {
            // The school list starts empty. It is refilled only when a district is chosen.
            this._schools_original = new List<School>();
            _obl = Manager.Instance.GetObls();
            cmbUVZ.DataSource = _schools_original;
            cmbUVZ.DisplayMember = "SchoolName";
            cmbUVZ.ValueMember = "ID";
            // SelectedIndex -1 leaves the school unset. An unset filter is exported as an empty
            // code, or as 0 for the school ID.
            cmbUVZ.SelectedIndex = -1;

            cmbObls.DataSource = _obl;
            cmbObls.DisplayMember = "Name";
            cmbObls.ValueMember = "Obl";
            cmbObls.SelectedIndex = -1;
            // _rajon is still null at this point, so this binding gives an empty district list.
            cmbRajons.DataSource = _rajon;
            cmbRajons.DisplayMember = "Name";
            cmbRajons.ValueMember = "Rajon";
            cmbRajons.SelectedIndex = -1;
            // Handling is switched on only after all three combo boxes are bound. Binding cmbObls
            // raises SelectedValueChanged while nothing is selected, and
            // cmbObls.SelectedValue.ToString() would then be called on no selection.
            _handleSelIndex = true;
        }

        private void cmbObls_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_handleSelIndex)
            {
                // Rebinding districts resets their selection, which raises
                // cmbRajons_SelectedIndexChanged and clears the school list.
                _rajon = Manager.Instance.GetRajons(cmbObls.SelectedValue.ToString());
                // After every region change the district selection is reset to -1, so the user
                // must pick a district again.
                cmbRajons.DataSource = _rajon;
                cmbRajons.DisplayMember = "Name";
                cmbRajons.ValueMember = "Rajon";
                cmbRajons.SelectedIndex = -1;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Queries and writing can take time. Each branch below that stops or finishes the
            // export puts the default cursor back.
            Cursor = Cursors.WaitCursor;
            // The elapsed time since this point covers the queries and the file writing. It is
            // passed to the summary as tsTime.
            DateTime dtStart = DateTime.Now;
            // A fresh builder on each click keeps messages from an earlier click out of this one.
            strErr = new StringBuilder();
            if (CheckFields())
            {
                SendData sd = new SendData();
                // Each filter falls back to an empty string when nothing is selected. For example,
                // with no region or district chosen, obl and rajon are both "" and the export
                // covers every region. Codes come from SelectedValue and names from Text.
                string obl = cmbObls.SelectedIndex != -1 ? cmbObls.SelectedValue.ToString() : "";
                string rajon = cmbRajons.SelectedIndex != -1 ? cmbRajons.SelectedValue.ToString() : "";
                string oblName = cmbObls.SelectedIndex != -1 ? cmbObls.Text : "";
                string rajonName = cmbRajons.SelectedIndex != -1 ? cmbRajons.Text : "";
                string schoolid = cmbUVZ.SelectedIndex != -1 ? cmbUVZ.SelectedValue.ToString() : "";
                // The dates go to the queries as the raw text of the masked boxes and are not
                // parsed into DateTime.
                string dateFrom = txtFrom.Text;
                string dateTo = txtTo.Text;
                string pogonya = "";
                // No fragment means no period condition is added to the query.
                if (PogonyaAll.Checked)
                {
                    pogonya = "";
                }

                // Only the upper bound is replaced here. dateFrom stays whatever txtFrom holds, so
                // with both boxes empty the period is from "" to "1992".
                if (BeforePogonya.Checked)
                {
                    // The period filter is a query fragment appended to the document query, using
                    // #m/d/yyyy# date literals. An empty "to" date becomes the year bound shown on
                    // the radio button, so the file name and the summary still carry a period.
                    pogonya = " AND ((d.DateIssue)<#1/1/1992#) ";
                    if (txtTo.Text == "")
                    {
                        dateTo = "1992";
                    }
                }

                // Example: with both date boxes empty, dateFrom becomes "1992" and dateTo "1995".
                // The fragment keeps documents issued from 1 January 1992 through 31 December
                // 1995.
                if (Pogonya.Checked)
                {
                    pogonya = " AND ((d.DateIssue)>#12/31/1991# And (d.DateIssue)<#1/1/1996#)";
                    if (txtFrom.Text == "")
                    {
                        dateFrom = "1992";
                    }
                    if (txtTo.Text == "")
                    {
                        dateTo = "1995";
                    }
                }

                // Only the lower bound is replaced here. dateTo keeps txtTo's text.
                if (AfterPogonya.Checked)
                {
                    pogonya = " AND ((d.DateIssue)>#12/31/1995#) ";
                    if (txtFrom.Text == "")
                    {
                        dateFrom = "1995";
                    }
                }
                // Any row returned here is a duplicate, and even one row stops the export. This
                // call takes region and district names, while the export calls below take their
                // codes.
                List<Document> listDD = Manager.Instance.GetDocumentsExport(oblName, rajonName, Convert.ToInt32(schoolid == string.Empty ? "0" : schoolid), dateFrom, dateTo, pogonya);

                if (listDD.Count != 0)
                {
                    Cursor = Cursors.Default;
                    if (MessageBox.Show("В базе данных обнаружены продублированные записи. Экспорт прекращен. Вы хотите посмотреть список продублированных записей?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Lets the closed message box repaint before the report is built.
                        Application.DoEvents();
                        Cursor = Cursors.WaitCursor;
                        ShowDoubleDocuments(listDD);
                        Cursor = Cursors.Default;
                    }
                    // No file is written on this path, whether or not the report was opened.
                    return;
                }

                // The document and school lists are fetched with the same filters, so the schools
                // in the file match the exported documents.
                sd.listDocuments = Manager.Instance.GetDocExport(obl, rajon, Convert.ToInt32(schoolid == string.Empty ? "0" : schoolid), dateFrom, dateTo, pogonya);
                // Stopping before File.CreateText means no empty XML file is created when nothing
                // matches.
                if (sd.listDocuments.Count == 0)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show("В базе данных нет информации удовлетворяющей заданным параметрам экспорта.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                    sd.listSchools = Manager.Instance.GetSchoolsExport(obl, rajon, Convert.ToInt32(schoolid == string.Empty ? "0" : schoolid), dateFrom, dateTo, pogonya);

                // Cleared only when the user declines to replace an existing file.
                bool bExport = true;
                // XmlSerializer writes the public read/write members of SendData, so the lists
                // assigned above go into the file.
                XmlSerializer xmlS = new XmlSerializer(typeof(SendData));
                // File name pattern: folder\1+<obl><rajon>+<schoolid>+<from>+<to>+<number>.xml.
                // For example, obl "05", rajon "12", no school, period 1992 to 1995 and number "3"
                // give "...\1+0512++1992+1995+3.xml". Changing the pattern changes which existing
                // file triggers the replace prompt.
                string path = this.txtFolder.Text + "\\1+" + obl + rajon + "+" +
                    schoolid + "+" + (dateFrom != "" ? dateFrom : "") +
                    "+" + (dateTo != "" ? dateTo : "") + "+" + this.txtNumber.Text + ".xml";
                // The name is checked exactly as built. The same filters and number on a later run
                // produce the same name, which raises this prompt.
                if (File.Exists(path))
                {
                    if (MessageBox.Show("Такой файл уже существует. Заменить?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        Cursor = Cursors.Default;
                        bExport = false;
                    }
                }
                if (bExport)
                {
                    // CreateText truncates an existing file before serialization starts. A failed
                    // export after the user agreed to replace leaves that file cut short.
                    StreamWriter sw = null;
                    try
                    {
                        // File.CreateText throws when the folder does not exist or cannot be
                        // written. The catch below turns any error from here to the summary form
                        // into one generic message.
                        sw = File.CreateText(path);
                        // The period is rebuilt here as a year-based condition for the summary
                        // form only. The query above has already used the date-literal form.
                        if (PogonyaAll.Checked)
                        {
                            pogonya = "";
                        }

                        if (BeforePogonya.Checked)
                        {
                            pogonya = "((year(d.DateIssue))<1992)";
                        }

                        if (Pogonya.Checked)
                        {
                            pogonya = "((year(d.DateIssue))>1991 And (year(d.DateIssue))<1996)";
                        }

                        if (AfterPogonya.Checked)
                        {
                            pogonya = "((year(d.DateIssue))>1995)";
                        }

                        // All documents and schools are written in one call. If it fails partway,
                        // the catch runs with the file already created.
                        xmlS.Serialize(sw, sd);
                        // Calling Close again in finally on an already closed StreamWriter raises
                        // no error.
                        sw.Close();
                        Cursor = Cursors.Default;
                        // Measured before the summary opens, so time the user spends in
                        // frmExportResult is not counted.
                        TimeSpan tsTime = DateTime.Now - dtStart;
                        // The summary gets both codes and names, the final dates with any year
                        // substitutions, the document count and the year-based period condition.
                        frmExportResult rslt = new frmExportResult(path, obl, rajon, schoolid, dateFrom, dateTo, oblName, rajonName, tsTime, sd.listDocuments.Count, pogonya);
                        rslt.ShowDialog();
                    }
                    catch
                    {
                        // Reached for any exception in the try block, including one raised by the
                        // summary form after the file was written.
                        Cursor = Cursors.Default;
                        MessageBox.Show("Информация не была экспортирована.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // The writer is closed (and so flushed) before the summary opens, and here
                        // on failure, so the file handle is released either way.
                        if (sw != null)
                            sw.Close();
                    }
                }
            }
        }


        /// <summary>
        /// These fields hold the key of the document being checked. FindDocument is passed to
        /// List.Find as a one-argument predicate, so it cannot take the key as a parameter and must
        /// be set before each Find.
        /// </summary>
        private string ser; int docType; int docID; string docNum;

        private bool FindDocument(Document doc)
        {
            // A duplicate has the same series, type and number as the current key, has a different
            // DocumentID, and is not hidden. The ID test keeps a document from matching itself.
            if (doc.Series == ser && doc.DocumentTypeID == docType && doc.DocNumber == docNum && doc.DocumentID != docID && doc.IsHidden == false)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Orders documents by ascending DocumentID, so the lower ID of each duplicate pair is met
        /// first in the scan.
        /// </summary>
        private int CompareDocuments(Document s1, Document s2)
        {
            // Explicit comparisons give the sign without subtracting the IDs, so IDs far apart
            // cannot overflow. For example, IDs 7 and 3 return 1, and 3 sorts first.
            if (s1.DocumentID > s2.DocumentID)
            {
                return 1;
            }
            else
                if (s1.DocumentID < s2.DocumentID)
                {
                    return -1;
                }
                else
                    return 0;
        }

        private void ShowDoubleDocuments(List<Document> lstDoc)
        {
            // Num is the 1-based row number printed in the report, assigned in list order.
            int cnt = 1;
            foreach (Document d in lstDoc)
            {
                // Num is written into the passed Document objects themselves, overwriting any
                // earlier numbering.
                d.Num = cnt++;
            }

            // A new report is built on each call. The data source and every cell binding point at
            // the same list, so the rows and cells stay aligned.
            doubleDocReport rep = new doubleDocReport();
            rep.DataSource = lstDoc;
            // Report controls are looked up by name in the report layout. Renaming a band, table,
            // row or cell there breaks these lookups. Obl and Rajon cells show the names, not the
            // codes.
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["DocumentTypeID"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "DocumentTypeID", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Num"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "Num", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "SchoolName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["LastName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "LastName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["FirstName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "FirstName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["FatherName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "FatherName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Series"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "Series", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["DocNumber"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "DocNumber", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Obl"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "OblName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Rajon"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, "RajonName", "{0}"));
            // Opens the preview for the user to view or print. The export has already returned or
            // will return without writing.
            rep.ShowPreview();
        }

        /// <summary>
        /// Scans every document, not only the filtered set, and collects duplicate pairs for the
        /// same report.
        /// </summary>
        private void ShowDoubleDocuments()
        {
            Manager.Instance.GetSchools();

            // Takes every document, not only those matching the form's filters.
            List<Document> lstDoc1 = Manager.Instance.GetDocuments();
            List<Document> lstDoc2 = new List<Document>();

            // Sorting first makes each pair enter lstDoc2 with its lower ID first, and so with the
            // lower Num.
            lstDoc1.Sort(CompareDocuments);
            // Example: visible documents 3 and 7 share series, type and number. At d1=3, Find
            // returns 7, lstDoc2 has no match, and 3 and 7 are added. At d1=7, lstDoc2.Find
            // matches 3, so nothing is added. A key is listed with at most two documents.
            foreach (Document d1 in lstDoc1)
            {
                // FindDocument reads these fields, so they must be set before both Find calls
                // below.
                ser = d1.Series; docType = d1.DocumentTypeID; docNum = d1.DocNumber; docID = d1.DocumentID;
                // Hidden documents never start a pair. FindDocument also ignores them as partners.
                if (d1.IsHidden == false)
                {
                    // Finds the first visible document sharing this document's key; that document
                    // is always different from d1.
                    Document d2 = lstDoc1.Find(FindDocument);
                    // The lstDoc2 check skips a key already recorded. When the second document of
                    // a pair comes up, its partner is already in lstDoc2, so each pair is listed
                    // once.
                    if (lstDoc2.Find(FindDocument) == null && d2 != null && d2.IsHidden == false)
                    {
                        lstDoc2.Add(d1);
                        lstDoc2.Add(d2);
                    }
                }
            }
            // Rows are numbered from 1 in pair order, matching the other overload.
            int cnt = 1;
            foreach (Document d in lstDoc2)
            {
                d.Num = cnt++;
            }

            doubleDocReport rep = new doubleDocReport();
            rep.DataSource = lstDoc2;
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["DocumentTypeID"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "DocumentTypeID", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Num"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "Num", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "SchoolName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["LastName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "LastName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["FirstName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "FirstName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["FatherName"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "FatherName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Series"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "Series", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["DocNumber"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "DocNumber", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Obl"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "OblName", "{0}"));
            rep.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Rajon"].DataBindings.Add(new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc2, "RajonName", "{0}"));
            rep.ShowPreview();
        }

        /// <summary>
        /// Only the file number and the folder are required. Region, district, school and dates may
        /// stay empty, which widens the export.
        /// </summary>
        private bool CheckFields()
        {
            // The order of these calls sets the order of the lines in the message. With both boxes
            // empty the message lists the file number line first, then the folder line.
            CheckField(this.txtNumber.Text, " - порядковый номер файла");
            CheckField(this.txtFolder.Text, " - папка для экспорта");

            // Any appended message blocks the export. btnOk_Click then skips all queries.
            if (strErr.Length != 0)
            {
                MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds msg to strErr when the value is null or an empty string, with one line per message.
        /// strErr must be created before this is called; btnOk_Click does this on each click. The
        /// int branch never adds a message, because an int never prints as an empty string.
        /// </summary>
        public void CheckField(object strToCompare, string msg)
        {
            // A null value is reported the same way as an empty string.
            if (strToCompare == null)
            {
                if (strErr.Length != 0)
                    strErr.Append("\n");
                strErr.Append(msg);
            }
            else
            {
                // Types are matched exactly. A value of any type other than string, int or
                // DateTime adds no message.
                if (strToCompare.GetType() == typeof(string))
                {
                    if (strToCompare.ToString() == "")
                    {
                        if (strErr.Length != 0)
                            strErr.Append("\n");
                        strErr.Append(msg);
                    }
                }
                else if (strToCompare.GetType() == typeof(int))
                {
                    if (strToCompare.ToString() == "")
                    {
                        if (strErr.Length != 0)
                            strErr.Append("\n");
                        strErr.Append(msg);
                    }
                }
                else if (strToCompare.GetType() == typeof(DateTime))
                {
                    // A DateTime always lies between MinValue and MaxValue, so this branch never
                    // adds a message.
                    DateTime dt = Convert.ToDateTime(strToCompare);
                    if (dt < DateTime.MinValue || dt > DateTime.MaxValue)
                    {
                        if (strErr.Length != 0)
                            strErr.Append("\n");
                        strErr.Append(msg);
                    }
                }
            }

        }
        private void cmbRajons_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Schools are loaded for the selected region and district. Clearing the district also
            // clears the school list, so no school from another district can stay selected.
            if (cmbRajons.SelectedIndex != -1)
            {
                // Both codes are passed because districts are loaded per region. A district is
                // selectable only after a region has filled cmbRajons.
                _schools_original = Manager.Instance.GetSchools(cmbObls.SelectedValue.ToString(), cmbRajons.SelectedValue.ToString());

                cmbUVZ.DataSource = _schools_original;
                cmbUVZ.DisplayMember = "SchoolName";
                cmbUVZ.ValueMember = "ID";
                // The school stays unset, so the export covers the whole district until a school
                // is chosen.
                cmbUVZ.SelectedIndex = -1;
            }
            else
                cmbUVZ.DataSource = null;
        }

    }
}
