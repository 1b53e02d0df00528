/*
 * Identifies key kinds by number; values are partly implicit and partly explicit, so declaration
 * order differs from numeric order.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public enum T_KEYTYPE
    {
        /// <summary>
        /// KEY_NONE through KEY_CYREVIA00 take 0 to 3 implicitly.
        /// </summary>
        KEY_NONE,
        KEY_STANDARD00,
        KEY_STANDARD01,
        KEY_CYREVIA00,
        KEY_RC00 = 11,
        /// <summary>
        /// Takes 12, one past KEY_RC00. KEY_CYREVIA02 is 0x15, which is 21.
        /// </summary>
        KEY_CYREVIA01,
        KEY_CYREVIA02 = 0x15,
        /// <summary>
        /// The numbers 4, 5 and 10 have no name in this enum.
        /// </summary>
        KEY_TRANSPORT00 = 6,
        KEY_SOLVOTEC = 7,
        KEY_DYN01 = 8,
        KEY_SAM_CYREVIA = 9,
        KEY_SPARK = 13,
        KEY_BRT = 14,
        KEY_LOCK_BRT = 15,
        KEY_BRT_DES = 16,
        KEY_EOD = 17,
        KEY_LOWLOCK = 18,
        KEY_METRO_01 = 19,
        KEY_RJSTU_01 = 20
    }
}
