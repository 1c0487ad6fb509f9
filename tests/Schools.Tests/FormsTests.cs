using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.CSharp;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace Schools.Tests
{
	public class FormsTests : TestBase
	{
		/// <summary>
		/// The start as a user runs it: Main shows the main window with the about window, Настройка
		/// closes the about window before its dialog, Справка → О программе shows it again, and Выход
		/// closes the main window so that Main returns.
		/// </summary>
		[Fact]
		public void StartAboutAndExit()
		{
			List<string> seen = new List<string>();
			HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			Func<string> open = () => string.Join(", ", Application.OpenForms.Cast<Form>().Where(x => !before.Contains(x)).Select(x => x.GetType().Name));
			bool returned = false;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				timer.Stop();
				Form main = Application.OpenForms.OfType<frmMain>().Single();
				Form about = Application.OpenForms.OfType<frmAbout>().FirstOrDefault();
				seen.Add(open() + ": " + (about == null ? "" : Get<Label>(about, "lblTitle").Text));
				Click(main, "mnuTune");
				Click(main, "оПрограммеToolStripMenuItem");
				seen.Add(open());
				// Without Click's DoEvents, which would take the quit message that closing the main window posts.
				Get<ToolStripItem>(main, "mnuExit").PerformClick();
				seen.Add(main.IsDisposed ? "закрыто" : "открыто");
				if (!main.IsDisposed)
					main.Close();
			};
			timer.Start();
			Answer(() =>
			{
				typeof(frmMain).Assembly.EntryPoint.Invoke(null, null);
				returned = true;
			}, f =>
			{
				seen.Add(open());
				return DialogResult.Cancel;
			});
			Assert.Equal(new[] { "frmMain, frmAbout: Общеобразовательные учреждения", "frmMain, frmSettings", "frmMain, frmAbout", "закрыто" }, seen);
			Assert.True(returned);
		}

		/// <summary>
		/// frmSchools opened to pick a school (frmProtocol's "..."): the schools are listed, the select
		/// button is there, and the focused school is handed back through CurrentSchoolID.
		/// </summary>
		[Fact]
		public void PickModeListsSchools()
		{
			SeedDictionaries();
			AddSchool("Средняя школа №1", "101");
			int id = AddSchool("Гимназия №2", "102");
			Form f = Show(new frmSchools(DictionaryShow.SelectDialog));
			List<School> list = (List<School>)Get<GridControl>(f, "gridControl1").DataSource;
			Assert.Equal(new[] { "Гимназия №2", "Средняя школа №1" }, list.Select(s => s.SchoolName));
			Assert.True(Get<ToolStripButton>(f, "mnuSelect").Visible);
			Get<ColumnView>(f, "advBandedGridView1").FocusedRowHandle = 0;
			Click(f, "mnuSelect");
			Assert.Equal(id, CurrentSchoolID);
		}

		/// <summary>
		/// The school list: after an edit, cancelled or not, the edited school keeps the focus; once
		/// the last school is deleted, no school is left to edit.
		/// </summary>
		[Fact]
		public void SchoolListKeepsTheEditedSchoolAndForgetsTheDeleted()
		{
			SeedDictionaries();
			AddSchool("Гимназия №2", "102");
			int id = AddSchool("Средняя школа №1", "101");
			Form f = Show(new frmSchools());
			ColumnView view = Get<ColumnView>(f, "advBandedGridView1");
			view.FocusedRowHandle = 1;
			Answer(() => Click(f, "mnuEdit"), d => DialogResult.Cancel);
			Assert.Equal(id, view.GetRowCellValue(view.FocusedRowHandle, view.Columns["ID"]));
			for (int i = 0; i < 2; i++)
				Answer(() => Click(f, "mnuDelete"));
			Assert.Empty(Manager.Instance.GetSchools());
			Assert.Empty(Answer(() => Click(f, "mnuEdit")));
			f.Close();
		}

		/// <summary>
		/// A program that runs frmSettings: it prints the file shown, then saves another one and prints
		/// the connection strings of the business layer and of the configuration, and the curators
		/// read after the switch.
		/// </summary>
		const string Program = @"
using System;
using System.Configuration;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		Form f = new Schools.frmSettings();
		f.Show();
		Console.WriteLine(f.Controls.Find(""txtFile"", true)[0].Text);
		f.Controls.Find(""txtFile"", true)[0].Text = args[0];
		Timer t = new Timer();
		t.Tick += delegate { foreach (Form x in new System.Collections.ArrayList(Application.OpenForms)) if (x.Modal) x.DialogResult = DialogResult.OK; };
		t.Start();
		((Button)f.Controls.Find(""btnOk"", true)[0]).PerformClick();
		Console.WriteLine(Manager.Instance.GetConnectionString());
		Console.WriteLine(ConfigurationManager.ConnectionStrings[""conn""].ConnectionString);
		Console.WriteLine(Manager.Instance.GetCuratorTypes().Count);
	}
}";

		/// <summary>
		/// Settings are written next to the running executable, so they are tried in a program of
		/// their own: the chosen database goes into its configuration file, and the program works on
		/// that database at once.
		/// </summary>
		[Fact]
		public void SettingsAreWrittenAndUsed()
		{
			SeedDictionaries();
			string other = Path.Combine(Dir, "other.db");
			File.Copy(DbFile, other, true);
			NewDatabase();

			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string exe = Path.Combine(bin, "SettingsProgram.exe");
			CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Configuration.dll", "System.Windows.Forms.dll",
				Path.Combine(bin, "Schools.exe"), Path.Combine(bin, "QUANODEX.BusinessLayer.Core.dll") }, exe);
			options.GenerateExecutable = true;
			Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, Program).Errors);
			File.Copy(Path.Combine(bin, "Schools.Tests.dll.config"), exe + ".config", true);

			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + other + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.WorkingDirectory = Dir;
			Process p = Process.Start(start);
			string[] lines = p.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			p.WaitForExit();

			string conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + other;
			Assert.Equal(new[] { "Schools.Tests.db", conn, conn, "1" }, lines);
			Assert.Contains("connectionString=\"" + conn + "\"", File.ReadAllText(exe + ".config"));
		}
	}
}
