/*
 * Two power sources by implicit value, with DC as 0 and AC as 1.
 */
namespace PRIRETIA.ACE.LOG.Foundation
{
    public enum POWER_SOURCE
    {
        DC,
        AC,
    }
}
