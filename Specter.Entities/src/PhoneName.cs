/*
 * Holds a user's name, sound file path, user ID and password as strings, each paired with an Org
 * copy filled at construction so callers can compare edited values with the starting ones. Setters
 * only store values; IsDirty changes only when a caller sets it.
 */
using System;

namespace Specter.Entities
{
	/// <summary>
  /// Summary description for PhoneName.
	/// </summary>
  [Serializable]
	public class PhoneName : IDirtyState
  {
    private bool _isDirty;
    private string _szUserName;   //Type: string
    private string _szSoundFile;  //Type: string
    private string _szUserID;     //Type: string
    private string _szPassword;   //Type: string

    /// <summary>
    /// Org fields have no logic of their own; they are written by the constructors and otherwise
    /// only through their public setters.
    /// </summary>
    private string _orgszUserName;
    private string _orgszSoundFile;
    private string _orgszUserID;
    private string _orgszPassword;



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
    public string SzSoundFile
    {
      get
      {
        return _szSoundFile;
      }
      set
      {
        _szSoundFile = value;
      }
    }
    public string SzUserID
    {
      get
      {
        return _szUserID;
      }
      set
      {
        _szUserID = value;
      }
    }
    public string SzPassword
    {
      get
      {
        return _szPassword;
      }
      set
      {
        _szPassword = value;
      }
    }

    //ORG SECTION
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

    public string OrgSzSoundFile
    {
      get
      {
        return _orgszSoundFile;
      }
      set
      {
        _orgszSoundFile = value;
      }
    }

    public string OrgSzUserID
    {
      get
      {
        return _orgszUserID;
      }
      set
      {
        _orgszUserID = value;
      }
    }

    public string OrgSzPassword
    {
      get
      {
        return _orgszPassword;
      }
      set
      {
        _orgszPassword = value;
      }
    }
    //ORG SECTION
    #endregion Public Getter/Setter Properties
    #region Constructors
    public PhoneName(string szUsername, string szSoundfile, string szUserid, string szPassword)
    {
      // Parameters use different casing from the properties (szUsername, szUserid), but map
      // one-to-one in the same order: name, sound file, user ID, password.
      SzUserName = szUsername;
      SzSoundFile = szSoundfile;
      SzUserID = szUserid;
      SzPassword = szPassword;
      //ORG SECTION
      OrgSzUserName = szUsername;
      OrgSzSoundFile = szSoundfile;
      OrgSzUserID = szUserid;
      OrgSzPassword = szPassword;

      IsDirty = false;
    }

    public PhoneName()
    {
      // Chained assignment stores string.Empty in the current property first, and the value of
      // that assignment, the same empty string, goes to the Org property, so both start equal.
      OrgSzUserName = SzUserName = string.Empty;
      OrgSzSoundFile = SzSoundFile = string.Empty;
      OrgSzUserID = SzUserID = string.Empty;
      OrgSzPassword = SzPassword = string.Empty;
      // Stated explicitly even though a new bool field is already false.
      IsDirty = false;
    }
    #endregion
  }
}
