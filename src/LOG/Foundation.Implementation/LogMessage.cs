using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    /// <summary>
    /// The log message service that LogMessages loads by name: entries go to the log file below
    /// Services.LocalAppDataPath while connected to the log manager, and to standard error otherwise.
    /// </summary>
    public class LogMessage : LogMessages
    {
        /// <summary>
        /// The open log file; null while not connected to the log manager.
        /// </summary>
        private StreamWriter logWriter_ = null;
        /// <summary>
        /// Guards logWriter_, since entries may come from any thread.
        /// </summary>
        private readonly object logLock_ = new object();
        /// <summary>
        /// The process id written with every entry.
        /// </summary>
        private static readonly int processId_ = Process.GetCurrentProcess().Id;

        #region logging

        /// <summary>
        /// Writes one line with the time, the message type, the process id and the text.
        /// </summary>
        protected override void LogGenMessage(MessageType messageType, string logInfo)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + messageType + " [" + processId_ + "] " + logInfo;
            lock (logLock_)
            {
                if (null != logWriter_)
                {
                    logWriter_.WriteLine(line);
                }
                else
                {
                    Console.Error.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Opens the log file for appending; other processes may append to it and read it meanwhile.
        /// </summary>
        protected override void ConnectToLogManagerImpl()
        {
            lock (logLock_)
            {
                if (null == logWriter_)
                {
                    Directory.CreateDirectory(LocalAppDataPath);
                    logWriter_ = new StreamWriter(new FileStream(Path.Combine(LocalAppDataPath, "ACE.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
                }
            }
        }

        /// <summary>
        /// Closes the log file; later entries go to standard error again.
        /// </summary>
        protected override void DisconnectToLogManagerImpl()
        {
            lock (logLock_)
            {
                if (null != logWriter_)
                {
                    logWriter_.Dispose();
                    logWriter_ = null;
                }
            }
        }

        #endregion

        #region client lists

        /// <summary>
        /// Combines the client into the list.
        /// </summary>
        protected override bool CombineClientIntoList(object lockObject, ref Delegate list, Delegate client, string caller, string description)
        {
            lock (lockObject)
            {
                list = Delegate.Combine(list, client);
            }
            LogGenMessage(MessageType.Debug, caller + " added client: " + description);
            return true;
        }

        /// <summary>
        /// Removes the client from the list; false when it is not in the list.
        /// </summary>
        protected override bool RemoveClientFromList(object lockObject, ref Delegate list, Delegate client, string caller, string description)
        {
            bool removed;
            lock (lockObject)
            {
                // Delegate.Remove hands back the same list when the client is not in it.
                Delegate remaining = Delegate.Remove(list, client);
                removed = !ReferenceEquals(remaining, list);
                list = remaining;
            }
            LogGenMessage(MessageType.Debug, caller + (removed ? " removed client: " : " did not find client: ") + description);
            return removed;
        }

        #endregion

        #region abrupt exit from function methods

        /// <summary>
        /// Logs the null argument, then throws ArgumentNullException for it.
        /// </summary>
        protected override void ReportNullArgumentThrowException(string s)
        {
            LogGenMessage(MessageType.Error, NullParameters + s);
            throw new ArgumentNullException(s);
        }

        /// <summary>
        /// Logs the null object, then throws NullReferenceException when asked to.
        /// </summary>
        protected override void ReportNullObjectMaybeException(string s, bool throwOne)
        {
            LogGenMessage(MessageType.Error, "Null Object: " + s);
            if (throwOne)
            {
                throw new NullReferenceException(s);
            }
        }

        /// <summary>
        /// Logs the error, then throws it.
        /// </summary>
        protected override void ReportErrorThenThrowException(string s)
        {
            LogGenMessage(MessageType.Error, s);
            throw new Exception(s);
        }

        /// <summary>
        /// Logs the exception as LogMessages.Exception does, then throws with it as the cause.
        /// </summary>
        protected override void ReportExceptionThenThrowException(Exception e, string where)
        {
            LogMessages.Exception(e, where);
            throw new Exception(e.Message, e);
        }

        #endregion

        /// <summary>
        /// Frame 0 is this method, 1 is LogMessages.NameOfMyCaller, 2 its caller, 3 the caller's caller. Neither of
        /// the first two can be inlined: this one is virtual and NameOfMyCaller is marked NoInlining.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string NameOfCallersCaller()
        {
            return new StackFrame(3, false).GetMethod().Name;
        }
    }
}
