/*
 * Lays out the protocol report in code. A title and an empty file-name label print on the first
 * page and column captions on every page. A detail row of four table cells follows, whose widths
 * 400+80+220+90 match the 790-wide caption labels. Bands at Level 1 (oblast and district names,
 * ИТОГО) form the outer group and Level 0 the inner one, whose header has zero height.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Schools
{
	/// <summary>
	/// Протокол: количество выданных документов по годам и видам. frmProtocol и frmExportResult
	/// находят полосы и элементы по имени, привязывают данные и задают группировку.
	/// </summary>
	public class protocolReport : XtraReport
	{
		private ReportHeaderBand ReportHeader1;
		private PageHeaderBand PageHeader;
		private GroupHeaderBand GroupHeader2;
		private GroupHeaderBand GroupHeader1;
		private DetailBand Detail;
		private GroupFooterBand GroupFooter1;
		private GroupFooterBand GroupFooter2;
		private ReportFooterBand ReportFooter;
		private XRLabel lblTitle;
		private XRLabel lblFileName;
		private XRLabel lblNaimenovan;
		private XRLabel lblYear;
		private XRLabel lblVid;
		private XRLabel lblQuantity;
		private XRLabel OblName;
		private XRLabel RajonName;
		private XRLabel lblTotal;
		private XRLabel lblTotalYear;
		/// <summary>
		/// Group-running sums, here and in itogTotal, restart with each group of their own band;
		/// protocolTotal's sum runs over the whole report.
		/// </summary>
		private XRLabel total;
		private XRLabel lblItog;
		private XRLabel itogTotal;
		private XRLabel lblProtocolTotal;
		private XRLabel protocolTotal;
		private XRTable xrTable1;
		private XRTableRow xrTableRow1;
		private XRTableCell SchoolName;
		private XRTableCell Year;
		private XRTableCell Vid;
		private XRTableCell Quantity;

		public protocolReport()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.ReportHeader1 = new ReportHeaderBand();
			this.PageHeader = new PageHeaderBand();
			this.GroupHeader2 = new GroupHeaderBand();
			this.GroupHeader1 = new GroupHeaderBand();
			this.Detail = new DetailBand();
			this.GroupFooter1 = new GroupFooterBand();
			this.GroupFooter2 = new GroupFooterBand();
			this.ReportFooter = new ReportFooterBand();
			this.lblTitle = new XRLabel();
			this.lblFileName = new XRLabel();
			this.lblNaimenovan = new XRLabel();
			this.lblYear = new XRLabel();
			this.lblVid = new XRLabel();
			this.lblQuantity = new XRLabel();
			this.OblName = new XRLabel();
			this.RajonName = new XRLabel();
			this.lblTotal = new XRLabel();
			this.lblTotalYear = new XRLabel();
			this.total = new XRLabel();
			this.lblItog = new XRLabel();
			this.itogTotal = new XRLabel();
			this.lblProtocolTotal = new XRLabel();
			this.protocolTotal = new XRLabel();
			this.xrTable1 = new XRTable();
			this.xrTableRow1 = new XRTableRow();
			this.SchoolName = new XRTableCell();
			this.Year = new XRTableCell();
			this.Vid = new XRTableCell();
			this.Quantity = new XRTableCell();
			// 
			// ReportHeader1
			// 
			this.ReportHeader1.Controls.AddRange(new XRControl[] {
				this.lblTitle,
				this.lblFileName});
			this.ReportHeader1.Height = 60;
			this.ReportHeader1.Name = "ReportHeader1";
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new Point(0, 5);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(790, 25);
			this.lblTitle.Text = "Количественные характеристики базы данных";
			this.lblTitle.Font = new Font("Times New Roman", 14F, FontStyle.Bold);
			this.lblTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// lblFileName
			// 
			this.lblFileName.Location = new Point(0, 32);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new Size(790, 20);
			this.lblFileName.Text = "";
			this.lblFileName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// PageHeader
			// 
			this.PageHeader.Controls.AddRange(new XRControl[] {
				this.lblNaimenovan,
				this.lblYear,
				this.lblVid,
				this.lblQuantity});
			this.PageHeader.Height = 25;
			this.PageHeader.Name = "PageHeader";
			// 
			// lblNaimenovan
			// 
			this.lblNaimenovan.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblNaimenovan.Location = new Point(0, 0);
			this.lblNaimenovan.Name = "lblNaimenovan";
			this.lblNaimenovan.Size = new Size(400, 25);
			this.lblNaimenovan.Text = "Учреждение образования";
			this.lblNaimenovan.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.lblNaimenovan.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// lblYear
			// 
			this.lblYear.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblYear.Location = new Point(400, 0);
			this.lblYear.Name = "lblYear";
			this.lblYear.Size = new Size(80, 25);
			this.lblYear.Text = "Год";
			this.lblYear.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.lblYear.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// lblVid
			// 
			this.lblVid.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblVid.Location = new Point(480, 0);
			this.lblVid.Name = "lblVid";
			this.lblVid.Size = new Size(220, 25);
			this.lblVid.Text = "Вид документа";
			this.lblVid.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.lblVid.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// lblQuantity
			// 
			this.lblQuantity.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblQuantity.Location = new Point(700, 0);
			this.lblQuantity.Name = "lblQuantity";
			this.lblQuantity.Size = new Size(90, 25);
			this.lblQuantity.Text = "Количество";
			this.lblQuantity.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.lblQuantity.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// 
			// GroupHeader2
			// 
			this.GroupHeader2.Controls.AddRange(new XRControl[] {
				this.OblName,
				this.RajonName});
			this.GroupHeader2.Height = 25;
			this.GroupHeader2.Level = 1;
			this.GroupHeader2.Name = "GroupHeader2";
			// 
			// OblName
			// 
			this.OblName.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.OblName.Location = new Point(0, 0);
			this.OblName.Name = "OblName";
			this.OblName.Size = new Size(300, 25);
			// 
			// RajonName
			// 
			this.RajonName.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.RajonName.Location = new Point(300, 0);
			this.RajonName.Name = "RajonName";
			this.RajonName.Size = new Size(490, 25);
			// 
			// GroupHeader1
			// 
			this.GroupHeader1.Height = 0;
			this.GroupHeader1.Level = 0;
			this.GroupHeader1.Name = "GroupHeader1";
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
			this.xrTable1.Size = new Size(790, 25);
			// 
			// xrTableRow1
			// 
			this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
				this.SchoolName,
				this.Year,
				this.Vid,
				this.Quantity});
			this.xrTableRow1.Name = "xrTableRow1";
			// 
			// SchoolName
			// 
			this.SchoolName.Name = "SchoolName";
			this.SchoolName.Width = 400;
			// 
			// Year
			// 
			this.Year.Name = "Year";
			this.Year.Width = 80;
			// 
			// Vid
			// 
			this.Vid.Name = "Vid";
			this.Vid.Width = 220;
			// 
			// Quantity
			// 
			this.Quantity.Name = "Quantity";
			this.Quantity.Width = 90;
			// 
			// GroupFooter1
			// 
			this.GroupFooter1.Controls.AddRange(new XRControl[] {
				this.lblTotal,
				this.lblTotalYear,
				this.total});
			this.GroupFooter1.Height = 25;
			this.GroupFooter1.Level = 0;
			this.GroupFooter1.Name = "GroupFooter1";
			// 
			// lblTotal
			// 
			this.lblTotal.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblTotal.Location = new Point(0, 0);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new Size(400, 25);
			this.lblTotal.Text = "Всего за год";
			// 
			// lblTotalYear
			// 
			this.lblTotalYear.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblTotalYear.Location = new Point(400, 0);
			this.lblTotalYear.Name = "lblTotalYear";
			this.lblTotalYear.Size = new Size(80, 25);
			// 
			// total
			// 
			this.total.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.total.Location = new Point(700, 0);
			this.total.Name = "total";
			this.total.Size = new Size(90, 25);
			this.total.Summary = new XRSummary(SummaryRunning.Group, SummaryFunc.Sum, "{0}");
			// 
			// GroupFooter2
			// 
			this.GroupFooter2.Controls.AddRange(new XRControl[] {
				this.lblItog,
				this.itogTotal});
			this.GroupFooter2.Height = 25;
			this.GroupFooter2.Level = 1;
			this.GroupFooter2.Name = "GroupFooter2";
			// 
			// lblItog
			// 
			this.lblItog.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblItog.Location = new Point(0, 0);
			this.lblItog.Name = "lblItog";
			this.lblItog.Size = new Size(400, 25);
			this.lblItog.Text = "ИТОГО";
			// 
			// itogTotal
			// 
			this.itogTotal.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.itogTotal.Location = new Point(700, 0);
			this.itogTotal.Name = "itogTotal";
			this.itogTotal.Size = new Size(90, 25);
			this.itogTotal.Summary = new XRSummary(SummaryRunning.Group, SummaryFunc.Sum, "{0}");
			// 
			// ReportFooter
			// 
			this.ReportFooter.Controls.AddRange(new XRControl[] {
				this.lblProtocolTotal,
				this.protocolTotal});
			this.ReportFooter.Height = 30;
			this.ReportFooter.Name = "ReportFooter";
			// 
			// lblProtocolTotal
			// 
			this.lblProtocolTotal.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.lblProtocolTotal.Location = new Point(0, 5);
			this.lblProtocolTotal.Name = "lblProtocolTotal";
			this.lblProtocolTotal.Size = new Size(400, 25);
			this.lblProtocolTotal.Text = "ВСЕГО документов";
			// 
			// protocolTotal
			// 
			this.protocolTotal.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
			this.protocolTotal.Location = new Point(700, 5);
			this.protocolTotal.Name = "protocolTotal";
			this.protocolTotal.Size = new Size(90, 25);
			this.protocolTotal.Summary = new XRSummary(SummaryRunning.Report, SummaryFunc.Sum, "{0}");
			// 
			// protocolReport
			// 
			this.Bands.AddRange(new Band[] {
				this.ReportHeader1,
				this.PageHeader,
				this.GroupHeader2,
				this.GroupHeader1,
				this.Detail,
				this.GroupFooter1,
				this.GroupFooter2,
				this.ReportFooter});
			this.Name = "protocolReport";
		}
	}
}
