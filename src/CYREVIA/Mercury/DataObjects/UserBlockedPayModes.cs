/*
 * Handles records of payment modes blocked for users. It provides field validation, a check of
 * whether a user and payment mode match the blocked-modes query, a transactional save and a paged
 * list. Save runs Validate first and opens a transaction only for valid input. The data layer's
 * save runs as a child result, and the transaction is committed or rolled back on the result's
 * validity after that. Whether the record id key is present decides both which fields are required
 * and which success message is returned.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserBlockedPayModes
    {
        /// <summary>
        /// Without the _USRBPM_ID key the record is handled as an insert, so payment mode code and
        /// user id become required. With the key, only conversion is checked. Exceptions are stored
        /// on pResult rather than thrown.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                GenericDataObject.ValidateConversion(pValues, pResult);
                if (pResult.IsValid)
                {
                    if (!pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_ID))
                    {
                        GenericDataObject.ValidateRequired(UserBlockedPayModesTd._PM_CODE, pValues, pResult);
                        GenericDataObject.ValidateRequired(UserBlockedPayModesTd._USR_ID, pValues, pResult);
                    }
                }
            }
            catch (Exception exc)
            {
                pResult.OperationException = new SerializableException(exc);
            }
        }

        public static OperationResult ValidatePayMode(ConnectionInfo pConnInfo, DataFieldCollection pFieldCollection)
        {
            OperationResult myResult = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.SqlQuery mySqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(Instance.CreateDatabase(pConnInfo), Mercury.DataObjects.QueryDictionaries.UserBlockedPayModesQd.qUsersBlockedPayModes);

                // Both values come straight from the collection, with no Validate call first.
                mySqlQuery.AddParameter(UserBlockedPayModesTd._USR_ID.Name, pFieldCollection[UserBlockedPayModesTd._USR_ID]);
                mySqlQuery.AddParameter(UserBlockedPayModesTd._PM_CODE.Name, pFieldCollection[UserBlockedPayModesTd._PM_CODE]);

                int count = mySqlQuery.ExecuteScalar().DBToUInt16();

                // True means no row matched: a count of 0 gives true, and a count of 2 gives
                // false.
                myResult.ReturnObject = (count <= 0);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        /// <summary>
        /// Save function
        /// </summary>
        /// <param name="pConnInfo">
        /// Connection Information
        /// </param>
        /// <param name="pValues">
        /// Insert Fields values
        /// </param>
        /// <returns>
        /// OperationResult object
        /// </returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            CYREVIA.Framework.DataBase.Transaction myTransaction = null;
            OperationResult myResult = new OperationResult();

            try
            {
                Validate(pValues, myResult);

                if (myResult.IsValid)
                {
                    myTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                    // The data layer's result is added as a child, and the IsValid check that
                    // follows decides between commit and rollback.
                    myResult.ChildOperationResults.Add(DataObjectsDo.UserBlockedPayModesDo.Save(pValues, myTransaction));
                    if (myResult.IsValid)
                    {
                        myTransaction.Commit();
                        if (!pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_ID)) myResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else myResult.AddOperationMessage("UPDATE_SUCCESSFULLY");

                        // Only one child was added, so the last child is the save's result, and
                        // its ReturnObject is converted to decimal.
                        myResult.ReturnObject = Convert.ToDecimal(myResult.ChildOperationResults[myResult.ChildOperationResults.Count - 1].ReturnObject);
                    }
                    else
                    {
                        myTransaction.Rollback();
                    }
                }
            }
            catch (Exception exc)
            {
                if (myTransaction != null) myTransaction.Rollback();
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult myResult = new OperationResult();

            try
            {
                // The result created above is replaced. It remains only if the call throws.
                myResult = DataObjectsDo.UserBlockedPayModesDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }
    }
}
