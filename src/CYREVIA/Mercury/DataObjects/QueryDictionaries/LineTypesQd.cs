/*
 * Holds one query listing line type codes and descriptions. WHERE 1 = 1 matches every row until
 * AND conditions are appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineTypesQd
    {
        /// <summary>
        /// Listar todos os tipo de serviço
        /// </summary>
        public static string qLineTypes
        {
            get
            {
                return @"SELECT LT_CODE,
                                LT_DESC
                           FROM LINETYPES
                          WHERE 1 = 1";
            }
        }
    }
}
