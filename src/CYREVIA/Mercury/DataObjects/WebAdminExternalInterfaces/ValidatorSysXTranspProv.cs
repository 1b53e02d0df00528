using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ValidatorSysXTranspProvDo: which validator security systems each transport provider uses.
    /// </summary>
    public static class ValidatorSysXTranspProv
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ValidatorSysXTranspProvDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Saves every row in one transaction.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, IList<DataFieldCollection> pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = new OperationResult();
                foreach (DataFieldCollection vRow in pValues)
                    vResult.ChildOperationResults.Add(ValidatorSysXTranspProvDo.Save(vRow, t));
                return vResult;
            }, "SAVE_SUCCESSFULLY");
        }
    }
}
