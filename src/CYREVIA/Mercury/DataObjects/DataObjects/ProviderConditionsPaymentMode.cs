using System;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Payment modes (types of collection) of the provider conditions.
    /// </summary>
    [Serializable]
    public static class ProviderConditionsPaymentMode
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ProviderConditionsPaymentModeDo.List(pConnInfo, pFilterValues);
        }
    }
}
