namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Document protocol type queries.
    /// </summary>
    public static class DocumentProtocolTypeQd
    {
        #region DocumentProtocolType
        
        /// <summary>
        /// Consulta para retorno do protocolo de documento.
        /// Essa consulta retorna 1 caso exista um protocolo de documento configurado na base de dados.
        /// </summary>
        public static string qGetDocumentProtocolTypeActive
        {
            get
            {
                // Returns one row holding 1 if DOCUMENTPROTOCOLTYPE has any row, whatever its
                // status, and no row at all when the table is empty.
                return @"SELECT 1 
                           FROM DUAL 
                          WHERE EXISTS (SELECT 1 
                                          FROM DOCUMENTPROTOCOLTYPE)";
            }
        }

        /// <summary>
        /// Consulta para retorno da combo de tipo de protocolo de cadastro.
        /// Essa consulta retorna todos os tipos de protocolo disponíveis no processo de cadastro.
        /// </summary>
        public static string qDocumentProtocolTypeCombo
        {
            get
            {
                // A type is listed once for each match across the two joins, so a type with
                // several active protocols for the card can repeat.
                return @"SELECT DOCPT.DOCPT_ID,
                                DOCPT.DOCPT_DESC
                           FROM DOCUMENTPROTOCOLTYPE DOCPT
                          INNER JOIN DOCUMENTPROTOCOL DOCP
                             ON DOCP.DOCPT_ID = DOCPT.DOCPT_ID
                          INNER JOIN DOCUMENTPROTOCOLTYPESTATUS DOCPTS
                             ON DOCPTS.DOCPT_ID = DOCPT.DOCPT_ID
                          WHERE DOCP.DOCP_STATUS = 'A'
                            AND DOCPT.DOCPT_STATUS = 'A'
                            AND DOCPTS.DOCPTS_STATUS = 'A'
                            AND DOCPTS.DOCPTS_CARDSTATUS = >>CRDUSR_STATUS
                            AND DOCP.CD_ID = >>CD_ID";
            }
        }

        #endregion
    }
}
