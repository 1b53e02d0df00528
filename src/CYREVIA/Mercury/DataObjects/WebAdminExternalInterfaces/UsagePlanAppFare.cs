/*
 * Saves, logically deletes and lists usage-plan application fares. SaveRegister and Delete each
 * open their own transaction, hand the write to UsagePlanAppFareDo, commit only when the result
 * stays valid and roll back otherwise or on an exception. The two List overloads build one
 * parameterised query from the filter keys present, the unpaged one by passing a row count of 0.
 * No method throws: exceptions end up in OperationException.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using Td = CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanAppFareTd;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Fares of usage-plan applications (USAGEPLANAPPFARE): save, filtered lists and logical delete.
    /// </summary>
    [Serializable()]
    public static class UsagePlanAppFare
    {
        /// <summary>
        /// Inserts when the values carry no UPFRE_ID, otherwise updates; ReturnObject is the key.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // Conversion errors stop the save before any transaction is opened or sequence
                // value is taken.
                GenericDataObject.ValidateConversion(pValues, mOpResult);
                if (mOpResult.IsValid)
                {
                    mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The presence of UPFRE_ID, not its value, picks update over insert.
                    bool mUpdate = pValues.ContainsKey(Td._UPFRE_ID);
                    // A new row takes its key from the SEQUENCES counter of the table.
                    if (!mUpdate)
                        pValues.Add(Td._UPFRE_ID, DataBaseSequence.GetNext(pConnInfo, Td.SequenceName));
                    // Insert also gets pConnInfo, Update only the transaction; either way the
                    // child result is the only entry in ChildOperationResults, which the insert
                    // branch reads back as index 0.
                    mOpResult.ChildOperationResults.Add(mUpdate
                        ? UsagePlanAppFareDo.Update(mTransaction, pValues)
                        : UsagePlanAppFareDo.Insert(pValues, mTransaction, pConnInfo));

                    if (mOpResult.IsValid)
                    {
                        mTransaction.Commit();
                        // On update the key is echoed from pValues; on insert it is the child's
                        // ReturnObject. pValues keeps the UPFRE_ID added above after the call
                        // returns.
                        mOpResult.ReturnObject = mUpdate ? pValues[Td._UPFRE_ID] : mOpResult.ChildOperationResults[0].ReturnObject;
                        mOpResult.AddOperationMessage(mUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                    }
                    else
                        mTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The transaction is null when the failure came before it was created, for example
                // while creating the database.
                if (mTransaction != null)
                    mTransaction.Rollback();
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>
        /// Logical delete: the fare given by UPFRE_ID is set inactive ('I'), stamped with the
        /// registration date and user the values carry.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // Delete is an update that only adds UPFRE_STATUS 'I'; UPFRE_ID and the stamp
                // fields have to be in pValues already, and the collection keeps the added status
                // after return.
                pValues.Add(Td._UPFRE_STATUS, "I");
                mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                mOpResult.ChildOperationResults.Add(UsagePlanAppFareDo.Update(mTransaction, pValues));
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
            // Row count 0 selects the unpaged branch of the overload below.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Fares filtered by id, application and period (inside the start..end period). With
        /// pRowCount 0 the ReturnObject is a DataTable, otherwise the paged Data of page pPage.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            FieldList mFieldsWhere = new FieldList();
            OperationResult mOpResult = new OperationResult();
            try
            {
                DataBase mDb = Instance.CreateDatabase(pConnInfo);
                string mSql = UsagePlanAppFareQd.qUsagePlanAppFare;
                // Each condition prefixes the column with the table alias and names its parameter
                // after the bare column, e.g. " AND <alias>.APP_ID = >>APP_ID".
                string mAlias = Td.TableAlias + ".";

                if (pFilterValues.ContainsKey(Td._UPFRE_ID))
                {
                    mSql += " AND " + mAlias + Td._UPFRE_ID.Name + " = >>" + Td._UPFRE_ID.Name;
                    mFieldsWhere.Add(Td._UPFRE_ID.Name, pFilterValues[Td._UPFRE_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(Td._APP_ID))
                {
                    mSql += " AND " + mAlias + Td._APP_ID.Name + " = >>" + Td._APP_ID.Name;
                    mFieldsWhere.Add(Td._APP_ID.Name, pFilterValues[Td._APP_ID].DBToDecimal());
                }
                // The start filter keeps fares starting on or after it and the end filter fares
                // ending on or before it, so together they keep fares lying wholly inside the
                // window.
                if (pFilterValues.ContainsKey(Td._UPFRE_STARTPERIOD))
                {
                    mSql += " AND " + mAlias + Td._UPFRE_STARTPERIOD.Name + " >= >>" + Td._UPFRE_STARTPERIOD.Name;
                    mFieldsWhere.Add(Td._UPFRE_STARTPERIOD.Name, pFilterValues[Td._UPFRE_STARTPERIOD].DBToDateTime());
                }
                if (pFilterValues.ContainsKey(Td._UPFRE_ENDPERIOD))
                {
                    mSql += " AND " + mAlias + Td._UPFRE_ENDPERIOD.Name + " <= >>" + Td._UPFRE_ENDPERIOD.Name;
                    mFieldsWhere.Add(Td._UPFRE_ENDPERIOD.Name, pFilterValues[Td._UPFRE_ENDPERIOD].DBToDateTime());
                }
                // ORDER BY comes after all filters, so every AND condition has to be appended
                // before this line.
                mSql += " ORDER BY " + mAlias + Td._UPFRE_ID.Name + " ASC";

                SelectCommand mComm = new SelectCommand(mSql);
                mComm.Fields.AddRange(mFieldsWhere);
                // Any pRowCount of 0 or less returns every row as a DataTable; a positive one
                // passes pPage and pRowCount to ReturnData for one page.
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
