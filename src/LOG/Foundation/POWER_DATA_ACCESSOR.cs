/*
 * Gives numbered access kinds, with explicit values leaving gaps at 3 to 8 and 13 to 15.
 */
namespace PRIRETIA.ACE.LOG.Foundation
{
    public enum POWER_DATA_ACCESSOR
    {
        ACCESS_AC_POWER_SETTING_INDEX = 0,
        ACCESS_DC_POWER_SETTING_INDEX,
        ACCESS_FRIENDLY_NAME,
        ACCESS_POSSIBLE_VALUE_MIN = 9,
        ACCESS_POSSIBLE_VALUE_MAX = 10,
        ACCESS_POSSIBLE_VALUE_INCREMENT = 11,
        ACCESS_POSSIBLE_VALUE_UNITS = 12,
        ACCESS_SCHEME = 16,
        /// <summary>
        /// Members without a value count on from the one before, so ACCESS_SUBGROUP is 17 and
        /// ACCESS_CREATE_SCHEME is 20.
        /// </summary>
        ACCESS_SUBGROUP,
        ACCESS_INDIVIDUAL_SETTING,
        ACCESS_ACTIVE_SCHEME,
        ACCESS_CREATE_SCHEME,
    }

}
