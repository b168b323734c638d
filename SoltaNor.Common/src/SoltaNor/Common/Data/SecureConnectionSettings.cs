/*
 * Carries a password in the form the caller gives it, together with rules for when a password is
 * asked for and when it must change, as a read-only serializable contract.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class SecureConnectionSettings : ISecureConnectionSettings
    {
        /// <summary>
        /// The password string is stored as passed in; no encryption or check happens in this
        /// class.
        /// </summary>
        public SecureConnectionSettings(string ecryptedPassword, Enums.PasswordRequestType passwordRequest, Enums.ChangePasswordRule changePasswordRule)
        {
            EncPassword = ecryptedPassword;
            PasswordRequestType = passwordRequest;
            ChangePasswordRule = changePasswordRule;
        }

        [DataMember]
        public string EncPassword { get; private set; }

        [DataMember]
        public Enums.PasswordRequestType PasswordRequestType { get; private set; }

        [DataMember]
        public Enums.ChangePasswordRule ChangePasswordRule { get; private set; }
    }
}
