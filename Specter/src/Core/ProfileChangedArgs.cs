using System;
namespace Specter.Core
{
  /// <summary>
  /// Event data for a change to a profile setting, identified by section and entry. The fields are
  /// readonly and set only in the constructor, so handlers cannot alter what they receive.
  /// </summary>
  public class ProfileChangedArgs : EventArgs
  {
    private readonly ProfileChangeType m_changeType;
    private readonly string m_section;
    private readonly string m_entry;
    /// <summary>
    /// Held as object, so the handler must cast it to the type the setting uses.
    /// </summary>
    private readonly object m_value;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileChangedArgs"/> class.
    /// </summary>
    /// <param name="changeType">Type of the change.</param>
    /// <param name="section">The section.</param>
    /// <param name="entry">The entry.</param>
    /// <param name="value">The value.</param>
    public ProfileChangedArgs(ProfileChangeType changeType, string section, string entry, object value)
    {
      m_changeType = changeType;
      m_section = section;
      m_entry = entry;
      m_value = value;
    }
    
    /// <summary>
    /// Gets the type of the change.
    /// </summary>
    /// <value>The type of the change.</value>
    public ProfileChangeType ChangeType { get { return m_changeType; } }
    /// <summary>
    /// Gets the section.
    /// </summary>
    /// <value>The section.</value>
    public string Section { get { return m_section; } }
    /// <summary>
    /// Gets the entry.
    /// </summary>
    /// <value>The entry.</value>
    public string Entry { get { return m_entry; } }
    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <value>The value.</value>
    public object Value { get { return m_value; } }
  }
}
