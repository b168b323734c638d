/*
 * Identifies a profile by its client and profile name, with value equality and a readable text
 * form for logs.
 */
using System;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    [KnownType(typeof(ProfileItem))]
    public class ProfileItem : IEquatable<ProfileItem>
    {
        [DataMember]
        public MonitoringClient Client { get; set; }
        [DataMember]
        public string ProfileName { get; set; }

        /// <summary>
        /// Client IDs must match exactly, while names match ignoring case under the invariant
        /// culture. A null other, client or name throws NullReferenceException.
        /// </summary>
        public bool Equals(ProfileItem other)
        {
            return this.Client.ClientId.Equals(other.Client.ClientId) 
                && this.ProfileName.Equals(other.ProfileName, StringComparison.InvariantCultureIgnoreCase);

        }

        /// <summary>
        /// Example output: "ClientId: 7 - ProfileName: Daily".
        /// </summary>
        public override string ToString()
        {
            return string.Format("ClientId: {0} - ProfileName: {1}", this.Client.ClientId, this.ProfileName);
        }
    }
}
