/*
 * Logging signature taking a level, a type, a message and variable params arguments, and returning
 * bool.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    using global::CYREVIA.MessageBroker.CoreCommon;

    [Unbreakable]
    public delegate bool WriteLogDelegate(LogLevel pLogLevel, LogType pLogType, string pMessage, params object[] pArgs);
}
