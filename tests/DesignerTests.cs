/*
 * Covers the designer's start-up and file handling. That includes the licence dialog in trial and
 * expired states, the record of last use, and building the control tree from the locale menu XML.
 * It also covers creating, opening, closing and exiting templates, and SerializeController round
 * trips. Form tests queue Ui.When handlers and Ui.Answer replies before the action that raises a
 * dialog, then assert on values captured inside the handler. Excel state is read through the
 * designer's private fields currentExcelDocument and currentExcelApp, and saved cells through
 * NPOI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelDesigner;
using ExcelDesigner.From;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Xunit;

namespace Tests
{
    public class DesignerTests
    {
        private static string Local(string key)
        {
            return CommonFunction.GetLocalString(key);
        }

        [Fact]
        public void LicenceDialogShowsTheTrialAndRefusesWrongKeys()
        {
            using (new TrialState(true))
            {
                List<string> seen = new List<string>();
                string restDays = null, machineCode = null, copied = null;
                // Everything in the handler runs while the dialog is up; its captured values are
                // only asserted after Show and Pump return.
                Ui.When(f => f is FrmRegLicense, dialog =>
                {
                    restDays = Ui.All(dialog).First(c => c.Name == "lblRestDay").Text;
                    machineCode = Ui.All(dialog).First(c => c.Name == "txtMachineID").Text;
                    // The copy button places the shown machine code on the clipboard, so copied
                    // must equal machineCode.
                    Ui.Click(dialog, "btnCopy");
                    copied = Clipboard.GetText();
                    // An empty key and then "1234-5678" each get MSG_0010, and the dialog stays
                    // open for the next step.
                    Ui.Answer(DialogResult.OK, seen);
                    Ui.Click(dialog, "btnCheckLicense");
                    Ui.All(dialog).First(c => c.Name == "txtLicense").Text = "1234-5678";
                    Ui.Answer(DialogResult.OK, seen);
                    Ui.Click(dialog, "btnCheckLicense");
                    // Choosing the trial continues into the designer: IsTrail is set and the title
                    // ends with the localized version in brackets.
                    Ui.Click(dialog, "btnTry");
                });
                ExcelTemplateDesigner designer = new ExcelTemplateDesigner();
                designer.Show();
                Ui.Pump();
                Assert.Equal("30", restDays);
                Assert.Equal(LicenseLibrary.Common.GetMachineCode(), machineCode);
                Assert.Equal(machineCode, copied);
                Assert.Equal(new[] { Local("MSG_0010"), Local("MSG_0010") }, seen);
                Assert.EndsWith("(" + Local("INF_Version") + ")", designer.Text);
                Assert.True(StaticData.currentLicenseMode.IsTrail);
                designer.Close();
            }
        }
    
        [Fact]
        public void WithoutAnInstallDateTheTrialIsOverAndCloseEndsTheProgram()
        {
            // With TrialState(false), btnTry carries the MSG_Close text. Pressing it ends RunMain
            // with every open form disposed and the mode expired.
            using (new TrialState(false))
            {
                string button = null;
                Ui.When(f => f is FrmRegLicense, dialog =>
                {
                    button = Ui.All(dialog).First(c => c.Name == "btnTry").Text;
                    Ui.Click(dialog, "btnTry");
                });
                Ui.RunMain();
                Assert.Equal(Local("MSG_Close"), button);
                Assert.True(StaticData.currentLicenseMode.IsExpired);
                Assert.All(Application.OpenForms.Cast<Form>(), f => Assert.True(f.IsDisposed));
            }
        }

        [Fact]
        public void ARecordOfUseAfterTheClockMakesTheTrialExpire()
        {
            using (TrialState trial = new TrialState(true))
            {
                ExcelTemplateDesigner designer = Ui.Start();
                designer.Close();
                // One start and close records the current time as the last use, so the value read
                // back lies within the last minute.
                DateTime recorded = new UseRecord().ReadLastUsingTime();
                Assert.InRange(recorded, DateTime.Now.AddMinutes(-1), DateTime.Now);

                // The record is overwritten with a last use one day ahead of the clock, encrypted
                // the same way the record is read. The next start then shows 0 days left and
                // expires.
                File.WriteAllText(trial.RecordFile, new LicenseLibrary.Des().EncryptString(DateTime.Now.AddDays(1).ToString()));
                string restDays = null;
                Ui.When(f => f is FrmRegLicense, dialog =>
                {
                    restDays = Ui.All(dialog).First(c => c.Name == "lblRestDay").Text;
                    Ui.Click(dialog, "btnTry");
                });
                Ui.RunMain();
                Assert.Equal("0", restDays);
                Assert.True(StaticData.currentLicenseMode.IsExpired);
                Assert.All(Application.OpenForms.Cast<Form>(), f => Assert.True(f.IsDisposed));
            }
        }

        [Fact]
        public void TreeIsBuiltFromTheMenuXml()
        {
            string menu = Path.Combine(Application.StartupPath, "MyMenuExplan." + System.Globalization.CultureInfo.CurrentCulture.Name + ".xml");
            // The root with kbn 'word' is left out of the tree. The ALL root and the root with no
            // kbn both appear, in file order.
            File.WriteAllText(menu, "<menu><root namejp='Word' kbn='word'><textBox namejp='T'/></root>"
                + "<root namejp='共通' kbn='ALL'><textBox namejp='テキスト' desc='入力欄'/><separator text='--'/>"
                + "<newTag controlclass='ExcelDesigner.From.Control.CreateControl'/></root><root namejp='無区分'/></menu>");
            try
            {
                using (new TrialState(true))
                {
                    ExcelTemplateDesigner designer = Ui.Start();
                    TreeView tree = Ui.Field<TreeView>(designer, "treeView1");
                    Assert.Equal(new[] { "共通", "無区分" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    // In the ALL root, the textBox element becomes a ModelTreeNode with desc as
                    // its tooltip. The separator shows its text attribute. The element with
                    // controlclass becomes a ControlTreeNode named after the element.
                    TreeNode[] items = tree.Nodes[0].Nodes.Cast<TreeNode>().ToArray();
                    Assert.IsType<ExcelDesigner.Parser.ModelTreeNode>(items[0]);
                    Assert.Equal("入力欄", items[0].ToolTipText);
                    Assert.Equal("--", items[1].Text);
                    Assert.IsType<ExcelDesigner.Parser.ControlTreeNode>(items[2]);
                    Assert.Equal("newTag", items[2].Text);

                    // The menu is rewritten before the reload, so the tree must be rebuilt to the
                    // single new root.
                    File.WriteAllText(menu, "<menu><root namejp='再読込'/></menu>");
                    // reloading runs the form's load again, and with it the licence check
                    Ui.When(f => f is FrmRegLicense, f => Ui.Click(f, "btnTry"));
                    Ui.Menu(designer, "tsmiRelordXML");
                    Assert.Equal("再読込", tree.Nodes.Cast<TreeNode>().Single().Text);
                    designer.Close();
                }
            }
            finally
            {
                // The culture-named menu file is removed even when an assert fails.
                File.Delete(menu);
            }
        }
    
        private static Workbook Document(ExcelTemplateDesigner designer)
        {
            // Reads the designer's private Excel workbook field; null means no template is open.
            return Ui.Field<Workbook>(designer, "currentExcelDocument");
        }

        private static string CellText(string path, string address)
        {
            using (MemoryStream data = new MemoryStream(File.ReadAllBytes(path)))
            {
                return Templates.Cell(new NPOI.XSSF.UserModel.XSSFWorkbook(data).GetSheetAt(0), address).ToString();
            }
        }

        /// <summary>
        /// Excel's Cells indexer is one-based (row, column), so [6, 4] is D6, the cell CellText
        /// checks later.
        /// </summary>
        private static void Type(ExcelTemplateDesigner designer, string text)
        {
            ((Worksheet)Document(designer).ActiveSheet).Cells[6, 4].Value2 = text;
        }

        [Fact]
        public void TemplatesAreMadeOpenedAndClosed()
        {
            string folder = Templates.NewFolder();
            string template = Templates.Designable(folder);
            string noArea = Templates.Designable(folder, "noarea.xlsx", false);
            List<string> seen = new List<string>();
            using (new TrialState(true))
            {
                ExcelTemplateDesigner designer = Ui.Start();
                designer.ResultID = 5;
                // A new template resets the counter from 5 to 1 and opens exactly one workbook.
                Ui.Menu(designer, "tsmiCreateNewTemplate");
                Assert.Equal(1, designer.ResultID);
                Assert.Equal(1, Ui.Field<Microsoft.Office.Interop.Excel.Application>(designer, "currentExcelApp").Workbooks.Count);

                // a template without a print area opens with the IDs at 1
                Ui.Answer(DialogResult.No, seen);
                Ui.ChooseFile(noArea);
                Ui.Answer(DialogResult.OK, seen);
                Ui.Menu(designer, "tsmiOpenTemplate");
                // The two queued answers go to the two messages that appear, MSG_0007 then
                // MSG_0009. The counter stays at 1 for the template without a print area.
                Assert.Equal(new[] { Local("MSG_0007"), Local("MSG_0009") }, seen);
                Assert.Equal(1, designer.ResultID);

                Ui.Answer(DialogResult.No, seen);
                Ui.ChooseFile(template);
                Ui.Menu(designer, "tsmiOpenTemplate");
                // A template with its print area opens with the counter at 8.
                Assert.Equal(8, designer.ResultID);

                Type(designer, "edited");
                // Cancel on the close question keeps the edited document open.
                Ui.Answer(DialogResult.Cancel, seen);
                Ui.Menu(designer, "tsmiClose");
                Assert.NotNull(Document(designer));
                // Yes saves D6 and closes the document, and MSG_0006 is the last message shown.
                Ui.Answer(DialogResult.Yes, seen);
                Ui.Menu(designer, "tsmiClose");
                Assert.Null(Document(designer));
                Assert.Equal("edited", CellText(template, "D6"));
                Assert.Equal(Local("MSG_0006"), seen.Last());

                // a new one discarded for another template, and the choice cancelled: none is open
                Ui.Menu(designer, "tsmiCreateNewTemplate");
                // No discards the new template. Pressing Cancel in the file dialog then leaves
                // neither a document nor an Excel application.
                Ui.Answer(DialogResult.No, seen);
                Ui.When(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm",
                    dialog => ((Button)Ui.All(dialog).First(c => c is Button && c.Text == "Cancel")).PerformClick());
                Ui.Menu(designer, "tsmiOpenTemplate");
                Assert.Null(Document(designer));
                Assert.Null(Ui.Field<Microsoft.Office.Interop.Excel.Application>(designer, "currentExcelApp"));

                Ui.ChooseFile(template);
                Ui.Menu(designer, "tsmiOpenTemplate");
                Type(designer, "discarded");
                // Cancel on the exit question keeps the form visible.
                Ui.Answer(DialogResult.Cancel, seen);
                Ui.Menu(designer, "tsmiExit");
                Assert.True(designer.Visible);
                // No exits without saving, so D6 still holds "edited" from the earlier save.
                Ui.Answer(DialogResult.No, seen);
                Ui.Menu(designer, "tsmiExit");
                Assert.True(designer.IsDisposed);
                Assert.Equal("edited", CellText(template, "D6"));
                Assert.Equal(Local("MSG_0006"), seen.Last());
            }
        }

        /// <summary>
        /// Ids starts as [1, 2] so a loaded copy can be compared with it. Extra is typed object so
        /// each test can store a different value type.
        /// </summary>
        [Serializable]
        private class Saved
        {
            public List<int> Ids = new List<int> { 1, 2 };
            public object Extra;
        }

        [Fact]
        public void SavedObjectsLoadBackUnlessTheyHoldAnotherLibrarysType()
        {
            string path = Path.Combine(Templates.NewFolder(), "saved.bin");
            SerializeController<Saved> controller = new SerializeController<Saved>();
            // A file that does not exist yet loads as null rather than throwing.
            Assert.Null(controller.DeserializeFromFile(path));
            controller.SerializeToFile(new Saved { Extra = DateTime.Today }, path);
            Saved loaded = controller.DeserializeFromFile(path);
            Assert.Equal(new List<int> { 1, 2 }, loaded.Ids);
            Assert.Equal(DateTime.Today, loaded.Extra);

            // A System.Drawing.Point in Extra saves, but loading it throws a
            // SerializationException, while the DateTime above came back intact.
            controller.SerializeToFile(new Saved { Extra = new System.Drawing.Point(1, 2) }, path);
            Assert.ThrowsAny<System.Runtime.Serialization.SerializationException>(() => controller.DeserializeFromFile(path));
        }
    }
}
