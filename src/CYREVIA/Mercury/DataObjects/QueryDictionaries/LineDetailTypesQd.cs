/*
 * Holds one query listing line detail type codes with their descriptions. WHERE 1 = 1 matches all
 * rows and lets AND filters be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineDetailTypesQd
    {
        /// <summary>
        /// Listar todos os tipo de serviço
        /// </summary>
        public static string qLineDetailTypes
        {
            get
            {
                return @"SELECT LDT_CODE,
                                LDT_DESC
                           FROM LINEDETAILTYPES
                          WHERE 1 = 1";
            }
        }

    }
}
