/*
 * Uses explicit values, and ProcessorPowerPolicyDc takes 19 by following the member before it.
 */
namespace PRIRETIA.ACE.LOG.Foundation
{
    public enum POWER_INFORMATION_LEVEL
    {
        SystemPowerCapabilities = 4,
        ProcessorPowerPolicyAc = 18,
        ProcessorPowerPolicyDc,
        ProcessorPowerPolicyCurrent = 22,
    }

}
