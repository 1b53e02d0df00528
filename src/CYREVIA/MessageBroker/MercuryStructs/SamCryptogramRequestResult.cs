/*
 * Turns a status-coded byte buffer into a cryptogram result and can write it back as bytes. The
 * constructor reads a header, the embedded request and padding. It then branches on the status
 * code: only 9999 fills the cryptogram, the credit data and the trailing APDU command. ToArray
 * writes the same header and padding layout, then appends whichever of those payload parts are
 * set.
 */
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.SAMCommon;
using System.Diagnostics;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public class SamCryptogramRequestResult
    {
        /// <summary>
        /// Raw status code from the buffer, kept so ToArray can write it back; it stays 0 when the
        /// object is built from null data.
        /// </summary>
        private int _status;

        #region properties

        public string ErrorMessage { get; set; }
        public byte[] CreditInfoArray { get; set; }
        public byte[] Cryptogram { get; set; }
        public SamCryptogramRequest OriginalRequest { get; set; }
        public SamCryptogramResultStatus Status { get; set; }
        public TSAMCreditInfo CreditInfo { get; set; }
        public byte[] ApduCommand { get; set; }

        #endregion

        /// <summary>
        /// Builds a failed result that carries only the request, without parsing any bytes.
        /// </summary>
        public static SamCryptogramRequestResult EmptyResult(SamCryptogramRequest pRequest)
        {
            var result = new SamCryptogramRequestResult(null);
            result.ErrorMessage = "EMPTYRESULT";
            result.Status = SamCryptogramResultStatus.Failure;
            result.OriginalRequest = pRequest;
            return result;
        }

        public SamCryptogramRequestResult(byte[] pData)
        {
            if (pData == null)
            {
                // With null data every property keeps its default value, so Status is left unset
                // here.
                return;
            }

            var reader = new ByteStreamReader(pData);
            reader.Skip(4); //length

            _status = reader.GetInt32();
            OriginalRequest = new SamCryptogramRequest(reader.GetBytes(SamCryptogramRequest.GetSize()));
            // These 23 bytes plus the next 4 make 27, the same count ToArray writes back as zeros.
            reader.Skip(23); //bytes not used - 21 mais 2 de offset
            reader.Skip(4); //length

            if (_status == 9999)
            {
                this.Status = SamCryptogramResultStatus.Success;

                this.Cryptogram = reader.GetBytes(12);
                CreditInfoArray = new byte[64];

                CreditInfoArray = reader.GetBytes(64);
                // The same 64 bytes are read twice, once raw and once field by field; 8 CSN + 18
                // PurseMan + 2×19 PurseTrans = 64, so the reader ends just past the block.
                reader.Skip(-64);

                CreditInfo = new TSAMCreditInfo
                {
                    CSN = reader.GetBytes(8),
                    PurseData = new TPurseData
                    {
                        PurseMan = (TPurseMan) StructureMarshal.FromBytes(reader.GetBytes(18), 18, typeof(TPurseMan)),
                        PurseTrans = new SAMCommon.TPurseTrans[2]
                    }
                };

                (CreditInfo.PurseData.PurseTrans[0]) = (SAMCommon.TPurseTrans) StructureMarshal.FromBytes(reader.GetBytes(19), 19, typeof(SAMCommon.TPurseTrans));
                CreditInfo.PurseData.PurseTrans[1] = (SAMCommon.TPurseTrans) StructureMarshal.FromBytes(reader.GetBytes(19), 19, typeof(SAMCommon.TPurseTrans));
                // Any bytes after the credit block are taken as the APDU command.
                ApduCommand = reader.ReadRemainingBytes();
            }
            else if (_status == 5555)
            {
                Debug.WriteLine("READER_BUSY");
                this.Status = SamCryptogramResultStatus.Failure;
                this.ErrorMessage = "READER BUSY";
            }
            else
            {
                 // Any other code, including 0, counts as a debit failure.
                 Debug.WriteLine("DEBIT_OPERATION_FAILURE");
                 this.ErrorMessage = "DEBIT_OPERATION_FAILURE";
                this.Status = SamCryptogramResultStatus.Failure;
            }
        }

        public byte[] ToArray()
        {
            var writter = new ByteStreamWritter();

            // The length word is a fixed 101, whatever follows.
            writter.WriteInt32(101); // length
            writter.WriteInt32(_status);
            // OriginalRequest must be set here, or this call throws.
            writter.WriteBytes(OriginalRequest.ToArray());
            writter.WriteBytes(new byte[27]);
            // Payload parts are written only when present, so a failed result ends after the 27
            // padding bytes.
            if (this.Cryptogram != null) writter.WriteBytes(this.Cryptogram);
            if (this.CreditInfoArray != null) writter.WriteBytes(this.CreditInfoArray);
            if (ApduCommand != null && ApduCommand.Length > 0) writter.WriteBytes(ApduCommand);
            
            return writter.ToArray();
        }
    }
}
