/*
 * Reads and creates order-in-progress master rows through Oracle stored procedures running in the
 * caller's transaction. List sends two optional filter ids to WCORP_SEL_ORDERINPROGRESSMT and
 * returns the rows from its output cursor as a DataTable. Insert sends the master fields to
 * INS_ORDERINPROGRESSMT, checks the status output, and on success returns the P_OIPM_ID output as
 * a string. P_OIPM_ID is the same parameter name that OrderInProgressDtDo.Insert sends as input.
 * Both methods report through an OperationResult and store exceptions there instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Stateless: both methods are static and build their own query and parameters on every call.
	/// </summary>
	public static class OrderInProgressMtDo
	{

        /// <summary>
        /// The argument order is values then transaction, the reverse of Insert. Rows come back in
        /// ReturnObject as a DataTable. This method never reads P_RESULT or P_RESULT_MSG, so a
        /// failure reported by the procedure produces no error message here.
        /// </summary>
        public static OperationResult List(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult tResult = new OperationResult();
            
            IDataParameter tParameter;
            List<IDataParameter> tParameters = new List<IDataParameter>();
            SqlQuery tSqlQuery;
            // Starts as null. It is used only as the cursor parameter's initial value and is then
            // replaced by the table the query returns.
            DataTable tDataTable = null;

            // Here the validity check is outside the try, unlike Insert, but it has the same
            // effect: no database work unless the result is valid.
            if (tResult.IsValid)
            {
                try
                {
                    tSqlQuery = new SqlQuery(pTransaction, "WCORP_SEL_ORDERINPROGRESSMT");

                    #region PROC_VERSION
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_PROC_VERSION";
                    tParameter.Direction = ParameterDirection.Input;
                    // The string "13001" is sent here, while Insert sends the integer 13001, for
                    // the same UInt32 parameter.
                    tParameter.Value = "13001";
                    tParameters.Add(tParameter);
                    #endregion

                    #region RESULT
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Number;
                    tParameter.ParameterName = "P_RESULT";
                    tParameter.Direction = ParameterDirection.Output;
                    tParameter.Value = 0;
                    tParameters.Add(tParameter);
                    #endregion

                    #region RESULT_MSG
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)tParameter).Size = 200;
                    tParameter.ParameterName = "P_RESULT_MSG";
                    tParameter.Direction = ParameterDirection.Output;
                    tParameter.Value = string.Empty;
                    tParameters.Add(tParameter);
                    #endregion

                    #region P_OIPM_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPM_ID";
                    // Both filter ids are InputOutput rather than plain Input. A missing key sends
                    // DBNull; how the procedure treats a null filter is decided inside the
                    // procedure.
                    tParameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(OrderInProgressMTTd._OIPM_ID))
                        tParameter.Value = pValues[OrderInProgressMTTd._OIPM_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    # endregion

                    #region P_CD_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_CD_ID";
                    tParameter.Direction = ParameterDirection.InputOutput;
                    // The card id is looked up with CardTd's key constant, not
                    // OrderInProgressMTTd's.
                    if (pValues.ContainsKey(CardTd._CD_ID))
                        tParameter.Value = pValues[CardTd._CD_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion

                    #region P_CUR
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Cursor;
                    tParameter.ParameterName = "P_CUR";
                    tParameter.Direction = ParameterDirection.Output;
                    tParameter.Value = tDataTable;
                    tParameters.Add(tParameter);
                    #endregion

                    tSqlQuery.Parameters.AddRange(tParameters);
                    // The table becomes ReturnObject as it is. Callers cast ReturnObject back to
                    // DataTable.
                    tDataTable = tSqlQuery.ExecuteDataTableProc();
                    tResult.ReturnObject = tDataTable;
                }
                catch (Exception ex)
                {
                    // The exception is kept on the result. ReturnObject then stays unset, so
                    // callers must check OperationException before using it.
                    tResult.OperationException = new SerializableException(ex);
                }
            }
            return tResult;
        }

        /// <summary>
        /// Same structure as OrderInProgressDtDo.Insert, but this one also returns the new master
        /// id. The procedure name has no WCORP_ prefix, unlike the other two procedures in these
        /// files.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues)
        {

            OperationResult tOperationResult = new OperationResult();
            #region Fill Parameters

            List<IDataParameter> tParameters = new List<IDataParameter>();

            // The try covers parameter building, the casts and execution, so any failure is
            // returned on the result rather than thrown.
            try
            {

                if (tOperationResult.IsValid)
                {
                    SqlQuery tSqlQuery = new SqlQuery(pTransaction, "INS_ORDERINPROGRESSMT");

                    IDataParameter tParameter = tSqlQuery.DataBase.CreateParameter();

                    #region PROC_VERSION
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_PROC_VERSION";
                    tParameter.Direction = ParameterDirection.Input;
                    tParameter.Value = 13001;
                    tParameters.Add(tParameter);
                    #endregion

                    #region RESULT
                    // The first three parameters must keep their positions, because status,
                    // message and new id are read back by index 1, 2 and 3.
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Int32;
                    tParameter.ParameterName = "P_RESULT";
                    tParameter.Direction = ParameterDirection.Output;
                    tParameter.Value = 0;
                    tParameters.Add(tParameter);
                    #endregion

                    #region RESULT_MSG
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)tParameter).Size = 1000;
                    tParameter.ParameterName = "P_RESULT_MSG";
                    tParameter.Direction = ParameterDirection.Output;
                    tParameter.Value = string.Empty;
                    tParameters.Add(tParameter);
                    #endregion

                    #region P_OIPM_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPM_ID";
                    // Output that carries the new master id back. The value assigned below from
                    // pFieldValues is not what the procedure works from, since the direction is
                    // Output only.
                    tParameter.Direction = ParameterDirection.Output;
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_ID))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_PRV_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_PRV_ID";
                    tParameter.Direction = ParameterDirection.Input;
                    // PRV_ID, OIPT_ID and the fields below are read with OrderInProgressMTTd's key
                    // constants. Any key the caller omits is sent as DBNull.
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._PRV_ID))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._PRV_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPT_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPT_ID";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPT_ID))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPT_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_PUBLISHINGNAME
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                    tParameter.ParameterName = "P_OIPM_PUBLISHINGNAME";
                    tParameter.Direction = ParameterDirection.Input;
                    // The publishing name is sent as text with no explicit Size, since Size
                    // matters here only for the output buffers.
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_PUBLISHINGNAME))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_PUBLISHINGNAME].ToString();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_BASEORDERID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPM_BASEORDERID";
                    tParameter.Direction = ParameterDirection.Input;
                    // The base order id is converted with DBToDecimal like the other numeric ids.
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_BASEORDERID))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_BASEORDERID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_DAYQTY
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPM_DAYQTY";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_DAYQTY))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_DAYQTY].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_STATUS
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Char;
                    tParameter.ParameterName = "P_OIPM_STATUS";
                    tParameter.Direction = ParameterDirection.Input;
                    // Status goes as Char text, matching how the detail insert sends its own
                    // status.
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_STATUS))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_STATUS].ToString();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_REGDATE
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.DateTime;
                    tParameter.ParameterName = "P_OIPM_REGDATE";
                    tParameter.Direction = ParameterDirection.Input;
                    // The registration date is converted with DBToDateTime for the DateTime
                    // parameter.
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_REGDATE))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_REGDATE].DBToDateTime();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_REGUSER
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                    tParameter.ParameterName = "P_OIPM_REGUSER";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(OrderInProgressMTTd._OIPM_REGUSER))
                        tParameter.Value = pFieldValues[OrderInProgressMTTd._OIPM_REGUSER].ToString();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion

                    // Parameters are attached in list order. That order is what makes the indexes
                    // 1, 2 and 3 used below point at P_RESULT, P_RESULT_MSG and P_OIPM_ID.
                    tSqlQuery.Parameters.AddRange(tParameters);
                    tSqlQuery.ExecuteNonQueryProc();

                    // Any status text other than "0", including the empty string a DBNull gives,
                    // is failure. In that case ReturnObject stays unset.
                    if (tSqlQuery.Parameters[1].Value.ToString() != "0")
                    {
                        tOperationResult.AddErrorMessage(tSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // Parameters[3] is P_OIPM_ID because it was the fourth one added. The id
                        // is returned as its string form, for example "42", so callers needing a
                        // number must parse it.
                        tOperationResult.ReturnObject = tSqlQuery.Parameters[3].Value.ToString();
                        tOperationResult.AddOperationMessage("INSERT_SUCCESFULLY");
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapped exception replaces any thrown error, and the message lists keep
                // whatever was added before the failure.
                tOperationResult.OperationException = new SerializableException(ex);
            }
            #endregion

            // Returned in every path. Exactly one of an error message, a success message with an
            // id, or an exception describes what happened.
            return tOperationResult;
        }        
	}
}
