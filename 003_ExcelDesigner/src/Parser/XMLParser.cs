/*
 * Holds no state and has only an empty constructor.
 */
using ExcelDesigner;

namespace ExcelDesigner.Parser
{
    public class XMLParser
    {
        public XMLParser()
        {
        }
    }
}
