/*
 * Saves a line-group rate master together with its validity rows and detail rows, and lists
 * masters through the qList query. Save writes the master first, taking a new id from a database
 * sequence when none is given. It then copies that id into each validity collection for
 * LineGroupRateValidity.Save and each detail collection for LineGroupRatesDT.Save, stopping at the
 * first failure. All writes share one transaction, so when Save opens it, a failure anywhere also
 * rolls back the master. The List overloads filter like LineGroupRateValidity.List but read
 * directly from a database without a transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [Serializable]
    public static class LineGroupRatesMT
    {
        #region Validate
        /// <summary>
        /// Runs the conversion check and, only when it passes, requires every field in pPkFields;
        /// errors gather in pResult instead of a returned result.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (var lPk in pPkFields)
                {
                    GenericDataObject.ValidateRequired(lPk, pValues, pResult);
                }
            }
        }
        #endregion
        #region List

        /// <summary>
        /// Builds the WHERE clause from pFilters with the same rules as LineGroupRateValidity.List:
        /// strings by equality, dates by day, other types as upper-cased substrings. With no
        /// filters it returns every row.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand lDo;
            var lFields = new FieldList();
            string lWhereClause;
            OperationResult lResult = new OperationResult();
            try
            {
                lWhereClause = QueryDictionaries.LineGroupRatesMTQd.qList + " WHERE 1 = 1 ";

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
                // No transaction is used; the read goes straight to a database created from
                // pConnInfo.
                lResult.ReturnObject = lDo.ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Paged form of List; pPage and pRowCount go unchanged to ReturnData.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            SelectCommand lDo;
            var lFields = new FieldList();
            string lWhereClause;
            OperationResult lResult = new OperationResult();
            try
            {
                lWhereClause = QueryDictionaries.LineGroupRatesMTQd.qList + " WHERE 1 = 1 ";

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
                lResult.ReturnObject = lDo.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
        #endregion
        #region Save
        /// <summary>
        /// Passing null lets Save open and finish its own transaction.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConn, DataFieldCollection pValues, List<DataFieldCollection> pValuesDT, List<DataFieldCollection> pValidity)
        {
            return Save(null, pConn, pValues, pValuesDT, pValidity);
        }

        /// <summary>
        /// Writes the master first, then the validity rows, then the detail rows, and each step
        /// runs only when the one before left lResult valid. Collections in pValidity and pValuesDT
        /// are changed in place when they receive the master id. A null list throws once its loop
        /// is reached, which ends in the catch with a rollback if Save owns the transaction.
        /// </summary>
        public static OperationResult Save(Transaction pTrans, ConnectionInfo pConn, DataFieldCollection pValues, List<DataFieldCollection> pValuesDT, List<DataFieldCollection> pValidity)
        {
            var lResult = new OperationResult();
            var lTrans = (pTrans == null) ? new Transaction(Instance.CreateDatabase(pConn)) : pTrans;
            try
            {
                #region Master

                //Se não veio o Status Seta o ativo
                if (!pValues.ContainsKey(LineGroupRatesMTTd._LGRM_STATUS))
                    pValues.Add(LineGroupRatesMTTd._LGRM_STATUS, RegStatus.Active.ToString());

                // A given master id means the master already exists: active status updates it with
                // all values, while any other status only inactivates it by id.
                if (pValues.ContainsKey(LineGroupRatesMTTd._LGRM_ID))
                {
                    if (pValues[LineGroupRatesMTTd._LGRM_STATUS].ToString() == RegStatus.Active.ToString())
                    {
                        lResult = LineGroupRatesMTDo.Update(Instance.CreateDatabase(pConn), lTrans, pValues);
                    }
                    else
                    {
                        DataFieldCollection lValues = new DataFieldCollection();
                        lValues.Add(LineGroupRatesMTTd._LGRM_ID, pValues[LineGroupRatesMTTd._LGRM_ID]);

                        lResult = LineGroupRatesMTDo.Inactive(Instance.CreateDatabase(pConn), lTrans, lValues);
                    }
                }
                else
                {
                    // The new id is added to pValues, so the caller's collection holds it after
                    // the call and the loops below can copy it into the child rows.
                    decimal lNextValue = DataBaseSequence.GetNextValue(pConn, LineGroupRatesMTTd.SequenceName);
                    pValues.Add(LineGroupRatesMTTd._LGRM_ID, lNextValue);
                    lResult = LineGroupRatesMTDo.Insert(Instance.CreateDatabase(pConn), lTrans, pValues);
                }
                #endregion

                #region Validity

                if (lResult.IsValid)
                {
                    // Each validity row is saved through the shared lTrans, so
                    // LineGroupRateValidity.Save neither commits nor rolls back; the first invalid
                    // result ends the loop and becomes Save's result.
                    foreach (var lValueValidity in pValidity)
                    {
                        var lValues = lValueValidity;
                        // The master id is added only when missing, so a row that already names a
                        // master keeps that value.
                        if (!lValues.ContainsKey(LineGroupRateValidityTd._LGRM_ID))
                            lValues.Add(LineGroupRateValidityTd._LGRM_ID, pValues[LineGroupRatesMTTd._LGRM_ID]);

                        lResult = LineGroupRateValidity.Save(lTrans, pConn, lValues);
                        if (!lResult.IsValid)
                        {
                            break;
                        }
                    }
                }
                #endregion

                #region LineGroupRatesDT  
                if (lResult.IsValid)
                {
                    // Detail rows follow the same pattern and run only when every validity row
                    // succeeded; with both lists empty, the master's result stands.
                    foreach (var lValueLinRatesDt in pValuesDT)
                    {
                        var lValues = lValueLinRatesDt;
                        if (!lValues.ContainsKey(LineGroupRatesDTTd._LGRM_ID))
                            lValues.Add(LineGroupRatesDTTd._LGRM_ID, pValues[LineGroupRatesMTTd._LGRM_ID]);

                        lResult = LineGroupRatesDT.Save(lTrans, pConn, lValues);
                        if (!lResult.IsValid)
                        {
                            break;
                        }
                    }
                }
                #endregion
                // Only a transaction opened here is committed or rolled back.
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

        #region InactiveRelations

        /// <summary>
        /// Passes pValues unchanged to EodProfilesXApplicationsDo.InactiveAppsXProfiles, inside the
        /// caller's transaction or, when pTrans is null, inside one opened and then committed or
        /// rolled back here.
        /// </summary>
        public static OperationResult InactiveApplicationsProfiles(Transaction pTrans, ConnectionInfo pConn, DataFieldCollection pValues)
        {
            var lResult = new OperationResult();
            var lTrans = (pTrans == null) ? new Transaction(Instance.CreateDatabase(pConn)) : pTrans;
            try
            {
                lResult = EodProfilesXApplicationsDo.InactiveAppsXProfiles(Instance.CreateDatabase(pConn), lTrans, pValues);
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
