/*
 * Saves, logically deletes and lists the ranges of a usage-plan bonus. SaveRegister takes a new
 * UPBDT_ID from the table's sequence before inserting, and Delete marks a range inactive through
 * the same update call; both run in their own transaction and commit only when the result stays
 * valid. List builds one parameterised query from the filter keys present and returns all rows or
 * one page. Exceptions are returned in OperationException, not thrown.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using Td = CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Usage-plan bonus ranges (USAGEPLANBONUSDT): save, filtered lists and logical delete.
    /// </summary>
    [Serializable()]
    public static class UsagePlanBonusDt
    {
        /// <summary>
        /// Inserts when the values carry no UPBDT_ID, otherwise updates; ReturnObject is the key.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // Conversion errors end the save before a transaction is opened, so nothing is
                // rolled back on that path.
                GenericDataObject.ValidateConversion(pValues, mOpResult);
                if (mOpResult.IsValid)
                {
                    mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    bool mUpdate = pValues.ContainsKey(Td._UPBDT_ID);
                    // A new row takes its key from the SEQUENCES counter of the table.
                    if (!mUpdate)
                        pValues.Add(Td._UPBDT_ID, DataBaseSequence.GetNext(pConnInfo, Td.SequenceName));
                    // The child result is the only entry of ChildOperationResults, which is why
                    // the insert branch reads index 0 for the new key.
                    mOpResult.ChildOperationResults.Add(mUpdate
                        ? UsagePlanBonusDtDo.Update(mTransaction, pValues)
                        : UsagePlanBonusDtDo.Insert(pValues, mTransaction, pConnInfo));

                    if (mOpResult.IsValid)
                    {
                        mTransaction.Commit();
                        // Update returns the UPBDT_ID the caller sent; insert returns what
                        // UsagePlanBonusDtDo.Insert placed in its ReturnObject.
                        mOpResult.ReturnObject = mUpdate ? pValues[Td._UPBDT_ID] : mOpResult.ChildOperationResults[0].ReturnObject;
                        mOpResult.AddOperationMessage(mUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                    }
                    else
                        mTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // Null here means the failure came before the transaction existed.
                if (mTransaction != null)
                    mTransaction.Rollback();
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>
        /// Logical delete: the range given by UPBDT_ID is set inactive ('I'), stamped with the
        /// registration date and user the values carry.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            // Delete takes pValues before pConnInfo, the reverse of UsagePlanAppFare.Delete and of
            // this class's other methods.
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // The status 'I' is added to the caller's collection, which has to hold UPBDT_ID
                // already for the update to find the range.
                pValues.Add(Td._UPBDT_STATUS, "I");
                mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                mOpResult.ChildOperationResults.Add(UsagePlanBonusDtDo.Update(mTransaction, pValues));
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
            // Passing 0 rows takes the unpaged branch of the overload below.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Ranges with their reference and value types, filtered by range id, master id and
        /// status. With pRowCount 0 the ReturnObject is a DataTable, otherwise the paged Data.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            FieldList mFieldsWhere = new FieldList();
            OperationResult mOpResult = new OperationResult();
            try
            {
                DataBase mDb = Instance.CreateDatabase(pConnInfo);
                // Each filter is joined with AND, so the base query must end in a condition; with
                // no filter keys it runs unchanged apart from the ORDER BY.
                string mSql = UsagePlanBonusQd.qUsagePlanBonusDTWithoutFilter;
                string mAlias = Td.TableAlias + ".";

                if (pFilterValues.ContainsKey(Td._UPBDT_ID))
                {
                    mSql += " AND " + mAlias + Td._UPBDT_ID.Name + " = >>" + Td._UPBDT_ID.Name;
                    mFieldsWhere.Add(Td._UPBDT_ID.Name, pFilterValues[Td._UPBDT_ID].DBToDecimal());
                }
                // The bonus form filters by its master's key, UsagePlanBonusMtTd's field.
                if (pFilterValues.ContainsKey(TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID))
                {
                    // The parameter is named from Td._UPBMT_ID, so placeholder and field match
                    // even though the value was looked up under the master's key.
                    mSql += " AND " + mAlias + Td._UPBMT_ID.Name + " = >>" + Td._UPBMT_ID.Name;
                    mFieldsWhere.Add(Td._UPBMT_ID.Name, pFilterValues[TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(Td._UPBDT_STATUS))
                {
                    mSql += " AND " + mAlias + Td._UPBDT_STATUS.Name + " = >>" + Td._UPBDT_STATUS.Name;
                    // Status is matched as text, the ids as decimals.
                    mFieldsWhere.Add(Td._UPBDT_STATUS.Name, pFilterValues[Td._UPBDT_STATUS].ToString());
                }
                // Ordering by UPBDT_MINVALUE lists the ranges from the lowest minimum up, whatever
                // their ids.
                mSql += " ORDER BY " + mAlias + Td._UPBDT_MINVALUE.Name + " ASC";

                SelectCommand mComm = new SelectCommand(mSql);
                mComm.Fields.AddRange(mFieldsWhere);
                // Example: pRowCount 20 and pPage 2 fetch one page through ReturnData(mDb, 2, 20);
                // pRowCount 0 returns the whole DataTable.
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
