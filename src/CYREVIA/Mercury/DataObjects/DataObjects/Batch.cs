/*
 * Gives the batch operations a thin front over BatchDo. Each method creates an OperationResult,
 * lets Validate record conversion errors where it is called, and calls BatchDo only while the
 * result is still valid; BatchDo's result then replaces the local one. RemoveStudentBatch and
 * UpdateBatchCount skip validation, so their IsValid check always runs on a fresh result.
 * Exceptions are stored in the returned result instead of being thrown.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [Serializable]
    public static class Batch
    {
        public static OperationResult ListPeriodBatch(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                // Validate writes conversion errors into result; if any are found, the result is
                // returned with those errors and BatchDo is never called.
                Validate(pValues, result);
                if (result.IsValid)
                {
                    // BatchDo's result replaces the local one; if BatchDo throws instead, the
                    // catch writes into the local result.
                    result = BatchDo.ListPeriodBatch(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        public static OperationResult RemoveStudentBatch(ConnectionInfo pConnInfo, int pStudentId, string pRegUser)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();                
                // No validation runs here, so this check is made on a newly created result.
                if (result.IsValid)
                {
                    result = BatchDo.RemoveStudentBatch(pConnInfo, pStudentId, pRegUser);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        public static OperationResult UpdateBatchCount(ConnectionInfo pConnInfo, int pBatchId, string pRegUser)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                if (result.IsValid)
                {
                    // UpdateBatchCount forwards to BatchDo.UpdateCountBatch, with the batch id and
                    // user passed unchanged.
                    result = BatchDo.UpdateCountBatch(pConnInfo, pBatchId, pRegUser);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        public static OperationResult ListBatch(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {
                    // pPage and pRowCount are passed through unchanged; this class does no paging
                    // of its own.
                    result = BatchDo.ListBatch(pConnInfo, pValues, pPage, pRowCount);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        public static OperationResult ListStudentBatch(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {
                    result = BatchDo.ListStudentBatch(pConnInfo, pValues, pPage, pRowCount);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        public static OperationResult UpdateBatch(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {
                    // UpdateBatch forwards to BatchDo.UpdateStatusBatch with the whole value
                    // collection.
                    result = BatchDo.UpdateStatusBatch(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Checks only that the values convert to their field types; no field is required here.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }
    }
}
