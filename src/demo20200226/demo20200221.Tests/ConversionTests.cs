/*
 * Checks that a table written as XML by Program.DataTable2Xml and read back from a file by
 * Program.Xml2DataTable keeps its name and row values. It also checks the failure results: an
 * empty string for null, an exception for an unnamed table, and null for a missing file.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace ConsoleApplication1.Tests
{
    /// <summary>
    /// DataTable2Xml 与 Xml2DataTable
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void DataTable2XmlIsReadBackByXml2DataTable()
        {
            DataTable dt = new DataTable("book");
            dt.Columns.Add("title");
            dt.Rows.Add("first");
            dt.Rows.Add("second");
            // A fresh temporary subdirectory keeps the written file apart from other files, and it
            // is removed recursively at the end.
            string dir = Directory.CreateTempSubdirectory().FullName;
            string path = Path.Combine(dir, "table.xml");
            File.WriteAllText(path, Program.DataTable2Xml(dt));

            DataTable back = Program.Xml2DataTable(path).Tables[0];

            Assert.Equal("book", back.TableName);
            Assert.Equal(2, back.Rows.Count);
            Assert.Equal("first", back.Rows[0]["title"]);
            Assert.Equal("second", back.Rows[1]["title"]);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ErrorPaths()
        {
            Assert.Equal("", Program.DataTable2Xml(null));
            Assert.Throws<InvalidOperationException>(() => Program.DataTable2Xml(new DataTable()));
            // A new Guid in the file name gives a path that does not exist yet.
            Assert.Null(Program.Xml2DataTable(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
        }
    }
}
