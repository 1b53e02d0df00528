/*
 * Lists and inserts rows that link profile-application pairs to value actions. List builds a
 * filtered, ordered SELECT on a query-dictionary base query. The Save overloads funnel into the
 * four-argument one, which fills in a missing transaction or database. A new row takes its id from
 * the table's sequence. A transaction created inside Save is committed or rolled back there, and
 * errors are returned in the OperationResult.
 */
#region Using Derective

using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion Using Derective
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
public static class EodProfilesXAppsXValAct
{
        #region Public Methods
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            SelectCommand lCmd;
            FieldList lFl = new FieldList();
            String lSQL;
            OperationResult lResult = new OperationResult();

            try
            {

                // WHERE 1 = 1 lets each filter be appended with AND, and an empty filter set
                // returns every row.
                lSQL = QueryDictionaries.WebAdminExternalInterfaces.EodProfilesXAppsXValActQd.qProfileXAppsxValAction + " WHERE 1 = 1 ";

                foreach (var df in pFilters.Keys)
                {
                    if (df.DBType == DataFieldType.Number)
                    {
                        lSQL += " AND " + df.Name + " = " + ">>" + df.Name;
                        lFl.Add(df.Name, pFilters[df]);
                    }
                    else if (df.DBType == DataFieldType.Date)
                    {
                        lSQL += " AND trunc(" + df.Name + ") = " + " Trunc( >>" + df.Name + " ) ";
                        lFl.Add(df.Name, pFilters[df]);
                    }
                    else
                    {
                        // Both the column and the bound value are upper-cased, so text matching
                        // ignores case: "abc" matches "xAbCy".
                        lSQL += " AND UPPER(" + df.Name + ") LIKE '%' || >>" + df.Name + " || '%'";
                        lFl.Add(df.Name, pFilters[df].DBToString().ToUpper());
                    }
                }

                // The ORDER BY must come after the loop so it follows every appended WHERE
                // condition.
                lSQL += " ORDER BY EPRFAPP.EPRF_ID, EPRFAPP.ISS_ID, EPRFAPP.APP_ID, VA.VA_DESC ";

                lCmd = new Framework.DataBase.SelectCommand(lSQL);
                lCmd.Fields.AddRange(lFl);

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
            // A null transaction here means Save owns and finishes its own.
            return Save(null, pConn, pValues);
        }

        public static OperationResult Save(
            Transaction pTrans,
            ConnectionInfo pConn,
            DataFieldCollection pValues
        )
        {
            // A null database makes the four-argument Save create one from pConn.
            return Save(pTrans, null, pConn, pValues);
        }

        public static OperationResult Save(
            Transaction pTrans,
            DataBase pDataBase,
            ConnectionInfo pConn,
            DataFieldCollection pValues
        )
        {
            OperationResult lResult = new OperationResult();
            Transaction lTrans;
            DataBase lDataBase;

            // lDataBase backs both a new transaction and the insert, so a caller can pass the
            // database its own transaction runs on.
            if (pDataBase == null) lDataBase = pConn.CreateDatabase();
            else lDataBase = pDataBase;

            if (pTrans == null) lTrans = new Transaction(lDataBase);
            else lTrans = pTrans;

            try
            {

                if (pValues.ContainsKey(EodProfilesXAppsXValActTd._EPRFAPPVA_ID))
                {
                }
                else
                {
                    // The sequence value is written into pValues, so the caller can read the new
                    // id afterward.
                    Decimal newier = DataBaseSequence.GetNextValue(pConn, EodProfilesXAppsXValActTd.SequenceName);
                    pValues.Add(EodProfilesXAppsXValActTd._EPRFAPPVA_ID, newier);
                    lResult = EodProfilesXAppsXValActDo.Insert(lDataBase, lTrans, pValues);

                }

                // Commit or roll back only a transaction this method created, choosing by the
                // result's validity.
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
} // end class EodProfilesXAppsXValAct

} // end namespace
