using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    /// <summary>
    /// The communication service that Communications loads by name: a communication domain shared by processes
    /// and AppDomains over the .NET Remoting IPC channel.
    /// </summary>
    public class Communication : Communications
    {
        #region Private Member Fields
        /// <summary>
        /// The channel this process registered: one that serves and calls when it hosts the domain, a client channel
        /// when it joins one. Null before DDInitialize and after DestroyMe.
        /// </summary>
        private IChannel channel_ = null;
        /// <summary>
        /// The IPC port name of the domain.
        /// </summary>
        private string portName_ = null;
        /// <summary>
        /// What this process published, by URI.
        /// </summary>
        private readonly Dictionary<string, MarshalByRefObject> published_ = new Dictionary<string, MarshalByRefObject>();
        #endregion

        #region Communications implementation
        /// <summary>
        /// Hosts the domain named from extraName (locally) or joins it.
        /// </summary>
        public override void DDInitialize(bool locally, string extraName)
        {
            portName_ = "ACE." + extraName;
            channel_ = locally ? (IChannel)new IpcChannel(portName_) : new IpcClientChannel();
            ChannelServices.RegisterChannel(channel_, false);
        }

        /// <summary>
        /// Withdraws what this process published and unregisters its channel.
        /// </summary>
        protected override void DestroyMe()
        {
            lock (published_)
            {
                foreach (MarshalByRefObject obj in published_.Values)
                {
                    RemotingServices.Disconnect(obj);
                }
                published_.Clear();
            }
            if (null != channel_)
            {
                ChannelServices.UnregisterChannel(channel_);
                channel_ = null;
            }
        }

        /// <summary>
        /// Publishes obj under publishType/objName.
        /// </summary>
        protected override bool PublishObjectImpl(IMBRO obj, string publishType, string objName)
        {
            string uri = publishType + "/" + objName;
            try
            {
                RemotingServices.Marshal((MarshalByRefObject)obj, uri);
            }
            catch (RemotingException e)
            {
                LogMessages.Exception(e, "PublishObject " + uri);
                return false;
            }
            lock (published_)
            {
                published_[uri] = (MarshalByRefObject)obj;
            }
            return true;
        }

        /// <summary>
        /// Withdraws what was published under publishType/objName; false when nothing was.
        /// </summary>
        protected override bool UnPublishObjectImpl(string publishType, string objName)
        {
            string uri = publishType + "/" + objName;
            MarshalByRefObject obj;
            lock (published_)
            {
                if (!published_.TryGetValue(uri, out obj))
                {
                    return false;
                }
                published_.Remove(uri);
            }
            return RemotingServices.Disconnect(obj);
        }

        /// <summary>
        /// A proxy for the object that PublishObject published under objName, or null when there is none.
        /// </summary>
        protected override IMBRO ConnectToObjectImpl(string objName)
        {
            string url = "ipc://" + portName_ + "/Services/" + objName;
            IMBRO proxy = (IMBRO)Activator.GetObject(typeof(MBRO), url);
            try
            {
                // Getting the proxy reaches nothing; this first call does, and fails when nothing is published.
                proxy.ToString();
            }
            catch (Exception e) when (e is RemotingException || e is IOException || e is System.Net.Sockets.SocketException)
            {
                LogMessages.Exception(e, "ConnectToObject " + url);
                return null;
            }
            return proxy;
        }

        /// <summary>
        /// Starts the Manager of Managers with args. Its path is the MOMPath setting of the application's
        /// config, or MOM.exe beside the application.
        /// </summary>
        protected override void CallMOMImpl(string[] args)
        {
            string mom = ConfigurationManager.AppSettings["MOMPath"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MOM.exe");
            string arguments = string.Join(" ", args.Select(arg => "\"" + arg.Replace("\"", "\\\"") + "\""));
            Process.Start(new ProcessStartInfo(mom, arguments) { UseShellExecute = false }).Dispose();
        }

        /// <summary>
        /// A full collection, with the pending finalizers run and what they freed collected.
        /// </summary>
        protected override void TrimGCImpl()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Asks the operating system to trim this process's working set.
        /// </summary>
        protected override void TrimWSImpl()
        {
            SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
        }
        #endregion

        /// <summary>
        /// With -1 for both sizes, removes as many pages as possible from the working set.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);
    }
}
