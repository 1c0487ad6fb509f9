/*
 * Tests create, read, update, delete and clear for each dictionary table Manager exposes, starting
 * from the rows DbTest seeds. Update, Delete and Clear return the number of rows affected. The
 * expected counts are therefore the seeded rows minus whatever the test has already deleted.
 */
using System.Linq;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	public class DictionaryTests : DbTest
	{
		[Fact]
		public void Curators()
		{
			M.CreateNewCuratorType(new CuratorType { CuratorID = 2, CuratorName = "Облисполком", CuratorShortName = "ОИ" });
			CuratorType c = M.GetCuratorTypes().Single(x => x.CuratorID == 2);
			Assert.Equal(new[] { "Облисполком", "ОИ" }, new[] { c.CuratorName, c.CuratorShortName });
			// Excluding curator 2 leaves only the seeded curator 1.
			Assert.Equal(new[] { 1 }, M.GetCuratorTypesWithout(2).Select(x => x.CuratorID));
			// The key itself changes before the update, and afterwards the row is found under the
			// new ID 5.
			c.CuratorID = 5;
			c.CuratorName = "Горисполком";
			Assert.Equal(1, M.UpdateCuratorType(c));
			Assert.Equal("Горисполком", M.GetCuratorTypes().Single(x => x.CuratorID == 5).CuratorName);
			Assert.Equal(1, M.DeleteCuratorType(c));
			// Only the seeded curator 1 is left once curator 5 has been deleted, so one row is
			// cleared.
			Assert.Equal(1, M.ClearCuratorTypes());
			Assert.Empty(M.GetCuratorTypes());
		}

		[Fact]
		public void SchoolTypes()
		{
			var types = M.GetSchoolTypes();
			// Type 1 got EducationLevel 12 from DbTest's SQL; type 2 was never set and reads as
			// All.
			Assert.Equal((EducationLevelParam)12, types.Single(x => x.TypeID == 1).EducationLevelType);
			Assert.Equal(EducationLevelParam.All, types.Single(x => x.TypeID == 2).EducationLevelType);
			SchoolType t = types.Single(x => x.TypeID == 2);
			t.TypeID = 7;
			t.TypeName = "Лицей";
			Assert.Equal(1, M.UpdateSchoolType(t));
			Assert.Equal("Лицей", M.GetSchoolTypes().Single(x => x.TypeID == 7).TypeName);
			Assert.Equal(1, M.DeleteSchoolType(t));
			// Seeded types 1 and 3 remain after type 7 (formerly 2) is deleted.
			Assert.Equal(2, M.ClearSchoolTypes());
			Assert.Empty(M.GetSchoolTypes());
		}

		[Fact]
		public void Proprieties()
		{
			M.CreateNewProprietyType(new ProprietyType { ProprietyID = 2, ProprietyName = "Частная" });
			ProprietyType p = M.GetProprietyTypes().Single(x => x.ProprietyID == 2);
			p.ProprietyID = 3;
			p.ProprietyName = "Частная форма";
			Assert.Equal(1, M.UpdateProprietyType(p));
			// The strings are sorted so the test does not depend on the order rows are read.
			Assert.Equal(new[] { "1 Государственная", "3 Частная форма" }, M.GetProprietyTypes().Select(x => x.ProprietyID + " " + x.ProprietyName).OrderBy(x => x));
			Assert.Equal(1, M.DeleteProprietyType(p));
			Assert.Equal(1, M.ClearProprietiesTypes());
			Assert.Empty(M.GetProprietyTypes());
		}

		[Fact]
		public void DocumentTypesAndEducationLevels()
		{
			Assert.Equal(new[] { "12 Аттестат", "123 Аттестат с отличием", "20 Свидетельство" }, M.GetDocumentTypes().Select(x => x.DocTypeID + " " + x.DocTypeName).OrderBy(x => x));
			// Only DocTypeID is set, so the delete matches by key alone.
			Assert.Equal(1, M.DeleteDocumentType(new DocumentType { DocTypeID = 20 }));
			Assert.Equal(2, M.ClearDocumentTypes());
			Assert.Empty(M.GetDocumentTypes());

			EducationLevel l = M.GetEducationLevels().Single(x => x.ID == 1);
			// EducationLevelID_original echoes the ID, 1, and the ranges come back as seeded.
			Assert.Equal(new object[] { "Общее среднее", 12, 199, 1, 99, 1 }, new object[] { l.LevelName, l.DocumentTypeFrom, l.DocumentTypeTo, l.UVZFrom, l.UVZTo, l.EducationLevelID_original });
			Assert.Equal(1, M.DeleteEducationLevel(l));
			Assert.Equal(1, M.ClearEducationLevels());
			Assert.Empty(M.GetEducationLevels());
		}

		[Fact]
		public void Soato()
		{
			Assert.Equal(new[] { "1 Минская", "2 Гомельская" }, M.GetObls().Select(x => x.Obl + " " + x.Name));
			OblRajon r = M.GetRajons("1").Single();
			// ORN joins the region name and the district name with a space.
			Assert.Equal(new[] { "1", "001", "Борисовский", "Минская Борисовский" }, new[] { r.Obl, r.Rajon, r.Name, r.ORN });
			Assert.Equal(4, M.GetOblRajons().Count);

			Assert.Equal(1, M.DeleteOblRajon(r));
			// Three of the four seeded rows remain after one is deleted.
			Assert.Equal(3, M.ClearSOATO());
			Assert.Empty(M.GetOblRajons());
		}
	}
}
