/*
 * Starts the report designer on either a report file named on the command line or a two-row report
 * built in code. SampleReport assembles the header, detail and footer bands by hand. It uses Label
 * and Cell to create named controls and binds its cells to the School properties by field name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;

namespace ReportDesigner {
	/// <summary>
	/// Opens the end-user report designer on a small report of schools, or on the report file given as
	/// the argument.
	/// </summary>
	static class Program {
		[STAThread]
		static void Main(string[] args) {
			Application.EnableVisualStyles();
			XRDesignForm form = new XRDesignForm();
			form.ClientSize = new Size(1000, 650);
			// Any first argument is handed to OpenReport as a file path; further arguments are
			// ignored.
			if(args.Length > 0)
				form.OpenReport(args[0]);
			else
				form.OpenReport(SampleReport());
			Application.Run(form);
		}
		class School {
			public string Name { get; set; }
			public int Pupils { get; set; }
		}
		static XtraReport SampleReport() {
			XtraReport report = new XtraReport();
			report.Name = "SchoolsReport";
			// Bindings made with a null data source read from this list, so the field names used
			// below must match School's property names, Name and Pupils.
			report.DataSource = new List<School> {
				new School { Name = "Средняя школа № 1", Pupils = 640 },
				new School { Name = "Гимназия № 2", Pupils = 410 } };

			ReportHeaderBand header = new ReportHeaderBand();
			header.Name = "ReportHeader";
			XRLabel title = Label("lblTitle", "Список школ", new Rectangle(0, 5, 650, 30));
			title.Font = new Font("Times New Roman", 14F, FontStyle.Bold);
			title.TextAlignment = TextAlignment.MiddleCenter;
			header.Controls.Add(title);

			DetailBand detail = new DetailBand();
			detail.Name = "Detail";
			XRTable table = new XRTable();
			table.Name = "xrTable1";
			table.Bounds = new Rectangle(0, 0, 650, 25);
			table.Borders = BorderSide.All;
			XRTableRow row = new XRTableRow();
			row.Name = "xrTableRow1";
			// Cell widths 500 + 150 add up to the table's 650.
			row.Cells.AddRange(new XRControl[] { Cell("SchoolName", "Name", 500), Cell("Pupils", "Pupils", 150) });
			table.Rows.Add(row);
			detail.Controls.Add(table);

			ReportFooterBand footer = new ReportFooterBand();
			footer.Name = "ReportFooter";
			XRLabel total = Label("lblTotal", "", new Rectangle(500, 5, 150, 25));
			// The summary needs this Pupils binding to know what to add. Running over the whole
			// report, the two sample rows give 640 + 410 = 1050, printed as "Всего: 1050".
			total.DataBindings.Add(new XRBinding("Text", null, "Pupils"));
			total.Summary = new XRSummary(SummaryRunning.Report, SummaryFunc.Sum, "Всего: {0}");
			total.TextAlignment = TextAlignment.MiddleRight;
			footer.Controls.AddRange(new XRControl[] { Label("lblTotalCaption", "Итого учащихся", new Rectangle(0, 5, 300, 25)), total });

			report.Bands.AddRange(new Band[] { header, detail, footer });
			return report;
		}
		static XRLabel Label(string name, string text, Rectangle bounds) {
			XRLabel label = new XRLabel();
			label.Name = name;
			label.Text = text;
			label.Bounds = bounds;
			return label;
		}
		static XRTableCell Cell(string name, string field, int width) {
			XRTableCell cell = new XRTableCell();
			cell.Name = name;
			cell.Width = width;
			cell.DataBindings.Add(new XRBinding("Text", null, field));
			return cell;
		}
	}
}
