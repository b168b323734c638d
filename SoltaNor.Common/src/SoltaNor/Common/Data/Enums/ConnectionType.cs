using System.Runtime.Serialization;

namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines the connection type that will be used for notification emails
    /// </summary>
    [DataContract]
    public enum ConnectionType
    {
        /// <summary>
        /// DataContract serializes enums by member name, so renaming a member breaks existing
        /// clients.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        SSL
    }
}
