/*
 * Tests the service data classes: how SPBMonitorData and ActivationSettings merge incoming values,
 * how monitor data is saved as XML and how a trial ends. They also check which fields survive a
 * DataContractSerializer round trip, done by SendOverWcf in memory to imitate a WCF hop. Further
 * tests check case-insensitive ProfileItem equality and the line format FTLogFake writes to trace
 * listeners.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SoltaNor.Common.Classes;
using SoltaNor.Common.Data;
using SoltaNor.Common.Data.Enums;
using SoltaNor.Common.SpbClient.Data;
using Xunit;

namespace Tests
{
    public class ServiceDataTests
    {
        /// <summary>
        /// Serializes with DataContractSerializer, as WCF does by default, and reads the value
        /// back, so only data-contract members come through.
        /// </summary>
        private static T SendOverWcf<T>(T value)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, value);
            // Rewinding is needed; without it, ReadObject would start at the end of the written
            // data.
            stream.Position = 0;
            return (T)serializer.ReadObject(stream);
        }

        [Fact]
        public void MergesMonitorDataAndSavesItAsXml()
        {
            SPBMonitorData stored = new SPBMonitorData { ClientActivated = true, NoEventReport = true, InstanceName = "old" };
            SPBMonitorData reported = new SPBMonitorData
            {
                Client = new MonitoringClient { ClientId = Guid.NewGuid(), ClientType = SupportedClients.ValraTiaBackup },
                ClientStatus = ClientStatus.BackupInProgress,
                InstanceName = "PC-01",
                BackupStorageUsed = 3 * 1024 * 1024,
                PSTFilesBackedUp = 4
            };

            // Values from reported replace the stored ones, while ClientActivated and
            // NoEventReport, not set in reported, stay true.
            stored.Merge((SoltaNor.Common.Interfaces.IMonitorData)reported);

            Assert.Equal(reported.Client, stored.Client);
            Assert.Equal("PC-01", stored.InstanceName);
            Assert.Equal(4, stored.PSTFilesBackedUp);
            // The asserts treat BackupStorageUsed as kilobytes: 3,145,728 / 1024 is 3072 MB, and
            // dividing by 1024 again gives 3 GB.
            Assert.Equal(3, stored.BackupStorageUsedGB());
            Assert.Equal(3 * 1024, stored.BackupStorageUsedMB());
            Assert.True(stored.ClientActivated);
            Assert.True(stored.NoEventReport);

            // The folder does not exist yet, so SaveToXml has to create it for the read below to
            // succeed.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "monitor.xml");
            stored.SaveToXml(path);
            SPBMonitorData read;
            using (FileStream stream = File.OpenRead(path))
            {
                read = (SPBMonitorData)new XmlSerializer(typeof(SPBMonitorData)).Deserialize(stream);
            }
            Directory.Delete(Path.GetDirectoryName(path), true);
            Assert.Equal("PC-01", read.InstanceName);
            Assert.Equal(ClientStatus.BackupInProgress, read.ClientStatus);
            Assert.True(read.NoEventReport);

            // Merging a NotActivated status clears ClientActivated.
            stored.Merge(new SPBMonitorData { ClientStatus = ClientStatus.NotActivated });
            Assert.False(stored.ClientActivated);
            // Merge accepts the interface but needs an SPBMonitorData; any other implementation
            // fails the cast.
            Assert.Throws<InvalidCastException>(() => stored.Merge(new OtherMonitorData()));
        }

        [Fact]
        public void MergesActivationSettingsByKindOfSave()
        {
            ActivationSettings current = new ActivationSettings { ActivationCode = "OLD", MaxActivationsCount = 5 };

            // The (code, flag) constructor makes an online save: the code and online flag are
            // taken, the type becomes Online and the count stays 5.
            current.Merge(new ActivationSettings("NEW", true));
            Assert.Equal("NEW", current.ActivationCode);
            Assert.True(current.OnlineActivateOnConnect);
            Assert.Equal(ActivationType.Online, current.ActivationType);
            Assert.Equal(5, current.MaxActivationsCount);

            // The (count, flag) constructor makes an offline save that adds its count, 5 + 3 = 8,
            // and sets the offline flag and type while keeping the code. This holds after a
            // serializer round trip, so the kind of save travels with the data.
            current.Merge(SendOverWcf(new ActivationSettings(3, true)));
            Assert.Equal(8, current.MaxActivationsCount);
            Assert.True(current.OfflineActivateOnConnect);
            Assert.Equal(ActivationType.Offline, current.ActivationType);
            Assert.Equal("NEW", current.ActivationCode);

            // The four-argument constructor sets Enabled and both connect flags, and the count
            // stays at 8.
            current.Merge(new ActivationSettings(false, ActivationType.Online, false, false));
            Assert.False(current.Enabled);
            Assert.False(current.OnlineActivateOnConnect);
            Assert.False(current.OfflineActivateOnConnect);
            Assert.Equal(8, current.MaxActivationsCount);

            // With the default constructor only Enabled and ActivationType are taken; the code X,
            // the count 1 and the online flag true are ignored.
            current.Merge(new ActivationSettings { Enabled = true, ActivationType = ActivationType.Offline, ActivationCode = "X", MaxActivationsCount = 1, OnlineActivateOnConnect = true });
            Assert.True(current.Enabled);
            Assert.Equal(ActivationType.Offline, current.ActivationType);
            Assert.Equal("NEW", current.ActivationCode);
            Assert.Equal(8, current.MaxActivationsCount);
            Assert.False(current.OnlineActivateOnConnect);

            ActivationSettings target = new ActivationSettings { MaxActivationsCount = 2 };
            // Merging the copy from GetConfigurationSettings takes the offline flag but leaves the
            // count at 2 instead of adding 7.
            target.Merge(new ActivationSettings(7, true).GetConfigurationSettings());
            Assert.Equal(2, target.MaxActivationsCount);
            Assert.True(target.OfflineActivateOnConnect);
        }

        [Fact]
        public void EndsTrial()
        {
            DateTime expiration = new DateTime(2026, 1, 31);
            ServiceModeData mode = new ServiceModeData(ServiceMode.Trial, expiration, 3, "PC-01");

            // Only Mode changes; the expiration date and the license count are kept.
            mode.SetTrialIsOver();

            Assert.Equal(ServiceMode.TrialOver, mode.Mode);
            Assert.Equal(expiration, mode.ExpirationDate);
            Assert.Equal(3, mode.ActivatedLicensesCount);
        }

        [Fact]
        public void DataContractsTravelOverWcfSerializer()
        {
            SecureConnectionSettings secure = SendOverWcf(new SecureConnectionSettings("enc", PasswordRequestType.OnEveryConnection, ChangePasswordRule.OnlyCreatorCanChange));
            Assert.Equal("enc", secure.EncPassword);
            Assert.Equal(PasswordRequestType.OnEveryConnection, secure.PasswordRequestType);
            Assert.Equal(ChangePasswordRule.OnlyCreatorCanChange, secure.ChangePasswordRule);

            Guid trusted = Guid.NewGuid();
            // The trusted Guid survives the trip; the one-argument constructor leaves it as
            // Guid.Empty.
            Assert.Equal(trusted, SendOverWcf(new AllowConnectionResult(ServiceConnectionResult.Allowed, trusted)).TrustedGuid);
            AllowConnectionResult refused = SendOverWcf(new AllowConnectionResult(ServiceConnectionResult.TrialOver));
            Assert.Equal(ServiceConnectionResult.TrialOver, refused.Access);
            Assert.Equal(Guid.Empty, refused.TrustedGuid);

            ServiceSettings service = SendOverWcf(new ServiceSettings(true, false, 4, "REQ"));
            Assert.True(service.ActivationPerMachine);
            Assert.Equal(4, service.MaxDeactivationsCount);
            Assert.Equal("REQ", service.RequestCode);

            // The asserts expect ActivatedForMachine to come back null and
            // PendingConnectionValidations to come back 0, so neither travels through the
            // serializer.
            ServiceModeData mode = SendOverWcf(new ServiceModeData(ServiceMode.Activated, new DateTime(2027, 1, 1), 2, "PC-01") { PendingConnectionValidations = 3 });
            Assert.Equal(ServiceMode.Activated, mode.Mode);
            Assert.Equal(2, mode.ActivatedLicensesCount);
            Assert.Null(mode.ActivatedForMachine);
            Assert.Equal(0, mode.PendingConnectionValidations);

            // The fourth argument, 4, comes back as OfflineUsedActivations.
            AdminServiceSettings admin = SendOverWcf(new AdminServiceSettings(new ActivationSettings("CODE", true), new EmailSettings(), 10, 4, true));
            Assert.Equal("CODE", admin.ActivationSettings.ActivationCode);
            Assert.NotNull(admin.EmailSettings);
            Assert.Equal(4, admin.OfflineUsedActivations);

            // Both row lists come back, with DeletedRows empty rather than null.
            DbTable table = new DbTable(DbTableName.ReportsData);
            table.UpdatedRows.Add(new DbRow());
            table = SendOverWcf(table);
            Assert.Equal(DbTableName.ReportsData, table.Name);
            Assert.Single(table.UpdatedRows);
            Assert.Empty(table.DeletedRows);
        }

        [Fact]
        public void ProfileItemsCompareByClientAndNameIgnoringCase()
        {
            MonitoringClient client = new MonitoringClient { ClientId = Guid.NewGuid(), ClientType = SupportedClients.PSTMover };
            // The item has made a round trip, yet it still equals items built directly.
            ProfileItem item = SendOverWcf(new ProfileItem { Client = client, ProfileName = "Work" });

            Assert.Equal(client, item.Client);
            // Equality needs the same client and a profile name that matches ignoring case.
            Assert.True(item.Equals(new ProfileItem { Client = client, ProfileName = "WORK" }));
            Assert.False(item.Equals(new ProfileItem { Client = client, ProfileName = "Home" }));
            Assert.False(item.Equals(new ProfileItem { Client = new MonitoringClient { ClientId = Guid.NewGuid() }, ProfileName = "Work" }));
            // ToString writes the client id and then the profile name, in exactly this format.
            Assert.Equal("ClientId: " + client.ClientId + " - ProfileName: Work", item.ToString());
        }

        [Fact]
        public void LogsErrorLineToTraceListeners()
        {
            // One listener is unnamed and one is named DefaultListener, because the asserts expect
            // different line forms from each.
            StringWriter all = new StringWriter();
            StringWriter named = new StringWriter();
            TextWriterTraceListener allListener = new TextWriterTraceListener(all);
            TextWriterTraceListener namedListener = new TextWriterTraceListener(named, "DefaultListener");
            Trace.Listeners.Add(allListener);
            Trace.Listeners.Add(namedListener);
            try
            {
                // Both calls must return without throwing; the bad time string is logged, not
                // raised.
                FTLogFake.Error("disk full");
                new time { Time = "bad" }.GetTime();
            }
            finally
            {
                // Trace.Listeners is shared by the whole process, so both listeners are removed
                // even when a call throws.
                Trace.Listeners.Remove(allListener);
                Trace.Listeners.Remove(namedListener);
            }

            // The line holds the level, a timestamp, a number, Tests and the message, then the
            // calling Class.Method.
            Assert.Matches(@"Debug: Error: \d{4}-\d\d-\d\d \d\d:\d\d:\d\d: [\d.]+: Tests disk full Method: ServiceDataTests.LogsErrorLineToTraceListeners", all.ToString());
            Assert.Contains("Failed to parse time bad.", all.ToString());
            Assert.Contains("Method: time.GetTime", all.ToString());
            // In the DefaultListener output, some line must begin with Error: and carry the
            // message and method.
            Assert.Matches("(?m)^Error: .* disk full Method: ", named.ToString());
        }

        /// <summary>
        /// A second IMonitorData implementation, used only to make Merge fail its cast.
        /// </summary>
        private class OtherMonitorData : SoltaNor.Common.Interfaces.IMonitorData
        {
            public ClientStatus ClientStatus { get; set; }
            public string InstanceName { get; set; }
            public DateTime NextScheduledBackup { get; set; }
            public DateTime LastBackupStart { get; set; }
            public DateTime LastSuccessfulBackup { get; set; }
            public string BackupLocation { get; set; }
            public long BackupStorageUsed { get; set; }
            public int PSTFilesBackedUp { get; set; }
        }
    }
}
