/*
 * Exercises the school and document edit forms, the change-school and delete-group forms, the hide
 * and open commands and the print list through their controls. Outcomes are checked through
 * Manager and through CurrentSchoolID and CurrentDocumentID. The constructor seeds oblast 5 with
 * rajons 001 and 002, plus one curator, propriety, school type and document type, each with ID 1.
 * That is why forms can pick index 0 and why NewSchool and NewDocument can hard-code those IDs.
 * Those two helpers add rows straight through Manager, while PickSchool answers the school picker
 * that several forms open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace Schools.Tests
{
	/// <summary>
	/// The edit dialogs of schools and documents, changing a school, deleting a group, marking a
	/// document invalid and the print list.
	/// </summary>
	public class EditFormsTests : TestBase
	{
		/// <summary>
		/// The same value fills the date field and appears in the expected strings, so both use one
		/// short-date format.
		/// </summary>
		static string Issued { get { return new DateTime(2005, 6, 20).ToShortDateString(); } }

		/// <summary>
		/// xUnit creates a new instance for each test, so this seed is added before every test.
		/// </summary>
		public EditFormsTests()
		{
			Manager m = Manager.Instance;
			m.CreateNewSOATO(new OblRajon { Obl = "5", Rajon = "000", Name = "Минская" });
			m.CreateNewSOATO(new OblRajon { Obl = "5", Rajon = "001", Name = "Борисовский" });
			m.CreateNewSOATO(new OblRajon { Obl = "5", Rajon = "002", Name = "Вилейский" });
			m.CreateNewCuratorType(new CuratorType { CuratorID = 1, CuratorName = "Министерство образования", CuratorShortName = "МО" });
			m.CreateNewProprietyType(new ProprietyType { ProprietyID = 1, ProprietyName = "Государственная" });
			m.CreateNewSchoolType(new SchoolType { TypeID = 1, TypeName = "Средняя школа" });
			m.CreateNewDocumentType(new DocumentType { DocTypeID = 1, DocTypeName = "Аттестат" });
		}

		static int NewSchool(string name, string rajon)
		{
			Manager.Instance.CreateNewSchool(new School { SchoolName = name, YearFrom = "1990", YearTo = "", TypeId = 1, ProprietyID = 1, CuratorID = 1, Obl = "5", Rajon = rajon, Locality = "Г", Address = "", Phone = "" });
			// The new ID is read back as the largest school ID, which holds only if IDs grow and
			// no other school is added between the two calls.
			return Manager.Instance.GetMaxSchoolID();
		}

		static int NewDocument(int schoolId, string number)
		{
			Manager.Instance.CreateNewDocument(new Document { DocumentTypeID = 1, LastName = "Иванов", FirstName = "Иван", FatherName = "", YearBorn = "1988", YearComplete = "2005", SchoolID = schoolId, DateIssue = Issued, Series = "А", DocNumber = number, IdNumber = "" });
			// Like NewSchool, this returns the largest document ID. Every document shares type 1,
			// series 'А' and the Issued date, and only the number and the school differ.
			return Manager.Instance.GetMaxDocumentID();
		}

		/// <summary>Answers the frmSchools that action opens in its select mode with the school named.</summary>
		static void PickSchool(Action action, string name)
		{
			Answer(action, d =>
			{
				ColumnView view = Get<ColumnView>(d, "advBandedGridView1");
				// The row is located by the SchoolName cell, searching from row 0, so test schools
				// need distinct names.
				view.FocusedRowHandle = view.LocateByValue(0, view.Columns["SchoolName"], name);
				Click(d, "mnuSelect");
				return DialogResult.None;
			});
		}

		[Fact]
		public void AddSchool_PicksTypeAndCurator_RefusesAnExistingOne()
		{
			NewSchool("Гимназия № 1", "001");
			frmEditSchool f = Show(new frmEditSchool(SchoolMode.Add, null));
			// With nothing filled in, the single message lists the missing required fields in a
			// fixed order, each on its own line after ' - '.
			Assert.Contains(" - наименование учреждения\n - год начала деятельности\n - тип учреждения", Answer(() => Click(f, "btnOk")).Single());

			SetText(f, "txtName", "Гимназия № 1");
			SetText(f, "txtYearFrom", "1990");
			// Each picker is answered by clicking btnSelect on the row it opens on. With one
			// seeded entry each, that gives type 1 and curator 1.
			Answer(() => Click(f, "btnType"), d => { Click(d, "btnSelect"); return DialogResult.None; });
			Answer(() => Click(f, "btnCurator"), d => { Click(d, "btnSelect"); return DialogResult.None; });
			Get<ComboBox>(f, "cmbPropriety").SelectedIndex = 0;
			Get<ComboBox>(f, "cmbObls").SelectedValue = "5";
			Get<ComboBox>(f, "cmbRajons").SelectedValue = "001";
			SetText(f, "txtLocality", "Г");
			Assert.Equal("Средняя школа", Get<TextBox>(f, "txtType").Text);
			// Name, rajon and locality match the school added first, so the form refuses the entry
			// and Manager still holds only that one school.
			Assert.Contains("уже есть в справочнике", Answer(() => Click(f, "btnOk")).Single());
			Assert.Single(Manager.Instance.GetSchools());

			SetText(f, "txtName", "Гимназия № 2");
			// Changing the name is enough to pass, and no text comes back from Answer.
			Assert.Empty(Answer(() => Click(f, "btnOk")));
			School s = Manager.Instance.GetSchools().Single(x => x.SchoolName == "Гимназия № 2");
			// Saving a new school also makes it the current school.
			Assert.Equal(CurrentSchoolID, s.ID);
			// The names come from what the form saved: curator 1, the propriety at index 0, rajon
			// 001 and the typed locality.
			Assert.Equal("Министерство образования|Государственная|Борисовский|Г", s.CuratorName + "|" + s.ProprietyName + "|" + s.RajonName + "|" + s.Locality);
		}

		[Fact]
		public void EditSchool_SavesChanges_RefusesTheDataOfAnother()
		{
			NewSchool("Гимназия № 1", "001");
			int id = NewSchool("Школа № 2", "001");
			// Edit mode receives the school that Manager returns for its ID as a string, and the
			// rajon combo must start on that school's rajon.
			frmEditSchool f = Show(new frmEditSchool(SchoolMode.Edit, Manager.Instance.GetSchool(id.ToString())));
			Assert.Equal("001", Get<ComboBox>(f, "cmbRajons").SelectedValue);

			SetText(f, "txtName", "Гимназия № 1");
			// Taking the name of the other school in the same rajon is refused, as in the add
			// test.
			Assert.Contains("уже есть в справочнике", Answer(() => Click(f, "btnOk")).Single());

			SetText(f, "txtName", "Школа № 3");
			Get<ComboBox>(f, "cmbRajons").SelectedValue = "002";
			Assert.Empty(Answer(() => Click(f, "btnOk")));
			School s = Manager.Instance.GetSchool(id.ToString());
			Assert.Equal("Школа № 3 Вилейский", s.SchoolName + " " + s.RajonName);
			// The edited school becomes the current school.
			Assert.Equal(id, CurrentSchoolID);
		}

		[Fact]
		public void AddDocument_ChecksRequiredFields_PicksTheSchool()
		{
			int school = NewSchool("Гимназия № 1", "001");
			frmEditDocument f = Show(new frmEditDocument(DocumentMode.New, null));
			// Only these four fields are reported, so names and years are not part of this
			// required check.
			Assert.Contains(" - вид документа\n - номер документа\n - дата выдачи\n - учреждение образования", Answer(() => Click(f, "btnOk")).Single());

			Get<ComboBox>(f, "cmbDocType").SelectedIndex = 0;
			SetText(f, "txtSeries", "А");
			SetText(f, "txtDocNumber", "123456");
			SetText(f, "txtDateIssue", Issued);
			SetText(f, "txtLastName", "Петров");
			SetText(f, "txtFirstName", "Пётр");
			SetText(f, "txtYearComplete", "2005");
			// The school is chosen through the picker, which is why the saved SchoolID equals the
			// value NewSchool returned.
			PickSchool(() => Click(f, "btnSchool"), "Гимназия № 1");
			Assert.Empty(Answer(() => Click(f, "btnOk")));

			Document d = Manager.Instance.GetDocuments().Single();
			Assert.Equal("Аттестат А 123456 Петров Пётр " + Issued, d.DocumentTypeName + " " + d.Series + " " + d.DocNumber + " " + d.LastName + " " + d.FirstName + " " + d.DateIssue);
			Assert.Equal(school, d.SchoolID);
			// The saved document becomes the current document.
			Assert.Equal(d.DocumentID, CurrentDocumentID);
		}

		[Fact]
		public void EditDocument_FromTheList_SavesAndRefocuses()
		{
			int school = NewSchool("Гимназия № 1", "001");
			NewDocument(school, "1");
			int id = NewDocument(school, "2");
			frmDocuments docs = Show(new frmDocuments());
			ColumnView view = Get<ColumnView>(docs, "advBandedGridView1");
			// Handle 1 is assumed to hold the document numbered 2. If the grid ordered rows
			// otherwise, the edit would land on the other document and the DocNumber check would
			// fail.
			view.FocusedRowHandle = 1;

			Answer(() => Click(docs, "mnuEdit"), d =>
			{
				SetText(d, "txtDocNumber", "999");
				Click(d, "btnOk");
				return DialogResult.None;
			});
			Assert.Equal("999", Manager.Instance.GetDocuments().Single(x => x.DocumentID == id).DocNumber);
			// After the save, focus must be on the edited document, checked by its DocumentID cell
			// rather than by row position.
			Assert.Equal(id, view.GetRowCellValue(view.FocusedRowHandle, view.Columns["DocumentID"]));
			docs.Close();
		}

		[Fact]
		public void ChangeSchool_MovesTheDocuments()
		{
			int oldId = NewSchool("Школа № 2", "001");
			int newId = NewSchool("Гимназия № 1", "001");
			NewDocument(oldId, "1");
			NewDocument(oldId, "2");
			// The current school is set to the old one to show that moving its documents leaves
			// this value unchanged.
			CurrentSchoolID = oldId;
			frmChangeSchool f = Show(new frmChangeSchool(oldId));
			PickSchool(() => Click(f, "btnNewSchool"), "Гимназия № 1");
			Assert.StartsWith("Гимназия № 1", Get<TextBox>(f, "txtNewSchool").Text);

			var seen = Answer(() => Click(f, "btnOk"));
			// Index 1 holds the count moved, so at least two messages come back, and both
			// documents of the old school have to move.
			Assert.Equal("Заменить учреждение: Перенесено документов: 2", seen[1]);
			Assert.Equal(2, Manager.Instance.GetDocuments(newId).Count);
			Assert.Empty(Manager.Instance.GetDocuments(oldId));
			Assert.Equal(oldId, CurrentSchoolID);
		}

		[Fact]
		public void DeleteGroup_DeletesTheDocumentsOfTheRajon()
		{
			NewDocument(NewSchool("Гимназия № 1", "001"), "1");
			NewDocument(NewSchool("Школа № 2", "001"), "2");
			int kept = NewDocument(NewSchool("Школа № 3", "002"), "3");
			frmDeleteGroup f = Show(new frmDeleteGroup());
			// With nothing selected, the oblast is reported as a missing field.
			Assert.Contains(" - область", Answer(() => Click(f, "btnOk")).Single());

			Get<ComboBox>(f, "cmbObls").SelectedValue = "5";
			Get<ComboBox>(f, "cmbRajons").SelectedValue = "001";
			var seen = Answer(() => Click(f, "btnOk"));
			// The first message names the chosen rajon. The count is 2 because rajon 001 has two
			// schools with one document each, while the document in rajon 002 is kept.
			Assert.Contains("Борисовский", seen[0]);
			Assert.Equal("Удалить группу: Удалено документов: 2", seen[1]);
			Assert.Equal(kept, Manager.Instance.GetDocuments().Single().DocumentID);
		}

		[Fact]
		public void MarkDocument_InvalidAndValidAgain()
		{
			NewDocument(NewSchool("Гимназия № 1", "001"), "1");
			frmDocuments docs = Show(new frmDocuments());
			// Both commands act on the focused row, here the only document, setting and then
			// clearing its IsHidden flag.
			Click(docs, "mnuHide");
			Assert.True(Manager.Instance.GetDocuments().Single().IsHidden);
			Click(docs, "mnuOpen");
			Assert.False(Manager.Instance.GetDocuments().Single().IsHidden);
			docs.Close();
		}

		[Fact]
		public void PrintList_ShowsTheSchoolsOfTheRajon()
		{
			NewSchool("Гимназия № 1", "001");
			NewSchool("Школа № 3", "002");
			frmUVZList f = Show(new frmUVZList());
			Get<ComboBox>(f, "cmbObls").SelectedValue = "5";
			Get<ComboBox>(f, "cmbRajons").SelectedValue = "002";
			Click(f, "btnPrint");
			string text = Preview();
			// In the printed text the school name and its YearFrom are joined by a tab, and the
			// school of rajon 001 must not appear.
			Assert.Contains("Школа № 3\t1990", text);
			Assert.DoesNotContain("Гимназия", text);
			f.Close();
		}
	}
}
