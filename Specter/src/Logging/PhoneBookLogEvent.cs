/*
 * Turns one recorded phone book change (an add, edit or delete), together with who made it and
 * when, into a text block for the audit log. The constructor stores the change and replaces null
 * number lists with empty ones. ConvertToString writes the shared header from AppendHeader, then a
 * body chosen by OpType, then a footer with the count of modifications. For an edit, the body
 * compares each dirty PhoneName and PhoneNumber against its Org* original values. The count adds
 * one for each field that differs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Specter.Entities;

namespace Specter.Logging {

  /// <summary>
  /// This class implements ILogEvent. It is responsible for formatting the
  /// phone book changes held by this object for the audit log.
  /// </summary>
  [CLSCompliant(false)]
  public class PhoneBookLogEvent : ILogEvent {

    private String _ip;
    private String _remotePCName;
    private String _windowsUserName;
    private DateTime _timeStamp;
    private OperationType _opType;
    private PhoneName _currentPhoneName;
    /// <summary>
    /// These three lists are never null straight after construction, but their setters accept null;
    /// EditPhoneNumbers must be non-null whenever OpType is Edit, because ConvertToString reads its
    /// Count.
    /// </summary>
    private List<PhoneNumber> _editPhoneNumbers;
    private List<PhoneNumber> _newPhoneNumbers;
    private List<PhoneNumber> _removedPhoneNumbers;

    /// <summary>
    /// Initializes a new instance of the <see cref="PhoneBookLogEvent"/> class.
    /// </summary>
    /// <param name="ip">The ip.</param>
    /// <param name="timeStamp">The time stamp.</param>
    /// <param name="remotePCName">Name of the remote PC.</param>
    /// <param name="windowsUserName">Name of the windows user.</param>
    /// <param name="opType">Type of the op.</param>
    /// <param name="phoneName">The current phone name.</param>
    /// <param name="editPhoneNumbers">The edited phone numbers.</param>
    /// <param name="newPhoneNumbers">The new phone numbers.</param>
    /// <param name="removedPhoneNumbers">The removed phone numbers.</param>
    public PhoneBookLogEvent(
                                String ip,
                                DateTime timeStamp,
                                String remotePCName,
                                String windowsUserName,
                                OperationType opType,
                                PhoneName phoneName,
                                List<PhoneNumber> editPhoneNumbers,
                                List<PhoneNumber> newPhoneNumbers,
                                List<PhoneNumber> removedPhoneNumbers
                            ) {
      this.IP = ip;
      this.TimeStamp = timeStamp;
      this.RemotePCName = remotePCName;
      this.WindowsUserName = windowsUserName;
      this.OpType = opType;
      this.CurrentPhoneName = phoneName;
      // Null lists become empty ones so that the Edit loop in ConvertToString can read Count and
      // index the list without a null check.
      this.EditPhoneNumbers = editPhoneNumbers == null ? new List<PhoneNumber>() : editPhoneNumbers;
      this.NewPhoneNumbers = newPhoneNumbers == null ? new List<PhoneNumber>() : newPhoneNumbers;
      this.RemovedPhoneNumbers = removedPhoneNumbers == null ? new List<PhoneNumber>() : removedPhoneNumbers;
    }

    #region Properties

    /// <summary>
    /// Gets or sets the ip.
    /// </summary>
    /// <value>The ip.</value>
    public String IP {
      get { return _ip; }
      set { _ip = value; }
    }

    /// <summary>
    /// Gets or sets the name of the remote.
    /// </summary>
    /// <value>The name of the remote.</value>
    public String RemotePCName {
      get { return _remotePCName; }
      set { _remotePCName = value; }
    }
    /// <summary>
    /// Gets or sets the name of the windows user.
    /// </summary>
    /// <value>The name of the windows user.</value>
    public String WindowsUserName {
      get { return _windowsUserName; }
      set { _windowsUserName = value; }
    }
    /// <summary>
    /// Gets or sets the time stamp.
    /// </summary>
    /// <value>The time stamp.</value>
    public DateTime TimeStamp {
      get { return _timeStamp; }
      set { _timeStamp = value; }
    }

    /// <summary>
    /// Gets or sets the type of the op.
    /// </summary>
    /// <value>The type of the op.</value>
    public OperationType OpType {
      get { return _opType; }
      set { _opType = value; }
    }

    /// <summary>
    /// Gets or sets the name of the current phone.
    /// </summary>
    /// <value>The name of the current phone.</value>
    public PhoneName CurrentPhoneName {
      get { return _currentPhoneName; }
      set { _currentPhoneName = value; }
    }

    /// <summary>
    /// Gets or sets the edit phone numbers.
    /// </summary>
    /// <value>The edit phone numbers.</value>
    public List<PhoneNumber> EditPhoneNumbers {
      get { return _editPhoneNumbers; }
      set { _editPhoneNumbers = value; }
    }

    /// <summary>
    /// Gets or sets the new phone numbers.
    /// </summary>
    /// <value>The new phone numbers.</value>
    public List<PhoneNumber> NewPhoneNumbers {
      get { return _newPhoneNumbers; }
      set { _newPhoneNumbers = value; }
    }

    /// <summary>
    /// Gets or sets the removed phone numbers.
    /// </summary>
    /// <value>The removed phone numbers.</value>
    public List<PhoneNumber> RemovedPhoneNumbers {
      get { return _removedPhoneNumbers; }
      set { _removedPhoneNumbers = value; }
    }

    #endregion

    /// <summary>
    /// Converts to string.
    /// </summary>
    /// <returns></returns>
    public String ConvertToString() {
      // An Add or Delete counts as one modification; an Edit adds up every differing field of the
      // phone name and of all changed phone numbers.
      int totalModifications = 0;
      StringBuilder sb = new StringBuilder();

      AppendHeader(sb, this.IP, this.RemotePCName, this.WindowsUserName, this.TimeStamp);

      switch (this.OpType) {
        case OperationType.Add:
          ++totalModifications;
          // An added entry is reported under its current SzUserName; a null CurrentPhoneName gives
          // an empty name instead of an exception.
          sb.AppendLine(string.Format("Phone Book Entry ' {0} ' has been added.", this.CurrentPhoneName != null ? this.CurrentPhoneName.SzUserName : String.Empty));
        break;

        case OperationType.Edit:
          string tempMesg = string.Empty;
          // A null or non-dirty phone name returns 0 and an empty message, so the AppendLine below
          // then writes only a blank line.
          totalModifications += this.DetermineChangesForPhoneName(this.CurrentPhoneName, out tempMesg);

          sb.AppendLine(tempMesg);

          string tempPNUserName = string.Empty;
          // The list of numbers can hold several entries for the same user, and
          // CheckAllEditPhoneNumbers already scans the whole list for a given user. Each user name
          // is therefore handled only at its first occurrence. For [A1, A2, B1], A is handled at
          // p=0 (covering A1 and A2), p=1 is skipped, and B is handled at p=2.
          List<string> alreadyParsed = new List<string>(); // Some entries may have multiple numbers, so we need to stop the loop '
          for (int p = 0; p < this.EditPhoneNumbers.Count; p++) {
            tempPNUserName = this.EditPhoneNumbers[p].SzUserName;
            if (!alreadyParsed.Contains(tempPNUserName)) {
              alreadyParsed.Add(tempPNUserName);
              string newPN = string.Empty;
              string origPN = string.Empty;
              totalModifications += this.CheckAllEditPhoneNumbers(this.EditPhoneNumbers, out origPN, out newPN, tempPNUserName);
              // The two texts are filled together, so both are empty exactly when none of this
              // user's numbers had a differing field; users with no such number get no block.
              if (origPN.Length > 0 || newPN.Length > 0) {

                // This matches the schedule line written when an original schedule was empty. For
                // example, OrgSzSchedule "" is formatted through "' {0} '" into "'  '". If any of
                // this user's changed numbers matches, the whole original list is reported as
                // Empty and is not written out.
                if (origPN.Contains("Schedule is defined as: '  '"))
                  sb.AppendLine(string.Format("Phone Book Entry ' {0} ' Connection List originally was ' Empty '", tempPNUserName));
                else {
                  sb.AppendLine(string.Format("Phone Book Entry ' {0} ' Connection List originally was:", tempPNUserName));
                  sb.AppendLine(origPN);
                }
                sb.AppendLine(string.Format("Phone Book Entry ' {0} ' Connection List has been modified to:", tempPNUserName));

                sb.AppendLine(newPN);
              }
            }
          }

        break;

        case OperationType.Delete:
          ++totalModifications;
          // A deleted entry is reported under OrgSzUserName, the name as originally loaded, rather
          // than any edited current name.
          sb.AppendLine(string.Format("Phone Book Entry ' {0} ' has been deleted.", this.CurrentPhoneName != null ? this.CurrentPhoneName.OrgSzUserName : String.Empty));
        break;

      }
      // The footer is written for every OpType, including values not matched by the switch, which
      // leave the count at 0.
      sb.AppendLine();
      sb.AppendLine(string.Format("\tTotal modifications to this Configuration file for this session:  {0}", totalModifications));
      sb.AppendLine();
      sb.AppendLine("~ Audit Session Complete ~\n");

      return sb.ToString();
    }

    /// <summary>
    /// Writes the header that opens every audit entry.
    /// </summary>
    internal static void AppendHeader(StringBuilder sb, String ip, String remotePCName, String windowsUserName, DateTime timeStamp) {
      // Every audit entry opens with this banner; it is internal static, so other log events in
      // the assembly can share the same header.
      sb.AppendLine("******************************************************************************************************************************");
      // The remote PC name comes first, with the IP in parentheses, because the format arguments
      // are swapped ({1} before {0}).
      sb.AppendLine(String.Format("\tSystem: {1} ({0})", ip, remotePCName));
      sb.AppendLine(String.Format("\tUser: {0}",windowsUserName));
      // ToShortDateString and ToShortTimeString use the current culture, so the date and time
      // format follows the machine that renders the entry.
      sb.AppendLine(String.Format("\tAudit Modifications to Configuration File(s) Results For - Date: {0} - Time: {1} ", timeStamp.ToShortDateString(), timeStamp.ToShortTimeString()));
      // The path is read from the current configuration when the entry is rendered, not when the
      // event was created.
      sb.AppendLine(String.Format("\tConfiguration:  " + Specter.Core.SpecterConfig.CurrentConfig.DatabaseFilePath));
      sb.AppendLine("******************************************************************************************************************************");
      sb.AppendLine();
    }

    /// <summary>
    /// Compares the user name, user ID, sound file and password with their originals and returns
    /// how many differ (0 to 4), along with one message line per difference.
    /// </summary>
    private int DetermineChangesForPhoneName(PhoneName name, out string Mesg) {
      if (name != null && name.IsDirty) {
        StringBuilder sb = new StringBuilder();
        int totalModifications = 0;

        if (name.SzUserName != name.OrgSzUserName) {
          sb.AppendLine(string.Format("\tPhone Book Entry ' Edit User ' Name has been changed from: ' {0} ' to ' {1} '", name.OrgSzUserName, name.SzUserName));
          ++totalModifications;
        }

        if (name.SzUserID != name.OrgSzUserID) {
          sb.AppendLine(string.Format("\tPhone Book Entry ' Edit User ' UserID has been changed from: ' {0} ' to ' {1} '", name.OrgSzUserID, name.SzUserID));
          ++totalModifications;
        }

        if (name.SzSoundFile != name.OrgSzSoundFile) {
          sb.AppendLine(string.Format("\tPhone Book Entry ' Edit User ' SoundFile has been changed from: ' {0} ' to ' {1} '", name.OrgSzSoundFile, name.SzSoundFile));
          ++totalModifications;
        }

        // For the password, only the fact of a change is logged; neither the old value nor the new
        // value is written.
        if (name.SzPassword != name.OrgSzPassword) {
          sb.AppendLine("\tPhone Book Entry ' Edit User ' Password has been changed.");
          ++totalModifications;
        }

        Mesg = sb.ToString();
        return totalModifications;
      }

      Mesg = string.Empty;
      return 0;
    }
    /// <summary>
    /// Collects the changed numbers belonging to myUser into a pair of texts, original and new, and
    /// returns the sum of their field differences.
    /// </summary>
    private int CheckAllEditPhoneNumbers(List<PhoneNumber> numbers, out string orgSet, out string newSet, String myUser) {

      int totalModifications=0;
      StringBuilder orgPhNum = new StringBuilder();
      StringBuilder newPhNum = new StringBuilder();

      string orgMesg = string.Empty;
      string newMesg = string.Empty;

      // whichNumber counts each of the user's numbers, changed or not, so a label keeps the
      // number's position. For example, if only the second of three numbers changed, it is listed
      // as "2.".
      int whichNumber = 0;
      for (int i = 0; i < numbers.Count; i++) {
        // string.Compare returns 0 only for equal strings, including two nulls, so a number is
        // grouped with its user by exact current SzUserName.
        if (string.Compare(numbers[i].SzUserName, myUser) == 0) {
          ++whichNumber;
          int numberOfModifications = this.DetermineChangesForPhoneNumber(numbers[i], out orgMesg, out newMesg);

          // A number that counts no differences is left out, even if it is marked dirty.
          if (numberOfModifications > 0) {
            orgPhNum.AppendLine(String.Format("\t{0}. {1}", whichNumber, numbers[i].SConnectionType));
            orgPhNum.AppendLine(orgMesg);
            newPhNum.AppendLine(String.Format("\t{0}. {1}", whichNumber, numbers[i].SConnectionType));
            newPhNum.AppendLine(newMesg);
            totalModifications += numberOfModifications;
          }
        }
      }

      orgSet = orgPhNum.ToString();
      newSet = newPhNum.ToString();
      return totalModifications;
    }

    /// <summary>
    /// For a dirty number, writes the complete original and current description of every setting,
    /// whether or not it changed. It returns how many of the seven compared values differ (0 to 7):
    /// number, schedule, retries, the two delays and their two unit flags.
    /// </summary>
    private int DetermineChangesForPhoneNumber(PhoneNumber num, out string orgMesg, out string newMesg) {
      if (num != null && num.IsDirty) {
        StringBuilder origMesg = new StringBuilder();
        StringBuilder newSet = new StringBuilder();
        int totalModifications = 0;
        origMesg.AppendLine(String.Format("\t\tPhone Number is defined as: ' {0} '",  num.OrgSzNumber));
        newSet.AppendLine(String.Format("\t\tPhone Number is defined as: ' {0} '", num.SzNumber));
        if (num.SzNumber != num.OrgSzNumber)
          ++totalModifications;

        origMesg.AppendLine(String.Format("\t\tSchedule is defined as: ' {0} '",  num.OrgSzSchedule));
        newSet.AppendLine(String.Format("\t\tSchedule is defined as: ' {0} '", num.SzSchedule));
        if (num.SzSchedule != num.OrgSzSchedule)
          ++totalModifications;

        origMesg.AppendLine(String.Format("\t\tNumber of Retries is set to: ' {0} '",  num.OrgSNumberOfRetries));
        newSet.AppendLine(String.Format("\t\tNumber of Retries is set to: ' {0} '", num.SNumberOfRetries));
        if (num.SNumberOfRetries != num.OrgSNumberOfRetries)
          ++totalModifications;

        origMesg.AppendLine(String.Format("\t\tDelay Between Retries is set to: ' {0} '",  num.OrgLDelayBeforeRetries));
        newSet.AppendLine(String.Format("\t\tDelay Between Retries is set to: ' {0} '", num.LDelayBeforeRetries));
        if (num.LDelayBeforeRetries != num.OrgLDelayBeforeRetries)
          ++totalModifications;
        // The unit flags map true to Seconds and false to Minutes; each side is described from its
        // own flag, and the flag counts as a separate modification from the delay value.
        if (num.OrgBRetriesSecs) {
          origMesg.AppendLine("\t\tDelay Between Retries is set for: ' Seconds '");
        }
        else {
          origMesg.AppendLine("\t\tDelay Between Retries is set for: ' Minutes '");
        }
        if (num.BRetriesSecs) {
          newSet.AppendLine("\t\tDelay Between Retries is set for: ' Seconds '");
        }
        else {
          newSet.AppendLine("\t\tDelay Between Retries is set for: ' Minutes '");
        }
        if (num.BRetriesSecs != num.OrgBRetriesSecs)
          ++totalModifications;
        origMesg.AppendLine(String.Format("\t\tDelay Between Numbers is set to: ' {0} '",  num.OrgLDelayBeforeNextNumber));
        newSet.AppendLine(String.Format("\t\tDelay Between Numbers is set to: ' {0} '", num.LDelayBeforeNextNumber));
        if (num.LDelayBeforeNextNumber != num.OrgLDelayBeforeNextNumber)
          ++totalModifications;
        if (num.OrgBNextNumberSecs) {
          origMesg.AppendLine("\t\tDelay Between Numbers is set for: ' Seconds '");
        }
        else {
          origMesg.AppendLine("\t\tDelay Between Numbers is set for: ' Minutes '");
        }
        if (num.BNextNumberSecs) {
          newSet.AppendLine("\t\tDelay Between Numbers is set for: ' Seconds '");
        }
        else {
          newSet.AppendLine("\t\tDelay Between Numbers is set for: ' Minutes '");
        }
        if (num.BNextNumberSecs != num.OrgBNextNumberSecs)
          ++totalModifications;
        orgMesg = origMesg.ToString();
        newMesg = newSet.ToString();

        return totalModifications;
      }
      // A null or clean number yields empty texts and 0, which makes CheckAllEditPhoneNumbers skip
      // it.
      newMesg = orgMesg = string.Empty;
      return 0;
    }

  }
}
