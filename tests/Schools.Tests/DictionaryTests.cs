/*
 * Drives the dictionary export and import forms and the SOATO editor through their controls, then
 * checks the results against what Manager returns. Listing flattens one dictionary into a single
 * string so that a whole round trip can be compared at once. The export test records that string,
 * exports to a file under Dir and calls NewDatabase. It then imports the file twice and compares
 * the listing again. Every test begins with SeedDictionaries, so each expected count and key rests
 * on that seeded data.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace Schools.Tests
{
	public class DictionaryTests : TestBase
	{
		/// <summary>Key and name of every entry of the dictionary, as Manager reads them.</summary>
		static string Listing(DictionaryType type)
		{
			Manager m = Manager.Instance;
			// Fields within an entry are joined with no separator, so the string checks content
			// and order but does not mark where one field ends. Entries are separated by '|', and
			// the import test counts those pieces. EducationLevels and any other type fall to the
			// default case.
			switch (type)
			{
				case DictionaryType.CuratorTypes: return string.Join("|", m.GetCuratorTypes().Select(x => x.CuratorID + x.CuratorName + x.CuratorShortName));
				case DictionaryType.SchoolType: return string.Join("|", m.GetSchoolTypes().Select(x => x.TypeID + x.TypeName));
				case DictionaryType.Propriety: return string.Join("|", m.GetProprietyTypes().Select(x => x.ProprietyID + x.ProprietyName));
				case DictionaryType.SOATO: return string.Join("|", m.GetOblRajons().Select(x => x.Obl + x.Rajon + x.Name));
				case DictionaryType.DocumentTypes: return string.Join("|", m.GetDocumentTypes().Select(x => x.DocTypeID + x.DocTypeName));
				default: return string.Join("|", m.GetEducationLevels().Select(x => x.ID + x.LevelName + x.DocumentTypeFrom + x.DocumentTypeTo + x.UVZFrom + x.UVZTo));
			}
		}

		/// <summary>
		/// The exported file, imported twice into an empty database, gives the same dictionary: the
		/// import replaces the entries rather than adding to them.
		/// </summary>
		[Theory]
		[InlineData(DictionaryType.CuratorTypes)]
		[InlineData(DictionaryType.SchoolType)]
		[InlineData(DictionaryType.Propriety)]
		[InlineData(DictionaryType.SOATO)]
		[InlineData(DictionaryType.DocumentTypes)]
		[InlineData(DictionaryType.EducationLevels)]
		public void ExportedDictionaryImportsIntoAnotherDatabase(DictionaryType type)
		{
			SeedDictionaries();
			string before = Listing(type);
			// The file name comes from the enum name, for example SOATO.xml, so each theory case
			// writes its own file.
			string file = Path.Combine(Dir, type + ".xml");
			Form export = Show(new frmExportDictionary(type));
			SetText(export, "txtFile", file);
			// Single fails the test unless the export shows exactly one message.
			Assert.Contains("экспортирован", Answer(() => Click(export, "btnOk")).Single());

			NewDatabase();
			// Two passes are needed: if the second import appended, Listing would show every entry
			// twice and the final Equal would fail.
			for (int i = 0; i < 2; i++)
			{
				Form import = Show(new frmImportDictionary(type));
				SetText(import, "txtFile", file);
				// The expected count is the number of '|'-separated entries in before, so three
				// seeded entries must give 'Загружено записей: 3' on both passes.
				Assert.Contains("Загружено записей: " + before.Split('|').Length, Answer(() => Click(import, "btnOk")).Single());
			}
			Assert.Equal(before, Listing(type));
		}

		[Fact]
		public void ImportOfAnotherDictionaryFileChangesNothing()
		{
			// A Propriety export is fed to the CuratorTypes import form, which must refuse it with
			// one message. Assert.Single then checks that the seeded curator types are still
			// exactly one entry.
			SeedDictionaries();
			string file = Path.Combine(Dir, "wrong.xml");
			Form export = Show(new frmExportDictionary(DictionaryType.Propriety));
			SetText(export, "txtFile", file);
			Answer(() => Click(export, "btnOk"));

			Form import = Show(new frmImportDictionary(DictionaryType.CuratorTypes));
			SetText(import, "txtFile", file);
			Assert.Contains("не была импортирована", Answer(() => Click(import, "btnOk")).Single());
			Assert.Single(Manager.Instance.GetCuratorTypes());
		}

		/// <summary>A SOATO entry edited on the form is found by the code it had before the edit.</summary>
		[Fact]
		public void SoatoEditChangesTheFocusedEntry()
		{
			SeedDictionaries();
			Form f = Show(new frmSoato());
			ColumnView view = Get<ColumnView>(f, "advBandedGridView1");
			// The row handle is taken as the position in the GetOblRajons list, so the grid is
			// assumed to show entries in the order Manager returns them.
			view.FocusedRowHandle = Manager.Instance.GetOblRajons().FindIndex(x => x.Rajon == "101");
			Assert.Equal("Борисовский район", Get<TextBox>(f, "txtName").Text);
			// The key itself changes, from 101 to 103, so the save has to locate the entry by its
			// old code.
			SetText(f, "txtRajon", "103");
			SetText(f, "txtName", "Молодечненский район");
			Click(f, "mnuEdit");
			f.Close();
			// Oblast 5 must end with 102 unchanged and 103 in place of 101. A leftover 101 or an
			// added duplicate would change the joined string.
			Assert.Equal("102 Вилейский район|103 Молодечненский район",
				string.Join("|", Manager.Instance.GetRajons("5").OrderBy(x => x.Rajon).Select(x => x.Rajon + " " + x.Name)));
		}
	}
}
