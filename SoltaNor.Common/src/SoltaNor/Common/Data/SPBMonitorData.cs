/*
 * Holds one client agent's monitoring snapshot: status, installation, profile and backup figures.
 * Data contract attributes mark what is sent, and SaveToXml writes the object with XmlSerializer.
 * The two Merge overloads overwrite this instance with another snapshot. ClientActivated and
 * NoEventReport are not copied.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using SoltaNor.Common.Data.Enums;
using SoltaNor.Common.Interfaces;

namespace SoltaNor.Common.Data
{
    [DataContract()]
    public class SPBMonitorData : IMonitorData
    {
        #region Properties

        #region Common

        [DataMember()]
        public ClientStatus ClientStatus { get; set; }

        #endregion //Common

        #region Client Agent

        [DataMember()]
        public Guid ActivationGuid { get; set; }
        [DataMember()]
        public MonitoringClient Client { get; set; }
        [DataMember()]
        public string InstallationId { get; set; }
        [DataMember()]
        public string InstallationVersion { get; set; }
        [DataMember()]
        public bool UseMonitoringServiceActivation { get; set; }
        [DataMember()]
        public string InstanceName { get; set; }
        [DataMember()]
        public string ProfileName { get; set; }
        [DataMember()]
        public bool ProfileDisabled { get; set; }
        [DataMember()]
        public bool ClientActivated { get; set; }
        [DataMember()]
        public DateTime NextScheduledBackup { get; set; }
        [DataMember()]
        public DateTime LastBackupStart { get; set; }
        [DataMember()]
        public DateTime LastSuccessfulBackup { get; set; }
        [DataMember()]
        public string BackupLocation { get; set; }
        [DataMember()]
        public long BackupStorageUsed { get; set; }

        /// <summary>
        /// Gets Backup Storage in MBytes
        /// </summary>
        public long BackupStorageUsedMB()
        {
            // Integer division truncates, so 1536 gives 1.
            return BackupStorageUsed / 1024;
        }

        /// <summary>
        /// Gets Backup Storage in GBytes
        /// </summary>
        public long BackupStorageUsedGB()
        {
            // Divides by 1,048,576 with truncation, so 3,000,000 gives 2.
            return BackupStorageUsed / (1024 * 1024);
        }

        [DataMember()]
        public int PSTFilesBackedUp { get; set; }

        [DataMember()]
        public bool NoEventReport { get; set; }

        #endregion //Client Agent

        #endregion //Properties

        public void Merge(IMonitorData data)
        {
            // The cast binds this call to the typed overload rather than to itself. Data that is
            // not an SPBMonitorData throws InvalidCastException here.
            Merge((SPBMonitorData)data);
        }

        public void SaveToXml(String filePath)
        {
            // A bare file name gives an empty directory, which means the current directory, so
            // nothing is created. CreateDirectory also builds missing parent folders.
            var dir = Path.GetDirectoryName(filePath);
            if (!String.IsNullOrEmpty(dir))
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

            // GetType uses the runtime type, so a subclass writes its own public properties too.
            var xs = new XmlSerializer(GetType());

            // FileMode.Create truncates any existing file.
            using (var writer = new FileStream(filePath, FileMode.Create))
            {
                xs.Serialize(writer, this);
            }
        }

        public void Merge(SPBMonitorData data)
        {
            Client = data.Client;
            ActivationGuid = data.ActivationGuid;
            BackupLocation = data.BackupLocation;
            BackupStorageUsed = data.BackupStorageUsed;
            ClientStatus = data.ClientStatus;
            InstallationId = data.InstallationId;
            InstallationVersion = data.InstallationVersion;
            InstanceName = data.InstanceName;
            LastBackupStart = data.LastBackupStart;
            LastSuccessfulBackup = data.LastSuccessfulBackup;
            NextScheduledBackup = data.NextScheduledBackup;
            PSTFilesBackedUp = data.PSTFilesBackedUp;
            ProfileDisabled = data.ProfileDisabled;
            ProfileName = data.ProfileName;
            UseMonitoringServiceActivation = data.UseMonitoringServiceActivation;
            // ClientStatus was just copied from data, so the incoming status decides this. Any
            // other status leaves ClientActivated unchanged.
            if (ClientStatus == ClientStatus.NotActivated)
            {
                ClientActivated = false;
            }
        }
    }
}
