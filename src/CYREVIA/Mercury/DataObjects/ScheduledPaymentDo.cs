/*
 * Reads and writes scheduled payment records in an Oracle database, either by building a generic
 * insert or by calling stored procedures through Oracle-typed parameters. The three shorter Insert
 * overloads all lead into the one that takes both a database and a transaction. That overload
 * takes the next id from the table's current maximum, and it commits or rolls back only a
 * transaction it opened itself. SaveScheduledPayment, ListGrid and Get each build an ordered
 * parameter list whose first three entries are a procedure version, a status code and a status
 * message. Each runs its procedure, then reads those outputs back by list position to fill an
 * OperationResult, which carries either an error message or a ReturnObject.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Class responsible for scheduled payment data access
	/// </summary>
	public static class ScheduledPaymentDo
	{
		/// <summary>
		/// Method responsible to insert data in database
		/// </summary>
		/// <param name="pValues">Collection of Values</param>
		/// <param name="pInfo">ConnectionInfo</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
		{
			// Builds a database object from the connection info and passes it to the overload that
			// rejects a null database. A successful path through here therefore runs in a
			// transaction that the full Insert opens and finishes itself.
			return Insert(Instance.CreateDatabase(pInfo), pValues);
		}

		/// <summary>
		/// Method responsible to insert data in database
		/// </summary>
		/// <param name="pDataBase">Database</param>
		/// <param name="pValues">Collection of Values</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
		{
			// A null database is rejected here because the full Insert would need it to open its
			// own transaction. Passing null for the transaction tells that overload to open,
			// commit and roll back locally.
			if (pDataBase != null)
				return Insert(pDataBase, null, pValues);
			// Thrown before any validation or database work, so nothing has been written and
			// pValues is unchanged.
			throw new Exception(ErrorCodes.DataBase_CannotBeNull);
		}

		/// <summary>
		/// Method responsible to insert data in database
		/// </summary>
		/// <param name="pTransaction">Transaction</param>
		/// <param name="pValues">Collection of Values</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
		{
			// With a caller-supplied transaction the database argument is passed as null. The full
			// overload reads the database only when it has to open its own transaction, so that
			// null is never used. The caller keeps ownership and must commit or roll back.
			if (pTransaction != null)
				return Insert(null, pTransaction, pValues);
			// Thrown before validation, so pValues has not been changed and no id has been looked
			// up.
			throw new Exception(ErrorCodes.Transaction_CannotBeNull);
		}

		/// <summary>
		/// Method responsible to save a scheduled payment through a stored procedure
		/// </summary>
		/// <param name="pValues">Collection of Values</param>
		/// <param name="pDB">Database</param>
		/// <param name="pTransaction">Transaction</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult SaveScheduledPayment(DataFieldCollection pValues, DataBase pDB, Transaction pTransaction = null)
		{
			// Carries either the procedure's status message as an error or the value written back
			// into P_SP_ID as ReturnObject.
			OperationResult loResult = new OperationResult(ScheduledPaymentQueryTd.TableName, "ScheduledPaymentDo");

			IDataParameter loParameter;
			// Parameters are collected here and attached in one AddRange. Their order matters
			// because the status reads after execution address Parameters by index 1, 2 and 3.
			var loParameters = new System.Collections.Generic.List<IDataParameter>();

			SqlQuery loQuery = null;
			// With a transaction, the procedure runs inside the caller's unit of work and nothing
			// in this method commits it. Without one, it runs on pDB with no transaction created
			// by this method.
			if (pTransaction != null)
				loQuery = new SqlQuery(pTransaction, "WADM_ADD_SCHEDULEDPAYMENTS");
			else
				loQuery = new SqlQuery(pDB, "WADM_ADD_SCHEDULEDPAYMENTS");

			// Every parameter is created by the query's own database and then cast to
			// OracleParameter. This method therefore works only when that database produces
			// System.Data.OracleClient parameters; any other kind makes the cast throw
			// InvalidCastException.
			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PROC_VERSION";
			loParameter.Direction = ParameterDirection.Input;
			// The version is sent as the string shown, in a parameter typed UInt32. ListGrid and
			// Get send the same value.
			loParameter.Value = "15001";
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// Index 1 in the list: the procedure's status code, read back after execution.
			loParameter.ParameterName = "P_RESULT";
			loParameter.Direction = ParameterDirection.Output;
			// The initial 0 only fills the output slot; the value the procedure writes replaces
			// it.
			loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			((System.Data.OracleClient.OracleParameter)loParameter).Size = 200;
			// Index 2: the message text, read only when the status is not "0". The Size set just
			// above reserves room for 200 characters of returned text.
			loParameter.ParameterName = "P_RESULT_MSG";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = String.Empty;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_ID";
			// Index 3, sent both ways. An SP_ID in pValues is sent in as a number, or DBNull when
			// the key is absent. Whatever the procedure leaves in this parameter becomes
			// ReturnObject on success.
			loParameter.Direction = ParameterDirection.InputOutput;
			// This present-or-DBNull pattern repeats for every optional field below: a key missing
			// from pValues reaches the procedure as a database null, never as zero.
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// Identifier fields like this one are converted with DBToDecimal and sent in
			// UInt32-typed parameters.
			loParameter.ParameterName = "P_BK_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._BK_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._BK_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_CED_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._CED_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._CED_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_NN_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._NN_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._NN_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PRV_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._PRV_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._PRV_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			// Date fields go through DBToDateTime into DateTime-typed parameters. A missing date
			// is DBNull, not a default date.
			loParameter.ParameterName = "P_SP_DTVCTO";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_DTVCTO))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_DTVCTO].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			loParameter.ParameterName = "P_SP_DTPROCESS";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_DTPROCESS))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_DTPROCESS].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			// Status is sent as the value's ToString text. Unlike the output message, this VarChar
			// input has no Size set.
			loParameter.ParameterName = "P_SP_STATUS";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_STATUS))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_STATUS].ToString();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			loParameter.ParameterName = "P_SP_REGDATE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_REGDATE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_REGDATE].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			// The registering user is sent as text through ToString, the same as the status.
			loParameter.ParameterName = "P_SP_REGUSER";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_REGUSER))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_REGUSER].ToString();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_NN";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_NN))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_NN].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			// Money amounts such as this one use the Oracle type Double, while the value assigned
			// is the decimal that DBToDecimal returns.
			loParameter.ParameterName = "P_SP_VALUE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_VALUE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_VALUE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			loParameter.ParameterName = "P_SP_DTPAYMENT";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_DTPAYMENT))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_DTPAYMENT].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			loParameter.ParameterName = "P_SP_DTCREDIT";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_DTCREDIT))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_DTCREDIT].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// Converted and sent like the other identifiers, and DBNull when absent.
			loParameter.ParameterName = "P_SP_ROMTRANID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_ROMTRANID))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_ROMTRANID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_TAXAADMINISTRATIVA";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_TAXAADMINISTRATIVA))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_TAXAADMINISTRATIVA].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_VALORBOLETO";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_VALORBOLETO))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_VALORBOLETO].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// The type and the action below are numeric codes taken from pValues with DBToDecimal.
			// Their meaning lies in the procedure, not in this method.
			loParameter.ParameterName = "P_SP_TYPE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_TYPE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_TYPE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_ACTION";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_ACTION))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_ACTION].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_OD_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._OD_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._OD_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SPT_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SPT_ID))
				loParameter.Value = pValues[ScheduledPaymentTd._SPT_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_SERVICEFEE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_SERVICEFEE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_SERVICEFEE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_DISCOUNTAMNT";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_DISCOUNTAMNT))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_DISCOUNTAMNT].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_PENALTYTYPE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_PENALTYTYPE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_PENALTYTYPE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_PENALTYAMNT";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_PENALTYAMNT))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_PENALTYAMNT].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_INTERESTTYPE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_INTERESTTYPE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_INTERESTTYPE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_INTERESTAMNT";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_INTERESTAMNT))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_INTERESTAMNT].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// In this method the flag goes in as DBNull when absent. ListGrid, by contrast, sends
			// 0 for its own file-generated filter when absent.
			loParameter.ParameterName = "P_SP_FILEGENERATED";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_FILEGENERATED))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_FILEGENERATED].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_DELIVERYTAX";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_DELIVERYTAX))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_DELIVERYTAX].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_PAIDTOTALVALUE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_PAIDTOTALVALUE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_PAIDTOTALVALUE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_PAIDINTERESTVALUE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_PAIDINTERESTVALUE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_PAIDINTERESTVALUE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Double;
			loParameter.ParameterName = "P_SP_PAIDPENALTYVALUE";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._SP_PAIDPENALTYVALUE))
				loParameter.Value = pValues[ScheduledPaymentTd._SP_PAIDPENALTYVALUE].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// This is the last parameter in the list. Appending new ones after it leaves indexes 1
			// to 3 unchanged for the status reads.
			loParameter.ParameterName = "P_FL_UPDONLYSTATUS";
			loParameter.Direction = ParameterDirection.Input;
			if (pValues.ContainsKey(ScheduledPaymentTd._FL_UPDONLYSTATUS))
				loParameter.Value = pValues[ScheduledPaymentTd._FL_UPDONLYSTATUS].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			// Attaches the whole list in its built order, which fixes the positions read after
			// execution.
			loQuery.Parameters.AddRange(loParameters);
			// Runs the procedure without reading rows. The outputs are read from
			// loQuery.Parameters afterwards.
			loQuery.ExecuteNonQueryProc();

			// The status is compared as text, and anything other than "0" puts P_RESULT_MSG on the
			// result as an error, with ReturnObject left unset. For example, a status of 2 adds
			// the procedure's message.
			if (loQuery.Parameters[1].Value.ToString() != "0")
				loResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
			else
				loResult.ReturnObject = loQuery.Parameters[3].Value;

			return loResult;
		}

		/// <summary>
		/// Method responsible to list scheduled payments by page
		/// </summary>
		/// <param name="pFSPQ">Collection of filter values</param>
		/// <param name="pCurrentPage">Current page</param>
		/// <param name="pPageSize">Page size</param>
		/// <param name="pDataOrder">Sort order</param>
		/// <param name="pDB">Database</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult ListGrid(DataFieldCollection pFSPQ, int pCurrentPage, int pPageSize, string pDataOrder, DataBase pDB)
		{
			// Carries either the procedure's message as an error or a Data page built from the
			// returned rows and the total count.
			OperationResult loResult = new OperationResult(ScheduledPaymentQueryTd.TableName, "ScheduledPaymentDo");

			IDataParameter loParameter;
			var loParameters = new System.Collections.Generic.List<IDataParameter>();

			SqlQuery loQuery = null;
			Data loReturn = null;

			// Always runs on pDB, since this method takes no transaction.
			loQuery = new SqlQuery(pDB, "WADM_SEL_SCHEDULEDPAYMENTS");

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PROC_VERSION";
			loParameter.Direction = ParameterDirection.Input;
			loParameter.Value = "15001";
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_RESULT";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			((System.Data.OracleClient.OracleParameter)loParameter).Size = 200;
			loParameter.ParameterName = "P_RESULT_MSG";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = String.Empty;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			// Index 3: the total number of matching rows across all pages. The page count is
			// worked out from it after execution.
			loParameter.ParameterName = "P_TOTAL_RECORDS";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PRV_ID";
			loParameter.Direction = ParameterDirection.Input;
			// Filters missing from pFSPQ are sent as DBNull, except payment type, order status,
			// SF_ID and file-generated, which fall back to 0.
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._PRV_ID))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._PRV_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SPFM_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SPFM_ID))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SPFM_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_NN";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SP_NN))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SP_NN].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_ORDER_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._ORDER_ID))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._ORDER_ID].DBToDecimal();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PAYMENT_TYPE";
			loParameter.Direction = ParameterDirection.Input;
			// A missing payment type is sent as 0 rather than DBNull, so the procedure gets a
			// number for this filter on every call.
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._PAYMENT_TYPE))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._PAYMENT_TYPE].DBToDecimal();
			else
				loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_ORDER_STATUS";
			loParameter.Direction = ParameterDirection.Input;
			// Like payment type, a missing order status falls back to 0.
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._ORDER_STATUS))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._ORDER_STATUS].DBToDecimal();
			else
				loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			// The start and end due dates bound a range, and each may be missing on its own, in
			// which case only that bound is sent as DBNull.
			loParameter.ParameterName = "P_SP_DTVCTO_START";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SP_DTVCTO_START))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SP_DTVCTO_START].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
			loParameter.ParameterName = "P_SP_DTVCTO_END";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SP_DTVCTO_END))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SP_DTVCTO_END].DBToDateTime();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			// Sent as the filter value's ToString text, or DBNull when absent.
			loParameter.ParameterName = "P_SCHEDULEDPAYMENT_STATUS";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SCHEDULEDPAYMENT_STATUS))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SCHEDULEDPAYMENT_STATUS].ToString();
			else
				loParameter.Value = DBNull.Value;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
			// SF_ID and the file-generated filter use the type Int32, while the other ids in this
			// method use UInt32. Both default to 0 when absent.
			loParameter.ParameterName = "P_SF_ID";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SF_ID))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SF_ID].DBToDecimal();
			else
				loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
			loParameter.ParameterName = "P_SP_FILEGENERATED";
			loParameter.Direction = ParameterDirection.Input;
			if (pFSPQ.ContainsKey(ScheduledPaymentQueryTd._SP_FILEGENERATED))
				loParameter.Value = pFSPQ[ScheduledPaymentQueryTd._SP_FILEGENERATED].DBToDecimal();
			else
				loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_CURRENT_PAGE";
			loParameter.Direction = ParameterDirection.Input;
			// The page number and page size are passed as given, with no range check here; the
			// procedure chooses which rows make up that page.
			loParameter.Value = pCurrentPage;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PAGE_SIZE";
			loParameter.Direction = ParameterDirection.Input;
			// pPageSize is also the divisor for the page count on the success branch, so a page
			// size of zero makes that division throw DivideByZeroException.
			loParameter.Value = pPageSize;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			loParameter.ParameterName = "P_ORDER_BY";
			loParameter.Direction = ParameterDirection.Input;
			// The sort text is a bound parameter value, not joined into any SQL text here. How it
			// is applied is up to the procedure.
			loParameter.Value = pDataOrder;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
			// Cursor output, last in the list, whose starting value is the null loReturn.
			loParameter.ParameterName = "P_CUR";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = loReturn;
			loParameters.Add(loParameter);

			loQuery.Parameters.AddRange(loParameters);
			// ExecuteDataTableProc returns the procedure's rows as a DataTable. The status,
			// message and total outputs are read after it returns.
			System.Data.DataTable loDT = loQuery.ExecuteDataTableProc();


			// Only the status text "1" counts as failure here, so any other value takes the
			// success branch. SaveScheduledPayment, by contrast, fails on anything other than "0".
			if (loQuery.Parameters[1].Value.ToString() == "1")
			{
				loResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
			}
			else
			{
				// The total is parsed from its text form, so on this branch P_TOTAL_RECORDS must
				// hold a number. Empty text makes int.Parse throw FormatException.
				int lTotal = int.Parse(loQuery.Parameters[3].Value.ToString());
				// The page count rounds up. Forty-five rows at 20 per page gives 45 / 20 = 2 with
				// remainder 5, so 3 pages; 40 rows gives exactly 2; 0 rows gives 0 pages.
				int lPageCount = lTotal / pPageSize;
				if ((lTotal % pPageSize) > 0)
					lPageCount++;

				// Data receives the table, current page, page count, total and page size, in that
				// argument order.
				loResult.ReturnObject = new CYREVIA.Framework.DataBase.Data(loDT, pCurrentPage, lPageCount, lTotal, pPageSize);
			}

			return loResult;

		}

		/// <summary>
		/// Method responsible to insert data in database
		/// </summary>
		/// <param name="pDataBase">Database</param>
		/// <param name="pTransaction">Transaction</param>
		/// <param name="pValues">Collection of Values</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
		{
			// A null transaction means this call owns the work: it opens a transaction from
			// pDataBase and later commits or rolls it back. A supplied transaction stays with the
			// caller to finish.
			bool lIsNewTransaction = (pTransaction == null);
			InsertCommand loInsert;
			OperationResult loResult = new OperationResult(ScheduledPaymentTd.TableName, "ScheduledPayment");

			// Conversion problems are recorded on loResult before any transaction is opened. When
			// the result is invalid, no id is read, nothing is written or opened, and pValues
			// stays as it was.
			GenericDataObject.ValidateConversion(pValues, loResult);
			if (loResult.IsValid)
			{
				try
				{
					if (lIsNewTransaction)
					{
						loResult.Trace("ScheduledPaymentDo: Transação local, instanciando banco...");
						// Created inside the try, so if construction throws, pTransaction stays
						// null and the commit and rollback block further down is skipped.
						pTransaction = new Transaction(pDataBase);
					}

					// The command names only the table; its columns come from the keys of pValues
					// in the loop below.
					loInsert = new InsertCommand(ScheduledPaymentTd.TableName);
					loResult.Trace("ScheduledPaymentDo: Pegando Sequence");
					// The new id is the current highest SP_ID plus one. For example, a highest
					// value of 120 gives 121. The lookup goes through the insert's
					// transaction.
					decimal lValue = DataBaseSequence.GetMaxValueField(ScheduledPaymentTd.TableName, ScheduledPaymentTd._SP_ID.Name, pTransaction);
					lValue++;
					// ReturnObject is set before the insert runs, so it holds the new id even when
					// Execute later fails. Check IsValid before using it.
					loResult.ReturnObject = lValue;

					loResult.Trace("ScheduledPaymentDo: Adicionando campos ao objeto de insert");
					// The id is added to the caller's own collection, so pValues carries SP_ID
					// after this call. The loop below then includes it like any other field.
					pValues.Add(ScheduledPaymentTd._SP_ID, lValue);
					foreach (var loItem in pValues.Keys)
					{
						// Each key supplies the column name, the value and the type. DBType is
						// cast to ItemType, and that cast keeps its numeric value.
						loInsert.Fields.Add(loItem.Name, pValues[loItem], (ItemType)loItem.DBType);
					}

					loResult.Trace("ScheduledPaymentDo: Executando o Insert");
					// Runs through pTransaction, whether that is the local transaction or the
					// caller's, so the id lookup and the insert share one transaction.
					loInsert.Execute(pTransaction);
				}
				catch (Exception loException)
				{
					// Any exception from the id lookup, the field building or the execute is
					// stored on the result instead of being rethrown.
					loResult.OperationException = new SerializableException(loException);
				}
			}

			// Only a transaction opened here is finished here. The null check covers a failed
			// validation and a failed Transaction constructor, since neither leaves a transaction
			// to finish.
			if (lIsNewTransaction && pTransaction != null)
				if (loResult.IsValid)
				{
					loResult.Trace("ScheduledPaymentDo: Insert finalizado, executando commit");
					// Commits the local transaction when the result is still valid after the
					// insert.
					pTransaction.Commit();
				}
				else
				{
					loResult.Trace("ScheduledPaymentDo: Insert realizado com erros, executando rollback");
					// Rolls back the local transaction when the result is not valid, so the insert
					// does not stay in the database.
					pTransaction.Rollback();
				}
			return loResult;
		}

		/// <summary>
		/// Method responsible to get the details of a scheduled payment
		/// </summary>
		/// <param name="pSPID">Scheduled payment id</param>
		/// <param name="pDB">Database</param>
		/// <returns>Operation result in database</returns>
		public static OperationResult Get(int pSPID, DataBase pDB)
		{
			// Carries either the procedure's message as an error or the detail rows as a plain
			// DataTable, not a paged Data object as in ListGrid.
			OperationResult loResult = new OperationResult(ScheduledPaymentQueryTd.TableName, "ScheduledPaymentDo");

			IDataParameter loParameter;
			var loParameters = new System.Collections.Generic.List<IDataParameter>();

			SqlQuery loQuery = null;
			Data loReturn = null;

			// Always runs on pDB; no transaction can be passed to this method.
			loQuery = new SqlQuery(pDB, "WADM_SEL_SCHEDULEDPAYMENTSDET");

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_PROC_VERSION";
			loParameter.Direction = ParameterDirection.Input;
			loParameter.Value = "15001";
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_RESULT";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = 0;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
			((System.Data.OracleClient.OracleParameter)loParameter).Size = 200;
			loParameter.ParameterName = "P_RESULT_MSG";
			loParameter.Direction = ParameterDirection.Output;
			loParameter.Value = String.Empty;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
			loParameter.ParameterName = "P_SP_ID";
			loParameter.Direction = ParameterDirection.Input;
			// The id is sent as given, with no range check here.
			loParameter.Value = pSPID;
			loParameters.Add(loParameter);

			loParameter = loQuery.DataBase.CreateParameter();
			((System.Data.OracleClient.OracleParameter)loParameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
			loParameter.ParameterName = "P_CUR";
			loParameter.Direction = ParameterDirection.Output;
			// Cursor output whose starting value is the null loReturn.
			loParameter.Value = loReturn;
			loParameters.Add(loParameter);

			loQuery.Parameters.AddRange(loParameters);
			// The rows come back through ExecuteDataTableProc. This method does not check the row
			// count, so an id with no matching row is not reported as an error here.
			System.Data.DataTable loDT = loQuery.ExecuteDataTableProc();


			// As in ListGrid, only the status text "1" is treated as failure.
			if (loQuery.Parameters[1].Value.ToString() == "1")
			{
				loResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
			}
			else
			{
				// On success, ReturnObject is the DataTable itself, whatever its row count.
				loResult.ReturnObject = loDT;
			}

			return loResult;
		}
	}
}
