/*
 * Defines a cache that stores text entries by localisation key and can be emptied in one call.
 */
namespace PRIRETIA.ACE.LOG.Foundation
{
    public interface ILocalisationCache
    {
        void AddLocalisation(ILocalisationKey key, string entry);

        string GetLocalisation(ILocalisationKey key);

        void ClearAllLocalisations();

    }
}
