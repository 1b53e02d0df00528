/*
 * Validates, lists, creates, updates and soft-deletes scheduled-hour records, and each operation
 * returns an OperationResult holding data, messages or a wrapped exception. SaveRegister is the
 * full save path. It opens a transaction, validates fields and checks for another record with the
 * same hour. It then routes to Update when pValues has an ID and to Insert otherwise, and commits
 * or rolls back on the final result. Insert and Update write through the caller's transaction and
 * never commit it themselves. Delete opens its own transaction and marks the record inactive
 * rather than removing it.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
	public class ScheduledHours
    {
        #region Validation
        /// <summary>
        /// Insert rules: conversion is checked, then hour, status, registration date, registration
        /// user and maximum quantity must be present. Failures are recorded in pResult, not thrown.
        /// The ID is not required, because SaveRegister calls this before Insert has generated one.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_HOUR, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGUSER, pValues, pResult);
			GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_QTYMAX, pValues, pResult);
        }

        /// <summary>
        /// Update rules: the required-field checks run only if every value converted. The ID is
        /// required so the update can target a row.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_HOUR, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Reports RegisterAlreadyExists for each record with the same hour that is not the one
        /// being saved. When pValues carries an ID, a row with that ID is the record being edited
        /// and is skipped; without an ID, every match is an error. Example: saving ID 7 while rows
        /// 7 and 9 share the hour adds one error, for row 9. Query failures go to
        /// OperationException on the returned result.
        /// </summary>
        private static OperationResult ValidateRegisterExists(DataFieldCollection pValues, Transaction pTransaction)
		{
			OperationResult operationResult = new OperationResult();
            try
            {
                // Reads through the caller's transaction, the same one the following write will
                // use.
                var table = Select.TableFrom(QueryDictionaries.ScheduledHoursQd.qGetScheduledHoursByShoHour, pValues, pTransaction);
                foreach (System.Data.DataRow Row in table.Rows)
                {
                    if (pValues.ContainsKey(ScheduledHoursTd._SHO_ID))
                    {
                        if (Extensions.DBToDecimal(pValues[ScheduledHoursTd._SHO_ID]) != Extensions.DBToDecimal(Row[ScheduledHoursTd._SHO_ID.Name]))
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
        /// Unpaged list: binds every entry of pValues as a parameter to the base query and returns
        /// the DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                DataBase dataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery query = new SqlQuery(dataBase, ScheduledHoursQd.qScheduledHoursWithoutFilter);
                query.AddParameter(pValues);
                operationResult.ReturnObject = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        /// <summary>
        /// Paged list of active scheduled hours. Optional filters on group ID, hour and maximum
        /// quantity are appended as AND conditions. Each refers to a parameter written as
        /// &gt;&gt;name and gets a value in whereParams under that same name. Example: with only
        /// group ID 3, the text gains the group-ID condition plus the status condition, and one
        /// parameter holding 3.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                DataBase dataBase = Instance.CreateDatabase(pConnInfo);
                string whereClause = ScheduledHoursQd.qScheduledHoursWithoutFilter;
                FieldList whereParams = new FieldList();

                // Campo chave
                if (pValues.ContainsKey(ScheduledHoursTd._SHOG_ID))
                {
                    whereClause += " AND " + ScheduledHoursTd.TableName + "." + ScheduledHoursTd._SHOG_ID.Name + " = >>" + ScheduledHoursTd._SHOG_ID.Name;
                    whereParams.Add(ScheduledHoursTd._SHOG_ID.Name, pValues[ScheduledHoursTd._SHOG_ID]);
                }
				if (pValues.ContainsKey(ScheduledHoursTd._SHO_HOUR))
				{
					whereClause += " AND " + ScheduledHoursTd.TableName + "." + ScheduledHoursTd._SHO_HOUR.Name + " = >>" + ScheduledHoursTd._SHO_HOUR.Name;
					whereParams.Add(ScheduledHoursTd._SHO_HOUR.Name, pValues[ScheduledHoursTd._SHO_HOUR]);
				}

				if (pValues.ContainsKey(ScheduledHoursTd._SHO_QTYMAX))
				{
					whereClause += " AND " + ScheduledHoursTd.TableName + "." + ScheduledHoursTd._SHO_QTYMAX.Name + " = >>" + ScheduledHoursTd._SHO_QTYMAX.Name;
					whereParams.Add(ScheduledHoursTd._SHO_QTYMAX.Name, pValues[ScheduledHoursTd._SHO_QTYMAX]);
				}

				// This condition is added whether or not any filter was given, so only rows with
				// status 'A' are returned.
				whereClause += " AND " + ScheduledHoursTd.TableName + "." + ScheduledHoursTd._SHO_STATUS.Name + " = 'A'";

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

        #region Insert
        /// <summary>
        /// Creates a record in pTransaction without committing. The new ID is one more than
        /// DataBaseSequence.GetNext returns for the ID field, so 41 gives 42. It is added to the
        /// caller's pValues before validation, so the insert writes it. ReturnObject is the last
        /// child result's ReturnObject converted to decimal.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
		{
            OperationResult operationResult = null;
            try
            {
                operationResult = new OperationResult();

                #region Calcula ID
                decimal newSHOID = 1;
                // The sequence is read through pConnInfo, outside pTransaction.
                newSHOID += DataBaseSequence.GetNext(pConnInfo, ScheduledHoursTd._SHO_ID.Name);
                pValues.Add(ScheduledHoursTd._SHO_ID, newSHOID);
                #endregion

                ValidateInsert(pValues, operationResult);
                if (operationResult.IsValid)
                    operationResult.ChildOperationResults.Add(ScheduledHoursDo.Insert(pTransaction, pValues));
                if (operationResult.IsValid)
                {
                    operationResult.ReturnObject = Convert.ToDecimal(operationResult.ChildOperationResults[operationResult.ChildOperationResults.Count - 1].ReturnObject);
                    operationResult.AddOperationMessage("InsertSucessfuly");
                }
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

		/// <summary>
		/// Saves one scheduled hour in a new transaction. The insert field rules run for both
		/// inserts and updates, so an update here also needs maximum quantity. The presence of an
		/// ID in pValues then decides between Update and Insert. The transaction commits only when
		/// the final result is valid and rolls back otherwise.
		/// </summary>
		public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
		{
			Transaction transaction = null;
			OperationResult opr = null;
			try
			{
				opr = new OperationResult();
				transaction = new Transaction(Instance.CreateDatabase(pConnInfo));

				ValidateInsert(pValues, opr);
				if (opr.IsValid)
				{
					// opr is replaced, not merged, so the validation result is dropped and only
					// the duplicate check's result carries forward.
					opr = ValidateRegisterExists(pValues, transaction);

					if (opr.IsValid)
					{
						if (pValues.ContainsKey(ScheduledHoursTd._SHO_ID))
							opr = Update(pConnInfo, transaction, pValues);
						else
							opr = Insert(pConnInfo, transaction, pValues);
					}
				}

				if (opr.IsValid)
					transaction.Commit();
				else
					transaction.Rollback();
			}
			catch (Exception pException)
			{
				opr.OperationException = new SerializableException(pException);
			}
			return opr;
		}
        #endregion

        #region Update

        /// <summary>
        /// Updates a record in pTransaction without committing. After the record update, the
        /// maximum quantity is also written through DataScheduledHoursDo.UpdateQtdMax with the same
        /// pValues, so both writes commit or roll back together. ReturnObject comes from the last
        /// child result, the UpdateQtdMax one.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult operationResult = null;
            try
            {
                operationResult = new OperationResult();

                ValidateUpdate(pValues, operationResult);

                if (operationResult.IsValid)
                    operationResult.ChildOperationResults.Add(ScheduledHoursDo.Update(pTransaction, pValues));
                if (operationResult.IsValid)
                {
                    operationResult.ChildOperationResults.Add(DataScheduledHoursDo.UpdateQtdMax(pTransaction, pValues));
                }

                if (operationResult.IsValid)
                {
                    operationResult.ReturnObject = Convert.ToDecimal(operationResult.ChildOperationResults[operationResult.ChildOperationResults.Count - 1].ReturnObject);
                    operationResult.AddOperationMessage("UpdateSucessfuly");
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
        /// Soft delete: adds RegStatus.Inactive as the status in the caller's pValues and updates
        /// the record in a transaction opened here. It commits on a valid result and rolls back
        /// otherwise or on an exception. pValues must identify the record.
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

                pValues.Add(ScheduledHoursTd._SHO_STATUS, RegStatus.Inactive);
                operationResult.ChildOperationResults.Add(ScheduledHoursDo.Update(transaction, pValues));
                if (operationResult.IsValid)
                {
					operationResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // transaction is still null if the failure came before it was created, such as
                // while opening the database.
                if (transaction != null)
                    transaction.Rollback();
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        #endregion
    }
}
