// Stand-in for the Volume Shadow Copy library, which this machine has not: a shadow copy here is
// a plain copy of the file, as it is at that moment, in a folder of its own under the temp folder.
using System;
using System.IO;
using SoltaNor.Common.Data;
using SoltaNor.Common.Interfaces;

namespace ForTeam.ShadowCopyLib
{
    public class ShadowCopy
    {
        /// <summary>
        /// Copies the file into the folder named by id and returns the copy's path.
        /// </summary>
        public string DoShadowCopy(string filePath, ref ILogger logger, Guid id)
        {
            if (!File.Exists(filePath))
            {
                throw new Exception("File to shadow copy not found: " + filePath);
            }

            string folder = GetFolder(id);
            Directory.CreateDirectory(folder);
            string copyPath = Path.Combine(folder, Path.GetFileName(filePath));
            File.Copy(filePath, copyPath, true);
            logger.LogEvent("Shadow copy of " + filePath + " made at " + copyPath, LogErrorTypes.Information);
            return copyPath;
        }

        public void ReleaseShadowCopy(Guid id)
        {
            string folder = GetFolder(id);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static string GetFolder(Guid id)
        {
            return Path.Combine(Path.GetTempPath(), id.ToString());
        }
    }
}
