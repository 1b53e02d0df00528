/*
 * Wraps Oracle stored procedures that list, save and delete provider application groups and the
 * links between groups and applications, plus one dictionary query for an application list. Each
 * procedure call builds its parameters positionally under the same header: a fixed number, then
 * P_RESULT and P_RESULT_MSG. It executes through SqlQuery and reads the status at index 1 and the
 * message at index 2. The list methods open their own database from a ConnectionInfo, while the
 * save and delete methods run on a Transaction the caller passes in and never end it. Exceptions
 * inside each try are stored on the returned OperationResult instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Reflection;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds no state. Every method builds its own parameter list and query, so calls share nothing
    /// and need no fixed order beyond what a shared transaction imposes.
    /// </summary>
    public static class ProviderApplicationGroupDo
    {
        #region Listar Grupos APP

        /// <summary>
        /// Returns groups filtered by whichever of PAG_ID, PAG_DESC and PAG_STATUS appear in
        /// pFieldValues; each missing key sends DBNull for that filter. Passing pPage and pRowCount
        /// both as 0 selects the unpaged call.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult oRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();

            // The database is created before the try, so a failure here propagates to the caller
            // instead of landing on OperationException.
            CYREVIA.Framework.DataBase.DataBase oDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery oSql = new SqlQuery(oDB, "WADM_SEL_PROVIDERAPPLICATGROUP");

                // Each cast assumes CreateParameter returns an OracleParameter. Any other type
                // throws InvalidCastException, which the catch stores on the result.
                IDataParameter oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 14001;
                oParams.Add(oParam);

                // This is slot 1, the status read back after execution. The check below uses its
                // position rather than its name, so inserting a parameter ahead of it would make
                // the check read the wrong value.
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                 oParams.Add(oParam);

                // This is slot 2, the message text. Its Size of 1000 gives the output string a
                // fixed buffer length.
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAG_ID";
                oParam.Direction = ParameterDirection.Input;
                // The id goes through DBToDecimal to match the Number type; without the key,
                // DBNull is sent for this filter.
                if (pFieldValues.ContainsKey(ProviderApplicationGroupTd._PAG_ID))
                    oParam.Value = pFieldValues[ProviderApplicationGroupTd._PAG_ID].DBToDecimal();
                else
                    oParam.Value = DBNull.Value;

                oParams.Add(oParam);
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PAG_DESC";
                oParam.Direction = ParameterDirection.Input;
                // The description is passed as the raw object from the collection, with no
                // conversion, unlike the id and status filters.
                if (pFieldValues.ContainsKey(ProviderApplicationGroupTd._PAG_DESC))
                    oParam.Value = pFieldValues[ProviderApplicationGroupTd._PAG_DESC];
                else
                    oParam.Value = DBNull.Value;

                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Char;
                oParam.ParameterName = "P_PAG_STATUS";
                oParam.Direction = ParameterDirection.Input;
                // The status is sent as Char with the value's ToString text.
                if (pFieldValues.ContainsKey(ProviderApplicationGroupTd._PAG_STATUS))
                    oParam.Value = pFieldValues[ProviderApplicationGroupTd._PAG_STATUS].ToString();
                else
                    oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                // The cursor is added last, so it does not shift the status and message positions
                // at indexes 1 and 2.
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                // The parameters are added only after all of them are built, so their order in
                // oParams is the order the procedure receives them.
                oSql.Parameters.AddRange(oParams);
                // Only (0, 0) takes the unpaged call. A pair such as (0, 20) or (3, 0) has one
                // nonzero value and goes to the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    oRes.ReturnObject = oSql.ExecuteDataTableProc();
                else
                    oRes.ReturnObject = oSql.ExecuteDataTableProc(pPage, pRowCount);
                // Any status other than "0" counts as failure. The message is added as an error,
                // but the ReturnObject set above is kept.
                if (oSql.Parameters[1].Value.ToString() != "0")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());
            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;
        }
        #endregion

        #region ListarAplicaciones

        /// <summary>
        /// Runs the qLoadComboApplication dictionary query through SelectCommand rather than a
        /// stored procedure. There is no status or message to check, so only an exception marks a
        /// failure. Unlike the other readers, this one creates its database inside the try.
        /// </summary>
        public static OperationResult ListApplication(ConnectionInfo pConnInfo)
        {
            CYREVIA.Framework.DataBase.DataBase oDB;
            SelectCommand oSql;
            OperationResult oRes = new OperationResult();


            try
            {
                oDB = Instance.CreateDatabase(pConnInfo);
                oSql = new SelectCommand(QueryDictionaries.Base.ProviderApplicationGroupQd.qLoadComboApplication);
                // The result of ReturnData becomes ReturnObject as is, with no further checks.
                oRes.ReturnObject = oSql.ReturnData(oDB);


            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;
        }
        #endregion

        #region Listar Grupos APP

        /// <summary>
        /// Lists the detail rows for one group. pPAG_ID is always sent, with no DBNull fallback,
        /// and the call is always unpaged.
        /// </summary>
        public static OperationResult ListDetails(ConnectionInfo pConnInfo, Decimal pPAG_ID)
        {
            OperationResult oRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();


            // Like List, the database is opened outside the try, so a failure here is thrown to
            // the caller.
            CYREVIA.Framework.DataBase.DataBase oDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery oSql = new SqlQuery(oDB, "WADM_SEL_PROVIDERAPPGRPDETAIL");


                IDataParameter oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 14001;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAG_ID";
                oParam.Direction = ParameterDirection.Input;
                // A Decimal is bound directly to the Number parameter, so no conversion from the
                // collection is needed here.
                oParam.Value = pPAG_ID;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oSql.Parameters.AddRange(oParams);

                // With no page arguments, every row the procedure returns becomes ReturnObject.
                oRes.ReturnObject = oSql.ExecuteDataTableProc();

                // The same index 1 status and index 2 message rule applies as in List.
                if (oSql.Parameters[1].Value.ToString() != "0")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());

            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;
        }
        #endregion

        #region SaveGroup

        /// <summary>
        /// Inserts or updates a group inside pTransaction. On success, ReturnObject is whatever the
        /// procedure leaves in P_PAG_ID; when no PAG_ID key is given, DBNull goes into that in-out
        /// slot.
        /// </summary>
        public static OperationResult SaveGroup(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            List<IDataParameter> oParams = new List<IDataParameter>();
            // Tags the result with the group table name and the declaring class name, obtained
            // through reflection, which here is "ProviderApplicationGroupDo".
            OperationResult oRes = new OperationResult(TableDefinitions.ProviderApplicationGroupTd.TableName, MethodInfo.GetCurrentMethod().DeclaringType.Name);
            IDataParameter oParam;

            try
            {
                // Built on the caller's transaction, so this write commits or rolls back with the
                // rest of the work in it. Nothing in this method ends the transaction.
                SqlQuery oSql = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERAPPGROUP");

               
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 14001;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAG_ID";
                // The direction is InputOutput so the procedure can return a value here. It sits
                // at index 3, which the success branch reads.
                oParam.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(ProviderApplicationGroupTd._PAG_ID))
                    oParam.Value = pValues[ProviderApplicationGroupTd._PAG_ID].DBToDecimal();
                else oParam.Value = DBNull.Value;
                 
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PAG_DESC";
                oParam.Direction = ParameterDirection.Input;
                // PAG_DESC, PAG_REGUSER and PAG_STATUS are read with no ContainsKey check, unlike
                // PAG_ID, so the caller has to include all three keys.
                oParam.Value = pValues[ProviderApplicationGroupTd._PAG_DESC].DBToString();
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PAG_REGUSER";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = pValues[ProviderApplicationGroupTd._PAG_REGUSER].DBToString();
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PAG_STATUS";
                oParam.Direction = ParameterDirection.Input;
                // The status goes out as VarChar here, while List sends the same field as Char.
                oParam.Value = pValues[ProviderApplicationGroupTd._PAG_STATUS].DBToString();
                oParams.Add(oParam);
                

                oSql.Parameters.AddRange(oParams);
                // This is a non-query call, so the only results are the output parameters read
                // below.
                oSql.ExecuteNonQueryProc();


                // On failure, ReturnObject stays unset. On success it gets the in-out id: if
                // DBNull was sent in, whatever number the procedure wrote comes back.
                if (oSql.Parameters[1].Value.ToString() != "0")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());
                else
                    oRes.ReturnObject = oSql.Parameters[3].Value;

            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;

        }
        #endregion

        #region SaveApplication

        /// <summary>
        /// Saves one link between a group and an application inside pTransaction and returns what
        /// the procedure leaves in P_PAGAPP_ID. Every field except ISS_ID falls back to DBNull when
        /// its key is absent; ISS_ID is always read.
        /// </summary>
        public static OperationResult SaveApp(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            List<IDataParameter> oParams = new List<IDataParameter>();
            // Uses the same table name and reflected class name as SaveGroup, so results from both
            // save methods carry the same tags.
            OperationResult oRes = new OperationResult(TableDefinitions.ProviderApplicationGroupTd.TableName, MethodInfo.GetCurrentMethod().DeclaringType.Name);
            IDataParameter oParam;

            try
            {
                // This is bound to the caller's transaction, so a group saved with SaveGroup in
                // the same transaction is visible to this call before either is committed.
                SqlQuery oSql = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERAPPGROUPXAPPS");

                 
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 14001;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAGAPP_ID";
                // The in-out id sits at index 3 again, so SaveApp and SaveGroup read their
                // returned ids from the same position.
                oParam.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._PAGAPP_ID))                    
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAGAPP_ID].DBToDecimal();
                else oParam.Value = DBNull.Value;                 
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAG_ID";
                oParam.Direction = ParameterDirection.Input;
                // The owning group id is optional here, and DBNull is sent when the key is absent.
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._PAG_ID))
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAG_ID].DBToDecimal();
                else oParam.Value = DBNull.Value;
                 
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_ISS_ID";
                oParam.Direction = ParameterDirection.Input;
                // ISS_ID is read without a presence check, so callers must always supply it.
                oParam.Value = pValues[ProviderApplicationGroupXAppsTd._ISS_ID].DBToDecimal();
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_APP_ID";
                oParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._APP_ID))
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._APP_ID].DBToDecimal();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAGAPP_PRIORITYORDER";
                oParam.Direction = ParameterDirection.Input;
                // The priority is converted through DBToDecimal like the other numeric fields;
                // without the key, DBNull is sent.
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER))
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER].DBToDecimal();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PAGAPP_STATUS";
                oParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._PAGAPP_STATUS))
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAGAPP_STATUS].DBToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.DateTime;
                oParam.ParameterName = "P_PAGAPP_REGDATE";
                oParam.Direction = ParameterDirection.Input;
                // The registration date is converted with DBToDateTime and sent as
                // OracleType.DateTime, or DBNull when the key is absent.
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._PAGAPP_REGDATE))
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAGAPP_REGDATE].DBToDateTime();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PAGAPP_REGUSER";
                oParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ProviderApplicationGroupXAppsTd._PAGAPP_REGUSER))
                    oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAGAPP_REGUSER].DBToString();
                else oParam.Value = DBNull.Value;
                 
                oParams.Add(oParam);

                // The parameter order is fixed here, so reordering the blocks above would move
                // P_PAGAPP_ID away from index 3.
                oSql.Parameters.AddRange(oParams);
                oSql.ExecuteNonQueryProc();


                // Any status other than "0" adds P_RESULT_MSG as an error. Only a status of "0"
                // fills ReturnObject with the id from index 3.
                if (oSql.Parameters[1].Value.ToString() != "0")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());
                else
                    oRes.ReturnObject = oSql.Parameters[3].Value;

            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;

        }
        #endregion

        #region DeleteApp

        /// <summary>
        /// Removes the link identified by PAG_ID, ISS_ID and APP_ID inside pTransaction. All three
        /// keys are read directly, so each must be present. Success adds the DELETE_SUCCESFULLY
        /// operation message and leaves ReturnObject unset.
        /// </summary>
        public static OperationResult DeleteApp(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {

            List<IDataParameter> oParams = new List<IDataParameter>();
            // Same tagging as the save methods: the group table name plus the declaring class name
            // taken through reflection.
            OperationResult oRes = new OperationResult(TableDefinitions.ProviderApplicationGroupTd.TableName, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            IDataParameter oParam;

            try
            {
                SqlQuery oSql = new SqlQuery(pTransaction, "DEL_PROVIDERAPPGROUPXAPPS");
                
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 14001;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParams.Add(oParam);

                // Every input below is required here; there is no DBNull fallback for any of them.
                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PAG_ID";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = pValues[ProviderApplicationGroupXAppsTd._PAG_ID].DBToDecimal();
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_ISS_ID";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = pValues[ProviderApplicationGroupXAppsTd._ISS_ID].DBToDecimal();
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_APP_ID";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = pValues[ProviderApplicationGroupXAppsTd._APP_ID].DBToString();
                oParams.Add(oParam);

                oSql.Parameters.AddRange(oParams);
                // This is a non-query call, so the outcome comes only from the status and message
                // slots.
                oSql.ExecuteNonQueryProc();
                // Status is read at index 1 again. Anything other than "0" records P_RESULT_MSG as
                // an error; "0" adds the operation message instead.
                if (oSql.Parameters[1].Value.ToString() != "0")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());
                else oRes.AddOperationMessage("DELETE_SUCCESFULLY");

            }
            catch (Exception oEx)
            {
                // Exceptions do not leave this method. A failed delete shows up only as
                // OperationException or error messages on the returned result.
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;
        }
        #endregion
    }
}
