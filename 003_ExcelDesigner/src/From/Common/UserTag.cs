/*
 * User control for entering one tag: a name, a second name, a default value, a description and a
 * required flag. Its properties are read-only views that return the current contents of the text
 * boxes and the check box each time they are read. FocusEditor moves input focus to the name box.
 */
using System;
using System.Windows.Forms;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// タグ一覧を表示になっている項目を作る
    /// </summary>
    public partial class UserTag : UserControl
    {
        public UserTag()
        {
            InitializeComponent();
        }

        public string TagName
        {
            get { return this.txtTagName.Text; }
        }

        public string TagNameJP
        {
            get { return this.txtTagNameJP.Text; }
        }

        public string TagDefultValue
        {
            get { return this.textTagDefultValue.Text; }
        }

        public string Desc
        {
            get { return this.txtDesc.Text; }
        }

        /// <summary>
        /// True exactly when the required check box is checked.
        /// </summary>
        public bool IsNecessary
        {
            get
            {
                if (!this.chkNecessary.Checked)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public void FocusEditor()
        {
            this.txtTagName.Focus();
        }
    }
}
