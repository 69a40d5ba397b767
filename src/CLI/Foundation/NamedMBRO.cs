namespace PRIRETIA.ACE.CLI.Foundation
{
    /// <summary>
    /// An MBRO implementing INamed and no ancestry.
    /// </summary>
    public abstract class NamedMBRO : LOG.Foundation.MBRO, INamed
    {
        /// <summary>
        /// Fixed at construction. PersistentID_ starts equal to it and may later diverge through
        /// the protected setter.
        /// </summary>
        private readonly string InstanceName_;
        
        // PersistentID can be get any time and set between two persistences.
        private string PersistentID_;

        /// <summary>
        /// Protects default constructor
        /// </summary>
        /// <param name="InstanceName">Name for this instance</param>
        protected NamedMBRO(string InstanceName)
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
            // Only subclasses can change the ID. A null value is ignored and the previous ID is
            // kept, so the ID stays equal to the instance name until a non-null string replaces
            // it.
            protected set
            {
                if (value != null)
                    PersistentID_ = value;
            }
        }

        #endregion
    }
}
