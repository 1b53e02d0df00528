namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// SQL text for SAM types.
    /// </summary>
    public class SamTypesQd
    {
        /// <summary>
        /// Devuelve todos los tipos de SAM activos
        /// Esto nos servirá para utilizarlo por ejemplo en un combo de tipo SAM
        /// </summary>
        public static string qListActiveByIssuer
        {
            get
            {
                return @"
                        SELECT * 
                        FROM SAMTYPES SST
                        WHERE SST.STP_ID IN  
                        (
                            SELECT DISTINCT(ST.STP_ID) 
                            FROM SAM S
                            JOIN SAMTYPES ST ON ST.STP_ID = S.STP_ID
                            JOIN ISSUERS I ON I.ISS_ID = S.ISS_ID
                            WHERE ST.STP_STATUS = 'A'
                        ";
            }
        }
    }
}
