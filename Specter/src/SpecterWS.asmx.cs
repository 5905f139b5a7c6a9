using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Net;
using System.IO;
using Microsoft.Win32;
using System.Globalization;
using System.Diagnostics;
using System.ComponentModel;
using Specter.Entities;
using Specter.Core;
using Specter.Logging;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.CLSCompliant(false)]
public class SpecterWS : System.Web.Services.WebService
{
    #region Refresh Application

    static public string GetBaseURL(HttpRequest pRequest)
    {
        String szPort = pRequest.ServerVariables["SERVER_PORT"];
        if (szPort == null || szPort == "80" || szPort == "443")
            szPort = "";
        else
            szPort = ":" + szPort;
        String szProtocol = pRequest.ServerVariables["SERVER_PORT_SECURE"];
        if (szProtocol == null || szProtocol == "0")
            szProtocol = "http://";
        else
            szProtocol = "https://";
        String sOut =
          szProtocol +
          pRequest.ServerVariables["SERVER_NAME"] +
          szPort +
          pRequest.ApplicationPath;
        return sOut;
    }

    [WebMethod]
    public bool RefreshApplication()
    {
        WebClient webClient = null;
        try
        {
            // Load Restart.aspx to unload App_Code
            string szURL = GetBaseURL(HttpContext.Current.Request) + "/Restart.aspx";
            webClient = new WebClient();
            webClient.DownloadData(szURL);

            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            webClient.Dispose();
        }
    }

    #endregion

    #region License

    [WebMethod]
    public bool IsValidLicense()
    {
        RegistryKey key = null;

        try
        {
            key = Registry.LocalMachine;
            key = key.OpenSubKey(SpecterConfig.CurrentConfig.RegKeyPath + "\\License", false);

            // Check for matching number
            string record_1 = key.GetValue("Type").ToString();
            string record_2 = key.GetValue("8").ToString();

            if (string.Equals(record_1, "Evaluation"))
            {
                string MMDDYYYY = key.GetValue("End Date").ToString();
                IFormatProvider culture = new CultureInfo("en-US");
                DateTime endDate = System.DateTime.Today;
                DateTime limitDate = DateTime.ParseExact(MMDDYYYY, "MM/dd/yyyy", culture);
            
                if (DateTime.Compare(endDate, limitDate) > 0)
                    return false;
                return true;
            }
            else if (string.Equals(record_1, "Permanent"))
            {
                string options = key.GetValue("Options").ToString();
                string sOptions = options.Substring(12);

                if (sOptions.Contains("X"))
                    return true;

                int iOptions = Convert.ToInt32(sOptions, 16);
                int bitOption = 8;
                if ((iOptions & bitOption) == bitOption)
                    return true;

                if ((record_2.Length != 48) || (record_2.IndexOf("530D802570CD4EE2") == 16))
                    return false;
                StringBuilder monthBuilder = new StringBuilder();
                monthBuilder.Append(record_2[16]);
                monthBuilder.Append(record_2[38]);
                int month = Int32.Parse(monthBuilder.ToString());

                StringBuilder dayBuilder = new StringBuilder();
                dayBuilder.Append(record_2[27]);
                dayBuilder.Append(record_2[4]);
                int day = Int32.Parse(dayBuilder.ToString());

                StringBuilder yearBuilder = new StringBuilder();
                yearBuilder.Append(record_2[18]);
                yearBuilder.Append(record_2[44]);
                yearBuilder.Append(record_2[9]);
                yearBuilder.Append(record_2[35]);
                int year = Int32.Parse(yearBuilder.ToString());
                
                DateTime limitDate = new DateTime(year, month, day);
                TimeSpan offDate = new TimeSpan(30, 0, 0, 0);

                if ((DateTime.Compare(limitDate, DateTime.Now) > 0) ||
                    (DateTime.Compare(limitDate + offDate, DateTime.Now) < 0))
                    return false;
                return true;
            }

            return false;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            if (key != null)
                key.Close();
        }
    }

    #endregion

    #region MDB Status

    /// <summary>
    /// Check if the phone book is read-only
    /// </summary>
    /// <returns>False if it is not read only; true otherwise</returns>
    [WebMethod]
    public bool IsMDBReadOnly()
    {
        // Read the path
        try
        {
            String szFile = SpecterConfig.CurrentConfig.DatabaseFilePath;
            FileInfo finfo = new FileInfo(szFile);
            if (finfo.IsReadOnly == false)
                return false;
            else
                return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Repair the phone book
    /// </summary>
    /// <returns>
    /// The exit code of the repair process if it finished,
    /// 1 if System.ObjectDisposedException occurred
    /// 2 if System.ComponentModel.Win32Exception occurred
    /// 3 if System.ArgumentException occurred
    /// 4 if System.InvalidOperationException occurred
    /// 5 if System.SystemException occurred
    /// 99 if timeout
    /// </returns>
    [WebMethod]
    public int HealMDB()
    {
        try
        {
            String process = SpecterConfig.CurrentConfig.HealDBPath;
            
            ProcessStartInfo processInfo = new ProcessStartInfo(process);
            processInfo.Arguments = "-x 7.09.00.00";
            processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            processInfo.UseShellExecute = false;
            using (Process proc = System.Diagnostics.Process.Start(processInfo))
            {
                proc.WaitForExit(10000); // 10 secs
            
                // Still running after the timeout
                if (proc.HasExited == false)
                    return 99; // bad but known failure value

                // Otherwise, return the exit code
                return proc.ExitCode;
            }
        }
        catch (ObjectDisposedException)
        {
            return 1;
        }
        catch (Win32Exception)
        {
            return 2;
        }
        catch (ArgumentException)
        {
            return 3;
        }
        catch (InvalidOperationException)
        {
            return 4;
        }
        catch (SystemException)
        {
            return 5;
        }
    }

    #endregion

    #region Phone Name

    /// <summary>
    /// Return a new PhoneName Object
    /// </summary>
    /// <returns>
    /// PhoneName object
    /// </returns>
    [WebMethod]
    public PhoneName GetNewPhoneNameObject()
    {
        try
        {
            return new PhoneName();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }


    /// <summary>
    /// Get all names and associated phone numbers from the phone book
    /// </summary>
    /// <returns>
    /// A list of PhoneName objects populated with names from the phone book
    /// </returns>
    [WebMethod]
    public List<PhoneName> GetPhoneNames()
    {
        try
        {
            return PhoneNameManager.GetPhoneNames();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Update the associated phone numbers to a given name in the phone book
    /// </summary>
    /// <param name="phoneName">
    /// A PhoneName object contaning the information about the name to update
    /// </param>
    /// <param name="phoneNumbers">
    /// A list of PhoneNumber objects
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult UpdatePhoneNameAndPhoneNumbers(
        PhoneName phoneName,
        List<PhoneNumber> phoneNumbers,
        List<PhoneNumber> removedPhoneNumbers,
        ClientLogInfo clientLogInfo)
    {
        try
        {
            phoneNumbers.AddRange(removedPhoneNumbers);

            WSResult result = PhoneNameManager.UpdatePhoneNameAndPhoneNumbers(phoneName, phoneNumbers);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Edit,
                    phoneName,
                    phoneNumbers,
                    null,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Update the a given list of phone numbers
    /// </summary>
    /// <param name="phoneNumbers">
    /// A list of PhoneNumber
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult UpdatePhoneNumbers(
        List<PhoneNumber> phoneNumbers,
        List<PhoneNumber> removedPhoneNumbers,
        ClientLogInfo clientLogInfo)
    {
        try
        {
            phoneNumbers.AddRange(removedPhoneNumbers);

            WSResult result = PhoneNameManager.UpdatePhoneNumbers(phoneNumbers);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Edit,
                    null,
                    phoneNumbers,
                    null,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Update the a given list of phone numbers
    /// </summary>
    /// <param name="phoneNumbers">
    /// A list of PhoneNumber
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult ForceUpdatePhoneNumbers(
        List<PhoneNumber> phoneNumbers, 
        List<PhoneNumber> removedPhoneNumbers,
        ClientLogInfo clientLogInfo)
    {
        try
        {
            phoneNumbers.AddRange(removedPhoneNumbers);

            WSResult result = PhoneNameManager.ForceUpdatePhoneNumbers(phoneNumbers);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Edit,
                    null,
                    phoneNumbers,
                    null,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Update the associated phone numbers to a given name in the phone book
    /// </summary>
    /// <param name="phoneName">
    /// A PhoneName object contaning the information about the name to update
    /// </param>
    /// <param name="phoneNumbers">
    /// A list of PhoneNumber objects
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult ForceUpdatePhoneNameAndPhoneNumbers(
        PhoneName phoneName,
        List<PhoneNumber> phoneNumbers,
        List<PhoneNumber> removedPhoneNumbers,
        ClientLogInfo clientLogInfo)
    {
        try
        {
            phoneNumbers.AddRange(removedPhoneNumbers);

            WSResult result = PhoneNameManager.ForceUpdatePhoneNameAndPhoneNumbers(phoneName, phoneNumbers);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Edit,
                    phoneName,
                    phoneNumbers,
                    null,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Insert a record into the specific table in the phone book
    /// </summary>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult AddNewPhoneName(
        PhoneName phoneName,
        List<PhoneNumber> phoneNumbers,
        ClientLogInfo clientLogInfo)
    {
        try
        {
            WSResult result = PhoneNameManager.AddNewPhoneName(phoneName, phoneNumbers);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Add,
                    phoneName,
                    null,
                    phoneNumbers,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Delete the associated person in the phone book
    /// </summary>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult DeletePhoneName(PhoneName phoneName, ClientLogInfo clientLogInfo)
    {
        try
        {
            WSResult result = PhoneNameManager.DeletePhoneName(phoneName);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Delete,
                    phoneName,
                    null,
                    null,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Delete the associated person in the phone book
    /// </summary>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult ForceDeletePhoneName(PhoneName phoneName, ClientLogInfo clientLogInfo)
    {
        try
        {
            WSResult result = PhoneNameManager.ForceDeletePhoneName(phoneName);
            if (result.Success == true)
            {
                PhoneBookLogEvent logEvent = new PhoneBookLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Delete,
                    phoneName,
                    null,
                    null,
                    null);
                LogManager.AddLogEvent(logEvent);
            }

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Check if the given access-code ID doesn't exist in the phone book
    /// </summary>
    /// <param name="phoneName">
    /// The name whose access-code ID is to be verified
    /// </param>
    /// <returns>
    /// True if the given access-code ID doesn't exist; false otherwise
    /// </returns>
    [WebMethod]
    public bool IsAccessCodeIdUnique(PhoneName phoneName)
    {
        try
        {
            return PhoneNameManager.IsAccessCodeIdUnique(phoneName);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion

    #region Phone number

    /// <summary>
    /// Return a new PhoneNumber object
    /// </summary>
    /// <returns>
    /// PhoneNumber object
    /// </returns>
    [WebMethod]
    public PhoneNumber GetNewPhoneNumberObject()
    {
        try
        {
            return new PhoneNumber();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Get a phone numbers for all names
    /// </summary>
    /// <returns>
    /// List of all phone number objects from all names
    /// </returns>
    [WebMethod]
    public List<PhoneNumber> GetPhoneNumbers()
    {
        try
        {
            return PhoneNumberManager.GetPhoneNumbers();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Get a phone numbers
    /// </summary>
    /// <param name="username">
    /// User Name of the person that the phone number belongs to
    /// </param>
    /// <returns>
    /// List of phone number objects of the given user name
    /// </returns>
    [WebMethod]
    public List<PhoneNumber> GetPhoneNumberbyUserName(string username)
    {
        try
        {
            return PhoneNumberManager.GetPhoneNumberbyUserName(username);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion

    #region Schedule

    /// <summary>
    /// Return a new Schedule Object
    /// </summary>
    /// <returns>
    /// Schedule object
    /// </returns>
    [WebMethod]
    public Schedule GetNewScheduleObject()
    {
        try
        {
            return new Schedule();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Retrieve schedules from the database
    /// </summary>
    /// <returns>
    /// List of schedules
    /// </returns>
    [WebMethod]
    public List<Schedule> GetSchedules()
    {
        try
        {
            return ScheduleManager.GetMorphedSchedules();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion

    #region Connection

    /// <summary>
    /// Return a new Connection object
    /// </summary>
    /// <returns>
    /// Connection object
    /// </returns>
    [WebMethod]
    public Connection GetNewConnectionObject()
    {
        try
        {
            return new Connection();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Retrieve connections from the database
    /// </summary>
    /// <returns>
    /// List of connections
    /// </returns>
    [WebMethod]
    public List<Connection> GetConnections()
    {
        try
        {
            return ConnectionManager.GetConnections();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion

    #region Group

    /// <summary>
    /// Return a new Group object
    /// </summary>
    /// <returns>
    /// Group object
    /// </returns>
    [WebMethod]
    public Group GetNewGroupObject()
    {
        try
        {
            return new Group();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Retrieve group names from the database
    /// </summary>
    /// <returns>
    /// List of group names
    /// </returns>
    [WebMethod]
    public List<Group> GetGroups()
    {
        try
        {
            return GroupManager.GetGroupNames();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion

    #region NameList

    /// <summary>
    /// Return a new NameList object
    /// </summary>
    /// <returns>
    /// NameList object
    /// </returns>
    [WebMethod]
    public NameList GetNewNameListObject()
    {
        try
        {
            return new NameList();
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Retrieve a NameList record by the id
    /// </summary>
    /// <param name="nameListID">
    /// Namelist id
    /// </param>
    /// <returns>
    /// NameList object
    /// </returns>
    [WebMethod]
    public NameList GetNameListByID(int nameListID)
    {
        try
        {
            return NameListManager.GetNameListByID(nameListID);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Retrieve a NameList record by the group name
    /// </summary>
    /// <param name="groupName">
    /// Name of the group that the record belongs to
    /// </param>
    /// <returns>
    /// NameList object
    /// </returns>
    [WebMethod]
    public List<NameList> GetNameListByGroupName(string groupName)
    {
        try
        {
            return NameListManager.GetNameListByGroupName(groupName);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Delete the given name in the namelist table
    /// </summary>
    /// <param name="nameList">
    /// NameList object
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult DeleteNameList(NameList nameList)
    {
        try
        {
            return NameListManager.DeleteNameList(nameList);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Delete a given list of name in the namelist table
    /// </summary>
    /// <param name="nameLists">
    /// List of NameList objects
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult DeleteNameLists(List<NameList> nameLists, ClientLogInfo clientLogInfo)
    {
        try
        {
            // Return the final result
            WSResult result = NameListManager.DeleteNameLists(nameLists);

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Saves edit detail information for namelists
    /// </summary>
    /// <param name="nameListsToInsert">NameList objects that were inserted</param>
    /// <param name="nameListsToDelete">NameList objects that were deleted</param>
    /// <param name="clientLogInfo">ClientLogInfo Object</param>
    [WebMethod]
    public void LogNameLists(
        List<NameList> nameListsToInsert,
        List<NameList> nameListsToDelete,
        ClientLogInfo clientLogInfo)
    {
        try
        {
            NameListLogEvent logEvent = new NameListLogEvent(
                    clientLogInfo.Ip,
                    DateTime.Now,
                    clientLogInfo.RemotePCName,
                    clientLogInfo.WindowsUserName,
                    OperationType.Edit,
                    nameListsToInsert,
                    nameListsToDelete);
            LogManager.AddLogEvent(logEvent);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    [WebMethod]
    public void InsertNameList(NameList nameList)
    {
        try
        {
            NameListManager.InsertNameList(nameList.SzUserName, nameList.SzGroupName);
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    /// <summary>
    /// Insert a given list of records in the namelist table
    /// </summary>
    /// <param name="nameLists">
    /// List of NameList objects
    /// </param>
    /// <returns>
    /// A WSResult describing the outcome
    /// </returns>
    [WebMethod]
    public WSResult InsertNameLists(List<NameList> nameLists, ClientLogInfo clientLogInfo)
    {
        try
        {
            // Return the final result
            WSResult result = NameListManager.InsertNameLists(nameLists);

            return result;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion

    #region SIGNALING

    /// <summary>
    /// Launch another Pipe Intermediate to safely restart the app
    /// </summary>
    /// <returns>
    /// Signal[i] returns:
    /// 0: for restart
    /// 1: for standby
    /// 2: for active
    /// Return 0 if able to start appliaction
    /// Return -1 if not able to start application
    /// Return -2 if application still in restart mode
    /// Return -3 if the signaling file failed to free up within the timeout
    /// Return -4 if any exceptions was encountered
    /// </returns>
    [WebMethod]
    public int LaunchRestart()
    {
        try
        {
            return InternalSettings.SignalRestart();
        }
        catch (Exception)
        {
            return -4;
        }
    }

    [WebMethod]
    public int SignalStandby()
    {
        try
        {
            return InternalSettings.SignalStandby();
        }
        catch (Exception)
        {
            return -4;
        }
    }

    [WebMethod]
    public int SignalActivate()
    {
        try
        {
            return InternalSettings.SignalActivate();            
        }
        catch (Exception)
        {
            return -4;
        }
    }

    #endregion

    #region Process Test
    /// <summary>
    /// Check if the INI is accessible
    /// </summary>
    [WebMethod]
    public void TestINI()
    {
        try
        {
            String x = SpecterConfig.CurrentConfig.LogFilePath;
        }
        catch (Exception ex)
        {
            InternalSettings.LogError(ex);
            throw ex;
        }
    }

    #endregion
}
