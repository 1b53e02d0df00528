/*
 * Searches, saves and deletes line sections, each keyed by its line detail (LD_ID) plus a section
 * number (LS_ID). Both List overloads add the same optional AND filters to a stored base query
 * that also covers line details and transport providers; one returns a DataTable and the other one
 * page. SaveRegister numbers a new section itself by reading the line's existing LS_ID values
 * before it opens the write transaction. Delete removes one section by both keys. Each method
 * creates its own database and returns errors inside the OperationResult instead of throwing.
 */
using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static data-access helpers for line sections: search.
    /// </summary>
    public class LineSections
    {
        /// <summary>
        /// Lists the line sections (with their line and transport provider) matching the filter values:
        /// section id, section description (anywhere in the text), line detail, transport provider and line status.
        /// </summary>
        /// <param name="pConnInfo">Database connection parameters</param>
        /// <param name="pFilterValues">Field values for a table</param>
        /// <returns>OperationResult DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult vOpResult = new OperationResult();
            FieldList vFieldList = new FieldList();

            try
            {
                DataBase vDB = Instance.CreateDatabase(pConnInfo);
                // Every filter is appended with AND, so the stored query must already hold a WHERE
                // clause, and the TP and LD aliases used below must match the aliases it gives
                // those tables.
                string vQuery = LineSectionsQd.qLineSectionsList;

                if (pFilterValues.ContainsKey(LineSectionsTd._LS_ID))
                {
                    // A key that is absent from the filter adds nothing, so an empty collection
                    // lists every section the base query returns.
                    vQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name;
                    vFieldList.Add(LineSectionsTd._LS_ID.Name, pFilterValues[LineSectionsTd._LS_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(LineSectionsTd._LS_DESC))
                {
                    vQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_DESC.Name + " LIKE >>" + LineSectionsTd._LS_DESC.Name;
                    // This is a plain LIKE with % on both sides, so "term" binds as "%term%";
                    // nothing is upper-cased, so case sensitivity depends on the database.
                    vFieldList.Add(LineSectionsTd._LS_DESC.Name, "%" + pFilterValues[LineSectionsTd._LS_DESC].DBToString() + "%");
                }
                if (pFilterValues.ContainsKey(LineSectionsTd._LD_ID))
                {
                    vQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name;
                    vFieldList.Add(LineSectionsTd._LD_ID.Name, pFilterValues[LineSectionsTd._LD_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    // This filter uses the TP alias and the TransportProvidersTd key, not a column
                    // of the sections table.
                    vQuery += " AND TP." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                    vFieldList.Add(TransportProvidersTd._TP_ID.Name, pFilterValues[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(LineDetailsTd._LD_STATUS))
                {
                    // Status is compared as text through DBToString, while the id filters are
                    // converted to decimal.
                    vQuery += " AND LD." + LineDetailsTd._LD_STATUS.Name + " = >>" + LineDetailsTd._LD_STATUS.Name;
                    vFieldList.Add(LineDetailsTd._LD_STATUS.Name, pFilterValues[LineDetailsTd._LD_STATUS].DBToString());
                }

                SelectCommand vCommand = new SelectCommand(vQuery);
                vCommand.Fields.AddRange(vFieldList);
                // ReturnData without page arguments gives the whole DataTable.
                vOpResult.ReturnObject = vCommand.ReturnData(vDB);
            }
            catch (Exception ex)
            {
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;
        }

        /// <summary>
        /// One page of the line sections matching the same filter values as List; ReturnObject is
        /// the paged Data (rows and paging).
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult vOpResult = new OperationResult();
            FieldList vFieldList = new FieldList();

            try
            {
                DataBase vDB = Instance.CreateDatabase(pConnInfo);
                string vQuery = LineSectionsQd.qLineSectionsList;

                // These filter blocks repeat those of the unpaged List line for line, so a change
                // to one filter must be made in both methods to keep the two views consistent.
                if (pFilterValues.ContainsKey(LineSectionsTd._LS_ID))
                {
                    vQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name;
                    vFieldList.Add(LineSectionsTd._LS_ID.Name, pFilterValues[LineSectionsTd._LS_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(LineSectionsTd._LS_DESC))
                {
                    vQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LS_DESC.Name + " LIKE >>" + LineSectionsTd._LS_DESC.Name;
                    vFieldList.Add(LineSectionsTd._LS_DESC.Name, "%" + pFilterValues[LineSectionsTd._LS_DESC].DBToString() + "%");
                }
                if (pFilterValues.ContainsKey(LineSectionsTd._LD_ID))
                {
                    vQuery += " AND " + LineSectionsTd.TableAlias + "." + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name;
                    vFieldList.Add(LineSectionsTd._LD_ID.Name, pFilterValues[LineSectionsTd._LD_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(TransportProvidersTd._TP_ID))
                {
                    vQuery += " AND TP." + TransportProvidersTd._TP_ID.Name + " = >>" + TransportProvidersTd._TP_ID.Name;
                    vFieldList.Add(TransportProvidersTd._TP_ID.Name, pFilterValues[TransportProvidersTd._TP_ID].DBToDecimal());
                }
                if (pFilterValues.ContainsKey(LineDetailsTd._LD_STATUS))
                {
                    vQuery += " AND LD." + LineDetailsTd._LD_STATUS.Name + " = >>" + LineDetailsTd._LD_STATUS.Name;
                    vFieldList.Add(LineDetailsTd._LD_STATUS.Name, pFilterValues[LineDetailsTd._LD_STATUS].DBToString());
                }

                SelectCommand vCommand = new SelectCommand(vQuery);
                vCommand.Fields.AddRange(vFieldList);
                // Only this call differs from the unpaged overload: page and row count are passed
                // on to ReturnData.
                vOpResult.ReturnObject = vCommand.ReturnData(vDB, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;
        }

        /// <summary>
        /// Updates the section given by LD_ID and LS_ID, or, without LS_ID, inserts it as the
        /// line's next section (highest LS_ID of the line plus one). ReturnObject is the LS_ID.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTrans = null;
            OperationResult vResult = new OperationResult();

            try
            {
                DataBase vDB = Instance.CreateDatabase(pConnInfo);
                // Whether the LS_ID key is present, not its value, chooses update over insert.
                bool vIsUpdate = pValues.ContainsKey(LineSectionsTd._LS_ID);
                if (!vIsUpdate)
                {
                    // The next number is read straight from the database, before the transaction
                    // below is created, for the LD_ID taken from pValues.
                    SqlQuery vNext = new SqlQuery(vDB, LineSectionsQd.qGetNextLsId);
                    vNext.AddParameter(LineSectionsTd._LD_ID.Name, pValues[LineSectionsTd._LD_ID].DBToDecimal());
                    // Starting at 1 and moving past every value returned gives the highest
                    // existing LS_ID plus one: rows 1, 2 and 5 give 6 in any order, and no rows
                    // give 1.
                    decimal vLsId = 1;
                    foreach (System.Data.DataRow vRow in vNext.ExecuteDataTable().Rows)
                        if (vRow[0].DBToDecimal() >= vLsId) vLsId = vRow[0].DBToDecimal() + 1;
                    // The new number is written into the caller's collection, so pValues leaves
                    // this method with LS_ID set and goes to the insert with it.
                    pValues.Add(LineSectionsTd._LS_ID, vLsId);
                }

                vTrans = new Transaction(vDB);
                // The insert also receives pConnInfo, while the update gets only the transaction
                // and the values.
                if (vIsUpdate) vResult.ChildOperationResults.Add(LineSectionsDo.Update(vTrans, pValues));
                else vResult.ChildOperationResults.Add(LineSectionsDo.Insert(pValues, vTrans, pConnInfo));

                if (vResult.IsValid)
                {
                    vTrans.Commit();
                    // Both paths return LS_ID as a string taken from pValues, which on insert
                    // holds the number computed above.
                    vResult.ReturnObject = pValues[LineSectionsTd._LS_ID].ToString();
                    vResult.AddOperationMessage(vIsUpdate ? "UPDATE_SUCCESSFULLY" : "INSERT_SUCCESSFULLY");
                }
                else vTrans.Rollback();
            }
            catch (Exception ex)
            {
                // The transaction is still null when the failure came earlier, for example while
                // reading the next LS_ID.
                if (vTrans != null) vTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        /// <summary>
        /// Deletes the section given by LD_ID and LS_ID.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pKeys)
        {
            Transaction vTrans = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                // Both keys are bound as parameters, so only a row matching both LD_ID and LS_ID
                // is removed.
                SqlQuery vDelete = new SqlQuery(vTrans, "DELETE FROM " + LineSectionsTd.TableName + " WHERE " + LineSectionsTd._LD_ID.Name + " = >>" + LineSectionsTd._LD_ID.Name + " AND " + LineSectionsTd._LS_ID.Name + " = >>" + LineSectionsTd._LS_ID.Name);
                vDelete.AddParameter(LineSectionsTd._LD_ID.Name, pKeys[LineSectionsTd._LD_ID].DBToDecimal());
                vDelete.AddParameter(LineSectionsTd._LS_ID.Name, pKeys[LineSectionsTd._LS_ID].DBToDecimal());
                // The affected-row count is not read; the commit and the success message follow
                // whenever the statement does not throw.
                vDelete.ExecuteNonQuery();
                vTrans.Commit();
                vResult.AddOperationMessage("DELETE_SUCCESSFULLY");
            }
            catch (Exception ex)
            {
                if (vTrans != null) vTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }
    }
}
