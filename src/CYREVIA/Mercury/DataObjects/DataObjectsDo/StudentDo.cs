/*
 * Reads and updates pre-registered student records through two Oracle stored procedures,
 * WSCH_GETSTUDENT and WSCH_UPDATESTUDENT. Both methods follow one pattern. Each creates a database
 * object from the connection info and builds a positional parameter list that begins with a fixed
 * version input and the P_RESULT and P_RESULT_MSG outputs. It then executes the procedure and
 * turns a status of "1" into an error message on the returned OperationResult. Caller values
 * arrive in a DataFieldCollection keyed by PreRegistrationStudentTd constants, and most of them
 * become DBNull when their key is absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class StudentDo
    {
        /// <summary>
        /// Obtener los pre-matriculados por identificación
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pFieldValues"></param>
        /// <returns>OperationResult</returns>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // The OperationResult is returned on every path. After a normal run, its ReturnObject
            // holds whatever ExecuteDataTableProc produced, and failures show up as error messages
            // or as OperationException rather than as thrown exceptions.
            OperationResult mReturn = new OperationResult();

            List<IDataParameter> mlstParameters = new List<IDataParameter>();

            string mstrMessageError = String.Empty;
            // This is created outside the try block, so an exception while creating the database
            // object is not caught by this method.
            DataBase mclsDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery mclsSqlQuery = new SqlQuery(mclsDatabase, "WSCH_GETSTUDENT");

                IDataParameter mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PROC_VERSION";
                mclsParam.Direction = ParameterDirection.Input;
                // The same fixed number is sent on every call, and nothing in the method varies
                // it.
                mclsParam.Value = 15001;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_RESULT";
                mclsParam.Direction = ParameterDirection.Output;
                mclsParam.Value = 0;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((OracleParameter)mclsParam).Size = 1000;
                mclsParam.ParameterName = "P_RESULT_MSG";
                mclsParam.Direction = ParameterDirection.Output;
                mclsParam.Value = mstrMessageError;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRSTU_ID";
                mclsParam.Direction = ParameterDirection.Input;
                // When the key is present, the value is turned into text and parsed as Int32, so
                // "42" becomes 42. Text that is not a whole number, such as "4.2" or "abc", throws
                // a FormatException, which the catch below stores on the result. When the key is
                // absent, DBNull is sent.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_ID))
                    mclsParam.Value = Int32.Parse(pFieldValues[StudentHistoryTd._PRSTU_ID].ToString());
                else
                    mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Cursor;
                // This ref cursor is the only result-set output declared for the call.
                mclsParam.ParameterName = "P_CURSOR";
                mclsParam.Direction = ParameterDirection.Output;
                mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);

                // P_RESULT and P_RESULT_MSG are read back by index 1 and 2 below, so any new
                // parameter must be added after them to keep those positions.
                mclsSqlQuery.Parameters.AddRange(mlstParameters);

                mReturn.ReturnObject = mclsSqlQuery.ExecuteDataTableProc();
                // Only the exact text "1" marks failure. Any other status leaves the call as a
                // success, and ReturnObject is assigned before the check either way.
                if (mclsSqlQuery.Parameters[1].Value.ToString() == "1")
                    mReturn.AddErrorMessage(mclsSqlQuery.Parameters[2].Value.ToString());
            }

            catch (Exception _e)
            {
                // When this branch runs, ReturnObject stays unset and the exception is kept in a
                // serializable wrapper.
                mReturn.OperationException = new SerializableException(_e);
            }

            return mReturn;
        }
        
        /// <summary>
        /// This sends the full parameter list that WSCH_UPDATESTUDENT expects, in the positional
        /// order it expects. It returns an OperationResult that carries either the procedure's
        /// error message or the "UPDATE_SUCCESFULLY" operation message, and it never sets
        /// ReturnObject. Callers identify the record through the _PRSTU_ID key.
        /// </summary>
        internal static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult mReturn = new OperationResult();

            List<IDataParameter> mlstParameters = new List<IDataParameter>();

            string mstrMessageError = String.Empty;
            // This sits outside the try block, so a failure here is thrown to the caller instead
            // of being stored on the result.
            DataBase mclsDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery mclsSqlQuery = new SqlQuery(mclsDatabase, "WSCH_UPDATESTUDENT");

                IDataParameter mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                mclsParam.ParameterName = "P_PROC_VERSION";
                mclsParam.Direction = ParameterDirection.Input;
                mclsParam.Value = 15001;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.UInt32;
                mclsParam.ParameterName = "P_RESULT";
                mclsParam.Direction = ParameterDirection.Output;
                // The value is an initial placeholder, and the status set by the procedure
                // replaces it after execution.
                mclsParam.Value = 0;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((OracleParameter)mclsParam).Size = 1000;
                mclsParam.ParameterName = "P_RESULT_MSG";
                mclsParam.Direction = ParameterDirection.Output;
                mclsParam.Value = mstrMessageError;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRC_ID_SCHOOLCATEGORY";
                mclsParam.Direction = ParameterDirection.Input;
                // The three school identifiers share one rule. Each is parsed as Int32 when its
                // key is present and sent as DBNull otherwise. A non-numeric value throws before
                // execution and ends up in OperationException, so no update is attempted.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRC_ID_SCHOOLCATEGORY))
                    mclsParam.Value = Int32.Parse(pFieldValues[PreRegistrationStudentTd._PRC_ID_SCHOOLCATEGORY].ToString());
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRC_ID_SCHOOLLEVEL";
                mclsParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRC_ID_SCHOOLLEVEL))
                    mclsParam.Value = Int32.Parse(pFieldValues[PreRegistrationStudentTd._PRC_ID_SCHOOLLEVEL].ToString());
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRC_ID_SCHOOLPERIOD";
                mclsParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRC_ID_SCHOOLPERIOD))
                    mclsParam.Value = Int32.Parse(pFieldValues[PreRegistrationStudentTd._PRC_ID_SCHOOLPERIOD].ToString());
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRS_CODE";
                mclsParam.Direction = ParameterDirection.Input;               
                    // This is always DBNull, so no caller value reaches P_PRS_CODE through this
                    // method.
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_NAME";
                mclsParam.Direction = ParameterDirection.Input;
                // The name fields are passed as the text of the stored value without parsing, and
                // each becomes DBNull when its key is absent. An empty string is passed on as an
                // empty string.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_NAME))
                {
                    mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_NAME].ToString();
                }
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_NAMEMOTHER";
                mclsParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_NAMEMOTHER))
                {
                    mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_NAMEMOTHER].ToString();
                }
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_NAMEFATHER";
                mclsParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_NAMEFATHER))
                {
                    mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_NAMEFATHER].ToString();
                }
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.DateTime;
                mclsParam.ParameterName = "P_PRSTU_BIRTHDATE";
                mclsParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_BIRTHDATE))
                {
                    // DateTime.Parse follows the current culture's date format. Text it cannot
                    // read throws a FormatException, which is caught below, and nothing is sent to
                    // the database.
                    DateTime mdtmPrsBirthDate = DateTime.Parse(pFieldValues[PreRegistrationStudentTd._PRSTU_BIRTHDATE].ToString());
                    // Sent as a DateTime value, so the provider needs no text conversion.
                    mclsParam.Value = mdtmPrsBirthDate;
                }
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRSTU_ACADEMICYEAR";
                mclsParam.Direction = ParameterDirection.Input;               
                 // Like P_PRS_CODE, P_PRSTU_CLASS, P_PRSTU_STATUS and P_USR_ID, this parameter is
                 // always sent as DBNull whatever the collection holds.
                 mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_REGISTRATIONID";
                mclsParam.Direction = ParameterDirection.Input;
                // The registration identifier is sent as text and is not parsed, so any value is
                // accepted on this side.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_REGISTRATIONID))
                    mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_REGISTRATIONID].ToString();
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_CLASS";
                mclsParam.Direction = ParameterDirection.Input;
                 mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_COURSE";
                mclsParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_COURSE))
                {
                    mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_COURSE].ToString();
                }
                else
                    mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_STATUS";
                mclsParam.Direction = ParameterDirection.Input;
                 mclsParam.Value = System.DBNull.Value; 
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.DateTime;
                mclsParam.ParameterName = "P_PRSTU_REGDATE";
                mclsParam.Direction = ParameterDirection.Input;
                // Unlike the optional fields, this value is read without a ContainsKey check, so
                // callers must always supply it. It is passed as the value's text form, whereas
                // the birth date above is parsed into a DateTime first.
                mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_REGDATE].ToString();
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.VarChar;
                mclsParam.ParameterName = "P_PRSTU_REGUSER";
                mclsParam.Direction = ParameterDirection.Input;
                // This is also read without a presence check, so every caller must supply the
                // _PRSTU_REGUSER key.
                mclsParam.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_REGUSER].ToString();
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_PRSTU_ID";
                mclsParam.Direction = ParameterDirection.Input;
                // This id selects the record to update. It is parsed as Int32 in the same way as
                // the school identifiers, and it becomes DBNull when the key is absent.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_ID))
                    mclsParam.Value = Int32.Parse(pFieldValues[PreRegistrationStudentTd._PRSTU_ID].ToString());
                else
                    mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = System.Data.OracleClient.OracleType.Number;
                mclsParam.ParameterName = "P_USR_ID";
                mclsParam.Direction = ParameterDirection.Input;
                mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);


                // The procedure binds these by position, so the order of the additions above must
                // follow its signature. P_RESULT and P_RESULT_MSG also have to remain at indexes 1
                // and 2 for the check below.
                mclsSqlQuery.Parameters.AddRange(mlstParameters);

                // No result set is read here; the call's outcome is reported only through the
                // output parameters.
                mclsSqlQuery.ExecuteNonQueryProc();
                // A status of "1" adds the procedure's message as an error. Any other value,
                // including the initial 0 if the procedure leaves it unchanged, is reported as a
                // successful update.
                if (mclsSqlQuery.Parameters[1].Value.ToString() == "1")
                    mReturn.AddErrorMessage(mclsSqlQuery.Parameters[2].Value.ToString());
                else
                    mReturn.AddOperationMessage("UPDATE_SUCCESFULLY");


            }

            catch (Exception _e)
            {
                // An exception raised anywhere in the try block, including a parse failure, skips
                // the status check and is kept on the result.
                mReturn.OperationException = new SerializableException(_e);
            }

            // The same object is returned whether the update succeeded, was rejected by the
            // procedure, or failed with an exception.
            return mReturn;
        }
    }
}
