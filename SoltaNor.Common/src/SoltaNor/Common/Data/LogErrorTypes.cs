/*
 * Three log severity levels, with Information being zero and the default.
 */
namespace SoltaNor.Common.Data {
    public enum LogErrorTypes {
        Information,
        Warning,
        Error
    }
}
