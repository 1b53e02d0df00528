/*
 * Holds the SQL text that gathers an active user's personal data, address, e-mail, telephone and
 * two document numbers for one >>USR_ID.
 */
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class UserQd
    {
        public static string qUserInformationsToInsertRechargeInfoStaffs
        {
            get
            {
                // The LEFT OUTER JOINs keep the user even with no active address, e-mail or
                // telephone, leaving those columns null. They also yield one row per combination
                // of active address, e-mail and telephone, ordered by their type ids. Each scalar
                // subquery must find at most one active document with DT_ID 1 or 6 respectively,
                // since SQL raises an error when such a subquery returns several rows.
                return @"
                        SELECT
                            USR.USR_ID, USR.USR_NAME, USR.USR_BIRTHDATE, USR.USR_NAMEMOTHER, USR.USR_GENDER,
                            USRADD.AT_ID, USRADD.ST_CODE, USRADD.USRADD_ADDRESS, USRADD.USRADD_ADDNBR, USRADD.USRADD_ADDCOMP,
                            USRADD.USRADD_DISTRICT, USRADD.USRADD_ZIP, USREM.USREM_ACCOUNT,
                            (SELECT USRDOC.USRDOC_NUMBER FROM USERDOCUMENTS USRDOC WHERE USRDOC.USR_ID = USR.USR_ID AND USRDOC.DT_ID = 1 AND USRDOC.USRDOC_STATUS = 'A') AS USRDOC_NUMBER_RG,
                            (SELECT USRDOC.USRDOC_NUMBER FROM USERDOCUMENTS USRDOC WHERE USRDOC.USR_ID = USR.USR_ID AND USRDOC.DT_ID = 6 AND USRDOC.USRDOC_STATUS = 'A') AS USRDOC_NUMBER_CPF,
                            USRTEL.USRTEL_AREACODE, USRTEL.USRTEL_NUMBER
                        FROM
                            USERS USR LEFT OUTER JOIN USERADDRESSES USRADD ON USR.USR_ID = USRADD.USR_ID AND USRADD.USRADD_STATUS = 'A'
                            LEFT OUTER JOIN USEREMAILS USREM ON USR.USR_ID = USREM.USR_ID AND USREM.USREM_STATUS = 'A'      
                            LEFT OUTER JOIN USERTELEPHONES USRTEL ON USR.USR_ID = USRTEL.USR_ID AND USRTEL.USRTEL_STATUS = 'A'
                        WHERE
                            USR.USR_STATUS = 'A' AND USR.USR_ID = >>USR_ID
                        ORDER BY
                            USRADD.AT_ID ASC, USREM.EMT_ID ASC, USRTEL.TT_ID ASC  
						";
            }
        }

    }
}
