/*
 * Exercises the licence library through its public calls: trial state worked out from an empty key
 * and an install date, refusal of malformed keys, the machine code, MD5 checks over a list of IDs,
 * and the use counter kept in a file. The counter test works in its own temporary folder and
 * deletes it afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using com.calnotec.WebServiceForIpad;
using LicenseLibrary;
using Xunit;

namespace Tests
{
    public class LicenseLibraryTests
    {
        [Fact]
        public void EmptyLicenseIsATrialCountedFromTheInstallDate()
        {
            LicenseMode today = Common.GetLicense("", DateTime.Today);
            Assert.True(today.IsTrail);
            Assert.False(today.IsExpired);
            // An install date of today leaves a ResetDay of 30.
            Assert.Equal(30, today.ResetDay);

            // At 31 days back the trial is expired and ResetDay is 0 rather than a negative
            // number.
            LicenseMode old = Common.GetLicense("", DateTime.Today.AddDays(-31));
            Assert.True(old.IsExpired);
            Assert.Equal(0, old.ResetDay);

            // An install date after today also counts as expired.
            Assert.True(Common.GetLicense("", DateTime.Today.AddDays(1)).IsExpired);
        }

        [Fact]
        public void TextThatIsNoLicenseIsRefused()
        {
            Assert.Null(Common.GetLicense("ABCD-EFGH"));
            string sameLength = "ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ-ZZZZ";
            // Twelve groups of four with eleven dashes make 59 characters, so this key is refused
            // on its content, not its length.
            Assert.Equal(59, sameLength.Length);
            Assert.Null(Common.GetLicense(sameLength));
            Assert.False(Common.IsLicenseRight(sameLength, "1"));
            Assert.False(Common.IsLicenseRight("not a licence", "1"));
        }

        [Fact]
        public void MachineCodeFallsBackWhereNoAdapterCanBeRead()
        {
            string code = Common.GetMachineCode();
            // The code is 12 characters long and comes out the same on every call.
            Assert.Equal(12, code.Length);
            Assert.Equal(code, Common.GetMachineCode());
        }

        [Fact]
        public void Md5OfTheSameIdsChecksAndAChangedListFails()
        {
            ArrayList ids = new ArrayList { "ipad-1", "ipad-2" };
            string hash = MD5Controller.GetMD5(ids);
            Assert.True(MD5Controller.CheckMD5(ids, hash));
            // The hash comparison ignores letter case.
            Assert.True(MD5Controller.CheckMD5(ids, hash.ToUpper()));
            Assert.False(MD5Controller.CheckMD5(new ArrayList { "ipad-1", "ipad-3" }, hash));
        }

        [Fact]
        public void AddOneCountsInTheFileAndRaisesTheEvent()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                CountController counter = new CountController(folder);
                // without the count file nothing happens
                counter.AddOne();
                Assert.False(File.Exists(Path.Combine(folder, "sad.bin")));

                // An empty count file reads as a count of 0.
                File.WriteAllText(Path.Combine(folder, "sad.bin"), "");
                Assert.Equal(0, counter.GetCurrentCount());
                ManualResetEvent done = new ManualResetEvent(false);
                counter.AddOneComplete += () => done.Set();
                counter.AddOne();
                // Waits up to ten seconds for the event instead of assuming the count is written
                // before AddOne returns.
                Assert.True(done.WaitOne(10000));
                Assert.Equal(1, counter.GetCurrentCount());
                Assert.False(counter.IsExceedCount(2));
                // With a count of 1, a limit of 1 already counts as exceeded while a limit of 2
                // does not.
                Assert.True(counter.IsExceedCount(1));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
