using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Period-use limits of a UseRestrictionGroups row: save (insert without URGPUT_ID, update with it).
    /// </summary>
    public static class UseRestGroupsXPerUseTypes
    {
        /// <summary>On insert ReturnObject holds the new URGPUT_ID.</summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTransaction = null;
            OperationResult vResult = new OperationResult();
            bool vUpdate = pValues.ContainsKey(UseRestGroupsXPerUseTypesTd._URGPUT_ID);
            // The forms leave out what was not filled in and leave its check to the save: a new row needs them.
            if (!vUpdate)
            {
                GenericDataObject.ValidateRequired(UseRestGroupsXPerUseTypesTd._PUT_ID, pValues, vResult);
                GenericDataObject.ValidateRequired(UseRestGroupsXPerUseTypesTd._URGPUT_PERUSELIMIT, pValues, vResult);
                if (!vResult.IsValid)
                    return vResult;
            }
            try
            {
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                OperationResult vChild = vUpdate ? UseRestGroupsXPerUseTypesDo.Update(vTransaction, pValues) : UseRestGroupsXPerUseTypesDo.Insert(pValues, vTransaction);
                vResult.ChildOperationResults.Add(vChild);
                if (vResult.IsValid)
                {
                    vTransaction.Commit();
                    vResult.ReturnObject = vChild.ReturnObject;
                    vResult.AddOperationMessage(vUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                }
                else
                    vTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (vTransaction != null)
                    vTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }
    }
}
