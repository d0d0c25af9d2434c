/*
 * Gathers small helpers. Two static string builders wrap a name as an expression or as an empty
 * element, and a static lookup finds the menu XML file for the current culture. Two instance
 * factories read a class name from an XML node attribute and create that type by reflection from
 * this assembly. The factories return null when the attribute is absent or the object is not of
 * the expected base type, so callers must check for null.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using ExcelDesigner.From.Model;
using ExcelDesigner.From.Control;

namespace ExcelDesigner.From.Common
{
    public class CommonUtil
	{
        /// <summary>
        /// 式を生成
        /// </summary>
        /// <param name="expressionName"></param>
        /// <returns></returns>
        public static string MakeExpression(String expressionName)
        {
            // For example, "title" becomes "${title}".
            return "${" + expressionName + "}";
        }

        /// <summary>
        /// 获得系统当前语言对应使用的菜单XML文件名称及完整路径
        /// </summary>
        ///  <returns>メニューXMLファイルname</returns>
        public static string GetLocaleMenuXmlFileName()
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            // With culture ja-JP this looks for MyMenuExplan.ja-JP.xml in the startup folder. If
            // that file is missing, the neutral MyMenuExplan.xml path is returned without checking
            // that it exists.
            string localeMenuXmlFile = string.Format("{0}\\MyMenuExplan.{1}.xml",Application.StartupPath,ci.Name);
            FileInfo localeMenuXmlFileInfo = new FileInfo(localeMenuXmlFile);
            if (!localeMenuXmlFileInfo.Exists)
            {
                localeMenuXmlFile = string.Format("{0}\\{1}", Application.StartupPath, "MyMenuExplan.xml");
            }
            return localeMenuXmlFile;
        }


        /// <summary>
        /// 生成标记
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public static string MakeTag(string tagName)
        {
            // For example, "Row" gives "<Row></Row>".
            return string.Format("<{0}></{0}>", tagName);
        }
        /// <summary>
        /// ModelInstance を作成。
        /// </summary>
        public BaseModel InstanceModel(XmlNode node)
        {
            if (node.Attributes == null || node.Attributes["modelclass"] == null)
            {
                return null;
            }
            // The attribute holds a full type name that is resolved only within this assembly. A
            // type that is not found, or that does not derive from BaseModel, yields null.
            return this.GetType().Assembly.CreateInstance(node.Attributes["modelclass"].Value) as BaseModel;
        }

        /// <summary>
        /// controlInstance を作成。
        /// </summary>
        public BaseControl InstanceControl(XmlNode node)
        {
            if (node.Attributes == null || node.Attributes["controlclass"] == null)
            {
                return null;
            }
            // Same lookup as InstanceModel, but it uses the controlclass attribute and casts to
            // BaseControl.
            return this.GetType().Assembly.CreateInstance(node.Attributes["controlclass"].Value) as BaseControl;
        }
	}
}
