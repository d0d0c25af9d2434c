/*
 * A fixed dialog around one UserTag editor. Done checks the tag name, loads the locale's menu XML,
 * appends an element named after the tag with three option children, and saves the file in place.
 * Cancel closes through its DialogResult and leaves the file untouched.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// Defines a new tag for the menu: Done adds it to the menu XML as a model node, and Reload
    /// XML then shows it in the tree.
    /// </summary>
    public class CreateControlForm : Form
    {
        private UserTag userTag;
        private Label lblCaptions;
        private Button btnDone;
        private Button btnCancel;

        public CreateControlForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblCaptions = new Label();
            this.userTag = new UserTag();
            this.btnDone = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblCaptions.Location = new System.Drawing.Point(12, 9);
            this.lblCaptions.Size = new System.Drawing.Size(560, 15);
            this.lblCaptions.Text = "タグ名　　　　　　日本語名　　　　　初期値　　　　　　説明";
            this.userTag.Location = new System.Drawing.Point(12, 28);
            this.userTag.Name = "userTag";
            this.btnDone.Location = new System.Drawing.Point(416, 66);
            this.btnDone.Size = new System.Drawing.Size(75, 25);
            this.btnDone.Text = "完了";
            this.btnDone.Name = "btnDone";
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            this.btnCancel.Location = new System.Drawing.Point(497, 66);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnDone;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 103);
            this.Controls.Add(this.lblCaptions);
            this.Controls.Add(this.userTag);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "CreateControlForm";
            this.Text = "タグ定義";
            this.ResumeLayout(false);
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name shows a warning and keeps the dialog open with the
            // editor focused.
            if (string.Empty.Equals(this.userTag.TagName.Trim()))
            {
                CMessageBox.ShowWarningBox(string.Format(CommonFunction.GetLocalString("MSG_0005"), "タグ名"));
                this.userTag.FocusEditor();
                return;
            }
            string menuFile = CommonUtil.GetLocaleMenuXmlFileName();
            XmlDocument menu = new XmlDocument();
            menu.Load(menuFile);
            // The trimmed name becomes the element name, so a name that is not a valid XML name,
            // such as one containing a space, makes CreateElement throw XmlException.
            XmlElement tag = menu.CreateElement(this.userTag.TagName.Trim());
            tag.SetAttribute("namejp", this.userTag.TagNameJP);
            tag.SetAttribute("desc", this.userTag.Desc);
            AddOption(tag, "resultID", "結果ID", "auto");
            AddOption(tag, "isRequired", "必須", this.userTag.IsNecessary ? "true" : "0");
            AddOption(tag, "text", "テキスト", this.userTag.TagDefultValue);
            // The new node goes last under the document's first element named root, after the
            // existing tags.
            menu.GetElementsByTagName("root")[0].AppendChild(tag);
            menu.Save(menuFile);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Each option becomes a child element whose namejp OptionsSetting shows as the caption and
        /// whose default it uses as the starting value.
        /// </summary>
        private static void AddOption(XmlElement tag, string name, string caption, string value)
        {
            XmlElement option = tag.OwnerDocument.CreateElement(name);
            option.SetAttribute("namejp", caption);
            option.SetAttribute("default", value);
            tag.AppendChild(option);
        }
    }
}
