/*
 * Checks the duplicate search and the protocol report against data built in the constructor: two
 * schools in rajons 101 and 102 and four documents. Three of those documents share series АА and
 * number 1000001. Preview returns the report as tab-separated lines, so the assertions match cells
 * joined by tabs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace Schools.Tests
{
	public class ReportTests : TestBase
	{
		/// <summary>
		/// IDs of the two schools; s1 is later picked in the protocol's school combo.
		/// </summary>
		int s1, s2;

		public ReportTests()
		{
			SeedDictionaries();
			s1 = AddSchool("Средняя школа №1", "101");
			s2 = AddSchool("Гимназия №2", "102");
			// The second argument is the document type. Two type-1 documents with number 1000001
			// sit in different schools, while the type-2 one with that number must not count as a
			// duplicate.
			AddDocument(s1, 1, "АА", "1000001", "Иванов", "20.06.1997");
			AddDocument(s1, 1, "АА", "1000002", "Петров", "20.06.1997");
			AddDocument(s2, 2, "АА", "1000001", "Сидоров", "25.06.2001");
			AddDocument(s2, 1, "АА", "1000001", "Кузнецов", "25.06.2001");
		}

		/// <summary>
		/// FrmDouble lists the visible documents of the same type, series and number; once one of
		/// them is marked invalid, none is left.
		/// </summary>
		[Fact]
		public void DuplicateCheckListsDocumentsWithTheSameNumber()
		{
			Form f = Show(new FrmDouble());
			// The dialog is answered with Yes, after which Preview returns the duplicate list.
			Assert.Contains("обнаружены продублированные записи", Answer(() => Click(f, "btnOk"), d => DialogResult.Yes).Single());
			string list = Preview();
			Assert.Contains("1\t1\tАА\t1000001\tИванов\tИван\tПетрович\tСредняя школа №1", list);
			Assert.Contains("\tМинская область\tБорисовский район", list);
			Assert.Contains("2\t1\tАА\t1000001\tКузнецов\t", list);
			Assert.DoesNotContain("Сидоров", list);

			// Hiding one of the two type-1 copies leaves a single visible document with that
			// number, so the second run reports none.
			Manager.Instance.UpdateHiddenField(Manager.Instance.GetDocuments().Single(d => d.LastName == "Кузнецов").DocumentID, true);
			Assert.Contains("продублированных записей не обнаружено", Answer(() => Click(f, "btnOk")).Single());
		}

		/// <summary>
		/// The protocol of frmProtocol at its four levels: the whole country, an oblast, a rajon and
		/// one school, each with its own rows, captions and totals.
		/// </summary>
		[Fact]
		public void ProtocolAtEachLevel()
		{
			Form f = Show(new frmProtocol());
			Click(f, "btnOk");
			string text = Preview();
			Assert.Contains("Количественные характеристики базы данных", text);
			// The header is the first line containing the year column; its first cell shows the
			// level the report groups by.
			Assert.StartsWith("Область\t", text.Split('\n').First(l => l.Contains("Год")));
			// At country level the two 1997 type-1 documents of rajon 101 form one row under their
			// oblast.
			Assert.Contains("Минская область\t1997\tАттестат\t2", text);
			Assert.Contains("Всего по области за год\t2001\t2", text);
			Assert.Contains("ВСЕГО документов\t4", text);

			Get<ComboBox>(f, "cmbObls").SelectedValue = "5";
			Click(f, "btnOk");
			text = Preview();
			Assert.StartsWith("Область\t", text.Split('\n').First(l => l.Contains("Год")));
			Assert.Contains("ВСЕГО документов\t4", text);

			// Rajon 102 holds only the second school, with one document of each type in 2001, so
			// the year total and the grand total are both 2.
			Get<ComboBox>(f, "cmbRajons").SelectedValue = "102";
			Click(f, "btnOk");
			text = Preview();
			Assert.Contains("Район (город)", text);
			Assert.Contains("Вилейский район\t2001\tСвидетельство\t1", text);
			Assert.Contains("Всего по району за год\t2001\t2", text);
			Assert.DoesNotContain("Борисовский", text);
			Assert.Contains("ВСЕГО документов\t2", text);

			Get<ComboBox>(f, "cmbRajons").SelectedValue = "101";
			// The school combo takes the school ID as its value, so s1 selects the first school.
			Get<ComboBox>(f, "cmbUVZ").SelectedValue = s1;
			Click(f, "btnOk");
			text = Preview();
			Assert.Contains("Средняя школа №1\t1997\tАттестат\t2", text);
			Assert.Contains("ИТОГО по учреждению", text);
			Assert.Contains("ВСЕГО документов\t2", text);
		}
	}
}
