using System.Windows.Forms;
using System.Xml;

namespace ExcelDesigner.Parser
{
    /// <summary>
    /// The tree node of a menu child with a controlclass.
    /// </summary>
    public class ControlTreeNode : TreeNode
    {
        /// <summary>
        /// The menu XML element the node was built from.
        /// </summary>
        public XmlNode XmlNode { get; set; }
    }
}
