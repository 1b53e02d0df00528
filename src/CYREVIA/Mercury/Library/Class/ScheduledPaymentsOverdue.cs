/*
 * Runs the WADM_OVERDUEBILLET stored procedure for one scheduled payment and reports the outcome
 * through an OperationResult instead of throwing. The caller may pass a Transaction, which the
 * caller then commits or rolls back. With null, the method opens its own transaction and finishes
 * it here.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.Library;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    public sealed class ScheduledPaymentsOverdue : CYREVIA.Mercury.Library.Base.Object
    {
        public ScheduledPaymentsOverdue()
        {
        }

        /// <summary>
        /// Returns an OperationResult with no error messages on success. A P_RESULT above 0 and
        /// other than 4 is a failure: the code goes to ReturnObject and P_RESULT_MSG goes to the
        /// error messages. For example, 2 fails, while 0 and 4 pass.
        /// </summary>
        public OperationResult ProcOverdueBillet(decimal p_SP_ID, Transaction pTransaction)
        {
            bool _externalTransaction = true;
            OperationResult _result = new OperationResult();
            IDataParameter _parameter;
            SqlQuery _query = null;
            List<IDataParameter> _listOfParameters = new List<IDataParameter>();
            try
            {
                // _externalTransaction starts true and turns false only when the method creates
                // the transaction, so only a self-created transaction is committed or rolled back
                // here.
                if (pTransaction == null)
                {
                    _externalTransaction = false;
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                }
                _query = new SqlQuery(pTransaction, "WADM_OVERDUEBILLET");
                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.UInt32;
                _parameter.ParameterName = "P_PROC_VERSION";
                _parameter.Direction = ParameterDirection.Input;
                _parameter.Value = "16001";
                _listOfParameters.Add(_parameter);
                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.Int32;
                _parameter.ParameterName = "P_RESULT";
                _parameter.Direction = ParameterDirection.Output;
                _parameter.Value = 0;
                _listOfParameters.Add(_parameter);
                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)_parameter).Size = 2000;
                _parameter.ParameterName = "P_RESULT_MSG";
                _parameter.Direction = ParameterDirection.Output;
                _parameter.Value = string.Empty;
                _listOfParameters.Add(_parameter);
                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.Number;
                _parameter.ParameterName = "P_SP_ID";
                _parameter.Direction = ParameterDirection.Input;
                _parameter.Value = p_SP_ID;
                _listOfParameters.Add(_parameter);
                // Order matters, because Parameters[1] and Parameters[2] are read below as
                // P_RESULT and P_RESULT_MSG.
                _query.Parameters.AddRange(_listOfParameters);
                _query.ExecuteNonQueryProc();
                if ((Convert.ToDecimal(_query.Parameters[1].Value) > 0) && (Convert.ToDecimal(_query.Parameters[1].Value) != 4))
                {
                    _result.ReturnObject = _query.Parameters[1].Value;
                    _result.AddErrorMessage(_query.Parameters[2].Value.ToString());
                    if (!_externalTransaction)
                    {
                        pTransaction.Rollback();
                    }
                }
                else if (!_externalTransaction)
                {
                    pTransaction.Commit();
                }
                return _result;
            }
            catch (Exception _exception)
            {
                // An own transaction is rolled back only if it was created, since creating it may
                // be the step that threw. The exception text is added to ErrorMessages, and a
                // caller's transaction is left to the caller.
                if (!_externalTransaction && pTransaction != null)
                {
                    pTransaction.Rollback();
                }
                _result.ErrorMessages.Add(_exception.ToString());
                return _result;
            }
        }
    }
}
