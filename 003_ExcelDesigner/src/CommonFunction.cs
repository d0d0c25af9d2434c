/*
 * Looks up a string in the application's resources by key, using the current UI culture; an
 * unknown key gives null.
 */
using System.Text;
using ExcelDesigner;
namespace ExcelDesigner
{
    public class CommonFunction
    {
        public static string GetLocalString(string strMessage)
        {
            return ExcelDesigner.Properties.Resources.ResourceManager.GetString(strMessage);
        }
    }
}
