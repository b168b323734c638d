/*
 * Holds the monitored state of one client profile (activation, installation, schedule and transfer
 * times, file locations) for the monitoring interface. SaveToXml writes the object to a file with
 * the XML serializer and creates the target folder first if needed. Merge overwrites this object's
 * values with those of another instance but treats the activated flag specially.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class MoverMonitorData : Interfaces.IMonitorData
    {
        [DataMember]
        public MonitoringClient Client { get; set; }

        [DataMember]
        public bool ClientActivated { get; set; }

        [DataMember]
        public ClientStatus ClientStatus { get; set; }

        [DataMember]
        public string InstallationId { get; set; }

        [DataMember]
        public string InstallationVersion { get; set; }

        [DataMember]
        public string InstanceName { get; set; }

        [DataMember]
        public bool UseMonitoringServiceActivation { get; set; }

        [DataMember]
        public Guid ActivationGuid { get; set; }

        [DataMember]
        public string ProfileName { get; set; }

        [DataMember]
        public bool ProfileDisabled { get; set; }

        [DataMember]
        public DateTime NextScheduledTransfer { get; set; }

        [DataMember]
        public DateTime LastTransferStart { get; set; }

        [DataMember]
        public DateTime LastSuccessfulTransfer { get; set; }

        [DataMember]
        public string DestinationFileLocation { get; set; }

        [DataMember]
        public List<string> SourceFiles { get; set; }

        [DataMember]
        public bool MigartionCompleted { get; set; }

        /// <summary>
        /// Only a non-empty directory part is created, so a bare file name is written to the
        /// current directory without a folder check.
        /// </summary>
        public void SaveToXml(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!String.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The serializer is built for the runtime type, so a derived instance is written with
            // its own members.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(GetType());
            // FileMode.Create replaces any existing file, so the earlier content is truncated
            // rather than appended to.
            FileStream fs = new FileStream(filePath, FileMode.Create);
            serializer.Serialize(fs, this);
            fs.Close();
        }

        /// <summary>
        /// Casts to MoverMonitorData, so any other IMonitorData implementation throws
        /// InvalidCastException.
        /// </summary>
        public void Merge(Interfaces.IMonitorData data)
        {
            Merge((MoverMonitorData)data);
        }

        /// <summary>
        /// Copies every member except ClientActivated. SourceFiles is assigned by reference, so
        /// both objects then share one list.
        /// </summary>
        public void Merge(MoverMonitorData data)
        {
            this.Client = data.Client;
            this.ActivationGuid = data.ActivationGuid;
            this.DestinationFileLocation = data.DestinationFileLocation;
            this.ClientStatus = data.ClientStatus;
            this.InstallationId = data.InstallationId;
            this.InstallationVersion = data.InstallationVersion;
            this.InstanceName = data.InstanceName;
            this.LastTransferStart = data.LastTransferStart;
            this.LastSuccessfulTransfer = data.LastSuccessfulTransfer;
            this.NextScheduledTransfer = data.NextScheduledTransfer;
            this.SourceFiles = data.SourceFiles;
            this.ProfileDisabled = data.ProfileDisabled;
            this.ProfileName = data.ProfileName;
            this.UseMonitoringServiceActivation = data.UseMonitoringServiceActivation;
            
            this.MigartionCompleted = data.MigartionCompleted;

            // ClientActivated is only ever cleared here, never set to true: a NotActivated status
            // forces it off, and any other status keeps the current value.
            if (this.ClientStatus == ClientStatus.NotActivated)
            {
                ClientActivated = false;
            }
        }

    }
}
