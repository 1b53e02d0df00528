using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the POS locations.
    /// </summary>
    public static class PosLocations
    {
        /// <summary>
        /// The active locations (PL_STATUS 'A'), by short description.
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(PosLocationsTd._PL_STATUS, "A");
            return TableQuery.List(pConnInfo, "SELECT * FROM " + PosLocationsTd.TableName + " PL WHERE 1 = 1", "PL", vFilter, 0, 0);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code, status and type; the descriptions match anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, QueryDictionaries.PosLocationsQd.qPosLocations, "PL", pFilterValues, pPage, pRowCount, PosLocationsTd._PL_SHORTDESC, PosLocationsTd._PL_LONGDESC);
        }

        /// <summary>
        /// Inserts the location, then its product links with the new PL_CODE (the first child result returns it).
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pProducts)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vLocation = PosLocationsDo.Insert(pValues, t, pConnInfo);
                if (vLocation.IsValid)
                    InsertProducts(t, vLocation, vLocation.ReturnObject, pProducts);
                return vLocation;
            }, "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Updates the location (PL_CODE in pValues) and replaces its product links.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pProducts)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vLocation = PosLocationsDo.Update(t, pValues);
                if (vLocation.IsValid)
                    vLocation.ChildOperationResults.Add(PosLocationsXPosProductsDo.Delete(t, pValues));
                if (vLocation.IsValid)
                    InsertProducts(t, vLocation, pValues[PosLocationsTd._PL_CODE], pProducts);
                return vLocation;
            }, "UPDATE_SUCCESSFULLY");
        }

        /// <summary>
        /// Deletes the location (PL_CODE in pValues) with its product links.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = PosLocationsXPosProductsDo.Delete(t, pValues);
                if (vResult.IsValid)
                    vResult.ChildOperationResults.Add(PosLocationsDo.Delete(t, pValues));
                return vResult;
            }, "DELETE_SUCCESSFULLY");
        }

        private static void InsertProducts(Transaction pTransaction, OperationResult pResult, object pCode, List<DataFieldCollection> pProducts)
        {
            foreach (DataFieldCollection vProduct in pProducts)
            {
                vProduct[PosLocationsXPosProductsTd._PL_CODE] = pCode;
                pResult.ChildOperationResults.Add(PosLocationsXPosProductsDo.Insert(pTransaction, vProduct));
            }
        }
    }
}
