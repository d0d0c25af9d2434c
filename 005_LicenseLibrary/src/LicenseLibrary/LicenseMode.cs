/*
 * Holds what GetLicense decodes: the machine code (empty when unbound), the count and the product
 * code, plus trial flags and the days left; the constructor leaves ProductionCode null.
 */
namespace LicenseLibrary
{
    public class LicenseMode
    {
        public string MachineCode
        {
            get;
            set;
        }

        public int iCount
        {
            get;
            set;
        }

        public string ProductionCode
        {
            get;
            set;
        }

        public bool IsTrail
        {
            get;
            set;
        }

        public bool IsExpired
        {
            get;
            set;
        }

        public int ResetDay
        {
            get;
            set;
        }

        public LicenseMode()
        {
            MachineCode = "";
            IsTrail = false;
            IsExpired = false;
            iCount = 0;
        }
    }
}
