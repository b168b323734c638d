/*
 * Writes an error line to the trace output, stamped with the current time, the entry assembly's
 * version and the calling code's assembly, class, method, file and line. The public Error goes
 * through Log, which reads the stack frame two levels up and then hands off by log type to the
 * private Error that formats and writes the line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SoltaNor.Common.Data;

namespace SoltaNor.Common.SpbClient.Data
{
    public class FTLogFake
    {

        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        private static string AssemblyVersion
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                Version version = assembly.GetName().Version;
                // The build number is zero-padded, so version 1.2.34 gives "1.02.0034".
                return string.Format("{0}.{1:00}.{2:0000}", version.Major, version.Minor, version.Build);
            }
        }

        public static void Error(string message)
        {
            Log(message, LogErrorTypes.Error);
        }

        private static void Log(string message, LogErrorTypes logType)
        {
            // Frame 0 is Log and frame 1 is the public Error, so frame 2 is its caller; adding or
            // removing a call between them shifts the reported location. File and line need debug
            // symbols, and without them they come back as null and 0.
            StackFrame stackFrame = new StackFrame(2, true);
            string fileName = Path.GetFileName(stackFrame.GetFileName());
            int lineNumber = stackFrame.GetFileLineNumber();
            string assemblyName = stackFrame.GetMethod().Module.Assembly.GetName().Name;

            MethodBase methodInfo = stackFrame.GetMethod();

            switch (logType)
            {
                case LogErrorTypes.Error:
                    Error(message, methodInfo.ReflectedType.Name, methodInfo.Name, fileName, lineNumber, assemblyName);
                    break;
               }

        }
        private static void Error(string message, string className, string methodName, string fileName, int lineNumber, string assemblyName)
        {
            try
            {
                string msg = string.Format("Error: {0}: {1}: {2} {3} Method: {4}.{5} in {6} at {7}", DateTime.Now.ToString(DateTimeFormat),
                    AssemblyVersion, assemblyName, message,
                     className, methodName, fileName, lineNumber);

                Trace.WriteLine("Debug: " + msg);
                TraceListener listener = Trace.Listeners["DefaultListener"];
                if (listener != null)
                {
                    listener.WriteLine(msg);
                    listener.Flush();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Methid FTLog.Error cause error: " + ex.Message);
            }
        }
    }
}
