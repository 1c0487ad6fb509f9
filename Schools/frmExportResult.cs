/*
 * Shows the outcome of a finished export in a fixed-size dialog and, on request, previews a
 * protocol report of the exported data. The constructor copies every input into private fields.
 * The Load handler turns those fields into label text. The protocol button handler calls
 * DefineLevel, which writes the shared _level field. It then sends the same filter fields to
 * Manager.Instance.GetProtocolForExport and configures a protocolReport by looking up its bands
 * and controls by name. _level decides which column is shown, which headings are used, how rows
 * are grouped and which footers stay visible before the preview opens.
 */
using System;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;
using DevExpress.XtraReports.UI;

namespace Schools
{
	/// <summary>
	/// Dialog shown after an export. It reports the target file, the record count and the elapsed
	/// time, and builds the protocol report on demand from the same filter values the export used.
	/// </summary>
	public class frmExportResult : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        private Label lblInfo;
        private Button btnProtokol;
        private Button btnClose;
        private Label lblFileName;
        private Label lblTime;
        private Label lblCountDoc;
        /// <summary>
        /// Holds the report built by the most recent click of the protocol button. Each click
        /// replaces it with a fresh instance, so nothing from an earlier preview is reused.
        /// </summary>
        protocolReport protocol;
        /// <summary>
        /// Full path of the exported file. The label shows it whole, and the report header shows
        /// only the part after the last backslash.
        /// </summary>
        string _path = "";
		/// <summary>
		/// Oblast filter, passed to GetProtocolForExport and checked last in DefineLevel. An empty
		/// string means no oblast filter.
		/// </summary>
		string _strObl ="";
        string _oblName = "";
        string _rajonName = "";
		/// <summary>
		/// Rajon filter. DefineLevel checks it after the school filter and before the oblast
		/// filter.
		/// </summary>
		string _strRajon=""; 
        /// <summary>
        /// School filter and the most specific one. Any value other than String.Empty makes the
        /// report level Region, whatever the other filters hold.
        /// </summary>
        string _schoolID = "";
		/// <summary>
		/// Start and end of the date range, forwarded unchanged as strings to GetProtocolForExport.
		/// This form does not parse or check them.
		/// </summary>
		string _dtFrom =""; 
		string _dtTo =""; 
        /// <summary>
        /// Elapsed export time. Only its Hours, Minutes and Seconds components are displayed, each
        /// within its own range (0–23, 0–59, 0–59).
        /// </summary>
        TimeSpan _ts;
        /// <summary>
        /// Number of exported document records, shown as-is in the count label.
        /// </summary>
        int _CountDoc = 0;
        /// <summary>
        /// Passed as the last argument of GetProtocolForExport together with the other filters, and
        /// not read anywhere else in this form.
        /// </summary>
        private string _dtPogonya = "";
        /// <summary>
        /// Report level written by DefineLevel. It has no meaningful value until DefineLevel has
        /// run, which is why the protocol handler calls it first.
        /// </summary>
        ProtocolLevel _level;

		/// <summary>
		/// Standard Form dispose pattern: managed components are released only on an explicit
		/// Dispose, and the base class is always called so the window handle and child controls are
		/// freed too.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing is false when running from a finalizer. Other managed objects must not be
			// touched then, so the container is skipped.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnProtokol = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblCountDoc = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(45, 16);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "label1";
            // 
            // btnProtokol
            // 
            this.btnProtokol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProtokol.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnProtokol.Location = new System.Drawing.Point(397, 97);
            this.btnProtokol.Name = "btnProtokol";
            this.btnProtokol.Size = new System.Drawing.Size(177, 23);
            this.btnProtokol.TabIndex = 1;
            this.btnProtokol.Text = "Показать протокол";
            this.btnProtokol.UseVisualStyleBackColor = true;
            this.btnProtokol.Click += new System.EventHandler(this.btnProtokol_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnClose.Location = new System.Drawing.Point(580, 97);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFileName.Location = new System.Drawing.Point(12, 29);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(45, 16);
            this.lblFileName.TabIndex = 3;
            this.lblFileName.Text = "label1";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTime.Location = new System.Drawing.Point(12, 69);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(45, 16);
            this.lblTime.TabIndex = 4;
            this.lblTime.Text = "label1";
            // 
            // lblCountDoc
            // 
            this.lblCountDoc.AutoSize = true;
            this.lblCountDoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCountDoc.Location = new System.Drawing.Point(12, 49);
            this.lblCountDoc.Name = "lblCountDoc";
            this.lblCountDoc.Size = new System.Drawing.Size(45, 16);
            this.lblCountDoc.TabIndex = 5;
            this.lblCountDoc.Text = "label1";
            // 
            // frmExportResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(657, 122);
            this.Controls.Add(this.lblCountDoc);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnProtokol);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmExportResult";
            this.Load += new System.EventHandler(this.frmExportResult_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// The filter strings obl, rajon and schoolID also pick the report level in DefineLevel, so
        /// an empty string there means "no filter at that level". The fields are only read later,
        /// in Load and in the button handler.
        /// </summary>
        public frmExportResult(string path, string obl, string rajon, string schoolID, string dtFrom, string dtTo,
                                string oblName, string rajonName, TimeSpan ts, int CountDoc, string dtPogonya)
        {

            // All inputs are stored before InitializeComponent runs. The labels are not filled
            // here but in the Load handler, which fires when the form is first shown, after
            // construction is complete.
            _path = path;
            _strObl = obl;
            _strRajon = rajon;
            _schoolID = schoolID;
            _dtFrom = dtFrom;
            _dtTo = dtTo;
            _oblName = oblName;
            _rajonName = rajonName;
            _ts = ts;
            _CountDoc = CountDoc;
            _dtPogonya = dtPogonya;

            // Creates the labels and buttons and wires the Load and the two Click handlers. Until
            // it runs, no control field in this form is set.
            InitializeComponent();
        }

        private void frmExportResult_Load(object sender, EventArgs e)
        {
            // Each of the four labels is AutoSize, so its width grows to fit the text set here and
            // in the lines below.
            lblInfo.Text = "Информация успешно экспортирована в файл ";
            // The full path is shown unchanged, including any directory part, unlike the report
            // header, which keeps only the file name.
            lblFileName.Text = _path;
            // int.ToString() with no format uses no group separators, so 1500 records are shown as
            // 1500.
            lblCountDoc.Text = "Экспортировано: " + _CountDoc.ToString() + " записей о документах";
            // Seconds is the seconds part of the TimeSpan (0 to 59), not the total. A zero part is
            // shown as 1 so a short export never reads as zero seconds. For 00:02:00 the label
            // reads 0 hours 2 minutes 1 seconds.
            int sec = _ts.Seconds == 0 ? 1 : _ts.Seconds;
            // Hours, minutes and seconds are concatenated in fixed order with labels between them.
            // For 01:05:30 the text ends in 1, 5 and 30 with their unit words, and zero hours or
            // minutes are still printed as 0.
            lblTime.Text = "Время выполнения экспорта составило: " + _ts.Hours.ToString() + " часов  " + _ts.Minutes.ToString() + " минут  " + sec.ToString() + " секунд";
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes only this dialog. A report preview opened earlier is a separate window
            // created by ShowPreview.
            Close();
        }

        private void btnProtokol_Click_old(object sender, EventArgs e)
        {
            protocol = new protocolReport();

            ProtocolLevel level = ProtocolLevel.Region;

            string[] spl = _path.Split(new char[] { '\\' });

            Protocol p = Manager.Instance.GetProtocolForExport(_strObl, _strRajon, _schoolID, _dtFrom, _dtTo, _dtPogonya);
            
            protocol.DataSource = p.lstProtocolEntities;
            
            DevExpress.XtraReports.UI.XRBinding bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity");
            protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Quantity"].DataBindings.Add(bind);

            protocol.Bands["ReportHeader1"].Controls["lblTitle"].Text = "Количественные характеристики базы данных";

            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Year", "{0}");
            protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Year"].DataBindings.Add(bind);

            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Vid", "{0}");
            protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Vid"].DataBindings.Add(bind);

            if (level == ProtocolLevel.Region)
            {

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "RajonName", "{0}");
                protocol.Bands["GroupHeader2"].Controls["RajonName"].DataBindings.Add(bind);

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "SchoolName", "{0}");
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);

                protocol.Bands["GroupFooter2"].Controls["lblItog"].Text = "ИТОГО по учреждению"; 
            }
            else if (level == ProtocolLevel.Rajon)
            {
                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "RajonName", "{0}");
                protocol.Bands["GroupHeader2"].Controls["RajonName"].DataBindings.Add(bind);
                protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "RajonName", "{0}");
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);
                protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Район (город)";
                protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по району за год";
                protocol.Bands["GroupFooter2"].Visible = false;

            }
            else if (level == ProtocolLevel.Oblast)
            {
                protocol.Bands["GroupHeader2"].Controls["OblName"].Visible = false;
                protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "OblName", "{0}");
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);
                protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Область";
                protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по области за год";
                protocol.Bands["GroupFooter2"].Visible = false;
            }
            else if (level == ProtocolLevel.Country)
            {
                protocol.Bands["GroupHeader2"].Controls["OblName"].Visible = false;
                protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "OblName", "{0}");
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);
                protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Область";
                protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по области за год";
                protocol.Bands["GroupFooter2"].Visible = false;
            }

            DevExpress.XtraReports.UI.GroupHeaderBand ghBand1 = (DevExpress.XtraReports.UI.GroupHeaderBand)protocol.Bands["GroupHeader1"];
            if (level == ProtocolLevel.Region)
            {
                DevExpress.XtraReports.UI.GroupField groupField1 = new DevExpress.XtraReports.UI.GroupField("SchoolName");
                ghBand1.GroupFields.Add(groupField1);
            }

            DevExpress.XtraReports.UI.GroupField groupField2 = new DevExpress.XtraReports.UI.GroupField("Year");
            ghBand1.GroupFields.Add(groupField2);

            DevExpress.XtraReports.UI.GroupHeaderBand ghBand2 = (DevExpress.XtraReports.UI.GroupHeaderBand)protocol.Bands["GroupHeader2"];
            DevExpress.XtraReports.UI.GroupField groupField3 = new DevExpress.XtraReports.UI.GroupField("OblName");
            ghBand2.GroupFields.Add(groupField3);

            if (level == ProtocolLevel.Rajon)
            {
                DevExpress.XtraReports.UI.GroupField groupField4 = new DevExpress.XtraReports.UI.GroupField("RajonName");
                ghBand2.GroupFields.Add(groupField4);
            }


            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "OblName", "{0}");
            protocol.Bands["GroupHeader2"].Controls["OblName"].DataBindings.Add(bind);

            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity", "{0}");
            protocol.Bands["GroupFooter1"].Controls["total"].DataBindings.Add(bind);
            

            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity", "{0}");
            protocol.Bands["GroupFooter2"].Controls["itogTotal"].DataBindings.Add(bind);


            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Year", "{0}");
            protocol.Bands["GroupFooter1"].Controls["lblTotalYear"].DataBindings.Add(bind);

            DevExpress.XtraReports.UI.XRSummary summaryTotal1 = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["GroupFooter1"].Controls["total"]).Summary;
            summaryTotal1.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
            summaryTotal1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;

            DevExpress.XtraReports.UI.XRSummary summaryTotal = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["GroupFooter2"].Controls["itogTotal"]).Summary;
            summaryTotal.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
            summaryTotal.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;

            bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity", "{0}");
            protocol.Bands["ReportFooter"].Controls["protocolTotal"].DataBindings.Add(bind);
            DevExpress.XtraReports.UI.XRSummary summaryReportTotal = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["ReportFooter"].Controls["protocolTotal"]).Summary;
            summaryReportTotal.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
            summaryReportTotal.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;


            protocol.Landscape = true;
            protocol.ShowPreview();
        }

        /// <summary>
        /// Runs each time the protocol button is clicked. It configures one report entirely in code
        /// on top of the protocolReport layout: column bindings, level-dependent headings, nested
        /// group fields, and three Sum summaries for year, outer group and report totals.
        /// </summary>
        private void btnProtokol_Click(object sender, EventArgs e)
        {
            // DefineLevel must run first because every branch below reads _level.
            if (DefineLevel())
            {
                // A new report is built on each click, so bindings, group fields and summaries are
                // never added twice to the same instance.
                protocol = new protocolReport();

                // The protocol data is fetched again here with the same filters and date range
                // that were passed to the dialog.
                Protocol p = Manager.Instance.GetProtocolForExport(_strObl, _strRajon, _schoolID, _dtFrom, _dtTo, _dtPogonya);

                // The report rows come from this list, and each XRBinding below names the same
                // list, so the data source and every binding refer to one collection.
                protocol.DataSource = p.lstProtocolEntities;

                // Every control lookup by string name must match a control in the protocolReport
                // layout. Renaming a control there breaks this method at run time, not at compile
                // time.
                DevExpress.XtraReports.UI.XRBinding bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity");
                // This detail binding has no format string, unlike the Year and Vid bindings below
                // that pass "{0}".
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Quantity"].DataBindings.Add(bind);
               
                // Only the part after the last backslash goes in the header, so "C:\out\exp.xml"
                // gives "exp.xml". A path with no backslash is used whole.
                string file_name = _path;
                // The search string is a single backslash. Forward slashes are not treated as
                // separators, so "C:/out/exp.xml" would be shown whole.
                int ind = _path.LastIndexOf("\\");
                if (ind != -1)
                {
                    file_name = _path.Substring(ind + 1);
                }

                // This overwrites the title text stored in the layout for every level.
                protocol.Bands["ReportHeader1"].Controls["lblTitle"].Text = "Количественные характеристики экспортируемого файла";
                // An empty result is possible: a path ending in a backslash gives an empty file
                // name label.
                protocol.Bands["ReportHeader1"].Controls["lblFileName"].Text = file_name;

                // Year and Vid columns are bound the same way at every level. Only the name column
                // and the group bands change with _level.
                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Year", "{0}");
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Year"].DataBindings.Add(bind);

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Vid", "{0}");
                protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Vid"].DataBindings.Add(bind);

                // Region level lists single schools. Their rows carry the school name, the group
                // header carries the rajon name, and the per-school footer stays visible.
                if (_level == ProtocolLevel.Region)
                {

                    // At Region level the group header label is bound to the rajon name, while
                    // GroupHeader2 itself groups by oblast only (added below).
                    bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "RajonName", "{0}");
                    protocol.Bands["GroupHeader2"].Controls["RajonName"].DataBindings.Add(bind);

                    bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "SchoolName", "{0}");
                    protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);

                    // Sets the caption of the per-outer-group footer, which stays visible at this
                    // level only.
                    protocol.Bands["GroupFooter2"].Controls["lblItog"].Text = "ИТОГО по учреждению";
                }
                else if (_level == ProtocolLevel.Rajon)
                {
                    // The rajon binding on the header label is still added even though the label
                    // is hidden on the next line.
                    bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "RajonName", "{0}");
                    protocol.Bands["GroupHeader2"].Controls["RajonName"].DataBindings.Add(bind);
                    protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

                    bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "RajonName", "{0}");
                    // The column named SchoolName is reused for the rajon name, so each row shows
                    // its rajon instead of a school.
                    protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);
                    // Renames the page header of the name column to match what it now shows.
                    protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Район (город)";
                    protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по району за год";
                    // Hiding GroupFooter2 leaves only the per-year footers and the report total
                    // visible at this level.
                    protocol.Bands["GroupFooter2"].Visible = false;

                }
                else if (_level == ProtocolLevel.Oblast)
                {
                    // Both labels in the outer group header are hidden, because the oblast name
                    // already appears in every row through the rebound column.
                    protocol.Bands["GroupHeader2"].Controls["OblName"].Visible = false;
                    protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

                    bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "OblName", "{0}");
                    // The SchoolName column shows the oblast name at this level.
                    protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);
                    protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Область";
                    protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по области за год";
                    protocol.Bands["GroupFooter2"].Visible = false;
                }
				else if(_level == ProtocolLevel.Country)
				{
					// Country level applies the same layout changes as Oblast. The two differ only
					// in whether an oblast filter was passed to the query.
					protocol.Bands["GroupHeader2"].Controls["OblName"].Visible = false;
					protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

					bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "OblName", "{0}");
					protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(bind);
					protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Область";
					protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по области за год";
					// Same as the Oblast branch: only per-year and report totals remain visible.
					protocol.Bands["GroupFooter2"].Visible = false;
				}

                // GroupFields are nested in the order they are added. At Region level rows group
                // by school first and then by year, so year totals are per school. At other levels
                // they are per year only.
                DevExpress.XtraReports.UI.GroupHeaderBand ghBand1 = (DevExpress.XtraReports.UI.GroupHeaderBand)protocol.Bands["GroupHeader1"];
                if (_level == ProtocolLevel.Region)
                {
                    // Added before Year so that school is the outer key of GroupHeader1. Reversing
                    // the order would give per-year groups split by school instead.
                    DevExpress.XtraReports.UI.GroupField groupField1 = new DevExpress.XtraReports.UI.GroupField("SchoolName");
                    ghBand1.GroupFields.Add(groupField1);
                }

                DevExpress.XtraReports.UI.GroupField groupField2 = new DevExpress.XtraReports.UI.GroupField("Year");
                // Year is added at every level, so GroupFooter1 always closes a year group.
                ghBand1.GroupFields.Add(groupField2);

                // The outer group is always by oblast. At Rajon level it is split further by
                // rajon, so rows are separated per rajon under each oblast.
                DevExpress.XtraReports.UI.GroupHeaderBand ghBand2 = (DevExpress.XtraReports.UI.GroupHeaderBand)protocol.Bands["GroupHeader2"];
                DevExpress.XtraReports.UI.GroupField groupField3 = new DevExpress.XtraReports.UI.GroupField("OblName");
                // Added at every level, including Country, where all rows are grouped by oblast
                // under GroupHeader2.
                ghBand2.GroupFields.Add(groupField3);

                if (_level == ProtocolLevel.Rajon)
                {
                    DevExpress.XtraReports.UI.GroupField groupField4 = new DevExpress.XtraReports.UI.GroupField("RajonName");
                    // With both fields, a GroupHeader2 group ends whenever either the oblast or
                    // the rajon changes.
                    ghBand2.GroupFields.Add(groupField4);
                }


                // Header labels inside a group band show the value of the current group row, so
                // this label shows the oblast being grouped.
                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "OblName", "{0}");
                protocol.Bands["GroupHeader2"].Controls["OblName"].DataBindings.Add(bind);

                // A label's Summary sums the field it is bound to. Without this Quantity binding,
                // the Sum set below has nothing to add up.
                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity", "{0}");
                // Bound to Quantity so the group-running Sum set below adds up Quantity per
                // GroupFooter1 group.
                protocol.Bands["GroupFooter1"].Controls["total"].DataBindings.Add(bind);


                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity", "{0}");
                // Bound to Quantity for the same reason, feeding the sum shown in the outer group
                // footer.
                protocol.Bands["GroupFooter2"].Controls["itogTotal"].DataBindings.Add(bind);


                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Year", "{0}");
                // Shows the year of the group being closed, next to the year total.
                protocol.Bands["GroupFooter1"].Controls["lblTotalYear"].DataBindings.Add(bind);


                // Group running resets the sum at each GroupFooter1 group, giving the total per
                // year (per school and year at Region level).
                DevExpress.XtraReports.UI.XRSummary summaryTotal1 = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["GroupFooter1"].Controls["total"]).Summary;
                // Func and Running are set on the Summary object of the label, after its binding
                // has been added.
                summaryTotal1.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
                summaryTotal1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;

                // This sum resets per GroupHeader2 group. At levels other than Region the footer
                // that holds it is hidden.
                DevExpress.XtraReports.UI.XRSummary summaryTotal = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["GroupFooter2"].Controls["itogTotal"]).Summary;
                // At Region level, where GroupFooter2 is visible, this gives one total per oblast
                // group.
                summaryTotal.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
                summaryTotal.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;

                bind = new DevExpress.XtraReports.UI.XRBinding("Text", p.lstProtocolEntities, "Quantity", "{0}");
                protocol.Bands["ReportFooter"].Controls["protocolTotal"].DataBindings.Add(bind);
                // Report running adds every Quantity row, so this is the grand total of the whole
                // protocol, whatever the grouping.
                DevExpress.XtraReports.UI.XRSummary summaryReportTotal = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["ReportFooter"].Controls["protocolTotal"]).Summary;
                summaryReportTotal.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
                // With Report running, the label in the report footer shows one value: the sum of
                // Quantity over every row in lstProtocolEntities.
                summaryReportTotal.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
                
                // Landscape is set before ShowPreview so the preview is laid out in that
                // orientation.
                protocol.Landscape = true;
                // Opens the preview window, which builds the document from the bindings and
                // summaries set above. Nothing is printed or saved automatically.
                protocol.ShowPreview();
            }
        }

        /// <summary>
        /// Picks the most specific filter that is set: school gives Region, then rajon gives Rajon,
        /// then oblast gives Oblast, and no filter gives Country. A null value is not equal to
        /// String.Empty, so it counts as set. The method always returns true, so the report is
        /// always built.
        /// </summary>
        private bool DefineLevel()
        {
            // Country is set first so that when no filter is set, the level stays Country after
            // all three checks fail.
            _level = ProtocolLevel.Country;
            if (_schoolID != String.Empty)
            {
                // The checks form one else-if chain, so only the first filter that is set takes
                // effect. A school ID together with a rajon still gives Region.
                _level = ProtocolLevel.Region;
            }
            else if (_strRajon != String.Empty)
            {
                _level = ProtocolLevel.Rajon;
            }
            else if (_strObl != String.Empty)
            {
                _level = ProtocolLevel.Oblast;
            }
            // The caller skips report building only on false, which this method never returns.
            return true;
        }




	}
}
