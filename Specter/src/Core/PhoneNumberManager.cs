/*
 * Thin static layer over the phone-number data access: the two lookups pass straight through, and
 * adding a name inserts the name record first, then each of its numbers, folding the outcome into
 * a WSResult.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;

using Specter.Entities;
using Specter.DAL;

namespace Specter.Core
{
    [System.CLSCompliant(false)]
    public class PhoneNumberManager
    {
        public static List<PhoneNumber> GetPhoneNumbers()
        {
            return PhoneNumberDAL.GetPhoneNumbers();
        }

        public static List<PhoneNumber> GetPhoneNumberbyUserName(String username)
        {
            return PhoneNumberDAL.GetPhoneNumberbyUserName(username);
        }

        public static WSResult AddNewPhoneName(
            PhoneName phoneName,
            List<PhoneNumber> phoneNumbers)
        {
            // Messages to display
            String szMsg = String.Empty;
           
            // If name insertion is good, then add the phone numbers
            if (PhoneNameDAL.AddNewPhoneName(phoneName) == true)
            {
                // Runs only after the name row exists; an empty list inserts nothing and yields
                // success.
                foreach (PhoneNumber phoneNumber in phoneNumbers)
                {
                    if( PhoneNumberDAL.AddNewPhoneNumber(phoneNumber) == false )
                    {
                        szMsg += "Failed to add phone number " + phoneNumber.SzNumber;
                        // Stops at the first failed number, so the message names only that one;
                        // numbers inserted before it stay in the table.
                        break;
                    }
                }

                // Return the final result
                if (szMsg.Length == 0)
                    return new WSResult(true, WSResultType.Success, String.Empty);
                return new WSResult(false, WSResultType.DatabaseError, "Phone name record added successfully, but error occur while adding phone number: " + szMsg);
            }
            
            // No number is attempted when the name insert fails.
            return new WSResult(false, WSResultType.DatabaseError, "Failed to add phone name record");
        }
    }
}
