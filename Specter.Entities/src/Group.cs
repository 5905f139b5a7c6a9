/*
 * Holds one group's settings (a name, four on/off flags and a numeric popup style) plus an Org
 * copy of each, taken at construction, so callers can compare current values with the ones the
 * object was built with. SzPopupStyle turns the number into display text and back, and it is not
 * stored on its own. No setter here changes IsDirty; it starts false and changes only when a
 * caller sets it.
 */
using System;
using System.Collections.Generic;

namespace Specter.Entities
{
	/// <summary>
  /// Summary description for Group.
	/// </summary>
  [Serializable]
	public class Group : IDirtyState
  {
    private bool _isDirty;
	  private string _szGroupName;
    private bool _bEnableSound;   //Type: bool
    private bool _bEnableHistory; //Type: bool
    private bool _bEnablePrinter; //Type: bool
    private bool _bEnableDiskLogging; //Type: bool
    /// <summary>
    /// The default constructor stores -1 here, which SzPopupStyle shows as "DEFAULT".
    /// </summary>
    private int _sPopupStyle;     //Type: int
													// SPopupStyle == 0 - none
													// SPopupStyle == 1 - List - new alarms
													// SPopupStyle == 2 - List - any change
													// SPopupStyle == 3 - Box

    private string _orgSzGroupName;
    /// <summary>
    /// These Org fields receive the constructor's arguments and are left unchanged by the matching
    /// current-value setters.
    /// </summary>
    private bool _orgBEnableSound;
    private bool _orgBEnableHistory;
    private bool _orgBEnablePrinter;
    private bool _orgBEnableDiskLogging;
    private int _orgSPopupStyle;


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
    public bool BEnableSound
    {
      get
      {
        return _bEnableSound;
      }
      set
      {
        _bEnableSound = value;
      }
    }
    public bool BEnableHistory 
    {
      get
      {
        return _bEnableHistory;
      }
      set
      {
        _bEnableHistory = value;
      }
    }
    public bool BEnablePrinter 
    {
      get
      {
        return _bEnablePrinter;
      }
      set
      {
        _bEnablePrinter = value;
      }
    }
    public bool BEnableDiskLogging 
    {
      get
      {
        return _bEnableDiskLogging;
      }
      set
      {
        _bEnableDiskLogging = value;
      }
    }
    public int SPopupStyle 
    {
      get
      {
        return _sPopupStyle;
      }
      set
      {
        _sPopupStyle = value;
      }
    }

    public string SzPopupStyle
    {
      get
      {
        // Any number outside 0 to 3, such as the default -1, falls through the switch and yields
        // "DEFAULT".
        string szPopupStyle = "DEFAULT";
        switch ( SPopupStyle )
        {
        case 0:
          szPopupStyle = "None";
          break;
        case 1:
          szPopupStyle = "List - new alarms";
          break;
        case 2:
          szPopupStyle = "List - any change";
          break;
        case 3:
          szPopupStyle = "Box";
          break;
        }
        return szPopupStyle;
      }

      set
      {
        // Matching uses string.Compare, which is case-sensitive, so "box" or "DEFAULT" match no
        // branch and SPopupStyle keeps its previous value.
        if ( string.Compare(value, "None") == 0)
        {
          SPopupStyle = 0;
        }
        else if ( string.Compare(value, "List - new alarms") == 0)
        {
          SPopupStyle = 1;
        }
        else if ( string.Compare(value, "List - any change") == 0)
        {
          SPopupStyle = 2;
        }
        else if ( string.Compare(value, "Box") == 0)
        {
          SPopupStyle = 3;
        }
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
    public bool OrgBEnableSound
    {
      get
      {
        return _orgBEnableSound;
      }
      set
      {
        _orgBEnableSound = value;
      }
    }

    public bool OrgBEnableHistory
    {
      get
      {
        return _orgBEnableHistory;
      }
      set
      {
        _orgBEnableHistory = value;
      }
    }

    public bool OrgBEnablePrinter
    {
      get
      {
        return _orgBEnablePrinter;
      }
      set
      {
        _orgBEnablePrinter = value;
      }
    }

    public bool OrgBEnableDiskLogging
    {
      get
      {
        return _orgBEnableDiskLogging;
      }
      set
      {
        _orgBEnableDiskLogging = value;
      }
    }

    public int OrgSPopupStyle
    {
      get
      {
        return _orgSPopupStyle;
      }
      set
      {
        _orgSPopupStyle = value;
      }
    }
    #endregion


    //Constructors
    #region Constructors
    public Group(string szGroupName, bool bEnableDiskLogging, bool bEnableHistory, bool bEnablePrinter, bool bEnableSound, int sPopupStyle)
    {
      // Argument order differs from the field order: disk logging comes before history, printer
      // and sound, so positional callers must follow this signature.
      SzGroupName = szGroupName;
      BEnableDiskLogging = bEnableDiskLogging;
      BEnableHistory = bEnableHistory;
      BEnablePrinter = bEnablePrinter;
      BEnableSound = bEnableSound;
      SPopupStyle = sPopupStyle;
      // For 0 to 3 this sends the text back through the SzPopupStyle setter, which writes the same
      // number again; other values match no case and stay as passed.
      switch (SPopupStyle)
      {
      case 0:
        SzPopupStyle = "None";
        break;
      case 1:
        SzPopupStyle = "List - new alarms";
        break;
      case 2:
        SzPopupStyle = "List - any change";
        break;
      case 3:
        SzPopupStyle = "Box";
        break;
      }

      //ORG SECTION     
      OrgSzGroupName = szGroupName;
      OrgBEnableDiskLogging = bEnableDiskLogging;
      OrgBEnableHistory = bEnableHistory;
      OrgBEnablePrinter = bEnablePrinter;
      OrgBEnableSound = bEnableSound;
      // OrgSPopupStyle keeps the raw number; there is no Org copy of the text form, which can be
      // derived from it.
      OrgSPopupStyle = sPopupStyle;
      //ORG SECTION     

      IsDirty = false;
    }

    public Group()
    {
      SzGroupName = string.Empty;
      BEnableDiskLogging = false;
      BEnableHistory = false;
      BEnablePrinter = false;
      BEnableSound = false;
      SPopupStyle = -1;
      // "DEFAULT" matches none of the setter's branches, so SPopupStyle stays -1.
      SzPopupStyle = "DEFAULT";
      //ORG SECTION     
      OrgSzGroupName = string.Empty;
      OrgBEnableDiskLogging = false;
      OrgBEnableHistory = false;
      OrgBEnablePrinter = false;
      OrgBEnableSound = false;
      // Org values mirror the current ones, so a newly built Group shows no difference between the
      // two sets.
      OrgSPopupStyle = -1;
      //ORG SECTION     

      IsDirty = false;
    }
    #endregion
  }
}
