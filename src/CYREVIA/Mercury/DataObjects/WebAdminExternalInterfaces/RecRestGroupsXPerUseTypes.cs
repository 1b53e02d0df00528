using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Period-use limits of a RechargeRestrictionGroups row: save (insert without RRGPUT_ID, update with it).
    /// </summary>
    public static class RecRestGroupsXPerUseTypes
    {
        /// <summary>On insert ReturnObject holds the new RRGPUT_ID.</summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTransaction = null;
            OperationResult vResult = new OperationResult();
            bool vUpdate = pValues.ContainsKey(RecRestGroupsXPerUseTypesTd._RRGPUT_ID);
            // The forms leave out what was not filled in and leave its check to the save: a new row needs them.
            if (!vUpdate)
            {
                GenericDataObject.ValidateRequired(RecRestGroupsXPerUseTypesTd._PUT_ID, pValues, vResult);
                GenericDataObject.ValidateRequired(RecRestGroupsXPerUseTypesTd._RRGPUT_PERRECLIMIT, pValues, vResult);
                if (!vResult.IsValid)
                    return vResult;
            }
            try
            {
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                OperationResult vChild = vUpdate ? RecRestGroupsXPerUseTypesDo.Update(vTransaction, pValues) : RecRestGroupsXPerUseTypesDo.Insert(pValues, vTransaction);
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
