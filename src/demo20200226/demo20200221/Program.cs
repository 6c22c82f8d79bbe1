/*
 * Works through several XML APIs against files in the working directory: XmlDocument and XElement
 * for loading and editing, XmlTextReader and XmlTextWriter for streaming, and DataSet for table
 * round-trips. Main loads a file into a DataSet and writes its first table's schema and rows to
 * two files. It then reads the rows back, runs the XmlDocument read demo and waits for Enter. The
 * other demos share no state, and each opens its input by a fixed name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Data;
namespace ConsoleApplication1
{
    public class Program
    {
        static void Main(string[] args)
        {
            DataSet ds2 = Xml2DataTable("dtxml.xml");


            // Xml2DataTable returns null on failure, so a missing or malformed dtxml.xml shows up
            // here as a NullReferenceException.
            DataTable dt = ds2.Tables[0];
            dt.WriteXmlSchema(@"dtxmlbak2.xml");
            // WriteXml with no mode writes rows only, so the schema exists only in dtxmlbak2.xml.
            dt.WriteXml(@"dtxmlbak3.xml");

            // The returned DataSet, or null, is not kept.
            Xml2DataTable("dtxmlbak3.xml");


            XmlDocumentReadDemo();
            Console.ReadLine();
        }

        public static List<BookModel> XmlDocumentReadDemo()
        {
            List<BookModel> bookList = new List<BookModel>();
            XmlDocument doc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // Without this, a comment under bookstore would be a child node, and the cast to
            // XmlElement below would throw InvalidCastException.
            settings.IgnoreComments = true;//忽略文档里面的注释
            using (XmlReader reader = XmlReader.Create("demo.xml", settings))
            {
                doc.Load(reader);
                // SelectSingleNode returns null if the root is not named bookstore, and ChildNodes
                // then throws.
                XmlNode xn = doc.SelectSingleNode("bookstore");

                XmlNodeList xnl = xn.ChildNodes;
                foreach (XmlNode xn1 in xnl)
                {
                    BookModel model = new BookModel();
                    XmlElement xe2 = (XmlElement)xn1;//将子节点类型转换为XmlElement类型
                    model.BookISBN = xe2.GetAttribute("ISBN");
                    model.BookType = xe2.GetAttribute("Type");
                    XmlNodeList xnl0 = xe2.ChildNodes;
                    // Children are taken by position, not by tag: 0 is the name, 1 the author and
                    // 2 the price. A book with fewer than three children makes Item return null
                    // and InnerText throw.
                    model.BookName = xnl0.Item(0).InnerText;
                    model.BookAuthor = xnl0.Item(1).InnerText;
                    model.BookPrice = Convert.ToDouble(xnl0.Item(2).InnerText);
                    bookList.Add(model);
                }
            }
            // A BookModel with null strings and zero price is appended after the loop, so two
            // books yield a list of three.
            bookList.Add(new BookModel());
            return bookList;
        }


        /// <summary>
        /// xml新增节点
        /// </summary>
        public static void XmlDocumentCreateInsertDemo()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that demo.xml refers
            // to.
            doc.XmlResolver = null;
            doc.Load("demo.xml");
            XmlNode root = doc.SelectSingleNode("bookstore"); //查找<bookstore>   
            XmlElement xe1 = doc.CreateElement("test");
            XmlAttribute attr = doc.CreateAttribute("Type");//创建属性
            attr.Value = "testvalue";
            // Type is first set to testvalue2, then the next line replaces it with the node built
            // above, so the saved value is testvalue.
            xe1.SetAttribute("Type", "testvalue2"); //创建本次属性Type,并赋值
            xe1.SetAttributeNode(attr); //用新建的属性节点替换Type属性
            XmlComment commentNode1 = doc.CreateComment("这是注释");
            XmlElement xe2 = doc.CreateElement("author");
            xe2.InnerText = "sss";
            // Children keep append order: the author element comes first, then the comment.
            xe1.AppendChild(xe2);
            xe1.AppendChild(commentNode1);
            root.AppendChild(xe1); //将test元素加到bookstore下
            // demo.xml is left unchanged, and the edited tree goes to demov2.xml.
            doc.Save("demov2.xml");
        }


        /// <summary>
        /// 修改节点 新增子节点
        /// </summary>
        public static void XmlDocumentSeachDelUpdateDemo()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load("demo.xml");

            XmlNode root = doc.DocumentElement; //查找<bookstore>   
            // Produces /bookstore/book[@ISBN="7-111-19149-6"], which matches the first book with
            // that ISBN.
            string nodePath = string.Format("/bookstore/book[@ISBN=\"{0}\"]", "7-111-19149-6");

            // If nothing matches, the result is null and SetAttribute below throws
            // NullReferenceException.
            XmlElement el = (XmlElement)root.SelectSingleNode(nodePath);
            el.SetAttribute("Type", "asdfasdf");
            el.SetAttribute("Typeasdf", "wxcd");//这样也可以新增属性
            // GetElementsByTagName searches all descendants, so Item(0) is the first title in
            // document order, or null if there is none.
            el.GetElementsByTagName("title").Item(0).InnerText = "33ee";

            XmlElement newEl = doc.CreateElement("sampleuser");
            newEl.InnerText = "wwws";
            el.AppendChild(newEl);


            doc.Save("demod.xml");
        }


        public static List<BookModel> XmlTextReaderDemo()
        {
            XmlTextReader reader = new XmlTextReader("demo.xml");
            reader.XmlResolver = null;

            List<BookModel> bookList = new List<BookModel>();
            // One instance collects fields across many Read calls and is replaced only after it
            // has been added, so each book gets its own object.
            BookModel bookModel = new BookModel();
            while (reader.Read())
            {
                //开始元素<>
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "book")
                    {
                        bookModel.BookType = reader.GetAttribute("Type");
                        bookModel.BookISBN = reader.GetAttribute("ISBN");
                    }
                    if (reader.Name == "title")
                    {
                        // ReadString returns the element's text and moves past it. The title is
                        // kept untrimmed, while author and price are trimmed.
                        bookModel.BookName = reader.ReadString();
                    }
                    if (reader.Name == "author")
                    {
                        bookModel.BookAuthor = reader.ReadString().Trim();
                    }
                    if (reader.Name == "price")
                    {
                        // " 12.5 " becomes 12.5. Empty or non-numeric text throws FormatException.
                        bookModel.BookPrice = Convert.ToDouble(reader.ReadString().Trim());
                    }
                }
                //结束元素</book>
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "book")
                {
                    // Fields read outside any book, or after the last </book>, stay in the current
                    // model and are never added.
                    bookList.Add(bookModel);
                    bookModel = new BookModel();
                }
            }
            reader.Close();

            // As in XmlDocumentReadDemo, a blank BookModel ends the list.
            bookList.Add(new BookModel());
            return bookList;
        }



        public static void XmlTextWriterDemo()
        {
            // A null encoding writes UTF-8 and leaves the encoding attribute out of the
            // declaration.
            XmlTextWriter writer = new XmlTextWriter("demoWriter.xml", null);
            //将空白区域加入每一行的开头。若没这句，则输出的xml书写层次不明显。
            writer.Formatting = Formatting.Indented;
            /* 使用 WriteStartDocument 方法写入 XML 声明 */
            writer.WriteStartDocument(true);
            /* 写入想要输出的元素（Element）*/
            writer.WriteStartElement("root");/* 在 <root> 和 </root> 之间的所有输出都成为 root 元素的值 */
            writer.WriteComment("我测试XML编写");/* 写入注释 <!--我测试XML编写--> */
            writer.WriteStartElement("person");/* 在 <person> 和 </person> 之间的所有输出都成为 person 元素的值 */
            writer.WriteAttributeString("name", "sampleuser");/* 加入属性与属性值，在 <person name="sampleuser"> 和 </person> 之间 */
            // Attributes must come before any child content of person, so both precede
            // WriteElementString.
            writer.WriteAttributeString("age", "20");
            writer.WriteElementString("city", "wuxi");/* <city>wuxi</city> */
            writer.WriteEndElement();/*关闭元素名为person的元素，对应writer.WriteStartElement("person"); */
            writer.WriteEndElement();/*关闭元素名为root的元素，对应writer.WriteStartElement("root"); */
            writer.Flush();/* 将数据写入XML文件 */
            writer.Close();/* 关闭XML写入类 */
        }




        /// <summary>
        /// 使用XLinq操作XML
        /// </summary>
        public static void Ling2XmlDemo()
        {
            XElement books;

            //Load the XML document
            books = XElement.Load("demoLinq.xml");

            string id = "7-111-19149-1";
            // Only direct children of the root are searched. The string cast gives null for a
            // missing ISBN, so such elements never match.
            var query = from ele in books.Elements()
                        where (string)ele.Attribute("ISBN") == id
                        select ele;

            // The deferred query runs once for Count and again for First. Only the first match is
            // edited, and ReplaceNodes removes all of its old children.
            if (query.Count() > 0)//this means we found one or more books witht the isbn
            {
                XElement item = query.First();//get first result
                //1) Set an attribute value
                item.SetAttributeValue("Type", "11212");

                //2) Replace the content of an element
                item.ReplaceNodes(new XElement("title", "3435"),
                                  new XElement("author", "55656"),
                                  new XElement("price", "9999"));
            }

            // The file is rewritten in place whether or not a book matched.
            books.Save("demoLinq.xml");
        }





        /// <summary>
        /// DataTable转XML
        /// </summary>
        /// <param name="sourceDt"></param>
        /// <returns></returns>
        public static string DataTable2Xml(DataTable sourceDt)
        {
            // A null table skips all work and yields an empty string.
            if (sourceDt != null)
            {
                System.IO.MemoryStream stream = null;
                XmlTextWriter writer = null;
                try
                {
                    stream = new System.IO.MemoryStream();
                    // Encoding.Default both encodes here and decodes the bytes below, so the text
                    // round-trips through the machine's default code page.
                    writer = new XmlTextWriter(stream, System.Text.Encoding.Default);
                    sourceDt.WriteXml(writer);
                    int count = (int)stream.Length;
                    byte[] arr = new byte[count];
                    // The stream position sits at the end after writing, so it is rewound before
                    // the bytes are read into arr.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    stream.Read(arr, 0, count);

                    return System.Text.Encoding.Default.GetString(arr).Trim();
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (writer != null) {
                        writer.Close();
                        stream.Close();
                        stream.Dispose();
                    }
                   

                }


            }
            return "";
        }

        /// <summary>
        /// 通过本地文件转换成DataSet
        /// </summary>
        /// <param name="pathFile">文件路径</param>
        /// <returns></returns>
        public static DataSet Xml2DataTable(string pathFile)
        {
            XmlTextReader reader = null;
            try
            {
                DataSet xmlDS = new DataSet();

                reader = new XmlTextReader(pathFile);
                reader.XmlResolver = null;
                // ReadXml uses an inline schema if the file has one and otherwise infers tables
                // from repeated elements.
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or malformed XML, yields null instead of an
                // exception.
                return null;
            }
            finally
            {
                // The reader is closed on both the success and the failure path.
                if (reader != null) reader.Close();
            }
        }



    }
}
