/*
 * Builds, serializes and parses the result of a cryptogram debit request. One constructor fills it
 * from a SamBox Ethernet DebitResultItem by turning hex strings into bytes and filling two purse
 * transaction entries. A second constructor records the fields that ToArray writes, and a third
 * parses a byte array through GetCryptoResult. For version 0x01, ToArray and GetCryptoResult walk
 * the same field order: version byte, ID, status, the embedded CryptogramRequest, reader name,
 * balancer, then the operation data, which the parser reads as cryptogram and credit info. For any
 * other version only the version is kept.
 */
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.SAMCommon;
using System;
using System.Diagnostics;
using SamBoxEthStructs = CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public class CryptogramRequestResult
    {
        /// <summary>
        /// Length reported by GetSizeByVersion for version 0x01; it is used only there.
        /// </summary>
        const int _constCryptoResultV1_Size = 163;

        private byte _version;
        private CryptogramResultStatus _resultStatus;
        private CryptogramRequest _originalRequest;
        private TSAMCreditInfo _creditInfo;
        private byte[] _creditInfoArray;
        private byte[] _cryptogram;
        /// <summary>
        /// _id, _status, _candidateReader, _phisicalBalancer and _cryptogramOperationData are set
        /// only by the version-0x01 constructor and read only by ToArray; parsing skips the ID and
        /// keeps the status in a local.
        /// </summary>
        private int _id;
        private DebitOperationStatus _status;
        private string _candidateReader;
        private int _phisicalBalancer;
        private byte[] _cryptogramOperationData;
        /// <summary>
        /// Kept only when the DebitResultItem constructor sees a Success status; otherwise it stays
        /// at its default.
        /// </summary>
        public SamBoxEthStructs.DebitResultItem SamBoxEthResult;
        private string _errorMessage = null;
        private uint _size;

        /// <summary>
        /// A crypto result version
        /// </summary>
        public byte Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Gets or sets cryptogram result status
        /// <seealso cref="CryptogramResultStatus"/>
        /// </summary>
        public CryptogramResultStatus Status
        {
            get { return _resultStatus; }
            set { _resultStatus = value; }
        }

        /// <summary>
        /// Gets or sets an original request
        /// </summary>
        public CryptogramRequest OriginalRequest
        {
            get { return _originalRequest; }
            set { _originalRequest = value; }
        }
        /// <summary>
        /// Gets or sets a credit info structure
        /// <seealso cref="TSAMCreditInfo"/>
        /// </summary>
        public TSAMCreditInfo CreditInfo
        {
            get { return _creditInfo; }
            set { _creditInfo = value; }
        }
        /// <summary>
        /// Gets or sets byte representation of CreditInfo structure
        /// </summary>
        public byte[] CreditInfoArray
        {
            get { return _creditInfoArray; }
            set { _creditInfoArray = value; }
        }
        /// <summary>
        /// Gets or sets a cryptogram
        /// </summary>
        public byte[] Cryptogram
        {
            get { return _cryptogram; }
            set { _cryptogram = value; }
        }
        /// <summary>
        /// Gets or sets an error message
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
        /// <summary>
        /// Gets or sets a size structure in memory(the property is not included in ByteArray)
        /// </summary>
        public uint Size
        {
            get { return _size; }
            set { _size = value; }
        }
        /// <summary>
        /// Create a new instance of the CryptogramRequestResult structure
        /// </summary>
        public CryptogramRequestResult()
        {

        }
        /// <summary>
        /// Create a new instance of the CryptogramRequestResult structure from
        /// Debit response
        /// </summary>
        /// <param name="pStatus">Debit execution status</param>
        /// <param name="pRequest">Original debit request</param>
        /// <param name="pDebitRequestItem">SamBox debit operation item</param>
        public CryptogramRequestResult(CryptogramResultStatus pStatus,
            CryptogramRequest pRequest, SamBoxEthStructs.DebitResultItem pDebitRequestItem)
        {
            // For any status other than Success only Status and OriginalRequest are filled;
            // Cryptogram, CreditInfo and SamBoxEthResult keep their defaults.
            Status = pStatus;
            OriginalRequest = pRequest;
            if (Status == CryptogramResultStatus.Success)
            {
                Cryptogram = StringHEX.HexStringToByteArray(pDebitRequestItem.cryptogram);
                SamBoxEthResult = pDebitRequestItem;

                // CreditInfo gets the card CSN and a two-entry PurseTrans array: index 0 takes the
                // purse before the debit and index 1 the purse after it. PurseMan is not set here.
                CreditInfo = new TSAMCreditInfo
                {
                    CSN = StringHEX.HexStringToByteArray(pDebitRequestItem.csn),
                    PurseData = new TPurseData
                    {
                        PurseTrans = new SAMCommon.TPurseTrans[2]
                    }
                };
                // ctc and ltc are 3-byte fields, but only the first two bytes from
                // BitConverter.GetBytes are copied, in the machine's byte order, so the third byte
                // stays zero; for example a counter of 0x0102 on a little-endian machine becomes
                // 02 01 00.
                var ctc = new byte[3];
                var ltc = new byte[3];
                Buffer.BlockCopy(BitConverter.GetBytes(pDebitRequestItem.previousPurse.ctc), 0, ctc, 0, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(pDebitRequestItem.previousPurse.ltc), 0, ltc, 0, 2);
                CreditInfo.PurseData.PurseTrans[0].Balance = pDebitRequestItem.previousPurse.balance;
                CreditInfo.PurseData.PurseTrans[0].ctc = ctc;
                CreditInfo.PurseData.PurseTrans[0].ltc = ltc;
                // No signature is taken from pDebitRequestItem; eight zero bytes fill the slot.
                CreditInfo.PurseData.PurseTrans[0].sign = new byte[8];

                // New arrays are needed because entry 0 still references the previous ones;
                // reusing them would overwrite the previous purse's counters with the current
                // ones.
                ctc = new byte[3];
                ltc = new byte[3];
                Buffer.BlockCopy(BitConverter.GetBytes(pDebitRequestItem.currentPurse.ctc), 0, ctc, 0, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(pDebitRequestItem.currentPurse.ltc), 0, ltc, 0, 2);
                CreditInfo.PurseData.PurseTrans[1].Balance = pDebitRequestItem.currentPurse.balance;
                CreditInfo.PurseData.PurseTrans[1].ctc = ctc;
                CreditInfo.PurseData.PurseTrans[1].ltc = ltc;
                CreditInfo.PurseData.PurseTrans[1].sign = new byte[8];
            }
        }
        /// <summary>
        /// Creat a new instance of the CryptogramRequestResult from SAMBox-eth Debit response
        /// </summary>
        /// <param name="pVersion">structure version</param>
        /// <param name="pStatus">DebitOperationStatus</param>
        /// <param name="pCryptoRequest">Original Debit request</param>
        /// <param name="pCandidateReader">Reader name</param>
        /// <param name="pBalancer">Balancer ip address</param>
        /// <param name="pCryptoOperationData">SAMBox-Eth response</param>
        public CryptogramRequestResult(byte pVersion, DebitOperationStatus pStatus, CryptogramRequest pCryptoRequest,
            string pCandidateReader, int pBalancer, byte[] pCryptoOperationData)
        {
            Version = pVersion;
            // Only version 0x01 stores the request fields; any other version leaves everything but
            // Version at its default.
            switch (Version)
            {
                case 0x01:
                    {
                        // Fixed identifier written as the second field by ToArray; GetCryptoResult
                        // skips these four bytes without checking them.
                        _id = 0x84;
                        _status = pStatus;
                        OriginalRequest = pCryptoRequest;
                        _candidateReader = pCandidateReader;
                        _phisicalBalancer = pBalancer;
                        _cryptogramOperationData = pCryptoOperationData;
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// Creat a new instance of the CryptogramRequestResult from byte array
        /// </summary>
        /// <param name="pData">byte array</param>
        public CryptogramRequestResult(byte[] pData)
        {
            // A null array leaves every field at its default instead of throwing.
            if (pData != null)
                GetCryptoResult(pData);
        }
        /// <summary>
        /// Convert CryptogramRequestResult to byte array
        /// </summary>
        /// <returns>byte array - CryptogramRequestResult</returns>
        public byte[] ToArray()
        {
            // Fields go out in the order GetCryptoResult reads them back: version byte, 4-byte ID,
            // 4-byte status, the request's own bytes, the reader name, the 4-byte balancer and
            // finally the raw operation data. OriginalRequest must be set first, since its ToArray
            // is called directly.
            var byteStream = new ByteStreamWritter();

            byteStream.WriteByte(this.Version);
            byteStream.WriteInt32(_id);
            byteStream.WriteInt32((int)_status);
            byteStream.WriteBytes(this.OriginalRequest.ToArray());
            byteStream.WriteString(_candidateReader);
            byteStream.WriteInt32(_phisicalBalancer);
            byteStream.WriteBytes(_cryptogramOperationData);
            return byteStream.ToArray();
        }

        private void GetCryptoResult(byte[] pData)
        {
            var reader = new ByteStreamReader(pData);

            Version = reader.GetByte();
            int opStat;
            int cryptoRequestV;
            switch (Version)
            {
                case 0x01:
                    {
                        // Skips the 4-byte ID written by ToArray, then reads the operation status
                        // that decides below how the payload is parsed.
                        reader.Skip(4);
                        opStat = reader.GetInt32();
                        // Peeks at the embedded request's version byte to learn its length, then
                        // steps back one byte so the CryptogramRequest constructor receives its
                        // bytes starting with that version byte.
                        cryptoRequestV = CryptogramRequest.GetSizeByVersion(reader.GetByte());
                        reader.Skip(-1);

                        OriginalRequest = new CryptogramRequest(reader.GetBytes(cryptoRequestV));

                        // Steps over 23 bytes where ToArray writes the reader name, then over the
                        // 4-byte balancer, leaving the reader at the start of the operation data.
                        reader.Skip(23);
                        reader.Skip(4);
                        switch (opStat)
                        {
                            // Status 9999 marks a completed debit: the payload starts with a
                            // 12-byte cryptogram followed by 64 bytes of credit info.
                            case 9999:
                                Cryptogram = reader.GetBytes(12);
                                CreditInfoArray = new byte[64];
                                CreditInfoArray = reader.GetBytes(64);
                                // Rewinds over the 64 bytes just copied so they can also be parsed
                                // field by field: CSN 8 + PurseMan 18 + two TPurseTrans of 19 each
                                // = 64.
                                reader.Skip(-64);
                                CreditInfo = new TSAMCreditInfo
                                {
                                    CSN = reader.GetBytes(8),
                                    PurseData = new TPurseData
                                    {
                                        PurseMan = (TPurseMan)StructureMarshal.FromBytes(reader.GetBytes(18), 18, typeof(TPurseMan)),
                                        PurseTrans = new SAMCommon.TPurseTrans[2] { 
                                            (SAMCommon.TPurseTrans)StructureMarshal.FromBytes(reader.GetBytes(19), 19, typeof(SAMCommon.TPurseTrans)), 
                                            (SAMCommon.TPurseTrans)StructureMarshal.FromBytes(reader.GetBytes(19), 19, typeof(SAMCommon.TPurseTrans)) 
                                        }
                                    }
                                };
                                // Widens the 3-byte ctc of the post-debit purse entry to an Int32
                                // by adding a zero high byte, in BitConverter's machine byte
                                // order; on a little-endian machine 05 00 00 gives 5. A zero
                                // counter turns the result into a failure. In this branch Status
                                // is only ever set to Failure, so a passing check leaves it
                                // unchanged.
                                var rb = new byte[4] { CreditInfo.PurseData.PurseTrans[1].ctc[0], 
                                    CreditInfo.PurseData.PurseTrans[1].ctc[1], 
                                    CreditInfo.PurseData.PurseTrans[1].ctc[2], 
                                    0x00 };
                                if (BitConverter.ToInt32(rb, 0) == 0)
                                {
                                    ErrorMessage = "CTC PARSE ERROR";
                                    Status = CryptogramResultStatus.Failure;
                                }
                                break;
                            // Status 5555 is reported as a busy reader; the payload is not read.
                            case 5555:
                                System.Diagnostics.Debug.WriteLine("READER_BUSY");
                                Status = CryptogramResultStatus.Failure;
                                ErrorMessage = "READER BUSY";
                                break;
                            // Every other status is a generic debit failure, again without reading
                            // the payload.
                            default:
                                System.Diagnostics.Debug.WriteLine("DEBIT_OPERATION_FAILURE");
                                ErrorMessage = "DEBIT_OPERATION_FAILURE";
                                Status = CryptogramResultStatus.Failure;
                                break;
                        }
                        break;
                    }
                // Unknown versions stop after the version byte, leaving every other field at its
                // default.
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Size in bytes conteining pVersion version
        /// </summary>
        /// <param name="pVersion"></param>
        /// <returns>structure size in bytes</returns>
        public static int GetSizeByVersion(byte pVersion)
        {
            // Returns 0 for any version other than 0x01; for example GetSizeByVersion(0x01) gives
            // 163 and GetSizeByVersion(0x02) gives 0.
            int ret = 0;
            switch (pVersion)
            {
                case 0x01:
                    {
                        ret = _constCryptoResultV1_Size;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return ret;
        }
    }
}
