using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Specter.Entities;
using SpecterDBTableAdapters;
using SpecterDB;

namespace Specter.DAL
{
    /// <summary>
    /// This DAL interface for name list functionality
    /// </summary>
    [DataObject]
    [CLSCompliant(false)]
    public class NameListDAL
    {
        /// <summary>
        /// Created on first use and then shared by every static call in this class.
        /// </summary>
        private static TANameListTableAdapter _taNameList;
        /// <summary>
        /// Gets the TableAdapter for NameList
        /// </summary>
        protected static TANameListTableAdapter TANameList
        {
            get
            { 
                if (_taNameList==null)
                {
                     _taNameList = new TANameListTableAdapter();
                }
                return _taNameList;
            }
        }

        /// <summary>
        /// Gets the name list data collection
        /// </summary>
        /// <returns>List of NameList</returns>
        public static List<NameList> GetNameList()
        {            
            return ConvertToList(TANameList.GetNameListData());            
        }
        /// <summary>
        /// Gets the name list data collection by a specific group name
        /// </summary>
        /// <returns>List of NameList</returns>
        public static List<NameList> GetNameListByGroupName(string groupName)
        {
            return ConvertToList(TANameList.GetDataByGroupName(groupName));
        }
        /// <summary>
        /// Deletes a specific record
        /// </summary>
        /// <param name="groupAutoID">The auto ID of the record to be deleted</param>
       
        public static void DeleteNameList(int groupAutoID)
        {
            // Removes by auto ID alone. Nothing is returned, so the caller cannot see how many
            // rows were affected.
            TANameList.DeleteNameListByID(groupAutoID);  
            
        }
        /// <summary>
        /// Insert a new record
        /// </summary>
        /// <param name="userName">userName of the name to be added</param>
        /// <param name="groupName">groupName of the name to be added</param>
        public static void InsertNameList(string userName, string groupName )
        {
            // The adapter takes the group name first and the user name second, the reverse of this
            // method's parameters.
            TANameList.InsertNameList(groupName, userName); 
        }

        /// <summary>
        /// Converts the NameListDataTable into a List of NameList objects
        /// </summary>
        /// <param name="table">Typed data set to be converted</param>
        /// <returns>List of NameList objects corresponding to the data in the
        /// passed data table</returns>
        private static List<NameList> ConvertToList(TANameListDataTable table)
        {
            List<NameList> nameLists = new List<NameList>();
            foreach (TANameListRow row in  table.Rows)
            {
                // Column order into NameList is auto ID, group name, then user name.
                nameLists.Add(new NameList(row.autoID, row.szGroupName, row.szUserName));
            }
            return nameLists;
        }


        /// <summary>
        /// Gets the NameList object corresponding to the given nameListID
        /// </summary>
        /// <param name="nameListID">The unique ID corresponding to the NameList record</param>
        /// <returns>NameList object corresponding to the nameListID or null if not found</returns>
        public static NameList GetNameListByID(int nameListID)
        {
            // Only the first row is used. An ID with no row yields null.
            List<NameList> nameLists = ConvertToList(TANameList.GetNameListByID(nameListID));
            if (nameLists.Count > 0)
                return nameLists[0];
            else
                return null;        
        }

        /// <summary>
        /// Verifies the passed record with respect to the actual record in the database. If the passed
        /// record object is null, this indicates that there is no such record
        /// </summary>
        /// <param name="nameList">NameList object being verified</param>
        /// <returns>RecordVerificationResultType indicating the verification result</returns>
        public static RecordVerificationResultType VerifyRecord(NameList nameList)
        {
            if (nameList == null)
                return RecordVerificationResultType.NotFound;
            //Now verify the record in the database
            TANameListDataTable dataTable =
                TANameList.VerifyIfRecordExists(nameList.AutoID);
            
            // Exactly one row is required. A null table, zero rows or more than one row all count
            // as NotFound.
            if (dataTable !=null && dataTable.Rows.Count ==1)
            {
                // The cast is valid because the table came from the NameList adapter.
                if (CheckIfRecordIsSame(nameList,
                    (TANameListRow)dataTable.Rows[0]))
                    return RecordVerificationResultType.Same;
                else
                    return RecordVerificationResultType.Different;
            }
            else
                //Record does not exist, return NotFound
                return RecordVerificationResultType.NotFound;
            
        }


        /// <summary>
        /// Checks whether the passed NameList instance is same as the passed record in the database
        /// This method assumes that the user has already checked that the record with the passed 
        /// primary key in the NameList instance exists
        /// </summary>
        /// <param name="nameList">NameList object being verified</param>
        /// <param name="orginialNameListRow">Data record from the database</param>
        /// <returns>Whether the NameList object is same or different from the 
        /// corresponding record in the database</returns>
        /// <remarks>This is independent of the UpdateConcurrency option</remarks>
        private static bool CheckIfRecordIsSame(NameList nameList, TANameListRow orginialNameListRow)
        {
            // The entity's original values, not its edited ones, are compared with the current
            // row. Any edit made by someone else since the read gives Different.
            if (nameList.OrgSzUserName != orginialNameListRow.szUserName)
                return false;
            if (nameList.OrgSzGroupName != orginialNameListRow.szGroupName)
                return false;
            if (nameList.AutoID != orginialNameListRow.autoID)
                return false;
            return true;
        }
    }
}
