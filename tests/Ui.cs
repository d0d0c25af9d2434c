using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelDesigner;
using ExcelDesigner.From;
using LicenseLibrary;
using Microsoft.Win32;

namespace Tests
{
    /// <summary>Drives the designer's forms as a user does: menus, buttons, and modal dialogs answered from a timer.</summary>
    internal static class Ui
    {
        /// <summary>Runs act, once, on the first open form that matches.</summary>
        internal static void When(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        internal static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>Answers the next message box, noting its text.</summary>
        internal static void Answer(DialogResult answer, List<string> seen)
        {
            When(IsMessageBox, box =>
            {
                seen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = answer;
            });
        }

        /// <summary>Chooses a file in the next file dialog.</summary>
        internal static void ChooseFile(string path)
        {
            When(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", dialog =>
            {
                List<Control> controls = All(dialog).ToList();
                controls.First(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)controls.First(c => c is Button && (c.Text == "Open" || c.Text == "Save"))).PerformClick();
            });
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                {
                    yield return inner;
                }
            }
        }

        internal static void Click(Form form, string buttonName)
        {
            ((Button)All(form).First(c => c.Name == buttonName)).PerformClick();
        }

        internal static void Menu(Form form, string itemName)
        {
            ToolStripMenuItem item = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(top => top.DropDownItems.OfType<ToolStripMenuItem>()).First(i => i.Name == itemName);
            item.PerformClick();
            Pump();
        }

        /// <summary>Double-clicks the tree node of the menu element with this name.</summary>
        internal static void DoubleClickNode(ExcelTemplateDesigner designer, string name)
        {
            TreeView tree = Field<TreeView>(designer, "treeView1");
            TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(root => root.Nodes.Cast<TreeNode>()).First(n => n.Name == name);
            designer.GetType().GetMethod("treeView1_NodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(designer, new object[] { tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            Pump();
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>Runs the designer's own start, Program.Main, until the program ends.</summary>
        internal static void RunMain()
        {
            typeof(ExcelTemplateDesigner).Assembly.EntryPoint.Invoke(null, null);
            // Mono's Application.Run leaves the disposed window as this thread's main form when
            // showing it fails; the program ends there, but later tests would build menus for it.
            object thread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic)
                .GetProperty("Current", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
            thread.GetType().GetProperty("Context", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(thread, null);
        }

        /// <summary>Starts the designer as Program does, trying the trial in the licence dialog.</summary>
        internal static ExcelTemplateDesigner Start()
        {
            When(f => f is FrmRegLicense, f => Click(f, "btnTry"));
            ExcelTemplateDesigner designer = new ExcelTemplateDesigner();
            designer.Show();
            Pump();
            return designer;
        }
    }

    /// <summary>
    /// The install date that the setup action records and the designer's record of use, set for a
    /// test and put back after it.
    /// </summary>
    internal sealed class TrialState : IDisposable
    {
        private readonly string installDate;
        private readonly string recordFile;
        private readonly byte[] record;

        internal TrialState(bool installed)
        {
            installDate = SetupActionTests.ReadInstallDate();
            recordFile = Ui.Field<string>(new UseRecord(), "strFileName");
            record = File.Exists(recordFile) ? File.ReadAllBytes(recordFile) : null;
            File.Delete(recordFile);
            SetupActionTests.SetInstallDate(null);
            if (installed)
            {
                SetupActionTests.RunInstallUtil();
            }
        }

        internal string RecordFile
        {
            get { return recordFile; }
        }

        public void Dispose()
        {
            SetupActionTests.SetInstallDate(installDate);
            File.Delete(recordFile);
            if (record != null)
            {
                File.WriteAllBytes(recordFile, record);
            }
            StaticData.currentLicenseMode = null;
        }
    }
}
