/*
 * Serializable enum with two key selectors, 0x61 and 0x62, for personalisation authentication.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    using System;

    [Serializable]
    public enum AuthAppPersoType
    {
        KeyA = 0x61,
        Keyb = 0x62
    }
}
