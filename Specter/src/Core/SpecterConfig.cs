using System;
using System.Configuration;
using System.IO;

namespace Specter.Core
{
    /// <summary>
    /// The service's settings, read from the INI file that the appSettings entry "SpecterIniPath"
    /// names (a relative path is taken from the application's folder). Each property reads the INI
    /// anew, so it throws while the file is missing.
    /// </summary>
    public class SpecterConfig
    {
        private const string Section = "Specter";
        private readonly Ini m_ini;

        private SpecterConfig(Ini ini)
        {
            m_ini = ini;
        }

        public static SpecterConfig CurrentConfig
        {
            get
            {
                return new SpecterConfig(new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationManager.AppSettings["SpecterIniPath"])));
            }
        }

        /// <summary>
        /// The phone book file: entry ConfigurationFile of section Configurator.
        /// </summary>
        public string DatabaseFilePath
        {
            get { return Convert.ToString(m_ini.GetValue("Configurator", "ConfigurationFile")); }
        }

        /// <summary>
        /// Registry key, under HKEY_LOCAL_MACHINE, that holds the License key.
        /// </summary>
        public string RegKeyPath
        {
            get { return Convert.ToString(m_ini.GetValue(Section, "RegKeyPath")); }
        }

        /// <summary>
        /// The program that repairs the phone book.
        /// </summary>
        public string HealDBPath
        {
            get { return Convert.ToString(m_ini.GetValue(Section, "HealDBPath")); }
        }

        /// <summary>
        /// Folder of the audit log files, ending with a path separator.
        /// </summary>
        public string LogFilePath
        {
            get { return Convert.ToString(m_ini.GetValue(Section, "LogFilePath")); }
        }

        /// <summary>
        /// Number of audit events held in memory before they are written.
        /// </summary>
        public int LogCountInMemory
        {
            get { return Convert.ToInt32(m_ini.GetValue(Section, "LogCountInMemory")); }
        }

        /// <summary>
        /// Whether audit events are written at all: 1 for on, 0 for off.
        /// </summary>
        public bool LogChanges
        {
            get { return Convert.ToInt32(m_ini.GetValue(Section, "LogChanges")) != 0; }
        }
    }
}
