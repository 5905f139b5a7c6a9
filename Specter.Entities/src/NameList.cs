/*
 * Links a user name to a group name under an integer AutoID, keeping Org copies of both names from
 * construction so callers can see whether either was edited. AutoID has no Org copy, and the
 * setters never touch IsDirty.
 */
using System;

namespace Specter.Entities
{
  /// <summary>
  /// Summary description for NameList.
  /// </summary>
  [Serializable]
  public class NameList : IDirtyState
  {
    private bool _isDirty;
    private int _autoID;          //Type: int
    private string _szGroupName;  //Type: string
    private string _szUserName;   //Type: string
    private string _orgszUserName;
    private string _orgSzGroupName;

    //Getter/Setter properties
    #region Public Getter/Setter Properties
    public bool IsDirty
    {
      get
      {
        return _isDirty;
      }
      set
      {
        _isDirty = value;
      }
    }

    public int AutoID
    {
      get
      {
        return _autoID;
      }
      set
      {
        _autoID = value;
      }
    }

    public string SzGroupName
    {
      get
      {
        return _szGroupName;
      }
      set
      {
        _szGroupName = value;
      }
    }

    public string SzUserName
    {
      get
      {
        return _szUserName;
      }
      set
      {
        _szUserName = value;
      }
    }

    public string OrgSzUserName
    {
      get
      {
        return _orgszUserName;
      }
      set
      {
        _orgszUserName = value;
      }
    }

    public string OrgSzGroupName
    {
      get
      {
        return _orgSzGroupName;
      }
      set
      {
        _orgSzGroupName = value;
      }
    }
    #endregion

    //Constructors
    #region Constructors
    public NameList(int autoID, string szGroupName, string szUserName)
    {
      AutoID = autoID;
      SzGroupName = szGroupName;
      SzUserName = szUserName;
      //ORG SECTION
      OrgSzGroupName = szGroupName;
      // Org copies come from the arguments, so right after construction each current name equals
      // its Org copy.
      OrgSzUserName = szUserName;

      IsDirty = false;
    }

    public NameList()
    {
      SzUserName = string.Empty;
      SzGroupName = string.Empty;
      // -1 is the AutoID until a value is given through the other constructor or the setter.
      AutoID = -1;
      //ORG SECTION
      OrgSzUserName = string.Empty;
      OrgSzGroupName = string.Empty;

      // The plain setters above do not set IsDirty, so it stays false until a caller sets it.
      IsDirty = false;
    }
    #endregion
  }
}
