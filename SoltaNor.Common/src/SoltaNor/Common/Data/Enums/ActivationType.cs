using System.Runtime.Serialization;

namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Specifies how the service activates its clients.
    /// </summary>
    [DataContract()]
    public enum ActivationType
    {
        [EnumMember()]
        Online,
        [EnumMember()]
        Offline
    }
}
