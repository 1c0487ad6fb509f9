/*
 * Asks which period to search, passes the name of the checked period option to
 * Manager.Instance.GetDocuments, times that call and reports the result in a message box. If
 * documents come back and the user answers Yes, the list is numbered and bound cell by cell into a
 * new doubleDocReport, which then opens in a preview. All of this runs in the search button's
 * click handler.
 */
using QUANODEX.BusinessLayer.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace Schools
{
    public partial class FrmDouble : Form
    {
        /// <summary>
        /// Kept in a field, but replaced with a new report on each confirmed search.
        /// </summary>
        doubleDocReport report;
        private string ser;
        private int docType;
        private int docID;
        private string docNum;

        public FrmDouble()
        {
            InitializeComponent();
        }
        
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The wait cursor covers only the database call; it is reset right after GetDocuments
            // returns, before any message box appears.
            Cursor = Cursors.WaitCursor;
            DateTime beg = DateTime.Now;
            // The key passed on is the control's Name, not its visible Text, so renaming a radio
            // button in the designer changes what GetDocuments receives. All four buttons sit in
            // groupBox1, so at most one is checked and the later if statements never overwrite a
            // real choice; PogonyaAll starts checked.
            string rangeOfDates = "";
            if(PogonyaAll.Checked)
            {
                rangeOfDates = PogonyaAll.Name;
            }
            if (BeforePogonya.Checked)
            {
                rangeOfDates = BeforePogonya.Name;
            }
            if (Pogonya.Checked)
            {
                rangeOfDates = Pogonya.Name;
            }
            if (AfterPogonya.Checked)
            {
                rangeOfDates = AfterPogonya.Name;
            }

            List<Document> dbl = Manager.Instance.GetDocuments(rangeOfDates);
            Cursor = Cursors.Default;
            // The span runs from before the query to just after the cursor reset, so it measures
            // the query alone.
            TimeSpan diff = DateTime.Now - beg;
            // Seconds is only the seconds part of the span, 0 to 59, and zero is shown as 1: a 0.3
            // s query reports 0 hours 0 minutes 1 second, and 2 min 0.5 s reports 2 minutes 1
            // second.
            int sec = (diff.Seconds == 0) ? 1 : diff.Seconds;
            // A non-empty list takes the warning path, which offers the report; an empty one only
            // gets the information message.
            if (dbl.Count > 0)
            {
                if (MessageBox.Show("В базе данных обнаружены продублированные записи! \n" +
                    "Время выполнения проверки составило: " + diff.Hours + " часов  " + diff.Minutes + " минут  " + sec + " секунд. \n" +
                    "Вы хотите посмотреть список продублированных записей?", 
                    "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    report = new doubleDocReport();                    
                    // Num is overwritten with 1, 2, 3 and so on in list order, so the Num column
                    // shows a running row number; with three documents the cells read 1, 2 and 3.
                    int i = 1;
                    foreach (Document item in dbl)
                        item.Num = i++;
                    // The report prints one Detail row per list item, and every binding below
                    // points at this same list.
                    report.DataSource = dbl;

                    // Ид документа
                    DevExpress.XtraReports.UI.XRBinding documentTypeBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text",dbl,"DocumentTypeID", "{0}");
                    // Each cell is looked up by name along Detail, xrTable1 and xrTableRow1, so
                    // these strings must match the control names inside doubleDocReport; the {0}
                    // format prints the property value unchanged.
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["DocumentTypeID"].DataBindings.Add(documentTypeBinding);

                    // Номер п/п
                    DevExpress.XtraReports.UI.XRBinding numBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text", dbl, "Num", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["Num"].DataBindings.Add(numBinding);

                    // Учреждение
                    DevExpress.XtraReports.UI.XRBinding schoolBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text", dbl, "SchoolName", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["SchoolName"].DataBindings.Add(schoolBinding);

                    // Фамилия
                    DevExpress.XtraReports.UI.XRBinding lanameBinding = new DevExpress.XtraReports.UI.XRBinding(
                       "Text", dbl, "LastName", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["LastName"].DataBindings.Add(lanameBinding);

                    // Имя
                    DevExpress.XtraReports.UI.XRBinding nameBinding = new DevExpress.XtraReports.UI.XRBinding(
                       "Text", dbl, "FirstName", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["FirstName"].DataBindings.Add(nameBinding);

                    // Отчество
                    DevExpress.XtraReports.UI.XRBinding fanameBinding = new DevExpress.XtraReports.UI.XRBinding(
                       "Text", dbl, "FatherName", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["FatherName"].DataBindings.Add(fanameBinding);

                    // Серия
                    DevExpress.XtraReports.UI.XRBinding serBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text", dbl, "Series", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["Series"].DataBindings.Add(serBinding);

                    // Номер
                    DevExpress.XtraReports.UI.XRBinding numDocBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text", dbl, "DocNumber", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["DocNumber"].DataBindings.Add(numDocBinding);

                    // Область
                    DevExpress.XtraReports.UI.XRBinding oblBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text", dbl, "OblName", "{0}");
                    // The cell is named Obl but bound to the OblName property; Rajon below is
                    // likewise bound to RajonName.
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["Obl"].DataBindings.Add(oblBinding);

                    // Район
                    DevExpress.XtraReports.UI.XRBinding rajonBinding = new DevExpress.XtraReports.UI.XRBinding(
                        "Text", dbl, "RajonName", "{0}");
                    report.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].
                                                Controls["Rajon"].DataBindings.Add(rajonBinding);
                    // The preview opens only after every binding is added, so all columns are
                    // filled when the report renders.
                    report.ShowPreview();
                }
            }
            else
            {
                // Uses the same timing text as the warning, including the one-second floor.
                MessageBox.Show("В базе данных  продублированных записей не обнаружено! \n" +
                    "Время выполнения проверки составило: " + diff.Hours + " часов  " + diff.Minutes + " минут  " + sec + " секунд", 
                    "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
