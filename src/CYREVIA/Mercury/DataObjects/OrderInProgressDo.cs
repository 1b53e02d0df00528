/*
 * Calls two Oracle procedures, WCORP_GETORDERINPROGRESS and WCORP_DEL_ORDERINPROGRESS, both within
 * a transaction the caller supplies. Each method builds OracleType.Number parameters in a fixed
 * order, sends DBNull or 0 for absent inputs, and runs the procedure. It then reads the P_RESULT
 * status and P_RESULT_MSG text by index. Any exception is wrapped in the returned OperationResult
 * instead of being thrown. The get call returns the P_OIPM_ID value written back by the procedure,
 * and the delete call returns the message output.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using CYREVIA.Framework.DataBase;
    using OracleClient = System.Data.OracleClient;
    

    /// <summary>
    /// Has no fields; each call builds its own query and parameters.
    /// </summary>
    public static class OrderInProgressDo
    {
        /// <summary>
        /// Runs WCORP_GETORDERINPROGRESS within pTransaction using P_PRV_ID, P_OIPM_ID, P_SF_ID and
        /// P_OIPT_ID from pValues. Unlike DocumentProtocolTypeStatusDo, every parameter except the
        /// message is typed Number, and the version is sent as an integer, not a string.
        /// </summary>
        public static OperationResult GetOrderInProgress(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            OperationResult result = new OperationResult();
            IDataParameter P;
            List<IDataParameter> Params = new List<IDataParameter>();

            if (result.IsValid)
            {
                try
                {
                    SqlQuery Query = new SqlQuery(pTransaction, "WCORP_GETORDERINPROGRESS");
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_PROC_VERSION";
                    P.Direction = System.Data.ParameterDirection.Input;
                    P.Value = 13001;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_RESULT";
                    P.Direction = System.Data.ParameterDirection.Output;
                    P.Value = 0;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)P).Size = 200;
                    P.ParameterName = "P_RESULT_MSG";
                    P.Direction = System.Data.ParameterDirection.Output;
                    P.Value = string.Empty;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_PRV_ID";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.OrderInProgressMTTd._PRV_ID))
                        P.Value = pValues[TableDefinitions.OrderInProgressMTTd._PRV_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_OIPM_ID";
                    // P_OIPM_ID is InputOutput, so an existing value from pValues is sent in, or
                    // DBNull when the key is absent. The value the procedure writes back is what
                    // the method returns on success.
                    P.Direction = System.Data.ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefinitions.OrderInProgressMTTd._OIPM_ID))
                        P.Value = pValues[TableDefinitions.OrderInProgressMTTd._OIPM_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_SF_ID";
                    P.Direction = System.Data.ParameterDirection.Input;
                    // This key is read from OrderInProgressTypeTd, while the other keys in this
                    // method come from OrderInProgressMTTd.
                    if (pValues.ContainsKey(TableDefinitions.OrderInProgressTypeTd._SF_ID))
                        P.Value = pValues[TableDefinitions.OrderInProgressTypeTd._SF_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_OIPT_ID";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.OrderInProgressMTTd._OIPT_ID))
                        P.Value = pValues[TableDefinitions.OrderInProgressMTTd._OIPT_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    
                    // The parameter order fixes the indexes read below: 1 is P_RESULT, 2 is
                    // P_RESULT_MSG and 4 is P_OIPM_ID.
                    Query.Parameters.AddRange(Params);
                    Query.ExecuteNonQueryProc();
                    // When P_RESULT is "0", ReturnObject becomes Parameters[4], the P_OIPM_ID
                    // value after the call. Any other code adds P_RESULT_MSG as an error and
                    // leaves ReturnObject unassigned.
                    if (Query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(Query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = Query.Parameters[4].Value;
                }
                catch (Exception ex)
                {

                    // Exceptions are stored on the result as a SerializableException instead of
                    // being rethrown.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs WCORP_DEL_ORDERINPROGRESS within pTransaction for the P_OIPM_ID taken from pValues.
        /// pDeleteOrder is a separate string argument that is sent as the numeric P_DELETE_ORDERMT.
        /// </summary>
        public static OperationResult DeleteOrderInProgress(DataFieldCollection pValues, string pDeleteOrder, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            OperationResult result = new OperationResult();
            IDataParameter P;
            List<IDataParameter> Params = new List<IDataParameter>();

            if (result.IsValid)
            {
                try
                {
                    SqlQuery Query = new SqlQuery(pTransaction, "WCORP_DEL_ORDERINPROGRESS");
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_PROC_VERSION";
                    P.Direction = System.Data.ParameterDirection.Input;
                    P.Value = 13001;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_RESULT";
                    P.Direction = System.Data.ParameterDirection.Output;
                    P.Value = 0;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)P).Size = 200;
                    P.ParameterName = "P_RESULT_MSG";
                    P.Direction = System.Data.ParameterDirection.Output;
                    P.Value = string.Empty;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_OIPM_ID";
                    // This parameter is InputOutput as in GetOrderInProgress, and DBNull is sent
                    // when the key is absent.
                    P.Direction = System.Data.ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefinitions.OrderInProgressMTTd._OIPM_ID))
                        P.Value = pValues[TableDefinitions.OrderInProgressMTTd._OIPM_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_DELETE_ORDERMT";
                    P.Direction = System.Data.ParameterDirection.InputOutput;
                    // A null or empty pDeleteOrder sends 0; otherwise the text is converted with
                    // DBToDecimal.
                    if(!string.IsNullOrEmpty(pDeleteOrder))
                        P.Value = pDeleteOrder.DBToDecimal();
                    else P.Value = 0;
                    Params.Add(P);
                    
                    Query.Parameters.AddRange(Params);
                    Query.ExecuteNonQueryProc();
                    // On success ReturnObject is Parameters[2], the P_RESULT_MSG output, so
                    // callers receive the procedure's message text rather than an identifier.
                    if (Query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(Query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = Query.Parameters[2].Value;
                }
                catch (Exception ex)
                {

                    // Any exception from the call ends up here as a SerializableException on the
                    // result.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }
    }
}
