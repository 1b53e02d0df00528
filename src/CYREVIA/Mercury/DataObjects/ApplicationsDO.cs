/*
 * Inserts, updates and queries rows of the APPLICATIONS table by calling Oracle stored procedures,
 * with the values supplied in a DataFieldCollection keyed by ApplicationTd column constants.
 * Insert and update first run a private validator. Only if that leaves the result valid do they
 * build an ordered list of Oracle parameters and run INS_APPLICATIONS or UPD_APPLICATIONS inside
 * the caller's Transaction. The two query overloads create their own database from a
 * ConnectionInfo and call WADM_SEL_APPLICATIONS, which returns rows through an output cursor. Each
 * public method reports through a fresh OperationResult: failures reported by a procedure become
 * error messages read back from the P_RESULT and P_RESULT_MSG outputs, and exceptions caught
 * inside the try are stored in OperationException instead of propagating.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;


namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Static class with no fields, so nothing carries over from one call to the next. Each public
	/// method builds its own OperationResult, parameter list and SqlQuery, and the private
	/// validators write only into the OperationResult they are given.
	/// </summary>
	public static class ApplicationsDo
	{
		/// <summary>
		/// Two-stage check used by InsApplications. ValidateConversion examines the whole
		/// collection first. Only if pResult is still valid afterwards are the required keys
		/// checked, so a conversion problem hides any missing-field messages until the conversion
		/// is corrected. InsApplications reads pResult.IsValid afterwards to decide whether to
		/// touch the database at all.
		/// </summary>
		private static void ValidateInsApplications(DataFieldCollection pValues, OperationResult pResult)
		{
			// Writes into the same pResult that the required-field checks and the caller use. Its
			// verdict gates everything that follows, so it must stay ahead of the ValidateRequired
			// calls.
			GenericDataObject.ValidateConversion(pValues, pResult);
			if (pResult.IsValid)
			{
				// These calls run one after another without checking IsValid in between, so every
				// listed key is checked even after an earlier one has failed. Keys not listed
				// here, such as the _ORIG ids, _MA_ID or the BU settings, may be left out and then
				// fall back to DBNull or an empty string when parameters are built.
				GenericDataObject.ValidateRequired(ApplicationTd._ISS_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_DESCSHORT, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_DESCLONG, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_PRIORITY, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._AF_ID, pValues, pResult);
				// Status is demanded on insert but is absent from ValidateUpdApplications, so the
				// two operations differ on this key.
				GenericDataObject.ValidateRequired(ApplicationTd._APP_STATUS, pValues, pResult);
				// Requiring the registration date and user means that, on the insert path that
				// passes validation, P_APP_REGDATE and P_APP_REGUSER are built from the
				// collection's entries rather than from the DBNull or String.Empty fallbacks.
				GenericDataObject.ValidateRequired(ApplicationTd._APP_REGDATE, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_REGUSER, pValues, pResult);
			}
		}

		/// <summary>
		/// Same two-stage pattern as the insert validator, used by UpdApplications. The required
		/// set is the insert set without _APP_STATUS, so an update collection that has no status
		/// key passes validation. It then sends P_APP_STATUS as an empty string.
		/// </summary>
		private static void ValidateUpdApplications(DataFieldCollection pValues, OperationResult pResult)
		{
			// Conversion is checked before any required key, as on insert, so a conversion failure
			// alone decides the outcome of validation.
			GenericDataObject.ValidateConversion(pValues, pResult);
			if (pResult.IsValid)
			{
				// ISS_ID and APP_ID are required on every update, as on insert. The calls run in
				// sequence regardless of earlier failures, and their order affects only the order
				// in which problems are recorded in pResult.
				GenericDataObject.ValidateRequired(ApplicationTd._ISS_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_REGDATE, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_REGUSER, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_DESCSHORT, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_DESCLONG, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._APP_PRIORITY, pValues, pResult);
				GenericDataObject.ValidateRequired(ApplicationTd._AF_ID, pValues, pResult);
			}
		}
	  

		/// <summary>
		/// Insere um registro na tabela APPLICATIONS
		/// </summary>
		public static OperationResult InsApplications(Transaction pTransaction, DataFieldCollection pFieldValues)
		{
			// Created before the try and returned at the end, so every path that reaches the
			// return gives the caller this same object. That object carries validation messages, a
			// procedure error, the success message or a wrapped exception.
			OperationResult lOperationResult = new OperationResult();
			// Parameters are collected here in the exact order they are created and handed to the
			// query in one step after the last one. The positions in this list are the positions
			// later read back from lqQuery.Parameters.
			List<IDataParameter> lParameters = new List<IDataParameter>();
			// lResult and lResultMessage only supply the initial Value of the two output
			// parameters. The procedure call cannot write back into these locals, so the outcome
			// is read afterwards from lqQuery.Parameters and not from these variables.
			Int32 lResult;
			String lResultMessage;
			Int32 lProcVersion;

			lResult = 0;
			lResultMessage = String.Empty;
			// Sent as P_PROC_VERSION. The insert sends 11001 as an Int32, the update sends 11002,
			// and both query overloads send the string "11001".
			lProcVersion = 11001;
			
			// Validation sits inside the try, so an exception raised by the validators is captured
			// in OperationException just like one raised by the database call.
			try
			{
				ValidateInsApplications(pFieldValues, lOperationResult);
				// When validation fails, the method returns the result holding the validation
				// messages without creating a SqlQuery or contacting the database.
				if (lOperationResult.IsValid)
				{
					// The query is bound to the caller's Transaction. Nothing in this method
					// commits or rolls back, so a successful INS_APPLICATIONS stays part of that
					// transaction until whoever owns pTransaction ends it. A reported failure
					// likewise leaves that decision to the owner.
					SqlQuery lqQuery = new SqlQuery(pTransaction, "INS_APPLICATIONS");

					// Order is significant: after execution the code reads Parameters[1] as the
					// result code and Parameters[2] as the message, purely by position.
					// P_PROC_VERSION, P_RESULT and P_RESULT_MSG must therefore stay the first
					// three entries added; inserting a new parameter ahead of them would make the
					// check read the wrong values.
					IDataParameter lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_PROC_VERSION";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = lProcVersion;
					lParameters.Add(lParameter);
					
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.Int32;						
					// Output code from INS_APPLICATIONS, read back through Parameters[1]. Zero is
					// taken as success and any other value as failure by the check after
					// execution.
					lParameter.ParameterName = "P_RESULT";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = lResult;
					lParameters.Add(lParameter);
						
					// Output string parameters need a Size so the driver can allocate a buffer for
					// the returned text. 1000 is the largest message length this slot is sized
					// for.
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					((OracleParameter)lParameter).Size = 1000;
					lParameter.ParameterName = "P_RESULT_MSG";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = lResultMessage;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_ISS_ID";
					lParameter.Direction = ParameterDirection.Input;
					// Numeric fields all follow this pattern. A present key is converted with
					// DBToDecimal, and an absent key is sent as DBNull.Value. The (object) cast
					// gives both branches of the conditional a common type. For example, a
					// collection holding _ISS_ID but not _ISS_ID_ORIG sends a converted P_ISS_ID
					// and a null P_ISS_ID_ORIG.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._ISS_ID) ? pFieldValues[ApplicationTd._ISS_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_ID) ? pFieldValues[ApplicationTd._APP_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_ISS_ID_ORIG";
					lParameter.Direction = ParameterDirection.Input;
					// The _ORIG pair is sent only by the insert call and is not required by
					// ValidateInsApplications, so it reaches the procedure as DBNull whenever the
					// caller leaves it out.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._ISS_ID_ORIG) ? pFieldValues[ApplicationTd._ISS_ID_ORIG].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_ID_ORIG";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_ID_ORIG) ? pFieldValues[ApplicationTd._APP_ID_ORIG].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SF_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SF_ID) ? pFieldValues[ApplicationTd._SF_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_MA_ID";
					lParameter.Direction = ParameterDirection.Input;
					// _MA_ID is another field that only the insert passes. UpdApplications has no
					// P_MA_ID parameter, so a value for it in an update collection is simply not
					// sent.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._MA_ID) ? pFieldValues[ApplicationTd._MA_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_AF_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._AF_ID) ? pFieldValues[ApplicationTd._AF_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_VDM_CODE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._VDM_CODE) ? pFieldValues[ApplicationTd._VDM_CODE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_KT_CODE";
					lParameter.Direction = ParameterDirection.Input;
					// Text fields differ from numeric ones. A present key is passed as the entry's
					// ToString() with no conversion, and an absent key becomes String.Empty rather
					// than DBNull. So a collection without _KT_CODE sends "" for P_KT_CODE, while
					// one without _VDM_CODE sends DBNull for P_VDM_CODE.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._KT_CODE) ? pFieldValues[ApplicationTd._KT_CODE].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KID";
					lParameter.Direction = ParameterDirection.Input;
					// _APP_KID and _APP_KIDBU are numeric like most fields, are sent only on
					// insert, and are not required, so both fall back to DBNull when absent.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KID) ? pFieldValues[ApplicationTd._APP_KID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KIDBU";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KIDBU) ? pFieldValues[ApplicationTd._APP_KIDBU].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_STRING";
					lParameter.Direction = ParameterDirection.Input;
					// Free-text value sent only on insert; it uses the same
					// ToString()/String.Empty rule as the other VarChar parameters.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_STRING) ? pFieldValues[ApplicationTd._APP_STRING].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_DESCSHORT";
					lParameter.Direction = ParameterDirection.Input;
					// The short and long descriptions are both required by each validator. They
					// are still built with the String.Empty fallback, the same as optional text
					// fields.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DESCSHORT) ? pFieldValues[ApplicationTd._APP_DESCSHORT].ToString() : String.Empty;;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_DESCLONG";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DESCLONG) ? pFieldValues[ApplicationTd._APP_DESCLONG].ToString() : String.Empty;;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_PRIORITY";
					lParameter.Direction = ParameterDirection.Input;
					// Priority is required by both validators and is converted with DBToDecimal
					// like the optional numeric fields.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_PRIORITY) ? pFieldValues[ApplicationTd._APP_PRIORITY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_MAXVALUE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_MAXVALUE) ? pFieldValues[ApplicationTd._APP_MAXVALUE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_LIMVALUE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_LIMVALUE) ? pFieldValues[ApplicationTd._APP_LIMVALUE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_PBTIME1";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_PBTIME1) ? pFieldValues[ApplicationTd._APP_PBTIME1].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_PBTIME2";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_PBTIME2) ? pFieldValues[ApplicationTd._APP_PBTIME2].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_TRANSFERTIME";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_TRANSFERTIME) ? pFieldValues[ApplicationTd._APP_TRANSFERTIME].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_TRANSFERQTY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_TRANSFERQTY) ? pFieldValues[ApplicationTd._APP_TRANSFERQTY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXTUSEVALUE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXTUSEVALUE) ? pFieldValues[ApplicationTd._APP_EXTUSEVALUE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_INVALIDPERIOD";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_INVALIDPERIOD) ? pFieldValues[ApplicationTd._APP_INVALIDPERIOD].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_ALGID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_ALGID) ? pFieldValues[ApplicationTd._APP_ALGID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_FAREGRACEPERIOD";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_FAREGRACEPERIOD) ? pFieldValues[ApplicationTd._APP_FAREGRACEPERIOD].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// _APP_UPDATEABLE is optional on insert and sent as a number. The update also
					// sends it, but near the end of its parameter list rather than at this
					// position.
					lParameter.ParameterName = "P_APP_UPDATEABLE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_UPDATEABLE) ? pFieldValues[ApplicationTd._APP_UPDATEABLE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_CHECKVALDATE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_CHECKVALDATE) ? pFieldValues[ApplicationTd._APP_CHECKVALDATE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPDATEEXTENSION";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPDATEEXTENSION) ? pFieldValues[ApplicationTd._APP_EXPDATEEXTENSION].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_DISPDIVFCT";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DISPDIVFCT) ? pFieldValues[ApplicationTd._APP_DISPDIVFCT].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_FARERULE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_FARERULE) ? pFieldValues[ApplicationTd._APP_FARERULE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.Char;
					// Status is the only text value bound as OracleType.Char rather than VarChar.
					// It uses the same ToString()/String.Empty handling, and the insert validator
					// requires the key.
					lParameter.ParameterName = "P_APP_STATUS";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_STATUS) ? pFieldValues[ApplicationTd._APP_STATUS].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.DateTime;
					lParameter.ParameterName = "P_APP_REGDATE";
					lParameter.Direction = ParameterDirection.Input;
					// Date values use DBToDateTime with OracleType.DateTime. In this call only
					// P_APP_REGDATE and P_APP_EXPDATEBASE are sent this way; every other non-text
					// field goes through DBToDecimal.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_REGDATE) ? pFieldValues[ApplicationTd._APP_REGDATE].DBToDateTime() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_REGUSER";
					lParameter.Direction = ParameterDirection.Input;
					// The registering user is sent as text and is required by both validators, so
					// it is present whenever validation has passed.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_REGUSER) ? pFieldValues[ApplicationTd._APP_REGUSER].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_DISPID2";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DISPID2) ? pFieldValues[ApplicationTd._APP_DISPID2].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_DISPID2VALSTART";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DISPID2VALSTART) ? pFieldValues[ApplicationTd._APP_DISPID2VALSTART].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_ITGDISPLAY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_ITGDISPLAY) ? pFieldValues[ApplicationTd._APP_ITGDISPLAY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// Key bitmask and key level values come in an A pair and a B pair. All four
					// are optional numbers here and are also sent by the update.
					lParameter.ParameterName = "P_APP_KEYBITMASKA";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYBITMASKA) ? pFieldValues[ApplicationTd._APP_KEYBITMASKA].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYLEVELA";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYLEVELA) ? pFieldValues[ApplicationTd._APP_KEYLEVELA].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYBITMASKB";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYBITMASKB) ? pFieldValues[ApplicationTd._APP_KEYBITMASKB].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYLEVELB";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYLEVELB) ? pFieldValues[ApplicationTd._APP_KEYLEVELB].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_SECTYPE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_SECTYPE) ? pFieldValues[ApplicationTd._APP_SECTYPE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_COUNTERSAMTYPE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_COUNTERSAMTYPE) ? pFieldValues[ApplicationTd._APP_COUNTERSAMTYPE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// _SAG_ID is optional and numeric; the update sends it as well, directly after
					// the key level pair.
					lParameter.ParameterName = "P_SAG_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SAG_ID) ? pFieldValues[ApplicationTd._SAG_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_GLOEXPDATE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_GLOEXPDATE) ? pFieldValues[ApplicationTd._APP_GLOEXPDATE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_VALQTYDAY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_VALQTYDAY) ? pFieldValues[ApplicationTd._APP_VALQTYDAY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_NEGATIVEVALUELIMIT";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_NEGATIVEVALUELIMIT) ? pFieldValues[ApplicationTd._APP_NEGATIVEVALUELIMIT].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPQTYDAYS";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPQTYDAYS) ? pFieldValues[ApplicationTd._APP_EXPQTYDAYS].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.DateTime;
					lParameter.ParameterName = "P_APP_EXPDATEBASE";
					lParameter.Direction = ParameterDirection.Input;
					// Second DateTime parameter in the insert. When _APP_EXPDATEBASE is absent it
					// is sent as DBNull, not as a default date.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPDATEBASE) ? pFieldValues[ApplicationTd._APP_EXPDATEBASE].DBToDateTime() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPQTYWARNING";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPQTYWARNING) ? pFieldValues[ApplicationTd._APP_EXPQTYWARNING].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPWARNDISPLAYID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPWARNDISPLAYID) ? pFieldValues[ApplicationTd._APP_EXPWARNDISPLAYID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPDISPLAYID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPDISPLAYID) ? pFieldValues[ApplicationTd._APP_EXPDISPLAYID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_AUTORELOADVALUE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_AUTORELOADVALUE) ? pFieldValues[ApplicationTd._APP_AUTORELOADVALUE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// _SF_ID_SWALLOW is optional, is sent only by the insert, and falls back to
					// DBNull like the other ids.
					lParameter.ParameterName = "P_SF_ID_SWALLOW";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SF_ID_SWALLOW) ? pFieldValues[ApplicationTd._SF_ID_SWALLOW].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_QTYCURRENTDAY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_QTYCURRENTDAY) ? pFieldValues[ApplicationTd._APP_QTYCURRENTDAY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_LINELIMITQTY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_LINELIMITQTY) ? pFieldValues[ApplicationTd._APP_LINELIMITQTY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_VEHTYPEACCEPT";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_VEHTYPEACCEPT) ? pFieldValues[ApplicationTd._APP_VEHTYPEACCEPT].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// The BU settings from here through P_APP_BUINTEGDISPLAY are not checked by
					// ValidateInsApplications and are not sent by UpdApplications. Once inserted,
					// this method set offers no way to change them.
					lParameter.ParameterName = "P_APP_BUDEFAULTTYPE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_BUDEFAULTTYPE) ? pFieldValues[ApplicationTd._APP_BUDEFAULTTYPE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_BUPASSBACK";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_BUPASSBACK) ? pFieldValues[ApplicationTd._APP_BUPASSBACK].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_BUDAYLIMIT";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_BUDAYLIMIT) ? pFieldValues[ApplicationTd._APP_BUDAYLIMIT].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_BUQTYEXPIREDAYS";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_BUQTYEXPIREDAYS) ? pFieldValues[ApplicationTd._APP_BUQTYEXPIREDAYS].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_BUDISPLAY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_BUDISPLAY) ? pFieldValues[ApplicationTd._APP_BUDISPLAY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_BUINTEGDISPLAY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_BUINTEGDISPLAY) ? pFieldValues[ApplicationTd._APP_BUINTEGDISPLAY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// _SF_ID_INTEGRATION is optional and is sent by both insert and update.
					lParameter.ParameterName = "P_SF_ID_INTEGRATION";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SF_ID_INTEGRATION) ? pFieldValues[ApplicationTd._SF_ID_INTEGRATION].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_RANDOMFINGER";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_RANDOMFINGER) ? pFieldValues[ApplicationTd._APP_RANDOMFINGER].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// Last parameter of the insert. P_AS_ID is also sent by the update, where it
					// sits among the final parameters in a different relative order. Only the
					// first three positions are read back, so the positions of the data fields do
					// not affect the result check.
					lParameter.ParameterName = "P_AS_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._AS_ID) ? pFieldValues[ApplicationTd._AS_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);

					// Hands the whole ordered list to the query in one call. From here on, indices
					// into lqQuery.Parameters follow the order in which the parameters were added
					// above.
					lqQuery.Parameters.AddRange(lParameters);
					// Runs INS_APPLICATIONS without expecting rows back. A database error is
					// thrown here and handled by the catch below. A failure that the procedure
					// reports itself arrives only through the P_RESULT and P_RESULT_MSG outputs.
					lqQuery.ExecuteNonQueryProc();

					// The output's string form is compared with "0". A code of 0 adds the
					// INSERT_SUCCESFULLY operation message. Any other value, for example 1 or -20,
					// adds the text of P_RESULT_MSG as an error message. The string comparison
					// means the code's numeric type does not matter, only its text.
					if (lqQuery.Parameters[1].Value.ToString() !="0")
						lOperationResult.AddErrorMessage(lqQuery.Parameters[2].Value.ToString());
					else
						lOperationResult.AddOperationMessage("INSERT_SUCCESFULLY");
				}
			}
			catch (Exception ex)
			{
				// Any exception from validation, parameter building, execution or reading the
				// outputs is wrapped in SerializableException and stored. The method never
				// rethrows, so callers have to inspect OperationException as well as the messages
				// to tell a failure from a success.
				lOperationResult.OperationException = new SerializableException(ex);
			}
			// Single exit point: the same result object is returned whether validation failed, the
			// procedure reported an error or success, or an exception was caught.
			return lOperationResult;
		}

		/// <summary>
		/// Atualiza um registro na tabela APPLICATIONS
		/// </summary>
		public static OperationResult UpdApplications(Transaction pTransaction, DataFieldCollection pFieldValues)
		{
			// Follows InsApplications step for step. It differs only in the validator it calls,
			// the procedure name, the version sent and the narrower set of data parameters. The
			// result object is again created before the try so it can be returned on every path.
			OperationResult lOperationResult = new OperationResult();
			List<IDataParameter> lParameters = new List<IDataParameter>();
			// As on insert, these locals only seed the output parameters' initial values; the
			// outcome is read back from lqQuery.Parameters.
			Int32 lResult;
			String lResultMessage;
			Int32 lProcVersion;

			lResult = 0;
			lResultMessage = String.Empty;
			// 11002 is what distinguishes this call's P_PROC_VERSION from the insert's 11001.
			lProcVersion = 11002;

			try
			{
				// Uses the update rule set. Unlike the insert set it does not require _APP_STATUS,
				// while still requiring the key ids, the registration pair, both descriptions,
				// priority and _AF_ID.
				ValidateUpdApplications(pFieldValues, lOperationResult);
				if (lOperationResult.IsValid)
				{
					// Bound to the caller's transaction exactly like the insert. Committing or
					// rolling back the change made by UPD_APPLICATIONS is left to the owner of
					// pTransaction.
					SqlQuery lqQuery = new SqlQuery(pTransaction, "UPD_APPLICATIONS");
					
					// The same positional rule applies here. P_PROC_VERSION, P_RESULT and
					// P_RESULT_MSG must be the first three entries, because the check after
					// execution reads indices 1 and 2.
					IDataParameter lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_PROC_VERSION";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = lProcVersion;
					lParameters.Add(lParameter);
					
					// Output code from UPD_APPLICATIONS; as on insert, zero means success to the
					// check below.
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.Int32;						
					lParameter.ParameterName = "P_RESULT";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = lResult;
					lParameters.Add(lParameter);
						
					// Sized output buffer for the procedure's message, returned as the error text
					// when the code is non-zero.
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					((OracleParameter)lParameter).Size = 1000;
					lParameter.ParameterName = "P_RESULT_MSG";
					lParameter.Direction = ParameterDirection.Output;
					lParameter.Value = lResultMessage;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_ISS_ID";
					lParameter.Direction = ParameterDirection.Input;
					// The data parameters begin with ISS_ID and APP_ID, which
					// ValidateUpdApplications requires on every update.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._ISS_ID) ? pFieldValues[ApplicationTd._ISS_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_ID) ? pFieldValues[ApplicationTd._APP_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					// The update sends a narrower set than the insert. The _ORIG ids, _MA_ID,
					// _APP_KID, _APP_KIDBU, _APP_STRING, _APP_LIMVALUE and the BU settings have no
					// parameter here. UPD_APPLICATIONS never receives them from this method,
					// whatever the collection holds.
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SF_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SF_ID) ? pFieldValues[ApplicationTd._SF_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_AF_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._AF_ID) ? pFieldValues[ApplicationTd._AF_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_VDM_CODE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._VDM_CODE) ? pFieldValues[ApplicationTd._VDM_CODE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_KT_CODE";
					lParameter.Direction = ParameterDirection.Input;
					// Text fields keep the insert's rule: ToString() when present, String.Empty
					// when absent.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._KT_CODE) ? pFieldValues[ApplicationTd._KT_CODE].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_DESCSHORT";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DESCSHORT) ? pFieldValues[ApplicationTd._APP_DESCSHORT].ToString() : String.Empty;;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_DESCLONG";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DESCLONG) ? pFieldValues[ApplicationTd._APP_DESCLONG].ToString() : String.Empty;;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_PRIORITY";
					lParameter.Direction = ParameterDirection.Input;
					// Numeric fields keep the insert's rule: DBToDecimal when present, DBNull when
					// absent. On an update, an omitted optional key is therefore sent as null
					// rather than being left out of the call.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_PRIORITY) ? pFieldValues[ApplicationTd._APP_PRIORITY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_MAXVALUE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_MAXVALUE) ? pFieldValues[ApplicationTd._APP_MAXVALUE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_PBTIME1";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_PBTIME1) ? pFieldValues[ApplicationTd._APP_PBTIME1].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_PBTIME2";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_PBTIME2) ? pFieldValues[ApplicationTd._APP_PBTIME2].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_TRANSFERTIME";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_TRANSFERTIME) ? pFieldValues[ApplicationTd._APP_TRANSFERTIME].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_TRANSFERQTY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_TRANSFERQTY) ? pFieldValues[ApplicationTd._APP_TRANSFERQTY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_FAREGRACEPERIOD";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_FAREGRACEPERIOD) ? pFieldValues[ApplicationTd._APP_FAREGRACEPERIOD].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_FARERULE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_FARERULE) ? pFieldValues[ApplicationTd._APP_FARERULE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.Char;
					lParameter.ParameterName = "P_APP_STATUS";
					lParameter.Direction = ParameterDirection.Input;
					// Because ValidateUpdApplications does not require _APP_STATUS, this is the
					// branch where the String.Empty fallback is actually reachable after
					// validation. An update without a status key sends "" here.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_STATUS) ? pFieldValues[ApplicationTd._APP_STATUS].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.DateTime;
					lParameter.ParameterName = "P_APP_REGDATE";
					lParameter.Direction = ParameterDirection.Input;
					// Registration date is required on update, so after validation it comes from
					// the collection through DBToDateTime.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_REGDATE) ? pFieldValues[ApplicationTd._APP_REGDATE].DBToDateTime() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					lParameter.ParameterName = "P_APP_REGUSER";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_REGUSER) ? pFieldValues[ApplicationTd._APP_REGUSER].ToString() : String.Empty;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_DISPID2";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_DISPID2) ? pFieldValues[ApplicationTd._APP_DISPID2].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYBITMASKA";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYBITMASKA) ? pFieldValues[ApplicationTd._APP_KEYBITMASKA].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYLEVELA";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYLEVELA) ? pFieldValues[ApplicationTd._APP_KEYLEVELA].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYBITMASKB";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYBITMASKB) ? pFieldValues[ApplicationTd._APP_KEYBITMASKB].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_KEYLEVELB";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_KEYLEVELB) ? pFieldValues[ApplicationTd._APP_KEYLEVELB].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SAG_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SAG_ID) ? pFieldValues[ApplicationTd._SAG_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_NEGATIVEVALUELIMIT";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_NEGATIVEVALUELIMIT) ? pFieldValues[ApplicationTd._APP_NEGATIVEVALUELIMIT].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPQTYDAYS";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPQTYDAYS) ? pFieldValues[ApplicationTd._APP_EXPQTYDAYS].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.DateTime;
					lParameter.ParameterName = "P_APP_EXPDATEBASE";
					lParameter.Direction = ParameterDirection.Input;
					// _APP_EXPDATEBASE is the only other DateTime sent by the update; when absent
					// it is sent as DBNull.
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPDATEBASE) ? pFieldValues[ApplicationTd._APP_EXPDATEBASE].DBToDateTime() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPQTYWARNING";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPQTYWARNING) ? pFieldValues[ApplicationTd._APP_EXPQTYWARNING].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPWARNDISPLAYID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPWARNDISPLAYID) ? pFieldValues[ApplicationTd._APP_EXPWARNDISPLAYID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_EXPDISPLAYID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_EXPDISPLAYID) ? pFieldValues[ApplicationTd._APP_EXPDISPLAYID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_AUTORELOADVALUE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_AUTORELOADVALUE) ? pFieldValues[ApplicationTd._APP_AUTORELOADVALUE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SF_ID_INTEGRATION";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._SF_ID_INTEGRATION) ? pFieldValues[ApplicationTd._SF_ID_INTEGRATION].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					// P_AS_ID, P_APP_UPDATEABLE, P_APP_VALQTYDAY and P_APP_CHECKVALDATE are
					// appended after P_SF_ID_INTEGRATION here, an order that differs from the
					// insert call. Their positions are never read back, because only indices 1 and
					// 2 are inspected after execution.
					lParameter.ParameterName = "P_AS_ID";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._AS_ID) ? pFieldValues[ApplicationTd._AS_ID].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_UPDATEABLE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_UPDATEABLE) ? pFieldValues[ApplicationTd._APP_UPDATEABLE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_VALQTYDAY";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_VALQTYDAY) ? pFieldValues[ApplicationTd._APP_VALQTYDAY].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
						
					lParameter = lqQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_APP_CHECKVALDATE";
					lParameter.Direction = ParameterDirection.Input;
					lParameter.Value = pFieldValues.ContainsKey(ApplicationTd._APP_CHECKVALDATE) ? pFieldValues[ApplicationTd._APP_CHECKVALDATE].DBToDecimal() : (object)DBNull.Value;
					lParameters.Add(lParameter);
					
					// Adds the ordered list in one step; indices below refer to this order.
					lqQuery.Parameters.AddRange(lParameters);
					// Runs UPD_APPLICATIONS with no rows expected. Thrown database errors go to
					// the catch, and failures reported by the procedure come back through the
					// output parameters.
					lqQuery.ExecuteNonQueryProc();

					// A code of 0 adds UPDATE_SUCCESFULLY. Any other value adds the text of
					// P_RESULT_MSG as an error message, the same string comparison the insert
					// uses.
					if (lqQuery.Parameters[1].Value.ToString() != "0")
						lOperationResult.AddErrorMessage(lqQuery.Parameters[2].Value.ToString());
					else
						lOperationResult.AddOperationMessage("UPDATE_SUCCESFULLY");
				}
			}
			catch (Exception ex)
			{
				// Exceptions are stored as a SerializableException rather than rethrown, matching
				// the insert.
				lOperationResult.OperationException = new SerializableException(ex);
			}
			// Returned on every path that reaches it, carrying validation messages, the
			// procedure's error, the success message or the wrapped exception.
			return lOperationResult;
		}
		
		
		
		/// <summary>
		/// Seleciona registro(s) da tabela APPLICATIONS
		/// </summary>
		public static OperationResult GetApplications(ConnectionInfo pConnInfo, DataFieldCollection pValues, Int32 pPage, Int32 pRowCount)
		{
			// Paged query overload. Unlike insert and update it takes a ConnectionInfo and creates
			// its own DataBase, so it is not tied to a caller's Transaction. It runs no validator:
			// every filter is optional, and an empty pValues sends all five filters as DBNull.
			OperationResult lOperationResult = new OperationResult();
			List<IDataParameter> lParameters = new List<IDataParameter>();
			// Holds the page of rows returned by the paged ExecuteDataTableProc overload, whose
			// return type here is Data. The unpaged overload below declares a DataTable instead.
			Data lOracleCursor = null;
			// Created before the try, so an exception from CreateDatabase reaches the caller
			// directly instead of being stored in OperationException the way the other failures in
			// this method are.
			DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
			// As in the write methods, these locals only seed the output parameters; the code and
			// message are read back from lqQuery.Parameters.
			Int32 lResult;
			String lResultMessage;
			lResult = 0;
			lResultMessage = String.Empty;
			
			try
			{
				// Both query overloads call the same procedure with the same parameters and differ
				// only in paging and in the type of object returned.
				SqlQuery lqQuery = new SqlQuery(lDatabase, "WADM_SEL_APPLICATIONS");
				
				// P_PROC_VERSION, P_RESULT and P_RESULT_MSG again come first, because the status
				// check reads indices 1 and 2 by position.
				IDataParameter lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_PROC_VERSION";
				lParameter.Direction = ParameterDirection.Input;
				// Sent as the string "11001", the same number the insert sends as an Int32.
				lParameter.Value = "11001";
				lParameters.Add(lParameter);
				
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;					
				// Output code read back as Parameters[1]. Unlike the write methods, only the value
				// "1" is treated as an error on this path.
				lParameter.ParameterName = "P_RESULT";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = lResult;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lParameter).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = lResultMessage;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_ISS_ID";
				lParameter.Direction = ParameterDirection.Input;
				// Filter values come from pValues. Every absent key is sent as DBNull.Value,
				// including the text filters. That differs from insert and update, which send
				// String.Empty for missing text. For example, pValues holding only _APP_ID sends
				// that id and four nulls.
				lParameter.Value = pValues.ContainsKey(ApplicationTd._ISS_ID) ? pValues[ApplicationTd._ISS_ID].DBToDecimal() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_APP_ID";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_ID) ? pValues[ApplicationTd._APP_ID].DBToDecimal() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_APP_DESCSHORT";
				lParameter.Direction = ParameterDirection.Input;
				// The text filters pass the entry's ToString() unchanged, with no trimming or
				// added pattern characters. How the procedure matches them against stored
				// descriptions is decided inside WADM_SEL_APPLICATIONS.
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_DESCSHORT) ? pValues[ApplicationTd._APP_DESCSHORT].ToString() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_APP_DESCLONG";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_DESCLONG) ? pValues[ApplicationTd._APP_DESCLONG].ToString() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.Char;
				lParameter.ParameterName = "P_APP_STATUS";
				lParameter.Direction = ParameterDirection.Input;
				// Status filter bound as Char, the same type the write methods use for this
				// column, with DBNull when no status is given.
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_STATUS) ? pValues[ApplicationTd._APP_STATUS].ToString() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.Cursor;
				// Output cursor through which WADM_SEL_APPLICATIONS returns its rows. It is added
				// last, so it does not disturb the positions of the result code and message.
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				// Assigning lOracleCursor here copies its current null into the parameter and does
				// not link the two. The variable receives its rows from ExecuteDataTableProc's
				// return value below, not through this parameter.
				lParameter.Value = lOracleCursor;
				lParameters.Add(lParameter);

				// Adds all parameters in creation order, which fixes the indices used in the
				// status check.
				lqQuery.Parameters.AddRange(lParameters);
				// Executes the procedure and reads the requested page of the cursor's rows. pPage
				// and pRowCount are passed straight through with no range checks here, so how they
				// map onto rows is determined by this ExecuteDataTableProc overload.
				lOracleCursor = lqQuery.ExecuteDataTableProc(pPage, pRowCount);

				// The rows are attached before the status is examined, so the caller receives
				// whatever the call returned even when an error message is added next.
				lOperationResult.ReturnObject = lOracleCursor;
				// Only a P_RESULT whose text is exactly "1" adds P_RESULT_MSG as an error. Zero
				// and every other code leave the messages untouched, and no success message is
				// ever added on this path. Callers should test ReturnObject and the messages
				// together.
				if (lqQuery.Parameters[1].Value.ToString() == "1")
					lOperationResult.AddErrorMessage(lqQuery.Parameters[2].Value.ToString());
			}
			catch (Exception ex)
			{
				// Exceptions from building parameters, executing or reading the outputs are stored
				// as a SerializableException; ReturnObject then stays unset unless execution had
				// already returned.
				lOperationResult.OperationException = new SerializableException(ex);
			}
			// Returned on every path through the try, with the rows in ReturnObject when execution
			// completed.
			return lOperationResult;
		}

		/// <summary>
		/// Seleciona registro(s) da tabela APPLICATIONS
		/// </summary>
		public static OperationResult GetApplications(ConnectionInfo pConnInfo, DataFieldCollection pValues)
		{
			// Unpaged counterpart of the overload above. It sends the same parameters to
			// WADM_SEL_APPLICATIONS but reads the whole result set through the parameterless
			// ExecuteDataTableProc into a DataTable.
			OperationResult lOperationResult = new OperationResult();
			List<IDataParameter> lParameters = new List<IDataParameter>();
			// Declared as DataTable here, unlike the Data used by the paged overload, because this
			// overload of ExecuteDataTableProc returns the full table.
			DataTable lOracleCursor = null;
			// Also created outside the try, so a failure to create the database propagates to the
			// caller rather than being stored in the result.
			DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
			Int32 lResult;
			String lResultMessage;
			lResult = 0;
			lResultMessage = String.Empty;

			try
			{
				SqlQuery lqQuery = new SqlQuery(lDatabase, "WADM_SEL_APPLICATIONS");
				
				IDataParameter lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_PROC_VERSION";
				lParameter.Direction = ParameterDirection.Input;
				// Same version string "11001" as the paged overload.
				lParameter.Value = "11001";
				lParameters.Add(lParameter);
				
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;					
				lParameter.ParameterName = "P_RESULT";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = lResult;
				// The output code is initialised from lResult but read back only through
				// Parameters[1] after execution.
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lParameter).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = lResultMessage;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_ISS_ID";
				lParameter.Direction = ParameterDirection.Input;
				// Same filter handling as the paged overload: each of the five keys is sent if
				// present, and DBNull otherwise.
				lParameter.Value = pValues.ContainsKey(ApplicationTd._ISS_ID) ? pValues[ApplicationTd._ISS_ID].DBToDecimal() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_APP_ID";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_ID) ? pValues[ApplicationTd._APP_ID].DBToDecimal() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_APP_DESCSHORT";
				lParameter.Direction = ParameterDirection.Input;
				// Text filters pass ToString() unchanged and fall back to DBNull, not
				// String.Empty.
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_DESCSHORT) ? pValues[ApplicationTd._APP_DESCSHORT].ToString() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_APP_DESCLONG";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_DESCLONG) ? pValues[ApplicationTd._APP_DESCLONG].ToString() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.Char;
				lParameter.ParameterName = "P_APP_STATUS";
				lParameter.Direction = ParameterDirection.Input;
				lParameter.Value = pValues.ContainsKey(ApplicationTd._APP_STATUS) ? pValues[ApplicationTd._APP_STATUS].ToString() : (object)DBNull.Value;
				lParameters.Add(lParameter);
					
				lParameter = lqQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.Cursor;
				// Cursor output added last, keeping the code and message at indices 1 and 2.
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = lOracleCursor;
				lParameters.Add(lParameter);

				lqQuery.Parameters.AddRange(lParameters);
				// Reads every row the cursor yields, with no page or row-count limit. The size of
				// the result depends only on how selective the filters sent above are.
				lOracleCursor = lqQuery.ExecuteDataTableProc();

				// Set before the status check, so the table is returned even when an error message
				// is added.
				lOperationResult.ReturnObject = lOracleCursor;
				// As in the paged overload, only a code of "1" adds P_RESULT_MSG as an error, and
				// no success message is added.
				if (lqQuery.Parameters[1].Value.ToString() == "1")
					lOperationResult.AddErrorMessage(lqQuery.Parameters[2].Value.ToString());
			}
			catch (Exception ex)
			{
				// Exceptions inside the try are wrapped and stored rather than rethrown, matching
				// every other public method in this class.
				lOperationResult.OperationException = new SerializableException(ex);
			}
			// Returned with the table in ReturnObject, plus any error message or stored exception.
			return lOperationResult;
		}
	}
}
