/*
 * Returns the credit-type combo list from one stored query, with any error carried in the
 * OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Clearing credit types.
    /// </summary>
    [Serializable()]
    public static class ClrCreditTypes
    {
        /// <summary>Active global credit types (CLRCT_ID, CLRCT_DESC) for a combo.</summary>
        public static OperationResult LoadCombo(ConnectionInfo pConnInfo)
        {
            OperationResult mOpResult = new OperationResult();
            try
            {
                // The query takes no parameters, and the database is created on each call from the
                // connection info.
                mOpResult.ReturnObject = new SelectCommand(ClrCreditTypesQd.qLoadCombo).ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                // Failures are wrapped, not rethrown, so callers check OperationException.
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
    }
}
