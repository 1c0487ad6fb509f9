/*
 * Tests the protocol, which counts documents per kind and year at region, district or school level
 * and numbers each entry from 1. The constructor adds two schools in different regions and five
 * documents. Lines turns each entry into 'Num|Quantity|Year|Vid|OblName|RajonName|SchoolName' so
 * whole results compare as string arrays.
 */
using System.Linq;
using QUANODEX.BusinessLayer.Core;
using Xunit;

namespace QUANODEX.BusinessLayer.Core.Tests
{
	public class ProtocolTests : DbTest
	{
		/// <summary>
		/// These are the IDs of the region-1 school and the region-2 school.
		/// </summary>
		int a, b;

		public ProtocolTests()
		{
			a = AddSchool("СШ №1");
			b = AddSchool("СШ №2", "2", "001");
			AddDoc(a, "01.06.2000");
			AddDoc(a, "01.07.2000", number: "2");
			AddDoc(a, "01.06.2001", type: 20);
			AddDoc(b, "01.06.2000");
			AddDoc(b, "01.06.1990", type: 123);
		}

		static string[] Lines(Protocol p)
		{
			return p.lstProtocolEntities.Select(x => string.Join("|", x.Num, x.Quantity, x.Year, x.Vid, x.OblName, x.RajonName, x.SchoolName)).ToArray();
		}

		[Fact]
		public void ThreeLevels()
		{
			// With no region given, entries group by region. School a's two 2000 Аттестат
			// documents give Quantity 2, and district and school stay empty.
			Assert.Equal(new[] { "1|2|2000|Аттестат|Минская||", "2|1|2001|Свидетельство|Минская||", "3|1|1990|Аттестат с отличием|Гомельская||", "4|1|2000|Аттестат|Гомельская||" }, Lines(M.GetProtocol("", "", "", "")));
			Assert.Equal(new[] { "1|1|1990|Аттестат с отличием|Гомельская||", "2|1|2000|Аттестат|Гомельская||" }, Lines(M.GetProtocol("", "2", "", "")));
			// Giving a district fills RajonName; giving a school as well also fills SchoolName.
			Assert.Equal(new[] { "1|2|2000|Аттестат|Минская|Борисовский|", "2|1|2001|Свидетельство|Минская|Борисовский|" }, Lines(M.GetProtocol("", "1", "001", "")));
			Assert.Equal(new[] { "1|1|1990|Аттестат с отличием|Гомельская|Гомельский|СШ №2", "2|1|2000|Аттестат|Гомельская|Гомельский|СШ №2" }, Lines(M.GetProtocol("", "2", "001", b.ToString())));
		}

		[Fact]
		public void ThreeLevelsForExport()
		{
			const string NoDate = "  .  .";
			// With both dates open and no condition, the export form must match the plain protocol
			// line for line.
			Assert.Equal(Lines(M.GetProtocol("", "", "", "")), Lines(M.GetProtocolForExport("", "", "", NoDate, NoDate, "")));
			// The range 1995–2000 keeps only the 2000 documents, counting both of school a's
			// together.
			Assert.Equal(new[] { "1|2|2000|Аттестат|Минская||", "2|1|2000|Аттестат|Гомельская||" }, Lines(M.GetProtocolForExport("", "", "", "01.01.1995", "31.12.2000", "")));
			// Here the condition is passed without a leading AND, unlike the export queries in
			// ExportTests.
			Assert.Equal(new[] { "1|1|1990|Аттестат с отличием|Гомельская||" }, Lines(M.GetProtocolForExport("", "", "", NoDate, NoDate, "((year(d.DateIssue))<1992)")));
			Assert.Equal(new[] { "1|1|2001|Свидетельство|Минская|Борисовский|" }, Lines(M.GetProtocolForExport("1", "001", "", "01.01.2001", NoDate, "")));
			Assert.Equal(new[] { "1|1|2000|Аттестат|Гомельская|Гомельский|СШ №2" }, Lines(M.GetProtocolForExport("2", "001", b.ToString(), NoDate, NoDate, "((year(d.DateIssue))>1995)")));
		}
	}
}
