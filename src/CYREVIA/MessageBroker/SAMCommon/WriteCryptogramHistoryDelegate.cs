/*
 * Signature recording a cryptogram from time, issuer, SAM serial, CTC and raw record bytes.
 */
using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    public delegate bool WriteCryptogramHistoryDelegate(DateTime pIssuedTime, int pIssuer, string pSamSerial, int pCTC, byte[] pCryptogramRecordData);
}
