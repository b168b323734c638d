/*
 * Tracks a round of requests to clients keyed by GUID, each request covering named profiles.
 * SendToClients holds the pending client and profile pairs, and each recorded reply moves its pair
 * into ReceivedSettings (fetched profiles) or SetResults (save outcomes). PrepareSettingForSending
 * turns the received profiles into a new set of pending requests and returns them. The counts and
 * CalculateProgress measure progress against a wait that is started by setting TimeOut. Each
 * dictionary is locked on itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoltaNor.Common.Classes;

namespace SoltaNor.Common.SpbClient.Data
{
    public class SettingsManager
    {
        private readonly int progressBarMaxValue;
        private TimeSpan timeoutInterval;

        private DateTime startTime;
        private DateTime timeOut;

        public SettingsManager(TimeSpan timeoutInterval, int progressBarMaxValue)
        {
            this.timeoutInterval = timeoutInterval;
            this.progressBarMaxValue = progressBarMaxValue;

            this.startTime = DateTime.MinValue;
            this.timeOut = DateTime.MinValue;
            ReceivedSettings = new Dictionary<Guid, List<Profile>>();
            SendToClients = new Dictionary<Guid, List<string>>();
            SetResults = new Dictionary<Guid, Dictionary<string, SetSpbResult>>();
        }

        /// <summary>
        /// This changes only the interval: a deadline already set stays as it is, but
        /// CalculateProgress divides by the new interval at once.
        /// </summary>
        public TimeSpan SetTimeoutInterval
        {
            set { this.timeoutInterval = value; }
        }
        public Dictionary<Guid, List<Profile>> ReceivedSettings { get; private set; }

        public DateTime TimeOut
        {
            get { return this.timeOut; }
            set
            {
                // Setting the value marks the start of the wait and puts the deadline one interval
                // later, so 10:00:00 with a 30 s interval gives 10:00:30.
                this.startTime = value;
                this.timeOut = value.Add(this.timeoutInterval);
            }
        }
        public int NotRepliedClientsCount
        {
            get { return SendToClientsCount; }
        }
        public int RepliedClientsCount
        {
            get { return Count - NotRepliedClientsCount; }
        }
        public int Count
        {
            get
            {
                // Adds the GUID counts of all three dictionaries, each taken under its own lock; a
                // GUID with some profiles pending and others answered is counted once in each.
                int count = 0;
                lock (SendToClients)
                {
                    count += SendToClients.Count;
                }
                lock (ReceivedSettings)
                {
                    count += ReceivedSettings.Count;
                }
                lock (SetResults)
                {
                    count += SetResults.Count;
                }
                return count;
            }
        }

        public Dictionary<Guid, List<string>> RequestToClientsList
        {
            get
            {
                // Returns the internal dictionary itself, so changes made through it alter the
                // pending requests; returns null when nothing is pending.
                if (this.SendToClients != null && this.SendToClients.Count > 0)
                {
                    return this.SendToClients;
                }
                return null;
            }
        }

        public Dictionary<Guid, List<string>> ReceivedSettingsList
        {
            get
            {
                lock (ReceivedSettings)
                {
                    if (ReceivedSettings != null && ReceivedSettings.Count > 0)
                    {
                        // Builds a new map of profile names per GUID; the Profile objects
                        // themselves are not included.
                        return ReceivedSettings.ToDictionary(x => x.Key, x => x.Value.Select(y => y.Name).ToList());
                    }
                }
                return null;
            }
        }

        private Dictionary<Guid, List<string>> SendToClients { get; set; }

        private Dictionary<Guid, Dictionary<string, SetSpbResult>> SetResults { get; set; }

        private int SendToClientsCount
        {
            get
            {
                int count = 0;
                lock (SendToClients)
                {
                    count += SendToClients.Count;
                }
                return count;
            }
        }
        public static Profile DefaultScheduleSettings()
        {
            Profile scheduleSettings = new Profile();
            scheduleSettings.Scheduling = Data.Settings.SchedulingDefaultValue();
            scheduleSettings.HistoryScheduling = Data.Settings.HistorySchedulingDefaultValue();
            scheduleSettings.LimitBackupCount = Data.Settings.LimitBackupCountDefaultValue();
            scheduleSettings.LimitBackupSpace = Data.Settings.LimitBackupSpaceDefaultValue();
            scheduleSettings.EnableHistoryBackup = Data.Settings.EnableHistoryBackupDefaultValue();
            return scheduleSettings;
        }

        /// <summary>
        /// Очистка списков. Вызывается в некоторых случаях, когда заранее известно, что все клиенты недоступны, но мы об этом еще не знаем
        /// и нужны "чистые" списки для продолжения работы.
        /// </summary>
        public void ClearLists()
        {
            ClearListBeforeSetSettings();

            lock (ReceivedSettings)
            {
                ReceivedSettings.Clear();
            }
        }

        public Dictionary<Guid, List<string>> PrepareSettingForSending()
        {
            // Example: received {g1: [P1, P2]} becomes pending {g1: [P1, P2]}, ReceivedSettings
            // and SetResults end up empty, and the same name map is returned.
            ClearListBeforeSetSettings();
            Dictionary<Guid, List<string>> requestToClients;
            lock (ReceivedSettings)
            {
                // Copying and clearing under one lock means a profile added by AddReceivedSettings
                // cannot land between the two steps and be dropped unsent.
                requestToClients = ReceivedSettingsList;
                ReceivedSettings.Clear();
            }

            // ReceivedSettingsList returns null when nothing was received: there is nothing to send.
            if (requestToClients == null)
            {
                return null;
            }
            foreach (var guid in requestToClients.Keys)
            {
                foreach (var profileName in requestToClients[guid])
                {
                    AddRequestClient(guid, profileName);
                }
            }

            return requestToClients;
        }

        public void AddRequestClient(Guid guid, string profileName)
        {
            lock (SendToClients)
            {
                if (!SendToClients.ContainsKey(guid))
                {
                    SendToClients.Add(guid, new List<string>());
                }
                // A repeated name is stored again, and each reply then removes only one occurrence
                // of it.
                SendToClients[guid].Add(profileName);
            }
        }

        public bool AddReceivedSettings(Guid guid, Profile settings)
        {
            // The GUID is checked under the lock that removes it, so it cannot leave in between.
            lock (SendToClients)
            {
                // Only a pending GUID is accepted; a profile name that is not in its list is still
                // recorded.
                if (!SendToClients.ContainsKey(guid))
                {
                    return false;
                }
                if (SendToClients[guid].Contains(settings.Name))
                {
                    SendToClients[guid].Remove(settings.Name);
                }
                // When the last profile of a GUID is answered, the GUID leaves the pending list,
                // which lowers NotRepliedClientsCount.
                if (SendToClients[guid].Count == 0)
                {
                    SendToClients.Remove(guid);
                }
            }
            lock (ReceivedSettings)
            {
                if (!ReceivedSettings.ContainsKey(guid))
                {
                    ReceivedSettings.Add(guid, new List<Profile>());
                }
                ReceivedSettings[guid].Add(settings);
            }
            return true;
        }

        public bool AddSetSettingsResults(Guid guid, string profileName, SetSpbResult result)
        {
            // The GUID and name are checked under the lock that removes them.
            lock (SendToClients)
            {
                // Unlike AddReceivedSettings, both the GUID and the profile name must be pending.
                if (!SendToClients.ContainsKey(guid) || !SendToClients[guid].Contains(profileName))
                {
                    return false;
                }
                SendToClients[guid].Remove(profileName);
                if (SendToClients[guid].Count == 0)
                {
                    SendToClients.Remove(guid);
                }
            }
            lock (SetResults)
            {
                if (!SetResults.ContainsKey(guid))
                {
                    SetResults.Add(guid, new Dictionary<string, SetSpbResult>());
                }
                // Dictionary.Add throws if this GUID already has a result under the same name, as
                // happens after a name was requested twice.
                SetResults[guid].Add(profileName, result);
            }
            return true;
        }

        public SetSpbResult GetSetSettingsException()
        {
            lock (SetResults)
            {
                // Returns the first failed result found; Dictionary order is unspecified, so when
                // several saves failed any one of them may come back. Returns null when all saves
                // succeeded or none arrived.
                foreach (var guid in SetResults.Keys)
                {
                    foreach (var result in SetResults[guid])
                    {
                        if (!result.Value.SavedSuccessfully)
                        {
                            return result.Value;
                        }
                    }
                }
            }
            return null;
        }
        public int CalculateProgress()
        {
            // Example: Count 4 with 1 replied gives 100/4 = 25 by integer division; 15 s of a 30 s
            // interval gives 0.5; with a maximum of 100, (100 - 25) × 0.5 + 25 = 62.5, cast to 62.
            // Count must be non-zero, or the integer division throws.
            float percentCount = ((RepliedClientsCount * 100) / Count);
            double percentTime = (DateTime.Now - this.startTime).TotalSeconds / this.timeoutInterval.TotalSeconds;
            int progress = (int)((this.progressBarMaxValue - percentCount) * percentTime + percentCount);
            // Before TimeOut is set, startTime is MinValue, so the elapsed ratio is huge and the
            // result is capped at the maximum.
            if (progress > this.progressBarMaxValue)
            {
                progress = this.progressBarMaxValue;
            }
            return progress;
        }

        private void ClearListBeforeSetSettings()
        {
            // SetResults is locked inside the SendToClients lock, the only place two of these
            // locks are held together.
            lock (SendToClients)
            {
                SendToClients.Clear();
                lock (SetResults)
                {
                    SetResults.Clear();
                }
            }
        }
    }
}
