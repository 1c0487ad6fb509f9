using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools.Tests
{
	/// <summary>
	/// Each test starts on an empty database made from Schools/Schools.sql. The "conn" of the
	/// test App.config (what Manager and frmImport read) names Schools.Tests.db in the current folder,
	/// which is a temporary folder of this test run. The culture is Russian, as the program's is.
	/// </summary>
	public abstract class TestBase
	{
		protected static readonly string Dir = Path.Combine(Path.GetTempPath(), "Schools.Tests." + Process.GetCurrentProcess().Id);
		protected static readonly string DbFile = Path.Combine(Dir, "Schools.Tests.db");
		static string template;

		protected TestBase()
		{
			CultureInfo ru = new CultureInfo("ru-RU");
			Thread.CurrentThread.CurrentCulture = ru;
			Thread.CurrentThread.CurrentUICulture = ru;
			Directory.CreateDirectory(Dir);
			Environment.CurrentDirectory = Dir;
			NewDatabase();
			Manager.Instance.SetConnectionString(ConfigurationManager.ConnectionStrings["conn"].ConnectionString);
			CurrentSchoolID = 0;
			CurrentDocumentID = 0;
		}

		/// <summary>Replaces the database that "conn" names with an empty one.</summary>
		protected static void NewDatabase()
		{
			if (template == null)
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "Schools", "Schools.sql")))
					dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
				template = Path.Combine(Dir, "template.db");
				File.Delete(template);
				Process p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + template + "\" \".read '" + Path.Combine(dir, "Schools", "Schools.sql") + "'\"") { UseShellExecute = false });
				p.WaitForExit();
			}
			File.Copy(template, DbFile, true);
		}

		/// <summary>
		/// Fills the dictionaries: oblast 5 with rajons 101 and 102, curator, propriety and school type 1,
		/// document types 1 and 2, education level 1 (document types 1 to 2).
		/// </summary>
		protected static void SeedDictionaries()
		{
			Manager m = Manager.Instance;
			m.CreateNewSOATO(new OblRajon { Obl = "5", Rajon = "000", Name = "Минская область" });
			m.CreateNewSOATO(new OblRajon { Obl = "5", Rajon = "101", Name = "Борисовский район" });
			m.CreateNewSOATO(new OblRajon { Obl = "5", Rajon = "102", Name = "Вилейский район" });
			m.CreateNewCuratorType(new CuratorType { CuratorID = 1, CuratorName = "Министерство образования", CuratorShortName = "МО" });
			m.CreateNewProprietyType(new ProprietyType { ProprietyID = 1, ProprietyName = "Государственная" });
			m.CreateNewSchoolType(new SchoolType { TypeID = 1, TypeName = "Средняя школа" });
			m.CreateNewDocumentType(new DocumentType { DocTypeID = 1, DocTypeName = "Аттестат" });
			m.CreateNewDocumentType(new DocumentType { DocTypeID = 2, DocTypeName = "Свидетельство" });
			m.CreateNewEducationLevel(new EducationLevel { ID = 1, LevelName = "Общее среднее", DocumentTypeFrom = 1, DocumentTypeTo = 2, UVZFrom = 1, UVZTo = 99 });
		}

		/// <summary>Adds a school (type, curator and propriety 1, oblast 5) and returns its ID.</summary>
		protected static int AddSchool(string name, string rajon)
		{
			Manager.Instance.CreateNewSchool(new School { TypeId = 1, SchoolName = name, YearFrom = "1950", YearTo = "", ProprietyID = 1, CuratorID = 1, Locality = "1", Obl = "5", Rajon = rajon, Address = "", Phone = "" });
			return Manager.Instance.GetMaxSchoolID();
		}

		/// <summary>Adds a visible document; dateIssue as dd.MM.yyyy.</summary>
		protected static void AddDocument(int schoolId, int type, string series, string number, string lastName, string dateIssue)
		{
			Manager.Instance.CreateNewDocument(new Document { DocumentTypeID = type, SchoolID = schoolId, Series = series, DocNumber = number, LastName = lastName, FirstName = "Иван", FatherName = "Петрович", YearBorn = "1980", YearComplete = "1997", DateIssue = dateIssue, IdNumber = "" });
		}

		/// <summary>PublicVariables of the program (an internal class).</summary>
		protected static int CurrentSchoolID
		{
			get { return (int)PublicField("CurrentSchoolID").GetValue(null); }
			set { PublicField("CurrentSchoolID").SetValue(null, value); }
		}

		protected static int CurrentDocumentID
		{
			get { return (int)PublicField("CurrentDocumentID").GetValue(null); }
			set { PublicField("CurrentDocumentID").SetValue(null, value); }
		}

		static FieldInfo PublicField(string name)
		{
			return typeof(frmMain).Assembly.GetType("Schools.PublicVariables").GetField(name);
		}

		/// <summary>Shows the form without blocking (its Load runs) and returns it.</summary>
		protected static T Show<T>(T form) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>A private field of the form: a control, a tool strip button, a list.</summary>
		protected static T Get<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		protected static void SetText(Form form, string name, string text)
		{
			Get<Control>(form, name).Text = text;
		}

		/// <summary>Clicks a button or a tool strip item of the form.</summary>
		protected static void Click(Form form, string name)
		{
			object c = Get<object>(form, name);
			if (c is Button)
				((Button)c).PerformClick();
			else
				((ToolStripItem)c).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Runs action and answers every dialog (message box or ShowDialog form) it opens: reply gets
		/// the dialog and returns the answer that closes it (DialogResult.None leaves it open), OK when
		/// reply is null. Returns "title: text" of each dialog answered, in order.
		/// </summary>
		protected static List<string> Answer(Action action, Func<Form, DialogResult> reply = null)
		{
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
				if (f == null || handled.Contains(f))
					return;
				handled.Add(f);
				seen.Add(f.Text + ": " + DialogText(f));
				DialogResult r = reply == null ? DialogResult.OK : reply(f);
				if (r != DialogResult.None)
					f.DialogResult = r;
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return seen;
		}

		/// <summary>The message of a message box; the title of any other form.</summary>
		protected static string DialogText(Form f)
		{
			FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return text != null ? (string)text.GetValue(f) : f.Text;
		}

		/// <summary>The text of the newest report preview window, closed after reading.</summary>
		protected static string Preview()
		{
			Form f = Application.OpenForms.Cast<Form>().Last(x => x.Text.StartsWith("Предварительный просмотр"));
			string text = f.Controls.OfType<Panel>().First().Text;
			f.Close();
			return text;
		}
	}
}
