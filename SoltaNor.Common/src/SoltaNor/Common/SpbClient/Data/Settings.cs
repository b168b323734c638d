/*
 * Holds a program's settings as an XML document and turns it to and from text through
 * XmlSerializer, with `Settings` as the root element. Most value settings are nullable, and each
 * has a paired ShouldSerialize method, so a setting that was never set is left out of the output
 * rather than written with a default. Static factory methods supply the default limits, scheduling
 * and history flag, each as a fresh value on every call. SchedulingMerge copies the
 * scheduling-related subset from another instance and SchedulingEquals compares that same subset.
 * SourcePathIgnoreFolder reads and writes its own XML by hand, and time keeps an "HHmm" string
 * that it converts to and from a DateTime on today's date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ServiceModel;
using SoltaNor.Common.SpbClient.Data.Enums;
using System.Xml.Schema;
using System.Xml;
namespace SoltaNor.Common.SpbClient.Data
{
    /// <summary>
    /// Root type for the settings document; IsNullable lets a null root be written as a nil
    /// Settings element, and every element below uses the empty namespace, unqualified.
    /// </summary>
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable = true, Namespace = "", ElementName = "Settings")]
    public class Settings
    {
        /// <summary>
        /// Connections and Profiles start as empty lists, so a document without any Connection or
        /// Profile elements still leaves non-null lists that callers can enumerate or Add to
        /// without a null check.
        /// </summary>
        public Settings()
        {
            // Backing list for Connections, created here so it is never null unless a caller
            // assigns null through the setter.
            this.connections = new List<Connection>();
            this.profiles = new List<Profile>();
        }

        /// <summary>
        /// Backing field for Connections; the property only passes it through, so the constructor's
        /// empty list is what XmlSerializer and callers see first.
        /// </summary>
        private List<Connection> connections;
        [System.Xml.Serialization.XmlElementAttribute("SourcePath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SourcePath { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ActivationCode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ActivationCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("DestinationFile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DestinationFile { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("EncryptedBackupPassword", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EncryptedBackupPassword { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("BackupPasswordIgnore", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IgnoredPSTForPassword BackupPasswordIgnore { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DestinationPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DestinationPath { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DestinationFolderCheck", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? DestinationFolderCheck { get; set; }
        /// <summary>
        /// XmlSerializer calls ShouldSerializeX before writing X; returning false for a null value
        /// leaves the element out entirely, and every ShouldSerialize method below follows this
        /// same null test for its own property.
        /// </summary>
        public bool ShouldSerializeDestinationFolderCheck()
        {
            return DestinationFolderCheck != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DestinationFolderCheckInterval", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? DestinationFolderCheckInterval { get; set; }
        public bool ShouldSerializeDestinationFolderCheckInterval()
        {
            return DestinationFolderCheckInterval != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("MigrateConnectedPSTOnly", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? MigrateConnectedPSTOnly { get; set; }
        public bool ShouldSerializeMigrateConnectedPSTOnly()
        {
            return MigrateConnectedPSTOnly != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("CloseValidatedPST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? CloseValidatedPST { get; set; }
        public bool ShouldSerializeCloseValidatedPST()
        {
            return CloseValidatedPST != null;
        }

        /// <summary>
        /// This property has no XmlElement attribute, so XmlSerializer still writes it, named after
        /// the property itself, and still honours ShouldSerializeIgnoreNewFolders.
        /// </summary>
        public bool? IgnoreNewFolders { get; set; }
        public bool ShouldSerializeIgnoreNewFolders()
        {
            return IgnoreNewFolders != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DestinationFolderRequiredSpace", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? DestinationFolderRequiredSpace { get; set; }
        public bool ShouldSerializeDestinationFolderRequiredSpace()
        {
            return DestinationFolderRequiredSpace != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("OverrideCorruptPST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? OverrideCorruptPST { get; set; }
        public bool ShouldSerializeOverrideCorruptPST()
        {
            return OverrideCorruptPST != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("CreateDestinationPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? CreateDestinationPath { get; set; }
        public bool ShouldSerializeCreateDestinationPath()
        {
            return CreateDestinationPath != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("OnlineStoreValidation", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? OnlineStoreValidation { get; set; }
        public bool ShouldSerializeOnlineStoreValidation()
        {
            return OnlineStoreValidation != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("CreateFolderForEveryFile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? CreateFolderForEveryFile { get; set; }
        public bool ShouldSerializeCreateFolderForEveryFile()
        {
            return CreateFolderForEveryFile != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("CreatePST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? CreatePST { get; set; }
        public bool ShouldSerializeCreatePST()
        {
            return CreatePST != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("ServerLogPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ServerLogPath { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DetailLogPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DetailLogPath { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("TruncateLogsWhenExceed", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? TruncateLogsWhenExceed { get; set; }
        public bool ShouldSerializeTruncateLogsWhenExceed()
        {
            return TruncateLogsWhenExceed != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("TruncateLogsTo", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? TruncateLogsTo { get; set; }
        public bool ShouldSerializeTruncateLogsTo()
        {
            return TruncateLogsTo != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("RetryInterval", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? RetryInterval { get; set; }
        public bool ShouldSerializeRetryInterval()
        {
            return RetryInterval != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("RetryFailedBackup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? RetryFailedBackup { get; set; }
        public bool ShouldSerializeRetryFailedBackup()
        {
            return RetryFailedBackup != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DriveFreeSpaceLimit", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? DriveFreeSpaceLimit { get; set; }
        public bool ShouldSerializeDriveFreeSpaceLimit()
        {
            return DriveFreeSpaceLimit != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("MigrationAccount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MigrationAccount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("MigrationProfile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MigrationProfile { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("MigrateToFolder", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MigrateToFolder { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ScanAllDrives", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? ScanAllDrives { get; set; }
        public bool ShouldSerializeScanAllDrives()
        {
            return ScanAllDrives != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("AdminEmail", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AdminEmail { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ConfigPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConfigPath { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("FailuresLimit", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? FailuresLimit { get; set; }
        public bool ShouldSerializeFailuresLimit()
        {
            return FailuresLimit != null;
        }

        /// <summary>
        /// With XmlElement on a list, each string becomes its own FileNameFilter element directly
        /// under Settings with no wrapper element; unlike Connections and Profiles, the constructor
        /// does not create this list, so it can be null until a value is set or read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FileNameFilter", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<string> FileNameFilters { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SyncInterval", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncInterval { get; set; }
        public bool ShouldSerializeSyncInterval()
        {
            return SyncInterval != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncIntervalMinutes", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncIntervalMinutes { get; set; }
        public bool ShouldSerializeSyncIntervalMinutes()
        {
            return SyncIntervalMinutes != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncStartTime", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SyncStartTime { get; set; }
       
        [System.Xml.Serialization.XmlElementAttribute("HideGUI", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? HideGUI { get; set; }
        public bool ShouldSerializeHideGUI()
        {
            return HideGUI != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("UseMigrationMode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? UseMigrationMode { get; set; }
        public bool ShouldSerializeUseMigrationMode()
        {
            return UseMigrationMode != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("AllowProfileManagement", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? AllowProfileManagement { get; set; }
        public bool ShouldSerializeAllowProfileManagement()
        {
            return AllowProfileManagement != null;
        }

        /// <summary>
        /// The property shares its name with its enum type; inside this class a bare PasswordMode
        /// in an expression refers to the property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PasswordMode",Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PasswordMode? PasswordMode { get; set; }
        public bool ShouldSerializePasswordMode()
        {
            return PasswordMode != null;
        }

        /// <summary>
        /// Reference-typed settings such as this one have no ShouldSerialize method; XmlSerializer
        /// writes nothing for them while they are null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PSTToBackup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PSTToBackup PSTToBackup { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("FolderToBackup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FolderToBackup FolderToBackup { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("FolderClassToBackup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FolderClassToBackup FolderClassToBackup { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SourcePathIgnoreFolder", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SourcePathIgnoreFolder SourcePathIgnoreFolder { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("BackupFileExtension", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BackupFileExtension { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("HideDestinationPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? HideDestinationPath { get; set; }
        public bool ShouldSerializeHideDestinationPath()
        {
            return HideDestinationPath != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SkipFolders", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SkipFolders SkipFolders { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SyncPrivateItems", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? SyncPrivateItems { get; set; }
        public bool ShouldSerializeSyncPrivateItems()
        {
            return SyncPrivateItems != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncCustomForms", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? SyncCustomForms { get; set; }
        public bool ShouldSerializeSyncCustomForms()
        {
            return SyncCustomForms != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncInLastMonths", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonths { get; set; }
        public bool ShouldSerializeSyncInLastMonths()
        {
            return SyncInLastMonths != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncInLastMonthsCalendar", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsCalendar { get; set; }
        public bool ShouldSerializeSyncInLastMonthsCalendar()
        {
            return SyncInLastMonthsCalendar != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncInLastMonthsJournal", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsJournal { get; set; }
        public bool ShouldSerializeSyncInLastMonthsJournal()
        {
            return SyncInLastMonthsJournal != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncInLastMonthsMails", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsMails { get; set; }
        public bool ShouldSerializeSyncInLastMonthsMails()
        {
            return SyncInLastMonthsMails != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SyncInLastMonthsTasks", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsTasks { get; set; }
        public bool ShouldSerializeSyncInLastMonthsTasks()
        {
            return SyncInLastMonthsTasks != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("StartWithWindows", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? StartWithWindows { get; set; }
        public bool ShouldSerializeStartWithWindows()
        {
            return StartWithWindows != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DelayWhenStartedWithWindows", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? DelayWhenStartedWithWindows { get; set; }
        public bool ShouldSerializeDelayWhenStartedWithWindows()
        {
            return DelayWhenStartedWithWindows != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DeleteDeletedItems", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? DeleteDeletedItems { get; set; }
        public bool ShouldSerializeDeleteDeletedItems()
        {
            return DeleteDeletedItems != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DeleteDeletedFolders", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? DeleteDeletedFolders { get; set; }
        public bool ShouldSerializeDeleteDeletedFolders()
        {
            return DeleteDeletedFolders != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("DeleteDeletedPSTFiles", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? DeleteDeletedPSTFiles { get; set; }
        public bool ShouldSerializeDeleteDeletedPSTFiles()
        {
            return DeleteDeletedPSTFiles != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("SkipNonLocalPSTs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? SkipNonLocalPSTs { get; set; }
        public bool ShouldSerializeSkipNonLocalPSTs()
        {
            return SkipNonLocalPSTs != null;
        }

        /// <summary>
        /// The property is named like its enum type, but because its type is the nullable
        /// BackupType? the name hides the enum inside this class, which is why SchedulingMerge
        /// spells the enum member as Enums.BackupType.Automatic.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("BackupType", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BackupType? BackupType { get; set; }
        public bool ShouldSerializeBackupType()
        {
            return BackupType != null;
        }

        /// <summary>
        /// Main backup schedule; SchedulingDefaultValue gives its default, and SchedulingMerge
        /// copies it only when the incoming BackupType is Automatic.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Scheduling", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Scheduling Scheduling { get; set; }

        /// <summary>
        /// Second schedule of the same type, used alongside EnableHistoryBackup; SchedulingMerge
        /// always copies it, whatever BackupType says.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("HistoryScheduling", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Scheduling HistoryScheduling { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ServiceHost", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ServiceHost { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ServicePort", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int? ServicePort { get; set; }
        public bool ShouldSerializeServicePort()
        {
            return ServicePort != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("WebClientSettings", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WebClientSettings WebClientSettings { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("UseMonitoringServiceActivation", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? UseMonitoringServiceActivation { get; set; }
        public bool ShouldSerializeUseMonitoringServiceActivation()
        {
            return UseMonitoringServiceActivation != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("UseShadowCopy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? UseShadowCopy { get; set; }
        public bool ShouldSerializeUseShadowCopy()
        {
            return UseShadowCopy != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("CreateNewPSTOnFileCopy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? CreateNewPSTOnFileCopy { get; set; }
        public bool ShouldSerializeCreateNewPSTOnFileCopy()
        {
            return CreateNewPSTOnFileCopy != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("MergeDestinationFiles", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? MergeDestinationFiles { get; set; }
        public bool ShouldSerializeMergeDestinationFiles()
        {
            return MergeDestinationFiles != null;
        }

        [System.Xml.Serialization.XmlElementAttribute("EnableHistoryBackup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? EnableHistoryBackup { get; set; }
        public bool ShouldSerializeEnableHistoryBackup()
        {
            return EnableHistoryBackup != null;
        }

        /// <summary>
        /// Each Connection is written as a repeated Connection element directly under Settings,
        /// with no wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Connection")]
        public List<Connection> Connections
        {
            get
            {
                return this.connections;
            }
            set
            {
                this.connections = value;
            }
        }

        /// <summary>
        /// Backing field for Profiles, created by the constructor so it starts as an empty list.
        /// </summary>
        private List<Profile> profiles;
        [System.Xml.Serialization.XmlElementAttribute("Profile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Profile> Profiles
        {
            get
            {
                return this.profiles;
            }
            set
            {
                this.profiles = value;
            }
        }

        /// <summary>
        /// Read and written as a LimitBackupSpace element; LimitBackupSpaceDefaultValue supplies
        /// its default, and SchedulingMerge and SchedulingEquals treat it as part of the scheduling
        /// subset.
        /// </summary>
        [XmlElement("LimitBackupSpace", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EnabledValue LimitBackupSpace { get; set; }

        [XmlElement("LimitBackupCount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EnabledValue LimitBackupCount { get; set; }

        [XmlElement("ActivationIn14Days", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool? ActivationIn14Days { get; set; }
        public bool ShouldSerializeActivationIn14Days()
        {
            return ActivationIn14Days != null;
        }

        /// <summary>
        /// Each call builds a new EnabledValue, so a caller that changes the returned default does
        /// not affect defaults handed out elsewhere; here it is enabled with Value 10.
        /// </summary>
        public static EnabledValue LimitBackupCountDefaultValue()
        {
            return new EnabledValue { Enabled = true, Value = 10 };
        }

        /// <summary>
        /// Default for LimitBackupSpace, enabled with Value 30, again as a new instance on every
        /// call.
        /// </summary>
        public static EnabledValue LimitBackupSpaceDefaultValue()
        {
            return new EnabledValue { Enabled = true, Value = 30 };
        }

        /// <summary>
        /// Default main schedule: an Hourly type with Every set to 240, the result of 4 * 60.
        /// </summary>
        public static Scheduling SchedulingDefaultValue()
        {
            return new Scheduling { Type = ScheduleType.Hourly, Every = 4 * 60};
        }

        /// <summary>
        /// Default history schedule: weekly, Every 1, on the day string "Fri", with one selected
        /// time "1700", which time.GetTime turns into 17:00 on the current day.
        /// </summary>
        public static Scheduling HistorySchedulingDefaultValue()
        {
            return new Scheduling { Type = ScheduleType.Weekly, Every = 1, Days = "Fri",
                Times = new List<time> {new time{Selected = true, Time = "1700"}}};
        }

        /// <summary>
        /// Default for EnableHistoryBackup when none is set: history backup is off.
        /// </summary>
        public static bool EnableHistoryBackupDefaultValue()
        {
            return false;
        }

        /// <summary>
        /// SchedulingMerge method merges Scheduling data from the provided obj instance to its own Scheduling list
        /// </summary>
        /// <param name="obj">Settings instance to merge information from</param>
        /// <returns>true if operation was successfull, false otherwise</returns>
        public bool SchedulingMerge(Settings obj)
        {
            // A null source returns false before anything is assigned, so this instance is left
            // unchanged.
            if (obj == null)
                return false;

            try
            {
                // History scheduling and its flag are always taken from obj, including null
                // values, which clear what this instance held.
                HistoryScheduling = obj.HistoryScheduling;
                EnableHistoryBackup = obj.EnableHistoryBackup;

                // When obj has no BackupType, this instance keeps its own BackupType, Scheduling
                // and limits; only the two history fields above change.
                if (obj.BackupType != null)
                {
                    this.BackupType = obj.BackupType;

                    // The test reads the BackupType just copied, so for example obj with Automatic
                    // copies Scheduling, LimitBackupCount and LimitBackupSpace, while any other
                    // type updates BackupType but keeps this instance's schedule and limits.
                    if (BackupType == Enums.BackupType.Automatic)
                    {
                        Scheduling = obj.Scheduling;
                        LimitBackupCount = obj.LimitBackupCount;
                        LimitBackupSpace = obj.LimitBackupSpace;
                    }
                }
            }
            catch
            {
                // An exception here returns false but does not undo the assignments already made
                // in the try block, so the instance may be partly merged.
                return false;
            }

            return true;
        }

        /// <summary>
        /// SchedulingEquals checks if scheduling lists of current Settings instance and provided instane are equal.
        /// </summary>
        /// <param name="obj">Settings object to compare with</param>
        /// <returns>true if scheduling instances of both Settings objects are equal, false otherwise</returns>
        public bool SchedulingEquals(Settings obj)
        {
            // null check
            if (obj == null)
                return false;

            // BackupType enum comparison
            if (!EnumsEquals(this.BackupType, obj.BackupType))
                return false;

            // EnableHistoryBackup bool comparison
            if (!this.BoolsEquals(this.EnableHistoryBackup, obj.EnableHistoryBackup))
                return false;

            // Scheduling compariosn
            if (!ObjectsEquals(Scheduling, obj.Scheduling))
                return false;

            // HistoryScheduling compariosn
            if (!ObjectsEquals(HistoryScheduling, obj.HistoryScheduling))
                return false;

            // LimitBackupCount compariosn
            if (!ObjectsEquals(LimitBackupCount, obj.LimitBackupCount))
                return false;

            // LimitBackupSpace compariosn
            if (!ObjectsEquals(LimitBackupSpace, obj.LimitBackupSpace))
                return false;

            // Return true only if all checks passed
            return true;
        }

        // Private helpers for Settings objects comparison
        private bool ObjectsEquals(object obj1, object obj2)
        {
            // Two nulls count as equal; a null first value against a non-null second one does not.
            if(obj1 == null && obj2 == null)
                return true;

            if(obj1 == null)
                return false;

            // The second value can still be null here, and obj1.Equals then decides; for a type
            // that does not override Equals this is reference equality, so two separately built
            // but identical Scheduling values would count as different.
            return obj1.Equals(obj2);
        }

        /// <summary>
        /// Compares two nullable flags, treating unset as its own state: null and null are equal,
        /// null and false are not, and true and true are equal.
        /// </summary>
        private bool BoolsEquals(bool? obj1, bool? obj2)
        {
            // Values differ when only one of them is set
            if(   ((obj1.HasValue == false) && obj2.HasValue)
                || (obj1.HasValue && !obj2.HasValue))
                return false;

            // When both are set, their values are compared
            if((obj1.HasValue && !(obj1.Value == obj2.Value)))
                return false;

            // Reached when both are null or both hold the same value.
            return true;
        }

        /// <summary>
        /// Same three-way comparison as BoolsEquals, applied to the nullable BackupType.
        /// </summary>
        private bool EnumsEquals(BackupType? obj1, BackupType? obj2)
        {
            // see comments above
            if (   ((obj1.HasValue == false) && obj2.HasValue)
                || (obj1.HasValue && !obj2.HasValue))
                return false;

            // Reading obj2.Value is sound here because the check above has already returned when
            // only one of the two has a value, so obj1 having a value means obj2 has one too.
            if((obj1.HasValue && !(obj1.Value == obj2.Value)))
                return false;

            return true;
        }
    }   // class Settings


    /// <summary>
    /// Wraps a list of folder names that is written as repeated Folder elements; the constructor
    /// creates the list so it is never null on a fresh instance.
    /// </summary>
    [System.Serializable()]
    public class SkipFolders
    {
        public SkipFolders()
        {
            this.Folders = new List<string>();
        }

        /// <summary>
        /// IsNullable lets a null entry in the list be written as a nil Folder element instead of
        /// being dropped.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Folder", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public List<string> Folders { get; set; }
    }

    /// <summary>
    /// Implements IXmlSerializable, so XmlSerializer hands the element's reading and writing to
    /// ReadXml and WriteXml, and the serialization attributes on Type and FolderPaths have no
    /// effect on either.
    /// </summary>
    [System.Serializable()]
    public class SourcePathIgnoreFolder : System.Xml.Serialization.IXmlSerializable
    {
        public SourcePathIgnoreFolder()
        {
            // FolderPaths starts empty, and ReadXml adds to this same list rather than replacing
            // it.
            this.FolderPaths = new List<string>();
        }

        /// <summary>
        /// Written and read by hand as the type attribute, using the enum member's name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("type")]
        public DetectionType Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("FolderPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<string> FolderPaths { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads one element in four stages, each in its own try with an empty catch, so a failure
        /// in one stage is swallowed and the next continues from wherever the reader stopped. For
        /// type="X" with FolderPath children "a" and "b", stage one sets Type and moves to the
        /// first FolderPath, stage two adds "a" and "b", stage three finds no text, and stage four
        /// consumes the end tag. For the "*" form that WriteXml writes, stage one leaves the reader
        /// on the text, stage two adds nothing, stage three skips the "*", and stage four consumes
        /// the end tag.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            try
            {
                // Get attributes
                while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SourcePathIgnoreFolder")
                {
                    // A missing or unknown type attribute leaves Type at its default value.
                    DetectionType type;
                    // Enum.TryParse matches the member name that WriteXml wrote with
                    // Type.ToString(), so a written value reads back to the same Type.
                    if (Enum.TryParse(reader.GetAttribute("type"), out type))
                    {
                        Type = type;
                    }
                    // Read moves from the start element into its content, which is the first
                    // FolderPath or the "*" text; an empty element has neither, nor an end tag,
                    // so Read already leaves it.
                    bool isEmptyElement = reader.IsEmptyElement;
                    // After this Read the reader is on a FolderPath element or on text, not on
                    // another SourcePathIgnoreFolder, so in practice the loop body runs once.
                    reader.Read();
                    if (isEmptyElement)
                    {
                        // An empty element has no content and no end tag to consume, so the later
                        // stages, including the final Read, must be skipped here.
                        return;
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Stops at the first node that is not a FolderPath element, such as the "*" text
                // or the closing tag.
                while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "FolderPath")
                {
                    // ReadElementContentAsString returns the element's text and moves past its end
                    // tag, which is what moves this loop on to the next sibling.
                    FolderPaths.Add(reader.ReadElementContentAsString());
                }
            }
            catch
            {
            }

            try
            {
                // Tolerate following text which String value doesn't have markup. Like "<SourcePathIgnoreFilder><FolderPath>#Universal Mail Store</FolderPath>*</SourcePathIgnoreFolder>", which reads "*" at the end.
                while (reader.MoveToContent() == XmlNodeType.Text)
                {
                    // Each Read steps past one text node; the loop ends when MoveToContent reports
                    // the closing tag instead.
                    reader.Read();
                }
            }
            catch
            {
            }

            try
            {
                // Consumes this element's end tag so the outer serializer carries on with the next
                // sibling; without it the caller would be left on the closing tag.
                reader.Read();
            }
            catch
            {
            }
        }

        /// <summary>
        /// XmlSerializer has already opened the element when this runs, so only the attribute and
        /// the content are written here, and the attribute has to come before any content.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("type", Type.ToString());

            // A null list and an empty list are written the same way, as the "*" text, so after a
            // round trip ReadXml gives an empty FolderPaths list in both cases.
            if (FolderPaths != null && FolderPaths.Any())
            {
                foreach (string path in FolderPaths)
                {
                    // Each path becomes a FolderPath child, which ReadXml's second stage reads
                    // back in the same order.
                    writer.WriteElementString("FolderPath", path);
                }
            }
            else
            {
                try
                {
                    // ReadXml's text-skipping stage reads past this "*", so it never becomes a
                    // folder path.
                    writer.WriteString("*");    // Put an asterisk "*" here if FolderPaths is null or empty, so it will be still recognized as a valid xml.
                }
                catch
                {

                }
            }
        }
    }   // class SourcePathIgnoreFolder

    /// <summary>
    /// One schedule time: when serialized, Selected is the selected attribute and Time is the
    /// element's text, such as "1700".
    /// </summary>
    [System.Serializable]
    public class time
    {
        public time()
        { }

        /// <summary>
        /// Copies both fields from aTime; a null aTime throws NullReferenceException.
        /// </summary>
        public time(time aTime)
        {
            Selected = aTime.Selected;
            Time = aTime.Time;
        }

        [XmlAttribute("selected")]
        public bool Selected { get; set; }
        [XmlText]
        public string Time { get; set; }

        /// <summary>
        /// GetNormalizedDate returns a new instance of datetime struct with date set to today and time to
        /// specified time. Seconds and milliseconds are zeroed.
        /// </summary>
        /// <param name="time">datetime struct with time that should be set in retrurned object</param>
        /// <returns>datetime object with today date and time set as specified in time argument</returns>
        public static DateTime GetNormalizedDate(DateTime time)
        {
            // Keeps only the hour and minute of the argument, on the current local date; for
            // example 14:37:52 on any day becomes today at 14:37:00.
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, time.Hour, time.Minute, 0);
        }

        /// <summary>
        /// Reads the first four characters of Time as hour and minute, so "1700" gives today at
        /// 17:00, and any characters after the fourth are ignored. A null or short Time,
        /// non-digits, an hour of 24 or more, or a minute of 60 or more all throw inside the try
        /// and fall through to the def fallback.
        /// </summary>
        public DateTime GetTime(string def = "")
        {
            try
            {
                // Substring(0, 2) throws for a null Time or one shorter than two characters, and
                // the catch below handles that as a parse failure.
                int hourInt = int.Parse(Time.Substring(0, 2));
                // int.Parse accepts a sign, so "-1" passes this test, but the DateTime constructor
                // then rejects the negative hour and that also ends in the catch.
                if (hourInt >= 24)
                {
                    throw new ArgumentOutOfRangeException("hourInt");
                }
                int minuteInt = int.Parse(Time.Substring(2, 2));
                if (minuteInt >= 60)
                {
                    throw new ArgumentOutOfRangeException("minuteInt");
                }
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hourInt, minuteInt, 0);
            }
            catch (Exception ex)
            {
                // The failure is logged with the raw Time and the exception, and execution falls
                // through to the def fallback instead of returning.
                FTLogFake.Error(String.Format("Failed to parse time {0}. Error: {1}", Time, ex));
            }

            try
            {
                // Used only after Time has failed to parse; def goes through DateTime.Parse, so it
                // is read with the current culture's date and time format.
                return DateTime.Parse(def);
            }
            catch (Exception)
            {
                // If def does not parse either, the result is default(DateTime), year 1, which
                // SetTime maps back to an empty Time string.
                return new DateTime();
            }
        }

        public void SetTime(DateTime time)
        {
            // Any year before 2000 marks the time as unset and stores an empty string; otherwise
            // the 24-hour "HHmm" form drops seconds, so 09:05:40 becomes "0905", which GetTime
            // reads back as 09:05 today.
            Time = (time.Year < 2000 ? String.Empty : time.ToString("HHmm"));
        }
    }
}
