/*
 * Tests the shadow copy provider both through a WCF BasicHttpBinding endpoint and called directly.
 * A copy is requested under a caller-chosen id, and the result is polled by that id until it is
 * complete. A successful copy sits at its own path with the same bytes until ReleaseShadowCopy
 * deletes it and forgets the id. A missing source is reported in the result's Error and logged,
 * and many parallel requests must each keep a completed result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using SoltaNor.Common.Data;
using SoltaNor.Common.Interfaces;
using ValraTia.ShadowCopySvcLib;
using ValraTia.ShadowCopySvcLib.Contract;
using Xunit;

namespace Tests
{
    public class ShadowCopySvcTests
    {
        private readonly RecordingLogger logger = new RecordingLogger();

        private void CopyThroughService(string filePath, Action<IShadowCopySvc, Guid, ShadowResult> check)
        {
            // Port 0 makes the OS pick a free port. The listener is stopped again so the service
            // host can bind that port.
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)portFinder.LocalEndpoint).Port + "/ShadowCopy";
            portFinder.Stop();

            // The host serves this one provider instance, which shares the test's recording
            // logger.
            ServiceHost host = new ServiceHost(new FtShadowCopyProvider(logger));
            host.AddServiceEndpoint(typeof(IShadowCopySvc), new BasicHttpBinding(), address);
            host.Open();
            try
            {
                IShadowCopySvc service = new ChannelFactory<IShadowCopySvc>(new BasicHttpBinding(), address).CreateChannel();
                Guid id = Guid.NewGuid();
                service.MakeShadowCopy(filePath, id);
                ShadowResult result = service.GetResult(id);
                // The copy completes asynchronously, so the result is polled while it is null or
                // incomplete, up to 100 times 50 ms, about five seconds.
                for (int i = 0; i < 100 && (result == null || !result.IsComplete); i++)
                {
                    Thread.Sleep(50);
                    result = service.GetResult(id);
                }
                check(service, id, result);
            }
            finally
            {
                // The host is closed in finally, so the endpoint is released even when an
                // assertion throws.
                host.Close();
            }
        }

        [Fact]
        public void CopiesFileAndReleasesCopy()
        {
            string filePath = Path.GetTempFileName();
            File.WriteAllBytes(filePath, new byte[] { 1, 2, 3, 4 });

            CopyThroughService(filePath, (service, id, result) =>
            {
                Assert.True(result.IsComplete);
                Assert.Null(result.Error);
                Assert.NotEqual(filePath, result.CopiedFilePath);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(result.CopiedFilePath));

                // Releasing deletes the copied file and removes the id, so GetResult then returns
                // null.
                service.ReleaseShadowCopy(id);

                Assert.False(File.Exists(result.CopiedFilePath));
                Assert.Null(service.GetResult(id));
            });
            File.Delete(filePath);
        }

        [Fact]
        public void MissingFileGivesErrorResultAndLogsIt()
        {
            // A unique file name in the temp folder that is never created, so the copy must fail.
            string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pst");

            CopyThroughService(filePath, (service, id, result) =>
            {
                Assert.True(result.IsComplete);
                Assert.Null(result.CopiedFilePath);
                Assert.Contains(filePath, result.Error.Message);
            });

            Assert.Contains(logger.Lines, l => l.Key == LogErrorTypes.Error && l.Value.Contains(filePath));
        }

        [Fact]
        public void ConcurrentRequestsKeepEveryResult()
        {
            // The provider is called directly, without WCF, with 10000 ids in parallel. The test
            // expects every result complete right after the loop, with no polling.
            FtShadowCopyProvider provider = new FtShadowCopyProvider(logger);
            string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pst");
            Guid[] ids = Enumerable.Range(0, 10000).Select(i => Guid.NewGuid()).ToArray();

            Parallel.ForEach(ids, id => provider.MakeShadowCopy(filePath, id));

            Assert.All(ids, id => Assert.True(provider.GetResult(id).IsComplete));
        }

        /// <summary>
        /// Records each logged entry as its type and message so tests can search the lines.
        /// </summary>
        private class RecordingLogger : ILogger
        {
            public readonly List<KeyValuePair<LogErrorTypes, string>> Lines = new List<KeyValuePair<LogErrorTypes, string>>();

            public void Log(Exception exception, LogErrorTypes type)
            {
                // Exception overloads record the exception's ToString text.
                Log(exception.ToString(), type);
            }

            public void Log(String message, LogErrorTypes type)
            {
                // The lock is needed because the provider may log from several threads at once, as
                // in the parallel test.
                lock (Lines)
                {
                    Lines.Add(new KeyValuePair<LogErrorTypes, string>(type, message));
                }
            }

            public void LogEvent(Exception excepton, LogErrorTypes type)
            {
                Log(excepton.ToString(), type);
            }

            public void LogEvent(String message, LogErrorTypes type)
            {
                Log(message, type);
            }
        }
    }
}
