/*
 * Declares a request/response send callback and a success-or-failure result enumeration.
 */
using System.Net.Sockets;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public delegate bool SendBufferToMonitor(byte[] pRequest, out byte[] pResponse, out int pResponseLength);

    public enum SendResult
    {
        Success,
        Failure
    }
}
