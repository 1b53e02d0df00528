/*
 * Holds SQL text for reading elder records from USERS and ELDERLIES. All three queries end in
 * WHERE 1 = 1 and have no placeholders, so each one selects every row unless more conditions
 * follow that clause. The name query reads identifying columns, the id query adds gender, NAT_ID,
 * CS_ID and the father's name, and the detail query reads the ELDERLIES row.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries 
{
	public static class ElderQd
    {
        #region Elder
        
        /// <summary>
        /// Consulta para retorno dos idosos de acordo com seu nome.
        /// </summary>
        public static string qReturnElderByName
        {
            get
            {
                // USR_NAMEMOTHER and USR_BIRTHDATE come back beside USR_NAME, so users who share a
                // name can be told apart in the result.
                return @"SELECT U.USR_ID,
                                U.USR_NAME,
                                U.USR_NAMEMOTHER,
                                U.USR_BIRTHDATE
                            FROM USERS U
                            WHERE 1 = 1";
            }
        }

        /// <summary>
        /// Consulta para retorno dos dados do Idoso.
        /// </summary>
        public static string qReturnElderById
        {
            get
            {
                return @"SELECT U.USR_ID,
                                U.USR_NAME,
                                U.USR_BIRTHDATE,
                                U.USR_GENDER,
                                U.NAT_ID,
                                U.CS_ID,
                                U.USR_NAMEMOTHER,
                                U.USR_NAMEFATHER
                            FROM USERS U
                            WHERE 1 = 1";
            }
        }

        /// <summary>
        /// Consulta para retorno dos dados do Idoso nas tabelas Elderlies e UsersxUt.
        /// </summary>
        public static string qReturnElderDetail
        {
            get
            {
                // Only ELDERLIES is read, so the columns are unqualified. USR_ID, LA_ID and PRV_ID
                // have the same names as the key columns of USERS, LOCALAGENDA and PROVIDERS.
                return @"SELECT EY_ID, 
                                USR_ID, 
                                UT_ID, 
                                USRUT_SEQNBR, 
                                EY_DATE, 
                                EY_STATUS, 
                                EY_REGDATE, 
                                EY_REGUSER, 
                                LA_ID, 
                                EY_ACCESSPOST, 
                                EY_REGISTRATIONNBR, 
                                EY_REGISTRATIONDATE, 
                                PRV_ID
                            FROM ELDERLIES
                            WHERE 1 = 1";
            }
        }
        #endregion Elder
    }
}
