/*
 * Base window for the application's forms. It is a fixed-size form that cannot be maximized and
 * opens centered on screen. It also carries two integer slots, ResultID and GroupID, which a
 * caller and a derived form can set and read to pass values between them; both start at 0.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// FormDesignのBaseClass
    /// </summary>
    public partial class BaseForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// EditイベントID
        /// </summary>
        private int resultID = 0;

        /// <summary>
        /// イベント渡す時用のGroupID
        /// </summary>
        private int groupID = 0;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The designer component container is released only when disposing from code and only
            // if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 726);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BaseForm";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// ReturnID
        /// </summary>
        public int ResultID
        {
            get { return resultID; }
            set { resultID = value; }
        }

        /// <summary>
        /// GroupID
        /// </summary>
        public int GroupID
        {
            get { return groupID; }
            set { groupID = value; }
        }

        /// <summary>
        /// Derived forms rely on this call to InitializeComponent for their size, border and start
        /// position.
        /// </summary>
        public BaseForm()
        {
            InitializeComponent();
        }
    }
}
