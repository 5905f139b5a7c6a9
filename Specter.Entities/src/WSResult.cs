/*
 * Carries a web-service call outcome as a success flag, a WSResultType reason and a detail string,
 * all freely settable after construction.
 */
using System;

namespace Specter.Entities
{
  /// <summary>
  /// Summary description for WSResult.
  /// </summary>
  [Serializable]
  public class WSResult
  {
    public WSResult(bool success, WSResultType failureReason, string detail)
    {
      _success = success;
      _failureReason = failureReason;
      _detailReason = detail;
    }

    /// <summary>
    /// Fills the detail with string.Empty, so DetailReason starts as an empty string.
    /// </summary>
    public WSResult(bool success, WSResultType failureReason)
      : this(success, failureReason, string.Empty)
    {
    }

    public WSResult()
    {
      // A default-built result reads as success, with reason Good (also named Success) and no
      // detail.
      _success = true;
      _failureReason = WSResultType.Good;
      _detailReason = string.Empty;
    }

    private bool _success;
    public bool Success
    {
      get
      {
        return _success;
      }
      set
      {
        _success = value;
      }
    }

    private WSResultType _failureReason;
    public WSResultType FailureReason
    {
      get
      {
        return _failureReason;
      }
      set
      {
        _failureReason = value;
      }
    }

    private string _detailReason;
    public string DetailReason
    {
      get
      {
        return _detailReason;
      }
      set
      {
        _detailReason = value;
      }
    }
  }
}
