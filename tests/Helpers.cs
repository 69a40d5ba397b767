using System;
using System.IO;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;
using Xunit;

// The facades keep their state in statics (the log file, the communication domain), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// Reads what a piece of code wrote to the log file.
    /// </summary>
    internal static class Log
    {
        /// <summary>
        /// Runs the action while connected to the log manager, and gives back what it added to the log file.
        /// </summary>
        public static string During(Action action)
        {
            string path = Path.Combine(Services.LocalAppDataPath, "ACE.log");
            LogMessages.ConnectToLogManager();
            long start = new FileInfo(path).Length;
            try
            {
                action();
            }
            finally
            {
                LogMessages.DisconnectToLogManager();
            }
            byte[] all = File.ReadAllBytes(path);
            return System.Text.Encoding.UTF8.GetString(all, (int)start, all.Length - (int)start);
        }
    }

    /// <summary>
    /// A named object, as a program of the framework derives one.
    /// </summary>
    [Serializable]
    public class Named : NamedO
    {
        public Named(string instanceName) : base(instanceName) { }
        public Named(Named old) : base(old) { }
        public void Persist(string persistentID) { PersistentID = persistentID; }
    }

    /// <summary>
    /// A named MBRO, to publish in the communication domain.
    /// </summary>
    public class Greeter : NamedMBRO
    {
        public Greeter(string instanceName) : base(instanceName) { }
    }
}
