using System;
using System.Collections.Generic;
using System.Text;
using Specter.Entities;

namespace Specter.Logging {

  /// <summary>
  /// This class implements ILogEvent. It formats the name list entries that a client added to and
  /// removed from the groups for the audit log.
  /// </summary>
  [CLSCompliant(false)]
  public class NameListLogEvent : ILogEvent {

    /// <summary>
    /// Initializes a new instance of the <see cref="NameListLogEvent"/> class. Null lists become
    /// empty ones.
    /// </summary>
    public NameListLogEvent(
                                String ip,
                                DateTime timeStamp,
                                String remotePCName,
                                String windowsUserName,
                                OperationType opType,
                                List<NameList> insertedNameLists,
                                List<NameList> deletedNameLists
                            ) {
      this.IP = ip;
      this.TimeStamp = timeStamp;
      this.RemotePCName = remotePCName;
      this.WindowsUserName = windowsUserName;
      this.OpType = opType;
      this.InsertedNameLists = insertedNameLists == null ? new List<NameList>() : insertedNameLists;
      this.DeletedNameLists = deletedNameLists == null ? new List<NameList>() : deletedNameLists;
    }

    #region Properties

    public String IP { get; set; }

    public String RemotePCName { get; set; }

    public String WindowsUserName { get; set; }

    public DateTime TimeStamp { get; set; }

    public OperationType OpType { get; set; }

    public List<NameList> InsertedNameLists { get; set; }

    public List<NameList> DeletedNameLists { get; set; }

    #endregion

    /// <summary>
    /// Converts to string: the header, a line for each entry added and each entry removed, and the
    /// total of modifications, one for each line.
    /// </summary>
    public String ConvertToString() {
      StringBuilder sb = new StringBuilder();

      PhoneBookLogEvent.AppendHeader(sb, this.IP, this.RemotePCName, this.WindowsUserName, this.TimeStamp);

      foreach (NameList nameList in this.InsertedNameLists) {
        sb.AppendLine(string.Format("Group ' {0} ' Name List entry ' {1} ' has been added.", nameList.SzGroupName, nameList.SzUserName));
      }
      foreach (NameList nameList in this.DeletedNameLists) {
        sb.AppendLine(string.Format("Group ' {0} ' Name List entry ' {1} ' has been removed.", nameList.SzGroupName, nameList.SzUserName));
      }

      sb.AppendLine();
      sb.AppendLine(string.Format("\tTotal modifications to this Configuration file for this session:  {0}", this.InsertedNameLists.Count + this.DeletedNameLists.Count));
      sb.AppendLine();
      sb.AppendLine("~ Audit Session Complete ~\n");

      return sb.ToString();
    }
  }
}
