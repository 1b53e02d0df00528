/*
 * Calls Oracle stored procedures to insert a personnel record and to fetch a list of operators,
 * and reports each outcome through an OperationResult instead of throwing. Each method builds a
 * SqlQuery for a named procedure, creates parameters through the query's DataBase, casts them to
 * OracleParameter to set Oracle types, collects them in a list and adds them to the query in one
 * AddRange before executing. Every call sends a fixed version number first and gets its status
 * back through P_RESULT and P_RESULT_MSG, which the methods read by position after execution. The
 * two AddPersonnel overloads send identical parameters and differ only in running on a new
 * connection or inside a caller's transaction. Callers must check both the error messages and
 * OperationException on the returned result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no fields, so calls share no state; each method builds its own query and parameter
    /// list.
    /// </summary>
    public static class PersonnelDo
    {
        /// <summary>
        /// Inserts one personnel record on a database created from pConnInfo. Values come from
        /// pFieldValues keyed by PersonnelTd constants, and every value is sent as text through
        /// ToString, so each one must be in a form its declared Oracle type accepts.
        /// </summary>
        public static OperationResult AddPersonnel(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            // Parameters are gathered here and added to the query together, and the list order
            // fixes each parameter's index in lQuery.Parameters.
            List<IDataParameter> lParameters = new List<IDataParameter>();

            //
            // Set up return parameters
            // 
            int lResultCode = 0;
            // These two locals only seed the output parameters' initial values and are not updated
            // afterwards; the outcome is read back from lQuery.Parameters instead.
            string lResultMessage = String.Empty;

            // Created outside the try block, so an exception from CreateDatabase reaches the
            // caller directly instead of being stored in lResult.OperationException.
            DataBase lDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The query runs the named stored procedure on lDb; parameters are attached by
                // name and read back by index.
                SqlQuery lQuery = new SqlQuery(lDb, "WADM_INS_PERSONNEL");

                IDataParameter lPrm;

                // Index 0 in the final parameter list; sends a fixed constant, unchanged across
                // calls.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.UInt32;
                lPrm.ParameterName = "P_PROC_VERSION";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = 15001;
                lParameters.Add(lPrm);

                // Index 1; the procedure writes its status code here, and only the value 1 is
                // treated as an error after execution.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.UInt32;
                lPrm.ParameterName = "P_RESULT";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = lResultCode;
                lParameters.Add(lPrm);

                // Index 2; the Size of 1000 gives the output VarChar room for up to 1000
                // characters of the procedure's message.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar; ((OracleParameter)lPrm).Size = 1000;
                lPrm.ParameterName = "P_RESULT_MSG";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = lResultMessage;
                lParameters.Add(lPrm);

                // Index 3; an output with no initial value that receives the procedure's P_PRS_ID.
                // The method does not copy it into lResult.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_PRS_ID";
                lPrm.Direction = ParameterDirection.Output;
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_USR_ID";
                lPrm.Direction = ParameterDirection.Input;
                // Required field, read without a ContainsKey check, so pFieldValues must hold
                // _USR_ID; any exception from the lookup or ToString is caught below. The same
                // holds for _UT_ID, _PF_ID, _USRUT_SEQNBR, _PRS_STATUS, _PRS_REGUSER and _TP_ID.
                lPrm.Value = pFieldValues[PersonnelTd._USR_ID].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_UT_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._UT_ID].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_PF_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._PF_ID].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_USRUT_SEQNBR";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._USRUT_SEQNBR].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_PRS_HRID";
                lPrm.Direction = ParameterDirection.Input;
                // Optional field: when the key is missing, DBNull.Value sends SQL NULL to the
                // procedure. The same pattern covers comments, blood type, both dates, license,
                // category and temp card.
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_HRID) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_HRID].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_COMMENTS";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_COMMENTS) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_COMMENTS].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_BLOODTYPE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_BLOODTYPE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_BLOODTYPE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                // The date goes out as the text from ToString, so its format must be one the
                // DateTime parameter can convert.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.DateTime;
                lPrm.ParameterName = "P_PRS_DTACTIVE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_DTACTIVE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_DTACTIVE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.DateTime;
                lPrm.ParameterName = "P_PRS_DTINACTIVE";
                lPrm.Direction = ParameterDirection.Input;
                // The collection key is _PRS_DTINATCTIVE while the procedure parameter is
                // P_PRS_DTINACTIVE; the two names must stay paired as written.
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_DTINATCTIVE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_DTINATCTIVE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_LICENSE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_LICENSE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_LICENSE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_CATEGORY";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_CATEGORY) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_CATEGORY].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                // Required like the identifiers above, with no DBNull fallback.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_STATUS";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._PRS_STATUS].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_REGUSER";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._PRS_REGUSER].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_TEMPCARD";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_TEMPCARD) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_TEMPCARD].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                // The last parameter added, at index 17 of the list.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_TP_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._TP_ID].ToString();
                lParameters.Add(lPrm);

                // After this the error check below depends on this order: index 1 is P_RESULT and
                // index 2 is P_RESULT_MSG. Inserting a parameter before them would make the check
                // read the wrong values.
                lQuery.Parameters.AddRange(lParameters);
                // ReturnObject holds whatever ExecuteNonQueryProc returns. The check below then
                // adds P_RESULT_MSG as an error message only when P_RESULT reads "1". For example,
                // a status of 0 leaves the result without messages, while a status of 1 with a
                // message of "X" gives one error message "X" alongside the ReturnObject already
                // set.
                lResult.ReturnObject = lQuery.ExecuteNonQueryProc();
                //Write error code
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // Any exception thrown inside the try block is wrapped and stored rather than
                // rethrown. This includes parameter lookup, execution, or a null output value at
                // ToString. Procedure-reported failures instead arrive as error messages.
                lResult.OperationException = new SerializableException(ex);
            }

            // Returned on every path that reaches here, so callers inspect lResult instead of
            // catching exceptions.
            return lResult;
        }//End AddPersonnel()

        /// <summary>
        /// Sends the same procedure and parameters as the overload above, but runs them inside
        /// pTransaction. This method neither commits nor rolls back, so the insert's fate follows
        /// whatever the caller does with the transaction.
        /// </summary>
        public static OperationResult AddPersonnel(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();

            //
            // Set up return parameters
            // 
            int lResultCode = 0;
            string lResultMessage = String.Empty;

            try
            {
                // Building the query from the transaction replaces the CreateDatabase step, so
                // nothing here runs outside the try block.
                SqlQuery lQuery = new SqlQuery(pTransaction, "WADM_INS_PERSONNEL");

                IDataParameter lPrm;

                // The parameters below mirror the other overload one for one, including their
                // order. A change to the procedure's signature must be applied to both overloads.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.UInt32;
                lPrm.ParameterName = "P_PROC_VERSION";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = 15001;
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.UInt32;
                lPrm.ParameterName = "P_RESULT";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = lResultCode;
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar; ((OracleParameter)lPrm).Size = 1000;
                lPrm.ParameterName = "P_RESULT_MSG";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = lResultMessage;
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_PRS_ID";
                lPrm.Direction = ParameterDirection.Output;
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_USR_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._USR_ID].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_UT_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._UT_ID].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_PF_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._PF_ID].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_USRUT_SEQNBR";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._USRUT_SEQNBR].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_PRS_HRID";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_HRID) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_HRID].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_COMMENTS";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_COMMENTS) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_COMMENTS].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_BLOODTYPE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_BLOODTYPE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_BLOODTYPE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.DateTime;
                lPrm.ParameterName = "P_PRS_DTACTIVE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_DTACTIVE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_DTACTIVE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.DateTime;
                lPrm.ParameterName = "P_PRS_DTINACTIVE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_DTINATCTIVE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_DTINATCTIVE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_LICENSE";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_LICENSE) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_LICENSE].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_CATEGORY";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_CATEGORY) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_CATEGORY].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_STATUS";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._PRS_STATUS].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_REGUSER";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._PRS_REGUSER].ToString();
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar;
                lPrm.ParameterName = "P_PRS_TEMPCARD";
                lPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PersonnelTd._PRS_TEMPCARD) == true)
                {
                    lPrm.Value = pFieldValues[PersonnelTd._PRS_TEMPCARD].ToString();
                }
                else
                {
                    lPrm.Value = DBNull.Value;
                }
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Number;
                lPrm.ParameterName = "P_TP_ID";
                lPrm.Direction = ParameterDirection.Input;
                lPrm.Value = pFieldValues[PersonnelTd._TP_ID].ToString();
                lParameters.Add(lPrm);

                lQuery.Parameters.AddRange(lParameters);
                // As in the other overload, the P_RESULT check by index 1 and message by index 2
                // depend on the list order above.
                lResult.ReturnObject = lQuery.ExecuteNonQueryProc();
                //Write error code
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // An exception is stored on the result and not rethrown, so a caller that must
                // roll back on failure has to check OperationException as well as the error
                // messages.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }//End AddPersonnel()

        /// <summary>
        /// Stored procedure: MAPI_GETOPERATORS
        /// Called: When Mercury Public API retrieves list of operators
        /// </summary>
        public static OperationResult GetOperators(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Fetches the operator list into a DataTable on a connection from pConnInfo. It reads
            // nothing from pFieldValues and sends only the version and output parameters.
            OperationResult lResult = new OperationResult();
            // Stays null and is never assigned to ReturnObject if execution throws, so
            // ReturnObject is unset on that path.
            DataTable lResultDS = null;
            List<IDataParameter> lParameters = new List<IDataParameter>();

            // Only the initial values of the two output parameters; the status is read back from
            // lQuery.Parameters.
            int lErrNumber = 0;
            string lErrMessage = String.Empty;

            // As in AddPersonnel, this is outside the try block, so a failure here propagates to
            // the caller.
            DataBase lDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery lQuery = new SqlQuery(lDb, "MAPI_GETOPERATORS");

                IDataParameter lPrm;

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.UInt32;
                lPrm.ParameterName = "P_PROC_VERSION";
                lPrm.Direction = ParameterDirection.Input;
                // Index 0; a fixed constant, different from the one AddPersonnel sends.
                lPrm.Value = 18001;
                lParameters.Add(lPrm);

                // Index 1 and index 2 below hold the status code and message, matching the
                // positions the error check reads.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.UInt32;
                lPrm.ParameterName = "P_RESULT";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = lErrNumber;
                lParameters.Add(lPrm);

                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.VarChar; ((OracleParameter)lPrm).Size = 1000;
                lPrm.ParameterName = "P_RESULT_MSG";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = lErrMessage;
                lParameters.Add(lPrm);

                // Index 3; an Oracle ref cursor output through which the procedure returns its
                // rows. Its initial value is DBNull because the procedure fills it.
                lPrm = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lPrm).OracleType = OracleType.Cursor;
                lPrm.ParameterName = "P_CURSOR";
                lPrm.Direction = ParameterDirection.Output;
                lPrm.Value = DBNull.Value;
                lParameters.Add(lPrm);

                lQuery.Parameters.AddRange(lParameters);
                // ExecuteDataTableProc runs the procedure and returns the rows as a DataTable,
                // which becomes the result's ReturnObject.
                lResultDS = lQuery.ExecuteDataTableProc();
                // The table is set before the status check, so a result with a status of 1 still
                // carries whatever table was returned, together with the error message.
                lResult.ReturnObject = lResultDS;

                //Write error code
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Wraps any failure from building parameters, executing or reading the status,
                // leaving OperationException as the only sign of it.
                lResult.OperationException = new SerializableException(ex);
            }
            // Returned whether the call succeeded, reported an error through P_RESULT, or threw
            // inside the try block.
            return lResult;
        }//End GetOperators()
    }
}
