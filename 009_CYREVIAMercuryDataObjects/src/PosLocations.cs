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
    }
}
