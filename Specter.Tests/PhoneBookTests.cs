/*
 * Tests the phone book web methods over SOAP and checks their effects in the service's SQLite
 * database through Sql. The static helpers are shared with LoggingTests. AddName creates a name
 * with numbers, Name and Numbers read them back, and Edit copies a fetched element under a
 * parameter's name with chosen values replaced. Several tests change rows with Sql between reading
 * and sending to check the refusals RecordsChangedByOther and RecordsRemovedByOther and what the
 * Force methods still write. Each test uses its own user name, so the tests share no rows apart
 * from the connection types stored once before them.
 */
using System.Linq;
using System.Xml.Linq;
using NUnit.Framework;
using static Specter.Tests.Service;

namespace Specter.Tests
{
    /// <summary>
    /// Names and their numbers, schedules, groups and connection types, over SOAP against the
    /// service's database.
    /// </summary>
    [TestFixture]
    public class PhoneBookTests
    {
        /// <summary>
        /// Runs once before the fixture's tests; later tests expect ID 1 to be Voice and ID 2 to be
        /// Pager, and GetConnections to list just these two.
        /// </summary>
        [OneTimeSetUp]
        public void StoreConnectionTypes()
        {
            Sql("INSERT OR REPLACE INTO [Connection] (ID, [Type]) VALUES (1, 'Voice'), (2, 'Pager')");
        }

        /// <summary>
        /// Adds a name with a number for each connection ID given, in that call order.
        /// </summary>
        public static void AddName(string user, string userID, params int[] connections)
        {
            // Each connection ID becomes one number, named after its index, with LCallOrder one
            // higher. For example, AddName(x, y, 1, 2) gives 555-0 on connection 1 with order 1,
            // and 555-1 on connection 2 with order 2. With no IDs the name is added with no
            // numbers.
            XElement result = Call("AddNewPhoneName",
                El("phoneName", El("SzUserName", user), El("SzSoundFile", "a.wav"), El("SzUserID", userID), El("SzPassword", "pw")),
                El("phoneNumbers", connections.Select((connection, index) => El("PhoneNumber",
                    El("AutoID", -1), El("SzUserName", user), El("SzNumber", "555-" + index), El("SConnection", connection),
                    El("SzSchedule", "Day"), El("SNumberOfRetries", 2), El("LDelayBeforeRetries", 30),
                    El("BRetriesSecs", true), El("LCallOrder", index + 1)))),
                Client());
            // The full response is the assertion's message, so a failure shows the service's
            // failure reason.
            Assert.AreEqual("true", Value(result, "Success"), result.ToString());
        }

        public static XElement Name(string user)
        {
            // Single throws when no name or more than one name has this user name, so each test
            // must add a user name no other test adds.
            return Call("GetPhoneNames").Elements(Ns + "PhoneName").Single(name => Value(name, "SzUserName") == user);
        }

        public static XElement[] Numbers(string user)
        {
            return Call("GetPhoneNumberbyUserName", El("username", user)).Elements(Ns + "PhoneNumber").ToArray();
        }

        /// <summary>
        /// A copy of an entity element, under a parameter's name, with some values changed.
        /// </summary>
        public static XElement Edit(XElement entity, string name, params string[] changes)
        {
            // The copy takes the entity's child elements, AutoID included, but not its element
            // name. A PhoneName fetched from GetPhoneNames can therefore be sent as the phoneName
            // parameter.
            XElement copy = new XElement(Ns + name, entity.Elements());
            // changes is read as pairs of element name and new value, so Edit(n, "PhoneNumber",
            // "IsDirty", "true", "SzNumber", "555-9") sets two elements. An odd count makes
            // changes[i + 1] throw. SetElementValue adds an element that is not already there.
            for (int i = 0; i < changes.Length; i += 2)
                copy.SetElementValue(Ns + changes[i], changes[i + 1]);
            return copy;
        }

        static object Row(string column, int autoID)
        {
            // ExecuteScalar gives null when no row has this autoID, which the update test uses to
            // show a number was deleted.
            return Sql("SELECT " + column + " FROM PhoneNumber WHERE autoID = ?", autoID);
        }

        [Test]
        public void AddedNameComesBackWithItsNumbersAndTheirConnectionTypes()
        {
            AddName("Added", "A-1", 1, 2);

            Assert.AreEqual("A-1", Value(Name("Added"), "SzUserID"));
            XElement[] numbers = Numbers("Added");
            // The numbers come back in call order, each with the stored type's name for its
            // connection ID.
            CollectionAssert.AreEqual(new[] { "Voice", "Pager" }, numbers.Select(n => Value(n, "SConnectionType")));
            CollectionAssert.AreEqual(new[] { "555-0", "555-1" }, numbers.Select(n => Value(n, "SzNumber")));
            // GetPhoneNumbers lists the numbers of every name, so only this name's numbers are
            // counted.
            Assert.AreEqual(2, Call("GetPhoneNumbers").Elements(Ns + "PhoneNumber").Count(n => Value(n, "SzUserName") == "Added"));
        }

        [Test]
        public void UpdateWritesTheNameTheEditedNumberAndRemovesTheMarkedOne()
        {
            AddName("Edited", "E-1", 1, 2);
            XElement[] numbers = Numbers("Edited");

            // The removed list holds the real second number and also a copy with AutoID -1 and
            // another number. The count of 1 below shows the copy adds no row.
            XElement result = Call("UpdatePhoneNameAndPhoneNumbers",
                Edit(Name("Edited"), "phoneName", "IsDirty", "true", "SzSoundFile", "b.wav"),
                El("phoneNumbers", Edit(numbers[0], "PhoneNumber", "IsDirty", "true", "SzNumber", "555-9")),
                El("removedPhoneNumbers", Edit(numbers[1], "PhoneNumber", "MarkForDelete", "true"),
                    Edit(numbers[1], "PhoneNumber", "AutoID", "-1", "SzNumber", "555-8", "MarkForDelete", "true")),
                Client());

            Assert.AreEqual("true", Value(result, "Success"));
            Assert.AreEqual("b.wav", Sql("SELECT szSoundFile FROM PhoneName WHERE szUserName = 'Edited'"));
            Assert.AreEqual("555-9", Row("szNumber", (int)numbers[0].Element(Ns + "AutoID")));
            // The second number's row is gone, so the lookup by its AutoID returns null.
            Assert.IsNull(Row("szNumber", (int)numbers[1].Element(Ns + "AutoID")));
            Assert.AreEqual(1L, Sql("SELECT COUNT(*) FROM PhoneNumber WHERE szUserName = 'Edited'"));
        }

        [Test]
        public void UpdateOfANumberChangedOrDeletedMeanwhileIsRefused()
        {
            AddName("Stale", "S-1", 1, 2);
            XElement[] numbers = Numbers("Stale");
            // Both IDs are read before the rows are changed below, because the checks look the
            // rows up by these IDs.
            int first = (int)numbers[0].Element(Ns + "AutoID"), second = (int)numbers[1].Element(Ns + "AutoID");
            XElement edited = Edit(numbers[0], "PhoneNumber", "IsDirty", "true", "SzNumber", "555-9");

            // The stored row no longer matches the fetched values that edited was built from. The
            // update is therefore refused, and 555-7 stays.
            Sql("UPDATE PhoneNumber SET szNumber = '555-7' WHERE autoID = ?", first);
            XElement changed = Call("UpdatePhoneNumbers", El("phoneNumbers", edited), El("removedPhoneNumbers"), Client());
            Assert.AreEqual("false", Value(changed, "Success"));
            Assert.AreEqual("RecordsChangedByOther", Value(changed, "FailureReason"));
            Assert.AreEqual("555-7", Row("szNumber", first));

            // The second row is deleted first, so marking it for delete fails with the removed
            // reason instead.
            Sql("DELETE FROM PhoneNumber WHERE autoID = ?", second);
            XElement deleted = Call("UpdatePhoneNumbers", El("phoneNumbers"),
                El("removedPhoneNumbers", Edit(numbers[1], "PhoneNumber", "MarkForDelete", "true")), Client());
            Assert.AreEqual("false", Value(deleted, "Success"));
            Assert.AreEqual("RecordsRemovedByOther", Value(deleted, "FailureReason"));
        }

        [Test]
        public void ForceUpdatePhoneNumbersPassesOverANumberDeletedMeanwhile()
        {
            AddName("ForcedNumbers", "FN-1", 1, 2);
            XElement[] numbers = Numbers("ForcedNumbers");
            int first = (int)numbers[0].Element(Ns + "AutoID");
            // The second number is gone before the call, yet it is still sent, unedited, among the
            // phoneNumbers.
            Sql("DELETE FROM PhoneNumber WHERE autoID = ?", (int)numbers[1].Element(Ns + "AutoID"));

            XElement result = Call("ForceUpdatePhoneNumbers",
                El("phoneNumbers", Edit(numbers[0], "PhoneNumber", "IsDirty", "true", "SzNumber", "555-8"), Edit(numbers[1], "PhoneNumber")),
                El("removedPhoneNumbers"), Client());

            // ForceUpdatePhoneNumbers still succeeds and writes the first number's change.
            Assert.AreEqual("true", Value(result, "Success"));
            Assert.AreEqual("555-8", Row("szNumber", first));
        }

        [Test]
        public void ForceUpdatePhoneNameAndPhoneNumbersWritesTheNameButNotOverAChange()
        {
            AddName("ForcedName", "FA-1", 1);
            XElement name = Name("ForcedName");
            XElement number = Numbers("ForcedName")[0];

            // This first call changes only SzUserID, sends the unchanged number, and is expected
            // to succeed.
            XElement result = Call("ForceUpdatePhoneNameAndPhoneNumbers", Edit(name, "phoneName", "SzUserID", "FA-2"),
                El("phoneNumbers", Edit(number, "PhoneNumber")), El("removedPhoneNumbers"), Client());
            Assert.AreEqual("true", Value(result, "Success"));
            Assert.AreEqual("FA-2", Sql("SELECT szUserID FROM PhoneName WHERE szUserName = 'ForcedName'"));

            // name still holds the values fetched before FA-2 was written. This stale copy is
            // refused even by the Force method, and FA-2 stays.
            XElement refused = Call("ForceUpdatePhoneNameAndPhoneNumbers", Edit(name, "phoneName", "SzUserID", "FA-3"),
                El("phoneNumbers"), El("removedPhoneNumbers"), Client());
            Assert.AreEqual("RecordsChangedByOther", Value(refused, "FailureReason"));
            Assert.AreEqual("FA-2", Sql("SELECT szUserID FROM PhoneName WHERE szUserName = 'ForcedName'"));

            Sql("UPDATE PhoneNumber SET szNumber = '555-7' WHERE szUserName = 'ForcedName'");
            // Here the name is fetched fresh, but the stored number no longer matches number, so
            // the whole call is refused, the name's change included.
            XElement numberChanged = Call("ForceUpdatePhoneNameAndPhoneNumbers", Edit(Name("ForcedName"), "phoneName", "SzUserID", "FA-3"),
                El("phoneNumbers", Edit(number, "PhoneNumber")), El("removedPhoneNumbers"), Client());
            Assert.AreEqual("RecordsChangedByOther", Value(numberChanged, "FailureReason"));
            Assert.AreEqual("FA-2", Sql("SELECT szUserID FROM PhoneName WHERE szUserName = 'ForcedName'"));
        }

        [Test]
        public void DeletePhoneNameRemovesTheNameAndItsNumbers()
        {
            AddName("Deleted", "D-1", 1, 2);

            // Only the phoneName is sent, yet the name's numbers are expected to be removed with
            // it.
            XElement result = Call("DeletePhoneName", Edit(Name("Deleted"), "phoneName"), Client());

            Assert.AreEqual("true", Value(result, "Success"));
            Assert.AreEqual(0L, Sql("SELECT COUNT(*) FROM PhoneName WHERE szUserName = 'Deleted'"));
            Assert.AreEqual(0L, Sql("SELECT COUNT(*) FROM PhoneNumber WHERE szUserName = 'Deleted'"));
        }

        [Test]
        public void ForceDeletePhoneNameClearsNumbersLeftByANameDeletedMeanwhile()
        {
            AddName("Orphaned", "O-1", 1, 2);
            XElement name = Edit(Name("Orphaned"), "phoneName");
            // Deleting the PhoneName row alone leaves its two numbers behind in PhoneNumber.
            Sql("DELETE FROM PhoneName WHERE szUserName = 'Orphaned'");

            Assert.AreEqual("RecordsRemovedByOther", Value(Call("DeletePhoneName", name, Client()), "FailureReason"));
            Assert.AreEqual(2L, Sql("SELECT COUNT(*) FROM PhoneNumber WHERE szUserName = 'Orphaned'"));

            // ForceDeletePhoneName still reports FailedDuringUpdate here, yet the orphaned numbers
            // are gone afterwards.
            Assert.AreEqual("FailedDuringUpdate", Value(Call("ForceDeletePhoneName", name, Client()), "FailureReason"));
            Assert.AreEqual(0L, Sql("SELECT COUNT(*) FROM PhoneNumber WHERE szUserName = 'Orphaned'"));
        }

        [Test]
        public void ForceDeletePhoneNameDeletesANameWhoseNumbersWereRemoved()
        {
            AddName("Forced", "F-1", 1, 2);
            // The numbers are removed first, which checks that ForceDeletePhoneName succeeds with
            // none left to delete.
            Sql("DELETE FROM PhoneNumber WHERE szUserName = 'Forced'");

            XElement result = Call("ForceDeletePhoneName", Edit(Name("Forced"), "phoneName"), Client());

            Assert.AreEqual("true", Value(result, "Success"));
            Assert.AreEqual(0L, Sql("SELECT COUNT(*) FROM PhoneName WHERE szUserName = 'Forced'"));
        }

        [Test]
        public void IsAccessCodeIdUniqueRefusesOnlyAnotherNamesUserID()
        {
            AddName("Owner", "U-1");
            AddName("Other", "U-2");
            XElement owner = Name("Owner");

            // The result is the method's bare boolean, hence .Value. The name's own user ID counts
            // as unique, another name's ID is refused, and an unused ID is accepted.
            Assert.AreEqual("true", Call("IsAccessCodeIdUnique", Edit(owner, "phoneName")).Value);
            Assert.AreEqual("false", Call("IsAccessCodeIdUnique", Edit(owner, "phoneName", "SzUserID", "U-2")).Value);
            Assert.AreEqual("true", Call("IsAccessCodeIdUnique", Edit(owner, "phoneName", "SzUserID", "U-3")).Value);
        }

        [Test]
        public void GetSchedulesShowsAMultiWeekScheduleOnce()
        {
            // Clearing Schedule first makes the result hold only the four rows inserted here.
            Sql("DELETE FROM Schedule");
            Sql("INSERT INTO Schedule (szSchedule) VALUES ('Night (week 1 of 3)'), ('Night (week 2 of 3)'), ('Night (week 3 of 3)'), ('Day')");

            XElement[] schedules = Call("GetSchedules").Elements(Ns + "Schedule").ToArray();

            // The three weeks of Night are expected as one entry: its display text names the span,
            // and its ScheduleID is the week 1 row. AreEquivalent ignores the order.
            CollectionAssert.AreEquivalent(new[] { "Night (spans 3 weeks)", "Day" }, schedules.Select(s => Value(s, "DisplayScheduleID")));
            CollectionAssert.AreEquivalent(new[] { "Night (week 1 of 3)", "Day" }, schedules.Select(s => Value(s, "ScheduleID")));
        }

        [Test]
        public void GetGroupsReturnsTheStoredGroups()
        {
            // Values are given by column position. The assertions expect 1 and 0 to come back as
            // true and false, and the last value as SzPopupStyle "Box".
            Sql("INSERT OR REPLACE INTO [Group] VALUES ('Operators', 1, 0, 1, 0, 3)");

            XElement group = Call("GetGroups").Elements(Ns + "Group").Single(g => Value(g, "SzGroupName") == "Operators");

            Assert.AreEqual("true", Value(group, "BEnableDiskLogging"));
            Assert.AreEqual("false", Value(group, "BEnableHistory"));
            Assert.AreEqual("true", Value(group, "BEnablePrinter"));
            Assert.AreEqual("false", Value(group, "BEnableSound"));
            Assert.AreEqual("Box", Value(group, "SzPopupStyle"));
        }

        [Test]
        public void GetConnectionsReturnsTheStoredTypes()
        {
            XElement[] connections = Call("GetConnections").Elements(Ns + "Connection").ToArray();

            // Relies on only the two rows stored by StoreConnectionTypes being present, listed in
            // ID order.
            CollectionAssert.AreEqual(new[] { "1 Voice", "2 Pager" }, connections.Select(c => Value(c, "ID") + " " + Value(c, "Type")));
        }
    }
}
