using System;

using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Generic log message serveice object.
    /// </summary>
    [CLSCompliant(true)]
    public abstract class LogMessages : Services
    {
        /// <summary>
        /// Constructor - blank in this case
        /// </summary>
        protected LogMessages() { }

        /// <summary>
        /// Runs once, before the first static member is used. The implementation type is looked up
        /// by name in a separate assembly, so a rename on either side is found only at run time.
        /// </summary>
        static LogMessages()
        {
            // The "as" cast gives null if the loaded type does not derive from LogMessages, so
            // every entry point checks the services before using them.
            logmessageDomainServices = Services.LoadAssembly("LOG.Foundation.Implementation", ".dll",
               "PRIRETIA.ACE.LOG.Foundation.Implementation.LogMessage", true) as LogMessages;
        }

        #region application log message reporting

        /// <summary>
        /// Write out an exception entry to the log manager
        /// </summary>
        /// <param name="e">exception to log</param>
        public static void Exception(Exception e)
        {
            // Every public entry point makes this check first, because a null service instance
            // would otherwise fail on the call that follows.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).LogGenMessage(MessageType.Exception, "Exception: " + e.Message);
        }

        /// <summary>
        /// Write out an exception entry to the log manager with a string to annotate. We check to ensure
        /// we have a set of logging services (e.g. the "domain services"), then calls to the specific log service
        /// (the specific type selected) to report the exception. No exceptions are generated at this level. The
        /// log manager knows where it is logging to so we don't need to pass in file names and the like
        /// </summary>
        /// <param name="e">exception to log</param>
        /// <param name="extra">string to add to the log message</param>
        public static void Exception(Exception e, string extra)
        {
            // The extra text is placed in angle brackets ahead of the exception message, so a null
            // extra leaves the brackets empty.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).LogGenMessage(MessageType.Exception,
                "Exception <" + extra + ">: " + e.Message);
        }

        /// <summary>
        /// Write out an error entry to the log manager. We check to ensure we have a set of logging services, 
        /// then calls to the specific log service (the specific type selected) to report the exception.
        /// No exceptions are generated at this level. The log manager knows where it is logging to so we
        /// don't need to pass in file names and the like
        /// </summary>
        /// <param name="logInfo">string to log</param>
        public static void LogError(string logInfo)
        {
            // The text is passed on unchanged as an Error entry. Only Exception entries get a
            // prefix at this level.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).LogGenMessage(MessageType.Error, logInfo);
        }

        /// <summary>
        /// Add a client delegate to a delegate list
        /// </summary>
        /// <param name="lockObject">object to lock while changing the list</param>
        /// <param name="list">the delegate list</param>
        /// <param name="client">the delegate to add</param>
        /// <param name="caller">the calling routine</param>
        /// <param name="description">extra string to add to the log message</param>
        /// <returns>the result of the specific log service</returns>
        public static bool CombineClient(object lockObject, ref Delegate list, Delegate client, 
            string caller, string description)
        {
            // The list is passed by reference so the implementation can replace the caller's
            // delegate field. Delegates are immutable, so combining always builds a new one.
            CheckServices(logmessageDomainServices);
            // The lock object comes from the caller, so every change to one list must pass the
            // same object.
            return (logmessageDomainServices as LogMessages).CombineClientIntoList(lockObject, 
                ref list, client, caller, description);
        }

        /// <summary>
        /// Remove a client delegate from a delegate list
        /// </summary>
        /// <param name="lockObject">object to lock while changing the list</param>
        /// <param name="list">the delegate list</param>
        /// <param name="client">the delegate to remove</param>
        /// <param name="caller">the calling routine</param>
        /// <param name="description">extra string to add to the log message</param>
        /// <returns>true if removed from list, false if couldn't find in list</returns>
        public static bool RemoveClient(object lockObject, ref Delegate list, Delegate client, 
            string caller, string description)
        {
            // This must use the same lock object that was used to add the client to this list.
            CheckServices(logmessageDomainServices);
            // Returns false when the client is not in the list, so the caller can tell a missed
            // removal apart.
            return (logmessageDomainServices as LogMessages).RemoveClientFromList(lockObject, 
                ref list, client, caller, description);
        }

        #endregion

        #region abrupt exit from function methods

        /// <summary>
        /// Write out a null argument entry in the log then throw an 
        /// exception back to the caller
        /// </summary>
        /// <param name="s">the text to write to the log</param>
        public static void ReportNullArgumentAndThrowException(string s)
        {
            // Whether this call returns or throws is up to the implementation. Callers should not
            // depend on code after it running.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ReportNullArgumentThrowException(s);
        }

        /// <summary>
        /// Write out a null object entry in the log then throw an 
        /// exception back to the caller
        /// </summary>
        /// <param name="s">the text to write to the log</param>
        public static void ReportNullObjectAndThrowException(string s)
        {
            // True asks the implementation to throw after logging. ReportNullObject passes false
            // for the same entry.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ReportNullObjectMaybeException(s, true );
        }

        /// <summary>
        /// Write out a null object entry in the log but do not throw an 
        /// exception back to the caller
        /// </summary>
        /// <param name="s">the text to write to the log</param>
        public static void ReportNullObject(string s)
        {
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ReportNullObjectMaybeException(s, false );
        }

        /// <summary>
        /// Write out an error message in the log then throw an 
        /// exception back to the caller
        /// </summary>
        /// <param name="m">the text to write to the log</param>
        public static void ReportErrorAndThrowException(string m)
        {
            // Only the message text is passed on. The exception type that is thrown is chosen by
            // the implementation.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ReportErrorThenThrowException(m);
        }
    
        /// <summary>
        /// Write out an exception message in the log then throw an 
        /// exception back to the caller
        /// </summary>
        /// <param name="e">the exception</param>
        /// <param name="where">the extra string to write where the exception happened </param>
        public static void ReportExceptionAndThrowException(Exception  e, string where)
        {
            // Passing null for where is allowed. The single-argument overload does exactly that.
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ReportExceptionThenThrowException(e, where);

        }

        /// <summary>
        /// Write out an exception message in the log then throw an 
        /// exception back to the caller
        /// </summary>
        /// <param name="e">the exception</param>
        public static void ReportExceptionAndThrowException(Exception e)
        {
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ReportExceptionThenThrowException(e, null);
        }

        #endregion

        #region misc methods to make some things easier

        /// <summary>
        /// What is the name of the function that called the function that
        /// called this one
        /// </summary>
        /// <returns>the name of the caller's caller</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string NameOfMyCaller()
        {
            // This adds its own stack frame, so the implementation has to count it when working
            // out which caller to name.
            CheckServices(logmessageDomainServices);
            return (logmessageDomainServices as LogMessages).NameOfCallersCaller();
        }

        /// <summary>
        /// Opens the link to the log manager through the loaded implementation.
        /// </summary>
        public static void ConnectToLogManager()
        {
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).ConnectToLogManagerImpl();
        }

        /// <summary>
        /// Pairs with ConnectToLogManager and releases the link through the same implementation.
        /// </summary>
        public static void DisconnectToLogManager()
        {
            CheckServices(logmessageDomainServices);
            (logmessageDomainServices as LogMessages).DisconnectToLogManagerImpl();
        }

        #endregion

        #region inherited must-implement methods

        /// <summary>
        /// Every public logging entry ends up here. The text arrives with any prefix already added.
        /// </summary>
        protected abstract void  LogGenMessage(MessageType messageType, string logInfo);

        protected abstract void ConnectToLogManagerImpl();

        protected abstract void DisconnectToLogManagerImpl();

        protected abstract bool CombineClientIntoList(object lockObject, ref Delegate list,
            Delegate client, string caller, string description);

        /// <summary>
        /// Remove a client delegate from a delegate list
        /// </summary>
        /// <param name="lockObject">object to lock while changing the list</param>
        /// <param name="list">the delegate list</param>
        /// <param name="client">the delegate to remove</param>
        /// <param name="caller">the calling routine</param>
        /// <param name="description">extra string to add to the log message</param>
        /// <returns>true if removed from list, false if couldn't find in list</returns>
        protected abstract bool RemoveClientFromList(object lockObject, ref Delegate list,
            Delegate client, string caller, string description);

        #endregion

        /// <summary>
        /// The public wrappers return straight after these calls, so any throwing must be done by
        /// the implementation.
        /// </summary>
        protected abstract void ReportNullArgumentThrowException(string s);

        protected abstract void ReportNullObjectMaybeException(string s, bool throwOne);

        protected abstract void ReportErrorThenThrowException(string s);

        protected abstract void ReportExceptionThenThrowException(Exception e, string where);

        /// <summary>
        /// Implementations must allow for the extra wrapper frame added by NameOfMyCaller.
        /// </summary>
        protected abstract string  NameOfCallersCaller();


    }
}
