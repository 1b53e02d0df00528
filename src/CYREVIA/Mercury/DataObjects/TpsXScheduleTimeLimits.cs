/*
 * Handles saving, soft deleting and paged listing of schedule time-limit rows, with every outcome
 * reported through an OperationResult that carries messages, an exception or the affected id.
 * SaveRegister opens a transaction and chooses Update or Insert. Both of those check the fields,
 * then look for duplicates, then call the data object inside the caller's transaction. Delete runs
 * its own transaction and marks the row inactive through an update instead of removing it.
 * Exceptions are caught and stored on the result rather than thrown.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using CYREVIA.Framework.DataBase;

    public class TpsXScheduleTimeLimits
    {
        #region Public Methods and Operators

        /// <summary>
        /// Adds an inactive status to the caller's pValues and sends it through the data object's
        /// Update, so the row stays and only its status changes; pValues must therefore carry
        /// whatever key that update matches on.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            DataBase db;
            Transaction tran = null;
            OperationResult xRes = null;

            try
            {
                xRes = new OperationResult();
                db = Instance.CreateDatabase(pConnInfo);
                tran = new Transaction(db);

                pValues.Add(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_STATUS, RegStatus.Inactive);

                xRes.ChildOperationResults.Add(
                    TpsxScheduleTimeLimitsDo.Update(db, tran, pValues));

                if (xRes.IsValid)
                {
                    // If the child's return object does not convert to decimal, Convert.ToDecimal
                    // throws before Commit and the catch below rolls the transaction back.
                    xRes.ReturnObject = Convert.ToDecimal(xRes.ChildOperationResults[xRes.ChildOperationResults.Count - 1].ReturnObject);
                    tran.Commit();
                    xRes.AddOperationMessage("DeletedSucessfuly");
                }
                else
                {
                    tran.Rollback();
                    xRes.AddOperationMessage("DeleteError");
                }
            }
            catch (Exception ex)
            {
                // tran is still null when CreateDatabase or the Transaction constructor threw, so
                // there is nothing to roll back.
                if (tran != null)
                    tran.Rollback();

                xRes.OperationException = new SerializableException(ex);
            }

            return xRes;
        }

        /// <summary>
        /// Works inside the caller's transaction and never commits or rolls it back; SaveRegister
        /// decides that from the returned IsValid.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            decimal codigo = 0;
            OperationResult xRes = new OperationResult();

            try
            {
                ValidateInsert(pValues, xRes);

                if (xRes.IsValid)
                {
                    // The new id is the next sequence value plus one, e.g. GetNext returning 41
                    // gives an id of 42; codigo stays 0 only when validation fails, and then it is
                    // never returned.
                    codigo = 1;
                    codigo += DataBaseSequence.GetNext(pConnInfo, TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID.Name);
                    pValues.Add(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID, codigo);

                    // The id is added before the duplicate check, so that check sees it and treats
                    // any matching row with a different id as a duplicate; xRes is replaced by the
                    // check's own result here.
                    xRes = ValidateRegisterExists(pValues, pTransaction);
                }

                if (xRes.IsValid)
                {
                    // A fresh DataBase is built from pConnInfo for this call, while the write
                    // itself goes through pTransaction.
                    xRes.ChildOperationResults.Add(
                        TpsxScheduleTimeLimitsDo.Insert(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));

                    xRes.ReturnObject = codigo;
                }

                if (xRes.IsValid)
                    xRes.AddOperationMessage("InsertSucessfuly");

                else
                    xRes.AddOperationMessage("InsertError");
            }
            catch (Exception ex)
            {
                xRes.OperationException = new SerializableException(ex);
            }

            return xRes;
        }

        /// <summary>
        /// Filters only by the TPS_ID value taken from pValues; other entries in pValues are
        /// ignored, and pPage and pRowCount are handed to ReturnData for paging.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            DataBase db = null;
            SelectCommand qCmd = null;
            FieldList fList = new FieldList();
            string strCmd = null;
            OperationResult xRes = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                strCmd = QueryDictionaries.TpsxScheduleTimeLimitsQd.qTpsxScheduleTimeLimitsListWithHoursGroup;
				fList.Add(TableDefinitions.TpsxScheduleTimeLimitsTd._TPS_ID.Name, pValues[TableDefinitions.TpsxScheduleTimeLimitsTd._TPS_ID]);

                qCmd = new SelectCommand(strCmd);
                qCmd.Fields.AddRange(fList);

                xRes.ReturnObject = qCmd.ReturnData(db, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                xRes.OperationException = new SerializableException(ex);
            }

            return xRes;
        }

        /// <summary>
        /// The mere presence of the TPSSTL_ID key selects Update, otherwise Insert; the transaction
        /// is committed only when the chosen method returns a valid result.
        /// </summary>
        public static OperationResult SaveRegister(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            DataBase db;
            Transaction tran = null;
            OperationResult xRes = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                tran = new Transaction(db);

                if (pValues.ContainsKey(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID))
                    xRes = Update(pValues, tran, pConnInfo);

                else
                    xRes = Insert(pValues, tran, pConnInfo);

                if (xRes.IsValid)
                    tran.Commit();

                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();

                xRes.OperationException = new SerializableException(ex);
            }

            return xRes;
        }

        /// <summary>
        /// Like Insert, it leaves commit and rollback to the caller; unlike ValidateInsert, its
        /// checks do not require TPS_ID or the status field.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult xRes = new OperationResult();

            try
            {
                ValidateUpdate(pValues, xRes);

                // pValues already holds the row's own id here, so the duplicate check skips the
                // row being updated and flags only other matching rows.
                if (xRes.IsValid)
                   xRes = ValidateRegisterExists(pValues, pTransaction);

                if (xRes.IsValid)
                {
                        xRes.ChildOperationResults.Add(
                        TpsxScheduleTimeLimitsDo.Update(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));

                    if (xRes.IsValid)
                    {
                        xRes.ReturnObject = Convert.ToDecimal(xRes.ChildOperationResults[xRes.ChildOperationResults.Count - 1].ReturnObject);
                        xRes.AddOperationMessage("UpdateSucessfuly");
                    }
                }
            }
            catch (Exception ex)
            {
                xRes.OperationException = new SerializableException(ex);
            }

            return xRes;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Required-field checks run only after all conversions pass, and each one runs, so every
        /// missing field is reported in one pass.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._STL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, pValues, pResult);
            }
        }

        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._STL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Runs the duplicate query with pValues as parameters inside the transaction and adds one
        /// error per returned row whose id differs from pValues' id. For example, with id 42 and
        /// rows 42 and 17 there is one error. With no id in pValues, every returned row is an
        /// error.
        /// </summary>
        private static OperationResult ValidateRegisterExists(DataFieldCollection pValues, Transaction pTransaction)
        {
            DataTable dtResult;
            OperationResult res = new OperationResult();

            try
            {
                dtResult = Select.TableFrom(QueryDictionaries.TpsxScheduleTimeLimitsQd.qValidateTpsxScheduleTimeLimitsExist, pValues, pTransaction);

                foreach (DataRow dr in dtResult.Rows)
                {
                    if (pValues.ContainsKey(TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID))
                    {
						if (Extensions.DBToDecimal(pValues[TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID]) != Extensions.DBToDecimal(dr[TableDefinitions.TpsxScheduleTimeLimitsTd._TPSSTL_ID.Name]))
							res.AddErrorMessage("RegisterAlreadyExists");
                    }
                    else
                    {
                        res.AddErrorMessage("RegisterAlreadyExists");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed query is stored as the exception on res instead of being thrown, so
                // callers see it through IsValid-based checks.
                res.OperationException = new SerializableException(ex);
            }

            return res;
        }

        #endregion
    }
}
