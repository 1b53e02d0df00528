/*
 * Keeps dated rate-percent validity rows for a line-group master. Save decides whether to insert,
 * replace or only inactivate a row. ValidateInsert rejects a new row whose dates overlap another
 * active row of the same master. The List overloads run the listing query with a WHERE clause
 * built from a field collection. Save and ValidateInsert read through List on the transaction they
 * were given, so the overlap check runs after an old row's inactivation within the same unit of
 * work. Each public method that takes a Transaction opens its own when given null and commits or
 * rolls it back, and every method returns exceptions inside the OperationResult instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [Serializable()]
    public static class LineGroupRateValidity
    {
        #region Validate Methods

        /// <summary>
        /// Checks a validity row before insert in three stages: value conversion, then the required
        /// master id, start date and rate percent, then a date-overlap test against the active rows
        /// of the same master read with List. The result returned is the List result, with an
        /// EXISTS_LINEGROUPRATEVALIDITY error added when a conflicting row exists, so a caller
        /// should insert only while IsValid holds.
        /// </summary>
        private static OperationResult ValidateInsert(Transaction pTrans, ConnectionInfo pConn, DataFieldCollection pValues)
        {
            var lResult = new OperationResult();
            try
            {
                // The required checks run only when every value converts, so a bad value yields
                // the conversion error alone.
                GenericDataObject.ValidateConversion(pValues, lResult);

                if (lResult.IsValid)
                {
                    GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRM_ID, pValues, lResult);
                    GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_STARTDATE, pValues, lResult);
                    GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_RATEPERCENT, pValues, lResult);
                }
                if (lResult.IsValid)
                {
                    DataFieldCollection lFilters = new DataFieldCollection();
                    // The master id filter is numeric, so List turns it into a LIKE '%id%' match;
                    // master 1 also brings back rows of masters 10 or 21. The in-memory conditions
                    // below filter on the exact master id again.
                    lFilters.Add(LineGroupRateValidityTd._LGRM_ID, pValues[LineGroupRateValidityTd._LGRM_ID].DBToDecimal());
                    lFilters.Add(LineGroupRateValidityTd._LGRV_STATUS, RegStatus.Active.ToString());
                    // lResult is replaced here, so from now on its errors and the DataTable in
                    // ReturnObject come from this query.
                    lResult = List(pTrans, pConn, lFilters);
                    if (lResult.IsValid)
                    {
                        DataTable lTable = ((DataTable)lResult.ReturnObject);
                        // With no active row for the master, nothing can overlap, and the valid
                        // List result is returned unchanged.
                        if (lTable.Rows.Count > 0)
                        {
                            string lCondition = String.Empty;

                            //Condição de Status Ativo
                            lCondition += " (" + LineGroupRateValidityTd._LGRV_STATUS.Name + " = 'A') ";
                            // Numbers go into the Select expression in the invariant culture so a
                            // decimal keeps a '.' separator; a culture that writes 1,5 would break
                            // the expression text.
                            lCondition += " AND (" + LineGroupRateValidityTd._LGRM_ID.Name + " = " + pValues[LineGroupRateValidityTd._LGRM_ID].DBToDecimal().ToString(CultureInfo.InvariantCulture) + ")";

                            //Condição de Id
                            if (pValues.ContainsKey(LineGroupRateValidityTd._LGRV_ID))
                            {
                                // When the values carry their own row id, that row is left out, so
                                // a row being replaced is never counted as overlapping itself.
                                lCondition += " AND (" + LineGroupRateValidityTd._LGRV_ID.Name + " != " + pValues[LineGroupRateValidityTd._LGRV_ID].ToString() + ")";
                            }

                            //Condição de Data Final
                            if (pValues.ContainsKey(LineGroupRateValidityTd._LGRV_ENDDATE))
                            {
                                // With an end date, the new range S to E conflicts with an active
                                // row that covers it (starts on or before S and is open or ends on
                                // or after E), one that starts inside it, or one that ends inside
                                // it. Example: for S = day 10 and E = day 20, a row from day 5 to
                                // day 12 matches by its end, an open row from day 15 matches by
                                // its start, and an open row from day 25 matches none.
                                lCondition += " AND (" +
                                              "        (" + LineGroupRateValidityTd._LGRV_STARTDATE.Name +
                                              " <= '" + pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "           AND (" + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL " +
                                              "            OR  " + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + pValues[LineGroupRateValidityTd._LGRV_ENDDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "               )" +
                                              "        )" +
                                              "     OR (" + LineGroupRateValidityTd._LGRV_STARTDATE.Name + " >= '" + pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "           AND " + LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + pValues[LineGroupRateValidityTd._LGRV_ENDDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "        )" +
                                              "     OR (" + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "           AND " + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " <= '" + pValues[LineGroupRateValidityTd._LGRV_ENDDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "        )" +
                                              "     )";
                            }

                            //Condição de Data Inicial (Data Final Null)
                            else
                            {
                                // Without an end date the new row is open-ended; the start test
                                // accepts any non-empty start, so a row conflicts when it is open
                                // itself or ends on or after S. Example: with S = day 10, a row
                                // ending on day 8 passes, while one ending on day 10 or left open
                                // fails.
                                lCondition += " AND (" +
                                              "        (" +
                                              "               (" + LineGroupRateValidityTd._LGRV_STARTDATE.Name +
                                              " <= '" + pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "            OR  " + LineGroupRateValidityTd._LGRV_STARTDATE.Name + " >= '" + pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "               )" +
                                              "           AND (" + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL " +
                                              "            OR  " + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime().ToString(lTable.Locale) + "'" +
                                              "               )" +
                                              "        )" +
                                              "     )";
                            }

                            // One matching row is enough to reject the insert; the number of
                            // conflicting rows is not reported.
                            if (lTable.Select(lCondition).Length > 0)
                            {
                                lResult.AddErrorMessage("EXISTS_LINEGROUPRATEVALIDITY");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is stored on the result instead of being thrown, so callers learn
                // of it only through the returned OperationResult.
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        #endregion

        #region List Negocio

        /// <summary>
        /// Runs the grid query qListGridValidity with the same filter rules as List, straight
        /// against a database created from pConnInfo and without any transaction. Each key of
        /// pFilters adds one AND term, and the field's DBType picks the kind of term.
        /// </summary>
        public static OperationResult ListGridValidity(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand lDo;
            var lFields = new FieldList();
            string lWhereClause;
            OperationResult lResult = new OperationResult();
            try
            {
                // WHERE 1 = 1 lets every filter be appended with AND; an empty pFilters returns
                // every row of the query.
                lWhereClause = QueryDictionaries.LineGroupRateValidityQd.qListGridValidity + " WHERE 1 = 1 ";

                foreach (var lFilter in pFilters.Keys)
                {
                    if (lFilter.DBType == DataFieldType.String)
                    {
                        // The term names its value by the field name, and that value is added to
                        // lFields under the same name right after.
                        lWhereClause += " AND " + lFilter.Name + " = " + ">>" + lFilter.Name;
                        lFields.Add(lFilter.Name, pFilters[lFilter]);
                    }
                    else if (lFilter.DBType == DataFieldType.DateTime)
                    {
                        // Dates match by day because trunc on both sides drops the time, so a
                        // filter at noon still finds a row stored at midnight of the same day.
                        lWhereClause += " AND trunc(" + lFilter.Name + ") = " + " Trunc( >>" + lFilter.Name + " ) ";
                        lFields.Add(lFilter.Name, pFilters[lFilter]);
                    }
                    else
                    {
                        // Every other type, numbers included, matches as a substring of its
                        // upper-cased text; for example, 12 also finds 112 and 120.
                        lWhereClause += " AND " + lFilter.Name + " LIKE '%' || >>" + lFilter.Name + " || '%'";
                        lFields.Add(lFilter.Name, pFilters[lFilter].DBToString().ToUpper());
                    }
                }

                //List
                lDo = new SelectCommand(lWhereClause);
                lDo.Fields.AddRange(lFields);
                lResult.ReturnObject = lDo.ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
        #endregion

        #region List

        /// <summary>
        /// Passing null lets List open and finish its own transaction.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            return List(null, pConnInfo, pFilters);
        }

        /// <summary>
        /// Lists rows of qList using the filter rules described for ListGridValidity and returns
        /// the DataTable in ReturnObject. When pTrans is null, it builds a transaction on a
        /// database from pConnInfo, then commits if the result is valid and rolls back otherwise.
        /// With a caller's transaction it only reads through it, so ValidateInsert and Save can
        /// query inside their own unit of work.
        /// </summary>
        public static OperationResult List(Transaction pTrans, ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand lDo;
            var lFields = new FieldList();
            string lWhereClause;
            OperationResult lResult = new OperationResult();
            var lTrans = (pTrans == null) ? new Transaction(Instance.CreateDatabase(pConnInfo)) : pTrans;
            try
            {
                lWhereClause = QueryDictionaries.LineGroupRateValidityQd.qList + " WHERE 1 = 1 ";

                foreach (var lFilter in pFilters.Keys)
                {
                    if (lFilter.DBType == DataFieldType.String)
                    {
                        lWhereClause += " AND " + lFilter.Name + " = " + ">>" + lFilter.Name;
                        lFields.Add(lFilter.Name, pFilters[lFilter]);
                    }
                    else if (lFilter.DBType == DataFieldType.DateTime)
                    {
                        lWhereClause += " AND trunc(" + lFilter.Name + ") = " + " Trunc( >>" + lFilter.Name + " ) ";
                        lFields.Add(lFilter.Name, pFilters[lFilter]);
                    }
                    else
                    {
                        lWhereClause += " AND " + lFilter.Name + " LIKE '%' || >>" + lFilter.Name + " || '%'";
                        lFields.Add(lFilter.Name, pFilters[lFilter].DBToString().ToUpper());
                    }
                }

                //List
                lDo = new SelectCommand(lWhereClause);
                lDo.Fields.AddRange(lFields);
                lResult.ReturnObject = lDo.ReturnData(lTrans);
                // Only a transaction opened here is finished here; a caller's transaction stays
                // open.
                if (pTrans == null)
                    if (lResult.IsValid) lTrans.Commit();
                    else lTrans.Rollback();
            }
            catch (Exception ex)
            {
                // On an exception, a transaction opened here is rolled back before the error is
                // stored.
                if (pTrans == null) lTrans.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Passing null lets the paged List open and finish its own transaction.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            return List(null, pConnInfo, pFilters, pPage, pRowCount);
        }

        /// <summary>
        /// Same as the unpaged List, except that pPage and pRowCount are passed on to ReturnData
        /// for a paged read.
        /// </summary>
        public static OperationResult List(Transaction pTrans, ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            SelectCommand lDo;
            var lFields = new FieldList();
            string lWhereClause;
            OperationResult lResult = new OperationResult();
            var lTrans = (pTrans == null) ? new Transaction(Instance.CreateDatabase(pConnInfo)) : pTrans;
            try
            {
                lWhereClause = QueryDictionaries.LineGroupRateValidityQd.qList + " WHERE 1 = 1 ";

                foreach (var lFilter in pFilters.Keys)
                {
                    if (lFilter.DBType == DataFieldType.String)
                    {
                        lWhereClause += " AND " + lFilter.Name + " = " + ">>" + lFilter.Name;
                        lFields.Add(lFilter.Name, pFilters[lFilter]);
                    }
                    else if (lFilter.DBType == DataFieldType.DateTime)
                    {
                        lWhereClause += " AND trunc(" + lFilter.Name + ") = " + " Trunc( >>" + lFilter.Name + " ) ";
                        lFields.Add(lFilter.Name, pFilters[lFilter]);
                    }
                    else
                    {
                        lWhereClause += " AND " + lFilter.Name + " LIKE '%' || >>" + lFilter.Name + " || '%'";
                        lFields.Add(lFilter.Name, pFilters[lFilter].DBToString().ToUpper());
                    }
                }

                //List
                lDo = new SelectCommand(lWhereClause);
                lDo.Fields.AddRange(lFields);
                lResult.ReturnObject = lDo.ReturnData(lTrans, pPage, pRowCount);
                if (pTrans == null)
                    if (lResult.IsValid) lTrans.Commit();
                    else lTrans.Rollback();
            }
            catch (Exception ex)
            {
                if (pTrans == null) lTrans.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
        #endregion

        #region Save

        /// <summary>
        /// Passing null lets Save open and finish its own transaction.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConn, DataFieldCollection pValues)
        {
            return Save(null, pConn, pValues);
        }

        /// <summary>
        /// Writes one validity row and picks among three cases. With no row id, the values are
        /// validated and inserted as active. With a row id and a non-active status, the stored row
        /// is only inactivated. With a row id and active status, the stored row is compared with
        /// the values; when they differ, the old row is inactivated and the values are inserted, so
        /// an edit leaves the old version behind as an inactive row.
        /// </summary>
        public static OperationResult Save(Transaction pTrans, ConnectionInfo pConn, DataFieldCollection pValues)
        {
            var lResult = new OperationResult();
            var lTrans = (pTrans == null) ? new Transaction(Instance.CreateDatabase(pConn)) : pTrans;
            try
            {
                // Without a master id nothing is read or written, and the fresh OperationResult is
                // returned.
                if (pValues.ContainsKey(LineGroupRateValidityTd._LGRM_ID))
                {
                    //Se não veio o Status Seta o ativo
                    if (!pValues.ContainsKey(LineGroupRateValidityTd._LGRV_STATUS))
                        pValues.Add(LineGroupRateValidityTd._LGRV_STATUS, RegStatus.Active.ToString());

                    if (pValues.ContainsKey(LineGroupRateValidityTd._LGRV_ID))
                    {
                        // The status is either the caller's or the Active default just added.
                        if (pValues[LineGroupRateValidityTd._LGRV_STATUS].ToString() == RegStatus.Active.ToString())
                        {
                            DataFieldCollection lFilters = new DataFieldCollection();
                            // These filters look for the stored row holding exactly these values;
                            // start and end dates match by day inside List.
                            lFilters.Add(LineGroupRateValidityTd._LGRM_ID, pValues[LineGroupRateValidityTd._LGRM_ID].DBToDecimal());
                            lFilters.Add(LineGroupRateValidityTd._LGRV_ID, pValues[LineGroupRateValidityTd._LGRV_ID].DBToDecimal());
                            lFilters.Add(LineGroupRateValidityTd._LGRV_STARTDATE, pValues[LineGroupRateValidityTd._LGRV_STARTDATE].DBToDateTime());
                            lFilters.Add(LineGroupRateValidityTd._LGRV_RATEPERCENT, pValues[LineGroupRateValidityTd._LGRV_RATEPERCENT].DBToDecimal());
                            if (pValues.ContainsKey(LineGroupRateValidityTd._LGRV_ENDDATE))
                                lFilters.Add(LineGroupRateValidityTd._LGRV_ENDDATE, pValues[LineGroupRateValidityTd._LGRV_ENDDATE].DBToDateTime());

                            lResult = List(lTrans, pConn, lFilters);
                            if (lResult.IsValid)
                            {
                                DataTable lTable = ((DataTable)lResult.ReturnObject);
                                // List matches numbers as substrings, so the exact master id, row
                                // id and rate are checked again here, and when the values have no
                                // end date the stored row must have none either. Example: for a
                                // new rate 5, List's LIKE can return a stored rate 15, but this
                                // condition fails, so the row counts as changed.
                                string lCondition = LineGroupRateValidityTd._LGRM_ID.Name + " = " + pValues[LineGroupRateValidityTd._LGRM_ID].DBToDecimal().ToString(CultureInfo.InvariantCulture) +
                                                    " AND " + LineGroupRateValidityTd._LGRV_ID.Name + " = " + pValues[LineGroupRateValidityTd._LGRV_ID].DBToDecimal().ToString(CultureInfo.InvariantCulture) +
                                                    " AND " + LineGroupRateValidityTd._LGRV_RATEPERCENT.Name + " = " + pValues[LineGroupRateValidityTd._LGRV_RATEPERCENT].DBToDecimal().ToString(CultureInfo.InvariantCulture);
                                if (!pValues.ContainsKey(LineGroupRateValidityTd._LGRV_ENDDATE))
                                    lCondition += " AND " + LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL";
                                //Só grava quando houve alteração
                                if (!(lTable.Select(lCondition).Length > 0))
                                {
                                    // The old row is inactivated by master id and row id alone.
                                    DataFieldCollection lValues = new DataFieldCollection();
                                    lValues.Add(LineGroupRateValidityTd._LGRM_ID, pValues[LineGroupRateValidityTd._LGRM_ID]);
                                    lValues.Add(LineGroupRateValidityTd._LGRV_ID, pValues[LineGroupRateValidityTd._LGRV_ID]);

                                    // Order matters: the old row is inactivated before
                                    // ValidateInsert reads the active rows, and the values are
                                    // inserted last. All three steps use lTrans, so when Save owns
                                    // the transaction, a failed validation or insert also rolls
                                    // back the inactivation.
                                    lResult = LineGroupRateValidityDo.Inactive(Instance.CreateDatabase(pConn), lTrans, lValues);
                                    if (lResult.IsValid)
                                        lResult = ValidateInsert(lTrans, pConn, pValues);
                                    if (lResult.IsValid)
                                        lResult = LineGroupRateValidityDo.Insert(Instance.CreateDatabase(pConn), lTrans, pValues);
                                }
                            }
                        }
                        else
                        {
                            // A non-active status only inactivates the stored row; none of the
                            // other values are written.
                            DataFieldCollection lValues = new DataFieldCollection();
                            lValues.Add(LineGroupRateValidityTd._LGRM_ID, pValues[LineGroupRateValidityTd._LGRM_ID]);
                            lValues.Add(LineGroupRateValidityTd._LGRV_ID, pValues[LineGroupRateValidityTd._LGRV_ID]);

                            lResult = LineGroupRateValidityDo.Inactive(Instance.CreateDatabase(pConn), lTrans, lValues);
                        }
                    }
                    else
                    {
                        // New rows are always inserted as active, overriding any status the caller
                        // sent.
                        pValues[LineGroupRateValidityTd._LGRV_STATUS] = RegStatus.Active.ToString();
                        lResult = ValidateInsert(lTrans, pConn, pValues);
                        if (lResult.IsValid)
                            lResult = LineGroupRateValidityDo.Insert(Instance.CreateDatabase(pConn), lTrans, pValues);
                    }
                }
                // Commits or rolls back only when this call opened the transaction; under
                // LineGroupRatesMT.Save the caller decides.
                if (pTrans == null)
                    if (lResult.IsValid) lTrans.Commit();
                    else lTrans.Rollback();
            }
            catch (Exception ex)
            {
                if (pTrans == null) lTrans.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        #endregion
    }
}
