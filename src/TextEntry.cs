/*
 * Pairs an index string with its text, both starting out empty.
 */
namespace ServiceManagerApp
{
    class TextEntry
    {
        public string strIndex = "";
        public string strText = "";
    }
}
