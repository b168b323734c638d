/*
 * Hosts the shadow copy provider in process over WCF basic HTTP on a loopback port and calls it as
 * its own client. A Guid made by the client names the request. MakeShadowCopy starts the copy, and
 * GetResult is polled until the result is complete. The copy's path and size, or the error
 * message, are then printed, and ReleaseShadowCopy frees the copy. The host is closed in a finally
 * block, so the port is released even when a call throws.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using SoltaNor.Common.Data;
using SoltaNor.Common.Interfaces;
using ValraTia.ShadowCopySvcLib;
using ValraTia.ShadowCopySvcLib.Contract;

namespace Examples
{
    /// <summary>
    /// Hosts the shadow copy service on 127.0.0.1 and asks it for a copy of one file.
    /// </summary>
    public static class ShadowCopyExample
    {
        public static void Run(string filePath)
        {
            // Binding port 0 makes the OS pick a free port; the port is read back and the listener
            // stopped so the service host can bind it.
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();
            string address = "http://127.0.0.1:" + port + "/ShadowCopy";

            // Giving ServiceHost an object instance makes that one provider serve every call on
            // the endpoint, and it reports through the console logger.
            ServiceHost host = new ServiceHost(new FtShadowCopyProvider(new ConsoleLogger()));
            host.AddServiceEndpoint(typeof(IShadowCopySvc), new BasicHttpBinding(), address);
            host.Open();
            try
            {
                // The client uses the same binding and address as the endpoint; if they differed,
                // the calls would fail.
                ChannelFactory<IShadowCopySvc> factory = new ChannelFactory<IShadowCopySvc>(new BasicHttpBinding(), address);
                IShadowCopySvc service = factory.CreateChannel();
                Guid id = Guid.NewGuid();
                service.MakeShadowCopy(Path.GetFullPath(filePath), id);
                ShadowResult result = service.GetResult(id);
                // A null result counts as not yet complete, so polling continues every 100 ms.
                while (result == null || !result.IsComplete)
                {
                    Thread.Sleep(100);
                    result = service.GetResult(id);
                }

                // A set Error means the copy failed; CopiedFilePath is read only when Error is
                // null.
                if (result.Error != null)
                {
                    Console.WriteLine("Shadow copy failed: {0}", result.Error.Message);
                }
                else
                {
                    // FileInfo.Length needs the copy to still exist, which is why
                    // ReleaseShadowCopy comes only after this line.
                    Console.WriteLine("Copy: {0} ({1} bytes)", result.CopiedFilePath, new FileInfo(result.CopiedFilePath).Length);
                }
                service.ReleaseShadowCopy(id);
                factory.Close();
            }
            finally
            {
                host.Close();
            }
        }

        /// <summary>
        /// Every overload funnels into Log(string, type), which prints "[type] message"; an
        /// exception is reduced to its Message.
        /// </summary>
        private class ConsoleLogger : ILogger
        {
            public void Log(Exception exception, LogErrorTypes type)
            {
                Log(exception.Message, type);
            }

            public void Log(String message, LogErrorTypes type)
            {
                Console.WriteLine("[{0}] {1}", type, message);
            }

            public void LogEvent(Exception excepton, LogErrorTypes type)
            {
                Log(excepton.Message, type);
            }

            public void LogEvent(String message, LogErrorTypes type)
            {
                Log(message, type);
            }
        }
    }
}
