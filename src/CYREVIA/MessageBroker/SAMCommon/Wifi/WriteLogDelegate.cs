/*
 * Wifi-namespace logging signature taking level, type, message and params arguments, and returning
 * bool.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.SAMCommon.Wifi
{
    [Unbreakable]
    public delegate bool WriteLogDelegate(LogLevel pLogLevel, LogType pLogType, string pMessage, params object[] pArgs);
}
