/*
 * Reads call-center views of a single user: one profile row, one identifying document and the
 * user's cards. Each method builds a SelectCommand from a fixed query and binds the user id to the
 * USR_ID marker; UserDocuments also binds the preferred document type. Each query runs on a newly
 * created database, so calls share no state.
 */
namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    using DataBase;
    using Framework.DataBase;
    using System.Data;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Classe da tabela User - com as informações do usuario do CallCenter
    /// </summary>
    public class User
    {
        #region SQL Commands
        
        /// <summary>
        /// Each document alias comes from its own LEFT JOIN on USERDOCUMENTS, filtered by a
        /// document type id and active status. A user without that document therefore still returns
        /// a row, with that column null. Recharge info is joined only when active, and the user
        /// type hangs off it, so USR_TYPE is null when there is no active recharge info. Several
        /// matching document, recharge or photo rows multiply the result rows.
        /// </summary>
        private const string QUERYUSERDATA = @"SELECT 
            USERS.USR_ID, USERS.USR_NAME, USERS.USR_BIRTHDATE, USERS.USR_NAMEMOTHER, A.USRDOC_NUMBER AS CPF, B.USRDOC_NUMBER AS RG, C.USRDOC_NUMBER AS MATRICULA, RI.PRV_ID AS PRV_ID, USERS.USR_USERDATE, USRPH_PHOTO AS USR_PHOTO, UT.UT_DESC AS USR_TYPE
            FROM USERS LEFT JOIN 
            USERDOCUMENTS A ON A.USR_ID = USERS.USR_ID AND A.DT_ID = 6 AND A.USRDOC_STATUS = 'A' 
            LEFT JOIN 
            USERDOCUMENTS B ON B.USR_ID = USERS.USR_ID AND B.DT_ID = 1 AND B.USRDOC_STATUS = 'A' 
            LEFT JOIN 
            USERDOCUMENTS C ON C.USR_ID = USERS.USR_ID AND C.DT_ID = 20 AND C.USRDOC_STATUS = 'A' 
            LEFT JOIN 
            RECHARGEINFO RI ON USERS.USR_ID = RI.USR_ID AND RI.RI_STATUS = 'A'
            LEFT JOIN 
            USERPHOTOS UP ON USERS.USR_ID = UP.USR_ID
            LEFT JOIN 
            USERTYPES UT ON RI.UT_ID = UT.UT_ID
            WHERE USERS.USR_ID = >>USR_ID";

        /// <summary>
        /// Selects active documents of types 1 and 6 only, limited to document types that are
        /// active and do not allow duplicates. Rows are ordered by each type's print priority.
        /// </summary>
        private const string QUERYUSERDOCUMENTS = @"SELECT UD.USRDOC_NUMBER,
                                                           DT.DT_DESC
                                                      FROM USERS
                                                     INNER JOIN USERDOCUMENTS UD ON UD.USR_ID = USERS.USR_ID
                                                       AND UD.USRDOC_STATUS = 'A'
                                                     INNER JOIN DOCUMENTTYPES DT 
                                                        ON UD.DT_ID = DT.DT_ID
                                                       AND DT.DT_DUPALLOWED = 'N'
                                                       AND DT.DT_STATUS = 'A'  
                                                     WHERE USERS.USR_ID = >>USR_ID
                                                       AND USRDOC_STATUS = 'A'
                                                      AND DT.DT_ID IN (1,6)
                                                    ORDER BY DT.DT_PRINTPRIORITY";

        /// <summary>
        /// Returns at most one document. The first branch tags rows of the requested HRIDDOCTYPE
        /// with priority 1, and the second tags rows of types 1, 6 or HRIDDOCTYPE with priority 2.
        /// After sorting by that tag, ROWNUM = 1 keeps the first row. A user who holds the
        /// requested type gets it; otherwise one of types 1 or 6 is returned, and a user with none
        /// of them gets no row.
        /// </summary>
        private const string QUERYUSERDOCUMENTSBYSP = @"SELECT USRDOC_NUMBER, DT_DESC
                                                        FROM (
                                                            SELECT UD.USRDOC_NUMBER, DT.DT_DESC, DT.DT_PRINTPRIORITY, 1 AS DTPRIORITY
                                                            FROM USERS
                                                            INNER JOIN USERDOCUMENTS UD ON UD.USR_ID = USERS.USR_ID
                                                                AND UD.USRDOC_STATUS = 'A'
                                                            INNER JOIN DOCUMENTTYPES DT ON UD.DT_ID = DT.DT_ID
                                                                AND DT.DT_DUPALLOWED = 'N'
                                                                AND DT.DT_STATUS = 'A'  
                                                            WHERE USERS.USR_ID =  >>USR_ID
                                                                AND USRDOC_STATUS = 'A'
                                                                AND DT.DT_ID = >>HRIDDOCTYPE
                                                            UNION ALL
                                                            SELECT UD.USRDOC_NUMBER, DT.DT_DESC, DT.DT_PRINTPRIORITY, 2 AS DTPRIORITY
                                                            FROM USERS
                                                            INNER JOIN USERDOCUMENTS UD ON UD.USR_ID = USERS.USR_ID
                                                                AND UD.USRDOC_STATUS = 'A'
                                                            INNER JOIN DOCUMENTTYPES DT ON UD.DT_ID = DT.DT_ID
                                                                AND DT.DT_DUPALLOWED = 'N'
                                                                AND DT.DT_STATUS = 'A'  
                                                            WHERE USERS.USR_ID =  >>USR_ID
                                                                AND USRDOC_STATUS = 'A'
                                                                AND DT.DT_ID IN (1, 6, >>HRIDDOCTYPE)
                                                           ORDER BY DTPRIORITY
                                                        ) WHERE ROWNUM = 1";

        /// <summary>
        /// Returns every card link of the user with its internal serial from CARDS, highest CI_ID
        /// first. Link status is returned as a column, not used as a filter.
        /// </summary>
        private const string QUERYCARDDATA = @"SELECT CU.ISS_ID
                                                    , CU.CD_ID
                                                    , CU.CRD_SNR
                                                    , CU.CRDUSR_REGDATE
                                                    , CU.CRDUSR_STATUS
                                                    , CU.CRDUSR_RECEIVERDATE
                                                    , C.CRD_INTSNR                                              
                                                    , CU.CI_ID                                              
                                                    , CU.CRDUSR_DATERECORD
                                                 FROM CARDSXUSERS CU
                                                INNER JOIN CARDS C 
                                                   ON CU.ISS_ID = C.ISS_ID 
                                                  AND CU.CD_ID = C.CD_ID 
                                                  AND CU.CRD_SNR = C.CRD_SNR                               
                                                WHERE CU.USR_ID = >>USR_ID                                                
                                                ORDER BY CU.CI_ID DESC";

        #endregion

        #region Métodos
        
        /// <summary>
        /// REtorna os dados do usuário
        /// </summary>
        public static DataRow UserData(decimal pUSR_ID)
        {
            SelectCommand sel = new SelectCommand(QUERYUSERDATA);

            sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);

            // Only the first row is kept, so any extra rows produced by the left joins are
            // dropped. An id with no user leaves the table empty, and the Rows[0] access then
            // throws.
            return sel.ReturnData(DataBase.Instance.CreateDatabase()).Rows[0];
        }

        /// <summary>
        /// Retorna os documentos do usuario
        /// </summary>
        public static DataTable UserDocuments(decimal pUSR_ID, int hridDoctype)
        {
            SelectCommand sel = new SelectCommand(QUERYUSERDOCUMENTSBYSP);

            sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
            // The same value fills both HRIDDOCTYPE markers in QUERYUSERDOCUMENTSBYSP.
            sel.Fields.Add("HRIDDOCTYPE", hridDoctype, ItemType.Integer);

            // The table holds zero or one row because of the ROWNUM = 1 filter.
            return sel.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Retorna os dados dos cartões (emissão e dados internos dos cartões) do usuario
        /// </summary>
        public static DataTable CardData(decimal pUSR_ID)
        {
            SelectCommand sel = new SelectCommand(QUERYCARDDATA);

            sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);

            // Because of the CI_ID DESC order, the first row is the link with the highest CI_ID.
            return sel.ReturnData(DataBase.Instance.CreateDatabase());
        }

        #endregion

    }  // End of class

}  // End of namespace
