using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// UseRestrictionGroups: paged list, one group, save (insert without URG_ID, update with it) and the group's period-use limits.
    /// </summary>
    public static class UseRestrictionGroups
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return UseRestrictionGroupsDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>The group's row (a DataRow), or null when there is none.</summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pURG_ID)
        {
            OperationResult vResult = UseRestrictionGroupsDo.List(pConnInfo, pURG_ID);
            DataTable vTable = vResult.ReturnObject as DataTable;
            vResult.ReturnObject = (vResult.IsValid && vTable != null && vTable.Rows.Count > 0) ? vTable.Rows[0] : null;
            return vResult;
        }

        /// <summary>On insert ReturnObject holds the new URG_ID.</summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTransaction = null;
            OperationResult vResult = new OperationResult();
            bool vUpdate = pValues.ContainsKey(UseRestrictionGroupsTd._URG_ID);
            // The forms leave out what was not filled in and leave its check to the save: a new row needs them.
            if (!vUpdate)
            {
                GenericDataObject.ValidateRequired(UseRestrictionGroupsTd._URG_DESC, pValues, vResult);
                if (!vResult.IsValid)
                    return vResult;
            }
            try
            {
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                OperationResult vChild = vUpdate ? UseRestrictionGroupsDo.Update(vTransaction, pValues) : UseRestrictionGroupsDo.Insert(pValues, vTransaction);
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

        /// <summary>The group's period-use limits (a DataTable).</summary>
        public static OperationResult GetRestrictions(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return UseRestGroupsXPerUseTypesDo.List(pConnInfo, pFilterValues);
        }
    }
}
