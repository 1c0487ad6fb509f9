/*
 * Tests schools through Manager. It reads a school back with names joined from the dictionaries,
 * updates it, checks the lists filtered by place, year and education level, and covers the
 * document check, the recount and delete. Unless a test overrides them, schools get DbTest's
 * defaults: region '1', district '001', type 1, from 1990.
 */
using System.Linq;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	public class SchoolTests : DbTest
	{
		[Fact]
		public void CreateReadUpdate()
		{
			int id = AddSchool("СШ №1", from: "1990", to: "2000");
			School s = M.GetSchool(id.ToString());
			// ID_Original echoes ID, EducationLevelType 12 comes from type 1, and NDoc is 0
			// because no documents exist.
			Assert.Equal(new object[] { id, id, 1, (EducationLevelParam)12, "СШ №1", "1990", "2000", 1, 1, "г", "1", "001", 0, "ул. Ленина, 1", "123" },
				new object[] { s.ID, s.ID_Original, s.TypeId, s.EducationLevelType, s.SchoolName, s.YearFrom, s.YearTo, s.ProprietyID, s.CuratorID, s.Locality, s.Obl, s.Rajon, s.NDoc, s.Address, s.Phone });
			Assert.Equal(new[] { "Минская", "Борисовский", "Государственная", "Средняя школа", "Министерство образования" }, new[] { s.OblName, s.RajonName, s.ProprietyName, s.TypeName, s.CuratorName });
			// The two years are joined with '_'.
			Assert.Equal("1990_2000", M.SchoolFromTo(id));

			s.SchoolName = "Гимназия №1";
			s.TypeId = 2;
			s.Obl = "2";
			// Only Obl changes to '2' while Rajon stays '001', so the names now resolve to the
			// region-2 seeded rows.
			Assert.Equal(1, M.UpdateSchool(s));
			s = M.GetSchool(id.ToString());
			Assert.Equal(new object[] { "Гимназия №1", EducationLevelParam.All, "Гомельская", "Гомельский" }, new object[] { s.SchoolName, s.EducationLevelType, s.OblName, s.RajonName });
			// An unknown ID returns null rather than throwing.
			Assert.Null(M.GetSchool("999"));
		}

		[Fact]
		public void Lists()
		{
			int a = AddSchool("СШ №1", from: "1990", to: "2000");
			int b = AddSchool("Гимназия", "2", "001", type: 2, from: "1995");
			int c = AddSchool("Базовая школа", type: 3, from: "1980", to: "1994");
			Assert.Equal(new[] { a, b, c }, M.GetSchools().Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { a, b, c }, M.GetSchoolsNotByYear().Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { a, c }, M.GetSchools("1", "001").Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { a, b, c }, M.GetListUVZ("", "").Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { b }, M.GetListUVZ("2", "001").Select(x => x.ID));
			// A year matches when it falls between YearFrom and YearTo, or is at least YearFrom
			// when YearTo is empty. So 1992 gives a (1990–2000) and c (1980–1994), and 1998 gives
			// a and b (from 1995).
			Assert.Equal(new[] { a, c }, M.GetSchoolsByYear("1992").Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { a, b }, M.GetSchoolsByYear("1998").Select(x => x.ID).OrderBy(x => x));
			// Level 12 matches type 1 (a) and type 2 (b), whose level reads as All; type 3 carries
			// level 11.
			Assert.Equal(new[] { a, b }, M.GetSchoolsByEduLevel(12).Select(x => x.ID).OrderBy(x => x));
			// Adding the year 2005 leaves only b, which has no end year; a ended in 2000.
			Assert.Equal(new[] { b }, M.GetSchoolsByEduLevelAndYear(12, "2005").Select(x => x.ID));
		}

		[Fact]
		public void DocumentsExistRecountAndDelete()
		{
			int a = AddSchool("СШ №1");
			int b = AddSchool("СШ №2");
			AddDoc(a, "01.06.1997");
			AddDoc(a, "01.06.1998");
			Assert.True(M.IsDocumentsExist(a));
			Assert.False(M.IsDocumentsExist(b));

			// Every NDoc is set to a wrong value directly, so the recount must overwrite it: 2 for
			// a and 0 for b.
			Sql("UPDATE tbl_Schools SET NDoc=7");
			M.CalculateNumDocs();
			Assert.Equal(new[] { 2, 0 }, M.GetListUVZ("", "").OrderBy(x => x.ID).Select(x => x.NDoc));

			// Only ID is set, so the delete matches by key alone.
			Assert.Equal(1, M.DeleteSchool(new School { ID = a }));
			Assert.Equal(new[] { b }, M.GetSchools().Select(x => x.ID));
		}
	}
}
