/*
 * The program's main window is a menu bar, and each command opens its own window modally, covering
 * reference lists, documents, export and import, settings and results. When the form loads it
 * shows an about window without blocking. Most commands close that window first through
 * CloseAbout, and the two about handlers make a new one only after it has been closed.
 * FindDocument matches a Document against the reference values held in ser, docType, docNum and
 * docID, so those fields must be set before it is called. CompareDocuments orders documents by ID.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using QUANODEX.BusinessLayer.Core;
using System.Collections.Generic;


namespace Schools
{
	/// <summary>
	/// Every command uses ShowDialog, so the main window takes no input until the opened window is
	/// closed.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Shared by the Load handler, CloseAbout and the about handlers. Once it has been closed
        /// it stays disposed until an about handler creates a new instance.
        /// </summary>
        private frmAbout frmA;
        private doubleDocReport report;
        private protocolReport protocol;
        /// <summary>
        /// This is the series of the reference document. FindDocument compares a candidate's Series
        /// against it, along with docType, docNum and docID.
        /// </summary>
        private string ser;
        /// <summary>
        /// для поиска дубликатов
        /// </summary>
        private int docType;
        /// <summary>
        /// для поиска дубликатов
        /// </summary>
        private int docID;
        /// <summary>
        /// для поиска дубликатов
        /// </summary>
        private string docNum;   
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The form's main menu. Its top-level items are settings, reference lists, documents,
        /// services, help and exit, in that order.
        /// </summary>
        private System.Windows.Forms.MenuStrip mnuDictionaries;
        private System.Windows.Forms.ToolStripMenuItem справочникиToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuSchools;    
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuDocuments;
        private System.Windows.Forms.ToolStripMenuItem nmuServices;
        private System.Windows.Forms.ToolStripMenuItem mnuExport;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem mnuTypes;
        private System.Windows.Forms.ToolStripMenuItem btnCurators;
        private System.Windows.Forms.ToolStripMenuItem mnuPropriety;
        private System.Windows.Forms.ToolStripMenuItem mnuSOATO;
        private System.Windows.Forms.ToolStripMenuItem mnuDocTypes;
        private System.Windows.Forms.ToolStripMenuItem mnuEducationLevels;
        private System.Windows.Forms.ToolStripMenuItem справкаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem оПрограммеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuTune;
        private System.Windows.Forms.ToolStripMenuItem mnuResults;    

		/// <summary>
		/// Only builds the menu and wires the handlers. The about window is created later, in the
		/// Load handler.
		/// </summary>
		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void mnuSchools_Click(object sender, System.EventArgs e)
		{
			CloseAbout();
			//Вызовем окна общеобразовательных учреждений
			frmSchools frmSchools = new frmSchools(); 
			//вызов модального окна	
			frmSchools.ShowDialog();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mnuDocuments_Click(object sender, System.EventArgs e)
		{
			CloseAbout();
			frmDocuments f=new frmDocuments();
			// ShowDialog returns only after the documents window closes, so at most one documents
			// window is open from here at a time.
			f.ShowDialog();		
		}

		/// <summary>
		/// This is wired to the strip's ItemClicked event, and its body is empty, so the items' own
		/// Click handlers do all the work.
		/// </summary>
		private void mnuDictionaries_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
		
		}  

        /// <summary>
        /// A new export window is created on every click, so nothing held by the previous instance
        /// carries over.
        /// </summary>
        private void mnuExport_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmExport frm = new frmExport();
            frm.ShowDialog();
        }

        private void mnuImport_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmImport frm = new frmImport();
            frm.ShowDialog();
        }

        /// <summary>
        /// Сравнивает два документа на совпадение
        /// </summary>
        private Int32 CompareDocuments(Document s1, Document s2)
        {
            // Plain comparisons return only -1, 0 or 1, whatever the distance between the IDs.
            if (s1.DocumentID > s2.DocumentID)
                return 1;
            // Example: IDs 3 and 8 give -1, so a sort using this comparison puts document 3 first.
            // Two documents with ID 8 give 0.
            if (s1.DocumentID < s2.DocumentID)
                return -1;
            return 0;
        }

        /// <summary>
        /// Ищет совпадение документа в массиве объектов
        /// </summary>
        private Boolean FindDocument(Document doc)
        {
            // A match is another document with the same series, type and number. The ID check
            // keeps a document from matching itself. With docID = 5, a document with ID 9 and the
            // same series, type and number gives true, and document 5 itself gives false.
            if (doc.Series == this.ser && doc.DocumentTypeID == this.docType
                && doc.DocNumber == this.docNum && doc.DocumentID != this.docID)
                return true;
            // String == is ordinal and case-sensitive, so numbers that differ only in letter case
            // do not match. A null series or number matches only null.
            return false;
        }



        /// <summary>
        /// Each reference-list handler below takes the same steps: close the about window, create a
        /// fresh window, then show it modally.
        /// </summary>
        private void mnuTypes_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmSchoolTypes frm = new frmSchoolTypes();
            frm.ShowDialog();
        }

        private void btnCurators_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmCurators frm = new frmCurators();
            frm.ShowDialog();
        }

        private void mnuPropriety_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmPropriety frm = new frmPropriety();
            frm.ShowDialog();
        }

        private void mnuSOATO_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmSoato frm = new frmSoato();
            frm.ShowDialog();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The about window opens without blocking the main window, so it stays on screen until
            // a menu command closes it.
            frmA = new frmAbout();
            frmA.Show();
        }

        /// <summary>
        /// Each menu command calls this before opening its dialog, so the about window does not
        /// stay on screen beside the dialog.
        /// </summary>
        private void CloseAbout()
        {
            // frmA is null only before the form has loaded.
            if (frmA != null)
               frmA.Close();
        }


        private void frmMain_Enter(object sender, EventArgs e)
        {
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            // A modeless form that has been closed is disposed and cannot be shown again, so a
            // fresh one is created. While it is still open, the click does nothing.
            if (frmA.IsDisposed)       
            {
                frmA = new frmAbout();
                frmA.Show();
            }
        }

        private void mnuDocTypes_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmDocumentTypes frm = new frmDocumentTypes();
            frm.ShowDialog();
        }

        private void mnuEducationLevels_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmEducationLevels frm = new frmEducationLevels();
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the same protocol window as mnuResults_Click, but closes the about window first.
        /// </summary>
        private void mnuProtocol_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmProtocol frm = new frmProtocol();
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the same settings window as mnuTune_Click, which the Настройка item calls.
        /// </summary>
        private void mnuSettings_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmSettings frm = new frmSettings();
            frm.ShowDialog();
        }

        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same rule as the other about item: the window is recreated only after it was closed.
            if (frmA.IsDisposed)
            {
                frmA = new frmAbout();
                frmA.Show();
            }        
        }

        private void mnuTune_Click(object sender, EventArgs e)
        {
            CloseAbout();
            frmSettings frm = new frmSettings();
            frm.ShowDialog();
        }

        private void mnuResults_Click(object sender, EventArgs e)
        {
            // Unlike the other commands, this one leaves the about window open.
            frmProtocol frm = new frmProtocol();
            // While this modal window is open, the about window stays visible but takes no input.
            frm.ShowDialog();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer added no container-owned components.
            if (disposing && components != null)
            {
                // base.Dispose then disposes the child controls, including the menu strip.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates every menu item, attaches each one to its parent, then sets its text and Click
        /// handler. Layout is suspended until every item is in place, so the strip lays itself out
        /// once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuDictionaries = new System.Windows.Forms.MenuStrip();
            this.mnuTune = new System.Windows.Forms.ToolStripMenuItem();
            this.справочникиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSchools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCurators = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPropriety = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSOATO = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDocTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEducationLevels = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.nmuServices = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuResults = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDictionaries.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuDictionaries
            // 
            this.mnuDictionaries.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTune,
            this.справочникиToolStripMenuItem,
            this.mnuDocuments,
            this.nmuServices,
            this.справкаToolStripMenuItem,
            this.mnuExit});
            this.mnuDictionaries.Location = new System.Drawing.Point(0, 0);
            this.mnuDictionaries.Name = "mnuDictionaries";
            this.mnuDictionaries.Size = new System.Drawing.Size(535, 24);
            this.mnuDictionaries.TabIndex = 0;
            this.mnuDictionaries.Text = "Справочники";
            this.mnuDictionaries.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuDictionaries_ItemClicked);
            // 
            // mnuTune
            // 
            this.mnuTune.Name = "mnuTune";
            this.mnuTune.Size = new System.Drawing.Size(73, 20);
            this.mnuTune.Text = "Настройка";
            this.mnuTune.Click += new System.EventHandler(this.mnuTune_Click);
            // 
            // справочникиToolStripMenuItem
            // 
            this.справочникиToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSchools,
            this.mnuTypes,
            this.btnCurators,
            this.mnuPropriety,
            this.mnuSOATO,
            this.mnuDocTypes,
            this.mnuEducationLevels});
            this.справочникиToolStripMenuItem.Name = "справочникиToolStripMenuItem";
            this.справочникиToolStripMenuItem.Size = new System.Drawing.Size(86, 20);
            this.справочникиToolStripMenuItem.Text = "Справочники";
            // 
            // mnuSchools
            // 
            this.mnuSchools.Name = "mnuSchools";
            this.mnuSchools.Size = new System.Drawing.Size(271, 22);
            this.mnuSchools.Text = "Общеобразовательные учреждения";
            this.mnuSchools.Click += new System.EventHandler(this.mnuSchools_Click);
            // 
            // mnuTypes
            // 
            this.mnuTypes.Name = "mnuTypes";
            this.mnuTypes.Size = new System.Drawing.Size(271, 22);
            this.mnuTypes.Text = "Типы учреждений";
            this.mnuTypes.Click += new System.EventHandler(this.mnuTypes_Click);
            // 
            // btnCurators
            // 
            this.btnCurators.Name = "btnCurators";
            this.btnCurators.Size = new System.Drawing.Size(271, 22);
            this.btnCurators.Text = "Органы управления";
            this.btnCurators.Click += new System.EventHandler(this.btnCurators_Click);
            // 
            // mnuPropriety
            // 
            this.mnuPropriety.Name = "mnuPropriety";
            this.mnuPropriety.Size = new System.Drawing.Size(271, 22);
            this.mnuPropriety.Text = "Формы собственности";
            this.mnuPropriety.Click += new System.EventHandler(this.mnuPropriety_Click);
            // 
            // mnuSOATO
            // 
            this.mnuSOATO.Name = "mnuSOATO";
            this.mnuSOATO.Size = new System.Drawing.Size(271, 22);
            this.mnuSOATO.Text = "SOATO";
            this.mnuSOATO.Click += new System.EventHandler(this.mnuSOATO_Click);
            // 
            // mnuDocTypes
            // 
            this.mnuDocTypes.Name = "mnuDocTypes";
            this.mnuDocTypes.Size = new System.Drawing.Size(271, 22);
            this.mnuDocTypes.Text = "Виды документов об образовании";
            this.mnuDocTypes.Click += new System.EventHandler(this.mnuDocTypes_Click);
            // 
            // mnuEducationLevels
            // 
            this.mnuEducationLevels.Name = "mnuEducationLevels";
            this.mnuEducationLevels.Size = new System.Drawing.Size(271, 22);
            this.mnuEducationLevels.Text = "Уровни образования";
            this.mnuEducationLevels.Click += new System.EventHandler(this.mnuEducationLevels_Click);
            // 
            // mnuDocuments
            // 
            this.mnuDocuments.Name = "mnuDocuments";
            this.mnuDocuments.Size = new System.Drawing.Size(77, 20);
            this.mnuDocuments.Text = "Документы";
            this.mnuDocuments.Click += new System.EventHandler(this.mnuDocuments_Click);
            // 
            // nmuServices
            // 
            this.nmuServices.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExport,
            this.mnuImport});
            this.nmuServices.Name = "nmuServices";
            this.nmuServices.Size = new System.Drawing.Size(55, 20);
            this.nmuServices.Text = "Сервис";
            // 
            // mnuExport
            // 
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Size = new System.Drawing.Size(127, 22);
            this.mnuExport.Text = "Экспорт";
            this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // mnuImport
            // 
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Size = new System.Drawing.Size(127, 22);
            this.mnuImport.Text = "Импорт";
            this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
            // 
            // справкаToolStripMenuItem
            // 
            this.справкаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.оПрограммеToolStripMenuItem,
            this.mnuResults});
            this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            this.справкаToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.справкаToolStripMenuItem.Text = "Справка";
            // 
            // оПрограммеToolStripMenuItem
            // 
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            this.оПрограммеToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.оПрограммеToolStripMenuItem.Text = "О программе";
            this.оПрограммеToolStripMenuItem.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem_Click);
            // 
            // mnuResults
            // 
            this.mnuResults.Name = "mnuResults";
            this.mnuResults.Size = new System.Drawing.Size(232, 22);
            this.mnuResults.Text = "Представление результатов";
            this.mnuResults.Click += new System.EventHandler(this.mnuResults_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(52, 20);
            this.mnuExit.Text = "Выход";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 266);
            this.Controls.Add(this.mnuDictionaries);
            this.MainMenuStrip = this.mnuDictionaries;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Общеобразовательные учреждения";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Enter += new System.EventHandler(this.frmMain_Enter);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.mnuDictionaries.ResumeLayout(false);
            this.mnuDictionaries.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
