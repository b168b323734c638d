/*
 * Holds one profile's backup settings so that XmlSerializer can read and write it, with Name and
 * Disabled as attributes and all other settings as child elements. Each nullable value setting has
 * a ShouldSerialize companion, so an unset value leaves its element out of the XML instead of
 * writing a default. ValidateName turns any text into a usable profile name. SchedulingMerge
 * copies the scheduling-related settings from another profile, and SchedulingEquals compares that
 * same group through three null-aware helpers that treat two unset values as equal.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.IO;
using System.ComponentModel;
using System.Xml.Schema;
using SoltaNor.Common.SpbClient.Data.Enums;

namespace SoltaNor.Common.SpbClient.Data
{
	/// <summary>
	///		A .NET representation of a profile available for use by a client application
	/// </summary>
	public class Profile
	{
		/// <summary>
		///		Used internally to signifiy that the profile lacks a name
		/// </summary>
		public const string UndefinedProfileName = "*** Undefined Profile ***";

		/// <summary>
		///		Gets or sets the name of the profile
		/// </summary>
		/// <value>the name of the profile</value>
        
        [XmlAttribute("Name")]
        public string Name { get; set; }

        
        /// <summary>
        /// Because of DefaultValue(false), XmlSerializer writes the Disabled attribute only when it
        /// is true; a missing attribute reads back as false.
        /// </summary>
        [XmlAttribute("Disabled", Form = XmlSchemaForm.Unqualified)]
        [DefaultValue(false)]
        public bool Disabled { get; set; }

        /// <summary>
        /// String settings have no ShouldSerialize method; XmlSerializer leaves a null string out
        /// of the output, and a missing element reads back as null.
        /// </summary>
        [XmlElement("SourcePath", Form = XmlSchemaForm.Unqualified)]
		public string SourcePath { get; set; }

        [XmlElement("DestinationPath", Form = XmlSchemaForm.Unqualified)]
        public string DestinationPath { get; set; }

        [XmlElement("UseMigrationMode", Form = XmlSchemaForm.Unqualified)]
        public bool? UseMigrationMode { get; set; }
        /// <summary>
        /// XmlSerializer looks for a method named ShouldSerialize plus the property name and writes
        /// the element only when it returns true, so every property below that follows this pattern
        /// is written only when it holds a value.
        /// </summary>
        public bool ShouldSerializeUseMigrationMode() { return (UseMigrationMode.HasValue); }

        [XmlElement("MigrationAccount", Form = XmlSchemaForm.Unqualified)]
        public string MigrationAccount { get; set; }
        [XmlElement("MigrationProfile", Form = XmlSchemaForm.Unqualified)]
        public string MigrationProfile { get; set; }

        [XmlElement("MigrateToFolder", Form = XmlSchemaForm.Unqualified)]
        public string MigrateToFolder { get; set; }

        [XmlElement("MigrateConnectedPSTOnly", Form = XmlSchemaForm.Unqualified)]
        public bool? MigrateConnectedPSTOnly { get; set; }
        public bool ShouldSerializeMigrateConnectedPSTOnly() { return (MigrateConnectedPSTOnly.HasValue); }
  
        [XmlElement("CloseValidatedPST", Form = XmlSchemaForm.Unqualified)]
        public bool? CloseValidatedPST { get; set; }
        public bool ShouldSerializeCloseValidatedPST() { return (CloseValidatedPST.HasValue); }

        /// <summary>
        /// With no XmlElement attribute, XmlSerializer still serializes this property, using the
        /// property name IgnoreNewFolders as the element name.
        /// </summary>
        public bool? IgnoreNewFolders { get; set; }
        public bool ShouldSerializeIgnoreNewFolders() { return (IgnoreNewFolders.HasValue); }

        [XmlElement("OverrideCorruptPST", Form = XmlSchemaForm.Unqualified)]
        public bool? OverrideCorruptPST { get; set; }
        public bool ShouldSerializeOverrideCorruptPST() { return (OverrideCorruptPST.HasValue); }

        [XmlElement("CreateDestinationPath", Form = XmlSchemaForm.Unqualified)]
        public bool? CreateDestinationPath { get; set; }
        public bool ShouldSerializeCreateDestinationPath() { return (CreateDestinationPath.HasValue); }

        [XmlElement("OnlineStoreValidation", Form = XmlSchemaForm.Unqualified)]
        public bool? OnlineStoreValidation { get; set; }
        public bool ShouldSerializeOnlineStoreValidation() { return (OnlineStoreValidation.HasValue); }

        [XmlElement("DestinationFile", Form = XmlSchemaForm.Unqualified)]
        public string DestinationFile { get; set; }

        [XmlElement("DestinationFolderCheck", Form = XmlSchemaForm.Unqualified)]
        public int? DestinationFolderCheck { get; set; }
        public bool ShouldSerializeDestinationFolderCheck() { return (DestinationFolderCheck.HasValue); }

        [XmlElement("DestinationFolderCheckInterval", Form = XmlSchemaForm.Unqualified)]
        public int? DestinationFolderCheckInterval { get; set; }
        public bool ShouldSerializeDestinationFolderCheckInterval() { return (DestinationFolderCheckInterval.HasValue); }

        [XmlElement("HideDestinationPath", Form = XmlSchemaForm.Unqualified)]
        public bool? HideDestinationPath { get; set; }
        public bool ShouldSerializeHideDestinationPath() { return (HideDestinationPath.HasValue); }

        [XmlElement("BackupFileExtension", Form = XmlSchemaForm.Unqualified)]
        public string BackupFileExtension { get; set; } 

        [XmlElement("DestinationFolderRequiredSpace", Form = XmlSchemaForm.Unqualified)]
        public int? DestinationFolderRequiredSpace { get; set; }
        public bool ShouldSerializeDestinationFolderRequiredSpace() { return (DestinationFolderRequiredSpace.HasValue); }

        [XmlElement("CreatePST", Form = XmlSchemaForm.Unqualified)]
        public bool? CreatePST { get; set; }
        public bool ShouldSerializeCreatePST() { return (CreatePST.HasValue); }

        [XmlElement("MergeDestinationFiles", Form = XmlSchemaForm.Unqualified)]
        public bool? MergeDestinationFiles { get; set; }
        public bool ShouldSerializeMergeDestinationFiles() { return (MergeDestinationFiles.HasValue); }

        [XmlElement("CreateFolderForEveryFile", Form = XmlSchemaForm.Unqualified)]
        public bool? CreateFolderForEveryFile { get; set; }
        public bool ShouldSerializeCreateFolderForEveryFile() { return (CreateFolderForEveryFile.HasValue); }

        [XmlElement("ScanAllDrives", Form = XmlSchemaForm.Unqualified)]
        public bool? ScanAllDrives { get; set; }
        public bool ShouldSerializeScanAllDrives() { return (ScanAllDrives.HasValue); }

        [XmlElement("ServerLogPath", Form = XmlSchemaForm.Unqualified)]
        public string ServerLogPath { get; set; }

        [XmlElement("TruncateLogsWhenExceed", Form = XmlSchemaForm.Unqualified)]
        public int? TruncateLogsWhenExceed { get; set; }
        public bool ShouldSerializeTruncateLogsWhenExceed() { return (TruncateLogsWhenExceed.HasValue); }

        [XmlElement("TruncateLogsTo", Form = XmlSchemaForm.Unqualified)]
        public int? TruncateLogsTo { get; set; }
        public bool ShouldSerializeTruncateLogsTo() { return (TruncateLogsTo.HasValue); }

        [XmlElement("AdminEmail", Form = XmlSchemaForm.Unqualified)]
        public string AdminEmail { get; set; }

        [XmlElement("FailuresLimit", Form = XmlSchemaForm.Unqualified)]
        public int? FailuresLimit { get; set; }
        public bool ShouldSerializeFailuresLimit() { return FailuresLimit.HasValue; }

        /// <summary>
        /// Separate from the RetryInterval element inside each Connection; this one sits directly
        /// under the profile.
        /// </summary>
        [XmlElement("RetryInterval", Form = XmlSchemaForm.Unqualified)]
        public int? RetryInterval { get; set; }
        public bool ShouldSerializeRetryInterval() { return RetryInterval.HasValue; }

        [XmlElement("RetryFailedBackup", Form = XmlSchemaForm.Unqualified)]
        public int? RetryFailedBackup { get; set; }
        public bool ShouldSerializeRetryFailedBackup() { return RetryFailedBackup.HasValue; }
        
        [XmlElement("DriveFreeSpaceLimit", Form = XmlSchemaForm.Unqualified)]
        public int? DriveFreeSpaceLimit { get; set; }
        public bool ShouldSerializeDriveFreeSpaceLimit() { return (DriveFreeSpaceLimit.HasValue); }

        /// <summary>
        /// Serialized as repeated FileNameFilter elements with no wrapper element; a null list
        /// writes nothing.
        /// </summary>
        [XmlElement("FileNameFilter", Form = XmlSchemaForm.Unqualified)]
        public List<string> FileNameFilters { get; set; }

        [XmlElement("PSTToBackup", Form = XmlSchemaForm.Unqualified)]
        public PSTToBackup PSTToBackup { get; set; }
        
        /// <summary>
        /// FolderToBackup handles its own XML: it writes one Folder element per entry, or the text
        /// "*" when its list is empty, and reading an empty FolderToBackup element leaves the list
        /// empty.
        /// </summary>
        [XmlElement("FolderToBackup", Form = XmlSchemaForm.Unqualified)]
        public FolderToBackup FolderToBackup { get; set; }

        /// <summary>
        /// Same format as FolderToBackup, using FolderClass child elements.
        /// </summary>
        [XmlElement("FolderClassToBackup", Form = XmlSchemaForm.Unqualified)]
        public FolderClassToBackup FolderClassToBackup { get; set; }
        
        [XmlElement("SkipFolders", Form = XmlSchemaForm.Unqualified)]
        public SkipFolders SkipFolders { get; set; }

        [XmlElement("SyncPrivateItems", Form = XmlSchemaForm.Unqualified)]
        public bool? SyncPrivateItems { get; set; }
        public bool ShouldSerializeSyncPrivateItems() { return (SyncPrivateItems.HasValue); }
        
        [XmlElement("SyncCustomForms", Form = XmlSchemaForm.Unqualified)]
        public bool? SyncCustomForms { get; set; }
        public bool ShouldSerializeSyncCustomForms() { return (SyncCustomForms.HasValue); }

        [XmlElement("SyncInLastMonths", Form = XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonths { get; set; }
        public bool ShouldSerializeSyncInLastMonths() { return (SyncInLastMonths.HasValue); }

        [XmlElement("SyncInLastMonthsCalendar", Form = XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsCalendar { get; set; }
        public bool ShouldSerializeSyncInLastMonthsCalendar() { return (SyncInLastMonthsCalendar.HasValue); }

        [XmlElement("SyncInLastMonthsJournal", Form = XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsJournal { get; set; }
        public bool ShouldSerializeSyncInLastMonthsJournal() { return (SyncInLastMonthsJournal.HasValue); }

        [XmlElement("SyncInLastMonthsMails", Form = XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsMails { get; set; }
        public bool ShouldSerializeSyncInLastMonthsMails() { return (SyncInLastMonthsMails.HasValue); }

        [XmlElement("SyncInLastMonthsTasks", Form = XmlSchemaForm.Unqualified)]
        public int? SyncInLastMonthsTasks { get; set; }
        public bool ShouldSerializeSyncInLastMonthsTasks() { return (SyncInLastMonthsTasks.HasValue); }

        [XmlElement("EnableHistoryBackup", Form = XmlSchemaForm.Unqualified)]
        public bool? EnableHistoryBackup { get; set; }
        public bool ShouldSerializeEnableHistoryBackup() { return (EnableHistoryBackup.HasValue); }

        [XmlElement("HistoryScheduling", Form = XmlSchemaForm.Unqualified)]
        public Scheduling HistoryScheduling { get; set; }

	    [XmlElement("PasswordMode", Form = XmlSchemaForm.Unqualified)]
	    public PasswordMode? PasswordMode { get; set; }
		public bool ShouldSerializePasswordMode() { return PasswordMode.HasValue; }

        [XmlElement("DeleteDeletedItems", Form = XmlSchemaForm.Unqualified)]
        public bool? DeleteDeletedItems { get; set; }
        public bool ShouldSerializeDeleteDeletedItems() { return (DeleteDeletedItems.HasValue); }

        [XmlElement("DeleteDeletedFolders", Form = XmlSchemaForm.Unqualified)]
        public bool? DeleteDeletedFolders { get; set; }
        public bool ShouldSerializeDeleteDeletedFolders() { return (DeleteDeletedFolders.HasValue); }      

        [XmlElement("DeleteDeletedPSTFiles", Form = XmlSchemaForm.Unqualified)]
        public bool? DeleteDeletedPSTFiles { get; set; }
        public bool ShouldSerializeDeleteDeletedPSTFiles() { return (DeleteDeletedPSTFiles.HasValue); }

        [XmlElement("SkipNonLocalPSTs", Form = XmlSchemaForm.Unqualified)]
        public bool? SkipNonLocalPSTs { get; set; }
        public bool ShouldSerializeSkipNonLocalPSTs() { return (SkipNonLocalPSTs.HasValue); }
       
        [XmlElement("BackupType", Form = XmlSchemaForm.Unqualified)]
        public BackupType? BackupType { get; set; }
        public bool ShouldSerializeBackupType() { return (BackupType.HasValue); }

        [XmlElement("Scheduling", Form = XmlSchemaForm.Unqualified)]
        public Scheduling Scheduling { get; set; }

        [XmlElement("UseShadowCopy", Form = XmlSchemaForm.Unqualified)]
        public bool? UseShadowCopy { get; set; }
        public bool ShouldSerializeUseShadowCopy() { return (UseShadowCopy.HasValue); }
        
        [XmlElement("CreateNewPSTOnFileCopy", Form = XmlSchemaForm.Unqualified)]
        public bool? CreateNewPSTOnFileCopy { get; set; }
        public bool ShouldSerializeCreateNewPSTOnFileCopy() { return (CreateNewPSTOnFileCopy.HasValue); }

        /// <summary>
        /// Each Connection becomes its own Connection element directly under the profile, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Connection", Form = XmlSchemaForm.Unqualified)]
        public List<Connection> Connections { get; set; }

        [XmlElement("LimitBackupSpace", Form = XmlSchemaForm.Unqualified)]
        public EnabledValue LimitBackupSpace { get; set; }

        [XmlElement("LimitBackupCount", Form = XmlSchemaForm.Unqualified)]
        public EnabledValue LimitBackupCount { get; set; }

        /// <summary>
        /// Validate the name to see whether it contains characters that
        /// could not be part of a profile name.
        /// </summary>
        /// <param name="profileName">the name of the profile</param>
        /// <returns>the validated profile name</returns>
        public static string ValidateName(string profileName)
        {
            // Collects the characters invalid in file names, those invalid in paths, and the
            // apostrophe into one string.
            string unsafeChars = new string(Path.GetInvalidFileNameChars()) +
                                 new string(Path.GetInvalidPathChars()) + "'";

            // Escapes the collected characters and wraps them in brackets to form a single
            // character class, so one pattern matches any of them.
            Regex rx = new Regex(String.Format("[{0}]", Regex.Escape(unsafeChars)));
            // Replaces each matched character with one underscore, so the length is unchanged; on
            // Windows, "Sales:Backup's" becomes "Sales_Backup_s". A null name makes Replace throw.
            profileName = rx.Replace(profileName, "_");

            return profileName;
        }

        /// <summary>
        /// Returns false for a null source, or if an exception interrupts the copy; in that case
        /// any assignments made before the exception stay in this profile.
        /// </summary>
        public bool SchedulingMerge(Profile obj)
        {
            if (obj == null)
                return false;

            try
            {
                // The history settings are copied every time, so a source with no history
                // scheduling clears it here too.
                HistoryScheduling = obj.HistoryScheduling;
                EnableHistoryBackup = obj.EnableHistoryBackup;
                // When the source has no backup type, this profile keeps its own type, scheduling
                // and limits.
                if (obj.BackupType.HasValue)
                {
                    BackupType = obj.BackupType;
                    // Scheduling and both limits are taken over only when the new type is
                    // Automatic; for any other type this profile keeps its current ones.
                    if (BackupType.Value == Enums.BackupType.Automatic)
                    {
                        Scheduling = obj.Scheduling;
                        LimitBackupCount = obj.LimitBackupCount;
                        LimitBackupSpace = obj.LimitBackupSpace;
                    }
                }

            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when all six scheduling-related settings match; a null argument
        /// returns false. The checks stop at the first mismatch.
        /// </summary>
        public bool SchedulingEquals(Profile obj)
        {
	        if (obj == null)
		        return false;

			if (!EnumsEquals(BackupType, obj.BackupType))
				return false;
	        if (!BoolsEquals(EnableHistoryBackup, obj.EnableHistoryBackup))
				return false;
	        // Scheduling and both limits are compared whatever the backup type is.
	        if (!ObjectsEquals(Scheduling, obj.Scheduling))
				return false;
	        if (!ObjectsEquals(HistoryScheduling, obj.HistoryScheduling))
				return false;
	        if (!ObjectsEquals(LimitBackupCount, obj.LimitBackupCount))
				return false;
	        if (!ObjectsEquals(LimitBackupSpace, obj.LimitBackupSpace))
				return false;

					return true;
        }

        /// <summary>
        /// Two nulls count as equal, and a null first value against a non-null second counts as
        /// different. Otherwise obj1.Equals decides, including when obj2 is null; for a type that
        /// does not override Equals, this means the same instance.
        /// </summary>
        private bool ObjectsEquals(object obj1, object obj2)
        {
            if (obj1 != null || obj2 != null)
            {
                if (obj1 == null)
                    return false;

                if (!obj1.Equals(obj2))
                    return false;
            }
            return true;
        }

        private bool BoolsEquals(bool? obj1, bool? obj2)
        {
            // Rejects the case where exactly one side is set, e.g. (null, false) gives false,
            // whereas (null, null) passes through and returns true.
            if ((!obj1.HasValue && obj2.HasValue) || (obj1.HasValue && !obj2.HasValue))
                return false;

            if (obj1.HasValue)
            {
                // Both sides are known to be set at this point, so reading obj2.Value cannot
                // throw; (true, true) gives true and (true, false) gives false.
                if (obj1.Value != obj2.Value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same logic as BoolsEquals, applied to the nullable backup type: unset equals unset, and
        /// set values must match exactly.
        /// </summary>
        private bool EnumsEquals(Enums.BackupType? obj1, Enums.BackupType? obj2)
        {
            if ((!obj1.HasValue && obj2.HasValue) || (obj1.HasValue && !obj2.HasValue))
                return false;

            if (obj1.HasValue)
            {
                if (obj1.Value != obj2.Value)
                    return false;
            }
            return true;
        }
	}
}
