/*
 * Reads, adds and deletes the functions assigned to a position operator group through Oracle
 * stored procedures. ListByGroup opens its own database from connection details and returns a
 * table built from a cursor. Save and DeleteByGroup run inside the caller's transaction, so commit
 * and rollback stay with the caller. Each method adds its parameters in a fixed order, then reads
 * the status, the message and, on a successful write, the fourth parameter by position. Reordering
 * the parameters therefore changes what is read. Procedure errors become messages on the
 * OperationResult, and exceptions are stored in it, apart from those raised while creating the
 * database in ListByGroup.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using static System.Data.OracleClient.OracleType;
using static CYREVIA.Mercury.DataObjects.Extensions;
using static CYREVIA.Mercury.DataObjects.TableDefinitions.PosOperatorGroupsXFunctionsTd;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// List of Functions assigned by Operator Group
    /// </summary>
    public static class PosOperatorGroupsXFunctionsDo
    {
        /// <summary>
        /// Brings the functions assigned to the operator group
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pPOG_ID"></param>
        /// <returns></returns>
        public static OperationResult ListByGroup(ConnectionInfo pConnInfo, decimal pPOG_ID)
        {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vPrms = new List<IDataParameter>();

            // The database is created before the try, so exceptions from this call are not
            // captured in the result.
            var vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery vSql = new SqlQuery(vDataBase, "WADM_SEL_POS_OPERGRPXFUNCTIONS");

                IDataParameter vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = Number;
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = VarChar;
                ((OracleParameter)vPrm).Size = 1000;
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_POG_ID";
                vPrm.Direction = ParameterDirection.Input;
                // Unlike the personnel list method, zero is sent as is here and is not converted
                // to NULL.
                vPrm.Value = pPOG_ID;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Cursor;
                vPrm.ParameterName = "P_CUR";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                // The table is stored before the status check, so it is present even when an error
                // message is added.
                vResult.ReturnObject = vSql.ExecuteDataTableProc();

                // Only the exact status "1" marks failure in this read.
                if (vSql.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Saves the rows t master table
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pTransaction"></param>
        /// <returns></returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult vResult = new OperationResult();
            IDataParameter vPrm;
            List<IDataParameter> vPrms = new List<IDataParameter>();
            SqlQuery vSql = null;

            try
            {
                // The procedure runs inside the caller's transaction, and nothing is committed
                // here.
                vSql = new SqlQuery(pTransaction, "WADM_ADD_POS_OPERGRPXFUNCTIONS");

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = Number;
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = VarChar;
                ((OracleParameter)vPrm).Size = 200;
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_POGF_ID";
                // As an InputOutput parameter, it sends the existing ID or NULL. After the call it
                // holds whatever value the procedure leaves in it, and that value becomes
                // ReturnObject on success.
                vPrm.Direction = ParameterDirection.InputOutput;
                // Each of the three IDs is optional in pValues: a missing key sends NULL rather
                // than failing. A present value is passed through DBToDecimal before it is bound.
                if (pValues.ContainsKey(_POGF_ID))
                    vPrm.Value = pValues[_POGF_ID].DBToDecimal();
                else
                    vPrm.Value = DBNull.Value;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = Number;
                vPrm.ParameterName = "P_POG_ID";
                vPrm.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(_POG_ID))
                    vPrm.Value = pValues[_POG_ID].DBToDecimal();
                else
                    vPrm.Value = DBNull.Value;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = Number;
                vPrm.ParameterName = "P_POSF_ID";
                vPrm.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(_POSF_ID))
                    vPrm.Value = pValues[_POSF_ID].DBToDecimal();
                else
                    vPrm.Value = DBNull.Value;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                vSql.ExecuteNonQueryProc();

                // Any status other than "0" is an error. On success, ReturnObject is index 3, the
                // in/out P_POGF_ID.
                if (vSql.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vSql.Parameters[3].Value;
            }
            catch (Exception ex)
            {
                // Exceptions are stored in the result, so a failed save does not throw out of this
                // method.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Deletes the functions assigned to position/operator group
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pPOG_ID"></param>
        /// <returns></returns>
        public static OperationResult DeleteByGroup(Transaction pTransaction, decimal pPOG_ID)
        {
            OperationResult vResult = new OperationResult();
            IDataParameter vPrm;
            List<IDataParameter> vPrms = new List<IDataParameter>();
            SqlQuery vSql = null;

            try
            {
                // Assignments are removed by group ID only, within the caller's transaction.
                vSql = new SqlQuery(pTransaction, "DEL_POS_OPERGROUPSXFUNCTIONS");

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = Number;
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = VarChar;
                ((OracleParameter)vPrm).Size = 200;
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = Number;
                vPrm.ParameterName = "P_POG_ID";
                vPrm.Direction = ParameterDirection.Input;
                // pPOG_ID is sent as given, and zero is not converted to NULL.
                vPrm.Value = pPOG_ID;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                vSql.ExecuteNonQueryProc();

                // On success, ReturnObject is index 3, which here is the input-only P_POG_ID, so
                // it carries the group ID that was sent.
                if (vSql.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vSql.Parameters[3].Value;
            }
            catch (Exception ex)
            {
                // Exceptions from setup, execution or status reading are stored in the result
                // instead of being thrown.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
