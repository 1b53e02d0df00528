/*
 * Lists, looks up, inserts and deletes rows of the APPSXVALIDATORCONDITIONS table, which links an
 * institution, an application and a validator condition. Every method but the last follows one
 * transaction rule: with no transaction passed in, it opens its own on a database built from the
 * connection info, commits on success and rolls back on failure; with a caller's transaction it
 * leaves commit and rollback to the caller. Failures are reported in different ways: List and the
 * key-collection Delete fill OperationException, Insert and the id-based Delete add the message as
 * an error, and GetValConditionByBinID returns 0. The key-collection Delete needs a caller
 * transaction and never commits or rolls back.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    public class ApplicationXValidatorConditions
    {
        /// <summary>
        /// Lista os registros de Aplicações X Validador de Condições
        /// </summary>
        /// <param name="pParameters">Parameters</param>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pTransaction">Transaction</param>
        public static OperationResult List(DataFieldCollection pParameters, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            OperationResult mObjOperationResult = new OperationResult();
            System.Data.DataTable mDtbReturn;
            // Either the caller's transaction or one this method owns; the null check on
            // pTransaction below decides which, and the same check guards commit and rollback.
            Transaction mTrans;

            if (pTransaction == null)
                mTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                mTrans = pTransaction;

            try
            {
                SqlQuery sql = new SqlQuery(mTrans, ApplicationXValidatorConditionsQd.qList);
                // Every entry of pParameters is bound, so its field names must match the
                // placeholders in qList.
                sql.AddParameter(pParameters);

                mDtbReturn = sql.ExecuteDataTable();
                // Only an owned transaction is committed here; a caller's transaction stays open
                // so further work can join it before the caller commits.
                if (pTransaction == null)
                    mTrans.Commit();

                mObjOperationResult.ReturnObject = mDtbReturn;

            }
            catch (Exception ex)
            {
                // The exception is kept in the result rather than rethrown, so callers must
                // inspect the OperationResult to see that the list failed.
                if (pTransaction == null)
                    mTrans.Rollback();
                mObjOperationResult.OperationException = new SerializableException(ex);
            }

            return mObjOperationResult;
        }

        /// <summary>
        /// Retorna o Código do Validador de Condições a partir do Código do Bin
        /// </summary>
        /// <param name="pBINID">Código do Bin</param>
        /// <param name="pConnInfo">Informações de Conexão</param>
        /// <param name="pTransaction">Transação</param>
        public static decimal GetValConditionByBinID(decimal pBINID, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            decimal ret;
            Transaction mTrans;

            if (pTransaction == null)
                mTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                mTrans = pTransaction;

            try
            {


                SqlQuery sql = new SqlQuery(mTrans, ApplicationXValidatorConditionsQd.qValConByBinId);
                sql.AddParameter("VC_BINID", pBINID);

                // Reads the value returned by ExecuteScalar for the BIN id and converts it with
                // DBToDecimal.
                ret = sql.ExecuteScalar().DBToDecimal();

                if (pTransaction == null)
                    mTrans.Commit();

            }
            catch (Exception)
            {
                if (pTransaction == null)
                    mTrans.Rollback();
                // Any exception, from the query or the conversion, is swallowed and reported as 0,
                // so the caller receives the same value it would get for a stored 0.
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Grava um Registro na Tabela de Aplicações X Validador de Condições
        /// </summary>
        /// <param name="pISS_ID">Código da Instituição</param>
        /// <param name="pAPP_ID">Id da Aplicacao</param>
        /// <param name="pVC_ID">Código do Validador de Condições</param>
        /// <param name="pConnInfo">Informações de Conexão</param>
        /// <param name="pTransaction">Transação</param>        
        public static OperationResult Insert(decimal pISS_ID, decimal pAPP_ID, decimal pVC_ID, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction mTrans;
            if (pTransaction == null)
                mTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                mTrans = pTransaction;

            // The table name is a literal, while the column names come from
            // ApplicationXValidatorConditionsTd.
            InsertCommand DbCmd = new InsertCommand("APPSXVALIDATORCONDITIONS");
            OperationResult mObjOperationResult = new OperationResult();

            try
            {
               
                DbCmd.Fields.Add(ApplicationXValidatorConditionsTd._ISS_ID.Name, pISS_ID);
                DbCmd.Fields.Add(ApplicationXValidatorConditionsTd._APP_ID.Name, pAPP_ID);
                DbCmd.Fields.Add(ApplicationXValidatorConditionsTd._VC_ID.Name, pVC_ID);
                DbCmd.Execute(mTrans);


                if (pTransaction == null)
                    mTrans.Commit();
            }
            catch (Exception mEx)
            {
                if (pTransaction == null)
                    mTrans.Rollback();
                // Unlike List, the failure is reported as an error message and not as an
                // OperationException.
                mObjOperationResult.AddErrorMessage(mEx.Message);
            }

            return mObjOperationResult;
        }

        /// <summary>
        /// Deleta um Registro na Tabela de Aplicações X Validador de Condições
        /// </summary>
        /// <param name="pAPP_ID">Código da Aplicação</param>
        /// <param name="pISS_ID">Código da Instituição</param>
        /// <param name="pVC_ID">Código do Validador de Condições</param>
        /// <param name="pConnInfo">Informações de Conexão</param>
        /// <param name="pTransaction">Transação</param>        
        public static OperationResult Delete(decimal pAPP_ID, decimal pISS_ID, decimal pVC_ID, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            OperationResult mObjOperationResult = new OperationResult();
            Transaction mTrans;

            if (pTransaction == null)
                mTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                mTrans = pTransaction;

            try
            {
                SqlQuery sql = new SqlQuery(mTrans, ApplicationXValidatorConditionsQd.qDelete);
                // The parameter order here is APP_ID then ISS_ID, the reverse of Insert, whose
                // signature takes ISS_ID first; callers must match each signature.
                sql.AddParameter("APP_ID", pAPP_ID);
                sql.AddParameter("ISS_ID", pISS_ID);
                sql.AddParameter("VC_ID", pVC_ID);

                // ReturnObject holds whatever ExecuteNonQuery returns for the delete.
                mObjOperationResult.ReturnObject = sql.ExecuteNonQuery();

                if (pTransaction == null)
                    mTrans.Commit();

            }
            catch (Exception mEx)
            {
                if (pTransaction == null)
                    mTrans.Rollback();
                mObjOperationResult.AddErrorMessage(mEx.Message);
            }

            return mObjOperationResult;
        }

        /// <summary>
        /// Deleta um registro na Tabela de Aplicações X Validador de Condições
        /// </summary>
        /// <param name="pTransaction">Objeto de transacao</param>
        /// <param name="pValuesFields">Valores da chave do registro</param>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValuesFields)
        {
            // The result is tagged with the table definition's name and the literal table name.
            OperationResult mObjOperationResult = new OperationResult(ApplicationXValidatorConditionsTd.TableName, "APPSXVALIDATORCONDITIONS");
            try
            {
                // Runs only on the caller's transaction; ">>NAME" placeholders are bound by the
                // AddParameter calls below, and this method neither commits nor rolls back.
                SqlQuery mDbCmd = new SqlQuery(pTransaction, @"
                                                      DELETE 
                                                        FROM APPSXVALIDATORCONDITIONS
                                                       WHERE APP_ID = >>APP_ID
                                                         AND ISS_ID = >>ISS_ID
                                                         AND VC_ID  = >>VC_ID
					                                  ");

                // All three key fields are read from pValuesFields and passed as strings; a
                // failure while reading them lands in the catch below.
                mDbCmd.AddParameter(ApplicationXValidatorConditionsTd._APP_ID.Name, pValuesFields[ApplicationXValidatorConditionsTd._APP_ID].ToString());
                mDbCmd.AddParameter(ApplicationXValidatorConditionsTd._ISS_ID.Name, pValuesFields[ApplicationXValidatorConditionsTd._ISS_ID].ToString());
                mDbCmd.AddParameter(ApplicationXValidatorConditionsTd._VC_ID.Name, pValuesFields[ApplicationXValidatorConditionsTd._VC_ID].ToString());

                mObjOperationResult.Trace("PosDeviceDo: Executando o Delete");
                mDbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The exception is stored, not rethrown, and the caller's transaction is left for
                // the caller to roll back.
                mObjOperationResult.OperationException = new SerializableException(ex);
            }
            return mObjOperationResult;
        }

    }
}
