/*
 * Hosts an Excel instance, driven through COM interop, inside docPanel, and lists the insertable
 * items from a localized menu XML in treeView1; double-clicking an item hands the open workbook to
 * an options dialog or to a control class. The fields currentExcelApp and currentExcelDocument are
 * the shared state: creating or opening a template sets them, closing quits Excel and clears them,
 * and node handling refuses to act while either is null. ResultID and GroupID are reset to 1 on
 * new or open, recomputed from an opened file, and passed through ModelContext and ParameterForm.
 * Loading checks the license and stores it in StaticData; closing records the use time and asks
 * whether to save before quitting Excel.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using com.calnotec.ipad;
using ExcelDesigner.From.Common;
using ExcelDesigner.From.Control;
using ExcelDesigner.From.Model;
using ExcelDesigner.Parser;
using ExcelDesigner.From;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace ExcelDesigner.From
{
    /// <summary>
    /// ExcelTemplateDesigner found 
    /// </summary>
    public partial class ExcelTemplateDesigner : BaseForm
    {
		// License key format information
		private const string STR_DE = "DE";

        /// <summary>
        /// The Excel application object.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application currentExcelApp;

        /// <summary>
        /// The current Excel document object.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Workbook currentExcelDocument;

        /// <summary>
        /// The current template file name.
        /// </summary>
        private string currentTemplateFilename;

        /// <summary>
        /// bufferedArrayListList
        /// </summary>
        private Hashtable bufferedArrayListList;

        /// <summary>
        /// Worksheet objects of the opened workbook, in index order from 1. tsmiOpenTemplate_Click
        /// fills it, and its finally block uses it to key bufferedArrayListList by sheet name;
        /// creating a new template does not refill it.
        /// </summary>
        private ArrayList templateSheetsList;
        
        /// <summary>
        /// Written in OnClosing and read by IsTimeChanged during the license check, so it must
        /// exist before the form loads.
        /// </summary>
        private UseRecord useRecordController;
        /// <summary>
        /// Reused by every OnLoad; the tree is cleared before each reload, so only nodes built from
        /// the current contents stay on screen.
        /// </summary>
        private XmlDocument xmlDocument = new XmlDocument();
        /// <summary>
        /// constructor
        /// </summary>
        public ExcelTemplateDesigner()
        {
            InitializeComponent();
            // Created after InitializeComponent but before Load fires, because GetLicenseStatus
            // reaches it through IsTimeChanged.
            this.useRecordController = new UseRecord();
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menus, image list and tooltip
        /// created with it, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// form onloading
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Any failure, such as a missing file, malformed XML or a root without namejp, is
            // swallowed here, and the tree keeps whatever groups were added before the failure.
            try
            {
                // Raises the Load event first, so ExcelTemplateDesigner_Load and the license check
                // run before the tree is built.
                base.OnLoad(e);

                // Clearing first makes the method repeatable, which tsmiRelordXML_Click depends
                // on.
                this.treeView1.Nodes.Clear();
                this.xmlDocument.Load(CommonUtil.GetLocaleMenuXmlFileName());
                // Every root element anywhere in the document becomes one top-level group node.
                XmlNodeList rootNodeList = this.xmlDocument.GetElementsByTagName("root");
                
                foreach (XmlNode rootNode in rootNodeList)
                {
                    // A root with a kbn attribute is kept only when that value, compared
                    // case-insensitively, is "all" or the name of TemplateType.EXCEL; a root
                    // without kbn is always kept. For example, kbn="ALL" and kbn="Excel" are kept
                    // and any other value is skipped.
                    if (rootNode.Attributes != null
                        && rootNode.Attributes["kbn"] != null
                        && rootNode.Attributes["kbn"].Value.ToLower() != "all"
                        && rootNode.Attributes["kbn"].Value.ToLower() != TemplateType.EXCEL.ToString().ToLower())
                    {
                        continue;
                    }
                    TreeNode tn0 = new TreeNode();
                    // namejp is read without a null check on roots, so a root lacking it throws
                    // and ends the loading of all later roots.
                    tn0.Text = rootNode.Attributes["namejp"].Value;
                    if (rootNode.HasChildNodes)
                    {
                        foreach (XmlNode childNode in rootNode.ChildNodes)
                        {
                            // Children come in three kinds: separator elements become plain nodes,
                            // elements with a non-empty controlclass become ControlTreeNode, and
                            // everything else becomes ModelTreeNode. The double-click handler uses
                            // this split to choose its behaviour.
                            if (childNode.Name == "separator")
                            {
                                TreeNode tn2 = new TreeNode();
                                if (childNode.Attributes != null && childNode.Attributes["text"] != null)
                                {
                                    tn2.Text = childNode.Attributes["text"].Value;
                                }
                                // Index 3 is sep.gif in imageList1; a separator without a text
                                // attribute shows empty text.
                                tn2.ImageIndex = 3;
                                tn0.Nodes.Add(tn2);
                            }
                            else if (childNode.Attributes != null
                                && childNode.Attributes["controlclass"] != null
                                && childNode.Attributes["controlclass"].Value != string.Empty)
                            {
                                // Index 2 below is control.gif; the XmlNode is kept on the node so
                                // the double-click handler can pass it to
                                // CommonUtil.InstanceControl.
                                ControlTreeNode tn2 = new ControlTreeNode();
                                tn2.Name = childNode.Name;
                                if (childNode.Attributes == null
                                    || childNode.Attributes["namejp"] == null)
                                {
                                    tn2.Text = childNode.Name;
                                }
                                else
                                {
                                    tn2.Text = childNode.Attributes["namejp"].Value;
                                }
                                if (childNode.Attributes != null
                                    && childNode.Attributes["desc"] != null)
                                {
                                    tn2.ToolTipText = childNode.Attributes["desc"].Value;
                                }
                                tn2.XmlNode = childNode;
                                tn2.ImageIndex = 2;
                                tn0.Nodes.Add(tn2);
                            }
                            else
                            {
                                // Index 1 below is options.gif; the XmlNode kept here is handed to
                                // OptionsSetting, which works from the node's attributes and
                                // children.
                                ModelTreeNode tn2 = new ModelTreeNode();
                                tn2.Name = childNode.Name;
                                if (childNode.Attributes == null
                                    || childNode.Attributes["namejp"] == null)
                                {
                                    tn2.Text = childNode.Name;
                                }
                                else
                                {
                                    tn2.Text = childNode.Attributes["namejp"].Value;
                                }
                                if (childNode.Attributes != null
                                    && childNode.Attributes["desc"] != null)
                                {
                                    tn2.ToolTipText = childNode.Attributes["desc"].Value;
                                }
                                tn2.XmlNode = childNode;
                                tn2.ImageIndex = 1;
                                tn0.Nodes.Add(tn2);
                            }
                        }
                    }
                    this.treeView1.Nodes.Add(tn0);
                }

                // Expands every group so all items are visible at once.
                this.treeView1.ExpandAll();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Form is closing so clean up old template files.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base call comes first; setting e.Cancel later still stops the close, because the
            // flag is read after this method returns.
            base.OnClosing(e);

            // 使用時間の記録
            this.useRecordController.WriteUsingTime();

            // With no Excel instance the form closes without asking anything.
            if (this.currentExcelApp != null)
            {
                // Yes saves and closes every workbook, No closes them without saving, and Cancel
                // (or dismissing) keeps the form open.
                DialogResult confirmResult = CMessageBox.ShowConfirmYesNoCancelBox("MSG_0006");
                if(confirmResult == DialogResult.Yes)
                {
                    try
                    {
                        // Iterates all workbooks of the Excel application, not only
                        // currentExcelDocument, so workbooks the user opened inside the embedded
                        // window are handled too. Each one has its own try so one failure does not
                        // stop the rest.
                        foreach (Workbook wb in this.currentExcelApp.Workbooks)
                        {
                            try
                            {
                                wb.Save();
                                wb.Close(true, Missing.Value, Missing.Value);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                        // Excel was already quit or closed: there are no workbooks left to list.
                    }

                    try
                    {
                        // After Quit, ReleaseComObject drops the interop reference. The generation
                        // is read before the field is nulled because the object can no longer be
                        // reached afterwards, and GC.Collect then collects up to that generation.
                        currentExcelApp.Quit();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currentExcelApp);
                        int gen = GC.GetGeneration(currentExcelApp);
                        currentExcelApp = null;
                        GC.Collect(gen);
                    }
                    catch
                    {
                    }
                }
                else if (confirmResult == DialogResult.No)
                {
                    try
                    {
                        foreach (Workbook wb in this.currentExcelApp.Workbooks)
                        {
                            try
                            {
                                // Marking the workbook as saved makes Excel treat it as unchanged
                                // before Close runs.
                                wb.Saved = true;
                                wb.Close(true, Missing.Value, Missing.Value);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        currentExcelApp.Quit();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currentExcelApp);
                        int gen = GC.GetGeneration(currentExcelApp);
                        currentExcelApp = null;
                        GC.Collect(gen);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Cancelling leaves the form, Excel and the workbook exactly as they were.
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Wired to NodeMouseDoubleClick. Group and separator nodes skip both branches below, so
        /// only the progress bar is reset and the status label is cleared.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Items need an open workbook; the guard also ensures bufferedArrayListList is
            // non-null, because both create and open build it in their finally blocks.
            if ((e.Node is ModelTreeNode || e.Node is ControlTreeNode)
                && (this.currentExcelApp == null || this.currentExcelDocument == null))
            {
                CMessageBox.ShowWarningBox(CommonFunction.GetLocalString("MSG_0008"));
                return;
            }

            // The bar is a pass or fail indicator: it is set to Maximum when the dialog returns OK
            // and to Minimum otherwise.
            this.toolStripProgressBar1.Value = 0;

            if (e.Node is ModelTreeNode)
            {
                XmlNode tempNode = (e.Node as ModelTreeNode).XmlNode;
                if (tempNode.Attributes != null)
                {
                    if (tempNode.Attributes["namejp"] != null)
                    {
                        // The status text is namejp (or the element name) followed by desc after a
                        // full-width colon, for example "Title：Shows the title". It is cleared
                        // again at the end, so it is visible only while the dialog is open.
                        this.toolStripStatusLabel1.Text = tempNode.Attributes["namejp"].Value;
                    }
                    else
                    {
                        this.toolStripStatusLabel1.Text = tempNode.Name;
                    }

                    if (tempNode.Attributes["desc"] != null)
                    {
                        this.toolStripStatusLabel1.Text += "：" + tempNode.Attributes["desc"].Value;
                    }
                }

                // The context holds the form's own Hashtable instance rather than a copy, so lists
                // the dialog adds under a sheet name persist for later items.
                ModelContext modelContext = new ModelContext();
                modelContext.BufferedList = this.bufferedArrayListList;
                modelContext.TemplateType = TemplateType.EXCEL;
                modelContext.ResultID = this.ResultID;
                modelContext.GroupID = this.GroupID;

                OptionsSetting optionsSettingForm = new OptionsSetting();
                optionsSettingForm.XmlNode = tempNode;
                optionsSettingForm.Context = modelContext;
                optionsSettingForm.ApplicationClassE = this.currentExcelApp;
                optionsSettingForm.DocumentE = this.currentExcelDocument;

                // The text of the active cell in Excel is passed as the dialog's starting content.
                string selectedContent = currentExcelApp.ActiveCell.Text.ToString();
                optionsSettingForm.SelectedContent = selectedContent;

                if (optionsSettingForm.ShowDialog() == DialogResult.OK)
                {
                    this.toolStripProgressBar1.Value = this.toolStripProgressBar1.Maximum;
                }
                else
                {
                    this.toolStripProgressBar1.Value = this.toolStripProgressBar1.Minimum;
                }
                // keep value after update
                this.ResultID = modelContext.ResultID;
                this.GroupID = modelContext.GroupID;
            }
            else if (e.Node is ControlTreeNode)
            {
                try
                {
                    XmlNode tempNode = (e.Node as ControlTreeNode).XmlNode;

                    CommonUtil util = new CommonUtil();
                    // Builds the control object from the node's XML.
                    ExcelDesigner.From.Control.BaseControl control = util.InstanceControl(tempNode);

                    // if instance control error, create base control
                    if (control == null)
                    {
                        control = new ExcelDesigner.From.Control.BaseControl();
                    }

                    // The context carries the current file name and the shared save dialog into
                    // the control, and brings a possibly changed file name back.
                    ExcelDesigner.From.Control.ControlContext baseControlContext = new ExcelDesigner.From.Control.ControlContext();
                    baseControlContext.TemplateFilename = this.currentTemplateFilename;
                    baseControlContext.SaveFileDialog = this.saveFileDialog;
                    baseControlContext.TemplateType = TemplateType.EXCEL;
                    control.Execute(this.currentExcelApp, this.currentExcelDocument, baseControlContext);

                    // Read back so that a file name the control stored in the context becomes the
                    // current template name.
                    this.currentTemplateFilename = baseControlContext.TemplateFilename;
                }
                catch (Exception x)
                {
                    // Control errors are shown to the user and not rethrown, so the status label
                    // is still cleared below.
                    CMessageBox.ShowErrorMessage(x.Message);
                }
            }
            this.toolStripStatusLabel1.Text = "";
        }

        /// <summary>
        /// Create a new template.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiCreateNewTemplate_Click(object sender, EventArgs e)
        {
            //現在ののExcelが存在する場合
            if (this.currentExcelDocument != null
                || this.currentExcelApp != null)
            {
                // Yes saves and closes the current workbook, No closes it without saving, and
                // Cancel returns before anything is created.
                DialogResult confirmResult = CMessageBox.ShowConfirmYesNoCancelBox("MSG_0007");
                if (confirmResult == DialogResult.Yes)
                {
                    // Save old template file first
                    object backup = true;
                    object missing = Missing.Value;

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            // The save is explicit; Saved is then set to true so Close does not
                            // prompt a second time.
                            this.currentExcelDocument.Save();
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(backup, missing, missing);
                            // Reset only after a successful save; both IDs are set to 1 again
                            // below in any case.
                            ResultID = 1;
                            GroupID = 1;

                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }

                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            // Quit is called without nulling the fields, because they are
                            // overwritten by the new instance below.
                            this.currentExcelApp.Quit();
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }
                }
                else if (confirmResult == DialogResult.No)
                {
                    object backup = false;
                    object missing = Missing.Value;

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(backup, missing, missing);
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }

                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            this.currentExcelApp.Quit();
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }
                }
                else
                {
                    // Cancel keeps the current workbook and Excel instance untouched.
                    return;
                }
            }

            // Set filter
            this.saveFileDialog.Filter = "Excel|*.xlsx";
            // Clean this value.
            ResultID = 1;
            // Both IDs start again at 1 because a new workbook has no earlier results.
            GroupID = 1;

            object paramMissing = Missing.Value;
            object noSave = false;
            // A new workbook has no file yet, so controls receive a null TemplateFilename until
            // one of them sets it.
            this.currentTemplateFilename = null;
            try
            {
                // Create Excel instance
                this.currentExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

                // Excel is shown minimized, reparented into docPanel, and then maximized, so it
                // ends up filling the panel.
                this.currentExcelApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized;

                this.currentExcelApp.Visible = true;

                // Create Excel document instance;
                this.currentExcelDocument = this.currentExcelApp.Workbooks.Add(Missing.Value);
    
                // Looks up the top-level Excel main window by its class name; SetParent moves it
                // into docPanel. A result of 0 means no window was found, and Excel then stays a
                // separate window.
                int hWnd = User32.FindWindow("XLMAIN", null);
                if (0 != hWnd)
                {
                    User32.SetParent(hWnd, this.docPanel.Handle.ToInt32());
                }

                this.currentExcelApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;
            }
            catch (Exception x)
            {
                // One exact message text is suppressed from the error box; the cleanup below runs
                // for every exception.
                if (x.Message != "コマンドは正常終了できませんでした。") // if have another instance, will show exception when open excel
                {
                    MessageBox.Show(x.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Closes without saving and quits, then nulls both fields so the other handlers
                // see no instance.
                if (this.currentExcelDocument != null)
                {
                    try
                    {
                        this.currentExcelDocument.Saved = true;
                        this.currentExcelDocument.Close(noSave, paramMissing, paramMissing);
                    }
                    catch
                    {
                    }
                    this.currentExcelDocument = null;
                }
                if (this.currentExcelApp != null)
                {
                    try
                    {
                        this.currentExcelApp.Quit();
                    }
                    catch
                    {
                    }
                    this.currentExcelApp = null;
                }
            }
            finally
            {
                // Runs on success and failure alike, giving an empty buffer table; unlike opening,
                // no per-sheet lists are added for a new workbook.
                this.bufferedArrayListList = new Hashtable();
            }
        }

        /// <summary>
        /// Open exist template.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiOpenTemplate_Click(object sender, EventArgs e)
        {
            // 現在ののExcelが存在する場合
            if (this.currentExcelDocument != null
                || this.currentExcelApp != null)
            {
                // Same save, discard or cancel choice as for a new template. It is asked before
                // the file dialog, so cancelling the file dialog still leaves the old instance
                // quit, and the fields no longer refer to it.
                DialogResult confirmResult = CMessageBox.ShowConfirmYesNoCancelBox("MSG_0007");
                // Yes saves before closing, No closes without saving, and Cancel returns with the
                // old instance intact.
                if (confirmResult == DialogResult.Yes)
                {
                    // Save old template file first
                    object backup = true;
                    object missing = Missing.Value;

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            this.currentExcelDocument.Save();
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(backup, missing, missing);
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }

                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            this.currentExcelApp.Quit();
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }
                }
                else if (confirmResult == DialogResult.No)
                {
                    object backup = false;
                    object missing = Missing.Value;

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(backup, missing, missing);
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }

                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            this.currentExcelApp.Quit();
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }
                }
                else
                {
                    return;
                }
                this.currentExcelDocument = null;
                this.currentExcelApp = null;
            }

            // Set filter
            this.openFileDialog.Filter = "Excel|*.xlsx";
            // result id start from 1
            ResultID = 1;
            GroupID = 1;
            // The IDs are reset before the file dialog, so cancelling it still leaves them at 1.
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                object missing = Type.Missing;
                object noSave = false;

                try
                {
                    // Create Excel instance
                    this.currentExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

                    this.currentExcelApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized;

                    this.currentExcelApp.Visible = true;

                    // Embed the window of excel into current form
                    int hWnd = User32.FindWindow("XLMAIN", null);
                    // Here the window is reparented before the file is opened, whereas a new
                    // template adds its workbook first.
                    if (0 != hWnd)
                    {
                        User32.SetParent(hWnd, this.docPanel.Handle.ToInt32());
                    }
                    // Open template file
                    string oldFile = this.openFileDialog.FileName;
                    this.currentTemplateFilename = this.openFileDialog.FileName;
                    object readOnly = false;

                    this.templateSheetsList = new ArrayList();
                    // Opens the chosen file writable; every other parameter is Missing.Value so
                    // Excel uses its defaults.
                    this.currentExcelDocument = this.currentExcelApp.Workbooks._Open(oldFile, Missing.Value, readOnly, Missing.Value, Missing.Value, Missing.Value, Missing.Value
                                                                                                                                    , Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                    // The Worksheets collection is 1-based, hence i runs from 1 to Count
                    // inclusive; with three sheets it reads indices 1, 2 and 3.
                    for (int i = 1; i <= this.currentExcelDocument.Worksheets.Count; i++)
                    {
                        this.templateSheetsList.Add(this.currentExcelDocument.Worksheets[i]);
                    }
                    this.currentExcelApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;

                    // Recomputed from the active sheet so that new results continue after the
                    // highest ID already in the file.
                    this.ResultID = this.GetNextResultIDFromOldFile();
                }
                catch (Exception x)
                {
                    if (x.Message != "コマンドは正常終了できませんでした。") // if have another instance, will show exception when open excel
                    {
                        MessageBox.Show(x.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(noSave, missing, missing);
                        }
                        catch
                        {
                        }
                        this.currentExcelDocument = null;
                    }
                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            this.currentExcelApp.Quit();
                        }
                        catch
                        {
                        }
                        this.currentExcelApp = null;
                    }
                }
                finally
                {
                    // Gives each sheet an empty ArrayList keyed by its name. If the sheet list was
                    // never created or a sheet cannot be read, the exception is swallowed and the
                    // table keeps the entries added so far.
                    this.bufferedArrayListList = new Hashtable();
                    try
                    {
                        foreach (object ht in this.templateSheetsList)
                        {
                            Worksheet ws = (Worksheet)ht;
                            ArrayList al = new ArrayList();
                            this.bufferedArrayListList.Add(ws.Name, al);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Close template.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiClose_Click(object sender, EventArgs e)
        {
            // Does nothing unless both an Excel instance and a workbook exist.
            if (this.currentExcelApp != null
                && this.currentExcelDocument != null)
            {
                // Save current template file first
                DialogResult confirmResult = CMessageBox.ShowConfirmYesNoCancelBox("MSG_0006");
                // Cancel, or dismissing the box, leaves the workbook open.
                if (confirmResult == DialogResult.Yes)
                {
                    // Save old template file first
                    object backup = true;
                    object missing = Missing.Value;

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            this.currentExcelDocument.Save();
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(backup, missing, missing);
                            // The field is nulled only after Close succeeds, so a failed close
                            // keeps the reference.
                            this.currentExcelDocument = null;
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }

                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            this.currentExcelApp.Quit();
                            // Nulled only after a successful Quit; the buffer table and IDs are
                            // left as they are.
                            this.currentExcelApp = null;
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }
                }
                else if (confirmResult == DialogResult.No)
                {
                    object backup = false;
                    object missing = Missing.Value;

                    if (this.currentExcelDocument != null)
                    {
                        try
                        {
                            this.currentExcelDocument.Saved = true;
                            this.currentExcelDocument.Close(backup, missing, missing);
                            this.currentExcelDocument = null;
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }

                    if (this.currentExcelApp != null)
                    {
                        try
                        {
                            this.currentExcelApp.Quit();
                            this.currentExcelApp = null;
                        }
                        catch (Exception x)
                        {
                            CMessageBox.ShowErrorMessage(x.Message);
                        }
                    }
                }
            }
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            // Goes through OnClosing, so the save prompt and use-time recording still happen.
            this.Close();
        }

        private void docPanel_DoubleClick(object sender, EventArgs e)
        {
            // Ctrl+double-click on the empty panel creates a new template; a plain double-click
            // opens an existing one.
            if ((ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
            {
                this.tsmiCreateNewTemplate_Click(sender, e);
            }
            else
            {
                this.tsmiOpenTemplate_Click(sender, e);
            }
        }

        /// <summary>
        /// docPanel's context menu items simply delegate to the matching File menu handlers.
        /// </summary>
        private void cmiNew_Click(object sender, EventArgs e)
        {
            this.tsmiCreateNewTemplate_Click(sender, e);
        }

        private void cmiOpen_Click(object sender, EventArgs e)
        {
            this.tsmiOpenTemplate_Click(sender, e);
        }

        private void cmsClose_Click(object sender, EventArgs e)
        {
            this.tsmiClose_Click(sender, e);
        }

        /// <summary>
        /// Force to read file again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiRelordXML_Click(object sender, EventArgs e)
        {
            // OnLoad calls base.OnLoad, so this also raises Load again, and
            // ExcelTemplateDesigner_Load repeats the license check.
            this.OnLoad(e);
        }

        /// <summary>
        /// Select the tree node under the cursor on right button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click does not change the TreeView selection by itself; this selects the
            // node under the cursor before contextMenuStrip1 opens.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode tn = this.treeView1.GetNodeAt(e.X, e.Y);
                if (tn != null)
                {
                    this.treeView1.SelectedNode = tn;
                }
            }
        }

        private void tsmiSetPrameter_Click(object sender, EventArgs e)
        {
            // The IDs are copied back whatever the dialog result, so the form takes on whatever
            // values the dialog holds when it closes.
            ParameterForm pf = new ParameterForm();
            pf.ResultID = this.ResultID;
            pf.GroupID = this.GroupID;
            pf.ShowDialog();

            this.ResultID = pf.ResultID;
            this.GroupID = pf.GroupID;
        }

        /// <summary>
        /// Runs inside the base.OnLoad call at the start of OnLoad, so the license check finishes
        /// before the tree is built.
        /// </summary>
        private void ExcelTemplateDesigner_Load(object sender, EventArgs e)
        {
            this.GetLicenseStatus();
        }

        /// <summary>
        /// Takes the license from the License app setting, or, when that is empty, reads an
        /// encrypted date from the registry value named by STR_DE. An unreadable date marks the
        /// license as an expired trial. Otherwise LicenseLibrary.Common.GetLicense decides, and the
        /// result is stored in StaticData.
        /// </summary>
        private void GetLicenseStatus()
        {
            string license = "";
            string keyText = "";
            DateTime dateKey = new DateTime();

            LicenseLibrary.LicenseMode currentLicense = new LicenseLibrary.LicenseMode();

            // get license keys
            if (ConfigurationManager.AppSettings.AllKeys.Contains("License"))
            {
                license = ConfigurationManager.AppSettings["License"];
            }

            // if license is blank, find from registry
            if (license == "")
            {
                Microsoft.Win32.RegistryKey calnotec = null;
                object calnotec_key = null;
                try
                {
                    // Opening the key fails quietly: a missing key or an exception leaves calnotec
                    // null, and dateKey keeps its default value.
                    calnotec = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\CalnoTec\NEICLT");
                }
                catch
                {}
                if (calnotec != null)
                {
                    calnotec_key = calnotec.GetValue(ExcelTemplateDesigner.STR_DE);
                }

                if (calnotec_key != null)
                {
                    keyText = calnotec_key.ToString();
                    // The stored value is decrypted and must parse as a DateTime; the parsed date
                    // becomes dateKey for GetLicense.
                    keyText = new LicenseLibrary.Des().DecryptString(keyText);

                    // if cann't convert, key error
                    if (DateTime.TryParse(keyText, out dateKey) == false)
                    {
                        // A value that does not parse as a date marks the license as an expired
                        // trial and returns, skipping the registration dialog.
                        currentLicense.IsTrail = true;
                        currentLicense.IsExpired = true;

                        // Save current license
                        StaticData.currentLicenseMode = currentLicense;
                        return;
                    }
                }
            }

            // Receives either the configured license with a default dateKey, or an empty license
            // with the date taken from the registry.
            currentLicense = LicenseLibrary.Common.GetLicense(license, dateKey);
            // Save current license
            StaticData.currentLicenseMode = currentLicense;

            // if is trail
            if (currentLicense == null || StaticData.currentLicenseMode.IsTrail)
            {
                // to check whether time had been reset
                bool isTimeChanged = this.IsTimeChanged();
                // A clock set back before the last recorded use forces expiry, and ResetDay is set
                // to 0.
                if (isTimeChanged)
                {
                    currentLicense.IsExpired = true;
                    currentLicense.IsTrail = true;
                    currentLicense.ResetDay = 0;
                }
                // show register license info
                new FrmRegLicense().ShowDialog();

                // StaticData is read again after the dialog, so the mode stored there when it
                // closes decides whether the title gets the version suffix.
                if (StaticData.currentLicenseMode.IsTrail == true)
                {
                    this.Text += "(" + CommonFunction.GetLocalString("INF_Version") + ")";
                }
            }
            else
            {
                // A non-trial license must also match the ProductionCode app setting; a mismatch
                // is treated as an expired trial and shows the registration dialog.
                string pdNo = System.Configuration.ConfigurationManager.AppSettings["ProductionCode"];
                bool rightLicense = LicenseLibrary.Common.IsLicenseRight(license, pdNo);

                if (rightLicense == false)
                {
                    currentLicense.IsExpired = true;
                    currentLicense.IsTrail = true;
                    currentLicense.ResetDay = 0;

                    // show register license info
                    new FrmRegLicense().ShowDialog();

                    if (StaticData.currentLicenseMode.IsTrail == true)
                    {
                        this.Text += "(" + CommonFunction.GetLocalString("INF_Version") + ")";
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the last recorded use time is later than the current time, for
        /// example a last use of 10:00 against a current time of 09:00.
        /// </summary>
        private bool IsTimeChanged()
        {
            DateTime lastTime = this.useRecordController.ReadLastUsingTime();

            // 前回からデータがなし、変更しかったことで
            if (lastTime == default(DateTime))
            {
                // default(DateTime) means no earlier use was recorded, so this is never counted as
                // a change.
                return false;
            }
            // 現在時間は前回時間より小さい場合、強制的に期限切れにする。
            if (DateTime.Now.CompareTo(lastTime) < 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// choose maxi id from old file.
        /// </summary>
        /// <returns></returns>
        private int GetNextResultIDFromOldFile()
        {
            // 1 is the result when there is no document, no print area, or any exception.
            int result = 1;

            try
            {
                if (currentExcelDocument == null)
                {
                    return result;
                }

                // Only the active sheet is read; IDs on other sheets are not taken into account.
                Worksheet oriSheet = (Worksheet)currentExcelDocument.ActiveSheet;

                string printArea = oriSheet.PageSetup.PrintArea;
                if (string.IsNullOrEmpty(printArea))
                {
                    // Without a print area there is no range to parse, so the user is told and
                    // numbering starts at 1.
                    CMessageBox.ShowMessage("MSG_0009");
                    return result;
                }

                DocumentFramework framework = new DocumentFramework();

                ExcelDocumentReader reader = new ExcelDocumentReader();
                // Cells inside the print area are parsed first and shapes second, both into the
                // same framework.
                reader.ParseCellInfoFromExcel(framework, oriSheet, printArea);
                reader.ParseShapeInfoFromExcelCell(oriSheet, framework);

                if (framework != null && framework.ControlObjectList != null)
                {
                    // Continues after the highest ID found; for example, a highest ID of 7 gives
                    // 8.
                    result = framework.GetMaxResultID() + 1;
                }
            }
            catch (Exception x)
            {
                CMessageBox.ShowErrorMessage(x.Message);
            }

            return result;
        }
    }
}
