namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Values relating to the type of product we're working on
    /// </summary>
    public enum AppProductType
    {
        /// <summary>
        /// we are a work station
        /// </summary>
        Workstation,
        /// <summary>
        /// we are a fusion product
        /// </summary>
        Fusion,
        /// <summary>
        /// we are something else
        /// </summary>
        Other
    }
}
