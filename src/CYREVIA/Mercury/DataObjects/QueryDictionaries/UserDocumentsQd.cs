/*
 * Holds the SQL for reading and checking USERDOCUMENTS rows: a base select for appended filters, a
 * per-user read of one document type that also works when the user has none, and an existence
 * count. Each property returns a fixed string with >>NAME markers for inputs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Classe que define as queries do Banco de dados para tabela UserDocuments
    /// </summary>
    public static partial class UserDocumentsQd
    {
        /// <summary>
        /// Base select of the document columns. WHERE 1 = 1 matches every row, so appended
        /// conditions must begin with AND.
        /// </summary>
        public static string qReturnUserDocuments
        {
            get
            {
                return @"
                        SELECT 
                            USR_ID,
                            DT_ID,
                            USRDOC_SEQNBR,
                            ST_CODE,
                            USRDOC_NUMBER,
                            USRDOC_EMISSIONDATE,
                            USRDOC_INSTITUTION, 
                            USRDOC_LIVRO,
                            USRDOC_COMPLEMENT,
                            USRDOC_FOLHA,
                            USRDOC_TERMO,
                            USRDOC_CIRC,
                            USRDOC_CITY,
                            USRDOC_SUBDISTRICT,
                            USRDOC_STATUS,
                            USRDOC_REGDATE,
                            USRDOC_REGUSER
						FROM 
							USERDOCUMENTS
						WHERE
							1 = 1
                        ";
            }
        }

        /// <summary>
        /// Starts from USERS, so the user row is returned even without a matching document. Type
        /// and status sit in the ON clause. If they were moved to WHERE, a user with no matching
        /// document would be dropped instead of returned with null document columns.
        /// </summary>
        public static string qReturnUserControlKeyCrypt
        {
            get
            {
                return @"
                        SELECT 
                            USERS.USR_ID,
                            USERDOCUMENTS.DT_ID,
                            USERDOCUMENTS.USRDOC_SEQNBR,
                            USERDOCUMENTS.ST_CODE,
                            USERDOCUMENTS.USRDOC_NUMBER,
                            USERDOCUMENTS.USRDOC_EMISSIONDATE,
                            USERDOCUMENTS.USRDOC_INSTITUTION, 
                            USERDOCUMENTS.USRDOC_LIVRO,
                            USERDOCUMENTS.USRDOC_COMPLEMENT,
                            USERDOCUMENTS.USRDOC_FOLHA,
                            USERDOCUMENTS.USRDOC_TERMO,
                            USERDOCUMENTS.USRDOC_CIRC,
                            USERDOCUMENTS.USRDOC_CITY,
                            USERDOCUMENTS.USRDOC_SUBDISTRICT,
                            USERDOCUMENTS.USRDOC_STATUS,
                            USERDOCUMENTS.USRDOC_REGDATE,
                            USERDOCUMENTS.USRDOC_REGUSER
						FROM 
							USERS LEFT OUTER JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND  USERDOCUMENTS.DT_ID = >>DT_ID AND USERDOCUMENTS.USRDOC_STATUS = >>USRDOC_STATUS
						WHERE
							USERS.USR_ID = >>USR_ID
                        ";
            }
        }

        /// <summary>
        /// Counts the user's documents with this type and number, in any status; a result above 0
        /// means such a document already exists.
        /// </summary>
        public static string qUserDocumentsCheckExists
        {
            get
            {
                return @"
                        SELECT 
							COUNT(USR_ID)	                            
						FROM 
							USERDOCUMENTS
						WHERE
								DT_ID	= >>DT_ID
	                        AND	USR_ID  = >>USR_ID
	                        AND	USRDOC_NUMBER = >>USRDOC_NUMBER
					";
            }
        }
    }
}
