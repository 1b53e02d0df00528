/*
 * Calls Oracle stored procedures that insert, update and query rows of the VALIDATORSYS table, and
 * wraps each outcome in an OperationResult instead of returning raw values. Each method builds its
 * parameters in a fixed order and adds them to a SqlQuery in one AddRange. It runs the procedure
 * and then reads the outputs back by position: index 1 is the result code, index 2 the message
 * and, for Insert and Update, index 3 the row id. Insert and Update run inside a Transaction the
 * caller supplies. The three List overloads create a database from ConnectionInfo and call the
 * same select procedure with different filters. Exceptions raised inside each try block are stored
 * in OperationException rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Data object for entity VALIDATORSYS
	/// </summary>
	public static class ValidatorSysDo
	{
		/// <summary>
		/// Inserts a new row in the VALIDATORSYS table.
		/// </summary>
		/// <param name="pValues">Column values.</param>
		/// <param name="pTransaction">An database transaction</param>
		/// <returns>Operation result.</returns>
		public static OperationResult Insert(
			DataFieldCollection pValues, Transaction pTransaction)
		{
			// Labels the result with the table name and this class name. The same object later
			// collects an error message, the new id or a caught exception, and it is the value
			// returned at the end.
			OperationResult lOperationResult = new OperationResult(ValidatorSysTd.TableName, "ValidatorSysDo");
			IDataParameter lSqlParameter;
			// Parameters are gathered here and attached in one AddRange only after all of them are
			// built, so each one's list position becomes the index the result check reads later.
			// Inserting or moving a parameter ahead of P_VST_ID shifts indexes 1, 2 and 3 and
			// breaks that check.
			List<IDataParameter> lParameters = new List<IDataParameter>();

			SqlQuery lQuery = null;
			
			// The whole database call depends on IsValid of the result just created. When it is
			// false, the method returns that result without creating a query or touching the
			// transaction.
			if (lOperationResult.IsValid)
			{
				try
				{
					// The query is bound to the caller's transaction, so the insert belongs to
					// whatever unit of work the caller opened. This method makes no commit or
					// rollback call itself.
					lQuery = new SqlQuery(pTransaction, "INS_VALIDATORSYS");
					
					// Parameter PROCVERSION
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					lSqlParameter.ParameterName = "P_PROC_VERSION";
					lSqlParameter.Direction = ParameterDirection.Input;
					// Every method in this class sends the same fixed literal as P_PROC_VERSION.
					// If the procedures come to expect a different value, each method must be
					// changed together.
					lSqlParameter.Value = "11001";
					lParameters.Add(lSqlParameter);
					
					// Parameter RESULT
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					// P_RESULT is the second parameter added, so it sits at index 1, which is read
					// after execution as the success code. The initial 0 is only a starting value;
					// the procedure's output replaces it.
					lSqlParameter.ParameterName = "P_RESULT";
					lSqlParameter.Direction = ParameterDirection.Output;
					lSqlParameter.Value = 0;
					lParameters.Add(lSqlParameter);
					
					// Parameter RESULTMSG
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					((OracleParameter)lSqlParameter).Size = 200;
					// Size limits the returned message to 200 characters. This text is read from
					// index 2 and copied into the result only when the result code is not "0".
					lSqlParameter.ParameterName = "P_RESULT_MSG";
					lSqlParameter.Direction = ParameterDirection.Output;
					lSqlParameter.Value = string.Empty;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTID
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					// In Insert, P_VST_ID is an output. The procedure fills it with the id of the
					// new row, and on success that value comes back from index 3 as ReturnObject.
					lSqlParameter.ParameterName = "P_VST_ID";
					lSqlParameter.Direction = ParameterDirection.Output;
					lSqlParameter.Value = 0;
					lParameters.Add(lSqlParameter);
					
					// Parameter ISSID
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					lSqlParameter.ParameterName = "P_ISS_ID";
					lSqlParameter.Direction = ParameterDirection.Input;
					// Numeric columns go through Extensions.DBToDecimal before binding. ISS_ID,
					// VST_PRIORITY, VST_SECTOR, VST_SECTYPE and VST_SLOT are all read from pValues
					// without a ContainsKey check, so callers are expected to supply each of them.
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._ISS_ID]);
					lParameters.Add(lSqlParameter);
					
					// Parameter KTCODE
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_KT_CODE";
					lSqlParameter.Direction = ParameterDirection.Input;
					// KT_CODE, VST_DESC, VST_STATUS and VST_REGUSER are converted with ToString. A
					// null value stored under one of these keys makes that call throw, and the
					// catch records the error in OperationException before the procedure ever
					// runs.
					lSqlParameter.Value = pValues[ValidatorSysTd._KT_CODE].ToString();
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTDESC
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_VST_DESC";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = pValues[ValidatorSysTd._VST_DESC].ToString();
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTPRIORITY
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					lSqlParameter.ParameterName = "P_VST_PRIORITY";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_PRIORITY]);
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSECTOR
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					lSqlParameter.ParameterName = "P_VST_SECTOR";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_SECTOR]);
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSECTYPE
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					lSqlParameter.ParameterName = "P_VST_SECTYPE";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_SECTYPE]);
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTMOREINF
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_VST_MOREINF";
					lSqlParameter.Direction = ParameterDirection.Input;
					// VST_MOREINF is the only column Insert treats as optional. When its key is
					// absent, P_VST_MOREINF is sent as DBNull while every other input is still
					// read from pValues.
					if (pValues.ContainsKey(ValidatorSysTd._VST_MOREINF))
						lSqlParameter.Value = pValues[ValidatorSysTd._VST_MOREINF].ToString();
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSLOT
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
					lSqlParameter.ParameterName = "P_VST_SLOT";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_SLOT]);
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSTATUS
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Char;
					lSqlParameter.ParameterName = "P_VST_STATUS";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = pValues[ValidatorSysTd._VST_STATUS].ToString();
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTREGDATE
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.DateTime;
					lSqlParameter.ParameterName = "P_VST_REGDATE";
					lSqlParameter.Direction = ParameterDirection.Input;
					// The registration date is converted by Extensions.DBToDateTime and bound as
					// an Oracle DateTime. It is required here in the same way as the numeric and
					// text columns above.
					lSqlParameter.Value = Extensions.DBToDateTime(pValues[ValidatorSysTd._VST_REGDATE]);
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTREGUSER
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_VST_REGUSER";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = pValues[ValidatorSysTd._VST_REGUSER].ToString();
					lParameters.Add(lSqlParameter);

					// Every value has already been converted before the parameters are attached
					// and the procedure runs. A conversion failure in any earlier step therefore
					// stops the method before the database is called, and the catch captures it.
					lQuery.Parameters.AddRange(lParameters);
					lQuery.ExecuteNonQueryProc();
					
					// Any result code other than "0" counts as failure. For example, a code of "1"
					// or "-1" adds the message from index 2 and leaves ReturnObject unassigned,
					// while "0" copies the new id from index 3.
					if (lQuery.Parameters[1].Value.ToString() != "0")
						lOperationResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
					else
						lOperationResult.ReturnObject = lQuery.Parameters[3].Value;
				} 
				catch (Exception lException)
				{
					// An exception from building parameters, executing the procedure or reading
					// outputs lands here and is wrapped in a SerializableException. The method
					// then returns normally, so callers have to check OperationException as well
					// as the error messages.
					lOperationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(lException);
				}
			}

			// Four states can reach this return: ReturnObject holding the id, an added error
			// message, a stored OperationException, or the untouched result when IsValid was
			// false.
			return lOperationResult;
		}

		/// <summary>
		/// Updates a row in the VALIDATORSYS table.
		/// </summary>
		/// <param name="pValues">Column values.</param>
		/// <param name="pTransaction">An database transaction</param>
		/// <returns>Operation result.</returns>
		public static OperationResult Update(
			Transaction pTransaction, DataFieldCollection pValues)
		{
			// Builds its result the same way as Insert, but this method takes the transaction as
			// its first argument while Insert takes it last. Callers must match the order of each
			// signature.
			OperationResult lOperationResult = new OperationResult(ValidatorSysTd.TableName, "ValidatorSysDo");
			IDataParameter lSqlParameter;
			List<IDataParameter> lParameters = new List<IDataParameter>();

			SqlQuery lQuery = null;
			
			if (lOperationResult.IsValid)
			{
				try
				{
					// Runs UPD_VALIDATORSYS inside the caller's transaction. Its first three
					// parameters match Insert, so the result code stays at index 1 and the message
					// at index 2.
					lQuery = new SqlQuery(pTransaction, "UPD_VALIDATORSYS");
					
					// Parameter PROCVERSION
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_PROC_VERSION";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = "11001";
					lParameters.Add(lSqlParameter);
					
					// Parameter RESULT
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_RESULT";
					lSqlParameter.Direction = ParameterDirection.Output;
					lSqlParameter.Value = 0;
					lParameters.Add(lSqlParameter);
					
					// Parameter RESULTMSG
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					((OracleParameter)lSqlParameter).Size = 200;
					lSqlParameter.ParameterName = "P_RESULT_MSG";
					lSqlParameter.Direction = ParameterDirection.Output;
					lSqlParameter.Value = string.Empty;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTID
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					// Here P_VST_ID is a required input that identifies the row to update. Because
					// it sits at index 3, on success ReturnObject receives the id that was sent
					// rather than a value the procedure generates.
					lSqlParameter.ParameterName = "P_VST_ID";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_ID]);
					lParameters.Add(lSqlParameter);
					
					// Parameter ISSID
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_ISS_ID";
					lSqlParameter.Direction = ParameterDirection.Input;
					// From ISS_ID through VST_SLOT, each of the eight columns is optional: a
					// missing key sends DBNull. For example, pValues holding only VST_ID,
					// VST_STATUS, VST_REGDATE, VST_REGUSER and FL_UPDONLYSTATUS sends DBNull for
					// all eight optional inputs.
					if (pValues.ContainsKey(ValidatorSysTd._ISS_ID))
						lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._ISS_ID]);
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter KTCODE
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_KT_CODE";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._KT_CODE))
						lSqlParameter.Value = pValues[ValidatorSysTd._KT_CODE].ToString();
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTDESC
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_VST_DESC";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._VST_DESC))
						lSqlParameter.Value = pValues[ValidatorSysTd._VST_DESC].ToString();
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTPRIORITY
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_VST_PRIORITY";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._VST_PRIORITY))
						lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_PRIORITY]);
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSECTOR
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_VST_SECTOR";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._VST_SECTOR))
						lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_SECTOR]);
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSECTYPE
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_VST_SECTYPE";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._VST_SECTYPE))
						lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_SECTYPE]);
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTMOREINF
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_VST_MOREINF";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._VST_MOREINF))
						lSqlParameter.Value = pValues[ValidatorSysTd._VST_MOREINF].ToString();
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSLOT
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_VST_SLOT";
					lSqlParameter.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ValidatorSysTd._VST_SLOT))
						lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._VST_SLOT]);
					else
						lSqlParameter.Value = DBNull.Value;
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTSTATUS
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Char;
					lSqlParameter.ParameterName = "P_VST_STATUS";
					lSqlParameter.Direction = ParameterDirection.Input;
					// Status, registration date and registration user are read without
					// ContainsKey. Unlike the optional columns above, they must be present in
					// pValues for every update.
					lSqlParameter.Value = pValues[ValidatorSysTd._VST_STATUS].ToString();
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTREGDATE
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.DateTime;
					lSqlParameter.ParameterName = "P_VST_REGDATE";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = Extensions.DBToDateTime(pValues[ValidatorSysTd._VST_REGDATE]);
					lParameters.Add(lSqlParameter);
					
					// Parameter VSTREGUSER
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
					lSqlParameter.ParameterName = "P_VST_REGUSER";
					lSqlParameter.Direction = ParameterDirection.Input;
					lSqlParameter.Value = pValues[ValidatorSysTd._VST_REGUSER].ToString();
					lParameters.Add(lSqlParameter);
					
					// Parameter FLUPDONLYSTATUS
					lSqlParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lSqlParameter).OracleType = OracleType.Number;
					lSqlParameter.ParameterName = "P_FL_UPDONLYSTATUS";
					lSqlParameter.Direction = ParameterDirection.Input;
					// FL_UPDONLYSTATUS is required and converted to a number. This method does not
					// interpret it; it only forwards the value to the procedure as the last input.
					lSqlParameter.Value = Extensions.DBToDecimal(pValues[ValidatorSysTd._FL_UPDONLYSTATUS]);
					lParameters.Add(lSqlParameter);

					lQuery.Parameters.AddRange(lParameters);
					lQuery.ExecuteNonQueryProc();
					
					// Uses the same rule as Insert: anything other than "0" records the index 2
					// message as an error. Otherwise, index 3 hands back the input id.
					if (lQuery.Parameters[1].Value.ToString() != "0")
						lOperationResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
					else
						lOperationResult.ReturnObject = lQuery.Parameters[3].Value;
				} 
				catch (Exception lException)
				{
					// Exceptions, including one thrown by ToString on a null required value, are
					// captured here instead of propagating. What happens to the transaction is
					// left to the caller.
					lOperationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(lException);
				}
			}
			
			return lOperationResult;
		}
		
		/// <summary>
		/// Lists all rows
		/// </summary>
		/// <param name="pConnInfo">Database connection information.</param>		
		/// <param name="pFieldValues">Column values</param>
		/// <param name="pPage">Result page</param>
		/// <param name="pRowCount">Rows per page</param>
		/// <returns>Operation result.</returns>
		public static OperationResult List(
			ConnectionInfo pConnInfo,
			DataFieldCollection pFieldValues,
			int pPage, int pRowCount)
		{
			// The List methods use the parameterless OperationResult constructor and have no
			// IsValid check before the query.
			OperationResult lOperationResult = new OperationResult();
			List<IDataParameter> lSqlParams = new List<IDataParameter>();
			Data lDataTable = null;
			// CreateDatabase is called before the try block. An exception while creating the
			// database therefore reaches the caller directly instead of being stored in
			// OperationException.
			DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

			try 
			{
				// All three List overloads call WADM_SEL_VALIDATORSYS. After the result code and
				// message, its inputs are six filters in this order: P_VST_ID, P_ISS_ID,
				// P_VST_SECTYPE, P_KT_CODE, P_VST_DESC and P_VST_STATUS. The P_CUR cursor comes
				// last.
				SqlQuery lSqlQuery = new SqlQuery(lDataBase, "WADM_SEL_VALIDATORSYS");

				// @PROCVERSION
				IDataParameter lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_PROC_VERSION";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = "11001";
				lSqlParams.Add(lSqlParameter);
				
				// @RESULT
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_RESULT";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = 0;
				lSqlParams.Add(lSqlParameter);
				
				// @RESULTMSG
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lSqlParameter).Size = 1000;
				// The message buffer for the select procedure is 1000 characters, larger than the
				// 200 that Insert and Update allow.
				lSqlParameter.ParameterName = "P_RESULT_MSG";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = string.Empty;
				lSqlParams.Add(lSqlParameter);
				
				// VSTID (Primary Key)
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				// Every filter in this overload is optional. A present key is converted and sent,
				// while an absent one becomes DBNull. For example, pFieldValues holding only
				// ISS_ID sends that number and DBNull for the other five filters.
				lSqlParameter.ParameterName = "P_VST_ID";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_ID))
					lSqlParameter.Value = Extensions.DBToDecimal(pFieldValues[ValidatorSysTd._VST_ID]);
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// ISSID
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_ISS_ID";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._ISS_ID))
					lSqlParameter.Value = Extensions.DBToDecimal(pFieldValues[ValidatorSysTd._ISS_ID]);
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTSECTYPE
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_VST_SECTYPE";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_SECTYPE))
					lSqlParameter.Value = Extensions.DBToDecimal(pFieldValues[ValidatorSysTd._VST_SECTYPE]);
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// KTCODE
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_KT_CODE";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._KT_CODE))
					lSqlParameter.Value = pFieldValues[ValidatorSysTd._KT_CODE].ToString();
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTDESC
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_VST_DESC";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_DESC))
					lSqlParameter.Value = pFieldValues[ValidatorSysTd._VST_DESC].ToString();
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTSTATUS
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_VST_STATUS";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_STATUS))
					lSqlParameter.Value = pFieldValues[ValidatorSysTd._VST_STATUS].ToString();
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// CURSOR
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.Cursor;
				// P_CUR is the output cursor through which the rows come back. lDataTable is still
				// null when it is assigned here, so the parameter starts out empty.
				lSqlParameter.ParameterName = "P_CUR";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = lDataTable;
				lSqlParams.Add(lSqlParameter);
				
				lSqlQuery.Parameters.AddRange(lSqlParams);
				// The page number and rows per page go to ExecuteDataTableProc along with the
				// attached parameters. The data it returns replaces the null local.
				lDataTable = lSqlQuery.ExecuteDataTableProc(pPage, pRowCount);
	
				// ReturnObject is set before the result code is checked. A call that reports an
				// error can therefore still carry the returned data alongside its message.
				lOperationResult.ReturnObject = lDataTable;

				// Only a result code of exactly "1" is treated as an error here. Any other value,
				// including nonzero codes that Insert and Update would reject, leaves the result
				// without an error message.
				if (lSqlQuery.Parameters[1].Value.ToString() == "1")
					lOperationResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
			}
			catch (Exception lException)
			{
				// Execution failures and failures while reading the output parameters end here. If
				// the exception comes after the assignment above, ReturnObject already holds the
				// data.
				lOperationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(lException);
			}
			
			return lOperationResult;
		}

		/// <summary>
		/// Lists all rows.
		/// </summary>
		/// <param name="pConnInfo">Database connection information.</param>		
		/// <param name="pFieldValues">Column values</param>
		/// <returns>Operation result.</returns>
		public static OperationResult List(
			ConnectionInfo pConnInfo,
			DataFieldCollection pFieldValues)
		{

			// Uses the same procedure and filters as the paged overload but reads the result
			// without page or row-count arguments.
			OperationResult lOperationResult = new OperationResult();
			List<IDataParameter> lSqlParams = new List<IDataParameter>();
			DataTable lDataTable = null;
			// As in the paged overload, database creation sits outside the try block, so failures
			// at this step propagate to the caller.
			DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

			try 
			{
				SqlQuery lSqlQuery = new SqlQuery(lDataBase, "WADM_SEL_VALIDATORSYS");

				// @PROCVERSION
				IDataParameter lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_PROC_VERSION";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = "11001";
				lSqlParams.Add(lSqlParameter);
				
				// @RESULT
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_RESULT";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = 0;
				lSqlParams.Add(lSqlParameter);
				
				// @RESULTMSG
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lSqlParameter).Size = 1000;
				lSqlParameter.ParameterName = "P_RESULT_MSG";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = string.Empty;
				lSqlParams.Add(lSqlParameter);				
				
				// VSTID (Primary Key)
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_VST_ID";
				lSqlParameter.Direction = ParameterDirection.Input;
				// Filters behave as in the paged overload. A key present in pFieldValues is
				// converted and sent, and a missing one is sent as DBNull.
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_ID))
					lSqlParameter.Value = Extensions.DBToDecimal(pFieldValues[ValidatorSysTd._VST_ID]);
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// ISSID
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_ISS_ID";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._ISS_ID))
					lSqlParameter.Value = Extensions.DBToDecimal(pFieldValues[ValidatorSysTd._ISS_ID]);
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTSECTYPE
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_VST_SECTYPE";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_SECTYPE))
					lSqlParameter.Value = Extensions.DBToDecimal(pFieldValues[ValidatorSysTd._VST_SECTYPE]);
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// KTCODE
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_KT_CODE";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._KT_CODE))
					lSqlParameter.Value = pFieldValues[ValidatorSysTd._KT_CODE].ToString();
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTDESC
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_VST_DESC";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_DESC))
					lSqlParameter.Value = pFieldValues[ValidatorSysTd._VST_DESC].ToString();
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTSTATUS
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_VST_STATUS";
				lSqlParameter.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ValidatorSysTd._VST_STATUS))
					lSqlParameter.Value = pFieldValues[ValidatorSysTd._VST_STATUS].ToString();
				else
					lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// CURSOR
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.Cursor;
				lSqlParameter.ParameterName = "P_CUR";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = lDataTable;
				lSqlParams.Add(lSqlParameter);
				
				lSqlQuery.Parameters.AddRange(lSqlParams);
				// This is the ExecuteDataTableProc overload without page arguments, so no page
				// number or row count is passed to the query.
				lDataTable = lSqlQuery.ExecuteDataTableProc();

				lOperationResult.ReturnObject = lDataTable;

				// As in the paged overload, only the code "1" adds the index 2 message as an
				// error. ReturnObject has already been set by this point.
				if (lSqlQuery.Parameters[1].Value.ToString() == "1")
					lOperationResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
			}
			catch (Exception lException)
			{
				lOperationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(lException);
			}
			
			return lOperationResult;

		}
		
		/// <summary>
		/// Lists all rows.
		/// </summary>
		/// <param name="pConnInfo">Database connection information.</param>		
		/// <param name="pVST_ID">Primary key</param>
		/// <returns>Operation result.</returns>
		public static OperationResult List(
			ConnectionInfo pConnInfo, int pVST_ID)
		{

			// Looks up by primary key. Only P_VST_ID carries a value, and the other five filters
			// are always sent as DBNull.
			OperationResult lOperationResult = new OperationResult();
			List<IDataParameter> lSqlParams = new List<IDataParameter>();
			DataTable lDataTable = null;
			// Database creation is outside the try block here too, so a failure to create it is
			// thrown to the caller rather than recorded.
			DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

			try 
			{
				SqlQuery lSqlQuery = new SqlQuery(lDataBase, "WADM_SEL_VALIDATORSYS");

				// @PROCVERSION
				IDataParameter lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_PROC_VERSION";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = "11001";
				lSqlParams.Add(lSqlParameter);
				
				// @RESULT
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_RESULT";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = 0;
				lSqlParams.Add(lSqlParameter);
				
				// @RESULTMSG
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lSqlParameter).Size = 1000;
				lSqlParameter.ParameterName = "P_RESULT_MSG";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = string.Empty;
				lSqlParams.Add(lSqlParameter);
				
				// VSTID (Primary Key)
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_VST_ID";
				lSqlParameter.Direction = ParameterDirection.Input;
				// The int key is bound directly, without Extensions.DBToDecimal. For example,
				// List(conn, 42) sends P_VST_ID 42 and DBNull for every other filter.
				lSqlParameter.Value = pVST_ID;					
				lSqlParams.Add(lSqlParameter);
				
				// ISSID
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_ISS_ID";
				lSqlParameter.Direction = ParameterDirection.Input;
				// The remaining filters are fixed to DBNull. The procedure therefore receives no
				// value for ISS_ID, VST_SECTYPE, KT_CODE, VST_DESC or VST_STATUS in this overload.
				lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTSECTYPE
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.UInt32;
				lSqlParameter.ParameterName = "P_VST_SECTYPE";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// KTCODE
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_KT_CODE";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTDESC
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_VST_DESC";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// VSTSTATUS
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.VarChar;
				lSqlParameter.ParameterName = "P_VST_STATUS";
				lSqlParameter.Direction = ParameterDirection.Input;
				lSqlParameter.Value = DBNull.Value;					
				lSqlParams.Add(lSqlParameter);
				
				// CURSOR
				lSqlParameter = lSqlQuery.DataBase.CreateParameter();
				((OracleParameter)lSqlParameter).OracleType = OracleType.Cursor;
				lSqlParameter.ParameterName = "P_CUR";
				lSqlParameter.Direction = ParameterDirection.Output;
				lSqlParameter.Value = lDataTable;
				lSqlParams.Add(lSqlParameter);
				
				lSqlQuery.Parameters.AddRange(lSqlParams);
				// Runs the procedure without paging. ReturnObject receives the resulting table
				// even when the check below finds an error code.
				lDataTable = lSqlQuery.ExecuteDataTableProc();

				lOperationResult.ReturnObject = lDataTable;

				// Only the code "1" is recorded as an error, using the message at index 2. Any
				// other code returns the table without an error message.
				if (lSqlQuery.Parameters[1].Value.ToString() == "1")
					lOperationResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
			}
			catch (Exception lException)
			{
				// Exceptions from execution or from reading the output parameters are wrapped
				// here, so the method returns normally with OperationException set.
				lOperationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(lException);
			}
			
			return lOperationResult;

		}
	}
}
