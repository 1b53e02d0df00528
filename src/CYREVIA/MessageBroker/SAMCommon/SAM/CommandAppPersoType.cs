/*
 * Three serializable personalisation command kinds, numbered implicitly 0, 1 and 2 in declaration
 * order.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    using System;

    [Serializable]
    public enum CommandAppPersoType
    {
        Authenticate,
        WriteSector,
        ChangeKey
    }
}
