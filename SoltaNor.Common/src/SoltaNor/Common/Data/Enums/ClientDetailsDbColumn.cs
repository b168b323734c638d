/*
 * Lists client detail column identifiers as a plain enum. Id is zero, and each later member's
 * value follows declaration order.
 */
using System;

namespace SoltaNor.Common.Data.Enums {
    public enum ClientDetailsDbColumn {
        Id,
        Guid,
        Status,
        Name,
        NextScheduledBackupTime,
        LastSuccessfulBackupTime,
        LastBackupStartTime,
        BackupLocation,
        BackupSize,
        BackupedFilesCount,
        StatusImage,
        BackupSizeAsText,
        GeneralClientStatus,
        Selected
    }
}
