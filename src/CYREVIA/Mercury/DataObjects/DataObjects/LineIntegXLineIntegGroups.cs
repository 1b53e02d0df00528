using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Responsável por Salvar os registros, e Listar os dados de LINEINTEG_X_LINEINTEGGROUPS.
    /// </summary>
    public static class LineIntegXLineIntegGroups
    {
        /// <summary>
        /// Método responsável por Salvar os registros, em LINEINTEG_X_LINEINTEGGROUPS.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pListValues">O Objeto que contém os valores para inclusão/edição.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, List<DataFieldCollection> pListValues, int pLIG_ID)
        {
            // Variáveis utilizadas no escopo do método.
            Transaction lcTransaction = null;
            OperationResult lcReturn = null;
            DataFieldCollection lcValues = null;
            DataTable lcListDb = null;
            DataTable lcDataTable = null;
            DataRow lcRow = null;
            try
            {
                lcReturn = new OperationResult();
                lcValues = new DataFieldCollection();
                lcValues.Add(TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID, pLIG_ID);
                // The current rows for the group are loaded first so that the submitted list can
                // be compared against what is stored.
                lcReturn = List(pConnInfo, lcValues);
                if (lcReturn.IsValid)
                {
                    lcListDb = (DataTable)lcReturn.ReturnObject;
                    // Using the line id as primary key lets Rows.Find look each submitted item up
                    // in the stored set; duplicate line ids in the stored result would make this
                    // assignment throw.
                    lcListDb.PrimaryKey = new DataColumn[] { lcListDb.Columns[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID.Name] };
                    lcTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // loop de verificação de inserir e delete os itens apagados do grid de LineIntegXLineIntegGroups linha a linha.
                    foreach (DataFieldCollection lcDataFieldCollection in pListValues)
                    {
                        // A submitted item lacking the line-id key throws here, which the catch
                        // below turns into an exception on the result.
                        lcRow = lcListDb.Rows.Find(lcDataFieldCollection[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID]);
                        // Se não encontrar na lista atual do BD, insere no BD.
                        if (lcRow == null)
                        {
                            // Verifica se o Line Item foi setado em outro grupo devido quebra de chave primaria.
                            lcValues.Clear();
                            // lcValues is reused, so it is cleared first; the lookup is by line id
                            // alone to find any group that already holds this line.
                            lcValues.Add(TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID, lcDataFieldCollection[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID]);
                            lcReturn = List(pConnInfo, lcValues);
                            if (lcReturn.IsValid)
                            {
                                lcDataTable = (DataTable)lcReturn.ReturnObject;
                                if (lcDataTable.Rows.Count > 0)
                                {
                                    // A line already linked to any group is rejected, and the
                                    // rejected line id is returned so the caller can report which
                                    // one.
                                    lcReturn.AddErrorMessage("LINEINTEGRATION_HAS_GROUP");
                                    lcReturn.ReturnObject = lcValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID].ToString();
                                    // This break skips the insert and leaves the loop with an
                                    // invalid result, so the outer else rolls back the
                                    // transaction.
                                    break;
                                }
                                lcReturn = LineIntegXLineIntegGroupsDo.Insert(lcDataFieldCollection, lcTransaction);                                
                            }                            
                        }
                        // se encontrar remove da lista atual.
                        else
                        {   
                            // Rows left in lcListDb after the loop are stored links that were not
                            // submitted, and they are deleted next.
                            lcListDb.Rows.Remove(lcRow);                         
                        }
                        if (!lcReturn.IsValid)
                        {
                            break;          
                        }

                    }
                    // Exclui os selecionados na lista atual do BD com os que estavam na grid.
                    if (lcReturn.IsValid)
                    {
                        // Deletion runs only after every insert succeeded, so a partial insert
                        // never removes existing links.
                        foreach (DataRow lcDataRow in lcListDb.Rows)
                        {
                            lcValues.Clear();
                            // Each delete uses both the line id and the group id taken from the
                            // stored row.
                            lcValues.Add(TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID, lcDataRow[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID.Name]);
                            lcValues.Add(TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID, lcDataRow[TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID.Name]);
                            lcReturn = LineIntegXLineIntegGroupsDo.Delete(lcValues, lcTransaction);
                            if (!lcReturn.IsValid)
                            {
                               break;
                            }
                        }
                        // se o BD estiver ok, commita a transação.             
                        if (lcReturn.IsValid)
                        {
                            // One commit covers all inserts and deletes; any failure rolls back
                            // the whole batch.
                            lcTransaction.Commit();
                            lcReturn.AddOperationMessage("LIXLIG_INSERT_SUCCEFULL");
                        }
                        else
                        {
                            lcTransaction.Rollback();
                        }
                    }
                    else
                    {
                        lcTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                if (lcTransaction != null) lcTransaction.Rollback();
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Método responsável por obter os registro e gerar uma string separada por ";" com os dados.
        /// </summary>
        /// <param name="pFilterValues">Informações definidas pelo usuário</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult GetStringListStatus(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Variáveis utilizadas no escopo do método.
            OperationResult lcReturn = new OperationResult();
            DataTable lcDataTable;
            string lcStringStatus = string.Empty;
            try
            {
                lcReturn = LineIntegXLineIntegGroupsDo.List(pConnInfo, pFilterValues);
                if (lcReturn.IsValid)
                {
                    lcDataTable = (DataTable)lcReturn.ReturnObject;
                    foreach (DataRow lcTDataRow in lcDataTable.Rows)
                    {
                        // The first id is taken without a separator. For example, ids 3, 7 and 9
                        // yield "3;7;9", and no rows yield an empty string.
                        if (string.IsNullOrEmpty(lcStringStatus))
                        {
                            lcStringStatus = lcTDataRow[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID.Name].ToString();
                        }
                        else
                        {
                            lcStringStatus = lcStringStatus + ";" + lcTDataRow[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID.Name].ToString();
                        }
                    }
                }
                // The string is set even when the list call was invalid, in which case it is
                // empty.
                lcReturn.ReturnObject = lcStringStatus;
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }


        /// <summary>
        /// Método responsável por listar os dados de LINEINTEG_X_LINEINTEGGROUPS.
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão.</param>
        /// <param name="pValues">Valores que serão atualizados.</param>
        /// <returns>Retorna resultado da execução</returns>      
        private static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Variáveis utilizadas no escopo do método.
            OperationResult lcReturn = LineIntegXLineIntegGroupsDo.List(pConnInfo, pValues);
            return lcReturn;
        }
    }
}
