/*
 * Manages provider application groups and the applications linked to each group, running each
 * write in its own transaction through ProviderApplicationGroupDo. Groups and group-application
 * links have separate validators: a group needs a description, while a link needs the group id,
 * the application id and a priority order. SaveGroup and SaveApp validate before opening a
 * transaction, store the data object's return value in ReturnObject, and pick an insert or update
 * message from the presence of an id field. DeleteApp skips validation, and reads go straight to
 * the data object without a transaction.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ProviderApplicationGroup
    {
        #region Private

        /// <summary>
        /// Conversion runs first, and the description check runs only if conversion passed, so a
        /// value of the wrong type is reported without the required-field result.
        /// </summary>
        private static void ValidateGroup(DataFieldCollection pValues, OperationResult pResult)
        {

            // Verifica a conversão dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Verifica campos obrigatórios
                GenericDataObject.ValidateRequired(TableDefinitions.ProviderApplicationGroupTd._PAG_DESC, pValues, pResult);
            }

        }


        /// <summary>
        /// Once conversion has passed, all three required checks run together, so several missing
        /// link fields are reported in one pass.
        /// </summary>
        private static void ValidateApp(DataFieldCollection pValues, OperationResult pResult)
        {

            // Verifica a conversão dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Verifica campos obrigatórios
                GenericDataObject.ValidateRequired(TableDefinitions.ProviderApplicationGroupXAppsTd._PAG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ProviderApplicationGroupXAppsTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER, pValues, pResult);

            }


        }

        #endregion

        #region Public

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return ProviderApplicationGroupDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }


        public static OperationResult ListApplication(ConnectionInfo pConnInfo)
        {
            return ProviderApplicationGroupDo.ListApplication(pConnInfo);
        }

        /// <summary>
        /// Takes the group id directly instead of a filter collection and passes it through
        /// unchanged.
        /// </summary>
        public static OperationResult ListDetails(ConnectionInfo pConnInfo, decimal pPAG_ID)
        {
            return ProviderApplicationGroupDo.ListDetails(pConnInfo, pPAG_ID);

        }


        public static OperationResult SaveGroup(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            try
            {
                ValidateGroup(pValues, vResult);
                if (vResult.IsValid)
                {
                    vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // Unlike the other savers in this namespace, the data object's return value
                    // goes into ReturnObject instead of ChildOperationResults, so callers read it
                    // from there.
                    vResult.ReturnObject = ProviderApplicationGroupDo.SaveGroup(pValues, vDiTrans);
                    if (vResult.IsValid)
                    {
                        vDiTrans.Commit();
                        // If _PAG_ID is a key in pValues, the message is
                        // UPDATE_SUCCESSFULLY_GROUP; without it, the message is
                        // INSERT_SUCCESSFULLY_GROUP.
                        if (pValues.ContainsKey(TableDefinitions.ProviderApplicationGroupTd._PAG_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY_GROUP");
                        else vResult.AddOperationMessage("INSERT_SUCCESSFULLY_GROUP");
                    }
                    else vDiTrans.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }


        public static OperationResult SaveApp(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            try
            {
                ValidateApp(pValues, vResult);
                if (vResult.IsValid)
                {
                    vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // Same pattern as SaveGroup: the data object's return value is stored in
                    // ReturnObject rather than added as a child result.
                    vResult.ReturnObject = ProviderApplicationGroupDo.SaveApp(pValues, vDiTrans);
                    if (vResult.IsValid)
                    {
                        vDiTrans.Commit();
                        // The message depends only on whether _APP_ID is a key in pValues. Present
                        // gives UPDATE_SUCCESSFULLY_APP; absent gives the plain
                        // INSERT_SUCCESSFULLY code, with no _APP suffix.
                        if (pValues.ContainsKey(TableDefinitions.ProviderApplicationGroupXAppsTd._APP_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY_APP");
                        else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                    }
                    else vDiTrans.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }


        public static OperationResult DeleteApp(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            try
            {
                // No validation runs before the transaction opens. The commit follows as soon as
                // DeleteApp returns without throwing, so only an exception leads to rollback, and
                // the error is stored in OperationException.
                vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                vResult.ReturnObject = ProviderApplicationGroupDo.DeleteApp(pValues, vDiTrans);
                vDiTrans.Commit();
            }
            catch (Exception ex)
            {
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }
        #endregion
    }
}
