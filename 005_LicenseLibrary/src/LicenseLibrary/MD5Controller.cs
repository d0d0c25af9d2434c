using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using System.Collections;

namespace LicenseLibrary
{
    /// <summary>
    /// Hashes text encoded with Encoding.Default, which follows the system code page. Non-ASCII IDs
    /// can therefore hash differently on machines with other settings.
    /// </summary>
    public class MD5Controller
    {
        /// <summary>
        /// IDs are concatenated with no separator, so ["ab","c"] and ["a","bc"] give the same hash.
        /// Every element must be a string, or the foreach cast throws InvalidCastException.
        /// </summary>
        public static string GetMD5(ArrayList arrClientID)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strClientID in arrClientID)
            {
                sb.Append(strClientID);
            }
            return getMd5Hash(sb.ToString());
        }

        public static bool CheckMD5(ArrayList arrClientID, string strMD5Hash)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strClientID in arrClientID)
            {
                sb.Append(strClientID);
            }
            return verifyMd5Hash(sb.ToString(), strMD5Hash);
        }

        // Hash an input string and return the hash as
        // a 32 character hexadecimal string.
        public static string getMd5Hash(string input)
        {
            // Create a new instance of the MD5 object.
            MD5 md5Hasher = MD5.Create();
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));
            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new System.Text.StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // 16 hash bytes, each as two lowercase hex digits, give 32 characters.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        // Verify a hash against a string.
        public static bool verifyMd5Hash(string input, string hash)
        {
            // Hash the input.
            string hashOfInput = getMd5Hash(input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // The comparison ignores case, so a stored upper-case hash still matches.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
