using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PersonnelXPosUserLevelsDo: the operators of a POS operator group.
    /// </summary>
    public static class PersonnelXPosUserLevels
    {
        public static OperationResult ListByPosOperatorGroup(ConnectionInfo pConnInfo, decimal pPOG_ID)
        {
            return PersonnelXPosUserLevelsDo.ListByPosOperatorGroup(pConnInfo, pPOG_ID);
        }

        /// <summary>
        /// Makes the operators in pRows (PRS_ID each) the group's only operators.
        /// </summary>
        public static OperationResult UpdatePosOperatorGroup(ConnectionInfo pConnInfo, decimal pPOG_ID, List<DataFieldCollection> pRows)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = PersonnelXPosUserLevelsDo.ClearPosOperatorGroup(t, pPOG_ID);
                foreach (DataFieldCollection vRow in pRows)
                {
                    if (!vResult.IsValid) break;
                    vResult.ChildOperationResults.Add(PersonnelXPosUserLevelsDo.UpdatePosOperatorGroup(t, Convert.ToDecimal(vRow[PersonnelXPosUserLevelsTd._PRS_ID]), pPOG_ID));
                }
                return vResult;
            }, "SAVE_SUCCESSFULLY");
        }
    }
}
