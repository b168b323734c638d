using System.Runtime.Serialization;

namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Specifies types of supported clients.
    /// </summary>
    [DataContract()]
    public enum SupportedClients
    {
        /// <summary>
        /// Members serialize by name through EnumMember. Adding a new one before Unknown shifts
        /// Unknown's numeric value.
        /// </summary>
        [EnumMember()]
        ValraTiaBackup,
        [EnumMember()]
        PSTMover,
        [EnumMember()]
        Unknown
    }
}
