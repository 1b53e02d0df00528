/*
 * Holds two SQL texts over ExternalDataUser that return the same 21 columns. One returns all rows
 * and the other a single EDUSR_ID supplied through a >>EDUSR_ID token the caller replaces. Both
 * exclude rows whose EDUSR_STATUS is 'I'.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ExternalDataUsersQd
    {

        /// <summary>
        /// Under SQL three-valued logic, EDUSR_STATUS &lt;&gt; 'I' is unknown when the status is
        /// NULL. Rows with a NULL status are therefore excluded along with 'I' rows, while any
        /// other value, such as 'A', passes.
        /// </summary>
        public static string qExternalDataUserList
        {
            get
            {
                return @" 
			                 SELECT  EDUSR_ID
	  		                       , EDUSR_EXTCODE
	  		                       , EDUSR_NAME
	  		                       , EDUSR_BIRTHDATE
	  		                       , EDUSR_GENDER
	  		                       , EDUSR_MOTHERNAME
	  		                       , EDUSR_FATHERNAME
	  		                       , EDUSR_ADDRESS
	  		                       , EDUSR_ADDRESSNUMBER
	  		                       , EDUSR_ADDRESSCOMP
	  		                       , EDUSR_ADDRESSZIP
	  		                       , ST_CODE
	  		                       , CIT_ID
	  		                       , EDUSR_CPF
	  		                       , EDUSR_RG
	  		                       , EDUSR_STUDENTDOCUMENT
	  		                       , EDUSR_PHONEAREACODE
	  		                       , EDUSR_PHONENUMBER
	  		                       , EDUSR_STATUS
	  		                       , EDUSR_REGDATE
	  		                       , EDUSR_REGUSER
			                    FROM 
                                    ExternalDataUser
                                WHERE 
                                    EDUSR_STATUS <> 'I'";
            }
        }

        /// <summary>
        /// An id whose row has status 'I' gives an empty result, exactly like an id that does not
        /// exist, so this query alone cannot tell the two cases apart.
        /// </summary>
        public static string qExternalDataUserByEdusrId
        {
            get
            {
                return @" 
			                 SELECT  EDUSR_ID
	  		                       , EDUSR_EXTCODE
	  		                       , EDUSR_NAME
	  		                       , EDUSR_BIRTHDATE
	  		                       , EDUSR_GENDER
	  		                       , EDUSR_MOTHERNAME
	  		                       , EDUSR_FATHERNAME
	  		                       , EDUSR_ADDRESS
	  		                       , EDUSR_ADDRESSNUMBER
	  		                       , EDUSR_ADDRESSCOMP
	  		                       , EDUSR_ADDRESSZIP
	  		                       , ST_CODE
	  		                       , CIT_ID
	  		                       , EDUSR_CPF
	  		                       , EDUSR_RG
	  		                       , EDUSR_STUDENTDOCUMENT
	  		                       , EDUSR_PHONEAREACODE
	  		                       , EDUSR_PHONENUMBER
	  		                       , EDUSR_STATUS
	  		                       , EDUSR_REGDATE
	  		                       , EDUSR_REGUSER
			                    FROM 
                                    ExternalDataUser
                                WHERE 
                                    EDUSR_ID = >>EDUSR_ID
                                    AND EDUSR_STATUS <> 'I'";
            }
        }
    }
}
