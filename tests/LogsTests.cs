/*
 * Checks that each Logs call writes to the file chosen by its log type and appends rather than
 * overwrites. A new GUID in every message lets the asserts find this run's lines among entries
 * left by earlier runs.
 */
using System;
using System.IO;
using Xunit;

namespace SolnoLin.Tests
{
    public class LogsTests
    {
        private static string Read(string fileName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            // A missing file reads as empty, so a missing log makes the Contains asserts fail and
            // makes DoesNotContain pass.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        [Fact]
        public void EachCallAppendsATimestampedEntryToItsFile()
        {
            string stamp = Guid.NewGuid().ToString("N");
            Exception fault;
            // The exception is thrown and caught so that it carries a stack trace for the "Stack
            // Trace : " check.
            try { throw new InvalidOperationException("fault " + stamp); }
            catch (InvalidOperationException e) { fault = e; }

            Logs.WriteErrorLog("message " + stamp, ErrorLogType.Service);
            Logs.WriteErrorLog(fault, ErrorLogType.UI);
            Logs.WriteErrorLog("context " + stamp, fault, ErrorLogType.Service);
            Logs.WriteDebugLog("debug " + stamp, DebugLogType.UI);

            string serviceErrors = Read(Constants.SERVICE_ERROR_LOG_FILENAME);
            Assert.Contains("Error : message " + stamp, serviceErrors);
            // The overload that takes a message and an exception writes them as "message,
            // exception message" after "Error : ".
            Assert.Contains("Error : context " + stamp + ", fault " + stamp, serviceErrors);
            string uiErrors = Read(Constants.UI_ERROR_LOG_FILENAME);
            Assert.Contains("Error : fault " + stamp, uiErrors);
            Assert.Contains("Stack Trace : ", uiErrors);
            Assert.Contains("DateTime : ", uiErrors);
            Assert.Contains("Error : debug " + stamp, Read(Constants.UI_DEBUG_LOG_FILENAME));
            // A UI debug entry must not appear in the service debug file.
            Assert.DoesNotContain("debug " + stamp, Read(Constants.SERVICE_DEBUG_LOG_FILENAME));

            // A later entry is appended, not written over the earlier one.
            Logs.WriteErrorLog("second " + stamp, ErrorLogType.Service);
            serviceErrors = Read(Constants.SERVICE_ERROR_LOG_FILENAME);
            Assert.Contains("message " + stamp, serviceErrors);
            Assert.Contains("second " + stamp, serviceErrors);
        }
    }
}
