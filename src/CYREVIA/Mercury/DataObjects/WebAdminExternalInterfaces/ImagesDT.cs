using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ImagesDTDo: the files (detail rows) of an image.
    /// </summary>
    public static class ImagesDT
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ImagesDTDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Updates the file when IMGDT_ID is given (greater than 0), inserts it otherwise.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            if (pValues.ContainsKey(ImagesDTTd._IMGDT_ID) && pValues[ImagesDTTd._IMGDT_ID].DBToDecimal() > 0)
                return TableQuery.Execute(pConnInfo, t => ImagesDTDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
            return TableQuery.Execute(pConnInfo, t => ImagesDTDo.Insert(pValues, t), "INSERT_SUCCESSFULLY");
        }
    }
}
