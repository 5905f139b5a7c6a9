using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlTypes;
using System.ComponentModel;

using Specter.Entities;

using SpecterDBTableAdapters;

namespace Specter.DAL
{
    [DataObjectAttribute]
    [System.CLSCompliant(false)]
    public class PhoneNumberDAL
    {
        #region TA table adapter properties

        private static TAPhoneNumberTableAdapter _taPhoneNumber = null;
        protected static TAPhoneNumberTableAdapter TAPhoneNumber
        {
            get
            {
                if (_taPhoneNumber == null)
                    _taPhoneNumber = new TAPhoneNumberTableAdapter();
                return _taPhoneNumber;
            }
        }

        #endregion

        #region Get methods

        [DataObjectMethodAttribute(DataObjectMethodType.Select, true)]
        public static List<PhoneNumber> GetPhoneNumbers()
        {
            return ConvertToList(TAPhoneNumber.GetPhoneNumberData());
        }

        /// <summary>
        /// Analyze the schedule, and if necessary, modify the schedule before displaying it
        /// </summary>
        /// <param name="scheduleID">Schedule string retrieved from the DB</param>
        /// <returns>Updated schedule</returns>
        private static string GetMorphedSchedule(String scheduleID)
        {
            if (scheduleID.Contains("(week 1 of"))
            {
                String[] tokens = scheduleID.Split('(');
                String[] parts = scheduleID.Split(' ',')');
                String result = tokens[0].Trim() + " (spans " + parts[parts.Length - 2] + " weeks)";
                return result;
            }

            return scheduleID;
        }

        [DataObjectMethodAttribute(DataObjectMethodType.Select, true)]
        public static List<PhoneNumber> GetPhoneNumberbyUserName(String un)
        {
            return ConvertToList(TAPhoneNumber.GetPhoneNumberByUserName(un));
        }

        private static List<PhoneNumber> ConvertToList(SpecterDB.TAPhoneNumberDataTable table)
        {
            List<PhoneNumber> phoneNumbers = new List<PhoneNumber>();

            foreach (SpecterDB.TAPhoneNumberRow row in table.Rows)
            {
                phoneNumbers.Add(
                    new PhoneNumber(
                        row.autoID,
                        row.szUserName,
                        row.szNumber,
                        row.szService,
                        row.sConnection,
                        row.szSchedule,
                        GetMorphedSchedule(row.szSchedule),
                        row.sNumberOfRetries,
                        row.lDelayBeforeRetries,
                        row.bRetriesSecs,
                        row.lDelayBeforeNextNumber,
                        row.bNextNumberSecs,
                        row.lCallOrder,
                        row.ConnectionType
                ));
            }

            return phoneNumbers;
        }

        #endregion

        /// <summary>
        /// Updates a given record in phone number table
        /// </summary>
        /// <param name="phoneNumber">
        /// A PhoneNumber object
        /// </param>
        /// <returns>
        /// True if successful; false otherwise
        /// </returns>
        [DataObjectMethodAttribute(DataObjectMethodType.Update, true)]
        public static bool UpdatePhoneNumber(PhoneNumber phoneNumber)
        {
            return TAPhoneNumber.UpdatePhoneNumber(
                phoneNumber.SzUserName,
                phoneNumber.SzNumber,
                phoneNumber.SzService,
                phoneNumber.SConnection,
                phoneNumber.SzSchedule,
                phoneNumber.SNumberOfRetries,
                phoneNumber.LDelayBeforeRetries,
                phoneNumber.BRetriesSecs,
                phoneNumber.LDelayBeforeNextNumber,
                phoneNumber.BNextNumberSecs,
                phoneNumber.LCallOrder,
                phoneNumber.AutoID) == 1;
        }

        /// <summary>
        /// Updates a given record's schedule column in phone number table
        /// </summary>
        /// <param name="phoneNumber">
        /// A PhoneNumber object
        /// </param>
        /// <returns>
        /// True if successful; false otherwise
        /// </returns>
        [DataObjectMethodAttribute(DataObjectMethodType.Update, false)]
        public static bool UpdateSchedule(PhoneNumber phoneNumber)
        {
            return TAPhoneNumber.UpdateSchedule(
                phoneNumber.SzSchedule,
                phoneNumber.AutoID) == 1;
        }

        /// <summary>
        /// Insert a new phone number record in the phone book
        /// </summary>
        /// <param name="phoneNumber">
        /// </param>
        /// <returns>
        /// True or false on success/failure
        /// </returns>
        [DataObjectMethodAttribute(DataObjectMethodType.Insert, true)]
        public static bool AddNewPhoneNumber(PhoneNumber phoneNumber)
        {
            return TAPhoneNumber.AddNewPhoneNumber(
                phoneNumber.SzUserName,
                phoneNumber.SzNumber,
                phoneNumber.SzService,
                phoneNumber.SConnection,
                phoneNumber.SzSchedule,
                phoneNumber.SNumberOfRetries,
                phoneNumber.LDelayBeforeRetries,
                phoneNumber.BRetriesSecs,
                phoneNumber.LDelayBeforeNextNumber,
                phoneNumber.BNextNumberSecs,
                phoneNumber.LCallOrder) == 1;
        }

        /// <summary>
        /// Delete a phone number for a given name in the phone book database
        /// </summary>
        /// <param name="phoneNumber">
        /// </param>
        /// <returns>
        /// True or false on success/failure
        /// </returns>
        [DataObjectMethodAttribute(DataObjectMethodType.Delete, true)]
        public static bool DeletePhoneNumber(PhoneNumber phoneNumber)
        {
            return TAPhoneNumber.DeletePhoneNumber(phoneNumber.AutoID) == 1;
        }

        /// <summary>
        /// Delete all phone numbers for a given name in the phone book database
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Delete, false)]
        public static void DeletePhoneNumbersByUserName(String username)
        {
            TAPhoneNumber.DeletePhoneNumbersByUserName(username);
        }

        /// <summary>
        /// Add/update/delete a record in PhoneNumber table 
        /// </summary>
        /// <param name="number">
        /// The phone number to persist
        /// </param>
        /// <returns>
        /// Error message if any errors occured; String.empty otherwise
        /// </returns>
        public static String PersistPhoneNumberRecord(PhoneNumber number)
        {
            // Final error message to return
            string szMsg = String.Empty;

            // Persist a record depending on the state
            if (number.MarkForDelete == true && number.AutoID != -1)
            {
                if (DeletePhoneNumber(number) == false)
                    szMsg += "Failed to remove phone numberber ID: " + number.AutoID;
            }
            else if (number.IsDirty == true && number.AutoID != -1)
            {
                if (UpdatePhoneNumber(number) == false)
                    szMsg += "Failed to update phone numberber ID: " + number.AutoID;
            }
            else if(number.AutoID == -1 && number.MarkForDelete == false)
            {
                if (AddNewPhoneNumber(number) == false)
                    szMsg += "Failed to insert new phone numberber ID: " + number.AutoID;
            }
            // else do nothing (not dirty, or new and marked for delete)

            return szMsg;
        }

        /// <summary>
        /// Verifies that the phone numbers still exist
        /// </summary>
        /// <param name="numbers">
        /// List of phone numbers
        /// </param>
        /// <returns>
        /// The verification result for the whole list
        /// </returns>
        public static RecordVerificationResultType VerifyPhoneNumbers(List<PhoneNumber> numbers)
        {
            RecordVerificationResultType resultType =
                RecordVerificationResultType.VerificationOK;

            foreach (PhoneNumber number in numbers) 
            {
                // Verify only for the ones that were retrieve itially 
                // because the new ones will be alway enter to DB
                if (number.AutoID != -1)
                {
                    RecordVerificationResultType verificationResult =
                        VerifyRecord(number);

                    if (verificationResult == RecordVerificationResultType.VerficiationFailedDueToSomeDataChanged)
                        resultType = RecordVerificationResultType.VerficiationFailedDueToSomeDataChanged;
                    else if (verificationResult == RecordVerificationResultType.VerificationFailedDueToSomeDataDeleted)
                    {
                        resultType = RecordVerificationResultType.VerificationFailedDueToSomeDataDeleted;
                        break;
                    }
                }
                // else do nothing
            }

            return resultType;
        }

        private static RecordVerificationResultType VerifyRecord(PhoneNumber phoneNumber)
        {
            SpecterDB.TAPhoneNumberDataTable originalPhoneNumberTable =
                TAPhoneNumber.VerifyIfRecordExists(phoneNumber.AutoID);

            // Record doesn't exist any more
            if (originalPhoneNumberTable == null || originalPhoneNumberTable.Rows.Count != 1)
            {
                return RecordVerificationResultType.VerificationFailedDueToSomeDataDeleted;
            }
            // Some of the values are changed
            else
            {
                SpecterDB.TAPhoneNumberRow originalPhoneNumberRow =
                    (SpecterDB.TAPhoneNumberRow)originalPhoneNumberTable.Rows[0];

                if (CheckIfRecordIsSame(phoneNumber, originalPhoneNumberRow))
                    return RecordVerificationResultType.VerificationOK;
                else
                    return RecordVerificationResultType.VerficiationFailedDueToSomeDataChanged;
            }
        }

        private static bool CheckIfRecordIsSame(
            PhoneNumber number,
            SpecterDB.TAPhoneNumberRow orginialNumberRow)
        {
            // Check for know null cases
            // User name
            if (number.OrgSzUserName != orginialNumberRow.szUserName)
                return false;
            // Number
            if (number.OrgSzNumber != orginialNumberRow.szNumber &&
                orginialNumberRow.szNumber != null && orginialNumberRow.szNumber != String.Empty)
                return false;
            // Service
            if (number.OrgSzService != orginialNumberRow.szService &&
                orginialNumberRow.szService != null && orginialNumberRow.szService != String.Empty)
                return false;
            // Connection
            if (number.OrgsConnection != orginialNumberRow.sConnection)
                return false;
            // Schedule
            if (number.OrgSzSchedule != orginialNumberRow.szSchedule)
                return false;
            // NumberOfRetries
            if (number.OrgSNumberOfRetries != orginialNumberRow.sNumberOfRetries)
                return false;
            // DelayBeforeRetries
            if (number.OrgLDelayBeforeRetries != orginialNumberRow.lDelayBeforeRetries)
                return false;
            // RetriesSecs
            if (number.OrgBRetriesSecs != orginialNumberRow.bRetriesSecs)
                return false;
            // DelayBeforeNextNumber
            if (number.OrgLDelayBeforeNextNumber != orginialNumberRow.lDelayBeforeNextNumber)
                return false;
            // NextNumberSecs
            if (number.OrgBNextNumberSecs != orginialNumberRow.bNextNumberSecs)
                return false;
            // CallOrder
            if (number.OrgLCallOrder != orginialNumberRow.lCallOrder)
                return false;

            return true;
        }
    }
}
