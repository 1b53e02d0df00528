/*
 * Wraps line-integration records behind static calls. List, ListOperationGroup and
 * GetBatchIntegration hand off to LineIntegrationDo, and GetBatchIntegration first checks its
 * filter values with the private Validate. The two Save overloads send each item of a dictionary
 * to the stored procedure WADM_ADD_LINEINTEGRATION with a freshly built parameter list. The first
 * runs every item in one transaction and commits only if no item reported an error. The second
 * commits or rolls back each item on its own and reports which SeqIds were committed. Both write
 * the returned id back onto each item, and errors are gathered in the OperationResult rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using System.Data.OracleClient;
using CYREVIA.Framework;


namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// The class has no fields, so calls share no state. Every method gets its database access from
    /// the ConnectionInfo it is given, and results travel back only through the returned
    /// OperationResult and the objects passed in.
    /// </summary>
    public static class LineIntegration
    {
        #region Validate

        /// <summary>
        /// Checks pValues in place and writes every outcome into pResult. Required-field checks run
        /// only if the conversion check passed, so a value that fails conversion produces only
        /// conversion messages. An exception is stored in pResult rather than thrown.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                // Conversion is checked first, and pResult.IsValid after it decides whether the
                // required-field checks run at all.
                GenericDataObject.ValidateConversion(pValues, pResult);
                if (pResult.IsValid)
                {
                    // Each of these required-field checks runs with the same pResult and none of
                    // them stops the sequence, so all nine fields are checked in one pass.
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._DEST_ID, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_ORIG_DIR, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_DEST_DIR, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_ORIG_SECTION, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_DEST_SECTION, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_INTEG_TYPE, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LID_DATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_INTEG_TIME, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._LI_INTEG_VALUE, pValues, pResult);
                    // APP_ID becomes required only when the collection contains an ISS_ID key.
                    // Only the key's presence is tested here, not whether it holds a value.
                    if (pValues.ContainsKey(TableDefinitions.LineIntegrationTd._ISS_ID))
                        GenericDataObject.ValidateRequired(TableDefinitions.LineIntegrationTd._APP_ID, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped and stored instead of thrown, so a caller learns of it
                // only by inspecting the result.
                pResult.OperationException = new SerializableException(ex);
            }
        }
        #endregion

        /// <summary>
        /// List the line integrations
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pFilterValues"></param>        
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Passes the filters unchanged to LineIntegrationDo.List, with an empty string and two
            // zeros as the remaining arguments. Unlike GetBatchIntegration, no validation runs
            // first.
            return LineIntegrationDo.List(pConnInfo, pFilterValues, String.Empty, 0, 0);
        }

        /// <summary>
        /// List a Operation And Groups
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pFilterValues"></param>        
        /// <returns></returns>
        public static OperationResult ListOperationGroup(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Same delegation pattern as List, aimed at LineIntegrationDo.ListOperationGroup with
            // the same empty string and zeros.
            return LineIntegrationDo.ListOperationGroup(pConnInfo, pFilterValues, String.Empty, 0, 0);
        }

        /// <summary>
        /// Saves every item inside one shared transaction, all or nothing. After one item fails,
        /// the loop still tries the rest, so the result holds one error per failing item. It
        /// commits only if no error was recorded. pRegUser is stored as the registering user on
        /// every row.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, Dictionary<String, IntegrationMatrixItemJSON> pIntegrationItems, String pRegUser)
        {


            // Gathers the per-item error messages. Its IsValid after the loop decides between
            // commit and rollback.
            var result = new OperationResult();

            Transaction tr = null;
            SqlQuery sqlApp;
            // One list is reused for every item and cleared at the start of each pass, so each
            // procedure call gets only that item's parameters.
            List<IDataParameter> oparams = new List<IDataParameter>();
            IDataParameter param = null;

            // An empty dictionary records an error but does not return early. The transaction is
            // still opened, the loop does nothing, and because the result is now invalid the
            // transaction is rolled back.
            if (pIntegrationItems.Count == 0)
                result.AddErrorMessage("THERE_IS_NOT_INTEGRATION_MATRIX_TO_SAVE");

            try
            {
                // A single transaction covers every item. Each SqlQuery below is bound to it, so
                // nothing written in the loop is kept until the commit after the loop.
                tr = new Transaction(Instance.CreateDatabase(pConnInfo));

                foreach (var integrationItem in pIntegrationItems)
                {
                    // This per-item try turns one item's exception into an error message and lets
                    // the loop go on with the next item inside the same open transaction.
                    try
                    {
                        oparams.Clear();
                        // A new SqlQuery is created per item, so its Parameters hold only this
                        // item's list. The positional reads after the call rely on that.
                        sqlApp = new SqlQuery(tr, "WADM_ADD_LINEINTEGRATION");

                        // The procedure version is sent as the fixed value 12001 on every call.
                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_PROC_VERSION";
                        param.Direction = ParameterDirection.Input;
                        param.Value = 12001;
                        oparams.Add(param);

                        // This output parameter is added second, so after the call it is read back
                        // as Parameters[1].
                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_RESULT";
                        param.Direction = ParameterDirection.Output;
                        oparams.Add(param);

                        // The size of 2000 limits the message text the procedure can return. It is
                        // added third and read back as Parameters[2].
                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 2000;
                        param.ParameterName = "P_RESULT_MSG";
                        param.Direction = ParameterDirection.Output;
                        oparams.Add(param);

                        // This is an input-output parameter: it sends an existing id, a parent's
                        // id or null, and receives the procedure's id back as Parameters[3].
                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ID";
                        param.Direction = ParameterDirection.InputOutput;
                        // LI_ID is sent as the item's own id only when it is neither "-1" nor
                        // empty. For example, "57" goes through DBToDecimal, while "-1" or "" fall
                        // into the else branch.
                        if (integrationItem.Value.LI_ID != "-1" && !String.IsNullOrEmpty(integrationItem.Value.LI_ID))
                            param.Value = integrationItem.Value.LI_ID.DBToDecimal();
                        else
                        {
                            // With a ParentId, the parent entry's LI_ID string is sent as it
                            // stands. If the parent was handled earlier in this loop, its value is
                            // the id written back after its own call. A ParentId that is not a key
                            // in the dictionary makes the indexer throw, which the per-item catch
                            // records as this item's error.
                            if (String.IsNullOrEmpty(integrationItem.Value.ParentId)) //Grupo padrao de operacao
                                param.Value = DBNull.Value;
                            else
                                param.Value = pIntegrationItems[integrationItem.Value.ParentId].LI_ID;
                        }
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        param.ParameterName = "P_LI_ORIG_TYPE";
                        param.Direction = ParameterDirection.Input;
                        // Type codes pass through as strings, while the ids and the numeric fields
                        // that follow are converted with DBToDecimal.
                        param.Value = integrationItem.Value.LI_ORIG_TYPE;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_DIR";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_DIR.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        param.ParameterName = "P_LI_DEST_TYPE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_TYPE;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_DIR";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_DIR.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_INTEG_VALUE";
                        param.Direction = ParameterDirection.Input;
                        // Only the exact two-character " %" is removed before conversion. "12.5 %"
                        // becomes "12.5", but "12.5%" without the space reaches DBToDecimal
                        // unchanged.
                        param.Value = integrationItem.Value.LI_INTEG_VALUE.Replace(" %", "").DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_INTEG_TIME";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_INTEG_TIME.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_INTEG_TYPE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_INTEG_TYPE.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_SECTION";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_SECTION.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_SECTIONEXIT";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_SECTIONEXIT.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_SECTION";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_SECTION.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_SECTIONEXIT";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_SECTIONEXIT.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_APP_ISS_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.APP_ISS_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_APP_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.APP_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                        param.ParameterName = "P_LID_DATE";
                        param.Direction = ParameterDirection.Input;
                        // The integration date arrives as a string and is converted with
                        // DBToDateTime before binding.
                        param.Value = integrationItem.Value.LID_DATE.DBToDateTime();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LITG_ID";
                        param.Direction = ParameterDirection.Input;
                        // This follows the same "-1 or empty means none" rule as LI_ID, but with
                        // no parent fallback: "8" is sent as 8, while "-1" or "" become DBNull.
                        if (!String.IsNullOrEmpty(integrationItem.Value.LITG_ID) && integrationItem.Value.LITG_ID != "-1")
                            param.Value = integrationItem.Value.LITG_ID.DBToDecimal();
                        else
                            param.Value = DBNull.Value;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LIP_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LIP_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LIVT_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LIVT_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        param.ParameterName = "P_LI_STATUS";
                        param.Direction = ParameterDirection.Input;
                        // A null or empty status defaults to RegStatus.Active, so an item that
                        // does not set a status is saved as active.
                        param.Value = String.IsNullOrEmpty(integrationItem.Value.LI_STATUS) ? RegStatus.Active : integrationItem.Value.LI_STATUS;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                        param.ParameterName = "P_LI_REGDATE";
                        param.Direction = ParameterDirection.Input;
                        // DateTime.Now is read per item, so items saved in one call can carry
                        // slightly different registration times, taken from the server's local
                        // clock.
                        param.Value = DateTime.Now;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        param.ParameterName = "P_LI_REGUSER";
                        param.Direction = ParameterDirection.Input;
                        param.Value = pRegUser;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_FL_UPDONLYSTATUS";   //Metodo Delete;
                        param.Direction = ParameterDirection.Input;
                        // This method always sends 0 here.
                        param.Value = 0;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        param.ParameterName = "P_EDIT_STATUS";
                        param.Direction = ParameterDirection.Input;
                        // EditStatus is passed through unchanged. Its meaning is decided by the
                        // procedure.
                        param.Value = integrationItem.Value.EditStatus;
                        oparams.Add(param);

                        // Parameters keep the build order: 0 is P_PROC_VERSION, 1 is P_RESULT, 2
                        // is P_RESULT_MSG and 3 is P_LI_ID, which the reads below depend on.
                        sqlApp.Parameters.AddRange(oparams);
                        // The procedure runs inside the shared transaction. If it throws, control
                        // goes to the per-item catch and no write-back happens for this item.
                        sqlApp.ExecuteNonQueryProc();


                        // Any P_RESULT other than "0" counts as a failure. A DBNull output turns
                        // into an empty string through ToString and is also treated as a failure.
                        if (sqlApp.Parameters[1].Value.ToString() != "0")
                        {
                            String descErr = String.Empty;
                            // The id prefix is left out for new items. For example, LI_ID "57"
                            // with descriptions A, B, N and S gives "[57] [A] [B] [N] [S] [date]
                            // MESSAGE:text", while LI_ID "-1" starts at " [A]".
                            if (integrationItem.Value.LI_ID != "-1")
                                descErr = "[" + integrationItem.Value.LI_ID + "]";

                            // Trim on a null description throws. The per-item catch then records
                            // its generic message instead of this detailed one.
                            descErr = descErr + " [" + integrationItem.Value.LI_ORIG_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LI_DEST_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LI_ORIG_DIR_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LI_DEST_DIR_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LID_DATE + "]";
                            // The two application descriptions are added only when APP_ID is
                            // non-empty.
                            if (!String.IsNullOrEmpty(integrationItem.Value.APP_ID))
                            {
                                descErr = descErr + " [" + integrationItem.Value.APP_ISS_DESC.Trim() + "]";
                                descErr = descErr + " [" + integrationItem.Value.APP_DESC.Trim() + "]";
                            }
                            // The procedure's own message text comes last, after the identifying
                            // brackets, so the user sees which item failed and why.
                            descErr = descErr + " MESSAGE:" + sqlApp.Parameters[2].Value.ToString();
                            result.AddErrorMessage(descErr);
                        }

                        // Writes the returned P_LI_ID onto the entry keyed by this item's SeqId,
                        // whether or not the procedure reported success. A later item naming it as
                        // ParentId sends this value. The indexer only reads, so the enumeration
                        // stays valid. A SeqId that is not a dictionary key makes the indexer
                        // throw, which the catch below records.
                        pIntegrationItems[integrationItem.Value.SeqId].LI_ID = sqlApp.Parameters[3].Value.ToString();
                    }
                    catch (Exception e)
                    {
                        // The message is cut to its first 180 characters. For example, a
                        // 250-character message loses its last 70, which may drop the end of the
                        // exception text.
                        var error = "Error processing IntegrationItem ID:" + integrationItem.Value.SeqId + Environment.NewLine + e.Message;
                        if (error.Length > 180)
                            error = error.Substring(0, 180);
                        result.AddErrorMessage(error);
                    }
                } //foreach

                // The commit happens only when no error was recorded for any item and the input
                // was not empty. A single failing item rolls back the writes of every other item.
                if (result.IsValid)
                {
                    result.AddOperationMessage("INSERT_SUCCESFULLY");
                    tr.Commit();
                }
                else
                    tr.Rollback();
            }
            catch (Exception ex)
            {
                // tr is null only when creating the database or the transaction threw. After that
                // it always refers to the shared transaction.
                if (tr != null)
                    tr.Rollback();

                // Failures outside the per-item handling, such as opening the transaction or
                // committing or rolling it back, end up here as OperationException.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Saves items one transaction at a time. Each item that the procedure accepts is committed
        /// at once, and each failing item is rolled back alone, so a partial save is possible. The
        /// SeqIds of committed items are appended to pSeqIdSuccess. Neither ref argument is
        /// reassigned here, so changes reach the caller through the dictionary's items and the
        /// list's contents.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, ref Dictionary<String, IntegrationMatrixItemJSON> pIntegrationItems, String pRegUser, ref List<String> pSeqIdSuccess)
        {
            var result = new OperationResult();

            Transaction tr = null;
            SqlQuery sqlApp;
            List<IDataParameter> oparams = new List<IDataParameter>();
            IDataParameter param = null;

            // An empty dictionary records an error. Because the loop then never runs, no
            // transaction is opened.
            if (pIntegrationItems.Count == 0)
                result.AddErrorMessage("THERE_IS_NOT_INTEGRATION_MATRIX_TO_SAVE");

            try
            {
                foreach (var integrationItem in pIntegrationItems)
                {
                    try
                    {
                        // A fresh transaction is created for each item inside the per-item try. If
                        // the connection fails for one item, that item's error is recorded and the
                        // loop moves on.
                        tr = new Transaction(Instance.CreateDatabase(pConnInfo));

                        oparams.Clear();
                        // As in the first overload, a new query per item keeps the parameter
                        // positions read after the call fixed.
                        sqlApp = new SqlQuery(tr, "WADM_ADD_LINEINTEGRATION");

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_PROC_VERSION";
                        param.Direction = ParameterDirection.Input;
                        param.Value = 12001;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_RESULT";
                        param.Direction = ParameterDirection.Output;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 2000;
                        param.ParameterName = "P_RESULT_MSG";
                        param.Direction = ParameterDirection.Output;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ID";
                        param.Direction = ParameterDirection.InputOutput;
                        // The id rule is the same as in the first overload. A parent's LI_ID is
                        // whatever was written back after the parent's own call, whether that call
                        // was committed or rolled back.
                        if (integrationItem.Value.LI_ID != "-1" && !String.IsNullOrEmpty(integrationItem.Value.LI_ID))
                            param.Value = integrationItem.Value.LI_ID.DBToDecimal();
                        else
                        {
                            // A missing ParentId key throws here, and the catch below rolls back
                            // this item's fresh transaction before recording the error.
                            if (String.IsNullOrEmpty(integrationItem.Value.ParentId)) //Grupo padrao de operacao
                                param.Value = DBNull.Value;
                            else
                                param.Value = pIntegrationItems[integrationItem.Value.ParentId].LI_ID;
                        }
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        param.ParameterName = "P_LI_ORIG_TYPE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_TYPE;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_DIR";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_DIR.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        param.ParameterName = "P_LI_DEST_TYPE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_TYPE;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_DIR";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_DIR.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_INTEG_VALUE";
                        param.Direction = ParameterDirection.Input;
                        // The same " %" stripping applies here, so the format of the value decides
                        // whether it converts.
                        param.Value = integrationItem.Value.LI_INTEG_VALUE.Replace(" %", "").DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_INTEG_TIME";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_INTEG_TIME.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_INTEG_TYPE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_INTEG_TYPE.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_SECTION";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_SECTION.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_ORIG_SECTIONEXIT";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_ORIG_SECTIONEXIT.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_SECTION";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_SECTION.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LI_DEST_SECTIONEXIT";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LI_DEST_SECTIONEXIT.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_APP_ISS_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.APP_ISS_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_APP_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.APP_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                        param.ParameterName = "P_LID_DATE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LID_DATE.DBToDateTime();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LITG_ID";
                        param.Direction = ParameterDirection.Input;
                        if (!String.IsNullOrEmpty(integrationItem.Value.LITG_ID) && integrationItem.Value.LITG_ID != "-1")
                            param.Value = integrationItem.Value.LITG_ID.DBToDecimal();
                        else
                            param.Value = DBNull.Value;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LIP_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LIP_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_LIVT_ID";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.LIVT_ID.DBToDecimal();
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        param.ParameterName = "P_LI_STATUS";
                        param.Direction = ParameterDirection.Input;
                        // The same default applies: an empty status is saved as RegStatus.Active.
                        param.Value = String.IsNullOrEmpty(integrationItem.Value.LI_STATUS) ? RegStatus.Active : integrationItem.Value.LI_STATUS;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                        param.ParameterName = "P_LI_REGDATE";
                        param.Direction = ParameterDirection.Input;
                        param.Value = DateTime.Now;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        param.ParameterName = "P_LI_REGUSER";
                        param.Direction = ParameterDirection.Input;
                        param.Value = pRegUser;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.Number;
                        param.ParameterName = "P_FL_UPDONLYSTATUS";   //Metodo Delete;
                        param.Direction = ParameterDirection.Input;
                        param.Value = 0;
                        oparams.Add(param);

                        param = sqlApp.DataBase.CreateParameter();
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        param.ParameterName = "P_EDIT_STATUS";
                        param.Direction = ParameterDirection.Input;
                        param.Value = integrationItem.Value.EditStatus;
                        oparams.Add(param);

                        sqlApp.Parameters.AddRange(oparams);
                        // The procedure runs in this item's own transaction, so its outcome
                        // affects no other item.
                        sqlApp.ExecuteNonQueryProc();


                        // A nonzero or missing result fails this item alone. It gets a detailed
                        // error message and its own rollback.
                        if (sqlApp.Parameters[1].Value.ToString() != "0")
                        {
                            String descErr = String.Empty;
                            if (integrationItem.Value.LI_ID != "-1")
                                descErr = "[" + integrationItem.Value.LI_ID + "]";

                            descErr = descErr + " [" + integrationItem.Value.LI_ORIG_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LI_DEST_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LI_ORIG_DIR_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LI_DEST_DIR_DESC.Trim() + "]";
                            descErr = descErr + " [" + integrationItem.Value.LID_DATE + "]";
                            if (!String.IsNullOrEmpty(integrationItem.Value.APP_ID))
                            {
                                descErr = descErr + " [" + integrationItem.Value.APP_ISS_DESC.Trim() + "]";
                                descErr = descErr + " [" + integrationItem.Value.APP_DESC.Trim() + "]";
                            }
                            descErr = descErr + " MESSAGE:" + sqlApp.Parameters[2].Value.ToString();
                            result.AddErrorMessage(descErr);
                            // This rolls back only this item's transaction. Items committed
                            // earlier in the loop stay saved.
                            tr.Rollback();
                        }
                        else
                        {
                            // The item is committed immediately, so a later failure in the loop
                            // cannot undo it.
                            tr.Commit();
                            // The success message is added only when OperationMessages is null at
                            // this point, which decides whether it appears again on later
                            // successes.
                            if (result.OperationMessages == null)
                                result.AddOperationMessage("INSERT_SUCCESFULLY");

                            // pSeqIdSuccess may be null. Then committed items are simply not
                            // reported, and the save still happens.
                            if (pSeqIdSuccess != null)
                                pSeqIdSuccess.Add(integrationItem.Value.SeqId);
                        }

                        // The returned id is written back after the commit or rollback, keyed by
                        // SeqId, so the caller's dictionary reflects each procedure call.
                        pIntegrationItems[integrationItem.Value.SeqId].LI_ID = sqlApp.Parameters[3].Value.ToString();
                    }
                    catch (Exception e)
                    {
                        // The current transaction is rolled back so this item's uncommitted work
                        // is discarded before its error is recorded.
                        if (tr != null)
                            tr.Rollback();

                        // The same 180-character cut applies: the SeqId and the start of the
                        // exception message are kept.
                        var error = "Error processing IntegrationItem ID:" + integrationItem.Value.SeqId + Environment.NewLine + e.Message;
                        if (error.Length > 180)
                            error = error.Substring(0, 180);

                        result.AddErrorMessage(error);
                    }
                } //foreach
            }
            catch (Exception ex)
            {
                // At this point tr refers to the most recently created per-item transaction, if
                // any was created.
                if (tr != null)
                    tr.Rollback();

                result.OperationException = new SerializableException(ex);
            }
            // The result can list errors for some items while others are already committed.
            // pSeqIdSuccess tells the caller which items were saved.
            return result;
        }

        /// <summary>
        /// List a Processos de Integracoes
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pFilterValues"></param>        
        /// <returns></returns>
        public static OperationResult GetBatchIntegration(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Starts empty so that Validate can add messages to it before any query runs.
            var result = new OperationResult();
            try
            {
                // The filter values must pass the same checks as a record: conversion, then the
                // nine required fields, and APP_ID whenever ISS_ID is present.
                Validate(pFilterValues, result);
                // If validation fails, the result is returned with its messages and the database
                // is not queried.
                if (result.IsValid)
                {
                    // The query's result replaces the validation result entirely, so after a
                    // successful validation only the query outcome is returned.
                    result = LineIntegrationDo.GetBatchIntegration(pConnInfo, pFilterValues, String.Empty, 0, 0);
                }
            }
            catch (Exception ex)
            {
                // A thrown exception is stored on whichever result object is current at that
                // moment rather than propagated.
                result.OperationException = new SerializableException(ex);
            }
            return result;

        }


    }
}
