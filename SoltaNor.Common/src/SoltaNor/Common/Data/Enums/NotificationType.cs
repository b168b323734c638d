namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines the notification type
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Nothing marks these members for serialization.
        /// </summary>
        DeviceIssue,
        ExceededLicense,
        TrialOver
    }
}
