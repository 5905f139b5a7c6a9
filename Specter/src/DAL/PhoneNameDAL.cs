using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using Specter.Entities;
using SpecterDBTableAdapters;
using SpecterDB;

namespace Specter.DAL
{
    /// <summary>
    /// DAL Interface for PhoneName functionality
    /// </summary>
    [DataObject]
    [CLSCompliant(false)]
    public class PhoneNameDAL
    {
        #region Fields
        private static TAPhoneNameTableAdapter _taPhoneName;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the TableAdapter for PhoneName
        /// </summary>
        protected static TAPhoneNameTableAdapter TAPhoneName
        {
            get
            {
                if (_taPhoneName == null)
                {
                    // Created on first use and then shared by every static call in this class.
                    _taPhoneName = new TAPhoneNameTableAdapter();
                }
                return _taPhoneName;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the list of PhoneName objects corresponding to all the records
        /// </summary>
        /// <returns>A List of PhoneName object</returns>  
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public static List<PhoneName> GetPhoneNames()
        {
            return ConvertToList(TAPhoneName.GetPhoneNameData());
        }
       
       /// <summary>
        /// Converts the PhoneNameDataTable into a List of PhoneName objects
        /// </summary>
        /// <param name="table">Typed data set to be converted</param>
        /// <returns>List of PhoneName objects corresponding to the data in the
        /// passed data table</returns>
        private static List<PhoneName> ConvertToList(TAPhoneNameDataTable table)
        {
            List<PhoneName> phoneNames = new List<PhoneName>();
            foreach (TAPhoneNameRow row in  table.Rows)
            {
                // Argument order into PhoneName is user name, sound file, user ID, then password.
                phoneNames.Add(new PhoneName (row.szUserName, row.szSoundFile, row.szUserID, row.szPassword));
            }
            return phoneNames;
        }
        /// <summary>
        /// Check in the PhoneName Table if the new access code Id entered is unique
        /// </summary>
        /// <param name="phoneName"> instance of phoneName objects</param>
        /// <returns>If unique return true</returns>


        public static bool CheckIfAccessCodeIsUnique(PhoneName phoneName)
        {
            
           // The count is nullable because the scalar query may return no value; null or 0 means
           // unique. For example, if another row holds "A1", changing this record's ID from "B2"
           // to "A1" returns false, while keeping "A1" returns true.
           Nullable<int> result = TAPhoneName.GetUserIDCount(phoneName.SzUserID);

           //if we found a result in database and the user ID is same then we need to return true. To cater for update action. 
           if (result.HasValue && result.Value > 0 && phoneName.OrgSzUserID != phoneName.SzUserID)
               return false;
           else
               return true;
            
        }

        /// <summary>
        /// Update phone name record in database
        /// </summary>
        /// <param name="phoneName">The phone name instance with new values</param>
        /// <returns>Whether success or not</returns>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public static bool UpdatePhoneName(PhoneName phoneName)
        {
            //Key parameter value required - OrgUserName
            return (TAPhoneName.UpdatePhoneName(phoneName.SzUserName, phoneName.SzSoundFile, phoneName.SzUserID, phoneName.SzPassword, phoneName.OrgSzUserName)==1);
        }
        /// <summary>
        /// Add new phone name record
        /// </summary>
        /// <param name="phoneName">PhoneName instance with new name</param>
        /// <returns>Whether success</returns>
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public static bool AddNewPhoneName(PhoneName phoneName)
        {
            // Success means exactly one row was inserted. The original values are not used for an
            // insert.
            return (TAPhoneName.AddNewPhoneName(phoneName.SzUserName, phoneName.SzSoundFile, phoneName.SzUserID, phoneName.SzPassword)==1);
        }

        /// <summary>
        /// Delete phone name record from database
        /// </summary>
        /// <param name="phoneName">phoneName of record to be deleted</param>
        /// <returns>whether success or not</returns>
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public static bool DeletePhoneName(PhoneName phoneName)
        {
            //Only need orgSzUserName as a key. 
            return (TAPhoneName.DeletePhoneName(phoneName.OrgSzUserName)==1);
        }

        /// <summary>
        /// Verifies the passed record with respect to the actual record in the database. If the passed
        /// record object is null, this indicates that there is no such record
        /// </summary>
        /// <param name="phoneName">PhoneName object being verified</param>
        /// <returns>RecordVerificationResultType indicating the verification result</returns>
        public static RecordVerificationResultType VerifyRecord(PhoneName phoneName)
        {
            //Now verify the record in the database
            TAPhoneNameDataTable dataTable =
                TAPhoneName.VerifyIfRecordExists(phoneName.OrgSzUserName);

            // Exactly one row must match the original user name. A null table, zero rows or more
            // than one row give NotFound.
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                if (CheckIfRecordIsSame(phoneName,
                    (TAPhoneNameRow)dataTable.Rows[0]))
                    return RecordVerificationResultType.Same;
                else
                    return RecordVerificationResultType.Different;
            }
            else
                //Record does not exist, return NotFound
                return RecordVerificationResultType.NotFound;

        }


        #region Private Methods

        /// <summary>
        /// Checks whether the passed phoneName instance is same as the passed record in the database
        /// This method assumes that the user has already checked that the record with the passed 
        /// primary key in the PhoneName instance exists
        /// </summary>
        /// <param name="name">name object being verified</param>
        /// <param name="orginialNameRow">Data record from the database</param>
        /// <returns>Whether the phoneName object is same or different from the 
        /// corresponding record in the database</returns>
        /// <remarks>This is independent of the UpdateConcurrency option</remarks>
        private static bool CheckIfRecordIsSame(PhoneName name, TAPhoneNameRow orginialNameRow)
        {
            // Each test compares the value held when the record was read with the current row, so
            // an edit made by someone else gives Different.
            if (name.OrgSzUserName != orginialNameRow.szUserName)
                return false;
            // An original sound file that is null or empty is not compared, so such a record
            // matches whatever sound file the row now holds.
            if (name.OrgSzSoundFile != orginialNameRow.szSoundFile && name.OrgSzSoundFile != string.Empty && name.OrgSzSoundFile != null)
                return false;
            if (name.OrgSzUserID != orginialNameRow.szUserID)
                return false;
            // The password is compared as stored in the row, with no transformation.
            if (name.OrgSzPassword != orginialNameRow.szPassword)
                return false;
            return true;
        }
        #endregion       
       
        
        #endregion


    }
}
