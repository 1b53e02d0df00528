using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ValidatorSysXDisplaysMTDo: the displays of each validator security system.
    /// </summary>
    public static class ValidatorSysXDisplaysMT
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ValidatorSysXDisplaysMTDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Replaces the whole matrix: deletes every link, then saves the given rows, in one transaction.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, List<DataFieldCollection> pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = ValidatorSysXDisplaysMTDo.Delete(t);
                foreach (DataFieldCollection vRow in pValues)
                {
                    if (!vResult.IsValid) break;
                    vResult.ChildOperationResults.Add(ValidatorSysXDisplaysMTDo.Save(vRow, t));
                }
                return vResult;
            }, "SAVE_SUCCESSFULLY");
        }
    }
}
