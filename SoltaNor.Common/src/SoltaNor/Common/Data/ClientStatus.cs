/*
 * Declares the client states passed through data contracts. Every member carries EnumMember, so
 * DataContractSerializer writes each value by its name rather than by its number.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data {
    [DataContract]
    public enum ClientStatus {
        [EnumMember]
        OK,

        [EnumMember]
        None,

        [EnumMember]
        Offline,

        [EnumMember]
        NotActivated,

        [EnumMember]
        DestinationPathNotSet,

        [EnumMember]
        NoBackupableStores,

        [EnumMember]
        DestinationPathNotAvailable,

        [EnumMember]
        BackupNoFiles,

        [EnumMember]
        SourceNotAvailable,

        [EnumMember]
        BackupFailed,

        [EnumMember]
        BackupFailedToStart,

        [EnumMember]
        BackupStopped,

        [EnumMember]
        BackupInProgress,

        [EnumMember]
        AddedManually,

        [EnumMember]
        Unidentified,

        [EnumMember]
        BackupSkippedOnSuspend,

        [EnumMember]
        BackupInProgressSlowConnection,

        [EnumMember]
        BackupFailedToStartSlowConnection,

        [EnumMember]
        BackupFinishedSlowConnection
    }
}
