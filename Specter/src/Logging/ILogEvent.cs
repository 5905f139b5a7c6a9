using System;

namespace Specter.Logging
{
    /// <summary>
    /// Supported operations for the logs
    /// </summary>
    public enum OperationType : int
    {
        Add, Edit, Delete
    }

    /// <summary>
    /// Defines the interface that any Log Event has to hold.
    /// </summary>
    public interface ILogEvent
    {
        #region ILogEvent Properties
        string IP { get; set; }

        string RemotePCName { get; set; }

        /// <summary>
        /// The time the event is triggered.
        /// </summary>
        DateTime TimeStamp { get; set; }

        OperationType OpType { get; set; }
        #endregion

        #region ILogEvent Methods
        /// <summary>
        /// LogManager writes this text straight to the file with no separator added, so any line
        /// break must be part of the returned string.
        /// </summary>
        string ConvertToString();
        #endregion
    }
}
