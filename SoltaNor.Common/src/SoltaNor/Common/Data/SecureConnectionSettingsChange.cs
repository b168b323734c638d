/*
 * Wraps a new set of secure connection settings as a change request that can be serialized.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class SecureConnectionSettingsChange
    {
        public SecureConnectionSettingsChange(SecureConnectionSettings secureConnectionSettings)
        {
            NewSecureConnectionSettings = secureConnectionSettings;
        }

        [DataMember]
        public SecureConnectionSettings NewSecureConnectionSettings { get; private set; }
    }
}
