/*
 * Holds the SQL used to look up pre-registration rows in PREINSERTUSERS: duplicate checks by
 * personal data or email, full reads by id or through the linked EXTERNALUSER, and a document
 * uniqueness count. Each property returns a fixed string with >>NAME markers for inputs. One
 * string also carries a {0} slot that must be filled with a column name before it can run. The
 * document count uses NVL and FROM DUAL, which are Oracle SQL.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Classe que define as queries do Banco de dados para tabela PreInsertUser
    /// </summary>
    public static class PreInsertUsersQd
    {
        /// <summary>
        /// Returns the ids of pre-registrations with the same name, mother's name and birth date,
        /// whatever their status; several rows can match.
        /// </summary>
        public static string qPreInsertUserCheckExistsStudent
        {
            get
            {
                return @"
                        SELECT 
							PIU_ID	                            
						FROM 
							PREINSERTUSERS
						WHERE
								PIU_NAME  = >>PIU_NAME
	                        AND	PIU_NAMEMOTHER	= >>PIU_NAMEMOTHER
	                        AND	PIU_BIRTHDATE = >>PIU_BIRTHDATE
					";
            }
        }

        /// <summary>
        /// Counts rows with the email. There is no status filter, so inactive pre-registrations
        /// count too.
        /// </summary>
        public static string qPreInsertUserCheckExistsCommon
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PIU_ID)	                            
						FROM 
							PREINSERTUSERS
						WHERE
								PIU_EMAIL  = >>PIU_EMAIL	                        
					";
            }
        }

        /// <summary>
        /// Reads every listed column of one pre-registration by id, regardless of status.
        /// </summary>
        public static string qPreInsertUserRegister
        {
            get
            {
                return @"
                        SELECT 
                               PIU_ID, UT_ID, ST_CODE, PIU_NAME, PIU_DOCUMENT, PIU_DOCUMENT2, PIU_BIRTHDATE, 
                               PIU_NAMEMOTHER, PIU_NAMEFATHER, PIU_EMAIL, PIU_AREA_CODE, PIU_PHONE_NUMBER,
                               PIU_ADDRESS, PIU_ADDNBR, PIU_ADDCOMP, PIU_DISTRICT, PIU_CITY, PIU_ZIP, LOG_ID,
                               PIU_KEY1, PIU_KEY2, PIU_KEY3, PIU_KEY4, PIU_KEY5,
                               PIU_KEY6, PIU_KEY7, PIU_KEY8, PIU_COMMENT, CS_ID, PIU_GENDER,
                               PIU_CADDATE, CIT_ID, PIU_STATUS, PIU_REGDATE, PIU_REGUSER  
                        FROM
                            PREINSERTUSERS
                        WHERE
                             PIU_ID = >>PIU_ID                      
					";
            }
        }

        /// <summary>
        /// Reads the pre-registration linked to an external user, but only while its status is 'A'.
        /// The result is empty when the external user has none or it is inactive.
        /// </summary>
        public static string qPreInsertUserByExternalUserId
        {
            get
            {
                return @"
                        SELECT 
                               PUSR.PIU_ID, PUSR.UT_ID, PUSR.ST_CODE, PUSR.PIU_NAME, PUSR.PIU_DOCUMENT, PUSR.PIU_DOCUMENT2, PUSR.PIU_BIRTHDATE, 
                               PUSR.PIU_NAMEMOTHER, PUSR.PIU_NAMEFATHER, PUSR.PIU_EMAIL, PUSR.PIU_AREA_CODE, PUSR.PIU_PHONE_NUMBER,
                               PUSR.PIU_ADDRESS, PUSR.PIU_ADDNBR, PUSR.PIU_ADDCOMP, PUSR.PIU_DISTRICT, PUSR.PIU_CITY, PUSR.PIU_ZIP, PUSR.LOG_ID,
                               PUSR.PIU_KEY1, PUSR.PIU_KEY2, PUSR.PIU_KEY3, PUSR.PIU_KEY4, PUSR.PIU_KEY5,
                               PUSR.PIU_KEY6, PUSR.PIU_KEY7, PUSR.PIU_KEY8, PUSR.PIU_COMMENT, PUSR.CS_ID, PUSR.PIU_GENDER,
                               PUSR.PIU_CADDATE, PUSR.CIT_ID, PUSR.PIU_STATUS, PUSR.PIU_REGDATE, PUSR.PIU_REGUSER  
                        FROM
                            PREINSERTUSERS PUSR INNER JOIN EXTERNALUSER EUSR ON PUSR.PIU_ID = EUSR.PIU_ID
                        WHERE
                             EUSR.EUSR_ID = >>EUSR_ID    
                             AND PUSR.PIU_STATUS = 'A'                    
					";
            }
        }

        /// <summary>
        /// The LEFT join keeps the pre-registration even without an external user, leaving
        /// EUSR_REQTYPE null. If several external rows point to it, it comes back once per row.
        /// </summary>
        public static string qReturnUsersRequirement
        {
            get
            {
                return @"SELECT PIU.PIU_ID,
                                PIU.PIU_NAME,
                                PIU.PIU_BIRTHDATE,
                                PIU.PIU_DOCUMENT,
                                PIU.PIU_NAMEMOTHER,
                                PIU.PIU_NAMEFATHER,
                                PIU.PIU_GENDER,
                                PIU.CS_ID,
                                PIU.PIU_DOCUMENT2,
                                PIU.LOG_ID,
                                PIU.ST_CODE,
                                PIU.PIU_COMMENT,
                                PIU.PIU_ADDRESS,
                                PIU.PIU_ADDNBR,
                                PIU.PIU_ADDCOMP,
                                PIU.PIU_DISTRICT,
                                PIU.PIU_CITY,
                                PIU.PIU_ZIP,
                                PIU.PIU_EMAIL,
                                PIU.PIU_AREA_CODE,
                                PIU.PIU_PHONE_NUMBER,
                                EUSR.EUSR_REQTYPE
                           FROM PREINSERTUSERS PIU
                           LEFT JOIN EXTERNALUSER EUSR
                             ON EUSR.PIU_ID = PIU.PIU_ID
                          WHERE PIU.PIU_ID = >>PIU_ID   ";
            }
        }

        /// <summary>
        /// Adds two counts into DOC_QTTY. The first counts active pre-registrations whose column
        /// {0} equals the number. The second counts active documents of type &gt;&gt;DT_ID with
        /// that number, owned by users whose external record has product &gt;&gt;WPD_ID. {0} is a
        /// composite format slot, so the column name has to be filled in, as with string.Format,
        /// before the text runs. NVL turns a null subquery result into 0 before adding. For
        /// example, one matching pre-registration and no matching document gives 1 + 0 = 1; 0 means
        /// the number is unused.
        /// </summary>
        public static string qValidateUniqueDocument
        {
            get
            {
                return @"SELECT NVL((SELECT COUNT(1)
                                       FROM PREINSERTUSERS PIU  
                                      WHERE PIU.{0} = >>USRDOC_NUMBER
                                        AND PIU.PIU_STATUS = 'A'),0)                                        
                                +
                                NVL((SELECT COUNT(1)
                                       FROM USERDOCUMENTS USRDOC
                                       JOIN EXTERNALUSER EU
                                         ON EU.USR_ID = USRDOC.USR_ID
                                      WHERE USRDOC.USRDOC_NUMBER = >>USRDOC_NUMBER
                                        AND USRDOC.DT_ID = >>DT_ID
                                        AND EU.WPD_ID = >>WPD_ID
                                        AND USRDOC.USRDOC_STATUS = 'A'),0) DOC_QTTY
                           FROM DUAL";          
            }
        }
    }
}   
