/*
 * Signature for processing one message: takes raw data, a header and a processor object, writes
 * the reply through the ref array, and returns bool.
 */
using System;
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;

namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    [Unbreakable]
    public delegate bool ProcessMessageClassDelegate(byte[] pData, ref byte[] lReplyData, ProtocolHeader lHeader, Object lClassProcessor);
}
