/*
 * Runs Oracle stored procedures that insert, update and query rows of the ValidatorDisplaysMT
 * table, and returns an OperationResult instead of throwing for failures inside each try block.
 * Each method builds an ordered list of OracleParameter objects, adds the list to a SqlQuery in
 * one step, runs the procedure, and then reads output parameters back by position: index 1 holds
 * the result code and index 2 the message, and Insert and Update also read index 3, the display
 * code. Insert and Update run on a Transaction the caller supplies. The three List overloads open
 * their own database from a ConnectionInfo and call one select procedure with one parameter
 * layout, differing only in paging and in how the filters are filled. No method commits, rolls
 * back or keeps state between calls.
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
	/// The Structure holding ValidatorDisplaysMT  
	/// </summary>
	[Serializable]
	public static class ValidatorDisplaysMTDo
	{
		/// <summary>
		/// To insert a new record 
		/// </summary>
		public static OperationResult Insert( DataFieldCollection pValues, Transaction pTransaction )
		{
			// Ends up holding one of three things: an error message, a captured exception or the
			// new display code. Callers must inspect it, because failures are not thrown.
			OperationResult lResult = new OperationResult( ValidatorDisplaysMTTd.TableName, "ValidatorDisplaysMTDo" );
			IDataParameter lParameter;
			// Parameters are collected here first and attached to the query in a single AddRange
			// call once all of them are built.
			List< IDataParameter > lsqlParameters = new List< IDataParameter >();
			SqlQuery lQuery = null;

			// The procedure runs only when the freshly built result reports itself valid;
			// otherwise the result is returned without any database call.
			if ( lResult.IsValid )
			{
				try
				{
					// Binds the insert procedure to the caller's transaction, so the new row lives
					// or dies with that transaction. This method never commits it.
					lQuery = new SqlQuery( pTransaction, "INS_VALIDATORDISPLAYSMT" );

					// The add order is fixed, and both the procedure call and the positional reads
					// after execution depend on it: version at 0, result code at 1, message at 2,
					// display code at 3. Adding a parameter before index 4 would shift those
					// reads.
					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_PROC_VERSION";
					lParameter.Direction = ParameterDirection.Input;
					// Sent as a string constant although typed UInt32; every method in this class
					// sends this same value first.
					lParameter.Value = "11001";
					lsqlParameters.Add( lParameter );


					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_RESULT";
					lParameter.Direction = ParameterDirection.Output;
					// Output placeholder; the procedure overwrites the initial 0, and a returned
					// "0" is what signals success below.
					lParameter.Value = 0;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar; ;
					( ( OracleParameter ) lParameter ).Size = 200;
					// Size bounds the message text the procedure can hand back through this
					// output. Update also uses 200, and the List overloads use 1000.
					lParameter.ParameterName = "P_RESULT_MSG";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = string.Empty;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
					// Output, not input: the procedure produces the code of the new row and
					// returns it here, and on success it becomes the ReturnObject.
					lParameter.ParameterName = "P_VDM_CODE";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = 0;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar; ;
					lParameter.ParameterName = "P_VDM_DESC";
					lParameter.Direction = ParameterDirection.Input;
					// Description, status, registration date, registration user and VLS_ID are
					// read without a ContainsKey check, so the caller must supply them. Any
					// failure while reading them is caught below and stored in the result.
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_DESC ].ToString();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VDM_LEDSETTINGS";
					lParameter.Direction = ParameterDirection.Input;
					// Optional field: when the key is absent the procedure receives DBNull rather
					// than 0. LED settings, options, type and IMGMT_ID all follow this pattern.
					if (pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_LEDSETTINGS))
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_LEDSETTINGS ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VDM_OPTIONS";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_OPTIONS) ) 
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_OPTIONS ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Char;
					lParameter.ParameterName = "P_VDM_STATUS";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_STATUS ].ToString();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.DateTime;
					lParameter.ParameterName = "P_VDM_REGDATE";
					lParameter.Direction = ParameterDirection.Input;
					// Converted with DBToDateTime so that it binds to the DateTime-typed
					// parameter.
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_REGDATE ].DBToDateTime();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;   
					lParameter.ParameterName = "P_VDM_REGUSER";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_REGUSER ].ToString();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VLS_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VLS_ID ].DBToDecimal();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VDM_TYPE";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_TYPE) ) 
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_TYPE ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_IMGMT_ID";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._IMGMT_ID) )
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._IMGMT_ID ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					// Attaching the whole list at once keeps the add order that the indexed reads
					// below rely on.
					lQuery.Parameters.AddRange( lsqlParameters );
					// Runs the procedure without a result set; the output values are read from the
					// parameters afterwards.
					lQuery.ExecuteNonQueryProc();

					// Any result code other than the string "0" counts as failure, and the
					// procedure's message becomes the error. For example, a code of 1 yields an
					// error result with no ReturnObject. On "0", the generated code at index 3 is
					// returned.
					if ( lQuery.Parameters[ 1 ].Value.ToString() != "0" )
						lResult.AddErrorMessage( lQuery.Parameters[ 2 ].Value.ToString() );
					else
						lResult.ReturnObject = lQuery.Parameters[ 3 ].Value;

				}
				catch ( Exception ex )
				{
					// Exceptions from building parameters, reading pValues or executing the
					// procedure are wrapped in a SerializableException on the result, so the
					// caller receives them as data.
					lResult.OperationException = new SerializableException( ex );
				}
			}
			return lResult;
		}  

		/// <summary>
		/// To add Update Parameters  
		/// </summary>
		public static OperationResult Update( Transaction pTransaction, DataFieldCollection pValues )
		{
			// Uses the same result setup and IsValid gate as Insert.
			OperationResult lResult = new OperationResult( ValidatorDisplaysMTTd.TableName, "ValidatorDisplaysMTDo" );
			IDataParameter lParameter;
			List< IDataParameter > lsqlParameters = new List< IDataParameter >();
			SqlQuery lQuery = null;

			if ( lResult.IsValid )
			{
				try
				{
					// Runs on the caller's transaction like Insert, and leaves commit or rollback
					// to the caller.
					lQuery = new SqlQuery( pTransaction, "UPD_VALIDATORDISPLAYSMT" );
								
					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_PROC_VERSION";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = "11001";
					lsqlParameters.Add( lParameter );


					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_RESULT";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = 0;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar; ;
					( ( OracleParameter ) lParameter ).Size = 200;
					lParameter.ParameterName = "P_RESULT_MSG";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = string.Empty;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
					// Here the display code is an input that identifies the row to change, and it
					// is required. It still sits at index 3, so the ReturnObject read after
					// execution gives back the code that was sent in.
					lParameter.ParameterName = "P_VDM_CODE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ValidatorDisplaysMTTd._VDM_CODE].DBToDecimal();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar; ;
					lParameter.ParameterName = "P_VDM_DESC";
					lParameter.Direction = ParameterDirection.Input;
					// Unlike Insert, the description is optional here, and so is VLS_ID below.
					// Absent keys send DBNull, so how the procedure handles nulls decides what
					// happens to those columns.
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_DESC) ) 
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_DESC ].ToString();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VDM_LEDSETTINGS";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_LEDSETTINGS) ) 
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_LEDSETTINGS ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VDM_OPTIONS";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_OPTIONS) )
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_OPTIONS ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Char;
					lParameter.ParameterName = "P_VDM_STATUS";
					lParameter.Direction = ParameterDirection.Input;
					// Status, registration date and registration user remain required, as in
					// Insert.
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_STATUS ].ToString();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.DateTime;
					lParameter.ParameterName = "P_VDM_REGDATE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_REGDATE ].DBToDateTime();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;   
					lParameter.ParameterName = "P_VDM_REGUSER";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_REGUSER ].ToString();
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VLS_ID";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VLS_ID) ) 
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VLS_ID ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_VDM_TYPE";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._VDM_TYPE) ) 
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._VDM_TYPE ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					lParameter.ParameterName = "P_IMGMT_ID";
					lParameter.Direction = ParameterDirection.Input;
					if ( pValues.ContainsKey(ValidatorDisplaysMTTd._IMGMT_ID) )
						lParameter.Value = pValues[ ValidatorDisplaysMTTd._IMGMT_ID ].DBToDecimal();
					else lParameter.Value = DBNull.Value;
					lsqlParameters.Add( lParameter );

					lParameter = lQuery.DataBase.CreateParameter();
					( ( OracleParameter ) lParameter ).OracleType = OracleType.Number;
					// Read with no ContainsKey check, so every update call must provide this flag.
					// It is the only parameter Update adds beyond the insert layout, and it is
					// appended last so the indexed outputs stay where they are.
					lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pValues[ValidatorDisplaysMTTd._FL_UPDONLYSTATUS].DBToDecimal();
					lsqlParameters.Add( lParameter );

					lQuery.Parameters.AddRange( lsqlParameters );
					lQuery.ExecuteNonQueryProc();

					// Same success test as Insert: any code but "0" is an error carrying the
					// procedure's message.
					if ( lQuery.Parameters[ 1 ].Value.ToString() != "0" )
						lResult.AddErrorMessage( lQuery.Parameters[ 2 ].Value.ToString() );
					else
						lResult.ReturnObject = lQuery.Parameters[ 3 ].Value;
				}
				catch ( Exception ex )
				{
					lResult.OperationException = new SerializableException( ex );
				}
			}
			return lResult;
		}  

		/// <summary>
		/// To List based on Criteria and fieldValues
		/// </summary>
		public static OperationResult List( ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount )
		{
			// Created without a table name, unlike Insert and Update, and never checked for
			// validity before the query runs.
			OperationResult lResult = new OperationResult();
			List< IDataParameter > lsqlParameters = new List< IDataParameter >();
			Data lResultData = null;
			// The database is created before the try block, so an exception from CreateDatabase
			// propagates to the caller instead of landing in the result.
			DataBase lDb = Instance.CreateDatabase( pConnInfo );
			try
			{
				// All three List overloads call this same procedure with the same parameter order.
				// They differ only in how the filters are filled and in whether paging is applied.
				SqlQuery lQuery = new SqlQuery( lDb, "WADM_SEL_VALIDATORDISPLAYSMT" );
				//input parameters

				IDataParameter lParameter = lQuery.DataBase.CreateParameter();
				( (OracleParameter) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_PROC_VERSION";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = "11001";
				lsqlParameters.Add( lParameter );


				//Out parameter
				lParameter = lQuery.DataBase.CreateParameter();
				( (OracleParameter) lParameter ).OracleType = OracleType.UInt32;
				// Typed UInt32 here, whereas Insert and Update type the result code as Number; the
				// check below compares only its string form.
				lParameter.ParameterName = "P_RESULT";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = 0;
				lsqlParameters.Add( lParameter );

				//Out parameter
				lParameter = lQuery.DataBase.CreateParameter();
				( (OracleParameter) lParameter ).OracleType = OracleType.VarChar; ;
				( (OracleParameter) lParameter ).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = string.Empty;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_VDM_CODE";
				lParameter.Direction = ParameterDirection.Input;
				// Each filter sends DBNull when its key is missing from pFieldValues. An empty
				// collection therefore passes nulls for code, description, VLS_ID, IMGMT_ID and
				// status alike.
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VDM_CODE ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VDM_CODE ].DBToDecimal();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_VDM_DESC";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VDM_DESC ) )
					 lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VDM_DESC ].ToString();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter) lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_VLS_ID";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VLS_ID ) )
					lParameter.Value = pFieldValues[ValidatorDisplaysMTTd._VLS_ID].DBToDecimal();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_IMGMT_ID";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._IMGMT_ID ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._IMGMT_ID ].DBToDecimal();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;
				// Status is bound as VarChar in the List overloads but as Char in Insert and
				// Update.
				lParameter.ParameterName = "P_VDM_STATUS";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VDM_STATUS ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VDM_STATUS ].ToString();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				//cursor
				lParameter = lQuery.DataBase.CreateParameter();
				( (OracleParameter) lParameter ).OracleType = OracleType.Cursor;
				// The cursor output carries the selected rows; lResultData is still null at this
				// point, so the parameter starts with no value.
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = lResultData;
				lsqlParameters.Add( lParameter );


				lQuery.Parameters.AddRange( lsqlParameters );

				// pPage and pRowCount are handed to ExecuteDataTableProc. The data it returns is
				// stored as the ReturnObject even if the procedure then reports an error.
				lResultData = lQuery.ExecuteDataTableProc( pPage,pRowCount );
				lResult.ReturnObject = lResultData;

				// Only a result code of exactly "1" produces an error message; any other nonzero
				// code leaves the result without one. The ReturnObject set above stays in place
				// either way.
				if ( lQuery.Parameters[ 1 ].Value.ToString() == "1" )
					lResult.AddErrorMessage( lQuery.Parameters[ 2 ].Value.ToString() );
			}
			catch ( Exception ex )
			{
				// Exceptions from parameter building or execution are captured into the result. If
				// execution itself threw, this method never sets a ReturnObject.
				lResult.OperationException = new SerializableException( ex );
			}
			return lResult;
		}  

		/// <summary>
		/// To List based on Criteria and fieldValues
		/// </summary>
		public static OperationResult List( ConnectionInfo pConnInfo,DataFieldCollection pFieldValues )
		{
			// Unpaged form of the filtered list: same procedure, parameters and error handling as
			// the paged overload, but ExecuteDataTableProc is called without page arguments.
			OperationResult lResult = new OperationResult();
			List< IDataParameter > lsqlParameters = new List< IDataParameter >();
			// As in the paged overload, database creation sits outside the try, so its failures
			// are thrown to the caller.
			DataBase lDb = Instance.CreateDatabase( pConnInfo );
			
			try
			{
				SqlQuery lQuery = new SqlQuery( lDb, "WADM_SEL_VALIDATORDISPLAYSMT" );

				//input parameters
				IDataParameter lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_PROC_VERSION";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = "11001";
				lsqlParameters.Add( lParameter );


				//Out parameter
				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_RESULT";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = 0;
				lsqlParameters.Add( lParameter );

				//Out parameter
				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar; ;
				( ( OracleParameter ) lParameter ).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = string.Empty;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_VDM_CODE";
				lParameter.Direction = ParameterDirection.Input;
				// Filters follow the same rule as the paged overload: a missing key sends DBNull.
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VDM_CODE ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VDM_CODE ].DBToDecimal();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_VDM_DESC";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VDM_DESC ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VDM_DESC ].ToString();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_VLS_ID";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VLS_ID ) ) 
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VLS_ID ].DBToDecimal();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_IMGMT_ID";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._IMGMT_ID ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._IMGMT_ID ].DBToDecimal();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_VDM_STATUS";
				lParameter.Direction = ParameterDirection.Input;
				if ( pFieldValues.ContainsKey( ValidatorDisplaysMTTd._VDM_STATUS ) )
					lParameter.Value = pFieldValues[ ValidatorDisplaysMTTd._VDM_STATUS ].ToString();
				else lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				//cursor
				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.Cursor;
				// The cursor output is given no initial value; the rows come back through
				// ExecuteDataTableProc rather than through this parameter.
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				lsqlParameters.Add( lParameter );

				lQuery.Parameters.AddRange( lsqlParameters );
				// The returned table becomes the ReturnObject before the result code is checked,
				// so an error result can still carry data.
				lResult.ReturnObject = lQuery.ExecuteDataTableProc();

				// Same rule as the paged overload: only the code "1" is reported as an error.
				if ( lQuery.Parameters[ 1 ].Value.ToString() == "1" )
					lResult.AddErrorMessage( lQuery.Parameters[ 2 ].Value.ToString() );
			}
			catch ( Exception ex )
			{
				lResult.OperationException = new SerializableException( ex );
			}
			return lResult;
		}  

		/// <summary>
		/// To List based on Criteria and fieldValues
		/// </summary>
		public static OperationResult List( ConnectionInfo pConnInfo, int pVDM_CODE )
		{
			// Looks up rows by a single display code. It calls the same select procedure with the
			// code bound directly and every other filter set to DBNull.
			OperationResult lResult = new OperationResult();
			List< IDataParameter > lsqlParameters = new List< IDataParameter >();
			System.Data.DataTable lResultdt = null;
			// Created outside the try, so a failure here is thrown to the caller rather than
			// recorded in the result.
			DataBase lDb = Instance.CreateDatabase( pConnInfo );
			try
			{
				SqlQuery lQuery = new SqlQuery( lDb, "WADM_SEL_VALIDATORDISPLAYSMT" );

				//input parameters
				IDataParameter lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_PROC_VERSION";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = "11001";
				lsqlParameters.Add( lParameter );


				//Out parameter
				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_RESULT";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = 0;
				lsqlParameters.Add( lParameter );

				//Out parameter
				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar; ;
				( ( OracleParameter ) lParameter ).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = string.Empty;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_VDM_CODE";
				lParameter.Direction = ParameterDirection.Input;
				// The int is passed straight into a UInt32 parameter with no presence check; a
				// code of 0 is sent as 0, not as null.
				lParameter.Value = pVDM_CODE;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;
				// Description, VLS_ID, IMGMT_ID and status are DBNull in every call, so the code
				// is the only filter this overload sends.
				lParameter.ParameterName = "P_VDM_DESC";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_VLS_ID";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_IMGMT_ID";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_VDM_STATUS";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = DBNull.Value;
				lsqlParameters.Add( lParameter );

				//cursor
				lParameter = lQuery.DataBase.CreateParameter();
				( ( OracleParameter ) lParameter ).OracleType = OracleType.Cursor;
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				// The cursor output starts with a null value; the rows are read back through
				// ExecuteDataTableProc.
				lParameter.Value = lResultdt;
				lsqlParameters.Add( lParameter );

				lQuery.Parameters.AddRange( lsqlParameters );
				// No check is made on how many rows came back. A code that matches nothing still
				// yields a result without errors unless the procedure sets code "1".
				lResult.ReturnObject = lQuery.ExecuteDataTableProc();

				// As in the other overloads, any result code other than "1" leaves the result free
				// of error messages.
				if ( lQuery.Parameters[ 1 ].Value.ToString() == "1" )
					lResult.AddErrorMessage( lQuery.Parameters[ 2 ].Value.ToString() );
			}
			catch ( Exception ex )
			{
				lResult.OperationException = new SerializableException( ex );
			}
			return lResult;
		}  
	}
}
