using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ValidatorSysXLineXSectionDo: the validator security systems of each line section.
    /// </summary>
    public static class ValidatorSysXLineXSection
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ValidatorSysXLineXSectionDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Saves every row in one transaction.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, List<DataFieldCollection> pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = new OperationResult();
                foreach (DataFieldCollection vRow in pValues)
                    vResult.ChildOperationResults.Add(ValidatorSysXLineXSectionDo.Save(vRow, t));
                return vResult;
            }, "SAVE_SUCCESSFULLY");
        }
    }
}
