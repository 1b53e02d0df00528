/*
 * Opens one ExternalRecordCardMt header row for a batch of card stock rows. For each row it then
 * sets earlier ExternalRecordCardDt rows for that card to "I", inserts a new "T" detail row tied
 * to the header's id, gets a card signature from DESCript.CalcCardSignature and writes that
 * signature back to CardStock. All writes go through the caller's lTransaction, and this method
 * never commits or rolls back, so after an early return the rows already written stay in that
 * transaction for the caller to settle. Signatures are appended to pDtSiginatureList in row order,
 * the header id comes back in ReturnObject, and failures are reported through OperationException
 * rather than thrown.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{   
    /// <summary>
    /// Implementação do módulo GarvaRo
    /// </summary>
    public static class ExternalRecordCardMtBr
    {
        /// <summary>
        /// pDtCardStock must have an ERCD_ID column plus the ISS_ID, CD_ID, CRD_SNR, CRD_CHKDG,
        /// CTE_ID, ECTE_VERSION, USR_BIRTHDATE and USR_ID columns. A missing column makes the
        /// DataRow indexer throw ArgumentException, which the outer catch wraps. pDateOutPutConfig
        /// must turn the birth date into digits only, because the result goes through int.Parse.
        /// </summary>
        public static OperationResult CreateExternalRecordCard(DataTable pDtCardStock,
                                                               List<string> pDtSiginatureList,
                                                               ConnectionInfo pConnectionInfo,
                                                               DataBase lDataBase,
                                                               Transaction lTransaction,
                                                               string pSystemUser, string pGarvaRoApp, string pDateOutPutConfig)
        {
            #region Declaração

            // Holds the header id from the first insert. It becomes the foreign key of every
            // detail row and an argument of every signature.
            decimal lERCM_ID = 0;
            string lszSYS_ID = string.Empty;
            string lszTemplate = string.Empty;
            string mszSignature = string.Empty;
            // One timestamp is taken up front, so the header date and every REGDATE written in
            // this call share the same value, however long the loop runs.
            DateTime mdtNow = DateTime.Now;

            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection mDataFieldCollection = null;
            DataFieldCollection mDataFieldCollectionW = null;

            #endregion

            try
            {
                lOperationResult.Trace("Inicio no processamento CreateExternalRecordCard.");

                #region Inserindo registro na tabela ExternalRecordCardMt

                lOperationResult.Trace("Insert na tabela ExternalRecordCardMt.");
                mDataFieldCollection = new DataFieldCollection();
                mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_DATE, mdtNow);
                mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_STATUS, "A");
                mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_REGDATE, mdtNow);
                mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_REGUSER, pSystemUser);

                // The header insert is the first child added, which is why its result is read
                // later at ChildOperationResults[0].
                lOperationResult.ChildOperationResults.Add(ExternalRecordCardMtDo.Insert(lDataBase, lTransaction, mDataFieldCollection));
                if (!lOperationResult.IsValid)
                {
                    lOperationResult.OperationException = new SerializableException(new Exception("Insert ExternalRecordCardMt"));
                    lOperationResult.Trace("Erro: Fim de processamento do processamento CreateExternalRecordCard, Insert ExternalRecordCardMt");
                    return lOperationResult;
                }

                // Unboxing needs ReturnObject to be a boxed decimal. Null throws
                // NullReferenceException and any other type throws InvalidCastException, and both
                // land in the outer catch.
                lERCM_ID = (decimal)lOperationResult.ChildOperationResults[0].ReturnObject;

                #endregion

                if (lOperationResult.ChildOperationResults[0].IsValid)
                {
                    #region Buscando Parametros

                    string lMessageTrace;
                    try
                    {
                        // Calling ToString on a missing ReturnObject throws
                        // NullReferenceException. An empty value is turned into an exception on
                        // purpose, so both cases share the catch below and stop the method before
                        // any detail row is written.
                        lszSYS_ID = Select.SystemParameter("GENERAL", "SYS_ID", pConnectionInfo).ReturnObject.ToString();
                        if (lszSYS_ID == String.Empty)
                            throw new Exception();
                    }
                    catch (Exception e)
                    {
                        lMessageTrace = "Buscando parametro SYS_ID";
                        lOperationResult.OperationException = new SerializableException(new Exception(lMessageTrace));
                        lOperationResult.ErrorMessages.Add(lMessageTrace);
                        lOperationResult.Trace("Erro: Fim de processamento do processamento CreateExternalRecordCard, " + lMessageTrace + ".");
                        return lOperationResult;
                    }

                    try
                    {
                        // This parameter is read from the pGarvaRoApp section, not GENERAL, and is
                        // not checked for empty. An empty or non-numeric value only shows up
                        // later, when byte.Parse fails in the signature step.
                        lszTemplate = Select.SystemParameter(pGarvaRoApp, "CRDSTATUS_TEMPLATE", pConnectionInfo).ReturnObject.ToString();
                    }
                    catch (Exception e)
                    {
                        lMessageTrace = "Buscando parametro CRDSTATUS_TEMPLATE";
                        lOperationResult.OperationException = new SerializableException(new Exception(lMessageTrace));
                        lOperationResult.ErrorMessages.Add(lMessageTrace);
                        lOperationResult.Trace("Erro: Fim de processamento do processamento CreateExternalRecordCard, " + lMessageTrace + ".");
                        return lOperationResult;
                    }
                    #endregion

                    // Each row runs in a fixed order: set old details to "I", insert the new
                    // detail, compute the signature, update CardStock. If a later step fails, the
                    // earlier steps for that row have already been written. With no rows, only the
                    // header is inserted, and its id is still returned.
                    foreach (DataRow dtRow in pDtCardStock.Rows)
                    {
                        #region Atualização de registros divididos

                        lOperationResult.Trace("Update na tabela ExternalRecordCardDt para lotes anteriores.");
                        mDataFieldCollection = new DataFieldCollection();
                        mDataFieldCollectionW = new DataFieldCollection();

                        // DBNull converts to an empty string. ERCD_ID is therefore added to the
                        // second collection given to Update only when the row has a value;
                        // otherwise the ISS_ID, CD_ID and CRD_SNR triple alone selects the rows
                        // set to "I".
                        if (!string.IsNullOrEmpty(dtRow[TableDefinitions.ExternalRecordCardDtTd._ERCD_ID.Name].ToString()))
                            mDataFieldCollectionW.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_ID, dtRow[TableDefinitions.ExternalRecordCardDtTd._ERCD_ID.Name].ToString());
                        mDataFieldCollectionW.Add(TableDefinitions.ExternalRecordCardDtTd._ISS_ID, dtRow[TableDefinitions.CardStockTd._ISS_ID.Name].ToString());
                        mDataFieldCollectionW.Add(TableDefinitions.ExternalRecordCardDtTd._CD_ID, dtRow[TableDefinitions.CardStockTd._CD_ID.Name].ToString());
                        mDataFieldCollectionW.Add(TableDefinitions.ExternalRecordCardDtTd._CRD_SNR, dtRow[TableDefinitions.CardStockTd._CRD_SNR.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_STATUS, "I");
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_REGDATE, mdtNow);
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_REGUSER, pSystemUser);
                        // This update runs with pConnectionInfo and the transaction, while the
                        // inserts use lDataBase. Its result is only appended to the children.
                        lOperationResult.ChildOperationResults.Add(ExternalRecordCardDtDo.Update(pConnectionInfo, lTransaction, mDataFieldCollection, mDataFieldCollectionW));

                        #endregion

                        #region Inserindo registro na tabela ExternalRecordCardDt
                        
                        lOperationResult.Trace("Insert na tabela ExternalRecordCardDt.");
                        mDataFieldCollection = new DataFieldCollection();
                        // lERCM_ID ties the new "T" detail row to the header inserted above.
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCM_ID, lERCM_ID);
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ISS_ID, dtRow[TableDefinitions.CardStockTd._ISS_ID.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._CD_ID, dtRow[TableDefinitions.CardStockTd._CD_ID.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._CRD_SNR, dtRow[TableDefinitions.CardStockTd._CRD_SNR.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_CTE_ID, dtRow[TableDefinitions.CardStockTd._CTE_ID.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_TEMPLATEVERSION, dtRow[TableDefinitions.CardStockTd._ECTE_VERSION.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_USR_BIRTHDATE, dtRow[TableDefinitions.CardStockTd._USR_BIRTHDATE.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_STATUS, "T");
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_REGDATE, mdtNow);
                        mDataFieldCollection.Add(TableDefinitions.ExternalRecordCardDtTd._ERCD_REGUSER, pSystemUser);
                        lOperationResult.ChildOperationResults.Add(ExternalRecordCardDtDo.Insert(lDataBase, lTransaction, mDataFieldCollection));
                        if (!lOperationResult.IsValid)
                        {
                            lOperationResult.OperationException = new SerializableException(new Exception("Insert ExternalRecordCardDt"));
                            lOperationResult.Trace("Erro: Fim de processamento do processamento CreateExternalRecordCard, Insert ExternalRecordCardDt");
                            return lOperationResult;
                        }
                        #endregion

                        #region Solicitar assinatura ao servidor de chaves (DESCript Server)

                        try
                        {
                            lOperationResult.Trace("Solicitar ao servidor de chaves a assinatura necessaria.");
                            // Every argument is parsed from text, so each value must fit its
                            // target type. ISS_ID, CRD_CHKDG, CTE_ID, ECTE_VERSION and the
                            // template must be 0–255 for byte. SYS_ID and CD_ID must be 0–65535
                            // for ushort. The birth date is reformatted first: with "yyyyMMdd" it
                            // becomes an eight-digit number that fits in int. Any parse failure
                            // throws into the catch below.
                            mszSignature = DESCript.CalcCardSignature(byte.Parse(dtRow[TableDefinitions.CardStockTd._ISS_ID.Name].ToString()),
                                                                      ushort.Parse(lszSYS_ID),
                                                                      0,
                                                                      ushort.Parse(dtRow[TableDefinitions.CardStockTd._CD_ID.Name].ToString()),
                                                                      int.Parse(dtRow[TableDefinitions.CardStockTd._CRD_SNR.Name].ToString()),
                                                                      byte.Parse(dtRow[TableDefinitions.CardStockTd._CRD_CHKDG.Name].ToString()),
                                                                      int.Parse(DateTime.Parse(dtRow[TableDefinitions.CardStockTd._USR_BIRTHDATE.Name].ToString()).ToString(pDateOutPutConfig)),
                                                                      byte.Parse(dtRow[TableDefinitions.CardStockTd._CTE_ID.Name].ToString()),
                                                                      byte.Parse(dtRow[TableDefinitions.CardStockTd._ECTE_VERSION.Name].ToString()),
                                                                      byte.Parse(lszTemplate.ToString()),
                                                                      int.Parse(lERCM_ID.ToString()),
                                                                      int.Parse(dtRow[TableDefinitions.CardStockTd._USR_ID.Name].ToString()));


                            // The signature is added only after CalcCardSignature returns, so the
                            // list holds one entry for each row that got this far, in the same
                            // order as pDtCardStock.Rows.
                            pDtSiginatureList.Add(mszSignature);
                        }
                        catch (Exception e)
                        {
                            // Ending here leaves this row's new detail row in the transaction, but
                            // its CardStock row is not updated.
                            lOperationResult.OperationException = new SerializableException(new Exception("Buscando assinatura"));
                            lOperationResult.Trace("Erro: Fim de processamento do processamento CreateExternalRecordCard, buscando assinatura");
                            return lOperationResult;
                        }
                        #endregion

                        #region Atualiza a data de processamento na tabela CardStock
                        
                        lOperationResult.Trace("Update na tabela CardStockTd.");
                        mDataFieldCollection = new DataFieldCollection();
                        // The ISS_ID, CD_ID and CRD_SNR key values go in the same collection as
                        // the new signature, the status "R" and the registration fields.
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._ISS_ID, dtRow[TableDefinitions.CardStockTd._ISS_ID.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._CD_ID, dtRow[TableDefinitions.CardStockTd._CD_ID.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._CRD_SNR, dtRow[TableDefinitions.CardStockTd._CRD_SNR.Name].ToString());
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._CRDSTK_SIGNATURE, mszSignature);
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._CRDSTK_STATUS, "R");
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._CRDSTK_REGDATE, mdtNow);
                        mDataFieldCollection.Add(TableDefinitions.CardStockTd._CRDSTK_REGUSER, pSystemUser);

                        // The database argument is null here, so the update works only through
                        // lTransaction.
                        lOperationResult.ChildOperationResults.Add(CardStockDo.Update(null, lTransaction, mDataFieldCollection));

                        if (!lOperationResult.IsValid)
                        {
                            lOperationResult.OperationException = new SerializableException(new Exception("Update CardStock"));
                            lOperationResult.Trace("Erro: Fim de processamento do processamento CreateExternalRecordCard, Update CardStock");
                            return lOperationResult;
                        }

                        #endregion
                    }

                    // ReturnObject gets the header id only after every row has succeeded; early
                    // returns leave it unset.
                    lOperationResult.ReturnObject = lERCM_ID;
                }
            }
            catch (Exception ex)
            {
                // Anything else that throws ends up here, such as a missing column or a failed
                // header-id cast. The method still returns normally, with the exception wrapped
                // and its message in the trace.
                lOperationResult.OperationException = new SerializableException(ex);
                lOperationResult.Trace("Erro: Fim no processamento CreateExternalRecordCard, Exception=[" + ex.Message + "].");
            }

            return lOperationResult;
        }
    }
}
