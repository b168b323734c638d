/*
 * Declares paired Log and LogEvent calls, each taking an exception or a message plus a
 * LogErrorTypes value.
 */
using System;
using SoltaNor.Common.Data;

namespace SoltaNor.Common.Interfaces
{
    /// <summary>
    /// Defines methods for logging
    /// </summary>
    public interface ILogger
    {
        void Log(Exception exception, LogErrorTypes type);
        void Log(String message, LogErrorTypes type);
        void LogEvent(Exception excepton, LogErrorTypes type);
        void LogEvent(String message, LogErrorTypes type);

    }
}
