/*
 * A dialog for one menu node's options. The caller sets XmlNode, Context, the Excel application
 * and workbook, and SelectedContent before showing it, because OnLoad reads all of them. OnLoad
 * builds an OptionControl for each element child of the node, filled from the node's defaults or
 * from the expression already in the active cell. OK stores the chosen output target in the shared
 * Context, builds the node's model, and runs it with this form as an argument.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.calnotec.ipad;
using ExcelDesigner.From.Model;
using ExcelDesigner.Parser;
using Microsoft.Office.Interop.Excel;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// The options of a menu model node. OK runs the node's model, which writes the expression
    /// into the selected cells.
    /// </summary>
    public class OptionsSetting : Form
    {
        /// <summary>
        /// The field is public, so code that is given this form can reach the OptionControls and
        /// their values.
        /// </summary>
        public FlowLayoutPanel optionsPanel;
        private Label lblTitle;
        private RadioButton rdoCell;
        private RadioButton rdoSharp;
        private Button btnOK;
        private Button btnCancel;

        public OptionsSetting()
        {
            InitializeComponent();
        }

        public XmlNode XmlNode { get; set; }

        public ModelContext Context { get; set; }

        public Microsoft.Office.Interop.Excel.Application ApplicationClassE { get; set; }

        public Workbook DocumentE { get; set; }

        /// <summary>The active cell's text when the dialog opened.</summary>
        public string SelectedContent { get; set; }

        /// <summary>The menu node's name, the field name of the expression.</summary>
        public string FieldName
        {
            get { return this.XmlNode.Name; }
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.optionsPanel = new FlowLayoutPanel();
            this.rdoCell = new RadioButton();
            this.rdoSharp = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Size = new System.Drawing.Size(360, 18);
            this.optionsPanel.Location = new System.Drawing.Point(12, 30);
            this.optionsPanel.Size = new System.Drawing.Size(360, 220);
            this.optionsPanel.AutoScroll = true;
            this.optionsPanel.BorderStyle = BorderStyle.FixedSingle;
            this.optionsPanel.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.rdoCell.Location = new System.Drawing.Point(12, 258);
            this.rdoCell.Size = new System.Drawing.Size(120, 20);
            this.rdoCell.Text = "セルに出力";
            this.rdoCell.Name = "rdoCell";
            this.rdoCell.Checked = true;
            this.rdoSharp.Location = new System.Drawing.Point(140, 258);
            this.rdoSharp.Size = new System.Drawing.Size(200, 20);
            this.rdoSharp.Text = "テキストボックスに出力";
            this.rdoSharp.Name = "rdoSharp";
            this.btnOK.Location = new System.Drawing.Point(216, 288);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(297, 288);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 325);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.optionsPanel);
            this.Controls.Add(this.rdoCell);
            this.Controls.Add(this.rdoSharp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "OptionsSetting";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One OptionControl for each option child of the menu node, starting from its default,
        /// or from the value in the active cell when it already holds an expression for this field.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The caption falls back to the node's tag name when there is no namejp attribute.
            this.Text = this.XmlNode.Attributes["namejp"] != null ? this.XmlNode.Attributes["namejp"].Value : this.FieldName;
            this.lblTitle.Text = this.XmlNode.Attributes["desc"] != null ? this.XmlNode.Attributes["desc"].Value : "";
            // The radio buttons start from the output type kept in Context; setting rdoSharp
            // clears rdoCell, since both sit in the same container.
            this.rdoSharp.Checked = OutPutType.SHARP.Equals(this.Context.OutPutType);

            ControlExpression current = null;
            if (ControlRegexParser.HasExpression(this.SelectedContent))
            {
                // Only the first expression in the cell is used; a cell holding two expressions
                // starts from the first one.
                current = ControlExpressionParser.ParseExpression(ControlRegexParser.ParseExpressions(this.SelectedContent)[0].ToString());
                // An expression for a different field, compared without regard to case, is
                // dropped, and the options then start from their defaults.
                if (!this.FieldName.Equals(current.FieldName, StringComparison.OrdinalIgnoreCase))
                {
                    current = null;
                }
            }
            foreach (XmlNode option in this.XmlNode.ChildNodes)
            {
                // Text and comment nodes under the menu node are not options.
                if (option.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                string value = option.Attributes["default"] != null ? option.Attributes["default"].Value : "";
                // The expression's options are looked up by the lower-cased option name, so
                // isRequired is found as isrequired; a value found there replaces the default.
                if (current != null && current.Options[option.Name.ToLower()] != null)
                {
                    value = current.Options[option.Name.ToLower()];
                }
                string caption = option.Attributes["namejp"] != null ? option.Attributes["namejp"].Value : option.Name;
                this.optionsPanel.Controls.Add(new OptionControl(option.Name, caption, value));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The output type is written to Context before Execute so the model sees it, and it
            // stays there to preselect the radio buttons the next time the dialog opens.
            this.Context.OutPutType = this.rdoSharp.Checked ? OutPutType.SHARP : OutPutType.CELL;
            // When CommonUtil makes no model for the node, a plain BaseModel runs instead.
            BaseModel model = new CommonUtil().InstanceModel(this.XmlNode) ?? new BaseModel();
            model.Execute(this.ApplicationClassE, this.DocumentE, this, this.Context);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
