/*
 * Requires each key to supply hashing, equality, a text form and a default value.
 */
using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    public interface ILocalisationKey
    {
        int GetHashCode();

        bool Equals(Object obj);

        string ToString();

        string defaultValue { get; }
    }
}
