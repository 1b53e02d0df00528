using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo
{
    /// <summary>
    /// Query Dictionary - ExternalFileImportMt
    /// 
    /// Mantém centralizado todas as queries da tabela ExternalFileImportMt
    /// 
    /// </summary>
    public static class ExternalFileImportMtQd
    {
        /// <summary>
        /// Seleciona todo o conteúdo da tabela ExternalFileImportMt
        /// </summary>
        public static string qExternalFileImportMtList
        {
            get
            {
                return @" SELECT * FROM ExternalFileImportMt";
            }
        }

        /// <summary>
        /// Seleciona um registro da tabela ExternalFileImportMt pelo ID
        /// </summary>
        public static string qExternalFileImportMtById
        {
            get
            {
                return @" SELECT * FROM ExternalFileImportMt WHERE EFI_ID = >>EFI_ID ";
            }
        }

        /// <summary>
        /// Traz as informações da cargas externas de entrada agrupadas por EFI_ID
        /// </summary>
        public static string qExternalFileImportMtGroupDetail
        {
            get
            {
                // Returns one row per header with status counts taken from its details. The INNER
                // JOIN omits headers that have no detail rows. QTD_TOTAL counts every detail, so
                // statuses other than A, R, W and E, including null, appear only there. For
                // example, details A, A, W, X give total 4, A 2, W 1, R 0, E 0. EFID_REGDATE is
                // the latest detail date.
                return @"SELECT * FROM
                         (SELECT MT.*,QTD_TOTAL,QTD_STATUS_A,QTD_STATUS_R,QTD_STATUS_W,QTD_STATUS_E, EFID_REGDATE
                           FROM EXTERNALFILEIMPORTMT MT
                           INNER JOIN (SELECT EFI_ID, COUNT(1) QTD_TOTAL,
                                SUM(CASE EFID_STATUS WHEN 'A' THEN 1 ELSE 0 END) QTD_STATUS_A,
                                SUM(CASE EFID_STATUS WHEN 'R' THEN 1 ELSE 0 END) QTD_STATUS_R,
                                SUM(CASE EFID_STATUS WHEN 'W' THEN 1 ELSE 0 END) QTD_STATUS_W,
                                SUM(CASE EFID_STATUS WHEN 'E' THEN 1 ELSE 0 END) QTD_STATUS_E,
                                MAX(DT.EFID_REGDATE) EFID_REGDATE
                           FROM EXTERNALFILEIMPORTDT DT
                          GROUP BY EFI_ID) DT ON MT.EFI_ID = DT.EFI_ID) ";
            }
        }

        /// <summary>
        /// Seleciona as cargas externas de entrada que estão em status W (Aguardando) e ordenadas pelo ID da Carga
        /// </summary>
        public static string qExternalFileImportMtGroupByEFI_ID
        {
            get
            {
                // Returns one row per header with at least one W detail. ORDER BY 1 sorts by the
                // first selected column, EFI_ID, so reordering the select list changes the sort.
                return @"SELECT DISTINCT EFID.EFI_ID, EFI.EFI_VERSION 
                           FROM EXTERNALFILEIMPORTDT EFID
                          INNER JOIN EXTERNALFILEIMPORTMT EFI ON EFI.EFI_ID = EFID.EFI_ID
                          WHERE EFID.EFID_STATUS = 'W'
                          ORDER BY 1";
            }
        }

    }
}
