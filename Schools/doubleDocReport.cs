/*
 * Report layout with a centred title in the report header, a bold caption row repeated in every
 * page header, and one bordered detail row per record. The ten detail cells carry no text or
 * bindings of their own, so whatever fills them has to set each cell. Caption and detail cells
 * share the same widths: 30+40+50+70+90+70+90+190+90+100 = 820, which equals both tables' width.
 * Changing one column without its pair misaligns the columns.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Schools
{
	/// <summary>
	/// Отчет "Продублированные документы". Ячейки строки данных ищут по имени
	/// FrmDouble, frmExport и frmImport: Detail / xrTable1 / xrTableRow1 / ячейка.
	/// </summary>
	public class doubleDocReport : XtraReport
	{
		private ReportHeaderBand ReportHeader;
		private XRLabel lblTitle;
		private PageHeaderBand PageHeader;
		private XRTable xrTable2;
		private XRTableRow xrTableRow2;
		private XRTableCell capNum;
		private XRTableCell capDocumentTypeID;
		private XRTableCell capSeries;
		private XRTableCell capDocNumber;
		private XRTableCell capLastName;
		private XRTableCell capFirstName;
		private XRTableCell capFatherName;
		private XRTableCell capSchoolName;
		private XRTableCell capObl;
		private XRTableCell capRajon;
		private DetailBand Detail;
		private XRTable xrTable1;
		private XRTableRow xrTableRow1;
		private XRTableCell Num;
		private XRTableCell DocumentTypeID;
		private XRTableCell Series;
		private XRTableCell DocNumber;
		private XRTableCell LastName;
		private XRTableCell FirstName;
		private XRTableCell FatherName;
		private XRTableCell SchoolName;
		private XRTableCell Obl;
		private XRTableCell Rajon;

		public doubleDocReport()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.ReportHeader = new ReportHeaderBand();
			this.lblTitle = new XRLabel();
			this.PageHeader = new PageHeaderBand();
			this.xrTable2 = new XRTable();
			this.xrTableRow2 = new XRTableRow();
			this.capNum = new XRTableCell();
			this.capDocumentTypeID = new XRTableCell();
			this.capSeries = new XRTableCell();
			this.capDocNumber = new XRTableCell();
			this.capLastName = new XRTableCell();
			this.capFirstName = new XRTableCell();
			this.capFatherName = new XRTableCell();
			this.capSchoolName = new XRTableCell();
			this.capObl = new XRTableCell();
			this.capRajon = new XRTableCell();
			this.Detail = new DetailBand();
			this.xrTable1 = new XRTable();
			this.xrTableRow1 = new XRTableRow();
			this.Num = new XRTableCell();
			this.DocumentTypeID = new XRTableCell();
			this.Series = new XRTableCell();
			this.DocNumber = new XRTableCell();
			this.LastName = new XRTableCell();
			this.FirstName = new XRTableCell();
			this.FatherName = new XRTableCell();
			this.SchoolName = new XRTableCell();
			this.Obl = new XRTableCell();
			this.Rajon = new XRTableCell();
			// 
			// ReportHeader
			// 
			this.ReportHeader.Controls.AddRange(new XRControl[] {
				this.lblTitle});
			this.ReportHeader.Height = 40;
			this.ReportHeader.Name = "ReportHeader";
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new Font("Times New Roman", 14F, FontStyle.Bold);
			this.lblTitle.Location = new Point(0, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(820, 25);
			this.lblTitle.Text = "Список продублированных документов";
			this.lblTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// PageHeader
			// 
			this.PageHeader.Controls.AddRange(new XRControl[] {
				this.xrTable2});
			this.PageHeader.Height = 25;
			this.PageHeader.Name = "PageHeader";
			// 
			// xrTable2
			// 
			this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.xrTable2.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.xrTable2.Location = new Point(0, 0);
			this.xrTable2.Name = "xrTable2";
			this.xrTable2.Rows.AddRange(new XRTableRow[] {
				this.xrTableRow2});
			this.xrTable2.Size = new Size(820, 25);
			this.xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// xrTableRow2
			// 
			this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
				this.capNum,
				this.capDocumentTypeID,
				this.capSeries,
				this.capDocNumber,
				this.capLastName,
				this.capFirstName,
				this.capFatherName,
				this.capSchoolName,
				this.capObl,
				this.capRajon});
			this.xrTableRow2.Name = "xrTableRow2";
			// 
			// capNum
			// 
			this.capNum.Name = "capNum";
			this.capNum.Text = "№";
			this.capNum.Width = 30;
			// 
			// capDocumentTypeID
			// 
			this.capDocumentTypeID.Name = "capDocumentTypeID";
			this.capDocumentTypeID.Text = "Вид";
			this.capDocumentTypeID.Width = 40;
			// 
			// capSeries
			// 
			this.capSeries.Name = "capSeries";
			this.capSeries.Text = "Серия";
			this.capSeries.Width = 50;
			// 
			// capDocNumber
			// 
			this.capDocNumber.Name = "capDocNumber";
			this.capDocNumber.Text = "Номер";
			this.capDocNumber.Width = 70;
			// 
			// capLastName
			// 
			this.capLastName.Name = "capLastName";
			this.capLastName.Text = "Фамилия";
			this.capLastName.Width = 90;
			// 
			// capFirstName
			// 
			this.capFirstName.Name = "capFirstName";
			this.capFirstName.Text = "Имя";
			this.capFirstName.Width = 70;
			// 
			// capFatherName
			// 
			this.capFatherName.Name = "capFatherName";
			this.capFatherName.Text = "Отчество";
			this.capFatherName.Width = 90;
			// 
			// capSchoolName
			// 
			this.capSchoolName.Name = "capSchoolName";
			this.capSchoolName.Text = "Учреждение образования";
			this.capSchoolName.Width = 190;
			// 
			// capObl
			// 
			this.capObl.Name = "capObl";
			this.capObl.Text = "Область";
			this.capObl.Width = 90;
			// 
			// capRajon
			// 
			this.capRajon.Name = "capRajon";
			this.capRajon.Text = "Район";
			this.capRajon.Width = 100;
			// 
			// Detail
			// 
			this.Detail.Controls.AddRange(new XRControl[] {
				this.xrTable1});
			this.Detail.Height = 25;
			this.Detail.Name = "Detail";
			// 
			// xrTable1
			// 
			this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.xrTable1.Location = new Point(0, 0);
			this.xrTable1.Name = "xrTable1";
			this.xrTable1.Rows.AddRange(new XRTableRow[] {
				this.xrTableRow1});
			this.xrTable1.Size = new Size(820, 25);
			// 
			// xrTableRow1
			// 
			this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
				this.Num,
				this.DocumentTypeID,
				this.Series,
				this.DocNumber,
				this.LastName,
				this.FirstName,
				this.FatherName,
				this.SchoolName,
				this.Obl,
				this.Rajon});
			this.xrTableRow1.Name = "xrTableRow1";
			// 
			// Num
			// 
			this.Num.Name = "Num";
			this.Num.Width = 30;
			// 
			// DocumentTypeID
			// 
			this.DocumentTypeID.Name = "DocumentTypeID";
			this.DocumentTypeID.Width = 40;
			// 
			// Series
			// 
			this.Series.Name = "Series";
			this.Series.Width = 50;
			// 
			// DocNumber
			// 
			this.DocNumber.Name = "DocNumber";
			this.DocNumber.Width = 70;
			// 
			// LastName
			// 
			this.LastName.Name = "LastName";
			this.LastName.Width = 90;
			// 
			// FirstName
			// 
			this.FirstName.Name = "FirstName";
			this.FirstName.Width = 70;
			// 
			// FatherName
			// 
			this.FatherName.Name = "FatherName";
			this.FatherName.Width = 90;
			// 
			// SchoolName
			// 
			this.SchoolName.Name = "SchoolName";
			this.SchoolName.Width = 190;
			// 
			// Obl
			// 
			this.Obl.Name = "Obl";
			this.Obl.Width = 90;
			// 
			// Rajon
			// 
			this.Rajon.Name = "Rajon";
			this.Rajon.Width = 100;
			// 
			// doubleDocReport
			// 
			this.Bands.AddRange(new Band[] {
				this.ReportHeader,
				this.PageHeader,
				this.Detail});
			this.Landscape = true;
			this.Name = "doubleDocReport";
		}
	}
}
