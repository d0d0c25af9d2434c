/*
 * Extends TreeNode with one settable XmlNode property, pairing each tree node with an XML node.
 * Nothing here fills it, so it stays null until assigned.
 */
using System.Windows.Forms;
using System.Xml;
using ApplicationException = ExcelDesigner.Core.ReporterException;
namespace ExcelDesigner.Parser
{
    /// <summary>
    /// NotaTreeView的Node
    /// </summary>
    public class ModelTreeNode:TreeNode
    {
        private XmlNode xmlNode;

        /// <summary>
        /// XmlNode
        /// </summary>
        public XmlNode XmlNode
        {
            get { return xmlNode; }
            set { xmlNode = value; }
        }

    }
}
