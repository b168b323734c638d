/*
 * Holds activation options that can be serialized, and merges a partial update into a stored copy
 * according to which constructor built the update. Each constructor with parameters tags the
 * instance with a private save kind (online code, offline count or configuration flags). That tag
 * is serialized with the data, so it survives the trip to the receiving side. Merge reads the tag
 * on the incoming object to decide which fields to overwrite, which to add to and which to leave
 * alone. GetConfigurationSettings makes a copy tagged for that same configuration path.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class ActivationSettings 
    {
        /// <summary>
        /// Serialized with the public members so the receiver can still tell which kind of update
        /// it got; an instance made by the parameterless constructor keeps the default value Json.
        /// </summary>
        [DataMember]
        private SaveType saveType;

        public ActivationSettings()
        {
        }

        /// <summary>
        /// Builds an online update: merging it replaces the target's ActivationCode and
        /// OnlineActivateOnConnect and leaves the offline values alone.
        /// </summary>
        public ActivationSettings(string activationCode, bool activateOnConnect)
        {
            saveType = SaveType.Online;
            Enabled = true;
            ActivationType = Enums.ActivationType.Online;
            ActivationCode = activationCode;
            OnlineActivateOnConnect = activateOnConnect;
        }

        /// <summary>
        /// Builds an offline update whose count is added to the target's MaxActivationsCount rather
        /// than written over it.
        /// </summary>
        public ActivationSettings(int maxActivationsCount, bool activateOnConnect)
        {
            saveType = SaveType.Offline;
            Enabled = true;
            ActivationType = Enums.ActivationType.Offline;
            MaxActivationsCount = maxActivationsCount;
            OfflineActivateOnConnect = activateOnConnect;
        }
        
        /// <summary>
        /// Builds a configuration update that carries only the enabled state, the activation type
        /// and both activate-on-connect flags.
        /// </summary>
        public ActivationSettings(bool enabled, Enums.ActivationType activationType, bool onlineActivateOnConnect, bool offlineActivateOnConnect)
        {
            saveType = SaveType.Configuration;
            Enabled = enabled;
            ActivationType = activationType;
            OnlineActivateOnConnect = onlineActivateOnConnect;
            OfflineActivateOnConnect = offlineActivateOnConnect;
        }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public Enums.ActivationType ActivationType { get; set; }

        [DataMember]
        public string ActivationCode { get; set; }
        
        [DataMember]
        public bool OnlineActivateOnConnect { get; set; }

        [DataMember]
        public bool OfflineActivateOnConnect { get; set; }

        [DataMember]
        public int MaxActivationsCount { get; set; }

        [DataMember]
        public int PendingActivationsCount { get; set; }

        /// <summary>
        /// Enabled and ActivationType are copied for every save kind; a Json-tagged update copies
        /// nothing beyond them. PendingActivationsCount is never changed here, and a null argument
        /// throws NullReferenceException.
        /// </summary>
        public void Merge(ActivationSettings settings)
        {
            Enabled = settings.Enabled;
            ActivationType = settings.ActivationType;

            // Example for the offline branch: a target with MaxActivationsCount 5 merged with an
            // offline update of 3 ends at 8, and merging the same update again gives 11.
            if (settings.saveType == SaveType.Configuration)
            {
                OfflineActivateOnConnect = settings.OfflineActivateOnConnect;
                OnlineActivateOnConnect = settings.OnlineActivateOnConnect;
            }
            else if (settings.saveType == SaveType.Offline)
            {
                // when user tries to save offline activation code, he just increases the number allowed. 
                // So we should increase the number we have, not override it.
                MaxActivationsCount += settings.MaxActivationsCount;
                OfflineActivateOnConnect = settings.OfflineActivateOnConnect;
            }
            else if (settings.saveType == SaveType.Online)
            {
                ActivationCode = settings.ActivationCode;
                OnlineActivateOnConnect = settings.OnlineActivateOnConnect;
            }
        }

        /// <summary>
        /// Clone current settings with only configuration values
        /// </summary>
        /// <returns></returns>
        public ActivationSettings GetConfigurationSettings()
        {
            // The copy drops ActivationCode and both counts, and its Configuration tag makes Merge
            // take only the flags and the two shared values from it.
            return new ActivationSettings(Enabled, ActivationType, OnlineActivateOnConnect, OfflineActivateOnConnect);
        }

        private enum SaveType
        {
            Json = 0,
            Configuration = 1,
            Offline = 2,
            Online = 3
        }
    }
}
