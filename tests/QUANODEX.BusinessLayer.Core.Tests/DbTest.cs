/*
 * Gives each business-layer test a new SQLite file in the temp folder, built from the Schools.sql
 * script. The constructor then points the shared Manager at that file and seeds dictionary rows,
 * and Dispose deletes the file. Manager.Instance is shared, so every Manager call depends on
 * SetConnectionString having run in this constructor first. Sql goes straight to the file for
 * setup and checks. NewSchool, AddSchool and AddDoc create rows through Manager with defaults that
 * the test classes assert against.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Threading;
using Mono.Data.Sqlite;
using QUANODEX.BusinessLayer.Core;
using QUANODEX.DataAdapter;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	/// <summary>Each test gets Manager on a fresh database made from Schools.sql, with a few dictionary rows.</summary>
	public abstract class DbTest : IDisposable
	{
		/// <summary>
		/// This is a single shared instance; only the connection string set in the constructor ties
		/// it to this test's file.
		/// </summary>
		protected readonly Manager M = Manager.Instance;
		protected readonly string DbFile = Path.Combine(Path.GetTempPath(), "schools-" + Guid.NewGuid().ToString("N") + ".db");
		/// <summary>
		/// This is the folder of the test assembly, where Schools.sql and the copied .config file
		/// are read from.
		/// </summary>
		protected static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(DbTest).Assembly.CodeBase).LocalPath);

		protected DbTest()
		{
			// Sets ru-RU for this thread and for new threads, so dd.MM.yyyy dates such as
			// '15.06.1997' and DateTime.Today.ToShortDateString() match what the tests compare
			// against.
			Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("ru-RU");
			using (SqliteConnection c = new SqliteConnection("Data Source=" + DbFile))
			{
				c.Open();
				// The whole schema script runs as one command on a connection that is closed again
				// here, so the file exists before Manager opens it.
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(Folder, "Schools.sql")), c))
					cmd.ExecuteNonQuery();
			}
			// Manager gets a connection string naming the same file the script just built.
			M.SetConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DbFile);
			// Rows with Rajon '000' are regions and rows with '001' are districts, as GetObls and
			// GetRajons in DictionaryTests read them back.
			foreach (string[] o in new[] { new[] { "1", "000", "Минская" }, new[] { "1", "001", "Борисовский" }, new[] { "2", "000", "Гомельская" }, new[] { "2", "001", "Гомельский" } })
				M.CreateNewSOATO(new OblRajon { Obl = o[0], Rajon = o[1], Name = o[2] });
			M.CreateNewCuratorType(new CuratorType { CuratorID = 1, CuratorName = "Министерство образования", CuratorShortName = "МО" });
			M.CreateNewProprietyType(new ProprietyType { ProprietyID = 1, ProprietyName = "Государственная" });
			M.CreateNewSchoolType(new SchoolType { TypeID = 1, TypeName = "Средняя школа" });
			M.CreateNewSchoolType(new SchoolType { TypeID = 2, TypeName = "Гимназия" });
			M.CreateNewSchoolType(new SchoolType { TypeID = 3, TypeName = "Базовая школа" });
			// Only types 1 and 3 get an EducationLevel (12 and 11); type 2 keeps the column
			// default, which the tests read back as EducationLevelParam.All.
			Sql("UPDATE tbl_SchoolTypes SET EducationLevel=12 WHERE TypeID=1; UPDATE tbl_SchoolTypes SET EducationLevel=11 WHERE TypeID=3");
			M.CreateNewDocumentType(new DocumentType { DocTypeID = 12, DocTypeName = "Аттестат" });
			M.CreateNewDocumentType(new DocumentType { DocTypeID = 123, DocTypeName = "Аттестат с отличием" });
			M.CreateNewDocumentType(new DocumentType { DocTypeID = 20, DocTypeName = "Свидетельство" });
			// Level 1 covers document types 12 to 199, which takes in 12, 123 and 20; level 2
			// covers 1 to 11.
			M.CreateNewEducationLevel(new EducationLevel { ID = 1, LevelName = "Общее среднее", DocumentTypeFrom = 12, DocumentTypeTo = 199, UVZFrom = 1, UVZTo = 99 });
			M.CreateNewEducationLevel(new EducationLevel { ID = 2, LevelName = "Базовое", DocumentTypeFrom = 1, DocumentTypeTo = 11, UVZFrom = 1, UVZTo = 99 });
		}

		public void Dispose()
		{
			File.Delete(DbFile);
		}

		/// <summary>Runs SQL straight on the file, past the stand-in.</summary>
		protected object Sql(string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + DbFile))
			{
				c.Open();
				// ExecuteScalar returns the first column of the first row, or null when there are
				// no rows. SQLite counts come back as long, which is why ExportTests compares with
				// 0L.
				using (SqliteCommand cmd = new SqliteCommand(sql, c))
					return cmd.ExecuteScalar();
			}
		}

		protected School NewSchool(string name, string obl = "1", string rajon = "001", int type = 1, string from = "1990", string to = "")
		{
			// Proprietor 1, curator 1, type 1 and region '1' / district '001' all match seeded
			// rows, so the name joins in Manager's queries resolve.
			return new School { TypeId = type, SchoolName = name, YearFrom = from, YearTo = to, ProprietyID = 1, CuratorID = 1, Locality = "г", Obl = obl, Rajon = rajon, Address = "ул. Ленина, 1", Phone = "123" };
		}

		protected int AddSchool(string name, string obl = "1", string rajon = "001", int type = 1, string from = "1990", string to = "")
		{
			M.CreateNewSchool(NewSchool(name, obl, rajon, type, from, to));
			// The new ID is read back as the highest school ID, which is exact here because each
			// test owns its database file.
			return M.GetMaxSchoolID();
		}

		protected int AddDoc(int school, string date, string series = "АБ", string number = "1234567", int type = 12, bool hidden = false)
		{
			M.CreateNewDocument(new Document { DocumentTypeID = type, FirstName = "Иван", LastName = "Петров", FatherName = "Сергеевич", YearBorn = "1980", YearComplete = "1997", SchoolID = school, DateIssue = date, Series = series, DocNumber = number, IdNumber = "", IsHidden = hidden });
			// The new document ID is read back the same way. The fixed names and years make every
			// document identical apart from the arguments.
			return M.GetMaxDocumentID();
		}
	}
}
