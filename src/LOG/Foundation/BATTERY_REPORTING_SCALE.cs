/*
 * Pairs a granularity with a capacity, both as 64-bit signed values.
 */
namespace PRIRETIA.ACE.LOG.Foundation
{
    public struct BATTERY_REPORTING_SCALE
    {
        public long Granularity;
        public long Capacity;
    }

}
