/*
 * Exercises the name-list web methods: single and batch insert, lookup by group and by ID, and
 * single and batch delete. Entry builds a NameList element from a group and a user, and ByGroup
 * reads a group's rows back with their AutoID. The second test edits rows behind the service's
 * back with Sql. It checks that deletes are refused when the stored row no longer matches the one
 * sent.
 */
using System.Linq;
using System.Xml.Linq;
using NUnit.Framework;
using static Specter.Tests.Service;

namespace Specter.Tests
{
    /// <summary>
    /// The name lists of the groups.
    /// </summary>
    [TestFixture]
    public class NameListTests
    {
        static XElement Entry(string group, string user)
        {
            return El("NameList", El("SzGroupName", group), El("SzUserName", user));
        }

        /// <summary>
        /// Returns the group's entries as the service lists them; the first test relies on them
        /// coming back in insert order.
        /// </summary>
        static XElement[] ByGroup(string group)
        {
            return Call("GetNameListByGroupName", El("groupName", group)).Elements(Ns + "NameList").ToArray();
        }

        [Test]
        public void NameListsAreInsertedFoundAndDeleted()
        {
            // InsertNameList takes the entry's child elements under a nameList element and, unlike
            // the batch methods, no client info.
            Call("InsertNameList", El("nameList", Entry("Day shift", "Ann").Elements()));
            XElement inserted = Call("InsertNameLists", El("nameLists", Entry("Day shift", "Bob"), Entry("Day shift", "Cy")), Client());
            Assert.AreEqual("true", Value(inserted, "Success"));

            XElement[] entries = ByGroup("Day shift");
            CollectionAssert.AreEqual(new[] { "Ann", "Bob", "Cy" }, entries.Select(e => Value(e, "SzUserName")));
            // entries[1] is Bob, the second one inserted, so its AutoID must lead back to Bob.
            XElement byID = Call("GetNameListByID", El("nameListID", Value(entries[1], "AutoID")));
            Assert.AreEqual("Bob", Value(byID, "SzUserName"));

            Assert.AreEqual("true", Value(Call("DeleteNameList", El("nameList", entries[0].Elements())), "Success"));
            // Each copied element carries the AutoID and values just fetched, which is what the
            // service receives for the rows to delete.
            XElement deleted = Call("DeleteNameLists", El("nameLists", entries.Skip(1).Select(e => El("NameList", e.Elements()))), Client());
            Assert.AreEqual("true", Value(deleted, "Success"));
            Assert.IsEmpty(ByGroup("Day shift"));
        }

        [Test]
        public void DeleteOfANameListChangedOrDeletedMeanwhileIsRefused()
        {
            Call("InsertNameLists", El("nameLists", Entry("Night shift", "Dee"), Entry("Night shift", "Eve")), Client());
            XElement[] entries = ByGroup("Night shift");
            // Renaming Eve to Fay makes the sent copy stale, and the whole batch is then refused:
            // Dee is kept too, as the count of 2 shows.
            Sql("UPDATE NameList SET szUserName = 'Fay' WHERE autoID = ?", (int)entries[1].Element(Ns + "AutoID"));

            XElement changed = Call("DeleteNameLists", El("nameLists", entries.Select(e => El("NameList", e.Elements()))), Client());
            Assert.AreEqual("false", Value(changed, "Success"));
            Assert.AreEqual("RecordsChangedByOther", Value(changed, "FailureReason"));
            Assert.AreEqual(2, ByGroup("Night shift").Length);

            Sql("DELETE FROM NameList WHERE autoID = ?", (int)entries[0].Element(Ns + "AutoID"));
            XElement deleted = Call("DeleteNameList", El("nameList", entries[0].Elements()));
            Assert.AreEqual("RecordsRemovedByOther", Value(deleted, "FailureReason"));

            // What GetNameListByID gives for an ID with no row.
            Assert.IsEmpty(Call("GetNameListByID", El("nameListID", 999)).Elements());
            // Calling DeleteNameList with no argument is expected to give the same reason as
            // deleting a row that is gone.
            Assert.AreEqual("RecordsRemovedByOther", Value(Call("DeleteNameList"), "FailureReason"));
        }
    }
}
