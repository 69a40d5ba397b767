using System;

namespace PRIRETIA.ACE.CLI.Foundation
{

    /// <summary>
    /// An object implementing INamed and no ancestry. This is used with persistence. Do not use MBRO because of the ID and other unnecessary data.
    /// </summary>
    [Serializable]
    public abstract class NamedO : INamed
    {
        /// <summary>
        /// The class is Serializable, so both names travel with the object. The instance name
        /// cannot change after construction.
        /// </summary>
        private readonly string InstanceName_;

        // PersistentID can be get any time and set between two persistences.
        private string PersistentID_;

        /// <summary>
        /// Protects default constructor
        /// </summary>
        /// <param name="InstanceName">Name for this instance</param>
        protected NamedO(string InstanceName)
        {
            if (InstanceName == null)
            {
                LOG.Foundation.LogMessages.ReportNullArgumentAndThrowException("InstanceName");
            }

            InstanceName_ = InstanceName;

            // set persistent name along with instance name
            // PersistentID will be changed if hook for persistent is in constructor. 
            PersistentID_ = InstanceName;
        }

        /// <summary>
        /// Copy constructor. It takes both names from the source, so a copy keeps a persistent ID
        /// that has already diverged from its instance name instead of resetting it to that name.
        /// </summary>
        protected NamedO(NamedO old)
        {
            if (old == null)
            {
                LOG.Foundation.LogMessages.ReportNullArgumentAndThrowException("old");
            }

            InstanceName_ = old.InstanceName;
            PersistentID_ = old.PersistentID;
        }

        #region INamed implementation

        /// <summary>
        /// Instance name.
        /// </summary>
        public string InstanceName
        {
            get { return InstanceName_; }
        }

        /// <summary>
        /// Name that is used for persistence mechanism.
        /// If this mechansim will be used OUTSIDE this framework we should keep PersistentName_
        /// independent of the InstanceName_ provided by the user (i.e, setupdevice1).
        /// We'll use InstanceName_ at the beginning.
        /// </summary>
        public string PersistentID
        {
            get { return PersistentID_; }
            // A null value is ignored and the previous ID is kept. Only subclasses can replace it.
            protected set
            {
                if (value != null)
                    PersistentID_ = value;
            }
        }

        #endregion
    }
}
