using CYREVIA.Framework.DataBase;
using System;
using System.Data;
using System.Collections.Generic;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineDetailFrequency
    {
        #region Métodos privados

        /// <summary>
        /// Método responsável por realizar as validações para salvar registro.
        /// </summary>
        /// <param name="pValues">Valores que serão utilizados para salvar o registro.</param>
        /// <param name="pResult">Objeto que recebe o resultado da operação.</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // Required fields are checked only once conversion succeeds, so a bad value is not
                // also reported as missing.
                GenericDataObject.ValidateRequired(TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.LineDetailFrequencyTd._LDF_VEHICLEQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.LineDetailFrequencyTd._LDF_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.LineDetailFrequencyTd._LDF_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.LineDetailFrequencyTd._LDF_REGUSER, pValues, pResult);
            }
        }

        #endregion

        /// <summary>
        ///  Método responsável por salvar LineDetailFrequencys no banco de Dados.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">O Objeto que contém os valores para Inclusão/Edição.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lcTransaction = null;
            OperationResult lcReturn = null;

            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    // The start must be strictly before the end; equal times are rejected as an
                    // invalid range.
                    if ( Convert.ToDateTime(pValues[TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART]) 
                        >= Convert.ToDateTime(pValues[TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND]) )
                    {
                        lcReturn.AddErrorMessage("INVALID_TIMERANGE");
                    }
                }

                // This separate check also blocks saving when the range check has added an error.
                if (lcReturn.IsValid)
                {
                    lcTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The child result decides commit or rollback through the parent's validity.
                    lcReturn.ChildOperationResults.Add(LineDetailFrequencyDo.Save(pValues, lcTransaction));
                    if (lcReturn.IsValid)
                    {
                        lcTransaction.Commit();
                        // A success message is added only when the child call gave no messages of
                        // its own, so its own messages are not followed by a generic one.
                        if (lcReturn.ChildOperationResults != null && lcReturn.ChildOperationResults[0].OperationMessages == null)
                        {
                            // An absent LDF_ID key means a new record, so the message says insert;
                            // if the key is present the save is reported as an update.
                            if ( !pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_ID)  )
                                lcReturn.AddOperationMessage("LDF_INSERT_SUCCESSFULLY");
                            else
                                lcReturn.AddOperationMessage("LDF_UPDATE_SUCCESSFULLY");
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
        /// Método responsável por listar LineDetailFrequencys no banco de Dados.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pFilterValues"> O Objeto que contém os valores para listar.</param>
        /// <param name="pPage"> Quantidade de registro por páginas.</param>
        /// <param name="pRowCount"> Página que vai listar os dados.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult List( ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage
                                            , int pRowCount)
        {
            // The call is passed straight through with no validation or exception handling.
            return LineDetailFrequencyDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        ///  Método responsável por obter uma LineDetailFrequency no banco de Dados.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pLDF_ID"> Identificador único de LineDetailFrequency, campo da base:LDF_ID do tipo Decimal.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pLDF_ID)
        {
            // Variáveis utilizadas no escopo do método.
            OperationResult lcReturn = new OperationResult();
            DataFieldCollection lcValues = null;
            DataRow lcDataRow = null;
            DataTable lcListDb = null;
            DataBase.DataBase lcDatabase;

            try
            {
                lcValues = new DataFieldCollection();
                // The id is the only filter, and zero page values are passed to the list call.
                lcValues.Add(TableDefinitions.LineDetailFrequencyTd._LDF_ID, pLDF_ID);
                lcDatabase = Instance.CreateDatabase(pConnInfo);
                lcReturn = LineDetailFrequencyDo.List(pConnInfo, lcValues, 0, 0);

                if (lcReturn.IsValid)
                {
                    lcListDb = (DataTable)lcReturn.ReturnObject;
                    // With no match the caller receives a null ReturnObject instead of an empty
                    // table.
                    if (lcListDb.Rows.Count > 0)
                        lcDataRow = lcListDb.Rows[0];
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            // This runs after the catch as well, so on error ReturnObject is null and
            // OperationException is set.
            lcReturn.ReturnObject = lcDataRow;

            return lcReturn;
        }
    }
}
