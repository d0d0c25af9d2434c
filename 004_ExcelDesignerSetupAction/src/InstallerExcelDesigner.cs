/*
 * Setup custom action that, at commit, stores today's date in encrypted form under a subkey of
 * HKLM\SOFTWARE. The value is written only when it is absent, so a reinstall keeps the first
 * recorded date. Install and Uninstall just defer to the base installer. Each step and each error
 * is appended to a log file, and logging failures are swallowed so they never abort setup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using Microsoft.Win32;
using LicenseLibrary;
using System.IO;

namespace ExcelDesignerSetupAction
{
    /// <summary>
    /// Marks the class so installer tooling runs it as a custom action.
    /// </summary>
    [RunInstallerAttribute(true)]
    public class InstallerExcelDesigner : Installer
    {

        private const string STR_DE = "DE";
        private IContainer components;
        private string strLogFile = @"c:\install.log";
        public InstallerExcelDesigner()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        private void WriteInstallDateToReg()
        {
            WriteLog("Install Start");
            try
            {

                RegistryKey MyReg = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                RegistryKey calnoTecKey = MyReg.CreateSubKey(@"CalnoTec");
                RegistryKey neIcltKey = calnoTecKey.CreateSubKey(@"NEICLT");
                // DateTime.Today.ToString() uses the current culture, so the stored text's format
                // depends on machine settings.
                string strEnsregString = new Des().EncryptString(DateTime.Today.ToString());
                // Existing values are left alone, so later commits never overwrite the first date.
                if (neIcltKey.GetValue(STR_DE) == null)
                {
                    neIcltKey.SetValue(STR_DE, strEnsregString);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a registry failure does not fail the
                // commit.
                WriteLog("Install Error " + ex.Message);

            }

            WriteLog("Install End");
        }
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            // Runs after the base commit, so the date is written only once installation has gone
            // through.
            WriteInstallDateToReg();
        }

        private void WriteLog(string logMessage)
        {
            try
            {
                // Write a string to the file

                logMessage = DateTime.Now.ToString() + " " + logMessage + "\r\n";
                File.AppendAllText(strLogFile, logMessage);
            }
            catch (Exception)
            {
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            //  
            // InstallerExcelDesigner  
            //  
            components = new Container();
        }
    }
}
