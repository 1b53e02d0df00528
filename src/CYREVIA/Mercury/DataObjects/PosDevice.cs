/*
 * Applies business rules to POS device records, each tied to a linked SCM device row, and reports
 * results and failures in an OperationResult tree instead of throwing. The public write methods
 * create a database and a Transaction from the ConnectionInfo. They then call an overload or data
 * object that works on that transaction, commit only when the combined result is valid, and roll
 * back otherwise or on an exception. Insert creates the SCM device first and copies its new id
 * into the terminal values, Delete removes the SCM device before the terminal, and Update changes
 * the terminal before the SCM device. List and ActiveList only read, starting from queries in the
 * PosDeviceQd query dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe para regras de negócio da entidade PosDevice.
    /// </summary>
    [Serializable]
    public class PosDevice
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public PosDevice()
        {
        }

        /// <summary>
        /// Valida valores no insert
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion is checked first, and the required-field checks below run only if it
            // passed, so a conversion error is reported without the required-field messages.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // SD_ID is not required here because the four-argument Insert fills it from the
                // newly created SCM device after this validation runs.
                GenericDataObject.ValidateRequired(PosDeviceTd._PD_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PDT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PK_CODE, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PL_CODE, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._SAM_SNR, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._STP_ID, pValues, pResult);
            }
        }

        /// <summary>
        /// Valida valores das colunas no update
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Same two-stage check as ValidateInsert, except that SD_ID is also required, because
            // on update the caller supplies the link to the SCM device.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(PosDeviceTd._PD_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PDT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PK_CODE, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._PL_CODE, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._SAM_SNR, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._SD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(PosDeviceTd._STP_ID, pValues, pResult);
            }
        }

        /// <summary>
        /// Exclui um registro da tabela CYREVIA_PosDevice.
        /// </summary>
        /// <param name="pPosDeviceValues">DataFieldCollection com os campos a excluir. <para></para>
        /// Obrigatório valores em todas as colunas de Chave Primária. <para></para>
        /// Colunas disponíveis: <para></para>
        /// PdCode - Número do dispositivo. (PK)(obrigatório)<para></para>
        /// </param>
        /// <returns>OperationResult com os valores do retorno da operação.</returns>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues)
        {
            OperationResult lOperationResult       = null;
            // Kept null until it is created, so the catch block rolls back only a transaction that
            // exists.
            Transaction     lTransaction           = null;
            DataBase        lDatabase;

            DataFieldCollection lScmDeviceValues;
            
            
            
            try
            {
                lOperationResult = new OperationResult();
                lDatabase        = Instance.CreateDatabase(pConnInfo);
                lTransaction     = new Transaction(lDatabase);

                lScmDeviceValues = new DataFieldCollection();
                // The SCM device key is read from SD_ID in the terminal values, so callers must
                // pass SD_ID as well as the primary key named in the summary. It is turned into a
                // string with ToString before it goes to ScmDevicesDo.Delete.
                lScmDeviceValues.Add(ScmDevicesTd._SD_ID,pPosDeviceValues[PosDeviceTd._SD_ID].ToString());

                // The linked device is deleted on lTransaction, so the rollback further down
                // restores it if the terminal delete fails.
                lOperationResult.ChildOperationResults.Add(ScmDevicesDo.Delete(lTransaction,lScmDeviceValues));
                // This check relies on IsValid reflecting the child result just added; on failure
                // the terminal delete is never attempted.
                if (!lOperationResult.IsValid)
                {
                    lTransaction.Rollback();
                    return lOperationResult;
                }

                // Runs on the same transaction as the SCM delete, so both deletes commit or roll
                // back together.
                lOperationResult.ChildOperationResults.Add(PosDeviceDo.Delete(lTransaction, pPosDeviceValues));
                if (lOperationResult.IsValid)
                {
                    // The success message is added only when both child deletes are valid, right
                    // before Commit.
                    lOperationResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    lTransaction.Commit(); 
                }
                else
                    lTransaction.Rollback();

                
            }
            catch (Exception ex)
            {
                // An exception from any step rolls back the shared transaction and is stored on
                // the result instead of being rethrown.
                if (lTransaction != null)
                    lTransaction.Rollback();

                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// INSERT
        /// </summary>
        /// <param name="pConnInfo">Contém dados da sessão do usuário</param>
        /// <param name="pPosDeviceValues"></param>
        /// <returns></returns> 
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues, DataFieldCollection pScmDeviceValues)
        {
            // The Transaction is built on a database created from pConnInfo. The four-argument
            // overload receives it and neither commits nor rolls it back itself.
            OperationResult lOperationResult = new OperationResult();
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                // Commit runs only when the inner insert's result is valid; otherwise whatever the
                // inner call reached before returning is rolled back.
                lOperationResult = Insert(pConnInfo, lTransaction, pPosDeviceValues, pScmDeviceValues);
                if (lOperationResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();

                // The exception is kept in the result, so callers see the failure through the
                // returned object, not as a throw.
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Works inside the caller's transaction and leaves commit and rollback to the caller, so
        /// this insert can be combined with other work on the same Transaction. Steps: validate the
        /// terminal values, insert the SCM device, copy its new id into SD_ID, then insert the
        /// terminal.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pPosDeviceValues, DataFieldCollection pScmDeviceValues)
        {
            OperationResult lOperationResult = null;

            try
            {
                lOperationResult = new OperationResult();

                ValidateInsert(pPosDeviceValues, lOperationResult);
                if (!lOperationResult.IsValid)
                    return lOperationResult;

                // The SCM values are not checked by ValidateInsert; they are passed straight to
                // ScmDevices.Insert on the same transaction.
                lOperationResult.ChildOperationResults.Add(ScmDevices.Insert(pConnInfo, pTransaction, pScmDeviceValues));

                // The new SCM device id is read from the first child of the ScmDevices result.
                // That result sits at index 0 because it is the first child added to
                // lOperationResult. Convert.ToDecimal turns its ReturnObject into the decimal
                // stored in SD_ID.
                decimal lSdId = Convert.ToDecimal(lOperationResult.ChildOperationResults[0].ChildOperationResults[0].ReturnObject);

                if (!lOperationResult.IsValid)
                    return lOperationResult;

                // This adds to the caller's collection, so after the call pPosDeviceValues also
                // carries SD_ID.
                pPosDeviceValues.Add(PosDeviceTd._SD_ID, lSdId);

                // The argument order for PosDeviceDo.Insert is values, then transaction, then
                // connection, which differs from the delete and update calls.
                lOperationResult.ChildOperationResults.Add(PosDeviceDo.Insert(pPosDeviceValues, pTransaction, pConnInfo));
                if (lOperationResult.IsValid)
                    lOperationResult.AddOperationMessage("InsertSucessfuly");

            }
            catch (Exception ex)
            {

                // There is no rollback here because the transaction belongs to the caller, which
                // decides from this result.
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }


        /// <summary>
        /// UPDATE
        /// </summary>
        /// <param name="pConnInfo">Contém dados da sessão do usuário</param>
        /// <param name="pPosDeviceValues"></param>
        /// <returns></returns> 
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues, DataFieldCollection lScmDeviceValues)
        {
            // Unlike Insert, this wrapper adds the inner result as a child, so callers find the
            // terminal and SCM results one level deeper.
            OperationResult lOperationResult = new OperationResult();
            Transaction lTransaction = null;
            DataBase lDatabase;

            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);
                lTransaction = new Transaction(lDatabase);

                // The overload takes the transaction before the connection info, the reverse of
                // the Insert overload's order.
                lOperationResult.ChildOperationResults.Add(Update(lTransaction,pConnInfo,pPosDeviceValues,lScmDeviceValues));
                if (lOperationResult.IsValid)
                {
                    // "UpdateSucessfuly" is added only by this wrapper; the transactional overload
                    // adds no success message.
                    lOperationResult.AddOperationMessage("UpdateSucessfuly");
                    
                    lTransaction.Commit();
                }
                else
                {
                    lTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();

                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Transaction-bound update: it validates, updates the terminal row, then the SCM device
        /// row, stopping at the first invalid step. Commit and rollback are left to the caller.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues, DataFieldCollection lScmDeviceValues)
        {
            OperationResult lOperationResult = null;

            try
            {
                lOperationResult = new OperationResult();

                ValidateUpdate(pPosDeviceValues, lOperationResult);
                if (!lOperationResult.IsValid)
                    return lOperationResult;

                // The terminal row is updated before the SCM device; if that fails,
                // ScmDevices.Update is not called.
                lOperationResult.ChildOperationResults.Add(PosDeviceDo.Update(pTransaction, pPosDeviceValues));
                if (!lOperationResult.IsValid)
                    return lOperationResult;

                // The SCM values are not run through ValidateUpdate; they go straight to
                // ScmDevices.Update on the same transaction.
                lOperationResult.ChildOperationResults.Add(ScmDevices.Update(pTransaction,pConnInfo,lScmDeviceValues));
            }
            catch (Exception ex)
            {

                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }


       


         /// <summary>
        /// LIST
        /// </summary>
        /// <param name="pConnInfo">Contém dados da sessão do usuário</param>
        /// <param name="pPosDeviceValues"></param>
        /// <param name="pPage"></param>
        /// <param name="pRowCount"></param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues, int pPage, int pRowCount)
        {
            DataBase lDatabase;
            SelectCommand lSelectCommandQuery;
            FieldList lFieldList = new FieldList();            
            string lQuery;
            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);

                // Every filter below is appended with " AND ", so the stored base query has to end
                // with a condition that AND can extend. Only keys present in pPosDeviceValues add
                // a condition, so an empty collection lists every row the base query returns.
                lQuery = QueryDictionaries.PosDeviceQd.qPosDeviceWithoutFilter;


                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_CODE))
                {
                    // Each condition uses ">>" plus the column name as its placeholder, and the
                    // FieldList entry added under the same name supplies the value, so the two
                    // names must stay equal. For example, a PD_CODE key appends " AND <name> =
                    // >><name>" and binds the decimal value under <name>.
                    lQuery += " AND " + PosDeviceTd._PD_CODE.Name + " = >>" + PosDeviceTd._PD_CODE.Name;
                    lFieldList.Add(PosDeviceTd._PD_CODE.Name, pPosDeviceValues[PosDeviceTd._PD_CODE].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_DESC))
                {
                    lQuery += " AND " + PosDeviceTd._PD_DESC.Name + " LIKE >>" + PosDeviceTd._PD_DESC.Name;
                    // The description filter is a contains-match: the value is upper-cased and
                    // wrapped in %, so "term" is bound as "%TERM%".
                    lFieldList.Add(PosDeviceTd._PD_DESC.Name, "%" + pPosDeviceValues[PosDeviceTd._PD_DESC].ToString().ToUpper() + "%");
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_INTSNR))
                {
                    lQuery += " AND " + PosDeviceTd._PD_INTSNR.Name + " = >>" + PosDeviceTd._PD_INTSNR.Name;
                    // Numeric filters such as this one are converted with DBToDecimal before
                    // binding.
                    lFieldList.Add(PosDeviceTd._PD_INTSNR.Name, pPosDeviceValues[PosDeviceTd._PD_INTSNR].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_LASTPSID))
                {
                    lQuery += " AND " + PosDeviceTd._PD_LASTPSID.Name + " = >>" + PosDeviceTd._PD_LASTPSID.Name;
                    lFieldList.Add(PosDeviceTd._PD_LASTPSID.Name, pPosDeviceValues[PosDeviceTd._PD_LASTPSID].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_PWD))
                {
                    lQuery += " AND " + PosDeviceTd._PD_PWD.Name + " = >>" + PosDeviceTd._PD_PWD.Name;
                    lFieldList.Add(PosDeviceTd._PD_PWD.Name, pPosDeviceValues[PosDeviceTd._PD_PWD].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_SAMINTNBR))
                {
                    lQuery += " AND " + PosDeviceTd._PD_SAMINTNBR.Name + " = >>" + PosDeviceTd._PD_SAMINTNBR.Name;
                    lFieldList.Add(PosDeviceTd._PD_SAMINTNBR.Name, pPosDeviceValues[PosDeviceTd._PD_SAMINTNBR].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_SRNBR))
                {
                    lQuery += " AND " + PosDeviceTd._PD_SRNBR.Name + " = >>" + PosDeviceTd._PD_SRNBR.Name;
                    lFieldList.Add(PosDeviceTd._PD_SRNBR.Name, pPosDeviceValues[PosDeviceTd._PD_SRNBR].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PD_STATUS))
                {
                    lQuery += " AND " + PosDeviceTd._PD_STATUS.Name + " = >>" + PosDeviceTd._PD_STATUS.Name;
                    // Status is the only equality filter bound as text. It is upper-cased and
                    // trimmed, so " a " is bound as "A".
                    lFieldList.Add(PosDeviceTd._PD_STATUS.Name, pPosDeviceValues[PosDeviceTd._PD_STATUS].ToString().ToUpper().Trim());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PDT_ID))
                {
                    lQuery += " AND " + PosDeviceTd._PDT_ID.Name + " = >>" + PosDeviceTd._PDT_ID.Name;
                    lFieldList.Add(PosDeviceTd._PDT_ID.Name, pPosDeviceValues[PosDeviceTd._PDT_ID].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PK_CODE))
                {
                    lQuery += " AND " + PosDeviceTd._PK_CODE.Name + " = >>" + PosDeviceTd._PK_CODE.Name;
                    lFieldList.Add(PosDeviceTd._PK_CODE.Name, pPosDeviceValues[PosDeviceTd._PK_CODE].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._PL_CODE))
                {
                    lQuery += " AND " + PosDeviceTd._PL_CODE.Name + " = >>" + PosDeviceTd._PL_CODE.Name;
                    lFieldList.Add(PosDeviceTd._PL_CODE.Name, pPosDeviceValues[PosDeviceTd._PL_CODE].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._SAM_SNR))
                {
                    lQuery += " AND " + PosDeviceTd._SAM_SNR.Name + " = >>" + PosDeviceTd._SAM_SNR.Name;
                    lFieldList.Add(PosDeviceTd._SAM_SNR.Name, pPosDeviceValues[PosDeviceTd._SAM_SNR].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._SD_ID))
                {
                    lQuery += " AND " + PosDeviceTd._SD_ID.Name + " = >>" + PosDeviceTd._SD_ID.Name;
                    lFieldList.Add(PosDeviceTd._SD_ID.Name, pPosDeviceValues[PosDeviceTd._SD_ID].DBToDecimal());
                }

                if (pPosDeviceValues.ContainsKey(PosDeviceTd._STP_ID))
                {
                    lQuery += " AND " + PosDeviceTd._STP_ID.Name + " = >>" + PosDeviceTd._STP_ID.Name;
                    lFieldList.Add(PosDeviceTd._STP_ID.Name, pPosDeviceValues[PosDeviceTd._STP_ID].DBToDecimal());
                }


                // Rows are ordered by PD_CODE descending before paging, so which rows land on each
                // page depends on this order.
                lQuery += " ORDER BY " + PosDeviceTd._PD_CODE.Name + " DESC ";


                lSelectCommandQuery = new SelectCommand(lQuery);                
                lSelectCommandQuery.Fields.AddRange(lFieldList);
                // ReturnData applies pPage and pRowCount to the ordered, filtered query, and its
                // result becomes ReturnObject.
                lOperationResult.ReturnObject = lSelectCommandQuery.ReturnData(lDatabase, pPage, pRowCount);

            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// This unpaged overload uses the same base query but appends no conditions and no ORDER
        /// BY; the whole collection is passed to AddParameter as is.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues)
        {
            DataBase lDatabase;
            SqlQuery lSqlQuery;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);

                lSqlQuery = new SqlQuery(lDatabase, QueryDictionaries.PosDeviceQd.qPosDeviceWithoutFilter);

                lSqlQuery.AddParameter(pPosDeviceValues);

                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }


        /// <summary>
        /// Reads from the separate qActiveList query and takes no filter values.
        /// </summary>
        public static  OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            DataTable dataTable;
            DataBase lDatabase;
            SqlQuery lSqlQuery;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);

                
                lSqlQuery = new SqlQuery(lDatabase, QueryDictionaries.PosDeviceQd.qActiveList);

                
                dataTable = lSqlQuery.ExecuteDataTable();

                // With no rows, ReturnObject is left unassigned, so callers receive the result's
                // initial value rather than an empty DataTable and must check for that.
                if (dataTable.Rows.Count > 0)
                {
                    lOperationResult.ReturnObject = dataTable;
                   
                }
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return (lOperationResult);
        }

    }
}
