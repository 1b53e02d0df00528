/*
 * Wraps three Oracle stored procedures for document protocol type status rows. Insert and Update
 * run inside a transaction the caller supplies, while List builds its own database from connection
 * info and returns a data table, paged or not. Each method builds an ordered list of typed
 * OracleParameters, fills the inputs from a DataFieldCollection keyed by
 * DocumentProtocolTypeStatusTd constants, sends DBNull for absent keys and then executes the
 * procedure. In all three methods the first three parameters are the fixed procedure version, the
 * P_RESULT status code and the P_RESULT_MSG text. Outputs are read back by position, so the order
 * in which parameters are added is part of the contract.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using CYREVIA.Framework.DataBase;

	/// <summary>
	/// Has no fields, so each call builds its own query and parameter list and shares no state with
	/// other calls.
	/// </summary>
	public static class DocumentProtocolTypeStatusDo 
	{
		/// <summary>
		/// Runs INS_DOCUMENTPROTOCOLTYPESTATUS within pTransaction. On success ReturnObject is set
		/// to the P_DOCPTS_ID output the procedure writes back. The method never commits or rolls
		/// back pTransaction; that stays with the caller.
		/// </summary>
		public static OperationResult Insert(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
		{
            OperationResult result = new OperationResult();
            IDataParameter P;
            List<IDataParameter> Params = new List<IDataParameter>();
            SqlQuery Query = null;

		    // The query is built only when the newly created result reports IsValid; otherwise the
		    // empty result is returned as it is.
		    if (result.IsValid)
		    {
		        try
		        {
                    // SqlQuery gets the caller's transaction, not a connection, together with the
                    // name of the procedure to run.
                    Query = new SqlQuery(pTransaction, "INS_DOCUMENTPROTOCOLTYPESTATUS");
                    // Parameters are added in a fixed order because the code after execution reads
                    // Parameters[1], [2] and [3] by index. Inserting a new parameter before
                    // P_DOCPTS_ID would change which values are read as status, message and return
                    // value.
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    P.ParameterName = "P_PROC_VERSION";
                    P.Direction = System.Data.ParameterDirection.Input;
                    // The same fixed version value is sent on every call by all three methods in
                    // this class.
                    P.Value = "13001";
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    P.ParameterName = "P_RESULT";
                    P.Direction = System.Data.ParameterDirection.Output;
                    // P_RESULT is an output status code, and its initial 0 is only a seed. After
                    // execution, any value other than "0" counts as failure.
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
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Because the direction is Output, what Insert returns on success is the value
                    // the procedure writes here; the value taken from pValues only seeds the
                    // parameter.
                    P.ParameterName = "P_DOCPTS_ID";
                    P.Direction = System.Data.ParameterDirection.Output;
                    // Every input below follows the same pattern: a present key is converted by
                    // column type (DBToDecimal, ToString or DBToDateTime), and a missing key
                    // becomes DBNull, which leaves null handling to the procedure.
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_ID))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    P.ParameterName = "P_DOCPT_ID";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Char;
                    // Status and card status are sent as Char text through ToString, not as
                    // numbers.
                    P.ParameterName = "P_DOCPTS_STATUS";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Char;
                    P.ParameterName = "P_DOCPTS_CARDSTATUS";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    // The registration date is converted with DBToDateTime and sent as an Oracle
                    // DateTime.
                    P.ParameterName = "P_DOCPTS_REGDATE";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE].DBToDateTime();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    P.ParameterName = "P_DOCPTS_REGUSER";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);

                    // All parameters are attached at once, in the order they were added to Params,
                    // and that order fixes the indexes read below.
                    Query.Parameters.AddRange(Params);
                    // After ExecuteNonQueryProc, output values are read from Query.Parameters,
                    // which holds the same objects that were added above.
                    Query.ExecuteNonQueryProc();
                    // For example, a P_RESULT of "0" stores the P_DOCPTS_ID output in
                    // ReturnObject. Any other code, such as "1", adds the P_RESULT_MSG text as an
                    // error message and leaves ReturnObject unassigned.
                    if (Query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(Query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = Query.Parameters[3].Value;
                }
                catch (Exception ex)
                {

                    // Any exception from building parameters, running the procedure or reading
                    // outputs is wrapped in a SerializableException on the result instead of being
                    // rethrown. Callers must therefore check both the error messages and
                    // OperationException.
                    result.OperationException = new SerializableException(ex);
                }
		    }
			return result;

		}

		/// <summary>
		/// Runs UPD_DOCUMENTPROTOCOLTYPESTATUS within pTransaction using the same input columns as
		/// Insert. It has no P_DOCPTS_ID parameter and adds two inputs, P_FL_UPDONLYSTATUS and
		/// P_NOT_DOCPTS_ID, at the end.
		/// </summary>
		public static OperationResult Update(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
		{
            OperationResult result = new OperationResult();
            IDataParameter P;
            List<IDataParameter> Params = new List<IDataParameter>();
            SqlQuery Query = null;

		    if (result.IsValid)
		    {
		        try
		        {
                    // As in Insert, the query joins the caller's transaction, and committing stays
                    // outside this method.
                    Query = new SqlQuery(pTransaction,"UPD_DOCUMENTPROTOCOLTYPESTATUS");
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    P.ParameterName = "P_PROC_VERSION";
                    P.Direction = System.Data.ParameterDirection.Input;
                    P.Value = "13001";
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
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
                    // In this method index 3 is P_DOCPT_ID, an Input, so the success branch below
                    // returns the P_DOCPT_ID value that was sent in.
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    P.ParameterName = "P_DOCPT_ID";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID].DBToDecimal();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Char;
                    P.ParameterName = "P_DOCPTS_STATUS";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Char;
                    P.ParameterName = "P_DOCPTS_CARDSTATUS";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    P.ParameterName = "P_DOCPTS_REGDATE";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE].DBToDateTime();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    P.ParameterName = "P_DOCPTS_REGUSER";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Number;
                    P.ParameterName = "P_FL_UPDONLYSTATUS";
                    P.Direction = System.Data.ParameterDirection.Input;
                    // Unlike the other inputs, a missing P_FL_UPDONLYSTATUS key sends 0 instead of
                    // DBNull, so the procedure always receives a number for this flag.
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._FL_UPDONLYSTATUS))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else P.Value = 0;
                    Params.Add(P);
                    P = Query.DataBase.CreateParameter();
                    ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    // P_NOT_DOCPTS_ID is sent as VarChar text through ToString, not as a number.
                    P.ParameterName = "P_NOT_DOCPTS_ID";
                    P.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._NOT_DOCPTS_ID))
                    P.Value = pValues[TableDefinitions.DocumentProtocolTypeStatusTd._NOT_DOCPTS_ID].ToString();
                    else P.Value = DBNull.Value;
                    Params.Add(P);

                    // The parameters are appended in order, so P_FL_UPDONLYSTATUS and
                    // P_NOT_DOCPTS_ID sit after every index read below and do not shift the
                    // status, message or return positions.
                    Query.Parameters.AddRange(Params);
                    Query.ExecuteNonQueryProc();
                    // This is the same status rule as Insert: any P_RESULT other than "0" records
                    // the message; otherwise ReturnObject receives Parameters[3].
                    if (Query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(Query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = Query.Parameters[3].Value;
                }
                catch (Exception ex)
                {

                    // Failures are reported on the result and not rethrown, the same as in Insert.
                    result.OperationException = new SerializableException(ex);
                }
		    }
			return result;

		}

		/// <summary>
		/// Passing 0 for both page and row count selects the unpaged branch of the full overload.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{
			return List(pConnInfo, pFieldValues, 0, 0);

		}

		/// <summary>
		/// Runs WADM_SEL_DOCPROTOCOLTYPESTATUS filtered by optional P_DOCPT_ID and P_DOCPTS_STATUS
		/// values and puts the resulting data table in ReturnObject. No transaction is used; the
		/// database comes from pConnInfo for this call only.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
		{
			OperationResult result = new OperationResult();
            List<IDataParameter> Params = new List<IDataParameter>();
            int outValResult = 0;
		    string outValResultMsg = string.Empty;
            CYREVIA.Framework.DataBase.Data outCur = null;

            // This line is outside the try block, so an exception from CreateDatabase is not
            // caught here and reaches the caller directly.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery Query = new SqlQuery(db, "WADM_SEL_DOCPROTOCOLTYPESTATUS");
                IDataParameter P;
                P = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                P.ParameterName = "P_PROC_VERSION";
                P.Direction = System.Data.ParameterDirection.Input;
                P.Value = "13001";
                Params.Add(P);
                P = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                P.ParameterName = "P_RESULT";
                P.Direction = System.Data.ParameterDirection.Output;
                // outValResult and outValResultMsg only seed the output parameters, and these
                // locals are not updated after execution.
                P.Value = outValResult;
                Params.Add(P);
                P = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)P).Size = 1000;
                P.ParameterName = "P_RESULT_MSG";
                P.Direction = System.Data.ParameterDirection.Output;
                P.Value = outValResultMsg;
                Params.Add(P);
                P = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.UInt32;
                P.ParameterName = "P_DOCPT_ID";
                P.Direction = System.Data.ParameterDirection.Input;
                // Absent filter keys become DBNull, the same as in Insert and Update.
                if (pFieldValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID))
                P.Value = pFieldValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID].DBToDecimal();
                else P.Value = DBNull.Value;
                Params.Add(P);
                P = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Char;
                P.ParameterName = "P_DOCPTS_STATUS";
                P.Direction = System.Data.ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS))
                P.Value = pFieldValues[TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS].ToString();
                else P.Value = DBNull.Value;
                Params.Add(P);
                P = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)P).OracleType = System.Data.OracleClient.OracleType.Cursor;
                P.ParameterName = "P_CUR";
                P.Direction = System.Data.ParameterDirection.Output;
                P.Value = outCur;
                Params.Add(P);

                Query.Parameters.AddRange(Params);
                // The unpaged call is made only when both arguments are 0. For example, (0, 0)
                // returns the whole table, while (2, 50) and even (0, 10) go through the paged
                // ExecuteDataTableProc(pPage, pRowCount).
                if (pPage == 0 && pRowCount == 0)
                {
                    result.ReturnObject = Query.ExecuteDataTableProc();
                }
                else
                {
                    result.ReturnObject = Query.ExecuteDataTableProc(pPage, pRowCount);
                }
                // Unlike Insert and Update, only a P_RESULT of exactly "1" counts as an error.
                // ReturnObject keeps the table even then, and a code such as "2" produces no error
                // message.
                if (Query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(Query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {

                // Exceptions from building or running the query are stored on the result, so a
                // failed call returns without a table in ReturnObject.
                result.OperationException = new SerializableException(ex);
            }

			return result;

		}

	}
}
