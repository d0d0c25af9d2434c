/*
 * Keeps an encrypted usage counter in a file under a base path, where an empty file counts as 0.
 * AddOne increments it on a new thread, and only if the file already exists. That thread opens the
 * file exclusively, retrying until it can, then decrypts the stored text with Des, adds one,
 * writes the new ciphertext back from offset 0 and raises AddOneComplete on that same thread.
 * GetCurrentCount reads the value, and IsExceedCount compares it with a licensed limit.
 */
using System;
using System.Text;

using LicenseLibrary;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;

namespace com.calnotec.WebServiceForIpad
{
    public class CountController
    {
        private Thread thdAdd;
        private AddComplete d;
        private string strCountFileName="sad.bin";
        public delegate void AddComplete();
        /// <summary>
        /// Subscribing and unsubscribing are synchronized because the event is raised from the
        /// worker thread.
        /// </summary>
        public event AddComplete AddOneComplete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                d += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                d -= value;
            }
        }

        public CountController(string strBasePath)
        {
            strCountFileName = Path.Combine(strBasePath, strCountFileName);
        }

        public void AddOne()
        {
            // Without an existing file nothing is counted and no thread starts.
            if (!File.Exists(strCountFileName))
            {
                return;
            }
            thdAdd = new Thread(new ThreadStart(AddOneThreadFunction));
            thdAdd.Start();
        }

        private void AddOneThreadFunction()
        {
            Des objDes = new Des();
            string strCount = "";
            FileStream fsOpen = GetStream(strCountFileName);
            byte[] baData = null;
            if (fsOpen.Length == 0)
            {
                strCount = "0";
            }
            else
            {
                baData = new byte[fsOpen.Length];
                fsOpen.Read(baData, 0, (int)fsOpen.Length);
                strCount = Encoding.Default.GetString(baData);
                strCount = objDes.DecryptString(strCount);
            }
            long iCurrentCount = Int64.Parse(strCount);
            iCurrentCount = iCurrentCount + 1;
            Console.WriteLine(strCount);
            strCount = objDes.EncryptString(iCurrentCount.ToString());
            baData = Encoding.Default.GetBytes(strCount);
            // For non-negative counts the number never gets shorter, so its ciphertext never
            // shrinks and writing from the start covers the old content.
            fsOpen.Seek(0, SeekOrigin.Begin);
            fsOpen.Write(baData, 0, baData.Length);
            fsOpen.Flush();
            fsOpen.Close();

            if (d != null)
            {
                d();
            }
        }

        /// <summary>
        /// FileShare.None is what keeps concurrent increments apart; after any failure the loop
        /// sleeps 100 ms and tries again.
        /// </summary>
        private FileStream GetStream(string strFileName)
        {
            FileStream fsResult = null;
            while (true)
            {
                try
                {
                    object _locker = new object();
                    lock (_locker)
                    {
                        fsResult = File.Open(strFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                        break;
                    }
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                }
            }
            return fsResult;
        }

        private static bool IsFileLocked(IOException exception)
        {
            // The low 16 bits of the HRESULT hold the Win32 error code; 32 and 33 are the sharing
            // and lock violations.
            int errorCode = System.Runtime.InteropServices.Marshal.GetHRForException(exception) & ((1 << 16) - 1);
            return errorCode == 32 || errorCode == 33;
        }

        public bool IsExceedCount(int iLicenseCount)
        {
            long iCurrentCount = GetCurrentCount();
            // Checks whether one more use passes the limit: with a limit of 100 and a count of
            // 100, 101 > 100 returns true.
            if ((iCurrentCount + 1) > iLicenseCount)
            {
                return true;
            }
            return false;
        }

        public long GetCurrentCount()
        {
            // FileMode.Open throws if the file is missing, and this open has no retry loop like
            // GetStream's.
            FileStream fsCountOpen = File.Open(strCountFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            Des objDes = new Des();
            string strCount = "";
            byte[] baData = null;
            if (fsCountOpen.Length == 0)
            {
                strCount = "0";
            }
            else
            {
                baData = new byte[fsCountOpen.Length];
                fsCountOpen.Read(baData, 0, (int)fsCountOpen.Length);
                strCount = Encoding.Default.GetString(baData);
                strCount = objDes.DecryptString(strCount);
            }
            fsCountOpen.Close();
            return Int64.Parse(strCount);
        }
    }
}
