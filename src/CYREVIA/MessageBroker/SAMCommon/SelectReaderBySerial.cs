/*
 * Signature that returns the SmartCardReader matching a serial string.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    public delegate SmartCardReader SelectReaderBySerial(string pSerial);
}
