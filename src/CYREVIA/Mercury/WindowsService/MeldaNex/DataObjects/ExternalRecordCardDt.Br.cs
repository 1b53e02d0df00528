/*
 * Two lookups run the same qExternalRecordCardDtCheckExists query on a database opened from
 * pConnectionInfo, and each returns the DataTable in ReturnObject. ValidateCardExists binds
 * exactly ISS_ID, CD_ID and CRD_SNR. VerifyCard binds whatever fields the caller supplies and adds
 * conditions to the query text for fields the base query does not name.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using CYREVIA.Framework.DataBase;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    /// <summary>
    /// Implementação do módulo GarvaRo
    /// </summary>
    public static class ExternalRecordCardDtBr
    {
        /// <summary>
        /// Verificar se cartão já foi registrado no sistema, para evitar que seja personalizado novamente
        /// </summary>
        public static OperationResult ValidateCardExists(string pISS_ID, string pCD_ID, string pCRD_SNR, ConnectionInfo pConnectionInfo)
        {
            SqlQuery lSqlQuery;
            DataTable lDataTable;
            DataBase lDataBase;

            OperationResult lOperationResult = new OperationResult();

            // There is no try block here, so a failure to open the database or run the query
            // reaches the caller instead of being wrapped in OperationException.
            lDataBase = CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo);
            lSqlQuery = new SqlQuery(lDataBase, QueryDictionaries.ExternalRecordCardDtQd.qExternalRecordCardDtCheckExists);
            lSqlQuery.AddParameter("ISS_ID", pISS_ID);
            lSqlQuery.AddParameter("CD_ID", pCD_ID);
            lSqlQuery.AddParameter("CRD_SNR", pCRD_SNR);
            lDataTable = lSqlQuery.ExecuteDataTable();

            lOperationResult.ReturnObject = lDataTable;

            return lOperationResult;
        }

        /// <summary>
        /// Verificar se cartão já foi personalizado
        /// </summary>
        /// <param name="pValues">DataFieldCollection contendo coleção "chave->valor" dos valores a serem utilizados pela query</param>
        /// <returns>
        /// IsValid = sem erros
        /// ReturnObject = DataTable com o retorno dos dados da pesquisa
        /// </returns>
        public static OperationResult VerifyCard(DataFieldCollection pValues, ConnectionInfo pConnectionInfo)
        {
            DataTable mDataTable;
            DataBase mDataBase;
            OperationResult mOperationResult = new OperationResult();
            string mszQuery = "";
            try
            {
                mDataBase = Instance.CreateDatabase(pConnectionInfo);

                mszQuery = QueryDictionaries.ExternalRecordCardDtQd.qExternalRecordCardDtCheckExists;
                SqlQuery mSqlQuery = new SqlQuery(mDataBase, mszQuery);
                string mQueryOR = string.Empty;
                foreach (DataField mDataField in pValues.Keys)
                {
                    // A field whose name appears after ">>" in the query is bound to that
                    // placeholder. Any other field becomes an extra condition with its own "_2"
                    // parameter: a USR_ID field not in the query appends " AND USR_ID = >>USR_ID_2
                    // ", and USR_ID_2 gets the value.
                    if (mSqlQuery.Query.Contains(">>" + mDataField.Name))
                    {
                        mSqlQuery.AddParameter(mDataField.Name, pValues[mDataField]);
                    }
                    else
                    {
                        mQueryOR += string.Format(" AND {0} = >>{1} ", mDataField.Name, mDataField.Name + "_2");
                        mSqlQuery.AddParameter(mDataField.Name + "_2", pValues[mDataField]);
                    }
                }
                // The extra conditions are appended after the base text, so that text must end
                // where an AND clause can follow. The ORDER BY then puts the highest ERCD_ID
                // first.
                mSqlQuery.Query += mQueryOR;
                mSqlQuery.Query += " ORDER BY ERCD_ID DESC ";
                mDataTable = mSqlQuery.ExecuteDataTable();
                mOperationResult.ReturnObject = mDataTable;
            }
            catch (Exception e)
            {
                mOperationResult.OperationException = new SerializableException(e);
            }
            return mOperationResult;
        }
   }
}
