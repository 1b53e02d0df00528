/*
 * Wraps the Oracle stored procedures that insert, update, delete and list validator display lines,
 * and returns each outcome in an OperationResult instead of throwing. Insert, Update and Delete
 * run on the caller's Transaction. Each builds an ordered parameter list in which procedure
 * version, result code and result message come first, then the row's fields, and reads results
 * back by position after execution. List opens its own database from a ConnectionInfo and returns
 * the cursor's rows as a DataTable. Fields missing from the DataFieldCollection are sent as DBNull
 * where the code checks ContainsKey, and are read directly otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data Access class for the validator display lines.
    /// </summary>
    public static class ValidatorDisplaysDTDo
    {
        /// <summary>
        /// Table:ValidatorDisplaysDT
        /// Insert a row into  ValidatorDisplaysDT.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {

            // The result object is created before any database work, and its IsValid flag decides
            // whether the procedure runs at all; when IsValid is false, the same object is
            // returned untouched.
            OperationResult opr = new OperationResult(TableDefinitions.ValidatorDisplaysDTTd.TableName, "ValidatorDisplaysDTDo");
            // One parameter variable is reused for every field: each block creates a new instance,
            // fills it, and adds it to lstParams before the variable is overwritten.
            IDataParameter param;
            List<IDataParameter> lstParams = new List<IDataParameter>();
            SqlQuery sqlQry = null;

            // When this check fails, nothing is executed, and the caller gets the object with no
            // error message, no exception and no ReturnObject.
            if (opr.IsValid)
            {

                // Every failure inside this block, including an InvalidCastException if
                // CreateParameter does not return an OracleParameter, is caught below and stored
                // on the result rather than thrown.
                try
                {
                    // Instantiate Query to execute procedure
                    sqlQry = new SqlQuery(pTransaction, "INS_VALIDATORDISPLAYSDT");

                    //Get a parameter instance for procedure version
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // The order in which parameters are added matters: after execution, index 1 is
                    // read as P_RESULT, index 2 as P_RESULT_MSG and index 3 as P_VDM_CODE, so
                    // inserting or moving a parameter ahead of these breaks the result handling.
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    // The value is given as a string while the type is UInt32, so the provider
                    // must convert it. The same value is used by all four procedures in this
                    // class.
                    param.Value = "11001";

                    lstParams.Add(param);


                    //Get a parameter instance for Result
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Number;
                    // Output code from the procedure; only a value whose text is exactly "0"
                    // counts as success in Insert, Update and Delete.
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;

                    lstParams.Add(param);

                    //Get a parameter instance for Result Message
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    // Output parameters of type VarChar need an explicit Size so that the provider
                    // can reserve a buffer for the message the procedure writes back.
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;

                    lstParams.Add(param);


                    //Get a parameter instance for VDM_CODE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // InputOutput lets the procedure write a value back into this slot, and that
                    // value becomes ReturnObject on success, so the caller receives the code as
                    // the procedure left it.
                    param.ParameterName = "P_VDM_CODE";
                    param.Direction = ParameterDirection.InputOutput;
                    // VDM_CODE, VDD_LINE and VDD_COLUMN are read without a ContainsKey check, so
                    // they must be present in pValues. Any exception raised by a missing key is
                    // caught below.
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDM_CODE].DBToDecimal();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_LINE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // VDD_LINE and VDD_COLUMN are also InputOutput, but the code never reads them
                    // after execution; only index 3 is returned.
                    param.ParameterName = "P_VDD_LINE";
                    param.Direction = ParameterDirection.InputOutput;
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_LINE].DBToDecimal();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_COLUMN
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_COLUMN";
                    param.Direction = ParameterDirection.InputOutput;
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_COLUMN].DBToDecimal();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_FONT
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_FONT";
                    param.Direction = ParameterDirection.Input;

                    // Optional field: when the key is absent, DBNull is sent, so the procedure
                    // receives SQL NULL instead of a default such as 0.
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_FONT)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_FONT].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_TEXT
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_VDD_TEXT";
                    param.Direction = ParameterDirection.Input;

                    // The text is converted with ToString, so any stored object is passed as its
                    // string form; when the key is absent, NULL is sent.
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_TEXT)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_TEXT].ToString();
                    else 
                        param.Value = DBNull.Value;


                    lstParams.Add(param);

                    //Get a parameter instance for VDD_STATUS
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Char;
                    param.ParameterName = "P_VDD_STATUS";
                    param.Direction = ParameterDirection.Input;
                    // Status is required here and is typed as Char, unlike the VarChar status
                    // filter that List sends.
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_STATUS].ToString();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_REGDATE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_VDD_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    // The registration date and the registration user below are required fields;
                    // DBToDateTime converts the stored value before it is bound as an Oracle
                    // DateTime.
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_REGDATE].DBToDateTime();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_REGUSER
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_VDD_REGUSER";
                    param.Direction = ParameterDirection.Input;

                    // The registering user is required; it is sent as text without a presence
                    // check.
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_REGUSER].ToString();

                    lstParams.Add(param);

                    //Get a parameter instance for VFT_ID
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VFT_ID";
                    param.Direction = ParameterDirection.Input;

                    // VFT_ID, font size, color and both margins follow the same optional pattern:
                    // the value is sent if the key is present, and NULL otherwise.
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VFT_ID)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VFT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;


                    lstParams.Add(param);

                    //Get a parameter instance for VDD_FONTSIZE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_FONTSIZE";
                    param.Direction = ParameterDirection.Input;

                    // For example, a pValues holding only the required fields sends NULL for
                    // P_VDD_FONTSIZE, P_VDD_COLOR, P_VDD_MARGINTOP and P_VDD_MARGINBOTTOM.
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_FONTSIZE))
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_FONTSIZE].DBToDecimal();
                    else
                        param.Value = DBNull.Value;


                    lstParams.Add(param);

                     //Get a parameter instance for VDD_Color
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_VDD_COLOR";
                    param.Direction = ParameterDirection.Input;

                    // Color is passed as a string, so it is stored in whatever text form the
                    // caller supplied.
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_COLOR)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_COLOR].ToString();
                    else 
                        param.Value = DBNull.Value;
                    
                    lstParams.Add(param);

                    //Get a parameter instance for VDD_MARGINTOP
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_MARGINTOP";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINTOP))
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINTOP].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_MARGINBOTTOM
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_MARGINBOTTOM";
                    param.Direction = ParameterDirection.Input;
                    
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINBOTTOM))
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINBOTTOM].DBToDecimal();
                    else 
                        param.Value = DBNull.Value;
                    
                    lstParams.Add(param);

                    // All parameters are attached in one step after the list is complete, which
                    // keeps the positional indexes used below equal to the order of the Add calls.
                    sqlQry.Parameters.AddRange(lstParams);

                    // Execute the Insert procedure
                    sqlQry.ExecuteNonQueryProc();

                    // Evaluate Errors from procedure
                    if (sqlQry.Parameters[1].Value.ToString() != "0")
                        opr.AddErrorMessage(sqlQry.Parameters[2].Value.ToString());
                    else
                        opr.ReturnObject = sqlQry.Parameters[3].Value;

                }
                catch (Exception ex)
                {
                    // The exception is wrapped in a SerializableException so the result object can
                    // carry it. ReturnObject stays unset, and any error message already added
                    // remains.
                    opr.OperationException = new SerializableException(ex);
                }
            }
            // On success, ReturnObject holds the VDM_CODE written back by the procedure. On a
            // nonzero result it holds nothing, and the message from P_RESULT_MSG is in the error
            // list. For example, a P_RESULT of 2 fails the "0" test, so the 200-character message
            // buffer is added as an error and the code is not returned.
            return opr;
        }

        /// 
        /// Table:ValidatorDisplaysDT
        /// Update a row into  ValidatorDisplaysDT.
        /// 
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {

            // Update follows the same sequence as Insert: validate, build the ordered parameters,
            // execute on the caller's transaction, then read indexes 1 to 3. Only the direction
            // and optionality of some fields differ.
            OperationResult opr = new OperationResult(TableDefinitions.ValidatorDisplaysMTTd.TableName, "ValidatorDisplaysDTDo");
            IDataParameter param;
            List<IDataParameter> lstParams = new List<IDataParameter>();
            SqlQuery sqlQry = null;

            // The caller's Transaction is passed straight to SqlQuery; this class never commits or
            // rolls back, so that decision stays with the caller.
            if (opr.IsValid)
            {

                try
                {
                    // Instantiate Query to execute procedure
                    sqlQry = new SqlQuery(pTransaction, "UPD_VALIDATORDISPLAYSDT");

                    //Get a parameter instance for procedure version
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";

                    lstParams.Add(param);


                    //Get a parameter instance for Result
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Number;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;

                    lstParams.Add(param);

                    //Get a parameter instance for Result Message
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;

                    lstParams.Add(param);


                    //Get a parameter instance for VDM_CODE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDM_CODE";
                    param.Direction = ParameterDirection.Input;
                    // In Update, VDM_CODE is a plain Input and is required, so ReturnObject on
                    // success is the value set here rather than one produced by the procedure.
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDM_CODE].DBToDecimal();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_LINE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_LINE";
                    param.Direction = ParameterDirection.Input;

                    // Unlike Insert, line and column are optional in Update, and each is sent as
                    // NULL when its key is absent.
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_LINE)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_LINE].DBToDecimal();
                    else 
                        param.Value = DBNull.Value;
                    
                    lstParams.Add(param);

                    //Get a parameter instance for VDD_COLUMN
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_COLUMN";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_COLUMN)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_COLUMN].DBToDecimal();
                    else
                        param.Value = DBNull.Value;


                    lstParams.Add(param);

                    //Get a parameter instance for VDD_FONT
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_FONT";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_FONT)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_FONT].DBToDecimal();
                    else 
                        param.Value = DBNull.Value;
                    
                    lstParams.Add(param);

                    //Get a parameter instance for VDD_TEXT
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_VDD_TEXT";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_TEXT)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_TEXT].ToString();
                    else 
                        param.Value = DBNull.Value;

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_STATUS
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Char;
                    param.ParameterName = "P_VDD_STATUS";
                    param.Direction = ParameterDirection.Input;
                    // Status, registration date and registration user stay required in Update; a
                    // missing key lands in the catch block and nothing is executed.
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_STATUS].ToString();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_REGDATE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_VDD_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_REGDATE].DBToDateTime();

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_REGUSER
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_VDD_REGUSER";
                    param.Direction = ParameterDirection.Input;

                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_REGUSER].ToString();

                    lstParams.Add(param);

                    //Get a parameter instance for VFT_ID
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VFT_ID";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VFT_ID))
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VFT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    // In this method the color parameter is added before font size, the reverse of
                    // Insert; parameters after index 3 are not read back, so this order does not
                    // affect the result handling.
                    lstParams.Add(param);

                    //Get a parameter instance for VDD_Color
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_VDD_COLOR";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_COLOR)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_COLOR].ToString();
                    else 
                        param.Value = DBNull.Value;


                    lstParams.Add(param);

                    //Get a parameter instance for VDD_FONTSIZE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_FONTSIZE";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_FONTSIZE))
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_FONTSIZE].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    lstParams.Add(param);

                    //Get a parameter instance for VDD_MARGINTOP
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_MARGINTOP";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINTOP)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINTOP].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    
                    lstParams.Add(param);

                    //Get a parameter instance for VDD_MARGINBOTTOM
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDD_MARGINBOTTOM";
                    param.Direction = ParameterDirection.Input;
                    
                    if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINBOTTOM)) 
                        param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_MARGINBOTTOM].DBToDecimal();
                    else 
                        param.Value = DBNull.Value;
                    
                    lstParams.Add(param);

                    //Get a parameter instance for FL_UPDONLYSTATUS
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Number;
                    // An extra numeric flag that only Update sends. It is required in pValues and
                    // is converted with DBToDecimal.
                    param.ParameterName = "P_FL_UPDONLYSTATUS";
                    param.Direction = ParameterDirection.Input;
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._FL_UPDONLYSTATUS].DBToDecimal();

                    lstParams.Add(param);

                    // As in Insert, indexes 1, 2 and 3 after this call must remain P_RESULT,
                    // P_RESULT_MSG and P_VDM_CODE.
                    sqlQry.Parameters.AddRange(lstParams);

                    // Execute the Update procedure
                    sqlQry.ExecuteNonQueryProc();

                    // Evaluate Errors from procedure
                    if (sqlQry.Parameters[1].Value.ToString() != "0")
                        opr.AddErrorMessage(sqlQry.Parameters[2].Value.ToString());
                    else
                        opr.ReturnObject = sqlQry.Parameters[3].Value;

                }
                catch (Exception ex)
                {
                    // Failures during parameter building or execution end here, and the method
                    // still returns normally with the exception attached.
                    opr.OperationException = new SerializableException(ex);
                }
            }
            return opr;
        }

        /// 
        /// Table:ValidatorDisplaysDT
        /// Delete a row from  ValidatorDisplaysDT.
        /// 
        public static OperationResult Delete(Transaction pTransaction, decimal pVDM_CODE)
        {

            // Delete sends only the version, the two outputs and VDM_CODE; which rows are removed
            // for that code is decided entirely by the procedure.
            OperationResult opr = new OperationResult(TableDefinitions.ValidatorDisplaysMTTd.TableName, "ValidatorDisplaysDTDo");
            IDataParameter param;
            List<IDataParameter> lstParams = new List<IDataParameter>();
            SqlQuery sqlQry = null;

            if (opr.IsValid)
            {

                try
                {
                    // Instantiate Query to execute procedure
                    sqlQry = new SqlQuery(pTransaction, "DEL_VALIDATORDISPLAYSDT");

                    //Get a parameter instance for procedure version
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";

                    lstParams.Add(param);


                    //Get a parameter instance for Result
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Number;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;

                    lstParams.Add(param);

                    //Get a parameter instance for Result Message
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;

                    lstParams.Add(param);


                    //Get a parameter instance for VDM_CODE
                    param = sqlQry.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_VDM_CODE";
                    param.Direction = ParameterDirection.Input;

                    // The decimal argument is bound directly, with no lookup in a
                    // DataFieldCollection, so Delete cannot fail on a missing key.
                    param.Value = pVDM_CODE;

                    lstParams.Add(param);


                    // With exactly four parameters, index 3 is P_VDM_CODE, which is the value
                    // returned as ReturnObject when P_RESULT is "0".
                    sqlQry.Parameters.AddRange(lstParams);

                    // Execute the Delete procedure
                    sqlQry.ExecuteNonQueryProc();

                    // Evaluate Errors from procedure
                    if (sqlQry.Parameters[1].Value.ToString() != "0")
                        opr.AddErrorMessage(sqlQry.Parameters[2].Value.ToString());
                    else
                        opr.ReturnObject = sqlQry.Parameters[3].Value;

                }
                catch (Exception ex)
                {
                    // As in the other write methods, the exception is stored on the result and the
                    // method returns without rethrowing.
                    opr.OperationException = new SerializableException(ex);
                }
            }
            return opr;
        }

        /// <summary>
        /// Reads display lines through a cursor-returning procedure, optionally filtered by
        /// VDM_CODE and status. It runs on its own connection rather than a transaction and does
        /// not check IsValid. It sets the returned DataTable as ReturnObject before looking at the
        /// result code.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // The parameterless constructor is used here, so no table name or class name is
            // recorded on this result, unlike the write methods.
            OperationResult opr = new OperationResult();
            List<IDataParameter> lstParams = new List<IDataParameter>();
            DataTable dtResults = null;

            // The database is created outside the try block, so an exception from CreateDatabase
            // reaches the caller instead of being stored on the result.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            // Only the query construction, parameter building and execution below are protected by
            // the catch.
            try
            {
                // Instantiate Query to execute procedure
                SqlQuery sqlQry = new SqlQuery(db, "WADM_SEL_VALIDATORDISPLAYSDT");

                //Get a parameter instance for procedure version
                IDataParameter param = sqlQry.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "11001";

                lstParams.Add(param);


                //Get a parameter instance for Result
                param = sqlQry.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // Here P_RESULT is typed UInt32, where the write methods use Number, and the
                // message buffer below allows 1000 characters instead of 200.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;

                lstParams.Add(param);

                //Get a parameter instance for Result Message
                param = sqlQry.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = string.Empty;

                lstParams.Add(param);



                //Get a parameter instance for VDM_CODE
                param = sqlQry.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_VDM_CODE";
                param.Direction = ParameterDirection.Input;

                // Both filters are optional: an absent key sends NULL, leaving the procedure to
                // decide how an absent filter is treated.
                if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDM_CODE))
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDM_CODE].DBToDecimal();
                else 
                    param.Value = DBNull.Value;

                lstParams.Add(param);


                //Get a parameter instance for VDD_STATUS
                param = sqlQry.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                // The status filter is bound as VarChar, while Insert and Update bind status as
                // Char.
                param.ParameterName = "P_VDD_STATUS";
                param.Direction = ParameterDirection.Input;

                if (pValues.ContainsKey(TableDefinitions.ValidatorDisplaysDTTd._VDD_STATUS))
                    param.Value = pValues[TableDefinitions.ValidatorDisplaysDTTd._VDD_STATUS].ToString();
                else 
                    param.Value = DBNull.Value;

                lstParams.Add(param);



                //get a parameter instance for result cursor
                param = sqlQry.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                // The cursor output must be declared with OracleType.Cursor so that the
                // procedure's result set can be read into a table.
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                // dtResults is still null at this point, so the cursor parameter starts with no
                // value and the actual rows come from the return value of ExecuteDataTableProc.
                param.Value = dtResults;

                lstParams.Add(param);

                sqlQry.Parameters.AddRange(lstParams);

                // The procedure's cursor is materialized into a DataTable here; P_RESULT and
                // P_RESULT_MSG are read only after this call returns.
                dtResults = sqlQry.ExecuteDataTableProc();

                // ReturnObject is set before the error check, so the caller receives whatever
                // table was produced even when the procedure reports an error.
                opr.ReturnObject = dtResults;
                // Only a result text of exactly "1" is treated as failure here, unlike the write
                // methods. For example, a P_RESULT of 2 records no error, and the table is
                // returned as if the call succeeded.
                if (sqlQry.Parameters[1].Value.ToString() == "1")
                    opr.AddErrorMessage(sqlQry.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // When an exception occurs after ExecuteDataTableProc has succeeded, ReturnObject
                // may already hold the table alongside the stored exception.
                opr.OperationException = new SerializableException(ex);
            }

            // Callers should check OperationException and the error messages before trusting
            // ReturnObject, since a table can be present in either failure path above.
            return opr;
        }
    }
}
