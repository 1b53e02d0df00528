/*
 * Saves, logically deletes and lists usage-plan bonus master rows, all through OperationResult
 * rather than thrown exceptions. Save and delete open a transaction on a database created from the
 * connection info and add the single UsagePlanBonusMTDo result as a child. They commit when the
 * result is valid and roll back otherwise. The list needs no transaction. It appends one clause
 * and one bound parameter per filter key present to a base query, then returns either all rows or
 * one page. Errors raised inside each try are caught, any open transaction is rolled back, and the
 * exception is stored in OperationException.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using Td = CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Usage-plan bonus masters (USAGEPLANBONUSMT): save, filtered lists and logical delete.
    /// </summary>
    [Serializable()]
    public static class UsagePlanBonusMt
    {
        /// <summary>
        /// Inserts when the values carry no UPBMT_ID, otherwise updates; ReturnObject is the key.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // Conversion is checked before a database or transaction exists, so invalid values
                // return without any database work.
                GenericDataObject.ValidateConversion(pValues, mOpResult);
                if (mOpResult.IsValid)
                {
                    mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // Only the key's presence picks the update path; its value is not examined, so
                    // any UPBMT_ID present leads to Update.
                    bool mUpdate = pValues.ContainsKey(Td._UPBMT_ID);
                    mOpResult.ChildOperationResults.Add(mUpdate
                        ? UsagePlanBonusMTDo.Update(mTransaction, pValues)
                        : UsagePlanBonusMTDo.Insert(pValues, mTransaction, pConnInfo));

                    if (mOpResult.IsValid)
                    {
                        mTransaction.Commit();
                        // On update the key is echoed from the input; on insert it is read from
                        // child index 0, which is the only child added above.
                        mOpResult.ReturnObject = mUpdate ? pValues[Td._UPBMT_ID] : mOpResult.ChildOperationResults[0].ReturnObject;
                        mOpResult.AddOperationMessage(mUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                    }
                    else
                        mTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The transaction is still null when creating the database or the transaction
                // threw, so there is nothing to roll back.
                if (mTransaction != null)
                    mTransaction.Rollback();
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>
        /// Logical delete: the master given by UPBMT_ID is set inactive ('I'), stamped with the
        /// registration date and user the values carry.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // The status is added to the caller's own collection, so pValues carries
                // UPBMT_STATUS 'I' after this call; unlike SaveRegister, no conversion check runs
                // first.
                pValues.Add(Td._UPBMT_STATUS, "I");
                mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                mOpResult.ChildOperationResults.Add(UsagePlanBonusMTDo.Update(mTransaction, pValues));
                if (mOpResult.IsValid)
                {
                    mTransaction.Commit();
                    mOpResult.AddOperationMessage("DeleteSucessfuly");
                }
                else
                    mTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (mTransaction != null)
                    mTransaction.Rollback();
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>Unpaged list (a DataTable).</summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // A row count of 0 selects the unpaged DataTable branch, so the page value 0 is never
            // used.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Masters filtered by id, plan, status and validity (inside the start..end period). With
        /// pRowCount 0 the ReturnObject is a DataTable, otherwise the paged Data of page pPage.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            FieldList mFieldsWhere = new FieldList();
            OperationResult mOpResult = new OperationResult();
            try
            {
                DataBase mDb = Instance.CreateDatabase(pConnInfo);
                string mSql = UsagePlanBonusQd.qUsagePlanBonusWithoutFilter;
                // Every filter column is prefixed with the table alias, so the names are qualified
                // inside the base query.
                string mAlias = Td.TableAlias + ".";

                // Each filter appends text such as " AND alias.UP_ID = >>UP_ID" and binds the
                // value under the bare column name. For UP_ID 5 the parameter UP_ID carries
                // decimal 5. The clauses are appended directly, so the base query must be one that
                // an AND condition can follow.
                if (pFilterValues.ContainsKey(Td._UPBMT_ID))
                {
                    mSql += " AND " + mAlias + Td._UPBMT_ID.Name + " = >>" + Td._UPBMT_ID.Name;
                    mFieldsWhere.Add(Td._UPBMT_ID.Name, pFilterValues[Td._UPBMT_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(Td._UP_ID))
                {
                    mSql += " AND " + mAlias + Td._UP_ID.Name + " = >>" + Td._UP_ID.Name;
                    mFieldsWhere.Add(Td._UP_ID.Name, pFilterValues[Td._UP_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(Td._UPBMT_STATUS))
                {
                    mSql += " AND " + mAlias + Td._UPBMT_STATUS.Name + " = >>" + Td._UPBMT_STATUS.Name;
                    mFieldsWhere.Add(Td._UPBMT_STATUS.Name, pFilterValues[Td._UPBMT_STATUS].ToString());
                }
                if (pFilterValues.ContainsKey(Td._UPBMT_VALIDITYSTART))
                {
                    // Start uses >= and end uses <=, so a row matches only when its validity lies
                    // inside the filter window. With a window of day 10 to day 20, a row valid
                    // from day 12 to day 18 is kept, and one valid from day 15 to day 25 is
                    // dropped.
                    mSql += " AND " + mAlias + Td._UPBMT_VALIDITYSTART.Name + " >= >>" + Td._UPBMT_VALIDITYSTART.Name;
                    mFieldsWhere.Add(Td._UPBMT_VALIDITYSTART.Name, pFilterValues[Td._UPBMT_VALIDITYSTART].DBToDateTime());
                }
                if (pFilterValues.ContainsKey(Td._UPBMT_VALIDITYEND))
                {
                    mSql += " AND " + mAlias + Td._UPBMT_VALIDITYEND.Name + " <= >>" + Td._UPBMT_VALIDITYEND.Name;
                    mFieldsWhere.Add(Td._UPBMT_VALIDITYEND.Name, pFilterValues[Td._UPBMT_VALIDITYEND].DBToDateTime());
                }
                // The ordering is added after every filter, so each page is cut from rows in
                // ascending id order.
                mSql += " ORDER BY " + mAlias + Td._UPBMT_ID.Name + " ASC";

                SelectCommand mComm = new SelectCommand(mSql);
                mComm.Fields.AddRange(mFieldsWhere);
                // Any positive row count pages the result, while zero or a negative count returns
                // the full table.
                if (pRowCount > 0)
                    mOpResult.ReturnObject = mComm.ReturnData(mDb, pPage, pRowCount);
                else
                    mOpResult.ReturnObject = mComm.ReturnData(mDb);
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
    }
}
