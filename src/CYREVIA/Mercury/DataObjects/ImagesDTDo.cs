/*
 * Calls three Oracle stored procedures that insert, update and list image detail rows, and returns
 * each outcome as an OperationResult. Insert and Update run on the caller's Transaction, while
 * List creates its own database from a ConnectionInfo. Each method builds its parameters in a
 * fixed order: first the procedure version, result code and result message, then the data fields
 * taken from a DataFieldCollection keyed by ImagesDTTd constants. After the call, each method
 * reads the output parameters by position. A failure code reported by the procedure becomes an
 * error message, and an exception thrown inside the try block is stored on the result rather than
 * rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static and stateless: each call builds its own SqlQuery and parameter list, so calls share
    /// nothing.
    /// </summary>
    public static class ImagesDTDo
    {
        /// <summary>
        /// Inserts one row from pValues. Every data field is read through the indexer without a
        /// ContainsKey check, unlike the optional fields in Update. On success, ReturnObject holds
        /// the identifier the procedure writes into the P_IMGDT_ID output parameter.
        /// </summary>
        public static OperationResult Insert
        (
            DataFieldCollection pValues,
            CYREVIA.Framework.DataBase.Transaction pTransaction
        )
        {
            OperationResult lvResult = new OperationResult(ImagesDTTd.TableName, "ImagesDTDo");
            IDataParameter lvParam;
            List<IDataParameter> lvParamList = new List<IDataParameter>();
            SqlQuery lvInsertQuery = null;

            if (lvResult.IsValid)
            {
                try
                {
                    // Binding the query to pTransaction runs the insert on the caller's
                    // transaction instead of opening a separate connection here.
                    lvInsertQuery = new SqlQuery(pTransaction, "INS_IMAGESDT");

                    //procedure control
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    // The same version literal is sent by all three methods, so a change for one
                    // procedure means checking the other two.
                    lvParam.ParameterName = "P_PROC_VERSION";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = "11001";
                    lvParamList.Add(lvParam);

                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Number;
                    // Position 1 in the list; the code after execution reads it by index as the
                    // procedure's success flag, where "0" means success.
                    lvParam.ParameterName = "P_RESULT";
                    lvParam.Direction = ParameterDirection.Output;
                    lvParam.Value = 0;
                    lvParamList.Add(lvParam);

                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lvParam).Size = 200;
                    // Position 2, read as the failure text. Insert and Update declare it 200
                    // characters wide, and List declares it 1000.
                    lvParam.ParameterName = "P_RESULT_MSG";
                    lvParam.Direction = ParameterDirection.Output;
                    lvParam.Value = String.Empty;
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_ID
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    // Output at position 3: the procedure fills in the new row's identifier, and
                    // that value becomes ReturnObject on success.
                    lvParam.ParameterName = "P_IMGDT_ID";
                    lvParam.Direction = ParameterDirection.Output;
                    lvParam.Value = 0;
                    lvParamList.Add(lvParam);

                    //fill P_IMGMT_ID
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGMT_ID";
                    lvParam.Direction = ParameterDirection.Input;
                    // Numeric fields go through DBToDecimal before being bound to UInt32
                    // parameters; text fields use ToString and the date uses DBToDateTime.
                    lvParam.Value = pValues[ImagesDTTd._IMGMT_ID].DBToDecimal();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_DATA
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Blob;
                    lvParam.ParameterName = "P_IMGDT_DATA";
                    lvParam.Direction = ParameterDirection.Input;
                    // The image content is passed as the stored object itself, with no conversion,
                    // into a Blob parameter.
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_DATA];
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_ORDER
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGDT_ORDER";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_ORDER].DBToDecimal();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_STATUS
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Char;
                    lvParam.ParameterName = "P_IMGDT_STATUS";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_STATUS].ToString();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_REGDATE
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.DateTime;
                    lvParam.ParameterName = "P_IMGDT_REGDATE";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_REGDATE].DBToDateTime();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_REGUSER
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.VarChar;
                    lvParam.ParameterName = "P_IMGDT_REGUSER";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_REGUSER].ToString();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_FILENAME
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.VarChar;
                    lvParam.ParameterName = "P_IMGDT_FILENAME";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_FILENAME].ToString();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_SIZE
                    lvParam = lvInsertQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGDT_SIZE";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_SIZE].DBToDecimal();
                    lvParamList.Add(lvParam);

                    // The list order is the parameter order the code relies on below: indexes 1, 2
                    // and 3 must stay P_RESULT, P_RESULT_MSG and P_IMGDT_ID. Adding a parameter
                    // before them would shift every index read after execution.
                    lvInsertQuery.Parameters.AddRange(lvParamList);

                    lvInsertQuery.ExecuteNonQueryProc();

                    // The code compares the string form against "0". A result of "1", or any other
                    // value, records P_RESULT_MSG as an error and leaves ReturnObject unset.
                    if (lvInsertQuery.Parameters[1].Value.ToString() != "0")
                        lvResult.AddErrorMessage(lvInsertQuery.Parameters[2].Value.ToString());
                    else
                        lvResult.ReturnObject = lvInsertQuery.Parameters[3].Value;

                }
                catch (Exception ex)
                {
                    // Exceptions from building parameters or executing the procedure are wrapped
                    // rather than thrown. Callers must check OperationException as well as the
                    // error messages.
                    lvResult.OperationException = new SerializableException(ex);
                }
            }

            return lvResult;      
        }

        /// <summary>
        /// Updates the row identified by P_IMGDT_ID. The argument order is reversed compared with
        /// Insert. IMGMT_ID, DATA, ORDER, FILENAME and SIZE are optional and go to the procedure as
        /// DBNull when absent. STATUS, REGDATE, REGUSER and FL_UPDONLYSTATUS are always read from
        /// pValues.
        /// </summary>
        public static OperationResult Update
        (
            CYREVIA.Framework.DataBase.Transaction pTransaction,
            DataFieldCollection pValues
        )
        {
            OperationResult lvResult = new OperationResult(ImagesDTTd.TableName, "ImagesDTDo");
            IDataParameter lvParam;
            List<IDataParameter> lvParamList = new List<IDataParameter>();
            SqlQuery lvUpdateQuery = null;

            if (lvResult.IsValid)
            {
                try
                {
                    lvUpdateQuery = new SqlQuery(pTransaction, "UPD_IMAGESDT");

                    //procedure control
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_PROC_VERSION";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = "11001";
                    lvParamList.Add(lvParam);

                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Number;
                    lvParam.ParameterName = "P_RESULT";
                    lvParam.Direction = ParameterDirection.Output;
                    lvParam.Value = 0;
                    lvParamList.Add(lvParam);

                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lvParam).Size = 200;
                    lvParam.ParameterName = "P_RESULT_MSG";
                    lvParam.Direction = ParameterDirection.Output;
                    lvParam.Value = String.Empty;
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_ID
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGDT_ID";
                    lvParam.Direction = ParameterDirection.Input;
                    // Here the identifier is an input that selects the row, so it must be present
                    // in pValues.
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_ID].DBToDecimal();
                    lvParamList.Add(lvParam);

                    //fill P_IMGMT_ID
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGMT_ID";
                    lvParam.Direction = ParameterDirection.Input;
                    // For optional fields, a missing key sends DBNull. A present value is bound as
                    // stored, without the DBToDecimal conversion Insert applies. What the
                    // procedure does with a null is decided inside it.
                    if (pValues.ContainsKey(ImagesDTTd._IMGMT_ID))
                        lvParam.Value = pValues[ImagesDTTd._IMGMT_ID];
                    else
                        lvParam.Value = DBNull.Value;
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_DATA
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Blob;
                    lvParam.ParameterName = "P_IMGDT_DATA";
                    lvParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ImagesDTTd._IMGDT_DATA))
                        lvParam.Value = pValues[ImagesDTTd._IMGDT_DATA];
                    else
                        lvParam.Value = DBNull.Value;
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_ORDER
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGDT_ORDER";
                    lvParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ImagesDTTd._IMGDT_ORDER))
                        lvParam.Value = pValues[ImagesDTTd._IMGDT_ORDER];
                    else
                        lvParam.Value = DBNull.Value;
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_STATUS
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Char;
                    lvParam.ParameterName = "P_IMGDT_STATUS";
                    lvParam.Direction = ParameterDirection.Input;
                    // Status is read unconditionally, so it must be supplied even for updates that
                    // change nothing else.
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_STATUS].ToString();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_REGDATE
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.DateTime;
                    lvParam.ParameterName = "P_IMGDT_REGDATE";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_REGDATE].DBToDateTime();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_REGUSER
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.VarChar;
                    lvParam.ParameterName = "P_IMGDT_REGUSER";
                    lvParam.Direction = ParameterDirection.Input;
                    lvParam.Value = pValues[ImagesDTTd._IMGDT_REGUSER].ToString();
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_FILENAME
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.VarChar;
                    lvParam.ParameterName = "P_IMGDT_FILENAME";
                    lvParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ImagesDTTd._IMGDT_FILENAME))
                        lvParam.Value = pValues[ImagesDTTd._IMGDT_FILENAME];
                    else
                        lvParam.Value = DBNull.Value;
                    lvParamList.Add(lvParam);

                    //fill P_IMGDT_SIZE
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.UInt32;
                    lvParam.ParameterName = "P_IMGDT_SIZE";
                    lvParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ImagesDTTd._IMGDT_SIZE))
                        lvParam.Value = pValues[ImagesDTTd._IMGDT_SIZE];
                    else
                        lvParam.Value = DBNull.Value;

                    lvParamList.Add(lvParam);

                    //fill P_FL_UPDONLYSTATUS
                    lvParam = lvUpdateQuery.DataBase.CreateParameter();
                    ((OracleParameter)lvParam).OracleType = OracleType.Number;
                    lvParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    lvParam.Direction = ParameterDirection.Input;
                    // A numeric flag read with DBToDecimal; how it changes which columns get
                    // updated is handled inside the procedure.
                    lvParam.Value = pValues[ImagesDTTd._FL_UPDONLYSTATUS].DBToDecimal();
                    lvParamList.Add(lvParam);

                    // Same positional layout as Insert: indexes 1, 2 and 3 are P_RESULT,
                    // P_RESULT_MSG and P_IMGDT_ID.
                    lvUpdateQuery.Parameters.AddRange(lvParamList);
                    lvUpdateQuery.ExecuteNonQueryProc();

                    // On success, ReturnObject is index 3. Here that is the input P_IMGDT_ID, so
                    // the caller gets back the identifier it passed in, as converted by
                    // DBToDecimal.
                    if (lvUpdateQuery.Parameters[1].Value.ToString() != "0")
                        lvResult.AddErrorMessage(lvUpdateQuery.Parameters[2].Value.ToString());
                    else
                        lvResult.ReturnObject = lvUpdateQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    lvResult.OperationException = new SerializableException(ex);
                }
            }

            return lvResult;      
        }

		/// <summary>
		/// Lists rows filtered by IMGMT_ID and STATUS, each sent as DBNull when absent from
		/// pFieldValues. It needs no transaction. CreateDatabase runs before the try block, so an
		/// exception there reaches the caller instead of being stored on the result.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{
			//Set Result.
			OperationResult lvResult = new OperationResult();
			List<IDataParameter> lvParames = new List<IDataParameter>();
			DataTable lvOut_OutCursor = null;
			//Get DataBase.
			DataBase lvDataBase = Instance.CreateDatabase(pConnInfo);

			// Unlike Insert and Update, this method does not check IsValid before querying; the
			// default-constructed OperationResult is used as is.
			try
			{
				//Setup SELECT Query.
				SqlQuery lvSql = new SqlQuery(lvDataBase, "WADM_SEL_IMAGESDT");

				//Set Parameter types, Handling Nulls.

				//P_PROC_VERSION
				IDataParameter lvPARAM = lvSql.DataBase.CreateParameter();
				((OracleParameter)lvPARAM).OracleType = OracleType.UInt32;
				lvPARAM.ParameterName = "P_PROC_VERSION";
				lvPARAM.Direction = ParameterDirection.Input;
				// Same version literal as Insert and Update.
				lvPARAM.Value = "11001";
				lvParames.Add(lvPARAM);

				//P_RESULT
				lvPARAM = lvSql.DataBase.CreateParameter();
				((OracleParameter)lvPARAM).OracleType = OracleType.UInt32;
				// Declared UInt32 here but Number in Insert and Update. Its string form is read
				// after execution at index 1.
				lvPARAM.ParameterName = "P_RESULT";
				lvPARAM.Direction = ParameterDirection.Output;
				lvPARAM.Value = 0;
				lvParames.Add(lvPARAM);

				//P_RESULT_MSG
				//Create a Result Message Parameter.
				lvPARAM = lvSql.DataBase.CreateParameter();
				((OracleParameter)lvPARAM).OracleType = OracleType.VarChar;
				((OracleParameter)lvPARAM).Size = 1000;
				// Index 2. It is wider here, 1000 characters against 200 in the other two methods.
				lvPARAM.ParameterName = "P_RESULT_MSG";
				lvPARAM.Direction = ParameterDirection.Output;
				lvPARAM.Value = String.Empty;
				lvParames.Add(lvPARAM);

				//fill P_IMGMT_ID
				lvPARAM = lvSql.DataBase.CreateParameter();
				((OracleParameter)lvPARAM).OracleType = OracleType.UInt32;
				lvPARAM.ParameterName = "P_IMGMT_ID";
				lvPARAM.Direction = ParameterDirection.Input;
				// When present, the master identifier filter goes through DBToDecimal.
				if (pFieldValues.ContainsKey(ImagesDTTd._IMGMT_ID))
					lvPARAM.Value = pFieldValues[ImagesDTTd._IMGMT_ID].DBToDecimal();
				else
					lvPARAM.Value = DBNull.Value;
				lvParames.Add(lvPARAM);

				//fill P_IMGDT_STATUS
				lvPARAM = lvSql.DataBase.CreateParameter();
				((OracleParameter)lvPARAM).OracleType = OracleType.VarChar;
				// Declared VarChar here, while Insert and Update send status as Char.
				lvPARAM.ParameterName = "P_IMGDT_STATUS";
				lvPARAM.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ImagesDTTd._IMGDT_STATUS))
					lvPARAM.Value = pFieldValues[ImagesDTTd._IMGDT_STATUS].ToString();
				else
					lvPARAM.Value = DBNull.Value;
				lvParames.Add(lvPARAM);


				//P_CUR - Output Cursor
				lvPARAM = lvSql.DataBase.CreateParameter();
				((OracleParameter)lvPARAM).OracleType = OracleType.Cursor;
				// The cursor parameter must stay last in the list. Moving it would not affect the
				// index-based reads of positions 1 and 2, but it changes the order the procedure
				// receives.
				lvPARAM.ParameterName = "P_CUR";
				lvPARAM.Direction = ParameterDirection.Output;
				// The variable is still null at this point. The rows come back as the return value
				// of ExecuteDataTableProc, not through this assignment.
				lvPARAM.Value = lvOut_OutCursor;
				lvParames.Add(lvPARAM);

				//Set Parameters to Query.
				lvSql.Parameters.AddRange(lvParames);

				//Execute Query.
				lvOut_OutCursor = lvSql.ExecuteDataTableProc();
				// ReturnObject is set before the result code is checked, so a caller can receive a
				// table even when an error message is also recorded.
				lvResult.ReturnObject = lvOut_OutCursor;

				//Handle ProcResult
				if (lvSql.Parameters[1].Value.ToString() == "1")
				{//When not successful process...
					lvResult.AddErrorMessage(lvSql.Parameters[2].Value.ToString());
				}
			}
			catch (Exception ex)
			{
				// Failures while building parameters or executing are stored here. ReturnObject
				// keeps whatever value it had when the exception occurred.
				lvResult.OperationException = new SerializableException(ex);
			}

			// Callers should check error messages and OperationException before using ReturnObject
			// as a DataTable.
			return lvResult;
		}
    }
}
