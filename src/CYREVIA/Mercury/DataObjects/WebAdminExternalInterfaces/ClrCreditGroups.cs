/*
 * Serves the clearing credit-group pages. SaveRegister validates one group and inserts or updates
 * it inside a transaction. The List overloads add optional filters to a stored base query and
 * return either every row or one page, and the two combo loaders return lists for drop-downs. Each
 * method creates its own database from the ConnectionInfo and shares no state with the others.
 * Failures are returned in the OperationResult, not thrown, so callers must check IsValid and
 * OperationException.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Clearing credit groups: save, filtered lists and the combos of the credit-group and
    /// equivalence-value pages.
    /// </summary>
    [Serializable()]
    public static class ClrCreditGroups
    {
        /// <summary>
        /// Whether the CLRCG_ID key is present, not its value, chooses update over insert, so a key
        /// sent with an empty value still takes the update path.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                // The description check runs only when every value passed conversion, so a bad
                // value stops the save before the required-field check.
                GenericDataObject.ValidateConversion(pValues, mOpResult);
                if (mOpResult.IsValid)
                    GenericDataObject.ValidateRequired(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC, pValues, mOpResult);
                if (mOpResult.IsValid)
                {
                    // The transaction is created only after validation passes, which is why the
                    // catch block tests it for null.
                    mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    bool mUpdate = pValues.ContainsKey(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID);
                    // The child result is added before IsValid is read below, so the outcome of
                    // the child insert or update decides between commit and rollback.
                    mOpResult.ChildOperationResults.Add(mUpdate
                        ? ClrCreditGroupsDo.Update(mTransaction, pValues)
                        : ClrCreditGroupsDo.Insert(pValues, mTransaction, pConnInfo));

                    if (mOpResult.IsValid)
                    {
                        mTransaction.Commit();
                        // On update the caller's own id is returned; on insert the id comes from
                        // the child result, the only entry in ChildOperationResults.
                        mOpResult.ReturnObject = mUpdate ? pValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_ID] : mOpResult.ChildOperationResults[0].ReturnObject;
                        mOpResult.AddOperationMessage(mUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                    }
                    else
                        mTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The exception can come before the transaction exists, hence the null check; it
                // is wrapped and returned, not rethrown.
                if (mTransaction != null)
                    mTransaction.Rollback();
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>Unpaged list (a DataTable), e.g. one group by CLRCG_ID for the edit form.</summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // A row count of 0 selects the unpaged branch of the overload below, so the page
            // number 0 is never used.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Groups with their class type. With pRowCount 0 the ReturnObject is a DataTable, otherwise
        /// the paged Data of page pPage.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            FieldList mFieldsWhere = new FieldList();
            OperationResult mOpResult = new OperationResult();
            try
            {
                DataBase mDb = Instance.CreateDatabase(pConnInfo);
                // Every filter is appended as an AND condition, so the stored base query must
                // already end inside a WHERE clause.
                string mSql = ClrCreditGroupsQd.qListGridCreditGroups;
                string mAlias = TableDefinitions.ClrCreditGroupsTd.TableAlias + ".";

                if (pFilterValues.ContainsKey(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID))
                {
                    // The name after >> is the parameter marker and must match the name added to
                    // mFieldsWhere on the next line.
                    mSql += " AND " + mAlias + TableDefinitions.ClrCreditGroupsTd._CLRCG_ID.Name + " = >>" + TableDefinitions.ClrCreditGroupsTd._CLRCG_ID.Name;
                    mFieldsWhere.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID.Name, pFilterValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC))
                {
                    // The match is case-insensitive and can fall anywhere in the text: the column
                    // is wrapped in UPPER and the value is upper-cased and padded, so "gold" binds
                    // as "%GOLD%".
                    mSql += " AND UPPER(" + mAlias + TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name + ") LIKE >>" + TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name;
                    mFieldsWhere.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name, "%" + pFilterValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC].ToString().ToUpper() + "%");
                }
                if (pFilterValues.ContainsKey(TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID))
                {
                    mSql += " AND " + mAlias + TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name + " = >>" + TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name;
                    mFieldsWhere.Add(TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name, pFilterValues[TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID].DBToDecimal());
                }
                mSql += " ORDER BY " + mAlias + TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name + " ASC";

                SelectCommand mComm = new SelectCommand(mSql);
                mComm.Fields.AddRange(mFieldsWhere);
                // Any positive row count returns the paged Data for pPage; zero or a negative
                // count returns the whole DataTable.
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

        /// <summary>
        /// Active groups for a combo; with pConcatIdDescription the text reads "ID - DESC".
        /// </summary>
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo, bool pConcatIdDescription)
        {
            OperationResult mOpResult = new OperationResult();
            try
            {
                DataBase mDb = Instance.CreateDatabase(pConnInfo);
                string mDesc = TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name;
                // Oracle concatenates with ||, and every other database type gets +.
                string mConector = mDb.DataBaseType == DataBaseType.Oracle ? " || " : " + ";
                // With concatenation, id 7 and description "Gold" give "7 - Gold"; the alias keeps
                // the description column name, so the combo binds to the same column either way.
                string mColumn = pConcatIdDescription
                    ? TableDefinitions.ClrCreditGroupsTd._CLRCG_ID.Name + mConector + "' - '" + mConector + mDesc + " AS " + mDesc
                    : mDesc;
                // The column expression fills the {0} format item of the stored query, and ORDER
                // BY is appended after formatting.
                SelectCommand mComm = new SelectCommand(string.Format(ClrCreditGroupsQd.qLoadCombo, mColumn) + " ORDER BY " + mDesc + " ASC");
                mOpResult.ReturnObject = mComm.ReturnData(mDb);
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>Active boarding statuses (BS_ID, BS_DESC) for the credit-group form.</summary>
        public static OperationResult ListComboBoardingType(ConnectionInfo pConnInfo)
        {
            OperationResult mOpResult = new OperationResult();
            try
            {
                mOpResult.ReturnObject = new SelectCommand(ClrCreditGroupsQd.qListComboBoardingType).ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
    }
}
