using System;
using System.IO;
using System.Runtime.CompilerServices;
using PRIRETIA.ACE.LOG.Foundation;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// Logging, report and throw, client lists and the caller's caller, through LogMessages.
    /// </summary>
    public class LogMessageTests
    {
        private static readonly string Pid = "[" + System.Diagnostics.Process.GetCurrentProcess().Id + "]";

        [Fact]
        public void EntriesGoToTheLogFileWhileConnectedAndToStandardErrorOtherwise()
        {
            string log = Log.During(() =>
            {
                LogMessages.LogError("disk full");
                LogMessages.Exception(new InvalidOperationException("bad state"));
                LogMessages.Exception(new InvalidOperationException("bad state"), "Save");
            });
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} Error \[\d+\] disk full\r?\n", log);
            Assert.Contains("Exception " + Pid + " Exception: bad state", log);
            Assert.Contains("Exception " + Pid + " Exception <Save>: bad state", log);

            TextWriter standardError = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                LogMessages.LogError("not connected");
            }
            finally
            {
                Console.SetError(standardError);
            }
            Assert.Contains("Error " + Pid + " not connected", captured.ToString());
        }

        [Fact]
        public void ReportsLogThenThrowWhatTheirNameSays()
        {
            Exception cause = new TimeoutException("no answer");
            string log = Log.During(() =>
            {
                Assert.Equal("device", Assert.Throws<ArgumentNullException>(() => LogMessages.ReportNullArgumentAndThrowException("device")).ParamName);
                Assert.Throws<NullReferenceException>(() => LogMessages.ReportNullObjectAndThrowException("reader"));
                LogMessages.ReportNullObject("writer");
                Assert.Equal("port busy", Assert.Throws<Exception>(() => LogMessages.ReportErrorAndThrowException("port busy")).Message);
                Assert.Same(cause, Assert.Throws<Exception>(() => LogMessages.ReportExceptionAndThrowException(cause, "Connect")).InnerException);
                Assert.Same(cause, Assert.Throws<Exception>(() => LogMessages.ReportExceptionAndThrowException(cause)).InnerException);
            });
            Assert.Contains("Error " + Pid + " Null Parameters: device", log);
            Assert.Contains("reader", log);
            Assert.Contains("writer", log);
            Assert.Contains("Error " + Pid + " port busy", log);
            Assert.Contains("Exception " + Pid + " Exception <Connect>: no answer", log);
            Assert.Contains("Exception " + Pid + " Exception <>: no answer", log);
        }

        [Fact]
        public void ClientListsCombineAndRemoveUnderTheLock()
        {
            string calls = "";
            Action first = () => calls += "1";
            Action second = () => calls += "2";
            object listLock = new object();
            Delegate list = null;
            string log = Log.During(() =>
            {
                Assert.True(LogMessages.CombineClient(listLock, ref list, first, "Start", "first client"));
                Assert.True(LogMessages.CombineClient(listLock, ref list, second, "Start", "second client"));
                ((Action)list)();
                Assert.True(LogMessages.RemoveClient(listLock, ref list, first, "Stop", "first client"));
                ((Action)list)();
                Assert.False(LogMessages.RemoveClient(listLock, ref list, first, "Stop", "first client again"));
            });
            Assert.Equal("122", calls);
            Assert.Contains("Debug " + Pid + " Start added client: second client", log);
            Assert.Contains("Stop did not find client: first client again", log);
        }

        [Fact]
        public void NameOfMyCallerNamesTheCallersCaller()
        {
            Assert.Equal("NameOfMyCallerNamesTheCallersCaller", Callee());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Callee()
        {
            return LogMessages.NameOfMyCaller();
        }
    }
}
