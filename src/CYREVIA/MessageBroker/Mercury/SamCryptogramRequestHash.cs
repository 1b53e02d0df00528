/*
 * Wraps a SamCryptogramRequest with the local time it was wrapped, plus an answered flag, a
 * response buffer and an ID that callers fill in after construction.
 */
using System;
using CYREVIA.MessageBroker.MercuryStructs;

namespace CYREVIA.MessageBroker.Mercury
{
    public class SamCryptogramRequestHash
    {
        public SamCryptogramRequest                      SamCryptogramRequest { get; set; }
        public DateTime                                  Timestamp            { get; set; }
        public bool                                      Answerd;
        public byte[]                                    ResponseBuffer       { get; set; }
        public Int32                                     ID                   { get; set; }
        
        public                          SamCryptogramRequestHash(SamCryptogramRequest pRequest)
        {
            SamCryptogramRequest = pRequest;
            // Local clock time, not UTC, taken once here; Answerd, ResponseBuffer and ID keep
            // their defaults (false, null, 0) until set.
            Timestamp            = DateTime.Now;
        }
    }
}
