/*
 * Wraps Oracle stored procedures for user groups and for the permissions groups hold on security
 * objects. Each method makes one procedure call and returns an OperationResult. Every method takes
 * the same path: create a database from the connection info, build a SqlQuery for a named
 * procedure, add its parameters in a fixed order, execute it, then read output parameters back by
 * position. In all six methods the first three parameters are the procedure version, a numeric
 * result flag and a result message, so positions 1 and 2 are checked after execution to turn a
 * flag of "1" into an error message. Exceptions raised inside the try blocks, including parse
 * failures on input values, are stored on the result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;



namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// This class contains all the DO methods related to UserGroup and corresponding procedures.
    /// </summary>
    public static class UserGroupDo
    {

        #region Get
        /// <summary>
        /// This method calls the WSCH_LISTUSERGROUP procedure to view the datas in the front end.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFieldValues">DataFieldCollection</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // The caller always gets this object back. Success data, errors the procedure reports
            // and caught exceptions all travel on it rather than being signalled separately.
            OperationResult lOperationResult = new OperationResult();
            // Parameters are collected here and added to the query in one AddRange call. Their
            // order in this list is therefore the order the procedure receives, and the later
            // reads by index (1 and 2) depend on it.
            List<IDataParameter> dalParameters = new List<IDataParameter>();
            string lsErrMsg = string.Empty;

            // The database object is created outside the try block. A failure here reaches the
            // caller as a thrown exception rather than being stored on the result.
            CYREVIA.Framework.DataBase.DataBase mDbCon = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lobjSqlQuery = new SqlQuery(mDbCon, "WSCH_LISTUSERGROUP");

                IDataParameter Parameter = lobjSqlQuery.DataBase.CreateParameter();

                Parameter.ParameterName = "P_PROC_VERSION";
                Parameter.Direction = ParameterDirection.Input;
                // The version number is a fixed input. Every method in this class sends the same
                // value.
                Parameter.Value = 15001;
                dalParameters.Add(Parameter);

                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                // The Number type set on the line above applies to P_PROC_VERSION, because
                // Parameter still refers to that object until it is reassigned here.
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                // P_RESULT sits at position 1. After execution, a value whose text is "1" marks a
                // failure that the procedure reports itself.
                Parameter.ParameterName = "P_RESULT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = 0;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)Parameter).Size = 1000;
                // P_RESULT_MSG sits at position 2 and carries the failure text. Its declared size
                // of 1000 bounds how much text the output can bring back.
                Parameter.ParameterName = "P_RESULT_MSG";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = lsErrMsg;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SG_GROUPID";
                Parameter.Direction = ParameterDirection.Input;
                // When the key is present its value goes through int.Parse. A non-numeric value
                // such as "abc" throws FormatException before the procedure runs, and the catch
                // below stores it. When the key is absent, DBNull is sent instead.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_GROUPID))
                    Parameter.Value = int.Parse(pFieldValues[UserGroupTd._SG_GROUPID].ToString());
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);
                                
                

                

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Cursor;
                // This cursor output is the result set of the procedure.
                Parameter.ParameterName = "P_CURSOR";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                lobjSqlQuery.Parameters.AddRange(dalParameters);

                // The DataTable built from the cursor is stored before the result flag is checked.
                // A result that carries an error message can therefore still carry whatever table
                // came back.
                lOperationResult.ReturnObject = lobjSqlQuery.ExecuteDataTableProc();

                // If P_RESULT comes back as DBNull its text is empty. Only an explicit 1 adds an
                // error message; any other value counts as success.
                if (lobjSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lobjSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Any exception from building parameters, parsing input or executing the procedure
                // ends up here. ReturnObject then holds only what was stored before the failure.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }
        #endregion

        #region List
        /// <summary>
        /// This method calls the WSCH_LISTUSERGROUP procedure to view the datas in the front end.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFieldValues">DataFieldCollection</param>
        /// <returns>OperationResult</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPageSize, int pRowCount, out int pTotalCount)
        {
            OperationResult lOperationResult = new OperationResult();
            List<IDataParameter> dalParameters = new List<IDataParameter>();
            string lsErrMsg = string.Empty;
            CYREVIA.Framework.DataBase.DataBase mDbCon = Instance.CreateDatabase(pConnInfo);
            // Computes the offset of the first row of the requested page. pPageSize acts as a
            // 1-based page index and pRowCount as the number of rows per page. For example,
            // pPageSize 3 with pRowCount 20 gives (3 - 1) * 20 = 40, page 1 gives 0, and pPageSize
            // 0 gives -20. The offset is sent as P_PAGE_NUMBER.
            int liPageNumber = (pPageSize - 1) * pRowCount;
            // Stays 0 unless the procedure returns a non-null total. The out parameter receives it
            // even when an exception is caught.
            int liTotalCount = 0;
            try
            {
                // This is the same procedure that Get calls, but with a different parameter list:
                // a description filter and paging values instead of a group id.
                SqlQuery lobjSqlQuery = new SqlQuery(mDbCon, "WSCH_LISTUSERGROUP");

                IDataParameter Parameter = lobjSqlQuery.DataBase.CreateParameter();

                Parameter.ParameterName = "P_PROC_VERSION";
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = 15001;
                dalParameters.Add(Parameter);

                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_RESULT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = 0;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)Parameter).Size = 1000;
                Parameter.ParameterName = "P_RESULT_MSG";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = lsErrMsg;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_DESC";
                Parameter.Direction = ParameterDirection.Input;
                // The description is passed as text without parsing, so unlike the numeric filters
                // it cannot throw here. An absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_DESC))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_DESC].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_PAGE_SIZE";
                Parameter.Direction = ParameterDirection.Input;
                // P_PAGE_SIZE receives pRowCount, the number of rows per page, not pPageSize.
                Parameter.Value = pRowCount;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_PAGE_NUMBER";
                Parameter.Direction = ParameterDirection.Input;
                // P_PAGE_NUMBER receives the row offset computed above rather than the page index
                // itself.
                Parameter.Value = liPageNumber;
                dalParameters.Add(Parameter);

                // The procedure fills P_TOTAL_COUNT, and the count returned to the caller is read
                // from it after execution.
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_TOTAL_COUNT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_ORDER";
                Parameter.Direction = ParameterDirection.Input;
                // This method never requests an ordering; P_ORDER is always DBNull.
                Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Cursor;
                Parameter.ParameterName = "P_CURSOR";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                lobjSqlQuery.Parameters.AddRange(dalParameters);

                lOperationResult.ReturnObject = lobjSqlQuery.ExecuteDataTableProc();

                // Writes the number of rows in the returned page into the caller's collection,
                // under a key taken from StudentHistoryTd. For a 20-row page this is at most 20,
                // not the database total read below. The caller's collection is changed as a side
                // effect.
                pFieldValues.Add(StudentHistoryTd._P_TOTAL_COUNT, ((DataTable)lOperationResult.ReturnObject).Rows.Count);

                // P_TOTAL_COUNT is at position 6 and holds the total number of matching rows in
                // the database.
                if (lobjSqlQuery.Parameters[6].Value != null && lobjSqlQuery.Parameters[6].Value != DBNull.Value)
                    liTotalCount = Convert.ToInt32(lobjSqlQuery.Parameters[6].Value);

                // The flag check happens after the total has been read, so a reported failure can
                // still come with a nonzero total.
                if (lobjSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lobjSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Because the out value is assigned only after the catch, an exception leaves
                // pTotalCount at 0 unless the total was read before the failure.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            // C# requires an out parameter to be assigned on every return path, so this single
            // assignment after the try/catch covers both success and failure.
            pTotalCount = liTotalCount;
            return lOperationResult;
        }
        #endregion

        #region ListSecurytObjects
        /// <summary>
        /// This method calls the WSCH_LISTSECURITYOBJECTS procedure to view the datas in the front end.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFieldValues">DataFieldCollection</param>
        /// <returns>OperationResult</returns>
        public static OperationResult ListSecurytObjects(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lOperationResult = new OperationResult();
            List<IDataParameter> dalParameters = new List<IDataParameter>();
            string lsErrMsg = string.Empty;

            CYREVIA.Framework.DataBase.DataBase mDbCon = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Lists security objects, optionally narrowed by object class and by group id. It
                // uses the same version, result and message prefix as the other methods.
                SqlQuery lobjSqlQuery = new SqlQuery(mDbCon, "WSCH_LISTSECURITYOBJECTS");

                IDataParameter Parameter = lobjSqlQuery.DataBase.CreateParameter();

                Parameter.ParameterName = "P_PROC_VERSION";
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = 15001;
                dalParameters.Add(Parameter);

                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_RESULT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = 0;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)Parameter).Size = 1000;
                Parameter.ParameterName = "P_RESULT_MSG";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = lsErrMsg;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SO_CLASS";
                Parameter.Direction = ParameterDirection.Input;
                // The object class is passed as text; an absent key sends DBNull so that the
                // procedure receives no class filter value.
                if (pFieldValues.ContainsKey(UserGroupTd._SO_CLASS))
                    Parameter.Value = pFieldValues[UserGroupTd._SO_CLASS].ToString();
                else
                    Parameter.Value = DBNull.Value;

                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SG_GROUPID";
                Parameter.Direction = ParameterDirection.Input;
                // The group id is parsed as in Get. Non-numeric text ends the call with a stored
                // exception before the procedure runs.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_GROUPID))
                    Parameter.Value = int.Parse(pFieldValues[UserGroupTd._SG_GROUPID].ToString());
                else
                    Parameter.Value = DBNull.Value;

                dalParameters.Add(Parameter);

                

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Cursor;
                Parameter.ParameterName = "P_CURSOR";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                lobjSqlQuery.Parameters.AddRange(dalParameters);

                // The resulting DataTable is returned through ReturnObject even if the flag check
                // below adds an error.
                lOperationResult.ReturnObject = lobjSqlQuery.ExecuteDataTableProc();

                // Position 1 is still P_RESULT here because the three leading parameters keep the
                // same order in this method.
                if (lobjSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lobjSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }
        #endregion

        #region Update
        /// <summary>
        /// This method calls the WSCH_UPDATEUSERSGROUPS procedure to update the records in the database.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFieldValues">DataFieldCollection</param>
        /// <returns>OperationResult</returns>
        internal static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lOperationResult = new OperationResult();
            List<IDataParameter> dalParameters = new List<IDataParameter>();
            string lsErrMsg = string.Empty;

            CYREVIA.Framework.DataBase.DataBase mDbCon = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Updates a group row. It sends the registration user and date, description,
                // status and group id.
                SqlQuery lobjSqlQuery = new SqlQuery(mDbCon, "WSCH_UPDATEUSERSGROUPS");

                IDataParameter Parameter = lobjSqlQuery.DataBase.CreateParameter();

                Parameter.ParameterName = "P_PROC_VERSION";
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = 15001;
                dalParameters.Add(Parameter);

                ((OracleParameter)Parameter).OracleType = OracleType.UInt32;
                // The UInt32 type set above belongs to P_PROC_VERSION. Update, Insert and
                // SavePermissions type the version and result as UInt32, while Get, List and
                // ListSecurytObjects use Number.
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.UInt32;
                Parameter.ParameterName = "P_RESULT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = 0;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)Parameter).Size = 1000;
                Parameter.ParameterName = "P_RESULT_MSG";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = lsErrMsg;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_REGUSER";
                Parameter.Direction = ParameterDirection.Input;
                // The registering user is sent as text; an absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_REGUSER))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_REGUSER].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.DateTime;
                Parameter.ParameterName = "P_SG_REGDATE";
                Parameter.Direction = ParameterDirection.Input;
                // DateTime.Parse reads the text using the current culture. Text that does not
                // parse throws, and the exception is stored on the result before the procedure
                // runs.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_REGDATE))
                    Parameter.Value = DateTime.Parse(pFieldValues[UserGroupTd._SG_REGDATE].ToString());
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_DESC";
                Parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserGroupTd._SG_DESC))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_DESC].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_STATUS";
                Parameter.Direction = ParameterDirection.Input;
                // Status is sent as its text form; an absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_STATUS))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_STATUS].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);
                
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SG_GROUPID";
                Parameter.Direction = ParameterDirection.Input;
                // Unlike Get, ListSecurytObjects and SavePermissions, this method passes the group
                // id as its string text rather than parsing it to int, so no parse exception can
                // arise at this point.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_GROUPID))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_GROUPID].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SF_ID";
                Parameter.Direction = ParameterDirection.Input;
                // P_SF_ID is always DBNull; no field from the collection feeds it.
                Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                lobjSqlQuery.Parameters.AddRange(dalParameters);

                // This is a non-query execution, and ReturnObject is never set in this method.
                // Callers learn the outcome only from the error messages and the exception.
                lobjSqlQuery.ExecuteNonQueryProc();

                // Output positions 1 and 2 are read back the same way as in the read methods.
                if (lobjSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lobjSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // A parse failure above or a database error during execution both land here.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }
        #endregion

        #region Insert
        /// <summary>
        /// This method calls the WSCH_INSERTUSERSGROUPS procedure to insert the records in the database.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFieldValues">DataFieldCollection</param>
        /// <returns>OperationResult</returns>
        internal static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lOperationResult = new OperationResult();
            List<IDataParameter> dalParameters = new List<IDataParameter>();
            string lsErrMsg = string.Empty;

            CYREVIA.Framework.DataBase.DataBase mDbCon = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Creates a group row. The procedure hands the new group id back through an output
                // parameter.
                SqlQuery lobjSqlQuery = new SqlQuery(mDbCon, "WSCH_INSERTUSERSGROUPS");

                IDataParameter Parameter = lobjSqlQuery.DataBase.CreateParameter();

                Parameter.ParameterName = "P_PROC_VERSION";
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = 15001;
                dalParameters.Add(Parameter);

                ((OracleParameter)Parameter).OracleType = OracleType.UInt32;
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.UInt32;
                Parameter.ParameterName = "P_RESULT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = 0;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)Parameter).Size = 1000;
                Parameter.ParameterName = "P_RESULT_MSG";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = lsErrMsg;
                dalParameters.Add(Parameter);

                
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_REGUSER";
                Parameter.Direction = ParameterDirection.Input;
                // The registering user is sent as text; an absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_REGUSER))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_REGUSER].ToString();
                else
                    Parameter.Value = DBNull.Value;
                
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.DateTime;
                Parameter.ParameterName = "P_SG_REGDATE";
                Parameter.Direction = ParameterDirection.Input;
                // The registration date is parsed with DateTime.Parse under the current culture.
                // Unparseable text throws before execution and is stored on the result.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_REGDATE))
                    Parameter.Value = DateTime.Parse(pFieldValues[UserGroupTd._SG_REGDATE].ToString());
                else
                    Parameter.Value = DBNull.Value;               
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_DESC";
                Parameter.Direction = ParameterDirection.Input;
                // The description is sent as text; an absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_DESC))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_DESC].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SG_STATUS";
                Parameter.Direction = ParameterDirection.Input;
                // Status is sent as text; an absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_STATUS))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_STATUS].ToString();
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SG_GROUPID";
                // P_SG_GROUPID is an output here: the procedure supplies the id rather than
                // receiving one. Any group id present in pFieldValues is not read by this method.
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = DBNull.Value;
                // This is the last parameter added, so Parameter still points to it after
                // execution.
                dalParameters.Add(Parameter);

                lobjSqlQuery.Parameters.AddRange(dalParameters);

                // Execution fills the output parameters, including the new id read just below.
                lobjSqlQuery.ExecuteNonQueryProc();

                // Parameter still refers to the P_SG_GROUPID output.
                lOperationResult.ReturnObject = Parameter.Value;

                // ReturnObject is set before the result flag is checked. A failure the procedure
                // reports therefore still returns whatever value the id output held.
                if (lobjSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lobjSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }
        #endregion

        #region SavePermissions
        /// <summary>
        /// Saves one permission that a group holds on one security object, through
        /// WSCH_SAVESECURITYOBJECTSGROUPS. Like Update, it reports only error state and never sets
        /// ReturnObject.
        /// </summary>
        internal static OperationResult SavePermissions(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lOperationResult = new OperationResult();
            List<IDataParameter> dalParameters = new List<IDataParameter>();
            string lsErrMsg = string.Empty;

            CYREVIA.Framework.DataBase.DataBase mDbCon = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lobjSqlQuery = new SqlQuery(mDbCon, "WSCH_SAVESECURITYOBJECTSGROUPS");

                IDataParameter Parameter = lobjSqlQuery.DataBase.CreateParameter();

                Parameter.ParameterName = "P_PROC_VERSION";
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = 15001;
                dalParameters.Add(Parameter);

                ((OracleParameter)Parameter).OracleType = OracleType.UInt32;
                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.UInt32;
                Parameter.ParameterName = "P_RESULT";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = 0;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)Parameter).Size = 1000;
                Parameter.ParameterName = "P_RESULT_MSG";
                Parameter.Direction = ParameterDirection.Output;
                Parameter.Value = lsErrMsg;
                dalParameters.Add(Parameter);


                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SGD_REGUSER";
                Parameter.Direction = ParameterDirection.Input;
                // The P_SGD_ registration parameters are filled from the same _SG_REGUSER and
                // _SG_REGDATE keys that Insert and Update use, so callers supply them under those
                // keys.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_REGUSER))
                    Parameter.Value = pFieldValues[UserGroupTd._SG_REGUSER].ToString();
                else
                    Parameter.Value = DBNull.Value;

                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.DateTime;
                Parameter.ParameterName = "P_SGD_REGDATE";
                Parameter.Direction = ParameterDirection.Input;
                // The date text is parsed with DateTime.Parse, so text that does not parse stops
                // the call with a stored exception.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_REGDATE))
                    Parameter.Value = DateTime.Parse(pFieldValues[UserGroupTd._SG_REGDATE].ToString());
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.VarChar;
                Parameter.ParameterName = "P_SGD_PERMISSION";
                Parameter.Direction = ParameterDirection.Input;
                // The permission value is passed as text without any check on its content. An
                // absent key sends DBNull.
                if (pFieldValues.ContainsKey(UserGroupTd._SGD_PERMISSION))
                    Parameter.Value = pFieldValues[UserGroupTd._SGD_PERMISSION].ToString();
                else
                    Parameter.Value = DBNull.Value;

                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SO_OBJECTID";
                Parameter.Direction = ParameterDirection.Input;
                // The object id is parsed with int.Parse. Text such as "12" becomes 12, while "x"
                // throws FormatException, which is caught below.
                if (pFieldValues.ContainsKey(UserGroupTd._SO_OBJECTID))
                    Parameter.Value = int.Parse(pFieldValues[UserGroupTd._SO_OBJECTID].ToString());
                else
                    Parameter.Value = DBNull.Value;

                dalParameters.Add(Parameter);

                Parameter = lobjSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)Parameter).OracleType = OracleType.Number;
                Parameter.ParameterName = "P_SG_GROUPID";
                Parameter.Direction = ParameterDirection.Input;
                // The group id is parsed the same way. Together, the object id and the group id
                // identify which permission row the procedure works on.
                if (pFieldValues.ContainsKey(UserGroupTd._SG_GROUPID))
                    Parameter.Value = int.Parse(pFieldValues[UserGroupTd._SG_GROUPID].ToString());
                else
                    Parameter.Value = DBNull.Value;
                dalParameters.Add(Parameter);
                
                lobjSqlQuery.Parameters.AddRange(dalParameters);

                // This is a non-query execution, so only the result and message outputs carry
                // information back.
                lobjSqlQuery.ExecuteNonQueryProc();

                // A flag of "1" copies the procedure's message into the result. Any other value,
                // including DBNull, is treated as success.
                if (lobjSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lobjSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or execution are kept on the result, so callers must
                // inspect OperationException as well as the error messages.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;
        }
        #endregion
    }
}
