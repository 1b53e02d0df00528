/*
 * Wraps the Oracle stored procedures INS_IMAGESMT, UPD_IMAGESMT and WADM_SEL_IMAGESMT for
 * ImagesMTTd. Each method turns a DataFieldCollection or an id into Oracle parameters and returns
 * an OperationResult. Insert and Update run inside a Transaction supplied by the caller, while the
 * three List overloads open their own database from ConnectionInfo. Every method adds
 * P_PROC_VERSION, P_RESULT and P_RESULT_MSG as its first three parameters and later reads the
 * outcome back by index, so the order in which parameters are added must stay in step with those
 * index reads. Procedure failures become error messages, and exceptions raised inside the try
 * become OperationException instead of being thrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// The class holds no state: every method builds its own SqlQuery and parameter list, so calls
	/// share nothing between them.
	/// </summary>
	public static class ImagesMTDo
	{
		#region Insert
		/// <summary>
		/// Inserts one row through INS_IMAGESMT using the caller's transaction. On success
		/// ReturnObject holds whatever the procedure wrote to P_IMGMT_ID; on failure the result
		/// carries P_RESULT_MSG as an error message instead. All six input fields are read from
		/// pValues without a ContainsKey check, so every key is expected to be present.
		/// </summary>
		public static OperationResult Insert(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
		{
			OperationResult lOpResult = new OperationResult(ImagesMTTd.TableName, "ImagesMTDo");
			IDataParameter lParam;
			List<IDataParameter> lParameters = new List<IDataParameter>();
			SqlQuery lQuery = null;

			// The result is built with the table and class names, and its IsValid gates the whole
			// call; when it is false nothing runs and the empty result is returned.
			if (lOpResult.IsValid)
			{
				try
				{
					// Each parameter is created by the query's DataBase and then cast to
					// OracleParameter to set its OracleType; a non-Oracle parameter would throw at
					// the cast, and that exception lands in OperationException.
					lQuery = new SqlQuery(pTransaction, "INS_IMAGESMT");

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.UInt32;
					lParam.ParameterName = "P_PROC_VERSION";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = "11001";
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Number;
					// This parameter ends up at index 1 of the final list, which is the index read
					// after execution to decide success.
					lParam.ParameterName = "P_RESULT";
					lParam.Direction = ParameterDirection.Output;
					lParam.Value = 0;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.VarChar;
					((OracleParameter)lParam).Size = 200;
					// Index 2. Output VarChar parameters need a Size to receive text, and here the
					// message is limited to 200.
					lParam.ParameterName = "P_RESULT_MSG";
					lParam.Direction = ParameterDirection.Output;
					lParam.Value = string.Empty;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.UInt32;
					// Index 3. The value the procedure writes here becomes ReturnObject on
					// success.
					lParam.ParameterName = "P_IMGMT_ID";
					lParam.Direction = ParameterDirection.Output;
					lParam.Value = 0;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.UInt32;
					lParam.ParameterName = "P_IMGT_ID";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGT_ID].DBToDecimal();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.VarChar;
					lParam.ParameterName = "P_IMGMT_DESC";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_DESC].ToString();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Number;
					lParam.ParameterName = "P_IMGMT_CHANGETIME";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_CHANGETIME].ToString();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Char;
					lParam.ParameterName = "P_IMGMT_STATUS";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_STATUS].ToString();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.DateTime;
					lParam.ParameterName = "P_IMGMT_REGDATE";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_REGDATE].DBToDateTime();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.VarChar;
					lParam.ParameterName = "P_IMGMT_REGUSER";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_REGUSER].ToString();
					lParameters.Add(lParam);

					// The parameters are added in the order they were built, which is what the
					// index reads below rely on.
					lQuery.Parameters.AddRange(lParameters);

					lQuery.ExecuteNonQueryProc();

					// Any P_RESULT other than "0" counts as failure; for example, a result of 1 or
					// -1 adds the message and leaves ReturnObject unset.
					if (lQuery.Parameters[1].Value.ToString() != "0")
						lOpResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
					else
						lOpResult.ReturnObject = lQuery.Parameters[3].Value;
				}
				catch (Exception ex)
				{
					// Exceptions from building, executing or reading parameters are wrapped here,
					// including a null output value hitting ToString, so they never reach the
					// caller.
					lOpResult.OperationException = new SerializableException(ex);
				}

			}

			return lOpResult;
		}
		#endregion

		#region Update
		/// <summary>
		/// Updates a row through UPD_IMAGESMT in the caller's transaction. P_IMGT_ID, P_IMGMT_DESC
		/// and P_IMGMT_CHANGETIME are sent as DBNull when their keys are absent. The id, status,
		/// regdate, reguser and FL_UPDONLYSTATUS keys are read unconditionally. The arguments come
		/// in the reverse order to Insert, with the transaction first.
		/// </summary>
		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			OperationResult lOpResult = new OperationResult(ImagesMTTd.TableName, "ImagesMTDo");
			IDataParameter lParam;
			List<IDataParameter> lParameters = new List<IDataParameter>();
			SqlQuery lQuery = null;

			if (lOpResult.IsValid)
			{
				try
				{
					lQuery = new SqlQuery(pTransaction, "UPD_IMAGESMT");

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.UInt32;
					lParam.ParameterName = "P_PROC_VERSION";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = "11001";
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Number;
					lParam.ParameterName = "P_RESULT";
					lParam.Direction = ParameterDirection.Output;
					lParam.Value = 0;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.VarChar;
					((OracleParameter)lParam).Size = 200;
					lParam.ParameterName = "P_RESULT_MSG";
					lParam.Direction = ParameterDirection.Output;
					lParam.Value = string.Empty;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.UInt32;
					lParam.ParameterName = "P_IMGMT_ID";
					lParam.Direction = ParameterDirection.Input;
					// Here P_IMGMT_ID is an input, so the ReturnObject read at index 3 below hands
					// back the value set on this line rather than a procedure output.
					lParam.Value = pValues[ImagesMTTd._IMGMT_ID].DBToDecimal();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.UInt32;
					lParam.ParameterName = "P_IMGT_ID";
					lParam.Direction = ParameterDirection.Input;
					// When the key is absent, DBNull is sent and pValues is not read for this
					// field.
					if (pValues.ContainsKey(ImagesMTTd._IMGT_ID))
						lParam.Value = pValues[ImagesMTTd._IMGT_ID].DBToDecimal();
					else
						lParam.Value = DBNull.Value;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.VarChar;
					lParam.ParameterName = "P_IMGMT_DESC";
					lParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ImagesMTTd._IMGMT_DESC))
						lParam.Value = pValues[ImagesMTTd._IMGMT_DESC].ToString();
					else
						lParam.Value = DBNull.Value;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Number;
					lParam.ParameterName = "P_IMGMT_CHANGETIME";
					lParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ImagesMTTd._IMGMT_CHANGETIME))
						lParam.Value = pValues[ImagesMTTd._IMGMT_CHANGETIME].DBToDecimal();
					else
						lParam.Value = DBNull.Value;
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Char;
					lParam.ParameterName = "P_IMGMT_STATUS";
					lParam.Direction = ParameterDirection.Input;
					// This field and those after it are read without a ContainsKey check, unlike
					// the three optional fields above.
					lParam.Value = pValues[ImagesMTTd._IMGMT_STATUS].ToString();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.DateTime;
					lParam.ParameterName = "P_IMGMT_REGDATE";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_REGDATE].DBToDateTime();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.VarChar;
					lParam.ParameterName = "P_IMGMT_REGUSER";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._IMGMT_REGUSER].ToString();
					lParameters.Add(lParam);

					lParam = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Number;
					lParam.ParameterName = "P_FL_UPDONLYSTATUS";
					lParam.Direction = ParameterDirection.Input;
					lParam.Value = pValues[ImagesMTTd._FL_UPDONLYSTATUS].DBToDecimal();
					lParameters.Add(lParam);

					lQuery.Parameters.AddRange(lParameters);

					lQuery.ExecuteNonQueryProc();

					// The same rule as Insert applies: anything but "0" is a failure and stores
					// P_RESULT_MSG as the error.
					if (lQuery.Parameters[1].Value.ToString() != "0")
						lOpResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
					else
						lOpResult.ReturnObject = lQuery.Parameters[3].Value;
				}
				catch (Exception ex)
				{
					lOpResult.OperationException = new SerializableException(ex);
				}

			}

			return lOpResult;
		}
		#endregion

		#region List
		/// <summary>
		/// Pages through WADM_SEL_IMAGESMT with optional filters P_IMGMT_ID, P_IMGMT_DESC,
		/// P_IMGT_ID and P_IMGMT_STATUS, each sent as DBNull when its key is absent. pPage and
		/// pRowCount go to ExecuteDataTableProc, and the rows come back as a Data object rather
		/// than a DataTable.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
		{
			// This uses the default constructor and, unlike Insert and Update, has no IsValid
			// check.
			OperationResult lOpResult = new OperationResult();
			IDataParameter lParam;
			List<IDataParameter> lParameters = new List<IDataParameter>();
			Data lData = null;
			DataBase lDataBase;

			// The database is created before the try, so a failure here is thrown to the caller
			// instead of being stored in the result.
			lDataBase = Instance.CreateDatabase(pConnInfo);

			try
			{
				// All three List overloads call this procedure with the same parameter names and
				// order; they differ only in where the filter values come from and whether paging
				// is passed.
				SqlQuery lQuery = new SqlQuery(lDataBase, "WADM_SEL_IMAGESMT");

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_PROC_VERSION";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = "11001";
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_RESULT";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = 0;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				((OracleParameter)lParam).Size = 1000;
				lParam.ParameterName = "P_RESULT_MSG";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = string.Empty;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_IMGMT_ID";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGMT_ID))
					lParam.Value = pFieldValues[ImagesMTTd._IMGMT_ID].DBToDecimal();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				lParam.ParameterName = "P_IMGMT_DESC";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGMT_DESC))
					lParam.Value = pFieldValues[ImagesMTTd._IMGMT_DESC].ToString();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_IMGT_ID";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGT_ID))
					lParam.Value = pFieldValues[ImagesMTTd._IMGT_ID].DBToDecimal();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				lParam.ParameterName = "P_IMGMT_STATUS";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGMT_STATUS))
					lParam.Value = pFieldValues[ImagesMTTd._IMGMT_STATUS].ToString();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.Cursor;
				lParam.ParameterName = "P_CUR";
				lParam.Direction = ParameterDirection.Output;
				// lData is still null at this point, so the cursor parameter starts with no value;
				// the rows are taken from the return value of ExecuteDataTableProc, not from this
				// parameter.
				lParam.Value = lData;
				lParameters.Add(lParam);

				lQuery.Parameters.AddRange(lParameters);

				// Page and row count are passed through unchanged to the query.
				lData = lQuery.ExecuteDataTableProc(pPage, pRowCount);

				// ReturnObject is set before the status check, so a caller can receive both data
				// and an error message.
				lOpResult.ReturnObject = lData;

				// Only a P_RESULT of exactly "1" is treated as an error here; any other value,
				// such as 2, adds no message, unlike the != "0" test in Insert and Update.
				if (lQuery.Parameters[1].Value.ToString() == "1")
				{
					lOpResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
				}
			}
			catch (Exception ex)
			{
				// Execution and parameter errors are stored in the result; ReturnObject keeps
				// whatever was assigned before the exception.
				lOpResult.OperationException = new SerializableException(ex);
			}

			return lOpResult;
		}
		#endregion

		#region List2
		/// <summary>
		/// Runs the same query and filters as the paged overload, but calls ExecuteDataTableProc
		/// without page arguments and returns a DataTable.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{
			OperationResult lOpResult = new OperationResult();
			IDataParameter lParam;
			List<IDataParameter> lParameters = new List<IDataParameter>();
			DataTable lData = null;
			DataBase lDataBase;

			lDataBase = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery lQuery = new SqlQuery(lDataBase, "WADM_SEL_IMAGESMT");

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_PROC_VERSION";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = "11001";
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_RESULT";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = 0;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				((OracleParameter)lParam).Size = 1000;
				lParam.ParameterName = "P_RESULT_MSG";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = string.Empty;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_IMGMT_ID";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGMT_ID))
					lParam.Value = pFieldValues[ImagesMTTd._IMGMT_ID].DBToDecimal();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				lParam.ParameterName = "P_IMGMT_DESC";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGMT_DESC))
					lParam.Value = pFieldValues[ImagesMTTd._IMGMT_DESC].ToString();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_IMGT_ID";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGT_ID))
					lParam.Value = pFieldValues[ImagesMTTd._IMGT_ID].DBToDecimal();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				lParam.ParameterName = "P_IMGMT_STATUS";
				lParam.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesMTTd._IMGMT_STATUS))
					lParam.Value = pFieldValues[ImagesMTTd._IMGMT_STATUS].ToString();
				else
					lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.Cursor;
				lParam.ParameterName = "P_CUR";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = lData;
				lParameters.Add(lParam);

				lQuery.Parameters.AddRange(lParameters);

				lData = lQuery.ExecuteDataTableProc();

				lOpResult.ReturnObject = lData;

				if (lQuery.Parameters[1].Value.ToString() == "1")
				{
					lOpResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
				}
			}
			catch (Exception ex)
			{
				lOpResult.OperationException = new SerializableException(ex);
			}

			return lOpResult;
		}
		#endregion

		#region List3
		/// <summary>
		/// Looks up by a single id: P_IMGMT_ID takes pIMGMT_ID and the other three filters are
		/// always DBNull, so no DataFieldCollection is needed.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, int pIMGMT_ID)
		{
			OperationResult lOpResult = new OperationResult();
			IDataParameter lParam;
			List<IDataParameter> lParameters = new List<IDataParameter>();
			DataTable lData = null;
			DataBase lDataBase;

			lDataBase = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery lQuery = new SqlQuery(lDataBase, "WADM_SEL_IMAGESMT");

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_PROC_VERSION";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = "11001";
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_RESULT";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = 0;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				((OracleParameter)lParam).Size = 1000;
				lParam.ParameterName = "P_RESULT_MSG";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = string.Empty;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_IMGMT_ID";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = pIMGMT_ID;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				lParam.ParameterName = "P_IMGMT_DESC";
				lParam.Direction = ParameterDirection.Input;
				// With the other filters null, pIMGMT_ID is the only filter value sent to the
				// procedure.
				lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_IMGT_ID";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				lParam.ParameterName = "P_IMGMT_STATUS";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = DBNull.Value;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.Cursor;
				lParam.ParameterName = "P_CUR";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = lData;
				lParameters.Add(lParam);

				lQuery.Parameters.AddRange(lParameters);

				lData = lQuery.ExecuteDataTableProc();

				lOpResult.ReturnObject = lData;

				// As in the other overloads, only "1" is an error, and the DataTable is already in
				// ReturnObject when the message is added.
				if (lQuery.Parameters[1].Value.ToString() == "1")
				{
					lOpResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
				}
			}
			catch (Exception ex)
			{
				lOpResult.OperationException = new SerializableException(ex);
			}

			return lOpResult;
		}
		#endregion

	}
}
