using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Schedule types (SCHEDULETYPE) for the execution-type combos.
    /// </summary>
    public static class ScheduleType
    {
        #region Methods

        /// <summary>
        /// SCHT_ID, SCHT_DESC of every schedule type; ReturnObject is a DataTable.
        /// </summary>
        public static OperationResult ListCombo(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(ScheduleTypeQd.qListCombo);
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        #endregion
    }
}
