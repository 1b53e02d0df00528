using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the parameters of an SCM device.
    /// </summary>
    public static class ScmDeviceParameters
    {
        private static readonly string qList = "SELECT * FROM " + ScmDeviceParametersTd.TableName + " SDP WHERE 1 = 1";

        /// <summary>
        /// The parameters of the device in the filter (SD_ID), one page at a time.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "SDP", pFilterValues, pPage, pRowCount);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => ScmDeviceParametersDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => ScmDeviceParametersDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }
    }
}
