using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo
{
    /// <summary>
    /// Query Dictionary - ExternalFileImportDt
    /// 
    /// Mantém centralizado todas as queries da tabela ExternalFileImportDt
    /// 
    /// </summary>
    public static class ExternalFileImportDtQd
    {
        /// <summary>
        /// Seleciona todo o conteúdo da tabela ExternalFileImportDt
        /// </summary>
        public static string qExternalFileImportDtList
        {
            get
            {
                return @" SELECT * FROM ExternalFileImportDt";
            }
        }

        /// <summary>
        /// Seleciona um registro da tabela ExternalFileImportDt pelo ID
        /// </summary>
        public static string qExternalFileImportDtById
        {
            get
            {
                return @" SELECT * FROM ExternalFileImportDt WHERE EFID_ID = >>EFID_ID ";
            }
        }

        /// <summary>
        /// Seleciona todos os dados que estão relacionados a determinado ID de ExternalFileImport
        /// </summary>
        public static string qExternalFileImportDtByEFI_ID
        {
            get
            {
                // Returns all detail rows of one import header, in no fixed order.
                return @" SELECT * FROM ExternalFileImportDt WHERE EFI_ID = >>EFI_ID ";
            }
        }

        /// <summary>
        /// Seleciona as cargas externas que estão com status W (Aguardando) e ordena os resultados pelo ID de carga e tipo de carga
        /// </summary>
        public static string qExternalFileImportDtWaitProcess
        {
            get
            {
                // Returns only detail rows with status W. The INNER JOIN drops details whose
                // EFI_ID has no EXTERNALFILEIMPORTMT row, and the EFI_* header columns repeat on
                // every detail row of the same import. Sorting is by EFID_ID first, so EFI_TYPE
                // only orders rows that share an EFID_ID.
                return @"
                           SELECT EFID_ID,
                                  EFID.EFI_ID,
                                  EFID_LINE,
                                  EFID_ERROR,
                                  EFID_STATUS,
                                  EFID_REGDATE,
                                  EFID_REGUSER,
                                  EFI_FILENAME,
                                  EFI_TYPE,
                                  EFI_STATUS,
                                  EFI_REGQTY,
                                  EFI_EXTCODE
                             FROM EXTERNALFILEIMPORTDT EFID
                            INNER JOIN EXTERNALFILEIMPORTMT EFI ON EFI.EFI_ID = EFID.EFI_ID
                            WHERE EFID.EFID_STATUS = 'W'
                            ORDER BY EFID_ID, EFI_TYPE
                           ";
            }
        }

    }
}
