/*
 * Defines the User class's SQL text and the private fields that one USERS row maps onto. The
 * constants read, count, match and update users, their documents, emails, types, cards and
 * recharge data. Values enter the SQL through >>NAME tokens, and several texts also carry {0} or
 * {1} slots for string formatting, so each text must be filled in before it reaches the database.
 * Most texts use Oracle syntax such as NVL, DECODE, CONNECT BY and NULLS LAST, and one id lookup
 * comes in both an Oracle NVL form and an ISNULL form. The class is partial and serializable, and
 * it derives from the library's base Object class.
 */
#region

using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
#endregion

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public partial class User : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constructors

        /// <summary>
        /// Creates an empty user with every field at its default: 0 for the decimal ids and
        /// incomes, null for the strings and for the nullable FG_ID and SC_ID, DateTime.MinValue
        /// for both dates, and the zero value of UserStatusType for status. Nothing here loads or
        /// validates data, so callers must set the fields they rely on.
        /// </summary>
        public User()
        {
        }

        #endregion

        #region Constants
        /// <summary>
        /// Sets status 'I' on every staff row under any recharge info owned by &gt;&gt;USR_ID. No
        /// status condition is applied, so rows already in 'A' or 'T' are all switched to 'I'. The
        /// token stands unquoted and must become a bare number. A user with no recharge info makes
        /// the subquery empty, and the update then touches zero rows.
        /// </summary>
        public const string CONST_UpdateRechargeInfoForInative = @"UPDATE RECHARGEINFOSTAFFS
                                                               SET RISTF_STATUS       = 'I'
                                                             WHERE
                                                                  RI_ID IN(
                                                                            SELECT
                                                                                  RI_ID
                                                                             FROM
                                                                                  RECHARGEINFO
                                                                            WHERE
                                                                                  USR_ID = >>USR_ID
                                                                          )";

        /// <summary>
        /// Copies five personal fields onto every staff row under the recharge infos of
        /// &gt;&gt;USR_ID, whatever the row's status. Each value token sits inside single quotes,
        /// so the value is written as a SQL string literal and must arrive as plain text. The
        /// birthdate, for example, must be text the database can convert for RISTF_BIRTHDATE. The
        /// &gt;&gt;USR_ID token stays unquoted and must be a number.
        /// </summary>
        public const string CONST_UpdateAllRechargeInfo = @"UPDATE RECHARGEINFOSTAFFS
                                                               SET RISTF_NAME       = '>>RISTF_NAME',
                                                                   RISTF_BIRTHDATE  = '>>RISTF_BIRTHDATE',
                                                                   RISTF_NAMEMOTHER = '>>RISTF_NAMEMOTHER',
                                                                   RISTF_DOCNBR     = '>>RISTF_DOCNBR',
                                                                   RISTF_DOCNBR2    = '>>RISTF_DOCNBR2'
                                                             WHERE
                                                                  RI_ID IN(
                                                                            SELECT
                                                                                  RI_ID
                                                                             FROM
                                                                                  RECHARGEINFO
                                                                            WHERE
                                                                                  USR_ID = >>USR_ID
                                                                          )";

        /// <summary>
        /// Sql que verifica se as informações do mesmo usuário que será inativado existem nas linhas de recarga que de fato continuará ativa. 
        /// Caso exista, nada muda. Caso não exista, estas informações serão atribuídas a linha de recarga.
        /// </summary>
        public const string CONST_DiffRechargeInfo = @"SELECT 
                                                                  RI.PRV_ID                        AS RIPRV_ID,
                                                                  RI.UT_ID                         AS RIUT_ID, 
                                                                  RI.USRUT_SEQNBR                  AS RIUSRUT_SEQNBR,
                                                                  RI.RI_QTYPERDAY                  AS RIRI_QTYPERDAY,
                                                                  RI.RI_TEMP                       AS RIRI_TEMP, 
                                                                  RI.RI_CARDTYPE                   AS RIRI_CARDTYPE, 
                                                                  RI.RDT_ID                        AS RIRDT_ID, 
                                                                  RI.CD_ID                         AS RICD_ID, 
                                                                  RI.CTE_ID                        AS RICTE_ID, 
                                                                  RISF.PRV_ID                      AS RISFPRV_ID,
                                                                  RISF.PRVGRP_SEQNBR               AS RISFPRVGRP_SEQNBR,
                                                                  RISF.DT_ID                       AS RISFDT_ID,
                                                                  RISF.RISTF_HRID                  AS RISFRISTF_HRID,
                                                                  RISF.RISTF_QTDPERDAY             AS RISFRISTF_QTDPERDAY,
                                                                  RISF.RISTF_ST_CODE               AS RISFRISTF_ST_CODE,
                                                                  RISF.RISTF_ADDRESS               AS RISFRISTF_ADDRESS,
                                                                  RISF.RISTF_ADDNBR                AS RISFRISTF_ADDNBR,
                                                                  RISF.RISTF_ADDCOMP               AS RISFRISTF_ADDCOMP,
                                                                  RISF.RISTF_DISTRICT              AS RISFRISTF_DISTRICT,
                                                                  RISF.RISTF_CITY                  AS RISFRISTF_CITY,
                                                                  RISF.RISTF_ZIP                   AS RISFRISTF_ZIP,
                                                                  RISF.RISTF_GENDER                AS RISFRISTF_GENDER,
                                                                  RISF.FG_ID                       AS RISFFG_ID,
                                                                  RISF.SC_ID                       AS RISFSC_ID,
                                                                  RISF.RISTF_EMAIL                 AS RISFRISTF_EMAIL,
                                                                  RISF.RISTF_TEL_AREACODE          AS RISFRISTF_TEL_AREACODE,
                                                                  RISF.RISTF_TEL_NUMBER            AS RISFRISTF_TEL_NUMBER,
                                                                  RISF.RISTF_STATUSGENERATIONCARD  AS RISFRISTF_STATUSGENERATIONCARD
                                                              FROM 
                                                                  RECHARGEINFO RI
                                                             INNER JOIN RECHARGEINFOSTAFFS RISF ON 
                                                                                              RI.RI_ID = RISF.RI_ID
                                                                                          AND RI.RI_STATUS IN ('A', 'T')
                                                                                          AND RISF.RISTF_STATUS IN ('A', 'T')
                                                             WHERE
                                                                  RI.USR_ID = >>USR_IDQueSeraInativado
                                                              AND RI.PRV_ID NOT IN(SELECT 
                                                                                    RI2.PRV_ID
                                                                                FROM 
                                                                                    RECHARGEINFO RI2
                                                                               INNER JOIN RECHARGEINFOSTAFFS RISF2 ON 
                                                                                                                RI2.RI_ID = RISF2.RI_ID
                                                                                                            AND RI2.RI_STATUS IN ('A', 'T')
                                                                                                            AND RISF2.RISTF_STATUS IN ('A', 'T')
                                                                               WHERE
                                                                                    RI2.USR_ID = >>USR_IDQueFicaraAtivo)";

        /// <summary>
        /// Lists the active trace-log entries of one card, identified by issuer, design and serial,
        /// together with its holder, newest CTL_REGDATE first. The stock chain is all LEFT JOINs,
        /// so a card with no transfer record still appears with NULL location and stock unit. Only
        /// an active document of type 77 is joined, so a holder without one still shows a NULL
        /// number. VIA counts every CARDSXUSERS row of that user and design in any status: a user
        /// with three cards of design 2 shows 3 on each row. &gt;&gt;CD_ID must equal the design
        /// used in the filter.
        /// </summary>
        public const string CONST_User_Cards_Delivery = @"SELECT 
	                                                            USR.USR_ID,
	                                                            USR.USR_RESPONSIBLE,
	                                                            USR.USR_NAME,
	                                                            USR.USR_COMMENT,
	                                                            CXUSR.ISS_ID,
	                                                            CXUSR.CD_ID,
	                                                            CXUSR.CRD_SNR,
                                                                CXUSR.CRDUSR_STATUS,
	                                                            USR_DOC.USRDOC_NUMBER,
	                                                            STU.STU_DTINACTIVE,
	                                                            CTL.CTL_REGDATE,
	                                                            CTL.CTL_RECEIVERNAME,
	                                                            CTL.CTL_REGUSER,
	                                                            CTL.CTL_STATUS,
	                                                            CTL.USR_ID_OPERATOR,
	                                                            CTL.CTL_ID,
                                                                TPS.TPS_DESC,
                                                                (SELECT Count(1) FROM CARDSXUSERS CRD WHERE CRD.USR_ID = >>USR_ID AND CRD.CD_ID = >>CD_ID) as VIA,
                                                                USR_OPERATOR.USR_NAME AS USR_NAME_OPERATOR,
                                                                SL.SL_ID,
                                                                SL.SL_DESC,
                                                                STKUNT.STU_ID,
                                                                STKUNT.STUS_ID
                                                            FROM
	                                                            CARDSXUSERS CXUSR INNER JOIN USERS USR ON CXUSR.USR_ID = USR.USR_ID
	                                                            INNER JOIN CARDTRACELOG CTL ON CXUSR.ISS_ID = CTL.ISS_ID AND CXUSR.CD_ID = CTL.CD_ID AND CXUSR.CRD_SNR = CTL.CRD_SNR
                                                                LEFT OUTER JOIN STOCKTRANSFERDTXSTOCKUNIT STDTXSTU ON CTL.STDTXSTU_ID = STDTXSTU.STDTXSTU_ID
                                                                LEFT OUTER JOIN STOCKTRANSFERDT STDT ON STDTXSTU.STDT_ID = STDT.STDT_ID
                                                                LEFT OUTER JOIN STOCKLOCATIONS SL ON STDT.SL_ID_DEST = SL.SL_ID
                                                                LEFT OUTER JOIN STOCKUNIT STKUNT ON STDTXSTU.STU_ID = STKUNT.STU_ID
	                                                            LEFT OUTER JOIN USERDOCUMENTS USR_DOC ON (USR.USR_ID = USR_DOC.USR_ID and USR_DOC.DT_ID = 77 and USR_DOC.USRDOC_STATUS = 'A')
	                                                            LEFT OUTER JOIN STUDENTS STU ON USR.USR_ID = STU.USR_ID
                                                                LEFT OUTER JOIN TRANSPPROVIDERSTORE TPS ON CTL.TPS_ID = TPS.TPS_ID
                                                                LEFT OUTER JOIN USERS USR_OPERATOR ON USR_OPERATOR.USR_ID = CTL.USR_ID_OPERATOR
                                                            WHERE
	                                                            CXUSR.ISS_ID = >>ISS_ID
	                                                            AND CXUSR.CD_ID = >>CD_ID
	                                                            AND CXUSR.CRD_SNR = >>CRD_SNR
                                                                AND (USR_DOC.USRDOC_STATUS = 'A' OR USR_DOC.USRDOC_STATUS IS NULL)
                                                                AND CTL.CTL_STATUS = 'A'
                                                            ORDER BY 
                                                                CTL.CTL_REGDATE desc";

        /// <summary>
        /// Returns the five basic columns of users, newest USR_ID first, with {0} as the only
        /// filter. No status test is built in, so an empty {0} lists active and inactive users
        /// alike, and the caller's text decides everything else.
        /// </summary>
        public const string CONST_User_Info_Reduced_Without_Filter = @"SELECT USR_ID, USR_NAME, USR_BIRTHDATE,
                                                                                USR_NAMEMOTHER, USR_STATUS
                                                                        FROM USERS U
                                                                        WHERE 1=1 
                                                                            {0}
                                                                        ORDER BY U.USR_ID DESC";

        /// <summary>
        /// Gives the same reduced list plus the apartment number and condo description from the
        /// user's active apartment link. All joins are LEFT, so a user with no active link still
        /// appears with NULL apartment and condo, and a user with two active links appears twice. A
        /// condition in {0} on AP or CND columns also removes the users whose joined values are
        /// NULL.
        /// </summary>
        public const string CONST_User_Info_Reduced_Without_Filter2 = @"SELECT  U.USR_ID,
                                                                                U.USR_NAME, 
                                                                                U.USR_BIRTHDATE,
                                                                                U.USR_NAMEMOTHER, 
                                                                                U.USR_STATUS,
                                                                                AP.AP_APARTMENTNUMBER,
                                                                                CND.CND_DESC    
                                                                           FROM USERS U                                                                        
                                                                      LEFT JOIN APARTMENTUSERS AU
                                                                             ON AU.USR_ID = U.USR_ID
                                                                            AND AU.AU_STATUS ='A'
                                                                      LEFT JOIN APARTMENT AP
                                                                             ON AU.AP_ID = AP.AP_ID
                                                                      LEFT JOIN CONDO CND
                                                                             ON AP.CND_ID = CND.CND_ID
                                                                          WHERE 1=1 
                                                                              {0}
                                                                       ORDER BY U.USR_ID DESC";

        /// <summary>
        /// Reduced list that also brings one document number. An active document of type 6 is
        /// preferred. Type 1 is taken only when the NOT EXISTS finds no active type-6 row for the
        /// same person. Every other type is
        /// always kept. A person therefore gets one row for each kept document, and a person with
        /// no document still appears once with NULLs. The active-card join brings in no columns,
        /// but it still repeats rows once per active card. {0} takes the caller's extra conditions,
        /// which must begin with AND because of WHERE 1=1.
        /// </summary>
        public const string CONST_User_Info_Reduced_Without_Filter3 = @"SELECT U.USR_ID, 
                                                                               U.USR_NAME,
                                                                               U.USR_BIRTHDATE,
                                                                               U.USR_NAMEMOTHER,
                                                                               U.USR_STATUS,
                                                                               USRDOC.USRDOC_NUMBER,
                                                                               USRDOC.DT_ID
                                                                          FROM USERS U
                                                                          LEFT JOIN USERDOCUMENTS USRDOC
                                                                            ON USRDOC.USR_ID = U.USR_ID
                                                                           AND USRDOC.USRDOC_STATUS = 'A'
                                                                           AND (USRDOC.DT_ID = 6 OR
                                                                               (USRDOC.DT_ID = 1 AND NOT EXISTS(SELECT 'X' FROM USERDOCUMENTS UD1 WHERE  UD1.DT_ID = 6 AND UD1.USR_ID = U.USR_ID AND UD1.USRDOC_STATUS = 'A')) OR
                                                                               (USRDOC.DT_ID NOT IN (1,6)))
                                                                          LEFT JOIN CARDSXUSERS CRDUSR
                                                                            ON CRDUSR.USR_ID = U.USR_ID
                                                                           AND CRDUSR.CRDUSR_STATUS = 'A'
                                                                         WHERE 1=1 
                                                                           {0}
                                                                         ORDER BY U.USR_ID DESC";

        /// <summary>
        /// Counts active users whose name matches the &gt;&gt;USR_NAME pattern and who have no
        /// recharge info under provider &gt;&gt;PRV_ID. Its WHERE clause is the same as in
        /// CONST_User_Info_Reduced, so the count equals that query's row count, which helps with
        /// paging. The IS NOT NULL inside the subquery is needed: a single NULL in a NOT IN list
        /// makes the test unknown for every user, and the count would fall to 0.
        /// </summary>
        public const string CONST_User_Count = @"SELECT COUNT(1)
                                                        FROM USERS U
                                                        WHERE U.USR_NAME LIKE >>USR_NAME
                                                            AND U.USR_STATUS = 'A' 
                                                            AND USR_ID NOT IN ( SELECT USR_ID 
                                                                                FROM RECHARGEINFO 
                                                                                WHERE PRV_ID = >>PRV_ID
                                                                                    AND USR_ID IS NOT NULL)";

        /// <summary>
        /// Lists the users counted by CONST_User_Count, newest first. LIKE uses the value as the
        /// whole pattern, so any wildcard must be part of the value: 'AB%' matches names that start
        /// with AB, while 'AB' matches only that exact name.
        /// </summary>
        public const string CONST_User_Info_Reduced = @"SELECT USR_ID, USR_NAME, USR_BIRTHDATE,
                                                            USR_NAMEMOTHER, USR_STATUS
                                                        FROM USERS U
                                                        WHERE U.USR_NAME LIKE >>USR_NAME 
                                                            AND U.USR_STATUS = 'A' 
                                                            AND USR_ID NOT IN ( SELECT USR_ID 
                                                                                FROM RECHARGEINFO 
                                                                                WHERE PRV_ID = >>PRV_ID
                                                                                    AND USR_ID IS NOT NULL)
                                                        ORDER BY U.USR_ID DESC";

        /// <summary>
        /// Holds the private start of the reduced list without a slot or an ORDER BY, ending right
        /// after WHERE 1=1. Conditions must be appended to the text, each starting with AND. The
        /// trailing space keeps appended text from running into the 1.
        /// </summary>
        private const string QUERY_User_Info_Reduced_Without_Filter = @"SELECT USR_ID, USR_NAME, USR_BIRTHDATE,
                                                                                USR_NAMEMOTHER, USR_STATUS
                                                                            FROM USERS U
                                                                            WHERE 1=1 ";

        /// <summary>
        /// Gives each active type link of &gt;&gt;USR_ID with the type's id, description and
        /// UT_TYPE, plus the link's USRUT_SEQNBR. Inactive links are filtered out. A user with
        /// several active links gets one row per link, and a user with none gets no rows.
        /// </summary>
        public const string CONST_UserType = @"SELECT USERTYPES.UT_ID, USERTYPES.UT_DESC,
                                               USERTYPES.UT_TYPE, USERSXUSERTYPES.USRUT_SEQNBR 
                                               FROM USERSXUSERTYPES 
                                                    JOIN USERTYPES 
                                                        ON USERSXUSERTYPES.UT_ID = USERTYPES.UT_ID 
                                               WHERE USR_ID = >>USR_ID AND USRUT_STATUS = 'A'";

        /// <summary>
        /// Holds a private twin of CONST_User_Count whose text differs only by a % written directly
        /// after the &gt;&gt;USR_NAME token. The final pattern therefore depends on how the value
        /// is substituted in front of that %.
        /// </summary>
        private const string QUERY_User_Count = @"SELECT COUNT(1)
                                                        FROM USERS U
                                                        WHERE U.USR_NAME LIKE >>USR_NAME% 
                                                            AND U.USR_STATUS = 'A' 
                                                            AND USR_ID NOT IN ( SELECT USR_ID 
                                                                                FROM RECHARGEINFO 
                                                                                WHERE PRV_ID = >>PRV_ID
                                                                                    AND USR_ID IS NOT NULL)";

        /// <summary>
        /// Holds a private copy of CONST_User_Info_Reduced with the same filters: active users
        /// whose name matches and who have no recharge info under &gt;&gt;PRV_ID, newest id first.
        /// </summary>
        private const string QUERY_User_Info_Reduced = @"SELECT USR_ID, USR_NAME, USR_BIRTHDATE,
                                                            USR_NAMEMOTHER, USR_STATUS
                                                        FROM USERS U
                                                        WHERE U.USR_NAME LIKE >>USR_NAME 
                                                            AND U.USR_STATUS = 'A' 
                                                            AND USR_ID NOT IN ( SELECT USR_ID 
                                                                                FROM RECHARGEINFO 
                                                                                WHERE PRV_ID = >>PRV_ID
                                                                                    AND USR_ID IS NOT NULL)
                                                        ORDER BY U.USR_ID DESC";

        /// <summary>
        /// Merges three sources of attendances for &gt;&gt;USR_ID into date, operator, payment
        /// status, order item and scheduled-payment number, newest first; UNION drops rows that are
        /// identical in all five. For second-card emissions, UT_ID picks the rule: with 3, SC_KEY 1
        /// gives 'PGTO OK'; with 4, the control table's STATUS 'P' does, and that subquery must
        /// find at most one row per SC_ID. Any other UT_ID gives NULL, because the CASE has no
        /// ELSE. The other branches need a SCHEDULEDPAYMENTS row and repeat once per such row. In
        /// the third, OD_VALUE 0 is tested first, so a zero-value paid order shows 'PGTO ISENCAO'.
        /// </summary>
        public const string CONST_Get_Attendances = @"SELECT  DATA
                                                             ,REGUSER
                                                             ,PAYMENT_STATUS
                                                             ,COM_ID
                                                             ,SP_NN
                                                        FROM (
                                                                    SELECT  SC.SC_DATA          AS DATA
                                                                           ,SC.SC_REGUSER       AS REGUSER       
                                                                           ,CASE SC.UT_ID
			                                                                WHEN 3 THEN CASE SC_KEY
					                                                                    WHEN 1 THEN 'PGTO OK'
					                                                                    ELSE 'PGTO EM ABERTO'
					                                                                END
			                                                                WHEN 4 THEN CASE (SELECT STATUS 
						                                                                FROM SECONDCARDEMISSIONCONTROLHAND SCC 
						                                                                   WHERE SCC.SC_ID = SC.SC_ID)
						                                                                     WHEN 'P' THEN 'PGTO OK'
						                                                                     ELSE 'PGTO EM ABERTO'
						                                                                END
				                                                                END                 AS PAYMENT_STATUS
                                                                           , NULL               AS COM_ID
                                                                           ,SC.SC_NOSSONUMERO   AS SP_NN
                                                                      FROM SECONDCARDEMISSION SC
                                                                     WHERE SC.USR_ID = >>USR_ID
                                                                       AND SC.SC_STATUS = 'A'
                                                                       AND SC.UT_ID IN (SELECT UT.UT_ID 
                                                                                          FROM USERSXUSERTYPES UXT 
                                                                                         INNER JOIN USERTYPES UT
                                                                                            ON UXT.UT_ID = UT.UT_ID 
                                                                                         WHERE UXT.USR_ID = SC.USR_ID 
                                                                                           AND USRUT_STATUS = 'A')
                                                                     UNION
                                                                    SELECT  CC.CC_DATAHORA      AS DATA
                                                                           ,CC.SU_LOGINNAME     AS REGUSER        
                                                                           ,CASE WHEN OD.OD_STATUS IN ('P', 'Q', 'R') THEN 'PGTO OK'
                                                                             ELSE 'PGTO EM ABERTO'
                                                                            END                 AS PAYMENT_STATUS
                                                                            ,COM.COM_ID
                                                                            ,SP.SP_NN
                                                                     FROM CC_ATENDIMENTO CC                                                                                  
                                                                    INNER JOIN ORDERMT OD
                                                                       ON OD.OD_ID = CC.OD_ID 
                                                                     LEFT JOIN ORDERDETAIL ODDT 
			                                                       ON ODDT.OD_ID = OD.OD_ID      
			                                                      AND ODDT.ODT_ID = 2 
		                                                         LEFT JOIN CARDORDERDT COM
				                                               ON COM.COM_ID = ODDT.ODDT_ORDER_ID
                                                                    INNER JOIN SCHEDULEDPAYMENTS SP
                                                                       ON SP.OD_ID = OD.OD_ID
                                                                    WHERE CC.CTA_ID = 12
                                                                      AND CC.CC_STATUS <> 'I'
                                                                      AND CC.USR_ID = >>USR_ID
                                                                    UNION
                                                                   SELECT  PRA.PRA_DATEATTENDANCE   AS DATA    
                                                                          ,SU.SU_LOGINNAME          AS REGUSER
                                                                          ,CASE 
                                                                                WHEN OD.OD_VALUE = 0 THEN 'PGTO ISENCAO'
                                                                                WHEN OD.OD_STATUS IN ('P', 'Q', 'R') THEN 'PGTO OK'
                                                                                ELSE 'PGTO EM ABERTO'
                                                                           END                      AS PAYMENT_STATUS
                                                                          ,COM.COM_ID
                                                                          ,SP.SP_NN
                                                                     FROM PREREGISTRATIONATTENDANCE PRA
                                                                    INNER JOIN ORDERMT OD
                                                                       ON OD.OD_ID = PRA.OD_ID
                                                                     LEFT JOIN ORDERDETAIL ODDT 
			                                                       ON ODDT.OD_ID = OD.OD_ID      
			                                                      AND ODDT.ODT_ID = 2 
		                                                         LEFT JOIN CARDORDERDT COM
				                                               ON COM.COM_ID = ODDT.ODDT_ORDER_ID                                                                    
                                                                    INNER JOIN SYSTEMUSERS SU
                                                                       ON SU.SU_ID = PRA.SU_ID
                                                                    INNER JOIN SCHEDULEDPAYMENTS SP
                                                                       ON SP.OD_ID = OD.OD_ID
                                                                    WHERE PRA.PRA_ATTENDANCETYPE = 2
                                                                      AND PRA.USR_ID = >>USR_ID
                                                                      AND PRA.PRA_STATUS <> 'I'
                                                                )
                                                            ORDER BY DATA DESC";

        /// <summary>
        /// Lists the log entries of &gt;&gt;USR_ID with the operator's login, the situation text
        /// and its note, newest first. For situations 7000 to 7004 the log code is appended:
        /// description 'ABC' with STL_COD 15 becomes 'ABC - 15'. SITUATIONS is left joined, so an
        /// entry with an unmatched SIT_ID stays, with NULL text. The inner join on SYSTEMUSERS
        /// drops any entry whose SU_ID has no system user.
        /// </summary>
        public const string CONST_Get_History = @"SELECT  STL.USR_ID
                                                         ,SU.SU_LOGINNAME
		                                                 ,CASE WHEN SIT.SIT_ID IN (7000,7001,7002,7003,7004)
			                                             THEN SIT.SIT_DESC || ' - ' || TO_CHAR(STL.STL_COD)
			                                             ELSE SIT.SIT_DESC
			                                              END AS SIT_DESC
                                                         ,STL.STL_DATE
                                                         ,SIT.SIT_OBSERVACAO
                                                    FROM STUDENTLOG STL
	                                                LEFT JOIN SITUATIONS SIT
                                                      ON STL.SIT_ID = SIT.SIT_ID
                                                   INNER JOIN SYSTEMUSERS SU
                                                      ON STL.SU_ID = SU.SU_ID
                                                   WHERE STL.USR_ID = >>USR_ID
                                                   ORDER BY STL.STL_DATE DESC";

        /// <summary>
        /// Loads one full USERS row by id, with no status filter, so inactive users load too. It is
        /// the only user-row query here that also reads USR_USERDATE, USR_USERCAD and OWN_ID. An id
        /// with no row yields an empty result.
        /// </summary>
        private const string QUERYUSERS = @"SELECT USR_ID, NAT_ID, CS_ID, USR_NAME, USR_GENDER, USR_BIRTHDATE, USR_NAMEMOTHER, USR_COMMENT, USR_STATUS, USR_REGDATE, USR_REGUSER, USR_PERSONALGAIN, USR_FAMILYGAIN,USR_NAMEFATHER, USR_RESPONSIBLE, FG_ID, SC_ID,USR_USERDATE,USR_USERCAD, OWN_ID FROM USERS WHERE USR_ID= >>USR_ID";
        /// <summary>
        /// Loads users through an active document with the given number and type, without checking
        /// user status. Several users sharing that active number and type give several rows, in no
        /// set order, so a caller that expects one row must choose among them.
        /// </summary>
        private const string QUERYUSERS2P = @"SELECT USERS.USR_ID, NAT_ID, CS_ID, USR_NAME, USR_GENDER, USR_BIRTHDATE, USR_NAMEMOTHER, USR_COMMENT, USR_STATUS, USR_REGDATE, USR_REGUSER, USR_PERSONALGAIN, USR_FAMILYGAIN,USR_NAMEFATHER, USR_RESPONSIBLE, FG_ID, SC_ID  FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND USERDOCUMENTS.USRDOC_STATUS = 'A' WHERE USRDOC_NUMBER= >>USRDOC_NUMBER AND DT_ID = >>DT_ID";
        /// <summary>
        /// Works like QUERYUSERS2P but also fixes USR_ID, so it returns the user only when that
        /// active document belongs to that user and is empty otherwise.
        /// </summary>
        private const string QUERYUSERS3P = @"SELECT USERS.USR_ID, NAT_ID, CS_ID, USR_NAME, USR_GENDER, USR_BIRTHDATE, USR_NAMEMOTHER, USR_COMMENT, USR_STATUS, USR_REGDATE, USR_REGUSER, USR_PERSONALGAIN, USR_FAMILYGAIN,USR_NAMEFATHER, USR_RESPONSIBLE, FG_ID, SC_ID  FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND USERDOCUMENTS.USRDOC_STATUS = 'A' WHERE USERS.USR_ID = >>USR_ID AND USRDOC_NUMBER= >>USRDOC_NUMBER AND DT_ID = >>DT_ID";
        /// <summary>
        /// Runs the QUERYUSERS2P lookup, ordered by the user's highest qualifying card serial. A
        /// card qualifies when it has an application limited to &gt;&gt;APP_IDS in status 'A', 'T'
        /// or 'X', or in 'H' with a hotlist reason of action 5. The token is pasted as text both
        /// into the IN list and inside quotes: 3,5 gives IN (3,5) with '3,5' = '-1' false, while -1
        /// makes the quoted test true and lets any application count. The card join is LEFT, so
        /// users without a card sort last, and each qualifying card repeats the user.
        /// </summary>
        private const string QUERYUSERS4P = @"SELECT USERS.USR_ID,
                                                     NAT_ID, 
                                                     CS_ID, 
                                                     USR_NAME,
                                                     USR_GENDER, 
                                                     USR_BIRTHDATE, 
                                                     USR_NAMEMOTHER,
                                                     USR_COMMENT, 
                                                     USR_STATUS, 
                                                     USR_REGDATE,
                                                     USR_REGUSER,
                                                     USR_PERSONALGAIN,
                                                     USR_FAMILYGAIN,
                                                     USR_NAMEFATHER,
                                                     USR_RESPONSIBLE, 
                                                     FG_ID, 
                                                     SC_ID  
                                                     FROM USERS
                                                JOIN USERDOCUMENTS
                                                  ON USERS.USR_ID = USERDOCUMENTS.USR_ID 
                                                 AND USERDOCUMENTS.USRDOC_STATUS = 'A' 
                                                LEFT JOIN CARDSXUSERS CRDUSR
                                                  ON CRDUSR.USR_ID =  USERS.USR_ID
                                                 AND EXISTS (SELECT 1
                                                               FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                              WHERE CRDUSRAPP.ISS_ID   = CRDUSR.ISS_ID
                                                                AND CRDUSRAPP.CD_ID    = CRDUSR.CD_ID
                                                                AND CRDUSRAPP.CRD_SNR  = CRDUSR.CRD_SNR
                                                                AND CRDUSRAPP.USR_ID   = CRDUSR.USR_ID
                                                                AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')
                                                                     OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' 
                                                                         AND Exists (SELECT 'X' 
                                                                                       FROM HOTLISTAPPLICATIONS HLAPP
                                                                                      INNER JOIN HOTLISTREASON HLR
                                                                                         ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                      WHERE HLAPP.ISS_ID=CRDUSRAPP.ISS_ID
                                                                                        AND HLAPP.CD_ID=CRDUSRAPP.CD_ID
                                                                                        AND HLAPP.CRD_SNR=CRDUSRAPP.CRD_SNR
                                                                                        AND HLAPP.APP_ISS_ID=CRDUSRAPP.APP_ISS_ID
                                                                                        AND HLAPP.APP_ID=CRDUSRAPP.APP_ID
                                                                                        AND HLR.HLR_ACTION = 5) 
                                                                                    )
                                                                        )
                                                                    AND (CRDUSRAPP.APP_ID  IN (>>APP_IDS) OR '>>APP_IDS' = '-1'))
                                               WHERE USRDOC_NUMBER= >>USRDOC_NUMBER 
                                                 AND DT_ID = >>DT_ID
                                               ORDER BY CRDUSR.CRD_SNR DESC NULLS LAST";

        /// <summary>
        /// Counts active documents with this number held by any other user, of any type and any
        /// user status. A result above 0 means the number is in use elsewhere. A result of 0 means
        /// the number is free or held only by &gt;&gt;USR_ID.
        /// </summary>
        private const string QUERYSELECTUSERDOCUMENTS = @"SELECT COUNT(1) FROM USERDOCUMENTS WHERE USRDOC_NUMBER = >>USRDOC_NUMBER AND USRDOC_STATUS = 'A' AND USR_ID <> >>USR_ID";
        /// <summary>
        /// Narrows QUERYSELECTUSERDOCUMENTS to documents of type &gt;&gt;DT_ID whose holder is an
        /// active user. A number held only by inactive users therefore returns 0.
        /// </summary>
        private const string QUERYSELECTUSERDOCUMENTS2 = @"SELECT COUNT(1) FROM USERDOCUMENTS UD INNER JOIN USERS U ON U.USR_ID = UD.USR_ID WHERE USRDOC_NUMBER = >>USRDOC_NUMBER AND USRDOC_STATUS = 'A' AND USR_STATUS = 'A' AND UD.USR_ID <> >>USR_ID AND DT_ID = >>DT_ID";
        /// <summary>
        /// Counts whether &gt;&gt;USR_ID already holds this active document number of type
        /// &gt;&gt;DT_ID. A result of 1 or more means it does.
        /// </summary>
        private const string QUERYSELECTUSERDOCUMENTS3 = @"SELECT COUNT(1) FROM USERDOCUMENTS WHERE USRDOC_NUMBER = >>USRDOC_NUMBER AND USRDOC_STATUS = 'A' AND USR_ID = >>USR_ID AND DT_ID = >>DT_ID";
        /// <summary>
        /// Counts every document of type &gt;&gt;DT_ID the user has, whatever its number or status,
        /// so an inactive document alone makes the result nonzero.
        /// </summary>
        private const string QUERYSELECTUSERDOCUMENTS4 = @"SELECT COUNT(1) FROM USERDOCUMENTS WHERE USR_ID = >>USR_ID AND DT_ID = >>DT_ID";
        /// <summary>
        /// Reads the issuing details of the user's documents of type &gt;&gt;DT_ID, highest
        /// USRDOC_SEQNBR first, so the first row is the latest entry. Status is not filtered, so
        /// that first row may belong to an inactive document.
        /// </summary>
        private const string QUERYSELECTUSERDOCUMENTS5 = @"SELECT ST_CODE, USRDOC_EMISSIONDATE, USRDOC_INSTITUTION, USRDOC_LIVRO, USRDOC_COMPLEMENT, USRDOC_FOLHA, USRDOC_TERMO, USRDOC_SUBDISTRICT,USRDOC_CIRC, USRDOC_CITY FROM USERDOCUMENTS WHERE USR_ID = >>USR_ID AND DT_ID = >>DT_ID ORDER BY USRDOC_SEQNBR DESC";

        /// <summary>
        /// Counts whether &gt;&gt;USR_ID already has this email account active. A result of 0 means
        /// the account is not yet active for that user.
        /// </summary>
        private const string QUERYSELECTUSEREMAILS = @"SELECT COUNT(1) FROM USEREMAILS WHERE USREM_ACCOUNT = >>USREM_ACCOUNT AND USREM_STATUS = 'A' AND USR_ID = >>USR_ID";

        /// <summary>
        /// Gives users who own a document whose number equals either of the two token values. There
        /// is no type or status test, so an inactive document also matches.
        /// </summary>
        private const string QUERYSELECTUSERS = @"SELECT USR_ID FROM USERS WHERE USR_ID IN (SELECT USR_ID FROM USERDOCUMENTS WHERE (USRDOC_NUMBER = >>USRDOC_NUMBERCPF OR USRDOC_NUMBER = >>USRDOC_NUMBERRG";

        /// <summary>
        /// Counts one user's active rows in any table: {0} takes the table name and {1} its status
        /// column. Formatting it with USEREMAILS and USREM_STATUS, for example, counts the user's
        /// active emails. The table must have a USR_ID column and a status column that uses 'A'.
        /// </summary>
        private const string QUERYSELECTGEN = @"SELECT COUNT(1) FROM {0} WHERE USR_ID = >>USR_ID AND {1} = 'A'";

        /// <summary>
        /// Finds active users who hold an active document of this number and type. It returns name,
        /// mother's name and birthdate so they can be compared with the data being entered. Every
        /// condition sits in the inner join, which filters the same way a WHERE clause would.
        /// </summary>
        private const string QUERYSELECTDIFF = @"SELECT USERS.USR_ID, USERS.USR_NAME,USERS.USR_NAMEMOTHER,USERS.USR_BIRTHDATE,USRDOC_NUMBER FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND USERDOCUMENTS.USRDOC_NUMBER = >>USRDOC_NUMBER AND USERDOCUMENTS.DT_ID = >>DT_ID AND USERDOCUMENTS.USRDOC_STATUS = 'A' AND USERS.USR_STATUS = 'A'";

        /// <summary>
        /// Extends QUERYSELECTDIFF with a LEFT JOIN to the user's qualifying cards, ordered by card
        /// serial with card-less users last. The card join never removes a user; it only decides
        /// which cards attach and the row order. A user repeats once per attached card.
        /// &gt;&gt;APP_IDS follows the same text rule as QUERYUSERS4P: a list such as 3,5, or -1
        /// for any application.
        /// </summary>
        private const string QUERYSELECTDIFFP2 = @"SELECT USERS.USR_ID,
                                                          USERS.USR_NAME,
                                                          USERS.USR_NAMEMOTHER,
                                                          USERS.USR_BIRTHDATE,
                                                          USRDOC_NUMBER 
                                                     FROM USERS
                                                     JOIN USERDOCUMENTS 
                                                       ON USERS.USR_ID = USERDOCUMENTS.USR_ID
                                                      AND USERDOCUMENTS.USRDOC_NUMBER = >>USRDOC_NUMBER
                                                      AND USERDOCUMENTS.DT_ID = >>DT_ID
                                                      AND USERDOCUMENTS.USRDOC_STATUS = 'A'
                                                      AND USERS.USR_STATUS = 'A'
                                                     LEFT JOIN CARDSXUSERS CRDUSR
                                                       ON CRDUSR.USR_ID =  USERS.USR_ID
                                                      AND EXISTS (SELECT 1
                                                               FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                              WHERE CRDUSRAPP.ISS_ID   = CRDUSR.ISS_ID
                                                                AND CRDUSRAPP.CD_ID    = CRDUSR.CD_ID
                                                                AND CRDUSRAPP.CRD_SNR  = CRDUSR.CRD_SNR
                                                                AND CRDUSRAPP.USR_ID   = CRDUSR.USR_ID
                                                                AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')
                                                                     OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' 
                                                                         AND Exists (SELECT 'X' 
                                                                                       FROM HOTLISTAPPLICATIONS HLAPP
                                                                                      INNER JOIN HOTLISTREASON HLR
                                                                                         ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                      WHERE HLAPP.ISS_ID=CRDUSRAPP.ISS_ID
                                                                                        AND HLAPP.CD_ID=CRDUSRAPP.CD_ID
                                                                                        AND HLAPP.CRD_SNR=CRDUSRAPP.CRD_SNR
                                                                                        AND HLAPP.APP_ISS_ID=CRDUSRAPP.APP_ISS_ID
                                                                                        AND HLAPP.APP_ID=CRDUSRAPP.APP_ID
                                                                                        AND HLR.HLR_ACTION = 5) 
                                                                                    )
                                                                        )
                                                                    AND (CRDUSRAPP.APP_ID  IN (>>APP_IDS) OR '>>APP_IDS' = '-1'))
                                                                  ORDER BY CRDUSR.CRD_SNR DESC NULLS LAST";

        /// <summary>
        /// Selects the same rows and columns as QUERYSELECTDIFF, without card data or ordering. The
        /// text ends with a space after the last condition, so further conditions can be appended
        /// directly.
        /// </summary>
        private const string QUERYSELECTDIFFPIMPSOCIAL = @"SELECT USERS.USR_ID, 
								USERS.USR_NAME,
								USERS.USR_NAMEMOTHER,
								USERS.USR_BIRTHDATE,
								USRDOC_NUMBER 
							FROM USERS 
							JOIN USERDOCUMENTS 
								ON USERS.USR_ID = USERDOCUMENTS.USR_ID 
								AND USERDOCUMENTS.USRDOC_NUMBER = >>USRDOC_NUMBER 
								AND USERDOCUMENTS.DT_ID = >>DT_ID 
								AND USERDOCUMENTS.USRDOC_STATUS = 'A' 
								AND USERS.USR_STATUS = 'A' ";

        /// <summary>
        /// Counts active uses of this email account by any user other than &gt;&gt;USR_ID. A result
        /// above 0 means another user already has the address.
        /// </summary>
        private const string QUERYVALIDATEEMAIL = @"SELECT COUNT(1) FROM USEREMAILS WHERE USREM_ACCOUNT = >>USREM_ACCOUNT AND USREM_STATUS = 'A' AND USR_ID <> >>USR_ID";

        /// <summary>
        /// Reads UT_TYPE for one type id. An unknown id yields no row.
        /// </summary>
        private const string QUERYSELECTREMOVETYPE = @"SELECT UT_TYPE FROM USERTYPES WHERE USERTYPES.UT_ID = >>USERTYPESUT_ID";
        /// <summary>
        /// Finds the id of an active user who matches name, mother's name, birthdate and an active
        /// document exactly, with the highest qualifying card serial first. A stored NULL mother's
        /// name or birthdate matches any supplied value. Here &gt;&gt;APP_IDS is one value split on
        /// commas through REGEXP_SUBSTR with CONNECT BY: '3,5' yields rows '3' and '5', and '-1'
        /// turns the filter off. The document JOIN still filters users even though it follows the
        /// LEFT JOIN. A user repeats for each matching document and each attached card.
        /// </summary>
        private const string QUERYSELECTRETURNUSERID = @"SELECT USERS.USR_ID
                                                           FROM USERS
                                                           LEFT JOIN CARDSXUSERS CRDUSR
                                                             ON USERS.USR_ID = CRDUSR.USR_ID
                                                            AND EXISTS (SELECT 1
                                                                          FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                                         WHERE CRDUSRAPP.ISS_ID   = CRDUSR.ISS_ID
                                                                           AND CRDUSRAPP.CD_ID    = CRDUSR.CD_ID
                                                                           AND CRDUSRAPP.CRD_SNR  = CRDUSR.CRD_SNR
                                                                           AND CRDUSRAPP.USR_ID   = CRDUSR.USR_ID
                                                                           AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')
                                                                                OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' 
                                                                                    AND Exists (SELECT 'X' 
                                                                                                  FROM HOTLISTAPPLICATIONS HLAPP
                                                                                                 INNER JOIN HOTLISTREASON HLR
                                                                                                    ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                                 WHERE HLAPP.ISS_ID=CRDUSRAPP.ISS_ID
                                                                                                   AND HLAPP.CD_ID=CRDUSRAPP.CD_ID
                                                                                                   AND HLAPP.CRD_SNR=CRDUSRAPP.CRD_SNR
                                                                                                   AND HLAPP.APP_ISS_ID=CRDUSRAPP.APP_ISS_ID
                                                                                                   AND HLAPP.APP_ID=CRDUSRAPP.APP_ID
                                                                                                   AND HLR.HLR_ACTION = 5) 
                                                                                               )
                                                                                   )
                                                                               AND (CRDUSRAPP.APP_ID  IN (SELECT REGEXP_SUBSTR(>>APP_IDS,'[^,]+', 1, ROWNUM) 
                                                                                                            FROM DUAL
                                                                                                         CONNECT BY REGEXP_SUBSTR(>>APP_IDS, '[^,]+', 1, ROWNUM) IS NOT NULL) OR >>APP_IDS = '-1'))
                                                           JOIN USERDOCUMENTS
                                                             ON USERS.USR_ID = USERDOCUMENTS.USR_ID
                                                          WHERE USERS.USR_NAME = >>USERSUSR_NAME 
                                                            AND (USERS.USR_NAMEMOTHER = >>USERSUSR_NAMEMOTHER OR USERS.USR_NAMEMOTHER IS NULL)
                                                            AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) 
                                                            AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER 
                                                            AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID 
                                                            AND USERDOCUMENTS.USRDOC_STATUS = 'A' 
                                                            AND USERS.USR_STATUS = 'A'
                                                          ORDER BY CRDUSR.CRD_SNR DESC NULLS LAST";

        /// <summary>
        /// Works like QUERYSELECTRETURNUSERID but requires the user to hold the exact card given by
        /// issuer, design and serial, with the card link not in 'I' or 'H'. The card join is inner,
        /// so a user without that card gives no row. No application check applies.
        /// </summary>
        private const string QUERYSELECTRETURNUSERID2 = @"SELECT USERS.USR_ID FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID JOIN CARDSXUSERS ON USERS.USR_ID = CARDSXUSERS.USR_ID WHERE USERS.USR_NAME = >>USERSUSR_NAME AND (USERS.USR_NAMEMOTHER = >>USERSUSR_NAMEMOTHER OR USERS.USR_NAMEMOTHER IS NULL) AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID AND USERDOCUMENTS.USRDOC_STATUS = 'A' AND USERS.USR_STATUS = 'A' AND CARDSXUSERS.ISS_ID = >>CARDSXUSERSISS_ID AND CARDSXUSERS.CD_ID = >>CARDSXUSERSCD_ID AND CARDSXUSERS.CRD_SNR = >>CARDSXUSERSCRD_SNR AND CARDSXUSERS.CRDUSR_STATUS NOT IN('I','H')";

        /// <summary>
        /// Applies the same identity match as QUERYSELECTRETURNUSERID without any card join or
        /// ordering, so a user is found whether or not they have a card.
        /// </summary>
        private const string QUERYSELECTRETURNUSERIDIMPSOCIAL = @"SELECT USERS.USR_ID FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID WHERE USERS.USR_NAME = >>USERSUSR_NAME AND (USERS.USR_NAMEMOTHER = >>USERSUSR_NAMEMOTHER OR USERS.USR_NAMEMOTHER IS NULL) AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID AND USERDOCUMENTS.USRDOC_STATUS = 'A' AND USERS.USR_STATUS = 'A'";
        /// <summary>
        /// Lists the EMT_ID of the user's active emails, highest first, so the first row holds the
        /// largest one in use. A user with no active email yields no rows.
        /// </summary>
        private const string QUERYSELECTNEXTNUMBEROFEMAIL = @"SELECT EMT_ID FROM USEREMAILS WHERE  USREM_STATUS = 'A' AND USR_ID = >>USR_ID ORDER BY EMT_ID DESC";
        /// <summary>
        /// Delete Query
        /// </summary>
        private const string DELETEQUERY = @"DELETE FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID";

        /// <summary>
        /// Counts join rows, not users. A row comes from an active holder of this active document
        /// with a card of design &gt;&gt;CD_ID not in 'H' or 'I', a qualifying application, and a
        /// CARDIMAGESXAPPSXRECHARGEINFO row. Each card multiplies with each of those rows: one card
        /// and two such rows count 2, so only zero versus above zero carries meaning.
        /// &gt;&gt;APP_IDS is split on commas as in QUERYSELECTRETURNUSERID.
        /// </summary>
        private const string QUERYSELECTHAVEVTCARD = @"SELECT COUNT(1)
                                                         FROM USERS
                                                         JOIN USERDOCUMENTS
                                                           ON USERS.USR_ID = USERDOCUMENTS.USR_ID 
                                                         JOIN CARDSXUSERS CRDUSR
                                                           ON CRDUSR.USR_ID = USERS.USR_ID 
                                                          AND EXISTS (SELECT 1
                                                                        FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                                       WHERE CRDUSRAPP.ISS_ID   = CRDUSR.ISS_ID
                                                                         AND CRDUSRAPP.CD_ID    = CRDUSR.CD_ID
                                                                         AND CRDUSRAPP.CRD_SNR  = CRDUSR.CRD_SNR
                                                                         AND CRDUSRAPP.USR_ID   = CRDUSR.USR_ID
                                                                         AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')
                                                                              OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' 
                                                                                  AND Exists (SELECT 'X' 
                                                                                                FROM HOTLISTAPPLICATIONS HLAPP
                                                                                               INNER JOIN HOTLISTREASON HLR
                                                                                                  ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                               WHERE HLAPP.ISS_ID=CRDUSRAPP.ISS_ID
                                                                                                 AND HLAPP.CD_ID=CRDUSRAPP.CD_ID
                                                                                                 AND HLAPP.CRD_SNR=CRDUSRAPP.CRD_SNR
                                                                                                 AND HLAPP.APP_ISS_ID=CRDUSRAPP.APP_ISS_ID
                                                                                                 AND HLAPP.APP_ID=CRDUSRAPP.APP_ID
                                                                                                 AND HLR.HLR_ACTION = 5) 
                                                                                             )
                                                                                 )
                                                                         AND (CRDUSRAPP.APP_ID  IN (SELECT REGEXP_SUBSTR(>>APP_IDS,'[^,]+', 1, ROWNUM) 
                                                                                            FROM DUAL
                                                                                              CONNECT BY REGEXP_SUBSTR(>>APP_IDS, '[^,]+', 1, ROWNUM) IS NOT NULL) OR >>APP_IDS = '-1'))
                                                         JOIN CARDIMAGESXAPPSXRECHARGEINFO 
                                                           ON CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = USERS.USR_ID 
                                                        WHERE USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID 
                                                          AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER 
                                                          AND USERDOCUMENTS.USRDOC_STATUS = 'A' 
                                                          AND USERS.USR_STATUS = 'A'
                                                          AND CRDUSR.CRDUSR_STATUS NOT IN ('H','I')
                                                          AND CRDUSR.CD_ID = >>CD_ID";

        /// <summary>
        /// Runs the same count as QUERYSELECTHAVEVTCARD for several designs at once. Both
        /// &gt;&gt;CD_ID and &gt;&gt;APP_IDS are pasted as text into IN lists, so they take
        /// comma-separated values such as 2,3. &gt;&gt;APP_IDS also appears inside quotes, where -1
        /// lets every application qualify.
        /// </summary>
        private const string QUERYSELECTHAVEVTCARDCDIDS = @"SELECT COUNT(1)
                                                              FROM USERS
                                                              JOIN USERDOCUMENTS
                                                                ON USERS.USR_ID = USERDOCUMENTS.USR_ID
                                                              JOIN CARDSXUSERS CRDUSR
                                                                ON CRDUSR.USR_ID = USERS.USR_ID
                                                               AND EXISTS (SELECT 1
                                                                             FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                                            WHERE CRDUSRAPP.ISS_ID   = CRDUSR.ISS_ID
                                                                              AND CRDUSRAPP.CD_ID    = CRDUSR.CD_ID
                                                                              AND CRDUSRAPP.CRD_SNR  = CRDUSR.CRD_SNR
                                                                              AND CRDUSRAPP.USR_ID   = CRDUSR.USR_ID
                                                                              AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')
                                                                                   OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' 
                                                                                       AND Exists (SELECT 'X' 
                                                                                                     FROM HOTLISTAPPLICATIONS HLAPP
                                                                                                    INNER JOIN HOTLISTREASON HLR
                                                                                                       ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                                    WHERE HLAPP.ISS_ID=CRDUSRAPP.ISS_ID
                                                                                                      AND HLAPP.CD_ID=CRDUSRAPP.CD_ID
                                                                                                      AND HLAPP.CRD_SNR=CRDUSRAPP.CRD_SNR
                                                                                                      AND HLAPP.APP_ISS_ID=CRDUSRAPP.APP_ISS_ID
                                                                                                      AND HLAPP.APP_ID=CRDUSRAPP.APP_ID
                                                                                                      AND HLR.HLR_ACTION = 5) 
                                                                                                  )
                                                                                      )
                                                                              AND (CRDUSRAPP.APP_ID  IN (>>APP_IDS) OR '>>APP_IDS' = '-1'))
                                                              JOIN CARDIMAGESXAPPSXRECHARGEINFO
                                                                ON CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = USERS.USR_ID
                                                             WHERE USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID
                                                               AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER 
                                                               AND USERDOCUMENTS.USRDOC_STATUS = 'A'
                                                               AND USERS.USR_STATUS = 'A'
                                                               AND CRDUSR.CRDUSR_STATUS NOT IN ('H','I')
                                                               AND CRDUSR.CD_ID IN (>>CD_ID)";

        /// <summary>
        /// Counts for design 4 only, with no application check and the same row multiplication. A
        /// result above zero means an active holder of this active document has a design-4 card not
        /// in 'H' or 'I' and at least one CARDIMAGESXAPPSXRECHARGEINFO row.
        /// </summary>
        private const string QUERYSELECTHAVEtoVTCARD = @"SELECT COUNT(1) FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID JOIN CARDSXUSERS ON CARDSXUSERS.USR_ID = USERS.USR_ID JOIN CARDIMAGESXAPPSXRECHARGEINFO ON CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = USERS.USR_ID WHERE USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER AND USERDOCUMENTS.USRDOC_STATUS = 'A' AND USERS.USR_STATUS = 'A' AND CARDSXUSERS.CRDUSR_STATUS NOT IN ('H','I') and CARDSXUSERS.CD_ID = 4";

        /// <summary>
        /// Counts links between the user and the type whatever their status, so an inactive link
        /// still counts. A result above 0 means such a row exists.
        /// </summary>
        private const string QUERYSELECTUSERSXUSERTYPES = @"SELECT COUNT(1) FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
        /// <summary>
        /// Reads the sequence number of the user's links to one type, in any status. Several links
        /// return several rows, in no set order.
        /// </summary>
        private const string QUERYSELECTUSERSXUSERTYPES2 = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";


        /// <summary>
        /// Lists the user's cards in status 'A' or 'T' with their design description. The text is a
        /// regular string with \r\n breaks instead of a verbatim one, and the database reads those
        /// breaks as whitespace.
        /// </summary>
        private const string QUERYSELECTDESINGCARDS = "SELECT CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR, CARDDESIGN.CD_DESC FROM CARDSXUSERS\r\nJOIN CARDDESIGN ON CARDSXUSERS.CD_ID = CARDDESIGN.CD_ID\r\nWHERE CARDSXUSERS.USR_ID = >>USR_ID\r\nAND CARDSXUSERS.CRDUSR_STATUS IN ('A','T')";

        /// <summary>
        /// Holds the Oracle form of the id lookup by exact name, mother's name and birthdate. NVL
        /// turns a NULL USR_ID in a matching row into -1; with no match there is no row at all.
        /// Unlike the lookups above, a stored NULL mother's name or birthdate never matches here,
        /// and two identical people give two rows.
        /// </summary>
        private const string QUERY_GET_USR_ID_ORACLE = @"SELECT NVL(USR_ID, -1) 
                                                            FROM USERS 
                                                            WHERE USR_NAME = >>USR_NAME
                                                                AND USR_NAMEMOTHER = >>USR_NAMEMOTHER
                                                                AND USR_BIRTHDATE = >>USR_BIRTHDATE";

        /// <summary>
        /// Holds the ISNULL form of the same lookup, with matching identical to
        /// QUERY_GET_USR_ID_ORACLE.
        /// </summary>
        private const string QUERY_GET_USR_ID_SQL = @"SELECT ISNULL(USR_ID, -1) 
                                                            FROM USERS 
                                                            WHERE USR_NAME = >>USR_NAME
                                                                AND USR_NAMEMOTHER = >>USR_NAMEMOTHER
                                                                AND USR_BIRTHDATE = >>USR_BIRTHDATE";

        /// <summary>
        /// Lists users whose active address zip, trimmed of spaces on both sides, equals the CEP
        /// record given by &gt;&gt;CC_CEP and &gt;&gt;CC_ID. The CEP is cast to VARCHAR(9) so the
        /// two are compared as text. Because the WHERE tests CC columns, the LEFT JOINs act as
        /// inner joins: users without a matching active address are excluded, and a user with two
        /// such addresses appears twice.
        /// </summary>
        private const string QUERY_GETBYCEP = @"SELECT USR.USR_ID,
                                                       USR.USR_NAME,
                                                       CC.CC_CEP,
                                                       CC.CC_ID
                                                  FROM USERS USR
                                                  LEFT JOIN USERTYPES UT
                                                    ON USR.USR_ID = UT.UT_ID
                                                  LEFT JOIN USERADDRESSES USRADD
                                                    ON USR.USR_ID = USRADD.USR_ID
                                                   AND USRADD.USRADD_STATUS = 'A'
                                                  LEFT JOIN CEPCADASTRO CC
                                                    ON RTRIM(LTRIM(USRADD.USRADD_ZIP)) = CAST(CC.CC_CEP AS VARCHAR(9))
                                                 WHERE CC.CC_CEP = >>CC_CEP
                                                   AND CC.CC_ID = >>CC_ID";

        /// <summary>
        /// Gives the highest external-user id for this user and email, or 0 when there is none. MAX
        /// returns one row even when nothing matches, and NVL turns its NULL into 0, so callers
        /// always get a value.
        /// </summary>
        private const string QUERY_GETEXTERNALUSERBYMAIL = @"SELECT NVL(MAX(EUSR_ID), 0) AS EUSR_ID
                                                               FROM EXTERNALUSER
                                                              WHERE USR_ID = >>USR_ID
                                                                AND EUSR_EMAIL = >>EUSR_EMAIL";

        /// <summary>
        /// Works like QUERY_GETEXTERNALUSERBYMAIL but for any email of the user. A result of 0
        /// means the user has no external-user row.
        /// </summary>
        private const string QUERY_GETEXTERNALUSER = @"SELECT NVL(MAX(EUSR_ID), 0) AS EUSR_ID
                                                         FROM EXTERNALUSER
                                                        WHERE USR_ID = >>USR_ID";

        /// <summary>
        /// Returns basic user columns filtered only by {0}, which must start with AND. There is no
        /// status test and no ORDER BY, so the database decides the row order.
        /// </summary>
        private const string QUERY_CHECKUSERINFO = @"SELECT USR_ID, 
                                                            USR_NAME, 
                                                            USR_BIRTHDATE,
                                                            USR_NAMEMOTHER, 
                                                            USR_STATUS
                                                       FROM USERS
                                                      WHERE 1 = 1 
                                                            {0}";
        /// <summary>
        /// Lists cities filtered by {0}, which must start with AND. An empty {0} returns every
        /// city, unordered.
        /// </summary>
        private const string QUERY_CITY = @"SELECT CIT_ID,
                                                   CIT_DESC
                                              FROM CITIES
                                             WHERE 1=1 {0}";

        /// <summary>
        /// Lists active users who hold an active card, one row per card, with the card shown
        /// through the database function FORMATCARD. The left join to active documents of type 6
        /// brings in no columns but lets {0} filter on USRDOC, for example on its number. A user
        /// with two such documents repeats. {0} follows the last condition, so it must start with
        /// AND.
        /// </summary>
        public const string QUERY_USERNAMECARD = @"SELECT USR.USR_ID,
                                                           USR.USR_NAME, 
                                                           FORMATCARD(CRD.ISS_ID, CRD.CD_ID, CRD.CRD_SNR) Card
                                                      FROM USERS USR
                                                     INNER JOIN CARDSXUSERS CXU
                                                        ON USR.USR_ID = CXU.USR_ID
                                                     INNER JOIN CARDS CRD
                                                        ON CXU.ISS_ID = CRD.ISS_ID
                                                       AND CXU.CD_ID  = CRD.CD_ID
                                                       AND CXU.CRD_SNR = CRD.CRD_SNR
                                                      LEFT JOIN USERDOCUMENTS USRDOC
                                                        ON USR.USR_ID = USRDOC.USR_ID
                                                       AND USRDOC.DT_ID = 6
                                                       AND USRDOC.USRDOC_STATUS = 'A'
                                                     WHERE CRD.CRD_STATUS = 'A'
                                                       AND USR.USR_STATUS = 'A'
                                                       {0}";

        /// <summary>
        /// Lists every card of &gt;&gt;USR_ID with a status label, batch, note and delivery date,
        /// ordered by issuer, design and CI_ID descending. DECODE maps 'T', 'A', 'H' and 'I' to
        /// Portuguese labels and any other status to NULL. Batch and note come from the
        /// remote-printer batch first, then the VT batch, then the regular batch. Cards of designs
        /// listed in WEBPRODUCT for UT_ID 2 show their first usage of type 1. Other cards show the
        /// CARDSDELIVERY date, or failing that the receiver date. The WHERE drops any card whose
        /// remote batch is 'I'.
        /// </summary>
        public const string CONST_QUERY_USERCARDINFO = @"SELECT  FORMATCARD(CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR) Card
                                                                ,DECODE(CXU.CRDUSR_STATUS, 'T', 'Aguardando gravação', 'A', 'Ativo', 'H', 'Hot List', 'I', 'Inativo') AS STATUS
                                                                ,(
                                                                    CASE
                                                                    WHEN RPCB.RPCB_ID IS NOT NULL THEN RPCB.RPCB_ID
                                                                    WHEN BTCV.BTC_LOTE IS NOT NULL THEN BTCV.BTC_LOTE
                                                                    WHEN BTC.BTC_LOTE IS NOT NULL THEN BTC.BTC_LOTE
                                                                    END
                                                                ) AS BTC_LOTE
                                                               ,(
                                                                    CASE
                                                                    WHEN RPCB.RPCB_ID IS NOT NULL THEN RPCB.RPCB_COMMENTS
                                                                    WHEN BTCV.BTC_LOTE IS NOT NULL THEN BTCV.BTC_OBS
                                                                    WHEN BTC.BTC_LOTE IS NOT NULL THEN BTC.BTC_OBS
                                                                    END
                                                                ) AS OBS
                                                               ,(
                                                                   CASE
                                                                     WHEN CXU.CD_ID IN (
                                                                                         SELECT WP.CD_ID 
                                                                                           FROM WEBPRODUCT WP 
                                                                                          WHERE WP.UT_ID = 2
                                                                                       )
                                                                     THEN (
                                                                             SELECT MIN(CU_DATETIME) 
                                                                               FROM CARDUSAGE 
                                                                              WHERE CRD_SNR = CXU.CRD_SNR 
                                                                                AND ISS_ID  = CXU.ISS_ID 
                                                                                AND CD_ID   = CXU.CD_ID 
                                                                                AND CUT_ID  = 1
                                                                          )
                                                                     ELSE NVL(CRDDEL.CRDDEL_DELIVERY, CXU.CRDUSR_RECEIVERDATE)
                                                                    END
                                                                ) AS ENTREGA
                                                           FROM USERS USR
                                                          INNER JOIN CARDSXUSERS CXU
                                                             ON USR.USR_ID = CXU.USR_ID
                                                           LEFT JOIN BATCHCARDS BTC
                                                             ON BTC.USR_ID  = CXU.USR_ID 
                                                            AND BTC.CRD_SNR = CXU.CRD_SNR
                                                           LEFT JOIN BATCHCARDSVT BTCV
                                                             ON BTCV.USR_ID  = CXU.USR_ID 
                                                            AND BTCV.CRD_SNR = CXU.CRD_SNR
                                                           LEFT JOIN REMOTEPRINTERCARDSXBATCH RPCXB
                                                             ON RPCXB.ISS_ID  = CXU.ISS_ID
                                                            AND RPCXB.CD_ID   = CXU.CD_ID
                                                            AND RPCXB.CRD_SNR = CXU.CRD_SNR
                                                            AND RPCXB.USR_ID  = CXU.USR_ID
                                                           LEFT JOIN REMOTEPRINTERCARDS_BATCH RPCB                                                        
                                                             ON RPCB.RPCB_ID = RPCXB.RPCB_ID
                                                           LEFT JOIN CARDSDELIVERY CRDDEL
                                                             ON CRDDEL.CRD_SNR = CXU.CRD_SNR 
                                                            AND CRDDEL.CD_ID   = CXU.CD_ID
                                                            AND CRDDEL.ISS_ID  = CXU.ISS_ID
                                                          WHERE (RPCB.RPCB_ID IS NULL OR RPCB.RPCB_STATUS <> 'I')                                                        
                                                            AND USR.USR_ID = >>USR_ID
                                                          ORDER BY CXU.ISS_ID,
                                                                   CXU.CD_ID,
                                                                   CXU.CI_ID DESC";

        /// <summary>
        /// Counts permission rows of system user &gt;&gt;SU_ID for object 55021 at level '1000' or
        /// above. A result above 0 means such a row exists.
        /// </summary>
        public const string CONST_HASOWNERSPERMISSION = @"SELECT COUNT(1) 
                                                            FROM SECURITYUSERSDT 
                                                           WHERE SU_ID = >>SU_ID
                                                             AND SO_OBJECTID = 55021
                                                             AND SUD_PERMISSION >= '1000'";
        #endregion

        #region Variables Declaration
        /// <summary>
        /// Holds the backing fields of one USERS row; their names follow the columns that
        /// QUERYUSERS reads. Because the class is marked [Serializable], each private field is part
        /// of the serialized form, so renaming or retyping one changes that form.
        /// </summary>
        private decimal _USR_ID;
        private string _USR_NAME;
        private string _USR_NAMESOCIAL;
        private string _USR_GENDER;
        /// <summary>
        /// Cannot hold null, so a user built by the constructor carries DateTime.MinValue here
        /// until a birthdate is set. Code that checks for a missing birthdate must compare against
        /// that value.
        /// </summary>
        private System.DateTime _USR_BIRTHDATE;
        private string _USR_NAMEMOTHER;
        private string _USR_NAMEFATHER;
        private string _USR_RESPONSIBLE;
        private string _USR_COMMENT;
        /// <summary>
        /// Defaults to 0, like the family income below, so an income that was never set cannot be
        /// told apart from a real zero.
        /// </summary>
        private decimal _USR_PERSONALGAIN;
        private decimal _USR_FAMILYGAIN;
        /// <summary>
        /// Keeps the status as UserStatusType, while the SQL texts compare USR_STATUS with letters
        /// such as 'A'.
        /// </summary>
        private UserStatusType _USR_STATUS;
        private string _USR_REGUSER;
        /// <summary>
        /// Defaults to 0, like the other non-nullable decimal ids that follow, until a value is
        /// assigned.
        /// </summary>
        private decimal _CS_ID;
        private decimal _NAT_ID;
        private decimal _OWN_ID;
        /// <summary>
        /// Is non-nullable like the birthdate, so it defaults to DateTime.MinValue when unset.
        /// </summary>
        private DateTime _USR_USERDATE;
        private string _USR_USERCAD;
        /// <summary>
        /// Is nullable, as is the next field, so a user with no FG_ID or SC_ID can be told apart
        /// from one whose id is 0.
        /// </summary>
        private decimal? _FG_ID;
        private decimal? _SC_ID;
        #endregion
    }
}
