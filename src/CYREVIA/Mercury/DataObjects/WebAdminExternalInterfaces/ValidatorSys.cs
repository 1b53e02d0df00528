using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ValidatorSysDo: the validator security systems (SAM slot, key type, issuer).
    /// </summary>
    public static class ValidatorSys
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ValidatorSysDo.List(pConnInfo, pFilterValues);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return ValidatorSysDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// The row of the system pVST_ID (ReturnObject), null when there is none.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pVST_ID)
        {
            OperationResult vResult = ValidatorSysDo.List(pConnInfo, Convert.ToInt32(pVST_ID));
            if (vResult.IsValid)
            {
                DataTable vTable = vResult.ReturnObject as DataTable;
                vResult.ReturnObject = (vTable != null && vTable.Rows.Count > 0) ? vTable.Rows[0] : null;
            }
            return vResult;
        }

        /// <summary>
        /// The fields ValidatorSysDo.Insert reads (all but VST_MOREINF), checked on every save but the
        /// list's status button (FL_UPDONLYSTATUS 1), which sends only the key, the status and the audit fields.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            // Verifica campos obrigatórios
            GenericDataObject.ValidateRequired(ValidatorSysTd._ISS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._KT_CODE, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_DESC, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_PRIORITY, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_SECTOR, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_SECTYPE, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_SLOT, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ValidatorSysTd._VST_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Updates the system when VST_ID is given (greater than 0), inserts it otherwise; ReturnObject is
        /// what the procedure returns.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult vResult = new OperationResult();
            if (!pValues.ContainsKey(ValidatorSysTd._FL_UPDONLYSTATUS) || pValues[ValidatorSysTd._FL_UPDONLYSTATUS].DBToDecimal() != 1)
                ValidateSave(pValues, vResult);
            if (!vResult.IsValid) return vResult;
            if (pValues.ContainsKey(ValidatorSysTd._VST_ID) && pValues[ValidatorSysTd._VST_ID].DBToDecimal() > 0)
                return TableQuery.Execute(pConnInfo, t => ValidatorSysDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
            return TableQuery.Execute(pConnInfo, t => ValidatorSysDo.Insert(pValues, t), "INSERT_SUCCESSFULLY");
        }
    }
}
