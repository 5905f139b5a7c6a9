/*
 * Defines the change state used by Connection and two result codes whose alias names share
 * numbers, so aliases compare equal and cannot be told apart once stored.
 */
using System;

namespace Specter.Entities
{
  public enum EntityState
  {
    Changed = 0x01,
    Unchanged,
  }

  [Serializable]
  public enum WSResultType
  {
    RecordsChangedByOther = 1,
    RecordsRemovedByOther = 2,
    FailedDuringUpdate = 3,
    Good = 4,
    MismatchDBWithProcesses = 5,
    Success = Good,
    ConflictData = RecordsChangedByOther,
    DeletedData = RecordsRemovedByOther,
    ServerError = FailedDuringUpdate,
    DatabaseError = FailedDuringUpdate
  }

  [Serializable]
  public enum RecordVerificationResultType
  {
    RecordChangedByOther = 1,
    RecordRemovedByOther = 2,
    /// <summary>
    /// Good is 3 here but 4 in WSResultType, so values do not map between the two enums by number.
    /// </summary>
    Good = 3,
    Same = Good,
    Different = RecordChangedByOther,
    NotFound = RecordRemovedByOther,
    VerificationOK = Good,
    VerficiationFailedDueToSomeDataChanged = RecordChangedByOther,
    VerificationFailedDueToSomeDataDeleted = RecordRemovedByOther
  }
}
