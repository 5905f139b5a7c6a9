/*
 * Holds one phone number entry for a user: the number, service, connection code and type,
 * schedule, retry and next-number delays, and call order, each with an Org copy made at
 * construction for comparing against later edits. The three display strings for schedule, retries
 * and next number have no Org copy. Neither constructor sets the retry or next-number display
 * strings, so they stay null until assigned. MarkForDelete and IsDirty are separate flags that no
 * setter here changes on its own; callers set them.
 */
using System;

namespace Specter.Entities
{
  /// <summary>
  /// Summary description for PhoneNumber.
  /// </summary>
  [Serializable]
  public class PhoneNumber : IDirtyState
  {
    private bool _isDirty;
    private int _autoID;          //Type: int
    private string _szUserName;   //Type: string
    private string _szNumber;     //Type: string
    private string _szService;    //Type: string
    /// <summary>
    /// A short-typed code stored in SConnection; the textual connection type is kept separately in
    /// _sConnectionType, and the two are set independently.
    /// </summary>
    private short _sConnection;   //Type: short
    private string _sConnectionType;//Type: string
                                              
    private string _szSchedule;   //Type: string
    /// <summary>
    /// Display form of the schedule; of the three display strings, only this one is set by the full
    /// constructor.
    /// </summary>
    private string _szScheduleToDisplay;   //Type: string

    //Call Retries
    private short _sNumberOfRetries;  //Type: short
    /// <summary>
    /// Stored as given with no range check; the class does no arithmetic on it, so any int,
    /// including a negative one, is kept.
    /// </summary>
    private int _lDelayBeforeRetries; //Type: int
    private bool _bRetriesSecs;       //Type: bool
    private string _strRetriesDisplay;        //Type: string

    //Next number
    private int _lDelayBeforeNextNumber;    //Type: int
    private bool _bNextNumberSecs;          //Type: bool
    private string _strNextNumberDisplay;           //Type: string

    /// <summary>
    /// Call order is kept as a plain int; nothing here sorts entries or checks that the value is
    /// unique across them.
    /// </summary>
    private int _lCallOrder;  //Type: int

    /// <summary>
    /// Not mirrored in the Org section, and reset to false by both constructors.
    /// </summary>
    private bool _markForDelete;

    /// <summary>
    /// Org fields cover every edited value except AutoID, MarkForDelete and the three display
    /// strings.
    /// </summary>
    private string _orgszUserName;
    private string _orgszNumber;
    private string _orgszService;
    private short _orgsConnection;
    private string _orgsConnectionType;
    private string _orgszSchedule;
    private short _orgsNumberOfRetries;
    private int _orglDelayBeforeRetries;
    private bool _orgbRetriesSecs;
    private int _orglDelayBeforeNextNumber;
    private bool _orgbNextNumberSecs;
    private int _orglCallOrder;

    //Getter/Setter properties
    #region
    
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
    public string SzNumber
    {
      get
      {
        return _szNumber;
      }
      set
      {
        _szNumber = value;
      }
    }
    public string SzService
    {
      get
      {
        return _szService;
      }
      set
      {
        _szService = value;
      }
    }
    public short SConnection
    {
      get
      {
        return _sConnection;
      }
      set
      {
        _sConnection = value;
      }
    }

    public string SConnectionType
    {
      get
      {
        return _sConnectionType;
      }
      set
      {
        _sConnectionType = value;
      }
    }

    public string SzSchedule
    {
      get
      {
        return _szSchedule;
      }
      set
      {
        _szSchedule = value;
      }
    }

    public string SzScheduleToDisplay
    {
      get
      {
        return _szScheduleToDisplay;
      }
      set
      {
        _szScheduleToDisplay = value;
      }
    }

    //Call Retries
    public short SNumberOfRetries
    {
      get
      {
        return _sNumberOfRetries;
      }
      set
      {
        _sNumberOfRetries = value;
      }
    }

    public int LDelayBeforeRetries
    {
      get
      {
        return _lDelayBeforeRetries;
      }
      set
      {
        _lDelayBeforeRetries = value;
      }
    }

    public bool BRetriesSecs
    {
      get
      {
        return _bRetriesSecs;
      }
      set
      {
        _bRetriesSecs = value;
      }
    }

    public string StrRetriesDisplay
    {
      get
      {
        return _strRetriesDisplay;
      }
      set
      {
        _strRetriesDisplay = value;
      }
    }
    //Next number
    public int LDelayBeforeNextNumber
    {
      get
      {
        return _lDelayBeforeNextNumber;
      }
      set
      {
        _lDelayBeforeNextNumber = value;
      }
    }

    public bool BNextNumberSecs
    {
      get
      {
        return _bNextNumberSecs;
      }
      set
      {
        _bNextNumberSecs = value;
      }
    }

    public string StrNextNumberDisplay
    {
      get
      {
        return _strNextNumberDisplay;
      }
      set
      {
        _strNextNumberDisplay = value;
      }
    }

    public int LCallOrder
    {
      get
      {
        return _lCallOrder;
      }
      set
      {
        _lCallOrder = value;
      }
    }

    /// <summary>
    /// Only a flag; setting it does not change IsDirty or remove anything here.
    /// </summary>
    public bool MarkForDelete
    {
      get
      {
        return _markForDelete;
      }
      set
      {
        _markForDelete = value;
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

    public string OrgSzNumber
    {
      get
      {
        return _orgszNumber;
      }
      set
      {
        _orgszNumber = value;
      }
    }

    public string OrgSzService
    {
      get
      {
        return _orgszService;
      }
      set
      {
        _orgszService = value;
      }
    }

    /// <summary>
    /// This property name has a lower-case s (OrgsConnection), unlike SConnection; use it as
    /// spelled.
    /// </summary>
    public short OrgsConnection
    {
      get
      {
        return _orgsConnection;
      }
      set
      {
        _orgsConnection = value;
      }
    }

    public string OrgSConnectionType
    {
      get
      {
        return _orgsConnectionType;
      }
      set
      {
        _orgsConnectionType = value;
      }
    }

    public string OrgSzSchedule
    {
      get
      {
        return _orgszSchedule;
      }
      set
      {
        _orgszSchedule = value;
      }
    }

    //Call Retries
    public short OrgSNumberOfRetries
    {
      get
      {
        return _orgsNumberOfRetries;
      }
      set
      {
        _orgsNumberOfRetries = value;
      }
    }

    public int OrgLDelayBeforeRetries
    {
      get
      {
        return _orglDelayBeforeRetries;
      }
      set
      {
        _orglDelayBeforeRetries = value;
      }
    }

    public bool OrgBRetriesSecs
    {
      get
      {
        return _orgbRetriesSecs;
      }
      set
      {
        _orgbRetriesSecs = value;
      }
    }

    //Next number
    public int OrgLDelayBeforeNextNumber
    {
      get
      {
        return _orglDelayBeforeNextNumber;
      }
      set
      {
        _orglDelayBeforeNextNumber = value;
      }
    }

    public bool OrgBNextNumberSecs
    {
      get
      {
        return _orgbNextNumberSecs;
      }
      set
      {
        _orgbNextNumberSecs = value;
      }
    }

    public int OrgLCallOrder
    {
      get
      {
        return _orglCallOrder;
      }
      set
      {
        _orglCallOrder = value;
      }
    }
    //ORG SECTION
    #endregion

    //Constructors

    #region Constructors
    public PhoneNumber(	int autoID,
                       string szUserName,
                       string szNumber,
                       string szService,
                       short sConnection,
                       string szSchedule,
                       string szScheduleToDisplay,
                       short sNumberOfRetries,
                       int lDelayBeforeRetries,
                       bool bRetriesSecs,
                       int lDelayBeforeNextNumber,
                       bool bNextNumberSecs,
                       int lCallOrder,
                       string sConnectionType)
    {
      // Reset first so a freshly built entry is never flagged for deletion.
      MarkForDelete = false;
      // AutoID is stored without an Org copy, so changes to it cannot be detected by comparing Org
      // values.
      AutoID = autoID;
      //ORG SECTION
      OrgSzUserName = SzUserName = szUserName;
      // Each chained assignment runs right to left: the argument goes into the current property,
      // and the value of that assignment, the same argument, goes into the Org property. Example:
      // szNumber "555" leaves both SzNumber and OrgSzNumber at "555".
      OrgSzNumber = SzNumber = szNumber;
      OrgSzService = SzService = szService;
      // OrgsConnection keeps the short code and OrgSConnectionType, set below, keeps the text, so
      // both must be compared to detect a connection change.
      OrgsConnection = SConnection = sConnection;
      OrgSzSchedule = SzSchedule = szSchedule;
      OrgSNumberOfRetries = SNumberOfRetries = sNumberOfRetries;
      OrgLDelayBeforeRetries = LDelayBeforeRetries = lDelayBeforeRetries;
      OrgBRetriesSecs = BRetriesSecs = bRetriesSecs;
      OrgLDelayBeforeNextNumber = LDelayBeforeNextNumber = lDelayBeforeNextNumber;
      OrgBNextNumberSecs = BNextNumberSecs = bNextNumberSecs;
      OrgLCallOrder = LCallOrder = lCallOrder;
      // sConnectionType is the last parameter in the signature even though it sits next to
      // sConnection here, so positional callers pass it last.
      OrgSConnectionType = SConnectionType = sConnectionType;
      //ORG SECTION
      SzScheduleToDisplay = szScheduleToDisplay;

      // Comes last so nothing set above leaves the entry flagged as changed; the setters do not
      // touch IsDirty either way.
      IsDirty = false;
    }

    public PhoneNumber()
    {
      MarkForDelete = false;
      // AutoID starts at -1, every number at 0, every string at empty and every flag at false, and
      // each Org value equals its current one.
      AutoID = -1;
      OrgSzUserName = SzUserName = string.Empty;
      OrgSzNumber = SzNumber = string.Empty;
      OrgSzService = SzService = string.Empty;
      OrgsConnection = SConnection = 0;
      OrgSzSchedule = SzSchedule = string.Empty;
      OrgSNumberOfRetries = SNumberOfRetries = 0;
      OrgLDelayBeforeRetries = LDelayBeforeRetries = 0;
      OrgBRetriesSecs = BRetriesSecs = false;
      OrgLDelayBeforeNextNumber = LDelayBeforeNextNumber = 0;
      OrgBNextNumberSecs = BNextNumberSecs = false;
      OrgLCallOrder = LCallOrder = 0;
      // The display strings are not set here, so SzScheduleToDisplay and the other two stay null
      // rather than empty.
      OrgSConnectionType = SConnectionType = string.Empty;

      IsDirty = false;
    }

    #endregion
  }
}
