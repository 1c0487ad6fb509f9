using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;
using QUANODEX.DataAdapter;
using Xunit;

namespace Schools.Tests
{
	public class ExchangeTests : TestBase
	{
		/// <summary>
		/// frmExport writes the documents and their schools; frmImport reads the file into another
		/// database, where one school already exists: that school is matched, the other added, every
		/// document inserted and linked to its school here, and the duplicate check is asked for.
		/// </summary>
		[Fact]
		public void ExportedFileImportsIntoAnotherDatabase()
		{
			SeedDictionaries();
			// A stored education level that EducationLevelParam does not name is exported all the same.
			SqlHelper.ExecuteNonQuery("UPDATE tbl_SchoolTypes SET EducationLevel=12", ConfigurationManager.ConnectionStrings["conn"].ConnectionString, CommandType.Text);
			int s1 = AddSchool("Средняя школа №1", "101");
			int s2 = AddSchool("Гимназия №2", "102");
			AddDocument(s1, 1, "АА", "1000001", "Иванов", "20.06.1997");
			AddDocument(s1, 1, "АА", "1000002", "Петров", "20.06.1997");
			AddDocument(s2, 2, "ББ", "2000001", "Сидоров", "25.06.2001");
			Form export = Show(new frmExport());
			SetText(export, "txtNumber", "1");
			SetText(export, "txtFolder", Path.Combine(Dir, "missing"));
			Assert.Contains("не была экспортирована", Answer(() => Click(export, "btnOk")).Single());
			Assert.Equal(Cursors.Default, export.Cursor);
			// The file name is joined with a backslash: under MONO_IOMAP=all it goes into the folder.
			SetText(export, "txtFolder", Directory.CreateDirectory(Path.Combine(Dir, "export")).FullName);
			string protocol = null, written = "";
			var said = Answer(() => Click(export, "btnOk"), f =>
			{
				Assert.Contains("Экспортировано: 3 записей", Get<Label>(f, "lblCountDoc").Text);
				// The file is closed before the summary opens: it can be taken at once.
				try
				{
					using (FileStream w = File.Open(Directory.GetFiles(Dir, "*1+*+1.xml", SearchOption.AllDirectories).Single(), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
						written = new StreamReader(w).ReadToEnd().TrimEnd();
				}
				catch (IOException) { }
				Click(f, "btnProtokol");
				protocol = Preview();
				return DialogResult.OK;
			});
			Assert.StartsWith("frmExportResult", said.Single());
			Assert.EndsWith("</SendData>", written);
			// The export result's protocol: no filter, so one line per oblast, year and document type.
			Assert.Contains("Количественные характеристики экспортируемого файла", protocol);
			Assert.Contains("Минская область\t1997\tАттестат\t2", protocol);
			Assert.StartsWith("Область\t", protocol.Split('\n').First(l => l.Contains("Год")));
			Assert.Contains("ВСЕГО документов\t3", protocol);
			string file = Directory.GetFiles(Dir, "*1+*+1.xml", SearchOption.AllDirectories).Single();
			// The first document comes with no date of creation or edit: it is imported as created now.
			string xml = File.ReadAllText(file);
			File.WriteAllText(file, new Regex("<DateCreated>[^<]*</DateCreated>").Replace(xml, "<DateCreated />", 1));
			// Documents whose schools the file does not hold: the error is shown and nothing is imported.
			string orphans = Path.Combine(Dir, "orphans.xml");
			File.WriteAllText(orphans, new Regex("<listSchools>.*</listSchools>", RegexOptions.Singleline).Replace(xml, "<listSchools />"));

			NewDatabase();
			SeedDictionaries();
			int here = AddSchool("Другая школа", "101");
			int gymnasium = AddSchool("Гимназия №2", "102");
			Form import = Show(new frmImport());
			SetText(import, "txtFile", Path.Combine(Dir, "missing.xml"));
			Assert.Contains("не была импортирована", Answer(() => Click(import, "btnOk")).Single());
			SetText(import, "txtFile", orphans);
			Assert.Contains("NullReferenceException", Answer(() => Click(import, "btnOk")).Single());
			Assert.Empty(Manager.Instance.GetDocuments());
			SetText(import, "txtFile", file);
			said = Answer(() => Click(import, "btnOk"));
			Assert.Contains("Импортировано: 3 записей", said.Single());
			Assert.Contains("Продублированные документы", said.Single());

			var schools = Manager.Instance.GetSchools();
			Assert.Equal(3, schools.Count);
			int added = schools.Single(s => s.SchoolName == "Средняя школа №1").ID;
			Assert.True(added > gymnasium);
			Assert.Equal(new[] { "Иванов " + added, "Петров " + added, "Сидоров " + gymnasium },
				Manager.Instance.GetDocuments().Select(d => d.LastName + " " + d.SchoolID).OrderBy(x => x));
		}

		/// <summary>Duplicate documents stop the export; the list of them is shown on request.</summary>
		[Fact]
		public void ExportStopsOnDuplicatesAndShowsThem()
		{
			SeedDictionaries();
			int s1 = AddSchool("Средняя школа №1", "101");
			AddDocument(s1, 1, "АА", "1000001", "Иванов", "20.06.1997");
			AddDocument(s1, 1, "АА", "1000001", "Иванова", "20.06.1997");
			AddDocument(s1, 1, "АА", "1000002", "Петров", "20.06.1997");
			Form export = Show(new frmExport());
			SetText(export, "txtNumber", "2");
			SetText(export, "txtFolder", Directory.CreateDirectory(Path.Combine(Dir, "stopped")).FullName);
			var said = Answer(() => Click(export, "btnOk"), f => DialogResult.Yes);
			Assert.Contains("Экспорт прекращен", said.Single());
			string list = Preview();
			Assert.Contains("Иванов\t", list);
			Assert.Contains("Иванова\t", list);
			Assert.DoesNotContain("1000002", list);
			Assert.Empty(Directory.GetFiles(Dir, "*1+*+2.xml", SearchOption.AllDirectories));
		}
	}
}
