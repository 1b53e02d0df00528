/*
 * Reads user records through UserDo as a filtered list, a page of that list, or a single row by
 * user id; no write method is defined here.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class User
    {
        /// <summary>
        /// Checks only that values convert. The two IsValid blocks are empty, so no field is
        /// required or range-checked.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {

            // Verifica a conversão dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
            }

            if (pResult.IsValid)
            {
            }
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return UserDo.List(pConnInfo, pFilterValues);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return UserDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Builds a filter that holds only _USR_ID and reuses the unpaged List, keeping the first
        /// row of the returned table.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pUsrId)
        {
            OperationResult vResult = new OperationResult();
            DataRow vDrResult = null;

            try
            {
                DataFieldCollection vDiList = new DataFieldCollection();
                vDiList.Add(TableDefinitions.UserTd._USR_ID, pUsrId);

                vResult = UserDo.List(pConnInfo, vDiList);
                if (vResult.IsValid)
                {
                    DataTable vDtResult = (DataTable)vResult.ReturnObject;
                    if (vDtResult.Rows.Count > 0) vDrResult = vDtResult.Rows[0];
                }
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            // Set unconditionally, so ReturnObject is a DataRow or null, never the DataTable from
            // List. Null covers both a missing user and a failed list or cast.
            vResult.ReturnObject = vDrResult;
            return vResult;
        }
    }

}
