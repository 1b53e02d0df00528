/*
 * Wraps Oracle stored procedures for product request detail rows: one lookup that returns a table,
 * a save that inserts or updates, and steps that dispatch, receive, finish or cancel dispatch and
 * receipt. Each public method builds a list of OracleParameter objects in a fixed order, runs one
 * procedure through SqlQuery, and reports the outcome in an OperationResult, storing any exception
 * caught in its try block instead of rethrowing it. Every procedure call starts with the same
 * three parameters: a version input, a P_RESULT output and a P_RESULT_MSG output. The code reads
 * the outcome back by position, so parameter order is part of the contract with each procedure.
 * The lookup opens its own database from a ConnectionInfo, while the writing methods run on a
 * caller's Transaction and never commit or roll it back here; Save and Dispatch first check their
 * fields through the private Validate methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebStockManager
{
    /// <summary>
    /// Stateless static class: nothing is shared between calls except the field keys from
    /// ProductRequestDtTd, StockUnitTd and StockTransferDTXStockUnitTd, which name the entries read
    /// from each DataFieldCollection.
    /// </summary>
    public static class ProductRequestDtDo
    {
        /// <summary>
        /// Checks used by Save when no PRDT_ID key is present, that is, when a new row is being
        /// created, so the fields a new row needs must all be supplied.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion is checked first; the required-field checks below run only if it left
            // pResult valid, so a conversion failure is reported without any missing-field
            // messages added on top.
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // Each ValidateRequired call writes into the same pResult, so the caller sees the
                // combined outcome of all seven checks through pResult.IsValid.
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRMT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._SL_ID_DEST, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_QTY, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Checks used by Save when the PRDT_ID key is present: only the row id, status,
        /// registration date and user are required, and any other field may be left out and is then
        /// sent as DBNull.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // PRDT_ID is checked here even though Save chose this path because the key exists;
                // ValidateRequired may still reject an entry that is present but empty.
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Checks for Dispatch: only the detail row id and the origin location are required, and
        /// the storage code and STDTXSTU_ID entries stay optional.
        /// </summary>
        private static void ValidateDispatch(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ProductRequestDtTd._PRDT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProductRequestDtTd._SL_ID_ORIG, pValues, pResult);
            }
        }
        /// <summary>
        /// Runs WSTM_SEL_PRODUCTREQUESTDT and returns its rows as a DataTable in ReturnObject;
        /// every filter is optional, and a filter whose key is absent is sent as DBNull.
        /// </summary>
        public static OperationResult GetProductRequestDT(ConnectionInfo pConnInfo, DataFieldCollection pValues){

			OperationResult p = new OperationResult();
			List<IDataParameter> l = new List<IDataParameter>();

			DataTable dt = null;
			// The database is created before the try block, so an exception from CreateDatabase
			// reaches the caller instead of being stored in OperationException.
			DataBase db = Instance.CreateDatabase(pConnInfo);
			Int32 result = 0;
			String resultmsg = String.Empty;

			try{
				SqlQuery sq = new SqlQuery(db, "WSTM_SEL_PRODUCTREQUESTDT");

				IDataParameter par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
				// The version value is passed as a string although the parameter type is UInt32,
				// and the provider converts it when the command runs; the same value appears in
				// every procedure call in this class.
				par.ParameterName = "P_PROC_VERSION";
				par.Direction = System.Data.ParameterDirection.Input;
				par.Value = "11001";
				l.Add(par);

				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
				// P_RESULT must stay second and P_RESULT_MSG third, because the outcome is read
				// back below as Parameters[1] and Parameters[2]; the initial values given to these
				// output parameters are not read back.
				par.ParameterName = "P_RESULT";
				par.Direction = System.Data.ParameterDirection.Output;
				par.Value = result;
				l.Add(par);			
			
				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
				((OracleParameter)par).Size = 1000;
				// The message buffer here holds 1000 characters; the write procedures further down
				// use 200, so a longer message from them is cut to that size.
				par.ParameterName = "P_RESULT_MSG";
				par.Direction = System.Data.ParameterDirection.Output;
				par.Value = resultmsg;
				l.Add(par);			

				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
				par.ParameterName = "P_PRMT_ID";
				par.Direction = System.Data.ParameterDirection.Input;
				// Ids are converted with DBToDecimal before being bound to UInt32 parameters, the
				// same pattern used for every numeric id in this class.
				if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_ID))
					par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_ID].DBToDecimal();
				else par.Value = DBNull.Value;
				l.Add(par);

				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
				// P_PRMT_IDS is sent as text, while P_PRMT_ID is sent as a number, so a caller can
				// pass either one id or a string of ids, and the procedure receives both.
				par.ParameterName = "P_PRMT_IDS";
				par.Direction = System.Data.ParameterDirection.Input;
				if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_IDS))
					par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_IDS].ToString();
				else par.Value = DBNull.Value;
				l.Add(par);

				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
				par.ParameterName = "P_PRDT_ID";
				par.Direction = System.Data.ParameterDirection.Input;
				if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
					par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].DBToDecimal();
				else par.Value = DBNull.Value;
				l.Add(par);

				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
				par.ParameterName = "P_PRD_ID";
				par.Direction = System.Data.ParameterDirection.Input;
				if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRD_ID))
					par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRD_ID].DBToDecimal();
				else par.Value = DBNull.Value;
				l.Add(par);

				// P_CUR is an output cursor; the value set on it before execution is the
				// still-null dt, and the rows come back through ExecuteDataTableProc.
				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Cursor;
				par.ParameterName = "P_CUR";
				par.Direction = System.Data.ParameterDirection.Output;
				par.Value = dt;
				l.Add(par);
			
				// All parameters are added in one batch in list order, which fixes the indexes
				// used after execution.
				sq.Parameters.AddRange(l);
				// The table is stored in ReturnObject before the result code is checked, so a
				// caller can receive both a table and an error message.
				dt = sq.ExecuteDataTableProc();
				p.ReturnObject = dt;

				// Only a result of exactly "1" adds an error here; any other value, including
				// codes the write methods below treat as failures, leaves the result free of
				// messages.
				if (sq.Parameters[1].Value.ToString() == "1")
					p.AddErrorMessage(sq.Parameters[2].Value.ToString());

			} catch(Exception pEx) {p.OperationException = new SerializableException(pEx);}
			// Callers must check error messages as well as OperationException, since a failure can
			// show up in either.
			return p;
		}

        /// <summary>
        /// Records receipt of a dispatched detail row through WSTM_PRODUCTREQUESTDT_RECEIPT on the
        /// caller's transaction; no validation runs first and no ReturnObject is set, so success is
        /// signalled only by the absence of errors.
        /// </summary>
        public static OperationResult Receive(Transaction pTransaction, DataFieldCollection pValues){

			OperationResult p = new OperationResult();
			List<IDataParameter> l = new List<IDataParameter>();

			try{
				// Receive takes the transaction as its first argument, while Save and the other
				// write methods take it as their second.
				SqlQuery sq = new SqlQuery(pTransaction, "WSTM_PRODUCTREQUESTDT_RECEIPT");

				IDataParameter par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
				par.ParameterName = "P_PROC_VERSION";
				par.Direction = System.Data.ParameterDirection.Input;
				par.Value = "11001";
				l.Add(par);

				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Int32;
				// Here P_RESULT is Int32 and has no initial value; only its text form is compared
				// after the call.
				par.ParameterName = "P_RESULT";
				par.Direction = System.Data.ParameterDirection.Output;
				l.Add(par);	
				
				par = sq.DataBase.CreateParameter();
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
				((OracleParameter)par).Size = 1000;
				par.ParameterName = "P_RESULT_MSG";
				par.Direction = System.Data.ParameterDirection.Output;
				l.Add(par);	
				
				par = sq.DataBase.CreateParameter();                
				((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;                
				par.ParameterName = "P_PRDT_ID";                
				par.Direction = System.Data.ParameterDirection.Input;
                // PRDT_ID is read without a ContainsKey check, unlike the optional fields in other
                // methods, so a missing key fails inside the try block and ends up in
                // OperationException.
                par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].DBToDecimal();
				l.Add(par);

                par = sq.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                par.ParameterName = "P_STDT_ID";
                par.Direction = System.Data.ParameterDirection.Input;
                // The procedure's P_STDT_ID is filled from the STDT_ID_DISPATCH entry, and that
                // entry is required in the same way as PRDT_ID.
                par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._STDT_ID_DISPATCH].DBToDecimal();
                l.Add(par);

                par = sq.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                par.ParameterName = "P_STDTXSTU_ID";
                par.Direction = System.Data.ParameterDirection.Input;
                // STDTXSTU_ID is the only optional input of this call; when it is absent, DBNull
                // is sent.
                if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.StockTransferDTXStockUnitTd._STDTXSTU_ID))
                    par.Value =
                        pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.StockTransferDTXStockUnitTd._STDTXSTU_ID].
                            DBToDecimal();
                else par.Value = DBNull.Value;
                l.Add(par);

                par = sq.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
                par.ParameterName = "P_STU_STORAGECODE";
                par.Direction = System.Data.ParameterDirection.Input;
                // The storage code is required here and is sent as text via ToString.
                par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.StockUnitTd._STU_STORAGECODE].ToString();
                l.Add(par);
			
				sq.Parameters.AddRange(l);
				sq.ExecuteNonQueryProc();

				// Any result other than "0" is treated as a failure, and the procedure's message
				// becomes the error text; for example, a result of 2 adds the message, while 0
				// adds nothing.
				if (sq.Parameters[1].Value.ToString() != "0")
					p.AddErrorMessage(sq.Parameters[2].Value.ToString());
	
			} catch(Exception pEx) {p.OperationException = new SerializableException(pEx);}
			return p;
		}

		/// <summary>
		/// Inserts or updates one detail row through WSTM_SAVE_PRODUCTREQUESTDT; on success
		/// ReturnObject holds the P_PRDT_ID value returned by the procedure.
		/// </summary>
		public static OperationResult Save(DataFieldCollection  pValues,Transaction pTransaction){

			// This result is built with the table name and class name, which the simpler
			// constructor used by the other methods does not receive.
			OperationResult p = new OperationResult(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd.TableName, "ProductRequestDtDo");
			IDataParameter par;
			List<IDataParameter> l = new List<IDataParameter>();
			SqlQuery sq = null;

			try{

				// The presence of the PRDT_ID key decides between update and insert. For example,
				// a collection with PRDT_ID gets ValidateUpdate and only four required fields,
				// while one without it gets ValidateInsert and seven.
				if(pValues.ContainsKey( CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
					ValidateUpdate(pValues, p);
				else
					ValidateInsert(pValues, p);

				// When validation fails, no query is built and the result carries the validation
				// messages with no ReturnObject.
				if(p.IsValid){
					sq = new SqlQuery(pTransaction, "WSTM_SAVE_PRODUCTREQUESTDT");

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_PROC_VERSION";
					par.Direction = System.Data.ParameterDirection.Input;
					par.Value = "11001";
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_RESULT";
					par.Direction = System.Data.ParameterDirection.Output;
					par.Value = 0;
					l.Add(par);	
				
					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
					((OracleParameter)par).Size = 200;
					par.ParameterName = "P_RESULT_MSG";
					par.Direction = System.Data.ParameterDirection.Output;
					par.Value = string.Empty;
					l.Add(par);	
				
					par = sq.DataBase.CreateParameter();                
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;                
					par.ParameterName = "P_PRDT_ID";                
					// P_PRDT_ID is InputOutput and sits at index 3. On an insert DBNull goes in,
					// and after a successful call the value read from Parameters[3] is whatever
					// the procedure wrote back.
					par.Direction = System.Data.ParameterDirection.InputOutput;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_PRMT_ID";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_ID))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_ID].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_SL_ID_ORIG";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._SL_ID_ORIG))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._SL_ID_ORIG].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_SL_ID_DEST";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._SL_ID_DEST))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._SL_ID_DEST].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_PRD_ID";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRD_ID))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRD_ID].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_STDT_ID_DISPATCH";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._STDT_ID_DISPATCH))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._STDT_ID_DISPATCH].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_STDT_ID_RECEIPT";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._STDT_ID_RECEIPT))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._STDT_ID_RECEIPT].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Number;
					par.ParameterName = "P_PRDT_QTY";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_QTY))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_QTY].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Char;
					par.ParameterName = "P_PRDT_STATUS";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_STATUS))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_STATUS].ToString();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.DateTime;
					par.ParameterName = "P_PRDT_REGDATE";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_REGDATE))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_REGDATE].DBToDateTime();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
					par.ParameterName = "P_PRDT_REGUSER";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_REGUSER))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_REGUSER].ToString();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					// Optional flag: when the key is absent, DBNull is sent, and how the procedure
					// uses the flag is decided there.
					par.ParameterName = "P_FL_UPDONLYSTATUS";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._FL_UPDONLYSTATUS))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._FL_UPDONLYSTATUS].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);
			
					// Adding the list in one step keeps P_RESULT, P_RESULT_MSG and P_PRDT_ID at
					// indexes 1, 2 and 3, which the check below relies on.
					sq.Parameters.AddRange(l);
					sq.ExecuteNonQueryProc();

					// A result of "0" is success, and then the returned id is taken from index 3;
					// any other code stores the message and leaves ReturnObject unset.
					if (sq.Parameters[1].Value.ToString() != "0")
						p.AddErrorMessage(sq.Parameters[2].Value.ToString());
					else
						p.ReturnObject = sq.Parameters[3].Value;
				}
			} catch(Exception pEx) {p.OperationException = new SerializableException(pEx);}
			return p;
		}

		/// <summary>
		/// Dispatches a detail row through WSTM_DISPATCH_PRODUCTREQUESTDT after ValidateDispatch
		/// has passed; on success ReturnObject holds the P_STDTXSTU_ID value after the call.
		/// </summary>
		public static OperationResult Dispatch(DataFieldCollection pValues,Transaction pTransaction){
			OperationResult p = new OperationResult();
			IDataParameter par;
			List<IDataParameter> l = new List<IDataParameter>();
			SqlQuery sq = null;

			try{
				// Validation runs inside the try block, so an exception thrown while validating is
				// stored like a database failure.
				ValidateDispatch(pValues, p);

				if(p.IsValid){
					sq = new SqlQuery(pTransaction, "WSTM_DISPATCH_PRODUCTREQUESTDT");

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_PROC_VERSION";
					par.Direction = System.Data.ParameterDirection.Input;
					par.Value = "11001";
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Int32;
					par.ParameterName = "P_RESULT";
					par.Direction = System.Data.ParameterDirection.Output;
					par.Value = 0;
					l.Add(par);	
				
					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
					((OracleParameter)par).Size = 200;
					par.ParameterName = "P_RESULT_MSG";
					par.Direction = System.Data.ParameterDirection.Output;
					par.Value = string.Empty;
					l.Add(par);	
				
					par = sq.DataBase.CreateParameter();                
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;                
					par.ParameterName = "P_STDTXSTU_ID";                
					// P_STDTXSTU_ID is InputOutput at index 3. When the key is absent, DBNull goes
					// in, and after a successful call the value the procedure leaves here is
					// returned.
					par.Direction = System.Data.ParameterDirection.InputOutput;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.StockTransferDTXStockUnitTd._STDTXSTU_ID))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.StockTransferDTXStockUnitTd._STDTXSTU_ID].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_PRDT_ID";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
					par.ParameterName = "P_SL_ID_ORIG";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._SL_ID_ORIG))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._SL_ID_ORIG].DBToDecimal();
					else par.Value = DBNull.Value;
					l.Add(par);

					par = sq.DataBase.CreateParameter();
					((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
					// Unlike in Receive, the storage code here is optional and becomes DBNull when
					// absent.
					par.ParameterName = "P_STU_STORAGECODE";
					par.Direction = System.Data.ParameterDirection.Input;
					if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.StockUnitTd._STU_STORAGECODE))
						par.Value = pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.StockUnitTd._STU_STORAGECODE].ToString();
					else par.Value = DBNull.Value;
					l.Add(par);

					sq.Parameters.AddRange(l);
					sq.ExecuteNonQueryProc();

					// The same rule as in Save: "0" is success, and then index 3, here
					// P_STDTXSTU_ID, becomes ReturnObject.
					if (sq.Parameters[1].Value.ToString() != "0")
						p.AddErrorMessage(sq.Parameters[2].Value.ToString());
					else
						p.ReturnObject = sq.Parameters[3].Value;
				}
			} catch(Exception pEx) {p.OperationException = new SerializableException(pEx);}
			return p;
		}

        /// <summary>
        /// Calls WSTM_FINISH_DISPATCH_PRDREQDT with the detail id and the request id, both optional
        /// and sent as DBNull when absent; no Validate method runs before the call.
        /// </summary>
        public static OperationResult FinishDispatch(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult p = new OperationResult();
            IDataParameter par;
            List<IDataParameter> l = new List<IDataParameter>();
            SqlQuery sq = null;

            try
            {
                // Nothing writes to p before this check, so whether the call runs depends on the
                // state of a freshly created OperationResult.
                if (p.IsValid)
                {
                    // The procedure runs on the caller's transaction; this method does not commit
                    // it.
                    sq = new SqlQuery(pTransaction, "WSTM_FINISH_DISPATCH_PRDREQDT");

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PROC_VERSION";
                    par.Direction = System.Data.ParameterDirection.Input;
                    par.Value = "11001";
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Int32;
                    par.ParameterName = "P_RESULT";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = 0;
                    l.Add(par);	
				
                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)par).Size = 200;
                    par.ParameterName = "P_RESULT_MSG";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = string.Empty;
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PRDT_ID";
                    par.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
                        par.Value =
                            pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].
                                DBToDecimal();
                    else par.Value = DBNull.Value;
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PRMT_ID";
                    par.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_ID))
                        par.Value =
                            pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRMT_ID].
                                DBToDecimal();
                    else par.Value = DBNull.Value;
                    l.Add(par);

                    sq.Parameters.AddRange(l);
                    sq.ExecuteNonQueryProc();

                    // On success ReturnObject reads Parameters[3], which here is the P_PRDT_ID
                    // input, so it holds the id value that was sent in.
                    if (sq.Parameters[1].Value.ToString() != "0")
                        p.AddErrorMessage(sq.Parameters[2].Value.ToString());
                    else
                        p.ReturnObject = sq.Parameters[3].Value;
                }
            }
            catch (Exception pEx)
            {
                // Exceptions from building or running the query are kept in the result rather than
                // rethrown, so the caller decides whether to roll back.
                p.OperationException = new SerializableException(pEx);
            }
            return p;
        }
        /// <summary>
        /// Calls WSTM_CANCEL_DISPATCH_PRDREQDT with only the detail id; it follows the same
        /// sequence as FinishDispatch, with no request id.
        /// </summary>
        public static OperationResult CancelDispatch(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult p = new OperationResult();
            IDataParameter par;
            List<IDataParameter> l = new List<IDataParameter>();
            SqlQuery sq = null;

            try
            {
                if (p.IsValid)
                {
                    // If PRDT_ID is absent, the call still runs with DBNull as the id, and the
                    // procedure's outcome comes back through P_RESULT.
                    sq = new SqlQuery(pTransaction, "WSTM_CANCEL_DISPATCH_PRDREQDT");

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PROC_VERSION";
                    par.Direction = System.Data.ParameterDirection.Input;
                    par.Value = "11001";
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Int32;
                    par.ParameterName = "P_RESULT";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = 0;
                    l.Add(par);	
				
                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)par).Size = 200;
                    par.ParameterName = "P_RESULT_MSG";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = string.Empty;
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PRDT_ID";
                    par.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
                        par.Value =
                            pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].
                                DBToDecimal();
                    else par.Value = DBNull.Value;
                    l.Add(par);

                    sq.Parameters.AddRange(l);
                    sq.ExecuteNonQueryProc();

                    // Index 3 is the P_PRDT_ID input, so on success ReturnObject is the id that
                    // was passed in, or DBNull when none was given.
                    if (sq.Parameters[1].Value.ToString() != "0")
                        p.AddErrorMessage(sq.Parameters[2].Value.ToString());
                    else
                        p.ReturnObject = sq.Parameters[3].Value;
                }
            }
            catch (Exception pEx)
            {
                p.OperationException = new SerializableException(pEx);
            }
            return p;
        }
        /// <summary>
        /// Calls WSTM_FINISH_RECEIPT_PRDREQDT with only the detail id, using the same parameter
        /// layout and result handling as CancelDispatch.
        /// </summary>
        public static OperationResult FinishReceipt(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult p = new OperationResult();
            IDataParameter par;
            List<IDataParameter> l = new List<IDataParameter>();
            SqlQuery sq = null;

            try
            {
                if (p.IsValid)
                {
                    // Like the other finish and cancel steps, this call runs on the caller's
                    // transaction, without a Validate method before it.
                    sq = new SqlQuery(pTransaction, "WSTM_FINISH_RECEIPT_PRDREQDT");

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PROC_VERSION";
                    par.Direction = System.Data.ParameterDirection.Input;
                    par.Value = "11001";
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Int32;
                    par.ParameterName = "P_RESULT";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = 0;
                    l.Add(par);	
				
                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)par).Size = 200;
                    par.ParameterName = "P_RESULT_MSG";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = string.Empty;
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PRDT_ID";
                    par.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
                        par.Value =
                            pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].
                                DBToDecimal();
                    else par.Value = DBNull.Value;
                    l.Add(par);

                    sq.Parameters.AddRange(l);
                    sq.ExecuteNonQueryProc();

                    // "0" means success; otherwise the procedure's message is added and
                    // ReturnObject stays unset.
                    if (sq.Parameters[1].Value.ToString() != "0")
                        p.AddErrorMessage(sq.Parameters[2].Value.ToString());
                    else
                        p.ReturnObject = sq.Parameters[3].Value;
                }
            }
            catch (Exception pEx)
            {
                p.OperationException = new SerializableException(pEx);
            }
            return p;
        }
        /// <summary>
        /// Calls WSTM_CANCEL_RECEIPT_PRDREQDT with only the detail id; its parameters and result
        /// handling match FinishReceipt.
        /// </summary>
        public static OperationResult CancelReceipt(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult p = new OperationResult();
            IDataParameter par;
            List<IDataParameter> l = new List<IDataParameter>();
            SqlQuery sq = null;

            try
            {
                if (p.IsValid)
                {
                    // The procedure name is the only difference from FinishReceipt, so a change to
                    // the shared parameter layout has to be made in every one of these four
                    // methods.
                    sq = new SqlQuery(pTransaction, "WSTM_CANCEL_RECEIPT_PRDREQDT");

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PROC_VERSION";
                    par.Direction = System.Data.ParameterDirection.Input;
                    par.Value = "11001";
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.Int32;
                    par.ParameterName = "P_RESULT";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = 0;
                    l.Add(par);	
				
                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)par).Size = 200;
                    par.ParameterName = "P_RESULT_MSG";
                    par.Direction = System.Data.ParameterDirection.Output;
                    par.Value = string.Empty;
                    l.Add(par);

                    par = sq.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    par.ParameterName = "P_PRDT_ID";
                    par.Direction = System.Data.ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID))
                        par.Value =
                            pValues[CYREVIA.Mercury.DataObjects.TableDefinitions.ProductRequestDtTd._PRDT_ID].
                                DBToDecimal();
                    else par.Value = DBNull.Value;
                    l.Add(par);

                    sq.Parameters.AddRange(l);
                    sq.ExecuteNonQueryProc();

                    // The outcome is read by position, so P_RESULT and P_RESULT_MSG must stay
                    // second and third in the list above.
                    if (sq.Parameters[1].Value.ToString() != "0")
                        p.AddErrorMessage(sq.Parameters[2].Value.ToString());
                    else
                        p.ReturnObject = sq.Parameters[3].Value;
                }
            }
            catch (Exception pEx)
            {
                p.OperationException = new SerializableException(pEx);
            }
            // A caller sees failure either as an added error message or as an OperationException,
            // and must check both before using ReturnObject.
            return p;
        }
	}
}
