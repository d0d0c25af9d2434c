/*
 * Holds the current license mode in one static field shared across the process.
 */
using LicenseLibrary;


namespace ExcelDesigner
{
    public class StaticData
    {
        public static LicenseMode currentLicenseMode;
    }
}
