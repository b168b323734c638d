/*
 * Bundles, for the admin panel, the current activation and email settings with the offline
 * activation totals and a flag saying whether online activation is set up, as one serializable
 * reply.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    /// <summary>
    /// Represent settings used in admin panel
    /// </summary>
    [DataContract]
    public class AdminServiceSettings
    {
        /// <summary>
        /// Stores the given references as they are; nothing is checked, so null settings pass
        /// straight through to the caller.
        /// </summary>
        public AdminServiceSettings(ActivationSettings activationSettings, EmailSettings emailSettings, int offlineTotalActivations, int offlineUsedActivations, bool onlineActivationConfigured)
        {
            this.ActivationSettings = activationSettings;
            this.EmailSettings = emailSettings;
            this.OfflineTotalActivations = offlineTotalActivations;
            this.OfflineUsedActivations = offlineUsedActivations;
            this.OnlineActivationConfigured = onlineActivationConfigured;
        }

        [DataMember]
        public ActivationSettings ActivationSettings { get; set; }

        [DataMember]
        public EmailSettings EmailSettings { get; set; }

        [DataMember]
        public int OfflineTotalActivations { get; set; }

        [DataMember]
        public int OfflineUsedActivations { get; set; }

        [DataMember]
        public bool OnlineActivationConfigured { get; set; }
    }
}
