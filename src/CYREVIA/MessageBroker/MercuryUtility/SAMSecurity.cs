namespace CYREVIA.MessageBroker.MercuryUtility
{
    /// <summary>
    /// Encoding of the data exchanged with the SAM's DES command under the session XOR key.
    /// </summary>
    public static class SAMSecurity
    {
        /// <summary>
        /// XORs pData in place with pKey, repeated over its length; applied twice it gives the
        /// data back, so it both encodes a command and decodes its answer.
        /// </summary>
        public static void EncodeDataDES(ref byte[] pKey, ref byte[] pData)
        {
            for (int i = 0; i < pData.Length; i++)
                pData[i] = (byte)(pData[i] ^ pKey[i % pKey.Length]);
        }
    }
}
