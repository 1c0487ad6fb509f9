/*
 * Tests the export queries, which take a region, a district, a school, a from-date, a to-date and
 * an extra SQL condition. The condition is appended to the query text, so it starts with AND and
 * uses #m/d/yyyy# date literals. GetDocumentsExport works through a temporary table that must be
 * gone afterwards.
 */
using System.Linq;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	public class ExportTests : DbTest
	{
		/// <summary>
		/// Passing this value for a date leaves that side of the range open.
		/// </summary>
		const string NoDate = "  .  .";

		[Fact]
		public void DuplicatesThroughTemporaryTable()
		{
			int a = AddSchool("СШ №1");
			int b = AddSchool("СШ №2", "2", "001");
			AddDoc(a, "01.06.1990");
			AddDoc(b, "01.06.1991");
			AddDoc(a, "01.06.2000", number: "2");
			AddDoc(a, "01.06.2001", number: "2");
			AddDoc(a, "01.06.2000", number: "3");
			// Only duplicated numbers come back. The single '3' is dropped, while the '1234567'
			// pair spans two schools in different regions.
			Assert.Equal(new[] { "1234567", "1234567", "2", "2" }, M.GetDocumentsExport("", "", 0, NoDate, NoDate, "").Select(x => x.DocNumber));
			// The condition keeps the 1990 and 1991 pair, one document in each region.
			Assert.Equal(new[] { "Минская", "Гомельская" }, M.GetDocumentsExport("", "", 0, NoDate, NoDate, " AND ((d.DateIssue)<#1/1/1992#) ").Select(x => x.OblName));
			// This query takes region and district by name rather than code, and school a keeps
			// only its '2' pair.
			Assert.Equal(new[] { "2", "2" }, M.GetDocumentsExport("Минская", "Борисовский", a, NoDate, NoDate, "").Select(x => x.DocNumber));
			// The range 1990–1999 keeps just the two '1234567' documents, since the '2' pair is
			// dated 2000 and 2001.
			Assert.Equal(2, M.GetDocumentsExport("", "", 0, "01.01.1990", "31.12.1999", "").Count);
			// A zero count on sqlite_master means no table named 'temp' is left behind.
			Assert.Equal(0L, Sql("SELECT Count(*) FROM sqlite_master WHERE name='temp'"));
		}

		[Fact]
		public void DocumentsAndSchools()
		{
			int a = AddSchool("СШ №1");
			int b = AddSchool("СШ №2", "2", "001");
			int old = AddDoc(a, "01.06.1990");
			int hidden = AddDoc(a, "01.06.1980");
			int recent = AddDoc(b, "01.06.2000");
			M.UpdateHiddenField(hidden, true);
			// Hidden documents are exported too.
			Assert.Equal(new[] { old, hidden, recent }, M.GetDocExport("", "", 0, NoDate, NoDate, "").Select(x => x.DocumentID).OrderBy(x => x));
			// This query takes region and district as codes, unlike GetDocumentsExport.
			Assert.Equal(new[] { old, hidden }, M.GetDocExport("1", "001", 0, NoDate, NoDate, "").Select(x => x.DocumentID).OrderBy(x => x));
			Assert.Equal(new[] { recent }, M.GetDocExport("", "", b, NoDate, NoDate, "").Select(x => x.DocumentID));
			Assert.Equal(new[] { hidden, recent }, M.GetDocExport("", "", 0, "01.01.1999", NoDate, "").Select(x => x.DocumentID).OrderBy(x => x));
			// With the to-date set to 31.12.1995, only school a's 1990 and 1980 documents fall
			// within range.
			Assert.Equal(new[] { old, hidden }, M.GetDocExport("", "", 0, NoDate, "31.12.1995", "").Select(x => x.DocumentID).OrderBy(x => x));
			Assert.Equal(new[] { recent }, M.GetDocExport("", "", 0, NoDate, NoDate, " AND ((d.DateIssue)>#12/31/1995#) ").Select(x => x.DocumentID));

			Assert.Equal(new[] { a, b }, M.GetSchoolsExport("", "", 0, NoDate, NoDate, "").Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { "Гомельский" }, M.GetSchoolsExport("2", "001", 0, NoDate, NoDate, "").Select(x => x.RajonName));
			Assert.Equal(new[] { a }, M.GetSchoolsExport("", "", a, NoDate, NoDate, "").Select(x => x.ID));
			// Schools are filtered through their documents: only a has one dated before 1992.
			Assert.Equal(new[] { a }, M.GetSchoolsExport("", "", 0, NoDate, NoDate, " AND ((d.DateIssue)<#1/1/1992#) ").Select(x => x.ID));
			Assert.Equal(new[] { a, b }, M.GetSchoolsExport("", "", 0, "01.01.1999", "31.12.2030", "").Select(x => x.ID).OrderBy(x => x));
		}
	}
}
