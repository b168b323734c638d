/*
 * Activation and deactivation settings that only the constructor assigns from code. The private
 * setters still let data contract serialization fill each member when an instance is read back.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Classes
{
    [DataContract()]
    public class ServiceSettings
    {
        public ServiceSettings(bool activationPerMachine, bool allowDeactivation, int maxDeactivationsCount, string requestCode)
        {
            ActivationPerMachine = activationPerMachine;
            AllowDeactivation = allowDeactivation;
            MaxDeactivationsCount = maxDeactivationsCount;
            RequestCode = requestCode;
        }
        [DataMember()]
        public bool ActivationPerMachine { get; private set; }
        [DataMember()]
        public bool AllowDeactivation { get; private set; }
        [DataMember()]
        public int MaxDeactivationsCount { get; private set; }
        [DataMember()]
        public string RequestCode { get; private set; }
    }
}
