/*
 * Holds the data of one book as five read-write properties, each a plain get and set over a
 * private field with no checks. The readers in Program fill one instance per book element: ISBN
 * and type come from attributes, and name, author and price come from child elements.
 */
namespace ConsoleApplication1
{
    public class BookModel
    {
        /// <summary>
        /// Sets nothing, so a new instance has null for all four strings and 0 for the price until
        /// the setters run.
        /// </summary>
        public BookModel()
        {

        }

        /// <summary>
        /// 读物类型
        /// </summary>
        private string bookType;
        public string BookType
        {
            get
            {
                return bookType;
            }
            set
            {
                bookType = value;
            }
        }

        /// <summary>
        /// ISBN
        /// </summary>
        private string bookISBN;
        public string BookISBN
        {
            get
            {
                return bookISBN;
            }

            set
            {
                bookISBN = value;
            }
        }




        /// <summary>
        /// 书名
        /// </summary>
        private string bookName;
        public string BookName
        {
            get
            {
                return bookName;
            }
            set
            {
                bookName = value;
            }
        }

        /// <summary>
        /// 作者名
        /// </summary>
        private string bookAuthor;
        public string BookAuthor
        {
            get
            {
                return bookAuthor;
            }
            set
            {
                bookAuthor = value;
            }
        }

        /// <summary>
        /// 价格
        /// </summary>
        private double bookPrice;
        public double BookPrice
        {
            get
            {
                return bookPrice;
            }
            set
            {
                bookPrice = value;
            }
        }
    }
}
