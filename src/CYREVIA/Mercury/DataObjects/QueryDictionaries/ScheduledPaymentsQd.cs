/*
 * Supplies the SQL text that other code runs to read and update scheduled charges. Every getter
 * returns a fixed string and keeps no state, so reading a property twice gives the same text. The
 * caller has to substitute each token before running a query. Three queries share the filter on
 * bank and CED_ID. One lists pending charges whose payer data is incomplete, one lists pending
 * charges ready for a slip, and one lists active charges registered within a date window. After a
 * file is produced, the update query sets a charge's file flag to 1. qMaxSP_NN reads the highest
 * slip number for a bank and NN_ID pair.
 */
#region Libs Referenciadas
using System;

#endregion Libs Referenciadas

#region Name Space

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Holds only SQL text for scheduled charges. Nothing here runs a query. Tokens written as
    /// &gt;&gt;NAME are placeholders that the caller replaces by name, so renaming a token in a
    /// query breaks the caller's substitution. Queries use Oracle syntax: NVL, ROW_NUMBER, ROWNUM,
    /// TO_DATE, CURRENT_DATE and || concatenation.
    /// </summary>
    public static class ScheduledPaymentsQd
    {
        #region qReturnScheduledPayments

        /// <summary>
        /// Query para pegar a lista de todos os parcelamentos conforme os parâmetros informados
        /// </summary>
        public static String qReturnScheduledPayments
        {
            // The return-code table is joined with LEFT JOIN, so a charge with no SPRC_ID, or one
            // with no matching code, is still returned and gets a NULL SPRC_DESCRIPTION. The text
            // has no ORDER BY, so row order is whatever the database returns unless the caller
            // appends its own ORDER BY after any AND filters.
            get
            {
                // The query ends with WHERE 1 = 1 so callers can append any number of "AND ..."
                // conditions without checking whether a WHERE already exists. Any filter text
                // appended must start with AND.
                return @"SELECT SP.SP_ID,
                                SP.OD_ID,
                                SP.BK_ID,
                                SP.CED_ID,
                                SP.NN_ID,
                                SP.PRV_ID,
                                SP.SP_DTVCTO,
                                SP.SP_DTPROCESS,
                                SP.SP_STATUS,
                                SP.SP_TYPE,
                                SP.SP_ACTION,
                                SP.SP_REGDATE,
                                SP.SP_REGUSER,
                                SP.SP_NN,
                                SP.SP_VALUE,
                                SP.SP_TAXAADMINISTRATIVA,
                                SP.SP_VALORBOLETO,
                                SP.SP_ROMTRANID,
                                SP.SP_DTPAYMENT,
                                SP.SP_DTCREDIT,
                                SP.SPT_ID,
                                SP.SP_SERVICEFEE,
                                SP.SP_DISCOUNTAMNT,
                                SP.SP_PENALTYTYPE,
                                SP.SP_PENALTYAMNT,
                                SP.SP_INTERESTTYPE,
                                SP.SP_INTERESTAMNT,
                                SP.SP_FILEGENERATED,
                                SP.SP_OVERDUEPENALTYAMNT,
                                SPRC.SPRC_DESCRIPTION
                           FROM SCHEDULEDPAYMENTS SP
                           LEFT JOIN SCHEDULEDPAYMENTSRETURNCODES SPRC
                             ON SPRC.SPRC_ID = SP.SPRC_ID
                          WHERE 1 = 1";
            }
        }

        #endregion qReturnScheduledPayments
        #region qReturnScheduledPaymentsById

        /// <summary>
        /// Query para pegar uma linha específica da tabela SCHEDULEDPAYMENT conforme o SP_ID informado como parâmetro
        /// </summary>
        public static String qReturnScheduledPaymentsById
        {
            // The >>SP_ID token is not wrapped in quotes, so the text the caller substitutes must
            // already be a value the database can compare with SP_ID, such as a bare number. A
            // string value would need its own quoting. If no row matches, the result is empty
            // rather than an error. This query reads only SCHEDULEDPAYMENTS and applies no status
            // or file-flag filter, so inactive charges and charges whose file was generated are
            // returned too.
            get
            {
                // This column list does not include SP_OVERDUEPENALTYAMNT or SPRC_DESCRIPTION,
                // which qReturnScheduledPayments returns. A mapper shared by both queries must not
                // require those columns.
                return @"SELECT SP_ID,
                                OD_ID,
                                BK_ID,
                                CED_ID,
                                NN_ID,
                                PRV_ID,
                                SP_DTVCTO,
                                SP_DTPROCESS,
                                SP_STATUS,
                                SP_TYPE,
                                SP_ACTION,
                                SP_REGDATE,
                                SP_REGUSER,
                                SP_NN,
                                SP_VALUE,
                                SP_TAXAADMINISTRATIVA,
                                SP_VALORBOLETO,
                                SP_ROMTRANID,
                                SP_DTPAYMENT,
                                SP_DTCREDIT,
                                SPT_ID,
                                SP_SERVICEFEE,
                                SP_DISCOUNTAMNT,
                                SP_PENALTYTYPE,
                                SP_PENALTYAMNT,
                                SP_INTERESTTYPE,
                                SP_INTERESTAMNT,
                                SP_FILEGENERATED
                           FROM SCHEDULEDPAYMENTS
                          WHERE SP_ID = >>SP_ID";
            }
        }

        #endregion qReturnScheduledPaymentsById

        #region qMaxSP_NN

        /// <summary>
        /// Query para pegar o MAX NN da tabela SCHEDULEDPAYMENT
        /// conforme BK_ID e NN_ID informado como parâmetro
        /// </summary>
        public static String qMaxSP_NN
        {
            // The highest slip number is taken per bank and NN_ID pair, so numbering is separate
            // for each pair.
            get
            {
                // MAX over no matching rows still returns one row, holding NULL. The caller must
                // handle NULL when a bank/NN pair has no slips yet. Reading the maximum and then
                // inserting the next number is two separate steps. Two callers that read
                // concurrently get the same maximum unless something else serialises them.
                return @"SELECT MAX(SP_NN)
                           FROM SCHEDULEDPAYMENTS
                          WHERE BK_ID = >>BK_ID 
                            AND NN_ID = >>NN_ID";
            }
        }

        #endregion qMaxSP_NN
        #region qUpdateFileStatusScheduledPayments

        /// <summary>
        /// Atualização data e usuario caso o arquivo tenho sido gerado
        /// </summary>
        public static String qUpdateFileStatusScheduledPayments
        {
            // Runs once per charge id. Marking several charges needs one execution each.
            get
            {
                // Sets the file flag to 1 and stamps SP_REGDATE with the database CURRENT_DATE,
                // which follows the session time zone. It also records the user passed in
                // >>CURRENT_USER. The row is matched by SP_ID against the value substituted for
                // >>SPFD_REGUSER, so the caller must supply the charge id under that token name.
                return @"UPDATE SCHEDULEDPAYMENTS SET SP_FILEGENERATED = 1, 
                                SP_REGDATE = CURRENT_DATE,
                                SP_REGUSER = >>CURRENT_USER
                          WHERE SP_ID = >>SPFD_REGUSER";
            }
        }

        #endregion qUpdateFileStatusScheduledPayments

        #region qReturnPendingScheduledPaymentsByPayeeIncomplete

        /// <summary>
        /// Traz as cobranças com dados do cliente/cedente incompletos
        /// </summary>
        public static string qReturnPendingScheduledPaymentsByPayeeIncomplete
        {
            // The three branches split charges by where the payer comes from: the provider on the
            // charge, the user of an order with a recharge detail, or the user of an order with a
            // card detail.
            get
            {
                // Each branch returns only charges with at least one missing payer field, so
                // DESCRIPTION is never empty here. It holds one pipe-terminated flag per gap, in a
                // fixed order. Example: a payer missing only the ZIP and both documents gets
                // 'ENDERECO SEM CEP|USUARIO SEM DOCUMENTO|'. Callers that split on '|' get an
                // empty last element.
                return @"SELECT SP.SP_ID                                                            ,
                                SP.SP_NN                                                            ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                CASE
                                 WHEN ( ROM.ROM_RECEIPTNBR IS NOT NULL ) THEN
                                    ROM.ROM_RECEIPTNBR
                                 WHEN (ROMD.ROM_RECEIPTNBR IS NOT NULL AND COM.COM_ID IS NOT NULL) THEN
                                    OD.OD_ID
                                 WHEN (ROMD.ROM_RECEIPTNBR IS NOT NULL) THEN
                                    ROMD.ROM_RECEIPTNBR 
                                 WHEN (COM.COM_ID IS NOT NULL) THEN
                                    COM.COM_ID
                                END AS ROM_RECEIPTNBR                                               ,
                                PRV_SHORTDESC                                                       ,
                                CASE WHEN TRIM(ADDR.ST_CODE) IS NULL THEN
                                    'ENDERECO SEM ESTADO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ADDRESS) IS NULL THEN
                                    'ENDERECO VAZIO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ADDNBR) IS NULL THEN
                                    'ENDERECO SEM NÚMERO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_DISTRICT) IS NULL THEN
                                    'ENDERECO SEM BAIRRO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_CITY) IS NULL THEN
                                    'ENDERECO SEM CIDADE|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ZIP) IS NULL THEN
                                    'ENDERECO SEM CEP|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(PRV.PRV_SHORTDESC) IS NULL THEN
                                    'USUÁRIO SEM NOME|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN (   TRIM(CNPJ.PRVDOC_NUMBER) IS NULL
                                           AND
                                              TRIM(CPF.PRVDOC_NUMBER) IS NULL
                                          ) THEN
                                    'USUARIO SEM DOCUMENTO|'
                                ELSE
                                    ''
                                END AS DESCRIPTION
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN PROVIDERS PRV
                             ON PRV.PRV_ID = SP.PRV_ID
                           LEFT JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS               ,
                                             PRVADD_ADDNBR                ,
                                             PRVADD_ADDCOMP               ,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(PRVADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(PRVADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(PRVADD_ADDRESS,'') || ' ' ||
                                                     NVL(PRVADD_ADDNBR,'') || ' ' ||
                                                     NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(PRVADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(PRVADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(PRVADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY PRV_ID ORDER BY PRVADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM PROVIDERADDRESSES
                                               WHERE PRVADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON PRV.PRV_ID = ADDR.PRV_ID
                           LEFT JOIN PROVIDERDOCUMENTS CPF
                             ON SP.PRV_ID = CPF.PRV_ID
                            AND CPF.DT_ID = 6
                            AND CPF.PRVDOC_STATUS = 'A'
                           LEFT JOIN PROVIDERDOCUMENTS CNPJ
                             ON SP.PRV_ID = CNPJ.PRV_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.PRVDOC_STATUS = 'A'
                           LEFT JOIN RECHARGEORDERMT ROM
                             ON SP.PRV_ID = ROM.PRV_ID
                            AND SP.SP_ROMTRANID = ROM.ROM_TRANID
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN ORDERMT OD
                             ON OD.OD_ID = SP.OD_ID
                           LEFT JOIN ORDERDETAIL ODTRO
                             ON ODTRO.OD_ID = OD.OD_ID
                            AND ODTRO.ODT_ID = 1
                           LEFT JOIN RECHARGEORDERMT ROMD
                             ON SP.PRV_ID = ROMD.PRV_ID
                            AND ODTRO.ODDT_ORDER_ID = ROMD.ROM_TRANID
                            AND ROMD.ROM_RECSTAT = 'A'
                           LEFT JOIN ORDERDETAIL ODTCO
                             ON ODTCO.OD_ID = OD.OD_ID
                            AND ODTCO.ODT_ID = 2
                           LEFT JOIN CARDORDERMT COM
                             ON COM.COM_ID = ODTCO.ODDT_ORDER_ID
                            AND COM.COM_RECSTAT = 'A'
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                             OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'I'))
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND (TRIM(ADDR.ST_CODE) IS NULL
                            OR TRIM(ADDR.PRVADD_ADDRESS) IS NULL
                            OR TRIM(ADDR.PRVADD_ADDNBR) IS NULL
                            OR TRIM(ADDR.PRVADD_DISTRICT) IS NULL
                            OR TRIM(ADDR.PRVADD_CITY) IS NULL
                            OR TRIM(ADDR.PRVADD_ZIP) IS NULL
                            OR TRIM(PRV.PRV_SHORTDESC) IS NULL                                      
                            OR (   TRIM(CNPJ.PRVDOC_NUMBER) IS NULL
                                AND
                                    TRIM(CPF.PRVDOC_NUMBER) IS NULL
                                ))

                UNION ALL

                         SELECT SP.SP_ID                                                            ,
                                SP.SP_NN                                                            ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                ROM.ROM_RECEIPTNBR                                                  ,
                                USR_NAME AS PRV_SHORTDESC                                           ,
                                CASE WHEN TRIM(ADDR.ST_CODE) IS NULL THEN
                                    'ENDERECO SEM ESTADO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ADDRESS) IS NULL THEN
                                    'ENDERECO VAZIO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ADDNBR) IS NULL THEN
                                    'ENDERECO SEM NÚMERO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_DISTRICT) IS NULL THEN
                                    'ENDERECO SEM BAIRRO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_CITY) IS NULL THEN
                                    'ENDERECO SEM CIDADE|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ZIP) IS NULL THEN
                                    'ENDERECO SEM CEP|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(USR.USR_NAME) IS NULL THEN
                                    'USUÁRIO SEM NOME|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN (   TRIM(CNPJ.USRDOC_NUMBER) IS NULL
                                           AND
                                              TRIM(CPF.USRDOC_NUMBER) IS NULL
                                          ) THEN
                                    'USUARIO SEM DOCUMENTO|'
                                ELSE
                                    ''
                                END AS DESCRIPTION
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN ORDERMT OD
                             ON SP.OD_ID = OD.OD_ID
                          INNER JOIN USERS USR
                             ON USR.USR_ID = OD.USR_ID
                          INNER JOIN ORDERDETAIL ODD
                             ON ODD.OD_ID = OD.OD_ID
                            AND ODD.ODT_ID = 1
                           LEFT JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS               ,
                                             PRVADD_ADDNBR                ,
                                             PRVADD_ADDCOMP               ,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(USRADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(USRADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(USRADD_ADDRESS,'') || ' ' ||
                                                     NVL(USRADD_ADDNBR,'') || ' ' ||
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(USRADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(USRADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(USRADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     USR_ID AS PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY USR_ID ORDER BY USRADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM USERADDRESSES
                                               WHERE USRADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON USR.USR_ID = ADDR.PRV_ID
                           LEFT JOIN USERDOCUMENTS CPF
                             ON OD.USR_ID = CPF.USR_ID
                            AND CPF.DT_ID = 6
                            AND CPF.USRDOC_STATUS = 'A'
                           LEFT JOIN USERDOCUMENTS CNPJ
                             ON OD.USR_ID = CNPJ.USR_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.USRDOC_STATUS = 'A'
                           LEFT JOIN RECHARGEORDERMT ROM
                             ON SP.PRV_ID = ROM.PRV_ID
                            AND ODD.ODDT_ORDER_ID = ROM.ROM_TRANID
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                             OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'I'))
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND (TRIM(ADDR.ST_CODE) IS NULL
                            OR TRIM(ADDR.PRVADD_ADDRESS) IS NULL
                            OR TRIM(ADDR.PRVADD_ADDNBR) IS NULL
                            OR TRIM(ADDR.PRVADD_DISTRICT) IS NULL
                            OR TRIM(ADDR.PRVADD_CITY) IS NULL
                            OR TRIM(ADDR.PRVADD_ZIP) IS NULL
                            OR TRIM(USR.USR_NAME) IS NULL
                            OR (   TRIM(CNPJ.USRDOC_NUMBER) IS NULL
                                AND
                                    TRIM(CPF.USRDOC_NUMBER) IS NULL
                                ))

                UNION ALL

                         SELECT SP.SP_ID                                                            ,
                                SP.SP_NN                                                            ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                COM.COM_ID AS ROM_RECEIPTNBR                                        ,
                                USR_NAME AS PRV_SHORTDESC                                           ,
                                CASE WHEN TRIM(ADDR.ST_CODE) IS NULL THEN
                                    'ENDERECO SEM ESTADO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ADDRESS) IS NULL THEN
                                    'ENDERECO VAZIO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ADDNBR) IS NULL THEN
                                    'ENDERECO SEM NÚMERO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_DISTRICT) IS NULL THEN
                                    'ENDERECO SEM BAIRRO|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_CITY) IS NULL THEN
                                    'ENDERECO SEM CIDADE|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(ADDR.PRVADD_ZIP) IS NULL THEN
                                    'ENDERECO SEM CEP|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN TRIM(USR.USR_NAME) IS NULL THEN
                                    'USUÁRIO SEM NOME|'
                                ELSE
                                    ''
                                END ||
                                CASE WHEN (   TRIM(CNPJ.USRDOC_NUMBER) IS NULL
                                           AND
                                              TRIM(CPF.USRDOC_NUMBER) IS NULL
                                          ) THEN
                                    'USUARIO SEM DOCUMENTO|'
                                ELSE
                                    ''
                                END AS DESCRIPTION
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN ORDERMT OD
                             ON SP.OD_ID = OD.OD_ID
                          INNER JOIN USERS USR
                             ON USR.USR_ID = OD.USR_ID
                          INNER JOIN ORDERDETAIL ODD
                             ON ODD.OD_ID = OD.OD_ID
                            AND ODD.ODT_ID = 2
                           LEFT JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS,
                                             PRVADD_ADDCOMP,
                                             PRVADD_ADDNBR,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(USRADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(USRADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(USRADD_ADDRESS,'') || ' ' ||
                                                     NVL(USRADD_ADDNBR,'') || ' ' ||
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(USRADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(USRADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(USRADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     USR_ID AS PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY USR_ID ORDER BY USRADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM USERADDRESSES
                                               WHERE USRADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON USR.USR_ID = ADDR.PRV_ID
                           LEFT JOIN USERDOCUMENTS CPF
                             ON OD.USR_ID = CPF.USR_ID
                            AND CPF.DT_ID = 6
                            AND CPF.USRDOC_STATUS = 'A'
                           LEFT JOIN USERDOCUMENTS CNPJ
                             ON OD.USR_ID = CNPJ.USR_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.USRDOC_STATUS = 'A'
                           LEFT JOIN CARDORDERMT COM
                             ON COM.COM_ID = ODD.ODDT_ORDER_ID                            
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                             OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'I'))
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND (TRIM(ADDR.ST_CODE) IS NULL
                            OR TRIM(ADDR.PRVADD_ADDRESS) IS NULL
                            OR TRIM(ADDR.PRVADD_ADDNBR) IS NULL
                            OR TRIM(ADDR.PRVADD_DISTRICT) IS NULL
                            OR TRIM(ADDR.PRVADD_CITY) IS NULL
                            OR TRIM(ADDR.PRVADD_ZIP) IS NULL
                            OR TRIM(USR.USR_NAME) IS NULL
                            OR (   TRIM(CNPJ.USRDOC_NUMBER) IS NULL
                                AND
                                    TRIM(CPF.USRDOC_NUMBER) IS NULL
                                ))";
            }

        }

        #endregion

        #region qReturnPendingScheduledPaymentsByPayee

        /// <summary>
        /// Traz as cobranças pendentes dos recarregadores e seus endereços
        /// </summary>
        public static string qReturnPendingScheduledPaymentsByPayee
        {
            // Mirrors the incomplete-data query with the completeness test inverted, and adds the
            // amount, fee, penalty, interest and address columns needed to build the slip.
            get
            {
                // Returns pending charges whose payer data is complete: state, street, number,
                // district, city, ZIP, a name and at least one active document. The status filter
                // accepts file flag 0 (NULL counts as 0) with status 'A', or flag 2 with status
                // 'I'. Rows marked by qUpdateFileStatusScheduledPayments (flag 1) therefore leave
                // this list.
                return @"SELECT SP.SP_ID                                                            ,
                                SP.PRV_ID                                                           ,
                                SP.SP_DTPROCESS                                                     ,
                                SP.SP_DTVCTO                                                        ,
                                SP.SP_NN                                                            ,
                                SP.SP_PART1VALUE                                                    ,
                                SP.SP_PART2VALUE                                                    ,
                                SP.SP_PART3VALUE                                                    ,
                                SP.SP_PART4VALUE                                                    ,
                                NVL(SP.SP_PENALTYTYPE, 0) AS SP_PENALTYTYPE                         ,
                                NVL(SP.SP_PENALTYAMNT, 0) AS SP_PENALTYAMNT                         ,
                                NVL(SP.SP_INTERESTTYPE, 0) AS SP_INTERESTTYPE                       ,
                                NVL(SP.SP_INTERESTAMNT, 0) AS SP_INTERESTAMNT                       ,
                                SP.SP_STATUS                                                        ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                NVL(SP.SP_VALORBOLETO, 0) AS SP_VALORBOLETO                         ,
                                NVL(SP.SP_TAXAADMINISTRATIVA, 0) AS SP_TAXAADMINISTRATIVA           ,
                                NVL(SP.SP_SERVICEFEE, 0) AS SP_SERVICEFEE                           ,
                                NVL(SP.SP_DELIVERYTAX, 0) AS SP_DELIVERYTAX                         ,
                                NVL(SRTX.SRTX_VALUE, 0) AS SRTX_VALUE                               ,
                                NVL(ROM.PRVGRP_SEQNBR,-2) AS PRVGRP_SEQNBR                          ,
                                CASE
                                 WHEN ( ROM.ROM_RECEIPTNBR IS NOT NULL ) THEN
                                    ROM.ROM_RECEIPTNBR
                                 WHEN (ROMD.ROM_RECEIPTNBR IS NOT NULL AND COM.COM_ID IS NOT NULL) THEN
                                    OD.OD_ID
                                 WHEN (ROMD.ROM_RECEIPTNBR IS NOT NULL) THEN
                                    ROMD.ROM_RECEIPTNBR 
                                 WHEN (COM.COM_ID IS NOT NULL) THEN
                                    COM.COM_ID
                                END AS ROM_RECEIPTNBR                                               ,
                                COALESCE(CNPJ.PRVDOC_NUMBER, CPF.PRVDOC_NUMBER, '') AS PRV_DOCUMENT ,
                                PRVADD_DISTRICT                                                     ,
                                PRVADD_CITY                                                         ,
                                PRVADD_ADDRESS_ADDNBR_ADDCOMP                                       ,
                                ADDR.ST_CODE                                                        ,
                                PRVADD_ZIP                                                          ,
                                PRV_SHORTDESC                                                       ,
                                SP.OD_ID AS OD_ID                                                       ,
                                ROM.PRL_ID
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN PROVIDERS PRV
                             ON PRV.PRV_ID = SP.PRV_ID
                          INNER JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS               ,
                                             PRVADD_ADDNBR                ,
                                             PRVADD_ADDCOMP               ,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(PRVADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(PRVADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(PRVADD_ADDRESS,'') || ' ' ||
                                                     NVL(PRVADD_ADDNBR,'') || ' ' ||
                                                     NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(PRVADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(PRVADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(PRVADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY PRV_ID ORDER BY PRVADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM PROVIDERADDRESSES
                                               WHERE PRVADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON PRV.PRV_ID = ADDR.PRV_ID
                           LEFT JOIN PROVIDERDOCUMENTS CPF
                             ON SP.PRV_ID = CPF.PRV_ID
                            AND CPF.DT_ID = 6
                            AND CPF.PRVDOC_STATUS = 'A'
                           LEFT JOIN PROVIDERDOCUMENTS CNPJ
                             ON SP.PRV_ID = CNPJ.PRV_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.PRVDOC_STATUS = 'A'
                           LEFT JOIN RECHARGEORDERMT ROM
                             ON SP.PRV_ID = ROM.PRV_ID
                            AND SP.SP_ROMTRANID = ROM.ROM_TRANID
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN ORDERMT OD
                             ON OD.OD_ID = SP.OD_ID
                           LEFT JOIN ORDERDETAIL ODTRO
                             ON ODTRO.OD_ID = OD.OD_ID
                            AND ODTRO.ODT_ID = 1
                           LEFT JOIN RECHARGEORDERMT ROMD
                             ON SP.PRV_ID = ROMD.PRV_ID
                            AND ODTRO.ODDT_ORDER_ID = ROMD.ROM_TRANID
                            AND ROMD.ROM_RECSTAT = 'A'
                           LEFT JOIN ORDERDETAIL ODTCO
                             ON ODTCO.OD_ID = OD.OD_ID
                            AND ODTCO.ODT_ID = 2
                           LEFT JOIN CARDORDERMT COM
                             ON COM.COM_ID = ODTCO.ODDT_ORDER_ID
                            AND COM.COM_RECSTAT = 'A'
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                             OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'I'))
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND TRIM(ADDR.ST_CODE) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDRESS) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDNBR) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_DISTRICT) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_CITY) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ZIP) IS NOT NULL
                            AND TRIM(PRV.PRV_SHORTDESC) IS NOT NULL
                            AND (   TRIM(CNPJ.PRVDOC_NUMBER) IS NOT NULL
                                OR
                                    TRIM(CPF.PRVDOC_NUMBER) IS NOT NULL
                                )                                        

                UNION ALL

                         SELECT SP.SP_ID                                                            ,
                                SP.PRV_ID                                                           ,
                                SP.SP_DTPROCESS                                                     ,
                                SP.SP_DTVCTO                                                        ,
                                SP.SP_NN                                                            ,
                                SP.SP_PART1VALUE                                                    ,
                                SP.SP_PART2VALUE                                                    ,
                                SP.SP_PART3VALUE                                                    ,
                                SP.SP_PART4VALUE                                                    ,
                                NVL(SP.SP_PENALTYTYPE, 0) AS SP_PENALTYTYPE                         ,
                                NVL(SP.SP_PENALTYAMNT, 0) AS SP_PENALTYAMNT                         ,
                                NVL(SP.SP_INTERESTTYPE, 0) AS SP_INTERESTTYPE                       ,
                                NVL(SP.SP_INTERESTAMNT, 0) AS SP_INTERESTAMNT                       ,
                                SP.SP_STATUS                                                        ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                NVL(SP.SP_VALORBOLETO, 0) AS SP_VALORBOLETO                         ,
                                NVL(SP.SP_TAXAADMINISTRATIVA, 0) AS SP_TAXAADMINISTRATIVA           ,
                                NVL(SP.SP_SERVICEFEE, 0) AS SP_SERVICEFEE                           ,
                                NVL(SP.SP_DELIVERYTAX, 0) AS SP_DELIVERYTAX                         ,
                                NVL(SRTX.SRTX_VALUE, 0) AS SRTX_VALUE                               ,
                                -2 AS PRVGRP_SEQNBR                                                 , 
                                ROM.ROM_RECEIPTNBR                                                  ,
                                COALESCE(CNPJ.USRDOC_NUMBER, CPF.USRDOC_NUMBER, '') AS PRV_DOCUMENT ,
                                PRVADD_DISTRICT                                                     ,
                                PRVADD_CITY                                                         ,
                                PRVADD_ADDRESS_ADDNBR_ADDCOMP                                       ,
                                ADDR.ST_CODE                                                        ,
                                PRVADD_ZIP                                                          ,
                                USR_NAME AS PRV_SHORTDESC                                           ,
                                SP.OD_ID                                                            ,
                                ROM.PRL_ID
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN ORDERMT OD
                             ON SP.OD_ID = OD.OD_ID
                          INNER JOIN USERS USR
                             ON USR.USR_ID = OD.USR_ID
                          INNER JOIN ORDERDETAIL ODD
                             ON ODD.OD_ID = OD.OD_ID
                            AND ODD.ODT_ID = 1
                          INNER JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS               ,
                                             PRVADD_ADDNBR                ,
                                             PRVADD_ADDCOMP               ,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(USRADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(USRADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(USRADD_ADDRESS,'') || ' ' ||
                                                     NVL(USRADD_ADDNBR,'') || ' ' ||
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(USRADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(USRADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(USRADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     USR_ID AS PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY USR_ID ORDER BY USRADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM USERADDRESSES
                                               WHERE USRADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON USR.USR_ID = ADDR.PRV_ID
                           LEFT JOIN USERDOCUMENTS CPF
                             ON OD.USR_ID = CPF.USR_ID
                            AND CPF.DT_ID = 6
                            AND CPF.USRDOC_STATUS = 'A'
                           LEFT JOIN USERDOCUMENTS CNPJ
                             ON OD.USR_ID = CNPJ.USR_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.USRDOC_STATUS = 'A'
                           LEFT JOIN RECHARGEORDERMT ROM
                             ON SP.PRV_ID = ROM.PRV_ID
                            AND ODD.ODDT_ORDER_ID = ROM.ROM_TRANID
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                             OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'I'))
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND TRIM(ADDR.ST_CODE) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDRESS) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDNBR) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_DISTRICT) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_CITY) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ZIP) IS NOT NULL
                            AND TRIM(USR.USR_NAME) IS NOT NULL
                            AND (   TRIM(CNPJ.USRDOC_NUMBER) IS NOT NULL
                                OR
                                    TRIM(CPF.USRDOC_NUMBER) IS NOT NULL
                                )

                UNION ALL

                         SELECT SP.SP_ID                                                            ,
                                SP.PRV_ID                                                           ,
                                SP.SP_DTPROCESS                                                     ,
                                SP.SP_DTVCTO                                                        ,
                                SP.SP_NN                                                            ,
                                SP.SP_PART1VALUE                                                    ,
                                SP.SP_PART2VALUE                                                    ,
                                SP.SP_PART3VALUE                                                    ,
                                SP.SP_PART4VALUE                                                    ,
                                NVL(SP.SP_PENALTYTYPE, 0) AS SP_PENALTYTYPE                         ,
                                NVL(SP.SP_PENALTYAMNT, 0) AS SP_PENALTYAMNT                         ,
                                NVL(SP.SP_INTERESTTYPE, 0) AS SP_INTERESTTYPE                       ,
                                NVL(SP.SP_INTERESTAMNT, 0) AS SP_INTERESTAMNT                       ,
                                SP.SP_STATUS                                                        ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                NVL(SP.SP_VALORBOLETO, 0) AS SP_VALORBOLETO                         ,
                                NVL(SP.SP_TAXAADMINISTRATIVA, 0) AS SP_TAXAADMINISTRATIVA           ,
                                NVL(SP.SP_SERVICEFEE, 0) AS SP_SERVICEFEE                           ,
                                NVL(SP.SP_DELIVERYTAX, 0) AS SP_DELIVERYTAX                         ,
                                NVL(SRTX.SRTX_VALUE, 0) AS SRTX_VALUE                               ,
                                -2 AS PRVGRP_SEQNBR                                                 , 
                                COM.COM_ID AS ROM_RECEIPTNBR                                        ,
                                COALESCE(CNPJ.USRDOC_NUMBER, CPF.USRDOC_NUMBER, '') AS PRV_DOCUMENT ,
                                PRVADD_DISTRICT                                                     ,
                                PRVADD_CITY                                                         ,
                                PRVADD_ADDRESS_ADDNBR_ADDCOMP                                       ,
                                ADDR.ST_CODE                                                        ,
                                PRVADD_ZIP                                                          ,
                                USR_NAME AS PRV_SHORTDESC                                           ,
                                OD.OD_ID                                                            ,
                                NULL AS PRL_ID
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN ORDERMT OD
                             ON SP.OD_ID = OD.OD_ID
                          INNER JOIN USERS USR
                             ON USR.USR_ID = OD.USR_ID
                          INNER JOIN ORDERDETAIL ODD
                             ON ODD.OD_ID = OD.OD_ID
                            AND ODD.ODT_ID IN ( 2, 4, 5, 6 )
                          INNER JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS,
                                             PRVADD_ADDCOMP,
                                             PRVADD_ADDNBR,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(USRADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(USRADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(USRADD_ADDRESS,'') || ' ' ||
                                                     NVL(USRADD_ADDNBR,'') || ' ' ||
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(USRADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(USRADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(USRADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     USR_ID AS PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY USR_ID ORDER BY USRADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM USERADDRESSES
                                               WHERE USRADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON USR.USR_ID = ADDR.PRV_ID
                           LEFT JOIN USERDOCUMENTS CPF
                             ON OD.USR_ID = CPF.USR_ID
                            AND CPF.DT_ID = 6
                            AND CPF.USRDOC_STATUS = 'A'
                           LEFT JOIN USERDOCUMENTS CNPJ
                             ON OD.USR_ID = CNPJ.USR_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.USRDOC_STATUS = 'A'
                           LEFT JOIN CARDORDERMT COM
                             ON COM.COM_ID = ODD.ODDT_ORDER_ID                            
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                             OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'I'))
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND TRIM(ADDR.ST_CODE) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDRESS) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDNBR) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_DISTRICT) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_CITY) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ZIP) IS NOT NULL
                            AND TRIM(USR.USR_NAME) IS NOT NULL
                            AND (   TRIM(CNPJ.USRDOC_NUMBER) IS NOT NULL
                                OR
                                    TRIM(CPF.USRDOC_NUMBER) IS NOT NULL
                                )";
            }
        }

        #endregion qReturnPendingScheduledPaymentsByPayee
        #region qReturnAttendanceByOrder

        /// <summary>
        /// Pega os atendimentos do TCAUTO quanto do RELTEL, utilizado para buscar os cobrados no EEL
        /// </summary>
        public static String qReturnAttendanceByOrder
        {
            // The >>OD_ID token is used in both branches and must be substituted in each.
            get
            {
                // Combines two attendance sources for one order. CC_ATENDIMENTO rows have NULL
                // PRA_DATEDELIVERY and PRA_FLAGOCCURRENCE. PREREGISTRATIONATTENDANCE rows have
                // NULL SESSIONID, PRV_DESC, DLVP_DAYQTY and CTA_ID. Column order must match
                // between the two branches.
                return @"SELECT CC.CC_ID                                        AS ATTENDANCEID     ,
                                CC.SS_ID                                        AS SESSIONID        ,
                                CC.CC_DATAHORA                                  AS ATTENDANCEDATE   ,
                                PRL.PRL_ID                                                          ,
                                PRL.PRL_DESC                                                        ,
                                PRV.PRV_DESC                                                        ,
                                DLVP.DLVP_DAYQTY                                                    ,
                                NULL AS PRA_DATEDELIVERY                                            ,
                                CC.CTA_ID                                                           ,
                                WPD.UT_ID                                                           ,
                                NULL AS PRA_FLAGOCCURRENCE                                          ,
                                CC.SU_LOGINNAME
                           FROM CC_ATENDIMENTO CC
                           LEFT JOIN PROVIDERS PRV
                             ON PRV.PRV_ID = CC.PRV_ID
                           LEFT JOIN PREREGISTRATIONLOCAL PRL
                             ON PRL.PRL_ID = CC.PRL_ID
                           LEFT JOIN WEBPRODUCT WPD
				             ON WPD.ISS_ID = CC.ISS_ID
				            AND WPD.CD_ID  = CC.CD_ID
                            AND ROWNUM = 1
                           LEFT JOIN DELIVERYPERIOD DLVP
                             ON DLVP.UT_ID = WPD.UT_ID
                            AND DLVP.DLVP_DATESTART <= CC.CC_DATAHORA
                            AND DLVP_DATEEND >= CC.CC_DATAHORA
                            AND ROWNUM = 1
                          WHERE CC.OD_ID = >>OD_ID
                            AND CC.CC_STATUS <> 'I'                             

                UNION ALL

                         SELECT PRA.PRA_ID                                      AS ATTENDANCEID     ,
                                NULL                                            AS SESSIONID        ,
                                PRA.PRA_DATEATTENDANCE                          AS ATTENDANCEDATE   ,
                                PRL.PRL_ID                                                          ,
                                PRL.PRL_DESC                                                        ,
                                NULL AS PRV_DESC                                                    ,
                                NULL AS DLVP_DAYQTY                                                 ,
                                PRA.PRA_DATEDELIVERY                                                ,                                               
                                NULL AS CTA_ID                                                      ,
                                WPD.UT_ID                                                           ,
                                PRA.PRA_FLAGOCCURRENCE                                              ,
                                SU.SU_LOGINNAME
                           FROM PREREGISTRATIONATTENDANCE PRA
                          INNER JOIN PREREGISTRATIONLOCAL PRL
                             ON PRL.PRL_ID = PRA.PRL_ID
                          INNER JOIN WEBPRODUCT WPD
                             ON WPD.WPD_ID = PRA.WPD_ID
                          INNER JOIN SYSTEMUSERS SU
                             ON SU.SU_ID = PRA.SU_ID
                          WHERE PRA.OD_ID = >>OD_ID
                            AND PRA.PRA_STATUS <> 'I'";
            }
        }
        #endregion qReturnAttendanceByOrder

        #region qReturnRegisteredScheduledPayments

        /// <summary>
        /// Retorna as cobranças Ativas (IPTE com maiores informações de todas as partes)
        /// </summary>
        public static String qReturnRegisteredScheduledPayments
        {
            // Same payer rules and column layout as the pending query. It differs in its status
            // filter and in the registration date window.
            get
            {
                // Unlike the pending query, this one accepts file flags 0, 1 and 2, but only with
                // status 'A'. Inactive charges never appear, and already generated ones do. It
                // also limits SP_REGDATE to an inclusive range built from >>SP_START_DATE and
                // >>SP_END_DATE. Both are parsed with TO_DATE in the 'DD/MM/YYYY HH24:MI:SS'
                // format, so callers must pass strings in exactly that layout.
                return @"SELECT SP.SP_ID                                                            ,
                                SP.PRV_ID                                                           ,
                                SP.SP_DTPROCESS                                                     ,
                                SP.SP_DTVCTO                                                        ,
                                SP.SP_NN                                                            ,
                                SP.SP_PART1VALUE                                                    ,
                                SP.SP_PART2VALUE                                                    ,
                                SP.SP_PART3VALUE                                                    ,
                                SP.SP_PART4VALUE                                                    ,
                                NVL(SP.SP_PENALTYTYPE, 0) AS SP_PENALTYTYPE                         ,
                                NVL(SP.SP_PENALTYAMNT, 0) AS SP_PENALTYAMNT                         ,
                                NVL(SP.SP_INTERESTTYPE, 0) AS SP_INTERESTTYPE                       ,
                                NVL(SP.SP_INTERESTAMNT, 0) AS SP_INTERESTAMNT                       ,
                                SP.SP_STATUS                                                        ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                NVL(SP.SP_VALORBOLETO, 0) AS SP_VALORBOLETO                         ,
                                NVL(SP.SP_TAXAADMINISTRATIVA, 0) AS SP_TAXAADMINISTRATIVA           ,
                                NVL(SP.SP_SERVICEFEE, 0) AS SP_SERVICEFEE                           ,
                                NVL(SP.SP_DELIVERYTAX, 0) AS SP_DELIVERYTAX                         ,
                                NVL(SRTX.SRTX_VALUE, 0) AS SRTX_VALUE                               ,
                                NVL(ROM.PRVGRP_SEQNBR,-2) AS PRVGRP_SEQNBR                          ,
                                CASE
                                 WHEN ( ROM.ROM_RECEIPTNBR IS NOT NULL ) THEN
                                    ROM.ROM_RECEIPTNBR
                                 WHEN (ROMD.ROM_RECEIPTNBR IS NOT NULL AND COM.COM_ID IS NOT NULL) THEN
                                    OD.OD_ID
                                 WHEN (ROMD.ROM_RECEIPTNBR IS NOT NULL) THEN
                                    ROMD.ROM_RECEIPTNBR 
                                 WHEN (COM.COM_ID IS NOT NULL) THEN
                                    COM.COM_ID
                                END AS ROM_RECEIPTNBR                                               ,
                                COALESCE(CNPJ.PRVDOC_NUMBER, CPF.PRVDOC_NUMBER, '') AS PRV_DOCUMENT ,
                                PRVADD_DISTRICT                                                     ,
                                PRVADD_CITY                                                         ,
                                PRVADD_ADDRESS_ADDNBR_ADDCOMP                                       ,
                                ADDR.ST_CODE                                                        ,
                                PRVADD_ZIP                                                          ,
                                PRV_SHORTDESC                                                       ,
                                NULL AS OD_ID                                                       ,
                                ROM.PRL_ID
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN PROVIDERS PRV
                             ON PRV.PRV_ID = SP.PRV_ID
                          INNER JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS               ,
                                             PRVADD_ADDNBR                ,
                                             PRVADD_ADDCOMP               ,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(PRVADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(PRVADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(PRVADD_ADDRESS,'') || ' ' ||
                                                     NVL(PRVADD_ADDNBR,'') || ' ' ||
                                                     NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(PRVADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(PRVADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(PRVADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY PRV_ID ORDER BY PRVADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM PROVIDERADDRESSES
                                               WHERE PRVADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON PRV.PRV_ID = ADDR.PRV_ID
                           LEFT JOIN PROVIDERDOCUMENTS CPF
                             ON SP.PRV_ID = CPF.PRV_ID
                            AND CPF.DT_ID = 6
                            AND CPF.PRVDOC_STATUS = 'A'
                           LEFT JOIN PROVIDERDOCUMENTS CNPJ
                             ON SP.PRV_ID = CNPJ.PRV_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.PRVDOC_STATUS = 'A'
                           LEFT JOIN RECHARGEORDERMT ROM
                             ON SP.PRV_ID = ROM.PRV_ID
                            AND SP.SP_ROMTRANID = ROM.ROM_TRANID
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN ORDERMT OD
                             ON OD.OD_ID = SP.OD_ID
                           LEFT JOIN ORDERDETAIL ODTRO
                             ON ODTRO.OD_ID = OD.OD_ID
                            AND ODTRO.ODT_ID = 1
                           LEFT JOIN RECHARGEORDERMT ROMD
                             ON SP.PRV_ID = ROMD.PRV_ID
                            AND ODTRO.ODDT_ORDER_ID = ROMD.ROM_TRANID
                            AND ROMD.ROM_RECSTAT = 'A'
                           LEFT JOIN ORDERDETAIL ODTCO
                             ON ODTCO.OD_ID = OD.OD_ID
                            AND ODTCO.ODT_ID = 2
                           LEFT JOIN CARDORDERMT COM
                             ON COM.COM_ID = ODTCO.ODDT_ORDER_ID
                            AND COM.COM_RECSTAT = 'A'
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                                OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'A')
	                            OR (NVL(SP.SP_FILEGENERATED,0) = 1 AND SP.SP_STATUS = 'A'))
                            AND SP.SP_REGDATE >= TO_DATE(>>SP_START_DATE,'DD/MM/YYYY HH24:MI:SS')
                            AND SP.SP_REGDATE <= TO_DATE(>>SP_END_DATE,'DD/MM/YYYY HH24:MI:SS')  
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND TRIM(ADDR.ST_CODE) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDRESS) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDNBR) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_DISTRICT) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_CITY) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ZIP) IS NOT NULL
                            AND TRIM(PRV.PRV_SHORTDESC) IS NOT NULL
                            AND (   TRIM(CNPJ.PRVDOC_NUMBER) IS NOT NULL
                                OR
                                    TRIM(CPF.PRVDOC_NUMBER) IS NOT NULL
                                )                                         

                UNION ALL

                         SELECT SP.SP_ID                                                            ,
                                SP.PRV_ID                                                           ,
                                SP.SP_DTPROCESS                                                     ,
                                SP.SP_DTVCTO                                                        ,
                                SP.SP_NN                                                            ,
                                SP.SP_PART1VALUE                                                    ,
                                SP.SP_PART2VALUE                                                    ,
                                SP.SP_PART3VALUE                                                    ,
                                SP.SP_PART4VALUE                                                    ,
                                NVL(SP.SP_PENALTYTYPE, 0) AS SP_PENALTYTYPE                         ,
                                NVL(SP.SP_PENALTYAMNT, 0) AS SP_PENALTYAMNT                         ,
                                NVL(SP.SP_INTERESTTYPE, 0) AS SP_INTERESTTYPE                       ,
                                NVL(SP.SP_INTERESTAMNT, 0) AS SP_INTERESTAMNT                       ,
                                SP.SP_STATUS                                                        ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                NVL(SP.SP_VALORBOLETO, 0) AS SP_VALORBOLETO                         ,
                                NVL(SP.SP_TAXAADMINISTRATIVA, 0) AS SP_TAXAADMINISTRATIVA           ,
                                NVL(SP.SP_SERVICEFEE, 0) AS SP_SERVICEFEE                           ,
                                NVL(SP.SP_DELIVERYTAX, 0) AS SP_DELIVERYTAX                         ,
                                NVL(SRTX.SRTX_VALUE, 0) AS SRTX_VALUE                               ,
                                -2 AS PRVGRP_SEQNBR                                                 , 
                                ROM.ROM_RECEIPTNBR                                                  ,
                                COALESCE(CNPJ.USRDOC_NUMBER, CPF.USRDOC_NUMBER, '') AS PRV_DOCUMENT ,
                                PRVADD_DISTRICT                                                     ,
                                PRVADD_CITY                                                         ,
                                PRVADD_ADDRESS_ADDNBR_ADDCOMP                                       ,
                                ADDR.ST_CODE                                                        ,
                                PRVADD_ZIP                                                          ,
                                USR_NAME AS PRV_SHORTDESC                                           ,
                                OD.OD_ID                                                            ,
                                ROM.PRL_ID
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN ORDERMT OD
                             ON SP.OD_ID = OD.OD_ID
                          INNER JOIN USERS USR
                             ON USR.USR_ID = OD.USR_ID
                          INNER JOIN ORDERDETAIL ODD
                             ON ODD.OD_ID = OD.OD_ID
                            AND ODD.ODT_ID = 1
                          INNER JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS               ,
                                             PRVADD_ADDNBR                ,
                                             PRVADD_ADDCOMP               ,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(USRADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(USRADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(USRADD_ADDRESS,'') || ' ' ||
                                                     NVL(USRADD_ADDNBR,'') || ' ' ||
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(USRADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(USRADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(USRADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     USR_ID AS PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY USR_ID ORDER BY USRADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM USERADDRESSES
                                               WHERE USRADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON USR.USR_ID = ADDR.PRV_ID
                           LEFT JOIN USERDOCUMENTS CPF
                             ON OD.USR_ID = CPF.USR_ID
                            AND CPF.DT_ID = 6
                            AND CPF.USRDOC_STATUS = 'A'
                           LEFT JOIN USERDOCUMENTS CNPJ
                             ON OD.USR_ID = CNPJ.USR_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.USRDOC_STATUS = 'A'
                           LEFT JOIN RECHARGEORDERMT ROM
                             ON SP.PRV_ID = ROM.PRV_ID
                            AND ODD.ODDT_ORDER_ID = ROM.ROM_TRANID
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                                OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'A')
	                            OR (NVL(SP.SP_FILEGENERATED,0) = 1 AND SP.SP_STATUS = 'A'))
                            AND SP.SP_REGDATE >= TO_DATE(>>SP_START_DATE,'DD/MM/YYYY HH24:MI:SS')
                            AND SP.SP_REGDATE <= TO_DATE(>>SP_END_DATE,'DD/MM/YYYY HH24:MI:SS')  
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND TRIM(ADDR.ST_CODE) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDRESS) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDNBR) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_DISTRICT) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_CITY) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ZIP) IS NOT NULL
                            AND TRIM(USR.USR_NAME) IS NOT NULL
                            AND (   TRIM(CNPJ.USRDOC_NUMBER) IS NOT NULL
                                OR
                                    TRIM(CPF.USRDOC_NUMBER) IS NOT NULL
                                )

                UNION ALL

                         SELECT SP.SP_ID                                                            ,
                                SP.PRV_ID                                                           ,
                                SP.SP_DTPROCESS                                                     ,
                                SP.SP_DTVCTO                                                        ,
                                SP.SP_NN                                                            ,
                                SP.SP_PART1VALUE                                                    ,
                                SP.SP_PART2VALUE                                                    ,
                                SP.SP_PART3VALUE                                                    ,
                                SP.SP_PART4VALUE                                                    ,
                                NVL(SP.SP_PENALTYTYPE, 0) AS SP_PENALTYTYPE                         ,
                                NVL(SP.SP_PENALTYAMNT, 0) AS SP_PENALTYAMNT                         ,
                                NVL(SP.SP_INTERESTTYPE, 0) AS SP_INTERESTTYPE                       ,
                                NVL(SP.SP_INTERESTAMNT, 0) AS SP_INTERESTAMNT                       ,
                                SP.SP_STATUS                                                        ,
                                NVL(SP.SP_VALUE, 0) AS SP_VALUE                                     ,
                                NVL(SP.SP_VALORBOLETO, 0) AS SP_VALORBOLETO                         ,
                                NVL(SP.SP_TAXAADMINISTRATIVA, 0) AS SP_TAXAADMINISTRATIVA           ,
                                NVL(SP.SP_SERVICEFEE, 0) AS SP_SERVICEFEE                           ,
                                NVL(SP.SP_DELIVERYTAX, 0) AS SP_DELIVERYTAX                         ,
                                NVL(SRTX.SRTX_VALUE, 0) AS SRTX_VALUE                               ,
                                -2 AS PRVGRP_SEQNBR                                                 , 
                                COM.COM_ID AS ROM_RECEIPTNBR                                        ,
                                COALESCE(CNPJ.USRDOC_NUMBER, CPF.USRDOC_NUMBER, '') AS PRV_DOCUMENT ,
                                PRVADD_DISTRICT                                                     ,
                                PRVADD_CITY                                                         ,
                                PRVADD_ADDRESS_ADDNBR_ADDCOMP                                       ,
                                ADDR.ST_CODE                                                        ,
                                PRVADD_ZIP                                                          ,
                                USR_NAME AS PRV_SHORTDESC                                           ,
                                OD.OD_ID                                                            ,
                                NULL AS PRL_ID
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN ORDERMT OD
                             ON SP.OD_ID = OD.OD_ID
                          INNER JOIN USERS USR
                             ON USR.USR_ID = OD.USR_ID
                          INNER JOIN ORDERDETAIL ODD
                             ON ODD.OD_ID = OD.OD_ID
                            AND ODD.ODT_ID = 2
                          INNER JOIN (SELECT PRVADD_DISTRICT              ,
                                             PRVADD_CITY                  ,
                                             PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                             PRVADD_ADDRESS,
                                             PRVADD_ADDCOMP,
                                             PRVADD_ADDNBR,
                                             ST_CODE                      ,
                                             PRVADD_ZIP                   ,
                                             PRV_ID
                                        FROM (SELECT NVL(USRADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                     NVL(USRADD_CITY,'') AS PRVADD_CITY                          ,
                                                     NVL(USRADD_ADDRESS,'') || ' ' ||
                                                     NVL(USRADD_ADDNBR,'') || ' ' ||
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                     NVL(USRADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                     NVL(USRADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                     NVL(USRADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                     NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                     NVL(USRADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                     USR_ID AS PRV_ID                                                      ,
                                                     ROW_NUMBER() OVER(PARTITION BY USR_ID ORDER BY USRADD_SEQNBR DESC) AS ROWIDNUMBER
                                                FROM USERADDRESSES
                                               WHERE USRADD_STATUS = 'A')
                                       WHERE ROWIDNUMBER = 1)  ADDR
                             ON USR.USR_ID = ADDR.PRV_ID
                           LEFT JOIN USERDOCUMENTS CPF
                             ON OD.USR_ID = CPF.USR_ID
                            AND CPF.DT_ID = 6
                            AND CPF.USRDOC_STATUS = 'A'
                           LEFT JOIN USERDOCUMENTS CNPJ
                             ON OD.USR_ID = CNPJ.USR_ID
                            AND CNPJ.DT_ID = 8
                            AND CNPJ.USRDOC_STATUS = 'A'
                           LEFT JOIN CARDORDERMT COM
                             ON COM.COM_ID = ODD.ODDT_ORDER_ID                            
                           LEFT JOIN CEDENTE CED
                             ON SP.BK_ID = CED.BK_ID 
                            AND SP.CED_ID = CED.CED_ID
                           LEFT JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                             ON SRTX.SP_ID = SP.SP_ID
                           LEFT JOIN RECHARGETAXESDT RTXD 
                             ON SRTX.RTXM_ID = RTXD.RTXM_ID 
                            AND SRTX.RTXD_ID = RTXD.RTXD_ID
                           LEFT JOIN RECHARGETAXESMT RTXM 
                             ON RTXD.RTXM_ID = RTXM.RTXM_ID 
                            AND RTXM.RTXM_TYPE = 1      
                          WHERE ((NVL(SP.SP_FILEGENERATED,0) = 0 AND SP.SP_STATUS = 'A') 
                                OR (NVL(SP.SP_FILEGENERATED,0) = 2 AND SP.SP_STATUS = 'A')
	                            OR (NVL(SP.SP_FILEGENERATED,0) = 1 AND SP.SP_STATUS = 'A'))
                            AND SP.SP_REGDATE >= TO_DATE(>>SP_START_DATE,'DD/MM/YYYY HH24:MI:SS')
                            AND SP.SP_REGDATE <= TO_DATE(>>SP_END_DATE,'DD/MM/YYYY HH24:MI:SS') 
                            AND SP.BK_ID  = >>BK_ID
                            AND SP.CED_ID = >>CED_ID
                            AND TRIM(ADDR.ST_CODE) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDRESS) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ADDNBR) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_DISTRICT) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_CITY) IS NOT NULL
                            AND TRIM(ADDR.PRVADD_ZIP) IS NOT NULL
                            AND TRIM(USR.USR_NAME) IS NOT NULL
                            AND (   TRIM(CNPJ.USRDOC_NUMBER) IS NOT NULL
                                OR
                                    TRIM(CPF.USRDOC_NUMBER) IS NOT NULL
                                )";
            }
        }

        #endregion qReturnRegisteredScheduledPayments
    }
}

#endregion Name Space
