/*
 * Encrypts strings with DES into BitConverter's dash-separated uppercase hex pairs, and decrypts
 * that same format back into UTF-8 text; Common and CountController both rely on this format.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace LicenseLibrary
{
    public class Des
    {
        private readonly string strKey = "CHANGEME";

        public string EncryptString(string sInputString)
        {
            byte[] data = UTF8Encoding.UTF8.GetBytes(sInputString);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // The ASCII bytes of strKey serve as both key and IV, so DES needs them to be exactly
            // 8 bytes long.
            des.Key = System.Text.UTF8Encoding.ASCII.GetBytes(strKey);
            des.IV = System.Text.UTF8Encoding.ASCII.GetBytes(strKey);
            ICryptoTransform desencrypt = des.CreateEncryptor();
            byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);
            return BitConverter.ToString(result);
        }

        /// Decrypts the specified string and returns the result    

        public string DecryptString(string sInputString)
        {
            try
            {
                string[] sInput = sInputString.Split("-".ToCharArray());
                byte[] data = new byte[sInput.Length];

                for (int i = 0; i < sInput.Length; i++)
                {
                    data[i] = byte.Parse(sInput[i], System.Globalization.NumberStyles.HexNumber);
                }

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Key = System.Text.UTF8Encoding.ASCII.GetBytes(strKey);
                des.IV = System.Text.UTF8Encoding.ASCII.GetBytes(strKey);
                ICryptoTransform desencrypt = des.CreateDecryptor();
                byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);
                return UTF8Encoding.UTF8.GetString(result, 0, result.Length);
            }
            catch (Exception exp)
            {
                // On a failure the method returns the exception's text instead of throwing, so
                // callers have to judge the result by its content.
                return exp.ToString();
            }
        }
    }
}
