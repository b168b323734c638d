/*
 * Carries the answer to a connection request: an access result and, when one was issued, a GUID
 * for the connection.
 */
using System;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class AllowConnectionResult
    {
        /// <summary>
        /// Without a GUID, TrustedGuid is set to Guid.Empty, which is how a reply with no issued
        /// GUID can be told apart.
        /// </summary>
        public AllowConnectionResult(SoltaNor.Common.Data.Enums.ServiceConnectionResult connectionAccess)
        {
            this.Access = connectionAccess;
            this.TrustedGuid = Guid.Empty;
        }

        public AllowConnectionResult(SoltaNor.Common.Data.Enums.ServiceConnectionResult connectionAccess, Guid connectionGuid)
        {
            this.Access = connectionAccess;
            this.TrustedGuid = connectionGuid;
        }

        [DataMember]
        public Guid TrustedGuid { get; set; }

        [DataMember]
        public SoltaNor.Common.Data.Enums.ServiceConnectionResult Access { get; set; }
    }
}
