/*
 * Supplies the SQL text for EXTERNALRECORDCARDMT, where each master row groups detail rows in
 * EXTERNALRECORDCARDDT through ERCM_ID. Two of the queries derive an export file name from the
 * master's date and id, and the grouped query adds per-status counts of the detail rows.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo
{
    /// <summary>
    /// Query Dictionary - ExternalRecordCardMt
    /// 
    /// Mantém centralizado todas as queries da tabela EXTERNALRECORDCARDMT
    /// 
    /// </summary>
    public static class ExternalRecordCardMtQd
    {
        /// <summary>
        /// Seleciona todo o conteúdo da tabela EXTERNALRECORDCARDMT
        /// </summary>
        public static string qExternalRecordCardMtList
        {
            get
            {
                return @" SELECT * FROM ExternalRecordCardMt";
            }
        }

        /// <summary>
        /// Retorna todos os dados de um determinado Id de carta externo
        /// </summary>
        public static string qExternalRecordCardMtById
        {
            // ERCM_FILENAME is the literal prefix, then ERCM_DATE as 12 digits in YYYYMMDDHH24MI
            // form, then ERCM_ID left-padded to 6 digits, then .TXT. An id of 42 contributes
            // 000042, and LPAD cuts an id longer than six digits down to six characters.
            // ERCM_REGQTY counts the master's detail rows, giving 0 when there are none.
            get
            {
                return @" SELECT ERCM.*,
                                   'EXT1001' || TO_CHAR(ERCM.ERCM_DATE, 'YYYYMMDDHH24MI') || LPAD(ERCM.ERCM_ID, 6, '0') || '.TXT' ERCM_FILENAME,
                                   (SELECT COUNT(*) FROM EXTERNALRECORDCARDDT ERCD WHERE ERCM.ERCM_ID = ERCD.ERCM_ID) ERCM_REGQTY
                            FROM EXTERNALRECORDCARDMT ERCM WHERE ERCM_ID = >>ERCM_ID ";
            }
        }

        /// <summary>
        /// Selecionar informações de um catão especifico
        /// </summary>
        public static string qExternalRecordCardMtByCard
        {
            get
            {
                // Uses positional {0}, {1} and {2} placeholders for ISS_ID, CD_ID and CRD_SNR in
                // that order, instead of the >> markers of the other queries, so it has to be
                // filled by composite formatting before use.
                return @" SELECT * FROM EXTERNALRECORDCARDMT WHERE ISS_ID = {0} AND CD_ID = {1} AND CRD_SNR = {2} ";
            }
        }

        /// <summary>
        /// Consulta dos carões externos agrupados pelo ERCM_ID
        /// </summary>
        public static string qExternalRecordCardMtGroupByErcmId
        {
            // Because of the inner join, counts only detail rows whose card exists in CARDSTOCK,
            // and leaves out any master without such rows. QTD_NRO_INTERNO counts status 'T' rows
            // whose stock CRD_INTSNR is NULL or 0. QTD_PRONTO counts status 'A' rows with a
            // non-zero CRD_INTSNR, so an 'A' row without an internal number falls into neither
            // count.
            get
            {
                return @"
                         SELECT ERCM.ERCM_ID,
                                'EXT1001' ||
                                TO_CHAR(ERCM.ERCM_DATE, 'YYYYMMDDHH24MI') ||
                                LPAD(ERCM.ERCM_ID, 6, '0') || '.TXT' ERCM_FILENAME,
                                ERCM.ERCM_DATE,
                                QTD_TOTAL,
                                QTD_NRO_INTERNO,
                                QTD_PRONTO,
                                QTD_REJEITADO_TRATADO,
                                QTD_REJEITADO,
                                QTD_CANCELADO
                           FROM EXTERNALRECORDCARDMT ERCM
                          INNER JOIN (SELECT ERCD.ERCM_ID,
                                             COUNT(1) QTD_TOTAL,
                                             SUM(CASE ERCD.ERCD_STATUS WHEN 'T' THEN CASE nvl(CS.CRD_INTSNR,0) WHEN 0 THEN 1 ELSE 0 END ELSE 0 END) QTD_NRO_INTERNO,
                                             SUM(CASE ERCD.ERCD_STATUS WHEN 'A' THEN CASE nvl(CS.CRD_INTSNR,0) WHEN 0 THEN 0 ELSE 1 END ELSE 0 END) QTD_PRONTO,
                                             SUM(CASE ERCD.ERCD_STATUS WHEN 'R' THEN 1 ELSE 0 END) QTD_REJEITADO_TRATADO,
                                             SUM(CASE ERCD.ERCD_STATUS WHEN 'E' THEN 1 ELSE 0 END) QTD_REJEITADO,
                                             SUM(CASE ERCD.ERCD_STATUS WHEN 'I' THEN 1 ELSE 0 END) QTD_CANCELADO
                                        FROM EXTERNALRECORDCARDDT ERCD
                                       INNER JOIN CARDSTOCK CS ON ERCD.ISS_ID = CS.ISS_ID
                                                              AND ERCD.CD_ID = CS.CD_ID
                                                              AND ERCD.CRD_SNR = CS.CRD_SNR
                                       GROUP BY ERCD.ERCM_ID) ERCD ON ERCD.ERCM_ID = ERCM.ERCM_ID ";
            }
        }
    }
}
