using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosOperatorGroupsXFunctionsDo: the functions granted to a POS operator group.
    /// </summary>
    public static class PosOperatorGroupsXFunctions
    {
        public static OperationResult ListByGroup(ConnectionInfo pConnInfo, decimal pPOG_ID)
        {
            return PosOperatorGroupsXFunctionsDo.ListByGroup(pConnInfo, pPOG_ID);
        }

        /// <summary>
        /// Replaces the group's functions with pRows (one group/function pair each).
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, decimal pPOG_ID, List<DataFieldCollection> pRows)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = PosOperatorGroupsXFunctionsDo.DeleteByGroup(t, pPOG_ID);
                foreach (DataFieldCollection vRow in pRows)
                {
                    if (!vResult.IsValid) break;
                    vResult.ChildOperationResults.Add(PosOperatorGroupsXFunctionsDo.Save(vRow, t));
                }
                return vResult;
            }, "SAVE_SUCCESSFULLY");
        }
    }
}
