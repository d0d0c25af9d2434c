/*
 * A modal dialog that lists editable parameters read from the locale menu XML and hands result and
 * group IDs back through its properties. On load it reads every Parameter element, sets the title
 * from the element's namejp attribute, and adds one UserParameterControl per child node. Each
 * control is seeded with the current ResultID and GroupID, so the caller must set those properties
 * before showing the form. Pressing Done checks the controls in order and stops at the first empty
 * value. Otherwise it copies any resultID and groupID values back into the properties, which stay
 * readable after the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// ParamterForm の概要の説明です。
    /// </summary>
    public class ParameterForm : System.Windows.Forms.Form
    {

        #region "变量、属性、常量定义"

        /// <summary>
        /// XmlDocument
        /// </summary>
        private XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// Backs ResultID. The caller sets it before load, it seeds each option control, and Done
        /// may overwrite it.
        /// </summary>
        private int resultID;

        /// <summary>
        /// Backs GroupID and follows the same flow as resultID.
        /// </summary>
        private int groupID;

        #endregion

        #region "控件定义"

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Public so other code can reach the option controls. Done casts every child to
        /// UserParameterControl, so only that type may be added here.
        /// </summary>
        public System.Windows.Forms.FlowLayoutPanel optionsPanel;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblTitle;

        #endregion

        #region "构造 析构"

        /// <summary>
        /// ParameterForm の新しいインスタンスを構築します。
        /// </summary>
        public ParameterForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows フォーム デザイナ で生成されたコード 

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.optionsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.optionsPanel);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // optionsPanel
            // 
            this.optionsPanel.AccessibleDescription = null;
            this.optionsPanel.AccessibleName = null;
            resources.ApplyResources(this.optionsPanel, "optionsPanel");
            this.optionsPanel.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.optionsPanel.BackgroundImage = null;
            this.optionsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.optionsPanel.Font = null;
            this.optionsPanel.Name = "optionsPanel";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnDone
            // 
            this.btnDone.AccessibleDescription = null;
            this.btnDone.AccessibleName = null;
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.BackgroundImage = null;
            this.btnDone.Font = null;
            this.btnDone.Name = "btnDone";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleDescription = null;
            this.lblTitle.AccessibleName = null;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ForeColor = System.Drawing.Color.Black;
            this.lblTitle.Name = "lblTitle";
            // 
            // ParameterForm
            // 
            this.AcceptButton = this.btnDone;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParameterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region "処理-フォーム画面イベント"

        /// <summary>
        /// 画面Load時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // The file name is culture-specific with a fallback. A load or parse failure lands
                // in the catch below, which only shows a message and leaves the panel empty.
                xmlDocument.Load(CommonUtil.GetLocaleMenuXmlFileName());
                XmlNodeList tempNodeList = xmlDocument.GetElementsByTagName("Parameter");
                foreach (XmlNode tempNode in tempNodeList)
                {
                    // If several Parameter elements exist, each one overwrites the title, so the
                    // last namejp value wins.
                    if (tempNode.Attributes != null && tempNode.Attributes["namejp"] != null)
                        this.lblTitle.Text = tempNode.Attributes["namejp"].Value;
                    if (tempNode.HasChildNodes)
                    {
                        foreach (XmlNode childNode in tempNode.ChildNodes)
                        {
                            // Every child node becomes one control, with no filtering by node
                            // type.
                            UserParameterControl optionControl = new UserParameterControl();
                            optionControl.ResultID = this.ResultID;
                            optionControl.GroupID = this.GroupID;
                            optionControl.Option = childNode;
                            this.optionsPanel.Controls.Add(optionControl);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMessageBox.ShowErrorMessage(ex.Message);
            }
        }

        #endregion

        #region "処理-コントロールイベント"

        /// <summary>
        /// Cancle 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Done 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDone_Click(object sender, EventArgs e)
        {
            foreach (UserParameterControl item in this.optionsPanel.Controls)
            {
                // A null or empty TagDefultValueP blocks closing. A warning names the parameter
                // field, focus moves to that editor, and the remaining controls are not examined.
                if (item.TagDefultValueP == null || string.Empty.Equals(item.TagDefultValueP))
                {
                    CMessageBox.ShowWarningBox(string.Format(CommonFunction.GetLocalString("MSG_0005"), CommonFunction.GetLocalString("INF_Parameter")));
                    item.FocusEditor();
                    return;
                }
                // Controls where IsFile is true still need a value above, but they never update
                // the IDs.
                if (!item.IsFile)
                {
                    if ("resultID".Equals(item.OptionName))
                    {
                        // TagDefultValueM is parsed here, while TagDefultValueP is the value
                        // checked above. For example, "8001" sets ResultID to 8001.
                        this.ResultID = int.Parse(item.TagDefultValueM);
                    }
                    else if ("groupID".Equals(item.OptionName))
                    {
                        this.GroupID = int.Parse(item.TagDefultValueM);
                    }
                }
            }
            // Reached only when every control had a value, so the properties now hold any updated
            // IDs.
            this.Close();
        }

        #endregion

        #region 属性
        /// <summary>
        /// 结果ID
        /// </summary>
        public int ResultID
        {
            get
            {
                return resultID;
            }
            set
            {
                resultID = value;
            }
        }

        /// <summary>
        /// グループID
        /// </summary>
        public int GroupID
        {
            get
            {
                return groupID;
            }
            set
            {
                groupID = value;
            }
        }

        #endregion

    }
}
