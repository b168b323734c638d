/*
 * Tests the XML settings model as XmlSerializer reads and writes it. One sample document is read,
 * written and read again to check that values survive both directions. An empty list is written as
 * "*" and read back empty, and an empty or untyped list element must not swallow the element after
 * it. Other tests pin the scheduling fallbacks, the day-flag text, time parsing, the default
 * profile, the merge and equality rules that depend on BackupType, Connection equality and
 * cloning, and profile name cleaning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SoltaNor.Common.SpbClient.Data;
using SoltaNor.Common.SpbClient.Data.Enums;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The sample uses the attributes the model reads: type, selected and enabled. It has a
        /// Profile nested in Settings whose PSTToBackup holds the "*" empty-list marker.
        /// </summary>
        private const string SettingsXml = @"<Settings>
  <DestinationPath>D:\Backup</DestinationPath>
  <PSTToBackup><PST>C:\Mail\a.pst</PST><PST>C:\Mail\b.pst</PST></PSTToBackup>
  <FolderToBackup><Folder>Inbox</Folder></FolderToBackup>
  <SourcePathIgnoreFolder type=""Manual""><FolderPath>C:\Skip</FolderPath></SourcePathIgnoreFolder>
  <BackupType>Automatic</BackupType>
  <Scheduling type=""Weekly""><Every>2</Every><Time selected=""true"">0830</Time><Days>Mon, Fri</Days></Scheduling>
  <WebClientSettings><RetryCountOnFail>3</RetryCountOnFail></WebClientSettings>
  <Connection type=""IPRange""><IPRange>10.0.0.1-10.0.0.9</IPRange><RetryTimes>3</RetryTimes></Connection>
  <Profile Name=""Work"" Disabled=""true"">
    <PSTToBackup>*</PSTToBackup>
    <BackupType>Manual</BackupType>
    <LimitBackupCount enabled=""true"">5</LimitBackupCount>
  </Profile>
  <LimitBackupSpace enabled=""false"">30</LimitBackupSpace>
</Settings>";

        /// <summary>
        /// Read and Write share one serializer for the Settings root type.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Settings));

        private static Settings Read(string xml)
        {
            return (Settings)Serializer.Deserialize(new StringReader(xml));
        }

        private static string Write(Settings settings)
        {
            StringWriter writer = new StringWriter();
            Serializer.Serialize(writer, settings);
            return writer.ToString();
        }

        [Fact]
        public void ReadsAndWritesSettingsXml()
        {
            // Reading, writing and reading again means any value dropped when writing also fails
            // the assertions below.
            Settings settings = Read(Write(Read(SettingsXml)));

            Assert.Equal(@"D:\Backup", settings.DestinationPath);
            Assert.Equal(new[] { @"C:\Mail\a.pst", @"C:\Mail\b.pst" }, settings.PSTToBackup.PSTs);
            Assert.Equal(new[] { "Inbox" }, settings.FolderToBackup.FoldersToBackup);
            Assert.Equal(DetectionType.Manual, settings.SourcePathIgnoreFolder.Type);
            Assert.Equal(new[] { @"C:\Skip" }, settings.SourcePathIgnoreFolder.FolderPaths);
            Assert.Equal(BackupType.Automatic, settings.BackupType);
            Assert.Equal(ScheduleType.Weekly, settings.Scheduling.Type);
            Assert.Equal(2, settings.Scheduling.Every);
            // The text "Mon, Fri" is parsed into combined Days flags.
            Assert.Equal(Days.Mon | Days.Fri, settings.Scheduling.GetDays());
            Assert.Equal("0830", settings.Scheduling.Times.Single().Time);
            Assert.Equal(3, settings.WebClientSettings.RetryCountOnFail);
            // MaxQueueLength is absent from the XML and stays null, as HideGUI does below.
            Assert.Null(settings.WebClientSettings.MaxQueueLength);
            Assert.Equal(new[] { "10.0.0.1-10.0.0.9" }, settings.Connections.Single().IPRange);
            Assert.Equal(3, settings.Connections.Single().RetryTimes);
            Profile profile = settings.Profiles.Single();
            Assert.Equal("Work", profile.Name);
            Assert.True(profile.Disabled);
            // The "*" in the profile gives an empty PST list, not a list with a "*" entry.
            Assert.Empty(profile.PSTToBackup.PSTs);
            Assert.Equal(BackupType.Manual, profile.BackupType);
            Assert.Equal(new EnabledValue { Enabled = true, Value = 5 }, profile.LimitBackupCount);
            Assert.Equal(new EnabledValue { Enabled = false, Value = 30 }, settings.LimitBackupSpace);
            Assert.Null(settings.HideGUI);
        }

        [Fact]
        public void EmptyListsAreWrittenAsStarAndReadBackEmpty()
        {
            // Every list is left empty and WebServerHost is an empty string. DestinationPath is
            // written after them, so it shows whether the empty elements are read back cleanly.
            Settings settings = new Settings
            {
                PSTToBackup = new PSTToBackup(),
                FolderToBackup = new FolderToBackup(),
                FolderClassToBackup = new FolderClassToBackup(),
                SourcePathIgnoreFolder = new SourcePathIgnoreFolder(),
                BackupPasswordIgnore = new IgnoredPSTForPassword(),
                WebClientSettings = new WebClientSettings { WebServerHost = "" },
                DestinationPath = "after"
            };

            string xml = Write(settings);
            Settings read = Read(xml);

            // Empty lists are written as a literal "*" body.
            Assert.Contains("<PSTToBackup>*</PSTToBackup>", xml);
            Assert.Contains("<FolderToBackup>*</FolderToBackup>", xml);
            Assert.Contains("<FolderClassToBackup>*</FolderClassToBackup>", xml);
            // An empty WebServerHost is left out of the output entirely.
            Assert.DoesNotContain("WebServerHost", xml);
            Assert.Empty(read.PSTToBackup.PSTs);
            Assert.Empty(read.FolderToBackup.FoldersToBackup);
            Assert.Empty(read.FolderClassToBackup.FolderClassesToBackup);
            Assert.Empty(read.SourcePathIgnoreFolder.FolderPaths);
            Assert.Empty(read.BackupPasswordIgnore.PSTs);
            Assert.Equal("after", read.DestinationPath);
        }

        [Theory]
        [InlineData("<BackupPasswordIgnore />")]
        [InlineData("<PSTToBackup />")]
        [InlineData("<FolderToBackup />")]
        [InlineData("<FolderClassToBackup />")]
        [InlineData("<SourcePathIgnoreFolder type=\"Manual\" />")]
        [InlineData("<SourcePathIgnoreFolder><FolderPath>C:\\Skip</FolderPath></SourcePathIgnoreFolder>")]
        public void EmptyOrUntypedListElementLeavesTheNextSettingInPlace(string element)
        {
            // Each case is empty, self-closing or lacks the type attribute. The two settings after
            // it must still be read, which shows the list reader consumes only its own element.
            Settings settings = Read("<Settings>" + element + "<DestinationPath>after</DestinationPath><SourcePath>last</SourcePath></Settings>");

            Assert.Equal("after", settings.DestinationPath);
            Assert.Equal("last", settings.SourcePath);
        }

        [Fact]
        public void SchedulingValuesFallBackWhenOutOfRange()
        {
            // Every values of zero or below fall back to 240, while null stays null.
            Assert.Equal(240, new Scheduling { Every = 0 }.Every);
            Assert.Equal(240, new Scheduling { Every = -5 }.Every);
            Assert.Null(new Scheduling { Every = null }.Every);

            // The getters keep in-range values and otherwise return 1. MonthDay 31 is kept, but 32
            // or unset gives 1. Weekly Every 9 is kept and 10 gives 1. Daily Every 99 is kept and
            // 100 gives 1.
            Assert.Equal(31, new Scheduling { MonthDay = 31 }.GetMonthDay());
            Assert.Equal(1, new Scheduling { MonthDay = 32 }.GetMonthDay());
            Assert.Equal(1, new Scheduling().GetMonthDay());
            Assert.Equal(9, new Scheduling { Every = 9 }.GetWeeklyEvery());
            Assert.Equal(1, new Scheduling { Every = 10 }.GetWeeklyEvery());
            Assert.Equal(99, new Scheduling { Every = 99 }.GetDailyEvery());
            Assert.Equal(1, new Scheduling { Every = 100 }.GetDailyEvery());
        }

        [Fact]
        public void DaysAreSetAndReadBothWays()
        {
            Scheduling scheduling = new Scheduling();
            // SetDays writes the flags as names joined by ", " in week order.
            scheduling.SetDays(Days.Mon | Days.Wed | Days.Sat);

            Assert.Equal("Mon, Wed, Sat", scheduling.Days);
            Assert.Equal(Days.Mon | Days.Wed | Days.Sat, scheduling.GetDays());
            // Parsing tolerates spaces around names but matches case-sensitively. Here "mon" and
            // the unknown "Holiday" are dropped, leaving Tue and Fri. Empty text gives Days.None.
            Assert.Equal(Days.Tue | Days.Fri, new Scheduling { Days = "Tue,mon, Holiday ,Fri" }.GetDays());
            Assert.Equal(Days.None, new Scheduling { Days = "" }.GetDays());
        }

        [Fact]
        public void TimesAreParsedWithFallbackAndDefaults()
        {
            DateTime today = DateTime.Today;
            // Time is stored as four-digit HHmm text and read as that time today.
            Assert.Equal(today.AddHours(17).AddMinutes(30), new time { Time = "1730" }.GetTime());
            // "0960" has an invalid minute, so the fallback text "10:15" is parsed instead.
            Assert.Equal(today.AddHours(10).AddMinutes(15), new time { Time = "0960" }.GetTime("10:15"));
            // "2400" is invalid and no fallback is given, so the result is DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, new time { Time = "2400" }.GetTime());

            time stored = new time();
            // SetTime writes HHmm, and DateTime.MinValue clears the text to empty.
            stored.SetTime(today.AddHours(9).AddMinutes(5));
            Assert.Equal("0905", stored.Time);
            stored.SetTime(DateTime.MinValue);
            Assert.Equal(String.Empty, stored.Time);

            Scheduling monthly = new Scheduling { Type = ScheduleType.Monthly };
            // A monthly schedule with no times reads as default(DateTime).
            Assert.Equal(default(DateTime), monthly.GetMonthlyTime());
            // A second SetMonthlyTime replaces the first rather than adding to it, so 07:00 is
            // read back.
            monthly.SetMonthlyTime(today.AddHours(6));
            monthly.SetMonthlyTime(today.AddHours(7));
            Assert.Equal(today.AddHours(7), monthly.GetMonthlyTime());
            // For a monthly schedule the defaults leave one time. A daily schedule gets three
            // times, 0830, 1300 and 1700, all selected.
            monthly.SetDefaultTimes();
            Assert.Equal(1, monthly.Times.Count);

            Scheduling daily = new Scheduling { Type = ScheduleType.Daily };
            daily.SetDefaultTimes();
            Assert.Equal(new[] { "0830", "1300", "1700" }, daily.Times.Select(t => t.Time));
            Assert.All(daily.Times, t => Assert.True(t.Selected));
        }

        [Fact]
        public void DefaultScheduleSettings()
        {
            // The defaults are an hourly backup every 240 and a weekly history run on Friday at
            // 17:00. Both limits are enabled, at 10 and 30, and history backup is off.
            Profile defaults = SettingsManager.DefaultScheduleSettings();

            Assert.Equal(new Scheduling { Type = ScheduleType.Hourly, Every = 240 }, defaults.Scheduling);
            Assert.Equal(ScheduleType.Weekly, defaults.HistoryScheduling.Type);
            Assert.Equal(Days.Fri, defaults.HistoryScheduling.GetDays());
            Assert.Equal(DateTime.Today.AddHours(17), defaults.HistoryScheduling.GetMonthlyTime());
            Assert.Equal(new EnabledValue { Enabled = true, Value = 10 }, defaults.LimitBackupCount);
            Assert.Equal(new EnabledValue { Enabled = true, Value = 30 }, defaults.LimitBackupSpace);
            Assert.False(defaults.EnableHistoryBackup);
            // Each call builds a new Scheduling, so changing one profile's schedule cannot change
            // another's.
            Assert.NotSame(Settings.SchedulingDefaultValue(), Settings.SchedulingDefaultValue());
        }

        [Fact]
        public void SettingsSchedulingMergeDependsOnBackupType()
        {
            // A Manual source copies BackupType and sets EnableHistoryBackup to null, but leaves
            // the target's hourly Scheduling as it was.
            Scheduling daily = new Scheduling { Type = ScheduleType.Daily, Every = 1 };
            Settings target = new Settings { BackupType = BackupType.Automatic, Scheduling = Settings.SchedulingDefaultValue(), EnableHistoryBackup = true };

            Assert.True(target.SchedulingMerge(new Settings { BackupType = BackupType.Manual, Scheduling = daily }));
            Assert.Equal(BackupType.Manual, target.BackupType);
            Assert.Equal(ScheduleType.Hourly, target.Scheduling.Type);
            Assert.Null(target.EnableHistoryBackup);

            // An Automatic source makes the target take the source's own Scheduling instance,
            // after which SchedulingEquals holds.
            Settings automatic = new Settings { BackupType = BackupType.Automatic, Scheduling = daily, LimitBackupCount = Settings.LimitBackupCountDefaultValue() };
            Assert.True(target.SchedulingMerge(automatic));
            Assert.Same(daily, target.Scheduling);
            Assert.True(target.SchedulingEquals(automatic));

            // A source with no BackupType leaves both BackupType and Scheduling unchanged, yet the
            // merge still returns true. A null source returns false.
            Assert.True(target.SchedulingMerge(new Settings { Scheduling = new Scheduling() }));
            Assert.Equal(BackupType.Automatic, target.BackupType);
            Assert.Same(daily, target.Scheduling);
            Assert.False(target.SchedulingMerge(null));
        }

        [Fact]
        public void SettingsSchedulingEqualsComparesEachField()
        {
            // A factory gives each comparison a fresh Settings, so a change to one copy cannot
            // leak into the next case.
            Func<Settings> make = () => new Settings
            {
                BackupType = BackupType.Automatic,
                EnableHistoryBackup = false,
                Scheduling = new Scheduling { Type = ScheduleType.Daily, Times = new List<time> { new time { Time = "0800" }, new time { Time = "1200", Selected = true } } },
                LimitBackupSpace = Settings.LimitBackupSpaceDefaultValue()
            };
            Settings reordered = make();
            // Reversing Times keeps the two equal, so the order of times is ignored.
            reordered.Scheduling.Times.Reverse();

            Assert.True(make().SchedulingEquals(reordered));
            Assert.False(make().SchedulingEquals(null));
            Settings other = make();
            // A null against a set value makes them unequal, and so does a null Times list or a
            // changed LimitBackupSpace value.
            other.BackupType = null;
            Assert.False(make().SchedulingEquals(other));
            other = make();
            other.EnableHistoryBackup = null;
            Assert.False(make().SchedulingEquals(other));
            other = make();
            other.Scheduling.Times = null;
            Assert.False(make().SchedulingEquals(other));
            other = make();
            other.LimitBackupSpace.Value = 31;
            Assert.False(make().SchedulingEquals(other));
        }

        [Fact]
        public void ProfileSchedulingMergeAndEquals()
        {
            Profile target = SettingsManager.DefaultScheduleSettings();
            Profile manual = new Profile { BackupType = BackupType.Manual, Scheduling = new Scheduling { Type = ScheduleType.Daily } };

            // A Manual source keeps the target's hourly schedule, so the two are not equal
            // afterwards.
            Assert.True(target.SchedulingMerge(manual));
            Assert.Equal(ScheduleType.Hourly, target.Scheduling.Type);
            Assert.False(target.SchedulingEquals(manual));

            Profile automatic = new Profile { BackupType = BackupType.Automatic, Scheduling = new Scheduling { Type = ScheduleType.Daily } };
            // An Automatic source is adopted along with its limit, leaving LimitBackupCount null
            // because the source had none.
            Assert.True(target.SchedulingMerge(automatic));
            Assert.True(target.SchedulingEquals(automatic));
            Assert.Null(target.LimitBackupCount);
            Assert.False(target.SchedulingMerge(null));
            Assert.False(target.SchedulingEquals(null));
        }

        [Fact]
        public void ConnectionEqualityCloneAndSerializeCheck()
        {
            // Connection equality ignores the order of IPRange entries but compares RetryTimes and
            // PingMaxValue. A missing IPRange makes them unequal, except for LAN, where IPRange is
            // not compared.
            Connection range = new Connection { Type = ConnectionType.IPRANGE, IPRange = new List<string> { "a", "b" }, RetryTimes = 1 };
            Connection reordered = new Connection { Type = ConnectionType.IPRANGE, IPRange = new List<string> { "b", "a" }, RetryTimes = 1 };

            Assert.True(range.Equals(reordered));
            Assert.False(range.Equals(new Connection { Type = ConnectionType.IPRANGE, IPRange = new List<string> { "a", "b" }, RetryTimes = 5 }));
            Assert.True(range.Equals((object)reordered));
            Assert.False(range.Equals(new Connection { Type = ConnectionType.IPRANGE, IPRange = new List<string> { "a", "c" } }));
            Assert.False(range.Equals(new Connection { Type = ConnectionType.IPRANGE }));
            Assert.False(range.Equals(new Connection { Type = ConnectionType.IPRANGE, IPRange = new List<string> { "a", "b" }, PingMaxValue = 1 }));
            Assert.True(new Connection { Type = ConnectionType.LAN, IPRange = new List<string> { "a" } }.Equals(new Connection { Type = ConnectionType.LAN }));
            Assert.False(range.Equals((object)null));

            // DeepClone copies the IPRange list, so adding to the clone leaves the original with 2
            // entries.
            Connection clone = range.DeepClone();
            clone.IPRange.Add("c");
            Assert.Equal(2, range.IPRange.Count);
            Assert.Equal(1, clone.RetryTimes);

            // A WAN connection with an empty range is not serialized, while a default connection
            // with RetryTimes 0 and a filled range connection are.
            Assert.False(new Connection { Type = ConnectionType.WAN, IPRange = new List<string>() }.ShouldSerialize());
            Assert.True(new Connection { RetryTimes = 0 }.ShouldSerialize());
            Assert.True(range.ShouldSerialize());

            // The EnabledValue copy constructor gives an equal value, and a different Enabled
            // makes two values unequal.
            Assert.True(new EnabledValue { Enabled = true, Value = 3 }.Equals(new EnabledValue(new EnabledValue { Enabled = true, Value = 3 })));
            Assert.False(new EnabledValue { Enabled = true, Value = 3 }.Equals(new EnabledValue { Enabled = false, Value = 3 }));
        }

        [Fact]
        public void ProfileNameIsMadeSafe()
        {
            // ValidateName replaces "/" and "'" with "_" and keeps spaces.
            Assert.Equal("a_b_c", Profile.ValidateName("a/b'c"));
            Assert.Equal("Work profile", Profile.ValidateName("Work profile"));
        }
    }
}
