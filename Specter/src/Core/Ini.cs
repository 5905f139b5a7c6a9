using System;
using System.IO;

namespace Specter.Core
{
    /// <summary>
    /// Reads entries of an INI file: "[section]" lines open a section, "entry=value" lines hold the
    /// values. The file is read again on every call, so a change shows at once and a missing file
    /// throws.
    /// </summary>
    public class Ini
    {
        private readonly string m_name;

        public Ini(string file)
        {
            m_name = file;
        }

        /// <summary>
        /// Gets the value of an entry, or null when the section or the entry is not there. Section
        /// and entry names are compared without regard to case.
        /// </summary>
        public object GetValue(string section, string entry)
        {
            string currentSection = null;
            foreach (string fileLine in File.ReadAllLines(m_name))
            {
                string line = fileLine.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                else if (equals > 0
                    && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), entry, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(equals + 1).Trim();
            }
            return null;
        }
    }
}
