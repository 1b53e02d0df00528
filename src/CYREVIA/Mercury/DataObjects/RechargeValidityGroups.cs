/*
 * Lists and saves recharge validity groups. List builds the SQL text and a matching list of bound
 * values, adding one AND clause for each filter key that is present, then runs the query either
 * paged or unpaged. SaveRegister opens its own transaction and chooses update or insert by whether
 * pValues holds RVG_ID. It commits only when the result is valid and rolls back otherwise or on an
 * exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Recharge validity groups (RECHARGEVALIDITYGROUPS): filtered list and save (insert without RVG_ID, update with it).
    /// </summary>
    public static class RechargeValidityGroups
    {
        /// <summary>Unpaged list (a DataTable), e.g. one group by RVG_ID for the edit form.</summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Groups filtered by id, description (part of it, any case) and days. With pRowCount 0 the ReturnObject
        /// is a DataTable, otherwise the paged Data of page pPage.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            // Collects the bound values in step with the clauses added to vSql; each >>NAME placed
            // in the text gets a field of that name here.
            FieldList vFieldsWhere = new FieldList();
            OperationResult vResult = new OperationResult();
            try
            {
                DataBase vDb = Instance.CreateDatabase(pConnInfo);
                string vSql = "SELECT RVG_ID, RVG_DESC, RVG_DAYSTORECHARGE, RVG_STATUS, RVG_REGDATE, RVG_REGUSER FROM " + RechargeValidityGroupsTd.TableName + " WHERE 1 = 1";

                // A filter missing from pFilterValues adds no clause, so an empty collection lists
                // every group.
                if (pFilterValues.ContainsKey(RechargeValidityGroupsTd._RVG_ID))
                {
                    vSql += " AND RVG_ID = >>RVG_ID";
                    vFieldsWhere.Add("RVG_ID", pFilterValues[RechargeValidityGroupsTd._RVG_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(RechargeValidityGroupsTd._RVG_DESC))
                {
                    // Both the column and the value are uppercased and the value is wrapped in %,
                    // so "day" becomes "%DAY%" and matches "30 Days".
                    vSql += " AND UPPER(RVG_DESC) LIKE >>RVG_DESC";
                    vFieldsWhere.Add("RVG_DESC", "%" + pFilterValues[RechargeValidityGroupsTd._RVG_DESC].ToString().ToUpper() + "%");
                }
                if (pFilterValues.ContainsKey(RechargeValidityGroupsTd._RVG_DAYSTORECHARGE))
                {
                    vSql += " AND RVG_DAYSTORECHARGE = >>RVG_DAYSTORECHARGE";
                    vFieldsWhere.Add("RVG_DAYSTORECHARGE", pFilterValues[RechargeValidityGroupsTd._RVG_DAYSTORECHARGE].DBToDecimal());
                }
                // The sort is applied before paging, so each page is a slice of the groups ordered
                // by description.
                vSql += " ORDER BY RVG_DESC ASC";

                SelectCommand vComm = new SelectCommand(vSql);
                vComm.Fields.AddRange(vFieldsWhere);
                // A row count of 0 or less gives the unpaged DataTable, whatever pPage is.
                if (pRowCount > 0)
                    vResult.ReturnObject = vComm.ReturnData(vDb, pPage, pRowCount);
                else
                    vResult.ReturnObject = vComm.ReturnData(vDb);
            }
            catch (Exception ex)
            {
                // On error ReturnObject stays unset and the exception travels in the result.
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        /// <summary>On insert ReturnObject holds the new RVG_ID (from the RVG_ID sequence).</summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTransaction = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                // Only the presence of the key decides the path: any RVG_ID entry, whatever its
                // value, leads to an update.
                bool vUpdate = pValues.ContainsKey(RechargeValidityGroupsTd._RVG_ID);
                if (vUpdate)
                {
                    // The update's result is added as a child, so the IsValid check below can see
                    // whether it succeeded.
                    vResult.ChildOperationResults.Add(RechargeValidityGroupsDo.Update(vTransaction, pValues));
                    vResult.ReturnObject = pValues[RechargeValidityGroupsTd._RVG_ID];
                }
                else
                {
                    // The new id is drawn from the sequence through pConnInfo, not through
                    // vTransaction.
                    decimal vId = DataBaseSequence.GetNextValue(pConnInfo, RechargeValidityGroupsTd.SequenceName);
                    InsertCommand vInsert = new InsertCommand(RechargeValidityGroupsTd.TableName);
                    // Converts DBType to ItemType through its integer value, which relies on the
                    // two enums having matching numbers.
                    vInsert.Fields.Add(RechargeValidityGroupsTd._RVG_ID.Name, vId, (ItemType)((int)RechargeValidityGroupsTd._RVG_ID.DBType));
                    // Only columns of this table are copied, so extra keys are dropped; RVG_ID is
                    // skipped because the sequence value was added above.
                    foreach (DataField vField in pValues.Keys)
                        if (RechargeValidityGroupsTd.TableFields.Contains(vField) && vField != RechargeValidityGroupsTd._RVG_ID)
                            vInsert.Fields.Add(vField.Name, pValues[vField], (ItemType)((int)vField.DBType));
                    // A group saved without a status is stored as active.
                    if (!pValues.ContainsKey(RechargeValidityGroupsTd._RVG_STATUS))
                        vInsert.Fields.Add(RechargeValidityGroupsTd._RVG_STATUS.Name, RegStatus.Active.ToString(), ItemType.String);
                    vInsert.Execute(vTransaction);
                    // Returns the sequence id so the caller learns the key of the new row.
                    vResult.ReturnObject = vId;
                }

                if (vResult.IsValid)
                {
                    vTransaction.Commit();
                    vResult.AddOperationMessage(vUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                }
                else
                    vTransaction.Rollback();
            }
            catch (Exception ex)
            {
                // The transaction is still null if creating the database or the transaction threw,
                // so there is nothing to roll back.
                if (vTransaction != null)
                    vTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }
    }
}
