/*
 * Holds SQL text for user export batches: a full list, one batch with its derived file name,
 * per-batch status counts and deletion. Values arrive through >>-prefixed placeholders that
 * callers replace. The file name expression is repeated in two queries, so a change to the naming
 * has to be made in both.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo
{
	public static class UserExportBatchQd
	{
		public static string qUserExportBatch
		{
			get
			{
				return @"
						SELECT
							UEB.*
						FROM
							UserExportBatch UEB
						";
			}
		}

		public static string qUserExportBatchByUserExportBatch
		{
			get
			{
				// The file name is LEG1001, then the batch date as twelve digits in YYYYMMDDHH24MI
				// form, then the batch id left-padded with zeros to six characters, then .TXT, so
				// id 42 ends in 000042.TXT. LPAD also cuts ids longer than six digits down to six
				// characters.
				return @"
						SELECT
							UEB.*,
                            'LEG1001' || TO_CHAR(UEB.USREB_DATE, 'YYYYMMDDHH24MI') || LPAD(UEB.USREB_ID, 6, '0') || '.TXT' USREB_FILENAME
						FROM
							UserExportBatch UEB
                        WHERE
                            UEB.USREB_ID = >>USREB_ID
						";
			}
		}

		public static string qUserExportBatchGroupDetail
		{
			get
			{
				return @"
                         SELECT UEB.USREB_ID,
                                'LEG1001' || TO_CHAR(UEB.USREB_DATE, 'YYYYMMDDHH24MI') || LPAD(UEB.USREB_ID, 6, '0') || '.TXT' USREB_FILENAME,
                                UEB.USREB_REGQTY,
                                UEB.USREB_DATE,
                                QTD_TOTAL,
                                QTD_ANALISE,
                                QTD_APROVADO,
                                QTD_NEGADO,
                                QTD_REJEITADO,
                                QTD_REJEITADO_TRATADO,
                                QTD_CANCELADO,
                                USRE_REGDATE
                           FROM USEREXPORTBATCH UEB
                          INNER JOIN (SELECT UE.USREB_ID,
                                             COUNT(1) QTD_TOTAL,
                                             SUM(CASE UE.USRES_ID WHEN 1 THEN CASE UE.USRE_RECSTATUS WHEN 'A' THEN 1 ELSE 0 END ELSE 0 END) QTD_ANALISE,
                                             SUM(CASE UE.USRES_ID WHEN 2 THEN CASE UE.USRE_RECSTATUS WHEN 'A' THEN 1 ELSE 0 END ELSE 0 END) QTD_APROVADO,
                                             SUM(CASE UE.USRES_ID WHEN 3 THEN CASE UE.USRE_RECSTATUS WHEN 'A' THEN 1 ELSE 0 END ELSE 0 END) QTD_NEGADO,
                                             SUM(CASE UE.USRES_ID WHEN 4 THEN CASE UE.USRE_RECSTATUS WHEN 'A' THEN 1 ELSE 0 END ELSE 0 END) QTD_REJEITADO,
                                             SUM(CASE UE.USRES_ID WHEN 4 THEN CASE UE.USRE_RECSTATUS WHEN 'R' THEN 1 ELSE 0 END ELSE 0 END) QTD_REJEITADO_TRATADO,
                                             SUM(CASE UE.USRE_RECSTATUS WHEN 'I' THEN CASE UE.USRES_ID WHEN 4 THEN 0 ELSE 1 END ELSE 0 END) QTD_CANCELADO,
                                             MAX(UE.USRE_REGDATE) USRE_REGDATE
                                        FROM USEREXPORT UE
                                       GROUP BY UE.USREB_ID) UE ON UEB.USREB_ID = UE.USREB_ID";
			}
		}

        public static string qDeleteUserExportBatch
        {
            get
            {
                // IN lets one call remove several batches when the placeholder is replaced by a
                // comma-separated id list.
                return "DELETE FROM USEREXPORTBATCH WHERE USREB_ID in (>>USREB_ID)";
            }
        }
	}
}
