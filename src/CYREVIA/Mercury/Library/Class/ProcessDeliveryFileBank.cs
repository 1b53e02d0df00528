/*
 * Builds a bank remittance file for the one bank and cedente named in the app settings, and
 * records it in the file master and detail tables. StartService opens a RUNNINGSERVICES row, and
 * every later status change and log line targets that row. It then calls GenerateFile, which loads
 * the cedente and its pending slips. Depending on the cedente's billet component, GenerateFile
 * either builds the file with CobreBemX and patches its fixed-width lines, or hands the rows to
 * GenerateFileV2, which builds it with Boleto.Net and may upload it by SFTP. Both paths save
 * detail rows in batches of 150: the first save inserts the master and later saves update it with
 * running totals. VerifyStatusRunningServices reads the run row's status, so a run can be halted
 * from outside between steps.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.DataObjects;
using BoletoNet;
using CobreBemX;
using Ionic.Zip;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ConnectionInfo = CYREVIA.Mercury.DataObjects.ConnectionInfo;
using EventLog = System.Diagnostics.EventLog;
using Module11 = CYREVIA.Mercury.DataObjects.Module11;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataObjectsDo = CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Per-run state lives in the instance fields LOG_ID, gSPFM_ID and gTransaction, so StartLog
    /// has to set LOG_ID before any logging member runs. The query helpers near the end are static
    /// and need no instance; they take ConnectionInfo or create their own database object.
    /// </summary>
    [Serializable()]
    public sealed class ProcessDeliveryFileBank : Base.Object
    {
        /// <summary>
        /// Written as SPFM_REGUSER and SPFD_REGUSER on every master and detail row saved here, and
        /// passed as the user of each in-memory log message. The RUNNINGSERVICES rows carry the
        /// fixed text SRV_RITOUSER instead, so the two tables show different users for the same
        /// run.
        /// </summary>
        private const string gUserName = "DELIVERYFILEBANK";
        /// <summary>
        /// Returns the cedente row only when both the cedente and its bank have status 'A'.
        /// COUNT_DAY_FILES is the number of remittance files already created today for this bank
        /// and cedente, plus one. The first file of the day therefore gets 1, and this value fills
        /// the SEQ- token of the file name.
        /// </summary>
        private const string qReturnCedente = @" SELECT CED.*,
                                                            (SELECT COUNT(1)
                                                               FROM SCHEDULEDPAYMENTSFILEMT SPFM
                                                              WHERE SPFM.BK_ID = CED.BK_ID
                                                                AND SPFM.CED_ID = CED.CED_ID
                                                                AND TRUNC(SPFM_CREATIONDATE) = TRUNC(CURRENT_DATE)) + 1 COUNT_DAY_FILES
                                                   FROM CEDENTE CED 
                                                  INNER JOIN BANKS BK ON CED.BK_ID = BK.BK_ID 
                                                  WHERE CED.CED_ID = >>CED_ID
                                                    AND BK.BK_ID = >>BK_ID                                                       
                                                    AND CED.CED_STATUS    = 'A'                                 
                                                    AND BK.BK_STATUS = 'A'";

        /// <summary>
        /// Three branches joined by UNION ALL, all with the same column list. The first covers
        /// slips tied to a provider. The second covers slips tied to an order with a detail of
        /// ODT_ID 1. The third covers slips tied to an order with a detail of ODT_ID 2. A slip is
        /// picked when it was never put in a file and is active (SP_FILEGENERATED null or 0, status
        /// 'A'), or when it is inactive and marked 2. A row missing any address part, the name, or
        /// both CPF and CNPJ numbers is left out and stays pending without any log line. The
        /// address is the active one with the highest sequence number per owner. PRVGRP_SEQNBR
        /// falls back to -2, which ResolveGroup turns into an empty group text.
        /// </summary>
        private const string qReturnPendingScheduledPaymentsByPayee = @"SELECT SP.SP_ID                                                            ,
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
        /// <summary>
        /// Yields a row when the slip already sits in a file detail with the given command, and
        /// that detail's file master has the given status. ExistsCreatingFile uses this constant.
        /// The identical qGetByScheduledPaymentTypeAndStatus is used by
        /// ScheduledPaymentsExistsCreatingFile.
        /// </summary>
        public const string GetByScheduledPaymentTypeAndStatus = @"SELECT 1
                                                                     FROM SCHEDULEDPAYMENTSFILEDT SPFD
                                                                    INNER JOIN SCHEDULEDPAYMENTSFILEMT SPFM
                                                                       ON SPFM.SPFM_ID = SPFD.SPFM_ID
                                                                    WHERE SPFD.SP_ID = >>SP_ID
                                                                      AND SPFD.SPFD_COMMAND = >>SPFD_COMMAND
                                                                      AND SPFM.SPFM_STATUS = >>SPFM_STATUS";
        /// <summary>
        /// Same daily count as in qReturnCedente, returned alone as a scalar so it can be re-read
        /// at the moment a file name is built.
        /// </summary>
        public const string qReturnCedenteCountDay = @"SELECT (SELECT COUNT(1)
                                                              FROM SCHEDULEDPAYMENTSFILEMT SPFM
                                                             WHERE SPFM.BK_ID = CED.BK_ID
                                                               AND SPFM.CED_ID = CED.CED_ID
                                                               AND TRUNC(SPFM_CREATIONDATE) = TRUNC(CURRENT_DATE)) + 1 COUNT_DAY_FILES
                                                      FROM CEDENTE CED 
                                                      JOIN BANKS BK 
                                                        ON CED.BK_ID = BK.BK_ID 
                                                     WHERE CED.CED_ID = >>CED_ID
                                                           AND BK.BK_ID = >>BK_ID                                                       
                                                           AND CED.CED_STATUS    = 'A'                                 
                                                           AND BK.BK_STATUS = 'A'";

        /// <summary>
        /// "1 = 1" lets the filter fields be appended with AND, and UserTypeList then appends an
        /// ORDER BY.
        /// </summary>
        public const string qListUserType = @" SELECT
                                                        UT_ID, 
                                                        UT_DESC,
                                                        UT_MINAGEALLOWED,
                                                        UT_MAXAGEALLOWED
			                                         FROM 
                                                        USERTYPES
                                                     WHERE
                                                        1 = 1";
        /// <summary>
        /// Two sources share one column list: call-center attendances and pre-registration
        /// attendances for the order. Columns that one source lacks come back as NULL, so callers
        /// must test for empty before parsing them.
        /// </summary>
        public const string qReturnAttendanceByOrder = @"SELECT CC.CC_ID                                        AS ATTENDANCEID     ,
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
        /// <summary>
        /// Same text as GetByScheduledPaymentTypeAndStatus; ScheduledPaymentsExistsCreatingFile
        /// binds SP_ID, SPFD_COMMAND and SPFM_STATUS by name from a FieldList. The selected value
        /// is never read, since callers only test whether at least one row comes back.
        /// </summary>
        public const string qGetByScheduledPaymentTypeAndStatus = @"SELECT 1
                                                                      FROM SCHEDULEDPAYMENTSFILEDT SPFD
                                                                     INNER JOIN SCHEDULEDPAYMENTSFILEMT SPFM
                                                                        ON SPFM.SPFM_ID = SPFD.SPFM_ID
                                                                     WHERE SPFD.SP_ID = >>SP_ID
                                                                       AND SPFD.SPFD_COMMAND = >>SPFD_COMMAND
                                                                       AND SPFM.SPFM_STATUS = >>SPFM_STATUS";
        /// <summary>
        /// Id of the file master last returned by Save. The SFTP step marks this id as sent.
        /// </summary>
        private short gSPFM_ID;
        /// <summary>
        /// Set by StartLog. Every RUNNINGSERVICES update and log line targets this row, so StartLog
        /// must run first.
        /// </summary>
        private decimal LOG_ID;

        /// <summary>
        /// VerifyStatusRunningServices checks this field for null before it commits or rolls back.
        /// A run with no transaction here therefore only logs the stop and changes the run status.
        /// </summary>
        private Transaction gTransaction = null;

        /// <summary>
        /// Takes no arguments and sets nothing. Configuration and database access happen inside
        /// StartService, GenerateFile and the helpers each time they run.
        /// </summary>
        public ProcessDeliveryFileBank()
        {
        }
        /// <summary>
        /// Verifica o Status atual do Serviço na tabela RunningServices
        /// </summary>
        /// <returns></returns>
        private bool VerifyStatusRunningServices()
        {
            // A status of 4 means keep running; any other value stops the run and returns false.
            // Status 1 commits the pending transaction and records 'P'. Status 2 rolls it back and
            // records 'R'.
            bool result = true;
            // GetStatus is called again for each test instead of being stored once. Every branch
            // below therefore sees the run row's status at the moment of that call.
            if (Library.Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
            {
                if (Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 1 && (gTransaction != null)) { gTransaction.Commit(); }
                else if (Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 2 && (gTransaction != null)) { gTransaction.Rollback(); }

                // The stop message is written to RSR_PROCESS1 for any status other than 4. For a
                // status that is neither 1 nor 2, this message is the only change, and RSR_STATUS
                // keeps whatever value it already had.
                LogProcess("1", "Processo parado manualmente");

                if (Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 1) { ErrorLog("P"); }
                else if (Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 2) { ErrorLog("R"); }

                // false makes GenerateFile return at once; when GenerateFile calls this at its
                // end, false is ignored and true is returned because the file is already written.
                result = false;
            }
            return result;
        }

        private void StartLog()
        {
            // Opens the run row (type 11, status 'O'). LOG_ID is assigned only after the insert
            // succeeds.
            InsertCommand insert = new InsertCommand("RUNNINGSERVICES");
            // The id is drawn from the sequence control before the insert, so it is known without
            // reading the row back and can be kept in LOG_ID.
            decimal pLogID = Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");
            insert.Fields.Add("RSR_ID", pLogID);
            insert.Fields.Add("RSRT_ID", 11);
            insert.Fields.Add("RSR_START", DateTime.Now);
            insert.Fields.Add("RSR_STATUS", "O");
            insert.Fields.Add("RSR_REGDATE", DateTime.Now);
            // RSR_REGUSER is the fixed text SRV_RITOUSER, not gUserName, matching the user written
            // by InsertLogDB for the detail lines of the same run.
            insert.Fields.Add("RSR_REGUSER", "SRV_RITOUSER");
            // Runs on a new database object from CreateDatabase, outside any transaction. If the
            // insert throws, the assignment below is skipped and LOG_ID keeps its previous value
            // (0 on a fresh instance). The ErrorLog in StartService's catch then targets that id.
            insert.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            LOG_ID = pLogID;
        }
        public void StopLog()
        {
            // Closes the run row with status 'C' and the end time.
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            update.Fields.Add("RSR_STATUS", "C");
            update.Fields.Add("RSR_END", DateTime.Now);
            // The <<RSR_ID marker in the condition text is bound by name from Conditions. Only the
            // row opened by StartLog is closed.
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", LOG_ID);
            // Each log method runs its own update on a new database object, so every status or
            // text change is stored by itself and does not wait for the file work.
            update.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        public void ErrorLog()
        {
            // Marks the run row with status 'E' and leaves the end time unset.
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            update.Fields.Add("RSR_STATUS", "E");
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", LOG_ID);
            update.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        public void LogProcess(string pField, string pDescription)
        {
            // Descriptions longer than 200 characters keep only their first 199 characters.
            if (pDescription.Length > 200) { pDescription = pDescription.Substring(0, 199); }
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            // pField picks the column: "1" writes RSR_PROCESS1, "2" writes RSR_PROCESS2.
            update.Fields.Add("RSR_PROCESS" + pField, pDescription);
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", LOG_ID);
            update.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Overload used by VerifyStatusRunningServices to write 'P' or 'R'. The parameterless
        /// ErrorLog writes 'E'. Neither overload sets RSR_END.
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            update.Fields.Add("RSR_STATUS", pSTATUS);
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", LOG_ID);
            update.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Formata a mensagem que aparecera no log do processo
        /// </summary>
        /// <param name="pLine">linha (arquivo) - caso pudesse identificar o arquivo proveniente de cada linha, 
        /// pode guardar aqui o nome/numero do arquivo em processamento</param>
        /// <param name="pData">Campo descritivo caso necessite identificar um dado relevante - passar a string 
        /// apenas como parametro</param>
        /// <param name="pMessage">Mensagem.</param>
        /// <returns></returns>
        private static String FormatLogMessage(string sequence, string pLine, String pData, String pMessage)
        {
            // Produces "sequence#line#data#message". InsertLogDB splits on '#', so a '#' inside
            // any part shifts the fields it reads.
            string delimiter = "#";
            // Example: ("3", "L", "D", "ok") gives "3#L#D#ok". InsertLogDB reads index 0 as the
            // sequence, index 2 as the date and index 3 as the text.
            string result = sequence;

            result += delimiter + pLine;
            result += delimiter + pData;
            result += delimiter + pMessage;

            return result;
        }
        /// <summary>
        /// Gera arquivo de log em txt no diretório passado no parametro
        /// </summary>
        /// <param name="pFileName">Nome do arquivo usado para nomear o arquivo de log</param>
        /// <param name="pRunningServExec">Objeto lista cada log registrado no processo</param>
        private static void WriteLogFile(String pFileName, ArrayList pRunningServExec)
        {
            try
            {
                // Drops the last four characters as the extension, e.g. "REM01.txt" becomes
                // "REM01_log.txt". PathLog is concatenated directly with the name, so it must end
                // with a separator.
                string lOnlyFileName = pFileName.Substring(0, pFileName.Length - 4);
                // Example: "REM01.txt" becomes "REM01_log.txt". A name shorter than four
                // characters makes Substring throw, and the catch below swallows the error.
                string lFileName = lOnlyFileName + "_log.txt";

                // PathLog is read on each call. A missing key gives null, and null concatenated
                // with a string is just the string, so the log then lands in the process's current
                // directory.
                string lPath = System.Configuration.ConfigurationManager.AppSettings["PathLog"];

                // This StreamWriter constructor creates the file or overwrites an existing one, so
                // a second run with the same file name replaces the earlier log.
                StreamWriter sw = new StreamWriter(lPath + lFileName);
                foreach (string log in pRunningServExec)
                {
                    // Separators become spaces so each line reads as plain text. "3#L#D#ok" is
                    // written as "3 L D ok".
                    sw.WriteLine(log.Replace("#", " "));
                }

                sw.Close();
            }
            catch (Exception e)
            {
                // Any failure to build the name or write the file is swallowed, and the method
                // returns normally with no log file.
                return;
            }
        }

        /// <summary>
        /// Salva Logs no banco de dados
        /// </summary>
        /// <param name="PUP_ID">ID do usuário logado no sistema - relacionado já na tabela de histórico geral de logins</param>
        /// <param name="pArrLog">Objeto lista cada log registrado no processo</param>
        private static void InsertLogDB(decimal PUP_ID, ArrayList pArrLog, String pFileName)
        {
            String[] splitLog;
            InsertCommand insert;

            decimal RSR_ID;
            String error;

            try
            {
                foreach (string log in pArrLog)
                {
                    // Field 0 is the sequence, field 2 the date to parse, field 3 the text; field
                    // 1 is not stored. The first line that fails stops all the lines after it, and
                    // the error is only kept in a local variable.
                    splitLog = log.Split('#');

                    insert = new InsertCommand("RUNNINGSERVICESEXEC");

                    // The PUP_ID argument is stored as RSR_ID, so callers pass the run id. Every
                    // detail line then belongs to that RUNNINGSERVICES row.
                    RSR_ID = PUP_ID;
                    insert.Fields.Add("RSR_ID", RSR_ID);
                    // Each message becomes one RUNNINGSERVICESEXEC row keyed by the run id and the
                    // sequence text taken from field 0.
                    insert.Fields.Add("RSRE_SEQ", splitLog[0]);
                    insert.Fields.Add("RSRE_DESC", splitLog[3]);
                    // DateTime.Parse reads field 2 with the current culture's date order. Text
                    // such as "dd/MM/yyyy HH:mm:ss" is read correctly only where that culture uses
                    // day-first dates.
                    insert.Fields.Add("RSRE_REGDATE", System.DateTime.Parse(splitLog[2].ToString()));
                    insert.Fields.Add("RSRE_REGUSER", "SRV_RITOUSER");
                    insert.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
                }
            }
            catch (Exception e)
            {
                // The message is kept only in the local variable, so the caller cannot tell how
                // many lines were stored.
                error = e.Message;
            }
        }

        /// <summary>
        /// Runs qReturnPendingScheduledPaymentsByPayee for one bank and cedente. Errors are caught
        /// and placed in OperationException rather than thrown, so callers must test IsValid before
        /// casting ReturnObject.
        /// </summary>
        private static OperationResult GetFilePendencies(DataFieldCollection pFieldPendingScheduledPayments)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                var query = new SelectCommand(qReturnPendingScheduledPaymentsByPayee);
                // The values come from ScheduledPaymentTd keys but are added under CedenteTd
                // column names. Those names are what the query's >>BK_ID and >>CED_ID markers
                // expect.
                query.Fields.Add(TableDefinitions.CedenteTd._BK_ID.Name, pFieldPendingScheduledPayments[TableDefinitions.ScheduledPaymentTd._BK_ID].DBToDecimal());
                query.Fields.Add(TableDefinitions.CedenteTd._CED_ID.Name, pFieldPendingScheduledPayments[TableDefinitions.ScheduledPaymentTd._CED_ID].DBToDecimal());
                // ReturnObject is a DataTable. An empty table means nothing is pending, and
                // GenerateFile then returns true without writing a file.
                operationResult.ReturnObject = query.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception exceptionObj)
            {
                operationResult.OperationException = new SerializableException(exceptionObj);
            }

            return operationResult;
        }
        /// <summary>
        /// Reads the active cedente row with its daily file count for the ids in pFieldCedente. As
        /// in GetFilePendencies, failures come back in OperationException.
        /// </summary>
        private static OperationResult ReturnCedente(DataFieldCollection pFieldCedente)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                var query = new SelectCommand(qReturnCedente);
                query.Fields.Add(TableDefinitions.CedenteTd._BK_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._BK_ID].DBToDecimal());
                query.Fields.Add(TableDefinitions.CedenteTd._CED_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._CED_ID].DBToDecimal());
                // The query filters on both ids, so GenerateFile expects at most one row and uses
                // row 0.
                operationResult.ReturnObject = query.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception exceptionObj)
            {
                operationResult.OperationException = new SerializableException(exceptionObj);
            }

            return operationResult;
        }
        /// <summary>
        /// Database amounts are stored scaled by FINANCENUMBERFACTOR. With a factor of 100, 12345
        /// becomes 123.45. Null or DBNull gives 0; an unconvertible value or factor throws.
        /// </summary>
        private static decimal FromFinance(object pValue)
        {
            if (pValue == null || pValue == DBNull.Value)
                return 0;

            decimal lValue;
            try
            {
                // Convert.ToDecimal accepts any IConvertible value. Here it is always a decimal
                // already parsed by GetDecimal, so for these calls only the null check and the
                // division matter.
                lValue = Convert.ToDecimal(pValue);
                decimal lFactor = Convert.ToDecimal(SystemParameters.FINANCENUMBERFACTOR);
                // Example: a stored 9300 with factor 100 gives 93.00. A factor of 0 throws
                // DivideByZeroException, which reaches the caller unchanged through the catch.
                lValue /= lFactor;
            }
            catch
            {
                throw;
            }
            return lValue;
        }
        /// <summary>
        /// Generates the bank statement filename.
        /// </summary>
        /// <param name="pBankStatementFilenamePattern">Expects in the format yymmdd</param>
        /// <returns></returns>
        private string GenerateBankStatementFilename(string pBankStatementFilenamePattern, DataRow pCedenteData)
        {
            // Tokens end with '-'. "YYYY-" must be replaced before "YY-" because "YYYY-" contains
            // "YY-". Example: "CBDD-MM-SEQ-.REM" on day 04 of month 12, for the third file of the
            // day, gives "CB04123.REM".
            string lResult = pBankStatementFilenamePattern;
            lResult = lResult.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            lResult = lResult.Replace("YY-", DateTime.Now.ToString("yy"));
            lResult = lResult.Replace("MM-", DateTime.Now.ToString("MM"));
            lResult = lResult.Replace("DD-", DateTime.Now.ToString("dd"));
            lResult = lResult.Replace("HH-", DateTime.Now.ToString("HH"));
            // MI- stands for minutes ("mm") because MM- already stands for the month; HH- uses the
            // 24-hour clock.
            lResult = lResult.Replace("MI-", DateTime.Now.ToString("mm"));
            lResult = lResult.Replace("SS-", DateTime.Now.ToString("ss"));
            // COUNT_DAY_FILES was computed when the cedente row was read. Files saved after that
            // read are not counted in this name.
            lResult = lResult.Replace("SEQ-", pCedenteData["COUNT_DAY_FILES"].ToString());
            lResult = lResult.Replace("CED-", pCedenteData["CED_ID"].ToString());

            return lResult;
        }
        private string ResolveGroup(decimal pGroupSequence, decimal pProviderId, CultureInfo pCult)
        {
            if (pGroupSequence > 0)
            {
                // The lookup needs both the provider id and the sequence, and PRVGRPTP_ID IS NULL
                // keeps only groups with no type.
                SelectCommand query = new SelectCommand(@"SELECT PRVGRP_SEQNBR, 
																  PRVGRP_DESC, 
																  PRVGRP_STATUS
                                                                 FROM PROVIDERGROUPS
                                                                WHERE PRV_ID = >>PRV_ID 
                                                                  AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR
                                                                  AND PRVGRPTP_ID IS NULL
                                                                ORDER BY PRVGRP_SEQNBR");
                DataRow dado;
                string description = string.Empty;
                query.Fields.Add("PRV_ID", pProviderId);
                query.Fields.Add("PRVGRP_SEQNBR", pGroupSequence);
                // A new database object is created for each slip that has a group, so each such
                // slip runs one more query.
                dado = query.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());
                // When no row matches, the description stays empty and %P6% becomes an empty
                // string.
                if (dado != null)
                    description = dado["PRVGRP_DESC"].ToString();

                // The "c" format has no effect on a string argument, so the description is
                // returned as read.
                return string.Format(pCult, "{0:c}", description.ToString());
            }
            else if (pGroupSequence > -2)
            {
                if (pGroupSequence == -1)
                    return "SEM GRUPOS";
                else return "TODOS OS GRUPOS";
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds problems to pResult instead of throwing. Save then checks IsValid before it touches
        /// the database, so a failed check writes nothing.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                // The required checks below run only when every value first converts to its column
                // type.
                GenericDataObject.ValidateConversion(pValues, pResult);
                if (pResult.IsValid)
                {
                    // A present SPFM_ID means an update. In that case only status, registration
                    // date and registration user are required.
                    if (!pValues.ContainsKey(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pValues, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pValues, pResult);
                    }
                    // These three are required for both insert and update. Every master built in
                    // this class supplies them: status 'P' or 'S', the current time and gUserName.
                    GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, pValues, pResult);
                }
            }
            catch (Exception exceptionObj)
            {
                pResult.OperationException = new SerializableException(exceptionObj);
            }
        }

        /// <summary>
        /// Generates the instruction.
        /// </summary>
        /// <param name="lPending">The l pending.</param>
        /// <param name="pInstructionBase">The p instruction base.</param>
        /// <returns></returns>
        private string GenerateInstruction(DataRow lPending, string pInstructionBase)
        {
            // Used only for ResolveGroup; the currency placeholders are formatted by GetFinance
            // with CultureInfo.CurrentCulture.
            CultureInfo lCult = System.Globalization.CultureInfo.CurrentCulture;
            // P3 and P4 are the same amount: SP_VALUE minus the administrative fee and the service
            // fee. P8 adds SP_VALORBOLETO to that amount. Example with VALUE 10000, TAXA 500, FEE
            // 200 and VALORBOLETO 300: P3 = P4 = 9300 and P8 = 9600, each divided by the finance
            // factor when formatted.
            decimal lP3 = GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            decimal lP4 = GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            // SRTX_VALUE is the recharge tax joined through SCHEDULEDPAYMENTSXRECHTAXESDT, and 0
            // when the slip has none, because of the query's NVL.
            decimal lP5 = GetDecimal(lPending, "SRTX_VALUE");
            decimal lP8 = GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            // PRVGRP_SEQNBR is -2 for order-based rows, so for them %P6% becomes an empty string.
            string lGroup = ResolveGroup(GetDecimal(lPending, "PRVGRP_SEQNBR"), GetDecimal(lPending, "PRV_ID"), lCult);
            // Each Replace changes every occurrence of its placeholder. A placeholder missing from
            // the template is skipped, and any text the template has besides %P1%..%P8% stays as
            // it is.
            string lMessage = pInstructionBase;
            // P1, P2 and P7 read raw stored values from the row. GetFinance scales them by the
            // finance factor and formats them as currency.
            lMessage = lMessage.Replace("%P1%", GetFinance(lPending, "SP_TAXAADMINISTRATIVA"));
            lMessage = lMessage.Replace("%P2%", GetFinance(lPending, "SP_VALORBOLETO"));
            lMessage = lMessage.Replace("%P3%", GetFinance(lP3));
            lMessage = lMessage.Replace("%P4%", GetFinance(lP4));
            lMessage = lMessage.Replace("%P5%", GetFinance(lP5));
            lMessage = lMessage.Replace("%P6%", lGroup);
            lMessage = lMessage.Replace("%P7%", GetFinance(lPending, "SP_SERVICEFEE"));
            lMessage = lMessage.Replace("%P8%", GetFinance(lP8));
            return lMessage;
        }

        /// <summary>
        /// Validates, then sends the master and its detail list to ScheduledPaymentsFileMtDo.Save.
        /// Callers read ReturnObject as the master id and pass that id back as SPFM_ID on later
        /// saves of the same file.
        /// </summary>
        private static OperationResult Save(
            DataFieldCollection pSPFM,
            List<DataFieldCollection> pSPFDList)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                // Validate and ValidateList write into the same operationResult, so a failure in
                // either one blocks the save.
                Validate(pSPFM, operationResult);
                // Detail rows are validated only when inserting a new master.
                if (!pSPFM.ContainsKey(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    ValidateList(pSPFDList, operationResult);

                if (operationResult.IsValid)
                {
                    // The OperationResult from the data object replaces the local one, so its
                    // messages and exception reach the caller. A new database object is created
                    // for each call.
                    operationResult = DataObjectsDo.ScheduledPaymentsFileMtDo.Save(
                        pSPFM,
                        pSPFDList,
                        Mercury.Library.DataBase.Instance.CreateDatabase());

                    if (operationResult.IsValid)
                    {
                        // The success message tells the two cases apart by the same SPFM_ID test.
                        if (!pSPFM.ContainsKey(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                            operationResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            operationResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    }
                }
            }
            catch (Exception exceptionObj)
            {
                operationResult.OperationException = new SerializableException(exceptionObj);
            }

            return operationResult;
        }

        private int GetInt(DataRow pData, String pProperty)
        {
            // The column text is parsed with int.Parse. A DBNull column gives "" and throws
            // FormatException, so callers use this only on columns expected to be filled.
            return int.Parse(pData[pProperty].ToString());
        }
        /// <summary>
        /// Returns pLength zeros, e.g. 4 gives "0000".
        /// </summary>
        private string GetZeros(int pLength)
        {
            // Example: the width of "99999999" is 8, which gives "00000000". A length of 0 or 1
            // gives "0".
            return "0".PadLeft(pLength, '0');
        }
        private double GetDouble(DataRow pData, String pProperty)
        {
            // Used for SP_ID and the CobreBemX amounts. Formatting and parsing both use the
            // current culture, so the text round-trips. DBNull throws.
            return double.Parse(pData[pProperty].ToString());
        }
        private decimal GetDecimal(DataRow pData, String pProperty)
        {
            // DBNull gives "" and throws FormatException. This is why callers test IsNullOrEmpty
            // before calling it on attendance columns that can be NULL.
            return decimal.Parse(pData[pProperty].ToString());
        }

        public static uint GetNextSeqSPFM(DataFieldCollection pFilterValues)
        {
            // Returns the next file sequence for the bank and cedente in pFilterValues. Both file
            // paths convert it to Int32, hand it to the file generator and store it as SPFM_SEQ.
            return DataObjectsDo.ScheduledPaymentsFileMTSeqDo.GetNextSeqSPFM(
                Mercury.Library.DataBase.Instance.CreateDatabase(),
                pFilterValues);
        }

        /// <summary>
        /// Reads the raw stored amount, scales it through FromFinance and formats it as currency in
        /// the current culture.
        /// </summary>
        private string GetFinance(DataRow pData, String pProperty)
        {
            decimal dtValue = GetDecimal(pData, pProperty);
            return string.Format(CultureInfo.CurrentCulture, "{0:c}", FromFinance(dtValue));
        }
        /// <summary>
        /// Same scaling and formatting for an amount already computed, such as P3, P4, P5 and P8 in
        /// GenerateInstruction.
        /// </summary>
        private string GetFinance(decimal pValue)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0:c}", FromFinance(pValue));
        }
        /// <summary>
        /// In a custom format '/' is the culture's date separator, so the current culture decides
        /// that character.
        /// </summary>
        private string GetStringDate(DataRow pData, String pProperty)
        {
            DateTime dtValue = GetDate(pData, pProperty);
            return string.Format(CultureInfo.CurrentCulture, "{0:dd/MM/yyyy}", dtValue);
        }
        private DateTime GetDate(DataRow pData, String pProperty)
        {
            // DateTime.Parse on the column text with the current culture; DBNull gives "" and
            // throws, so callers test for empty first.
            return DateTime.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Each detail goes through conversion first, then the required fields. A detail without
        /// SPFD_ID must carry SP_ID and SPFD_COMMAND, and every detail needs status, registration
        /// date and registration user.
        /// </summary>
        private static void ValidateList(List<DataFieldCollection> pList, OperationResult pResult)
        {
            try
            {
                foreach (DataFieldCollection aObject in pList)
                {
                    GenericDataObject.ValidateConversion(aObject, pResult);
                    // pResult is shared by all details and the master. Once any conversion fails,
                    // IsValid stays false and the later details skip their required checks.
                    if (pResult.IsValid)
                    {
                        if (!aObject.ContainsKey(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_ID))
                        {
                            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, aObject, pResult);
                            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, aObject, pResult);
                        }

                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, aObject, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, aObject, pResult);
                        GenericDataObject.ValidateRequired(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, aObject, pResult);
                    }
                }
            }
            catch (Exception exceptionObj)
            {
                pResult.OperationException = new SerializableException(exceptionObj);
            }
        }
        #region Arquivos
        /// <summary>
        /// One entry per slip, in the order the slips were added to the file. The CNAB patching
        /// below consumes these entries by position, so the order must match the detail lines.
        /// </summary>
        private class DetailP
        {
            private string _Action;
            private string _NossoNumero;
            /// <summary>
            /// Holds "1" or "2": "2" only when CHANGEDELIVERYFIELDS is not "0" and the slip is
            /// inactive. The CNAB patch writes it into codmovimentoremessa fields.
            /// </summary>
            public string Action { get { return _Action; } set { _Action = value; } }
            /// <summary>
            /// Copied from the document's NossoNumero (SP_NN). Both the base-9 digit in the CNAB
            /// patch and the base-7 digit in ChangeBankCod are computed from it.
            /// </summary>
            public string NossoNumero { get { return _NossoNumero; } set { _NossoNumero = value; } }
        }

        /// <summary>
        /// Rewrites the file so its last line has no trailing line break, since WriteAllLines ends
        /// every line with one. An empty file throws here.
        /// </summary>
        private void ReleaseLastLine(string pFilePath, string pFilename)
        {
            string tsFilePathName = Path.Combine(pFilePath, pFilename);

            FileInfo fi = new FileInfo(tsFilePathName);
            if (fi.Exists)
            {
                // ReadAllLines drops the final line break, so the last element is the last text
                // line and not an empty string.
                List<String> lines = new List<String>(File.ReadAllLines(tsFilePathName));
                String lastlines = lines[lines.Count() - 1].ToString();

                lines.RemoveAt(lines.Count() - 1);
                // WriteAllLines writes every remaining line followed by a line break, so the file
                // now ends just before the saved last line.
                File.WriteAllLines(tsFilePathName, lines.ToArray());

                // Append mode adds the saved last line without a newline. Both writers default to
                // UTF-8 without a byte order mark, so the encoding stays the same.
                using (StreamWriter file = new StreamWriter(tsFilePathName, true))
                {
                    file.Write(lastlines);
                }
            }
        }

        /// <summary>
        /// Patches an INTERCHANGE-layout file in place: the header's bank code and name, then on
        /// each detail line the nosso numero, its check digit, the carteira and the currency, and
        /// finally it blanks the trailer. pNossoNumero is a '|'-joined list in slip order, built by
        /// GenerateFile from its DetailP entries.
        /// </summary>
        private void ChangeBankCod(string pFilePath, string pFilename, string pBankCod, string pBankName, string pCedCarteira, string pCurrency, string pNossoNumero)
        {
            string tsFilePathName = Path.Combine(pFilePath, pFilename);

            FileInfo fi = new FileInfo(tsFilePathName);
            if (fi.Exists)
            {

                List<String> lLines = new List<String>(File.ReadAllLines(tsFilePathName));

                string lHeaderLine = lLines[0].ToString();

                // Zero-based positions in the fixed-width layout: bank code at 76–78 and bank name
                // at 79–93, padded to 15. The header must be at least 94 characters long.
                string lHeaderLineModified = lHeaderLine.Remove(76, 3).Insert(76, pBankCod);
                lHeaderLineModified = lHeaderLineModified.Remove(79, 15).Insert(79, pBankName.PadRight(15, ' '));

                lLines[0] = lHeaderLineModified;

                string lDataLine = string.Empty;
                // A second array holds the rewritten lines. Every index is set in the loop below,
                // so no entry is left null.
                string[] lLines2 = new string[lLines.Count()];

                string lNN = string.Empty;
                int lDigit = 0;
                string lStrDigit = string.Empty;


                // The check digit is computed over the carteira followed by the nosso numero
                // padded to 11 digits, using base 7. A result above 9 is written as "P". Each
                // detail line gets the next '|'-separated nosso numero and its own digit.
                string[] lNossoNumeros = pNossoNumero.Split('|');
                int lDetailIndex = 0;

                for (int i = 0; i < lLines.Count(); i++)
                {
                    lDataLine = lLines[i].ToString();
                    // The record type is the first character. An empty line makes Substring throw,
                    // and GenerateFile's outer catch then logs the error.
                    if (lDataLine.Substring(0, 1) == "1")
                    {
                        // lDetailIndex moves only on detail lines, so the nth line starting with
                        // "1" takes the nth nosso numero. More detail lines than numbers throws
                        // IndexOutOfRangeException.
                        string lLineNN = lNossoNumeros[lDetailIndex++];
                        // Example: carteira "09" and number "123" give "0900000000123" as the
                        // input for the check digit.
                        lNN = pCedCarteira + lLineNN.PadLeft(11, '0');
                        lDigit = Module11.Module11Base7(lNN);
                        lStrDigit = (lDigit <= 9) ? lDigit.ToString() : "P";
                        // Lines starting with "1" get the nosso numero in 12 digits at 70, the
                        // digit at 82, the carteira at 107 and the currency at 393.
                        lDataLine = lDataLine.ToString().Remove(70, 12).Insert(70, lLineNN.PadLeft(12, '0'));
                        // Each patch removes and inserts the same number of characters, so the
                        // line keeps its length. A line shorter than 394 characters throws.
                        lDataLine = lDataLine.ToString().Remove(82, 1).Insert(82, lStrDigit);
                        lDataLine = lDataLine.ToString().Remove(107, 1).Insert(107, pCedCarteira);
                        lDataLine = lDataLine.ToString().Remove(393, 1).Insert(393, pCurrency);
                    }
                    else if (lDataLine.Substring(0, 1) == "9")
                    {
                        string lTrailerLine = " ";
                        // Lines starting with "9" keep their record type and have positions 1–393
                        // blanked.
                        lDataLine = lDataLine.ToString().Remove(1, 393).Insert(1, lTrailerLine.PadLeft(393, ' '));
                    }


                    lLines2[i] = lDataLine;
                }

                File.WriteAllLines(tsFilePathName, lLines2.ToArray());
                // ReleaseLastLine must run after this rewrite, because WriteAllLines ends the last
                // line with a break.
                ReleaseLastLine(pFilePath, pFilename);
            }
        }

        /// <summary>
        /// Returns when the file does not exist, and does nothing further when it does.
        /// </summary>
        private void PushOutputFile(int pCedId, string pFilePath, string pFilename)
        {
            // The path is built from the same folder and name the callers used to write the file.
            string tsFilePathName = Path.Combine(pFilePath, pFilename);

            FileInfo fi = new FileInfo(tsFilePathName);
            if (!fi.Exists) { return; }
        }
        /// <summary>
        /// Inicia serviço de geração de arquivo de remessa (arquivo anexo para banco)
        /// </summary>
        public void StartService()
        {
            // The run row must exist before GenerateFile logs. StopLog runs only on normal
            // completion, ErrorLog on an exception.
            try
            {
                StartLog();

                // A false return skips StopLog. Depending on where GenerateFile stopped, the run
                // row then holds 'E', a status set from outside, or still 'O'.
                if (GenerateFile())
                    StopLog();
            }
            catch (Exception ex)
            {
                ErrorLog();
                // The run is marked 'E' first, so the row records the failure before the exception
                // reaches the host.
                throw ex;
            }
        }
        /// <summary>
        /// Gera o arquivo de geração de boleto.
        /// </summary>
        /// <returns></returns>
        public bool GenerateFile()
        {
            // Flow: check the run status, load the cedente, load the pending slips, then either
            // hand off to GenerateFileV2 or build the file with CobreBemX. After that the file is
            // patched, and the file master and details are saved.
            RunningServicesExec rSRE = new RunningServicesExec();
            // rSRE collects messages in memory. They reach the database only through rSRE.Insert
            // at the end of a successful CobreBemX run, so the Boleto.Net path and early returns
            // store none of them.
            rSRE.LogId = LOG_ID;
            string lLogMessage;
            // Every message in this method is added with sequence 1.
            int lSequence = 1;
            try
            {
                CultureInfo lCult = CultureInfo.CreateSpecificCulture("pt-BR");

                string CobreBemPath = System.Configuration.ConfigurationManager.AppSettings["CobreBemXConfigPath"];
                string OutputFilePath = System.Configuration.ConfigurationManager.AppSettings["OutputFilePath"];
                string OutputFormat = System.Configuration.ConfigurationManager.AppSettings["OutputFormat"];
                string DefaultExtraValue = System.Configuration.ConfigurationManager.AppSettings["DefaultExtraValue"];
                // Pattern for the CobreBemX path only. GenerateFileV2 builds its name from the
                // FileName_Pattern setting instead.
                string BankStatementFilenamePattern = System.Configuration.ConfigurationManager.AppSettings["BankStatementFilenamePattern"];
                // A missing setting converts to 0, and the cedente lookup then finds no row.
                Int16 BankId = Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["BankId"]);
                // Convert.ToInt16 throws on text that is not a number or lies outside
                // -32768..32767; the outer catch logs that as a generation error and marks the run
                // 'E'.
                Int16 CedenteId = Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["CedenteId"]);

                // This first call only feeds the event log text, and the second call below
                // decides. Both calls run the full stop handling when the status is not 4.
                bool verifyStatusRunningServices = VerifyStatusRunningServices();
                string sourceEventLog = "DeliveryFileBank";
                string messageEventLog = "2 - Executou GenerateFile(), if verifyStatusRunningServices = {verifyStatusRunningServices}; executa o restante, senao return false.";
                // EventLog.WriteEntry throws when the "DeliveryFileBank" source cannot be found or
                // registered, which sends the run to the outer catch.
                EventLog.WriteEntry(sourceEventLog, messageEventLog);

                // A stop status returns false before any data is read, so no file or master row is
                // created.
                if (!VerifyStatusRunningServices())
                    return false;

                messageEventLog = "2 - Passou pela validação do VerifyStatusRunningServices()";
                EventLog.WriteEntry(sourceEventLog, messageEventLog);

                #region LOG
                lLogMessage = "Iniciando Processamento de geração de arquivo de Remessa";
                rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                // LogProcess overwrites RSR_PROCESS1 each time, so the run row shows only the
                // latest step while rSRE keeps the full list.
                LogProcess("1", lLogMessage);

                messageEventLog = "2 - Iniciando Processamento de geração de arquivo de Remessa";
                EventLog.WriteEntry(sourceEventLog, messageEventLog);
                #endregion

                DataRowCollection lRows = null;
                DataRow lCedenteData = null;
                DataFieldCollection lFilterCedente = new DataFieldCollection();

                lLogMessage = "Busca configuração do banco";
                rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                LogProcess("1", lLogMessage);

                messageEventLog = "2 - Busca configuração do banco";
                EventLog.WriteEntry(sourceEventLog, messageEventLog);

                DataFieldCollection lReturnPendencies = new DataFieldCollection();
				 // Keys use CedenteTd names because ReturnCedente reads its filter by those names.
				 lReturnPendencies.Add(TableDefinitions.CedenteTd._BK_ID, BankId);
                lReturnPendencies.Add(TableDefinitions.CedenteTd._CED_ID, CedenteId);

                OperationResult lReturnCedente = ReturnCedente(lReturnPendencies);
                if (!lReturnCedente.IsValid)
                {
                    lLogMessage = string.Format("Erro na seleção de dados do cedente escolhido({0})", CedenteId);
                    rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                        lLogMessage, gUserName);
                    LogProcess("1", lLogMessage);
                    // ErrorLog marks the run 'E'. Returning false then makes StartService skip
                    // StopLog, so RSR_END stays unset.
                    ErrorLog();
                    return false;

                }

                DataTable lCedente = (DataTable)lReturnCedente.ReturnObject;
                if ((lCedente == null) ||
                    (lCedente.Rows == null) ||
                    (lCedente.Rows.Count <= 0))
                {
                    lLogMessage = string.Format("Cedente escolhido ({0}) não encontrado na base de dados", CedenteId);
                    rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                    LogProcess("1", lLogMessage);
                    ErrorLog();
                    return false;
                }

                // Only the first row is used. Its COUNT_DAY_FILES feeds the file name, and its
                // cedente columns configure the billing library.
                lCedenteData = lCedente.Rows[0];

                DataFieldCollection lPendencies = new DataFieldCollection();
                // ScheduledPaymentTd keys are used here because GetFilePendencies reads its filter
                // by those names.
                lPendencies.Add(TableDefinitions.ScheduledPaymentTd._BK_ID, BankId);
                lPendencies.Add(TableDefinitions.ScheduledPaymentTd._CED_ID, CedenteId);

                OperationResult lOPPendencies = GetFilePendencies(lPendencies);
                if (!lOPPendencies.IsValid)
                {
                    lLogMessage = string.Format("Erro na seleção de boletos pendentes de comunicação para o Cedente escolhido ({0}).", CedenteId);
                    rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                    LogProcess("1", lLogMessage);
                    ErrorLog();
                    return false;
                }

                DataTable lTable = (DataTable)lOPPendencies.ReturnObject;
                if ((lTable == null) ||
                    (lTable.Rows == null) ||
                    (lTable.Rows.Count <= 0))
                {
                    lLogMessage = string.Format("Não existem boletos pendentes de comunicação para o Cedente escolhido ({0}).", CedenteId);
                    rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                    LogProcess("1", lLogMessage);
                    // Having no pending slips counts as success, and the run row keeps no error
                    // status.
                    return true;
                }

                // Cedentes with component "1" or "2" use the Boleto.Net path. They need the
                // setting TransmissionCode_Pattern_<CED_ID>. Without it the method returns true,
                // writes no file, and the slips stay pending.
                if (lCedente.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "1" || lCedente.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "2")
                {
                    // Example: for CED_ID 5 the setting key is TransmissionCode_Pattern_5.
                    // GenerateTransmissionCode reads the same key and replaces its tokens.
                    if (string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["TransmissionCode_Pattern_" + lCedente.Rows[0]["CED_ID"].ToString()]))
                    {
                        lLogMessage = string.Format("Não foi configurado o código de transmissão para o Cedente escolhido ({0})", CedenteId);
                        rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                        // This branch writes to RSR_PROCESS2, so RSR_PROCESS1 keeps the last step
                        // message from above.
                        LogProcess("2", lLogMessage);
                        return true;
                    }

                    Transaction lTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                    bool ret = false;
                    bool exists = false;
                    DataTable ltRows = null;
                    DataTable ltRows2 = null;
                    try
                    {
                        // When the bank;cedente pair is listed in CREATEFILEINATIVESP, slips are
                        // split into two files. Inactive slips, and slips already sent with
                        // command 1, go to the second file. The second file is written only if the
                        // first succeeded or had no rows.
                        if (CreateFileInativeSP(lCedente.Rows[0]))
                        {
                            ret = true;
                            exists = true;
                            // Clone copies the columns only, so ImportRow can place each pending
                            // row in one of the two tables with all its values.
                            ltRows = lTable.Clone();
                            ltRows2 = lTable.Clone();
                            foreach (DataRow item in lTable.Rows)
                            {
                                // ExistsCreatingFile runs one query per active slip, each on its
                                // own database object. Inactive slips skip that query because of
                                // the short-circuit OR.
                                if (item["SP_STATUS"].ToString().Equals("I") || ExistsCreatingFile(GetDouble(item, "SP_ID")))
                                    ltRows2.ImportRow(item);
                                else
                                    ltRows.ImportRow(item);
                            }

                            if (ltRows.Rows.Count > 0)
                                ret = GenerateFileV2(ltRows.Rows, lCedente.Rows[0], true, lTransaction, rSRE, lSequence);
                            if (ret)
                            {
                                if (ltRows2.Rows.Count > 0)
                                    GenerateFileV2(ltRows2.Rows, lCedente.Rows[0], true, lTransaction, rSRE, lSequence);
                            }
                        }
                        else
                            ret = GenerateFileV2(lTable.Rows, lCedente.Rows[0], false, lTransaction, rSRE, lSequence);
                    }
                    catch (Exception ex)
                    {
                        ret = false;
                        var lMessage = ex.Message;
                        var lInnerException = ex.InnerException;
                        // Only the innermost exception message is logged.
                        while (lInnerException != null)
                        {
                            lMessage = lInnerException.Message;
                            lInnerException = lInnerException.InnerException;
                        }
                        // The innermost message is used as the format string itself.
                        lLogMessage = string.Format(lMessage);
                        rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), 
                            lLogMessage, gUserName);
                        LogProcess("1", lLogMessage);
                    }
                    // No ErrorLog runs on this path. A false result leaves the run row 'O', with
                    // the reason in RSR_PROCESS1 or RSR_PROCESS2.
                    return ret;
                }
                // Both paths are used as plain prefixes, so a trailing separator (the platform's) is added. An
                // empty setting throws on Substring.
                if (CobreBemPath.Substring(CobreBemPath.Length - 1) != Path.DirectorySeparatorChar.ToString())
                {
                    CobreBemPath += Path.DirectorySeparatorChar.ToString();
                }
                if (OutputFilePath.Substring(OutputFilePath.Length - 1) != Path.DirectorySeparatorChar.ToString())
                {
                    OutputFilePath += Path.DirectorySeparatorChar.ToString();
                }

                lRows = lTable.Rows;

                // i counts the slips added. The TrailerLote field qtdtituloscobrancasimples writes
                // it as six digits, e.g. 42 slips give "000042".
                int i = 0;
                // One DetailP per slip, in row order. The CNAB patches and ChangeBankCod read this
                // list by position.
                List<DetailP> lDetails = new List<DetailP>();
                DetailP lDetailP = null;

                // Counts the slips processed and is later reused as the DetailP index inside the
                // CNAB patch loop.
                int lPendenciesProcessed = 0;

                OperationResult lResult = new OperationResult();
                DateTime lDateGeneration = DateTime.Now;
                // Stays 0 until the first batch of 150 returns the master id. While it is 0, the
                // next save inserts a new master.
                int lIdFile = 0;

                string lTSCobreBemPath = CobreBemPath;
                string lTSOutputFilePath = OutputFilePath;
                // CED_INSTRUCT2 is the instruction template with %Pn% placeholders, filled for
                // each slip by GenerateInstruction.
                string lTsInstruct2 = lCedenteData["CED_INSTRUCT2"].ToString();
                DataFieldCollection lFilterValues = new DataFieldCollection();
                // Details not yet saved. The list is cleared after each batch save, and what is
                // left is saved after the file is written.
                List<DataFieldCollection> lDetailFiles = new List<DataFieldCollection>();

                string lTSFileLayout = OutputFormat;
                // The system parameter, when set, overrides the OutputFormat setting.
                string lCPArquivoFormato = SystemParameters.BILLORDERFILEFORMAT;
                if (!String.IsNullOrEmpty(SystemParameters.BILLORDERFILEFORMAT))
                    lTSFileLayout = SystemParameters.BILLORDERFILEFORMAT;


                string lTSDefaultExtraValue = DefaultExtraValue;
                // Same rule for the extra-value switch: the parameter wins over the config value.
                if (!String.IsNullOrEmpty(SystemParameters.VALUETOOTHEREXTRAS))
                    lTSDefaultExtraValue = SystemParameters.VALUETOOTHEREXTRAS;

                string lFolderPathName = lTSOutputFilePath;
                //Verifica se o diretorio existe, cria-o se necessário.
                if (!System.IO.Directory.Exists(lFolderPathName))
                    System.IO.Directory.CreateDirectory(lFolderPathName);

                // The name is built once, before any slip is added. The CobreBemX output, the
                // patches and the master row all use this same name.
                string lTSFilename = GenerateBankStatementFilename(BankStatementFilenamePattern, lCedenteData);
                // Running sum in stored units (not scaled by the finance factor), saved as
                // SPFM_TOTALAMOUNT.
                double lTotalValue = 0;

                #region Configura parâmetros do boleto (carregados das configurações salvas no banco de dados)
                // CobreBemX account object. Every setting below comes from the cedente row, and
                // the documents added later hang off it.
                CobreBemX.ContaCorrente lContaCorrente = new CobreBemX.ContaCorrente();

                string lArq = lCedenteData["CED_ARQUIVOLICENCA"].ToString();
                // The license file name is joined to CobreBemXConfigPath, which ends with a
                // separator after the check above.
                lContaCorrente.ArquivoLicenca = lTSCobreBemPath + lArq;

                if (lContaCorrente.ArquivoLicenca == null)
                {
                    lLogMessage = string.Format("Erro - Arquivo de licença ligado ao cedente escolhido ({0}) não encontrado.", CedenteId);
                    rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                    LogProcess("1", lLogMessage);

                    return false;
                }

                // Filter for GetNextSeqSPFM, by the cedente row's own bank and cedente ids.
                DataFieldCollection lFieldSPFMSeq = new DataFieldCollection();
                lFieldSPFMSeq.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, lCedenteData["BK_ID"]);
                lFieldSPFMSeq.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, lCedenteData["CED_ID"]);
                lContaCorrente.CodigoAgencia = lCedenteData["CED_AGENCY"].ToString();
                lContaCorrente.NumeroContaCorrente = lCedenteData["CED_CC"].ToString();
                lContaCorrente.CodigoCedente = lCedenteData["CED_CODCEDENTE"].ToString();
                // CED_FATORVCTO above 0 turns off the due-date factor. An empty column makes
                // GetInt throw.
                lContaCorrente.NaoUsarFatorVencimento = GetInt(lCedenteData, "CED_FATORVCTO") > 0;
                lContaCorrente.OutroDadoConfiguracao1 = lCedenteData["CED_OBS01"].ToString();
                lContaCorrente.OutroDadoConfiguracao2 = lCedenteData["CED_OBS02"].ToString();

                // The start of the range is all zeros with the same width as the end, e.g.
                // "99999999" gives "00000000".
                lContaCorrente.InicioNossoNumero = GetZeros((lCedenteData["CED_FIMNOSSONUMERO"].ToString()).Length);
                lContaCorrente.FimNossoNumero = (lCedenteData["CED_FIMNOSSONUMERO"].ToString());

                // The remittance settings live on the account's ArquivoRemessa object. The file is
                // written later by GravaArquivoRemessa.
                CobreBemX.IArquivoRemessa aRemessa = lContaCorrente.ArquivoRemessa;

                // The file goes straight into OutputFilePath, while GenerateFileV2 adds a CED_ID
                // subfolder.
                aRemessa.Diretorio = lTSOutputFilePath;
                aRemessa.Layout = lTSFileLayout;
                aRemessa.Arquivo = lTSFilename;
                // Convert.ToInt32 on a uint throws OverflowException above Int32.MaxValue. The
                // same number is stored below as SPFM_SEQ.
                aRemessa.Sequencia = Convert.ToInt32(GetNextSeqSPFM(lFieldSPFMSeq));

                // Master fields start here. SPFM_ID, FL_UPDONLYSTATUS, the total and the dates are
                // added when a batch is saved.
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, lCedenteData["BK_ID"]);
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, lCedenteData["CED_ID"]);
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, lTSFilename);
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, lTSFileLayout);
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, lTSOutputFilePath);
                // Record count and totals cover every pending row, even when the details are saved
                // in several batches.
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, lRows.Count);
                // New masters start as 'P'. Only the SFTP step in GenerateFileV2 changes a master
                // to 'S'.
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, gUserName);
                lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, aRemessa.Sequencia);
                #endregion
                #region Itera sobre os boletos a serem gerados
                IDocumentosCobranca lDocumentosCobranca = lContaCorrente.DocumentosCobranca;
                IDocumentoCobranca nIDocumentoCobranca = null;
                double nValorCobranca;

                foreach (DataRow lPending in lRows)
                {
                    #region Monta Billet
                    // Reading the collection's Add property gives the new document to fill for
                    // this slip.
                    nIDocumentoCobranca = lDocumentosCobranca.Add;
                    nIDocumentoCobranca.NomeSacado = lPending["PRV_SHORTDESC"].ToString();
                    // PRV_DOCUMENT is the CNPJ when present and otherwise the CPF, through the
                    // query's COALESCE; the query drops rows that have neither.
                    nIDocumentoCobranca.CPFSacado = lPending["PRV_DOCUMENT"].ToString();
                    nIDocumentoCobranca.EnderecoSacado = lPending["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                    nIDocumentoCobranca.BairroSacado = lPending["PRVADD_DISTRICT"].ToString();
                    nIDocumentoCobranca.CidadeSacado = lPending["PRVADD_CITY"].ToString();
                    nIDocumentoCobranca.EstadoSacado = lPending["ST_CODE"].ToString();
                    nIDocumentoCobranca.CepSacado = lPending["PRVADD_ZIP"].ToString();
                    // Dates are passed as text. In this custom format '/' is the current culture's
                    // date separator.
                    nIDocumentoCobranca.DataDocumento = Convert.ToDateTime(lPending["SP_DTPROCESS"]).ToString("dd/MM/yyyy");
                    nIDocumentoCobranca.DataVencimento = Convert.ToDateTime(lPending["SP_DTVCTO"]).ToString("dd/MM/yyyy");
                    // ROM_RECEIPTNBR comes from the query's CASE: a recharge receipt, an order id
                    // or a card order id, depending on which join matched.
                    nIDocumentoCobranca.NumeroDocumento = lPending["ROM_RECEIPTNBR"].ToString();
                    nValorCobranca = 0;

                    // "1" charges only SP_VALUE. Any other value adds the slip fee SP_VALORBOLETO.
                    // Amounts stay in stored units here.
                    if (lTSDefaultExtraValue.Equals("1"))
                        nValorCobranca = GetDouble(lPending, "SP_VALUE");
                    else
                        nValorCobranca = GetDouble(lPending, "SP_VALUE") + GetDouble(lPending, "SP_VALORBOLETO");

                    // The running total uses the same value given to the document, so the master
                    // total equals the sum of the documents.
                    lTotalValue += nValorCobranca;

                    nIDocumentoCobranca.ValorDocumento = nValorCobranca;
                    // SP_NN is also copied into DetailP below and reused by the check digit
                    // routines in the patches.
                    nIDocumentoCobranca.NossoNumero = lPending["SP_NN"].ToString();

                    IPadroesBoleto nPadroesBoleto = nIDocumentoCobranca.PadroesBoleto;
                    // The template is filled for each slip, because the amounts and group differ
                    // per row.
                    nPadroesBoleto.InstrucoesCaixa = GenerateInstruction(lPending, lTsInstruct2);

                    // Penalty and interest are sent only when the cedente has no particular
                    // contract. Type 0 means a fixed amount, anything else a percentage. Interest
                    // is a monthly figure divided by 30 to get a daily one, e.g. 300 becomes 10
                    // per day.
                    if (lCedenteData["CED_HASPARTICULARCONTRACT"].Equals(DBNull.Value) || lCedenteData["CED_HASPARTICULARCONTRACT"].DBToDecimal() == decimal.Parse("0"))
                    {
                        // The query's NVL turns a missing type into 0, so the fixed-amount branch
                        // is the default.
                        if (lPending["SP_PENALTYTYPE"].ToString().Equals("0"))
                            nIDocumentoCobranca.ValorMultaAtraso = GetDouble(lPending, "SP_PENALTYAMNT");
                        else
                            nIDocumentoCobranca.PercentualMultaAtraso = GetDouble(lPending, "SP_PENALTYAMNT");

                        if (lPending["SP_INTERESTTYPE"].ToString().Equals("0"))
                            nIDocumentoCobranca.ValorJurosDiaAtraso = GetDouble(lPending, "SP_INTERESTAMNT") / 30;
                        else
                            nIDocumentoCobranca.PercentualJurosDiaAtraso = GetDouble(lPending, "SP_INTERESTAMNT") / 30;
                    }

                    // nOcorrencia is what CobreBemX and SPFD_COMMAND receive. lAcao reaches the
                    // file only through the CNAB patch's codmovimentoremessa field.
                    int nOcorrencia = 1;
                    int lAcao = 1;
                    // With CHANGEDELIVERYFIELDS "0", inactive slips go out with occurrence 02.
                    // Otherwise the occurrence stays 01 and action 2 is kept in DetailP for the
                    // CNAB patch to write later. SPFD_COMMAND always stores the occurrence, not
                    // the action.
                    string oCD_CH = SystemParameters.CHANGEDELIVERYFIELDS;
                    if (oCD_CH == "0")
                    {
                        if (lPending["SP_STATUS"].ToString().Equals("I"))
                            nOcorrencia = 2;
                        // Example: occurrence 2 is sent as "02" and occurrence 1 as "01".
                        nIDocumentoCobranca.AcaoCobrancaRemessa = nOcorrencia.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        if (lPending["SP_STATUS"].ToString().Equals("I"))
                        {
                            lAcao = 2;
                            nOcorrencia = 1;
                        }
                        nIDocumentoCobranca.AcaoCobrancaRemessa = nOcorrencia.ToString().PadLeft(2, '0');
                    }

                    DataFieldCollection lDetailValues = new DataFieldCollection();
                    // The detail row links this slip to the file master. SP_ID goes through
                    // GetDouble, so its text must parse as a number.
                    lDetailValues.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, GetDouble(lPending, "SP_ID"));
                    lDetailValues.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, "A");
                    lDetailValues.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, DateTime.Now);
                    lDetailValues.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, gUserName);
                    lDetailValues.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, nOcorrencia);
                    lDetailFiles.Add(lDetailValues);
                    #endregion

                    // Every 150 details, the master and that batch are saved. The first save
                    // inserts the master and returns its id. Later saves carry SPFM_ID and
                    // FL_UPDONLYSTATUS 0, so they update that same master with the running total.
                    if (lDetailFiles.Count == 150)
                    {
                        // The creation and registration dates are refreshed on each batch, so the
                        // master ends with the time of its last save.
                        lDateGeneration = DateTime.Now;
                        // lIdFile is above 0 only after the first batch. The key test keeps
                        // SPFM_ID and FL_UPDONLYSTATUS from being added a second time.
                        if ((lIdFile > 0) &&
                            (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID)))
                        {
                            lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, lIdFile);
                            lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                        }

                        // Added on the first save and overwritten afterwards. The value is the
                        // running total so far, not the batch total.
                        if (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                        {
                            lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lTotalValue);
                        }
                        else
                        {
                            lFilterValues[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lTotalValue;
                        }

                        if (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                        {
                            lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lDateGeneration);
                        }
                        else
                        {
                            lFilterValues[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lDateGeneration;
                        }

                        if (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                        {
                            lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lDateGeneration);
                        }
                        else
                        {
                            lFilterValues[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lDateGeneration;
                        }

                        // Saves after the first carry SPFM_ID, so Save skips ValidateList for
                        // those details.
                        lResult = Save(lFilterValues, lDetailFiles);
                        if (!lResult.IsValid)
                        {
                            lLogMessage = string.Format("Erro no processamento: {0}", "Erro ao salvar arquivo");
                            rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                            LogProcess("1", lLogMessage);
                            ErrorLog();
                            return false;
                        }
                        // Convert.ToInt16 throws above 32767. The id is kept in lIdFile for later
                        // saves of this file and in gSPFM_ID.
                        lIdFile = Convert.ToInt16(lResult.ReturnObject);
                        gSPFM_ID = Convert.ToInt16(lResult.ReturnObject);
                        // Clearing the list means each batch sends only its own details, while the
                        // master keeps its fields between saves.
                        lDetailFiles.Clear();
                    }

                    // DetailP is added after the batch check, so the list stays in step with the
                    // documents across saves.
                    lDetailP = new DetailP();
                    lDetailP.Action = lAcao.ToString();
                    lDetailP.NossoNumero = nIDocumentoCobranca.NossoNumero;
                    lDetails.Add(lDetailP);

                    i++;
                }
                // The file is written only after all slips are added. For BK_ID 237 the trailing
                // line break is removed.
                lContaCorrente.GravaArquivoRemessa();
                if (lCedenteData["BK_ID"].ToString() == "237")
                {
                    // The folder and name are the same values given to aRemessa, so this trims the
                    // file just written.
                    ReleaseLastLine(lFolderPathName, lTSFilename);
                }
                // The parameter CNABCUSTOM_<CED_ID> holds the path of a field map. The map is
                // applied only when that file exists. Header fields go to lines 0–2. Detail fields
                // go to every line whose character at index 13 is the segment letter. Footer
                // fields go to the last three lines.
                OperationResult nOpChgFields = Mercury.DataObjects.Select.SystemParameter("VTWEB", "CNABCUSTOM_" + lCedenteData["CED_ID"].ToString(), Mercury.Library.DataBase.Instance.GetConnectionInfo());
                // A failed parameter read or a missing map file skips the whole patch, and the
                // file keeps the CobreBemX content.
                if (nOpChgFields.IsValid)
                    if (System.IO.File.Exists(nOpChgFields.ReturnObject.ToString()))
                    {
                        // Only the map's file name is passed to CNABCustom, not its folder.
                        string configFileName = System.IO.Path.GetFileName(nOpChgFields.ReturnObject.ToString());
                        // blankView and tNossoNumero hold the values of the current slip while a
                        // detail line is patched. Their "0" defaults stay only if no detail line
                        // is reached.
                        string blankView = "0";
                        string tNossoNumero = "0";
                        // CNABCustom supplies FieldData, whose items carry Group, Id, Start,
                        // Length and Value. Each item rewrites Length characters at Start.
                        CNABCustom cCNAB = new CNABCustom(lTSFilename, configFileName);
                        string lFilePathName = System.IO.Path.Combine(lFolderPathName, lTSFilename);
                        FileInfo fi = new FileInfo(lFilePathName);

                        string lLineData = String.Empty;
                        // All edits go to this in-memory list, and the list is written back once
                        // after every map item has run.
                        List<String> lines = new List<String>(File.ReadAllLines(lFilePathName));
                        foreach (CNABCustom.DeliveryFields item in cCNAB.FieldData)
                        {
                            // The counter restarts for each map item, so every item walks the
                            // DetailP list from the first slip. Each line of one segment matches
                            // the slip in the same position.
                            lPendenciesProcessed = 0;
                            if (item.Group == "HeaderArquivo")
                            {
                                string lDataLine = string.Empty;
                                int linenumber = 0;

                                lLineData = lines[linenumber].ToString();

                                if (item.Id == "horageracaoarquivo")
                                    lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, DateTime.Now.ToString("HHmmss"));
                                else
                                    lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, item.Value);

                                lines[linenumber] = lDataLine;

                            }
                            else if (item.Group == "HeaderLote")
                            {
                                string lDataLine = string.Empty;
                                int linenumber = 1;
                                lLineData = lines[linenumber].ToString();

                                if (item.Id == "datagravacaoarqremessa")
                                    lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, DateTime.Now.ToString("ddMMyyyy"));
                                else
                                    lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, item.Value);

                                lines[linenumber] = lDataLine;
                            }
                            else if (item.Group == "InicioLote")
                            {
                                String lDataLine = string.Empty;
                                int linenumber = 2;
                                lLineData = lines[linenumber].ToString();
                                lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, item.Value);
                                lines[linenumber] = lDataLine;
                            }
                            else if (item.Group == "DetailP") //P Regiser
                            {

                                // Every line is scanned, and those whose character at index 13 is
                                // 'P' are patched. A line shorter than 14 characters makes
                                // Substring throw.
                                for (int linenumber = 0; linenumber < lines.Count; linenumber++)
                                {
                                    if (lines[linenumber].Substring(13, 1) == "P")
                                    {
                                        if (lDetails != null)
                                        {
                                            // The nth P line takes the nth slip's nosso numero and
                                            // action. More P lines than slips throws
                                            // ArgumentOutOfRangeException.
                                            tNossoNumero = lDetails[lPendenciesProcessed].NossoNumero;
                                            blankView = lDetails[lPendenciesProcessed].Action;
                                            lPendenciesProcessed++;
                                        }
                                        string lDataLine = string.Empty;
                                        if (item.Id == "nossonumero")
                                        {
                                            int dgVerifier = 0;
                                            // Example: nosso numero "123" with digit d in a field
                                            // of length 8 is written as "0000123d".
                                            dgVerifier = Module11.Module11Base9(tNossoNumero);
                                            // Writes the slip's nosso numero followed by its
                                            // base-9 check digit, left-padded with zeros to the
                                            // field length.
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, (tNossoNumero + dgVerifier.ToString()).PadLeft(item.Length, '0'));
                                        }
                                        else if (item.Id == "numerocontacorrente")
                                        {
                                            // The account number is written without its '-'
                                            // separator, zero-padded.
                                            string verDigito = lContaCorrente.NumeroContaCorrente.Replace("-", "");
                                            // Example: account "12345-6" in a 10-wide field is
                                            // written as "0001234556"? No: it becomes "123456"
                                            // padded to "0000123456".
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, verDigito.PadLeft(item.Length, '0'));
                                        }
                                        else if (item.Id == "codmovimentoremessa")
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, blankView.PadLeft(item.Length, '0'));
                                        else
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, item.Value);
                                        lines[linenumber] = lDataLine;
                                    }
                                }
                            }
                            else if (item.Group == "DetailQ") //Q Regiser
                            {

                                for (int linenumber = 0; linenumber < lines.Count; linenumber++)
                                {
                                    // Q lines consume DetailP in their own order, starting again
                                    // from the first slip for each map item.
                                    if (lines[linenumber].Substring(13, 1) == "Q")
                                    {
                                        if (lDetails != null)
                                        {
                                            tNossoNumero = lDetails[lPendenciesProcessed].NossoNumero;
                                            blankView = lDetails[lPendenciesProcessed].Action;
                                            lPendenciesProcessed++;
                                        }
                                        string lDataLine = string.Empty;
                                        // Segment Q supports only codmovimentoremessa as a
                                        // computed field; other ids get the map's Value.
                                        if (item.Id == "codmovimentoremessa")
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, blankView.PadLeft(item.Length, '0'));
                                        else
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, item.Value);
                                        lines[linenumber] = lDataLine;
                                    }
                                }

                            }
                            else if (item.Group == "DetailR") //R Register
                            {
                                for (int linenumber = 0; linenumber < lines.Count; linenumber++)
                                {
                                    // R lines follow the same position rule as P and Q, so each R
                                    // line matches the slip in the same position.
                                    if (lines[linenumber].Substring(13, 1) == "R")
                                    {
                                        if (lDetails != null)
                                        {
                                            tNossoNumero = lDetails[lPendenciesProcessed].NossoNumero;
                                            blankView = lDetails[lPendenciesProcessed].Action;
                                            lPendenciesProcessed++;
                                        }
                                        string lDataLine = string.Empty;
                                        if (item.Id == "codmovimentoremessa")
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, blankView.PadLeft(item.Length, '0'));
                                        else
                                            lDataLine = lines[linenumber].ToString().Remove(item.Start, item.Length).Insert(item.Start, item.Value);
                                        lines[linenumber] = lDataLine;
                                    }
                                }
                            }
                            else if (item.Group == "FinalLote")
                            {
                                String lDataLine = string.Empty;
                                // FinalLote is the third line from the end; a file with fewer than
                                // three lines makes the index negative and throws.
                                int linenumber = lines.Count - 3;
                                lLineData = lines[linenumber].ToString();
                                lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, item.Value);
                                lines[linenumber] = lDataLine;

                            }
                            else if (item.Group == "TrailerLote")
                            {
                                string lDataLine = string.Empty;
                                int linenumber = lines.Count - 2;
                                lLineData = lines[linenumber].ToString();
                                // qtdtituloscobrancasimples always gets six digits from i,
                                // whatever Length the map item gives.
                                if (item.Id == "qtdtituloscobrancasimples")
                                    lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, i.ToString().PadLeft(6, '0'));
                                else
                                    lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, item.Value);

                                lines[linenumber] = lDataLine;

                            }
                            else if (item.Group == "TrailerArquivo")
                            {
                                string lDataLine = string.Empty;
                                // TrailerArquivo is the last line and takes only the map's Value.
                                int linenumber = lines.Count - 1;
                                lLineData = lines[linenumber].ToString();
                                lDataLine = lLineData.Remove(item.Start, item.Length).Insert(item.Start, item.Value);
                                lines[linenumber] = lDataLine;
                            }

                        }
                        // The patched lines are written back over the same file, each followed by
                        // a line break.
                        File.WriteAllLines(lFilePathName, lines.ToArray());
                    }
                string sCH_BK = SystemParameters.CHANGEBANKCOD;
                // This reads the system parameter itself, not the OutputFormat fallback. A layout
                // set only in the config never turns on the bank code patch.
                string sIF_FL = SystemParameters.BILLORDERFILEFORMAT;
                // CHANGEBANKCOD holds four parts separated by '|': bank code, bank name, carteira
                // and currency. It applies only to the INTERCHANGE layout. With fewer than four
                // parts the method returns false before the remaining details are saved.
                if (!string.IsNullOrEmpty(sCH_BK) && (sIF_FL == "INTERCHANGE"))
                {
                    string sPar1 = string.Empty;
                    string sPar2 = string.Empty;
                    string sPar3 = string.Empty;
                    string sPar4 = string.Empty;

                    string sString = sCH_BK;
                    // Example: "341|BANCO X|9|0" gives the parts "341", "BANCO X", "9" and "0".
                    string[] split = sString.Split(new Char[] { '|' });


                    try
                    {
                        sPar1 = split[0];
                        sPar2 = split[1];
                        sPar3 = split[2];
                        sPar4 = split[3];

                    }
                    catch (IndexOutOfRangeException e)
                    {
                        // Returning from the catch still runs the finally block. Its guard then
                        // finds empty parts and skips the patch.
                        return false;
                    }
                    finally
                    {
                        if (!(string.IsNullOrEmpty(sPar1) || string.IsNullOrEmpty(sPar2) || string.IsNullOrEmpty(sPar3) || string.IsNullOrEmpty(sPar4)))
                        {
                            // The nosso numeros are joined with '|' in slip order, which is the
                            // order ChangeBankCod splits and consumes them.
                            ChangeBankCod(lTSOutputFilePath, lTSFilename, sPar1, sPar2, sPar3, sPar4, string.Join("|", lDetails.Select(d => d.NossoNumero).ToArray()));
                        }
                    }
                }

                PushOutputFile(GetInt(lCedenteData, "CED_ID"), lTSOutputFilePath, lTSFilename);

                // The final save uses the same rules as the batch branch: add SPFM_ID once, then
                // set the total and the dates.
                lDateGeneration = System.DateTime.Now;
                if ((lIdFile > 0) &&
                    (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID)))
                {
                    lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, lIdFile);
                    lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                }

                if (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                {
                    lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lTotalValue);
                }
                else
                {
                    lFilterValues[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lTotalValue;
                }

                if (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                {
                    lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lDateGeneration);
                }
                else
                {
                    lFilterValues[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lDateGeneration;
                }

                if (!lFilterValues.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                {
                    lFilterValues.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lDateGeneration);
                }
                else
                {
                    lFilterValues[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lDateGeneration;
                }

                // Saves details left over after the last full batch of 150. With an exact multiple
                // of 150 nothing remains and no final save is made.
                if (lDetailFiles.Count > 0)
                {
                    // When batches were saved before, this save updates the same master and skips
                    // detail validation, because SPFM_ID is present.
                    lResult = Save(lFilterValues, lDetailFiles);
                    if (!lResult.IsValid)
                    {
                        lLogMessage = string.Format("Erro no processamento: {0}", "Erro ao salvar arquivo");
                        rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                        LogProcess("1", lLogMessage);
                        ErrorLog();
                        // Return after a failed final save. The file and any earlier batches
                        // already exist, and the run row is marked 'E'.
                        return false;
                    }
                }
                #endregion
                // A stop request at this point still returns true, because the file and records
                // already exist.
                if (!VerifyStatusRunningServices())
                    return true;

                // Reached only after the stop check passes; RSR_PROCESS1 then shows this success
                // text.
                lLogMessage = "Processo Finalizado com sucesso";
                rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage, gUserName);
                LogProcess("1", lLogMessage);

                // Writes the collected messages under the run id. Only this success path reaches
                // it.
                rSRE.Insert(LOG_ID);
                return true;
            }
            catch (Exception ex)
            {
                // Outer catch: any unexpected exception leaves its message in RSR_PROCESS1 and
                // status 'E', and false goes back to StartService.
                lLogMessage = string.Format("Erro - na geração do arquivo. {0}", ex.Message);
                rSRE.AddLogMessage(lSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage,
                    gUserName);
                LogProcess("1", lLogMessage);
                ErrorLog();
                return false;
            }
        }
        #endregion

        #region Boletos combinado (2020/11)
        /// <summary>
        /// CREATEFILEINATIVESP lists pairs as "bank;cedente|bank;cedente". Entries without exactly
        /// two parts are ignored.
        /// </summary>
        private bool CreateFileInativeSP(DataRow pPayeeInfo)
        {
            if (string.IsNullOrEmpty(SystemParameters.CREATEFILEINATIVESP))
                return false;


            string CreateFileInativeSP = SystemParameters.CREATEFILEINATIVESP;
            string[] arrPayee;

            // Example: "1;2|3;4" matches bank 3 with cedente 4.
            string[] arrPayees = CreateFileInativeSP.Split(new char[] { '|' });

            for (int i = 0; i < arrPayees.Length; i++)
            {
                string item = arrPayees[i];
                arrPayee = item.Split(new char[] { ';' });

                if (arrPayee.Length == 2)
                {
                    // The comparison is on strings, so "01;2" does not match BK_ID 1.
                    if (arrPayee[0] == pPayeeInfo["BK_ID"].ToString() && arrPayee[1] == pPayeeInfo["CED_ID"].ToString())
                        return true;
                }
            }

            // No listed pair matched this bank and cedente, so GenerateFile builds a single file.
            return false;
        }
        /// <summary>
        /// True when the slip was already in a file with command 1 whose master has status 'S'. Any
        /// error counts as false.
        /// </summary>
        public static bool ExistsCreatingFile(double pSP_ID)
        {
            try
            {
                // Uses the library's default database, while ScheduledPaymentsExistsCreatingFile
                // builds its own from a ConnectionInfo; both run the same SQL text.
                Framework.DataBase.DataBase lDataBase = Mercury.Library.DataBase.Instance.CreateDatabase();
                string query = GetByScheduledPaymentTypeAndStatus;

                FieldList filters = new FieldList();

                // The parameter names are the column names, which match the query's >>SP_ID,
                // >>SPFD_COMMAND and >>SPFM_STATUS markers.
                filters.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID.Name, pSP_ID);
                filters.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND.Name, 1);
                filters.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS.Name, "S");

                SelectCommand rt = new SelectCommand(query);
                rt.Fields.AddRange(filters);

                return rt.ReturnData(lDataBase).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                // Any error counts as not yet sent, so the slip goes into the first file of a
                // split.
                return false;
            }
        }
        /// <summary>
        /// Boleto.Net variant. Writes the file to OutputFilePath/&lt;CED_ID&gt;/, saves the master
        /// and details in batches of 150, and uploads for BK_ID 600. pMultiple and pTransaction are
        /// not read.
        /// </summary>
        private bool GenerateFileV2(
            DataRowCollection pPendencies,
            DataRow pPayeeData,
            bool pMultiple,
            Transaction pTransaction,
            RunningServicesExec pRunningServExec,
            int pSequence)
        {
            DataFieldCollection lField = new DataFieldCollection();
            // Detail rows waiting to be saved. They are flushed at 150 and once more after the
            // loop.
            List<DataFieldCollection> lList = new List<DataFieldCollection>();
            string lLogMessage = string.Empty;
            string lOutputFilePath = System.Configuration.ConfigurationManager.AppSettings["OutputFilePath"];
            string lDefaultMultiplePayVal = System.Configuration.ConfigurationManager.AppSettings["DefaultExtraValue"];

            // Read straight from the VTWEB parameter set. When it is valid, it replaces
            // DefaultExtraValue as the charge rule switch.
            OperationResult lParamValueToOtherExtras = Mercury.DataObjects.Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", Mercury.Library.DataBase.Instance.GetConnectionInfo());
            OperationResult lResult = new OperationResult();

            Int32 lCounter = 0;
            DateTime lCreationDate = DateTime.Now;
            // Stays 0 until the first batch save returns the master id. After that, every save
            // updates that master.
            Int32 lFirstFileSPFM_ID = 0;
            decimal lTotalAmmount = 0;
            // Example: "/out/" and CED_ID 5 give "/out/5/". The trailing-separator step in
            // GenerateFile runs after this path is chosen, so OutputFilePath must already end with
            // one.
            string lOutputFolder = lOutputFilePath + pPayeeData["CED_ID"].ToString() + "/";
            //Verifica se o diretorio existe, cria-o se necessário.
            if (!System.IO.Directory.Exists(lOutputFolder))
                System.IO.Directory.CreateDirectory(lOutputFolder);

            // Calls the overload that reads FileName_Pattern. No transaction is passed, so the
            // daily count runs on its own database.
            string lFileName = GenerateBankStatementFilename(pPayeeData); ;
            // FileMode.Create creates or truncates the file at once, so the name exists on disk
            // before any slip is processed.
            FileStream lFilename = new FileStream(lOutputFolder + lFileName, FileMode.Create, FileAccess.Write);

            string lDefOutputFormat = System.Configuration.ConfigurationManager.AppSettings["OutputFormat"].ToString();
            OperationResult lBillFormat = Mercury.DataObjects.Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", Mercury.Library.DataBase.Instance.GetConnectionInfo());
            // Template for the instruction text; the attendance and plain generators both fill it.
            String tsInstruct2 = pPayeeData["CED_INSTRUCT2"].ToString();
            string lInstruction;

            // The BILLORDERFILEFORMAT parameter, when readable, overrides the OutputFormat
            // setting. Only when both are missing does the method stop.
            if (lBillFormat.IsValid)
                lDefOutputFormat = lBillFormat.ReturnObject.ToString();
            else if (string.IsNullOrEmpty(lDefOutputFormat))
            {
                lLogMessage = string.Format("Não foi configurado o layout do arquivo de remessa", lFileName);
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage,
                gUserName);
                LogProcess("2", lLogMessage);
                return false;
            }

            // A readable parameter wins over the config value. A failed read keeps
            // DefaultExtraValue.
            if (lParamValueToOtherExtras.IsValid)
                lDefaultMultiplePayVal = lParamValueToOtherExtras.ReturnObject.ToString();
            
            // Filter for the next file sequence. That value goes to the master as SPFM_SEQ and to
            // GerarArquivoRemessa.
            DataFieldCollection paramSPFM_ID = new DataFieldCollection();
            paramSPFM_ID.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            paramSPFM_ID.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);

            Framework.DataBase.DataBase dataBase = Mercury.DataObjects.Instance.CreateDatabase(CYREVIA.Mercury.Library.DataBase.Instance.GetConnectionInfo());
            // Values such as "01234-5" split into a number and a check digit. int.Parse drops
            // leading zeros: agency "0123-4" gives "123" and "4".
            var nCC = pPayeeData["CED_CC"].ToString().Split('-');
            var nAGENCY = pPayeeData["CED_AGENCY"].ToString().Split('-');
            // Example: "12.345-6" becomes "123456", which then has to fit a 64-bit number.
            string CEDCODCEDENTE = pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty).Replace(".", string.Empty);

            BoletoNet.Cedente cedente = new BoletoNet.Cedente();
            cedente.CPFCNPJ = pPayeeData["CED_DOCNUMBER"].ToString();
            cedente.Nome = pPayeeData["CED_DESC"].ToString();
            // The code has '-' and '.' removed and must parse as a 64-bit number, since it also
            // becomes the Convenio.
            cedente.Codigo = long.Parse(CEDCODCEDENTE).ToString();
            cedente.Convenio = Int64.Parse(CEDCODCEDENTE);
            // Built from TransmissionCode_Pattern_<CED_ID>, which GenerateFile has already checked
            // is set.
            cedente.CodigoTransmissao = GenerateTransmissionCode(pPayeeData);
            cedente.ContaBancaria = new ContaBancaria();
            cedente.ContaBancaria.Agencia = int.Parse(nAGENCY[0]).ToString();
            if (nAGENCY.Length > 1)
                cedente.ContaBancaria.DigitoAgencia = int.Parse(nAGENCY[1]).ToString();
            // The account number keeps its leading zeros, because it is not parsed, while the
            // agency and both digits lose theirs through int.Parse.
            cedente.ContaBancaria.Conta = nCC[0].ToString();
            if (nCC.Length > 1)
                cedente.ContaBancaria.DigitoConta = int.Parse(nCC[1]).ToString();

            // The file generator is created with the layout chosen above, from the parameter or
            // from OutputFormat.
            ArquivoRemessa arquivoRemessa = new ArquivoRemessa(lDefOutputFormat);

            
            // If any partner code is set, the file is marked as shared, and each slip carries the
            // four partner codes with SP_PART1..4 values.
            if (!string.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                !string.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                !string.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                !string.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
            {
                arquivoRemessa.Partilhado = "1";
            }


            // Read once per file, before any save, so a split run reads a new sequence for each of
            // its two files.
            int lSPFM_ID = Convert.ToInt32(GetNextSeqSPFM(paramSPFM_ID));

            DataFieldCollection paramSPFM = new DataFieldCollection();
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, lFileName);
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, lDefOutputFormat);
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, lOutputFolder);
            // In a split run this is only the count of this part's rows.
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, gUserName);
            paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, lSPFM_ID);

            // Collects every slip, so the file is written in one call after the loop.
            Boletos boletos = new Boletos();
            foreach (DataRow row in pPendencies)
            {
                BoletoNet.Boleto boleto = new BoletoNet.Boleto();
                // The document kind and the bank object are built per slip from the cedente's
                // BK_ID; GetInt throws if BK_ID is empty.
                boleto.EspecieDocumento = new EspecieDocumento(GetInt(pPayeeData, "BK_ID"), "1");
                boleto.Banco = BancoFactory.InstanciaBanco(GetInt(pPayeeData, "BK_ID"));
                boleto.DataVencimento = Convert.ToDateTime(row["SP_DTVCTO"]);
                
                decimal nValue = 0;
                // "1" charges SP_VALUE alone. Otherwise the slip fee and the delivery tax are
                // added. Example: 10000 + 300 + 150 = 10450.
                if (lDefaultMultiplePayVal.Equals("1"))
                    nValue = GetDecimal(row, "SP_VALUE");
                else
                    nValue = GetDecimal(row, "SP_VALUE") + GetDecimal(row, "SP_VALORBOLETO") + GetDecimal(row, "SP_DELIVERYTAX");

                lTotalAmmount += nValue;
                // ValorBoleto gets stored units; no finance scaling is applied on this path.
                boleto.ValorBoleto = nValue;
                boleto.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
                boleto.NossoNumero = row["SP_NN"].ToString();
                // All slips share one Cedente instance, so its transmission code and account apply
                // to the whole file.
                boleto.Cedente = cedente;
                boleto.Aceite = pPayeeData["CED_ACEITE"].ToString();
                boleto.NumeroDocumento = row["ROM_RECEIPTNBR"].ToString();
                boleto.DataDocumento = DateTime.Parse(row["SP_DTPROCESS"].ToString());
                // The payer is created from the document and name, then filled with the address
                // parts from the query.
                boleto.Sacado = new Sacado(row["PRV_DOCUMENT"].ToString(), row["PRV_SHORTDESC"].ToString());
                boleto.Sacado.Endereco.End = row["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                boleto.Sacado.Endereco.Bairro = row["PRVADD_DISTRICT"].ToString();
                boleto.Sacado.Endereco.Cidade = row["PRVADD_CITY"].ToString();
                boleto.Sacado.Endereco.CEP = row["PRVADD_ZIP"].ToString();
                boleto.Sacado.Endereco.UF = row["ST_CODE"].ToString();

                Remessa remessa = new Remessa();

                // Once any partner code is set, every SP_PARTnVALUE column must hold a number,
                // because GetDecimal throws on an empty one.
                if (!string.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
                {
                    boleto.CedId1 = pPayeeData["CED_CODPART1"].ToString();                    
                    boleto.ValorCedId1 = GetDecimal(row, "SP_PART1VALUE");

                    boleto.CedId2 = pPayeeData["CED_CODPART2"].ToString();                    
                    boleto.ValorCedId2 = GetDecimal(row, "SP_PART2VALUE");

                    boleto.CedId3 = pPayeeData["CED_CODPART3"].ToString();                    
                    boleto.ValorCedId3 = GetDecimal(row, "SP_PART3VALUE");

                    boleto.CedId4 = pPayeeData["CED_CODPART4"].ToString(); 
                    boleto.ValorCedId4 = GetDecimal(row, "SP_PART4VALUE");
                }

                // Same penalty and interest rule as in GenerateFile, but with decimal amounts.
                if (pPayeeData["CED_HASPARTICULARCONTRACT"].Equals(DBNull.Value) || pPayeeData["CED_HASPARTICULARCONTRACT"].DBToDecimal() == decimal.Parse("0"))
                {
                    if (row["SP_PENALTYTYPE"].ToString().Equals("0"))
                        boleto.ValorMulta = GetDecimal(row, "SP_PENALTYAMNT");
                    else
                        boleto.PercMulta = GetDecimal(row, "SP_PENALTYAMNT");

                    if (row["SP_INTERESTTYPE"].ToString().Equals("0"))
                        boleto.JurosMora = GetDecimal(row, "SP_INTERESTAMNT") / 30;
                    else
                        boleto.PercJurosMora = GetDecimal(row, "SP_INTERESTAMNT") / 30;
                }

                // Attendance-based text is used only when USEATTDESCONBILLET is "1" and the order
                // has an attendance. Otherwise the plain instruction is used.
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    // GetBilletAttendance returns null for slips without an order, so
                    // provider-based rows always get the plain instruction.
                    DataRow DRAttendance = GetBilletAttendance(row);
                    if (DRAttendance != null)
                        lInstruction = GenerateInstructionAttendance(row, DRAttendance, tsInstruct2);
                    else
                        lInstruction = GenerateInstruction(row, tsInstruct2);
                }
                else
                {
                    lInstruction = GenerateInstruction(row, tsInstruct2);
                }

                // MaxInstructionNumber caps the number of instruction lines and defaults to 3. The
                // last piece keeps any remaining breaks: "a<br>b<br>c<br>d" with 3 gives "a", "b",
                // "c<br>d".
                int nInstructionParser = System.Configuration.ConfigurationManager.AppSettings["MaxInstructionNumber"] != null ? int.Parse(System.Configuration.ConfigurationManager.AppSettings["MaxInstructionNumber"].ToString()) : 3;
                // Three spellings of the break tag are accepted. Text with no tag becomes a single
                // instruction.
                string[] s = lInstruction.Split(new string[] { "<br>", "<br/>", "<br />" }, nInstructionParser, StringSplitOptions.None);

                for (int i = 0; i < s.Length; i++)
                {
                    string nMessage = s[i];
                    // Each piece becomes one Instrucao for this bank's code, added to the payer's
                    // instruction list.
                    Instrucao nIns = new Instrucao(boleto.Banco.Codigo);
                    nIns.Descricao = nMessage;
                    boleto.Sacado.Instrucoes.Add(nIns);
                }

                // Occurrence 02 for inactive slips, 06 for slips already sent with command 1 in a
                // file of status 'S', and 01 otherwise. The same code is stored as SPFD_COMMAND.
                int acao = 1;
                if (row["SP_STATUS"].ToString().Equals("I"))
                    acao = 2;
                else if (ScheduledPaymentsExistsCreatingFile(Mercury.Library.DataBase.Instance.GetConnectionInfo(), GetDouble(row, "SP_ID")))
                    acao = 6;

                remessa.CodigoOcorrencia = acao.ToString().PadLeft(2, '0');
                boleto.Remessa = remessa;

                //Gera relação SP/SPFD
                DataFieldCollection paramSPFM2 = new DataFieldCollection();
                paramSPFM2.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, GetDouble(row, "SP_ID"));
                paramSPFM2.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, "A");
                paramSPFM2.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, DateTime.Now);
                paramSPFM2.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, gUserName);
                // SPFD_COMMAND stores the same occurrence code sent in the file: 1, 2 or 6.
                paramSPFM2.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, acao);
                lList.Add(paramSPFM2);
                
                // Same batching rule as in GenerateFile, but a failed save stops the method with
                // false.
                if (lList.Count == 150)
                {
                    // The dates are refreshed on each batch, so the master keeps the time of its
                    // last save.
                    lCreationDate = DateTime.Now;
                    if ((lFirstFileSPFM_ID > 0) &&
                        (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID)))
                    {
                        paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, lFirstFileSPFM_ID);
                        paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }

                    if (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lTotalAmmount);
                    }
                    else
                    {
                        paramSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lTotalAmmount;
                    }

                    if (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lCreationDate);
                    }
                    else
                    {
                        paramSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lCreationDate;
                    }

                    if (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lCreationDate);
                    }
                    else
                    {
                        paramSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lCreationDate;
                    }

                    // The first save inserts the master. Later saves carry SPFM_ID and skip detail
                    // validation.
                    lResult = Save(paramSPFM, lList);
                    if (!lResult.IsValid)
                    {
                        lLogMessage = string.Format(
                            "Erro no processamento: {0}",
                            "Erro ao salvar arquivo");
                        pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage,
                        gUserName);
                        LogProcess("2", lLogMessage);
                        return false;
                    }

                    // Convert.ToInt16 throws above 32767. The id is reused by later batches and
                    // the final save.
                    lFirstFileSPFM_ID = Convert.ToInt16(lResult.ReturnObject);
                    gSPFM_ID = Convert.ToInt16(lResult.ReturnObject);
                    lList.Clear();
                }

                lCounter++;
                // The slip joins the file whichever batch its detail was saved in.
                boletos.Add(boleto);
            }
            lCreationDate = DateTime.Now;
            if ((lFirstFileSPFM_ID > 0) &&
                (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID)))
            {
                paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, lFirstFileSPFM_ID);
                paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }

            if (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lTotalAmmount);
            }
            else
            {
                paramSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lTotalAmmount;
            }

            if (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lCreationDate);
            }
            else
            {
                paramSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lCreationDate;
            }

            if (!paramSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                paramSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lCreationDate);
            }
            else
            {
                paramSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lCreationDate;
            }

            // Final flush. With an exact multiple of 150 nothing is left, and gSPFM_ID keeps the
            // id from the last batch.
            if (lList.Count > 0)
            {
                lResult = Save(paramSPFM, lList);
                gSPFM_ID = Convert.ToInt16(lResult.ReturnObject);
                if (!lResult.IsValid)
                {
                    lLogMessage = string.Format(
                        "Erro no processamento: {0}",
                        "Erro ao salvar arquivo");
                    pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage,
                    gUserName);
                    LogProcess("2", lLogMessage);
                    return false;
                }
            }

            // The bank is set on the collection for the file generator, from the same BK_ID as
            // each slip.
            boletos.Banco = BancoFactory.InstanciaBanco(GetInt(pPayeeData, "BK_ID"));

            MemoryStream lStream = new MemoryStream();
            var lGerarTrailerDetalhes = false;

            // GERATRAILERDETALHES uses the same "bank;cedente|..." format. A match turns on
            // trailer details for this file.
            var lBkGerarTrailerDetalhes = SystemParameters.GERATRAILERDETALHES;
            // Same "bank;cedente|..." format as CREATEFILEINATIVESP. An empty parameter leaves
            // trailer details off.
            if (!string.IsNullOrEmpty(lBkGerarTrailerDetalhes))
            {
                string[] lBkGerarTrailerDetalhes2 = lBkGerarTrailerDetalhes.Split('|');

                foreach (var item in lBkGerarTrailerDetalhes2)
                {
                    string[] lBkCedGerarTrailerDetalhes = item.Split(';');
                    // Entries without exactly two parts are skipped, and any matching entry turns
                    // the flag on.
                    if (lBkCedGerarTrailerDetalhes.Length == 2 &&
                        lBkCedGerarTrailerDetalhes[0] == pPayeeData["BK_ID"].ToString() &&
                        lBkCedGerarTrailerDetalhes[1] == pPayeeData["CED_ID"].ToString())
                        lGerarTrailerDetalhes = true;
                }
            }

            lStream.WriteTo(lFilename);
            try
            {
                // The sequence read before the loop is passed as the file sequence number.
                arquivoRemessa.GerarArquivoRemessa(cedente.Convenio.ToString(), boletos.Banco, cedente, boletos, lFilename, lSPFM_ID, lGerarTrailerDetalhes); //Pode lançar exceções
            }
            catch (Exception ex)
            {
                // Only the innermost exception message is logged, as in GenerateFile.
                var lMessage = ex.Message;
                var lInnerException = ex.InnerException;
                while (lInnerException != null)
                {
                    lMessage = lInnerException.Message;
                    lInnerException = lInnerException.InnerException;
                }
                lLogMessage = string.Format(
                    "Erro no processamento: {0}",
                    lMessage);
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), lLogMessage,
                gUserName);
                LogProcess("2", lLogMessage);
                // The details were saved before the write, so they exist even though the file
                // failed, and the master stays 'P'.
                return false;
            }

            PushOutputFile(GetInt(pPayeeData, "CED_ID"), lOutputFolder, lFileName);

            // For BK_ID 600 the file is uploaded by SFTP using config settings. After the upload,
            // master gSPFM_ID is marked 'S' with FL_UPDONLYSTATUS 1 on its own connection. Later
            // runs see that 'S' and send occurrence 06 for those slips. Upload failures are only
            // logged, and the method still returns true.
            if (pPayeeData["BK_ID"].ToString() == "600") //Banco Luso
            {
                string source = "DeliveryFileBank";
                string message = "3 - Entrou no if do Banco Luso. if BK_ID == 600";

                EventLog.WriteEntry(source, message);

                // The SFTP settings come from the app config. HostKeySFTP holds the Base64 form of
                // the expected server host key.
                string sftpserver = System.Configuration.ConfigurationManager.AppSettings["LusoSFTP"];
                string sftpusr = System.Configuration.ConfigurationManager.AppSettings["UsernameSFTP"];
                string sftppwd = System.Configuration.ConfigurationManager.AppSettings["PasswordSFTP"];
                string sftppath = System.Configuration.ConfigurationManager.AppSettings["RemoteFilePath"];
                string sftphostkey = System.Configuration.ConfigurationManager.AppSettings["HostKeySFTP"];

                string sftpserver1 = sftpserver;
                string sftpusr1 = sftpusr;
                string sftppwd1 = sftppwd;

                // The local path joins folder and name directly, and the remote path does the same
                // with RemoteFilePath, which must end with '/'.
                string lFilePathName = lOutputFolder + lFileName;
                string lFilePathNameSFTP = sftppath + lFileName;

                if (!string.IsNullOrEmpty(lFileName))
                {
                    // The using block disposes the client whether or not the upload succeeds.
                    using (var sftp = new SftpClient(sftpserver, sftpusr, sftppwd))
                    {
                        try
                        {
                            // Only the server whose host key is HostKeySFTP is trusted; any other makes Connect throw.
                            sftp.HostKeyReceived += (sender, e) => e.CanTrust = Convert.ToBase64String(e.HostKey) == sftphostkey;
                            sftp.Connect();

                            using (var uploadfilestream = File.OpenRead(lFilePathName))
                            {
                                // SSH.NET reports the uploaded byte count through the callback,
                                // and each value is printed to the console.
                                sftp.UploadFile(uploadfilestream, lFilePathNameSFTP, (x) => { Console.WriteLine(x); });
                                //Atualiza SCHEDULEDPAYMENTSFILE
                                // The Framework's DataBase serves Oracle and SqlServer only, so the Oracle connection string goes with the Oracle type.
                                Framework.DataBase.DataBase dataBaseSPF = new Framework.DataBase.DataBase((DataBaseType)CYREVIA.Mercury.Library.DataBase.Instance.GetConnectionInfo().DataBaseType == DataBaseType.PostgreSQL ? Framework.DataBase.DataBaseType.PostgreSQL : Framework.DataBase.DataBaseType.Oracle, CYREVIA.Mercury.Library.DataBase.Instance.GetConnectionInfo().ConnectionString);

                                // gSPFM_ID is the master id from the last Save of this file, so
                                // only this file's master is marked sent.
                                DataFieldCollection paramSPF = new DataFieldCollection();
                                paramSPF.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, gSPFM_ID);
                                paramSPF.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "S");
                                paramSPF.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, DateTime.Now);
                                paramSPF.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, gUserName);
                                // FL_UPDONLYSTATUS 1 together with a null detail list changes only
                                // the status fields of that master.
                                paramSPF.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 1);
                                DataObjectsDo.ScheduledPaymentsFileMtDo.Save(
                                    paramSPF,
                                    null,
                                    dataBaseSPF);

                                message = "3 - Atualiza o status para 'S' usando WADM_ADD_SCHEDULEDPAYMENTSFMT.";
                                EventLog.WriteEntry(source, message);
                            }

                            // Reached only after the upload and the status update both finish, so
                            // the success log below follows them.
                            sftp.Disconnect();

                            LogProcess("2", "Os arquivos foram enviados com sucesso para o SFTP do Banco Luso.");
                            message = "3 - Os arquivos foram enviados com sucesso para o SFTP do Banco Luso.";
                            EventLog.WriteEntry(source, message);
                        }
                        catch (Exception errObj)
                        {
                            LogProcess("2", "Não foi possível subir o arquivo {lFilename} para o SFTP do Banco Luso. {ex}");
                            message = "3 - Não foi possível subir o arquivo {lFilename} para o SFTP do Banco Luso. {ex}";
                            EventLog.WriteEntry(source, message);
                        }
                    }
                }
                else
                {
                    // Only the event log records this case; the run row gets no message.
                    message = "3 - O lFilename não foi populado, logo não existe arquivo gerado que será enviado para o Banco Luso.";
                    EventLog.WriteEntry(source, message);
                }
            }

            // Returns true after a successful write, even when the upload failed or was skipped.
            return true;
        }
        /// <summary>
        /// Uses the FileName_Pattern setting and also supports FFF- for milliseconds. SEQ- comes
        /// from a fresh daily count and falls back to the row's COUNT_DAY_FILES when the count
        /// fails.
        /// </summary>
        private string GenerateBankStatementFilename(DataRow pCedenteData, Transaction pTransaction = null)
        {
            // ToString on a missing FileName_Pattern throws NullReferenceException, and the
            // caller's catch logs it.
            string lResult = System.Configuration.ConfigurationManager.AppSettings["FileName_Pattern"].ToString();
            lResult = lResult.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            lResult = lResult.Replace("YY-", DateTime.Now.ToString("yy"));
            lResult = lResult.Replace("MM-", DateTime.Now.ToString("MM"));
            lResult = lResult.Replace("DD-", DateTime.Now.ToString("dd"));
            lResult = lResult.Replace("HH-", DateTime.Now.ToString("HH"));
            lResult = lResult.Replace("MI-", DateTime.Now.ToString("mm"));
            lResult = lResult.Replace("SS-", DateTime.Now.ToString("ss"));
            lResult = lResult.Replace("SS-", DateTime.Now.ToString("ss"));
            // FFF- gives milliseconds, e.g. "045", which helps keep names distinct within one
            // second.
            lResult = lResult.Replace("FFF-", DateTime.Now.ToString("fff"));
            // Here CED- is replaced before SEQ-, unlike the other overload.
            lResult = lResult.Replace("CED-", pCedenteData["CED_ID"].ToString());

            Mercury.DataObjects.DataFieldCollection lFilterValues = new Mercury.DataObjects.DataFieldCollection();
            lFilterValues.Add(Mercury.DataObjects.TableDefinitions.CedenteTd._BK_ID, pCedenteData["BK_ID"].ToString());
            lFilterValues.Add(Mercury.DataObjects.TableDefinitions.CedenteTd._CED_ID, pCedenteData["CED_ID"].ToString());
            // A fresh count taken now, so it includes files saved after the cedente row was
            // loaded.
            OperationResult lDayCountOnResult = ReturnCedenteCountDay(lFilterValues, Mercury.Library.DataBase.Instance.GetConnectionInfo(), pTransaction);

            if (lDayCountOnResult.IsValid && lDayCountOnResult.ReturnObject != null)
            {
                lResult = lResult.Replace("SEQ-", lDayCountOnResult.ReturnObject.ToString());
            }
            else
                lResult = lResult.Replace("SEQ-", pCedenteData["COUNT_DAY_FILES"].ToString());

            return lResult;
        }
        private string GenerateInstructionAttendance(DataRow lPending, DataRow pAttendance, string pInstructionBase)
        {
            // P2 = SP_VALORBOLETO + SP_VALUE + SP_TAXAADMINISTRATIVA + SP_DELIVERYTAX, e.g. 300 +
            // 10000 + 500 + 150 = 10950 before scaling. P1 and P3 are both the administrative fee.
            decimal lP1 = GetDecimal(lPending, "SP_TAXAADMINISTRATIVA");
            decimal lP2 = GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_VALUE") + (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_DELIVERYTAX"));
            string lMessage = pInstructionBase;
            // P1 and P3 both show the administrative fee, and P2 the total described above, all
            // scaled and formatted as currency.
            lMessage = lMessage.Replace("%P1%", GetFinance(lP1));
            lMessage = lMessage.Replace("%P2%", GetFinance(lP2));
            lMessage = lMessage.Replace("%P3%", GetFinance(lP1));
            lMessage = lMessage.Replace("%P3%", GetFinance(lP1));
            // %P4% is the attendance date from CC_DATAHORA or PRA_DATEATTENDANCE, shown day first.
            lMessage = lMessage.Replace("%P4%", GetStringDate(pAttendance, "ATTENDANCEDATE"));

            // With a local id above 0, P5 is the local description, prefixed when CTA_ID is set.
            // Otherwise it is the provider description.
            if (!string.IsNullOrEmpty(pAttendance["PRL_ID"].ToString()) && GetDecimal(pAttendance, "PRL_ID") > 0)
            {
                if (!string.IsNullOrEmpty(pAttendance["CTA_ID"].ToString()))
                    lMessage = lMessage.Replace("%P5%", "ALBENO (" + pAttendance["PRL_DESC"].ToString() + ")");
                else
                    lMessage = lMessage.Replace("%P5%", pAttendance["PRL_DESC"].ToString());
            }
            else
                lMessage = lMessage.Replace("%P5%", pAttendance["PRV_DESC"].ToString());

            // A null or zero day count leaves %P6% in the text; call-center rows may have it,
            // pre-registration rows never do.
            if (!string.IsNullOrEmpty(pAttendance["DLVP_DAYQTY"].ToString()) && GetDecimal(pAttendance, "DLVP_DAYQTY") > 0)
            {
                decimal lDays = GetDecimal(pAttendance, "DLVP_DAYQTY");
                // Example: 3 gives "3 (três) dias úteis" and 1 gives "1 (um) dia útil". Without a
                // day count, %P6% is left in the text.
                lMessage = lMessage.Replace("%P6%", ((int)lDays).ToString() + " (" + NumberInFull((int)lDays).ToLower() + ") " + (lDays<2 ? "dia útil" : "dias úteis"));
            }

            // With a session id the protocol reads "Protocolo: 10-77". Pre-registration rows have
            // no session and give "Protocolo: 10".
            if (!string.IsNullOrEmpty(pAttendance["SESSIONID"].ToString()))
                lMessage = lMessage.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString() + "-" + pAttendance["SESSIONID"].ToString());
            else
                lMessage = lMessage.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString());

            // Only pre-registration rows have a delivery date. Otherwise %P8% stays in the text.
            if (!string.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()))
                lMessage = lMessage.Replace("%P8%", GetStringDate(pAttendance, "PRA_DATEDELIVERY"));

            // UT_ID must be numeric here; an empty value throws on parse.
            lMessage = lMessage.Replace("%P9%", GetUserTypeDescription(GetDecimal(pAttendance, "UT_ID")));

            // %P10% gets the NoOcurrenceMsg text only when a delivery date exists and the
            // occurrence flag is 0. Otherwise it is cleared.
            if (!string.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()) && GetDecimal(pAttendance, "PRA_FLAGOCCURRENCE") == 0)
            {
                // A missing NoOcurrenceMsg setting gives an empty string, so %P10% is then
                // removed.
                string lUserInfo = ConfigurationManager.AppSettings["NoOcurrenceMsg"] != null
                    ? ConfigurationManager.AppSettings["NoOcurrenceMsg"].ToString()
                    : string.Empty;

                lMessage = lMessage.Replace("%P10%", lUserInfo);
            }
            else
                lMessage = lMessage.Replace("%P10%", string.Empty);

            // %P11% is the login from the attendance row: the call-center login or the system user
            // of the pre-registration.
            lMessage = lMessage.Replace("%P11%", pAttendance["SU_LOGINNAME"].ToString());

            return lMessage;
        }

        /// <summary>
        /// Returns "Usuário &lt;UT_DESC&gt;" for the first matching user type, or an empty string
        /// on an error or no match.
        /// </summary>
        private string GetUserTypeDescription(decimal pUtId)
        {
            DataFieldCollection lFilterValues = new DataFieldCollection();
            // The filter is keyed by UT_ID. UserTypeList adds it to the WHERE 1 = 1 of
            // qListUserType.
            lFilterValues.Add(TableDefinitions.UserTypesTd._UT_ID, pUtId);
            OperationResult lReturnResult = UserTypeList(lFilterValues, Mercury.Library.DataBase.Instance.GetConnectionInfo());

            string lDescription = string.Empty;

            if (!lReturnResult.IsValid)
            {
                //not necessary to process
                return lDescription;
            }

            DataTable lTable = (DataTable)lReturnResult.ReturnObject;
            if ((lTable == null) ||
                (lTable.Rows == null) ||
                (lTable.Rows.Count <= 0))
            {
                //not necessary to process
                return lDescription;
            }
            else
            {
                // When several rows match, only the first description is used.
                lDescription = string.Format("Usuário {0}", lTable.Rows[0]["UT_DESC"]);
            }

            return lDescription;
        }
        /// <summary>
        /// Spells 1 to 999 in upper-case Portuguese. Zero or negative gives an empty string.
        /// Examples: 100 gives "CEM", 15 gives "QUINZE", 125 gives "CENTO E VINTE E CINCO".
        /// </summary>
        public static string NumberInFull(int pNumber)
        {
            if (pNumber <= 0)
                return string.Empty;

            StringBuilder builder = new StringBuilder();

            if (pNumber > 0 & pNumber < 1)
            {
                pNumber *= 100;
            }
            // Three-digit text splits the number into hundreds, tens and units; 57 becomes "057".
            string stNumber = pNumber.ToString("000");
            int hundreds = System.Convert.ToInt32(stNumber.Substring(0, 1));
            int dozens = System.Convert.ToInt32(stNumber.Substring(1, 1));
            int units = System.Convert.ToInt32(stNumber.Substring(2, 1));
            // CEM appears only for exactly 100; 101 to 199 begin with CENTO.
            if (hundreds == 1)
                builder.Append(((dozens + units) == 0) ? "CEM" : "CENTO");
            else if (hundreds == 2)
                builder.Append("DUZENTOS");
            else if (hundreds == 3)
                builder.Append("TREZENTOS");
            else if (hundreds == 4)
                builder.Append("QUATROCENTOS");
            else if (hundreds == 5)
                builder.Append("QUINHENTOS");
            else if (hundreds == 6)
                builder.Append("SEISCENTOS");
            else if (hundreds == 7)
                builder.Append("SETECENTOS");
            else if (hundreds == 8)
                builder.Append("OITOCENTOS");
            else if (hundreds == 9)
                builder.Append("NOVECENTOS");
            // 10 to 19 have their own words. The units step below checks the tens digit and skips
            // them.
            if (dozens == 1)
            {
                if (units == 0)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "DEZ");
                else if (units == 1)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "ONZE");
                else if (units == 2)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "DOZE");
                else if (units == 3)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "TREZE");
                else if (units == 4)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "QUATORZE");
                else if (units == 5)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "QUINZE");
                else if (units == 6)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "DEZESSEIS");
                else if (units == 7)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "DEZESSETE");
                else if (units == 8)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "DEZOITO");
                else if (units == 9)
                    builder.Append((hundreds > 0 ? " E " : string.Empty) + "DEZENOVE");
            }
            else if (dozens == 2)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "VINTE");

            else if (dozens == 3)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "TRINTA");
            else if (dozens == 4)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "QUARENTA");
            else if (dozens == 5)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "CINQUENTA");
            else if (dozens == 6)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "SESSENTA");
            else if (dozens == 7)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "SETENTA");
            else if (dozens == 8)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "OITENTA");
            else if (dozens == 9)
                builder.Append((hundreds > 0 ? " E " : string.Empty) + "NOVENTA");

            // " E " joins the units to any text before them: 25 gives "VINTE E CINCO", 105 gives
            // "CENTO E CINCO", and 5 gives "CINCO".
            if ((stNumber.Substring(1, 1) != "1") & (units != 0) & (builder.ToString() != string.Empty))
                builder.Append(" E ");
            if (stNumber.Substring(1, 1) != "1")
                if (units == 1)
                    builder.Append("UM");
                else if (units == 2)
                    builder.Append("DOIS");
                else if (units == 3)
                    builder.Append("TRÊS");
                else if (units == 4)
                    builder.Append("QUATRO");
                else if (units == 5)
                    builder.Append("CINCO");
                else if (units == 6)
                    builder.Append("SEIS");
                else if (units == 7)
                    builder.Append("SETE");
                else if (units == 8)
                    builder.Append("OITO");
                else if (units == 9)
                    builder.Append("NOVE");
            // For a number above 999 the text has four or more digits, so only its first three are
            // read.
            return builder.ToString();
        }
        /// <summary>
        /// The caller checks beforehand that TransmissionCode_Pattern_&lt;CED_ID&gt; is set.
        /// Numeric tokens lose leading zeros while the STR tokens keep them. With agency "0123-4":
        /// AGENCY- gives "1234", AGENCYNODV- gives "123", AGENCYSTR- gives "01234", AGENCYSTRNODV-
        /// gives "0123". With account "12345-6", CEDCCNOLASTDIGIT- gives "1234".
        /// </summary>
        private string GenerateTransmissionCode(DataRow pCedenteData)
        {
            // The pattern is read by CED_ID. Each token ends with '-' and is replaced only if
            // present in the pattern.
            string lResult = ConfigurationManager.AppSettings["TransmissionCode_Pattern_" + pCedenteData["CED_ID"].ToString()].ToString();
            int lIntOutVar = 0;

            lResult = lResult.Replace("BKID-", pCedenteData["BK_ID"].ToString().Replace("-", string.Empty));
            lResult = lResult.Replace("CEDID-", pCedenteData["CED_ID"].ToString().Replace("-", string.Empty));

            // The agency is parsed with its '-' removed. "0123-4" gives 1234, and text that does
            // not parse drops the token.
            if (int.TryParse(
                pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty),
                out lIntOutVar))
                lResult = lResult.Replace("AGENCY-", lIntOutVar.ToString());
            else
                lResult = lResult.Replace("AGENCY-", string.Empty);

            if (int.TryParse(
                pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault(),
                out lIntOutVar))
                lResult = lResult.Replace("AGENCYNODV-", lIntOutVar.ToString());
            else
                lResult = lResult.Replace("AGENCYNODV-", string.Empty);


            // Example: "12345-6" gives 123456. A value beyond Int32 fails TryParse and the token
            // is removed.
            if (int.TryParse(
                pCedenteData["CED_CC"].ToString().Replace("-", string.Empty),
                out lIntOutVar))
                lResult = lResult.Replace("CED_CC-", lIntOutVar.ToString());
            else
                lResult = lResult.Replace("CED_CC-", string.Empty);

            if (int.TryParse(
                pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(),
                out lIntOutVar))
                lResult = lResult.Replace("CEDCCNODV-", lIntOutVar.ToString());
            else
                lResult = lResult.Replace("CEDCCNODV-", string.Empty);

            // Drops the last digit of the parsed number. A single-digit number gives an empty
            // string.
            if (int.TryParse(
                pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(),
                out lIntOutVar))
                lResult = lResult.Replace(
                    "CEDCCNOLASTDIGIT-",
                    lIntOutVar.ToString().Substring(0, lIntOutVar.ToString().Length - 1));
            else
                lResult = lResult.Replace("CEDCCNOLASTDIGIT-", string.Empty);

            // The code and the carteira keep their text, only with '-' removed.
            lResult = lResult.Replace("CODCEDENTE-", pCedenteData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty));
            lResult = lResult.Replace("CEDCARTEIRA-", pCedenteData["CED_CARTEIRA"].ToString().Replace("-", string.Empty));


            lResult = lResult.Replace("AGENCYSTR-", pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty));
            lResult = lResult.Replace("AGENCYSTRNODV-", pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault());
            lResult = lResult.Replace("CEDCCSTR-", pCedenteData["CED_CC"].ToString().Replace("-", string.Empty));
            lResult = lResult.Replace("CEDCCSTRNODV-", pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault());
            // Uses the text before '-' minus its last character. "01234-5" gives "0123", and an
            // empty CED_CC makes Substring throw.
            lResult = lResult.Replace(
                "CEDCCSTRNOLASTDIGIT-",
                pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Substring(0, pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Length -1));

            return lResult;
        }
        private DataRow GetBilletAttendance(DataRow lPending)
        {
            // One attendance row is returned as is. With several rows, if any has CTA_ID 28, the
            // last such row is returned carrying the session and attendance ids of the last CTA_ID
            // 12 row (null and 0 when there is none). Otherwise the last row is returned. The
            // chosen row is changed in place.
            if (string.IsNullOrEmpty(lPending["OD_ID"].ToString()) || GetDecimal(lPending, "OD_ID") == 0)
                return null;
            // Uses the order id from the pending row. Provider-based rows have none and already
            // returned null above.
            OperationResult lAttendances = ScheduledPaymentGetBilletAttendance(GetDecimal(lPending, "OD_ID"), Mercury.Library.DataBase.Instance.GetConnectionInfo());
            if (!lAttendances.IsValid)
                return null;

            DataTable lTable = (DataTable)lAttendances.ReturnObject;
            if ((lTable == null) ||
                (lTable.Rows == null) ||
                (lTable.Rows.Count <= 0))
                return null;
            else if (lTable.Rows.Count == 1)
                return lTable.Rows[0];
            else
            {
                bool exiteCTAID = false;
                string CC_SESSIONID = null;
                decimal CC_ATTENDANCEID = 0;
                DataRow drResult = null;
                // Rows with no CTA_ID also set drResult. When a CTA_ID 28 row exists, the returned
                // row is the last row of either kind.
                foreach (DataRow item in lTable.Rows)
                {
                    if (string.IsNullOrEmpty(item["CTA_ID"].ToString()))
                        drResult = item;
                    else if (GetDecimal(item, "CTA_ID") == 28) //Sempre altere o SessionID
                    {
                        exiteCTAID = true;
                        drResult = item;
                    }
                    else if (GetDecimal(item,"CTA_ID") == 12) //Atendimento offline -> online
                    {
                        // Each CTA_ID 12 row overwrites these values, so the last such row wins.
                        CC_SESSIONID = item["SESSIONID"].ToString();
                        CC_ATTENDANCEID = GetDecimal(item,"ATTENDANCEID");
                    }
                }
                
                if (!exiteCTAID)
                    return lTable.Rows[lTable.Rows.Count - 1];
                else
                {
                    // The change goes into the returned DataTable row itself; nothing is written
                    // back to the database.
                    drResult["SESSIONID"] = CC_SESSIONID;
                    drResult["ATTENDANCEID"] = CC_ATTENDANCEID;
                    return drResult;
                }
                
            }
        }

        /// <summary>
        /// Runs qReturnCedenteCountDay on pTransaction when one is given, otherwise on a new
        /// database from pConnInfo.
        /// </summary>
        public static OperationResult ReturnCedenteCountDay(DataFieldCollection pFieldCedente, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            OperationResult operationResult = new OperationResult();
            SqlQuery lSqlQuery = null;
            try
            {
                if (pTransaction == null)
                {
                    Framework.DataBase.DataBase lDb = DataObjects.Instance.CreateDatabase(pConnInfo);
                    lSqlQuery = new SqlQuery(lDb, qReturnCedenteCountDay);
                }
                else
                    lSqlQuery = new SqlQuery(pTransaction, qReturnCedenteCountDay);

                // The bind names are the CedenteTd column names used by the query's >>BK_ID and
                // >>CED_ID markers.
                lSqlQuery.AddParameter(TableDefinitions.CedenteTd._BK_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._BK_ID]);
                lSqlQuery.AddParameter(TableDefinitions.CedenteTd._CED_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._CED_ID]);

                // The scalar is cast to decimal. A failed query or cast lands in
                // OperationException, and the caller then uses the fallback count.
                operationResult.ReturnObject = (decimal)lSqlQuery.ExecuteScalar();
            }
            catch (Exception exceptionObj)
            {
                operationResult.OperationException = new SerializableException(exceptionObj);
            }

            return operationResult;
        }
        /// <summary>
        /// Lists user types matching the filter values. Errors come back in OperationException, so
        /// callers test IsValid.
        /// </summary>
        public static OperationResult UserTypeList(
            DataFieldCollection pUserTypeValues,
            ConnectionInfo pConnInfo)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                Framework.DataBase.DataBase lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                SqlQuery lSqlQuery = new SqlQuery(lDataBase, qListUserType);
                lSqlQuery.AddParameter(pUserTypeValues);
        
        // The ORDER BY is appended after the filter parameters have been added to the query.
        lSqlQuery.Query += " ORDER BY " + TableDefinitions.UserTypesTd._UT_TYPE.Name + " ASC";
                // The result is a DataTable; GetUserTypeDescription reads UT_DESC from its first
                // row.
                operationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception exceptionObj)
            {
                operationResult.OperationException = new SerializableException(exceptionObj);
            }

            return operationResult;
        }
        /// <summary>
        /// Returns every non-inactive attendance of the order from both sources in one table;
        /// GetBilletAttendance picks one of them.
        /// </summary>
        public static OperationResult ScheduledPaymentGetBilletAttendance(decimal pOdId, ConnectionInfo pConnInfo)
        {
            OperationResult lOperationResult = new OperationResult();
            SqlQuery lSqlQuery = null;

            try
            {
                Framework.DataBase.DataBase lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, qReturnAttendanceByOrder);
                // The order id is bound under the OD_ID column name, which matches the >>OD_ID
                // marker in both branches.
                lSqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pOdId);
                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception lExcpObj)
            {
                lOperationResult.OperationException = new SerializableException(lExcpObj);
            }
            return lOperationResult;
        }
        /// <summary>
        /// Same check as ExistsCreatingFile on a database built from pConnInfo. Any error counts as
        /// false, so the slip gets occurrence 01.
        /// </summary>
        public static bool ScheduledPaymentsExistsCreatingFile(ConnectionInfo pConnInfo, double pSP_ID)
        {
            try
            {
                Framework.DataBase.DataBase lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                string query = qGetByScheduledPaymentTypeAndStatus;

                FieldList filters = new FieldList();

                filters.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID.Name, pSP_ID);
                filters.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND.Name, 1);
                filters.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS.Name, "S");

                SelectCommand rt = new SelectCommand(query);
                rt.Fields.AddRange(filters);

                return rt.ReturnData(lDataBase).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion

    }
}
