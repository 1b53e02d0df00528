/*
 * Reads data about payees (cedentes) through query-dictionary queries and returns each result in
 * an OperationResult, wrapping any exception in OperationException instead of throwing it. Two
 * methods return DataTables. The day-count lookup returns a decimal scalar and can run on its own
 * database instance or on a transaction the caller supplies.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Cedente
    {
        #region Métodos

        /// <summary>
        /// Takes no parameters; the query alone decides which payees count as active.
        /// </summary>
        public static OperationResult GetBasicActivePayee(ConnectionInfo pConnInfo)
        {
            DataBase lclsInformix;
            SqlQuery luqrySqlQuery;
            OperationResult lOopoResult = new OperationResult();
            
            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                luqrySqlQuery = new SqlQuery(lclsInformix, CedenteQd.GetBasicActivePayeeInfo);

                lOopoResult.ReturnObject = luqrySqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }

            return lOopoResult;
        }

        /// <summary>
        /// The payee is identified by the pair BK_ID and CED_ID read from pFieldCedente.
        /// </summary>
        public static OperationResult ReturnCedente(DataFieldCollection pFieldCedente, ConnectionInfo pConnInfo)
        {
            SqlQuery luqrySqlCedente;
            DataBase lclsInformix;
            OperationResult lOopoResult = new OperationResult();
            try
            {

                lclsInformix = Instance.CreateDatabase(pConnInfo);
                luqrySqlCedente = new SqlQuery(lclsInformix, CedenteQd__DEPRECATED.qReturnCedente);
                luqrySqlCedente.AddParameter(CedenteTd._BK_ID.Name, pFieldCedente[CedenteTd._BK_ID]);
                luqrySqlCedente.AddParameter(CedenteTd._CED_ID.Name, pFieldCedente[CedenteTd._CED_ID]);

                lOopoResult.ReturnObject = luqrySqlCedente.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }
            return lOopoResult;

        }

        public static OperationResult ReturnCedenteCountDay(DataFieldCollection pFieldCedente, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            SqlQuery luqrySqlQuery;
            OperationResult lOopoResult = new OperationResult();
            try
            {
                //BUSCA DE DADOS DA CEDENTE
                if (pTransaction == null)
                {
                    DataBase lclsInformix = Instance.CreateDatabase(pConnInfo);
                    luqrySqlQuery = new SqlQuery(lclsInformix, CedenteQd__DEPRECATED.qReturnCedenteCountDay);
                }
                else
                    luqrySqlQuery = new SqlQuery(pTransaction, CedenteQd__DEPRECATED.qReturnCedenteCountDay);

                luqrySqlQuery.AddParameter(CedenteTd._BK_ID.Name, pFieldCedente[CedenteTd._BK_ID]);
                luqrySqlQuery.AddParameter(CedenteTd._CED_ID.Name, pFieldCedente[CedenteTd._CED_ID]);
                
                // The unboxing cast only succeeds if the scalar is a boxed decimal. A DBNull or
                // any other numeric type throws InvalidCastException, which ends up in
                // OperationException.
                lOopoResult.ReturnObject = (decimal)luqrySqlQuery.ExecuteScalar();
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }
            return lOopoResult;
        }

        #endregion
    }
}
