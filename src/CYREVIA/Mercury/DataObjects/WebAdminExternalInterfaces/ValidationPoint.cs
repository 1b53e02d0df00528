/*
 * Saves, logically deletes and lists validation point records, each carrying an LD_ID, an LS_ID
 * and a description. SaveRegister opens a transaction and sends the values to the private Update
 * when VPT_ID is present, or to Insert otherwise. Both validate before delegating the write to
 * ValidationPointDo and then return the child's value as a decimal. Delete writes an inactive
 * status through the data object's update instead of removing the row. List passes the caller's
 * whole collection to one fixed parameterized query.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public class ValidationPoint
    {

        public ValidationPoint()
        {
        }

        /// <summary>
        /// An insert needs its LD_ID and LS_ID, a description, registration data and a status.
        /// VPT_ID is not required because the record is new. The required checks run only when
        /// conversion succeeded.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ValidationPointTd._LD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._LS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_STATUS, pValues, pResult);
            }
        }

        /// <summary>
        /// Unlike an insert, an update requires VPT_ID, and validation accepts it without a
        /// description or status.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ValidationPointTd._LD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._LS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ValidationPointTd._VPT_REGUSER, pValues, pResult);

            }
        }

        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTransaction = null;
            OperationResult vOpResult = null;

            try
            {
                vOpResult = new OperationResult();
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                // The presence of the VPT_ID key, not its value, decides between update and
                // insert.
                if (pValues.ContainsKey(ValidationPointTd._VPT_ID))
                    vOpResult = Update(vTransaction, pConnInfo, pValues);
                else
                    vOpResult = Insert(pConnInfo, vTransaction, pValues);

                // Commit or rollback follows the validity of the result returned by Update or
                // Insert, so failed validation rolls back an empty transaction.
                if (vOpResult.IsValid)
                    vTransaction.Commit();
                else
                    vTransaction.Rollback();

            }
            catch (Exception ex)
            {
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;

        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValidationPointValues)
        {

            OperationResult vResult = null;
            Transaction vTransaction = null;

            try
            {
                vResult = new OperationResult();
                DataBase pDB = Instance.CreateDatabase(pConnInfo);
                vTransaction = new Transaction(pDB);
                // Adds the inactive status to the caller's own collection, which the update then
                // writes in place of removing the row.
                pValidationPointValues.Add(ValidationPointTd._VPT_STATUS, RegStatus.Inactive); 
                vResult.ChildOperationResults.Add(ValidationPointDo.Update(vTransaction, pValidationPointValues));

                if (vResult.IsValid)
                {
                  vResult.AddOperationMessage("DELETE_SUCCESSFUL");
                  vTransaction.Commit();
                }
                else
                {
                  vTransaction.Rollback();
                }

            }
            catch (Exception ex)
            {
                // Rolls back only if the transaction was created before the exception.
                if (vTransaction != null)
                    vTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;

        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValidationPointValues)
        {

            DataBase vDB;
            SqlQuery vSqlQuery;
            OperationResult vOpResult = new OperationResult();
            try
            {
                vDB = Instance.CreateDatabase(pConnInfo);
                // Unlike the List methods that append filter clauses, this one runs a fixed query
                // text from ValidationPointQd.
                vSqlQuery = new SqlQuery(vDB, ValidationPointQd.qValidationPoint);

                // Every entry of the caller's collection is handed to the query as a parameter,
                // with no clause built per key.
                vSqlQuery.AddParameter(pValidationPointValues);

                vOpResult.ReturnObject = vSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;
        }

        /// <summary>
        /// Validation problems are returned before any write. On success ReturnObject holds the
        /// child update's return value converted to decimal.
        /// </summary>
        private static OperationResult Update(

                                              Transaction pTransaction,
                                              ConnectionInfo pConnInfo,
                                              DataFieldCollection pValidationPointValues)
        {

            OperationResult vResult = null;

            try
            {
                vResult = new OperationResult();

                ValidateUpdate(pValidationPointValues, vResult);
                if (!vResult.IsValid)
                    return vResult;

                // The write uses the caller's transaction, so it is kept or undone by the Commit
                // or Rollback in SaveRegister.
                vResult.ChildOperationResults.Add(ValidationPointDo.Update(pTransaction, pValidationPointValues));
                if (vResult.IsValid)
                {
                    vResult.ReturnObject= Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count - 1].ReturnObject);
                    vResult.AddOperationMessage("UpdateValidationPointSucessfuly"); 
                }

            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;

        }

        /// <summary>
        /// Validates, then inserts inside pTransaction. No sequence or other value is added to the
        /// collection before the insert.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValidationPointValues)
        {
            OperationResult vResult = null;

            try
            {
                vResult = new OperationResult();

                ValidateInsert(pValidationPointValues, vResult);
                if (!vResult.IsValid)
                    return vResult;

                vResult.ChildOperationResults.Add(ValidationPointDo.Insert(pValidationPointValues, pTransaction, pConnInfo));
                if (vResult.IsValid)
                {
                    // The last child result is the insert just added, and its ReturnObject is
                    // passed back as a decimal.
                    vResult.ReturnObject = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count - 1].ReturnObject);
                    vResult.AddOperationMessage("InsertValidationPointSucessfuly");
                }
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

     
    }
}
