/*
 * Lists five setting kinds, numbered 0 for Usability through 4 for NonCAAF.
 */
using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    [CLSCompliant(true)]
    public enum SETTINGTYPES
    {
        Usability,
        Action,
        Component,
        Default,
        NonCAAF
    }

}
