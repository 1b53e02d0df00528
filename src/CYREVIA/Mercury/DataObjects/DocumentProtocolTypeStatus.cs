/*
 * Keeps the active card statuses of a document protocol type in step with a submitted list. Save
 * reads the active rows for the type and inserts each submitted status that is not yet present. It
 * collects the ids of matched and inserted rows into a comma-separated list, then sends that list
 * with an Inactive status to a single update, all inside a transaction it opens itself. List
 * forwards to DocumentProtocolTypeStatusDo.List. GetStringListStatus joins the listed card
 * statuses into one semicolon-separated string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Works on the status rows of a protocol type. DocumentProtocol.Save calls Save only after
    /// checking that the list has at least one entry.
    /// </summary>
    public static class DocumentProtocolTypeStatus
    {
        /// <summary>
        /// Atualiza e insere os status de carta.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pValues">Coleção de DataFields incluir na tabela.</param>
        /// <param name="pListValues">Coleção de DataFields para incluir na DocumentProtocolTypeStatus para incluir os status do CardStatus.</param>
        /// <returns>ID do cadastro salvo</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pListValues)
        {
            Transaction lTransaction = null;
            OperationResult lResult = new OperationResult();
            DataTable lTable = null;
            DataRow lRow = null;
            DataFieldCollection lDocumentProtocolTypeStatusFilter;

            // Accumulates the ids of every status row kept or inserted for this save, for example
            // "7,12" when an existing row 7 is matched and row 12 is inserted.
            string lDocProtTypeStatusIdList = string.Empty;
            string lDocProtTypeStatusId = string.Empty;
            string lFilter = string.Empty;

            try
            { 
                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                lDocumentProtocolTypeStatusFilter = new DataFieldCollection();
                // The type id is read from the protocol's values, not from the entries in
                // pListValues. The same filter collection is reused for the update at the end.
                lDocumentProtocolTypeStatusFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, pValues[TableDefinitions.DocumentProtocolTd._DOCPT_ID]);
                lDocumentProtocolTypeStatusFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());
                // Loads only the Active status rows of this type. These are the rows each
                // submitted card status is matched against.
                lResult = DocumentProtocolTypeStatus.List(pConnInfo, lDocumentProtocolTypeStatusFilter);
                if (lResult.IsValid)
                {
                    lTable = (System.Data.DataTable)lResult.ReturnObject;
                    foreach (DataFieldCollection lValues in pListValues)
                    {
                        // Builds a DataTable.Select expression and doubles single quotes so a
                        // value cannot end the literal. For example, a status A'B becomes column =
                        // 'A''B'.
                        lFilter = TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS.Name + " = '" + Convert.ToString(lValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS]).Replace("'", "''") + "'";
                        if (lTable.Select(lFilter) != null && lTable.Select(lFilter).Count() > 0)
                            lRow = lTable.Select(lFilter).First();
                        else
                            lRow = null;
                        // caminho que irá inserir um novo Status da Carta no protPB
                        if (lRow == null)
                        {
                            // A status not already active for the type is inserted in this
                            // transaction. Its new id is read from ReturnObject.
                            lResult = DocumentProtocolTypeStatusDo.Insert(lValues, lTransaction);
                            if (lResult.IsValid)
                            {
                                lDocProtTypeStatusId = lResult.ReturnObject.ToString();
                            }
                        }
                        else // caminho que mantem o mesmo Status da Carta no protPB
                        {
                            // A matched row keeps its existing id. lResult still holds the valid
                            // List result here, so the break check below passes.
                            lDocProtTypeStatusId = lRow[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_ID.Name].ToString();

                        }

                        if (!lResult.IsValid)
                        {
                            // Stops at the first failed insert. lResult is then invalid, so the
                            // update is skipped and the transaction is rolled back below.
                            break;
                        }

                        if (string.IsNullOrEmpty(lDocProtTypeStatusIdList))
                            lDocProtTypeStatusIdList = lDocProtTypeStatusId;
                        else
                            lDocProtTypeStatusIdList = lDocProtTypeStatusIdList + "," + lDocProtTypeStatusId;
                    }
                }


                // With an empty pListValues the loop does nothing and the id list passed below is
                // an empty string.
                if (lResult.IsValid)
                {
                    lDocumentProtocolTypeStatusFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._NOT_DOCPTS_ID, lDocProtTypeStatusIdList);
                    lDocumentProtocolTypeStatusFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE, DateTime.Now);
                    lDocumentProtocolTypeStatusFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._FL_UPDONLYSTATUS, 1);
                    // Overwrites through the indexer the Active value set for the listing, so the
                    // update carries Inactive.
                    lDocumentProtocolTypeStatusFilter[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS] = RegStatus.Inactive.ToString();
                    // The user is taken from the protocol's DOCP_REGUSER and converted to a
                    // string. A missing key here would raise an exception, which goes to the catch
                    // block.
                    lDocumentProtocolTypeStatusFilter[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER] = pValues[TableDefinitions.DocumentProtocolTd._DOCP_REGUSER].ToString();
                    lResult = DocumentProtocolTypeStatusDo.Update(lDocumentProtocolTypeStatusFilter, lTransaction);
                }

                // One commit or rollback covers both the inserts from the loop and the final
                // update.
                if (lResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Retorna os registros correspondente na tabela DOCUMENTPROTOCOLTYPESTATUS_TAB
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">DataFieldCollection</param>
        /// <returns>DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult lResult = new OperationResult();
            // The OperationResult created on the line above is discarded. The caller gets
            // DocumentProtocolTypeStatusDo.List's result unchanged.
            lResult = DocumentProtocolTypeStatusDo.List(pConnInfo, pFilterValues);
            return lResult;
        }

        
        /// <summary>
        /// Retorna uma lista com os status das cartas do protocolo
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">DataFieldCollection</param>
        /// <returns>String com status</returns>
        public static OperationResult GetStringListStatus(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult lResult = new OperationResult();
            DataTable lTable;
            string lValue = string.Empty;
            try
            {
                // Uses the filter as given, with no status or type filter added here.
                lResult = DocumentProtocolTypeStatusDo.List(pConnInfo, pFilterValues);
                if(lResult.IsValid)
                {
                    lTable = (System.Data.DataTable)lResult.ReturnObject;
                    foreach(DataRow lRow in lTable.Rows)
                    {
                        // Joins card statuses with ";". Rows A, B, C give "A;B;C". An empty value
                        // at the start leaves lValue empty, so the next value begins the string
                        // without a leading separator.
                        if (string.IsNullOrEmpty(lValue))
                        {
                            lValue = lRow[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS.Name].ToString();
                        }
                        else
                        {
                            lValue = lValue + ";" + lRow[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS.Name].ToString();
                        }
                    }
                }
                // Runs even when the listing failed, so ReturnObject becomes a string and is empty
                // both for no rows and for a failed list.
                lResult.ReturnObject = lValue;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
    }
}
