/*
 * Tracks one pending request by its ID, stamping the local creation time and holding the answered
 * flag and the response bytes.
 */
using System;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public class VTransBachRequestHash
    {
        public bool Answerd;

        public DateTime Timestamp { get; set; }
        public byte[] ResponseBuffer { get; set; }
        public int ID { get; set; }
        public VTransBachRequestHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
    }
}
