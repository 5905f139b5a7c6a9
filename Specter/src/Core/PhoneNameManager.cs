using System;
using System.Collections.Generic;
using Specter.DAL;
using Specter.Entities;

namespace Specter.Core
{
    /// <summary>
    /// This class provides the methods corresponding to the Phone Name fuctionality
    /// </summary>
    [CLSCompliant(false)]
    public class PhoneNameManager
    {
        #region Constructors

        public PhoneNameManager()
        {
        }
        #endregion
        #region UI Methods
        /// <summary>
        /// Provides a list of Phone Name objects corresponding to all the Phone Names
        /// </summary>
        /// <returns>List of PhoneName objects</returns>
        public static List<PhoneName> GetPhoneNames()
        {
            // Each call reads every phone name from the store, with no caching at this level.
            return PhoneNameDAL.GetPhoneNames();

        }
        /// <summary>
        /// Add a new Phone Name. This operation is a 2-part operation where we want to add
        /// a phone name record as well as its associated phone number records
        /// </summary>
        /// <param name="phoneName">PhoneName instance with the new values</param>
        /// <param name="phoneNumbers">List of phone numbers to be added</param>
        /// <returns>A WSResult indicating the success of the operation</returns>
        public static WSResult AddNewPhoneName(PhoneName phoneName, List<PhoneNumber> phoneNumbers)
        {
            // The name record is inserted before any number. An empty number list adds only the
            // name and returns Success.
            string errorMessage = string.Empty;
            if (PhoneNameDAL.AddNewPhoneName(phoneName))
            {
                //Now proceed to add Phone Numbers
                foreach (PhoneNumber number in phoneNumbers)
                {
                    // The loop stops at the first number that fails. The name and any numbers
                    // added before it stay in place, and the result is ServerError.
                    if (!PhoneNumberDAL.AddNewPhoneNumber(number))
                    {
                        // Because of the break, at most one number's message is ever appended
                        // here.
                        errorMessage += "Failed to add phone number " + number.SzNumber;
                        break;
                    }
                }
                if (errorMessage.Length == 0)
                    return new WSResult(true, WSResultType.Success);
                else
                    return new WSResult(false, WSResultType.ServerError, "Phone name record added successfully, but error occur while adding phone number: " + errorMessage);
            }
            else
                return new WSResult(false, WSResultType.ServerError, "Failed to add phone name record");                       
        }
   

        /// <summary>
        /// Delete the phone name record and its associated phone number records
        /// </summary>
        /// <param name="phoneName">Object for the phone name to be deleted</param>
        /// <returns>WSResult indicating whether the operation was successful</returns>
        public static WSResult DeletePhoneName(PhoneName phoneName)
        {
            // The number list is read from the store by the original user name rather than
            // supplied by the caller. The name itself is checked against the caller's original
            // values.
            List<PhoneNumber> phoneNumbers = PhoneNumberDAL.GetPhoneNumberbyUserName(phoneName.OrgSzUserName); 
            RecordVerificationResultType nameVerificationResult = PhoneNameDAL.VerifyRecord(phoneName);
            //Now verify the phone number records
            RecordVerificationResultType verificationResult = PhoneNumberDAL.VerifyPhoneNumbers(phoneNumbers);
          
            // Both the name and its numbers must still match before anything is removed.
            if (nameVerificationResult == RecordVerificationResultType.Same &&
                verificationResult == RecordVerificationResultType.Same)
            {
                //First delete the phone number records
                PhoneNumberDAL.DeletePhoneNumbersByUserName(phoneName.OrgSzUserName);
                //Now delete the phone name
                if (PhoneNameDAL.DeletePhoneName(phoneName))
                    return new WSResult(true, WSResultType.Success);
                else
                    return new WSResult(false, WSResultType.ServerError, "Deleted associated phone number records but failed to delete phone name record");
            }
            else
            {
                // NotFound on either side wins over Different, so a mix of Different and NotFound
                // reports DeletedData.
                return new WSResult(false,
                    (nameVerificationResult == RecordVerificationResultType.NotFound
                        || verificationResult == RecordVerificationResultType.NotFound)
                        ? WSResultType.DeletedData : WSResultType.ConflictData, "Delete cannot be performed");
            }
        }
        /// <summary>
        /// Delete the phone name record and its associated phone number records
        /// </summary>
        /// <param name="phoneName">Object for the phone name to be deleted</param>
        /// <returns>WSResult indicating whether the operation was successful</returns>
        public static WSResult ForceDeletePhoneName(PhoneName phoneName)
        {
            List<PhoneNumber> phoneNumbers = PhoneNumberDAL.GetPhoneNumberbyUserName(phoneName.OrgSzUserName);
            RecordVerificationResultType nameVerificationResult = PhoneNameDAL.VerifyRecord(phoneName);
            //Now verify the phone number records
            RecordVerificationResultType verificationResult = PhoneNumberDAL.VerifyPhoneNumbers(phoneNumbers);

            // Unlike DeletePhoneName, a NotFound result on either side still proceeds; only
            // Different blocks the delete.
            if (nameVerificationResult != RecordVerificationResultType.Different &&
                verificationResult != RecordVerificationResultType.Different)
            {
                //First delete the phone number records
                PhoneNumberDAL.DeletePhoneNumbersByUserName(phoneName.OrgSzUserName);
                //Now delete the phone name
                if (PhoneNameDAL.DeletePhoneName(phoneName))
                    return new WSResult(true, WSResultType.Success);
                else
                    return new WSResult(false, WSResultType.ServerError, "Deleted associated phone number records but failed to delete phone name record");
            }
            else
            {
                // Reached only when at least one side is Different. If the other side is NotFound,
                // DeletedData is still reported.
                return new WSResult(false,
                    (nameVerificationResult == RecordVerificationResultType.NotFound
                        || verificationResult == RecordVerificationResultType.NotFound)
                        ? WSResultType.DeletedData : WSResultType.ConflictData, "Delete cannot be performed");
            }
        }
        /// <summary>
        /// Check if the new given access code Id is unique
        /// </summary>
        /// <param name="phoneName">instance of PhoneName</param>
        /// <returns>Whether unique or not</returns>
        public static bool IsAccessCodeIdUnique(PhoneName phoneName)
        {
            // The record's own original user ID is not counted as a clash, so an update that keeps
            // its ID stays unique.
            return PhoneNameDAL.CheckIfAccessCodeIsUnique(phoneName);
        }

        /// <summary>
        /// Update the phone name record and its associated phone number records
        /// </summary>
        /// <param name="phoneName">PhoneName instance for the phone name to be updated</param>
        /// <param name="phoneNumbers">List of phone number records to be updated. The list passed by user
        /// MUST contain ALL the phone number records associated with the phone name</param>
        /// <returns>WSResult indicating whether the operation was successful</returns>
        public static WSResult UpdatePhoneNameAndPhoneNumbers(PhoneName phoneName,
            List<PhoneNumber> phoneNumbers)
        {
            //First verify the name verification result
            RecordVerificationResultType phoneNameVerificationResult = PhoneNameDAL.VerifyRecord(phoneName);
            //Now verify the phone number records
            RecordVerificationResultType verificationResult = PhoneNumberDAL.VerifyPhoneNumbers(phoneNumbers);

            // Nothing is written unless both the name and every number still match their stored
            // rows.
            if (phoneNameVerificationResult == RecordVerificationResultType.Same
                && verificationResult == RecordVerificationResultType.Same)
            {
                //Now update the name records
                if (phoneName.IsDirty)
                {
                    if (!PhoneNameDAL.UpdatePhoneName(phoneName))
                    {
                        return new WSResult(false, WSResultType.ServerError, "Failed to update phone name record");
                    }
                }
                //Now proceed to update Phone Numbers
                string errorMessage = string.Empty;
                // Numbers are persisted one by one and the loop stops at the first failure.
                // Numbers written before it are kept. An empty list leaves errorMessage empty and
                // returns Success.
                foreach (PhoneNumber number in phoneNumbers)
                {
                    // An empty string from the persist call means success. The message is replaced
                    // on each pass, not appended.
                    errorMessage = PhoneNumberDAL.PersistPhoneNumberRecord(number);
                    if (errorMessage.Length > 0)
                        break;

                }
                if (errorMessage.Length > 0)
                    return new WSResult(false, WSResultType.ServerError, errorMessage);
                else
                    return new WSResult(true, WSResultType.Success);

            }
            else
            {
                return new WSResult(false,
                    (phoneNameVerificationResult == RecordVerificationResultType.NotFound
                        || verificationResult == RecordVerificationResultType.NotFound)
                        ? WSResultType.DeletedData : WSResultType.ConflictData, "Update cannot be performed");
            }
        }

        /// <summary>
        /// Updates the phone number record, under the assumption that the corresponding phone name 
        /// has not changed.
        /// </summary>
        /// <param name="phoneNumbers">List of phone number. The user must ensure that this list contains all
        /// the phone numbers of the phone name</param>
        /// <returns>WSResult</returns>
        public static WSResult UpdatePhoneNumbers(List<PhoneNumber> phoneNumbers)
        {
            //Now verify the phone number records
            RecordVerificationResultType verificationResult = PhoneNumberDAL.VerifyPhoneNumbers(phoneNumbers);
          
            // Only Same proceeds. Any other result blocks the whole list before a single number is
            // written.
            if (verificationResult == RecordVerificationResultType.Same)
            {               
                string errorMessage = string.Empty;
                //Now proceed to update Phone Numbers
                foreach (PhoneNumber number in phoneNumbers)
                {
                    errorMessage = PhoneNumberDAL.PersistPhoneNumberRecord(number);
                    if (errorMessage.Length > 0)
                        break;

                }
                if (errorMessage.Length > 0)
                    return new WSResult(false, WSResultType.ServerError, errorMessage);
                else
                    return new WSResult(true, WSResultType.Success);               
            }
            else
            {
                // Any result other than Different is reported as DeletedData.
                return new WSResult(false,
                    (verificationResult == RecordVerificationResultType.Different)
                        ? WSResultType.ConflictData : WSResultType.DeletedData, "Update cannot be performed");
            }
        }

        /// <summary>
        /// Update the phone name record and its associated phone number records
        /// </summary>
        /// <param name="phoneName">PhoneName instance for the phone name to be updated</param>
        /// <param name="phoneNumbers">List of phone number records to be updated. The list passed by user
        /// MUST contain ALL the phone number records associated with the phone name</param>
        /// <returns>WSResult indicating whether the operation was successful</returns>
        public static WSResult ForceUpdatePhoneNameAndPhoneNumbers(PhoneName phoneName,
            List<PhoneNumber> phoneNumbers)
        {
            //First verify the name verification result
            RecordVerificationResultType phoneNameVerificationResult = PhoneNameDAL.VerifyRecord(phoneName);
            //Now verify the phone number records
            RecordVerificationResultType verificationResult = PhoneNumberDAL.VerifyPhoneNumbers(phoneNumbers);

            // Only Different blocks here, so records already deleted do not stop the forced
            // update.
            if (phoneNameVerificationResult != RecordVerificationResultType.Different
                && verificationResult != RecordVerificationResultType.Different)
            {
                //Now update the name records
                if (PhoneNameDAL.UpdatePhoneName(phoneName))
                {
                    //Now proceed to update Phone Numbers
                    string errorMessage = string.Empty;
                    foreach (PhoneNumber number in phoneNumbers)
                    {
                        errorMessage = PhoneNumberDAL.PersistPhoneNumberRecord(number);
                        if (errorMessage.Length > 0)
                            break;

                    }
                    if (errorMessage.Length > 0)
                        return new WSResult(false, WSResultType.ServerError, errorMessage);
                    else
                        return new WSResult(true, WSResultType.Success);
                }
                else
                {
                    return new WSResult(false, WSResultType.ServerError, "Failed to update phone name record");

                }
            }
            else
            {
                return new WSResult(false,
                    (phoneNameVerificationResult == RecordVerificationResultType.Different
                        || verificationResult == RecordVerificationResultType.Different)
                        ? WSResultType.ConflictData : WSResultType.DeletedData, "Update cannot be performed");
            }
        }
        /// <summary>
        /// Updates the phone number record, under the assumption that the corresponding phone name 
        /// has not changed.
        /// </summary>
        /// <param name="phoneNumbers">List of phone number. The user must ensure that this list contains all
        /// the phone numbers of the phone name</param>
        /// <returns>WSResult</returns>
        public static WSResult ForceUpdatePhoneNumbers(List<PhoneNumber> phoneNumbers)
        {
            //Now verify the phone number records
            RecordVerificationResultType verificationResult = PhoneNumberDAL.VerifyPhoneNumbers(phoneNumbers);

            // NotFound proceeds; only Different blocks the forced number update.
            if (verificationResult != RecordVerificationResultType.Different)
            {
                //Now proceed to update Phone Numbers
                string errorMessage = string.Empty;
                foreach (PhoneNumber number in phoneNumbers)
                {
                    errorMessage = PhoneNumberDAL.PersistPhoneNumberRecord(number);
                    if (errorMessage.Length > 0)
                        break;

                }
                if (errorMessage.Length > 0)
                    return new WSResult(false, WSResultType.ServerError, errorMessage);
                else
                    return new WSResult(true, WSResultType.Success);                
            }
            else
            {
                // Only Different reaches this branch, so the result is always ConflictData.
                return new WSResult(false,
                    (verificationResult == RecordVerificationResultType.Different)
                        ? WSResultType.ConflictData : WSResultType.DeletedData, "Update cannot be performed");
            }
        }
        
        #endregion     

    }
}
