namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines the exact cached item for WPF GUI 
    /// </summary>
    public enum GuiSettingsItem
    {
        /// <summary>
        /// Each member selects one cached block of GUI state.
        /// </summary>
        Connections,
        CachedData,
        Notifications,
        Smtp, 
        BindClients
    }
}
