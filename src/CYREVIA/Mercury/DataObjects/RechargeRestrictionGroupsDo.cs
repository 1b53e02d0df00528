/*
 * Wraps three Oracle stored procedures for restriction groups: insert, update, and one select that
 * both List overloads call. Each method builds a list of OracleParameters in a fixed order,
 * starting with P_PROC_VERSION, P_RESULT and P_RESULT_MSG and then the procedure's own arguments.
 * It adds them to a SqlQuery, runs it, and reads the status and message back by position 1 and 2.
 * Insert and Update run on the caller's Transaction, while the List overloads build their own
 * database from a ConnectionInfo. A procedure error becomes an error message and a thrown
 * exception becomes OperationException, so callers inspect the returned result instead of
 * catching.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Creates, updates and lists restriction groups through Oracle stored procedures. The
    /// procedures return a status in P_RESULT and a message in P_RESULT_MSG.
    /// </summary>
    public static class RechargeRestrictionGroupsDo
    {
        /// <summary>
        /// Calls INS_RECHARGERESTRICTIONGROUPS and returns the new RRG_ID in ReturnObject. DESC,
        /// STATUS, REGDATE and REGUSER must all be present in pValues, or the indexer throws and
        /// the exception is caught into the result.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The table name and this class's name label the result, and every later outcome is
            // recorded on this object.
            OperationResult lResult = new OperationResult(RechargeRestrictionGroupsTd.TableName, "RechargeRestrictionGroupsDo");

            IDataParameter lParam;

            List<IDataParameter> lParamList = new List<IDataParameter>();

            SqlQuery lCommand = null;

            if (lResult.IsValid)
            {
                try
                {
                    // The query is built from pTransaction, unlike the List methods, which build
                    // theirs from a ConnectionInfo.
                    lCommand = new SqlQuery(pTransaction, "INS_RECHARGERESTRICTIONGROUPS");

                    // The order in lParamList matters because the result is read back by index: 1
                    // is P_RESULT, 2 is P_RESULT_MSG and 3 is P_RRG_ID.
                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_PROC_VERSION";
                    lParam.Direction = ParameterDirection.Input;
                    // The procedure version is sent as the text "11001" into a UInt32 parameter,
                    // so the provider converts it. It must be the same in every call to these
                    // procedures.
                    lParam.Value = "11001";
                    lParamList.Add(lParam);


                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_RESULT";
                    lParam.Direction = ParameterDirection.Output;
                    // The procedure overwrites this starting value of 0, and it is read back after
                    // the call as Parameters[1].
                    lParam.Value = 0;
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 200;
                    lParam.ParameterName = "P_RESULT_MSG";
                    lParam.Direction = ParameterDirection.Output;
                    // The size of 200 sets how long the returned message can be.
                    lParam.Value = string.Empty;
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_RRG_ID";
                    lParam.Direction = ParameterDirection.Output;
                    // In Insert this is an output, and the procedure writes the new group ID here.
                    lParam.Value = 0;
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_RRG_DESC";
                    lParam.Direction = ParameterDirection.Input;
                    // If the stored value is DBNull.Value, ToString gives an empty string rather
                    // than a database null.
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_DESC].ToString();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Char;
                    lParam.ParameterName = "P_RRG_STATUS";
                    lParam.Direction = ParameterDirection.Input;
                    // STATUS is bound as Char here and in Update, but as VarChar in the List
                    // overloads.
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_STATUS].ToString();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_RRG_REGDATE";
                    lParam.Direction = ParameterDirection.Input;
                    // Unlike the other inputs, which are sent as strings, this one is converted
                    // with DBToDateTime.
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_REGDATE].DBToDateTime();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_RRG_REGUSER";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_REGUSER].ToString();
                    lParamList.Add(lParam);

                    // The parameters are added in the list's order, and that order fixes the
                    // indexes 1 to 3 that are read after the call.
                    lCommand.Parameters.AddRange(lParamList);
                    // Output values are read only after this call returns.
                    lCommand.ExecuteNonQueryProc();

                    // Any P_RESULT other than "0" is treated as a failure. The procedure's message
                    // becomes the error and no ID is returned.
                    if (lCommand.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lCommand.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lCommand.Parameters[3].Value; // RRG_ID
                }
                catch (Exception ex)
                {
                    // A failed cast, a key missing from pValues or a database error all end here,
                    // and in that case ReturnObject stays unset.
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            // ReturnObject holds an RRG_ID only when P_RESULT came back as "0", so callers should
            // check errors and OperationException first.
            return lResult;

        }

        /// <summary>
        /// Calls UPD_RECHARGERESTRICTIONGROUPS. _RRG_ID, STATUS, REGDATE, REGUSER and
        /// _FL_UPDONLYSTATUS are required, while a missing DESC is sent as a database null.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(RechargeRestrictionGroupsTd.TableName, "RechargeRestrictionGroupsDo");

            IDataParameter lParam;

            List<IDataParameter> lParamList = new List<IDataParameter>();

            SqlQuery lCommand = null;

            if (lResult.IsValid)
            {
                try
                {
                    // The first three parameters are laid out as in Insert, so status and message
                    // are again at indexes 1 and 2.
                    lCommand = new SqlQuery(pTransaction, "UPD_RECHARGERESTRICTIONGROUPS");

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_PROC_VERSION";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = "11001";
                    lParamList.Add(lParam);


                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_RESULT";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = 0;
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 200;
                    lParam.ParameterName = "P_RESULT_MSG";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = string.Empty;
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_RRG_ID";
                    lParam.Direction = ParameterDirection.Input;
                    // Here P_RRG_ID is an input that names the group to change, converted to
                    // decimal, whereas in Insert it is an output.
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_ID].DBToDecimal();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_RRG_DESC";
                    lParam.Direction = ParameterDirection.Input;
                    // DESC is optional here, unlike in Insert, so a status-only update can leave
                    // it out.
                    if (pValues.ContainsKey(RechargeRestrictionGroupsTd._RRG_DESC))
                        lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_DESC].ToString();
                    else
                        lParam.Value =  DBNull.Value; 
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Char;
                    lParam.ParameterName = "P_RRG_STATUS";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_STATUS].ToString();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_RRG_REGDATE";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_REGDATE].DBToDateTime();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_RRG_REGUSER";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._RRG_REGUSER].ToString();
                    lParamList.Add(lParam);

                    lParam = lCommand.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Int32;
                    lParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParam.Direction = ParameterDirection.Input;
                    // The flag is sent as a string into an Int32 parameter and converted by the
                    // provider, so it must hold an integer such as "0" or "1".
                    lParam.Value = pValues[RechargeRestrictionGroupsTd._FL_UPDONLYSTATUS].ToString();
                    lParamList.Add(lParam);

                    lCommand.Parameters.AddRange(lParamList);
                    lCommand.ExecuteNonQueryProc();

                    // On success, index 3 is the input P_RRG_ID, so ReturnObject is the ID the
                    // caller sent. For example, a _RRG_ID of 7 gives back the decimal 7.
                    if (lCommand.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lCommand.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lCommand.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // The caught exception is stored the same way as in Insert, so nothing is
                    // thrown to the caller.
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            // A P_RESULT other than "0" leaves ReturnObject unset and adds the procedure's message
            // as an error.
            return lResult;

        }

        /// <summary>
        /// Paged search through WADM_SEL_RECHARGERESTRGROUPS. Each filter left out of pFieldValues
        /// is sent as a database null, and the procedure returns the rows through the P_CUR cursor.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Unlike Insert and Update, the result here is created without a table or class name.
            OperationResult lResult = new OperationResult();

            List<IDataParameter> lParamList = new List<IDataParameter>();
            // Declared as Data here and as DataTable in the other overload, and it holds whatever
            // ExecuteDataTableProc returns.
            Data lDataLista = null;

            // The list uses its own database from pConnInfo rather than a transaction, so it does
            // not see rows that are not yet committed.
            DataBase lDb = Instance.CreateDatabase(pConnInfo);

            // CreateDatabase sits above this try, so a failure there reaches the caller as an
            // exception instead of being stored in OperationException.
            try
            {
                // The query is built from lDb with no transaction.
                SqlQuery lCmd = new SqlQuery(lDb, "WADM_SEL_RECHARGERESTRGROUPS");

                IDataParameter oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                // This is the same version string sent by Insert and Update.
                oParam.Value = "11001"; ;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = 0;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                // The message size is 1000 here, against 200 in Insert and Update.
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = string.Empty;
                lParamList.Add(oParam);


                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RRG_ID";
                oParam.Direction = ParameterDirection.Input;
                // Only the filters present in pFieldValues get values. With only _RRG_STATUS
                // supplied, for example, ID and DESC are sent as nulls, and how a null filter is
                // applied is up to the procedure.
                if (pFieldValues.ContainsKey(RechargeRestrictionGroupsTd._RRG_ID))
                    oParam.Value = pFieldValues[RechargeRestrictionGroupsTd._RRG_ID].DBToDecimal();
                else
                    oParam.Value = DBNull.Value;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_RRG_DESC";
                oParam.Direction = ParameterDirection.Input;
                // DESC is sent as text through ToString, so any value type stored for it is turned
                // into a string.
                if (pFieldValues.ContainsKey(RechargeRestrictionGroupsTd._RRG_DESC))
                    oParam.Value = pFieldValues[RechargeRestrictionGroupsTd._RRG_DESC].ToString();
                else
                    oParam.Value = DBNull.Value;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_RRG_STATUS";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(RechargeRestrictionGroupsTd._RRG_STATUS))
                    oParam.Value = pFieldValues[RechargeRestrictionGroupsTd._RRG_STATUS].ToString();
                else
                    oParam.Value = DBNull.Value;
                lParamList.Add(oParam);


                // The cursor must be the last parameter, because ExecuteDataTableProc reads the
                // rows from it.
                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                // lDataLista is still null at this point, and the rows come from the call below,
                // not from this value.
                oParam.Value = lDataLista;
                lParamList.Add(oParam);



                // As in Insert, the list order fixes index 1 as P_RESULT and index 2 as
                // P_RESULT_MSG for the checks after the call.
                lCmd.Parameters.AddRange(lParamList);

                // pPage and pRowCount are passed straight through, and this method does no paging
                // arithmetic of its own.
                lDataLista = lCmd.ExecuteDataTableProc(pPage, pRowCount);

                // ReturnObject is set before the status check, so when P_RESULT is "1" the caller
                // gets both the data and an error message.
                lResult.ReturnObject = lDataLista;

                // Only the value "1" counts as an error here, while insert and update treat any
                // non-zero value as one.
                if (lCmd.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lCmd.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // A database or conversion failure is recorded here, and the result is still
                // returned normally.
                lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            // Callers should read both ReturnObject and the error messages, because either one may
            // be set without the other.
            return lResult;
        }

        /// <summary>
        /// Looks up a single group by ID with no paging. DESC and STATUS are sent as nulls so that
        /// only the ID filters the rows.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, int pRRG_ID)
        {
            OperationResult lResult = new OperationResult();

            List<IDataParameter> lParamList = new List<IDataParameter>();
            // Typed as DataTable here, and it receives the result of the overload with no paging
            // arguments.
            DataTable lDataLista = null;

            // As in the paged overload, the database comes from pConnInfo and is created outside
            // the try.
            DataBase lDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery lCmd = new SqlQuery(lDb, "WADM_SEL_RECHARGERESTRGROUPS");

                IDataParameter oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = "11001";
                lParamList.Add(oParam);


                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value =  0;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = string.Empty;
                lParamList.Add(oParam);


                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RRG_ID";
                oParam.Direction = ParameterDirection.Input;
                // pRRG_ID is an int assigned directly, while the paged overload converts its ID
                // with DBToDecimal.
                oParam.Value = pRRG_ID;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_RRG_DESC";
                oParam.Direction = ParameterDirection.Input;
                // DESC and STATUS are always null in this overload, so the caller cannot narrow
                // the lookup further.
                oParam.Value = DBNull.Value;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_RRG_STATUS";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = DBNull.Value;
                lParamList.Add(oParam);

                oParam = lCmd.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = lDataLista;
                // The cursor stays as the last parameter, as in the paged overload.
                lParamList.Add(oParam);

                lCmd.Parameters.AddRange(lParamList);

                // No page or row count is passed here, unlike the paged overload.
                lDataLista = lCmd.ExecuteDataTableProc();

                // Even when one group is expected, the caller gets a DataTable and must take the
                // row from it.
                lResult.ReturnObject = lDataLista;

                // A P_RESULT of "2", for example, adds no error here, while Insert and Update
                // would treat it as a failure.
                if (lCmd.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lCmd.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // Any failure is stored in the result the same way as in the paged overload.
                lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            // When P_RESULT is "1", the table and the error message come back together.
            return lResult;
        }

    }
}
