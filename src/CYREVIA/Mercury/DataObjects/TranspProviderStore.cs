/*
 * Reads and maintains transport provider store records. The read methods run TranspProviderStoreQd
 * queries and return the DataTable in ReturnObject; some of them also report an empty table as an
 * OperationException while still returning it. Writes go through SaveRegister, which opens one
 * Transaction and routes the values to Update when they carry a TPS_ID, or to Insert otherwise,
 * then commits or rolls back based on IsValid. Delete changes the status through
 * TranspProviderStoreDo.Update rather than removing the row. Exceptions are caught and stored on
 * the result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.DataObjects
{
    using System.Collections.Generic;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using DataObjects;
    using System;

    public class TranspProviderStore
    {
        public static OperationResult GetAllTranspProviderStore(ConnectionInfo pConnInfo)
        {
            OperationResult _OpResult = new OperationResult();
            try
            {
                SelectCommand lSelectCommand = new SelectCommand(CYREVIA.Mercury.DataObjects.QueryDictionaries.TranspProviderStoreQd.qAllTranspProviderStore);
                _OpResult.ReturnObject = lSelectCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
                // An empty table is reported through OperationException, but ReturnObject still
                // holds that empty table, so callers that check only ReturnObject see zero rows
                // rather than null.
                if (((DataTable)_OpResult.ReturnObject).Rows.Count == 0) _OpResult.OperationException = new SerializableException(new Exception("Não há postos de atendimentos cadastrados."));
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult GetTimesTranspProviderStore(decimal pTPS_ID, ConnectionInfo pConnInfo)
        {
            OperationResult _OpResult = new OperationResult();
            try
            {
                string lQuery = CYREVIA.Mercury.DataObjects.QueryDictionaries.TranspProviderStoreQd.qTraspProvidersTimesByTPS;
                var select = new SelectCommand(lQuery);
                select.Fields.Add((CYREVIA.Mercury.DataObjects.TableDefinitions.TranspProviderStoreTd._TPS_ID).Name, pTPS_ID, (ItemType)CYREVIA.Mercury.DataObjects.TableDefinitions.TranspProviderStoreTd._TPS_ID.DBType);
                _OpResult.ReturnObject = select.ReturnData(Instance.CreateDatabase(pConnInfo));
                // No rows is treated as a failure carrying the fixed text
                // WasNotFoundTimeToSetSchedule, which callers can match on.
                if (((DataTable)_OpResult.ReturnObject).Rows.Count == 0) _OpResult.OperationException = new SerializableException(new Exception("WasNotFoundTimeToSetSchedule"));
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult GetHoursTranspProviderStore(decimal pTPS_ID, ConnectionInfo pConnInfo)
        {
            OperationResult _OpResult = new OperationResult();
            try
            {
                // This runs the same query with the same parameter as GetTimesTranspProviderStore,
                // so both methods return the same table and the same empty-result failure.
                string lQuery = CYREVIA.Mercury.DataObjects.QueryDictionaries.TranspProviderStoreQd.qTraspProvidersTimesByTPS;
                var select = new SelectCommand(lQuery);
                select.Fields.Add((CYREVIA.Mercury.DataObjects.TableDefinitions.TranspProviderStoreTd._TPS_ID).Name, pTPS_ID, (ItemType)CYREVIA.Mercury.DataObjects.TableDefinitions.TranspProviderStoreTd._TPS_ID.DBType);
                _OpResult.ReturnObject = select.ReturnData(Instance.CreateDatabase(pConnInfo));
                if (((DataTable)_OpResult.ReturnObject).Rows.Count == 0) _OpResult.OperationException = new SerializableException(new Exception("WasNotFoundTimeToSetSchedule"));
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase dataBase;
            SqlQuery sqlQuery;
            OperationResult _OpResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, TranspProviderStoreQd.qTranspProviderStoreWithoutFilter);
                // The whole collection is bound as parameters, and no status filter or ordering is
                // added here, unlike in the paged overload.
                sqlQuery.AddParameter(pValues);
                _OpResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            DataBase lDataBase;
            SelectCommand lSelectCommand;
            FieldList lFieldList = new FieldList();
            string lSql;
            OperationResult _OpResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lSql = TranspProviderStoreQd.qTranspProviderStoreWithoutFilter;
                // Each optional filter is appended to the base query starting with AND, so the
                // base text must end in a condition that these clauses can extend. The text ">>"
                // followed by the column name is a placeholder that pairs with the entry added to
                // lFieldList under that same name.
                if (pValues.ContainsKey(TranspProviderStoreTd._TPS_DESC))
                {
                    lSql = lSql + " AND " + TranspProviderStoreTd.TableName + "." + TranspProviderStoreTd._TPS_DESC.Name + " LIKE >>" + TranspProviderStoreTd._TPS_DESC.Name;
                    // The description is uppercased and wrapped in wildcards, so an input of
                    // "north" becomes "%NORTH%" and matches any description containing NORTH.
                    lFieldList.Add(TranspProviderStoreTd._TPS_DESC.Name, "%" + pValues[TranspProviderStoreTd._TPS_DESC].ToString().ToUpper() + "%");
                }
                if (pValues.ContainsKey(TranspProviderStoreTd._TP_ID))
                {
                    lSql = lSql + " AND " + TranspProviderStoreTd.TableName + "." + TranspProviderStoreTd._TP_ID.Name + " = >>" + TranspProviderStoreTd._TP_ID.Name;
                    lFieldList.Add(TranspProviderStoreTd._TP_ID.Name, pValues[TranspProviderStoreTd._TP_ID]);
                }
                // Only rows with status 'A' are listed, whether or not any filter was given.
                // Because the order is TPS_ID descending, the highest ids come first.
                lSql = lSql + " AND " + TranspProviderStoreTd.TableName + "." + TranspProviderStoreTd._TPS_STATUS.Name + " = 'A'";
                lSql = lSql + " ORDER BY " + TranspProviderStoreTd._TPS_ID.Name + " DESC";
                lSelectCommand = new SelectCommand(lSql);
                lSelectCommand.Fields.AddRange(lFieldList);
                _OpResult.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult _OpResult = null;
            try
            {
                _OpResult = new OperationResult();
                // The new key is one more than the value DataBaseSequence.GetNext returns for
                // TPS_ID; if it returns 41, the record is inserted with id 42.
                decimal nextItemValue = new Decimal(1);
                nextItemValue += DataBaseSequence.GetNext(pConnInfo, TranspProviderStoreTd._TPS_ID.Name);
                // The id is added to the caller's own collection. Once SaveRegister has taken the
                // insert path, that same collection contains TPS_ID, so a second SaveRegister call
                // with it goes to Update.
                pValues.Add(TranspProviderStoreTd._TPS_ID, nextItemValue);
                _OpResult.ChildOperationResults.Add(TranspProviderStoreDo.Insert(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));
                if (_OpResult.IsValid)
                {
                    // Only when the result is valid is the single child result's ReturnObject
                    // converted to decimal and exposed, together with the InsertSucessfuly
                    // message.
                    _OpResult.ReturnObject = Convert.ToDecimal(_OpResult.ChildOperationResults[_OpResult.ChildOperationResults.Count - 1].ReturnObject);
                    _OpResult.AddOperationMessage("InsertSucessfuly");
                }
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lTransaction = null;
            OperationResult _OpResult = null;
            try
            {
                _OpResult = new OperationResult();
                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                // The presence of TPS_ID alone picks the path; its value is not checked, so any
                // collection holding a TPS_ID is treated as an update.
                if (pValues.ContainsKey(TranspProviderStoreTd._TPS_ID)) _OpResult = Update(pConnInfo, lTransaction, pValues);
                else _OpResult = Insert(pConnInfo, lTransaction, pValues);
                // Insert and Update catch their own exceptions and still return a result, so the
                // choice between commit and rollback rests on that result's IsValid.
                if (_OpResult.IsValid) lTransaction.Commit();
                else lTransaction.Rollback();
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult _OpResult = null;
            try
            {
                _OpResult = new OperationResult();
                // The database object is created here from the connection info, but the write runs
                // under the transaction the caller supplies, so SaveRegister decides whether it is
                // committed or rolled back.
                _OpResult.ChildOperationResults.Add(TranspProviderStoreDo.Update(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));
                if (_OpResult.IsValid)
                {
                    // As in Insert, ReturnObject is the child's return value converted to decimal,
                    // and it is set only when the result is valid.
                    _OpResult.ReturnObject = Convert.ToDecimal(_OpResult.ChildOperationResults[_OpResult.ChildOperationResults.Count - 1].ReturnObject);
                    _OpResult.AddOperationMessage("UpdateSucessfuly");
                }
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult _OpResult = null;
            Transaction lTransaction = null;
            try
            {
                _OpResult = new OperationResult();
                DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                lTransaction = new Transaction(lDataBase);
                // Deleting marks the record with RegStatus.Inactive through an update, so the row
                // stays in the table. The status is added to the caller's collection, which
                // therefore changes as a side effect.
                pValues.Add(TranspProviderStoreTd._TPS_STATUS, RegStatus.Inactive);
                _OpResult.ChildOperationResults.Add(TranspProviderStoreDo.Update(lDataBase, lTransaction, pValues));
                if (_OpResult.IsValid)
                {
                    _OpResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    lTransaction.Commit();
                }
                else
                {
                    lTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The rollback runs only if the transaction had been created before the failure.
                if (lTransaction != null) lTransaction.Rollback();
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }
    }
}
