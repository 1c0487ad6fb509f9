/*
 * Manager is one shared data-access object for an OLE DB database of schools, the documents issued
 * to their students, and the lookup tables for document types, school types, ownership, curators,
 * SOATO regions and education levels. Each public method builds an SQL text and hands it to
 * SqlHelper with the shared connection string. Read methods pass each row of the returned reader
 * through a private ...FromReader mapper that turns it into an entity. OLE DB text commands bind
 * parameters by position, so every method fills its parameter array in the order its placeholders
 * appear in the SQL. The export and protocol queries add optional filters, where an empty string,
 * zero or the text '  .  .' means no filter. The connection string is read from configuration on
 * first use; it can be replaced at runtime or written back to a config file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Text;
using QUANODEX.BusinessLayer.Core;
using QUANODEX.DataAdapter;
using System.Xml;

namespace QUANODEX.BusinessLayer.Core
{
	/// <summary>
	/// Apart from the connection string the class keeps no state between calls, so every caller of
	/// Instance shares that one string and each method runs its own command through SqlHelper.
	/// </summary>
	public class Manager
	{
		#region Singleton 
		/// <summary>
		/// Read from the 'conn' entry of connectionStrings when the instance is built;
		/// SetConnectionString changes it for every caller of Instance at once.
		/// </summary>
		private string connectionString;
		/// <summary>
		/// Built lazily inside the lock on the first read of Instance and never replaced
		/// afterwards.
		/// </summary>
		private static Manager instance=null;
		/// <summary>
		/// Lock object that guards the creation of instance.
		/// </summary>
		private static readonly Object padlock = new Object();

		/// <summary>
		/// Private, so Instance is the only way to get a Manager. If the configuration has no
		/// 'conn' entry, the indexer returns null and ToString throws NullReferenceException, which
		/// then surfaces from the first Instance call.
		/// </summary>
		private Manager()
		{
			connectionString = ConfigurationManager.ConnectionStrings["conn"].ToString();
		}

		/// <summary>
		/// The lock is taken on every read, not only the first, so two threads racing on the first
		/// call still end up sharing one Manager; the cost is one lock per access.
		/// </summary>
		public static Manager Instance
		{
			get 
			{
				lock (padlock)
				{
					if (instance == null)
					{
						instance = new Manager();
					}
					return instance;
				}
			}

		}
		#endregion

		/// <summary>
		/// Returns the value currently in use, which may differ from configuration after
		/// SetConnectionString.
		/// </summary>
		public string GetConnectionString()
		{
			return this.connectionString;
		}

		/// <summary>
		/// Nothing is checked here; the next query simply uses conn as given. The change lives only
		/// in this process, whereas WriteSetting stores a value in a config file.
		/// </summary>
		public void SetConnectionString(string conn)
		{
			connectionString=conn;
		}

		/// <summary>
		/// Sets the connectionString attribute of the add element named key in the file path +
		/// '.config' and saves it. The running instance keeps its old connection string until
		/// SetConnectionString is called. key is placed inside the XPath text as given.
		/// </summary>
		public void WriteSetting(string key, string value, string path)
		{
			// load config document for current assembly
			XmlDocument doc = loadConfigDocument(path);
			// retrieve connectionStrings node

			XmlNode node = doc.SelectSingleNode("//connectionStrings");
			// A file with no connectionStrings element is rejected before anything is written.
			if (node == null)
				throw new InvalidOperationException("connectionString section not found in config file.");

			// The bare catch rethrows every exception unchanged, stack trace included.
			try
			{
				// select the 'add' element that contains the key
				XmlElement elem = (XmlElement)node.SelectSingleNode(string.Format("//add[@name='{0}']", key));
				// The leading // makes the XPath search the whole document, not just the selected
				// section. If no element matches, nothing changes but the document is still saved.
				if (elem != null)
				{
					// add value for key
					elem.SetAttribute("connectionString", value);
				}
				
				// save it to the config file.
				string filename = path+".config";
				// Writes back to the same file that loadConfigDocument read, e.g. path 'app.exe'
				// reads and writes 'app.exe.config'.
				doc.Save(filename);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Only a missing file is wrapped, in a general Exception that keeps the original as
		/// InnerException; other load errors such as malformed XML pass through as thrown.
		/// </summary>
		private XmlDocument loadConfigDocument(string path)
		{
			XmlDocument doc = null;
			try
			{
				doc = new XmlDocument();
				doc.Load(path+".config");
				return doc;
			}
			catch (System.IO.FileNotFoundException e)
			{
				throw new Exception("No configuration file found.", e);
			}
		}

		/// <summary>
		/// Only the first row of tbl_Config is used; if the table is empty, the returned Config
		/// keeps its default property values.
		/// </summary>
		public Config GetConfig()
		{
			Config conf = new Config();
			string strSQL = "SELECT * FROM tbl_Config";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, connectionString, CommandType.Text);
			if(reader.Read())
			{
				// A NULL column arrives as DBNull, not null, and DBNull.ToString gives an empty
				// string, so NULL fields always end up as empty strings.
				conf.AboutContact = reader["Contact"] != null ? reader["Contact"].ToString() : "";
				conf.AboutContent = reader["About"] != null ? reader["About"].ToString() : "";
				conf.AboutTitle = reader["Title"] != null ? reader["Title"].ToString() : ""; 
				conf.UserType = reader["UserType"] != null ? reader["UserType"].ToString() : ""; 
			}
			reader.Close();

			return conf;
		}


		/// <summary>
		/// Fill opens and closes its own connection. It appends rows to dt, and if dt has no
		/// columns it first creates them from tbl_Schools, so dt gets the table's layout plus only
		/// the rows whose SchoolID is 0.
		/// </summary>
		public void GetUVZDataTable(DataTable dt)
		{
			string sql = "SELECT * FROM tbl_Schools WHERE SchoolID=0";
			OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(sql, this.connectionString);
			da.Fill(dt);
		}


		/// <summary>
		/// Same as GetUVZDataTable, but for tbl_Documents, filtering on DocumentID 0.
		/// </summary>
		public void GetDocumentsDataTable(DataTable dt)
		{
			string sql = "SELECT * FROM tbl_Documents WHERE DocumentID=0";
			OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(sql, this.connectionString);
			da.Fill(dt);
		}

		/// <summary>
		/// Gets the education levels.
		/// </summary>
		/// <returns></returns>
		public List<EducationLevel> GetEducationLevels()
		{
			// No ORDER BY is given, so the list keeps the order in which the provider returns the
			// rows.
			List<EducationLevel> lista = new List<EducationLevel>();
			string strSQL = "SELECT * FROM tbl_EducationLevels";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				EducationLevel lvl = GetEducationLevelFromReader(reader);
				lista.Add(lvl);
			}
			reader.Close();

			return lista;
		}

		/// <summary>
		/// Gets the education level from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private EducationLevel GetEducationLevelFromReader(OleDbDataReader reader)
		{
			// Each integer column is unboxed with a direct (int) cast, so a NULL in any of them
			// throws InvalidCastException.
			EducationLevel lvl = new EducationLevel();
			lvl.DocumentTypeFrom = (int)reader["DocumentTypeFrom"];
			lvl.DocumentTypeTo = (int)reader["DocumentTypeTo"];
			lvl.UVZFrom = (int)reader["UVZFrom"];
			lvl.UVZTo = (int)reader["UVZTo"];
			lvl.ID = (int)reader["EducationLevelID"];
			lvl.LevelName = reader["EducationLevelName"].ToString();
			// The key is stored twice, following the *_Original pattern that the update methods
			// below use as their WHERE key so that the ID itself can be edited.
			lvl.EducationLevelID_original = (int)reader["EducationLevelID"];
			return lvl;
		}

		/// <summary>
		/// Gets the documents export.
		/// </summary>
		/// <param name="codeObl">The code obl.</param>
		/// <param name="codeRajon">The code rajon.</param>
		/// <param name="schoolID">The school ID.</param>
		/// <param name="dtFrom">The dt from.</param>
		/// <param name="dtTo">The dt to.</param>
		/// <param name="dtPogonya">The dt pogonya.</param>
		/// <returns></returns>
		public List<Document> GetDocumentsExport(string codeObl, string codeRajon,
			int schoolID, string dtFrom, string dtTo,
			string dtPogonya)
		{
			// Returns the documents whose combination of DocumentTypeID, Series and DocNumber
			// occurs more than once among the filtered rows. It stages the filtered join in a
			// table named temp, queries temp for repeats, and drops temp both before and after.
			List<Document> lista = new List<Document>();
			// q counts the filters in use so the parameter array has exactly that size; k is the
			// next free slot as filters are added below in the same order.
			int q = 0;
			int k = 0;
			
			// An input becomes a filter only when it differs from its 'nothing chosen' value:
			// empty for text, 0 for schoolID, '  .  .' for dates. Example: codeObl 'A', schoolID
			// 0, dtFrom '  .  .' and a real dtTo give q = 2.
			if(codeObl != "") q++;
			if(codeRajon != "") q++;
			if(schoolID != 0) q++;
			if(dtFrom != "  .  .") q++;
			if(dtTo != "  .  .") q++;
			
			OleDbParameter[] p = new OleDbParameter[q];

			StringBuilder strSQLBuilder = new StringBuilder();

			// Drops any temp table left by an earlier call. The error raised when none exists is
			// swallowed, so the SELECT INTO below can always create temp fresh.
			try
			{
				strSQLBuilder.Append("drop table temp");
				SqlHelper.ExecuteNonQuery(strSQLBuilder.ToString(), this.connectionString, CommandType.Text
					);
			}
			catch (Exception e) { }
			// Empties the builder so it can be reused for the next statement.
			strSQLBuilder.Remove(0,strSQLBuilder.Length);

			// tbl_Soato is joined twice: o is the region row (Rajon '000') for the school's Obl, r
			// the row for its Obl and Rajon. Placeholder series and numbers and hidden documents
			// are left out. dtPogonya is inserted as raw SQL after the last condition, so it must
			// be empty or begin with its own connector such as AND.
			strSQLBuilder.Append("SELECT d.*, o.Name AS OblName, r.Name AS RajonName, s.Name, s.YearFrom, s.YearTo, t.TypeName AS DocumentTypeName, c.CuratorName " +
				" INTO temp " +
				" FROM  tbl_Documents AS d, tbl_Schools AS s, tbl_DocumentTypes AS t, tbl_Soato AS o, tbl_Soato AS r, tbl_Curators AS c " +
				" WHERE (((c.CuratorID)=s.CuratorID) And ((s.SchoolID)=d.SchoolID) And ((t.TypeID)=d.DocumentTypeID)" +
				" And ((o.Rajon)='000') And ((o.Obl)=s.Obl) And ((r.Obl)=s.Obl) And ((r.Rajon)=s.Rajon)" +
				" And ((d.Series)<>'--' And (d.Series)<>'-' And (d.Series)<>'')" + 
				" And ((d.DocNumber)<>'0000000' And (d.DocNumber)<>'000000') And ((d.IsHidden)<>True) " + dtPogonya + ") ");
			// These filters follow the closing parenthesis of the fixed condition. Region and
			// district are compared by name (o.Name, r.Name), whereas GetDocExport compares codes.
			if(codeObl != "")
			{
				p[k++] = new OleDbParameter("@Obl", codeObl);
				strSQLBuilder.Append(" and o.Name=@Obl ");
			}
			
			if(codeRajon != "")
			{
				p[k++] = new OleDbParameter("@Rajon", codeRajon);
				strSQLBuilder.Append(" and r.Name=@Rajon ");
			}

			if(schoolID != 0)
			{
				p[k++] = new OleDbParameter("@SchoolID", schoolID);
				strSQLBuilder.Append(" and d.SchoolID=@SchoolID ");
			}

			if(dtFrom != "  .  .")
			{
				p[k++] = new OleDbParameter("@dtFrom", Convert.ToDateTime(dtFrom));
				strSQLBuilder.Append(" and d.DateIssue >=@dtFrom ");
			}

			if(dtTo != "  .  .")
			{
				// dtTo is the last possible filter, so k is not advanced after it.
				p[k] = new OleDbParameter("@dtTo", Convert.ToDateTime(dtTo));
				strSQLBuilder.Append(" and d.DateIssue <= @dtTo ");
			}

			// Runs the SELECT INTO that creates temp; the parameter array matches the order in
			// which the placeholders were appended.
			SqlHelper.ExecuteNonQuery(strSQLBuilder.ToString(), this.connectionString, CommandType.Text, p);
			
			strSQLBuilder.Remove(0,strSQLBuilder.Length);
			// The correlated subquery groups temp by type, series and number, keeps groups with
			// more than one row, and limits them to the outer row's series and number. Example:
			// two rows of type 5, series 'AB', number '123' both pass; a lone 'AB' '124' does not.
			// The ORDER BY puts duplicates next to each other.
			strSQLBuilder.Append(@"SELECT temp.DocumentID, temp.DocumentTypeID, temp.FirstName, temp.LastName, temp.FatherName, temp.YearBorn, temp.YearComplete, temp.SchoolID, temp.DateIssue, temp.Series, temp.DocNumber, temp.DateCreated, temp.DateEdited, temp.IDNumber, temp.IsHidden, temp.OblName, temp.RajonName, temp.Name, temp.YearFrom, temp.YearTo, temp.DocumentTypeName, temp.CuratorName 
 FROM  temp 
 WHERE (((temp.DocumentTypeID) In (SELECT [DocumentTypeID] FROM [temp] As Tmp GROUP BY [DocumentTypeID],[Series],[DocNumber] HAVING Count(*)>1 
 And [Series] = [temp].[Series] And [DocNumber] = [temp].[DocNumber] )))
 ORDER BY temp.DocumentTypeID, temp.Series, temp.DocNumber");

			// Needs no parameters, because the filters were already applied when temp was filled.
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQLBuilder.ToString(), this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				Document curDoc = GetDocumentFromReader(reader);
				lista.Add(curDoc);
			}

			reader.Close();


			strSQLBuilder.Remove(0,strSQLBuilder.Length);
			// Removes temp so the staged rows do not stay in the database between calls.
			strSQLBuilder.Append("drop table temp");
			SqlHelper.ExecuteNonQuery(strSQLBuilder.ToString(), this.connectionString, CommandType.Text);
			return lista;
		}

		/// <summary>
		/// Gets the doc export.
		/// </summary>
		/// <param name="codeObl">The code obl.</param>
		/// <param name="codeRajon">The code rajon.</param>
		/// <param name="schoolID">The school ID.</param>
		/// <param name="dtFrom">The dt from.</param>
		/// <param name="dtTo">The dt to.</param>
		/// <param name="dtPogonya">The dt pogonya.</param>
		/// <returns></returns>
		public List<Document> GetDocExport(string codeObl, string codeRajon,
			int schoolID, string dtFrom, string dtTo,
			string dtPogonya)
		{
			// Returns every document that matches the filters from a single joined query. Unlike
			// GetDocumentsExport there is no duplicate test, and hidden documents and placeholder
			// series are not excluded.
			List<Document> lista = new List<Document>();
			int q = 0;
			int k = 0;
			
			if(codeObl != "") q++;
			if(codeRajon != "") q++;
			if(schoolID != 0) q++;
			if(dtFrom != "  .  .") q++;
			if(dtTo != "  .  .") q++;
			
			OleDbParameter[] p = new OleDbParameter[q];

			StringBuilder strSQLBuilder = new StringBuilder();

			// dtPogonya is appended as raw SQL text after the fixed join conditions.
			strSQLBuilder.Append("SELECT d.*, o.Name as OblName, r.Name as RajonName, s.Name, s.YearFrom, s.YearTo, t.TypeName as DocumentTypeName, c.CuratorName" 
				+ " FROM tbl_Documents d, tbl_Schools s, tbl_DocumentTypes t, tbl_Soato o, "
				+ " tbl_Soato r, tbl_Curators c " 
				+ " WHERE (c.CuratorID=s.CuratorID) AND (s.SchoolID=d.SchoolID) AND (t.TypeID=d.DocumentTypeID) "
				+ "AND (o.Rajon='000' AND o.Obl=[s].[Obl]) AND (r.Obl=[s].[Obl] AND r.Rajon=[s].[Rajon]) " + dtPogonya + " ");



			// Region, district and school filters here compare codes on the school row (s.Obl,
			// s.Rajon, s.SchoolID).
			if(codeObl != "")
			{
				p[k++] = new OleDbParameter("@Obl", codeObl);
				strSQLBuilder.Append(" and s.Obl=@Obl ");
			}
			
			if(codeRajon != "")
			{
				p[k++] = new OleDbParameter("@Rajon", codeRajon);
				strSQLBuilder.Append(" and s.Rajon=@Rajon ");
			}

			if(schoolID != 0)
			{
				p[k++] = new OleDbParameter("@SchoolID", schoolID);
				strSQLBuilder.Append(" and s.SchoolID=@SchoolID ");
			}

			// A document is in range when its issue date is; a hidden document also counts when
			// its DateEdited is in range, so hiding a document inside the period brings it into
			// the export.
			if(dtFrom != "  .  .")
			{
				p[k++] = new OleDbParameter("@dtFrom", Convert.ToDateTime(dtFrom));
				strSQLBuilder.Append(" And ((d.DateIssue >=@dtFrom) Or (((d.IsHidden)=True) And (d.DateEdited >= @dtFrom))) ");
			}

			if(dtTo != "  .  .")
			{
				// Last slot, so k is not advanced, as in GetDocumentsExport.
				p[k] = new OleDbParameter("@dtTo", Convert.ToDateTime(dtTo));
				strSQLBuilder.Append(" And ((d.DateIssue <= @dtTo) Or (((d.IsHidden)=True) And (d.DateEdited<= @dtTo))) ");
			}

			
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQLBuilder.ToString(), this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				Document curDoc = GetDocumentFromReader(reader);
				lista.Add(curDoc);
			}

			reader.Close();
			return lista;
		}

		/// <summary>
		/// Gets the protocol for export.
		/// </summary>
		/// <param name="obl">The obl.</param>
		/// <param name="rajon">The rajon.</param>
		/// <param name="uvz">The uvz.</param>
		/// <param name="dtFrom">The dt from.</param>
		/// <param name="dtTo">The dt to.</param>
		/// <returns></returns>
		public Protocol GetProtocolForExport(string obl, string rajon, string uvz, string dtFrom, string dtTo, string dtPogonya)
		{
			// Counts documents grouped by education level, issue year and document type at one of
			// three depths. Level 1 is region only (uvz and rajon empty), level 2 adds the
			// district (rajon given), and level 3 goes down to the school (uvz given, with or
			// without rajon). The level picks the SELECT list, GROUP BY and ORDER BY, and tells
			// GetProtocolEntityFromReader which columns exist.
			Protocol protocol = new Protocol();
			protocol.lstProtocolEntities = new List<ProtocolEntity>();
			string strSQL;

			int level;

			if (uvz=="" && rajon=="")
			{ 
				// Each SELECT lists exactly the non-aggregated columns repeated in the matching
				// GROUP BY below; adding a column to one requires adding it to the other.
				strSQL = "SELECT  Count(*) AS Num, e.EducationLevelID, o.Obl, o.Name AS OblName, year(d.DateIssue) AS YearOut, d.DocumentTypeID, t.TypeName FROM tbl_Documents AS d, tbl_Schools AS s, tbl_DocumentTypes AS t, tbl_Soato AS o, tbl_Soato AS r, tbl_EducationLevels AS e ";
			}
			else if (uvz=="" && rajon!="")
			{
				strSQL = "SELECT  Count(*) AS Num, e.EducationLevelID, o.Obl, r.Rajon, o.Name AS OblName, r.Name AS RajonName, year(d.DateIssue) AS YearOut, d.DocumentTypeID, t.TypeName FROM tbl_Documents AS d, tbl_Schools AS s, tbl_DocumentTypes AS t, tbl_Soato AS o, tbl_Soato AS r, tbl_EducationLevels AS e ";
			}
			else
			{
				strSQL = "SELECT  Count(*) AS Num, e.EducationLevelID, o.Obl, r.Rajon, o.Name AS OblName, r.Name AS RajonName, d.SchoolID, year(d.DateIssue) AS YearOut, d.DocumentTypeID, s.Name, t.TypeName FROM tbl_Documents AS d, tbl_Schools AS s, tbl_DocumentTypes AS t, tbl_Soato AS o, tbl_Soato AS r, tbl_EducationLevels AS e ";
 
			}

			// Region, district and school filters go into HAVING over grouped columns and date
			// filters into WHERE. Their parameters are kept in separate lists so they can be
			// joined in the order the clauses appear in the text.
			string strHaving = "";
			string strWhere = "";
			List<OleDbParameter> havingParams = new List<OleDbParameter>();
			List<OleDbParameter> whereParams = new List<OleDbParameter>();

			// Example: obl '01' with rajon and uvz empty gives 'HAVING (o.Obl=@Obl) ' and one
			// HAVING parameter.
			if (obl!="")
			{
				if (strHaving=="") strHaving="HAVING ";
					else strHaving += " AND ";
				strHaving += @"(o.Obl=@Obl) ";
				havingParams.Add(new OleDbParameter("@Obl", obl));
			}

			if (rajon!="") 
			{
				if (strHaving == "") strHaving="HAVING ";
				else strHaving += " AND ";
				strHaving += @"(r.Rajon=@Rajon) ";
				havingParams.Add(new OleDbParameter("@Rajon", rajon));
			}
			
			if (uvz!="") 
			{
				if (strHaving=="") strHaving="HAVING ";
					else strHaving += " AND ";
				strHaving += @"(d.SchoolID=@SchoolID) ";
				// uvz must hold an integer; Convert.ToInt32 throws FormatException otherwise.
				havingParams.Add(new OleDbParameter("@SchoolID", Convert.ToInt32(uvz)));
			}

			// e is joined on a range: a document counts toward every education level whose
			// DocumentTypeFrom..DocumentTypeTo covers its type, so one document can add to several
			// level rows.
			strWhere = "WHERE (((o.Obl)=s.Obl) And ((r.Rajon)=s.Rajon) And ((t.TypeID) Between e.DocumentTypeFrom And e.DocumentTypeTo And (t.TypeID)=d.DocumentTypeID) And ((s.SchoolID)=d.SchoolID) And ((o.Rajon)='000') And ((r.Obl)=s.Obl)) ";

			// dtPogonya is added here as a whole condition after AND, unlike the export methods,
			// where the fragment brings its own connector.
			if (dtPogonya != "")
			{
				if (strWhere=="") strWhere = "WHERE ";
				else strWhere += " AND ";
				strWhere += dtPogonya;
			}


			// The date goes in as the raw input string and is formatted by the database. Each
			// placeholder gets its own parameter even with the same value because binding is by
			// position: two dates use four placeholders and so four parameters.
			if (dtFrom!="  .  .")
			{
				if (strWhere=="") strWhere = "WHERE ";
				else strWhere += " AND ";
				strWhere += @"((d.DateIssue>=Format(@dtFrom,'dd/mm/yyyy')) Or (((d.IsHidden)=True) And (d.DateEdited>=Format(@dtFromEdited,'dd/mm/yyyy'))))";
				whereParams.Add(new OleDbParameter("@dtFrom", dtFrom));
				whereParams.Add(new OleDbParameter("@dtFromEdited", dtFrom));
			}

			if (dtTo!="  .  .")
			{
				if (strWhere=="") strWhere = "WHERE ";
				else strWhere += " AND ";
				strWhere += @"((d.DateIssue<=Format(@dtTo,'dd/mm/yyyy')) Or (((d.IsHidden)=True) And (d.DateEdited<=Format(@dtToEdited,'dd/mm/yyyy'))))";
				whereParams.Add(new OleDbParameter("@dtTo", dtTo));
				whereParams.Add(new OleDbParameter("@dtToEdited", dtTo));
			}

			if (strWhere != "")
			{
				strSQL += strWhere;
			}


			if (uvz=="" && rajon=="")
			{
				strSQL = strSQL + " GROUP BY e.EducationLevelID, o.Obl, o.Name, year(d.DateIssue), d.DocumentTypeID, t.TypeName ";
				if (strHaving != "") strSQL += strHaving;
				strSQL += " Order By o.Obl, o.Name, year(d.DateIssue), d.DocumentTypeID";
				level=1;
			}
			else if (uvz=="" && rajon!="")
			{
				strSQL = strSQL + " GROUP BY e.EducationLevelID, o.Obl, r.Rajon, o.Name, r.Name, year(d.DateIssue), d.DocumentTypeID, t.TypeName ";
				if (strHaving != "") strSQL += strHaving;
				strSQL += " Order By o.Obl, r.Rajon, o.Name, r.Name, year(d.DateIssue), d.DocumentTypeID";
				level=2;
			}
			else 
			{
				strSQL = strSQL + " GROUP BY e.EducationLevelID, o.Obl, r.Rajon, o.Name, r.Name, d.SchoolID, year(d.DateIssue), d.DocumentTypeID, s.Name, t.TypeName ";
				if (strHaving != "") strSQL += strHaving;
				strSQL += " Order By o.Obl, r.Rajon, o.Name, r.Name, d.SchoolID, year(d.DateIssue), d.DocumentTypeID ";
				level=3;
			}

			// WHERE parameters must precede HAVING parameters because WHERE comes first in the SQL
			// text.
			whereParams.AddRange(havingParams);
			
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, whereParams.ToArray());
			// Num on each entity is its 1-based position in the result (1, 2, 3, ...), separate
			// from Quantity, the group's count.
			int iNum = 1;
			while(reader.Read())
			{
				ProtocolEntity curEntity = GetProtocolEntityFromReader(reader, level);
				curEntity.Num = iNum++;
				protocol.lstProtocolEntities.Add(curEntity);
			}
			reader.Close();

			return protocol;
		}


		/// <summary>
		/// Changes the school.
		/// </summary>
		/// <param name="OldSchoolID">The old school ID.</param>
		/// <param name="NewSchoolID">The new school ID.</param>
		/// <returns>returns quantity of records moved</returns>
		public int ChangeSchool(int OldSchoolID, int NewSchoolID)
		{
			// Moves all documents from OldSchoolID to NewSchoolID, then recounts NDoc for both
			// schools so NDoc matches their real document counts. @NewSchoolID comes first because
			// it appears first, in SET. Returns the rows moved: with 12 documents moved it returns
			// 12 and the old school's NDoc becomes 0.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@NewSchoolID", NewSchoolID);
			p[1] = new OleDbParameter("@OldSchoolID", OldSchoolID);
			String strSql = @"UPDATE tbl_Documents SET tbl_Documents.SchoolID = @NewSchoolID
WHERE (((tbl_Documents.SchoolID)=@OldSchoolID))";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			// Counts are taken after the move instead of being adjusted by iRet, so NDoc comes out
			// right even if it was off before.
			int NumNewDoc = (int)SqlHelper.ExecuteScalar("SELECT Count(*) FROM tbl_Documents WHERE SchoolID=" + NewSchoolID.ToString(), this.connectionString, CommandType.Text);
			int NumOldDoc = (int)SqlHelper.ExecuteScalar("SELECT Count(*) FROM tbl_Documents WHERE SchoolID=" + OldSchoolID.ToString(), this.connectionString, CommandType.Text);

			SqlHelper.ExecuteNonQuery("UPDATE tbl_Schools SET NDoc=" + NumNewDoc + " WHERE SchoolID=" + NewSchoolID.ToString(), this.connectionString, CommandType.Text);
			SqlHelper.ExecuteNonQuery("UPDATE tbl_Schools SET NDoc=" + NumOldDoc + " WHERE SchoolID=" + OldSchoolID.ToString(), this.connectionString, CommandType.Text); 

			return iRet;
		}

		/// <summary>
		/// Gets the list UVZ.
		/// </summary>
		/// <param name="obl">The obl.</param>
		/// <param name="rajon">The rajon.</param>
		/// <returns></returns>
		public List<School> GetListUVZ(string obl, string rajon)
		{
			// Reads plain tbl_Schools rows, optionally filtered by region and district code. obl
			// '' with rajon '3' gives ' where Rajon=@Rajon'; with both given it gives ' where
			// Obl=@Obl and Rajon=@Rajon'.
			List<School> listUVZ = new List<School>();
			string strSQL = @"SELECT * FROM tbl_Schools";
			List<OleDbParameter> p = new List<OleDbParameter>();
			if (obl != "")
			{
				strSQL = strSQL + " where Obl=@Obl";
				p.Add(new OleDbParameter("@Obl", obl));
			}
			if (rajon != "")
			{
				strSQL = strSQL + (obl != "" ? " and" : " where") + " Rajon=@Rajon";
				p.Add(new OleDbParameter("@Rajon", rajon));
			}
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p.ToArray());
			while(reader.Read())
			{
				School sc = GetSchoolEntityFromReader(reader);
				listUVZ.Add(sc);
			}
			return listUVZ;
		}

		/// <summary>
		/// Gets the school entity from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private School GetSchoolEntityFromReader(OleDbDataReader reader)
		{
			// Maps only columns of tbl_Schools itself, unlike GetSchoolFromReader, which also
			// needs joined names; SchoolID and NDoc are unboxed directly, so a NULL there throws.
			School school = new School();
			school.ID = (int)reader["SchoolID"];
			school.SchoolName = reader["Name"].ToString();
			school.YearFrom = reader["YearFrom"] != null ? reader["YearFrom"].ToString() : "";
			school.YearTo = reader["YearTo"] != null ? reader["YearTo"].ToString() : "";
			school.Obl = reader["Obl"].ToString();
			school.NDoc = (int)reader["NDoc"];
			school.Rajon = reader["Rajon"].ToString();
			return school;
		}

		/// <summary>
		/// Gets the protocol entity from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private ProtocolEntity GetProtocolEntityFromReader(OleDbDataReader reader, int level)
		{
			// level must match the query that produced the reader. Name is read only at level 3
			// and RajonName only at levels 2 and 3, because shallower SELECT lists lack them and
			// reading an absent column throws IndexOutOfRangeException.
			ProtocolEntity lvl = new ProtocolEntity();
			// Num here is Count(*) for the group, unboxed directly as int.
			lvl.Quantity = (int)reader["Num"];
			
			lvl.Year = reader["YearOut"].ToString();
			if (level==3)
			{
				lvl.SchoolName = reader["Name"].ToString();
			}
			lvl.Vid = reader["TypeName"].ToString();
			lvl.OblName = reader["OblName"].ToString();
			if (level>1)
			{
				lvl.RajonName = reader["RajonName"].ToString();
			}

			return lvl;
		}



		/// <summary>
		/// Gets the protocol.
		/// </summary>
		/// <param name="educationLevel">The education level.</param>
		/// <param name="obl">The obl.</param>
		/// <param name="rajon">The rajon.</param>
		/// <param name="uvz">The uvz.</param>
		/// <returns></returns>
		public Protocol GetProtocol(string educationLevel, string obl, string rajon, string uvz)
		{
			// Uses the same three-level grouping as GetProtocolForExport, but reads the v_Protocol
			// view and applies no date or dtPogonya filter; only region, district and school
			// filters apply, all in HAVING.
			Protocol protocol = new Protocol();
			protocol.lstProtocolEntities = new List<ProtocolEntity>();
			string strSQL;

			int level;

			if (uvz=="" && rajon=="")
			{ 
				strSQL = "SELECT Count(*) AS Num, v_Protocol.EducationLevelID, v_Protocol.Obl, v_Protocol.OblName, v_Protocol.YearOut, v_Protocol.DocumentTypeID, v_Protocol.TypeName FROM v_Protocol ";

			}
			else if (uvz=="" && rajon!="")
			{
				strSQL = "SELECT Count(*) AS Num, v_Protocol.EducationLevelID, v_Protocol.Obl, v_Protocol.Rajon, v_Protocol.OblName, v_Protocol.RajonName, v_Protocol.YearOut, v_Protocol.DocumentTypeID, v_Protocol.TypeName FROM v_Protocol ";
			}
			else
			{
				strSQL = "SELECT Count(*) AS Num, v_Protocol.EducationLevelID, v_Protocol.Obl, v_Protocol.Rajon, v_Protocol.OblName, v_Protocol.RajonName, v_Protocol.SchoolID, v_Protocol.YearOut, v_Protocol.DocumentTypeID, v_Protocol.Name, v_Protocol.TypeName FROM v_Protocol ";
			
			}

			string strHaving = "";
			string strWhere = "";
			// Only HAVING parameters exist here, added in the order their conditions are appended.
			List<OleDbParameter> p = new List<OleDbParameter>();

			if (obl!="")
			{
				if (strHaving=="") strHaving="HAVING ";
					else strHaving += " AND ";
					strHaving += @"(v_Protocol.Obl=@Obl) ";
				p.Add(new OleDbParameter("@Obl", obl));
			}

			if (rajon!="") 
			{
				if (strHaving == "") strHaving="HAVING ";
					else strHaving += " AND ";
					strHaving += @"(v_Protocol.Rajon=@Rajon) ";
				p.Add(new OleDbParameter("@Rajon", rajon));
			}
			
			if (uvz!="") 
			{
				if (strHaving=="") strHaving="HAVING ";
					else strHaving += " AND ";
					strHaving += @"(v_Protocol.SchoolID=@SchoolID) ";
				p.Add(new OleDbParameter("@SchoolID", Convert.ToInt32(uvz)));
			}

			if (strWhere != "")
			{
				strSQL = strSQL + strWhere;
			}


			if (uvz=="" && rajon=="")
			{
				strSQL = strSQL + " GROUP BY v_Protocol.EducationLevelID, v_Protocol.Obl, v_Protocol.OblName, v_Protocol.YearOut, v_Protocol.DocumentTypeID, v_Protocol.TypeName ";
				if (strHaving != "") strSQL += strHaving;
				strSQL += " Order By v_Protocol.Obl, v_Protocol.OblName, v_Protocol.YearOut, v_Protocol.DocumentTypeID";
				level=1;
			}
			else if (uvz=="" && rajon!="")
			{
				strSQL = strSQL + " GROUP BY v_Protocol.EducationLevelID, v_Protocol.Obl, v_Protocol.Rajon, v_Protocol.OblName, v_Protocol.RajonName, v_Protocol.YearOut, v_Protocol.DocumentTypeID, v_Protocol.TypeName ";
				if (strHaving != "") strSQL += strHaving;
				strSQL += " Order By v_Protocol.Obl, v_Protocol.Rajon, v_Protocol.OblName, v_Protocol.RajonName, v_Protocol.YearOut, v_Protocol.DocumentTypeID";
				level=2;
			}
			else 
			{
				strSQL = strSQL + " GROUP BY v_Protocol.EducationLevelID, v_Protocol.Obl, v_Protocol.Rajon, v_Protocol.OblName, v_Protocol.RajonName, v_Protocol.SchoolID, v_Protocol.YearOut, v_Protocol.DocumentTypeID, v_Protocol.Name, v_Protocol.TypeName ";
				if (strHaving != "") strSQL += strHaving;
				strSQL += " Order By v_Protocol.Obl, v_Protocol.Rajon, v_Protocol.OblName, v_Protocol.RajonName, v_Protocol.SchoolID, v_Protocol.YearOut, v_Protocol.DocumentTypeID ";
				level=3;
			}

			
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p.ToArray());
			int iNum = 1;
			while(reader.Read())
			{
				ProtocolEntity curEntity = GetProtocolEntityFromReader(reader, level);
				curEntity.Num = iNum++;
				protocol.lstProtocolEntities.Add(curEntity);
			}
			reader.Close();

			return protocol;
		}

		/// <summary>
		/// Determines whether [is documents exist] [the specified school ID].
		/// </summary>
		/// <param name="schoolID"> </param>
		/// <returns>
		/// <c>true</c> if [is documents exist] [the specified school ID]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsDocumentsExist(int schoolID)
		{
			// schoolID is an int, so appending it puts a plain number into the text; the count is
			// unboxed directly as int.
			string strSQL = "SELECT Count(*) as recCount FROM tbl_Documents WHERE SchoolID=" + schoolID;
			int IsDocumentExists = (int)SqlHelper.ExecuteScalar(strSQL, this.connectionString, CommandType.Text);
			if (IsDocumentExists>0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Schools from to.
		/// </summary>
		/// <param name="schoolID"> </param>
		/// <returns></returns>
		public string SchoolFromTo(int schoolID)
		{
			// The values are joined in SQL: YearFrom '1990' and YearTo '2000' give '1990_2000'.
			// When no school matches, ExecuteScalar returns null and so does this method.
			string strSQL = "SELECT (YearFrom + '_' + YearTo) as ret FROM tbl_Schools WHERE SchoolID=" + schoolID;
			string FromTo = (string)SqlHelper.ExecuteScalar(strSQL, this.connectionString, CommandType.Text);
			return FromTo;
		}



		/// <summary>
		/// Determines whether [is school exists] [the specified s].
		/// </summary>
		/// <param name="s">The s.</param>
		/// <returns>
		/// <c>true</c> if [is school exists] [the specified s]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsSchoolExists(School s)
		{
			// True when any school matches all seven fields exactly, the stored row of s itself
			// included; GetExistedSchoolID is the variant that leaves s out by ID.
			string strSQL = @"SELECT Count(*) from tbl_Schools where Name=@Name and YearFrom=@YearFrom and YearTo=@YearTo
				and ProprietyID=@ProprietyID and CuratorID=@CuratorID and Obl=@Obl and Rajon=@Rajon";
			OleDbParameter[] p = new OleDbParameter[7];
			p[0] = new OleDbParameter("@Name", s.SchoolName);
			p[1] = new OleDbParameter("@YearFrom", s.YearFrom);
			p[2] = new OleDbParameter("@YearTo", s.YearTo);
			p[3] = new OleDbParameter("@ProprietyID", s.ProprietyID);
			p[4] = new OleDbParameter("@CuratorID", s.CuratorID);
			p[5] = new OleDbParameter("@Obl", s.Obl);
			p[6] = new OleDbParameter("@Rajon", s.Rajon);

			Object obj = SqlHelper.ExecuteScalar(strSQL, this.connectionString, CommandType.Text, p);
			if (Convert.ToInt32(obj) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Looks for another school with the same seven fields but a different SchoolID, so an
		/// edited school does not match itself. Returns the first such ID, or 0 when ExecuteScalar
		/// gives null because nothing matched.
		/// </summary>
		public int GetExistedSchoolID(School s)
		{
			string strSQL = @"SELECT SchoolID from tbl_Schools where Name=@Name and YearFrom=@YearFrom and YearTo=@YearTo
				and ProprietyID=@ProprietyID and CuratorID=@CuratorID and Obl=@Obl and Rajon=@Rajon and SchoolID<>@SchoolID";
			OleDbParameter[] p = new OleDbParameter[8];
			p[0] = new OleDbParameter("@Name", s.SchoolName);
			p[1] = new OleDbParameter("@YearFrom", s.YearFrom);
			p[2] = new OleDbParameter("@YearTo", s.YearTo);
			p[3] = new OleDbParameter("@ProprietyID", s.ProprietyID);
			p[4] = new OleDbParameter("@CuratorID", s.CuratorID);
			p[5] = new OleDbParameter("@Obl", s.Obl);
			p[6] = new OleDbParameter("@Rajon", s.Rajon);
			p[7] = new OleDbParameter("@SchoolID", s.ID);

			Object obj = SqlHelper.ExecuteScalar(strSQL, this.connectionString, CommandType.Text, p);
			if (obj != null)
			{
				return Convert.ToInt32(obj);
			}
			return 0;
		}

		/// <summary>
		/// Returns all documents of one school, hidden ones included, together with the joined
		/// names that GetDocumentFromReader needs.
		/// </summary>
		public List<Document> GetDocuments(int schoolId)
		{
			List<Document> lista = new List<Document>();
			string strSQL = "SELECT d.*, c.CuratorName, o.Name as OblName, r.Name as RajonName, s.Name," +
				" s.YearFrom, s.YearTo, t.TypeName as DocumentTypeName FROM "+
				"tbl_Documents d, tbl_Curators c, tbl_Schools s, tbl_DocumentTypes t, tbl_Soato o,  tbl_Soato r "+
				@" WHERE (s.SchoolID=d.SchoolID) AND (t.TypeID=d.DocumentTypeID) AND (o.Rajon='000' AND o.Obl=[s].[Obl]) AND (s.CuratorID=[c].[CuratorID]) and (r.Obl=[s].[Obl] AND r.Rajon=[s].[Rajon]) and s.SchoolID="
				+ schoolId;
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				Document curDoc = GetDocumentFromReader(reader);
				lista.Add(curDoc);
			}
			reader.Close();
			return lista;
		}
		/// <summary>
		/// Gets the documents count.
		/// </summary>
		/// <returns></returns>
		public int GetDocumentsCount()
		{
			// Counts every row, hidden documents included.
			int iCount = (int)SqlHelper.ExecuteScalar("Select Count(*) from tbl_Documents", this.connectionString, CommandType.Text);
			return iCount;
		}

		/// <summary>
		/// Rebuilds NDoc for every school from its actual document count, with one count and one
		/// update per school while the outer reader is still open. A school with 4 documents gets
		/// NDoc 4; one with none gets 0.
		/// </summary>
		public void CalculateNumDocs()
		{
			string strSQL = "SELECT SchoolID FROM tbl_Schools";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			int CurDoc;
			while (reader.Read())
			{
				CurDoc = (int)SqlHelper.ExecuteScalar("SELECT Count(*) FROM tbl_Documents WHERE SchoolID=" + reader["SchoolID"].ToString(), this.connectionString, CommandType.Text);
				SqlHelper.ExecuteNonQuery("UPDATE tbl_Schools SET NDoc=" + CurDoc + " WHERE SchoolID=" + reader["SchoolID"].ToString(), this.connectionString, CommandType.Text);
			}
		}

		/// <summary>
		/// search documents by Series, DocType, DocNumber and IssueDate.
		/// </summary>
		/// <param name="ser">The ser.</param>
		/// <param name="docType">Type of the doc.</param>
		/// <param name="docNum">The doc num.</param>
		/// <param name="dtIssue">The dt issue.</param>
		/// <returns></returns>
		public List<Document> GetDocuments(string ser, int docType, string docNum, string dtIssue)
		{
			// Searches visible documents that have real series and numbers. The series is always a
			// filter; type and number are filters only when non-zero and non-empty; the issue date
			// only picks one of three periods.
			List<Document> lista = new List<Document>();

			int q = 0;
			int k = 0;
			
			// q starts at 1 for the series parameter, which is always present, so the array holds
			// 1 to 3 entries.
			q++;
			if (docType != 0) q++;
			if (docNum != "") q++;
			
			OleDbParameter[] p = new OleDbParameter[q];

			StringBuilder strSQLBuilder = new StringBuilder();

			strSQLBuilder.Append("SELECT d.*, o.Name as OblName, r.Name as RajonName, s.Name, s.YearFrom, s.YearTo, t.TypeName as DocumentTypeName, c.CuratorName " 
				+ "FROM tbl_Curators c, tbl_Documents d, tbl_Schools s, tbl_DocumentTypes t, tbl_Soato o, " 
				+ "tbl_Soato r WHERE (c.CuratorID=s.CuratorID) "
				+ "AND (s.SchoolID=d.SchoolID) AND (t.TypeID=d.DocumentTypeID) AND (o.Rajon='000' AND o.Obl=[s].[Obl]) "
				+ "AND (r.Obl=[s].[Obl] AND r.Rajon=[s].[Rajon]) "
				+ "AND ((d.Series)<>'--' And (d.Series)<>'-' And (d.Series)<>'') "
				+ "And ((d.DocNumber)<>'0000000' And (d.DocNumber)<>'000000') And ((d.IsHidden)<>True) ");

			p[k++] = new OleDbParameter("@ser", ser);
			strSQLBuilder.Append(" and (d.Series=@ser) ");

			if (docType != 0)
			{
				p[k++] = new OleDbParameter("@docType", docType);
				strSQLBuilder.Append(" and (d.DocumentTypeID=@docType) ");
			}

			if (docNum != "")
			{
				p[k++] = new OleDbParameter("@docNum", docNum);
				strSQLBuilder.Append(" and (d.DocNumber=@docNum) ");
			}

			// The date is not compared itself; only its year picks a period, and exactly one of
			// the three tests fires. Example: a date in 1994 adds DateIssue after 31 Dec 1991 and
			// before 1 Jan 1996. Access # literals are month/day/year.
			DateTime dt;
			if (dtIssue != "")
			{
				// Parsed with the current culture; text it cannot read throws FormatException.
				dt = Convert.ToDateTime(dtIssue);

				if(dt.Year < 1992)
				{
					strSQLBuilder.Append(" AND ((d.DateIssue)<#1/1/1992#) ");
				}
				if(dt.Year >= 1992 && dt.Year <= 1995)
				{
					strSQLBuilder.Append(" AND ((d.DateIssue)>#12/31/1991# And (d.DateIssue)<#1/1/1996#) ");
				}
				if(dt.Year > 1995)
				{
					strSQLBuilder.Append(" AND ((d.DateIssue)>#12/31/1995#) ");
				}
			}

			
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQLBuilder.ToString(), this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				Document curDoc = GetDocumentFromReader(reader);
				lista.Add(curDoc);
			}

			reader.Close();
			return lista;
		}

		/// <summary>
		/// Here dtPogonya is a table name, not a condition. The method runs the same duplicate
		/// search as GetDocumentsExport against that table, which needs the listed columns, i.e.
		/// the shape of the temp table built there. Example: 'X' yields 'SELECT X.DocumentID, ...
		/// FROM X WHERE ...'.
		/// </summary>
		public List<Document> GetDocuments(string dtPogonya)
		{
			List<Document> lista = new List<Document>();

			StringBuilder strSQLBuilder = new StringBuilder();

			strSQLBuilder.Append("SELECT ");
			strSQLBuilder.Append(dtPogonya + ".DocumentID, ");
			strSQLBuilder.Append(dtPogonya + ".DocumentTypeID, ");
			strSQLBuilder.Append(dtPogonya + ".FirstName, ");
			strSQLBuilder.Append(dtPogonya + ".LastName, ");
			strSQLBuilder.Append(dtPogonya + ".FatherName, ");
			strSQLBuilder.Append(dtPogonya + ".YearBorn, ");
			strSQLBuilder.Append(dtPogonya + ".YearComplete, ");
			strSQLBuilder.Append(dtPogonya + ".SchoolID, ");
			strSQLBuilder.Append(dtPogonya + ".DateIssue, ");
			strSQLBuilder.Append(dtPogonya + ".Series, ");
			strSQLBuilder.Append(dtPogonya + ".DocNumber, ");
			strSQLBuilder.Append(dtPogonya + ".DateCreated, ");
			strSQLBuilder.Append(dtPogonya + ".DateEdited, ");
			strSQLBuilder.Append(dtPogonya + ".IDNumber, ");
			strSQLBuilder.Append(dtPogonya + ".IsHidden, ");
			strSQLBuilder.Append(dtPogonya + ".OblName, ");
			strSQLBuilder.Append(dtPogonya + ".RajonName, ");
			strSQLBuilder.Append(dtPogonya + ".Name, ");
			strSQLBuilder.Append(dtPogonya + ".YearFrom, ");
			strSQLBuilder.Append(dtPogonya + ".YearTo, ");
			strSQLBuilder.Append(dtPogonya + ".DocumentTypeName, ");
			strSQLBuilder.Append(dtPogonya + ".CuratorName  FROM  ");
			strSQLBuilder.Append(dtPogonya + "  WHERE (((" + dtPogonya + ".DocumentTypeID) In (SELECT [DocumentTypeID] FROM [" + dtPogonya + "] As Tmp GROUP BY [DocumentTypeID],[Series],[DocNumber] HAVING Count(*)>1 ");
			strSQLBuilder.Append(" And [Series] = [" + dtPogonya + "].[Series] And [DocNumber] = [" + dtPogonya + "].[DocNumber] )))  ORDER BY " + dtPogonya + ".DocumentTypeID, " + dtPogonya + ".Series, " + dtPogonya + ".DocNumber");


			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQLBuilder.ToString(), this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				Document curDoc = GetDocumentFromReader(reader);
				lista.Add(curDoc);
			}

			reader.Close();

			return lista;

		}

		/// <summary>
		/// Gets the documents.
		/// </summary>
		/// <returns></returns>
		public List<Document> GetDocuments()
		{
			// Every document with its joined names and no filter. All joins are inner comma joins,
			// so a document whose school, type, curator or SOATO row is absent drops out.
			List<Document> lista = new List<Document>();
			string strSQL = "SELECT d.*, o.Name as OblName, r.Name as RajonName, s.Name, s.YearFrom, s.YearTo, t.TypeName as DocumentTypeName, c.CuratorName FROM "+
				"tbl_Curators c, tbl_Documents d, tbl_Schools s, tbl_DocumentTypes t, tbl_Soato o,  tbl_Soato r "+
				@" WHERE (c.CuratorID=s.CuratorID) AND (s.SchoolID=d.SchoolID) AND (t.TypeID=d.DocumentTypeID) AND (o.Rajon='000' AND o.Obl=[s].[Obl]) AND (r.Obl=[s].[Obl] AND r.Rajon=[s].[Rajon]) ";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				Document curDoc = GetDocumentFromReader(reader);
				lista.Add(curDoc);
			}
			return lista;
		}

		/// <summary>
		/// Gets the document from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private Document GetDocumentFromReader(OleDbDataReader reader)
		{
			// Needs the aliased DocumentTypeName, OblName, RajonName and CuratorName and the
			// school's Name, so only the joined document queries can feed it. Dates are kept as
			// text in the form ToString gives under the current culture.
			Document curDoc = new Document();
			curDoc.DocumentID = (int)reader["DocumentID"];
			curDoc.DocumentTypeID = (int)reader["DocumentTypeID"];
			curDoc.DocumentTypeName = reader["DocumentTypeName"].ToString();
			curDoc.DateCreated = reader["DateCreated"].ToString();
			curDoc.DateEdited = reader["DateEdited"].ToString();
			curDoc.DateIssue = reader["DateIssue"].ToString();
			curDoc.DocNumber = reader["DocNumber"].ToString();
			curDoc.FatherName = reader["FatherName"].ToString();
			curDoc.FirstName = reader["FirstName"].ToString();
			curDoc.LastName = reader["LastName"].ToString();
			curDoc.SchoolName = reader["Name"].ToString();
			curDoc.Series = reader["Series"].ToString();
			curDoc.YearBorn = reader["YearBorn"].ToString();
			curDoc.YearComplete = reader["YearComplete"].ToString();
			curDoc.YearFrom = reader["YearFrom"] != null ? reader["YearFrom"].ToString() : "";
			curDoc.YearTo = reader["YearTo"] != null ? reader["YearTo"].ToString() : "";
			curDoc.SchoolID = (int)reader["SchoolID"];
			// Keeps the school as read, separate from SchoolID, which a caller may change
			// afterwards.
			curDoc.SchoolID_Original = (int)reader["SchoolID"];
			curDoc.OblName = reader["OblName"].ToString();
			curDoc.RajonName = reader["RajonName"].ToString();
			curDoc.IdNumber = reader["IDNumber"] != null ? reader["IDNumber"].ToString() : "";  
			curDoc.CuratorName = reader["CuratorName"].ToString();
			// Convert.ToBoolean takes the provider's boolean value; DBNull would throw
			// InvalidCastException.
			curDoc.IsHidden = Convert.ToBoolean(reader["IsHidden"]);
			return curDoc;
		}

		/// <summary>
		/// Gets the schools by year.
		/// </summary>
		/// <param name="year">The year.</param>
		/// <returns></returns>
		public List<School> GetSchoolsByYear(String year)
		{
			// Returns schools open in the given year: YearFrom at or before it, and YearTo at or
			// after it, with an empty YearTo read as '99999'. The comparisons are on text and
			// order correctly only for values of equal length. Example: year '2005', YearFrom
			// '1990', YearTo '' gives '99999' >= '2005', so the school is included.
			List<School> lista = new List<School>();
			string strSQL = "SELECT s.*, c.CuratorName, c.CuratorShortName" 
				+ ", t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName FROM "
				+ " tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "
				+ " tbl_Soato r"
				+ " WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) "
				+ " AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon])) and (@Year" 
				+ " >=s.YearFrom and IIf([s].[YearTo]='','99999',[s].[YearTo])>=@YearTo)";
			// The year is supplied twice because each placeholder needs its own positional
			// parameter.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@Year", year);
			p[1] = new OleDbParameter("@YearTo", year);
			
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the schools not by year.
		/// </summary>
		/// <returns></returns>
		public List<School> GetSchoolsNotByYear()
		{
			// All schools with joined lookup names and no year filter.
			List<School> lista = new List<School>();
			string strSQL = "SELECT s.*, c.CuratorName, c.CuratorShortName" 
				+ ", t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName FROM "
				+ " tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "
				+ " tbl_Soato r"
				+ @" WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon])) ";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the schools.
		/// </summary>
		/// <returns></returns>
		public List<School> GetSchools()
		{
			// All schools with the curator, type, ownership and SOATO names that
			// GetSchoolFromReader needs.
			List<School> lista = new List<School>();
			string strSQL = "SELECT s.*, c.CuratorName, c.CuratorShortName" 
				+ ", t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName FROM "
				+ " tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "
				+ " tbl_Soato r"
				+ @" WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon])) ";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			reader.Close();
			return lista;
		}

		/// <summary>
		/// Gets the schools by edu level.
		/// </summary>
		/// <param name="educationLevel">The education level.</param>
		/// <returns></returns>
		public List<School> GetSchoolsByEduLevelAndYear(int educationLevel, string year)
		{
			// Schools whose type has the given EducationLevel or none at all, then limited to
			// those open in year, using the same test as GetSchoolsByYear. A NULL level is the
			// case GetSchoolFromReader maps to EducationLevelParam.All. educationLevel is an int
			// inserted as text.
			List<School> lista = new List<School>();
			string strSQL = "SELECT s.*, c.CuratorName, c.CuratorShortName" +
				", t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName  FROM "+
				"tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "+
				"tbl_Soato r "+
				@"WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon])) AND 
				 (( t.EducationLevel=" + educationLevel + @") OR 
				 (t.EducationLevel  Is Null )) AND (@Year >=s.YearFrom and IIf([s].[YearTo]='','99999',[s].[YearTo])>=@YearTo)";
			// Same value twice, one per positional placeholder.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@Year", year);
			p[1] = new OleDbParameter("@YearTo", year);
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}


		/// <summary>
		/// Gets the schools by edu level.
		/// </summary>
		/// <param name="educationLevel">The education level.</param>
		/// <returns></returns>
		public List<School> GetSchoolsByEduLevel(int educationLevel)
		{
			// Same level test as GetSchoolsByEduLevelAndYear without the year limit; a type with
			// NULL EducationLevel matches every level.
			List<School> lista = new List<School>();
			string strSQL = "SELECT s.*, c.CuratorName, c.CuratorShortName" +
				", t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName  FROM "+
				"tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "+
				"tbl_Soato r "+
				@"WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon])) AND 
				 (( t.EducationLevel=" + educationLevel + @") OR 
				 (t.EducationLevel  Is Null ))";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the school.
		/// </summary>
		/// <param name="schoolId">The school id.</param>
		/// <returns></returns>
		public School GetSchool(string schoolId)
		{
			// schoolId is text converted to int before binding, and non-numeric text throws
			// FormatException. Returns null when no school matches the ID together with its joins;
			// if several rows come back, the last one is kept.
			string strSQL = "SELECT s.*, c.CuratorShortName, c.CuratorName, t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName FROM "+
				"tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "+
				"tbl_Soato r "+
				@"WHERE ((((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon]))) and " +
				" s.SchoolID=@SchoolID";
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@SchoolID", Convert.ToInt32(schoolId));

			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p);
			School curSchool = null;
			while(reader.Read())
			{
				curSchool = GetSchoolFromReader(reader);
			}
			reader.Close();
			return curSchool;
		}

		/// <summary>
		/// Gets the schools.
		/// </summary>
		/// <param name="obl">The obl.</param>
		/// <param name="rajon">The rajon.</param>
		/// <returns></returns>
		public List<School> GetSchools(string obl, string rajon)
		{
			// Both codes are always applied and compared exactly against the district row r; there
			// is no value that means 'any'.
			List<School> lista = new List<School>();
			string strSQL = "SELECT s.*, c.CuratorShortName, c.CuratorName, t.EducationLevel, t.TypeName, p.ProprietyName, o.Name as OblName, r.Name as RajonName FROM "+
				"tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o, "+
				"tbl_Soato r "+
				@"WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon])) and " +
				" ((r.Obl)=@Obl) and ((r.Rajon)=@Rajon)"; 
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@Obl", obl);
			p[1] = new OleDbParameter("@Rajon", rajon);
			
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the schools for export.
		/// </summary>
		/// <param name="codeObl">The code obl.</param>
		/// <param name="codeRajon">The code rajon.</param>
		/// <param name="schoolID">The school ID.</param>
		/// <param name="dtFrom">The dt from.</param>
		/// <param name="dtTo">The dt to.</param>
		/// <param name="dtPogonya">The dt pogonya.</param>
		/// <returns></returns>
		public List<School> GetSchoolsExport(string codeObl, string codeRajon,
			int schoolID, string dtFrom, string dtTo,
			string dtPogonya)
		{
			// Returns the schools that own at least one document passing the same filters as
			// GetDocExport. The filters are appended inside the IN subquery before its GROUP BY,
			// and the outer query repeats the joins to add the lookup names.
			List<School> lista = new List<School>();
			int q = 0;
			int k = 0;

			if(codeObl != "") q++;
			if(codeRajon != "") q++;
			if(schoolID != 0) q++;
			if(dtFrom != "  .  .") q++;
			if(dtTo != "  .  .") q++;

			OleDbParameter[] p = new OleDbParameter[q];

			StringBuilder strSQLBuilder = new StringBuilder();

			// dtPogonya is raw SQL text inside the subquery, after its join conditions.
			strSQLBuilder.Append("SELECT s.*, c.CuratorShortName, c.CuratorName, t.TypeName, t.EducationLevel, p.ProprietyName, o.Name as OblName, r.Name as RajonName "
				+ "FROM tbl_Schools s, tbl_Curators c, tbl_Proprieties p, tbl_SchoolTypes t, tbl_Soato o,  tbl_Soato r "
				+ "WHERE (((s.SchoolID) in (SELECT s.SchoolID "
				+ "FROM tbl_Documents AS d, tbl_Schools AS s, tbl_Curators AS c, tbl_Proprieties AS p, tbl_SchoolTypes AS t, tbl_Soato AS o, tbl_Soato AS r "
				+ "WHERE (((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((d.SchoolID)=[s].[SchoolID]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) "
				+ "AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon]) " + dtPogonya + ") ");

			if(codeObl != "")
			{
				p[k++] = new OleDbParameter("@Obl", codeObl);
				strSQLBuilder.Append(" and s.Obl=@Obl ");
			}
			
			if(codeRajon != "")
			{
				p[k++] = new OleDbParameter("@Rajon", codeRajon);
				strSQLBuilder.Append(" and s.Rajon=@Rajon ");
			}

			if(schoolID != 0)
			{
				p[k++] = new OleDbParameter("@SchoolID", schoolID);
				strSQLBuilder.Append(" and s.SchoolID=@SchoolID ");
			}

			if(dtFrom != "  .  .")
			{
				p[k++] = new OleDbParameter("@dtFrom", Convert.ToDateTime(dtFrom));
				strSQLBuilder.Append(" And ((d.DateIssue >=@dtFrom) Or (((d.IsHidden)=True) And (d.DateEdited >= @dtFrom))) ");
			}

			if(dtTo != "  .  .")
			{
				p[k] = new OleDbParameter("@dtTo", Convert.ToDateTime(dtTo));
				strSQLBuilder.Append(" And ((d.DateIssue <= @dtTo) Or (((d.IsHidden)=True) And (d.DateEdited<= @dtTo))) ");
			}

			// GROUP BY s.SchoolID makes the subquery yield each school once; the text then closes
			// the subquery and repeats the outer join conditions.
			strSQLBuilder.Append("GROUP BY s.SchoolID)) AND ((o.Rajon)='000') AND ((o.Obl)=[s].[Obl]) AND ((s.TypeID)=[t].[TypeID]) AND ((s.ProprietyID)=[p].[ProprietyID]) AND ((s.CuratorID)=[c].[CuratorID]) AND ((r.Obl)=[s].[Obl]) AND ((r.Rajon)=[s].[Rajon]))");

			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQLBuilder.ToString(), this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				School curSchool = GetSchoolFromReader(reader);
				lista.Add(curSchool);
			}
			reader.Close();
			return lista;
		}

		/// <summary>
		/// Gets the school from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private School GetSchoolFromReader(OleDbDataReader reader)
		{
			// Needs every tbl_Schools column plus EducationLevel, TypeName, ProprietyName,
			// CuratorName, OblName and RajonName, so only the joined school queries can feed it.
			School curSchool = new School();
			curSchool.ID = (int)reader["SchoolID"];
			curSchool.ID_Original = (int)reader["SchoolID"];
			curSchool.TypeId = (int)reader["TypeID"];
			// A NULL EducationLevel on the school type becomes EducationLevelParam.All; any other
			// value is unboxed into the enum.
			curSchool.EducationLevelType = (reader["EducationLevel"] is DBNull ? EducationLevelParam.All: (EducationLevelParam)reader["EducationLevel"]);
			curSchool.SchoolName = reader["Name"].ToString();
			// DBNull is not null, so this check passes and DBNull.ToString returns an empty
			// string; a NULL year thus becomes ''.
			curSchool.YearFrom = reader["YearFrom"] != null ? reader["YearFrom"].ToString() : "";
			curSchool.YearTo = reader["YearTo"] != null ? reader["YearTo"].ToString() : "";
			curSchool.ProprietyID = (int)reader["ProprietyID"];
			curSchool.CuratorID = (int)reader["CuratorID"];
			curSchool.Locality = reader["Locality"].ToString();
			curSchool.Obl = reader["Obl"].ToString();
			curSchool.NDoc = (int)reader["NDoc"];
			curSchool.Rajon = reader["Rajon"].ToString();
			curSchool.Address = reader["Address"].ToString();
			curSchool.Phone = reader["Phone"].ToString();
			curSchool.OblName = reader["OblName"].ToString();
			curSchool.RajonName = reader["RajonName"].ToString();
			curSchool.ProprietyName = reader["ProprietyName"].ToString();
			curSchool.TypeName = reader["TypeName"].ToString();
			curSchool.CuratorName = reader["CuratorName"].ToString();
			return curSchool;
		}

		/// <summary>
		/// Gets the school types.
		/// </summary>
		/// <returns></returns>
		public List<SchoolType> GetSchoolTypes()
		{
			// Each tbl_SchoolTypes row goes through GetSchoolTypeFromReader, in provider order.
			List<SchoolType> lista = new List<SchoolType>();
			string strSQL = "SELECT * FROM tbl_SchoolTypes";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				SchoolType curSchool = GetSchoolTypeFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the school type from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private SchoolType GetSchoolTypeFromReader(OleDbDataReader reader)
		{
			SchoolType curSchool = new SchoolType();
			curSchool.TypeID = (int)reader["TypeID"];
			curSchool.TypeName = reader["TypeName"].ToString();
			// TypeID_Original is the WHERE key for UpdateSchoolType, so TypeID itself can be
			// edited.
			curSchool.TypeID_Original = (int)reader["TypeID"];
			curSchool.EducationLevelType = (reader["EducationLevel"] is DBNull ? EducationLevelParam.All: (EducationLevelParam)reader["EducationLevel"]);
			return curSchool;
		}


		#region Propriety Types
		/// <summary>
		/// Gets the propriety types.
		/// </summary>
		/// <returns></returns>
		public List<ProprietyType> GetProprietyTypes()
		{
			// Each tbl_Proprieties row goes through GetProprietyTypeFromReader.
			List<ProprietyType> lista = new List<ProprietyType>();
			string strSQL = "SELECT * FROM tbl_Proprieties";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				ProprietyType curSchool = GetProprietyTypeFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the propriety type from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private ProprietyType GetProprietyTypeFromReader(OleDbDataReader reader)
		{
			ProprietyType curSchool = new ProprietyType();
			curSchool.ProprietyID = (int)reader["ProprietyID"];
			curSchool.ProprietyName = reader["ProprietyName"].ToString();
			// ProprietyID_Original is the key UpdateProprietyType searches by.
			curSchool.ProprietyID_Original = (int)reader["ProprietyID"];
			return curSchool;
		}
		#endregion

		#region Curator Types
		/// <summary>
		/// Gets the curator types.
		/// </summary>
		/// <returns></returns>
		public List<CuratorType> GetCuratorTypes()
		{
			List<CuratorType> lista = new List<CuratorType>();
			// Each row is mapped by GetCuratorTypeFromReader, further down.
			string strSQL = "SELECT * FROM tbl_Curators";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				CuratorType curSchool = GetCuratorTypeFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}

		/// <summary>
		/// Gets the curator types without.
		/// </summary>
		/// <param name="typeId">The type id.</param>
		/// <returns></returns>
		public List<CuratorType> GetCuratorTypesWithout(int typeId)
		{
			List<CuratorType> lista = new List<CuratorType>();
			// Every curator except the one whose CuratorID equals typeId; typeId is an int
			// appended as text.
			string strSQL = "SELECT * FROM tbl_Curators where CuratorID <> " + typeId;
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				CuratorType curSchool = GetCuratorTypeFromReader(reader);
				lista.Add(curSchool);
			}
			return lista;
		}
		#endregion

		#region Document Types
		/// <summary>
		/// Gets the document types.
		/// </summary>
		/// <returns></returns>
		public List<DocumentType> GetDocumentTypes()
		{
			List<DocumentType> lista = new List<DocumentType>();
			// Each tbl_DocumentTypes row goes through GetDocumentTypeFromReader.
			string strSQL = "SELECT * FROM tbl_DocumentTypes";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				DocumentType curType = GetDocumentTypeFromReader(reader);
				lista.Add(curType);
			}
			return lista;
		}

		/// <summary>
		/// Gets the document type from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private DocumentType GetDocumentTypeFromReader(OleDbDataReader reader)
		{
			DocumentType curType = new DocumentType();
			curType.DocTypeID = (int)reader["TypeID"];
			curType.DocTypeName = reader["TypeName"].ToString();
			// Keeps the key as read, next to DocTypeID, in the *_Original pattern.
			curType.DocTypeID_original = (int)reader["TypeID"];
			return curType;
		}
		#endregion

		/// <summary>
		/// Gets the curator type from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private CuratorType GetCuratorTypeFromReader(OleDbDataReader reader)
		{
			CuratorType curSchool = new CuratorType();
			curSchool.CuratorID = (int)reader["CuratorID"];
			curSchool.CuratorName = reader["CuratorName"].ToString();
			curSchool.CuratorShortName = reader["CuratorShortName"].ToString();
			// CuratorID_original is the key UpdateCuratorType searches by, so CuratorID can be
			// edited.
			curSchool.CuratorID_original = (int)reader["CuratorID"];
			return curSchool;
		}



		/// <summary>
		/// Gets the obls.
		/// </summary>
		/// <returns></returns>
		public List<OblRajon> GetObls()
		{
			List<OblRajon> lista = new List<OblRajon>();
			// Region-level SOATO rows are those with Rajon '000', the same marker the joins use
			// for alias o.
			string strSQL = "SELECT * FROM tbl_SOATO WHERE Rajon='000' ";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				OblRajon curOblRajon = GetOblFromReader(reader);
				lista.Add(curOblRajon);
			}
			return lista;
		}

		/// <summary>
		/// Gets the rajons.
		/// </summary>
		/// <param name="obl">The obl.</param>
		/// <returns></returns>
		public List<OblRajon> GetRajons(string obl)
		{
			List<OblRajon> lista = new List<OblRajon>();
			// A self-join attaches the region's name (s1, Rajon '000') to each district of obl,
			// and s.Rajon <> '000' leaves out the region's own row. The WHERE on s1 makes the LEFT
			// JOIN act as an inner join, so districts without a region row are not returned.
			string strSQL = "SELECT s.Obl, s.Rajon, s.Name AS rajonName, s1.Name as oblName, s.Name FROM tbl_SOATO s LEFT JOIN tbl_SOATO AS s1 ON s.Obl = s1.Obl WHERE s1.Rajon='000' AND s.Obl=@Obl and s.Rajon <> '000'";
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@Obl", obl);
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text, p);
			while(reader.Read())
			{
				OblRajon curOblRajon = GetOblRajonFromReader(reader);
				lista.Add(curOblRajon);
			}
			return lista;
		}

		/// <summary>
		/// Gets the rajons.
		/// </summary>
		/// <returns></returns>
		public List<OblRajon> GetOblRajons()
		{
			List<OblRajon> lista = new List<OblRajon>();
			// Same join for all regions without excluding '000', so each region row is also
			// returned, paired with itself.
			string strSQL = "SELECT s.Obl, s.Rajon, s.Name AS rajonName, s1.Name as oblName, s.Name FROM tbl_SOATO s LEFT JOIN tbl_SOATO AS s1 ON s.Obl = s1.Obl WHERE s1.Rajon='000'";
			OleDbDataReader reader = SqlHelper.ExecuteReader(strSQL, this.connectionString, CommandType.Text);
			while(reader.Read())
			{
				OblRajon curOblRajon = GetOblRajonFromReader(reader);
				lista.Add(curOblRajon);
			}
			return lista;
		}

		/// <summary>
		/// Gets the obl from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private OblRajon GetOblFromReader(OleDbDataReader reader)
		{
			OblRajon curOblRajon = new OblRajon();
			curOblRajon.Obl = reader["Obl"].ToString();
			curOblRajon.Rajon = reader["Rajon"].ToString();
			curOblRajon.Name = reader["Name"].ToString();
			return curOblRajon;
		}

		/// <summary>
		/// Gets the obl rajon from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		private OblRajon GetOblRajonFromReader(OleDbDataReader reader)
		{
			OblRajon curOblRajon = new OblRajon();
			curOblRajon.Obl = reader["Obl"].ToString();
			curOblRajon.Rajon = reader["Rajon"].ToString();
			curOblRajon.Name = reader["Name"].ToString();
			// Joins both names with a space: region 'North' and district 'Lake' give 'North Lake';
			// a region row gives its own name twice.
			curOblRajon.ORN = reader["oblName"].ToString() + " " + reader["rajonName"].ToString();
			return curOblRajon;
		}
		#region Update Section
		/// <summary>
		/// Updates the document.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int UpdateDocument(Document doc)
		{
			// Parameters follow the placeholder order: the twelve SET values first, then
			// DocumentID for WHERE. IsHidden is not changed here; UpdateHiddenField handles it.
			OleDbParameter[] p = new OleDbParameter[13];
			p[0] = new OleDbParameter("@DocumentTypeID", doc.DocumentTypeID);
			p[1] = new OleDbParameter("@FirstName", doc.FirstName);
			p[2] = new OleDbParameter("@LastName", doc.LastName);
			p[3] = new OleDbParameter("@FatherName", doc.FatherName);
			p[4] = new OleDbParameter("@YearBorn", doc.YearBorn);
			p[5] = new OleDbParameter("@YearComplete", doc.YearComplete);
			p[6] = new OleDbParameter("@SchoolID", doc.SchoolID);
			// DateIssue text is parsed with the current culture; unreadable text throws before
			// anything runs.
			p[7] = new OleDbParameter("@DateIssue", Convert.ToDateTime(doc.DateIssue));
			p[8] = new OleDbParameter("@Series", doc.Series);
			p[9] = new OleDbParameter("@DocNumber", doc.DocNumber);
			// Going through the short date string drops the time, so today is stored at midnight.
			p[10] = new OleDbParameter("@DateEdited", Convert.ToDateTime(DateTime.Now.ToShortDateString()));
			p[11] = new OleDbParameter("@IDNumber", doc.IdNumber);
			p[12] = new OleDbParameter("@DocumentID", doc.DocumentID);
			
			String strSql = @"UPDATE tbl_Documents 
 SET DocumentTypeID=@DocumentTypeID, FirstName=@FirstName, LastName=@LastName, FatherName=@FatherName, 
 YearBorn=@YearBorn, YearComplete=@YearComplete, SchoolID=@SchoolID, DateIssue=@DateIssue, Series=@Series, DocNumber=@DocNumber, DateEdited=@DateEdited, IDNumber=@IDNumber 
 WHERE DocumentID=@DocumentID";

			// The number of rows updated, 0 when DocumentID does not exist.
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Changes visibility and stamps DateEdited with today. That stamp is what lets
		/// GetDocExport, GetSchoolsExport and GetProtocolForExport include a hidden document by its
		/// edit date.
		/// </summary>
		public void UpdateHiddenField(int id, bool isHidden)
		{
			OleDbParameter[] p = new OleDbParameter[3];
			p[0] = new OleDbParameter("@IsHidden", isHidden);
			p[1] = new OleDbParameter("@DateEdited", Convert.ToDateTime(DateTime.Now.ToShortDateString()));
			p[2] = new OleDbParameter("@DocumentID", id);
			
			String strSql = @"UPDATE tbl_Documents 
 SET IsHidden=@IsHidden, DateEdited=@DateEdited 
 WHERE DocumentID=@DocumentID";

			SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);
		}
		/// <summary>
		/// Updates the school.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int UpdateSchool(School doc)
		{
			// Rewrites every editable column by SchoolID, with SchoolID last as the last
			// placeholder. NDoc is left alone; ChangeSchool and CalculateNumDocs maintain it.
			OleDbParameter[] p = new OleDbParameter[12];
			p[0] = new OleDbParameter("@TypeID", doc.TypeId);
			p[1] = new OleDbParameter("@Name", doc.SchoolName);
			p[2] = new OleDbParameter("@YearFrom", doc.YearFrom);
			p[3] = new OleDbParameter("@YearTo", doc.YearTo);
			p[4] = new OleDbParameter("@ProprietyID", doc.ProprietyID);
			p[5] = new OleDbParameter("@CuratorID", doc.CuratorID);
			p[6] = new OleDbParameter("@Locality", doc.Locality);
			p[7] = new OleDbParameter("@Obl", doc.Obl);
			p[8] = new OleDbParameter("@Rajon", doc.Rajon);
			p[9] = new OleDbParameter("@Address", doc.Address);
			p[10] = new OleDbParameter("@Phone", doc.Phone);
			p[11] = new OleDbParameter("@SchoolID", doc.ID);
			
			String strSql = @"UPDATE tbl_Schools 
 SET TypeID=@TypeID, Name=@Name, YearFrom=@YearFrom, YearTo=@YearTo, ProprietyID=@ProprietyID, 
 CuratorID=@CuratorID, Locality=@Locality, Obl=@Obl, Rajon=@Rajon, Address=@Address, Phone=@Phone 
 WHERE SchoolID=@SchoolID";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Updates the type of the school.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int UpdateSchoolType(SchoolType doc)
		{
			// The key itself can change: WHERE uses TypeID_Original, so the row is found by its
			// old TypeID.
			OleDbParameter[] p = new OleDbParameter[3];
			p[0] = new OleDbParameter("@TypeID", doc.TypeID);
			p[1] = new OleDbParameter("@TypeName", doc.TypeName);
			p[2] = new OleDbParameter("@TypeID_Original", doc.TypeID_Original);
			String strSql = @"UPDATE tbl_SchoolTypes 
 SET TypeID=@TypeID, TypeName=@Name 
 WHERE TypeID=@TypeID_Original";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Updates the type of the propriety.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int UpdateProprietyType(ProprietyType doc)
		{
			// Same key-change pattern: the row is located by ProprietyID_Original and may receive
			// a new ProprietyID.
			OleDbParameter[] p = new OleDbParameter[3];
			p[0] = new OleDbParameter("@ProprietyID", doc.ProprietyID);
			p[1] = new OleDbParameter("@ProprietyName", doc.ProprietyName);
			p[2] = new OleDbParameter("@ProprietyID_Original", doc.ProprietyID_Original);
			String strSql = @"UPDATE tbl_Proprieties 
 SET ProprietyID=@ProprietyID, ProprietyName=@ProprietyName 
 WHERE ProprietyID=@ProprietyID_Original";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Updates the SOATO.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int UpdateSOATO(OblRajon doc)
		{
			// The old key is taken from OblRajonCode: its first character is the old Obl and the
			// rest the old Rajon, e.g. '1001' gives Obl '1' and Rajon '001'. Substring throws if
			// the code is empty or null.
			OleDbParameter[] p = new OleDbParameter[5];
			p[0] = new OleDbParameter("@Obl", doc.Obl);
			p[1] = new OleDbParameter("@Rajon", doc.Rajon);
			p[2] = new OleDbParameter("@SOATOName", doc.Name);
			p[3] = new OleDbParameter("@Obl_Original", doc.OblRajonCode.Substring(0,1));
			p[4] = new OleDbParameter("@Rajon_Original", doc.OblRajonCode.Substring(1));

			String strSql = @"UPDATE tbl_SOATO 
 SET Obl=@Obj, Rajon=@Rajon, Name=@SOATOName 
 WHERE Obl=@Obl_Original and Rajon=@Rajon_Original";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}


		/// <summary>
		/// Updates the type of the curator.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int UpdateCuratorType(CuratorType doc)
		{
			// Located by CuratorID_original, so CuratorID, CuratorName and CuratorShortName can
			// all be replaced in one statement.
			OleDbParameter[] p = new OleDbParameter[4];
			p[0] = new OleDbParameter("@CuratorID", doc.CuratorID);
			p[1] = new OleDbParameter("@CuratorName", doc.CuratorName);
			p[2] = new OleDbParameter("@CuratorShortName", doc.CuratorShortName);
			p[3] = new OleDbParameter("@CuratorID_Original", doc.CuratorID_original);

			String strSql = @"UPDATE tbl_Curators 
 SET CuratorID=@CuratorID, CuratorName=@CuratorName, CuratorShortName=@CuratorShortName 
 WHERE CuratorID=@CuratorID_Original";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);
			return iRet;
		}
		#endregion

		#region Create section
		/// <summary>
		/// Creates the new school.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewSchool(School doc)
		{
			// Inserts the same fields UpdateSchool writes; SchoolID and NDoc are not supplied.
			// Returns the rows inserted, 1 on success.
			OleDbParameter[] p = new OleDbParameter[11];
			p[0] = new OleDbParameter("@TypeID", doc.TypeId);
			p[1] = new OleDbParameter("@Name", doc.SchoolName);
			p[2] = new OleDbParameter("@YearFrom", doc.YearFrom);
			p[3] = new OleDbParameter("@YearTo", doc.YearTo);
			p[4] = new OleDbParameter("@ProprietyID", doc.ProprietyID);
			p[5] = new OleDbParameter("@CuratorID", doc.CuratorID);
			p[6] = new OleDbParameter("@Locality", doc.Locality);
			p[7] = new OleDbParameter("@Obl", doc.Obl);
			p[8] = new OleDbParameter("@Rajon", doc.Rajon);
			p[9] = new OleDbParameter("@Address", doc.Address);
			p[10] = new OleDbParameter("@Phone", doc.Phone);
			
			String strSql = @"INSERT INTO tbl_Schools 
 ( TypeID, Name, YearFrom, YearTo, ProprietyID, CuratorID, Locality, Obl, Rajon, Address, Phone ) 
 VALUES 
 ( @TypeID, @Name, @YearFrom, @YearTo, @ProprietyID, @CuratorID, @Locality, @Obl, @Rajon, @Address, @Phone ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Creates the SOATO.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewSOATO(OblRajon doc)
		{
			// A region row is one whose Rajon is '000', as GetObls and the joins expect.
			OleDbParameter[] p = new OleDbParameter[3];
			p[0] = new OleDbParameter("@Obl", doc.Obl);
			p[1] = new OleDbParameter("@Rajon", doc.Rajon);
			p[2] = new OleDbParameter("@Name", doc.Name);
			
			String strSql = @"INSERT INTO tbl_SOATO 
 ( Obl, Rajon, Name ) 
 VALUES 
 ( @Obl, @Rajon, @Name ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Creates the new type of the school.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewSchoolType(SchoolType doc)
		{
			// Only TypeID and TypeName are written, so EducationLevel keeps the column's default;
			// if that is NULL, GetSchoolTypeFromReader maps the row to All.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@TypeID", doc.TypeID);
			p[1] = new OleDbParameter("@TypeName", doc.TypeName);
			
			String strSql = @"INSERT INTO tbl_SchoolTypes 
 ( TypeID, TypeName ) 
 VALUES 
 ( @TypeID, @TypeName ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Creates the new type of the document.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewDocumentType(DocumentType doc)
		{
			// The caller supplies TypeID; the row becomes available to the joins on
			// t.TypeID=d.DocumentTypeID.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@TypeID", doc.DocTypeID);
			p[1] = new OleDbParameter("@TypeName", doc.DocTypeName);
			
			String strSql = @"INSERT INTO tbl_DocumentTypes 
 ( TypeID, TypeName ) 
 VALUES 
 ( @TypeID, @TypeName ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Creates the new education level.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewEducationLevel(EducationLevel doc)
		{
			// DocumentTypeFrom..DocumentTypeTo is the inclusive range GetProtocolForExport checks
			// with Between to count documents per level.
			OleDbParameter[] p = new OleDbParameter[6];
			p[0] = new OleDbParameter("@EducationLevelID", doc.ID);
			p[1] = new OleDbParameter("@EducationLevelName", doc.LevelName);
			p[2] = new OleDbParameter("@DocumentTypeFrom", doc.DocumentTypeFrom);
			p[3] = new OleDbParameter("@DocumentTypeTo", doc.DocumentTypeTo);
			p[4] = new OleDbParameter("@UVZFrom", doc.UVZFrom);
			p[5] = new OleDbParameter("@UVZTo", doc.UVZTo);
			
			String strSql = @"INSERT INTO tbl_EducationLevels 
 ( EducationLevelID, EducationLevelName, DocumentTypeFrom, 
 DocumentTypeTo, UVZFrom, UVZTo) 
 VALUES 
 ( @EducationLevelID, @EducationLevelName, @DocumentTypeFrom, 
 @DocumentTypeTo, @UVZFrom, @UVZTo ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Creates the type of the new propriety.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewProprietyType(ProprietyType doc)
		{
			// The caller chooses ProprietyID; schools refer to it through their ProprietyID
			// column.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@ProprietyID", doc.ProprietyID);
			p[1] = new OleDbParameter("@ProprietyName", doc.ProprietyName);
			
			String strSql = @"INSERT INTO tbl_Proprieties 
 ( ProprietyID, ProprietyName ) 
 VALUES 
 ( @ProprietyID, @ProprietyName ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}
		#endregion
		#region Clean section
		/// <summary>
		/// Clears the type of the curator.
		/// </summary>
		/// <returns></returns>
		public int ClearCuratorTypes()
		{
			// Access 'DELETE *' syntax; every row is removed and the count of deleted rows is
			// returned.
			String strSql = @"DELETE * FROM tbl_Curators";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text);
			return iRet;
		}

		/// <summary>
		/// Clears the type of the propriety.
		/// </summary>
		/// <returns></returns>
		public int ClearProprietiesTypes()
		{
			// Removes every ownership row and returns the count.
			String strSql = @"DELETE * FROM tbl_Proprieties";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text);
			return iRet;
		}

		/// <summary>
		/// Clears the education levels.
		/// </summary>
		/// <returns></returns>
		public int ClearEducationLevels()
		{
			// Removes every education level row and returns the count.
			String strSql = @"DELETE * FROM tbl_EducationLevels";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text);
			return iRet;
		}

		/// <summary>
		/// Clears the type of the document.
		/// </summary>
		/// <returns></returns>
		public int ClearDocumentTypes()
		{
			// Removes every document type row and returns the count.
			String strSql = @"DELETE * FROM tbl_DocumentTypes";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text);
			return iRet;
		}

		/// <summary>
		/// Clears the type of the school.
		/// </summary>
		/// <returns></returns>
		public int ClearSchoolTypes()
		{
			// Removes every school type row and returns the count.
			String strSql = @"DELETE * FROM tbl_SchoolTypes";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text);
			return iRet;
		}

		/// <summary>
		/// Clears the SOATO.
		/// </summary>
		/// <returns></returns>
		public int ClearSOATO()
		{
			// Removes every region and district row and returns the count.
			String strSql = @"DELETE * FROM tbl_SOATO";
			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text);
			return iRet;
		}

		/// <summary>
		/// Creates the new type of the curator.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewCuratorType(CuratorType doc)
		{
			// Counterpart of ClearCuratorTypes for refilling the table, with the caller's
			// CuratorID.
			OleDbParameter[] p = new OleDbParameter[3];
			p[0] = new OleDbParameter("@CuratorID", doc.CuratorID);
			p[1] = new OleDbParameter("@CuratorName", doc.CuratorName);
			p[2] = new OleDbParameter("@CuratorShortName", doc.CuratorShortName);
			
			String strSql = @"INSERT INTO tbl_Curators 
 ( CuratorID, CuratorName, CuratorShortName ) 
 VALUES 
 ( @CuratorID, @CuratorName, @CuratorShortName ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);
			return iRet;
		}

		public int GetMaxDocumentID()
		{
			// MAX over an empty table yields NULL, which arrives as DBNull and is returned as 0.
			String strSql = @"Select MAX(DocumentID) from tbl_Documents ";

			object FindMaxVal = SqlHelper.ExecuteScalar(strSql, this.connectionString, CommandType.Text);
			if (FindMaxVal is DBNull)
				return 0;
			else
				return (int)FindMaxVal;

		}

		public int GetMaxSchoolID()
		{
			// Same as GetMaxDocumentID for schools: 0 for an empty table.
			String strSql = @"Select MAX(SchoolID) from tbl_Schools ";

			object FindMaxVal = SqlHelper.ExecuteScalar(strSql, this.connectionString, CommandType.Text);
			if (FindMaxVal is DBNull)
				return 0;
			else
				return (int)FindMaxVal;

		}

		/// <summary>
		/// Counts the documents with medium type of the specified school.
		/// </summary>
		/// <param name="SchoolId">The school id.</param>
		/// <returns>
		/// The number of such documents.
		/// </returns>
		public int IsDocumentsWithMediumTypeExist(int SchoolId)
		{
			// Joins document type, school, school type and document for one school and returns the
			// count of rows meeting both conditions, 0 when none do. SchoolId is an int appended
			// as text.
			String strSql = @"SELECT Count(*) AS Ret FROM tbl_DocumentTypes AS dt INNER JOIN ((tbl_Schools AS s INNER JOIN tbl_SchoolTypes AS st ON s.TypeID = st.TypeID) INNER JOIN tbl_Documents AS d ON s.SchoolID = d.SchoolID) ON dt.TypeID = d.DocumentTypeID " +
				"WHERE (((st.EducationLevel)=12) AND ((Mid(Str([dt].[TypeID]),1,3))=12) AND ((s.SchoolID)=" + SchoolId +"))";
			
			object FindMaxVal = SqlHelper.ExecuteScalar(strSql, this.connectionString, CommandType.Text);
			if (FindMaxVal is DBNull)
				return 0;
			else
				return (int)FindMaxVal;

		}

		/// <summary>
		/// Runs on the caller's command, so several inserts can share one connection and
		/// transaction that the caller has set on cm and must commit or roll back. Parameters are
		/// cleared first so a command reused in a loop does not keep the previous document's
		/// values.
		/// </summary>
		public int CreateNewDocumentTran(Document doc, OleDbConnection cn, OleDbCommand cm, OleDbTransaction tran)
		{
			cm.Parameters.Clear();
			OleDbParameter[] p = new OleDbParameter[12];
			p[0] = new OleDbParameter("@DocumentTypeID", doc.DocumentTypeID);
			p[1] = new OleDbParameter("@FirstName", doc.FirstName);
			p[2] = new OleDbParameter("@LastName", doc.LastName);
			p[3] = new OleDbParameter("@FatherName", doc.FatherName);
			p[4] = new OleDbParameter("@YearBorn", doc.YearBorn);
			p[5] = new OleDbParameter("@YearComplete", doc.YearComplete);
			p[6] = new OleDbParameter("@SchoolID", doc.SchoolID);
			p[7] = new OleDbParameter("@DateIssue", Convert.ToDateTime(doc.DateIssue));
			p[8] = new OleDbParameter("@Series", doc.Series);
			p[9] = new OleDbParameter("@DocNumber", doc.DocNumber);
			p[10] = new OleDbParameter("@IDNumber", doc.IdNumber);
			// IsHidden comes from doc; DateCreated and DateEdited are not written by this insert.
			p[11] = new OleDbParameter("@IsHidden", doc.IsHidden);
			
			String strSql = @"INSERT INTO tbl_Documents 
 ( DocumentTypeID, FirstName, LastName, FatherName, YearBorn, YearComplete, SchoolID, DateIssue, 
 Series, DocNumber, IDNumber, IsHidden ) 
 VALUES 
 ( @DocumentTypeID, @FirstName, @LastName, @FatherName, @YearBorn, @YearComplete, @SchoolID, @DateIssue, 
 @Series, @DocNumber, @IDNumber, @IsHidden ) ";

			cm.CommandText = strSql;
			cm.Parameters.AddRange(p);
			int iRet = cm.ExecuteNonQuery();

			return iRet;
		}

		/// <summary>
		/// Creates the new document.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		public int CreateNewDocument(Document doc)
		{
			// Same insert and parameter order as CreateNewDocumentTran, run on its own connection
			// through SqlHelper; returns 1 on success.
			OleDbParameter[] p = new OleDbParameter[12];
			p[0] = new OleDbParameter("@DocumentTypeID", doc.DocumentTypeID);
			p[1] = new OleDbParameter("@FirstName", doc.FirstName);
			p[2] = new OleDbParameter("@LastName", doc.LastName);
			p[3] = new OleDbParameter("@FatherName", doc.FatherName);
			p[4] = new OleDbParameter("@YearBorn", doc.YearBorn);
			p[5] = new OleDbParameter("@YearComplete", doc.YearComplete);
			p[6] = new OleDbParameter("@SchoolID", doc.SchoolID);
			p[7] = new OleDbParameter("@DateIssue", Convert.ToDateTime(doc.DateIssue));
			p[8] = new OleDbParameter("@Series", doc.Series);
			p[9] = new OleDbParameter("@DocNumber", doc.DocNumber);
			p[10] = new OleDbParameter("@IDNumber", doc.IdNumber);
			p[11] = new OleDbParameter("@IsHidden", doc.IsHidden);
			
			String strSql = @"INSERT INTO tbl_Documents 
 ( DocumentTypeID, FirstName, LastName, FatherName, YearBorn, YearComplete, SchoolID, DateIssue, 
 Series, DocNumber, IDNumber, IsHidden ) 
 VALUES 
 ( @DocumentTypeID, @FirstName, @LastName, @FatherName, @YearBorn, @YearComplete, @SchoolID, @DateIssue, 
 @Series, @DocNumber, @IDNumber, @IsHidden ) ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}
		#endregion

		#region Delete section
		/// <summary>
		/// Deletes the school.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteSchool(School sc)
		{
			// Deletes only the school row; its documents are not touched here.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@SchoolID", sc.ID);
			
			String strSql = @"DELETE FROM tbl_Schools 
 WHERE SchoolID=@SchoolID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the type of the school.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteSchoolType(SchoolType sc)
		{
			// Deletes one school type by TypeID and returns the row count.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@TypeID", sc.TypeID);
			
			String strSql = @"DELETE FROM tbl_SchoolTypes 
 WHERE TypeID=@TypeID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the type of the propriety.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteProprietyType(ProprietyType sc)
		{
			// Deletes one ownership row by ProprietyID.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@ProprietyID", sc.ProprietyID);
			
			String strSql = @"DELETE FROM tbl_Proprieties 
 WHERE ProprietyID=@ProprietyID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the type of the obl rajons.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteOblRajon(OblRajon sc)
		{
			// Both codes are needed; a region row is removed by passing its Rajon '000'.
			OleDbParameter[] p = new OleDbParameter[2];
			p[0] = new OleDbParameter("@Obl", sc.Obl);
			p[1] = new OleDbParameter("@Rajon", sc.Rajon);
			
			String strSql = @"DELETE FROM tbl_SOATO 
 WHERE Obl=@Obl and Rajon=@Rajon ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the type of the document.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteDocumentType(DocumentType sc)
		{
			// Deletes one document type by TypeID.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@TypeID", sc.DocTypeID);
			
			String strSql = @"DELETE FROM tbl_DocumentTypes 
 WHERE TypeID=@TypeID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the education level.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteEducationLevel(EducationLevel sc)
		{
			// Deletes by EducationLevelID only; the other fields of sc are ignored.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@EducationLevelID", sc.ID);
			
			String strSql = @"DELETE FROM tbl_EducationLevels 
 WHERE EducationLevelID=@EducationLevelID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the type of the curator.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteCuratorType(CuratorType sc)
		{
			// Deletes one curator by CuratorID.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@CuratorID", sc.CuratorID);
			
			String strSql = @"DELETE FROM tbl_Curators 
 WHERE CuratorID=@CuratorID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the document.
		/// </summary>
		/// <param name="sc">The sc.</param>
		/// <returns></returns>
		public int DeleteDocument(Document sc)
		{
			// Deletes one document by DocumentID, hidden or not.
			OleDbParameter[] p = new OleDbParameter[1];
			p[0] = new OleDbParameter("@DocumentID", sc.DocumentID);
			
			String strSql = @"DELETE FROM tbl_Documents 
 WHERE DocumentID=@DocumentID ";

			int iRet = SqlHelper.ExecuteNonQuery(strSql, this.connectionString, CommandType.Text, p);

			return iRet;
		}

		/// <summary>
		/// Deletes the documents of every school in the chosen scope. num is the parameter count: 3
		/// when schoolID is given, 2 when obl and rajon are given, otherwise 1 for region only.
		/// Because num starts at 1, the region-only form is also chosen when obl is empty.
		/// </summary>
		public int DeleteDocuments(string obl, string rajon, string schoolID)
		{
			int num = 1;
			string strSQL = string.Empty;
			if(schoolID != string.Empty)
			{
				num = 3;
			}
			else if(obl != string.Empty && rajon!=string.Empty && schoolID!=string.Empty)
			{
				num = 3;
			}
			else if(obl != string.Empty && rajon!=string.Empty)
			{
				num = 2;
			}
			else if(obl != string.Empty)
			{
				num = 1;
			}
			OleDbParameter[] p = new OleDbParameter[num];
			if(num == 3)
			{
				p[0] = new OleDbParameter("@Obl", obl);
				p[1] = new OleDbParameter("@Rajon", rajon);
				p[2] = new OleDbParameter("@schoolID", schoolID);
				// The subquery picks schools meeting every condition, and only their documents are
				// removed.
				strSQL = "DELETE FROM tbl_Documents WHERE tbl_Documents.SchoolID IN (SELECT SchoolID FROM tbl_Schools     where tbl_Schools.Obl=@Obl AND (tbl_Schools.Rajon=@Rajon OR @Rajon='') AND tbl_Schools.SchoolID=@SchoolID)";
			}
			else if(num == 2)
			{
				p[0] = new OleDbParameter("@Obl", obl);
				p[1] = new OleDbParameter("@Rajon", rajon);
				strSQL = "DELETE FROM tbl_Documents WHERE tbl_Documents.SchoolID IN (SELECT SchoolID FROM tbl_Schools     where tbl_Schools.Obl=@Obl AND tbl_Schools.Rajon=@Rajon)";
			}
			else if(num == 1)
			{
				p[0] = new OleDbParameter("@Obl", obl);
				strSQL = "DELETE FROM tbl_Documents WHERE tbl_Documents.SchoolID IN (SELECT SchoolID FROM tbl_Schools     where tbl_Schools.Obl=@Obl)";
			}
			int iRet = 0;
			if(strSQL != string.Empty)
			{
				iRet = SqlHelper.ExecuteNonQuery(strSQL, this.connectionString, CommandType.Text, p);
			}

			// The number of documents deleted.
			return iRet;
		}
		#endregion
	}
}
