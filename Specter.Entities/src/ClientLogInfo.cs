/*
 * Holds three strings describing a client (an IP, a remote PC name and a Windows user name) as
 * plain get/set properties with no validation or change tracking.
 */
namespace Specter.Entities {
  /// <summary>
  /// Summary description for ClientLogInfo.
  /// </summary>
  public class ClientLogInfo
  {
    /// <summary>
    /// Leaves all three values null until they are set.
    /// </summary>
    public ClientLogInfo()
    {
    }

    private string ip;
    public string Ip
    {
      get
      {
        return ip;
      }
      set
      {
        ip = value;
      }
    }

    private string remotePCName;
    public string RemotePCName
    {
      get
      {
        return remotePCName;
      }
      set
      {
        remotePCName = value;
      }
    }

    private string windowsUserName;
    public string WindowsUserName
    {
      get
      {
        return windowsUserName;
      }
      set
      {
        windowsUserName = value;
      }
    }
  }
}
