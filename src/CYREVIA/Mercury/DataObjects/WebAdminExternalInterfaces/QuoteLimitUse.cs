/*
 * Validates and saves quote limit use records and their details through QuoteLimitUseDo, and lists
 * them by page. Both save paths accept an optional caller transaction. With none, they create and
 * own one, committing or rolling back themselves. With one, they leave commit and rollback to the
 * caller, so several saves can share it. Both paths run the same seven required-field checks
 * before calling the data object.
 */
using System;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class QuoteLimitUse
    {

        #region Private

        /// <summary>
        /// All seven checks run with no conversion step before them. Save and SaveDetails share
        /// this one rule set.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._APP_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._ISS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._AAURM_MMEND, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._AAURM_DDSTART, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._AAURM_DDEND, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS, pValues, pResult);
        }

        #endregion

        #region Public

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult vResult = new OperationResult();

            vResult = QuoteLimitUseDo.List(pConnInfo, pFilterValues, pPage, pRowCount);

            return vResult;
        }

        public static OperationResult Save(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            // Passes no transaction, so the overload below creates its own and commits or rolls it
            // back.
            return Save(pFields, pConnInfo, null);
        }
        public static OperationResult Save(DataFieldCollection pFields, ConnectionInfo pConnInfo, Framework.DataBase.Transaction pTrans)
        {
            Framework.DataBase.Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            // Created before the try block, so a failure while creating the database or
            // transaction reaches the caller as an exception, not as an OperationException.
            if (pTrans == null) vDiTrans = new Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
            else vDiTrans = pTrans;
            try
            {
                Validate(pFields, vResult);
                // On success, vResult becomes the data object's own result and replaces the
                // validation result. When validation fails, the data object is never called and
                // the validation result is returned.
                if (vResult.IsValid) vResult = QuoteLimitUseDo.Save(pFields, vDiTrans);
                if (pTrans == null)
                {
                    if (vResult.IsValid) vDiTrans.Commit();
                    else vDiTrans.Rollback();
                }

            }
            catch (Exception ex)
            {
                // A caller-supplied transaction is never rolled back here. The caller sees
                // OperationException and must roll back itself.
                if (pTrans == null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        public static OperationResult SaveDetails(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            return SaveDetails(pFields, pConnInfo, null);
        }
        public static OperationResult SaveDetails(DataFieldCollection pFields, ConnectionInfo pConnInfo, Framework.DataBase.Transaction pTrans)
        {
            Framework.DataBase.Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            // Same ownership rule as Save: the method commits or rolls back only the transaction
            // it created itself.
            if (pTrans == null) vDiTrans = new Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
            else vDiTrans = pTrans;
            try
            {
                Validate(pFields, vResult);
                // Only this data object call differs from Save; validation and transaction
                // handling are identical.
                if (vResult.IsValid) vResult = QuoteLimitUseDo.SaveDetails(pFields, vDiTrans);
                if (pTrans == null)
                {
                    if (vResult.IsValid) vDiTrans.Commit();
                    else vDiTrans.Rollback();
                }

            }
            catch (Exception ex)
            {
                if (pTrans == null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }




        #endregion


    }
}
