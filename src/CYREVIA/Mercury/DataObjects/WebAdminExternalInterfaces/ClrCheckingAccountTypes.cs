/*
 * Data access for checking-account type records: it validates, saves, lists, fetches one row and
 * loads combo data, and every public method returns an OperationResult. SaveRegister opens a
 * transaction and routes to Update or Insert. Both run conversion checks and then required-field
 * checks before passing the values to ClrCheckingAccountTypesDo, and both put the record key in
 * ReturnObject. List builds its SQL by appending optional filter clauses to a base query and binds
 * the filter values through a field list. Every method catches exceptions and stores them on the
 * result as a SerializableException instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable()]
    public static class ClrCheckingAccountTypes
    {
        //Validações de Entrada        
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion is checked first, and the required-field checks run only if it passed, so
            // a value of the wrong type skips the required checks.
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT, pValues, pResult);
            }
        }
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // Unlike insert, update also requires the id, because Update later reads it as the
                // key it returns.
                GenericDataObject.ValidateRequired(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT, pValues, pResult);
            }
        }
        //Operacoes Disponiveis
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = null;
            try
            {
                mOpResult = new OperationResult();
                if (mOpResult.IsValid)
                {
                    mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // Only the presence of the id key decides the path: values that contain it go
                    // to Update, all others to Insert. Both paths share the one transaction
                    // created just above.
                    if (pValues.ContainsKey(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_ID))
                        mOpResult = Update(mTransaction, pValues);
                    else
                        mOpResult = Insert(pConnInfo, mTransaction, pValues);

                    // Changes are committed only when the combined result is valid, so a record
                    // that fails validation writes nothing.
                    if (mOpResult.IsValid)
                        mTransaction.Commit();
                    else
                        mTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // mTransaction is still null if creating the database or the transaction threw,
                // hence the check before rolling back.
                if (mTransaction != null)
                    mTransaction.Rollback();

                mOpResult.OperationException = new SerializableException(ex);
            }

            return mOpResult;
        }
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal mPKey = 0;
            OperationResult mOpResult = null;
            try
            {
                mOpResult = new OperationResult();
                ValidateInsert(pValues, mOpResult);
                if (mOpResult.IsValid)
                {
                    // The data object's result is kept as a child, and the new key is read back
                    // from the ReturnObject of the last child just added.
                    mOpResult.ChildOperationResults.Add(ClrCheckingAccountTypesDo.Insert(pValues, pTransaction, pConnInfo));
                    mPKey = Convert.ToDecimal(mOpResult.ChildOperationResults[mOpResult.ChildOperationResults.Count - 1].ReturnObject);
                    // IsValid is checked again after the child result is added, so the success
                    // message is added only when the result is still valid at that point.
                    if (mOpResult.IsValid)
                        mOpResult.AddOperationMessage("InsertSucessfuly");
                }
                // When validation fails, mPKey keeps its initial 0, so callers get 0 rather than a
                // key.
                mOpResult.ReturnObject = mPKey;

            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal mPKey = 0;
            OperationResult mOpResult = new OperationResult();
            try
            {
                ValidateUpdate(pValues, mOpResult);
                if (mOpResult.IsValid)
                {
                    mOpResult.ChildOperationResults.Add(ClrCheckingAccountTypesDo.Update(pTransaction, pValues));
                    // The key returned is the id the caller supplied, not a value read back from
                    // the database.
                    mPKey = pValues[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_ID].DBToDecimal();
                    if (mOpResult.IsValid)
                        mOpResult.AddOperationMessage("UpdateSucessfuly");
                }
                mOpResult.ReturnObject = mPKey;

            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            DataBase mDb;
            SelectCommand mComm;
            FieldList mFieldsWhere = new FieldList();
            string mSql;
            OperationResult mOpResult = new OperationResult();
            try
            {
                mDb = Instance.CreateDatabase(pConnInfo);

                // Each clause appended below starts with AND, so it extends the conditions that
                // the base query text already contains.
                mSql = ClrCheckingAccountTypesQd.qList;

                if (pFilterValues.ContainsKey(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC))
                {
                    // The >> prefix marks a parameter name that is bound from mFieldsWhere, not
                    // pasted into the text. The filter is upper-cased and wrapped in wildcards, so
                    // "abc" becomes "%ABC%" and matches any description that contains that text.
                    mSql += " AND " + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC.Name + " LIKE >>" + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC.Name;
                    mFieldsWhere.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC.Name, "%" + pFilterValues[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC].ToString().ToUpper() + "%");
                }

                if (pFilterValues.ContainsKey(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT))
                {
                    mSql += " AND " + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT.Name + " = >>" + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT.Name;
                    // The debit/credit and status filters are exact matches, and their values are
                    // bound as strings.
                    mFieldsWhere.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT.Name, pFilterValues[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT].ToString());
                }

                if (pFilterValues.ContainsKey(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS))
                {
                    mSql += " AND " + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS.Name + " = >>" + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS.Name;
                    mFieldsWhere.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS.Name, pFilterValues[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS].ToString());
                }

                // Ordering by id gives each page a fixed row order, so moving between pages does
                // not repeat or skip rows.
                mSql += " ORDER BY " + TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_ID.Name + " ASC";

                mComm = new SelectCommand(mSql);

                mComm.Fields.AddRange(mFieldsWhere);
                // pPage and pRowCount go to ReturnData, so only one page of the filtered rows is
                // returned.
                mOpResult.ReturnObject = mComm.ReturnData(mDb, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }

            return mOpResult;
        }
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal PClrCatId)
        {
            DataBase mDb;
            SqlQuery mSqlQuery;
            OperationResult mOpResult = new OperationResult();
            try
            {
                mDb = Instance.CreateDatabase(pConnInfo);

                mSqlQuery = new SqlQuery(mDb, ClrCheckingAccountTypesQd.qGetRow);
                mSqlQuery.AddParameter(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_ID.Name, PClrCatId);

                // Rows[0] throws when no row matches the id. The catch below then records that
                // exception, so the caller gets an OperationException instead of a null row.
                mOpResult.ReturnObject = mSqlQuery.ExecuteDataTable().Rows[0];
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }

            return mOpResult;
        }
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo)
        {
            DataBase mDb;
            SelectCommand mComm;
            OperationResult mOpResult = new OperationResult();
            try
            {
                mDb = Instance.CreateDatabase(pConnInfo);
                // The combo query takes no parameters and no paging, so ReturnData returns every
                // row that qLoadCombo produces.
                mComm = new SelectCommand(ClrCheckingAccountTypesQd.qLoadCombo);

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
