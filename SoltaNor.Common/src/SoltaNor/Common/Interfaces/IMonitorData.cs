/*
 * Declares the general state of one monitored instance: its status, name, backup schedule and
 * timestamps, backup location, storage used and PST file count, all marked as data contract
 * members.
 */
using System;
using SoltaNor.Common.Data.Enums;
using SoltaNor.Common.Data;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Interfaces
{
    /// <summary>
    /// Defines general instance data properties
    /// </summary>
    public interface IMonitorData
    {
        [DataMember] ClientStatus ClientStatus { get; set; }
        [DataMember] String InstanceName { get; set; }
        [DataMember] DateTime NextScheduledBackup { get; set; }
        [DataMember] DateTime LastBackupStart { get; set; }
        [DataMember] DateTime LastSuccessfulBackup { get; set; }
        [DataMember] String BackupLocation { get; set; }
        [DataMember] Int64 BackupStorageUsed { get; set; }
        [DataMember] Int32 PSTFilesBackedUp { get; set; }
    }
}
