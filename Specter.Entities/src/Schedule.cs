/*
 * Pairs a schedule ID with its display ID and sets IsDirty when either setter receives a different
 * value, compared with ordinal string equality via ==.
 */
namespace Specter.Entities
{
	/// <summary>
	/// Summary description for Schedule.
	/// </summary>
	public class Schedule
	{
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

    public string ScheduleID
    {
      get
      {
        return _scheduleID;
      }
      set
      {
        // Equal values return early, so assigning the same ID again keeps IsDirty as it was.
        if (_scheduleID == value)
        {
          return;
        }

        _isDirty = true;
        _scheduleID = value;
      }
    }

    public string DisplayScheduleID
    {
      get
      {
        return _displayScheduleID;
      }
      set
      {
        if (_displayScheduleID == value)
        {
          return;
        }

        _isDirty = true;
        _displayScheduleID = value;
      }
    }

    public Schedule(string scheduleID, string displayScheduleID)
		{
      ScheduleID = scheduleID;
      DisplayScheduleID = displayScheduleID;

      // Undoes the dirty mark set above: the fields start null, so even empty strings count as
      // changes.
      _isDirty = false;
		}

    public Schedule()
    {
      ScheduleID = string.Empty;
      DisplayScheduleID = string.Empty;

      _isDirty = false;
    }

    // Private members
    private bool _isDirty;
    private string _scheduleID;
    private string _displayScheduleID;
  }
}
