/*
 * The server's reply to an admin connect attempt: the admin ID, the outcome, and whether the
 * connection needs a password.
 */
using SoltaNor.Common.Data;
using System;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class SecureConnectionResponse
    {
        /// <summary>
        /// All values are fixed at construction; the setters are private, so only deserialization
        /// can fill them in otherwise.
        /// </summary>
        public SecureConnectionResponse(Guid adminId, Enums.AdminConnectionResult connectionResult, bool hasPass)
        {
            AdminID = adminId;
            ConnectionResult = connectionResult;
            IsConnectionPasswordProtected = hasPass;
        }

        [DataMember]
        public Guid AdminID { get; private set; }

        [DataMember]
        public bool IsConnectionPasswordProtected { get; private set; }

        [DataMember]
        public Enums.AdminConnectionResult ConnectionResult { get; private set; }
    }
}
