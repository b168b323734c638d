namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines possible columns to order by when selecting items from Client History table
    /// </summary>
    public enum ClientHistoryDbColumn
    {
        /// <summary>
        /// Members pair with the report fields. BackupSize and BackupSizeAsText are separate
        /// ordering choices.
        /// </summary>
        ReportTime,
        BackupStatus,
        BackupSize,
        BackupSizeAsText,
        FilesTotal,
        NewItems,
        ModifiedItems,
        DeletedItems,
        Duration
    }
}
