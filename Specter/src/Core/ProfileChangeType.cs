namespace Specter.Core
{
    /// <summary>
    /// Tells handlers which part of a profile is changing or has changed.
    /// </summary>
    public enum ProfileChangeType
    {
        /// <summary>
        /// Profile Name
        /// </summary>
        Name,
        /// <summary>
        /// Profile IsReadOnly flag value
        /// </summary>
        ReadOnly,
        /// <summary>
        /// ProfileEntry - Name/Value pair. (new, modified, or equal)
        /// </summary>
        SetValue,
        /// <summary>
        /// ProfileEntry - removed
        /// </summary>
        RemoveEntry,
        /// <summary>
        /// ProfileSection - removed
        /// </summary>
        RemoveSection,
        /// <summary>
        /// Other - no details available. Use with great care :)
        /// </summary>
        Other
    }


    /// <summary>
    /// Called whenever there's a chance that a Profile is going to change.
    /// </summary>
    public delegate void ProfileChangingHandler(object sender, ProfileChangingArgs e);

    /// <summary>
    /// Called whenever profile has changed.
    /// </summary>
    public delegate void ProfileChangedHandler(object sender, ProfileChangedArgs e);
}
