/*
 * Reads and writes pre-registered student data through Oracle stored procedures. The methods list
 * students and their pending documents, read and append a student's status history, save a student
 * or a pending-document entry, and check a free card. Each method turns a DataFieldCollection into
 * an ordered list of OracleParameters, with version, result code and message at positions 0, 1 and
 * 2, and runs the procedure through SqlQuery. The list, history and card methods open a DataBase
 * from a ConnectionInfo, while the two save methods run on a Transaction the caller passes in.
 * After execution the result code is read back by position: a non-zero code turns the procedure's
 * message into an error, and a returned DataTable or output value goes into ReturnObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Data access for pre-registered students. Every method builds the parameter list of one
    /// stored procedure in the exact order the code later indexes it by, and reports failure
    /// through the returned OperationResult instead of throwing. Callers must check both the error
    /// messages and OperationException.
    /// </summary>
    public static class PreRegistrationStudentDo
    {
        /// <summary>
        /// Unpaged form of List: it passes page 0 and row count 0, which the full overload treats
        /// as a request for the whole result.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo,
                                           DataFieldCollection pFieldValues)
        {
            // Delegating keeps a single copy of the parameter layout, so changes to the
            // procedure's signature only need to be made in the overload below.
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        
        /// <summary>
        /// Page and row count of 0 and 0 together mean an unpaged read; any other pair, including
        /// one zero and one non-zero value, goes to the paged overload.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, 
                                                        DataFieldCollection pFieldValues, 
                                                        Int32 pPage, 
                                                        Int32 pRowCount)
        {
            // vResult is the only thing handed back. It carries the table, the procedure's message
            // as an error, or the wrapped exception.
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            // The database is created before the try block, so an exception raised while creating
            // it reaches the caller directly instead of being stored in OperationException.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Parameters are first collected in vParameters and attached in one AddRange call.
                // The order of the Add calls below is therefore the positional order the indexes
                // after execution rely on.
                SqlQuery vQuery = new SqlQuery(vDataBase, "WADM_SEL_STUDENTS");

                //-- INPUT
                IDataParameter vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0 in the parameter list for this call.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                // Every method sends a fixed P_PROC_VERSION as its first parameter; ListHistory is
                // the only one that uses a different value.
                vParameter.Value = 15001;
                vParameters.Add(vParameter);

                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1. No value is set; the procedure fills it, and the code compares its text
                // form with "0" after execution.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2. The Size of 1000 gives the provider a buffer for the returned message,
                // which an output VarChar parameter needs.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);
                
                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 3, the only filter this procedure receives from the caller.
                vParameter.ParameterName = "P_PRSTU_REGISTRATIONID";
                vParameter.Direction = ParameterDirection.Input;

                // The registration id is sent as text, not as a number, matching the VarChar type
                // of P_PRSTU_REGISTRATIONID. A missing key sends DBNull rather than omitting the
                // parameter, so the positional layout never changes.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_REGISTRATIONID))
                    vParameter.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_REGISTRATIONID].DBToString();
                else
                    vParameter.Value = DBNull.Value;

                // The parameter is added whether or not the key was present, so the parameter
                // count and positions stay the same for every call.
                vParameters.Add(vParameter);

                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
                // Index 4, the cursor the procedure opens. ExecuteDataTableProc turns it into the
                // DataTable stored in ReturnObject.
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                // From here on the parameters can only be told apart by index in the checks below;
                // their names are not used to read values back.
                vQuery.Parameters.AddRange(vParameters);

                // Only the pair 0 and 0 selects the full result; a call such as page 2 with row
                // count 0 still takes the paged path.
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = vQuery.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = vQuery.ExecuteDataTableProc(pPage, pRowCount);

                // Parameters are read back by position, so index 1 must stay P_RESULT and index 2
                // P_RESULT_MSG; inserting or reordering any parameter above them silently reads
                // the wrong value. Any P_RESULT other than "0" turns the procedure's message into
                // an error, while the table already read stays in ReturnObject.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
            }
            catch (Exception vException)
            {
                // Any exception, including an invalid cast or a provider error, is wrapped here
                // and not rethrown. ReturnObject may be unset in that case.
                vResult.OperationException = new SerializableException(vException);
            }

            // Reached on success, on a procedure error and after a caught exception alike. A
            // caller cannot tell these cases apart without inspecting the error messages and
            // OperationException.
            return vResult;
        }


        /// <summary>
        /// Unpaged form of ListPendingDocs, passing 0 and 0 so the full overload reads the whole
        /// result.
        /// </summary>
        public static OperationResult ListPendingDocs(ConnectionInfo pConnInfo,
                                           DataFieldCollection pFieldValues)
        {
            return ListPendingDocs(pConnInfo, pFieldValues, 0, 0);
        }


        /// <summary>
        /// Lists pending documents, filtered by user id and by pending-document entry id; either
        /// key may be absent, in which case DBNull is passed for that filter.
        /// </summary>
        public static OperationResult ListPendingDocs(ConnectionInfo pConnInfo, 
                                                        DataFieldCollection pFieldValues, 
                                                        Int32 pPage, 
                                                        Int32 pRowCount)
        {
            // Same result pattern as List: the table, the message or the wrapped exception all end
            // up in this one object.
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            // As in List, a failure while creating the database is outside the try and is not
            // wrapped.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Layout for this procedure: 0 version, 1 result, 2 message, 3 user id, 4 entry
                // id, 5 cursor.
                SqlQuery vQuery = new SqlQuery(vDataBase, "WADM_SEL_USERSXPENDINGDOCS");

                //-- INPUT
                IDataParameter vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0, fixed at 15001 like the other methods except ListHistory.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 15001;
                vParameters.Add(vParameter);

                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1, filled by the procedure and checked after execution.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2, the message buffer of 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);
                
                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 3. Both filters are numeric and are converted with DBToDecimal before
                // being sent.
                vParameter.ParameterName = "P_USR_ID";
                vParameter.Direction = ParameterDirection.Input;

                // The user id key is read from PreRegistrationStudentTd while the entry id key
                // comes from UsersXPendingDocsTd; callers must fill the collection using these
                // same key constants.
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._USR_ID))
                    vParameter.Value = pFieldValues[PreRegistrationStudentTd._USR_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;

                // Added even when the value is DBNull, so the entry id always stays at index 4.
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 4, the second optional filter. With both keys missing, the procedure
                // receives two DBNull filters.
                vParameter.ParameterName = "P_USRPD_ID";
                vParameter.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(UsersXPendingDocsTd._USRPD_ID))
                    vParameter.Value = pFieldValues[UsersXPendingDocsTd._USRPD_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                    
                // Keeping this Add unconditional holds the cursor at index 5.
                vParameters.Add(vParameter);

                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
                // Index 5. The cursor name is P_CUR here, matching List but not ListHistory.
                vParameter.ParameterName = "P_CUR";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                // Attaches all six parameters in the order built above.
                vQuery.Parameters.AddRange(vParameters);

                // The same page rule as List applies. For example, page 0 with row count 0 reads
                // everything, while page 1 with row count 20 calls the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = vQuery.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = vQuery.ExecuteDataTableProc(pPage, pRowCount);

                // Same positional check as in List: index 1 is P_RESULT and index 2 is
                // P_RESULT_MSG.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
            }
            catch (Exception vException)
            {
                // The exception is wrapped and kept, and the method still returns normally.
                vResult.OperationException = new SerializableException(vException);
            }

            // Returned on every path that gets past database creation.
            return vResult;
        }

        /// <summary>
        /// Writes one status-history entry for a student. Only the user ids, situation and holder
        /// ids come from the caller; the date, text situation, code and PS id are fixed here.
        /// </summary>
        public static OperationResult InsertHistory(ConnectionInfo pConnInfo,
                                                        DataFieldCollection pFieldValues)
        {
            // History is written through a ConnectionInfo, not through a Transaction object as in
            // Save and SavePendingDocs.
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            // Created outside the try block, like in the list methods.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Layout: 0 version, 1 result, 2 message, 3 system user id, 4 user id, 5 situation
                // id, 6 holder id, 7 date, 8 text situation, 9 code, 10 PS id.
                SqlQuery vQuery = new SqlQuery(vDataBase, "WSCH_INSERTSTUDENTLOG");

                //-- INPUT
                IDataParameter vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 15001;
                vParameters.Add(vParameter);

                 
                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1, the only value besides index 2 that is read after execution.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2, message buffer of 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);
                
                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 3, numeric and converted with DBToDecimal.
                vParameter.ParameterName = "P_SU_ID";
                vParameter.Direction = ParameterDirection.Input;
                // The system user and user keys are looked up through SystemUserTd, unlike the
                // other methods that use UserTd or PreRegistrationStudentTd, so the caller must
                // fill the collection with these constants.
                if (pFieldValues.ContainsKey(SystemUserTd._SU_ID))
                    vParameter.Value = pFieldValues[SystemUserTd._SU_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                vParameter.ParameterName = "P_USR_ID";
                vParameter.Direction = ParameterDirection.Input;
                // Index 4. The key is SystemUserTd._USR_ID, not UserTd._USR_ID as in Save, so both
                // keys must be set by the caller using SystemUserTd.
                if (pFieldValues.ContainsKey(SystemUserTd._USR_ID))
                    vParameter.Value = pFieldValues[SystemUserTd._USR_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

				vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 5. The situation id comes from PreRegistrationStudentTd, so the collection
                // mixes keys from two table definitions.
                vParameter.ParameterName = "P_SIT_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._SIT_ID))
                    vParameter.Value = pFieldValues[PreRegistrationStudentTd._SIT_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 6, the holder id, also read through PreRegistrationStudentTd.
                vParameter.ParameterName = "P_HLR_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._HLR_ID))
                    vParameter.Value = pFieldValues[PreRegistrationStudentTd._HLR_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.DateTime;
				// Index 7, typed as DateTime, so the time of day is sent along with the date.
				vParameter.ParameterName = "P_STL_DATE";
                vParameter.Direction = ParameterDirection.Input;
                // The entry time is the application server's local clock at the moment of the
                // call, not a value from the caller or the database.
                vParameter.Value = DateTime.Now;
                vParameters.Add(vParameter);

			    vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 8, a VarChar whose value is fixed below.
                vParameter.ParameterName = "P_STL_SITUACAO";
                vParameter.Direction = ParameterDirection.Input;
                // The text situation is always sent as String.Empty, never from the input
                // collection.
                vParameter.Value = String.Empty;
                vParameters.Add(vParameter);

				vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 9.
                vParameter.ParameterName = "P_STL_COD";
                vParameter.Direction = ParameterDirection.Input;
                // Code and PS id are always sent as DBNull; nothing in the input can set them.
                vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

			    vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 10, the last parameter. Changing the count or order here shifts nothing
                // read back, since only indexes 1 and 2 are checked.
                vParameter.ParameterName = "P_PS_ID";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

				// Attaches all eleven parameters at once in the order built above.
				vQuery.Parameters.AddRange(vParameters);

				// Nothing is read back except P_RESULT and P_RESULT_MSG, so ReturnObject stays
				// unset even on success.
				vQuery.ExecuteNonQueryProc();

                // A non-zero code only adds the message; with a code of "0" the result has neither
                // errors nor a return value.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
            }
            catch (Exception vException)
            {
                // Wrapped and returned rather than rethrown, like every other method here.
                vResult.OperationException = new SerializableException(vException);
            }

            return vResult;
        }


        /// <summary>
        /// Reads the status history of one student by P_PRSTU_ID. It sends 16001 as P_PROC_VERSION
        /// where the other methods send 15001, and it always returns the full, unpaged table.
        /// </summary>
        public static OperationResult ListHistory(ConnectionInfo pConnInfo,
                                           DataFieldCollection pFieldValues)
        {
            // Same result pattern as the other read methods.
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

			// Outside the try, so a failure here is thrown to the caller.
			DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

			try
			{
                // Layout: 0 version, 1 result, 2 message, 3 student id, 4 cursor.
                SqlQuery vQuery = new SqlQuery(vDataBase, "WSCH_LISTSTUDENTLOG");

                //-- INPUT
                IDataParameter vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0; its value differs from the other methods, as noted in the summary
                // above.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 16001;
                vParameters.Add(vParameter);

                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2, message buffer of 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

				//-- INPUT
				vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 3, the single filter. When the key is absent the procedure is called with
                // a DBNull id.
                vParameter.ParameterName = "P_PRSTU_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(PreRegistrationStudentTd._PRSTU_ID))
                    vParameter.Value = pFieldValues[PreRegistrationStudentTd._PRSTU_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                // Added even when the value is DBNull, so the cursor stays at index 4.
                vParameters.Add(vParameter);

				//-- OUTPUT
				vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Cursor;
				// The cursor here is named P_CURSOR, not P_CUR as in the list methods; the name
				// must match the procedure's own parameter.
				vParameter.ParameterName = "P_CURSOR";
                // Index 4, the output cursor read into the DataTable.
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                // Attaches the five parameters in the order built above.
                vQuery.Parameters.AddRange(vParameters);

				// The table is stored first; P_RESULT is then read back by position as in List, so a
				// message the procedure returns is added to the result here.
				vResult.ReturnObject = vQuery.ExecuteDataTableProc();

                // Unlike Save, the table is not withheld on error: both ReturnObject and the error
                // message can be set together.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
			}
			catch (Exception vException)
			{
                // The exception is kept in the result; ReturnObject is only set if execution
                // returned before the failure.
                vResult.OperationException = new SerializableException(vException);
			}
            // Returned on every path that reaches the try block.
            return vResult;
        }



        /// <summary>
        /// Saves a student with name, parents, birth date, gender, address and document data in one
        /// procedure call. It runs inside the caller's transaction; commit or rollback is left to
        /// the caller.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues,
                                                            Transaction pTransaction)
        {
            // The result is labelled with ElderlyTd.TableName and "ElderlyDo", which is what any
            // consumer of these labels will see for this method.
            OperationResult vResult = new OperationResult(ElderlyTd.TableName,
                                                           "ElderlyDo");
            // Declared outside the try and reused for each parameter; every new parameter is
            // created fresh before being added.
            IDataParameter vParameter;
            // Collects the parameters in the positional order that the result check relies on.
            List<IDataParameter> vParameters = new List<IDataParameter>();

            try
            {
                // The query is bound to pTransaction, so the connection comes from the transaction
                // rather than from a ConnectionInfo.
                SqlQuery vQuery = new SqlQuery(pTransaction, "WADM_SAVE_STUDENTS");

                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 15001;
                vParameters.Add(vParameter);


                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1, checked after execution.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2, message buffer of 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 3, the registering user sent as text.
                vParameter.ParameterName = "P_USR_REGUSER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_REGUSER))
                    vParameter.Value = pValues[UserTd._USR_REGUSER].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                //-- INPUT/OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 4. This is the value copied into ReturnObject on success, so any parameter
                // inserted before it changes what is returned.
                vParameter.ParameterName = "P_USR_ID";
                // InputOutput so the same parameter carries an existing id in and the saved id
                // out; sending DBNull here is how a new student is requested.
                vParameter.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(UserTd._USR_ID))
                    vParameter.Value = pValues[UserTd._USR_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                
                //
                // Parâmetros input específicos para a sp de salvar o aluno
                //
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.VarChar;
                // From here on every parameter is a plain input. The keys come from UserTd,
                // UserAddressesTd and UserDocumentsTd, so the caller's collection must be filled
                // with those constants.
                vParameter.ParameterName = "P_USR_NAMEFATHER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_NAMEFATHER))
                    vParameter.Value = pValues[UserTd._USR_NAMEFATHER].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.VarChar;
                // Index 6, the mother's name.
                vParameter.ParameterName = "P_USR_NAMEMOTHER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_NAMEMOTHER))
                    vParameter.Value = pValues[UserTd._USR_NAMEMOTHER].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.DateTime;
                // Index 7. The birth date is converted with DBToDateTime and sent with DateTime
                // type.
                vParameter.ParameterName = "P_USR_BIRTHDATE";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_BIRTHDATE))
                    vParameter.Value = pValues[UserTd._USR_BIRTHDATE].DBToDateTime();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // Gender is sent as a fixed-length Char parameter while every other text field
                // here is VarChar.
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.Char;
                // Index 8, converted with DBToString like the text fields.
                vParameter.ParameterName = "P_USR_GENDER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_GENDER))
                    vParameter.Value = pValues[UserTd._USR_GENDER].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.VarChar;
                // Index 9, the student's name.
                vParameter.ParameterName = "P_USR_NAME";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_NAME))
                    vParameter.Value = pValues[UserTd._USR_NAME].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.VarChar;
                // Index 10, start of the address block read from UserAddressesTd.
                vParameter.ParameterName = "P_USRADD_ZIP";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ZIP))
                    vParameter.Value = pValues[UserAddressesTd._USRADD_ZIP].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.VarChar;
                // Index 11, the district.
                vParameter.ParameterName = "P_USRADD_DISTRICT";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_DISTRICT))
                    vParameter.Value = pValues[UserAddressesTd._USRADD_DISTRICT].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter) vParameter).OracleType = OracleType.Number;
                // Index 12. The city is sent both as a numeric id here and as text in
                // P_USRADD_CITY right after.
                vParameter.ParameterName = "P_CIT_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._CIT_ID))
                    vParameter.Value = pValues[UserAddressesTd._CIT_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);


                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 13, the city name as text.
                vParameter.ParameterName = "P_USRADD_CITY";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_CITY))
                    vParameter.Value = pValues[UserAddressesTd._USRADD_CITY].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 14.
                vParameter.ParameterName = "P_USRADD_ADDRESS";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ADDRESS))
                    vParameter.Value = pValues[UserAddressesTd._USRADD_ADDRESS].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 15. The address number is sent as VarChar, not Number.
                vParameter.ParameterName = "P_USRADD_ADDNBR";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ADDNBR))
                    vParameter.Value = pValues[UserAddressesTd._USRADD_ADDNBR].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 16, the address complement.
                vParameter.ParameterName = "P_USRADD_ADDCOMP";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ADDCOMP))
                    vParameter.Value = pValues[UserAddressesTd._USRADD_ADDCOMP].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 17, start of the document block read from UserDocumentsTd.
                vParameter.ParameterName = "P_USRDOC_NUMBER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER))
                    vParameter.Value = pValues[UserDocumentsTd._USRDOC_NUMBER].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);
                
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 18, the issuing institution.
                vParameter.ParameterName = "P_USRDOC_INSTITUTION";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserDocumentsTd._USRDOC_INSTITUTION))
                    vParameter.Value = pValues[UserDocumentsTd._USRDOC_INSTITUTION].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 19, the last parameter.
                vParameter.ParameterName = "P_USRDOC_CPF";
                vParameter.Direction = ParameterDirection.Input;
                // The collection key is _USRDOC_NUMBER_CPF while the procedure parameter is
                // P_USRDOC_CPF; the two names differ on purpose of mapping and must be kept
                // aligned.
                if (pValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER_CPF))
                    vParameter.Value = pValues[UserDocumentsTd._USRDOC_NUMBER_CPF].DBToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                // Attaches all twenty parameters; none of them after index 4 is read back.
                vQuery.Parameters.AddRange(vParameters);

                // Runs the procedure without reading a result set; output values are then
                // available on the parameters.
                vQuery.ExecuteNonQueryProc();

                // On a non-zero code only the message is recorded and ReturnObject stays unset. On
                // "0" the value at index 4, P_USR_ID, is returned, so a caller that sent DBNull
                // gets the id the procedure wrote back.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vQuery.Parameters[4].Value;
            }
            catch (Exception vException)
            {
                // The transaction is not touched here; the caller decides whether to roll back
                // after seeing the exception or error.
                vResult.OperationException = new SerializableException(vException);
            }

            // The caller should check the result before committing pTransaction.
            return vResult;
        }


        /// <summary>
        /// Saves one pending-document entry for a user inside the caller's transaction and returns
        /// its entry id.
        /// </summary>
        public static OperationResult SavePendingDocs(DataFieldCollection pValues,
                                                            Transaction pTransaction)
        {
            // Unlike Save, the result here is labelled with this class's own name and the
            // pending-document table.
            OperationResult vResult = new OperationResult(PendingDocTd.TableName,
                                                          "PreRegistrationStudentDo");
            // Reused for each parameter in turn.
            IDataParameter vParameter;
            List<IDataParameter> vParameters = new List<IDataParameter>();

            try
            {
                // Bound to the caller's transaction, so this entry is written together with
                // whatever else the caller has done in it.
                SqlQuery vQuery = new SqlQuery(pTransaction, "WADM_SAVE_USERSXPENDINGDOCS");

                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 15001;
                vParameters.Add(vParameter);


                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2, message buffer of 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                //-- INPUT/OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 3. This is the value returned on success, so it must stay directly after
                // the message.
                vParameter.ParameterName = "P_USRPD_ID";
                // InputOutput: an existing entry id updates that entry, and DBNull asks the
                // procedure to create one and write its id back.
                vParameter.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(UsersXPendingDocsTd._USRPD_ID))
                    vParameter.Value = pValues[UsersXPendingDocsTd._USRPD_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);


                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 4. The user id key comes from UserTd here, while ListPendingDocs reads it
                // through PreRegistrationStudentTd.
                vParameter.ParameterName = "P_USR_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_ID))
                    vParameter.Value = pValues[UserTd._USR_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 5, the pending document being linked to the user.
                vParameter.ParameterName = "P_PEND_ID";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(PendingDocTd._PEND_ID))
                    vParameter.Value = pValues[PendingDocTd._PEND_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);


                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 6. The status and registering-user values use ToString on the field value,
                // where the other text fields in this class use DBToString.
                vParameter.ParameterName = "P_USRPD_STATUS";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UsersXPendingDocsTd._USRPD_STATUS))
                    vParameter.Value = pValues[UsersXPendingDocsTd._USRPD_STATUS].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);


                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                // Index 7, the last parameter.
                vParameter.ParameterName = "P_USRPD_REGUSER";
                vParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UsersXPendingDocsTd._USRPD_REGUSER))
                    vParameter.Value = pValues[UsersXPendingDocsTd._USRPD_REGUSER].ToString();
                else
                    vParameter.Value = DBNull.Value;
                vParameters.Add(vParameter);


                // Attaches the eight parameters in the order built above.
                vQuery.Parameters.AddRange(vParameters);

                // Runs without a result set; only output values are read afterwards.
                vQuery.ExecuteNonQueryProc();

                // On "0" the entry id at index 3 becomes ReturnObject, whether it was passed in or
                // created by the procedure; on any other code only the message is kept.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vQuery.Parameters[3].Value;
            }
            catch (Exception vException)
            {
                // The caller's transaction is left as it is; rollback is up to the caller.
                vResult.OperationException = new SerializableException(vException);
            }

            // Returned on every path, since this method creates no database outside the try block.
            return vResult;
        }

        /// <summary>
        /// Checks whether the pre-registered student's free transit card is valid. The answer comes
        /// back in P_ISVALID and is returned only when P_RESULT is "0".
        /// </summary>
        public static OperationResult VerifyFreeCard(ConnectionInfo pConnInfo, 
                                                     DataFieldCollection pValues)
        {
            // Holds either the validity value, the procedure's message or the exception.
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParameters = new List<IDataParameter>();

            // Outside the try block, so an exception while creating the database is thrown to the
            // caller.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Declared inside the try here, unlike the other methods, but used the same way.
                IDataParameter vParameter;

                // Layout: 0 version, 1 result, 2 message, 3 student id, 4 validity flag.
                SqlQuery vQuery = new SqlQuery(vDataBase, "WSCH_VERIFYSTUFREECARD");

                //-- INPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 0.
                vParameter.ParameterName = "P_PROC_VERSION";
                vParameter.Direction = ParameterDirection.Input;
                vParameter.Value = 15001;
                vParameters.Add(vParameter);

                //-- OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 1.
                vParameter.ParameterName = "P_RESULT";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vParameter).Size = 1000;
                // Index 2, message buffer of 1000 characters.
                vParameter.ParameterName = "P_RESULT_MSG";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);
                
                //-- INPUT/OUTPUT
                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Number;
                // Index 3, the student whose card is checked.
                vParameter.ParameterName = "P_PRSTU_ID";
                // Declared InputOutput, though only P_ISVALID is read back afterwards; the id must
                // still sit at index 3 so that P_ISVALID stays at index 4.
                vParameter.Direction = ParameterDirection.InputOutput;

                if (pValues.ContainsKey(PreRegistrationStudentTd._PRSTU_ID))
                    vParameter.Value = pValues[PreRegistrationStudentTd._PRSTU_ID].DBToDecimal();
                else
                    vParameter.Value = DBNull.Value;

                // Added even when the value is DBNull, keeping the positions fixed.
                vParameters.Add(vParameter);

                vParameter = vQuery.DataBase.CreateParameter();
                ((OracleParameter)vParameter).OracleType = OracleType.Int32;
                // Index 4, an Int32 output that the procedure sets.
                vParameter.ParameterName = "P_ISVALID";
                vParameter.Direction = ParameterDirection.Output;
                vParameters.Add(vParameter);
                
                // Attaches the five parameters in the order built above.
                vQuery.Parameters.AddRange(vParameters);

                // Runs without a result set; P_ISVALID is read from the parameter afterwards.
                vQuery.ExecuteNonQueryProc();

                // ReturnObject receives the raw parameter value as an object, so the caller must
                // convert it; on a non-zero code it stays unset.
                if (vQuery.Parameters[1].Value.ToString() != "0")
                    vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
                else
                    vResult.ReturnObject = vQuery.Parameters[4].Value;
            }
            catch (Exception vException)
            {
                // Wrapped into the result like the other methods; nothing is rethrown.
                vResult.OperationException = new SerializableException(vException);
            }

            // The caller checks errors and OperationException before reading ReturnObject.
            return vResult;
        }
    }
}
