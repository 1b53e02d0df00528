/*
 * Saves and reads the links between transport providers and a line identified by LM_ID. Save opens
 * one transaction and picks a path from a system parameter. When the parameter is "1", at least
 * one entry is required, and only the first entry is updated or inserted. Otherwise the line's
 * whole set is replaced: existing links are deleted, then each entry is inserted with a running
 * sequence number. Either path commits only when the final result is valid and rolls back
 * otherwise. GetStringListOfTransportProvidersByLmID flattens provider IDs into a ";"-separated
 * string, and a private lookup builds the LM_ID-filtered query that Save uses to choose between
 * update and insert.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Data;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TransportProvidersXLineMt
    {
        /// <summary>
        /// Método responsável por Salvar TransportProviderss no banco de Dados.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pListValues"> O Objeto que contém os valores para Inclusão.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, System.Collections.Generic.List<DataFieldCollection> pListValues, int pLM_ID)
        {
            // Variáveis utilizadas no escopo do método.
            Transaction lcTransaction = null;
            OperationResult lcReturn = null;
            DataTable lcTolineMT = null;
            string lcRequired = string.Empty;
            int lcSeqNbr = 0;

            // --Cria a transação
            try
            {
                lcReturn = new OperationResult();
                lcTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

              
                // This value picks the branch: any value other than "1", including an empty one,
                // goes to the replace-all path. If ReturnObject is null, ToString throws, and the
                // catch records the exception after rolling back.
                lcRequired = Select.SystemParameter("VTWEB", "TPXLINEMT_REQUIRED", pConnInfo).ReturnObject.ToString();

                if (!string.IsNullOrEmpty(lcRequired) && lcRequired == "1")
                {
                    // With the parameter on, an empty list is an error: the message makes the
                    // result invalid, so no lookup runs and the transaction is rolled back at the
                    // end.
                    if (! (pListValues.Count > 0) )
                    {
                        lcReturn.AddErrorMessage("Required_TP_ID");                      
                    }

                    if (lcReturn.IsValid)
                    {
                        lcTolineMT = (DataTable)GetTransportProvidersXLineMtByLmId(pLM_ID, pConnInfo).ReturnObject;

                        foreach (DataFieldCollection lcDataFieldCollection in pListValues)
                        {
                            // Only the first cell of the first row is read. A value above zero
                            // means a row already exists for this line, so the entry is updated;
                            // otherwise it is inserted with sequence number 1. An empty table
                            // throws here, and the catch rolls back.
                            if (Convert.ToDecimal(lcTolineMT.Rows[0][0]) > 0)
                            {
                                lcReturn = TransportProvidersXLineMtDo.Update(lcDataFieldCollection, lcTransaction);                           
                            }
                            else
                            {
                                lcDataFieldCollection.Add(TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR, lcSeqNbr + 1);
                                lcReturn = TransportProvidersXLineMtDo.Insert(lcDataFieldCollection, lcTransaction);                            
                            }
                            // The unconditional break means only the first entry is saved in this
                            // mode; the rest of the list is ignored.
                            break;
                        }
                    }
                }
                else
                {
                    if (pListValues.Count > 0)
                    {
                        foreach (DataFieldCollection lcDataFieldCollection in pListValues)
                        {
                            // Delete runs once, on the first pass, and clears all links of pLM_ID,
                            // so the inserts below replace the set rather than add to it.
                            if (lcSeqNbr == 0)
                            {
                                lcReturn = TransportProvidersXLineMtDo.Delete(pLM_ID, lcTransaction);
                            }                        
                            if (!lcReturn.IsValid)
                            {
                                break;
                            }
                            // Sequence numbers start at 1 and follow list order, so three entries
                            // get 1, 2 and 3.
                            lcDataFieldCollection.Add(TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR, lcSeqNbr + 1);
                            // A failed delete or earlier insert stops the loop above, so this
                            // result is only reached after valid results.
                            lcReturn = TransportProvidersXLineMtDo.Insert(lcDataFieldCollection, lcTransaction);
                            lcSeqNbr++;                                         
                        }
                    }
                    else
                    {
                        // An empty list in this mode just removes every link for the line.
                        lcReturn = TransportProvidersXLineMtDo.Delete(pLM_ID, lcTransaction);
                    }
                }

                // lcReturn holds the result of the last operation run. The success message is
                // added only after the commit.
                if (lcReturn.IsValid)
                {
                    lcTransaction.Commit();
                    lcReturn.AddOperationMessage("TPXLM_INSERT_SUCCEFULL");
                }
                else
                {
                    lcTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The transaction is null if creating the database failed before it was assigned.
                if (lcTransaction != null)
                {
                    lcTransaction.Rollback();
                }
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Método responsável por obter uma string separada por ; com os códigos de transportador.
        /// </summary>
        /// <param name="pValues">Informações definidas pelo usuário</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult GetStringListOfTransportProvidersByLmID(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            // Variáveis utilizadas no escopo do método.
            DataBase.DataBase lcDataBase;
            DataBase.SqlQuery lcSqlQuery;
            OperationResult lcReturn = new OperationResult();
            string lcTpIDListStatus = string.Empty;

            // --Execução
            try
            {
                lcDataBase = Instance.CreateDatabase(pConnInfo);
                lcSqlQuery = new DataBase.SqlQuery(lcDataBase, QueryDictionaries.TransportProvidersXLineMtQd.gGetListOfTransportProvidersByLmId);

                lcSqlQuery.AddParameter(pValues);
                DataTable lcDataTable = lcSqlQuery.ExecuteDataTable();
                // Rows are joined in query order with ";" and no trailing separator: TP_IDs 4 and
                // 7 give "4;7". No rows give an empty string, which is still a valid result.
                foreach (DataRow lcTDataRow in lcDataTable.Rows)
                {
                    if (string.IsNullOrEmpty(lcTpIDListStatus))
                    {
                        lcTpIDListStatus = lcTDataRow[TableDefinitions.TransportProvidersXLineMtTd._TP_ID.Name].ToString();
                    }
                    else
                    {
                        lcTpIDListStatus = lcTpIDListStatus + ";" + lcTDataRow[TableDefinitions.TransportProvidersXLineMtTd._TP_ID.Name].ToString();
                    }
                }
                lcReturn.ReturnObject = lcTpIDListStatus;
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }

        /// <summary>
        /// Método responsável por obter um determinado transportador linhamt de acordo com o parâmetro pLM_ID.
        /// </summary>
        /// <param name="pLM_ID">Informações de seleção.</param>
        /// <returns>Retorna resultado da execução</returns>
        private static OperationResult GetTransportProvidersXLineMtByLmId(int pLM_ID, ConnectionInfo pConnInfo)
        {
            // Variáveis utilizadas no escopo do método.
            DataBase.DataBase lcDataBase;
            DataBase.SqlQuery lcSqlQuery;
            OperationResult lcReturn = new OperationResult();
            string lcQuery = string.Empty;
          

            // --Execução
            try
            {
                lcDataBase = Instance.CreateDatabase(pConnInfo);
                lcQuery = QueryDictionaries.TransportProvidersXLineMtQd.qSelectTransportProvidersXLineMt;

                if (!string.IsNullOrEmpty(pLM_ID.ToString()))
                {
                    // The LM_ID is appended to the query text as a number, so the table covers
                    // only this line. An int always has text, so the filter is always added.
                    lcQuery = lcQuery + " AND LM_ID = " + pLM_ID;
                }

                lcSqlQuery = new DataBase.SqlQuery(lcDataBase, lcQuery);
                lcReturn.ReturnObject = lcSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }
    }
}
