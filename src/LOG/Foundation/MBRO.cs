using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// exists because we always need to have an infinite lifetime for internal objects
    /// </summary>
    [Serializable]
    public abstract class MBRO : MarshalByRefObject, IMBRO
    {
        /// <summary>
        /// <see cref="PRIRETIA.ACE.LOG.Foundation.MBRO.InitializeLifetimeService"/>
        /// </summary>
        public sealed override object InitializeLifetimeService() { return null; }
    }
}
