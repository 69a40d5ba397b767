using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Exception and Error are used by the public wrappers. Debug has no public wrapper in
    /// LogMessages.
    /// </summary>
    public enum MessageType
    {
        Exception,
        Error,
        Debug,
    };

    /// <summary>
    /// The arguments array is handed to the routine when its queued entry runs.
    /// </summary>
    public delegate void QueueServerRoutine(object[] arguments);

    public interface IQueueServer
    {
        void NewEntry(QueueServerRoutine  routine, object[] arguments);

        /// <summary>
        /// When the flag is true, an entry that repeats the one just before it may be dropped.
        /// </summary>
        void NewEntry(QueueServerRoutine routine, object[] arguments,
            bool  pruneBackToBackDuplicatedEntry);

        /// <summary>
        /// kills all threads associated with this server, and empties the queue
        /// </summary>
        void Destroy(); 
    }
}
