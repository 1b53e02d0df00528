/*
 * Lists bonus reference type rows as a DataTable from a fixed base query. The rows are narrowed by
 * status only when the filter carries it and are always sorted by description, and failures are
 * returned in OperationException instead of being thrown.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using Td = CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusReferenceTypeTd;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Usage-plan bonus reference types (USAGEPLANBONUSREFERENCETYPE).
    /// </summary>
    [Serializable()]
    public static class UsagePlanBonusReferenceType
    {
        /// <summary>Rows (a DataTable), filtered by status when the values carry UPBRT_STATUS.</summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult mOpResult = new OperationResult();
            try
            {
                string mSql = UsagePlanBonusReferenceTypeQd.qUsagePlanReferenceType;
                SelectCommand mComm;
                if (pFilterValues.ContainsKey(Td._UPBRT_STATUS))
                {
                    // Unlike the master list, the status column is not alias-qualified. The value
                    // is bound as a string under the column name, and both branches place the same
                    // ORDER BY after any filter.
                    mSql += " AND " + Td._UPBRT_STATUS.Name + " = >>" + Td._UPBRT_STATUS.Name;
                    mComm = new SelectCommand(mSql + " ORDER BY " + Td._UPBRT_DESC.Name + " ASC");
                    mComm.Fields.Add(Td._UPBRT_STATUS.Name, pFilterValues[Td._UPBRT_STATUS].ToString());
                }
                else
                    mComm = new SelectCommand(mSql + " ORDER BY " + Td._UPBRT_DESC.Name + " ASC");
                // The database is created inside the try, so a connection failure is also captured
                // in the result.
                mOpResult.ReturnObject = mComm.ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
    }
}
