/*
 * Calls the stored procedures that save and query condominium records. Save sends the caller's
 * field values to WADM_ADD_CONDO inside a transaction the caller supplies. The three List
 * overloads call WADM_SEL_CONDO on a database built from connection info, filtering by a field
 * collection, by id or by status. Every method adds its Oracle parameters in a fixed order, runs
 * the procedure, then reads the status and message back by position (indexes 1 and 2). The order
 * in which parameters are added must therefore match those reads. Exceptions raised inside the try
 * blocks are stored on the returned OperationResult instead of being rethrown.
 */
namespace CYREVIA.Mercury.DataObjects
{
	using System;
	using System.Data;
	using System.Data.OracleClient;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using CYREVIA.Framework.DataBase;

	/// <summary>
	/// Holds no state: each call creates its own query, parameter list and result, so nothing is
	/// shared between calls.
	/// </summary>
	public static class CondoDo
	{
		#region Condo

		/// <summary>
		/// Method that is used to save the condominium information.
		/// </summary>
        /// <param name="pValues">Fields whose values are to be saved.</param>
		/// <param name="pTransaction">Transaction object to be used for executing the procidure.</param>
		/// <returns><see cref="OperationResult"/> instance.</returns>
		public static OperationResult Save( DataFieldCollection pValues,
										           Transaction pTransaction)
		{
			OperationResult lReturn = new OperationResult();
			SqlQuery lSaveSql = null;
			IDataParameter lParam = null;
			List<IDataParameter> lParams = new List<IDataParameter>();


			// lReturn was created just above, so this guard depends only on how OperationResult
			// sets IsValid when it is constructed.
			if (lReturn.IsValid)
			{
         try
            {
               // The procedure runs on the caller's transaction; nothing here commits or rolls
               // back, so that stays with the caller.
               lSaveSql = new SqlQuery(pTransaction, "WADM_ADD_CONDO");
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.UInt32;
               lParam.ParameterName = "P_PROC_VERSION";
               lParam.Direction = ParameterDirection.Input;
               // The version code is assigned as a string although the parameter is typed UInt32;
               // Save sends 11001 while every List overload sends 12001.
               lParam.Value = "11001";
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.Number;
               // Position 1 is read after execution as the status code, and any value other than
               // "0" makes Save report failure.
               lParam.ParameterName = "P_RESULT";
               lParam.Direction = ParameterDirection.Output;
               lParam.Value = 0;
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.VarChar;
               ((OracleParameter) lParam).Size = 200;
               // Position 2 holds the message text, limited to 200 characters here, and is used as
               // the error message when the status is not 0.
               lParam.ParameterName = "P_RESULT_MSG";
               lParam.Direction = ParameterDirection.Output;
               lParam.Value = string.Empty;
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.UInt32;
               lParam.ParameterName = "P_CND_ID";
               // Position 3 is InputOutput: the id from pValues (or DBNull when the key is absent)
               // goes in, and whatever the procedure writes back becomes ReturnObject on success.
               lParam.Direction = ParameterDirection.InputOutput;
               // Each optional field follows the same rule: a key missing from pValues sends
               // DBNull instead of dropping the parameter, so the count and positions stay fixed.
               if (pValues.ContainsKey(TableDefinitions.CondoTd._CND_ID))
                  lParam.Value = pValues[TableDefinitions.CondoTd._CND_ID].DBToDecimal();
               else
                  lParam.Value = DBNull.Value;
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.VarChar;
               lParam.ParameterName = "P_CND_DESC";
               lParam.Direction = ParameterDirection.Input;
               if (pValues.ContainsKey(TableDefinitions.CondoTd._CND_DESC))
                  lParam.Value = pValues[TableDefinitions.CondoTd._CND_DESC].ToString();
               else
                  lParam.Value = DBNull.Value;
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.Char;
               lParam.ParameterName = "P_CND_STATUS";
               lParam.Direction = ParameterDirection.Input;
               if (pValues.ContainsKey(TableDefinitions.CondoTd._CND_STATUS))
                  lParam.Value = pValues[TableDefinitions.CondoTd._CND_STATUS].ToString();
               else
                  lParam.Value = DBNull.Value;
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.DateTime;
               lParam.ParameterName = "P_CND_REGDATE";
               lParam.Direction = ParameterDirection.Input;
               // The registration date is converted with DBToDateTime before being sent; the other
               // text fields go through ToString.
               if (pValues.ContainsKey(TableDefinitions.CondoTd._CND_REGDATE))
                  lParam.Value = pValues[TableDefinitions.CondoTd._CND_REGDATE].DBToDateTime();
               else
                  lParam.Value = DBNull.Value;
               lParams.Add(lParam);
               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.VarChar;
               lParam.ParameterName = "P_CND_REGUSER";
               lParam.Direction = ParameterDirection.Input;
               if (pValues.ContainsKey(TableDefinitions.CondoTd._CND_REGUSER))
                  lParam.Value = pValues[TableDefinitions.CondoTd._CND_REGUSER].ToString();
               else
                  lParam.Value = DBNull.Value;
               lParams.Add(lParam);

               lParam = lSaveSql.DataBase.CreateParameter();
               ((OracleParameter) lParam).OracleType = OracleType.Number;
               lParam.ParameterName = "P_FL_UPDONLYSTATUS";
               lParam.Direction = ParameterDirection.Input;
               // The flag is converted with DBToDecimal and sent as a Number; when the key is
               // absent the procedure receives DBNull.
               if (pValues.ContainsKey(TableDefinitions.CondoTd._FL_UPDONLYSTATUS))
                  lParam.Value = pValues[TableDefinitions.CondoTd._FL_UPDONLYSTATUS].DBToDecimal();
               else
                  lParam.Value = DBNull.Value;
               lParams.Add(lParam);

               // All parameters are added in one batch after they are built. The Parameters[1],
               // [2] and [3] reads below index into this list, so inserting a parameter before
               // P_CND_ID shifts every read.
               lSaveSql.Parameters.AddRange(lParams);
               lSaveSql.ExecuteNonQueryProc();
               // Example: P_RESULT 0 means ReturnObject becomes the post-call value of P_CND_ID.
               // P_RESULT 5 means the text of P_RESULT_MSG is added as an error message, and
               // ReturnObject is not assigned here.
               if (lSaveSql.Parameters[1].Value.ToString() != "0")
                  lReturn.AddErrorMessage(lSaveSql.Parameters[2].Value.ToString());
               else
                  lReturn.ReturnObject = lSaveSql.Parameters[3].Value;
            }
            catch (Exception ex)
            {
               // Any exception from building parameters or running the procedure is wrapped and
               // stored, so callers must check OperationException as well as the error messages.
               lReturn.OperationException = new SerializableException(ex);
            }
         }

         return lReturn;
      }


      /// <summary>
      /// Method that is used to get condominium information.
      /// </summary>
      /// <param name="pFieldValues">Field values those are used as criteria.</param>
      /// <param name="pPage">Page identifier.</param>
      /// <param name="pRowCount">Maximum number of rows to fetch.</param>
      /// <returns><see cref="OperationResult"/>instance.</returns>
      public static OperationResult List(ConnectionInfo pConnInfo,
                                               DataFieldCollection pFieldValues,
                                               int pPage, int pRowCount)
      {
         OperationResult lReturn = new OperationResult();
         List<IDataParameter> lParams = new List<IDataParameter>();
         CYREVIA.Framework.DataBase.Data lData = null;
         // The database is created before the try block, so an exception from CreateDatabase
         // reaches the caller instead of being stored in the result.
         DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
         try
         {
            // No transaction is used here; the query runs against the database created from
            // pConnInfo.
            SqlQuery lSql = new SqlQuery(lDataBase, "WADM_SEL_CONDO");
            IDataParameter lParam = lSql.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                     lParam.ParameterName = "P_PROC_VERSION";
                     lParam.Direction = ParameterDirection.Input;
                     // The selection version is again a string assigned to a UInt32-typed
                     // parameter.
                     lParam.Value = "12001";
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.UInt32;
            lParam.ParameterName = "P_RESULT";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = 0;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            ((OracleParameter)lParam).Size = 1000;
            // Position 2 allows up to 1000 characters here, compared with 200 in Save.
            lParam.ParameterName = "P_RESULT_MSG";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = string.Empty;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            // Here the id is sent as VarChar text via ToString, whereas Save sends it as a number.
            // A missing key sends DBNull.
            lParam.ParameterName = "P_CND_ID";
            lParam.Direction = ParameterDirection.Input;
            if (pFieldValues.ContainsKey(TableDefinitions.CondoTd._CND_ID))
               lParam.Value = pFieldValues[TableDefinitions.CondoTd._CND_ID].ToString();
            else
               lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            lParam.ParameterName = "P_CND_DESC";
            lParam.Direction = ParameterDirection.Input;
            if (pFieldValues.ContainsKey(TableDefinitions.CondoTd._CND_DESC))
               lParam.Value = pFieldValues[TableDefinitions.CondoTd._CND_DESC].ToString();
            else
               lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.Char;
            lParam.ParameterName = "P_CND_STATUS";
            lParam.Direction = ParameterDirection.Input;
            if (pFieldValues.ContainsKey(TableDefinitions.CondoTd._CND_STATUS))
               lParam.Value = pFieldValues[TableDefinitions.CondoTd._CND_STATUS].ToString();
            else
               lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.Cursor;
            // The cursor output carries the result rows. lData is still null at this point, so the
            // parameter's initial value is null.
            lParam.ParameterName = "P_CUR";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = lData;
            lParams.Add(lParam);

            lSql.Parameters.AddRange(lParams);
            // Only this overload passes pPage and pRowCount to ExecuteDataTableProc, and it gets
            // back a Framework Data object instead of a DataTable.
            lData = lSql.ExecuteDataTableProc(pPage, pRowCount);
            // The data is stored before the status is checked, so ReturnObject holds whatever came
            // back even when an error message is then added.
            lReturn.ReturnObject = lData;

            // Only a status of exactly "1" is reported as an error here, unlike the "not 0" rule
            // in Save. Example: status 1 adds the P_RESULT_MSG text, while status 0 or 2 adds no
            // message.
            if (lSql.Parameters[1].Value.ToString() == "1")
               lReturn.AddErrorMessage(lSql.Parameters[2].Value.ToString());
         }
         catch (Exception ex)
         {
            // As in Save, the exception is wrapped and stored; a ReturnObject already assigned
            // before the failure point stays on the result.
            lReturn.OperationException = new SerializableException(ex);
         }
         return lReturn;
      }

      /// <summary>
      /// Method that is used to get condominium information.
      /// </summary>
      /// <param name="pCND_ID">Condominium identifier used as criteria.</param>
      /// <returns><see cref="OperationResult"/>instance.</returns>
      public static OperationResult List(ConnectionInfo pConnInfo,
                                               int pCND_ID)
      {
         OperationResult lReturn = new OperationResult();
         List<IDataParameter> lParams = new List<IDataParameter>();
         // This overload and the status overload return a plain DataTable, unlike the paged
         // overload.
         System.Data.DataTable lData = null;
         DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
         try
         {
            SqlQuery lSql = new SqlQuery(lDataBase, "WADM_SEL_CONDO");
            IDataParameter lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.UInt32;
            lParam.ParameterName = "P_PROC_VERSION";
            lParam.Direction = ParameterDirection.Input;
            lParam.Value = "12001";
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.UInt32;
            lParam.ParameterName = "P_RESULT";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = 0;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            ((OracleParameter)lParam).Size = 1000;
            lParam.ParameterName = "P_RESULT_MSG";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = string.Empty;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            lParam.ParameterName = "P_CND_ID";
            lParam.Direction = ParameterDirection.Input;
            // The int id is assigned to a VarChar parameter. Description and status below are
            // always DBNull, so the id is the only criterion this overload sends.
            lParam.Value = pCND_ID;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            lParam.ParameterName = "P_CND_DESC";
            lParam.Direction = ParameterDirection.Input;
            lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.Char;
            lParam.ParameterName = "P_CND_STATUS";
            lParam.Direction = ParameterDirection.Input;
            lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.Cursor;
            lParam.ParameterName = "P_CUR";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = lData;
            lParams.Add(lParam);

            lSql.Parameters.AddRange(lParams);
            // Called without paging arguments, so paging is whatever ExecuteDataTableProc does by
            // default.
            lData = lSql.ExecuteDataTableProc();
            lReturn.ReturnObject = lData;

            // The same rule as the paged overload applies: only status "1" adds an error message,
            // and the rows are returned either way.
            if (lSql.Parameters[1].Value.ToString() == "1")
               lReturn.AddErrorMessage(lSql.Parameters[2].Value.ToString());
         }
         catch (Exception ex)
         {
            lReturn.OperationException = new SerializableException(ex);
         }
         return lReturn;
      }

      /// <summary>
      /// Method that is used to get condominium information.
      /// </summary>
      /// <param name="pCND_STATUS">Condominium status used as criteria.</param>
      /// <returns><see cref="OperationResult"/>instance.</returns>
      public static OperationResult List(ConnectionInfo pConnInfo,
                                               string pCND_STATUS)
      {
         OperationResult lReturn = new OperationResult();
         List<IDataParameter> lParams = new List<IDataParameter>();
         System.Data.DataTable lData = null;
         DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
         try
         {
            SqlQuery lSql = new SqlQuery(lDataBase, "WADM_SEL_CONDO");
            IDataParameter lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.UInt32;
            lParam.ParameterName = "P_PROC_VERSION";
            lParam.Direction = ParameterDirection.Input;
            lParam.Value = "12001";
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.UInt32;
            lParam.ParameterName = "P_RESULT";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = 0;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            ((OracleParameter)lParam).Size = 1000;
            lParam.ParameterName = "P_RESULT_MSG";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = string.Empty;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            // Id and description are always DBNull in this overload, so status is the only
            // criterion sent.
            lParam.ParameterName = "P_CND_ID";
            lParam.Direction = ParameterDirection.Input;
            lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.VarChar;
            lParam.ParameterName = "P_CND_DESC";
            lParam.Direction = ParameterDirection.Input;
            lParam.Value = DBNull.Value;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.Char;
            lParam.ParameterName = "P_CND_STATUS";
            lParam.Direction = ParameterDirection.Input;
            // Null and empty strings are treated alike: both send DBNull, so List(conn, "") sends
            // no status value at all.
            if (string.IsNullOrEmpty(pCND_STATUS))
               lParam.Value = DBNull.Value;
            else
               lParam.Value = pCND_STATUS;
            lParams.Add(lParam);
            lParam = lSql.DataBase.CreateParameter();
            ((OracleParameter)lParam).OracleType = OracleType.Cursor;
            lParam.ParameterName = "P_CUR";
            lParam.Direction = ParameterDirection.Output;
            lParam.Value = lData;
            lParams.Add(lParam);

            lSql.Parameters.AddRange(lParams);
            // The rows come back through the P_CUR cursor parameter, without paging arguments.
            lData = lSql.ExecuteDataTableProc();
            lReturn.ReturnObject = lData;

            // The error is reported only when position 1 equals "1", with the message taken from
            // position 2.
            if (lSql.Parameters[1].Value.ToString() == "1")
               lReturn.AddErrorMessage(lSql.Parameters[2].Value.ToString());
         }
         catch (Exception ex)
         {
            // Wrapped and stored like the other overloads; an exception from CreateDatabase, which
            // runs before the try, is not caught here.
            lReturn.OperationException = new SerializableException(ex);
         }
         return lReturn;
      }
   }

    #endregion Condo
}
