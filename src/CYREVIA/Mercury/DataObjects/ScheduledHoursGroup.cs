/*
 * Validates, lists, creates, updates and soft-deletes scheduled-hour groups, and each operation
 * returns an OperationResult carrying data, messages or a wrapped exception. SaveRegister opens a
 * transaction and rejects a description already used by another group. It then calls Update when
 * pValues has a group ID and Insert otherwise, and commits or rolls back on the outcome. Insert
 * and Update write through the caller's transaction without committing. Delete marks a group
 * inactive in a transaction of its own.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public class ScheduledHoursGroup
    {
        #region Validation
        /// <summary>
        /// Insert rules, checked only after every value converts: ID, description, status,
        /// registration date and registration user must be present. The ID can be required because
        /// Insert generates and adds it before calling this.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Update rules: only the ID and the registration date and user are checked, so description
        /// and status are not required for an update.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursGroupTd._SHOG_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Adds RegisterAlreadyExists for each group with the same description that is not the
        /// group being saved; with no ID in pValues, any match is an error. Example: saving group 4
        /// with a description held by groups 4 and 6 gives one error, for group 6. Query failures
        /// go to OperationException.
        /// </summary>
        private static OperationResult ValidateRegisterExists(DataFieldCollection pValues, Transaction pTransaction)
		{
			OperationResult operationResult = new OperationResult();
            try
            {
                var table = Select.TableFrom(QueryDictionaries.ScheduledHoursGroupQd.qGetScheduledHoursGroupByDesc, pValues, pTransaction);
                foreach (System.Data.DataRow Row in table.Rows)
                {
                    if (pValues.ContainsKey(ScheduledHoursGroupTd._SHOG_ID))
                    {
                        if (Extensions.DBToDecimal(pValues[ScheduledHoursGroupTd._SHOG_ID]) != Extensions.DBToDecimal(Row[ScheduledHoursGroupTd._SHOG_ID.Name]))
                        {
                            operationResult.AddErrorMessage("RegisterAlreadyExists");
                        }
                    }
                    else
                    {
                        operationResult.AddErrorMessage("RegisterAlreadyExists");
                    }
                }
            }
            catch(Exception pException)
            {
                operationResult.OperationException = new SerializableException(pException);
            }
            return operationResult;
        }


        #endregion

        #region List
        /// <summary>
        /// Returns every row of qList as a DataTable, with no parameters bound.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                DataBase dataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery query = new SqlQuery(dataBase, ScheduledHoursGroupQd.qList);
                operationResult.ReturnObject = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        /// <summary>
        /// Paged list from the active-groups query. whereParams stays empty, so the command gets no
        /// parameters; pPage and pRowCount go straight to ReturnData.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, int pPage, int pRowCount)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                DataBase dataBase = Instance.CreateDatabase(pConnInfo);
                string whereClause = ScheduledHoursGroupQd.qActiveScheduledHoursGroupList;
                FieldList whereParams = new FieldList();

                SelectCommand query = new SelectCommand(whereClause);
                query.Fields.AddRange(whereParams);
                operationResult.ReturnObject = query.ReturnData(dataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        #endregion

        #region Save

        /// <summary>
        /// No field validation runs here before the duplicate check; Insert and Update each run
        /// their own. The fresh result is replaced by the duplicate-check result and then by the
        /// chosen write's result, and that last one decides commit or rollback.
        /// </summary>
        public static OperationResult SaveRegister(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            DataBase dataBase;
            Transaction transaction = null;
            OperationResult operationResult = new OperationResult();

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                transaction = new Transaction(dataBase);
               
                if (operationResult.IsValid)
                    operationResult = ValidateRegisterExists(pValues, transaction);
                if (operationResult.IsValid)
                {
                    if (pValues.ContainsKey(ScheduledHoursGroupTd._SHOG_ID))
                        operationResult = Update(pValues, transaction, pConnInfo);
                    else
                        operationResult = Insert(pValues, transaction, pConnInfo);
                }

                if (operationResult.IsValid)
                    transaction.Commit();
                else
                    transaction.Rollback();
            }
            catch (System.Exception ex)
            {
                // transaction is null if creating the database or transaction threw, so rollback
                // is skipped then.
                if (transaction != null)
                    transaction.Rollback();
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        #endregion

        #region Insert

        /// <summary>
        /// The new group ID is 1 plus the next sequence value for the ID field, so 9 gives 10. It
        /// is added to the caller's pValues before validation and is returned directly as
        /// ReturnObject. The data-layer insert gets both a database created from pConnInfo and the
        /// caller's transaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            decimal newShogID;
            OperationResult operationResult = new OperationResult();

            try
            {
                newShogID = 1;
                newShogID += DataBaseSequence.GetNext(pConnInfo, ScheduledHoursGroupTd._SHOG_ID.Name);
                pValues.Add(ScheduledHoursGroupTd._SHOG_ID, newShogID);

                ValidateInsert(pValues, operationResult);

                if (operationResult.IsValid)
                {
                    operationResult.ChildOperationResults.Add(ScheduledHoursGroupDo.Insert(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));
                    operationResult.ReturnObject = newShogID;
                }
                if (operationResult.IsValid)
                    operationResult.AddOperationMessage("InsertSucessfuly");
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        #endregion

        #region Update

        /// <summary>
        /// Validates, then updates through the caller's transaction. ReturnObject is the child
        /// result's ReturnObject converted to decimal, and the success message is added only if the
        /// result is still valid after the child update.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult operationResult = new OperationResult();

            try
            {
                ValidateUpdate(pValues, operationResult);

                if (operationResult.IsValid)
                {
                    operationResult.ChildOperationResults.Add(ScheduledHoursGroupDo.Update(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));

                    if (operationResult.IsValid)
                    {
                        operationResult.ReturnObject = Convert.ToDecimal(operationResult.ChildOperationResults[operationResult.ChildOperationResults.Count - 1].ReturnObject);
                        operationResult.AddOperationMessage("UpdateSucessfuly");
                    }
                }
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Soft delete: adds RegStatus.Inactive as the status in pValues and updates the group. A
        /// valid result commits with DeletedSucessfuly; otherwise it rolls back with DeletedError.
        /// The database created here is passed to the update along with the transaction built on
        /// it.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult operationResult = null;
            Transaction transaction = null;

            try
            {
                operationResult = new OperationResult();
                DataBase dataBase = Instance.CreateDatabase(pConnInfo);
                transaction = new Transaction(dataBase);

                pValues.Add(ScheduledHoursGroupTd._SHOG_STATUS, RegStatus.Inactive);
                operationResult.ChildOperationResults.Add(ScheduledHoursGroupDo.Update(dataBase, transaction, pValues));

                if (operationResult.IsValid)
                {
                    operationResult.ReturnObject = Convert.ToDecimal(operationResult.ChildOperationResults[operationResult.ChildOperationResults.Count - 1].ReturnObject);
                    transaction.Commit();
                    operationResult.AddOperationMessage("DeletedSucessfuly");
                }
                else
                {
                    transaction.Rollback();
                    operationResult.AddOperationMessage("DeletedError");
                }
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        #endregion
    }
}
