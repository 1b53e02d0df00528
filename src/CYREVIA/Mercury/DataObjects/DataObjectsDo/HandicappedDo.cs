/*
 * Wraps three Oracle stored procedures in static methods, each of which builds an ordered
 * parameter list, runs the procedure and folds the outcome into an OperationResult. Every call
 * sends the same procedure version first, then declares P_RESULT and P_RESULT_MSG outputs at
 * positions 1 and 2, which is why the status checks read Parameters[1] and Parameters[2] by index.
 * List and ListHistory open their own database from connection info and return a DataTable, while
 * Insert runs inside a Transaction supplied by the caller and returns no data. Exceptions are
 * caught and stored on the result rather than thrown, so callers must check both
 * OperationException and the error messages.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// All members are static and keep no state between calls; each method creates its own
    /// parameter list and SqlQuery.
    /// </summary>
    public static class HandicappedDo
    {
        #region List

        /// <summary>
        /// Searches by name, mother's name and birth date, one page at a time: pPage and pRowCount
        /// go to the procedure as P_PAGE_NUMBER and P_PAGE_SIZE, so paging happens on the database
        /// side, and the count of all matches comes back through pTotalCountOut.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, 
            int pPage, int pRowCount, out int pTotalCountOut)
        {
            OperationResult lRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();
            CYREVIA.Framework.DataBase.DataBase lDb = Instance.CreateDatabase(pConnInfo);
            // Set before the try so the out value is 0 whenever an exception is thrown before the
            // count is read.
            pTotalCountOut = 0;

            try
            {
                SqlQuery lSql = new SqlQuery(lDb, "WSCH_LISTREGHANDICAPPED");

                IDataParameter lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                // 15001 is sent as P_PROC_VERSION by every method in these files.
                lParam.Value = 15001;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                // No value is given; the procedure fills it, and a value other than "0" is treated
                // as failure below.
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                // Output VarChar parameters need a Size so the provider has room for the returned
                // text; the message is received in up to 1000 characters.
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_USR_NAME";
                lParam.Direction = ParameterDirection.Input;

                // A missing user name is sent as an empty string, while a missing mother's name or
                // birth date is sent as DBNull.
                if (pFieldValues.ContainsKey(UserTd._USR_NAME))
                    lParam.Value = pFieldValues[UserTd._USR_NAME];
                else
                    lParam.Value = String.Empty;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_USR_NAMEMOTHER";
                lParam.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(UserTd._USR_NAMEMOTHER))
                    lParam.Value = pFieldValues[UserTd._USR_NAMEMOTHER];
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                lParam.ParameterName = "P_USR_BIRTHDATE";
                lParam.Direction = ParameterDirection.Input;

                // The stored value is converted with DBToDateTime so it matches the DateTime
                // parameter type.
                if (pFieldValues.ContainsKey(UserTd._USR_BIRTHDATE))
                    lParam.Value = pFieldValues[UserTd._USR_BIRTHDATE].DBToDateTime();
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                // The method takes (page, rowCount) but the procedure receives size before number;
                // for example List(..., 3, 20, ...) sends P_PAGE_SIZE 20 and P_PAGE_NUMBER 3.
                lParam.ParameterName = "P_PAGE_SIZE";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = pRowCount;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PAGE_NUMBER";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = pPage;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                // This parameter sits at index 8, the position read after execution; adding or
                // reordering any parameter before it means that index must change too.
                lParam.ParameterName = "P_TOTAL_COUNT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = DBNull.Value;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                lParam.ParameterName = "P_CURSOR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = DBNull.Value;
                oParams.Add(lParam);

                lSql.Parameters.AddRange(oParams);
                lRes.ReturnObject = lSql.ExecuteDataTableProc();
                // The count is taken from the P_TOTAL_COUNT output parameter (index 8), which holds
                // the number of all matching rows, not only the current page.
                object lTotalCount = lSql.Parameters[8].Value;
                // A null or DBNull count becomes 0; otherwise the value is converted, so a
                // returned 42 gives pTotalCountOut = 42.
                pTotalCountOut = (lTotalCount == null || lTotalCount == DBNull.Value) ? 0 : Convert.ToInt32(lTotalCount);

                // A null status from the database turns into DBNull, whose ToString() is "", so it
                // also counts as failure. The DataTable has already been stored in ReturnObject,
                // so a failed call can carry both rows and an error.
                if (lSql.Parameters[1].Value.ToString() != "0")
                    lRes.AddErrorMessage(lSql.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // The exception is kept on the result instead of being rethrown; ReturnObject and
                // the total count keep whatever values they had before the failure.
                lRes.OperationException = new SerializableException(e);
            }

            return lRes;
        }

        #endregion List

        #region List History

        /// <summary>
        /// Returns the renewal history of one user as a DataTable selected by P_USR_ID. It takes no
        /// paging arguments and gives no total count.
        /// </summary>
        public static OperationResult ListHistory(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();
            CYREVIA.Framework.DataBase.DataBase lDb = Instance.CreateDatabase(pConnInfo);

            try
            {

                // Unlike List, this procedure takes no page parameters, so every matching row is
                // returned in one table.
                SqlQuery lSql = new SqlQuery(lDb, "WSCH_LISTHISTRENEW");

                IDataParameter lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_USR_ID";
                lParam.Direction = ParameterDirection.Input;

                // Without a user id the procedure receives DBNull; a present id is converted with
                // DBToDecimal to match the Number type.
                if (pFieldValues.ContainsKey(UserTd._USR_ID))
                    lParam.Value = pFieldValues[UserTd._USR_ID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                lParam.ParameterName = "P_CURSOR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = DBNull.Value;
                oParams.Add(lParam);

                lSql.Parameters.AddRange(oParams);
                lRes.ReturnObject = lSql.ExecuteDataTableProc(); // Cannot retrieve the row count using this procedure

                // Status and message are read from indexes 1 and 2, as in List, after the table
                // has been assigned.
                if (lSql.Parameters[1].Value.ToString() != "0")
                    lRes.AddErrorMessage(lSql.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                lRes.OperationException = new SerializableException(e);
            }

            return lRes;
        }

        #endregion List History

        #region Save History

        /// <summary>
        /// Records one card renewal inside the caller's transaction; since the SqlQuery is built on
        /// pTransaction, committing or rolling back is left to the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, string pStatus, int pUserId, DateTime pRenewDate, string pRegUser)
        {
            OperationResult lRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();

            try
            {
                SqlQuery lSql = new SqlQuery(pTransaction, "WSCH_INSRENEWCARD");

                IDataParameter lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_USR_ID";
                lParam.Direction = ParameterDirection.Input;
                // pUserId is a plain int, so unlike the status and registering user it can never
                // be sent as DBNull.
                lParam.Value = pUserId;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_CRH_STATUS";
                lParam.Direction = ParameterDirection.Input;

                // A null status is sent as DBNull, while an empty string is passed through
                // unchanged.
                if (pStatus == null)
                    lParam.Value = DBNull.Value;
                else
                {
                    lParam.Value = pStatus;
                }

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_CRH_REGUSER";
                lParam.Direction = ParameterDirection.Input;

                if (pRegUser != null)
                    lParam.Value = pRegUser;
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                lParam.ParameterName = "P_CRH_REGDATE";
                lParam.Direction = ParameterDirection.Input;
                // The registration date is taken from the local clock at call time; only the
                // renewal date comes from the caller.
                lParam.Value = DateTime.Now;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                lParam.ParameterName = "P_CRH_RENEWDATE";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = pRenewDate;
                oParams.Add(lParam);

                lSql.Parameters.AddRange(oParams);
                lSql.ExecuteNonQueryProc();



                // Failure is signalled only by P_RESULT; the message itself is reported separately
                // below.
                if (lSql.Parameters[1].Value.ToString() != "0")
                    lRes.AddErrorMessage(lSql.Parameters[2].Value.ToString());

                // Any non-empty message is also added as an operation message, so after a failure
                // the same text appears both as an error and as an operation message; a DBNull
                // message turns into "" and is skipped.
                if (lSql.Parameters[2].Value.ToString() != "")
                    lRes.AddOperationMessage(lSql.Parameters[2].Value.ToString());

            }
            catch (Exception e)
            {
                lRes.OperationException = new SerializableException(e);
            }

            return lRes;
        }

        #endregion Save History
    }
}
