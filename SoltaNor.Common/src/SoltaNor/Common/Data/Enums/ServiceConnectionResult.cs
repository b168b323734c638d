namespace SoltaNor.Common.Data.Enums
{  
    /// <summary>
    /// Defines the service connection status which we will return to the client
    /// when it will attempt to connect
    /// </summary>
    public enum ServiceConnectionResult
    {
        /// <summary>
        /// The values are fixed explicitly, so the numbers stay stable if members are reordered.
        /// </summary>
        Allowed = 0,
        TrialOver = 1,
        ExceededLicenses = 2,
        Error = 3,
    }
}
