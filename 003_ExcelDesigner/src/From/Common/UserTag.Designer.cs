namespace ExcelDesigner.From.Common
{
    /// <summary>
    /// タグ一覧を表示になっている項目を作る
    /// </summary>
    partial class UserTag
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private System.Windows.Forms.TextBox txtTagName;
        private System.Windows.Forms.TextBox txtTagNameJP;
        private System.Windows.Forms.TextBox textTagDefultValue;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.CheckBox chkNecessary;
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserTag));
            this.txtTagName = new System.Windows.Forms.TextBox();
            this.txtTagNameJP = new System.Windows.Forms.TextBox();
            this.textTagDefultValue = new System.Windows.Forms.TextBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.chkNecessary = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtTagName
            // 
            this.txtTagName.AccessibleDescription = null;
            this.txtTagName.AccessibleName = null;
            resources.ApplyResources(this.txtTagName, "txtTagName");
            this.txtTagName.BackColor = System.Drawing.Color.PaleGreen;
            this.txtTagName.BackgroundImage = null;
            this.txtTagName.Name = "txtTagName";
            // 
            // txtTagNameJP
            // 
            this.txtTagNameJP.AccessibleDescription = null;
            this.txtTagNameJP.AccessibleName = null;
            resources.ApplyResources(this.txtTagNameJP, "txtTagNameJP");
            this.txtTagNameJP.BackColor = System.Drawing.Color.Azure;
            this.txtTagNameJP.BackgroundImage = null;
            this.txtTagNameJP.Name = "txtTagNameJP";
            // 
            // textTagDefultValue
            // 
            this.textTagDefultValue.AccessibleDescription = null;
            this.textTagDefultValue.AccessibleName = null;
            resources.ApplyResources(this.textTagDefultValue, "textTagDefultValue");
            this.textTagDefultValue.BackColor = System.Drawing.Color.Azure;
            this.textTagDefultValue.BackgroundImage = null;
            this.textTagDefultValue.Name = "textTagDefultValue";
            // 
            // txtDesc
            // 
            this.txtDesc.AccessibleDescription = null;
            this.txtDesc.AccessibleName = null;
            resources.ApplyResources(this.txtDesc, "txtDesc");
            this.txtDesc.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.txtDesc.BackgroundImage = null;
            this.txtDesc.Font = null;
            this.txtDesc.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.txtDesc.Name = "txtDesc";
            // 
            // chkNecessary
            // 
            this.chkNecessary.AccessibleDescription = null;
            this.chkNecessary.AccessibleName = null;
            resources.ApplyResources(this.chkNecessary, "chkNecessary");
            this.chkNecessary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.chkNecessary.BackgroundImage = null;
            this.chkNecessary.Font = null;
            this.chkNecessary.Name = "chkNecessary";
            this.chkNecessary.UseVisualStyleBackColor = false;
            // 
            // UserTag
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.BackgroundImage = null;
            this.Controls.Add(this.chkNecessary);
            this.Controls.Add(this.txtDesc);
            this.Controls.Add(this.textTagDefultValue);
            this.Controls.Add(this.txtTagNameJP);
            this.Controls.Add(this.txtTagName);
            this.Name = "UserTag";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
