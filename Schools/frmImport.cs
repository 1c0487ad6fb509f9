/*
 * Imports schools and their documents from an XML file that the user picks into the database
 * behind the "conn" connection string, and can show a report of documents that already exist
 * there. btnFolder_Click puts the chosen path in txtFile. btnOk_Click checks it with CheckFields,
 * deserializes the file into SendData and inserts new schools and all documents in one OLE DB
 * transaction. NewImport does a similar import through a DataSet read with Import.xsd and
 * DataAdapter.Update, then lists duplicates through CreateDoublReport. The private key fields are
 * shared state: callers must assign them just before List.Find runs with the FindSchool,
 * FindDocument or FindSchoolByID predicate, because a predicate receives only the list item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Configuration;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
    
    /// <summary>
    /// The fields other than the controls exist so the predicate methods can read the values
    /// currently being searched for.
    /// </summary>
    public class frmImport: Form
	{
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Button btnOk;
        private Button btnCancel;
        private Label label7;
        private TextBox txtFile;
        private Button btnFolder;
        private ProgressBar _ProgressBar;
        /// <summary>
        /// Duplicate-document report built and previewed by CreateDoublReport; each call replaces
        /// it.
        /// </summary>
        private doubleDocReport report;
        private OpenFileDialog _fldBrowse;
        /// <summary>
        /// Collects validation messages for CheckFields; btnOk_Click creates a new, empty builder
        /// on every click, so errors from an earlier attempt are not shown again.
        /// </summary>
        private StringBuilder strErr;
        /// <summary>
        /// Search key for FindSchoolByID, compared with School.ID_Original; the document loop in
        /// btnOk_Click sets it, while that method's school loop uses a local variable of the same
        /// name that hides this field.
        /// </summary>
        private int schoolID;
        /// <summary>
        /// ser, docNum and docType are the search keys that FindDocument compares.
        /// </summary>
        private string ser,docNum,dtIssue;
        private int docType;
        private int schoolTypeID;
        /// <summary>
        /// These and the two IDs below are the eight values FindSchool compares against each
        /// existing school.
        /// </summary>
        private string schoolName,schoolYearFrom,schoolYearTo,schoolObl,schoolRajon;
        private int proprietyID,curatorID;
        #region Windows.Forms Designs
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets Form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Designer layout: panel1 is docked at the bottom and holds the progress bar, which stays
        /// hidden until an import runs, plus the two buttons; panel2 fills the rest and holds the
        /// file path box.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnFolder = new System.Windows.Forms.Button();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this._ProgressBar = new System.Windows.Forms.ProgressBar();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._ProgressBar);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(791, 35);
            this.panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Location = new System.Drawing.Point(531, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(126, 23);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "Импортировать";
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
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Закрыть";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnFolder);
            this.panel2.Controls.Add(this.txtFile);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(791, 63);
            this.panel2.TabIndex = 1;
            // 
            // btnFolder
            // 
            this.btnFolder.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnFolder.Location = new System.Drawing.Point(735, 12);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(46, 23);
            this.btnFolder.TabIndex = 26;
            this.btnFolder.Text = "...";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtFile
            // 
            this.txtFile.AcceptsReturn = true;
            this.txtFile.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtFile.Location = new System.Drawing.Point(212, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(517, 23);
            this.txtFile.TabIndex = 25;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(24, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(190, 16);
            this.label7.TabIndex = 24;
            this.label7.Text = "Укажите импортируемый файл";
            // 
            // _ProgressBar
            // 
            this._ProgressBar.Location = new System.Drawing.Point(27, 11);
            this._ProgressBar.Name = "_ProgressBar";
            this._ProgressBar.Size = new System.Drawing.Size(491, 17);
            this._ProgressBar.TabIndex = 16;
            this._ProgressBar.Visible = false;
            // 
            // frmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 98);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Импорт информации";
            this.Load += new System.EventHandler(this.frmImport_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        public frmImport()
		{
			// The file dialog is created here instead of in InitializeComponent, so
			// btnFolder_Click can reuse it and it keeps the last folder between clicks.
			_fldBrowse = new OpenFileDialog();
            InitializeComponent();
		}

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // The working directory is saved because OpenFileDialog can change it; NewImport later
            // reads Import.xsd by a relative path, which depends on the original directory.
            String keepdir = System.IO.Directory.GetCurrentDirectory(); 
            DialogResult dlgResult = _fldBrowse.ShowDialog();
            if(dlgResult == DialogResult.OK)
            {
                txtFile.Text=_fldBrowse.FileName;
                System.IO.Directory.SetCurrentDirectory(keepdir);
            }
        }

        /// <summary>
        /// DataSet-based import: reads the file against Import.xsd, gives new schools IDs above the
        /// current maximum, drops School rows that already exist, inserts the rest with
        /// DataAdapter.Update, and offers a report of imported visible documents that match
        /// existing visible ones.
        /// </summary>
        private void NewImport()
        {
            this.Cursor = Cursors.WaitCursor;
            if (this.CheckFields())
            {
                // The file is first deserialized into SendDataDT and the result is not kept; if
                // this fails, a message appears and the method still goes on to the DataSet steps
                // below.
                XmlSerializer mySerializer = new XmlSerializer(typeof(QUANODEX.BusinessLayer.Core.SendDataDT));
                StreamReader mysr = File.OpenText(txtFile.Text);
                // Call the Deserialize method and cast to the object type.
                
                try
                {
                    QUANODEX.BusinessLayer.Core.SendDataDT resSenDataDT =      (QUANODEX.BusinessLayer.Core.SendDataDT)mySerializer.Deserialize(mysr);
                    
                }
                catch (Exception)
                {
                    MessageBox.Show("Информация не была импортирована.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    mysr.Close();
                }

                DataSet ds = new DataSet();
                // ReadXmlSchema fixes the tables and column types, and XmlReadMode.ReadSchema lets
                // ReadXml also apply any inline schema found in the file.
                ds.ReadXmlSchema(@"Import.xsd");
                StreamReader datasetFile = File.OpenText(txtFile.Text);
                ds.ReadXml(datasetFile,XmlReadMode.ReadSchema);

                DataTable dt = ds.Tables["School"];
                DataTable dtDoc = ds.Tables["Document"];
                // IsDelete defaults to false for every School row; the loop below sets it to true
                // for schools already in the database.
                DataColumn column = new DataColumn();
                column.ColumnName = "IsDelete";
                column.DataType = System.Type.GetType("System.Boolean");
                column.DefaultValue = false;
                dt.Columns.Add(column);

                List<QUANODEX.BusinessLayer.Core.School> lstSc = QUANODEX.BusinessLayer.Core.Manager.Instance.GetSchools();
                List<QUANODEX.BusinessLayer.Core.Document> lstSDoc = QUANODEX.BusinessLayer.Core.Manager.Instance.GetDocuments();
                // Sorting by ID makes Find, which returns the first match, return the lowest-ID
                // school or document when several match.
                lstSc.Sort(CompareSchools);
                lstSDoc.Sort(CompareDocuments);

                // New IDs continue from the current maximum: with a maximum of 40, the first two
                // new School rows get 41 and 42.
                int ID = QUANODEX.BusinessLayer.Core.Manager.Instance.GetMaxSchoolID();

                // Each row's eight key values are copied into the fields before lstSc.Find,
                // because FindSchool reads them from there.
                foreach (DataRow dr in dt.Rows)
                {
                    schoolTypeID = Convert.ToInt32(dr["TypeId"]);
                    schoolName = Convert.ToString(dr["SchoolName"]);
                    schoolYearFrom = Convert.ToString(dr["YearFrom"]);
                    schoolYearTo = Convert.ToString(dr["YearTo"]);
                    schoolObl = Convert.ToString(dr["Obl"]);
                    schoolRajon = Convert.ToString(dr["Rajon"]);
                    proprietyID = Convert.ToInt32(dr["ProprietyID"]);
                    curatorID = Convert.ToInt32(dr["CuratorID"]);

                    if (lstSc.Find(FindSchool) != null)
                    {
                        dr["IsDelete"] = true;
                    }
                    else
                    {
                        dr["SchoolID"] = ++ID;
                        dr["IsDelete"] = false;
                    }
                }

                DataRow[] drArray;
                List<QUANODEX.BusinessLayer.Core.Document> lstForDeleteDoc = new List<QUANODEX.BusinessLayer.Core.Document>();

                foreach (DataRow dr in dtDoc.Rows)
                {
                    schoolID = Convert.ToInt32(dr["SchoolID"]);
                    // The document's SchoolID is looked up in the School table's ID column; it is
                    // rewritten only when exactly one school row matches, and the value it had is
                    // kept in SchoolID_Original.
                    drArray = dt.Select("ID=" + schoolID);

                    if (drArray.Length == 1)
                    {
                        dr["SchoolID_Original"] = Convert.ToInt32(dr["SchoolID"]);
                        dr["SchoolID"] =
                       Convert.ToInt32(drArray[0]["ID"]);
                    }

                    ser = Convert.ToString(dr["Series"]);
                    docType = Convert.ToInt32(dr["DocumentTypeID"]);
                    docNum = Convert.ToString(dr["DocNumber"]);
                    // Only imported documents that are not hidden are compared; a visible database
                    // document with the same series, type and number is added to the duplicate
                    // list.
                    if (Convert.ToBoolean(dr["IsHidden"]) == false)
                    {
                        QUANODEX.BusinessLayer.Core.Document doc = lstSDoc.Find(FindDocument);
                        if ((doc != null) && (!doc.IsHidden))
                        {
                            lstForDeleteDoc.Add(doc);
                        }
                    }
                }

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Marked rows are deleted so that the Update call below, which runs
                    // InsertCommand for added rows, skips schools that already exist.
                    if (Convert.ToBoolean(dr["IsDelete"]) == true)
                    {
                        dr.Delete();
                    }
                }
                
                //Объявление строки комады
                String queryString =
                "INSERT INTO tbl_Schools (SchoolID, TypeID, Name, YearFrom, YearTo, ProprietyID, CuratorID, Locality, Obl, Rajon, Address, Phone) VALUES (@SchoolID, @TypeID, @Name, @YearFrom, @YearTo, @ProprietyID, @CuratorID, @Locality, @Obl, @Rajon, @Address, @Phone);";
                
                //Соединистись с источником данных
                OleDbConnection Con = new OleDbConnection(ConfigurationManager.ConnectionStrings["conn"].ToString());

                OleDbDataAdapter DataAdapter = new
                OleDbDataAdapter(queryString, Con);
                // OLE DB binds parameters by position, so the Add calls below must follow the
                // order of the VALUES list; each one maps a DataTable column, and its size caps
                // the text: Locality 1, Obl 2 and Rajon 3 characters.
                DataAdapter.InsertCommand = new OleDbCommand(queryString);

                //Параметры для комманды DataAdapter.InsertCommand
                DataAdapter.InsertCommand.Parameters.Add("@SchoolID", OleDbType.Integer, 8, "SchoolID");
                DataAdapter.InsertCommand.Parameters.Add("@TypeID", OleDbType.Integer, 8, "TypeID");
                DataAdapter.InsertCommand.Parameters.Add("@Name", OleDbType.VarChar, 250, "Name");
                DataAdapter.InsertCommand.Parameters.Add("@YearFrom", OleDbType.VarChar, 4, "YearFrom");
                DataAdapter.InsertCommand.Parameters.Add("@YearTo", OleDbType.VarChar, 4, "YearTo");
                DataAdapter.InsertCommand.Parameters.Add("@ProprietyID", OleDbType.Integer, 8, "ProprietyID");
                DataAdapter.InsertCommand.Parameters.Add("@CuratorID", OleDbType.Integer, 8, "CuratorID");
                DataAdapter.InsertCommand.Parameters.Add("@Locality", OleDbType.VarChar, 1, "Locality");
                DataAdapter.InsertCommand.Parameters.Add("@Obl", OleDbType.VarChar, 2, "Obl");
                DataAdapter.InsertCommand.Parameters.Add("@Rajon", OleDbType.VarChar, 3, "Rajon");
                DataAdapter.InsertCommand.Parameters.Add("@Address", OleDbType.VarChar, 250, "Address");
                DataAdapter.InsertCommand.Parameters.Add("@Phone", OleDbType.VarChar, 50, "Phone");
                DataAdapter.InsertCommand.Connection = Con;
                //Сохранить изменения в источнике данных
                DataAdapter.Update(ds, "School");

                // The Document insert has its own adapter and connection; by now each row's
                // SchoolID holds the value written in the loop above.
                queryString =
                "INSERT INTO tbl_Documents (DocumentTypeID, FirstName, LastName, FatherName, YearBorn, YearComplete, SchoolID, DateIssue, Series, DocNumber, DateCreated, DateEdited, IDNumber, IsHidden) VALUES (@DocumentTypeID, @FirstName, @LastName, @FatherName, @YearBorn, @YearComplete, @SchoolID, @DateIssue, @Series, @DocNumber, @DateCreated, @DateEdited, @IDNumber, @IsHidden);";
                
                Con = new OleDbConnection(ConfigurationManager.ConnectionStrings["conn"].ToString());

                DataAdapter = new OleDbDataAdapter(queryString, Con);
                DataAdapter.InsertCommand = new OleDbCommand(queryString);

                //Параметры для комманды DataAdapter.InsertCommand
                DataAdapter.InsertCommand.Parameters.Add("@DocumentTypeID", OleDbType.Integer, 8, "DocumentTypeID");
                DataAdapter.InsertCommand.Parameters.Add("@FirstName", OleDbType.VarChar, 100, "FirstName");
                DataAdapter.InsertCommand.Parameters.Add("@LastName", OleDbType.VarChar, 100, "LastName");
                DataAdapter.InsertCommand.Parameters.Add("@FatherName", OleDbType.VarChar, 50, "FatherName");
                DataAdapter.InsertCommand.Parameters.Add("@YearBorn", OleDbType.VarChar, 4, "YearBorn");
                DataAdapter.InsertCommand.Parameters.Add("@YearComplete", OleDbType.VarChar, 4, "YearComplete");
                DataAdapter.InsertCommand.Parameters.Add("@SchoolID", OleDbType.Integer, 8, "SchoolID");
                DataAdapter.InsertCommand.Parameters.Add("@DateIssue", OleDbType.DBDate, 8, "DateIssue");
                DataAdapter.InsertCommand.Parameters.Add("@Series", OleDbType.VarChar, 10, "Series");
                DataAdapter.InsertCommand.Parameters.Add("@DocNumber", OleDbType.VarChar, 50, "DocNumber");
                DataAdapter.InsertCommand.Parameters.Add("@DateCreated", OleDbType.DBDate, 8, "DateCreated");
                DataAdapter.InsertCommand.Parameters.Add("@DateEdited", OleDbType.DBDate, 8, "DateEdited");
                DataAdapter.InsertCommand.Parameters.Add("@IDNumber", OleDbType.VarChar, 14, "IDNumber");
                DataAdapter.InsertCommand.Parameters.Add("@IsHidden", OleDbType.Boolean, 1, "IsHidden");
                DataAdapter.InsertCommand.Connection = Con;
                //Сохранить изменения в источнике данных
                DataAdapter.Update(ds, "Document");

                // Duplicates are numbered 1, 2, 3 and so on for the report's Num column, in the
                // order they were found.
                int num = 1;
                foreach (QUANODEX.BusinessLayer.Core.Document doc in lstForDeleteDoc)
                {
                    doc.Num = num++;
                }
                // With duplicates, the user chooses whether to preview the report; without any,
                // only a success message is shown.
                if (lstForDeleteDoc.Count > 0)
                {
                    if (MessageBox.Show("Информация импортирована. В объединенной базе данных обнаружены продублированные записи. Вы хотите посмотреть список продублированных записей?",
                       "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        CreateDoublReport(lstForDeleteDoc);
                    }
                }
                else
                {
                    MessageBox.Show("Информация успешно импортирована ", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // The cursor is reset here for every outcome, including the one where CheckFields
            // fails.
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Main import: validates the path, deserializes SendData, then in one transaction inserts
        /// each school not found in the database with a new ID and inserts every document pointed
        /// at its school's database ID. Progress and a final timing message are shown.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;

            strErr = new StringBuilder();

            // Stays null if opening or parsing fails, and that null is what the check after the
            // try block uses to stop.
            QUANODEX.BusinessLayer.Core.SendData senData=null;

           

            if (this.CheckFields())
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(QUANODEX.BusinessLayer.Core.SendData));
                // Call the Deserialize method and cast to the object type.
                StreamReader mysr = null;
                try
                {
                    mysr = File.OpenText(txtFile.Text);
                    this._ProgressBar.Visible = true;
                    // DoEvents lets the progress bar paint before deserialization keeps the UI
                    // thread busy.
                    Application.DoEvents();

                    senData = (QUANODEX.BusinessLayer.Core.SendData)mySerializer.Deserialize(mysr);
                    _ProgressBar.Minimum = 1;
                    // One step is taken per school and per document: 3 schools and 10 documents
                    // give Maximum 13, starting at Value 1.
                    _ProgressBar.Maximum = (senData.listSchools.Count) + (senData.listDocuments.Count);
                    _ProgressBar.Value = 1;
                    _ProgressBar.Step = 1;
                }
                catch (Exception)
                {
                    MessageBox.Show("Информация не была импортирована.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (mysr != null)
                        mysr.Close();
                }

                // Returning here skips the finally block further down, so the cursor and progress
                // bar are reset by hand.
                if (senData == null)
                {
                    this.Cursor = Cursors.Default;
                    this._ProgressBar.Visible = false;
                    return;
                }

                List<QUANODEX.BusinessLayer.Core.School> lstSc = QUANODEX.BusinessLayer.Core.Manager.Instance.GetSchools();

                // Sorted by ID so Find returns the lowest-ID existing school when several match.
                lstSc.Sort(CompareSchools);

                OleDbTransaction trans = null;

                OleDbConnection con = new OleDbConnection(ConfigurationManager.ConnectionStrings["conn"].ToString());
                
                {
                    // The @ names are bound by position, so the parameter arrays below follow each
                    // query's column order; the document query lists IDNumber and IsHidden before
                    // the two dates, unlike the one in NewImport.
                    String queryString =
                    "INSERT INTO tbl_Schools "
                    + " ( SchoolID, TypeID, Name, YearFrom, YearTo, ProprietyID, CuratorID, Locality, Obl, Rajon, Address, Phone ) "
                    + " VALUES "
                    + " ( @SchoolID, @TypeID, @Name, @YearFrom, @YearTo, @ProprietyID, @CuratorID, @Locality, @Obl, @Rajon, @Address, @Phone ) ";

                    String queryStringDoc =
                    "INSERT INTO tbl_Documents "
                    + " ( DocumentTypeID, FirstName, LastName, FatherName, YearBorn, YearComplete, SchoolID, DateIssue, Series, DocNumber, IDNumber, IsHidden, DateCreated, DateEdited ) "
                    + " VALUES "
                    + " ( @DocumentTypeID, @FirstName, @LastName, @FatherName, @YearBorn, @YearComplete, @SchoolID, @DateIssue, @Series, @DocNumber, @IDNumber, @IsHidden, @DateCreated, @DateEdited ) ";
                    

                    OleDbCommand command = new OleDbCommand(queryString, con);
                    command.CommandType = CommandType.Text;

                    OleDbCommand commandDoc = new OleDbCommand(queryStringDoc, con);
                    commandDoc.CommandType = CommandType.Text;

                    List<QUANODEX.BusinessLayer.Core.Document> lstDoc = new List<QUANODEX.BusinessLayer.Core.Document>();

                    OleDbParameter[] param;
                    // The start time is taken before the connection opens, so the reported
                    // duration includes the whole transaction.
                    DateTime dtStart = DateTime.Now;
                    try
                    {
                        con.Open();
                        // Every school and document insert runs in one transaction. Any exception
                        // shows the message, rolls back all of them and ends the import.
                        trans = con.BeginTransaction();

                        command.Transaction = trans;
                        commandDoc.Transaction = trans;
                        // Local counter that hides the field of the same name: with a maximum of
                        // 40, the first new school gets 41 and the next 42.
                        int schoolID = QUANODEX.BusinessLayer.Core.Manager.Instance.GetMaxSchoolID();
                        foreach (QUANODEX.BusinessLayer.Core.School school in senData.listSchools)
                        {
                            Application.DoEvents();
                            // The ID from the file is kept before school.ID is overwritten, so
                            // documents can still find their school through FindSchoolByID.
                            school.ID_Original = school.ID;
                            schoolTypeID = school.TypeId;
                            schoolName = school.SchoolName;
                            schoolYearFrom=school.YearFrom;
                            schoolYearTo=school.YearTo;
                            schoolObl=school.Obl;
                            schoolRajon=school.Rajon;
                            proprietyID=school.ProprietyID;
                            curatorID=school.CuratorID;

                            // A school counts as existing only when all eight key fields match;
                            // Locality, Address and Phone are not compared.
                            QUANODEX.BusinessLayer.Core.School sc1 = lstSc.Find(FindSchool);
                            if (sc1==null)
                            {
                                schoolID++;
                                //import school
                                command.Parameters.Clear();
                                // Twelve parameters in the order of the tbl_Schools column list;
                                // Parameters.Clear is needed because the same command object runs
                                // once per school.
                                param = new OleDbParameter[12];
                                param[0] = new OleDbParameter("@SchoolID", schoolID);
                                param[1] = new OleDbParameter("@TypeID", school.TypeId);
                                param[2] = new OleDbParameter("@Name", school.SchoolName);
                                param[3] = new OleDbParameter("@YearFrom", school.YearFrom);
                                param[4] = new OleDbParameter("@YearTo", school.YearTo);
                                param[5] = new OleDbParameter("@ProprietyID", school.ProprietyID);
                                param[6] = new OleDbParameter("@CuratorID", school.CuratorID);
                                param[7] = new OleDbParameter("@Locality", school.Locality);
                                param[8] = new OleDbParameter("@Obl", school.Obl);
                                param[9] = new OleDbParameter("@Rajon", school.Rajon);
                                param[10] = new OleDbParameter("@Address", school.Address);
                                param[11] = new OleDbParameter("@Phone", school.Phone);
                                for (int i = 0; i <= param.Length - 1; i++)
                                {
                                    command.Parameters.Add(param[i]);
                                }
                                command.ExecuteNonQuery();
                                // The new database ID replaces the file's ID so the document loop
                                // can read it through sc.ID.
                                school.ID = schoolID;
                            }
                            else
                            {
                                // An existing school is not inserted; its database ID is reused
                                // for this file's documents.
                                school.ID = sc1.ID;
                            }
                            
                            
                            // Each school advances the bar, whether or not it was inserted.
                            _ProgressBar.PerformStep();
                        }

                        
                        foreach (QUANODEX.BusinessLayer.Core.Document doc in senData.listDocuments)
                        {
                            Application.DoEvents();

                            
                            // Sets the field that FindSchoolByID reads; a document whose SchoolID
                            // matches no school in the file leaves sc null, and reading sc.ID then
                            // throws, which rolls back the whole import in the catch block below.
                            this.schoolID=doc.SchoolID;

                            QUANODEX.BusinessLayer.Core.School sc = senData.listSchools.Find(FindSchoolByID);
                            doc.SchoolID_Original = doc.SchoolID;
                            doc.SchoolID = sc.ID;
                            
                            ser = doc.Series;
                            docType = doc.DocumentTypeID;
                            docNum = doc.DocNumber;
                            dtIssue = doc.DateIssue;

                            commandDoc.Parameters.Clear();
                            // Fourteen parameters in the order of the tbl_Documents column list in
                            // queryStringDoc.
                            param = new OleDbParameter[14];
                            param[0] = new OleDbParameter("@DocumentTypeID", doc.DocumentTypeID);
                            param[1] = new OleDbParameter("@FirstName", doc.FirstName);
                            param[2] = new OleDbParameter("@LastName", doc.LastName);
                            param[3] = new OleDbParameter("@FatherName", doc.FatherName);
                            param[4] = new OleDbParameter("@YearBorn", doc.YearBorn);
                            param[5] = new OleDbParameter("@YearComplete", doc.YearComplete);
                            param[6] = new OleDbParameter("@SchoolID", doc.SchoolID);
                            // An empty issue date becomes the current time through a string round
                            // trip; a non-empty one is parsed with the current culture, and text
                            // that cannot be parsed throws and rolls back everything.
                            param[7] = new OleDbParameter("@DateIssue", Convert.ToDateTime((doc.DateIssue == String.Empty) ? DateTime.Now.ToString() : doc.DateIssue));
                            param[8] = new OleDbParameter("@Series", doc.Series);
                            param[9] = new OleDbParameter("@DocNumber", doc.DocNumber);
                            param[10] = new OleDbParameter("@IDNumber", doc.IdNumber);
                            param[11] = new OleDbParameter("@IsHidden", doc.IsHidden);
                            param[12] = new OleDbParameter("@DateCreated", Convert.ToDateTime((doc.DateCreated == String.Empty) ? DateTime.Now.ToString() : doc.DateCreated));
                            // An empty edit date falls back to the creation date stored above.
                            param[13] = new OleDbParameter("@DateEdited", Convert.ToDateTime((doc.DateEdited == String.Empty) ? param[12].Value : doc.DateEdited));

                            for (int i = 0; i <= param.Length - 1; i++)
                            {
                                commandDoc.Parameters.Add(param[i]);
                            }
                            commandDoc.ExecuteNonQuery();
                            
                            _ProgressBar.PerformStep();
                        }
                        
                        // Commit runs only after every school and document insert has succeeded.
                        trans.Commit();
                    }
                    catch (Exception exep)
                    {
                        // The exception type is used as the message caption; after rollback,
                        // return skips the summary, but the finally block still closes the
                        // connection and resets the cursor and bar.
                        MessageBox.Show(exep.Message, exep.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (trans != null)
                            trans.Rollback();
                        return;
                    }
                    finally
                    {
                        con.Close();
                        this.Cursor = Cursors.Default;
                        this._ProgressBar.Visible = false;
                    }
                    // Only the Hours, Minutes and Seconds parts are shown, so a run of 1 h 2 min 5
                    // s reads 1, 2 and 5, and whole days do not appear.
                    DateTime dtEnd = DateTime.Now;
                    TimeSpan ts = dtEnd - dtStart;
                    MessageBox.Show(
                            "Импорт успешно завершен! \n" +
                            "Импортировано: " + senData.listDocuments.Count + " записей о документах \n" +
                            "Время выполнения импорта составило: " + ts.Hours.ToString() + " часов  "
                             + ts.Minutes.ToString() + " минут  " + ts.Seconds.ToString() + " секунд \n"+
                            "Вам необходимо обязательно выполнить режим \"Отчеты\" / \"Продублированные документы\" ",
                            "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information
                            );
                }
            }
        }
        /// <summary>
        /// Binds each named cell of xrTableRow1 in the Detail band to a Document property and opens
        /// a preview; the Obl and Rajon cells show the OblName and RajonName properties, not the
        /// codes.
        /// </summary>
        private void CreateDoublReport(List<QUANODEX.BusinessLayer.Core.Document> lstDoc)
        {
            report = new doubleDocReport();
            report.DataSource = lstDoc;

            DevExpress.XtraReports.UI.XRBinding binding;
            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"DocumentTypeID",
                                                "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["DocumentTypeID"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"Num",
                                               "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["Num"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"SchoolName",
                                              "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"LastName",
                                             "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["LastName"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"FirstName",
                                             "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["FirstName"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"FatherName",
                                            "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["FatherName"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"Series",
                                          "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["Series"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"DocNumber",
                                         "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["DocNumber"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"OblName",
                                        "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["Obl"].DataBindings.Add(binding);

            binding = new DevExpress.XtraReports.UI.XRBinding("Text", lstDoc, @"RajonName",
                                     "{0}");

            report.Bands["Detail"].Controls["xrTable1"].
                Controls["xrTableRow1"].Controls["Rajon"].DataBindings.Add(binding);


            report.ShowPreview();

        }
        /// <summary>
        /// Predicate for List.Find that matches a school whose ID in the import file equals the
        /// schoolID field.
        /// </summary>
        private bool FindSchoolByID(QUANODEX.BusinessLayer.Core.School sc)
        {
            if (sc.ID_Original == schoolID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Predicate that matches a document on series, document type and number; strings are
        /// compared with ==, so case and spaces must match exactly.
        /// </summary>
        private bool FindDocument(QUANODEX.BusinessLayer.Core.Document doc)
        {
            if ((doc.Series == ser) && (doc.DocumentTypeID == docType)
                    && (doc.DocNumber == docNum))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Predicate that matches a school when all eight key fields equal the values last stored
        /// in the form's fields; string fields use exact == equality.
        /// </summary>
        private bool FindSchool(QUANODEX.BusinessLayer.Core.School s)
        {
            if((s.ProprietyID==proprietyID)&&(s.CuratorID==curatorID)
                &&(s.TypeId==schoolTypeID)&&(s.SchoolName==schoolName)
                &&(s.YearFrom == schoolYearFrom) && (s.YearTo == schoolYearTo)
                && (s.Obl == schoolObl) && (s.Rajon == schoolRajon))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Ascending order by ID for List.Sort; it compares values instead of subtracting them, so
        /// large IDs cannot overflow the result.
        /// </summary>
        private int CompareSchools(QUANODEX.BusinessLayer.Core.School s1, QUANODEX.BusinessLayer.Core.School s2)
        {
            if (s1.ID > s2.ID)
            {
                return 1;
            }
            else if (s1.ID < s2.ID)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Ascending order by DocumentID, with the same comparison pattern as CompareSchools.
        /// </summary>
        private int CompareDocuments(QUANODEX.BusinessLayer.Core.Document s1, QUANODEX.BusinessLayer.Core.Document s2)
        {
            if (s1.DocumentID > s2.DocumentID)
            {
                return 1;
            }
            else if (s1.DocumentID < s2.DocumentID)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Checks only the file path; on failure it lists the collected messages, resets the wait
        /// cursor that callers set, and returns false so no import starts.
        /// </summary>
        private bool CheckFields()
        {
            CheckField(txtFile.Text, " - файл для импорта");
            if (strErr.Length != 0)
            {
                MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Cursor = Cursors.Default;
                return false;
            }
            return true;
        }

        /// <summary>
        /// For a null value or an empty string, adds msg to strErr, putting a newline before it
        /// when earlier messages exist: two failures give "first\nsecond". Values of other types go
        /// through the int and DateTime branches.
        /// </summary>
        public void CheckField(object strToCompare, string msg)
        {
            if (strToCompare == null)
            {
                if (strErr.Length != 0)
                {
                    strErr.Append("\n");
                }

                strErr.Append(msg);

            }
            else if (strToCompare.GetType() == typeof(string))
            {
                if (strToCompare.ToString() == "")
                {
                    if (strErr.Length != 0)
                    {
                        strErr.Append("\n");
                    }

                    strErr.Append(msg);
                }
            }
            else if (strToCompare.GetType() == typeof(int))
            {
                if (strToCompare.ToString() == "")                {
                    if (strErr.Length != 0)                    {
                        strErr.Append("\n");
                    }

                    strErr.Append(msg);
                }
            }
            else if (strToCompare.GetType() == typeof(DateTime))
            {
                DateTime strToDateTime = Convert.ToDateTime(strToCompare);
                if ((strToDateTime < DateTime.MinValue) || (strToDateTime > DateTime.MaxValue))
                {
                    if (strErr.Length != 0)
                    {
                        strErr.Append("\n");
                    }
                    strErr.Append(msg);
                }
            }
        }

        /// <summary>
        /// Empty handler wired to the Load event.
        /// </summary>
        private void frmImport_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty; the button's DialogResult of Cancel is what closes the form when it was opened
        /// with ShowDialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }
		
	}
}
