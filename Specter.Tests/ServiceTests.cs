/*
 * Tests the service's start-up and housekeeping web methods against the run folder, and the Ini
 * class directly. Some tests move, mark read-only or edit the INI and the database, restoring them
 * in finally blocks. One starts a stub alarm service from the root folder's stubs and kills it
 * afterwards. Results of the simple methods are read as the Result element's text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using NUnit.Framework;
using Specter.Core;
using static Specter.Tests.Service;

namespace Specter.Tests
{
    /// <summary>
    /// The start, the INI and the licence, the repair tool and the alarm service's signals.
    /// </summary>
    [TestFixture]
    public class ServiceTests
    {
        [Test]
        public void StartWritesTheConnectionStringFromTheIni()
        {
            // After this call, the site folder's web.config is expected to hold a Jet connection
            // string whose data source is the run folder's database.
            Call("TestINI");

            string webConfig = File.ReadAllText(Path.Combine(Run, "site", "web.config"));
            StringAssert.Contains("connectionString=\"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Database
                + ";Persist Security Info=True\"", webConfig);
        }

        [Test]
        public void RefreshApplicationRestartsAndTheServiceAnswersAgain()
        {
            Assert.AreEqual("true", Call("RefreshApplication").Value);
            // The test waits three seconds after the restart before calling the service again.
            Thread.Sleep(3000);

            Assert.AreEqual("false", Call("IsValidLicense").Value);
        }

        [Test]
        public void TestIniFaultsWhileTheIniIsMissing()
        {
            // The first call shows TestINI succeeds with the file present, so the fault below
            // comes from the move alone.
            Call("TestINI");
            File.Move(IniFile, IniFile + ".away");
            try
            {
                Assert.Throws<WebException>(() => Call("TestINI"));
            }
            finally
            {
                File.Move(IniFile + ".away", IniFile);
            }
            Call("TestINI");
        }

        [Test]
        public void IniReadsTheEntryOfItsOwnSectionWhateverTheCase()
        {
            string file = Path.GetTempFileName();
            // The same entry appears earlier in another section. In [specter] it is lowercase with
            // spaces around the name and the value. GetValue trims and compares without case, so
            // it returns "/logs/". The empty [Third] section gives null.
            File.WriteAllLines(file, new[] { "[Other]", "LogFilePath=wrong", "[specter]", " logfilepath = /logs/ ", "[Third]" });

            Ini ini = new Ini(file);

            Assert.AreEqual("/logs/", ini.GetValue("Specter", "LogFilePath"));
            Assert.IsNull(ini.GetValue("Specter", "HealDBPath"));
            Assert.IsNull(ini.GetValue("Third", "LogFilePath"));
            File.Delete(file);
            // Ini reads the file on each GetValue call, so the same object throws once the file is
            // deleted.
            Assert.Throws<FileNotFoundException>(() => ini.GetValue("Specter", "LogFilePath"));
        }

        [Test]
        public void IsMDBReadOnlyFollowsTheDatabaseFileMode()
        {
            Assert.AreEqual("false", Call("IsMDBReadOnly").Value);
            // Marking the database file read-only is expected to flip the answer; the flag is
            // cleared in finally.
            new FileInfo(Database).IsReadOnly = true;
            try
            {
                Assert.AreEqual("true", Call("IsMDBReadOnly").Value);
            }
            finally
            {
                new FileInfo(Database).IsReadOnly = false;
            }
        }

        [Test]
        public void IsValidLicenseIsFalseWithoutALicenseKey()
        {
            Assert.AreEqual("false", Call("IsValidLicense").Value);
        }

        [Test]
        public void HealMDBReturnsTheRepairToolsExitCode()
        {
            // With the INI's own tool the repair returns 0; pointing HealDBPath at a missing file
            // is expected to give exit code 2.
            Assert.AreEqual("0", Call("HealMDB").Value);

            string tool = SetIni("HealDBPath", Path.Combine(Run, "no-such-tool"));
            try
            {
                Assert.AreEqual("2", Call("HealMDB").Value);
            }
            finally
            {
                SetIni("HealDBPath", tool);
            }
        }

        [Test]
        public void SignalsReachTheAlarmServiceOnlyWhileItRuns()
        {
            string[] methods = { "LaunchRestart", "SignalStandby", "SignalActivate" };
            // With no alarm service running, each signal is expected to return 2; while the stub
            // runs, each returns -1.
            foreach (string method in methods)
                Assert.AreEqual("2", Call(method).Value, method);

            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(Root, "stubs", "alarm-service.sh"));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["SPECTER_EVENTS"] = Path.Combine(Run, "events");
            Process service = Process.Start(info);
            string output;
            try
            {
                // Reading the "events ready" line waits until the stub reports it is ready before
                // any signal is sent.
                StringAssert.Contains("events ready", service.StandardOutput.ReadLine());
                foreach (string method in methods)
                    Assert.AreEqual("-1", Call(method).Value, method);
            }
            finally
            {
                // kill sends the default SIGTERM; ReadToEnd then collects all the stub printed
                // until it exited, which should include one line per signal.
                Process.Start("kill", service.Id.ToString()).WaitForExit();
                output = service.StandardOutput.ReadToEnd();
            }
            StringAssert.Contains("signal: Restart", output);
            StringAssert.Contains("signal: Standby", output);
            StringAssert.Contains("signal: Activate", output);

            foreach (string method in methods)
                Assert.AreEqual("2", Call(method).Value, method);
        }
    }
}
