/*
 * Admin connection outcome codes: zero means success, and each negative value names a failure.
 */
namespace SoltaNor.Common.Data.Enums
{
    public enum AdminConnectionResult
    {
        Success = 0,
        Timeout = -1,
        IncorrectOrRequiredPassword = -2,
        Blocked = -3,
        Failed = -4,
    }
}
