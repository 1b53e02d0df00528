/*
 * Lists, adds and removes the links between POS locations and POS products. The list query joins
 * each link row to its location and to its product to bring in both short descriptions, and
 * TableQuery.List applies the caller's filters to it under the alias PLP. Insert and Delete each
 * run one PosLocationsXProductsDo call through TableQuery.Execute, which passes in the transaction
 * t and takes the message key reported on success.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosLocationsXProductsDo: the locations where a POS product is sold.
    /// </summary>
    public static class PosLocationsXProducts
    {
        /// <summary>
        /// Both joins are inner joins, so a link whose location or product has no matching row is
        /// left out of the list; WHERE 1 = 1 excludes no row.
        /// </summary>
        private static readonly string qList =
            "SELECT PLP.*, PL." + PosLocationsTd._PL_SHORTDESC.Name + ", PP." + PosProductsTd._PP_SHORTDESC.Name +
            " FROM " + PosLocationsXProductsTd.TableName + " PLP" +
            " JOIN " + PosLocationsTd.TableName + " PL ON PL." + PosLocationsTd._PL_CODE.Name + " = PLP." + PosLocationsXProductsTd._PL_CODE.Name +
            " JOIN " + PosProductsTd.TableName + " PP ON PP." + PosProductsTd._PP_CODE.Name + " = PLP." + PosLocationsXProductsTd._PP_CODE.Name +
            " WHERE 1 = 1";

        /// <summary>
        /// Links filtered by product and/or location, with the location's and product's short descriptions.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            // Filters and paging go to TableQuery.List as given, with no extra description fields
            // to match.
            return TableQuery.List(pConnInfo, qList, "PLP", pFilterValues, pPage, pRowCount);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // pValues goes to PosLocationsXProductsDo.Insert as it is, so it must already carry
            // the location and product codes.
            return TableQuery.Execute(pConnInfo, t => PosLocationsXProductsDo.Insert(t, pValues), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosLocationsXProductsDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
