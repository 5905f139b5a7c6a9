/*
 * Drives the running service through Service.Call, then reads the text it writes to the run
 * folder's logs. These are the audit files that AuditLog joins and log4net's error.log. Each test
 * makes a change over SOAP and passes Client() where the method takes one. It then asserts on
 * substrings of the written text, so the expected strings must match the service's wording and
 * spacing exactly. Tests that alter the INI or the database restore them in finally blocks, so
 * later tests see the usual setup.
 */
using System.IO;
using System.Net;
using System.Xml.Linq;
using NUnit.Framework;
using static Specter.Tests.Service;

namespace Specter.Tests
{
    /// <summary>
    /// The audit log of the phone book's changes and the log4net error log.
    /// </summary>
    [TestFixture]
    public class LoggingTests
    {
        [Test]
        public void AddEditAndDeleteOfANameEachWriteTheirAuditEntry()
        {
            // AddName stores "a.wav" as the sound file, which the edit below is expected to report
            // as the old value.
            PhoneBookTests.AddName("Audited", "AU-1", 1);
            StringAssert.Contains("Phone Book Entry ' Audited ' has been added.", AuditLog());

            XElement number = PhoneBookTests.Numbers("Audited")[0];
            // Only elements with IsDirty set to true are edited here; the empty
            // removedPhoneNumbers list still has to be sent.
            Call("UpdatePhoneNameAndPhoneNumbers",
                PhoneBookTests.Edit(PhoneBookTests.Name("Audited"), "phoneName", "IsDirty", "true", "SzSoundFile", "b.wav"),
                El("phoneNumbers", PhoneBookTests.Edit(number, "PhoneNumber", "IsDirty", "true", "SzNumber", "555-5")),
                El("removedPhoneNumbers"), Client());
            // AuditLog joins every C*.txt file in the logs folder, so these checks only need the
            // lines to appear somewhere in the audit files.
            string log = AuditLog();
            StringAssert.Contains("SoundFile has been changed from: ' a.wav ' to ' b.wav '", log);
            StringAssert.Contains("Phone Book Entry ' Audited ' Connection List has been modified to:", log);
            StringAssert.Contains("Phone Number is defined as: ' 555-5 '", log);

            Call("DeletePhoneName", PhoneBookTests.Edit(PhoneBookTests.Name("Audited"), "phoneName"), Client());
            StringAssert.Contains("Phone Book Entry ' Audited ' has been deleted.", AuditLog());
        }

        [Test]
        public void LogNameListsWritesAnEntryNamingEveryChange()
        {
            Call("LogNameLists",
                El("nameListsToInsert", El("NameList", El("SzGroupName", "Audit"), El("SzUserName", "Gus")),
                    El("NameList", El("SzGroupName", "Audit"), El("SzUserName", "Hal"))),
                El("nameListsToDelete", El("NameList", El("SzGroupName", "Audit"), El("SzUserName", "Ida"))),
                Client());

            string log = AuditLog();
            StringAssert.Contains("\tSystem: testpc (127.0.0.1)\n\tUser: tester\n", log);
            StringAssert.Contains("\tConfiguration:  " + Database + "\n", log);
            // Inserts are expected before removals, each in the order sent, and the session total
            // counts all three changes.
            StringAssert.Contains("Group ' Audit ' Name List entry ' Gus ' has been added.\n"
                + "Group ' Audit ' Name List entry ' Hal ' has been added.\n"
                + "Group ' Audit ' Name List entry ' Ida ' has been removed.\n\n"
                + "\tTotal modifications to this Configuration file for this session:  3", log);
        }

        [Test]
        public void EventsWhileLogChangesIsOffAreNeverWritten()
        {
            // SetIni returns the previous value, so the finally block can put it back even when an
            // assertion fails.
            string logChanges = SetIni("LogChanges", "0");
            try
            {
                PhoneBookTests.AddName("Quiet", "Q-1");
                StringAssert.DoesNotContain("' Quiet '", AuditLog());
            }
            finally
            {
                SetIni("LogChanges", logChanges);
            }

            PhoneBookTests.AddName("Loud", "L-1");
            string log = AuditLog();
            // "Quiet" must stay absent even after logging is back on and another event is written,
            // so its event was not held back for a later write.
            StringAssert.DoesNotContain("' Quiet '", log);
            StringAssert.Contains("Phone Book Entry ' Loud ' has been added.", log);
        }

        [Test]
        public void AFailingCallLeavesAnApplicationErrorInTheErrorLog()
        {
            // Renaming the table makes GetPhoneNames fail inside the service; renaming it back in
            // finally keeps the other tests working.
            Sql("ALTER TABLE PhoneName RENAME TO PhoneNameAway");
            try
            {
                Assert.Throws<WebException>(() => Call("GetPhoneNames"));
            }
            finally
            {
                Sql("ALTER TABLE PhoneNameAway RENAME TO PhoneName");
            }

            // Once the failed call has returned, error.log is expected to hold the error together
            // with the SQLite message.
            string errors = File.ReadAllText(Path.Combine(Run, "logs", "error.log"));
            StringAssert.Contains("ERROR Specter.Core.InternalSettings - Application Error", errors);
            StringAssert.Contains("no such table: PhoneName", errors);
        }
    }
}
