/*
 * Holds SQL text for user export rows, looked up by batch, by batch and user, by export id, by
 * user or by a user's document number, plus a delete by batch and user. Placeholders start with >>
 * and must be replaced by callers.
 */
using System.Threading.Tasks;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class UserExportQd
	{
		public static string qUserExportByUserExportBatch
		{
			get
			{
				// Returns every row of the batch, whatever its USRE_RECSTATUS.
				return @"
						SELECT
							UE.*
						FROM
							UserExport UE
						WHERE
							UE.USREB_ID = >>USREB_ID
						";
			}
		}

		/// <param name="USREB_ID">Numero do lote Task 3.</param>
		/// <param name="USR_ID">Numero do usuário Task 3.</param>
		public static string qUserExportByUserId
		{
			get
			{
				return @"
						SELECT
							UE.*
						FROM
							UserExport UE						
					    WHERE USREB_ID = >>USREB_ID AND USR_ID = >>USR_ID";
			}
		}

        /// <param name="USRE_ID">Numero export Task 3.</param>
        public static string qUserExportByUSRE_ID
        {
            get
            {
                return @"
						SELECT
							UE.*
						FROM
							UserExport UE
						WHERE
							UE.USRE_ID = >>USRE_ID
						";
            }
        }

        /// <param name="USR_ID">Numero do usuario, utilizado para localizar os Exports.</param>
        public static string qUserExportById
        {
            get
            {
                // Filters by USR_ID rather than by export id, and keeps only rows whose
                // USRE_RECSTATUS is A.
                return @"
						SELECT
							UE.*
						FROM
							UserExport UE
						WHERE
                                UE.USR_ID = >>USR_ID
                            AND UE.USRE_RECSTATUS = 'A'
						";
            }
        }

        /// <param name="USRE_DOCNUMBER_CPF">Numero do CPF do usuario, utilizado para localizar os Exports.</param>
        public static string qUserExportByCpf
        {
            get
            {
                // The subquery is compared with =, so the document number must match at most one
                // active document with DT_ID 6 belonging to an active user. More matches make the
                // query fail, and no match returns no rows.
                return @"
                           SELECT *
                             FROM USEREXPORT UE
                            WHERE UE.USR_ID = (SELECT UD.USR_ID
                                                 FROM USERDOCUMENTS UD
                                                INNER JOIN USERS U ON U.USR_ID = UD.USR_ID
                                                WHERE UD.DT_ID = 6
                                                  AND UD.USRDOC_STATUS = 'A'
                                                  AND U.USR_STATUS = 'A'
                                                  AND UD.USRDOC_NUMBER = >>USRE_DOCNUMBER_CPF)
                            AND    UE.USRE_RECSTATUS = 'A'
						";
            }
        }

        /// <summary>
        /// Utilizado na exclusão de cliente da revisão
        /// </summary>
        public static string qDeleteUserExport
        {
            get
            {
                // Both keys are required, so only one user's rows within one batch are removed.
                return "DELETE FROM USEREXPORT WHERE USREB_ID = >>USREB_ID AND USR_ID = >>USR_ID";
            }
        }
	}
}
