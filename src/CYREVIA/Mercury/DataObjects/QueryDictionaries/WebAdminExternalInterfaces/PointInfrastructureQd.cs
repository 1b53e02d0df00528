/*
 * Lists point infrastructure entries with their sequence and device mode. The inner join drops
 * entries whose DVM_ID has no device mode row, and WHERE 1 = 1 accepts appended filters.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class PointInfrastructureQd
    {
        public static string qPointInfrastructureList
        {
            get
            {
                return @"
                        SELECT
                            PTI.PTI_ID, PTI.PTI_SEQUENCE, DVM.DVM_DESC, DVM.DVM_ID
                        FROM
                            POINTINFRASTRUCTURE PTI INNER JOIN DEVICEMODE DVM ON DVM.DVM_ID = PTI.DVM_ID
                        WHERE
                            1 = 1
						";
            }
        }
    }
}
