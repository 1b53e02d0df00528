/*
 * Business layer for document protocol records. It validates field collections, passes listing to
 * DocumentProtocolDo, reads one protocol row or its report file, and saves a protocol together
 * with its card-status rows. Save first validates, then writes the protocol row in a Transaction,
 * then hands the same values and status list to DocumentProtocolTypeStatus.Save, committing only
 * when every result is valid. Every method except List catches exceptions and stores them in the
 * returned OperationResult as a SerializableException instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class DocumentProtocol
    {
        /// <summary>
        /// Valida os campos respectivos de tabela DOCUMENTPROTOCOL_TAB para incluir na tabela.
        /// </summary>
        /// <param name="pValues">Campos a serem validados antes de incluir na tabela.</param>
        /// <param name="pResult">Recebe as mensagens de erro caso os campos nao passem pela validacao.</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Any exception raised while validating is recorded on pResult rather than passed up
            // to Save.
            try
            {
                // Type conversion is checked first. The required-field checks below run only if
                // every value converted, so a bad value does not also produce required-field
                // messages.
                GenericDataObject.ValidateConversion(pValues, pResult);

                if (pResult.IsValid)
                {
                    // A collection without DOCP_ID is treated as an insert, and only then must
                    // DOCP_RPT be present. An update may leave it out.
                    if (!pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_ID))
                    {
                        GenericDataObject.ValidateRequired(TableDefinitions.DocumentProtocolTd._DOCP_RPT, pValues, pResult);
                    }
                    GenericDataObject.ValidateRequired(TableDefinitions.DocumentProtocolTd._CD_ID, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.DocumentProtocolTd._DOCP_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.DocumentProtocolTd._DOCP_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.DocumentProtocolTd._DOCP_REGUSER, pValues, pResult);
                }

            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Retorna os registros correspondente na DOCUMENTPROTOCOL_TAB
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">DataFieldCollection</param>
        /// <param name="pPage">Integer</param>
        /// <param name="pRowCount">Integer</param>
        /// <returns>DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult lResult = new OperationResult();
            // The OperationResult created on the line above is replaced by the one from
            // DocumentProtocolDo.List, so the paging arguments and any errors come entirely from
            // that call.
            lResult = DocumentProtocolDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            return lResult;
        }

        /// <summary>
        /// Retorna um único registro DataRow
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pDOCP_ID">Integer, DOcumentProtocol_ID</param>
        /// <returns>DataRow.</returns>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pDOCP_ID)
        {
            DataBase pConn;
            OperationResult lResult = new OperationResult();
            DataRow lRow = null;
            try
            {
                // The database object created here is not used by the lookup below, which opens
                // its own access from pConnInfo.
                pConn = Instance.CreateDatabase(pConnInfo);
                // Calls the List overload that takes a single protocol id and yields a DataTable
                // in ReturnObject.
                lResult = DocumentProtocolDo.List(pConnInfo, pDOCP_ID);
                if (lResult.IsValid)
                {
                    System.Data.DataTable lTable = (System.Data.DataTable)lResult.ReturnObject;
                    // If no row matches, lRow stays null, and the caller gets a valid result whose
                    // ReturnObject is null rather than an error.
                    if (lTable.Rows.Count > 0)
                        lRow = lTable.Rows[0];
                }
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            // Set after the try/catch, so ReturnObject is always a DataRow or null, even when the
            // lookup failed or threw.
            lResult.ReturnObject = lRow;
            return lResult;
        }

        /// <summary>
        /// Retorna a file do protocolo
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pDOCP_ID">Integer, ID do Protocolo</param>
        /// <returns>DataRow.</returns>
        public static OperationResult GetReportFile(ConnectionInfo pConnInfo, int pDOCP_ID)
        {
            DataBase lDataBase;
            SqlQuery lQuery;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                // Runs the gGetReportFile query with the protocol id bound under the DOCP_ID
                // column name.
                lQuery = new SqlQuery(lDataBase, TableDefinitions.Queries.DocumentProtocolQd.gGetReportFile);
                lQuery.AddParameter(TableDefinitions.DocumentProtocolTd._DOCP_ID.Name, pDOCP_ID);

                // ReturnObject holds whatever ExecuteDataRow returns for the query.
                lResult.ReturnObject = lQuery.ExecuteDataRow();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Atualiza e insere o protocolo de documento.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pValues">Coleção de DataFields incluir na tabela.</param>
        /// <param name="pListValues">Coleção de DataFields para incluir na DocumentProtocolTypeStatus para incluir os status do CardStatus.</param>
        /// <returns>ID do cadastro salvo</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pListValues)
        {
            Transaction lTransaction = null;
            OperationResult lResult = new OperationResult();
            try
            {
                // Validation and the card-status count check both write into lResult before any
                // test, so one call can report field errors and NEED_ONE_CARDSTATUS together.
                Validate(pValues, lResult);

                // The protocol must carry at least one card status. An empty list is rejected
                // before any transaction is opened.
                if (pListValues.Count <= 0)
                {
                    lResult.AddErrorMessage("NEED_ONE_CARDSTATUS");
                }

                if (lResult.IsValid)
                {
                    // The transaction is created only after validation passes, which is why the
                    // catch block checks it for null before rolling back.
                    lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    lResult.ChildOperationResults.Add(DocumentProtocolDo.Save(pValues, lTransaction));
                    // Checked again after the child result is added, so a failed protocol-row save
                    // rolls back without touching the card-status rows.
                    if (lResult.IsValid)
                    {
                        // Receives pConnInfo rather than lTransaction and opens and commits its
                        // own transaction for the status rows.
                        lResult.ChildOperationResults.Add(DocumentProtocolTypeStatus.Save(pConnInfo, pValues, pListValues));

                        if (lResult.IsValid)
                        {
                            lTransaction.Commit();
                            // Whether DOCP_ID was present in the input decides the message. With
                            // no id it is reported as an insert, otherwise as an update.
                            if (!pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_ID))
                                lResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                            else
                                lResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                        }
                        else
                        {
                            lTransaction.Rollback();
                        }
                    }
                    else
                    {
                        lTransaction.Rollback();
                    }

                }
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
    }
}
