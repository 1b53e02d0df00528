/*
 * Moves cards in and out of a hotlist state in the database and builds the grid queries that list
 * candidate cards. InsereHotList and RetiraHotList take lists of card numbers and split each one
 * with Card.FormatCard into ISS_ID, CD_ID and CRD_SNR. They then run a fixed sequence of status
 * updates over the card, card-user, card-image, HOTLISTSINGLE and order tables, with each card in
 * its own transaction, so one card's failure rolls back only that card and is added to the out
 * counters. alimentaGridBatch runs a capped grid query, while ReturnQueryGerencHotList fills the
 * same kind of template and only returns the SQL text. ReturnHotList reads one card's
 * HOTLISTSINGLE data with its reason, and the class keeps no state beyond its constant SQL.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase; 
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Holder of SQL text and static methods; the public constructor does nothing, and each method
    /// creates its own database or transaction object per call or per card.
    /// </summary>
    [Serializable]
    [ClassDetails("Motivos de Lista Negra")]
    public class HotlistBatch : Mercury.Library.Base.Object
    {
        #region Constants

        /// <summary>
        /// Looks up the owning user and card-image id for one card key; both batch methods need
        /// USR_ID and CI_ID because CARDIMAGES is addressed by them rather than by the card key.
        /// </summary>
        private const string LQUERY = @"SELECT USR_ID, CI_ID FROM CARDSXUSERS 
                        WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Existence check that InsereHotList uses to choose between inserting a new HOTLISTSINGLE
        /// row and rewriting the existing one.
        /// </summary>
        private const string LFINDHOTLISTSINGLE = @"select * from HOTLISTSINGLE WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Sets the status of one card image, addressed by the USR_ID and CI_ID read through
        /// LQUERY; the caller passes 'H' when inserting and 'A' when retiring.
        /// </summary>
        private const string LUPDATEQUERYCARDIMAGES = @"UPDATE CARDIMAGES SET CI_STATUS = >>CI_STATUS, CI_REGDATE = >>CI_REGDATE, CI_REGUSER = >>CI_REGUSER 
                           WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID";

        /// <summary>
        /// Same status change on the card-to-user link, addressed by the three-part card key.
        /// </summary>
        private const string LUPDATEQUERYCARDXUSERS = @"UPDATE CARDSXUSERS SET CRDUSR_STATUS = >>CRDUSR_STATUS, CRDUSR_REGDATE = >>CRDUSR_REGDATE, CRDUSR_REGUSER = >>CRDUSR_REGUSER 
                            WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";
        
        /// <summary>
        /// Same status change on the card row itself, also addressed by the three-part card key.
        /// </summary>
        private const string LUPDATEQUERYCARDS = @"UPDATE CARDS SET CRD_STATUS = >>CRD_STATUS, CRD_REGDATE = >>CRD_REGDATE, CRD_REGUSER = >>CRD_REGUSER 
        WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Changes the status of the ORDERMT row referenced by the most recent CC_ATENDIMENTO entry
        /// (highest CC_ID) for this card and CTA_ID; when no entry matches, the subquery yields
        /// NULL and no row is updated.
        /// </summary>
        private const string LUPDATEQUERYORDERMT = @"UPDATE ORDERMT SET OD_STATUS = >>OD_STATUS, OD_REGUSER = >>OD_REGUSER, OD_REGDATE = >>OD_REGDATE 
        WHERE OD_ID = (SELECT OD_ID 
                         FROM CC_ATENDIMENTO 
                        WHERE ISS_ID = >>ISS_ID 
                          AND CD_ID = >>CD_ID 
                          AND CRD_SNR = >>CRD_SNR
                          AND CTA_ID = >>CTA_ID
                          AND CC_ID = (SELECT MAX(CC.CC_ID)
				                             FROM CC_ATENDIMENTO CC
                                            WHERE ISS_ID = >>ISS_ID 
                                              AND CD_ID = >>CD_ID 
                                              AND CRD_SNR = >>CRD_SNR
                                              AND CTA_ID = >>CTA_ID
                                          ))";

        /// <summary>
        /// Follows the same latest CC_ATENDIMENTO entry through ORDERMT and ORDERDETAIL
        /// (ODDT_ORDER_ID) to its CARDORDERMT row and changes that status; the path joins on ids
        /// only, so it still finds the order after LUPDATEQUERYORDERMT has changed OD_STATUS.
        /// </summary>
        private const string LUPDATEQUERYCARDORDERMT = @"UPDATE CARDORDERMT SET COM_STATUS = >>COM_STATUS, COM_REGUSER = >>COM_REGUSER, COM_REGDATE = >>COM_REGDATE 
        WHERE COM_ID = (SELECT COM.COM_ID
					      FROM CC_ATENDIMENTO CC
				         INNER JOIN ORDERMT OD
					        ON OD.OD_ID = CC.OD_ID
				         INNER JOIN ORDERDETAIL ODDT
					        ON ODDT.OD_ID = OD.OD_ID
				         INNER JOIN CARDORDERMT COM
					        ON COM.COM_ID = ODDT.ODDT_ORDER_ID
				         WHERE CC.ISS_ID = >>ISS_ID 
                           AND CC.CD_ID = >>CD_ID 
                           AND CC.CRD_SNR = >>CRD_SNR
                           AND CC.CTA_ID = >>CTA_ID
                           AND CC.CC_ID = (SELECT MAX(CCAUX.CC_ID)
				                             FROM CC_ATENDIMENTO CCAUX
                                            WHERE CCAUX.ISS_ID = >>ISS_ID 
                                              AND CCAUX.CD_ID = >>CD_ID 
                                              AND CCAUX.CRD_SNR = >>CRD_SNR
                                              AND CCAUX.CTA_ID = >>CTA_ID
                                          ))";

        /// <summary>
        /// Uses the same subquery as LUPDATEQUERYCARDORDERMT but updates every CARDORDERDT line
        /// with that COM_ID, not only the line for this card.
        /// </summary>
        private const string LUPDATEQUERYCARDORDERDT = @"UPDATE CARDORDERDT SET COD_STATUS = >>COD_STATUS, COD_REGDATE = >>COD_REGDATE, COD_REGUSER = >>COD_REGUSER 
        WHERE COM_ID = (SELECT COM.COM_ID 
				          FROM CC_ATENDIMENTO CC
				         INNER JOIN ORDERMT OD
					        ON OD.OD_ID = CC.OD_ID
				         INNER JOIN ORDERDETAIL ODDT
					        ON ODDT.OD_ID = OD.OD_ID
				         INNER JOIN CARDORDERMT COM
					        ON COM.COM_ID = ODDT.ODDT_ORDER_ID				   
				         WHERE CC.ISS_ID = >>ISS_ID 
                           AND CC.CD_ID = >>CD_ID 
                           AND CC.CRD_SNR = >>CRD_SNR
                           AND CC.CTA_ID = >>CTA_ID
                           AND CC.CC_ID = (SELECT MAX(CCAUX.CC_ID)
				                             FROM CC_ATENDIMENTO CCAUX
                                            WHERE CCAUX.ISS_ID = >>ISS_ID 
                                              AND CCAUX.CD_ID = >>CD_ID 
                                              AND CCAUX.CRD_SNR = >>CRD_SNR
                                              AND CCAUX.CTA_ID = >>CTA_ID
                                          ))";
        
        private const string LINSERTQUERYHOTLISTSINGLE = @"INSERT INTO HOTLISTSINGLE (ISS_ID, CD_ID, CRD_SNR, HLR_ID, HLS_DATE, HLS_STATUS, HLS_REGDATE, HLS_REGUSER) 
        VALUES (>>ISS_ID, >>CD_ID, >>CRD_SNR, >>HLR_ID, >>HLS_DATE, >>HLS_STATUS, >>HLS_REGDATE, >>HLS_REGUSER)";

        /// <summary>
        /// Creates the HOTLISTSINGLE row for a card, including the reactivation date, which may be
        /// NULL; HLS_DETECTDATE is not in the column list.
        /// </summary>
        private const string LINSERTQUERYHOTLISTSINGLE1 = @"INSERT INTO HOTLISTSINGLE (ISS_ID, CD_ID, CRD_SNR, HLR_ID, HLS_DATE, HLS_STATUS, HLS_REGDATE, HLS_REGUSER, HLS_REACTIVATIONDATE) 
        VALUES (>>ISS_ID, >>CD_ID, >>CRD_SNR, >>HLR_ID, >>HLS_DATE, >>HLS_STATUS, >>HLS_REGDATE, >>HLS_REGUSER, >>HLS_REACTIVATIONDATE)";

        private const string LUPDATEQUERYHOTLISTSINGLE = @"UPDATE HOTLISTSINGLE SET HLR_ID = >>HLR_ID, HLS_DETECTDATE = NULL, HLS_REGDATE = >>HLS_REGDATE, HLS_REGUSER = >>HLS_REGUSER, 
            HLS_STATUS = >>HLS_STATUS, HLS_DATE = >>HLS_DATE WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        private const string LUPDATEQUERYHOTLISTSINGLE2 = @"UPDATE HOTLISTSINGLE SET HLR_ID = >>HLR_ID, HLS_REGDATE = >>HLS_REGDATE, HLS_REGUSER = >>HLS_REGUSER, 
                    HLS_STATUS = >>HLS_STATUS, HLS_DATE = >>HLS_DATE WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";
        
        /// <summary>
        /// Rewrites reason, audit fields, status and date of an existing HOTLISTSINGLE row, clears
        /// HLS_DETECTDATE and sets the reactivation date; the "99" path of RetiraHotList uses it.
        /// </summary>
        private const string LUPDATEQUERYHOTLISTSINGLE3 = @"UPDATE HOTLISTSINGLE SET HLR_ID = >>HLR_ID,HLS_REGDATE = >>HLS_REGDATE,HLS_REGUSER = >>HLS_REGUSER,HLS_STATUS = >>HLS_STATUS,
                                                                                     HLS_DATE = >>HLS_DATE ,HLS_DETECTDATE = NULL,HLS_REACTIVATIONDATE = >>HLS_REACTIVATIONDATE 
                                                                               WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Same columns as LUPDATEQUERYHOTLISTSINGLE3 (detect date cleared, reactivation date set);
        /// InsereHotList uses it when LFINDHOTLISTSINGLE finds a row.
        /// </summary>
        private const string LUPDATEQUERYHOTLISTSINGLE4 = @"UPDATE HOTLISTSINGLE SET HLR_ID = >>HLR_ID, HLS_DETECTDATE = NULL, HLS_REGDATE = >>HLS_REGDATE, HLS_REGUSER = >>HLS_REGUSER, 
            HLS_STATUS = >>HLS_STATUS, HLS_DATE = >>HLS_DATE, HLS_REACTIVATIONDATE = >>HLS_REACTIVATIONDATE WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Like LUPDATEQUERYHOTLISTSINGLE4 but leaves HLS_DETECTDATE as it is; RetiraHotList uses
        /// it for every reason other than "99", and for a card without a HOTLISTSINGLE row it
        /// updates nothing and raises no error.
        /// </summary>
        private const string LUPDATEQUERYHOTLISTSINGLE5 = @"UPDATE HOTLISTSINGLE SET HLR_ID = >>HLR_ID, HLS_REGDATE = >>HLS_REGDATE, HLS_REGUSER = >>HLS_REGUSER, 
                    HLS_STATUS = >>HLS_STATUS, HLS_DATE = >>HLS_DATE, HLS_REACTIVATIONDATE = >>HLS_REACTIVATIONDATE WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Filled by string.Format: {0} is the concatenation operator, {1} and {2} wrap each key
        /// part in a CAST where needed, {3} is a TOP clause, {4} a ROWNUM condition, {5} the
        /// caller's filter and {6} the ORDER BY columns. It lists cards whose CARDSXUSERS status is
        /// 'A'. For example, on Oracle, key parts 1, 2 and 345 give CARDNUMBER 1.2.345.
        /// </summary>
        private const string LALIMENTAGRIDINSERE = @"SELECT {3} 
			    U.USR_ID, 
			    U.USR_NAME, 
			    U.USR_GENDER, 
			    U.USR_BIRTHDATE, 
			    U.USR_NAMEMOTHER, 
			    U.USR_COMMENT, 
			    U.USR_PERSONALGAIN, 
			    U.USR_FAMILYGAIN, 
			    U.USR_STATUS, 
			    U.USR_REGUSER, 
			    U.CS_ID, 
			    U.NAT_ID, 
                U.USR_USERDATE, 
                U.USR_USERCAD, 
                {1}CRD.ISS_ID{2} {0} '.' {0} {1}CRD.CD_ID{2} {0} '.' {0} {1}CRD.CRD_SNR{2} AS CARDNUMBER 
			    FROM USERS U 
                INNER JOIN CARDSXUSERS CRD ON CRD.USR_ID = U.USR_ID AND CRD.CRDUSR_STATUS IN ('A')
                WHERE 1 = 1 {5} {4}ORDER BY {6}";

        /// <summary>
        /// Same template as LALIMENTAGRIDINSERE, except that it lists cards whose CARDSXUSERS
        /// status is 'H' or 'R'.
        /// </summary>
        private const string LALIMENTAGRIDRETIRA = @"SELECT {3} 
			    U.USR_ID, 
			    U.USR_NAME, 
			    U.USR_GENDER, 
			    U.USR_BIRTHDATE, 
			    U.USR_NAMEMOTHER, 
			    U.USR_COMMENT, 
			    U.USR_PERSONALGAIN, 
			    U.USR_FAMILYGAIN, 
			    U.USR_STATUS, 
			    U.USR_REGUSER, 
			    U.CS_ID, 
			    U.NAT_ID, 
                U.USR_USERDATE, 
                U.USR_USERCAD, 
                {1}CRD.ISS_ID{2} {0} '.' {0} {1}CRD.CD_ID{2} {0} '.' {0} {1}CRD.CRD_SNR{2} AS CARDNUMBER 
			    FROM USERS U 
                INNER JOIN CARDSXUSERS CRD ON CRD.USR_ID = U.USR_ID AND CRD.CRDUSR_STATUS IN ('H', 'R') 
                WHERE 1 = 1 {5} {4} ORDER BY {6}";

        /// <summary>
        /// Grid template for ReturnQueryGerencHotList that lists 'H' or 'R' cards and also returns
        /// the three key columns separately. RECHARGEINFO rows with RI_STATUS 'A' are left-joined,
        /// but none of their columns are selected, so they matter only through conditions in {5].
        /// The GROUP BY over every selected expression folds the extra rows the join produces when
        /// a user has several such rows back into one per card. The {6} inside the -- comments has
        /// no effect; only the final ORDER BY uses it.
        /// </summary>
        private const string gReturnQueryGerencHotListRetira = @"SELECT {3} 
			    U.USR_ID, 
			    U.USR_NAME, 
			    U.USR_GENDER, 
			    U.USR_BIRTHDATE, 
			    U.USR_NAMEMOTHER, 
			    U.USR_COMMENT, 
			    U.USR_PERSONALGAIN, 
			    U.USR_FAMILYGAIN, 
			    U.USR_STATUS, 
			    U.USR_REGUSER, 
			    U.CS_ID, 
			    U.NAT_ID, 
                U.USR_USERDATE, 
                U.USR_USERCAD, 
                {1}CRD.ISS_ID{2} {0} '.' {0} {1}CRD.CD_ID{2} {0} '.' {0} {1}CRD.CRD_SNR{2} AS CARDNUMBER,
                CRD.ISS_ID,CRD.CD_ID,CRD.CRD_SNR
                --{6}
			    FROM USERS U INNER JOIN CARDSXUSERS CRD ON CRD.USR_ID = U.USR_ID AND CRD.CRDUSR_STATUS IN ('H', 'R') 
                LEFT JOIN RECHARGEINFO RI ON RI.USR_ID = U.USR_ID AND RI.RI_STATUS = 'A'
                WHERE 1 = 1 
                      {5} {4}
                GROUP BY U.USR_ID, 
			            U.USR_NAME, 
			            U.USR_GENDER, 
			            U.USR_BIRTHDATE, 
			            U.USR_NAMEMOTHER, 
			            U.USR_COMMENT, 
			            U.USR_PERSONALGAIN, 
			            U.USR_FAMILYGAIN, 
			            U.USR_STATUS, 
			            U.USR_REGUSER, 
			            U.CS_ID, 
			            U.NAT_ID, 
                        U.USR_USERDATE, 
                        U.USR_USERCAD, 
                        {1}CRD.ISS_ID{2} {0} '.' {0} {1}CRD.CD_ID{2} {0} '.' {0} {1}CRD.CRD_SNR{2},
                        CRD.ISS_ID,CRD.CD_ID,CRD.CRD_SNR
                        --{6}
                ORDER BY {6}
        ";

        /// <summary>
        /// Same as gReturnQueryGerencHotListRetira, but for cards whose CARDSXUSERS status is 'A'.
        /// </summary>
        private const string gReturnQueryGerencHotListInsere = @"SELECT {3} 
			    U.USR_ID, 
			    U.USR_NAME, 
			    U.USR_GENDER, 
			    U.USR_BIRTHDATE, 
			    U.USR_NAMEMOTHER, 
			    U.USR_COMMENT, 
			    U.USR_PERSONALGAIN, 
			    U.USR_FAMILYGAIN, 
			    U.USR_STATUS, 
			    U.USR_REGUSER, 
			    U.CS_ID, 
			    U.NAT_ID, 
                U.USR_USERDATE, 
                U.USR_USERCAD, 
                {1}CRD.ISS_ID{2} {0} '.' {0} {1}CRD.CD_ID{2} {0} '.' {0} {1}CRD.CRD_SNR{2} AS CARDNUMBER,
                CRD.ISS_ID,CRD.CD_ID,CRD.CRD_SNR
                --{6}
			    FROM USERS U 
                INNER JOIN CARDSXUSERS CRD ON CRD.USR_ID = U.USR_ID AND CRD.CRDUSR_STATUS IN ('A')
                LEFT JOIN RECHARGEINFO RI ON RI.USR_ID = U.USR_ID AND RI.RI_STATUS = 'A'
                WHERE 1 = 1 
                      {5} {4}
                GROUP BY 
			            U.USR_ID, 
			            U.USR_NAME, 
			            U.USR_GENDER, 
			            U.USR_BIRTHDATE, 
			            U.USR_NAMEMOTHER, 
			            U.USR_COMMENT, 
			            U.USR_PERSONALGAIN, 
			            U.USR_FAMILYGAIN, 
			            U.USR_STATUS, 
			            U.USR_REGUSER, 
			            U.CS_ID, 
			            U.NAT_ID, 
                        U.USR_USERDATE, 
                        U.USR_USERCAD, 
                        {1}CRD.ISS_ID{2} {0} '.' {0} {1}CRD.CD_ID{2} {0} '.' {0} {1}CRD.CRD_SNR{2},
                        CRD.ISS_ID,CRD.CD_ID,CRD.CRD_SNR
                        --{6}
                ORDER BY {6}
           ";

        /// <summary>
        /// Reads a card's HOTLISTSINGLE data together with its HOTLISTREASON; the inner join drops
        /// a HOTLISTSINGLE row whose HLR_ID has no reason row.
        /// </summary>
        private const string gQueryReturnHotList = @"SELECT
                                                        HLS.*,
                                                        HLR.*
                                                    FROM HOTLISTSINGLE HLS
                                                        JOIN HOTLISTREASON HLR ON HLS.HLR_ID = HLR.HLR_ID
                                                    WHERE HLS.ISS_ID = >>ISS_ID
                                                    AND HLS.CD_ID = >>CD_ID
                                                    AND HLS.CRD_SNR = >>CRD_SNR"; 
        
        /// <summary>
        /// Finds the highest COM_ID among this user's card orders whose detail lines match the
        /// card's ISS_ID and CD_ID (CRD_SNR is not compared) and that have COM_STATUS 'Q' and
        /// COM_VALUE 0. It returns that COM_ID with its OD_ID for the three cancel statements
        /// below.
        /// </summary>
        private const string gQueryReturnOrder = @"SELECT COM.COM_ID,
                                                          OD.OD_ID           
                                                     FROM ORDERMT OD
                                                    INNER JOIN ORDERDETAIL ODT
                                                       ON ODT.OD_ID = OD.OD_ID
                                                    INNER JOIN CARDORDERMT COM 
                                                       ON COM.COM_ID = ODT.ODDT_ORDER_ID   
                                                    INNER JOIN CARDORDERDT COD
                                                       ON COD.COM_ID = COM.COM_ID        
                                                    WHERE OD.USR_ID = >>USR_ID
                                                      AND COD.ISS_ID = >>ISS_ID
                                                      AND COD.CD_ID = >>CD_ID
                                                      AND COM.COM_STATUS IN ('Q')
                                                      AND COM.COM_VALUE = 0
                                                      AND COM.COM_ID = (SELECT MAX(COM2.COM_ID)
                                                                          FROM ORDERMT OD2
                                                                         INNER JOIN ORDERDETAIL ODT2
                                                                            ON ODT2.OD_ID = OD2.OD_ID
                                                                         INNER JOIN CARDORDERMT COM2 
                                                                            ON COM2.COM_ID = ODT2.ODDT_ORDER_ID    
                                                                         INNER JOIN CARDORDERDT COD2
                                                                            ON COD2.COM_ID = COM2.COM_ID                   
                                                                         WHERE COM.COM_STATUS IN ('Q')
                                                                           AND COM.COM_VALUE = 0
                                                                           AND OD2.USR_ID = >>USR_ID
                                                                           AND COD2.ISS_ID = >>ISS_ID
                                                                           AND COD2.CD_ID = >>CD_ID)";

        /// <summary>
        /// Marks one card order header 'D'; the status letter is fixed in the SQL, so only the
        /// audit fields and COM_ID are parameters.
        /// </summary>
        private const string gCancelCardOrderMT = @"UPDATE CARDORDERMT
                                                       SET COM_STATUS = 'D',
                                                           COM_REGUSER = >>REGUSER,
                                                           COM_REGDATE = >>REGDATE
                                                     WHERE COM_ID = >>COM_ID";

        /// <summary>
        /// Marks every detail line of that card order 'I'.
        /// </summary>
        private const string gCancelCardOrderDT = @"UPDATE CARDORDERDT
                                                       SET COD_STATUS = 'I',
                                                           COD_REGUSER = >>REGUSER,
                                                           COD_REGDATE = >>REGDATE
                                                     WHERE COM_ID = >>COM_ID";

        /// <summary>
        /// Marks the linked ORDERMT row 'I', addressed by the OD_ID returned together with the
        /// COM_ID.
        /// </summary>
        private const string gCancelOrderMT = @"UPDATE ORDERMT
                                                   SET OD_STATUS = 'I',
                                                       OD_REGUSER = >>REGUSER,
                                                       OD_REGDATE = >>REGDATE
                                                 WHERE OD_ID = >>OD_ID";

        #endregion

        #region Constructors

        public HotlistBatch()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs a grid query capped at 100 rows and returns it as a DataTable. pFunction "R" picks
        /// the 'H'/'R' template; any other value, null included, picks the 'A' template. pOrder 0
        /// sorts by USR_NAME and any other value by the card key. pFiltro is spliced in as text
        /// right after WHERE 1 = 1, so it must be empty or begin with AND or OR.
        /// </summary>
        public static DataTable alimentaGridBatch(string pFunction, string pFiltro, decimal pOrder)
        {
            string vConcat, vToStr1, vToStr2, vTop, vRownum, vOrder;
            vOrder = pOrder == 0 ? @" USR_NAME " : @" ISS_ID, CD_ID, CRD_SNR ";
            DataTable vReturn = null;
            CYREVIA.Framework.DataBase.DataBase vBase = DataBase.Instance.CreateDatabase();

            // Oracle joins text with || and converts the numbers itself; other engines get + with
            // each key part cast to VARCHAR, since + on numeric columns would not build a string.
            vConcat = vBase.DataBaseType == DataBaseType.Oracle ? @"||" : "+";
            vToStr1 = vBase.DataBaseType == DataBaseType.Oracle ? @"" : @"CAST(";
            vToStr2 = vBase.DataBaseType == DataBaseType.Oracle ? @"" : @" AS VARCHAR)";
            // Incluido par nao trazer mais de 1 milhao de registros
            vTop = vBase.DataBaseType == DataBaseType.Oracle ? @"" : @" TOP 100 ";
            // Each engine gets its own form of the cap: TOP 100 after SELECT, or ROWNUM <= 100
            // appended to the WHERE clause on Oracle. The other slot stays empty, so each engine
            // sees only its own syntax.
            vRownum = vBase.DataBaseType == DataBaseType.Oracle ? @" AND ROWNUM <= 100 " : @"";

            if (pFunction == "R")
            {
                // Arguments must stay in placeholder order {0} to {6}; swapping vTop and vRownum
                // would put the ROWNUM condition right after SELECT.
                SqlQuery vQuery = new SqlQuery(vBase, string.Format(LALIMENTAGRIDRETIRA, vConcat, vToStr1, vToStr2, vTop, vRownum, pFiltro, vOrder));
                vReturn = vQuery.ExecuteDataTable();
            }
            else
            {
                SqlQuery vQuery = new SqlQuery(vBase, string.Format(LALIMENTAGRIDINSERE, vConcat, vToStr1, vToStr2, vTop, vRownum, pFiltro, vOrder));
                vReturn = vQuery.ExecuteDataTable();
            }

            return vReturn;
        }

        /// <summary>
        /// Return query to aliments the HotList management grid
        /// </summary>
        /// <param name="pFunction">Action</param>
        /// <param name="pFiltro">where clause filter</param>
        /// <param name="pOrder">order clause filter</param>
        public static string ReturnQueryGerencHotList(string pFunction, string pFiltro, decimal pOrder)
        {
            string vConcat, vToStr1, vToStr2, vTop, vRownum, vOrder;
            // TOPROWNUMHOTLIST sets the row cap. "-1" means no cap, and any other value is pasted
            // in as the number: for example, "500" gives " TOP 500" outside Oracle and " AND
            // ROWNUM <= 500" on Oracle.
            string vReturnSPValue = Settings.ReturnSPValue("TOPROWNUMHOTLIST");

            // Order columns carry the CRD. and U. prefixes, and each of them also appears in the
            // templates' GROUP BY list, so they can be used in ORDER BY after grouping.
            vOrder = pOrder == 0 ? " U.USR_NAME " : " CRD.ISS_ID, CRD.CD_ID, CRD.CRD_SNR ";

            CYREVIA.Framework.DataBase.DataBase vBase = DataBase.Instance.CreateDatabase();

            vConcat = vBase.DataBaseType == DataBaseType.Oracle ? "||" : "+";
            vToStr1 = vBase.DataBaseType == DataBaseType.Oracle ? "" : "CAST(";
            vToStr2 = vBase.DataBaseType == DataBaseType.Oracle ? "" : " AS VARCHAR)";

            // With "-1" both limit slots stay empty, so every matching row is returned.
            if (vReturnSPValue == "-1")
            {
                vTop = vBase.DataBaseType == DataBaseType.Oracle ? "" : "";
                vRownum = vBase.DataBaseType == DataBaseType.Oracle ? "" : "";
            }
            else
            {
                // Incluido par nao trazer mais de 1 milhao de registros
                vTop = vBase.DataBaseType == DataBaseType.Oracle ? "" : " TOP " + vReturnSPValue.ToString();
                vRownum = vBase.DataBaseType == DataBaseType.Oracle ? " AND ROWNUM <= " + vReturnSPValue.ToString() : "";
            }

            string vReturnQuery = string.Empty;

            // Template choice works as in alimentaGridBatch; the filled SQL text is returned to
            // the caller and not executed here.
            if (pFunction == "R")
            {
                vReturnQuery = string.Format(gReturnQueryGerencHotListRetira, vConcat, vToStr1, vToStr2, vTop, vRownum, pFiltro, vOrder);
                SqlQuery vQuery = new SqlQuery(vBase, vReturnQuery);
            }
            else
            {
                vReturnQuery = string.Format(gReturnQueryGerencHotListInsere, vConcat, vToStr1, vToStr2, vTop, vRownum, pFiltro, vOrder);
                SqlQuery vQuery = new SqlQuery(vBase, vReturnQuery);
            }

            return vReturnQuery;
        }

        /// <summary>
        /// Processes each card number in pValores in its own transaction. pAcerto counts successes
        /// and pErro failures, pTotal is their sum, and pErrosCards lists each failed input
        /// followed by '|', e.g. "A|B|" after two failures. pMotivo is written to HLR_ID. "99" runs
        /// the path that sets the card's rows back to 'A' and changes its orders; any other value
        /// only rewrites the HOTLISTSINGLE row.
        /// </summary>
        public static void RetiraHotList(string[] pValores, string pMotivo, string pREGUSER, out int pAcerto, out int pErro, out int pTotal, out string pErrosCards)
        {
            decimal vISS_ID;
            decimal vCD_ID;
            decimal vCRD_SNR;
            decimal vUSR_ID;
            decimal vCI_ID;

            // Loaded once before the loop; Convert.ToDecimal throws on non-numeric pMotivo, and
            // because that happens outside the per-card try, the exception reaches the caller
            // before any card is touched.
            HotlistReason vHLR = new HotlistReason(Convert.ToDecimal(pMotivo));

            pAcerto = 0;
            pErro = 0;
            pTotal = 0;
            pErrosCards = string.Empty;
            Transaction vTransaction = null;

            foreach (string vValor in pValores)
            {
                try
                {
                    // Reset for each card so that, if FormatCard throws, the catch does not roll
                    // back the previous card's transaction, which is already committed.
                    vTransaction = null;

                    // Splits the input into the three key parts; a value it cannot parse throws
                    // and the card is counted as failed.
                    Card.FormatCard(vValor, out vISS_ID, out vCD_ID, out vCRD_SNR);

                    // Each card gets a fresh database object and transaction, which is committed
                    // or rolled back before the next card starts.
                    vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                    if (pMotivo != "99")
                    {
                        SqlQuery vSqlQueryr = new SqlQuery(vTransaction, LUPDATEQUERYHOTLISTSINGLE5);
                        vSqlQueryr.AddParameter("HLR_ID", pMotivo);
                        vSqlQueryr.AddParameter("HLS_REGDATE", DateTime.Now);
                        vSqlQueryr.AddParameter("HLS_REGUSER", pREGUSER);
                        vSqlQueryr.AddParameter("HLS_STATUS", "A");
                        vSqlQueryr.AddParameter("HLS_DATE", DateTime.Now);
                        vSqlQueryr.AddParameter("ISS_ID", vISS_ID);
                        vSqlQueryr.AddParameter("CD_ID", vCD_ID);
                        vSqlQueryr.AddParameter("CRD_SNR", vCRD_SNR);
                        // The reactivation date is now plus HLR_REACTIVATIONDAYQTY days when that
                        // quantity is positive, so 30 gives a date 30 days ahead; zero or a
                        // negative quantity stores NULL.
                        vSqlQueryr.AddParameter("HLS_REACTIVATIONDATE", vHLR.HLR_REACTIVATIONDAYQTY > 0 ? DateTime.Now.AddDays(Convert.ToInt32(vHLR.HLR_REACTIVATIONDAYQTY)) : (DateTime?)null);
                        vSqlQueryr.ExecuteNonQuery();
                    }
                    else
                    {
                        // The card is loaded inside this transaction; its USR_ID and Design.CD_ID
                        // feed the haveOtherCDID check.
                        Card vCard = new Card(vValor, vTransaction);

                        if (vCard != null)
                        {
                            // Work continues only when haveOtherCDID returns false for this user
                            // and design; otherwise the else branch throws, so the card is rolled
                            // back and reported in pErrosCards.
                            if (!Card.haveOtherCDID(vCard.USR_ID, vCard.Design.CD_ID))
                            {
                                SelectCommand vSelectCommand = new SelectCommand(LQUERY);
                                vSelectCommand.Fields.Add("ISS_ID", vISS_ID);
                                vSelectCommand.Fields.Add("CD_ID", vCD_ID);
                                vSelectCommand.Fields.Add("CRD_SNR", vCRD_SNR);

                                // USR_ID and CI_ID are read from CARDSXUSERS by card key, because
                                // CARDIMAGES is addressed by them.
                                DataRow vDataRow = vSelectCommand.ReturnDataRow(vTransaction);

                                vUSR_ID = Convert.ToDecimal(vDataRow["USR_ID"]);
                                vCI_ID = Convert.ToDecimal(vDataRow["CI_ID"]);

                                SqlQuery vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDIMAGES);

                                vSqlQuery.AddParameter("CI_STATUS", "A");
                                vSqlQuery.AddParameter("CI_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("CI_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("USR_ID", vUSR_ID);
                                vSqlQuery.AddParameter("CI_ID", vCI_ID);

                                vSqlQuery.ExecuteNonQuery();

                                vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDXUSERS);

                                vSqlQuery.AddParameter("CRDUSR_STATUS", "A");
                                vSqlQuery.AddParameter("CRDUSR_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("CRDUSR_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                vSqlQuery.AddParameter("CD_ID", vCD_ID);
                                vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);

                                vSqlQuery.ExecuteNonQuery();

                                vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDS);

                                vSqlQuery.AddParameter("CRD_STATUS", "A");
                                vSqlQuery.AddParameter("CRD_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("CRD_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                vSqlQuery.AddParameter("CD_ID", vCD_ID);
                                vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);

                                vSqlQuery.ExecuteNonQuery();

                                // Keeps the card's HOTLISTSINGLE row but sets HLR_ID to pMotivo
                                // and status 'A', clears HLS_DETECTDATE and recomputes the
                                // reactivation date as above.
                                vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYHOTLISTSINGLE3);

                                vSqlQuery.AddParameter("HLS_STATUS", "A");
                                vSqlQuery.AddParameter("HLR_ID", pMotivo);
                                vSqlQuery.AddParameter("HLS_DATE", DateTime.Now);
                                vSqlQuery.AddParameter("HLS_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("HLS_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("HLS_REACTIVATIONDATE", vHLR.HLR_REACTIVATIONDAYQTY > 0 ? DateTime.Now.AddDays(Convert.ToInt32(vHLR.HLR_REACTIVATIONDAYQTY)) : (DateTime?)null);
                                vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                vSqlQuery.AddParameter("CD_ID", vCD_ID);
                                vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);

                                vSqlQuery.ExecuteNonQuery();

                                // The next three statements change the order reached from the
                                // card's latest CC_ATENDIMENTO entry; each one finds that path
                                // again by ids, so the status changes made in between do not hide
                                // it.
                                vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYORDERMT);

                                vSqlQuery.AddParameter("OD_STATUS", "I");
                                vSqlQuery.AddParameter("OD_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("OD_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                vSqlQuery.AddParameter("CD_ID", vCD_ID);
                                vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);
                                // CTA_ID must be the same value in all three statements so that
                                // they select the same CC_ATENDIMENTO entry.
                                vSqlQuery.AddParameter("CTA_ID", 29);

                                vSqlQuery.ExecuteNonQuery();

                                vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDORDERMT);

                                vSqlQuery.AddParameter("COM_STATUS", "D");
                                vSqlQuery.AddParameter("COM_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("COM_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                vSqlQuery.AddParameter("CD_ID", vCD_ID);
                                vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);
                                vSqlQuery.AddParameter("CTA_ID", 29);


                                vSqlQuery.ExecuteNonQuery();

                                vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDORDERDT);

                                vSqlQuery.AddParameter("COD_STATUS", "I");
                                vSqlQuery.AddParameter("COD_REGDATE", DateTime.Now);
                                vSqlQuery.AddParameter("COD_REGUSER", pREGUSER);
                                vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                vSqlQuery.AddParameter("CD_ID", vCD_ID);
                                vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);
                                vSqlQuery.AddParameter("CTA_ID", 29);

                                vSqlQuery.ExecuteNonQuery();

                                // When the setting is enabled, the user's newest zero-value 'Q'
                                // card order for this design is also cancelled.
                                bool vGenerateOrderOnCardCancel = GenerateOrderOnCardCancel();

                                if(vGenerateOrderOnCardCancel)
                                {
                                    vSqlQuery = new SqlQuery(vTransaction, gQueryReturnOrder);

                                    vSqlQuery.AddParameter("USR_ID", vUSR_ID);
                                    vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                                    vSqlQuery.AddParameter("CD_ID", vCD_ID);

                                    // When no order matches, the row is null and nothing more is
                                    // changed for this card.
                                    DataRow vRowOrder = vSqlQuery.ExecuteDataRow();

                                    if (vRowOrder != null)
                                    {
                                        // COM_ID identifies the card order header and its detail
                                        // lines, and OD_ID the ORDERMT row; the three updates
                                        // below mark them 'D', 'I' and 'I'.
                                        Int32 vCOMID = Convert.ToInt32(vRowOrder["COM_ID"]);
                                        Int32 vODID = Convert.ToInt32(vRowOrder["OD_ID"]);

                                        vSqlQuery = new SqlQuery(vTransaction, gCancelCardOrderMT);
                                        vSqlQuery.AddParameter("REGDATE", DateTime.Now);
                                        vSqlQuery.AddParameter("REGUSER", pREGUSER);
                                        vSqlQuery.AddParameter("COM_ID", vCOMID);
                                        vSqlQuery.ExecuteNonQuery();

                                        vSqlQuery = new SqlQuery(vTransaction, gCancelCardOrderDT);
                                        vSqlQuery.AddParameter("REGDATE", DateTime.Now);
                                        vSqlQuery.AddParameter("REGUSER", pREGUSER);
                                        vSqlQuery.AddParameter("COM_ID", vCOMID);
                                        vSqlQuery.ExecuteNonQuery();

                                        vSqlQuery = new SqlQuery(vTransaction, gCancelOrderMT);
                                        vSqlQuery.AddParameter("REGDATE", DateTime.Now);
                                        vSqlQuery.AddParameter("REGUSER", pREGUSER);
                                        vSqlQuery.AddParameter("OD_ID", vODID);
                                        vSqlQuery.ExecuteNonQuery();
                                    }
                                }
                            }
                            else
                            {
                                // Raised with no message only to reach the catch, which counts the
                                // card as failed; no reason text gets back to the caller.
                                throw new System.Exception();
                            }
                        }
                    }

                    // Commit comes only after every statement for this card has succeeded; the
                    // success count follows it, so a commit that throws is counted as an error.
                    vTransaction.Commit();

                    pAcerto++;
                }
                catch (System.Exception)
                {
                    // Null when FormatCard or creating the transaction failed, in which case there
                    // is nothing to roll back.
                    if (vTransaction != null)
                        vTransaction.Rollback();
                    pErro++;
                    pErrosCards = pErrosCards + vValor + "|";
                }
            }

            // Each card adds exactly one to either pAcerto or pErro, so pTotal equals the number
            // of inputs.
            pTotal = pAcerto + pErro;
        }

        /// <summary>
        /// Returns true only when the GENERTORDERONCANCEL setting of VTWEB is exactly "1"; null,
        /// empty or any other text gives false.
        /// </summary>
        private static bool GenerateOrderOnCardCancel()
        {
            bool vGenerateOrderOnCardCancel = false;
            string vGenerateOrderOnCancelResult = Settings.ReturnSPValue("GENERTORDERONCANCEL", "VTWEB");

            if(!string.IsNullOrEmpty(vGenerateOrderOnCancelResult))
                if(vGenerateOrderOnCancelResult == "1")
                    vGenerateOrderOnCardCancel = true;

            return vGenerateOrderOnCardCancel;
        }

        /// <summary>
        /// Uses the same per-card transaction and counting scheme as RetiraHotList, but every card
        /// takes one path. Its image, card-user link and card rows are set to 'H', then its
        /// HOTLISTSINGLE row is created or rewritten with reason pMotivo and status 'A'.
        /// </summary>
        public static void InsereHotList(string[] pValores, string pMotivo, string pREGUSER, out int pAcerto, out int pErro, out int pTotal, out string pErrosCards)
        {
            decimal vISS_ID;
            decimal vCD_ID;
            decimal vCRD_SNR;
            decimal vUSR_ID;
            decimal vCI_ID;

            Transaction vTransaction = null;
            // The reason is loaded once for the whole batch; a non-numeric pMotivo throws here,
            // before the loop, and reaches the caller.
            HotlistReason vHLR = new HotlistReason(Convert.ToDecimal(pMotivo));

            pAcerto = 0;
            pErro = 0;
            pTotal = 0;
            pErrosCards = string.Empty;
            foreach (string vValor in pValores)
            {
                try
                {
                    // Cleared for each card, as in RetiraHotList, so that a FormatCard failure
                    // does not roll back the previous card's committed transaction.
                    vTransaction = null;

                    Card.FormatCard(vValor, out vISS_ID, out vCD_ID, out vCRD_SNR);

                    vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                    SelectCommand vSelectCommand = new SelectCommand(LQUERY);
                    vSelectCommand.Fields.Add("ISS_ID", vISS_ID);
                    vSelectCommand.Fields.Add("CD_ID", vCD_ID);
                    vSelectCommand.Fields.Add("CRD_SNR", vCRD_SNR);
                    // CARDIMAGES is keyed by USR_ID and CI_ID, so the owner and image ids are
                    // fetched before the status updates.
                    DataRow vDataRow = vSelectCommand.ReturnDataRow(vTransaction);

                    vUSR_ID    = Convert.ToDecimal(vDataRow["USR_ID"]);
                    vCI_ID     = Convert.ToDecimal(vDataRow["CI_ID"]);

                    SqlQuery vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDIMAGES);

                    vSqlQuery.AddParameter("CI_STATUS", "H");
                    vSqlQuery.AddParameter("USR_ID", vUSR_ID);
                    vSqlQuery.AddParameter("CI_ID", vCI_ID);
                    vSqlQuery.AddParameter("CI_REGDATE", DateTime.Now);
                    vSqlQuery.AddParameter("CI_REGUSER", pREGUSER);

                    vSqlQuery.ExecuteNonQuery();

                    vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDXUSERS);

                    vSqlQuery.AddParameter("CRDUSR_STATUS", "H");
                    vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                    vSqlQuery.AddParameter("CD_ID", vCD_ID);
                    vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);
                    vSqlQuery.AddParameter("CRDUSR_REGDATE", DateTime.Now);
                    vSqlQuery.AddParameter("CRDUSR_REGUSER", pREGUSER);

                    vSqlQuery.ExecuteNonQuery();

                    vSqlQuery = new SqlQuery(vTransaction, LUPDATEQUERYCARDS);

                    vSqlQuery.AddParameter("CRD_STATUS", "H");
                    vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                    vSqlQuery.AddParameter("CD_ID", vCD_ID);
                    vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);
                    vSqlQuery.AddParameter("CRD_REGDATE", DateTime.Now);
                    vSqlQuery.AddParameter("CRD_REGUSER", pREGUSER);

                    vSqlQuery.ExecuteNonQuery();

                    // Looked up inside the same transaction after the card updates; either branch
                    // below leaves the card's HOTLISTSINGLE data carrying this reason with status
                    // 'A'.
                    vSelectCommand = new SelectCommand(LFINDHOTLISTSINGLE);
                    vSelectCommand.Fields.Add("ISS_ID", vISS_ID);
                    vSelectCommand.Fields.Add("CD_ID", vCD_ID);
                    vSelectCommand.Fields.Add("CRD_SNR", vCRD_SNR);
                    DataRow vData = vSelectCommand.ReturnDataRow(vTransaction);

                    // A null row and an empty table both count as "not found" and lead to an
                    // insert.
                    if (vData == null || vData.Table.Rows.Count == 0)
                    {
                        vSqlQuery = new SqlQuery(vTransaction, LINSERTQUERYHOTLISTSINGLE1);

                        vSqlQuery.AddParameter("ISS_ID", vISS_ID);
                        vSqlQuery.AddParameter("CD_ID", vCD_ID);
                        vSqlQuery.AddParameter("CRD_SNR", vCRD_SNR);
                        vSqlQuery.AddParameter("HLR_ID", pMotivo);
                        vSqlQuery.AddParameter("HLS_DATE", DateTime.Now);
                        vSqlQuery.AddParameter("HLS_STATUS", "A");
                        vSqlQuery.AddParameter("HLS_REGDATE", DateTime.Now);
                        vSqlQuery.AddParameter("HLS_REGUSER", pREGUSER);
                        vSqlQuery.AddParameter("HLS_REACTIVATIONDATE", vHLR.HLR_REACTIVATIONDAYQTY > 0 ? DateTime.Now.AddDays(Convert.ToInt32(vHLR.HLR_REACTIVATIONDAYQTY)) : (DateTime?)null);
                        vSqlQuery.ExecuteNonQuery();
                    }
                    else
                    {
                        // For an existing row, reason, dates and status are overwritten,
                        // HLS_DETECTDATE is cleared and the reactivation date is recomputed, as on
                        // insert.
                        SqlQuery vUpdateQuery = new SqlQuery(vTransaction, LUPDATEQUERYHOTLISTSINGLE4);
                        vUpdateQuery.AddParameter("HLR_ID", pMotivo);
                        vUpdateQuery.AddParameter("HLS_REGDATE", DateTime.Now);
                        vUpdateQuery.AddParameter("HLS_REGUSER", pREGUSER);
                        vUpdateQuery.AddParameter("HLS_STATUS", "A");
                        vUpdateQuery.AddParameter("HLS_DATE", DateTime.Now);
                        vUpdateQuery.AddParameter("ISS_ID", vISS_ID);
                        vUpdateQuery.AddParameter("CD_ID", vCD_ID);
                        vUpdateQuery.AddParameter("CRD_SNR", vCRD_SNR);
                        vUpdateQuery.AddParameter("HLS_REACTIVATIONDATE", vHLR.HLR_REACTIVATIONDAYQTY > 0 ? DateTime.Now.AddDays(Convert.ToInt32(vHLR.HLR_REACTIVATIONDAYQTY)) : (DateTime?)null);
                        vUpdateQuery.ExecuteNonQuery();
                    }

                    // Commit comes after all the writes, so the card's statuses and its
                    // HOTLISTSINGLE row change together or not at all.
                    vTransaction.Commit();

                    pAcerto++;
                }
                catch (System.Exception)
                {
                    if (vTransaction != null)
                        vTransaction.Rollback();

                    pErro++;
                    pErrosCards = pErrosCards + vValor + "|";
                }
            }

            pTotal = pAcerto + pErro;
        }

        /// <summary>
        /// Reads the card's HOTLISTSINGLE rows joined with HOTLISTREASON through a fresh database
        /// object, outside any transaction.
        /// </summary>
        public static DataTable ReturnHotList(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            DataTable vResult;
            CYREVIA.Framework.DataBase.DataBase vBase = DataBase.Instance.CreateDatabase();

            SqlQuery vSqlQuery = new SqlQuery(vBase, gQueryReturnHotList);
            vSqlQuery.AddParameter("ISS_ID", pISS_ID);
            vSqlQuery.AddParameter("CD_ID", pCD_ID);
            vSqlQuery.AddParameter("CRD_SNR", pCRD_SNR);
            vResult = vSqlQuery.ExecuteDataTable();

            return vResult;
        }
        #endregion
    }
}
