/*
 * Lists bonus reference value type rows as a DataTable. A status condition is added only when the
 * filter carries UPBRVT_STATUS, rows are sorted by description, and errors come back in
 * OperationException.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using Td = CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusReferenceValueTypeTd;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Usage-plan bonus reference value types (USAGEPLANBONUSREFVALUETYPE).
    /// </summary>
    [Serializable()]
    public static class UsagePlanBonusReferenceValueType
    {
        /// <summary>Rows (a DataTable), filtered by status when the values carry UPBRVT_STATUS.</summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult mOpResult = new OperationResult();
            try
            {
                string mSql = UsagePlanBonusReferenceValueTypeQd.qUsagePlanReferenceValueType;
                SelectCommand mComm;
                if (pFilterValues.ContainsKey(Td._UPBRVT_STATUS))
                {
                    // The status clause must come before ORDER BY, so it is appended to the base
                    // text first and the ordering is added when the command is built. The value is
                    // bound as a string.
                    mSql += " AND " + Td._UPBRVT_STATUS.Name + " = >>" + Td._UPBRVT_STATUS.Name;
                    mComm = new SelectCommand(mSql + " ORDER BY " + Td._UPBRVT_DESC.Name + " ASC");
                    mComm.Fields.Add(Td._UPBRVT_STATUS.Name, pFilterValues[Td._UPBRVT_STATUS].ToString());
                }
                else
                    mComm = new SelectCommand(mSql + " ORDER BY " + Td._UPBRVT_DESC.Name + " ASC");
                // No transaction is used for this single read, and any exception from creating the
                // database or reading leaves ReturnObject unset.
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
