/*
 * Reads and maintains the links between a user's card images and six per-type link tables
 * (students, personnel, elderlies, handicapped, system users, recharge info), each carrying a
 * status column holding 'A' or 'I'. All methods are static, the class holds only query text, and
 * every command gets its own handle from DataBase.Instance.CreateDatabase(), so no state is shared
 * between calls and no call order is required. The ReturnFields methods map a UT_ID to its UT_TYPE
 * and run a query chosen for that type. Update methods create or reactivate links, Remove methods
 * set them to 'I', and the Generic pair builds table and column names from the resolved type.
 */
using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que verifica o tipo de Usuário
    /// </summary>
    public class CardsxUsersxTypes
    {
        #region QUERIES

        /// <summary>
        /// Maps a UT_ID to the UT_TYPE code that ReturnFields and ReturnFieldsRechargePortal switch
        /// on; the &gt;&gt;UT_ID marker takes the value added under the name UT_ID.
        /// </summary>
        private const string SELECTSCALARUT_TYPE = "SELECT UT_TYPE "
                                                 + "  FROM USERTYPES "
                                                 + " WHERE USERTYPES.UT_ID = >>UT_ID";

        /// <summary>
        /// Counts active student links for one user, student ID and card image, read by
        /// ReturnCountStudent; COUNT(1) with no GROUP BY always returns exactly one row, so the
        /// scalar is 0 rather than absent when nothing matches.
        /// </summary>
        private const string SELECTSCALARCOUNTSTUDENT = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXSTUDENTS WHERE USR_ID = >>USR_ID"
                        + " AND STU_ID = >>STU_ID AND CI_ID = >>CI_ID AND CIAPPSTU_STATUS = 'A' ";

        /// <summary>
        /// Recharge-info form of the active-link count, keyed by RI_ID and filtered on
        /// CIAPPRI_STATUS = 'A'; read by ReturnCountRechargeInfo.
        /// </summary>
        private const string SELECTSCALARCOUNTRECHARGEINFO = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE USR_ID = >>USR_ID"
                        + " AND RI_ID = >>RI_ID AND CI_ID = >>CI_ID AND CIAPPRI_STATUS = 'A' ";

        /// <summary>
        /// Personnel form of the active-link count, keyed by PRS_ID; read by ReturnCountPersonnel.
        /// </summary>
        private const string SELECTSCALARCOUNTPERSONNEL = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXPERSONNEL WHERE USR_ID = >>USR_ID"
                        + " AND PRS_ID = >>PRS_ID AND CI_ID = >>CI_ID AND CIAPPPRS_STATUS = 'A' ";

        /// <summary>
        /// Handicapped form of the active-link count, keyed by HC_ID; read by
        /// ReturnCountHandicapped.
        /// </summary>
        private const string SELECTSCALARCOUNTHANDICAPPED = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXHANDICAPPED WHERE USR_ID = >>USR_ID"
                        + " AND HC_ID = >>HC_ID AND CI_ID = >>CI_ID AND CIAPPHC_STATUS = 'A' ";

        /// <summary>
        /// System-user form of the active-link count, keyed by SU_ID; read by
        /// ReturnCountSystemUsers.
        /// </summary>
        private const string SELECTSCALARCOUNTSYSTEMUSERS = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXSYSTEMUSERS WHERE USR_ID = >>USR_ID"
                        + " AND SU_ID = >>SU_ID AND CI_ID = >>CI_ID AND CIAPPSU_STATUS = 'A' ";

        /// <summary>
        /// Elderly form of the active-link count, keyed by EY_ID; read by ReturnCountElderlies.
        /// </summary>
        private const string SELECTSCALARCOUNTELDERLIES = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXELDERLIES WHERE USR_ID = >>USR_ID"
                        + " AND EY_ID = >>EY_ID AND CI_ID = >>CI_ID AND CIAPPEY_STATUS = 'A' ";

        /// <summary>
        /// Counts inactive handicapped links for the exact user, HC_ID and card image;
        /// UpdateCardsxAppsHandicapped takes a zero here as the signal to insert new rows instead
        /// of reactivating.
        /// </summary>
        private const string SELECTSCALARCOUNT1 = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXHANDICAPPED WHERE USR_ID = >>USR_ID"
                        + " AND HC_ID = >>HC_ID AND CI_ID = >>CI_ID AND CIAPPHC_STATUS = 'I' ";

        /// <summary>
        /// Loads every handicapped link row for the user and card image, whatever its HC_ID or
        /// status; its ISS_ID, APP_ID and CIAPP_SEQNBR become the keys of the rows
        /// UpdateCardsxAppsHandicapped inserts.
        /// </summary>
        private const string QUERYSELECTDT = "SELECT * FROM CARDIMAGESXAPPSXHANDICAPPED WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID ";

        /// <summary>
        /// Inactive recharge-info count for the exact user, RI_ID and card image; decides the
        /// branch in UpdateCardsxAppsRechargeInfo.
        /// </summary>
        private const string QUERYSCALARCARDIMAGESXAPPSXRECHARGEINFO = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE USR_ID = >>USR_ID"
                        + " AND RI_ID = >>RI_ID AND CI_ID = >>CI_ID AND CIAPPRI_STATUS = 'I' ";

        /// <summary>
        /// Source rows for the recharge-info insert branch: all recharge links of the user on this
        /// card image, any RI_ID and any status.
        /// </summary>
        private const string QUERYSELECTDT1 = "SELECT * FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID ";

        /// <summary>
        /// Inactive system-user count for the exact user, SU_ID and card image; decides the branch
        /// in UpdateCardsxAppsSystemUsers.
        /// </summary>
        private const string SELECTSCALARUPDATECARDSXAPPSSYSTEMUSERS = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXSYSTEMUSERS WHERE USR_ID = >>USR_ID"
                        + " AND SU_ID = >>SU_ID AND CI_ID = >>CI_ID AND CIAPPSU_STATUS = 'I' ";

        /// <summary>
        /// Source rows for the system-user insert branch: all system-user links of the user on this
        /// card image.
        /// </summary>
        private const string SELECTDATATABLE1 = "SELECT * FROM CARDIMAGESXAPPSXSYSTEMUSERS WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID ";

        /// <summary>
        /// Inactive personnel count for the exact user, PRS_ID and card image; decides the branch
        /// in UpdateCardsxAppsPersonnel.
        /// </summary>
        private const string QUERYSCALARUPDATECARDSXAPPSPERSONNEL = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXPERSONNEL WHERE USR_ID = >>USR_ID"
                        + " AND PRS_ID = >>PRS_ID AND CI_ID = >>CI_ID AND CIAPPPRS_STATUS = 'I' ";

        /// <summary>
        /// Source rows for the personnel insert branch, read through SqlQuery rather than
        /// SelectCommand.
        /// </summary>
        private const string SELECTDATATABLE2 =  "SELECT * FROM CARDIMAGESXAPPSXPERSONNEL WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID";

        /// <summary>
        /// Inactive elderly count for the exact user, EY_ID and card image; decides the branch in
        /// UpdateCardsxAppsElderlies.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXELDERLIES = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXELDERLIES WHERE USR_ID = >>USR_ID"
                        + " AND EY_ID = >>EY_ID AND CI_ID = >>CI_ID AND CIAPPEY_STATUS = 'I' ";

        /// <summary>
        /// Source rows for the elderly insert branch: all elderly links of the user on this card
        /// image.
        /// </summary>
        private const string SELECTDATATABLE3 = "SELECT * FROM CARDIMAGESXAPPSXELDERLIES WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID ";

        /// <summary>
        /// Inactive student count for the exact user, STU_ID and card image; decides the branch in
        /// UpdateCardsxAppsStudents.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXSTUDENTS = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXSTUDENTS WHERE USR_ID = >>USR_ID"
                        + " AND STU_ID = >>STU_ID AND CI_ID = >>CI_ID AND CIAPPSTU_STATUS = 'I' ";

        /// <summary>
        /// Despite the SCALAR in its name this returns whole rows; UpdateCardsxAppsStudents reads
        /// it as a DataTable to copy card keys.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXSTUDENTS1 = "SELECT * FROM CARDIMAGESXAPPSXSTUDENTS WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID ";

        /// <summary>
        /// Counts active handicapped links on the same user and card image whose HC_ID differs from
        /// the one given; RemoveCardsxAppsHandicapped throws when this is zero, so another active
        /// HC_ID must remain.
        /// </summary>
        private const string QUERYSCALARCARDIMAGESXAPPSXHANDICAPPED = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXHANDICAPPED WHERE CIAPPHC_STATUS='A' AND USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND HC_ID != >>HC_ID";

        /// <summary>
        /// Same "another active link must remain" count for system users, comparing SU_ID with !=;
        /// used by RemoveCardsxAppsSystemUsers.
        /// </summary>
        private const string QUERYSCALARCARDIMAGESXAPPSXSYSTEMUSERS = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXSYSTEMUSERS WHERE CIAPPSU_STATUS='A' AND USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND SU_ID != >>SU_ID";

        /// <summary>
        /// Same "another active link must remain" count for elderlies, comparing EY_ID with !=;
        /// used by RemoveCardsxAppsElderlies.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXELDERLIES1 = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXELDERLIES WHERE CIAPPEY_STATUS='A' AND USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND EY_ID != >>EY_ID";

        /// <summary>
        /// Same "another active link must remain" count for personnel, comparing PRS_ID with !=;
        /// used by RemoveCardsxAppsPersonnel.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXPERSONNEL = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXPERSONNEL WHERE CIAPPPRS_STATUS='A' AND USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND PRS_ID != >>PRS_ID";

        /// <summary>
        /// Same "another active link must remain" count for recharge info, comparing RI_ID with !=;
        /// used by RemoveCardsxAppsRechargeInfo.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXRECHARGEINFO = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CIAPPRI_STATUS='A' AND USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND RI_ID != >>RI_ID";

        /// <summary>
        /// Same "another active link must remain" count for students, comparing STU_ID with !=;
        /// used by RemoveCardsxAppsStudents.
        /// </summary>
        private const string SELECTSCALARCARDIMAGESXAPPSXSTUDENTS2 = "SELECT COUNT(1) FROM CARDIMAGESXAPPSXSTUDENTS WHERE CIAPPSTU_STATUS='A' AND USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND STU_ID != >>STU_ID";


        /// <summary>
        /// Same text as SELECTSCALARUT_TYPE; UpdateCardsxAppsGeneric resolves the type code through
        /// this constant.
        /// </summary>
        private const string SELECTSCALARUSERTYPES = "SELECT UT_TYPE "
                                                 + "  FROM USERTYPES "
                                                 + " WHERE USERTYPES.UT_ID = >>UT_ID";

        /// <summary>
        /// Tras os campos existentes
        /// </summary>
        private const string SELECTDATATABLE4 = "SELECT * FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID"
                        + " AND CI_ID = >>CI_ID";

        /// <summary>
        /// Same text again; RemoveCardsxAppsGeneric resolves the type code through this constant.
        /// </summary>
        private const string SELECTSCALARUSERTYPES1 = "SELECT UT_TYPE "
                                                    + "  FROM USERTYPES "
                                                    + " WHERE USERTYPES.UT_ID = >>UT_ID";

        #endregion

        #region METODOS



        /// <summary>
        /// Retorna os campos
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pUT_ID">Tipo de usuário</param>
        /// <returns>Tabela </returns>
        public static DataTable ReturnFields(decimal pUSR_ID, int pUT_ID)
        {
            // The switch key is not pUT_ID itself but the UT_TYPE stored for it, so different
            // UT_ID rows sharing one type code pick the same query; pUT_ID is bound again later to
            // filter USERSXUSERTYPES.
            SqlQuery sqld = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARUT_TYPE);
            sqld.AddParameter("UT_ID", pUT_ID);
            // Convert.ToInt32 turns the scalar into the int compared with the constants cast to
            // int in each case label; a DBNull result would throw InvalidCastException.
            int type = Convert.ToInt32(sqld.ExecuteScalar());
            // The switch has no default branch, so a type code outside the eight cases leaves q at
            // this starting value.
            string q = string.Empty;
            switch (type)
            {
                // Each per-type case joins its link table to the detail table on the type ID, to
                // USERSXUSERTYPES on the user and the detail row's USRUT_SEQNBR, and to
                // CARDSXUSERS on user, issuer and card image, keeping only status 'A'.
                case (int)Constants.USERTYPE_STUDENT:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXSTUDENTS.USR_ID, CARDIMAGESXAPPSXSTUDENTS.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXSTUDENTS \r\n                        JOIN STUDENTS ON CARDIMAGESXAPPSXSTUDENTS.STU_ID = STUDENTS.STU_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXSTUDENTS.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXSTUDENTS.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXSTUDENTS.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXSTUDENTS.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND STUDENTS.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXSTUDENTS.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPSTU_STATUS = 'A'";
                    break;
                // Personnel variant of the same join, through PERSONNEL.PRS_ID and
                // CIAPPPRS_STATUS.
                case (int)Constants.USERTYPE_PERSONNEL:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXPERSONNEL.USR_ID, CARDIMAGESXAPPSXPERSONNEL.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXPERSONNEL \r\n                        JOIN PERSONNEL ON CARDIMAGESXAPPSXPERSONNEL.PRS_ID = PERSONNEL.PRS_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXPERSONNEL.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXPERSONNEL.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXPERSONNEL.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXPERSONNEL.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND PERSONNEL.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXPERSONNEL.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPPRS_STATUS = 'A'";
                    break;
                // Elderly variant, through ELDERLIES.EY_ID and CIAPPEY_STATUS.
                case (int)Constants.USERTYPE_ELDERLIES:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXELDERLIES.USR_ID, CARDIMAGESXAPPSXELDERLIES.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXELDERLIES \r\n                        JOIN ELDERLIES ON CARDIMAGESXAPPSXELDERLIES.EY_ID = ELDERLIES.EY_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXELDERLIES.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXELDERLIES.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXELDERLIES.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXELDERLIES.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND ELDERLIES.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXELDERLIES.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPEY_STATUS = 'A'";
                    break;
                // Handicapped variant, through HANDICAPPED.HC_ID and CIAPPHC_STATUS; attendants of
                // handicapped users have their own case below.
                case (int)Constants.USERTYPE_HANDICAPPED:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXHANDICAPPED.USR_ID, CARDIMAGESXAPPSXHANDICAPPED.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXHANDICAPPED \r\n                        JOIN HANDICAPPED ON CARDIMAGESXAPPSXHANDICAPPED.HC_ID = HANDICAPPED.HC_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXHANDICAPPED.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXHANDICAPPED.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXHANDICAPPED.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXHANDICAPPED.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND HANDICAPPED.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXHANDICAPPED.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPHC_STATUS = 'A'";
                    break;
                // System-user variant, through SYSTEMUSERS.SU_ID and CIAPPSU_STATUS.
                case (int)Constants.USERTYPE_SYSTEMUSER:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXsystemusers.USR_ID, CARDIMAGESXAPPSXsystemusers.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXsystemusers \r\n                        JOIN systemusers ON CARDIMAGESXAPPSXsystemusers.SU_ID = systemusers.SU_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXsystemusers.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXsystemusers.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXsystemusers.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXsystemusers.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND systemusers.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXsystemusers.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPSU_STATUS = 'A'";
                    break;
                // Recharge-machine and recharge-card types use identical query text, both reading
                // the recharge link table joined to RECHARGEINFO on RI_ID.
                case (int)Constants.USERTYPE_RECHARGEMACHINE:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXrechargeinfo.USR_ID, CARDIMAGESXAPPSXrechargeinfo.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXrechargeinfo \r\n                        JOIN rechargeinfo ON CARDIMAGESXAPPSXrechargeinfo.RI_ID = rechargeinfo.RI_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXrechargeinfo.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXrechargeinfo.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND rechargeinfo.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXrechargeinfo.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPRI_STATUS = 'A'";
                    break;
                // Same text as the recharge-machine case, so both type codes return the same rows
                // for a given user and UT_ID.
                case (int)Constants.USERTYPE_RECHARGECARD:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXrechargeinfo.USR_ID, CARDIMAGESXAPPSXrechargeinfo.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXrechargeinfo \r\n                        JOIN rechargeinfo ON CARDIMAGESXAPPSXrechargeinfo.RI_ID = rechargeinfo.RI_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXrechargeinfo.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXrechargeinfo.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND rechargeinfo.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXrechargeinfo.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPRI_STATUS = 'A'";
                    break;
                // Attendants have no link table of their own: the query starts from
                // CARDIMAGESXAPPLICATIONS and its CARDSXUSERSXAPPLICATIONS rows, follows HCUSR_ID
                // to HANDICAPPED and HANDICAPPEDXATTENDANT, and matches USERSXUSERTYPES on the
                // attendant's USR_ID. So USR_ID filters the application owner while UT_ID filters
                // the attendant's user type, and both the application and the attendant link must
                // be 'A'. ISS_ID and CD_ID appear in swapped column order compared with the other
                // cases.
                case (int)Constants.USERTYPE_HANDICAPPED_ATTENDANT:
                    q = @"SELECT DISTINCT CIAPP.USR_ID,
                                 CIAPP.CI_ID,
                                 USRUT.UT_ID,
                                 CARDSXUSERS.ISS_ID, 
                                 CARDSXUSERS.CD_ID, 
                                 CARDSXUSERS.CRD_SNR                             
                            FROM CARDIMAGESXAPPLICATIONS CIAPP
                           INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                              ON CRDUSRAPP.APP_ISS_ID   = CIAPP.ISS_ID
                             AND CRDUSRAPP.APP_ID       = CIAPP.APP_ID
                             AND CRDUSRAPP.CIAPP_SEQNBR = CIAPP.CIAPP_SEQNBR
                             AND CRDUSRAPP.CI_ID        = CIAPP.CI_ID
                             AND CRDUSRAPP.USR_ID       = CIAPP.USR_ID
                           INNER JOIN HANDICAPPED HC
                              ON HC.USR_ID = CIAPP.HCUSR_ID
                           INNER JOIN HANDICAPPEDXATTENDANT HCAT
                              ON HCAT.HC_ID             = HC.HC_ID
                           INNER JOIN USERSXUSERTYPES USRUT
                              ON USRUT.USR_ID           = HCAT.USR_ID
                           INNER JOIN CARDSXUSERS
                              ON CARDSXUSERS.ISS_ID  = CRDUSRAPP.ISS_ID
                             AND CARDSXUSERS.CD_ID   = CRDUSRAPP.CD_ID
                             AND CARDSXUSERS.CRD_SNR = CRDUSRAPP.CRD_SNR
                             AND CARDSXUSERS.CI_ID   = CRDUSRAPP.CI_ID
                             AND CARDSXUSERS.USR_ID  = CRDUSRAPP.USR_ID
                           WHERE CIAPP.USR_ID        = >>USR_ID
                             AND USRUT.UT_ID         = >>UT_ID
                             AND CIAPP.CIAPP_STATUS  = 'A'
                             AND HCAT.HCAT_STATUS    = 'A'";
                    break;
            }
            // Both markers are bound for every case; each of the eight query texts uses >>USR_ID
            // and >>UT_ID.
            SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), q);
            sq.AddParameter("USR_ID",  pUSR_ID);
            sq.AddParameter("UT_ID", pUT_ID);
            // Appending after binding works because each case joins CARDSXUSERS under that exact
            // unaliased name and none has its own ORDER BY; rows come back grouped by issuer, then
            // card, then serial.
            sq.Query = sq.Query + " ORDER BY CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR";
            return sq.ExecuteDataTable();
        }

        /// <summary>
        /// Retorna os campos pra aba de recarga do portal
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pUT_ID">Tipo de usuário</param>
        /// <returns>Tabela </returns>

        public static DataTable ReturnFieldsRechargePortal(decimal pUSR_ID, int pUT_ID)
        {
            // Same type lookup as ReturnFields; the cases match it except recharge machines, and
            // no ORDER BY is appended, so row order is left to the database.
            SqlQuery sqld = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARUT_TYPE);
            sqld.AddParameter("UT_ID", pUT_ID);
            // The type code is compared against the constants cast to int, as in ReturnFields.
            int type = Convert.ToInt32(sqld.ExecuteScalar());
            string q = string.Empty;
            // Seven cases here; the handicapped-attendant code handled by ReturnFields has no case
            // in this switch.
            switch (type)
            {
                // The student, personnel, elderly, handicapped, system-user and recharge-card
                // texts repeat the ReturnFields text for those types.
                case (int)Constants.USERTYPE_STUDENT:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXSTUDENTS.USR_ID, CARDIMAGESXAPPSXSTUDENTS.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXSTUDENTS \r\n                        JOIN STUDENTS ON CARDIMAGESXAPPSXSTUDENTS.STU_ID = STUDENTS.STU_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXSTUDENTS.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXSTUDENTS.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXSTUDENTS.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXSTUDENTS.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND STUDENTS.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXSTUDENTS.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPSTU_STATUS = 'A'";
                    break;
                case (int)Constants.USERTYPE_PERSONNEL:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXPERSONNEL.USR_ID, CARDIMAGESXAPPSXPERSONNEL.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXPERSONNEL \r\n                        JOIN PERSONNEL ON CARDIMAGESXAPPSXPERSONNEL.PRS_ID = PERSONNEL.PRS_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXPERSONNEL.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXPERSONNEL.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXPERSONNEL.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXPERSONNEL.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND PERSONNEL.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXPERSONNEL.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPPRS_STATUS = 'A'";
                    break;
                case (int)Constants.USERTYPE_ELDERLIES:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXELDERLIES.USR_ID, CARDIMAGESXAPPSXELDERLIES.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXELDERLIES \r\n                        JOIN ELDERLIES ON CARDIMAGESXAPPSXELDERLIES.EY_ID = ELDERLIES.EY_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXELDERLIES.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXELDERLIES.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXELDERLIES.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXELDERLIES.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND ELDERLIES.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXELDERLIES.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPEY_STATUS = 'A'";
                    break;
                case (int)Constants.USERTYPE_HANDICAPPED:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXHANDICAPPED.USR_ID, CARDIMAGESXAPPSXHANDICAPPED.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXHANDICAPPED \r\n                        JOIN HANDICAPPED ON CARDIMAGESXAPPSXHANDICAPPED.HC_ID = HANDICAPPED.HC_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXHANDICAPPED.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXHANDICAPPED.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXHANDICAPPED.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXHANDICAPPED.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND HANDICAPPED.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXHANDICAPPED.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPHC_STATUS = 'A'";
                    break;
                case (int)Constants.USERTYPE_SYSTEMUSER:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXsystemusers.USR_ID, CARDIMAGESXAPPSXsystemusers.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXsystemusers \r\n                        JOIN systemusers ON CARDIMAGESXAPPSXsystemusers.SU_ID = systemusers.SU_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXsystemusers.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXsystemusers.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXsystemusers.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXsystemusers.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND systemusers.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXsystemusers.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPSU_STATUS = 'A'";
                    break;
                // Recharge machines use a different shape: no join to RECHARGEINFO and no
                // CIAPPRI_STATUS filter, keeping card rows whose CRDUSR_STATUS is 'A' or 'T', and
                // returning CIAPPRI_STATUS in place of UT_ID, so a caller reading a UT_ID column
                // gets none for this type.
                case (int)Constants.USERTYPE_RECHARGEMACHINE:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXrechargeinfo.USR_ID,  \r\n                        CARDIMAGESXAPPSXrechargeinfo.CI_ID,  \r\n                        CARDSXUSERS.CD_ID, \r\n                        CARDSXUSERS.ISS_ID, \r\n                        CARDSXUSERS.CRD_SNR,\r\n                        CARDIMAGESXAPPSXRECHARGEINFO.CIAPPRI_STATUS \r\n                        FROM CARDIMAGESXAPPSXrechargeinfo  \r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = CARDSXUSERS.USR_ID \r\n                        AND CARDIMAGESXAPPSXrechargeinfo.Ci_Id = CARDSXUSERS.CI_ID \r\n                        AND CARDIMAGESXAPPSXrechargeinfo.ISS_ID = CARDSXUSERS.ISS_ID \r\n                        AND CARDIMAGESXAPPSXrechargeinfo.CI_ID = CARDSXUSERS.CI_ID \r\n                        WHERE CARDIMAGESXAPPSXrechargeinfo.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID\r\n                        AND CARDSXUSERS.crdusr_status in ('A', 'T')";


                    break;
                // Recharge cards keep the ReturnFields query, including the 'A' filter on
                // CIAPPRI_STATUS, so the two recharge types differ here while they match in
                // ReturnFields.
                case (int)Constants.USERTYPE_RECHARGECARD:
                    q = "SELECT DISTINCT CARDIMAGESXAPPSXrechargeinfo.USR_ID, CARDIMAGESXAPPSXrechargeinfo.CI_ID, USERSXUSERTYPES.UT_ID,CARDSXUSERS.CD_ID,CARDSXUSERS.ISS_ID,CARDSXUSERS.CRD_SNR\r\n                        FROM CARDIMAGESXAPPSXrechargeinfo \r\n                        JOIN rechargeinfo ON CARDIMAGESXAPPSXrechargeinfo.RI_ID = rechargeinfo.RI_ID\r\n                        JOIN USERSXUSERTYPES \r\n                        ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = USERSXUSERTYPES.USR_ID\r\n                        JOIN CARDSXUSERS ON CARDIMAGESXAPPSXrechargeinfo.USR_ID = CARDSXUSERS.USR_ID\r\n                        AND CARDIMAGESXAPPSXrechargeinfo.ISS_ID = CARDSXUSERS.ISS_ID\r\n                        AND CARDIMAGESXAPPSXrechargeinfo.CI_ID = CARDSXUSERS.CI_ID\r\n                        AND rechargeinfo.USRUT_SEQNBR = USERSXUSERTYPES.USRUT_SEQNBR\r\n                        WHERE CARDIMAGESXAPPSXrechargeinfo.USR_ID = >>USR_ID\r\n                        AND USERSXUSERTYPES.UT_ID = >>UT_ID AND CIAPPRI_STATUS = 'A'";
                    break;
            }
            // Both markers are bound, though the recharge-machine text above still uses >>UT_ID
            // only through USERSXUSERTYPES.
            SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), q);
            sq.AddParameter("USR_ID", pUSR_ID);
            sq.AddParameter("UT_ID", pUT_ID);
            // Returned without sorting; callers that need a stable order must sort the table
            // themselves.
            return sq.ExecuteDataTable();
        }

        /// <summary>
        /// Retorna a quantidade de matrículas para aquele número de carteirinha
        /// </summary>
        /// <returns>Quantidade</returns>
        public static int ReturnCountStudent(decimal pUSR_ID, decimal pSTU_ID, decimal pCI_ID)
        {
            // Runs the active student count for all three keys; the result is 0 when no active
            // link exists and can exceed 1 when several application rows share the same user,
            // student and card image.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNTSTUDENT);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("STU_ID", pSTU_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            // COUNT returns a numeric row, so Convert.ToInt32 always has a value; a count above
            // Int32.MaxValue would throw OverflowException.
            return Convert.ToInt32(sql.ExecuteScalar());
        }

        /// <summary>
        /// Retorna a quantidade de matrículas para aquele número de carteirinha
        /// </summary>
        /// <returns>Quantidade</returns>
        public static int ReturnCountRechargeInfo(decimal pUSR_ID, decimal pRI_ID, decimal pCI_ID)
        {
            // Recharge-info count with the same shape as ReturnCountStudent, keyed by RI_ID.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNTRECHARGEINFO);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("RI_ID", pRI_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            return Convert.ToInt32(sql.ExecuteScalar());
        }

        /// <summary>
        /// Retorna a quantidade de matrículas para aquele número de carteirinha
        /// </summary>
        /// <returns>Quantidade</returns>
        public static int ReturnCountPersonnel(decimal pUSR_ID, decimal pPRS_ID, decimal pCI_ID)
        {
            // Personnel count with the same shape, keyed by PRS_ID.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNTPERSONNEL);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("PRS_ID", pPRS_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            return Convert.ToInt32(sql.ExecuteScalar());
        }

        /// <summary>
        /// Retorna a quantidade de matrículas para aquele número de carteirinha
        /// </summary>
        /// <returns>Quantidade</returns>
        public static int ReturnCountHandicapped(decimal pUSR_ID, decimal pHC_ID, decimal pCI_ID)
        {
            // Handicapped count with the same shape, keyed by HC_ID.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNTHANDICAPPED);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("HC_ID", pHC_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            return Convert.ToInt32(sql.ExecuteScalar());
        }

        /// <summary>
        /// Retorna a quantidade de matrículas para aquele número de carteirinha
        /// </summary>
        /// <returns>Quantidade</returns>
        public static int ReturnCountSystemUsers(decimal pUSR_ID, decimal pSU_ID, decimal pCI_ID)
        {
            // System-user count with the same shape, keyed by SU_ID.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNTSYSTEMUSERS);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("SU_ID", pSU_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            return Convert.ToInt32(sql.ExecuteScalar());
        }

        /// <summary>
        /// Retorna a quantidade de matrículas para aquele número de carteirinha
        /// </summary>
        /// <returns>Quantidade</returns>
        public static int ReturnCountElderlies(decimal pUSR_ID, decimal pEY_ID, decimal pCI_ID)
        {
            // Elderly count with the same shape, keyed by EY_ID.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNTELDERLIES);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("EY_ID", pEY_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            return Convert.ToInt32(sql.ExecuteScalar());
        }

        /// <summary>
        /// Atualiza o status do Aluno Deficiente 
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pHC_ID">HC</param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsHandicapped(decimal pUSR_ID, decimal pHC_ID, decimal pCI_ID, string pLogin)
        {
            // Asks whether an inactive link exists for this exact user, HC_ID and card image; the
            // answer chooses between reactivating that link and creating new ones.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCOUNT1);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("HC_ID", pHC_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            int count = Convert.ToInt32(sql.ExecuteScalar());
            // Zero inactive links: new links are built from the handicapped rows already stored
            // for this user and card image.
            if (count == 0)
            {
                // SelectCommand binds the >>USR_ID and >>CI_ID markers from typed Fields; because
                // the source is the handicapped table itself, a user with no handicapped rows on
                // this card image yields an empty table and nothing is inserted.
                SelectCommand sel = new SelectCommand(QUERYSELECTDT);
                sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                sel.Fields.Add("CI_ID", pCI_ID, ItemType.Decimal);
                DataTable dt = sel.ReturnData(DataBase.Instance.CreateDatabase());
                // One insert per source row: with source rows for two APP_IDs, two rows carrying
                // the new HC_ID are inserted, each keeping its own ISS_ID, APP_ID and
                // CIAPP_SEQNBR.
                foreach (DataRow dr in dt.Rows)
                {
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSXHANDICAPPED");
                    // Keys pass through Convert.ToInt32 before being sent as decimals, so a
                    // fractional value is rounded to the nearest integer with ties to even, a
                    // value outside Int32 range throws OverflowException, and a null column throws
                    // InvalidCastException.
                    ins.Fields.Add("USR_ID", Convert.ToInt32(dr["usr_id"]), ItemType.Decimal);
                    ins.Fields.Add("CI_ID", Convert.ToInt32(dr["ci_id"]), ItemType.Decimal);
                    ins.Fields.Add("ISS_ID", Convert.ToInt32(dr["iss_id"]), ItemType.Decimal);
                    ins.Fields.Add("APP_ID", Convert.ToInt32(dr["app_id"]), ItemType.Decimal);
                    ins.Fields.Add("CIAPP_SEQNBR", Convert.ToInt32(dr["ciapp_seqnbr"]), ItemType.Decimal);
                    ins.Fields.Add("HC_ID", pHC_ID, ItemType.Decimal);
                    // New links start active, with the current local time from DateTime.Now and
                    // pLogin as registration data.
                    ins.Fields.Add("CIAPPHC_STATUS", "A");
                    ins.Fields.Add("CIAPPHC_REGDATE", DateTime.Now, ItemType.Date);
                    ins.Fields.Add("CIAPPHC_REGUSER", pLogin);
                    // Each insert runs as its own command on a fresh handle; if a later row
                    // throws, the loop ends after the earlier Execute calls have already run.
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // At least one inactive link exists: every row for this user, HC_ID and card image
                // goes back to 'A', whatever its APP_ID, and the registration columns stay as they
                // were.
                UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXHANDICAPPED");
                upd.Fields.Add("CIAPPHC_STATUS", "A");
                // The <<NAME markers in Condition take the Conditions entries added under the same
                // names below.
                upd.Condition = "WHERE USR_ID = <<USR_ID AND HC_ID = <<HC_ID AND CI_ID = <<CI_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Conditions.Add("HC_ID", pHC_ID, ItemType.Decimal);
                upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);

                upd.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Atualiza o status do CardsXApps Recharge Info para Activo 
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pRI_ID">RI_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsRechargeInfo(decimal pUSR_ID, decimal pRI_ID, decimal pCI_ID, string pLogin)
        {
            // Same reactivate-or-create logic as the handicapped version, keyed by RI_ID on the
            // recharge link table.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSCALARCARDIMAGESXAPPSXRECHARGEINFO);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("RI_ID", pRI_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            int count = Convert.ToInt32(sql.ExecuteScalar());
            // Zero inactive recharge links leads to copying card keys from the user's existing
            // recharge rows on this card image.
            if (count == 0)
            {
                SelectCommand sel = new SelectCommand(QUERYSELECTDT1);
                sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                sel.Fields.Add("CI_ID", pCI_ID, ItemType.Decimal);
                DataTable dt = sel.ReturnData(DataBase.Instance.CreateDatabase());
                // One new recharge link per source row, each carrying pRI_ID and status 'A'.
                foreach (DataRow dr in dt.Rows)
                {
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSXRECHARGEINFO");
                    // Same Convert.ToInt32 rounding and overflow rules as in the handicapped
                    // insert apply to these keys.
                    ins.Fields.Add("USR_ID", Convert.ToInt32(dr["usr_id"]), ItemType.Decimal);
                    ins.Fields.Add("CI_ID", Convert.ToInt32(dr["ci_id"]), ItemType.Decimal);
                    ins.Fields.Add("ISS_ID", Convert.ToInt32(dr["iss_id"]), ItemType.Decimal);
                    ins.Fields.Add("APP_ID", Convert.ToInt32(dr["app_id"]), ItemType.Decimal);
                    ins.Fields.Add("CIAPP_SEQNBR", Convert.ToInt32(dr["ciapp_seqnbr"]), ItemType.Decimal);
                    ins.Fields.Add("RI_ID", pRI_ID, ItemType.Decimal);
                    ins.Fields.Add("CIAPPRI_STATUS", "A");
                    ins.Fields.Add("CIAPPRI_REGDATE", DateTime.Now, ItemType.Date);
                    // pLogin is stored as the registering user of each new row.
                    ins.Fields.Add("CIAPPRI_REGUSER", pLogin);
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // Reactivates every recharge row for this user, RI_ID and card image, leaving
                // registration data untouched.
                UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXRECHARGEINFO");
                upd.Fields.Add("CIAPPRI_STATUS", "A");
                upd.Condition = "WHERE USR_ID = <<USR_ID AND RI_ID = <<RI_ID AND CI_ID = <<CI_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Conditions.Add("RI_ID", pRI_ID, ItemType.Decimal);
                upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
                upd.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Atualiza o CardsXApps Ativando System Users caso a pessoa não esteja no CardXApps System Users
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pSU_ID">AL_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsSystemUsers(decimal pUSR_ID, decimal pSU_ID, decimal pCI_ID, string pLogin)
        {
            // Same reactivate-or-create logic, keyed by SU_ID on the system-user link table.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARUPDATECARDSXAPPSSYSTEMUSERS);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("SU_ID", pSU_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            int count = Convert.ToInt32(sql.ExecuteScalar());
            // Zero inactive system-user links leads to copying card keys from the user's existing
            // system-user rows.
            if (count == 0)
            {
                SelectCommand sel = new SelectCommand(SELECTDATATABLE1);
                sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                sel.Fields.Add("CI_ID", pCI_ID, ItemType.Decimal);
                DataTable dt = sel.ReturnData(DataBase.Instance.CreateDatabase());
                // One new system-user link per source row; an empty source table inserts nothing.
                foreach (DataRow dr in dt.Rows)
                {
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSXSYSTEMUSERS");
                    // Same Convert.ToInt32 rounding and overflow rules as in the handicapped
                    // insert apply to these keys.
                    ins.Fields.Add("USR_ID", Convert.ToInt32(dr["usr_id"]), ItemType.Decimal);
                    ins.Fields.Add("CI_ID", Convert.ToInt32(dr["ci_id"]), ItemType.Decimal);
                    ins.Fields.Add("ISS_ID", Convert.ToInt32(dr["iss_id"]), ItemType.Decimal);
                    ins.Fields.Add("APP_ID", Convert.ToInt32(dr["app_id"]), ItemType.Decimal);
                    ins.Fields.Add("CIAPP_SEQNBR", Convert.ToInt32(dr["ciapp_seqnbr"]), ItemType.Decimal);
                    ins.Fields.Add("SU_ID", pSU_ID, ItemType.Decimal);
                    ins.Fields.Add("CIAPPSU_STATUS", "A");
                    ins.Fields.Add("CIAPPSU_REGDATE", DateTime.Now, ItemType.Date);
                    ins.Fields.Add("CIAPPSU_REGUSER", pLogin);
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // Reactivates every system-user row for this user, SU_ID and card image.
                UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXSYSTEMUSERS");
                upd.Fields.Add("CIAPPSU_STATUS", "A");
                upd.Condition = "WHERE USR_ID = <<USR_ID AND SU_ID = <<SU_ID AND CI_ID = <<CI_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Conditions.Add("SU_ID", pSU_ID, ItemType.Decimal);
                upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
                upd.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Atualiza o CardsXApps Ativando Personnel caso a pessoa não esteja no CardXApps Personnel
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pPRS_ID">PRS_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsPersonnel(decimal pUSR_ID, decimal pPRS_ID, decimal pCI_ID, string pLogin)
        {
            // Same reactivate-or-create logic, keyed by PRS_ID on the personnel link table.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSCALARUPDATECARDSXAPPSPERSONNEL);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("PRS_ID", pPRS_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            int count = Convert.ToInt32(sql.ExecuteScalar());
            // Zero inactive personnel links leads to copying card keys from the user's existing
            // personnel rows.
            if (count == 0)
            {
                // Source rows come through SqlQuery.ExecuteDataTable rather than SelectCommand;
                // parameters are bound by name, so adding CI_ID before USR_ID does not change the
                // result.
                SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTDATATABLE2);
                sq.AddParameter("CI_ID", pCI_ID);
                sq.AddParameter("USR_ID", pUSR_ID);
                DataTable dt = sq.ExecuteDataTable();
                // One new personnel link per source row; an empty source table inserts nothing.
                foreach (DataRow dr in dt.Rows)
                {
                    // Esta consulta insere os dados no CardsXApps Personnel
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSXPERSONNEL");
                    // Same Convert.ToInt32 rounding and overflow rules as in the handicapped
                    // insert apply to these keys.
                    ins.Fields.Add("USR_ID", Convert.ToInt32(dr["usr_id"]), ItemType.Decimal);
                    ins.Fields.Add("CI_ID", Convert.ToInt32(dr["ci_id"]), ItemType.Decimal);
                    ins.Fields.Add("ISS_ID", Convert.ToInt32(dr["iss_id"]), ItemType.Decimal);
                    ins.Fields.Add("APP_ID", Convert.ToInt32(dr["app_id"]), ItemType.Decimal);
                    ins.Fields.Add("CIAPP_SEQNBR", Convert.ToInt32(dr["ciapp_seqnbr"]), ItemType.Decimal);
                    ins.Fields.Add("PRS_ID", pPRS_ID, ItemType.Decimal);
                    ins.Fields.Add("CIAPPPRS_STATUS", "A");
                    // Registration date is the local time of this insert, taken separately for
                    // each row.
                    ins.Fields.Add("CIAPPPRS_REGDATE", DateTime.Now, ItemType.Date);
                    ins.Fields.Add("CIAPPPRS_REGUSER", pLogin);
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // Reactivates every personnel row for this user, PRS_ID and card image.
                UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXPERSONNEL");
                upd.Fields.Add("CIAPPPRS_STATUS", "A");
                upd.Condition = "WHERE USR_ID = <<USR_ID AND PRS_ID = <<PRS_ID AND CI_ID = <<CI_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Conditions.Add("PRS_ID", pPRS_ID, ItemType.Decimal);
                upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
                upd.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Atualiza o CardsXApps Ativando Elderlies caso a pessoa não esteja no CardXApps Elderlies
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pEY_ID">EY_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsElderlies(decimal pUSR_ID, decimal pEY_ID, decimal pCI_ID, string pLogin)
        {
            // Same reactivate-or-create logic, keyed by EY_ID on the elderly link table.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXELDERLIES);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("EY_ID", pEY_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            int count = Convert.ToInt32(sql.ExecuteScalar());
            // Zero inactive elderly links leads to copying card keys from the user's existing
            // elderly rows.
            if (count == 0)
            {
                // Source rows come through SqlQuery.ExecuteDataTable, as in the personnel version.
                SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTDATATABLE3);
                sq.AddParameter("USR_ID", pUSR_ID);
                sq.AddParameter("CI_ID", pCI_ID);
                DataTable dt = sq.ExecuteDataTable();
                // One new elderly link per source row; an empty source table inserts nothing.
                foreach (DataRow dr in dt.Rows)
                {
                    // Esta consulta insere os dados no CardsXApps Elderlies
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSXELDERLIES");
                    // Same Convert.ToInt32 rounding and overflow rules as in the handicapped
                    // insert apply to these keys.
                    ins.Fields.Add("USR_ID", Convert.ToInt32(dr["usr_id"]), ItemType.Decimal);
                    ins.Fields.Add("CI_ID", Convert.ToInt32(dr["ci_id"]), ItemType.Decimal);
                    ins.Fields.Add("ISS_ID", Convert.ToInt32(dr["iss_id"]), ItemType.Decimal);
                    ins.Fields.Add("APP_ID", Convert.ToInt32(dr["app_id"]), ItemType.Decimal);
                    ins.Fields.Add("CIAPP_SEQNBR", Convert.ToInt32(dr["ciapp_seqnbr"]), ItemType.Decimal);
                    ins.Fields.Add("EY_ID", pEY_ID, ItemType.Decimal);
                    ins.Fields.Add("CIAPPEY_STATUS", "A");
                    // The registration date is passed with ItemType.Date, as in the
                    // handicapped, recharge and system-user versions.
                    ins.Fields.Add("CIAPPEY_REGDATE", DateTime.Now, ItemType.Date);
                    ins.Fields.Add("CIAPPEY_REGUSER", pLogin);
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // Reactivates every elderly row for this user, EY_ID and card image.
                UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXELDERLIES");
                upd.Fields.Add("CIAPPEY_STATUS", "A");
                upd.Condition = "WHERE USR_ID = <<USR_ID AND EY_ID =  <<EY_ID AND CI_ID = <<CI_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Conditions.Add("EY_ID", pEY_ID, ItemType.Decimal);
                upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
                upd.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Atualiza o CardsXApps Ativando Students caso a pessoa não esteja no CardXApps Students
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pSTU_ID">STU_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsStudents(decimal pUSR_ID, decimal pSTU_ID, decimal pCI_ID, string pLogin)
        {
            // Same reactivate-or-create logic, keyed by STU_ID on the student link table.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXSTUDENTS);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("STU_ID", pSTU_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            int count = Convert.ToInt32(sql.ExecuteScalar());
            // Zero inactive student links leads to copying card keys from the user's existing
            // student rows.
            if (count == 0)
            {

                // Source rows come through SqlQuery.ExecuteDataTable using the row-returning
                // student query.
                SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXSTUDENTS1);
                sq.AddParameter("USR_ID", pUSR_ID);
                sq.AddParameter("CI_ID", pCI_ID);
                DataTable dt = sq.ExecuteDataTable();
                // One new student link per source row; an empty source table inserts nothing.
                foreach (DataRow dr in dt.Rows)
                {
                    // Esta consulta insere os dados no CardsXApps Students
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSXSTUDENTS");
                    // Same Convert.ToInt32 rounding and overflow rules as in the handicapped
                    // insert apply to these keys.
                    ins.Fields.Add("USR_ID", Convert.ToInt32(dr["usr_id"]), ItemType.Decimal);
                    ins.Fields.Add("CI_ID", Convert.ToInt32(dr["ci_id"]), ItemType.Decimal);
                    ins.Fields.Add("ISS_ID", Convert.ToInt32(dr["iss_id"]), ItemType.Decimal);
                    ins.Fields.Add("APP_ID", Convert.ToInt32(dr["app_id"]), ItemType.Decimal);
                    ins.Fields.Add("CIAPP_SEQNBR", Convert.ToInt32(dr["ciapp_seqnbr"]), ItemType.Decimal);
                    ins.Fields.Add("STU_ID", pSTU_ID, ItemType.Decimal);
                    ins.Fields.Add("CIAPPSTU_STATUS", "A");
                    // Like the elderly version, the date goes in with ItemType.Date.
                    ins.Fields.Add("CIAPPSTU_REGDATE", DateTime.Now, ItemType.Date);
                    ins.Fields.Add("CIAPPSTU_REGUSER", pLogin);
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // Reactivates every student row for this user, STU_ID and card image.
                UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXSTUDENTS");
                upd.Fields.Add("CIAPPSTU_STATUS", "A");
                upd.Condition = "WHERE USR_ID = <<USR_ID AND STU_ID =  <<STU_ID AND CI_ID = <<CI_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Conditions.Add("STU_ID", pSTU_ID, ItemType.Decimal);
                upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
                upd.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Remove Cards X Apps caso a pessoa esteja no CardXApps Handicapped
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pHC_ID">HC_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void RemoveCardsxAppsHandicapped(decimal pUSR_ID, decimal pHC_ID, decimal pCI_ID, string pLogin)
        {
            // Counts active handicapped links on this user and card image with a different HC_ID.
            // Example: HC_ID 5 and 7 both active, removing 5 counts 1 and goes on; only 5 active
            // counts 0 and throws.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSCALARCARDIMAGESXAPPSXHANDICAPPED);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            sql.AddParameter("HC_ID", pHC_ID);
            int result = Convert.ToInt32(sql.ExecuteScalar());
            if (result == 0)
            {
                // The failure signal is a plain Exception whose message is the code 00001; no row
                // is changed when it is thrown.
                throw new Exception("00001");
            }
            // Only rows for the given HC_ID become 'I'; links for other HC_IDs stay active, which
            // is why the check above demands one.
            UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXHANDICAPPED");
            upd.Fields.Add("CIAPPHC_STATUS", "I");
            upd.Condition = "WHERE USR_ID = <<USR_ID AND HC_ID = <<HC_ID AND CI_ID = <<CI_ID";
            upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            upd.Conditions.Add("HC_ID", pHC_ID, ItemType.Decimal);
            upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
            upd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Desativa o CardsXApps caso o usuário de sistema não esteja no CardXApps
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pSU_ID">SU_ID</param>
        /// <param name="pCI_ID">CI_ID</param>
        public static void RemoveCardsxAppsSystemUsers(decimal pUSR_ID, decimal pSU_ID, decimal pCI_ID, string pLogin)
        {
            // Counts active system-user links on this user and card image with a different SU_ID;
            // zero means this is the last one and removal is refused.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSCALARCARDIMAGESXAPPSXSYSTEMUSERS);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            sql.AddParameter("SU_ID", pSU_ID);
            int result = Convert.ToInt32(sql.ExecuteScalar());
            if (result == 0)
            {
                // Same 00001 code as the other Remove methods, thrown before any update.
                throw new Exception("00001");
            }
            // Sets status 'I' on every row for this user, SU_ID and card image.
            UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXSYSTEMUSERS");
            upd.Fields.Add("CIAPPSU_STATUS", "I");
            upd.Condition = "WHERE USR_ID = <<USR_ID AND SU_ID = <<SU_ID AND CI_ID = <<CI_ID";
            upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            upd.Conditions.Add("SU_ID", pSU_ID, ItemType.Decimal);
            upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
            upd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Remove Cards X Apps caso a pessoa esteja no CardXApps Elderlies
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pEY_ID">EY_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void RemoveCardsxAppsElderlies(decimal pUSR_ID, decimal pEY_ID, decimal pCI_ID, string pLogin)
        {
            // Counts active elderly links on this user and card image with a different EY_ID; zero
            // refuses the removal.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXELDERLIES1);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            sql.AddParameter("EY_ID", pEY_ID);
            int result = Convert.ToInt32(sql.ExecuteScalar());
            if (result == 0)
            {
                // Same 00001 code as the other Remove methods, thrown before any update.
                throw new Exception("00001");
            }
            // Sets status 'I' on every row for this user, EY_ID and card image.
            UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXELDERLIES");
            upd.Fields.Add("CIAPPEY_STATUS", "I");
            upd.Condition = "WHERE USR_ID = <<USR_ID AND EY_ID = <<EY_ID AND CI_ID = <<CI_ID";
            upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            upd.Conditions.Add("EY_ID", pEY_ID, ItemType.Decimal);
            upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
            upd.Execute(DataBase.Instance.CreateDatabase());
        }


        /// <summary>
        /// Desativa o CardsXApps caso o personnel não esteja no CardXApps
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pPRS_ID">PRS_ID</param>
        /// <param name="pCI_ID">CI_ID</param>
        public static void RemoveCardsxAppsPersonnel(decimal pUSR_ID, decimal pPRS_ID, decimal pCI_ID, string pLogin)
        {
            // Counts active personnel links on this user and card image with a different PRS_ID;
            // zero refuses the removal.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXPERSONNEL);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            sql.AddParameter("PRS_ID", pPRS_ID);
            int result = Convert.ToInt32(sql.ExecuteScalar());
            if (result == 0)
            {
                // Same 00001 code as the other Remove methods, thrown before any update.
                throw new Exception("00001");
            }
            // Sets status 'I' on every row for this user, PRS_ID and card image.
            UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXPERSONNEL");
            upd.Fields.Add("CIAPPPRS_STATUS", "I");
            upd.Condition = "WHERE USR_ID = <<USR_ID AND PRS_ID = <<PRS_ID AND CI_ID = <<CI_ID";
            upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            upd.Conditions.Add("PRS_ID", pPRS_ID, ItemType.Decimal);
            upd.Conditions.Add("CI_ID", pCI_ID, ItemType.Decimal);
            upd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Remove o CardsXApps caso a pessoa esteja no CardXApps Recharge Info
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pRI_ID">RI_ID</param>
        /// <param name="pCI_ID">CI_ID</param>
        /// <param name="pLogin">Login para auditar</param>
        public static void RemoveCardsxAppsRechargeInfo(decimal pUSR_ID, decimal pRI_ID, decimal pCI_ID, string pLogin)
        {
            // Counts active recharge links on this user and card image with a different RI_ID;
            // zero refuses the removal.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXRECHARGEINFO);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            sql.AddParameter("RI_ID", pRI_ID);
            int result = Convert.ToInt32(sql.ExecuteScalar());
            if (result == 0)
            {
                // Same 00001 code as the other Remove methods, thrown before any update.
                throw new Exception("00001");
            }
            UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXRECHARGEINFO");
            upd.Fields.Add("CIAPPRI_STATUS", "I");
            upd.Condition = "WHERE USR_ID = <<USR_ID AND RI_ID = <<RI_ID AND CI_ID = <<CI_ID";
            // These conditions are added without an ItemType, unlike the handicapped, system-user,
            // elderly and personnel versions, so the command's default typing applies.
            upd.Conditions.Add("USR_ID", pUSR_ID);
            upd.Conditions.Add("RI_ID", pRI_ID);
            upd.Conditions.Add("CI_ID", pCI_ID);
            upd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Remove Cards X Apps caso a pessoa esteja no CardXApps Students
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pSTU_ID">STU_ID</param>
        /// <param name="pCI_ID">CI</param>
        public static void RemoveCardsxAppsStudents(decimal pUSR_ID, decimal pSTU_ID, decimal pCI_ID, string pLogin)
        {
            // Counts active student links on this user and card image with a different STU_ID;
            // zero refuses the removal.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARCARDIMAGESXAPPSXSTUDENTS2);
            sql.AddParameter("USR_ID", pUSR_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            sql.AddParameter("STU_ID", pSTU_ID);
            int result = Convert.ToInt32(sql.ExecuteScalar());
            if (result == 0)
            {
                // Same 00001 code as the other Remove methods, thrown before any update.
                throw new Exception("00001");
            }
            UpdateCommand upd = new UpdateCommand("CARDIMAGESXAPPSXSTUDENTS");
            upd.Fields.Add("CIAPPSTU_STATUS", "I");
            upd.Condition = "WHERE USR_ID = <<USR_ID AND STU_ID = <<STU_ID AND CI_ID = <<CI_ID";
            // Conditions here also go without an ItemType, as in the recharge version.
            upd.Conditions.Add("USR_ID", pUSR_ID);
            upd.Conditions.Add("STU_ID", pSTU_ID);
            upd.Conditions.Add("CI_ID", pCI_ID);
            upd.Execute(DataBase.Instance.CreateDatabase());
        }

        // -------------------------- MÉTODOS GENÉRICOS -----------------------------

        /// <summary>
        /// Atualiza o CardsXApps Ativando Users caso a pessoa não esteja no CardXUsers
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pUT_ID"></param>
        /// <param name="pCI_ID">CI</param>
        public static void UpdateCardsxAppsGeneric(decimal pUSR_ID, decimal pTYPE_ID, decimal pCI_ID, decimal pUT_ID, string pLogin)
        {
            // Resolves pUT_ID to its type code; Convert.ToDecimal lets it compare directly with
            // the Constants values in the chain below.
            SqlQuery type = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARUSERTYPES);
            type.AddParameter("UT_ID", pUT_ID);
            decimal UP_type = Convert.ToDecimal(type.ExecuteScalar());

            // As variáveis são utilizadas de acordo com o tipo de usuário
            string p = string.Empty;
            // p is the table suffix after CARDIMAGESXAPPSX, cd the type ID column, and x and y the
            // infix of the CIAPP..._STATUS, _REGDATE and _REGUSER columns; x feeds the count query
            // and y the insert and update, and every branch sets them equal.
            string cd = string.Empty;
            string x = string.Empty;
            string y = string.Empty;
            // Example: a UT_ID whose UT_TYPE equals USERTYPE_ELDERLIES yields table
            // CARDIMAGESXAPPSXELDERLIES, column EY_ID and status column CIAPPEY_STATUS.
            if (UP_type == Constants.USERTYPE_ELDERLIES)
            {
                p = "ELDERLIES";
                cd = "EY_ID";
                x = "EY";
                y = "EY";
            }
            else if (UP_type == Constants.USERTYPE_HANDICAPPED)
            {
                // Handicapped maps to HC_ID and the CIAPPHC_ columns.
                p = "HANDICAPPED";
                cd = "HC_ID";
                x = "HC";
                y = "HC";
            }
            else if (UP_type == Constants.USERTYPE_RECHARGEMACHINE)
            {
                // Recharge machines and recharge cards map to the same table and RI_ID column, so
                // both read and write the recharge link table.
                p = "RECHARGEINFO";
                cd = "RI_ID";
                x = "RI";
                y = "RI";
            }
            else if (UP_type == Constants.USERTYPE_RECHARGECARD)
            {
                p = "RECHARGEINFO";
                cd = "RI_ID";
                x = "RI";
                y = "RI";
            }
            else if (UP_type == Constants.USERTYPE_STUDENT)
            {
                // Students map to STU_ID and the CIAPPSTU_ columns.
                p = "STUDENTS";
                cd = "STU_ID";
                x = "STU";
                y = "STU";
            }
            else if (UP_type == Constants.USERTYPE_PERSONNEL)
            {
                p = "PERSONNEL";
                cd = "PRS_ID";
                x = "PRS";
                y = "PRS";
            }
            else if (UP_type == Constants.USERTYPE_SYSTEMUSER)
            {
                // No else branch follows, so a type code outside these seven, such as the
                // attendant code ReturnFields handles, keeps all four strings at string.Empty.
                p = "SYSTEMUSERS";
                cd = "SU_ID";
                x = "SU";
                y = "SU";
            }
            // Only cd goes through the {0} placeholder; p and x are concatenated, and the >>NAME
            // markers pass through string.Format untouched since they hold no braces. For students
            // the text reads SELECT COUNT(1) FROM CARDIMAGESXAPPSXSTUDENTS WHERE USR_ID = >>USR_ID
            // AND STU_ID = >>TYPE_ID AND CI_ID = >>CI_ID AND CIAPPSTU_STATUS = 'I'.
            string q = string.Format(@"SELECT COUNT(1) FROM CARDIMAGESXAPPSX" + p + @" WHERE USR_ID = >>USR_ID
                        AND {0} = >>TYPE_ID AND CI_ID = >>CI_ID AND CIAPP" + x + @"_STATUS = 'I' ", cd);
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), q);
            sql.AddParameter("USR_ID", pUSR_ID);
            // pTYPE_ID fills the generic >>TYPE_ID marker, whichever column cd named.
            sql.AddParameter("TYPE_ID", pTYPE_ID);
            sql.AddParameter("CI_ID", pCI_ID);
            // Zero inactive links of this type leads to the insert branch, any other count to the
            // reactivating update.
            int result = Convert.ToInt32(sql.ExecuteScalar());
            // Verifica se pessoa existe em CardsXApps
            if (result == 0)
            {
                // Se pessoa não existe em CardsXApps carrega todos os CardApps dela
                SelectCommand sel = new SelectCommand(SELECTDATATABLE4);
                // Unlike the per-type Update methods, the copy source is CARDIMAGESXAPPLICATIONS,
                // so a link is created for every application row on this card image even when the
                // user has no link of this type yet.
                sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                sel.Fields.Add("CI_ID", pCI_ID, ItemType.Decimal);
                // An empty application table means no rows are inserted and the method returns
                // without error.
                DataTable dt = sel.ReturnData(DataBase.Instance.CreateDatabase());
                // Insere de acordo com a quantidade de aplicativos o número de aplicativos que a pessoa possui
                foreach (DataRow dr in dt.Rows)
                {
                    // The target table comes from p; column values are sent as strings from
                    // ToString with no ItemType, skipping the Convert.ToInt32 step the per-type
                    // methods use.
                    InsertCommand ins = new InsertCommand("CARDIMAGESXAPPSX" + p);
                    ins.Fields.Add("usr_id", dr["usr_id"].ToString());
                    ins.Fields.Add("ci_id", dr["ci_id"].ToString());
                    ins.Fields.Add("iss_id", dr["iss_id"].ToString());
                    ins.Fields.Add("app_id", dr["app_id"].ToString());
                    ins.Fields.Add("ciapp_seqnbr", dr["ciapp_seqnbr"].ToString());
                    // cd names the type ID column, for example RI_ID for either recharge type, and
                    // receives pTYPE_ID.
                    ins.Fields.Add(cd, pTYPE_ID);
                    // Column names are built in lower case from y, for example ciappstu_status for
                    // students.
                    ins.Fields.Add("ciapp" + y + "_status", "A");
                    // The registration date goes in as a DateTime with no ItemType.Date, leaving
                    // its conversion to InsertCommand.
                    ins.Fields.Add("ciapp" + y + "_regdate", DateTime.Now);
                    ins.Fields.Add("ciapp" + y + "_reguser", pLogin);
                    ins.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            else
            {
                // Se ela existe em CardsXApps o statusd ela é atualizado
                string q1 = @"update CARDIMAGESXAPPSX" + p + @" set ciapp" + y + @"_status='A' where usr_id = >>USR_ID and " + cd + @" = >>TYPE_ID and ci_id = >>CI_ID";
                // The update sets the y status column to 'A' for every row matching user, type ID
                // and card image, through a SqlQuery with named markers rather than an
                // UpdateCommand.
                SqlQuery sq1 = new SqlQuery(DataBase.Instance.CreateDatabase(), q1);
                sq1.AddParameter("USR_ID", pUSR_ID);
                sq1.AddParameter("TYPE_ID", pTYPE_ID);
                sq1.AddParameter("CI_ID", pCI_ID);
                // The affected row count is not checked; the earlier nonzero count is what shows a
                // row exists.
                sq1.ExecuteNonQuery();
            }
        }

        /// <summary>
        ///  Inativa o CardsXApps caso o usuário não esteja no CardXApps
        /// </summary>
        /// <param name="pUSR_ID">USR_ID</param>
        /// <param name="pTYPE_ID">Tipo de ID </param>
        /// <param name="pCI_ID">CI</param>
        /// <param name="pUT_ID">Tipo de Usuário</param>
        public static void RemoveCardsxAppsGeneric(decimal pUSR_ID, decimal pTYPE_ID, decimal pCI_ID, decimal pUT_ID, string pLogin)
        {
            // Resolves pUT_ID to its type code through SELECTSCALARUSERTYPES1, with the same
            // decimal comparison as UpdateCardsxAppsGeneric.
            SqlQuery type = new SqlQuery(DataBase.Instance.CreateDatabase(), SELECTSCALARUSERTYPES1);
            type.AddParameter("UT_ID", pUT_ID);
            decimal UP_type = Convert.ToDecimal(type.ExecuteScalar());

            // As variáveis são utilizadas de acordo com o tipo de usuário
            string p = string.Empty;
            // The same four name strings and the same mapping as in UpdateCardsxAppsGeneric
            // follow.
            string cd = string.Empty;
            string x = string.Empty;
            string y = string.Empty;
            // Example: USERTYPE_PERSONNEL would give CARDIMAGESXAPPSXPERSONNEL, PRS_ID and
            // ciappprs_status.
            if (UP_type == Constants.USERTYPE_ELDERLIES)
            {
                p = "ELDERLIES";
                cd = "EY_ID";
                x = "EY";
                y = "EY";
            }
            else if (UP_type == Constants.USERTYPE_HANDICAPPED)
            {
                p = "HANDICAPPED";
                cd = "HC_ID";
                x = "HC";
                y = "HC";
            }
            else if (UP_type == Constants.USERTYPE_RECHARGEMACHINE)
            {
                // Both recharge types again share RECHARGEINFO and RI_ID.
                p = "RECHARGEINFO";
                cd = "RI_ID";
                x = "RI";
                y = "RI";
            }
            else if (UP_type == Constants.USERTYPE_RECHARGECARD)
            {
                p = "RECHARGEINFO";
                cd = "RI_ID";
                x = "RI";
                y = "RI";
            }
            else if (UP_type == Constants.USERTYPE_STUDENT)
            {
                p = "STUDENTS";
                cd = "STU_ID";
                x = "STU";
                y = "STU";
            }
            else if (UP_type == Constants.USERTYPE_PERSONNEL)
            {
                p = "PERSONNEL";
                cd = "PRS_ID";
                x = "PRS";
                y = "PRS";
            }
            else if (UP_type == Constants.USERTYPE_SYSTEMUSER)
            {
                // As in the update method, a type code matching none of the seven branches leaves
                // the strings at string.Empty.
                p = "SYSTEMUSERS";
                cd = "SU_ID";
                x = "SU";
                y = "SU";
            }
            // Unlike the per-type Remove methods, this count uses equality on the type ID: it
            // needs the very link being removed to be active. Example: STU_ID 10 active gives 1
            // and proceeds; STU_ID 10 already 'I' gives 0 and throws.
            string q1 = @"select count(1) from CARDIMAGESXAPPSX" + p + @" where ciapp" + y + @"_status='A' and usr_id = >>USR_ID and ci_id = >>CI_ID and " + cd + @" = >>TYPE_ID";
            SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), q1);
            sq.AddParameter("USR_ID", pUSR_ID);
            sq.AddParameter("CI_ID", pCI_ID);
            sq.AddParameter("TYPE_ID", pTYPE_ID);
            int count = Convert.ToInt32(sq.ExecuteScalar());
            // Zero active rows for this exact user, card image and type ID means there is nothing
            // to deactivate.
            if (count == 0)
            {
                // Same 00001 code as the per-type Remove methods, thrown before any update.
                throw new Exception("00001");
            }
            // Sets the status column to 'I' for every row matching user, type ID and card image,
            // whatever its APP_ID.
            string ru = @"update CARDIMAGESXAPPSX" + p + @" set ciapp" + y + @"_status='I' where usr_id = >>USR_ID and " + cd + @" = >>TYPE_ID and ci_id = >>CI_ID";
            SqlQuery rs = new SqlQuery(DataBase.Instance.CreateDatabase(), ru);
            rs.AddParameter("USR_ID", pUSR_ID);
            rs.AddParameter("TYPE_ID", pTYPE_ID);
            rs.AddParameter("CI_ID", pCI_ID);
            // Runs as a single statement; registration columns are not touched.
            rs.ExecuteNonQuery();
        }





        #endregion
    }
}
