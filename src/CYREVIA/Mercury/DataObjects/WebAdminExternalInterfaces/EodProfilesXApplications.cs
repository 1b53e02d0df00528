/*
 * Reads and writes profile-to-application link rows through static methods that return an
 * OperationResult rather than throwing; any caught exception is stored in its OperationException.
 * List builds a filtered SELECT on a query-dictionary base query. Save updates when the id field
 * is present and inserts otherwise. Save and InactiveApplicationsProfiles open their own
 * Transaction when none is passed and then commit or roll it back themselves. When the caller
 * passes a transaction, they leave finishing it to the caller.
 */
#region Using Derective

using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Collections.Generic;

#endregion Using Derective
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
public static class EodProfilesXApplications
{
        #region Private Methods

        /// <summary>
        /// Validates values for an update: conversion checks run first, and each key field's
        /// required check runs only when conversion left the result valid.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult,
            List<DataField> pPkFields
        )
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (DataField df in pPkFields)
                {
                    GenericDataObject.ValidateRequired(df, pValues, pResult);
                }
            }   // end-if (pResult.IsValid ...
    }

        #endregion // end Private Methods

        #region Public Methods
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand lCmd;
            FieldList lFl = new FieldList();
            String lSQL;
            OperationResult lResult = new OperationResult();

            try
            {

                // The always-true WHERE 1 = 1 lets every filter be appended with a leading AND;
                // with no filters the base query runs unfiltered.
                lSQL = QueryDictionaries.WebAdminExternalInterfaces.EodProfilesXApplicationsQd.qProfilesXApplications + " WHERE 1 = 1 ";

                foreach (var df in pFilters.Keys)
                {
                    if (df.DBType == DataFieldType.Number)
                    {
                        // Numeric filters compare for equality. The >> placeholder carries the
                        // field name, matching the FieldList entry added next, so values are bound
                        // while only column names enter the SQL text.
                        lSQL += " AND " + df.Name + " = " + ">>" + df.Name;
                        lFl.Add(df.Name, pFilters[df]);
                    }
                    else if (df.DBType == DataFieldType.Date)
                    {
                        // Dates are truncated on both sides, so a filter matches any time of day
                        // on the same date.
                        lSQL += " AND trunc(" + df.Name + ") = " + " Trunc( >>" + df.Name + " ) ";
                        lFl.Add(df.Name, pFilters[df]);
                    }
                    else
                    {
                        // Other types match as a substring: a value "abc" is upper-cased to "ABC"
                        // and compared as '%' || 'ABC' || '%'.
                        lSQL += " AND " + df.Name + " LIKE '%' || >>" + df.Name + " || '%'";
                        lFl.Add(df.Name, pFilters[df].DBToString().ToUpper());
                    }
                }

                lCmd = new Framework.DataBase.SelectCommand(lSQL);
                lCmd.Fields.AddRange(lFl);

                // ReturnObject is set only on success; after an exception it keeps its default and
                // OperationException is set instead.
                lResult.ReturnObject = lCmd.ReturnData(pConnInfo.CreateDatabase());

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        public static OperationResult Save(
            ConnectionInfo pConn,
            DataFieldCollection pValues
        )
        {
            // Passing a null transaction makes the three-argument Save create, commit and roll
            // back its own.
            return Save(null, pConn, pValues);
        }

        public static OperationResult Save(
            Transaction pTrans,
            ConnectionInfo pConn,
            DataFieldCollection pValues
        )
        {
            OperationResult lResult = new OperationResult();
            Transaction lTrans;

            if (pTrans == null) lTrans = new Transaction(pConn.CreateDatabase());
            else lTrans = pTrans;

            try
            {

                // An id already in the values selects update. Otherwise a new id is drawn from the
                // table's sequence and added to pValues, so the caller's collection holds it after
                // the insert.
                if (pValues.ContainsKey(EodProfilesXApplicationsTd._EPRFAPP_ID))
                {
                       lResult = EodProfilesXApplicationsDo.Update(pConn.CreateDatabase(), lTrans, pValues);
                }
                else
                {
                    Decimal newier = DataBaseSequence.GetNextValue(pConn, EodProfilesXApplicationsTd.SequenceName);
                    pValues.Add(EodProfilesXApplicationsTd._EPRFAPP_ID, newier);
                    lResult = EodProfilesXApplicationsDo.Insert(pConn.CreateDatabase(), lTrans, pValues);

                }

                // Only a transaction created here is finished here: committed when the result is
                // valid, rolled back otherwise.
                if (pTrans == null)
                    if (lResult.IsValid) lTrans.Commit();
                    else lTrans.Rollback();
            }
            catch (Exception ex)
            {
                // On exception only a locally created transaction is rolled back; a caller's
                // transaction is left for the caller.
                if (pTrans == null) lTrans.Rollback();
                lResult.OperationException = new SerializableException(ex);
            }


            return lResult;
        }

        public static OperationResult InactiveApplicationsProfiles(
            Transaction pTrans,
            ConnectionInfo pConn,
            DataFieldCollection pValues
        )
        {
            OperationResult lResult = new OperationResult();
            Transaction lTrans;

            if (pTrans == null) lTrans = new Transaction(pConn.CreateDatabase());
            else lTrans = pTrans;

            try
            {
                // Follows the same transaction ownership as Save, delegating the change itself to
                // InactiveAppsXProfiles.
                lResult = EodProfilesXApplicationsDo.InactiveAppsXProfiles(pConn.CreateDatabase(), lTrans, pValues);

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


        #endregion // end Public Methods
} // end class EodProfilesXApplications

} // end namespace
