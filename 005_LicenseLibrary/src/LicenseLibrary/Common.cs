/*
 * Builds and checks license keys tied to a machine code taken from a network adapter's MAC
 * address. GetMachineCode keeps the last 12 hex digits of the MAC and maps each one through a
 * substitution table. CreateLicense packs a 12-character machine field, a 5-character count field
 * and a 1-character product code, then DES-encrypts them through Des into dash-separated groups of
 * four hex characters. GetLicense reverses this into a LicenseMode, and IsLicenseRight checks the
 * result against this computer and a list of allowed products.
 */
using System;
using System.Text;
using System.Management;
using System.Linq;

namespace LicenseLibrary
{
    public class Common
    {
        /// <summary>
        /// Pads a short count on the left to five characters, so 250 is stored as "AA250";
        /// GetLicense removes every such letter before parsing.
        /// </summary>
        private const char BLANK_CHAR = 'A';
        /// <summary>
        /// Starts a machine field that is bound to no computer; GetLicense turns such a field into
        /// an empty MachineCode.
        /// </summary>
        private const char MACHINE_START = '=';
        private const char COUNT_START = '#';
        private const int COUNT_STRING_LENGTH = 5;
        private const int MACHINE_STRING_LENGTH = 12;
        private const int PRODUCTION_STRING_LENGTH = 1;
        /// <summary>
        /// An 18-character plaintext becomes 24 bytes under DES with its default padding, which is
        /// 48 hex digits in 12 groups of four joined by 11 dashes: 48 + 11 = 59.
        /// </summary>
        private const int LICENSE_LENGTH = 59;
        private const string ICLT_PRODUCTION_CODE = "0";
        private const string EXCELDESIGNER_PRODUCTION_CODE = "1";
        private static readonly char[] CHAR_LIST = new char[] {
            'A', 'B', 'C', 'D', 'E', 'F', 
            'G', 'H', 'J', 'I', 'K', 'L'};
        private static readonly char[] RANDOM_CHAR_LIST = new char[] { '9', 'B', '5', '7', 'E', '8', 'U', 'Q', '3', 'Y', 'A', 'L', 'V', '2', 'P', 'K' };
        /// <summary>
        /// Returns the MAC of the last IP-enabled adapter that WMI lists, or a single space if
        /// there is none.
        /// </summary>
        public static string GetMoAddress()
        {
            string strResult = " ";

            using (ManagementClass mClass = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                ManagementObjectCollection moc = mClass.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"])
                        strResult = mo["MacAddress"].ToString();
                    mo.Dispose();
                }
            }
            return strResult.ToString();
        }

        /// <summary>
        /// If the WMI query throws, twelve '0' digits are used instead, and each one maps to the
        /// table's first entry.
        /// </summary>
        public static string GetMachineCode()
        {
            string strMachineCode = "";

            try
            {
                strMachineCode = GetMoAddress();
                strMachineCode = strMachineCode.Replace(":", "");
                if (strMachineCode.Length >= MACHINE_STRING_LENGTH)
                {
                    strMachineCode = strMachineCode.Substring(strMachineCode.Length - MACHINE_STRING_LENGTH, MACHINE_STRING_LENGTH);
                }
            }
            catch (Exception)
            {
                strMachineCode = "0".PadLeft(MACHINE_STRING_LENGTH, '0');
            }

            strMachineCode = GetRandomString(strMachineCode);
            return strMachineCode;
        }

        /// <summary>
        /// Change the Original machine code => Random Machine code
        /// </summary>
        /// <param name="strInput"></param>
        /// <returns></returns>
        private static string GetRandomString(string strInput)
        {
            string strResult = "";

            foreach (char c in strInput.ToCharArray())
            {
                // Each character must be a hex digit; its value (0 to 15) picks the table entry,
                // so 'A' becomes RANDOM_CHAR_LIST[10].
                int index = Convert.ToInt32(c.ToString(), 16);
                strResult = strResult + RANDOM_CHAR_LIST[index];
            }

            return strResult;
        }

        public static string CreateLicense(string strMachineCode, int iCount, string strProductionCode)
        {
            string strResult = "";

            Random rnd = new Random();
            Des objDes = new Des();
            string strBlockString = "";

            // An empty or "000000" machine code gives an unbound license: '=' plus 11 random
            // filler letters, which keeps the field at 12 characters.
            if (strMachineCode == "" || strMachineCode == "000000")
            {
                strMachineCode = MACHINE_START.ToString();
                for (int i = 0; i < (MACHINE_STRING_LENGTH - 1); i++)
                {
                    strMachineCode = strMachineCode + CHAR_LIST[rnd.Next(0, CHAR_LIST.Length)];
                }
            }
            Console.WriteLine(strMachineCode);

            strBlockString = iCount.ToString();
            // A count with more than five digits, such as 123456, does not fit the field and falls
            // back to 0, which is written as '#' plus four random letters.
            if (strBlockString.Length > COUNT_STRING_LENGTH)
            {
                iCount = 0;
            }

            if (iCount == 0)
            {
                strBlockString = COUNT_START.ToString();
                for (int i = 0; i < COUNT_STRING_LENGTH - 1; i++)
                {
                    strBlockString = strBlockString + CHAR_LIST[rnd.Next(0, CHAR_LIST.Length)];
                }
            }

            if (strBlockString.Length < COUNT_STRING_LENGTH)
            {
                strBlockString = strBlockString.PadLeft(COUNT_STRING_LENGTH, BLANK_CHAR);
            }

            // The fields are joined in order; GetLicense reads them back at offsets 0, 12 and 17.
            strResult = objDes.EncryptString(strMachineCode + strBlockString + strProductionCode);
            // DES output is a multiple of 8 bytes, so the hex length without dashes is a multiple
            // of 16 and the groups of four never run past the end.
            strResult = strResult.Replace("-", "");

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < strResult.Length; i += 4)
            {
                sb.Append(strResult.Substring(i, 4) + "-");
            }
            return sb.ToString().Trim('-');
        }

        public static LicenseMode GetLicense(string strLicense)
        {
            // The default DateTime lies far in the past, so an empty key read through this
            // overload comes back as an expired trial.
            return GetLicense(strLicense, new DateTime());
        }

        public static LicenseMode GetLicense(string strLicense, DateTime dateInstall)
        {
            try
            {
                LicenseMode objMode = new LicenseMode();
                Des objDes = new Des();
                string strDesLicense;
                string strMachinCode;
                string strCount;
                string strProductCode;
                int iCount;
                int iProction;

                // An empty key means a trial. Installed 12 days ago gives ResetDay 18 and not
                // expired; more than 30 days ago, or a future date, gives ResetDay 0 and expired.
                if (strLicense == "")
                {
                    objMode.IsTrail = true;
                    objMode.IsExpired = true;
                    int iInstallDay = (int)(DateTime.Today - dateInstall).TotalDays;

                    if (iInstallDay <= 30 && iInstallDay >= 0)
                    {
                        objMode.ResetDay = 30 - iInstallDay;
                        objMode.IsExpired = false;
                    }
                    else
                    {
                        objMode.ResetDay = 0;
                        objMode.IsExpired = true;
                    }
                return objMode;
                }

                if (strLicense.Length != LICENSE_LENGTH)
                {
                    return null;
                }

                // Reverses CreateLicense's grouping into dash-separated hex pairs, the form that
                // Des.DecryptString parses back into bytes.
                strLicense = strLicense.Replace("-", "");
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < strLicense.Length; i += 2)
                {
                    sb.Append(strLicense.Substring(i, 2) + "-");
                }
                strLicense = sb.ToString().Trim('-');

                strDesLicense = objDes.DecryptString(strLicense);

                // Any other length is rejected, and this includes the error text that
                // DecryptString returns when it fails.
                if (strDesLicense.Length != 18)
                {
                    return null;
                }

                strMachinCode = strDesLicense.Substring(0, MACHINE_STRING_LENGTH);
                if (strMachinCode.StartsWith(MACHINE_START.ToString()))
                {
                    strMachinCode = "";
                }
                objMode.MachineCode = strMachinCode;

                strCount = strDesLicense.Substring(MACHINE_STRING_LENGTH, COUNT_STRING_LENGTH);
                // A '#' field carries no number and reads as 0.
                if (strCount.StartsWith(COUNT_START.ToString()) )
                {
                    strCount = "0";
                }
                strCount = strCount.Replace(BLANK_CHAR.ToString(), "");
                if (!int.TryParse(strCount, out iCount))
                {
                    return null;
                }
                objMode.iCount = iCount;

                strProductCode = strDesLicense.Substring(MACHINE_STRING_LENGTH + COUNT_STRING_LENGTH, PRODUCTION_STRING_LENGTH);
                objMode.ProductionCode = strProductCode;
                // The product character must be a digit; a letter makes the whole result null.
                if (!int.TryParse(objMode.ProductionCode, out iProction)) // It is letter
                {
                    objMode = null;
                }
                return objMode;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsLicenseRight(string strLicense, string strProductionCode)
        {
            LicenseMode objMode = GetLicense(strLicense);

            if (objMode == null)
            {
                return false;
            }

            // Only a bound license is compared with this computer's code; an empty MachineCode
            // passes.
            if (objMode.MachineCode != "")
            {
                string strMachineCode = Common.GetMachineCode();

                if (strMachineCode != objMode.MachineCode)
                {
                    return false;
                }
            }

            // The list is matched exactly, so "0,1" accepts either code but "0, 1" does not match
            // "1". A trial result has a null ProductionCode and fails here.
            string[] strarrProductionCode = strProductionCode.Split(',');
            if (Enumerable.Contains(strarrProductionCode, objMode.ProductionCode) == false)
            {
                return false;
            }
            return true;
        }
    }
}
