using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Week days (WEEKDAYS) a schedule can run on.
    /// </summary>
    public static class WeekDays
    {
        #region Methods

        /// <summary>
        /// Active week days in WKD_ID order; ReturnObject is a DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(WeekDaysQd.qList);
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
