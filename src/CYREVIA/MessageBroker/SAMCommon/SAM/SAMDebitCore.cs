/*
 * Drives a SAM through purse operations in three flows. Each flow wraps the given reader and APDU
 * delegate in a CardSAM, selects a file under the SAM's DF, issues a load or debit command and
 * treats only status 0x9000 as success. The load flow first reconciles the serie number cached on
 * the reader with the requested one, then loads and writes a changed serie back. The two debit
 * flows get a cryptogram, read the purse back and pack both into a byte blob. All three update the
 * reader's cached balance, LTC and CTC, so the reader carries state from one call to the next;
 * exceptions raised inside are returned in the result objects.
 */
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.MercuryStructs;
using CYREVIA.MessageBroker.MercuryStructs.Upgrade;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public static class SAMDebitCore
    {
        /// <summary>
        /// Loads credit into purse pSfiPurse under serie pSerie. Status is set on every path. After
        /// a failure, Exception is set, and OperationResults holds only the entries added before
        /// the failing step.
        /// </summary>
        public static M1LoadOperationResult ExecuteM1LoadOperation(ref SmartCardReader pReader, ExecuteAPDUDelegate pExecuteAPDUDelegate, SAMLoadCreditRequest pSAMLoadCreditRequest, byte pSfiPurse, ushort pSerie)
        {
            M1LoadOperationResult lResult = new M1LoadOperationResult(null);
            // Starting at 0x9000 lets the catch block tell a failed SAM status apart from an
            // exception raised while the last status was still OK.
            ushort lStatus = 0x9000;

            try
            {
                CardSAM lSAM = new CardSAM(pReader, pExecuteAPDUDelegate);
                // The file id puts the DF in the high byte and the SFI in the low byte; for
                // example, DF 0x10 with SFI 4 gives 0x1004.
                lStatus = lSAM.SelectFile((ushort)((lSAM.DF << 8) | (pSfiPurse & 0xFF)));

                if (lStatus != 0x9000)
                    throw new Exception(string.Format("LOAD OPER. ERROR - SELECT_FILE {0}", lStatus.ToString()));

                // Serie info is read from the SAM only when the reader has no cached copy. Later
                // calls reuse the cache, which this method refreshes after it writes a new serie.
                if (pReader.PhysicalSerieInfo == null)
                {
                    var lSerieInfoFile = (ushort)((pReader.SelectedDF << 8) | SmartCardReader.FILE_SERIEINFO);
                    byte[] lSerieInfo = new byte[TFileSerieInfo.GetSize()];
                    lStatus = lSAM.ReadBinaryEx(lSerieInfoFile, CardSAM.SAMFileType.ftNormalFile, 0x00, (byte)TFileSerieInfo.GetSize(), out lSerieInfo);

                    if (lStatus != 0x9000)
                        throw new Exception(string.Format("LOAD OPER. ERROR - READ_SERIE {0}", lStatus.ToString()));

                    pReader.PhysicalSerieInfo = (TFileSerieInfo)StructureMarshal.FromBytes(lSerieInfo, TFileSerieInfo.GetSize(), typeof(TFileSerieInfo));
                }

                // SFI 4 takes the value serie; every other SFI takes the trip serie.
                ushort lSerieSAM = pSfiPurse == 4 ? ((TFileSerieInfo)pReader.PhysicalSerieInfo).ValueSerieInfo.Serie :
                                                    ((TFileSerieInfo)pReader.PhysicalSerieInfo).TripSerieInfo.Serie;
                
                // The stored serie has its bytes swapped. It is swapped here so it compares as a
                // number, and swapped again before it is written back.
                lSerieSAM = (ushort)BitUtility.SwapWord(lSerieSAM);

                // A SAM serie above the requested one is rejected. A nonzero SAM serie below it
                // first gets an XDebit for the reader's cached balance, recorded under the old
                // serie; for example, SAM 3 and request 5 record a debit under 3 and then the load
                // under 5. An equal or zero serie goes straight to the load.
                if (lSerieSAM > pSerie)
                    throw new Exception("LOAD OPER. ERROR - SAM GREATER");
                else if (lSerieSAM < pSerie && lSerieSAM > 0)
                {
                    TransactionSignature lNegativeSignature = new TransactionSignature();
                    lStatus = lSAM.SAM_XDebit(pSfiPurse, 0x0A, (uint)pReader.PhysicalBalance, out lNegativeSignature);

                    if (lStatus != 0x9000)
                        throw new Exception(string.Format("LOAD OPER. ERROR - XDEBIT: {0}", lStatus));

                    if(lResult.OperationResults == null)
                        lResult.OperationResults = new List<LoadOperationResult>();

                    lResult.OperationResults.Add(new LoadOperationResult() { Serie = lSerieSAM, DateProcess = DateTime.Now, TransactionSignature = lNegativeSignature });
                }

                TransactionSignature lSignature = new TransactionSignature();
                lStatus = lSAM.SAMLoad(CardSAM.SAMFileType.ftNormalFile, SAMLoadType.ltLoad, PurseType.ptPurseA, pSfiPurse, pSAMLoadCreditRequest, out lSignature);

                if (lStatus != 0x9000)
                    throw new Exception(string.Format("LOAD OPER. ERROR - {0}", lStatus.ToString()));

                // A zero serie also counts as changed here, so the first load writes the requested
                // serie.
                if (lSerieSAM != pSerie)
                {
                    TFileSerieInfo lFileSerieInfo = (TFileSerieInfo)pReader.PhysicalSerieInfo;

                    if (pSfiPurse == 4)
                        lFileSerieInfo.ValueSerieInfo.Serie = (ushort)BitUtility.SwapWord(pSerie);
                    else
                        lFileSerieInfo.TripSerieInfo.Serie = (ushort)BitUtility.SwapWord(pSerie);

                    var lSerieInfoFile = (ushort)((pReader.SelectedDF << 8) | SmartCardReader.FILE_SERIEINFO);
                    lStatus = lSAM.UpdateBinaryEx(lSerieInfoFile, CardSAM.SAMFileType.ftNormalFile, 0x00, (byte)TFileSerieInfo.GetSize(), StructureMarshal.FromStructure(lFileSerieInfo, TFileSerieInfo.GetSize()));

                    if (lStatus != 0x9000)
                        throw new Exception("LOAD OPER. ERROR - UPDATE SERIE");

                    // The cache is replaced only after the SAM write succeeds, so the cache and
                    // the SAM file stay in step.
                    pReader.PhysicalSerieInfo = lFileSerieInfo;
                }

                if (lResult.OperationResults == null)
                    lResult.OperationResults = new List<LoadOperationResult>();

                lResult.OperationResults.Add(new LoadOperationResult() { Serie = pSerie, DateProcess = DateTime.Now, TransactionSignature = lSignature });

                pReader.PhysicalBalance = lSignature.Balance;
                // Each counter is three little-endian bytes padded with a zero high byte and read
                // as Int32; bytes 01 02 00 give 0x000201 = 513 on a little-endian machine.
                pReader.LTC = BitConverter.ToInt32(new byte[4] { lSignature.LoadTransactionCounter[0], lSignature.LoadTransactionCounter[1], lSignature.LoadTransactionCounter[2], 0x00 }, 0);
                pReader.CTC = BitConverter.ToInt32(new byte[4] { lSignature.CardTransactionCounter[0], lSignature.CardTransactionCounter[1], lSignature.CardTransactionCounter[2], 0x00 }, 0);
            }
            catch (Exception e)
            {
                // 7777 marks a failure that did not come from a SAM status word.
                if (lStatus == 0x9000)
                    lStatus = 7777;

                lResult.Exception = new Exception(string.Format("ERROR. CODE: {0} - {1}", lStatus.ToString(), e.Message));
            }
            finally
            {
                lResult.Status = lStatus;
            }

            return lResult;
        }

        /// <summary>
        /// Debits a purse and returns two things: a 76-byte data blob, and a length-prefixed APDU
        /// script that a later step can send to load the same value. Success is true only when both
        /// are built.
        /// </summary>
        public static M2DebitOperationResult ExecuteM2DebitOperation(SmartCardReader pReader, SamCryptogramRequest pSamCryptogramRequest, WriteCryptogramHistoryDelegate pWriteCryptogramHistoryDelegate, ExecuteAPDUDelegate pExecuteAPDUDelegate)
        {
            var lReturn = new M2DebitOperationResult(null);
            Stopwatch lWatch = new Stopwatch();

            try
            {
                lWatch.Start();

                CardSAM lSAM = new CardSAM(pReader, pExecuteAPDUDelegate);
                lSAM.SelectFile((ushort)(lSAM.DF << 8));

                byte[] lCrytogram;
                TransactionSignature lSignature;
                // The purse number is the low byte of SfiPurse; it is used as the purse argument
                // and as P2 of the load APDU.
                int lPurse = BitUtility.LoByte((int)pSamCryptogramRequest.SfiPurse);
                // Built the same way as in the load flow, as DF in the high byte and SFI in the
                // low byte; it goes into the select APDU below.
                var lDfPurse = (ushort)((lSAM.DF << 8) | (Convert.ToInt32(pSamCryptogramRequest.SfiPurse) & 0xFF));
                var lDebitRequest = new SAMDebitRequest(pSamCryptogramRequest.LTC, pSamCryptogramRequest.CardSerialNumber, pSamCryptogramRequest.AppCode, pSamCryptogramRequest.SubAppCode, Convert.ToInt32(pSamCryptogramRequest.Value));
                
                ushort lStatus = lSAM.SAMDebit(
                    CardSAM.SAMFileType.ftNormalFile, 
                    SAMDebitType.dtLoadDebit, 
                    PurseType.ptPurseA,
                    0x0A, (byte)lPurse, pSamCryptogramRequest.Value,
                    lDebitRequest, 
                    out lCrytogram, out lSignature);

                if (lStatus == 0x9000)
                {
                    TPurseData lPurseData;
                    
                    lSAM.SAM_ReadPurse(pReader, out lPurseData, pReader.SelectedDF, (byte)lPurse);
                    lWatch.Stop();
                    Debug.WriteLine(string.Format("Criptograma + readpurse demorou {0} ms", lWatch.ElapsedMilliseconds));

                    // Blob layout: 12-byte cryptogram, 8-byte reader serial, 18-byte purse
                    // management record, then two 19-byte transaction records, 76 bytes in all.
                    using (MemoryStream mem = new MemoryStream())
                    {
                        mem.Write(lCrytogram, 0, 12);           //Signature
                        mem.Write(pReader.SerialBytes, 0, 8);   //Serial
                        mem.Write(StructureMarshal.FromStructure(lPurseData.PurseMan, 18), 0, 18);
                        mem.Write(StructureMarshal.FromStructure(lPurseData.PurseTrans[0], 19), 0, 19);
                        mem.Write(StructureMarshal.FromStructure(lPurseData.PurseTrans[1], 19), 0, 19);
                        lReturn.SamCryptogramOperationData = mem.ToArray();
                    }

                    pReader.CriptogramsGenereated += 1;
                    pReader.CriptogramValueGenerated += pSamCryptogramRequest.Value;
                    // The balance and counters come from the second transaction record,
                    // PurseTrans[1]; the counters are decoded from three bytes as in the load
                    // flow.
                    pReader.PhysicalBalance = lPurseData.PurseTrans[1].Balance;
                    pReader.LTC = BitConverter.ToInt32(new byte[] { lPurseData.PurseTrans[1].ltc[0], lPurseData.PurseTrans[1].ltc[1], lPurseData.PurseTrans[1].ltc[2], 0x00 }, 0);
                    pReader.CTC = BitConverter.ToInt32(new byte[] { lPurseData.PurseTrans[1].ctc[0], lPurseData.PurseTrans[1].ctc[1], lPurseData.PurseTrans[1].ctc[2], 0x00 }, 0);

                    //2nd APDU construction 
                    #region LOAD

                    var lAPDUList = new List<byte[]>();

                    // The select APDU copies the SelectFileByID template into 7 bytes and forces
                    // CLA to 0x00. The swapped file id is then written over offsets 5 and 6, so
                    // the template must not be longer than 7 bytes.
                    var lDFSelectFile = new byte[7];
                    Buffer.BlockCopy(lSAM.APDUSelectFileByID, 0, lDFSelectFile, 0, lSAM.APDUSelectFileByID.Length);
                    lDFSelectFile[0] = 0x00;
                    // Swapping before GetBytes puts the high byte first on a little-endian
                    // machine; for example, 0x1004 becomes bytes 10 04.
                    Buffer.BlockCopy(BitConverter.GetBytes(BitUtility.SwapWord(lDfPurse)), 0, lDFSelectFile, 5, 2);
                    lAPDUList.Add(lDFSelectFile);

                    // The load APDU follows the ISO 7816 header layout: CLA forced to 0, P1 set to
                    // 0, P2 set to the purse, and Lc set to the body size. The
                    // SAMLoadCreditRequest body starts at offset 5.
                    var lLoad = new byte[lSAM.APDULoad.Length + SAMLoadCreditRequest.GetSize()];
                    Buffer.BlockCopy(lSAM.APDULoad, 0, lLoad, 0, lSAM.APDULoad.Length);

                    lLoad[0] = 0;
                    lLoad[2] = 0x00;
                    lLoad[3] = (byte)lPurse;
                    lLoad[4] = (byte)SAMLoadCreditRequest.GetSize();

                    // The body reuses this debit's cryptogram and transaction counter, so the load
                    // is tied to the debit just made.
                    var lLoadRequest = StructureMarshal.FromStructure(new SAMLoadCreditRequest()
                                                    {
                                                        Cryptogram = lCrytogram,
                                                        Value = pSamCryptogramRequest.Value,
                                                        TransactionCounter = lDebitRequest.TransactionCounter,
                                                        RFU = 0x00
                                                    },
                                                    SAMLoadCreditRequest.GetSize());
                    
                    Buffer.BlockCopy(lLoadRequest, 0, lLoad, 5, SAMLoadCreditRequest.GetSize());

                    #endregion

                    lAPDUList.Add(lLoad);

                    // Script format: one count byte, then for each APDU a length byte followed by
                    // its bytes; for example, 02, 07, seven select bytes, then the load's length
                    // and bytes. Convert.ToByte throws for values above 255, and that exception
                    // ends up in the catch below.
                    var lWritter = new ByteStreamWritter();
                    lWritter.WriteByte(Convert.ToByte(lAPDUList.Count));

                    foreach (var iAPDU in lAPDUList)
                    {
                        lWritter.WriteByte(Convert.ToByte(iAPDU.Length));
                        lWritter.WriteBytes(iAPDU);
                    }

                    lReturn.APDULoad = lWritter.ToArray();
                    lReturn.Success = true;
                }
                else
                {
                    // When the debit status is not 0x9000, the method returns with Success false
                    // and neither the blob nor the APDU script.
                    lReturn.Exception = new Exception("DEBIT FAILED WITH CODE " + lStatus);
                }
            }
            catch (Exception e)
            {
                // The catch returns a new result, so any blob set before the exception is dropped.
                lReturn = new M2DebitOperationResult(e);
            }

            return lReturn;
        }

        /// <summary>
        /// Runs the same debit-and-read sequence as ExecuteM2DebitOperation, with fields taken from
        /// CryptogramRequest and the reader's selected DF passed in the debit request. It returns
        /// the same 76-byte blob but builds no load APDUs.
        /// </summary>
        public static DebitOperationResult ExecuteDebitOperation(SmartCardReader pReader, CryptogramRequest pCryptogramRequest, WriteCryptogramHistoryDelegate pWriteCryptogramDelegate, ExecuteAPDUDelegate pExecuteAPDUDelegate)  
        {
            try
            {
                DebitOperationResult lReturn = new DebitOperationResult(null);
                Stopwatch lWatch = new Stopwatch();
                lWatch.Start();

                CardSAM lSAM = new CardSAM(pReader, pExecuteAPDUDelegate);
                lSAM.SelectFile((ushort)(lSAM.DF << 8));

                byte[] lCrytogram;
                TransactionSignature lSignature;
                CryptogramRequest lRequest = pCryptogramRequest;

                ushort lStatus = lSAM.SAMDebit(
                    CardSAM.SAMFileType.ftNormalFile, 
                    SAMDebitType.dtLoadDebit, 
                    PurseType.ptPurseA,
                    0x0C, lRequest.SfiPurse,  lRequest.Value,
                    new SAMDebitRequest((int)lRequest.NewRsn, 
                                        lRequest.UserCardSerialNumber,
                                        lRequest.MirrorID, 
                                        lRequest.TagType, 
                                        lRequest.CtrIndex,
                                        pReader.SelectedDF,
                                        (int)lRequest.Value), 
                    out lCrytogram, 
                    out lSignature);

                if (lStatus == 0x9000)
                {
                    TPurseData lPurseData;

                    // Here the purse is read with SfiPurse as given, with no low-byte masking.
                    lSAM.SAM_ReadPurse(pReader, out lPurseData, pReader.SelectedDF, lRequest.SfiPurse);
                    lWatch.Stop();
                    Debug.WriteLine(string.Format("Criptograma + readpurse demorou {0} ms", lWatch.ElapsedMilliseconds));

                    using (MemoryStream mem = new MemoryStream())
                    {
                        mem.Write(lCrytogram, 0, 12);
                        mem.Write(pReader.SerialBytes, 0, 8);
                        mem.Write(StructureMarshal.FromStructure(lPurseData.PurseMan, 18), 0, 18);
                        mem.Write(StructureMarshal.FromStructure(lPurseData.PurseTrans[0], 19), 0, 19);
                        mem.Write(StructureMarshal.FromStructure(lPurseData.PurseTrans[1], 19), 0, 19);
                        lReturn.CryptogramOperationData = mem.ToArray();
                    }

                    pReader.CriptogramsGenereated += 1;
                    pReader.CriptogramValueGenerated += lRequest.Value;
                    // Cached balance and counters are taken from PurseTrans[1], the same way as in
                    // the M2 flow.
                    pReader.PhysicalBalance = lPurseData.PurseTrans[1].Balance;
                    pReader.LTC = BitConverter.ToInt32(new byte[] { lPurseData.PurseTrans[1].ltc[0], lPurseData.PurseTrans[1].ltc[1], lPurseData.PurseTrans[1].ltc[2], 0x00 }, 0);
                    pReader.CTC = BitConverter.ToInt32(new byte[] { lPurseData.PurseTrans[1].ctc[0], lPurseData.PurseTrans[1].ctc[1], lPurseData.PurseTrans[1].ctc[2], 0x00 }, 0);

                    lReturn.Success = true;
                }
                else
                {
                    // When the status is not 0x9000, the cached reader state is left unchanged,
                    // because the counters and balance are updated only on the success path.
                    lReturn.Exception = new Exception("DEBIT FAILED WITH CODE " + lStatus);
                }

                return lReturn;
            }
            catch (Exception e)
            {
                // Any exception, including one from SelectFile or the purse read, becomes a fresh
                // failed result.
                return new DebitOperationResult(e);
            }
        }
    }
}
