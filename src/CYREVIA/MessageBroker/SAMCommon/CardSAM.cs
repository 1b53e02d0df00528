using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.MercuryUtility;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.SAMCommon
{
    ///
    /// Parâmetro de referência dos arquivos do SAM utilizado em alguns comandos
    ///
    public class CardSAM
    {
        ///
        /// Tipo dos arquivos do SAM
        ///
        public enum SAMFileType : int
        {
            ftNormalFile = 0x00, // Arquivo normal DF-Normal - CTM Average Transit O BUS (MF: 3F) - Atualmente em desuso
            ftMirrorFile = 0x03 // Arquivo espelho         DF-Mirror - ACTM Average Transit O BUS  (MF: E3)
        }

        ///
        /// DF/SFI do card atual
        ///
        private byte pDF;

        private bool dg = false;

        private SmartCardReader gLockedReader = null;
        private ExecuteAPDUDelegate ExecuteAPDUCall = null;

        /// 
        ///     00H - fixo
        ///     c0H - fixo 
        ///     00H - fixo
        ///     00H - fixo (indica o número de bytes da resposta 
        ///             Example Iput:   0x00, 0xC0, 0x00, 0x00, 0x09 
        ///             Outputs:        ….........xx 61 0A ('a')  
        ///     09H - Informa que iremos pegar a resposta de 9 bytes
        ///
        public byte[] APDUGetResponse = { 0x00, 0xc0, 0x00, 0x00, 0x00 };
        ///
        /// Seleciona o arquivo pelo DF (4 bytes)
        /// 
        ///   0x00H – Fixo
        ///   0xA4H  – Este parâmetro é o IDC (Instrução em Hexadecimal), 
        ///       Seleciona o arquivo pelo DF
        ///   0x00H – Fixo
        ///   0x0CH – Este parâmetro é o FR (Formato da Resposta) 
        ///       formato da resposta não deve ser retornado
        ///   0x02H – Este parâmetro é o número de bytes que serão digitados à seguir
        /// 
        public byte[] APDUSelectFileByID = { 0x00, 0xa4, 0x00, 0x0c, 0x02 };  //Selecionar DF

        ///
        /// Obtem o numero de série do SAM
        ///   00H - Fixo
        ///   C0h - Fixo - Este é o IDC ('Instrução em Hexadecimal)
        ///   02H - Fixo
        ///   A0H - Fixo
        ///   08H - O número máximo de Bytes que serão retornados
        ///
        public byte[] APDUGetSerialNumber = { 0x00, 0xc0, 0x02, 0xa0, 0x08 }; //Get_Serial_Number
        // SINCRONIZAÇÃO DO CANAL SAM/CARD
        //Exemplo:  
        //    I:    0x00, 0x72, 0x81, 0x01, 0x00
        //    O:    61 0A
        public byte[] APDUResetChannel = { 0x00, 0x72, 0x81, 0x01, 0x0C };

        ///
        /// CTM
        /// Guarda o arquivo no SAM
        ///   00H - Instrução CLA
        ///   C7H - Instrução INS
        ///   xxH - Parâmetro P1
        ///   xxH - Parâmetro P2
        ///   xxH - O número de bytes que vão conter no Lc 
        ///   xxH – n Bytes que serão enviados ao SAM através do campo Data;
        ///
        public byte[] APDUPutFile = { 0x00, 0xc7, 0x00, 0x00, 0x00 };
        ///
        /// 00H - Instrução CLA
        /// C8H - Instrução INS
        /// xxH - Parâmetro P1
        /// xxH - Parâmetro P2
        /// xxH - O número de bytes que vão conter no Lc 
        ///
        public byte[] APDUGetFile = { 0x00, 0xc8, 0x00, 0x00, 0x00 };
        public byte[] APDUGetCardKey = { 0x00, 0xc4, 0x00, 0x00, 0x00 };
        ///
        /// A|  00H - CLA
        /// B|  B0H - IDC
        ///   xxH - Parâmetro P1 (Offset)
        ///   xxH - Parâmetro P2
        ///   xxH - Quantidade de bytes que tem no Lc
        /// xx – bytes do Data.
        ///
        public byte[] APDUReadBinary = { 0x00, 0xb0, 0x00, 0x00, 0x00 };
        ///
        /// A|  00H - CLA
        /// B|  D6H - IDC
        /// C|  xxH - Parâmetro P1 (Offset)
        /// C|  xxH - Parâmetro P2
        /// D|  xxH - Quantidade de bytes que tem no Lc
        /// E|  xxH – n Bytes que serão enviados ao SAM através do campo Data;
        ///
        public byte[] APDUUpdateBinary = { 0x00, 0xd6, 0x00, 0x00, 0x00 };
        ///
        ///   00H - Instrução CLA
        ///   30H - Instrução INS
        ///   xxH - Parâmetro P1
        ///   xxH - Parâmetro P2
        ///   xxH - O número de bytes que vão conter no Lc 
        ///
        public byte[] APDUDebit = { 0x00, 0x30, 0x00, 0x00, 0x00 };
        ///
        /// 00H - Instrução CLA
        /// 34H - Instrução INS
        /// xxH - Parâmetro P1
        /// xxH - Parâmetro P2
        /// xxH - O número de bytes que vão conter no Lc 
        ///
        public byte[] APDULoad = { 0x00, 0x34, 0x00, 0x00, 0x00 };
        ///
        /// 00H - Instrução CLA
        /// 32H - Instrução INS
        /// xxH - Parâmetro P1
        /// xxH - Parâmetro P2
        /// xxH - O número de bytes que vão conter no Lc 
        ///
        public byte[] APDUCredit = { 0x00, 0x32, 0x00, 0x00, 0x00 };
        ///
        /// 00H - fixo
        /// C0H - fixo
        /// 02H - fixo
        /// A9H - fixo
        /// 04H - Número de bytes a serem lidos
        ///
        public byte[] APDUGetGlobalCounter = { 0x00, 0xc0, 0x02, 0xa9, 0x04 };

        ///
        /// 00H - CLA
        /// C5H - IDC
        /// xxH - Parâmetro P1 (Zero)
        /// xxH - Parâmetro P2 (Se 00 = Arquivo normal, 03 = Arquivo espelho)
        /// xxH - O número de bytes que vão conter no Lc
        /// xxH - n Bytes que serão enviados ao SAM = NameFile
        /// xxH - n Bytes que serão enviados ao SAM = Valor a ser gravado
        /// 
        public byte[] APDUGenFileS = { 0x00, 0xc5, 0x00, 0x00, 0x00 };
        ///
        /// 00H – CLA
        /// 2AH –
        /// 80H – 
        /// 80H –
        /// 00H –
        /// 
        public byte[] APDU_DES = { 0x00, 0x2a, 0x00, 0x00, 0x08 };
        ///
        /// 00H – CLA
        /// 22H –
        /// 00H –
        /// 00H –
        /// 26H –
        ///
        public byte[] APDUVerifySignature = { 0x00, 0x22, 0x00, 0x00, 0x26 };
        ///
        /// 00H –
        /// C0H –
        /// 02H –
        /// BEH – 
        /// 04H – ou 29H
        /// 
        public byte[] APDUGetOSInfo = { 0x00, 0xc0, 0x02, 0xbe, 0x10 };
        ///
        /// 00H – 
        /// 28H –
        /// 00H –
        /// xxH – 03H
        /// 18H – 24 BYTES – SAM control Number
        ///
        public byte[] APDUSignTables = { 0x00, 0x28, 0x00, 0x03, 0x18 };
        ///
        /// 00H – 
        /// 28H –
        /// 00H –
        /// xxH – 03H
        /// 18H – 24 BYTES – SAM control Number
        ///
        public byte[] APDUSignTables2 = { 0x00, 0x28, 0xAA, 0x03, 0x18 };

        ///
        /// Fluxo : APDU_READPURSE1 => APDU_READPURSE2 • (APDU_READPURSE3 => APDU_READPURSE2)
        ///
        /// APDU de leitura de purse (APDU - Application Protocol Data Unit).
        ///
        private readonly byte[] APDU_READPURSE1 =
        {
            0x00, 0xA4, 0x00, 0x0C, 0x02,    // CLA, INS, P1, P2, LC
            0x00, 0x00 // Deverá vir 0x0000 em tempo de execução para o SAM 01, SAM 02, SAM n.
            
        };
        private readonly byte[] APDU_READPURSE2 =
        {
            0x00, 0xB0, 0x00, 0x00, 0x38        // CLA, INS, P1, P2, LC
        };

        /// 
        ///     00H - CLA 
        ///     72H - ICD 
        ///     81H - P1 (H1) 
        ///     01H - P2 (H2) 
        ///     0CH - Comprimento da FCI 
        /// 
        public CardSAM(SmartCardReader pReader, ExecuteAPDUDelegate pCall)
        {
            gLockedReader = pReader;
            ExecuteAPDUCall = pCall;
            BigEndianFormat = false; // determina que o protocolo está no formato BigEndian (xx yy zz ... TRUE) ou LittleEndian (zz yy xx ... FALSE)
        }

        ///
        /// DF-Normal - 0x01FB   CTM Average Transit O BUS (MF: 3F) - Atualmente em desuso
        /// DF-Mirror - 0xDF01   ACTM Average Transit O BUS  (MF: E3) 
        ///
        public byte DF
        {
            get
            {
                return gLockedReader.SelectedDF;
            }
        }

        /// 
        /// Apenas leitura. Informa se o arqueivo corrente está lendo a informação no formato lowendian (xx yy zz) [FALSE] ou bigendian (zz yy xx) [TRUE]
        /// 
        public bool BigEndianFormat
        {
            get
            {
                return dg;
            }
            set
            {
                dg = value;
            }
        }

        ///
        /// Envia um comando APDU para o reader. Recebe a resposta e o status
        ///
        private ushort SendAPDU(byte[] pAPDU, ushort pAPDULength, out byte[] pAnswer, out int pAnswerSize)
        {
            pAnswer = new byte[1]; // initialize output value, 
            byte[] APDURawAnsw;
            // A nonzero transport result is returned as the status itself, truncated to 16 bits,
            // so callers cannot tell a reader failure from a card status by the value alone.
            long ExecAPDU = ExecuteAPDUCall(this.gLockedReader, pAPDU, out APDURawAnsw);

            if (ExecAPDU == 0)
            {
                byte[] StatusCode = new byte[2];// get byte with card status from array with card answer    	         
                // The last two bytes of every reply are the status word; they arrive high byte
                // first, so they are swapped to read e.g. 0x90,0x00 as 0x9000. A reply shorter
                // than two bytes throws here.
                Buffer.BlockCopy(APDURawAnsw, APDURawAnsw.Length - 2, StatusCode, 0, 2);
                ExecAPDU = BitUtility.SwapWord(BitConverter.ToUInt16(StatusCode, 0));
                // Data is returned only when the reply holds more than the status word; otherwise
                // pAnswer stays the one-byte placeholder set above, so callers see a size of 1,
                // not 0, for a status-only reply.
                if (APDURawAnsw.Length > StatusCode.Length)
                {
                    pAnswer = new byte[APDURawAnsw.Length - 2];
                    Buffer.BlockCopy(APDURawAnsw, 0, pAnswer, 0, pAnswer.Length);
                }
            }
            pAnswerSize = pAnswer.Length;
            return (ushort)ExecAPDU;
        }

        /// <summary> 
        /// Resends a APDU if authorization is demanded by the card
        /// </summary>
        public ushort SendAPDUEx(byte[] pAPDU, ushort pAPDULength, out byte[] pAnswer, out int pAnswerSize)
        {
            ushort RetValue = SendAPDU(pAPDU, pAPDULength, out pAnswer, out pAnswerSize);
            // A status of 0x61xx means the card holds xx more bytes; they are fetched with GET
            // RESPONSE and that reply and status replace the first ones.
            if (HiByte(RetValue) == 0x61)
            {
                RetValue = GetResponse(LoByte(RetValue), out pAnswer, out pAnswerSize);
            }
            return RetValue;
        }

        ///
        ///     00H – CLA 
        ///     C0H – IDC 
        ///     00H – P1 (fixo) 
        ///     00H – P2 (fixo) 
        ///     09H – Comprimento da FCI (comprimento da FCI) 
        /// 
        private ushort GetResponse(byte pResponseSize, out byte[] pData, out int pDataSize)
        {
            // This writes into the shared public APDUGetResponse array, so calls on the same
            // instance must not overlap.
            APDUGetResponse[4] = pResponseSize;
            return SendAPDU(APDUGetResponse, (ushort)APDUGetResponse.Length, out pData, out pDataSize);
        }

        /// <summary>
        /// Emite o comando APDUSelectFileByID ("Seleciona o arquivo pelo DF (4 bytes))
        /// Envia comando 00 A4 00 0C 02 = APDUSelectFileByID (02: faixa de dados p/ DF: X);
        /// 0x00	CLA
        /// 0xA4  IDC
        /// 0x00	P1
        /// 0x0C  P2
        /// 0x02  LC        
        /// </summary>
        private ushort SelectFileByID(SAMFileType pSelType, ushort pFileID)
        {
            byte[] APDU = new byte[7];
            byte[] PCA;
            int PCASize = 0;

            Buffer.BlockCopy(this.APDUSelectFileByID, 0, APDU, 0, this.APDUSelectFileByID.Length);
            // Byte 0 (CLA) carries the file type: 0x00 for the normal DF, 0x03 for the mirror DF.
            APDU[0] = (byte)pSelType;
            // The file ID goes high byte first; on a little-endian host, 0x01FB is sent as
            // 0x01,0xFB.
            Buffer.BlockCopy(BitConverter.GetBytes(BitUtility.SwapWord(pFileID)), 0, APDU, 5, 2);

            return SendAPDUEx(APDU, (ushort)APDU.Length, out PCA, out PCASize);
        }

        ///
        ///   Obtém as informações do sistema operacional do SAM
        ///   Emite o comando APDUGetOSInfo: 00 C0 02 BE 10 (ou 29 com a data de release)
        ///
        public ushort GetOsInfo(out byte[] pAnswerData, out int pAnswerLength, bool pGetReleaseDate = false)
        {
            byte[] vAPDU = { };
            // This assigns the shared APDUGetOSInfo array, not a copy, so the length byte written
            // next persists in the field for later calls.
            vAPDU = APDUGetOSInfo;
            // Le is 0x10 normally and 0x29 when the release date is requested.
            vAPDU[4] = pGetReleaseDate ? (byte)0x29 : (byte)0x10;
            return SendAPDUEx(vAPDU, (ushort)vAPDU.Length, out pAnswerData, out pAnswerLength);
        }

        /// 
        /// Seleciona o arquivo para leitura/escrita na posição DF-Normal - MF: 3F
        /// 
        public ushort SelectFile(ushort pFileID)
        {
            return this.SelectFileByID(SAMFileType.ftNormalFile, pFileID);
        }

        /// 
        /// Seleciona o arquivo para leitura/escrita na posição DF-Mirror - MF: E3
        /// 
        public ushort SelectMirrorFile(ushort pFileID)
        {
            return this.SelectFileByID(SAMFileType.ftMirrorFile, pFileID);
        }

        /// <summary>
        /// Emite o comando APDUGetSerialNumber ("Obtem o numero de série do SAM")
        /// Envia comando 00 C0 02 A0 08 = APDUGetSerialNumber
        /// </summary>
        public ushort GetSerialNumber(out byte[] pSerialNumber)
        {
            int LTemp = 0;
            return this.SendAPDUEx(APDUGetSerialNumber, (ushort)APDUGetSerialNumber.Length, out pSerialNumber, out LTemp);
        }

        /// <summary>
        /// Emite o comando APDUResetChannel
        /// Envia comando 00 72 81 01 0C.. = APDUResetChannel
        /// </summary>
        public ushort ResetChannel(ulong pMifareSerial, byte pTagType, uint pGlobalCounter)
        {
            return ResetChannel(pMifareSerial, pTagType, pGlobalCounter, 0x00, null);
        }

        /// <summary>
        /// Emite o comando APDUResetChannel
        /// Envia comando 00 72 81 01 0C.. = APDUResetChannel
        /// </summary>
        public ushort ResetChannel(ulong pMifareSerial, byte pTagType, uint pGlobalCounter, byte pDF, byte[] pSignature)
        {
            // Sized from the mirror file type value: 3 + 14 = 17 bytes, i.e. a 5-byte header plus
            // 12 data bytes (Lc 0x0C). APDUForced is 3 + 27 = 30 bytes.
            byte[] APDU = new byte[(int)CardSAM.SAMFileType.ftMirrorFile + 14];
            byte[] APDUForced = new byte[(int)CardSAM.SAMFileType.ftMirrorFile + 27];
            byte[] PCA;
            int Size = 0;
            byte SAMSetupLength = 0x00;

            Buffer.BlockCopy(this.APDUResetChannel, 0, APDU, 0, this.APDUResetChannel.Length);

            // Serials that fit in 32 bits are sent as 4 bytes, high byte first; longer ones are
            // sent as the low 7 bytes of the swapped 64-bit value, giving 7-byte serials.
            if (pMifareSerial <= (ulong)uint.MaxValue)
            {
                pMifareSerial = BitUtility.SwapDWord((uint)pMifareSerial);
                Buffer.BlockCopy(BitConverter.GetBytes((uint)pMifareSerial), 0, APDU, 5, 4);
                SAMSetupLength = 4;
            }
            else
            {
                byte[] serial = BitConverter.GetBytes(BitUtility.SwapUInt64(pMifareSerial));
                Buffer.BlockCopy(serial, 1, APDU, 5, 7);
                SAMSetupLength = 7;
            }

            // The tag type follows the serial at offset 9 (4-byte serial) or 12 (7-byte serial).
            APDU[this.APDUResetChannel.Length + SAMSetupLength] = pTagType;
            // The global counter is written little-endian at offset 5 + Lc - 4 = 13, the last four
            // bytes of the 12-byte data field. With a 7-byte serial, the serial, tag type and
            // counter together need 16 bytes, which overlaps this area.
            Buffer.BlockCopy(BitConverter.GetBytes(pGlobalCounter), 0, APDU, 5 + APDU[4] - 4, BitConverter.GetBytes(pGlobalCounter).Length);
            // Bit 0x40 of P2 selects the big-endian format on the card side.
            if (BigEndianFormat) APDU[3] = (byte)(APDU[3] | 0x40);
            if (pDF != 0)
            {
                // When a DF is given, the command is resent as INS 0x74 with bit 0x80 set in P2.
                // Lc grows by one DF byte plus the signature length, e.g. 12 + 1 + 12 = 25 = 0x19,
                // which fills the 30-byte buffer.
                Buffer.BlockCopy(APDU, 0, APDUForced, 0, APDU.Length);
                APDUForced[1] = 0x74; // Forçar o SAM catraca a mudar o DF
                APDUForced[3] = (byte)(APDUForced[3] | 0x80);
                // pSignature must be non-null here, and at least 12 bytes long, because exactly 12
                // bytes are copied at offset 18. A longer signature still adds its full length to
                // Lc.
                APDUForced[4] = (byte)(APDUForced[4] + 0x01 + pSignature.Length);
                APDUForced[17] = pDF;
                Buffer.BlockCopy(pSignature, 0, APDUForced, 18, 12);
                string dbg = BitConverter.ToString(APDUForced).Replace("-", "");

                return SendAPDUEx(APDUForced, (ushort)APDUForced.Length, out PCA, out Size);
            }
            else
                return SendAPDUEx(APDU, (ushort)APDU.Length, out PCA, out Size);
        }

        /// <summary>
        /// Emite o comando APDU_PutFile e grava um Arquivo FileName no SAM
        /// Envia comando 00 c7 00 00 
        /// </summary>
        public ushort PutFile(byte pDF, byte pMirrorID, byte pSize, byte[] pData)
        {
            int Size = 0;
            byte[] ApduPCAData = new byte[APDUPutFile.Length + pData.Length];
            // These write into the shared public APDUPutFile header before it is copied, so the
            // P1/P2/Lc values persist between calls.
            APDUPutFile[2] = pDF;
            APDUPutFile[3] = pMirrorID;
            APDUPutFile[4] = pSize;
            Buffer.BlockCopy(APDUPutFile, 0, ApduPCAData, 0, APDUPutFile.Length);
            // pSize is sent as Lc as given and is not checked against pData.Length.
            Buffer.BlockCopy(pData, 0, ApduPCAData, 5, pData.Length);
            return SendAPDUEx(ApduPCAData, (ushort)ApduPCAData.Length, out pData, out Size);
        }

        /// <summary>
        /// Emite o comando APDUSignTables ("Assina as tabelas de saque e crédito no SAM retornando os 8 Bytes da assinatura")
        /// Envia comando 00 28 00 03 24 (Cada bloco contém 24 bytes = 3 x 8) = APDUSign
        /// Faz as 3 assinaturas
        /// </summary>
        public ushort SignTables(byte pLevel, byte pKeyNumber, byte[] pIniVector, byte[] pCSN, byte[] pData, out byte[] pDataOut)
        {
            return SignTables(0x00, pLevel, pKeyNumber, pIniVector, pCSN, pData, out pDataOut);
        }
        /// <summary>
        /// Emite o comando APDUSignTables ("Assina as tabelas de saque e crédito no SAM retornando os 8 Bytes da assinatura")
        /// Envia comando 00 28 00 03 24 (Cada bloco contém 24 bytes = 3 x 8) = APDUSign
        /// Faz as 3 assinaturas
        /// </summary>
        public ushort SignTables(byte pDF, byte pLevel, byte pKeyNumber, byte[] pIniVector, byte[] pCSN, byte[] pData, out byte[] pDataOut)
        {
            pDataOut = null;

            if (pDF != 0x00)
            {
                // The DF byte becomes the high byte of the file ID, e.g. 0xDF becomes 0xDF00, and
                // it is selected in the normal DF. A select failure is returned without signing.
                ushort Result = this.SelectFile((ushort)(pDF << 8));
                if (Result != 0x9000)
                {
                    return Result;
                }
            }

            int Size = 0;
            byte[] APDU = new byte[this.APDUSignTables.Length + pIniVector.Length + pCSN.Length + pData.Length];
            // Compose the SAM command
            Buffer.BlockCopy(this.APDUSignTables, 0, APDU, 0, this.APDUSignTables.Length);
            Buffer.BlockCopy(pIniVector, 0, APDU, this.APDUSignTables.Length, pIniVector.Length);
            Buffer.BlockCopy(pCSN, 0, APDU, this.APDUSignTables.Length + pIniVector.Length, pCSN.Length);
            Buffer.BlockCopy(pData, 0, APDU, this.APDUSignTables.Length + pIniVector.Length + pCSN.Length, pData.Length);
            // P1 packs the level into the high nibble and the key number into the low nibble, e.g.
            // level 2 with key 5 gives 0x25. The key number must be below 16, or it spills into
            // the level bits.
            APDU[2] = (byte)((pLevel << 4) | pKeyNumber);
            // Lc is recomputed from the actual data length, so the 0x18 in the template is
            // overwritten. The total data must stay at or below 255 bytes.
            APDU[4] = (byte)(APDU.Length - 5);
            // Execute
            return this.SendAPDUEx(APDU, (ushort)APDU.Length, out pDataOut, out Size);
        }

        /// <summary>
        /// Emite o comando APDUGenFileS ("Grava o arquivo com o valor Step no SAM")
        /// Envia comando 00 C5 : os mesmos usados na escrita de arquivo do SAM (CTM) +
        /// O valor para ser gravado no arquivo
        /// </summary>
        public ushort GenFileS(byte pDF, byte pMirrorID, byte pSize, byte[] pDataIn, out byte[] pDataOut)
        {
            int Size = 0;
            byte[] ApduPCA = new byte[this.APDUGenFileS.Length + pDataIn.Length];
            // These fields are written into the shared APDUGenFileS template, so they persist
            // between calls.
            APDUGenFileS[2] = pDF;
            APDUGenFileS[3] = pMirrorID;
            APDUGenFileS[4] = pSize;
            Buffer.BlockCopy(this.APDUGenFileS, 0, ApduPCA, 0, this.APDUGenFileS.Length);
            Buffer.BlockCopy(pDataIn, 0, ApduPCA, 5, pDataIn.Length);
            return this.SendAPDUEx(ApduPCA, (ushort)ApduPCA.Length, out pDataOut, out Size);

        }

        /// <summary>
        /// Emite o comando GetFile ("Emite o comando computar o CTM para retornar o Valor dos Créditos do Passageiro")
        /// Envia comando 00 c8 :  os mesmos usados na leitura de arquivo CTM para o SAM +
        /// mesma assinatura na leitura do SAM
        /// </summary>
        public ushort GetFile(byte pDF, byte pMirrorID, byte pSize, out byte[] pData)
        {
            int Size = 0;
            // This sends the shared APDUGetFile array itself after changing it, so concurrent
            // callers would overwrite each other's parameters.
            APDUGetFile[2] = pDF;
            APDUGetFile[3] = pMirrorID;
            APDUGetFile[4] = pSize;
            return this.SendAPDUEx(this.APDUGetFile, (ushort)this.APDUGetFile.Length, out pData, out Size);
        }

        /// <summary>
        /// Emite o comando GetCardKey (00 C4 00 00 LL) com as requisições de chave do cartão
        /// e devolve as chaves retornadas pelo SAM
        /// </summary>
        public ushort GetCardKey(CardKeyRequest[] pKeysRequest, out byte[] pKeys)
        {
            int Size = 0;
            // Lc is the request count times the marshalled struct size, cast to a byte; more than
            // 255 bytes wraps around.
            byte KeySubSetLength = (byte)(pKeysRequest.Length * Marshal.SizeOf(typeof(CardKeyRequest)));
            byte[] APDUKeyRequest = new byte[this.APDUGetCardKey.Length + KeySubSetLength];
            Buffer.BlockCopy(this.APDUGetCardKey, 0, APDUKeyRequest, 0, this.APDUGetCardKey.Length);
            APDUKeyRequest[4] = KeySubSetLength;
            byte[] KeySubStruct = new byte[KeySubSetLength];
            for (int Idx = 0; Idx <= pKeysRequest.Length - 1; Idx++)
            {
                byte[] KeySubSet = StructureMarshal.FromStructure(pKeysRequest[Idx], (int)APDUKeyRequest[4]);
                // Only 3 bytes per request are copied at a stride of 3, which assumes the
                // marshalled CardKeyRequest is 3 bytes long.
                Buffer.BlockCopy(KeySubSet, 0, KeySubStruct, Idx * 3, 3);
            }
            Buffer.BlockCopy(KeySubStruct, 0, APDUKeyRequest, 5, KeySubSetLength);
            // Execute
            byte[] KeyBuffer;
            ushort Result = this.SendAPDUEx(APDUKeyRequest, (ushort)APDUKeyRequest.Length, out KeyBuffer, out Size);
            pKeys = new byte[Size];
            Buffer.BlockCopy(KeyBuffer, 0, pKeys, 0, pKeys.Length);
            return Result;
        }

        public ushort GetCardKey(CardKeyRequest pKeyRequest, out byte[] pKey)
        {
            CardKeyRequest[] XCardKeyRequest = new CardKeyRequest[1];
            XCardKeyRequest[0] = pKeyRequest;
            return this.GetCardKey(XCardKeyRequest, out pKey);
        }

        /// <summary>
        /// Emite o comando APDUReadBinaryDF ("Comando para efetuar leituras em arquivos (CTM)")
        /// Envia comando : 00 B0 xxxx00 0C (PO, DF-Normal ou DF-Mirror) 
        /// onde no byte 3,4 indica o Offset da leitura e byte 5 (00 - sempre zero) 12 informa o tamanho da leitura
        /// 12 Bytes da leitura normal e (13,14) estão em 13,14 xx... quando DF-Mirror
        /// </summary>
        public ushort ReadBinary(SAMFileType pFileType, ushort pOffSet, byte pDataSize, out byte[] pData)
        {
            int Size = 0;
            // Byte 0 (CLA) carries the file type, as in select.
            APDUReadBinary[0] = (byte)pFileType;
            // The offset goes into P1/P2 high byte first, e.g. offset 0x0102 gives P1=0x01,
            // P2=0x02.
            APDUReadBinary[2] = this.HiByte(pOffSet);
            APDUReadBinary[3] = this.LoByte(pOffSet);
            APDUReadBinary[4] = pDataSize;
            byte[] RawData = new byte[255];
            ushort CSC = this.SendAPDUEx(APDUReadBinary, (ushort)APDUReadBinary.Length, out RawData, out Size);

            pData = new byte[Size];
            Buffer.BlockCopy(RawData, 0, pData, 0, pData.Length);
            return CSC;
        }

        /// <summary>
        /// Seleciona o arquivo e efetua a leitura do mesmo
        /// </summary>
        public ushort ReadBinaryEx(ushort pFileID, SAMFileType pFileType, ushort pOffSet, byte pDataSize, out byte[] pData)
        {
            // On a select failure, pData is returned as a zeroed buffer of the requested size, not
            // the read data.
            pData = new byte[pDataSize];
            ushort ResultCode = this.SelectFileByID(pFileType, pFileID);
            if (ResultCode == 0x9000)
            {
                return this.ReadBinary(pFileType, pOffSet, pDataSize, out pData);
            }
            return ResultCode;
        }

        /// <summary>
        /// Efetua a leitura do DF-Mirror.
        /// </summary>
        public ushort ReadBinaryMirrorFile(ushort pOffSet, byte pDataSize, out byte[] pData)
        {
            return ReadBinary(SAMFileType.ftMirrorFile, pOffSet, pDataSize, out pData);
        }

        /// <summary>
        /// Seleciona o arquivo e efetua a leitura do mesmo no DF-Mirror
        /// </summary>
        public ushort ReadBinaryMirrorFileEx(ushort pFileID, ushort pOffSet, byte pDataSize, out byte[] pData)
        {
            return this.ReadBinaryEx(pFileID, SAMFileType.ftMirrorFile, pOffSet, pDataSize, out pData);
        }

        /// <summary>
        /// Efetua a leitura do DF-Normal.
        /// </summary>
        public ushort ReadBinaryNormalFile(ushort pOffSet, byte pDataSize, out byte[] pData)
        {
            return ReadBinary(SAMFileType.ftNormalFile, pOffSet, pDataSize, out pData);
        }

        /// <summary>
        /// Seleciona o arquivo e efetua a leitura do mesmo no DF-Normal
        /// </summary>
        public ushort ReadBinaryNormalFileEx(ushort pFileID, ushort pOffSet, byte pDataSize, out byte[] pData)
        {
            return this.ReadBinaryEx(pFileID, SAMFileType.ftNormalFile, pOffSet, pDataSize, out pData);
        }

        /// <summary>
        /// Emite o comando APDUUpdateBinary ("Grava um valor em um arquivo (CTM)")
        /// Envia comando : 00 D6 xxxx xx + OPERACAO
        /// Onde D6: comando de gravação; xxxx: posição do arquivo no CTM (byte 3 = 00);
        /// xx: número de dados (13|14): 13 = PO ou 14 = Mirror (DF-Normal para leitura) +
        /// 12 bytes que fazem parte da operação para gravar no arquivo;
        /// </summary>
        public ushort UpdateBinary(SAMFileType pFileType, ushort pOffSet, byte pDataSize, byte[] pData)
        {
            int Size = 0;

            byte[] APDUUpdateBinary2 = new byte[this.APDUUpdateBinary.Length + pData.Length];
            Buffer.BlockCopy(this.APDUUpdateBinary, 0, APDUUpdateBinary2, 0, this.APDUUpdateBinary.Length);
            // This copies the template first, so unlike ReadBinary it leaves the shared header
            // untouched.
            APDUUpdateBinary2[0] = (byte)pFileType;
            APDUUpdateBinary2[2] = this.HiByte(pOffSet);
            APDUUpdateBinary2[3] = this.LoByte(pOffSet);
            // pDataSize is sent as Lc independently of pData.Length, so the two must agree.
            APDUUpdateBinary2[4] = pDataSize;
            Buffer.BlockCopy(pData, 0, APDUUpdateBinary2, 5, pData.Length);
            return this.SendAPDUEx(APDUUpdateBinary2, (ushort)APDUUpdateBinary2.Length, out pData, out Size);
        }

        /// <summary>
        /// Seleciona o arquivo e efetua gravação do mesmo
        /// </summary>
        public ushort UpdateBinaryEx(ushort pFileID, SAMFileType pFileType, ushort pOffSet, byte pDataSize, byte[] pData)
        {
            ushort ResultCode = this.SelectFileByID(pFileType, pFileID);
            if (ResultCode == 0x9000)
            {
                return this.UpdateBinary(pFileType, pOffSet, pDataSize, pData);
            }
            return ResultCode;
        }

        /// <summary>
        /// Efetua a gravação do DF-Mirror
        /// </summary>
        public ushort UpdateBinaryMirrorFile(ushort pOffSet, byte pDataSize, byte[] pData)
        {
            return this.UpdateBinary(SAMFileType.ftMirrorFile, pOffSet, pDataSize, pData);
        }

        /// <summary>
        /// Seleciona o arquivo e efetua gravação do mesmo no DF-Mirror
        /// </summary>
        public ushort UpdateBinaryMirrorFileEx(ushort pFileID, ushort pOffSet, byte pDataSize, byte[] pData)
        {
            return this.UpdateBinaryEx(pFileID, SAMFileType.ftMirrorFile, pOffSet, pDataSize, pData);
        }

        /// <summary>
        /// Efetua a gravação do DF-Normal
        /// </summary>
        public ushort UpdateBinaryNormalFile(ushort pOffSet, byte pDataSize, byte[] pData)
        {
            return this.UpdateBinary(SAMFileType.ftNormalFile, pOffSet, pDataSize, pData);
        }

        /// <summary>
        /// Seleciona o arquivo e efetua gravação do mesmo no DF-Normal
        /// </summary>
        public ushort UpdateBinaryNormalFileEx(ushort pFileID, ushort pOffSet, byte pDataSize, byte[] pData)
        {
            return this.UpdateBinaryEx(pFileID, SAMFileType.ftNormalFile, pOffSet, pDataSize, pData);
        }

        ///<summary>
        ///Metodo para validar as assinaturas da transação.
        ///Aqui eh ultilizado o DFNormal "01FB"
        ///</summary>
        public ushort SAMValitateSignaturesTransansation(ushort pDF, byte[] pHash1, byte[] pHash2, out byte[] pSignature)
        {
            // This initial status is also the one reported when an exception occurs; any status
            // other than 0x9000 yields a null signature.
            ushort LVSW = 0x1E61;
            byte[] LCSN = new byte[255];
            int Size = 0;
            byte[] PCA = null;
            byte[] retorno = null;
            byte[] LRespSign1 = new byte[8];//2x4
            byte[] LRespSign2 = new byte[8];//2x4

            try
            {

                PCA = new byte[APDUSelectFileByID.Length + 2];
                Buffer.BlockCopy(APDUSelectFileByID, 0, PCA, 0, APDUSelectFileByID.Length);
                // Unlike SelectFileByID, pDF is copied in host byte order, so on a little-endian
                // host 0x01FB goes out as 0xFB,0x01 and callers must pass it pre-swapped.
                Buffer.BlockCopy(BitConverter.GetBytes(pDF), 0, PCA, APDUSelectFileByID.Length, 2);
                LVSW = SendAPDUEx(PCA, (ushort)PCA.Length, out LCSN, out Size);


                if (LVSW == 0x9000)
                {
                    // primeiro hash - botao esquerdo
                    PCA = new byte[APDUSignTables2.Length + pHash1.Length];
                    Buffer.BlockCopy(APDUSignTables2, 0, PCA, 0, APDUSignTables2.Length);
                    Buffer.BlockCopy(pHash1, 0, PCA, APDUSignTables2.Length, pHash1.Length);

                    LVSW = SendAPDUEx(PCA, (ushort)PCA.Length, out LCSN, out Size);

                    if (LVSW == 0x9000)
                    {

                        // The signature is taken from the last 8 bytes of the reply, so a reply
                        // shorter than 8 bytes throws and is caught as a failure.
                        Buffer.BlockCopy(LCSN, LCSN.Length - 8, LRespSign1, 0, 8);  //   Retorno da Assinatura      

                        // segundo hash - botão direito
                        Buffer.BlockCopy(pHash2, 0, PCA, APDUSignTables2.Length, pHash2.Length);
                        LVSW = SendAPDUEx(PCA, (ushort)PCA.Length, out LCSN, out Size);

                        if (LVSW == 0x9000)
                            Buffer.BlockCopy(LCSN, LCSN.Length - 8, LRespSign2, 0, 8);  //   Retorno da Assinatura      

                    }

                    // A signature is returned only when the select and both sign commands succeed.
                    if (LVSW == 0x9000)
                    {
                        retorno = new byte[LRespSign1.Length + LRespSign2.Length];

                        Buffer.BlockCopy(LRespSign1, 0, retorno, 0, LRespSign1.Length);
                        Buffer.BlockCopy(LRespSign2, 0, retorno, LRespSign1.Length, LRespSign2.Length);
                    }


                }

            }
            catch (Exception)
            {
                LVSW = 0x1E61;
            }
            finally
            {
                if (LVSW != 0x9000) retorno = null;

                PCA = null;
                LCSN = null;
                LRespSign1 = null; LRespSign2 = null;
            }
            pSignature = retorno;
            return LVSW;
        }

        ///<summary>
        ///Método para comparar as assinaturas feitas pelo SAM e o MIFARE
        ///</summary>
        public ushort SAMVerifySignature(byte[] pTransactionSignature)
        {
            ushort LVSW;
            byte[] LCSN = new byte[255];
            int Size = 0;

            try
            {
                byte[] PCA = new byte[pTransactionSignature.Length + this.APDUVerifySignature.Length];
                Buffer.BlockCopy(this.APDUVerifySignature, 0, PCA, 0, this.APDUVerifySignature.Length);
                Buffer.BlockCopy(pTransactionSignature, 0, PCA, this.APDUVerifySignature.Length, pTransactionSignature.Length);
                LVSW = this.SendAPDUEx(PCA, (ushort)PCA.Length, out LCSN, out Size);
            }
            catch (Exception)
            {
                // Any exception, such as a null signature, is reported as status 0xFFFF.
                LVSW = 0xFFFF;
            }
            return LVSW;
        }

        ///<summary>
        ///1AH – 10H – DEBIT XBUS PURSE A (Compatibilidade L1)
        ///</summary>
        public ushort SAM_XDebit(byte pSFIPurse, byte pCardLevel, uint pdebitAmount, out TransactionSignature pTransactionSignature)
        {
            byte[] dummyCryptogram;
            return SAMDebit(SAMFileType.ftNormalFile, SAMDebitType.dtXDebit, PurseType.ptPurseA, pCardLevel, pSFIPurse, pdebitAmount, new SAMDebitRequest(), out dummyCryptogram, out pTransactionSignature);
        }

        ///<summary>
        ///Método Débito SAM
        ///</summary>
        public ushort SAMDebit(SAMFileType pFileType, SAMDebitType pDebitType, PurseType pPurseType, byte pCardLevel, byte pSFIPurse, uint pDebitAmount, SAMDebitRequest pDebitRequest, out byte[] pCryptogram, out TransactionSignature pTransactionSignature)
        {
            byte itemcount = 0;
            byte[] LCSN = new byte[255];
            pCryptogram = new byte[12];
            pTransactionSignature = new TransactionSignature();

            switch (pDebitType)
            {
                case SAMDebitType.dtXDebit:
                    // An X debit sends only the 4-byte amount, in little-endian order; other types
                    // send the marshalled SAMDebitRequest.
                    itemcount = 4;
                    break;
                default:
                    itemcount = (byte)SAMDebitRequest.GetSize();
                    break;
            }
            byte[] PCA = new byte[itemcount + APDUDebit.Length];
            int size = 0;
            Buffer.BlockCopy(APDUDebit, 0, PCA, 0, APDUDebit.Length);
            PCA[0] = (byte)pFileType;
            // P1 ORs the card level (high nibble) with the debit type and purse type flags, so
            // those enum values must not overlap the level bits.
            PCA[2] = (byte)((pCardLevel << 4) | (byte)pDebitType | (byte)pPurseType);
            PCA[3] = pSFIPurse;
            PCA[4] = itemcount;
            if (itemcount == 4)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(pDebitAmount), 0, PCA, 5, 4);
            }
            else
            {
                byte[] ApduPCADbt = StructureMarshal.FromStructure(pDebitRequest, SAMDebitRequest.GetSize());
                Buffer.BlockCopy(ApduPCADbt, 0, PCA, 5, SAMDebitRequest.GetSize());
            }

            ushort LVSW = SendAPDUEx(PCA, (ushort)PCA.Length, out LCSN, out size);

            if (LVSW == 0x9000)
            {
                switch (pDebitType)
                {
                    case SAMDebitType.dtXDebit:
                        pTransactionSignature = (TransactionSignature)StructureMarshal.FromBytes(LCSN, size, typeof(TransactionSignature));
                        break;
                    default:
                        // A reply longer than 12 bytes throws here because pCryptogram has a fixed
                        // size of 12.
                        Buffer.BlockCopy(LCSN, 0, pCryptogram, 0, size);
                        break;
                }
            }
            return LVSW;
        }

        ///
        /// Efetua uma transação de débito SAM para o CTM.
        /// (ATM Average Transit Model O BUS 2007).
        ///
        public ushort MirrorDebit(PurseType pPurseType, byte pCardLevel, byte pSFIPurse, uint pDebitAmount, out TransactionSignature pTransactionSignature)
        {
            byte[] dummyCryptogram;
            return SAMDebit(SAMFileType.ftMirrorFile, SAMDebitType.dtXDebit, pPurseType, pCardLevel, pSFIPurse, pDebitAmount, new SAMDebitRequest(), out dummyCryptogram, out pTransactionSignature);
        }

        /// 
        /// Método SAM Carga
        /// 
        public ushort SAMLoad(SAMFileType pFileType, SAMLoadType pLoadType, PurseType pPurseType, byte pSFIPurse, SAMLoadCreditRequest pLoadRequest, out TransactionSignature pTransactionSignature)
        {
            pTransactionSignature = new TransactionSignature();
            byte[] ApduPCA = new byte[APDULoad.Length + SAMLoadCreditRequest.GetSize()];
            byte[] LCSN;
            int size = 0;

            // Compose the SAM command
            Buffer.BlockCopy(APDULoad, 0, ApduPCA, 0, APDULoad.Length);
            ApduPCA[0] = (byte)pFileType;
            // Unlike debit, no card level is placed in P1.
            ApduPCA[2] = (byte)((byte)pLoadType | (byte)pPurseType);
            ApduPCA[3] = pSFIPurse;
            ApduPCA[4] = (byte)SAMLoadCreditRequest.GetSize();

            byte[] ApduPCAData = StructureMarshal.FromStructure(pLoadRequest, SAMLoadCreditRequest.GetSize());
            Buffer.BlockCopy(ApduPCAData, 0, ApduPCA, 5, SAMLoadCreditRequest.GetSize());

            // Execute
            ushort LVSW = SendAPDUEx(ApduPCA, (ushort)ApduPCA.Length, out LCSN, out size);
            if (LVSW == 0x9000)
            {
                pTransactionSignature = (TransactionSignature)StructureMarshal.FromBytes(LCSN, size, typeof(TransactionSignature));
            }
            return LVSW;
        }


        /// <summary>
        /// O comando APDU_SAM_CREDIT vai ser acrescentado o SAMCreditRequest Structure e 
        ///      TransactionSignature Structure para rodar o LEVEL 2 auto-carregamento no SAM, no VeriFone e no SafeCard
        /// O Antigo modelo só opera em LEVEL 1 e 0. 
        /// </summary>
        public ushort SAMCredit(SAMFileType pFileType, SAMCreditType pCreditType, PurseType pPurseType, byte pSFIPurse, uint CreditAmount, SAMLoadCreditRequest pCreditRequest, out TransactionSignature pTransactionSignature)
        {
            ushort ApduResult = 0;
            pTransactionSignature = new TransactionSignature();

            try
            {
                byte itemcount = 0;
                byte[] LCSN = new byte[255];
                int LSize = 0;
                switch (pCreditType)
                {
                    case SAMCreditType.ctXCredit:
                        itemcount = 0x04;
                        EventLog.WriteEntry("CYREVIA.MessageBroker.SAMCommon.CardSAM", " CreditType = 0x01 (ctXCredit)", EventLogEntryType.Information);
                        break;
                    default:
                        itemcount = (byte)SAMLoadCreditRequest.GetSize();
                        break;
                }

                byte[] PCA = new byte[APDUCredit.Length + itemcount];
                Buffer.BlockCopy(APDUCredit, 0, PCA, 0, APDUCredit.Length);
                PCA[0] = (byte)pFileType;
                PCA[2] = (byte)((byte)pCreditType | (byte)pPurseType);
                PCA[3] = pSFIPurse;
                PCA[4] = itemcount;
                if (itemcount == 4)
                {
                    // Credit X sends the 4-byte amount in little-endian order.
                    Buffer.BlockCopy(BitConverter.GetBytes(CreditAmount), 0, PCA, 5, 4); // the value increased / suppressed
                }
                else
                {
                    byte[] LApduPCACredit = StructureMarshal.FromStructure(pCreditRequest, SAMLoadCreditRequest.GetSize());
                    Buffer.BlockCopy(LApduPCACredit, 0, PCA, 5, SAMLoadCreditRequest.GetSize());
                }
                ApduResult = SendAPDUEx(PCA, (ushort)PCA.Length, out LCSN, out LSize);


                // Testa o status e copia o retorno do método
                if (ApduResult == 0x9000)
                {
                    pTransactionSignature = (TransactionSignature)StructureMarshal.FromBytes(LCSN, LSize, typeof(TransactionSignature));
                }
            }
            catch (Exception ex)
            {
                ApduResult = 0;
                // Exceptions are only logged, and the method returns 0. Callers must treat any
                // value other than 0x9000 as failure.
                EventLog.WriteEntry("CYREVIA.MessageBroker.SAMCommon.CardSAM", "Erro em SAMCredit() - " + ex.Message + " - " + ex.StackTrace.ToString(), EventLogEntryType.Error);
            }
            return ApduResult;
        }

        ///
        ///     00H – fixo 
        ///     C0H – fixo 
        ///     02H – fixo 
        ///     A9H – fixo 
        ///     04H – Número de bytes a serem lidos 
        /// 
        /// <summary>
        /// Empacota o comando GetGlobalCounter por SAM e enviado 
        /// </summary>
        public ushort GetGlobalCounter(out uint GlobalCounter)
        {
            int Size = 0;
            byte[] LGlobalCounter = new byte[4];
            GlobalCounter = 0;

            ushort SW = this.SendAPDUEx(APDUGetGlobalCounter, (ushort)APDUGetGlobalCounter.Length, out LGlobalCounter, out Size);
            if (SW == 0x9000)
            {
                // The counter is read little-endian. A reply shorter than 4 bytes throws.
                GlobalCounter = BitConverter.ToUInt32(LGlobalCounter, 0);
            }
            return SW;
        }
        ///
        /// Efetua a gravação do DF-Mirror.
        /// 
        /// <opcode>
        /// - CLA - Byte: Instruction class
        ///         Value: 0x00-0xFF
        /// - INS - Byte: Instruction code; in case of â€œAuthenticateDESâ€?, â€œInternalAuthenticateDESâ€? and â€œExchangeRandomDESâ€? the secret key number
        ///         Value: 0x80, 0x91, 0x92
        /// - P1  - Byte: SC for SAM XOR Operation
        ///         Value: 0x00-0x07(0 = No XOR)
        /// - P2  - Byte: SC for SAM Crypto Operation
        ///         Value: 0x00-0x03
        /// - LEN - Byte: Number of data bytes in the data field
        ///         Value: 0x01-0xFF
        /// - DIN - Byte Array: Data field n = LEN
        ///         0x00:Ini Vector (8 bytes)
        ///         0x08:Data (n bytes)
        ///         0x08+n:
        ///         0x08+n+1:
        /// P1 = SC for SAM XOR Operation XOR is operation of c = a âŠ• b
        ///      Value Description    Value:   Description
        ///      0     Plainmode      4        Key BMS 3
        ///      0     Plainmode      5        Key BMS 4
        ///      1     Key BMS ADM    6        Key BMS 5
        ///      2     Key BMS 1      7        Key BMS 6
        ///      3     Key BMS 2
        ///      
        /// P2 = SC for SAM Crypto Operation
        ///      Value   Description
        ///      0       Key ADM
        ///      1       Key DSM
        ///      2       Key DGS
        ///      3       Key BMS n
        ///      4       Key BET
        ///      5       Key ANT
        ///      
        /// Uses                           Description                            SC  for  XOR     SC for Crypto
        /// 
        ///  1. Management                 OPEN DECRYPTION APPLICATION             0               0 (ADM) 
        ///                                PROD DESLOCK                            6 (Key ADM)     0 (ADM) 
        ///                                
        ///  2. Maintenance                PROD FILE                               1 (Key MS ADM)  3 (Key MS n) 
        ///                                CR FILE CONF                            2 (Key MS 1)    3 (Key MS n) 
        ///                                CR FILE ENCR                            3 (Key MS 2)    3 (Key MS n) 
        ///                                PROD DESLOCK                            4 (Key MS 3)    0 (ADM) 
        ///                                THCUP LOAD2                             4 (Key MS 3)    3 (Key MS n)=0 
        ///                                READ FILE                               1 (Key MS ADM)  3 (Key MS n) 
        ///                                
        ///  3. Central systems DSCT       OPEN DECRYPTION APPLICATION             0               0 (ADM) 
        ///                                TRAN ENCRYPT                            0               0 (ADM) 
        ///                                CRYPTOGRAM READ FILE                    0               0 (ADM) 
        ///                                TRAN DECR MSK                           0               0 (ADM) 
        ///                                CR ADM AUTH                             5 (Key MS 4)    4 (Key BET) 
        ///                                PROD FILE                               1 (Key MS ADM)  1 (Key DSM) 
        ///                                CR R-SAM KEY                            2 (Key MS 1)    1 (Key DSM) 
        ///                                CR FILE CONF                            2 (Key MS 1)    1 (Key DSM) 
        ///                                CR FILE ENCR                            2 (Key MS 1)    1 (Key DSM) 
        ///                                CR M1 DES AUTH                          3 (Key MS 2)    4 (Key BET) 
        ///                                PROD DESLOCK                            4 (Key MS 4)    0 (ADM) 
        ///                                THCUP LOAD2                             4 (Key MS 4)    1 (Key DSM) 
        ///                                CR ADM AUTH                             5 (Key MS 4)    4 (Key BET) 
        ///                                READ FILE                               1 (Key MS ADM)  1 (Key DSM) 
        ///  
        ///  
        /// 4. GVT 
        /// Uses                           Description                            SC  for  XOR     SC for Crypto
        ///                                OPEN DECRYPTION APPLICATION             0               0 (ADM) 
        ///                                PROD GVT KEY                            6 (Key DSM GVT) 1 (Key DSM) 
        ///                                PROD PAGE PARAM GVT                     1 (Key MS ADM)  2 (Key DGS GVT) 
        ///                                CR FILE CONF PARAM(not used)            2 (Key MS 1)    2 (Key DGS GVT) 
        ///                                CR FILE ENCR                            3 (Key MS 2)    2 (Key DGS GVT) 
        ///                                PROD DESLOCK                            4 (Key MS 3)    0 (ADM) 
        ///                                CR FILE NI                              5 (Key MS 4)    2 (Key DGS GVT) 
        ///                                THCUP LOAD2                             4 (Key MS 3)    3 (Key BMS n) 
        ///                                READ FILE                               1 (Key MS ADM)  1 (Key DSM) 
        ///                                Signature for the legacy files NI == 0  1 (Key MS ADM)  2 (Key DGS GVT) 
        /// </opcode>
        /// 
        /// <summary>
        /// Empacota o comando C-DESAdd por SAM e enviado 
        /// </summary>
        public ushort CryptoDES(byte pIdxSCXor, byte pIdxSCCrypto, byte[] pSCXor, byte[] pIniVector, byte[] pData, out byte[] pDataOut, SAMDESMode pMode, SAMDESResultMode pResultMode)
        {
            // The length is the 5-byte header plus 8 bytes of initial vector (the template's Lc)
            // plus the data, which assumes pIniVector is exactly 8 bytes.
            byte[] APDU = new byte[this.APDU_DES.Length + this.APDU_DES[4] + pData.Length];
            byte[] ApduData = new byte[pData.Length + pIniVector.Length];
            Buffer.BlockCopy(this.APDU_DES, 0, APDU, 0, this.APDU_DES.Length);
            Buffer.BlockCopy(pIniVector, 0, ApduData, 0, pIniVector.Length); //aiv incial
            Buffer.BlockCopy(pData, 0, ApduData, pIniVector.Length, pData.Length);
            // P2 packs the mode bits, the XOR key index (3 bits, shifted into bits 4-6) and the
            // crypto key index in the low bits.
            APDU[3] = (byte)((byte)pMode | (byte)((pIdxSCXor & 0x07) << 4) | pIdxSCCrypto);
            // Lc becomes 8 + data length. It must stay at or below 255 bytes.
            APDU[4] = (byte)(APDU[4] + pData.Length);
            // The IV and data are encoded with pSCXor before sending; the reply is decoded again
            // only when a decrypted result is requested.
            SAMSecurity.EncodeDataDES(ref pSCXor, ref ApduData);
            Buffer.BlockCopy(ApduData, 0, APDU, 5, ApduData.Length);
            int Size = 0;
            ushort ApduResult = this.SendAPDUEx(APDU, (ushort)APDU.Length, out pDataOut, out Size);
            if ((ApduResult == 0x9000) && (pResultMode == SAMDESResultMode.rmDecryptedResult))
            {
                SAMSecurity.EncodeDataDES(ref pSCXor, ref pDataOut);
            }
            return ApduResult;
        }

        /// <summary>
        /// Devolve o byte mais significativo de um WORD
        /// </summary>
        private byte HiByte(ushort pWord)
        {
            return (byte)(pWord >> 8);
        }

        /// <summary>
        /// Devolve o byte menas significativo de um WORD
        /// </summary>
        private byte LoByte(ushort pWord)
        {
            return (byte)(pWord & 0x00FF);
        }

        public bool SAM_ReadPurse(SmartCardReader pReader, out TPurseData pPurse, byte pDF, short SFI_Purse)
        {
            try
            {
                byte[] RetornTransacFromSe = new byte[1];
                pPurse = new TPurseData();
                //Passo 1, Seleciona o arquivo 
                byte[] LAPDU = new byte[APDU_READPURSE1.Length];
                Buffer.BlockCopy(APDU_READPURSE1, 0, LAPDU, 0, 5);
                // Seleção do DF Transação selecionada
                LAPDU[5] = pDF;
                // Seleção do SFI obtido na requisição
                LAPDU[6] = (byte)SFI_Purse;

                // This uses the reader passed in, not the locked reader, and checks both the
                // transport result and the card status.
                long retia = ExecuteAPDUCall(pReader, LAPDU, out RetornTransacFromSe);

                if (retia == 0 && RetornTransacFromSe.Length >= 2
                    && RetornTransacFromSe[RetornTransacFromSe.Length - 2] == 0x90
                    && RetornTransacFromSe[RetornTransacFromSe.Length - 1] == 0x00)
                {
                    //Passo 2, Envia um comando de Leitura
                    LAPDU = new byte[APDU_READPURSE2.Length];
                    Buffer.BlockCopy(APDU_READPURSE2, 0, LAPDU, 0, 5);
                    // The template itself is sent; the copy made above is unused.
                    retia = ExecuteAPDUCall(pReader, APDU_READPURSE2, out RetornTransacFromSe);
                    if (retia == 0)
                    {
                        Stopwatch Convert = new Stopwatch();
                        Convert.Start();
                        byte[] dados = new byte[18];
                        // The reply is split as 18 bytes of purse management, then two 19-byte
                        // transaction records at offsets 18 and 37, 56 bytes in total, matching Le
                        // 0x38.
                        Buffer.BlockCopy(RetornTransacFromSe, 0, dados, 0, 18);
                        pPurse.PurseMan = (TPurseMan)StructureMarshal.FromBytes(dados, 18, typeof(TPurseMan));
                        pPurse.PurseTrans = new TPurseTrans[2];
                        dados = new byte[19];
                        Buffer.BlockCopy(RetornTransacFromSe, 18, dados, 0, 19);
                        pPurse.PurseTrans[0] = (TPurseTrans)StructureMarshal.FromBytes(dados, 19, typeof(TPurseTrans));
                        Buffer.BlockCopy(RetornTransacFromSe, 37, dados, 0, 19);
                        pPurse.PurseTrans[1] = (TPurseTrans)StructureMarshal.FromBytes(dados, 19, typeof(TPurseTrans));
                        Convert.Stop();

                        Debug.WriteLine("******************************************************* ReadPurse: " + Convert.ElapsedMilliseconds.ToString());

                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;

            }
            catch (Exception)
            {
                // Any failure, including a short reply, returns false with an empty purse.
                pPurse = new TPurseData();
                return false;
            }


        }
    }

}
