using System;
namespace Specter.Core
{
  /// <summary>
  /// Same data as ProfileChangedArgs plus Cancel, which is the only member a handler can change.
  /// </summary>
  public class ProfileChangingArgs : ProfileChangedArgs
  {
    /// <summary>
    /// Starts as false because the constructor never sets it.
    /// </summary>
    private bool m_cancel;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileChangingArgs"/> class.
    /// </summary>
    /// <param name="changeType">Type of the change.</param>
    /// <param name="section">The section.</param>
    /// <param name="entry">The entry.</param>
    /// <param name="value">The value.</param>
    public ProfileChangingArgs(ProfileChangeType changeType, string section, string entry, object value) :
      base(changeType, section, entry, value)
    { }
    
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ProfileChangingArgs"/> is cancel.
    /// </summary>
    /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
    public bool Cancel
    {
      get { return m_cancel; }
      set { m_cancel = value; }
    }
  }
}
