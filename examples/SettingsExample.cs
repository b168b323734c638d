/*
 * Reads a settings XML file into Settings and prints one line per profile. It then overwrites the
 * same file with the object serialized again, so each run rewrites the file in whatever form
 * XmlSerializer produces.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SoltaNor.Common.SpbClient.Data;

namespace Examples
{
    /// <summary>
    /// Loads a settings file, prints each profile's schedule and writes the file back.
    /// </summary>
    public static class SettingsExample
    {
        public static void Run(string path)
        {
            // One serializer is used for both directions, so the written file has the same shape
            // as the one read.
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            Settings settings;
            // The read stream is closed before File.Create below opens the same path for writing.
            using (FileStream stream = File.OpenRead(path))
            {
                settings = (Settings)serializer.Deserialize(stream);
            }

            foreach (Profile profile in settings.Profiles)
            {
                Scheduling scheduling = profile.Scheduling;
                // A profile without a schedule gets a short line and is skipped, because every
                // later field comes from scheduling.
                if (scheduling == null)
                {
                    Console.WriteLine("{0}: {1}, no schedule", profile.Name, profile.BackupType);
                    continue;
                }
                // Each time is printed in 24-hour form, so 2:05 PM shows as 14:05, and the times
                // are joined with single spaces.
                Console.WriteLine("{0}: {1} {2}, every {3}, days {4}, times {5}", profile.Name, profile.BackupType, scheduling.Type, scheduling.Every,
                    scheduling.GetDays(), String.Join(" ", scheduling.Times.Select(t => t.GetTime().ToString("HH:mm"))));
            }

            // File.Create truncates the existing file before the settings are written back.
            using (FileStream stream = File.Create(path))
            {
                serializer.Serialize(stream, settings);
            }
        }
    }
}
