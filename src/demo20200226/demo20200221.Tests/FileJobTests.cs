/*
 * Runs Program's file demos against the data files copied into the test output directory, so every
 * path is relative to the working directory. Readers are checked against demo.xml through a shared
 * helper, and writers are checked by loading the files they produce. Some tests change shared
 * files: the text-reader test rewrites demo.xml and restores it in a finally block. Ling2XmlDemo
 * edits demoLinq.xml in place, so that test captures its reference book before the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ConsoleApplication1.Tests
{
    /// <summary>
    /// 各个读写文件的调用, 在测试输出目录里的 dtxml.xml, demo.xml, demoLinq.xml 副本上运行
    /// </summary>
    public class FileJobTests
    {
        /// <summary>
        /// Single throws unless exactly one book has the ISBN, so a duplicate or missing ISBN also
        /// fails the calling test.
        /// </summary>
        private static XElement Book(XElement root, string isbn)
        {
            return root.Elements("book").Single(b => (string)b.Attribute("ISBN") == isbn);
        }

        private static void AssertBooksOfDemoXml(List<BookModel> bookList)
        {
            XElement[] books = XElement.Load("demo.xml").Elements("book").ToArray();
            // The demo readers are expected to return one more entry than demo.xml has books; for
            // example, 3 books give 4 entries. Only the first books.Length entries are compared
            // field by field.
            Assert.Equal(books.Length + 1, bookList.Count);
            for (int i = 0; i < books.Length; i++)
            {
                Assert.Equal((string)books[i].Attribute("ISBN"), bookList[i].BookISBN);
                Assert.Equal((string)books[i].Attribute("Type"), bookList[i].BookType);
                Assert.Equal((string)books[i].Element("title"), bookList[i].BookName);
                Assert.Equal((string)books[i].Element("author"), bookList[i].BookAuthor);
                // The explicit double conversion parses the element text and throws if the price
                // element is missing or not numeric.
                Assert.Equal((double)books[i].Element("price"), bookList[i].BookPrice);
            }
        }

        [Fact]
        public void XmlDocumentReadDemoReturnsBooks()
        {
            AssertBooksOfDemoXml(Program.XmlDocumentReadDemo());
        }

        [Fact]
        public void XmlTextReaderDemoReturnsBooks()
        {
            AssertBooksOfDemoXml(Program.XmlTextReaderDemo());

            //没有空白, author 在 title 之前的文件
            string shipped = File.ReadAllText("demo.xml");
            // Moving each title after its author checks that the reader does not depend on child
            // order.
            XElement root = XElement.Parse(shipped);
            foreach (XElement book in root.Elements("book"))
            {
                XElement title = book.Element("title");
                title.Remove();
                book.Element("author").AddAfterSelf(title);
            }
            try
            {
                // DisableFormatting saves the file without indentation whitespace, so the reader
                // must also work when no whitespace nodes are present.
                root.Save("demo.xml", SaveOptions.DisableFormatting);
                AssertBooksOfDemoXml(Program.XmlTextReaderDemo());
            }
            finally
            {
                // Restoring the original text in finally leaves demo.xml as shipped for later
                // tests, even if an assertion failed.
                File.WriteAllText("demo.xml", shipped);
            }
        }

        [Fact]
        public void MainBacksUpFirstTable()
        {
            // An empty reader means any console read inside Main gets end of input at once and
            // does not wait.
            Console.SetIn(new StringReader(""));
            // Main is called by reflection as a static method (null target) with an empty argument
            // array.
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

            DataTable source = Program.Xml2DataTable("dtxml.xml").Tables[0];
            DataTable backup = Program.Xml2DataTable("dtxmlbak3.xml").Tables[0];
            // Each row becomes its values joined with a pipe, for example ("a", 1) gives "a|1".
            // The backup must therefore match the source in row order and value text.
            Assert.Equal(source.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)),
                         backup.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            DataTable schema = new DataTable();
            schema.ReadXmlSchema("dtxmlbak2.xml");
            Assert.Equal(source.TableName, schema.TableName);
        }

        [Fact]
        public void XmlDocumentCreateInsertDemoAddsTestNode()
        {
            Program.XmlDocumentCreateInsertDemo();

            XElement root = XElement.Load("demov2.xml");
            // The book count must stay the same, so the insertion may add only the test element.
            Assert.Equal(XElement.Load("demo.xml").Elements("book").Count(), root.Elements("book").Count());
            XElement test = root.Element("test");
            Assert.Equal("testvalue", (string)test.Attribute("Type"));
            Assert.Equal("sss", (string)test.Element("author"));
        }

        [Fact]
        public void XmlDocumentSeachDelUpdateDemoChangesOneBook()
        {
            Program.XmlDocumentSeachDelUpdateDemo();

            // The 7-111-19149-2 book from the untouched demo.xml must appear unchanged in
            // demod.xml.
            XElement other = Book(XElement.Load("demo.xml"), "7-111-19149-2");
            XElement after = XElement.Load("demod.xml");
            XElement book = Book(after, "7-111-19149-6");
            Assert.Equal("asdfasdf", (string)book.Attribute("Type"));
            Assert.Equal("wxcd", (string)book.Attribute("Typeasdf"));
            Assert.Equal("33ee", (string)book.Element("title"));
            Assert.Equal("wwws", (string)book.Element("sampleuser"));
            Assert.True(XNode.DeepEquals(other, Book(after, "7-111-19149-2")));
        }

        [Fact]
        public void XmlTextWriterDemoWritesPerson()
        {
            Program.XmlTextWriterDemo();

            XElement root = XElement.Load("demoWriter.xml");
            Assert.Equal("root", root.Name.LocalName);
            XElement person = root.Element("person");
            Assert.Equal("sampleuser", (string)person.Attribute("name"));
            Assert.Equal("20", (string)person.Attribute("age"));
            Assert.Equal("wuxi", (string)person.Element("city"));
        }

        [Fact]
        public void Ling2XmlDemoChangesOneBook()
        {
            XElement other = Book(XElement.Load("demoLinq.xml"), "7-111-19149-2");

            Program.Ling2XmlDemo();

            XElement after = XElement.Load("demoLinq.xml");
            XElement book = Book(after, "7-111-19149-1");
            Assert.Equal("11212", (string)book.Attribute("Type"));
            Assert.Equal("3435", (string)book.Element("title"));
            Assert.Equal("55656", (string)book.Element("author"));
            // Compared as text, so the price must be written exactly as "9999".
            Assert.Equal("9999", (string)book.Element("price"));
            Assert.True(XNode.DeepEquals(other, Book(after, "7-111-19149-2")));
        }
    }
}
