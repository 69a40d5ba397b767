namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// The type under which objects are published in and connected from the communication domain.
    /// MBRO implements it, so every published object has an infinite lifetime.
    /// </summary>
    public interface IMBRO
    {
    }
}
