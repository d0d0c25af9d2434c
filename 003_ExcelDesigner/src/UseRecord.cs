/*
 * In trial mode only, writes the current time to a file under the local application data folder,
 * and reads it back later. Both the file name and the stored text go through Des string
 * encryption.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ExcelDesigner
{
    public class UseRecord
    {
        private LicenseLibrary.Des newDes;
        String strFileName = "ExcelDesigner";
     
        public UseRecord()
        {
            newDes = new LicenseLibrary.Des();
            strFileName = newDes.EncryptString(strFileName);
            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NE");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            strFileName = Path.Combine(path, strFileName);
        }

        public void WriteUsingTime()
        {
            try
            {
                // Nothing is written outside trial mode; every exception here is ignored,
                // including one raised when the license mode was never set.
                if (StaticData.currentLicenseMode.IsTrail)
                {
                    String strUsingTime = System.DateTime.Now.ToString();
                    strUsingTime = newDes.EncryptString(strUsingTime);
                    File.WriteAllText(strFileName, strUsingTime);
                }
            }
            catch
            {
                
            }
        }

        public DateTime ReadLastUsingTime()
        {
            DateTime date=new DateTime();;
            if (File.Exists(strFileName))
            {
                string strUsingTime= File.ReadAllText(strFileName);
                try{
                    // If decryption throws, the stored text is parsed unchanged.
                    strUsingTime= newDes.DecryptString(strUsingTime);
                }
                catch
                {
                    
                }
                // Parsing uses the current culture, as ToString did when writing; a failed parse
                // or a missing file returns DateTime.MinValue.
                DateTime.TryParse(strUsingTime, out date);
            }
            return date;
        }
    }
}
