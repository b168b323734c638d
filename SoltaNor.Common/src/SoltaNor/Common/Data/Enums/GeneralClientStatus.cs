namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines the general client status
    /// </summary>
    public enum GeneralClientStatus
    {
        /// <summary>
        /// Members combine connectivity with backup outcome, plus two states that fall outside
        /// both.
        /// </summary>
        OnlineOk,
        OnlineBackupInPrg,
        OnlineIssues,
        OnlineBackupFailed,
        OfflineOk,
        OfflineIssues,
        OfflineBackupFailed,
        Unidentified,
        PendingStatus
    }
}
