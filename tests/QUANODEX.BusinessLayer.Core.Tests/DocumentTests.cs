/*
 * Tests the document table through Manager. It covers the full row with names joined from the
 * school, region and curator tables, updates and the hidden flag, creation inside a caller's
 * transaction, the search filters, the duplicate views, deletion by place and a count by document
 * type. Each test adds its own schools and documents through the DbTest helpers. The aliased OleDb
 * types let the transaction test build the connection, command and transaction that Manager
 * accepts.
 */
extern alias core;
using System;
using System.Linq;
using QUANODEX.BusinessLayer.Core;
using Xunit;
using OleDbCommand = core::System.Data.OleDb.OleDbCommand;
using OleDbConnection = core::System.Data.OleDb.OleDbConnection;
using OleDbTransaction = core::System.Data.OleDb.OleDbTransaction;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	public class DocumentTests : DbTest
	{
		[Fact]
		public void CreateUpdateHideDelete()
		{
			int school = AddSchool("СШ №1", from: "1990", to: "2000");
			int id = AddDoc(school, "15.06.1997");
			Document d = M.GetDocuments(school).Single();
			// SchoolName is composed as name + ' c ' + YearFrom + ' по ' + YearTo, here 'СШ №1 c
			// 1990 по 2000'. The region, district and curator names come from the school's seeded
			// codes.
			Assert.Equal(new object[] { id, 12, "Аттестат", "Иван", "Петров", "Сергеевич", "1980", "1997", school, "15.06.1997", "АБ", "1234567", false, "СШ №1 c 1990 по 2000", "Минская", "Борисовский", "Министерство образования" },
				new object[] { d.DocumentID, d.DocumentTypeID, d.DocumentTypeName, d.FirstName, d.LastName, d.FatherName, d.YearBorn, d.YearComplete, d.SchoolID, d.DateIssue, d.Series, d.DocNumber, d.IsHidden, d.SchoolName, d.OblName, d.RajonName, d.CuratorName });
			// Creation stamps today's short date, and DateEdited stays empty until an update.
			Assert.Equal(DateTime.Today.ToShortDateString(), d.DateCreated);
			Assert.Equal("", d.DateEdited);

			d.LastName = "Сидоров";
			d.DateIssue = "20.06.1998";
			Assert.Equal(1, M.UpdateDocument(d));
			d = M.GetDocuments().Single();
			// After an update, DateEdited holds DateTime.Today.ToString(), a full date-time string
			// rather than the short form used for DateCreated.
			Assert.Equal(new[] { "Сидоров", "20.06.1998", DateTime.Today.ToString() }, new[] { d.LastName, d.DateIssue, d.DateEdited });

			M.UpdateHiddenField(id, true);
			Assert.True(M.GetDocuments().Single().IsHidden);
			M.UpdateHiddenField(id, false);
			Assert.False(M.GetDocuments().Single().IsHidden);

			// GetMaxDocumentID returns 0 once the table is empty.
			Assert.Equal(new[] { 1, id }, new[] { M.GetDocumentsCount(), M.GetMaxDocumentID() });
			Assert.Equal(1, M.DeleteDocument(d));
			Assert.Equal(new[] { 0, 0 }, new[] { M.GetDocumentsCount(), M.GetMaxDocumentID() });
		}

		[Fact]
		public void CreateInTransaction()
		{
			int school = AddSchool("СШ №1");
			// The first pass rolls back and the second commits, so Single must find exactly the
			// one committed document.
			foreach (bool commit in new[] { false, true })
				using (OleDbConnection cn = new OleDbConnection(M.GetConnectionString()))
				{
					cn.Open();
					OleDbTransaction tran = cn.BeginTransaction();
					// The method works on the caller's connection, command and transaction, so the
					// caller's commit or rollback decides whether the row stays.
					OleDbCommand cm = new OleDbCommand("", cn) { Transaction = tran };
					Assert.Equal(1, M.CreateNewDocumentTran(new Document { DocumentTypeID = 20, SchoolID = school, DateIssue = "01.06.2001", Series = "В", DocNumber = "7", IsHidden = true }, cn, cm, tran));
					if (commit)
						tran.Commit();
					else
						tran.Rollback();
				}
			Document d = M.GetDocuments(school).Single();
			Assert.Equal(new object[] { 20, "01.06.2001", true }, new object[] { d.DocumentTypeID, d.DateIssue, d.IsHidden });
		}

		[Fact]
		public void SearchBySeriesTypeNumberAndPeriod()
		{
			int school = AddSchool("СШ №1");
			int before = AddDoc(school, "01.06.1990");
			int during = AddDoc(school, "01.06.1993");
			int after = AddDoc(school, "01.06.2000");
			AddDoc(school, "01.06.2000", number: "7654321");
			AddDoc(school, "01.06.2000", type: 20);
			AddDoc(school, "01.06.2000", hidden: true);
			// Series, type and number match before, during, after and the hidden document; the
			// hidden one is left out, giving 3.
			Assert.Equal(3, M.GetDocuments("АБ", 12, "1234567", "").Count);
			Assert.Equal(2, M.GetDocuments("АБ", 12, "", "01.01.2005").Count);
			Assert.Equal(2, M.GetDocuments("АБ", 0, "1234567", "31.12.1996").Count);
			// The date picks a period rather than a day. 31.12.1991 finds the 1990 document,
			// 01.01.1995 the 1993 one, and 01.01.1996 the 2000 one. So '01.01.2005' with any
			// number gives the two visible type-12 documents from 2000, and type 0 with
			// '31.12.1996' gives the type-12 and type-20 ones.
			Assert.Equal(new[] { before }, M.GetDocuments("АБ", 12, "1234567", "31.12.1991").Select(x => x.DocumentID));
			Assert.Equal(new[] { during }, M.GetDocuments("АБ", 12, "1234567", "01.01.1995").Select(x => x.DocumentID));
			Assert.Equal(new[] { after }, M.GetDocuments("АБ", 12, "1234567", "01.01.1996").Select(x => x.DocumentID));
			// No document has series ВВ, so the result stays empty even with type 0 and empty
			// number and date.
			Assert.Empty(M.GetDocuments("ВВ", 0, "", ""));
		}

		[Fact]
		public void DuplicatesThroughEachView()
		{
			int school = AddSchool("СШ №1");
			AddDoc(school, "01.06.1990");
			AddDoc(school, "01.06.1991");
			AddDoc(school, "01.06.1993", number: "2");
			AddDoc(school, "01.06.1994", number: "2");
			AddDoc(school, "01.06.1997", number: "3");
			AddDoc(school, "01.06.1998", number: "3");
			AddDoc(school, "01.06.1998", number: "4");
			AddDoc(school, "01.06.1998", number: "4", hidden: true);
			AddDoc(school, "01.06.1998", "-", "5");
			AddDoc(school, "01.06.1998", "-", "5");
			AddDoc(school, "01.06.1995", number: "3");
			// Duplicates share series and number. The hidden '4' leaves only one visible copy, and
			// series '-' never shows up. The all view returns all three '3' documents. In the
			// period views the 1995 '3' has no partner inside its own period, so AfterPogonya
			// shows only the 1997 and 1998 pair.
			Assert.Equal(new[] { "1234567", "1234567", "2", "2", "3", "3", "3" }, M.GetDocuments("PogonyaAll").Select(x => x.DocNumber));
			Assert.Equal(new[] { "1234567", "1234567" }, M.GetDocuments("BeforePogonya").Select(x => x.DocNumber));
			Assert.Equal(new[] { "2", "2" }, M.GetDocuments("Pogonya").Select(x => x.DocNumber));
			Assert.Equal(new[] { "3", "3" }, M.GetDocuments("AfterPogonya").Select(x => x.DocNumber));
			// The school was created with an empty YearTo, so the composed name ends after 'по '.
			Assert.Equal("СШ №1 c 1990 по ", M.GetDocuments("AfterPogonya")[0].SchoolName);
		}

		[Fact]
		public void DeleteByPlace()
		{
			int a = AddSchool("СШ №1");
			int b = AddSchool("СШ №2");
			int c = AddSchool("СШ №3", "1", "000");
			int d = AddSchool("СШ №4", "2", "001");
			foreach (int s in new[] { a, a, b, c, d })
				AddDoc(s, "01.06.2000");
			// Region, district and school narrow the delete together; school a holds two
			// documents.
			Assert.Equal(2, M.DeleteDocuments("1", "001", a.ToString()));
			Assert.Equal(1, M.DeleteDocuments("1", "", b.ToString()));
			// Region '1' alone removes the remaining region-1 document (school c in district
			// '000'), leaving only school d's.
			Assert.Equal(1, M.DeleteDocuments("1", "", ""));
			Assert.Equal(new[] { d }, M.GetDocuments().Select(x => x.SchoolID));
		}

		[Fact]
		public void MediumTypeCount()
		{
			int medium = AddSchool("СШ №1");
			int other = AddSchool("Гимназия", type: 2);
			foreach (int type in new[] { 12, 123, 20 })
			{
				AddDoc(medium, "01.06.2000", type: type);
				AddDoc(other, "01.06.2000", type: type);
			}
			// The type-1 school counts two of its three documents; the type-2 school counts none
			// despite holding the same three types.
			Assert.Equal(2, M.IsDocumentsWithMediumTypeExist(medium));
			Assert.Equal(0, M.IsDocumentsWithMediumTypeExist(other));
		}
	}
}
