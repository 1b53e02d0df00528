using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - ExternalRecordCardDt
    /// 
    /// Mantém centralizado todas as queries da tabela ExternalRecordCardDt
    /// 
    /// </summary>
    public static class ExternalRecordCardDtQd
    {
        /// <summary>
        /// Seleciona todo o conteúdo da tabela EXTERNALRECORDCARDDT
        /// </summary>
        public static string qExternalRecordCardDtList
        {
            get
            {
                return @" SELECT * FROM ExternalRecordCardDt ";
            }
        }

        /// <summary>
        /// Procura um registro na tabela EXTERNALRECORDCARDDT
        /// </summary>
        public static string qExternalRecordCardDtCheckExists
        {
            get
            {

                // Matches on the full card key ISS_ID, CD_ID, CRD_SNR. All three placeholders must
                // be supplied, and nothing here limits the result to one row.
                return @"
                        SELECT ERCD.*
                          FROM EXTERNALRECORDCARDDT ERCD
                         WHERE ERCD.ISS_ID = >>ISS_ID
                           AND ERCD.CD_ID = >>CD_ID
                           AND ERCD.CRD_SNR = >>CRD_SNR
						";
            }
        }

        /// <summary>
        /// Retorna todos os dados de um determinado Id de carta externo
        /// </summary>
        public static string qExternalRecordCardDtById
        {
            get
            {
                return @" SELECT ERCD.* FROM EXTERNALRECORDCARDDT ERCD WHERE ERCD_ID = >>ERCD_ID ";
            }
        }

        /// <summary>
        /// Retorna todos os dados de um determinado ERCM_ID e adiciona CARD a coluna com o seguinte formato ISS_ID.CD_ID.CRD_SNR
        /// </summary>
        public static string qExternalRecordCardDtByErcmId
        {
            get
            {
                // CARD pads each part with zeros, so ISS_ID 3, CD_ID 7 and CRD_SNR 1234 give
                // 03.07.00001234. LPAD also cuts longer values to the width, so a nine-digit
                // CRD_SNR loses its last digit.
                return @" SELECT ERCD.*, 
                            LPAD(ERCD.ISS_ID,2,'0')||'.'||LPAD(ERCD.CD_ID,2,'0')||'.'||LPAD(ERCD.CRD_SNR,8,'0') CARD
                            FROM EXTERNALRECORDCARDDT ERCD WHERE ERCM_ID = >>ERCM_ID ";
            }
        }
    }
}
