/*
 * Runs the setup action as installutil would and checks the registry value it writes under HKLM: a
 * Des-encrypted string of the install date, written when absent and left alone when present. The
 * value found before the test is put back afterwards, and the read and set helpers are also used
 * by other tests.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using ExcelDesignerSetupAction;
using LicenseLibrary;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class SetupActionTests
    {
        private const string KeyPath = @"SOFTWARE\CalnoTec\NEICLT";

        /// <summary>Installs the setup action the way installutil does: Install, then Commit.</summary>
        internal static void RunInstallUtil()
        {
            using (InstallerExcelDesigner installer = new InstallerExcelDesigner())
            {
                // The installer gets a fresh context, and Install and Commit share one state
                // table, as installutil does.
                installer.Context = new InstallContext();
                Hashtable state = new Hashtable();
                installer.Install(state);
                installer.Commit(state);
            }
        }

        internal static string ReadInstallDate()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
            {
                // Returns null when the key does not exist as well as when the value is missing.
                return key == null ? null : (string)key.GetValue("DE");
            }
        }

        internal static void SetInstallDate(string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                if (value == null)
                {
                    // Passing false means deleting an absent value does not throw.
                    key.DeleteValue("DE", false);
                }
                else
                {
                    key.SetValue("DE", value);
                }
            }
        }

        [Fact]
        public void InstallWritesTheEncryptedDateOnceAndKeepsIt()
        {
            string before = ReadInstallDate();
            try
            {
                SetInstallDate(null);
                RunInstallUtil();
                string written = ReadInstallDate();
                Assert.NotNull(written);
                Assert.Equal(DateTime.Today, DateTime.Parse(new Des().DecryptString(written)));

                // A date three days back, encrypted the same way, must survive a second install.
                string older = new Des().EncryptString(DateTime.Today.AddDays(-3).ToString());
                SetInstallDate(older);
                RunInstallUtil();
                Assert.Equal(older, ReadInstallDate());
            }
            finally
            {
                SetInstallDate(before);
            }
        }
    }
}
