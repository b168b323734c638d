/*
 * Data contract types for password-protected connection settings, monitored client identity and
 * request processing status.
 */
using System;
using System.Runtime.Serialization;
using SoltaNor.Common.Data.Enums;

namespace SoltaNor.Common.Data
{
    public interface ISecureConnectionSettings
    {
        [DataMember()]
        string EncPassword { get; }
        [DataMember()]
        PasswordRequestType PasswordRequestType { get; }
        [DataMember()]
        ChangePasswordRule ChangePasswordRule { get; }
    }

    /// <summary>
    /// Because this is a struct, assigning it copies both fields. A default instance holds
    /// ValraTiaBackup, the enum's zero member, and an empty Guid.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public struct MonitoringClient
    {
        [DataMember()]
        public SupportedClients ClientType;
        [DataMember()]
        public Guid ClientId;
        
    }

    [DataContract()]
    public enum ProcessRequestStatus
    {
        [EnumMember()]
        ClientConfig,
        [EnumMember()]
        NoConnectionTest,
        [EnumMember()]
        ConnectionTest
    }
}
