namespace ExcelDesigner.From
{
    partial class FrmRegLicense
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLicense;
        private System.Windows.Forms.Button btnCheckLicense;
        private System.Windows.Forms.Button btnTry;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblRestDay;
        private System.Windows.Forms.TextBox txtMachineID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCopy;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナ で生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRegLicense));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLicense = new System.Windows.Forms.TextBox();
            this.btnCheckLicense = new System.Windows.Forms.Button();
            this.btnTry = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lblRestDay = new System.Windows.Forms.Label();
            this.txtMachineID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCopy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // txtLicense
            // 
            this.txtLicense.AccessibleDescription = null;
            this.txtLicense.AccessibleName = null;
            resources.ApplyResources(this.txtLicense, "txtLicense");
            this.txtLicense.BackgroundImage = null;
            this.txtLicense.Font = null;
            this.txtLicense.Name = "txtLicense";
            // 
            // btnCheckLicense
            // 
            this.btnCheckLicense.AccessibleDescription = null;
            this.btnCheckLicense.AccessibleName = null;
            resources.ApplyResources(this.btnCheckLicense, "btnCheckLicense");
            this.btnCheckLicense.BackgroundImage = null;
            this.btnCheckLicense.Font = null;
            this.btnCheckLicense.Name = "btnCheckLicense";
            this.btnCheckLicense.UseVisualStyleBackColor = true;
            this.btnCheckLicense.Click += new System.EventHandler(this.btnCheckLicense_Click);
            // 
            // btnTry
            // 
            this.btnTry.AccessibleDescription = null;
            this.btnTry.AccessibleName = null;
            resources.ApplyResources(this.btnTry, "btnTry");
            this.btnTry.BackgroundImage = null;
            this.btnTry.Font = null;
            this.btnTry.Name = "btnTry";
            this.btnTry.UseVisualStyleBackColor = true;
            this.btnTry.Click += new System.EventHandler(this.btnTry_Click);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // lblRestDay
            // 
            this.lblRestDay.AccessibleDescription = null;
            this.lblRestDay.AccessibleName = null;
            resources.ApplyResources(this.lblRestDay, "lblRestDay");
            this.lblRestDay.Font = null;
            this.lblRestDay.ForeColor = System.Drawing.Color.Red;
            this.lblRestDay.Name = "lblRestDay";
            // 
            // txtMachineID
            // 
            this.txtMachineID.AccessibleDescription = null;
            this.txtMachineID.AccessibleName = null;
            resources.ApplyResources(this.txtMachineID, "txtMachineID");
            this.txtMachineID.BackgroundImage = null;
            this.txtMachineID.Font = null;
            this.txtMachineID.Name = "txtMachineID";
            this.txtMachineID.ReadOnly = true;
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // btnCopy
            // 
            this.btnCopy.AccessibleDescription = null;
            this.btnCopy.AccessibleName = null;
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.BackgroundImage = null;
            this.btnCopy.Font = null;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // FrmRegLicense
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.txtMachineID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblRestDay);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnTry);
            this.Controls.Add(this.btnCheckLicense);
            this.Controls.Add(this.txtLicense);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "FrmRegLicense";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmRegLicense_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRegLicense_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
