namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines the service mode we are currently running in
    /// </summary>
    public enum ServiceMode
    {
        /// <summary>
        /// Trial and activation each have their own ended state.
        /// </summary>
        Trial,
        TrialOver,
        Activated,
        ActivateExpired,
        LicenseError
    }
}
