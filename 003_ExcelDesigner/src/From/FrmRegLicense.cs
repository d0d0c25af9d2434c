/*
 * License registration dialog. On load it shows the remaining days and this machine's code, which
 * the user can copy. The user can then register an entered license or continue in trial mode. A
 * license that passes the check is written to the License key of the executable's config file, and
 * the shared license mode is marked as no longer trial. When no days remain, the trial button
 * becomes a close button that exits the whole application. ALT+F4 is blocked throughout.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Windows.Forms;
using LicenseLibrary;

namespace ExcelDesigner.From
{
    public partial class FrmRegLicense : Form
    {
        public FrmRegLicense()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 画面Load時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmRegLicense_Load(object sender, EventArgs e)
        {
            // With no license mode yet, a new mode marked as trial and expired is stored in the
            // shared StaticData, so later readers see the same object.
            if (StaticData.currentLicenseMode == null)
            {
                StaticData.currentLicenseMode = new LicenseMode();
                StaticData.currentLicenseMode.IsTrail = true;
                StaticData.currentLicenseMode.IsExpired = true;
            }
            //余り時間
            lblRestDay.Text = StaticData.currentLicenseMode.ResetDay.ToString();
            // Zero or negative days relabels the trial button as Close, which matches btnTry_Click
            // exiting the application in that same case.
            if (StaticData.currentLicenseMode.ResetDay <= 0)
            {
                btnTry.Text = CommonFunction.GetLocalString("MSG_Close");
            }
            //マシンコード
            txtMachineID.Text = LicenseLibrary.Common.GetMachineCode();
        }
        /// <summary>
        /// btnTry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTry_Click(object sender, EventArgs e)
        {
            // Uses the same ResetDay test as load, so the button's label and its action agree.
            // Application.Exit ends the whole program, not just this dialog.
            if (StaticData.currentLicenseMode.ResetDay <= 0)
            {
                Application.Exit();
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// btnCheckLicense
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckLicense_Click(object sender, EventArgs e)
        {
            //ライセンス
            string license = txtLicense.Text;
            //ライセンスが合理化認証
            if (!IsRightLicense(license))
            {
                // An empty or rejected license shows the message and keeps the dialog open.
                MessageBox.Show(CommonFunction.GetLocalString ("MSG_0010"));
                return;
            }

            // The license is saved before the trial flag is cleared, so if saving throws, the flag
            // stays unchanged.
            Reg(license);
            StaticData.currentLicenseMode.IsTrail = false;
            Close();
        }
        /// <summary>
        ///　ライセンスが合理化認証
        /// </summary>
        /// <param name="strLicense"></param>
        /// <returns></returns>
        private bool IsRightLicense(string strLicense)
        {
            //合理化の否かによって判断
            if (strLicense.Trim() ==string.Empty)
            {
                // Blank or whitespace-only input is rejected without calling the license library.
                return false;
            }

            string productCode = ConfigurationManager.AppSettings["ProductionCode"];

            // The library checks the license together with the ProductionCode app setting.
            return (LicenseLibrary.Common.IsLicenseRight(strLicense, productCode));
        }

        /// <summary>
        /// 合理化ライセンス登録
        /// </summary>
        /// <param name="strLicense"></param>
        private void Reg(string strLicense)
        {
            // Maps the config file next to the executable explicitly. With
            // ConfigurationUserLevel.None, the License value is saved to that file.
            System.Configuration.ExeConfigurationFileMap execonfigmap = new System.Configuration.ExeConfigurationFileMap();
            execonfigmap.ExeConfigFilename = Application.ExecutablePath + ".config";
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(execonfigmap, ConfigurationUserLevel.None);

            //取得工程集合
            AppSettingsSection app = (AppSettingsSection)config.GetSection("appSettings");
            //対応設置修正　
            app.Settings["License"].Value = strLicense;
          
            //通过Save方法回写到配置文件中去
            config.Save();
        }

        /// <summary>
        /// フォーム閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmRegLicense_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// 屏蔽ALT+F4
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //ブロッキングALT + F4
            if (m.Msg == 0x0112 && (int)m.WParam == 0xF060)
                return;
            // Messages not matched above go to the default form handling; the matched close
            // command is dropped before reaching it.
            base.WndProc(ref m);
        }

        /// <summary>
        /// clickMachineID
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Copies the read-only machine code that was filled in on load.
            Clipboard.SetText(txtMachineID.Text);
        }

    }
}
