namespace SoltaNor.Common.SpbClient.Data.Enums
{
    /// <summary>
    /// Only an Automatic backup runs on the profile's schedule and limits.
    /// </summary>
    public enum BackupType
    {

        Automatic,

        Manual,
    }
}
