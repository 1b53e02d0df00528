/*
 * Supplies two read-only SQL texts over the device types table, both limited to rows whose
 * DVT_STATUS is 'A'. One returns every registered column; the other returns only id and
 * description, sorted by description, to fill a drop-down.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class DeviceTypesQd
    {
        /// <summary>
        /// Listado de todos los tipos de device 
        /// </summary>
        public static string qListActives
        {
            get
            {
                return @"
                        select 
                              DVT_ID,
                              DVT_DESC,
                              DVT_STATUS,
                              DVT_REGDATE,
                              DVT_REGUSER
                        from  devicetypes 
                       where DVT_STATUS = 'A'
                        ";
            }
        }
        /// <summary>
        /// Listado para llenar una lista desplegable de los tipos de device
        /// </summary>
        public static string qLoadCombo
        {
            get 
            { 
                // The text ends with ORDER BY, so anything appended after it would follow the sort
                // clause; extra filters cannot simply be added as AND conditions here.
                return @"SELECT 
                             DVT_ID, DVT_DESC
                         FROM 
                             DEVICETYPES
                         WHERE
                             DVT_STATUS = 'A'
                         ORDER BY
                             DVT_DESC ASC
						"; 
            }
        }
    }
}
