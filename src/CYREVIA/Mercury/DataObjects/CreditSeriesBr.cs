/*
 * Increments CRS_CSAMTRANNBR for a credit series, then reads the series back in the same
 * transaction. The DataTable, the increment's child result and any exception are returned in one
 * OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    #region Class CreditSeriesBr
    /// <summary>
    /// Business Rules for CreditSeries.
    /// </summary>
    public static class CreditSeriesBr
    {
        public static OperationResult ReturnCreditSeriesUpdated(Transaction pTransaction, DataFieldCollection pValues)
        {
            System.Data.DataTable lDataTable;
            OperationResult oResult = new OperationResult();
            string lQueryText = string.Empty;
            try
            {
                oResult.Trace("CreditSeries: Incrementando CRS_CSAMTRANNBR...");
                // The increment goes first so the select sees the updated value. Its result is
                // kept as a child and is not checked before the select runs.
                oResult.ChildOperationResults.Add(
                    CreditSeriesDo.UpdateIncrementCRS_CSAMTRANNBR(null, pTransaction, pValues));

                // Select da tabela CreditSeries.
                lQueryText = CreditSeriesQd.qReturnCreditSeriesById;
                SqlQuery query = new SqlQuery(pTransaction, lQueryText);
                // Every field in pValues is bound as a named parameter of the by-id query; this is
                // the same set that was passed to the increment.
                foreach (DataField lDataField in pValues.Keys)
                {
                    query.AddParameter(lDataField.Name, pValues[lDataField]);
                }
                oResult.Trace("CreditSeries: Consultando...");

                lDataTable = query.ExecuteDataTable();

                oResult.ReturnObject = lDataTable;
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }
    }
    #endregion Class CreditSeriesBr
}
