/*
 * Declares the XmlHelper class, which has no members.
 */
namespace ConsoleApplication1
{
    public class XmlHelper
    {

    }
}
