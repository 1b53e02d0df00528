using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Period-use types (PUT_ID, PUT_DESC) for the restriction-group forms.
    /// </summary>
    public static class PeriodUseTypes
    {
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            return PeriodUseTypesDo.List(pConnInfo);
        }
    }
}
