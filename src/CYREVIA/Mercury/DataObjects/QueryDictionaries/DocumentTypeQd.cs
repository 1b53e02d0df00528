/*
 * Holds the SQL that lists active document types as DT_ID and DT_DESC pairs, ordered by DT_ID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class DocumentTypeQd
    {
        #region DocumentTypes

        /// <summary>
        /// Consulta para retorno dos tipos de documento.
        /// </summary>
        public static string qReturnDocumentType
        {
            get
            {
                // Rows whose DT_STATUS is anything other than 'A' are excluded.
                return @"SELECT DT.DT_ID, 
                                DT.DT_DESC 
                           FROM DOCUMENTTYPES DT
                          WHERE DT.DT_STATUS = 'A'
                       ORDER BY DT.DT_ID";
            }
        }

        #endregion DocumentTypes
    }
}
