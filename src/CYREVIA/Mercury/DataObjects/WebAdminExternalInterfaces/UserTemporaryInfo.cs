/*
 * Lists temporary user info page by page, passing the filter, page and row count unchanged to
 * UserTemporaryInfoDo.List and returning its result as is.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Paged listing only; no save path exists in this class.
    /// </summary>
    [Serializable]
    public static class UserTemporaryInfo
    {

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return UserTemporaryInfoDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

    }
}
