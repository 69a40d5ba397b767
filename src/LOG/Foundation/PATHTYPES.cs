using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// absolute, or relative paths in calls
    /// </summary>
    [CLSCompliant(true)]
    public enum PATHTYPES    
    { 
        /// <summary>
        /// relative path
        /// </summary>
        Relative, 
        /// <summary>
        /// absolute path
        /// </summary>
        Absolute 
    }

}
