/*
 * Reads one page of disallowed-record-value headers from a stored query, optionally narrowed to
 * one DRVM_ID. It returns either the paged Data or the wrapped exception in an OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Headers of disallowed record values (DISALLOWEDRECORDVALUESMT).
    /// </summary>
    public static class DisallowedRecordValuesMt
    {
        #region Methods

        /// <summary>
        /// One page of headers, of the given DRVM_ID when the filter has one; ReturnObject is a Data.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            FieldList vFieldList = new FieldList();
            string vSql;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSql = DisallowedRecordValuesMtQd.qDisallowedRecordValuesMt;
                // A null filter is accepted and gives the unfiltered page. The condition starts
                // with WHERE, so the stored base query must not have a WHERE clause of its own.
                if (pFilterValues != null && pFilterValues.ContainsKey(DisallowedRecordValuesMtTd._DRVM_ID))
                {
                    vSql += " WHERE DRVM_ID = >>DRVM_ID";
                    // The id is converted to decimal before it is bound to the >>DRVM_ID
                    // parameter.
                    vFieldList.Add(DisallowedRecordValuesMtTd._DRVM_ID.Name, pFilterValues[DisallowedRecordValuesMtTd._DRVM_ID].DBToDecimal());
                }
                vSelectCommand = new SelectCommand(vSql);
                vSelectCommand.Fields.AddRange(vFieldList);
                // The paged overload of ReturnData is called whatever pRowCount holds.
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase, pPage, pRowCount);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        #endregion
    }
}
