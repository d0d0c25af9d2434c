/*
 * Drives the designer form through the test UI helpers and checks what lands in the saved
 * workbook. Each test first queues the dialog handlers and replies it needs (Options, Ui.Answer,
 * Ui.ChooseFile). Then it performs the double-click or menu item that opens the dialog. After
 * CloseSaving has saved and exited, it reads the file back with NPOI and compares cell text or
 * drawing-shape text. One test also feeds the saved file to ExcelDocmentParser to show the written
 * expressions parse back. Every test runs inside a TrialState scope.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using com.calnotec.ipad;
using ExcelDesigner;
using ExcelDesigner.From;
using ExcelDesigner.From.Common;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests
{
    public class DesignerEditingTests
    {
        private static string Local(string key)
        {
            return CommonFunction.GetLocalString(key);
        }

        /// <summary>
        /// The file is read whole into memory before NPOI parses it, so no handle on the template
        /// stays open afterwards. Only the first sheet is returned.
        /// </summary>
        private static XSSFSheet Saved(string path)
        {
            using (MemoryStream data = new MemoryStream(File.ReadAllBytes(path)))
            {
                return (XSSFSheet)new XSSFWorkbook(data).GetSheetAt(0);
            }
        }

        /// <summary>
        /// Cells that nothing was written to come back as "", which the asserts below compare
        /// against.
        /// </summary>
        private static string Text(XSSFSheet sheet, string address)
        {
            return Templates.Cell(sheet, address).ToString();
        }

        /// <summary>Answers the next options dialog: sets options by name, then presses a button.</summary>
        private static void Options(Dictionary<string, string> values, string button, Action<OptionsSetting> look = null)
        {
            Ui.When(f => f is OptionsSetting, f =>
            {
                OptionsSetting dialog = (OptionsSetting)f;
                // look runs before any value is set, so it sees the values the dialog opened with.
                // The Cancel case below relies on that to read the starting maxLength.
                if (look != null)
                {
                    look(dialog);
                }
                // Options whose names are not keys in values keep what the dialog showed, so an
                // empty dictionary accepts the defaults.
                foreach (OptionControl option in dialog.optionsPanel.Controls)
                {
                    if (values.ContainsKey(option.OptionName))
                    {
                        option.OptionValue = values[option.OptionName];
                    }
                }
                // "sharp" is only a flag: its value is ignored and its presence checks rdoSharp.
                // The tests below show labels inserted that way ending up as drawing shapes rather
                // than cell text.
                if (values.ContainsKey("sharp"))
                {
                    ((RadioButton)Ui.All(dialog).First(c => c.Name == "rdoSharp")).Checked = true;
                }
                Ui.Click(dialog, button);
            });
        }

        /// <summary>
        /// The file choice is queued before the menu item, so the file prompt raised by
        /// tsmiOpenTemplate receives it.
        /// </summary>
        private static ExcelTemplateDesigner Open(string template)
        {
            ExcelTemplateDesigner designer = Ui.Start();
            Ui.ChooseFile(template);
            Ui.Menu(designer, "tsmiOpenTemplate");
            return designer;
        }

        /// <summary>
        /// Answers Yes to the save question raised by exiting; the message texts go into a list
        /// that nobody reads.
        /// </summary>
        private static void CloseSaving(ExcelTemplateDesigner designer)
        {
            Ui.Answer(DialogResult.Yes, new List<string>());
            Ui.Menu(designer, "tsmiExit");
        }

        [Fact]
        public void ExpressionsGoIntoTheSelectedCellsOnePerMergedArea()
        {
            string template = Templates.Designable(Templates.NewFolder());
            using (new TrialState(true))
            {
                List<string> seen = new List<string>();
                ExcelTemplateDesigner designer = Ui.Start();
                // With no template open, double-clicking a control node raises only the MSG_0008
                // message, which is what seen must hold.
                Ui.Answer(DialogResult.OK, seen);
                Ui.DoubleClickNode(designer, "textBox");
                Assert.Equal(new[] { Local("MSG_0008") }, seen);
                designer.Dispose();

                designer = Open(template);
                ToolStripProgressBar progress = Ui.Field<ToolStripProgressBar>(designer, "toolStripProgressBar1");
                // The handler is queued before the double-click that opens the dialog, and it sets
                // maxLength to 50 before pressing OK.
                Options(new Dictionary<string, string> { { "maxLength", "50" } }, "btnOK");
                Ui.DoubleClickNode(designer, "textBox");
                // A completed insert leaves the progress bar at its maximum.
                Assert.Equal(progress.Maximum, progress.Value);
                // Opening this template leaves the counter at 8, as DesignerTests also checks.
                // Five textBoxes take 8 to 12, so 13 is next.
                Assert.Equal(13, designer.ResultID);

                // the active cell holds a textBox now: its options start the dialog; Cancel writes nothing
                string startMaxLength = null;
                Options(new Dictionary<string, string> { { "resultID", "99" } }, "btnCancel",
                    d => startMaxLength = d.optionsPanel.Controls.Cast<OptionControl>().First(o => o.OptionName == "maxLength").OptionValue);
                Ui.DoubleClickNode(designer, "textBox");
                Assert.Equal("50", startMaxLength);
                // The resultID of 99 typed before Cancel never reaches the counter, and the
                // progress bar stays at its minimum.
                Assert.Equal(progress.Minimum, progress.Value);
                Assert.Equal(13, designer.ResultID);
                CloseSaving(designer);

                XSSFSheet sheet = Saved(template);
                // B2, C2, C3 and B4 hold 8, 9, 11 and 12, all with the maxLength of 50 chosen
                // above. C4 stays empty.
                Assert.Equal("${textBox?resultID=8&maxLength=50}", Text(sheet, "B2"));
                Assert.Equal("${textBox?resultID=9&maxLength=50}", Text(sheet, "C2"));
                Assert.Equal("${textBox?resultID=11&maxLength=50}", Text(sheet, "C3"));
                Assert.Equal("${textBox?resultID=12&maxLength=50}", Text(sheet, "B4"));
                Assert.Equal("", Text(sheet, "C4"));

                // what the designer wrote is what the library reads
                string layout = Path.Combine(Path.GetDirectoryName(template), "layout.xml");
                // The parser writes layout.xml beside the template. Its textBox resultids, 7 to
                // 12, include the five written by the designer.
                ExcelDocmentParser.ParseExcelDocument(template, layout);
                XmlDocument xml = new XmlDocument();
                xml.Load(layout);
                Assert.Equal(new[] { "7", "8", "9", "10", "11", "12" }, xml.SelectNodes("/layout/controls/control[@type='textBox']/@resultid").Cast<XmlNode>().Select(a => a.Value));
            }
        }

        [Fact]
        public void DateControlsAndTextBoxesOverTheCells()
        {
            string template = Templates.Designable(Templates.NewFolder());
            using (new TrialState(true))
            {
                // An empty dictionary accepts the dialog's defaults for the multicontrol insert.
                ExcelTemplateDesigner designer = Open(template);
                Options(new Dictionary<string, string>(), "btnOK");
                Ui.DoubleClickNode(designer, "multiControl2");
                Options(new Dictionary<string, string> { { "sharp", "" } }, "btnOK");
                Ui.DoubleClickNode(designer, "label");
                CloseSaving(designer);

                XSSFSheet sheet = Saved(template);
                // The subcontrol IDs start at 9001 and, in C3, end at 9004 before the localized
                // week text. They do not draw on the resultID counter, because the labels inserted
                // next still start at 8.
                Assert.StartsWith("${multicontrol?text=201#{textBox?resultid=9001", Text(sheet, "B2"));
                Assert.EndsWith("#{textBox?resultid=9004&stringlen=1&inputMode=0}" + Local("INF_Week") + "}", Text(sheet, "C3"));
                Assert.Equal("", Text(sheet, "C4"));
                // Labels inserted with the sharp flag become five drawing shapes, numbered 8 to 12
                // in shape order, while C4 still holds no text.
                List<string> boxes = sheet.GetDrawingPatriarch().GetShapes().OfType<XSSFSimpleShape>().Select(s => s.Text).ToList();
                Assert.Equal(new[] { "${label?resultID=8}", "${label?resultID=9}", "${label?resultID=10}", "${label?resultID=11}", "${label?resultID=12}" }, boxes);
            }
        }
    
        [Fact]
        public void MergedAreasSideBySideGetOneExpressionEach()
        {
            string template = Templates.Designable(Templates.NewFolder());
            XSSFWorkbook book;
            using (MemoryStream data = new MemoryStream(File.ReadAllBytes(template)))
            {
                book = new XSSFWorkbook(data);
            }
            // Swaps the template's first merged area for two side-by-side ones, B2:B3 and C2:C3.
            // NPOI's CellRangeAddress takes first row, last row, first column and last column, all
            // zero-based.
            book.GetSheetAt(0).RemoveMergedRegion(0);
            book.GetSheetAt(0).AddMergedRegion(new CellRangeAddress(1, 2, 1, 1));
            book.GetSheetAt(0).AddMergedRegion(new CellRangeAddress(1, 2, 2, 2));
            Templates.Write(book, template);
            using (new TrialState(true))
            {
                ExcelTemplateDesigner designer = Open(template);
                // The first label goes into cells, and the second, with the sharp flag, into
                // shapes.
                Options(new Dictionary<string, string>(), "btnOK");
                Ui.DoubleClickNode(designer, "label");
                Options(new Dictionary<string, string> { { "sharp", "" } }, "btnOK");
                Ui.DoubleClickNode(designer, "label");
                CloseSaving(designer);

                XSSFSheet sheet = Saved(template);
                // Each merged area gets one expression, in its top cell, while the lower cells B3
                // and C3 stay empty.
                Assert.Equal(new[] { "${label?resultID=8}", "${label?resultID=9}", "", "" },
                    new[] { "B2", "C2", "B3", "C3" }.Select(a => Text(sheet, a)));
                // Anchors read column:row zero-based, so "1:3" is B4. The four shapes sit at B2,
                // C2, B4 and C4.
                Assert.Equal(new[] { "1:1", "2:1", "1:3", "2:3" }, sheet.GetDrawingPatriarch().GetShapes().OfType<XSSFSimpleShape>()
                    .Select(s => ((XSSFClientAnchor)s.GetAnchor()).Col1 + ":" + ((XSSFClientAnchor)s.GetAnchor()).Row1));
            }
        }

        [Fact]
        public void ParametersSetTheNextIds()
        {
            using (new TrialState(true))
            {
                ExcelTemplateDesigner designer = Ui.Start();
                // The parameter dialog opens with these counters: start must read resultID=4 and
                // groupID=2.
                designer.ResultID = 4;
                designer.GroupID = 2;
                List<string> seen = new List<string>();
                string[] start = null;
                bool stayedOpen = false;
                Ui.When(f => f is ParameterForm, form =>
                {
                    // rows[0] is the resultID row and rows[1] the groupID row, as the order in
                    // start confirms.
                    UserParameterControl[] rows = ((ParameterForm)form).optionsPanel.Controls.Cast<UserParameterControl>().ToArray();
                    start = rows.Select(r => r.OptionName + "=" + r.TagDefultValueP).ToArray();
                    TextBox resultId = (TextBox)rows[0].Controls.OfType<TextBox>().Single();
                    // A blank resultID makes Done show MSG_0005 with the INF_Parameter text, and
                    // the form stays visible for another try.
                    resultId.Text = "";
                    Ui.Answer(DialogResult.OK, seen);
                    Ui.Click(form, "btnDone");
                    stayedOpen = form.Visible;
                    // Valid values let the second Done close the form, and they become the
                    // designer's ResultID and GroupID.
                    resultId.Text = "20";
                    rows[1].Controls.OfType<TextBox>().Single().Text = "3";
                    Ui.Click(form, "btnDone");
                });
                Ui.Menu(designer, "tsmiSetPrameter");
                Assert.Equal(new[] { "resultID=4", "groupID=2" }, start);
                Assert.Equal(new[] { string.Format(Local("MSG_0005"), Local("INF_Parameter")) }, seen);
                Assert.True(stayedOpen);
                Assert.Equal(20, designer.ResultID);
                Assert.Equal(3, designer.GroupID);
                designer.Close();
            }
        }

        [Fact]
        public void ANewTagJoinsTheMenuAndWritesItsExpression()
        {
            // The menu file's text is kept here and written back in finally, because the tag added
            // below must reappear after a reload.
            string menu = CommonUtil.GetLocaleMenuXmlFileName();
            string original = File.ReadAllText(menu);
            string template = Templates.Designable(Templates.NewFolder());
            try
            {
                using (new TrialState(true))
                {
                    ExcelTemplateDesigner designer = Open(template);
                    List<string> seen = new List<string>();
                    Ui.When(f => f is CreateControlForm, form =>
                    {
                        // Done with the fields still empty is refused with MSG_0005, naming the
                        // field quoted in the assert below.
                        Ui.Answer(DialogResult.OK, seen);
                        Ui.Click(form, "btnDone");
                        UserTag tag = Ui.All(form).OfType<UserTag>().Single();
                        // The name becomes the tree node and expression name. The checked box and
                        // the default text become isRequired=true and text= in the written
                        // expression.
                        Ui.All(tag).First(c => c.Name == "txtTagName").Text = "memoText";
                        Ui.All(tag).First(c => c.Name == "txtTagNameJP").Text = "備考欄";
                        Ui.All(tag).First(c => c.Name == "textTagDefultValue").Text = "なし";
                        ((CheckBox)Ui.All(tag).First(c => c.Name == "chkNecessary")).Checked = true;
                        Ui.Click(form, "btnDone");
                    });
                    Ui.DoubleClickNode(designer, "newTag");
                    Assert.Equal(new[] { string.Format(Local("MSG_0005"), "タグ名") }, seen);

                    // Reloading the menu raises the licence dialog again, which is answered with
                    // btnTry.
                    Ui.When(f => f is FrmRegLicense, f => Ui.Click(f, "btnTry"));
                    Ui.Menu(designer, "tsmiRelordXML");
                    Options(new Dictionary<string, string>(), "btnOK");
                    Ui.DoubleClickNode(designer, "memoText");
                    CloseSaving(designer);
                    // The new tag takes resultID 8, the template's starting counter, then its
                    // isRequired and text options.
                    Assert.Equal("${memoText?resultID=8&isRequired=true&text=なし}", Text(Saved(template), "B2"));
                }
            }
            finally
            {
                File.WriteAllText(menu, original);
            }
        }
    }
}
