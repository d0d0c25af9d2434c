using System.Windows.Forms;
using System.Xml;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// ParameterForm's row for one child of the menu's Parameter element. The resultID and groupID
    /// rows start from the form's current IDs, set before Option.
    /// </summary>
    public class UserParameterControl : UserControl
    {
        private readonly Label lblName = new Label();
        private readonly TextBox txtValue = new TextBox();
        private XmlNode option;

        public UserParameterControl()
        {
            this.lblName.Location = new System.Drawing.Point(3, 6);
            this.lblName.Size = new System.Drawing.Size(150, 15);
            this.txtValue.Location = new System.Drawing.Point(160, 3);
            this.txtValue.Size = new System.Drawing.Size(180, 19);
            this.Size = new System.Drawing.Size(345, 26);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtValue);
        }

        public int ResultID { get; set; }

        public int GroupID { get; set; }

        public XmlNode Option
        {
            get { return this.option; }
            set
            {
                this.option = value;
                this.Name = value.Name;
                this.lblName.Text = value.Attributes != null && value.Attributes["namejp"] != null ? value.Attributes["namejp"].Value : value.Name;
                if ("resultID".Equals(value.Name))
                {
                    this.txtValue.Text = this.ResultID.ToString();
                }
                else if ("groupID".Equals(value.Name))
                {
                    this.txtValue.Text = this.GroupID.ToString();
                }
                else if (value.Attributes != null && value.Attributes["default"] != null)
                {
                    this.txtValue.Text = value.Attributes["default"].Value;
                }
            }
        }

        public string OptionName
        {
            get { return this.option.Name; }
        }

        /// <summary>A parameter whose value is a file path (type="file" in the menu).</summary>
        public bool IsFile
        {
            get { return this.option.Attributes != null && this.option.Attributes["type"] != null && "file".Equals(this.option.Attributes["type"].Value); }
        }

        /// <summary>The value as entered.</summary>
        public string TagDefultValueP
        {
            get { return this.txtValue.Text; }
        }

        /// <summary>The value that ParameterForm parses for resultID and groupID.</summary>
        public string TagDefultValueM
        {
            get { return this.txtValue.Text.Trim(); }
        }

        public void FocusEditor()
        {
            this.txtValue.Focus();
        }
    }
}
