using System;
using System.Collections.Generic;

using Specter.Entities;
using Specter.DAL;

namespace Specter.Core
{
    /// <summary>
    /// This class provides the methods corresponding to the Name List fuctionality
    /// </summary>
    [CLSCompliant(false)]
    public class NameListManager
    {
        #region Constructors

        public NameListManager()
        {
        }
        #endregion
        #region UI Methods        
        /// <summary>
        /// Gets the NameList object corresponding to the given nameListID
        /// </summary>
        /// <returns>NameList object or null if not found</returns>
        public static NameList GetNameListByID(int nameListID)
        {
            // Returns null when no record has this ID.
            return NameListDAL.GetNameListByID(nameListID);

        }
        /// <summary>
        /// Provides a list of NameList objects corresponding to all the NameList records
        /// </summary>
        /// <returns>List of NamList objects</returns>
        public static List<NameList> GetNameList()
        {
            return NameListDAL.GetNameList();

        }
        /// <summary>
        /// Get the list name by given group name
        /// </summary>
        public static List<NameList> GetNameListByGroupName(string groupName)
        {
            return NameListDAL.GetNameListByGroupName(groupName);
        }
        /// <summary>
        /// Delete a specific record
        /// </summary>
        /// <param name="nameList">NameList object corresponding to the record to be deleted</param>
        /// <returns>WSResult indicating whether the operation was successful</returns>
        public static WSResult DeleteNameList(NameList nameList)
        {
             // Only Same allows the delete. Different gives ConflictData and anything else gives
             // DeletedData.
             RecordVerificationResultType result = NameListDAL.VerifyRecord(nameList);
             if (result == RecordVerificationResultType.Same)
             {
                 // The delete's outcome is not checked; Success follows once verification has
                 // passed.
                 NameListDAL.DeleteNameList(nameList.AutoID);
                 return new WSResult(true, WSResultType.Success);
             }
             else
                 return new WSResult(false,
                     (result == RecordVerificationResultType.Different) ?
                     WSResultType.ConflictData : WSResultType.DeletedData, "Delete cannot be performed");

        }
        /// <summary>
        /// Delete a set of records
        /// </summary>
        /// <param name="nameLists">List of NameList</param>
        /// <returns>WSResult indicating whether the operation was successful</returns>
        public static WSResult DeleteNameLists(List<NameList> nameLists)
        {
            // Starts as Same, so an empty list skips both loops and returns Success.
            RecordVerificationResultType result = RecordVerificationResultType.Same;
            //First verify all the records
            foreach(NameList nameList in nameLists)
            {
                // Every record is checked before any is deleted, so one stale record stops the
                // whole set. The first failing record's result decides between ConflictData and
                // DeletedData.
                result = NameListDAL.VerifyRecord(nameList);
                if (result != RecordVerificationResultType.Same)
                    break;
            }
            //All records passed verification, proceed to delete
            if (result == RecordVerificationResultType.Same)
            {
                foreach(NameList nameList in nameLists)
                {
                    NameListDAL.DeleteNameList(nameList.AutoID);                   
                }
                return new WSResult(true, WSResultType.Success);
            }
            else
                return new WSResult(false,
                    (result == RecordVerificationResultType.Different) ?
                    WSResultType.ConflictData : WSResultType.DeletedData, "Delete cannot be performed");

        }

        /// <summary>
        /// Create a set of nameLists
        /// </summary>
        /// <param name="nameLists">List of NameList</param>
        public static WSResult InsertNameLists(List<NameList> nameLists)
        {
           // Records are inserted without verification, and Success is always returned when no
           // exception occurs.
           foreach (NameList item in nameLists)
	        {               
                // Passes user name then group name. NameListDAL swaps the order for the adapter.
                InsertNameList(item.SzUserName, item.SzGroupName);
	        }
            return new WSResult(true, WSResultType.Success, "Added all Name List objects with success");
        }

        /// <summary>
        /// Create a NameList object
        /// </summary>
        /// <param name="userName">User name of object to be inserted</param>
        /// <param name="groupName">Gruop name of object to be inserted</param>
        public static void InsertNameList(string userName, string groupName)
        {
            NameListDAL.InsertNameList(userName, groupName);
        }
        #endregion     

    }
}
