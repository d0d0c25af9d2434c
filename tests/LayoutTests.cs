/*
 * Runs ExcelDocmentParser end to end on workbooks built by Templates and reads back the layout XML
 * it writes. One test checks the fill rectangle, border lines, text strings and controls taken
 * from Templates.Sample. The other checks that a workbook without a print area throws and leaves
 * no layout file behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using com.calnotec.ipad;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// Single throws when no control or several controls match, so a duplicated control also
        /// fails. Because GetAttribute returns "" for a missing attribute, an empty resultId
        /// matches a control without one.
        /// </summary>
        private static XmlElement Control(XmlDocument xml, string type, string resultId)
        {
            return xml.SelectNodes("/layout/controls/control").Cast<XmlElement>()
                .Single(c => c.GetAttribute("type") == type && c.GetAttribute("resultid") == resultId);
        }

        [Fact]
        public void TemplateBecomesLayoutXml()
        {
            string folder = Templates.NewFolder();
            string layout = Path.Combine(folder, "layout.xml");
            ExcelDocmentParser.ParseExcelDocument(Templates.Sample(folder), layout);
            XmlDocument xml = new XmlDocument();
            xml.Load(layout);

            XmlElement fill = (XmlElement)xml.SelectSingleNode("/layout/rectangles/rectangle");
            Assert.Equal("255,255,0", fill.GetAttribute("color"));
            Assert.Equal("0", fill.GetAttribute("starty"));

            List<XmlElement> lines = xml.SelectNodes("/layout/lineinfos/lineinfo").Cast<XmlElement>().ToList();
            // Each line's ends are rounded to whole numbers and joined, for example "0,15,0,30".
            // Equal counts after Distinct mean no two lines share the same ends.
            Func<XmlElement, string> ends = l => string.Join(",", new[] { "startx", "starty", "endx", "endy" }.Select(a => Math.Round(double.Parse(l.GetAttribute(a)))));
            Assert.Equal(lines.Count, lines.Select(ends).Distinct().Count());
            Assert.Equal("medium", lines.Single(l => ends(l) == "0,15,0,30").GetAttribute("weight"));
            Assert.Equal("dash", lines.Single(l => ends(l) == "105,15,105,30").GetAttribute("style"));
            Assert.Equal("continuous", lines.Single(l => ends(l) == "0,15,105,30").GetAttribute("style"));

            XmlElement title = xml.SelectNodes("/layout/stringinfos/stringinfo").Cast<XmlElement>().Single(s => s.InnerText == "点検表");
            Assert.Equal("true", title.GetAttribute("bold"));
            Assert.Equal("14", title.GetAttribute("font-size"));
            Assert.Equal("center", title.GetAttribute("halign"));
            Assert.Equal("center", title.GetAttribute("valign"));
            Assert.Single(xml.SelectNodes("/layout/stringinfos/stringinfo").Cast<XmlElement>(), s => s.InnerText == "備考");
            // Cells holding ${...} expressions produce controls, never string infos.
            Assert.DoesNotContain(xml.SelectNodes("/layout/stringinfos/stringinfo").Cast<XmlElement>(), s => s.InnerText.Contains("${"));

            Assert.Equal("50", Control(xml, "textBox", "1").GetAttribute("maxlength"));
            Assert.Equal("30", Control(xml, "label", "2").GetAttribute("height"));
            Assert.Equal("はい", Control(xml, "circleCheckBox", "4").GetAttribute("text"));
            Assert.NotNull(Control(xml, "stamp", "5"));
            Assert.NotNull(Control(xml, "image", "6"));
            Assert.Equal("90", Control(xml, "textBox", "7").GetAttribute("top"));
            // The multicontrol has no resultid attribute of its own, hence the empty string.
            XmlElement multi = Control(xml, "multicontrol", "");
            // Literal runs keep their text, and each #{...} becomes a subcontrol with empty text.
            // The fourth item carries resultid 8002.
            Assert.Equal(new[] { "201", "", "年", "", "月" }, multi.SelectNodes("subcontrol").Cast<XmlElement>().Select(s => s.GetAttribute("text")));
            Assert.Equal("8002", ((XmlElement)multi.SelectNodes("subcontrol")[3]).GetAttribute("resultid"));
            // Exactly one control carries image data, and it is 30 high.
            XmlElement picture = xml.SelectNodes("/layout/controls/control").Cast<XmlElement>().Single(c => c.HasAttribute("imagedata"));
            Assert.Equal("30", picture.GetAttribute("height"));
        }

        [Fact]
        public void TemplateWithoutPrintAreaIsRefused()
        {
            string folder = Templates.NewFolder();
            XSSFWorkbook book = new XSSFWorkbook();
            // A1 holds an expression, but the workbook defines no print area.
            Templates.Cell(book.CreateSheet("Sheet1"), "A1").SetCellValue("${textBox?resultid=1}");
            string path = Path.Combine(folder, "noarea.xlsx");
            Templates.Write(book, path);
            Exception error = Assert.ThrowsAny<Exception>(() => ExcelDocmentParser.ParseExcelDocument(path, Path.Combine(folder, "layout.xml")));
            Assert.Contains("印刷範囲", error.Message);
            // The parser throws before writing anything, so no layout.xml exists afterwards.
            Assert.False(File.Exists(Path.Combine(folder, "layout.xml")));
        }
    }
}
