/*
 * Tests configuration access, table filling and SqlHelper against the database DbTest prepares for
 * each test. Config reads values from the test assembly's config and rewrites a connection string
 * in a copied config file. The data tests call SqlHelper with the connection string Manager holds.
 * OpenHandles counts this process's open descriptors on the database file, which shows that
 * failing queries leave no connection behind.
 */
extern alias core;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using QUANODEX.BusinessLayer.Core;
using QUANODEX.DataAdapter;
using Xunit;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	public class DataTests : DbTest
	{
		[Fact]
		public void Config()
		{
			Config c = M.GetConfig();
			Assert.Equal(new[] { "Общеобразовательные учреждения", "admin" }, new[] { c.AboutTitle, c.UserType });
			Assert.NotEqual("", c.AboutContent + c.AboutContact);

			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			// WriteSetting is given the path without '.config' and writes to path + '.config'.
			// Once that copy is deleted, it throws a plain Exception with the message asserted
			// below.
			File.Copy(Path.Combine(Folder, "QUANODEX.BusinessLayer.Core.Tests.dll.config"), path + ".config");
			M.WriteSetting("conn", "Data Source=other.db", path);
			Assert.Contains("connectionString=\"Data Source=other.db\"", File.ReadAllText(path + ".config"));
			File.Delete(path + ".config");
			Assert.Equal("No configuration file found.", Assert.Throws<Exception>(() => M.WriteSetting("conn", "x", path)).Message);
		}

		[Fact]
		public void TablesAndDataSet()
		{
			int school = AddSchool("СШ №1");
			AddDoc(school, "01.06.2000");
			DataTable schools = new DataTable();
			M.GetUVZDataTable(schools);
			DataTable documents = new DataTable();
			M.GetDocumentsDataTable(documents);
			// Both tables are asserted empty even though a school and a document exist.
			Assert.Equal(new[] { 0, 0 }, new[] { schools.Rows.Count, documents.Rows.Count });

			DataSet ds = SqlHelper.FillDataSet("SELECT Name, NDoc FROM tbl_Schools WHERE SchoolID=@ID", M.GetConnectionString(), CommandType.Text, new core::System.Data.OleDb.OleDbParameter("@ID", school));
			// NDoc is still 0: adding a document does not update the school's stored count, which
			// only CalculateNumDocs recounts.
			Assert.Equal(new object[] { "СШ №1", 0 }, ds.Tables[0].Rows[0].ItemArray);
		}

		[Fact]
		public void WrongColumnOrTableReportsTheSqliteError()
		{
			string conn = M.GetConnectionString();
			Action[] calls = {
				() => SqlHelper.ExecuteNonQuery("UPDATE tbl_Schools SET Nme='x'", conn, CommandType.Text),
				() => SqlHelper.ExecuteScalar("SELECT Nme FROM tbl_Schools", conn, CommandType.Text),
				() => SqlHelper.ExecuteReader("SELECT * FROM tbl_Nothing", conn, CommandType.Text),
				() => SqlHelper.FillDataSet("SELECT * FROM tbl_Nothing", conn, CommandType.Text) };
			foreach (Action call in calls)
				Assert.Contains("no such", Assert.ThrowsAny<Exception>(call).Message);
			// Zero descriptors on the database file means every failed call closed its connection.
			Assert.Equal(0, OpenHandles());
		}

		/// <summary>How many files this process holds open on the database.</summary>
		int OpenHandles()
		{
			// find lists the entries under /proc/<pid>/fd whose link target matches DbFile. The
			// output has one line per open descriptor, so two lines mean two handles.
			ProcessStartInfo find = new ProcessStartInfo("find", "/proc/" + Process.GetCurrentProcess().Id + "/fd -lname " + DbFile) { RedirectStandardOutput = true, UseShellExecute = false };
			using (Process p = Process.Start(find))
				return p.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
		}
	}
}
