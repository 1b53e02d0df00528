using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosFunctionsDo: the functions a POS offers.
    /// </summary>
    public static class PosFunctions
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            return PosFunctionsDo.List(pConnInfo, pFilters);
        }
    }
}
