/*
 * Lists two framework versions, with NET3 equal to 0 and NET4 to 1.
 */
using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    [CLSCompliant(true)]
    public enum NETVersionType
    { 
        NET3,
        NET4
    }
}
