/*
 * Shows one option as a caption label and an editable text box side by side in a fixed 345×26
 * control; OptionsSetting makes one for each option element and adds it to its flow panel.
 */
using System.Windows.Forms;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// One option of a menu model node: its name and the value typed for it.
    /// </summary>
    public class OptionControl : UserControl
    {
        private readonly Label lblName = new Label();
        private readonly TextBox txtValue = new TextBox();

        public OptionControl(string optionName, string caption, string value)
        {
            this.OptionName = optionName;
            // Setting Name to the option name lets the control be looked up by that key in its
            // parent's Controls.
            this.Name = optionName;
            this.lblName.Text = caption;
            this.lblName.Location = new System.Drawing.Point(3, 6);
            this.lblName.Size = new System.Drawing.Size(150, 15);
            this.txtValue.Text = value;
            this.txtValue.Location = new System.Drawing.Point(160, 3);
            this.txtValue.Size = new System.Drawing.Size(180, 19);
            this.Size = new System.Drawing.Size(345, 26);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtValue);
        }

        /// <summary>
        /// OptionName is fixed when the control is built, while OptionValue reads the live text
        /// box, so it returns whatever has been typed by the time it is read.
        /// </summary>
        public string OptionName { get; private set; }

        public string OptionValue
        {
            get { return this.txtValue.Text; }
            set { this.txtValue.Text = value; }
        }
    }
}
