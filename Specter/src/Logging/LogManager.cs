using System;
using System.Collections.Generic;
using System.IO;

namespace Specter.Logging
{
    public static class LogManager
    {
        #region Log Variables
        private const string LogEventCollectionString = "LogEventCollection";
        private static object SynLockObj = new object();
        private static List<ILogEvent> logs = new List<ILogEvent>();
        #endregion

        #region Log Event Methods
        public static void AddLogEvent(ILogEvent logEvent)
        {
            lock (SynLockObj)
            {
                logs.Add(logEvent);
                // The buffer is cleared after a successful write, and when change logging is off;
                // on a failed write the events are kept.
                if (logs.Count > Specter.Core.SpecterConfig.CurrentConfig.LogCountInMemory
                  && PersistLogEventToLogFile(logs))
                {
                    logs.Clear();
                }
            }
        }
        #endregion

        #region Helper Methods
        private static bool PersistLogEventToLogFile(List<ILogEvent> logs)
        {
            // Nothing is to be written while change logging is off, so the events are dropped.
            if (!Core.SpecterConfig.CurrentConfig.LogChanges)
                return true;

            //Log Changes by activities date/time, user, addtion/modification removal of entities
            bool persisted = false;

            try
            {
                // Daily file name "C" + two-digit year + unpadded day of year, e.g. "C2445.txt"
                // for day 45 of 2024; day numbers are not zero-padded.
                string path = Specter.Core.SpecterConfig.CurrentConfig.LogFilePath + "C"
                  + System.DateTime.Now.Year.ToString().Substring(2) + System.DateTime.Now.DayOfYear.ToString() + ".txt";

                // Opened in append mode so repeated flushes on the same day add to one file.
                using (System.IO.StreamWriter writer = new StreamWriter(path, true))
                {
                    foreach (Specter.Logging.ILogEvent log in logs)
                    {
                        writer.Write(log.ConvertToString());
                    }
                }
                persisted = true;
            }
            catch (Exception ex)
            {
                // Write failures are logged and swallowed so the caller only sees false.
                Core.InternalSettings.LogError(ex);
                persisted = false;
            }

            return persisted;
        }

        #endregion
    }
}
