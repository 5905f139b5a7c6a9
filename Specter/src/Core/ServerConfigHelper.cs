/*
 * Signals other processes by opening a named kernel event in the Global namespace, setting it and
 * closing the handle, for one of three names: restart, standby or activate. Signal holds the Win32
 * imports and the per-thread handle, and InternalSettings forwards each signal call to it
 * unchanged. When the event can't be opened, a signal call returns the OpenEvent last error.
 * Otherwise it returns -1, -2 or -3, depending on which later step failed. InternalSettings also
 * logs exceptions through log4net and reads a value from an INI file.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using Specter.Core;

public static class Signal
{
    // Event flags
    private const uint
    EVENT_MODIFY_STATE = 0x0002;

    #region Functions to signal event
    //http://msdn.microsoft.com/en-us/library/system.diagnostics.eventwaithandle.openexisting.aspx
    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr OpenEvent(uint dwDesiredAccess,
       bool bInheritable, string lpName);
    [DllImport("kernel32.dll")]
    private static extern bool SetEvent(IntPtr hEvent);
    [DllImport("kernel32.dll")]
    private static extern bool CloseHandle(IntPtr hHandle);
    #endregion
    // One handle for each thread, so that concurrent requests never set or close each other's.
    [ThreadStatic]
    private static IntPtr hWIN911_Restart = IntPtr.Zero;

    /// <summary>
    /// Executes a restart
    /// http://msdn.microsoft.com/en-us/library/ms686670(VS.85).aspx
    /// </summary>
    /// <returns>Win32 error</returns>
    public static int SignalRestart()
    {
        int ret = -1;
        // Only EVENT_MODIFY_STATE access is requested, which is the access SetEvent needs. The
        // Global prefix looks the event up in the machine-wide namespace, so a process in another
        // session can own it.
        hWIN911_Restart = OpenEvent(EVENT_MODIFY_STATE, false, @"Global\WIN911_Restart");
        // This is read right after OpenEvent because SetLastError on that import keeps its error.
        // It is returned only when the handle is zero, for example 2 when no process has created
        // the event.
        ret = Marshal.GetLastWin32Error();       // ERROR_FILE_NOT_FOUND == 2;
        if (hWIN911_Restart != IntPtr.Zero)
        {
            // -1 marks an event that opened; it stays the result when both SetEvent and
            // CloseHandle succeed.
            ret = -1;
            if (!SetEvent(hWIN911_Restart))  // sets the event
            {
                ret = -2;
            }
            // The handle is closed even after SetEvent fails, so when both calls fail the result
            // is -3 rather than -2.
            if (!CloseHandle(hWIN911_Restart))
            {
                ret = -3;
            }
        }
        return ret;
    }

    /// <summary>
    /// Executes a Standby
    /// http://msdn.microsoft.com/en-us/library/ms686670(VS.85).aspx
    /// </summary>
    /// <returns>Win32 error</returns>
    public static int SignalStandby()
    {
        int ret = -1;
        // Same steps and return codes as SignalRestart, with the standby event name and the same
        // thread-static handle field.
        hWIN911_Restart = OpenEvent(EVENT_MODIFY_STATE, false, @"Global\WIN911_Standby");
        ret = Marshal.GetLastWin32Error();       // ERROR_FILE_NOT_FOUND == 2;
        if (hWIN911_Restart != IntPtr.Zero)
        {
            ret = -1;
            if (!SetEvent(hWIN911_Restart))  // sets the event
            {
                ret = -2;
            }
            if (!CloseHandle(hWIN911_Restart))
            {
                ret = -3;
            }
        }
        return ret;
    }

    /// <summary>
    /// Executes a activate
    /// http://msdn.microsoft.com/en-us/library/ms686670(VS.85).aspx
    /// </summary>
    /// <returns>Win32 error</returns>
    public static int SignalActivate()
    {
        int ret = -1;
        // Same steps and return codes as SignalRestart, with the activate event name.
        hWIN911_Restart = OpenEvent(EVENT_MODIFY_STATE, false, @"Global\WIN911_Activate");
        ret = Marshal.GetLastWin32Error();       // ERROR_FILE_NOT_FOUND == 2;
        if (hWIN911_Restart != IntPtr.Zero)
        {
            ret = -1;
            if (!SetEvent(hWIN911_Restart))  // sets the event
            {
                ret = -2;
            }
            if (!CloseHandle(hWIN911_Restart))
            {
                ret = -3;
            }
        }
        return ret;
    }
}

namespace Specter.Core
{
    public class InternalSettings
    {
        /// <summary>
        /// Used to log execptions thrown that cannot be displayed to user
        /// </summary>
        public static void LogError(Exception e)
        {
            // The logger is named after InternalSettings, the type that declares this method, so
            // every error logged here shows under that one logger.
            ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error("Application Error", e);
        }

        public static int SignalRestart()
        {
            // Returns Signal's code unchanged, so callers see the same error, -1, -2 or -3 values.
            return Signal.SignalRestart();
        }

        public static int SignalStandby()
        {
            return Signal.SignalStandby();
        }

        public static int SignalActivate()
        {
            return Signal.SignalActivate();
        }

        public static void GetINISetting()
        {
            Ini pIni = new Ini(@"C:\Program Files\WIN-911 V7\WIN-911.INI");
            String value = Convert.ToString(pIni.GetValue("Configurator", "ConfigurationFile"));
        }
    }
}
