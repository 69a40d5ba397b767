using System;
using System.Windows.Forms;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Communication services is a structural prototype that can be inherited from in order to access customizable communication
    /// services and allow the assembly to be inserted at runtime through dynamic assembly loading or at link-time.
    /// </summary>
    /// <remarks>
    /// The base class provides functionality to access additional functionality through interfaces.  This enables 
    /// adding end-user functionality to the framework by simply inserting a new assembly in which the end-user
    /// decides the implementation of their communication.
    /// </remarks>
    public abstract class Communications : Services
    {
        /// <summary>
        /// Constructor initializes derived class implicitly through dynamic assembly loading.
        /// </summary>
        static Communications()
        {
            // Runs once, the first time Communications is used. With no null guard, any value
            // already in the shared field is replaced. A failed load or a type that is not
            // Communications leaves it null, and every static call then throws from CheckServices.
            communicationDomainServices = LoadAssembly("LOG.Foundation.Implementation", ".dll", "PRIRETIA.ACE.LOG.Foundation.Implementation.Communication", true) as Communications;
        }
        #region Properties
        /// <summary>
        /// Gets the current ProcessID, caching it on first access.
        /// </summary>
        static public int ProcessID
        {
            // The first read fetches and caches the id; later reads return the cached value
            // without another process query.
            get
            {
                // -1 is the sentinel for not yet read, since a real process id is never negative.
                if (-1 == ProcessID_)
                {
                    // Disposing the Process object is not needed here; only its Id is read and the
                    // id stays fixed for the life of the process.
                    ProcessID_ = System.Diagnostics.Process.GetCurrentProcess().Id;
                }
                // Concurrent first reads may each query the process, but they store the same id,
                // so the result does not change.
                return ProcessID_;
            }
        }
        #endregion

        #region Private Static Member Fields
        /// <summary>
        /// ProcessID used to cache the ProcessID.
        /// </summary>
        static private int ProcessID_ = -1;
        #endregion

        #region Protected Methods
        /// <summary>
        /// Initializes the communications domain.
        /// </summary>
        /// <param name="locally">Whether or not this is a local calleds.</param>
        /// <param name="extraName">additional data used for creating the specific identitfier</param>
        public abstract void DDInitialize(bool locally, string extraName);
        /// <summary>
        /// Close out any existing data objects.
        /// </summary>
        /// <returns>nothing</returns>
        protected abstract void DestroyMe();
        /// <summary>
        /// Publish the object in the communication domain so that it can be retrieved by another AppDomain and reconnected back.
        /// </summary>
        /// <param name="obj">The object being published</param>
        /// <param name="publishType">The type of Service</param>
        /// <param name="objName">The method name.</param>
        /// <returns>bool of success.</returns>
        protected abstract bool PublishObjectImpl(IMBRO obj, string publishType, string objName);
        /// <summary>
        /// UnPublishes the object in the communication domain so that it can no longer be retrieved by another AppDomain.
        /// </summary>
        /// <param name="publishType">The type of Service</param>
        /// <param name="objName">The method name.</param>
        /// <returns>bool of success.</returns>
        protected abstract bool UnPublishObjectImpl(string publishType, string objName);
        /// <summary>
        /// Private Method used to connect objects so that they can be accessed by anothe AppDomain without a network connection.
        /// </summary>
        /// <remarks>
        /// This is intended to be an internal service and wont be published.  The Services model operates on a service available to other Apps.
        /// This is for intra-app communications.
        /// </remarks>
        /// <param name="objName">The string of the method.</param>
        /// <returns>The object being retrieved if it's available.</returns>
        protected abstract IMBRO ConnectToObjectImpl(string objName);
        /// <summary>
        /// Calls the Manager of Managers.  This is used to access alternative domains of computers.
        /// </summary>
        /// <param name="args">String argument list to pass to the MOM</param>
        protected abstract void CallMOMImpl(string[] args);
        /// <summary>
        /// Implements trimming the managed memory.
        /// </summary>
        protected abstract void TrimGCImpl();
        /// <summary>
        /// Implements trimming the working set.
        /// </summary>
        protected abstract void TrimWSImpl();
        #endregion

        #region Methods
        /// <summary>
        /// Initialize the communication.
        /// </summary>
        /// <param name="locally">Whether or not this is a local calleds.</param>
        /// <param name="extraName">Additional data used for creating the specific identitfier</param>
        static public void Initialize(bool locally, string extraName)
        {
            // Initialization is not implicit; callers must call this before relying on publish or
            // connect.
            CheckServices(communicationDomainServices);
            (communicationDomainServices as Communications).DDInitialize(locally, extraName);
        }
        /// <summary>
        /// Publishes an object for communications between processes.  This object must be known type that the other communication point recognizes.
        /// </summary>
        /// <param name="obj">The object being published</param>
        /// <param name="objName">The method name.</param>
        /// <returns>bool of success.</returns>
        static public bool PublishObject(IMBRO obj, string objName)
        {
            // Throws if the communication implementation was not loaded, rather than returning
            // false.
            CheckServices(communicationDomainServices);
            // Every object is published under the fixed type "Services", so object names must be
            // unique within that category.
            return (communicationDomainServices as Communications).PublishObjectImpl(obj, "Services", objName);
        }
        /// <summary>
        /// UnPublishes an object for communications between processes.
        /// </summary>
        /// <param name="objName">The method name.</param>
        /// <returns>bool of success.</returns>
        static public bool UnPublishObject(string objName)
        {
            // Uses the same "Services" category as PublishObject, so only names published through
            // that method can be removed here.
            CheckServices(communicationDomainServices);
            // Success or failure is decided by the implementation; nothing is checked beforehand.
            return (communicationDomainServices as Communications).UnPublishObjectImpl("Services", objName);
        }
        /// <summary>
        /// Connects to an object so that it can be used to communicate to a different process.
        /// </summary>
        /// <returns>object being connected can be null if it failed.</returns>
        static public IMBRO ConnectToObject(string objName)
        {
            // The result may be null when nothing is published under the name; callers must check
            // it.
            CheckServices(communicationDomainServices);
            // objName is passed unchecked, so null handling is left to the implementation.
            return (communicationDomainServices as Communications).ConnectToObjectImpl(objName);
        }
        /// <summary>
        /// Close out any existing data objects.
        /// </summary>
        /// <returns>nothing</returns>
        static public void Destroy()
        {
            // Throws if no implementation exists, so only call this once loading is known to have
            // succeeded.
            CheckServices(communicationDomainServices);
            (communicationDomainServices as Communications).DestroyMe();
        }
        /// <summary>
        /// Calls the Manager of Managers.
        /// </summary>
        /// <param name="args">String argument list to pass to the MOM</param>
        static public void CallMOM(string[] args)
        {
            // The argument array is passed unchecked to the implementation.
            CheckServices(communicationDomainServices);
            (communicationDomainServices as Communications).CallMOMImpl(args);
        }
        /// <summary>
        /// Trims the managed memory.
        /// </summary>
        static public void TrimGC()
        {
            // How aggressively managed memory is collected is decided entirely by the
            // implementation.
            CheckServices(communicationDomainServices);
            (communicationDomainServices as Communications).TrimGCImpl();
        }
        /// <summary>
        /// Trims the working set.
        /// </summary>
        static public void TrimWS()
        {
            // Working-set trimming is delegated to the implementation, like TrimGC.
            CheckServices(communicationDomainServices);
            (communicationDomainServices as Communications).TrimWSImpl();
        }
        #endregion
    }
}
