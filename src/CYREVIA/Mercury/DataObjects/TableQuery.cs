using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// What the table facades (PosProducts, ScmDeviceTypes, ...) share: a SELECT filtered by the
    /// caller's field values, whole or one page at a time, and a Do call run in its own transaction.
    /// </summary>
    internal static class TableQuery
    {
        /// <summary>
        /// Runs pSelect (which must end in a WHERE clause) with one "AND column = value" per filter value
        /// (LIKE '%value%' for the pLikeFields). pPage 0 returns the whole DataTable, else a paged Data.
        /// </summary>
        internal static OperationResult List(ConnectionInfo pConnInfo, string pSelect, string pAlias, DataFieldCollection pFilterValues, int pPage, int pRowCount, params DataField[] pLikeFields)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                string vQuery = pSelect;
                FieldList vFields = new FieldList();
                if (pFilterValues != null)
                {
                    foreach (DataField vField in pFilterValues.Keys)
                    {
                        object vValue = pFilterValues[vField];
                        if (vValue == null || vValue == DBNull.Value) continue;
                        string vColumn = (pAlias == null ? "" : pAlias + ".") + vField.Name;
                        if (Array.IndexOf(pLikeFields, vField) >= 0)
                        {
                            vQuery += " AND UPPER(" + vColumn + ") LIKE >>" + vField.Name;
                            vFields.Add(vField.Name, "%" + vValue.ToString().ToUpper() + "%");
                        }
                        else
                        {
                            vQuery += " AND " + vColumn + " = >>" + vField.Name;
                            vFields.Add(vField.Name, vValue);
                        }
                    }
                }
                DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
                SelectCommand vCommand = new SelectCommand(vQuery);
                vCommand.Fields.AddRange(vFields);
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = vCommand.ReturnData(vDataBase);
                else
                    vResult.ReturnObject = vCommand.ReturnData(vDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        /// <summary>
        /// The values of pFilterValues for pFields only (the columns that identify a row), without the dates and
        /// users a caller's filter may also hold.
        /// </summary>
        internal static DataFieldCollection Only(DataFieldCollection pFilterValues, List<DataField> pFields)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            foreach (DataField vField in pFields)
                if (pFilterValues.ContainsKey(vField)) vFilter.Add(vField, pFilterValues[vField]);
            return vFilter;
        }

        /// <summary>
        /// Runs pAction (a Do's Insert/Update/Delete) in a new transaction: commits and adds pMessage
        /// when it succeeds, rolls back otherwise.
        /// </summary>
        internal static OperationResult Execute(ConnectionInfo pConnInfo, Func<Transaction, OperationResult> pAction, string pMessage)
        {
            OperationResult vResult = new OperationResult();
            Transaction vTransaction = null;
            try
            {
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                OperationResult vDoResult = pAction(vTransaction);
                vResult.ChildOperationResults.Add(vDoResult);
                vResult.ReturnObject = vDoResult.ReturnObject;
                if (vResult.IsValid)
                {
                    vTransaction.Commit();
                    vResult.AddOperationMessage(pMessage);
                }
                else vTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (vTransaction != null) vTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }
    }
}
