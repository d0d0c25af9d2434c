/*
 * Writes a DocumentFramework to an XML file. The root <layout> holds the sections rectangles,
 * lineinfos, stringinfos and controls in that order, each preceded by an XML comment, with every
 * value stored as an attribute string. WriteStringInfoToXML serves both free text blocks and the
 * text of each control, and CreateAttribute builds every attribute. The whole document is built in
 * memory and nothing reaches the file until Save at the end.
 */
using System;
using System.Linq;
using System.Xml;

namespace com.calnotec.ipad
{
    /// <summary>
    /// XML出力
    /// </summary>
    public class LayoutXMLWriter
    {
        /// <summary>
        /// 大型文書フレームを先行XML文書
        /// </summary>
        /// <param name="xmlFileName">XML文書名</param>
        /// <param name="framework">文書フレーム</param>
        public static void CreateXMLFile(string xmlFileName, DocumentFramework framework)
        {
            try
            {
                //XMLファイルを初期化する
                XmlDocument document = new XmlDocument();

                #region コメント
                XmlNode layout = document.CreateElement("layout");
                // The declaration is appended before the root element because XmlDocument does not
                // accept a declaration after the root.
                document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
                document.AppendChild(layout);
                #endregion

                #region 大フレーム画面背景色情報節点を作成する

                #region コメント
                layout.AppendChild(document.CreateComment("ドキュメントの背景色情報"));
                XmlNode rectanglesNode = layout.AppendChild(document.CreateElement("rectangles"));
                XmlNode rectangleNode = null;
                #endregion

                //画面背景色
                foreach (RectangleObject rectangleObj in framework.RectangleObjectList)
                {
                    rectangleNode = rectanglesNode.AppendChild(document.CreateElement("rectangle"));
                    // Numbers are written with ToString under the current culture, so the output
                    // depends on it: 1.5 may appear as "1,5".
                    rectangleNode.Attributes.Append(CreateAttribute(document, "startx", rectangleObj.StartX.ToString())); //座標X
                    rectangleNode.Attributes.Append(CreateAttribute(document, "starty", rectangleObj.StartY.ToString())); //座標 Y
                    rectangleNode.Attributes.Append(CreateAttribute(document, "width", rectangleObj.Width.ToString())); //幅
                    rectangleNode.Attributes.Append(CreateAttribute(document, "height", rectangleObj.Height.ToString())); //高さ
                    // Colours are written as decimal "R,G,B" without alpha, so pure red becomes
                    // "255,0,0".
                    rectangleNode.Attributes.Append(CreateAttribute(document, "color", string.Format(@"{0},{1},{2}", rectangleObj.Color.R, rectangleObj.Color.G, rectangleObj.Color.B))); //色
                }
                #endregion

                #region 線情報
                
                #region コメント
                layout.AppendChild(document.CreateComment("ドキュメントの罫線情報"));
                XmlNode lineinfosNode = layout.AppendChild(document.CreateElement("lineinfos"));
                XmlNode lineinfoNode = null;
                #endregion

                foreach (LineObject lineinfo in framework.LineObjectList)
                {
                    lineinfoNode = lineinfosNode.AppendChild(document.CreateElement("lineinfo"));
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "startx", lineinfo.StartX.ToString())); //開始座標X
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "starty", lineinfo.StartY.ToString())); //開始座標Y
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "endx", lineinfo.EndX.ToString())); //終座標X
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "endy", lineinfo.EndY.ToString())); //終了座標 Y
                    // Enums are written by member name, for example "continuous" for the style and
                    // "thin" for the weight.
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "style", lineinfo.LineStyle.ToString())); //罫線形式
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "weight", lineinfo.Weight.ToString())); //太さ
                    lineinfoNode.Attributes.Append(CreateAttribute(document, "color", string.Format(@"{0},{1},{2}", lineinfo.Color.R, lineinfo.Color.G, lineinfo.Color.B))); //色
                }
                #endregion

                #region テキスト情報
                
                #region コメント
                layout.AppendChild(document.CreateComment("ドキュメントのテキスト情報"));
                XmlNode stringinfosNode = layout.AppendChild(document.CreateElement("stringinfos"));
                #endregion

                foreach (StringObject stringInfo in framework.StringObjectList)
                {
                    //文章ExcelフレームとWordフレームの統一
                    WriteStringInfoToXML(document, stringinfosNode, null, stringInfo);
                }
                #endregion

                #region 雛型情報

                #region コメント
                layout.AppendChild(document.CreateComment("ドキュメントの雛型情報"));
                XmlNode controlsNode = layout.AppendChild(document.CreateElement("controls"));
                XmlNode controlsChildNode = null;
                #endregion

                foreach (ControlObject control in framework.ControlObjectList)
                {
                    controlsChildNode = controlsNode.AppendChild(document.CreateElement("control"));
                    // The fixed attributes come first and the options follow;
                    // XmlAttributeCollection.Append replaces an attribute of the same name, so an
                    // option named "width" overrides the geometry written here.
                    controlsChildNode.Attributes.Append(CreateAttribute(document, "type", control.ControlType)); //雛型名
                    controlsChildNode.Attributes.Append(CreateAttribute(document, "top", control.Top.ToString())); //開始Y座標
                    controlsChildNode.Attributes.Append(CreateAttribute(document, "left", control.Left.ToString())); //X座標
                    controlsChildNode.Attributes.Append(CreateAttribute(document, "width", control.Width.ToString())); //幅
                    controlsChildNode.Attributes.Append(CreateAttribute(document, "height", control.Height.ToString())); //高さ
                    foreach (string key in control.Options.Keys) //オプション
                    {
                        // A key that holds several values is written as one comma-joined string,
                        // and a nested #{...} value is written as plain text that the document
                        // escapes on save.
                        controlsChildNode.Attributes.Append(CreateAttribute(document, key, control.Options[key]));
                    }
                    if (control.StringObj != null) //テキスト情報
                    {
                        //文章ExcelフレームとWordフレームを統一する
                        WriteStringInfoToXML(document, controlsChildNode, controlsChildNode, control.StringObj); //テキスト情報
                    }
                    if (control.SubControlList != null && control.SubControlList.Count > 0)
                    {
                        foreach (SubControlObject subControl in control.SubControlList)
                        {
                            // Text and index are appended after the options, so they replace any
                            // options with those names.
                            XmlNode subControlNode = document.CreateElement("subcontrol");
                            subControlNode.Attributes.Append(CreateAttribute(document, "type", subControl.ControlType)); //タイプ
                            if(subControl.Options != null)
                            {
                                //すべてのオプションを追加する
                                foreach (string key in subControl.Options.Keys) //オプション
                                {
                                    subControlNode.Attributes.Append(CreateAttribute(document, key, subControl.Options[key]));
                                }
                            }
                            subControlNode.Attributes.Append(CreateAttribute(document, "text", subControl.Text)); //テキスト
                            subControlNode.Attributes.Append(CreateAttribute(document, "index", subControl.Index.ToString())); //インデックス
                            controlsChildNode.AppendChild(subControlNode);
                        }
                    }
                }
                #endregion

                #region 保存ドキュメント
                // Save overwrites an existing file and encodes it according to the UTF-8
                // declaration.
                document.Save(xmlFileName);
                #endregion
            }
            catch (Exception ex)
            {
                //メッセージをそのまま呼び出し元に渡します
                throw ex;
            }
        }

        /// <summary>
        /// テキスト情報要素をXML文書に付ける
        /// </summary>
        /// <param name="document">文書DOM</param>
        /// <param name="stringInfoRootNode">テキスト情報を追加する親Node</param>
        /// <param name="stringInfoNode">1つのテキスト情報のNode</param>
        /// <param name="stringObj">1つのテキスト情報</param>
        private static void WriteStringInfoToXML(XmlDocument document, XmlNode stringInfoRootNode, XmlNode stringInfoNode, StringObject stringObj)
        {
            // Position is written only when a new <stringinfo> is created; a reused control node
            // keeps the geometry its caller already wrote.
            if (stringInfoNode == null)
            {
                stringInfoNode = stringInfoRootNode.AppendChild(document.CreateElement("stringinfo"));
                stringInfoNode.Attributes.Append(CreateAttribute(document, "top", stringObj.Top.ToString())); //開始Y座標
                stringInfoNode.Attributes.Append(CreateAttribute(document, "left", stringObj.Left.ToString())); //座標X
                stringInfoNode.Attributes.Append(CreateAttribute(document, "width", stringObj.Width.ToString())); //幅
                stringInfoNode.Attributes.Append(CreateAttribute(document, "height", stringObj.Height.ToString())); //高さ  
            }
            // The StringObject constructor defaults give "horizontal", "center" and "left" unless
            // changed.
            stringInfoNode.Attributes.Append(CreateAttribute(document, "orientation", stringObj.Orientation.ToString()));
            stringInfoNode.Attributes.Append(CreateAttribute(document, "valign", stringObj.VAlign.ToString()));
            stringInfoNode.Attributes.Append(CreateAttribute(document, "halign", stringObj.HAlign.ToString()));
            stringInfoNode.Attributes.Append(CreateAttribute(document, "back-color", string.Format(@"{0},{1},{2}", stringObj.BackgroudColor.R, stringObj.BackgroudColor.G, stringObj.BackgroudColor.B)));
            stringInfoNode.Attributes.Append(CreateAttribute(document, "color", string.Format(@"{0},{1},{2}", stringObj.Color.R, stringObj.Color.G, stringObj.Color.B)));
            stringInfoNode.Attributes.Append(CreateAttribute(document, "font-name", stringObj.FontName));
            stringInfoNode.Attributes.Append(CreateAttribute(document, "font-size", stringObj.FontSize.ToString()));
            // These flags are written only when true, so a missing attribute means false.
            if (stringObj.Italic)
            {
                stringInfoNode.Attributes.Append(CreateAttribute(document, "italic", "true"));
            }
            if (stringObj.Bold)
            {
                stringInfoNode.Attributes.Append(CreateAttribute(document, "bold", "true"));
            }
            if (stringObj.Underline)
            {
                stringInfoNode.Attributes.Append(CreateAttribute(document, "underline", "true"));
            }
            if (stringObj.colorGreen != null)
            {
                stringInfoNode.Attributes.Append(CreateAttribute(document, "colorGreen", stringObj.colorGreen.ToString()));
            }
            // The text goes into a text node rather than an attribute, and empty text adds no
            // node.
            if (stringObj.Text != "")
            {
                stringInfoNode.AppendChild(document.CreateTextNode(stringObj.Text));
            }
        }

        /// <summary>
        /// XMLの属性セット
        /// </summary>
        /// <param name="document">文書DOM（操作ポインタ）</param>
        /// <param name="name">属性名</param>
        /// <param name="value">属性値</param>
        /// <returns>作成済の属性</returns>
        private static XmlAttribute CreateAttribute(XmlDocument document, string name, string value)
        {
            try
            {
                //属性を作成する
                XmlAttribute attribute = document.CreateAttribute(name);
                //属性値を作成する
                attribute.Value = value;
                return attribute;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
