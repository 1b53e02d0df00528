/*
 * Holds the SQL texts and field storage for a beneficiary recharge record, built from
 * RECHARGEINFO, its RECHARGEINFOSTAFFS rows and the user's CARDSXUSERS cards. Most texts carry
 * markers such as >>RI_ID, >>USR_ID or >>CD_IDS, which are replaced with values before the text is
 * run. A few use #CDID#, #APPLICATIONS# or a {0} format slot instead, so each text needs the
 * replacement style that matches its markers. Several constructor queries join an active staff row
 * and left-join CARDSXUSERS, which gives one row per matching card, or one row with empty card
 * columns. The staff-row insert comes in an Oracle form and a SQL Server form, and both fill the
 * same set of columns.
 */
using CYREVIA.Mercury.Globalization;
using System;

using DTO = CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;

using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Esta classe implementa o cadastro de beneficiários.
    /// </summary>
    [Serializable]
    public sealed partial class RechargeInfo : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Esta Query seleciona os Cartões por cpf e numero de documento.    
        /// </summary>
        /// <history>
        /// Criado método para retorno dos cartões por dt_id e usrdoc_number.
        /// </history>
        #region QUERYSELECTCARDSBYDOCNBR
        private const string QUERYSELECTCARDSBYDOCNBR = @"SELECT DISTINCT 
                                                                 CRDUSR.ISS_ID,
                                                                 CRDUSR.CD_ID,
                                                                 CRDUSR.CRD_SNR
                                                            FROM USERS                                                             
                                                            JOIN USERDOCUMENTS USRDOC
                                                              ON USERS.USR_ID = USRDOC.USR_ID 
                                                             AND USRDOC.USRDOC_STATUS = 'A' 
                                                            LEFT JOIN cardsxusers CRDUSR         
                                                              ON USRDOC.usr_id = CRDUSR.usr_id 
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
                                                           WHERE USRDOC.USRDOC_NUMBER = >>USRDOC_NUMBER  
                                                             AND USRDOC.DT_ID = >>DT_ID
                                                             AND USRDOC.USRDOC_STATUS = 'A' 
                                                             AND CRDUSR.CRDUSR_STATUS IN ('A','T')
                                                             AND CRDUSR.CD_ID IN (>>CD_ID)";
        #endregion

        /// <summary>
        /// Esta Query seleciona os atributos da classe com Cartão em um único dia
        /// através de um ONLOAD    
        /// </summary>
        /// <history>
        /// Criado método de ONLOAD, busca Cartões .
        /// </history>
        #region QUERYCONSTRUCTORUNIQUE
        private const string QUERYCONSTRUCTORUNIQUE = @"
                                                        SELECT RI.RI_ID,
                                                               RI.PRV_ID,
                                                               RI.USR_ID,
                                                               RI.UT_ID,
                                                               RI.USRUT_SEQNBR,
                                                               RI.RI_QTYPERDAY,
                                                               RI.RI_STATUS,
                                                               RI.RI_REGDATE,
                                                               RI.RI_REGUSER,
                                                               RI.RI_TEMP,
                                                               RI.RI_CARDTYPE,
                                                               RI.RDT_ID,
                                                               RI.CD_ID AS RI_CD_ID,
                                                               RI.CTE_ID AS RI_CTE_ID,
                                                               RI.RI_EXTERNALCRDINTSNR,
                                                               RI.RI_EXTERNALPRODUCTID,
                                                               RISTF.RI_ID,
                                                               RISTF.RISTF_ID,
                                                               RISTF.PRV_ID,
                                                               RISTF.PRVGRP_SEQNBR,
                                                               RISTF.DT_ID,
                                                               RISTF.RISTF_NAME,
                                                               RISTF.RISTF_BIRTHDATE,
                                                               RISTF.RISTF_NAMEMOTHER,
                                                               RISTF.RISTF_DOCNBR,
                                                               RISTF.RISTF_HRID,
                                                               RISTF.RISTF_QTDPERDAY,
                                                               RISTF.RISTF_STATUS,
                                                               RISTF.RISTF_REGDATE,
                                                               RISTF.RISTF_REGUSER,
                                                               RISTF.RISTF_ST_CODE,
                                                               RISTF.RISTF_ADDRESS,
                                                               RISTF.RISTF_ADDNBR,
                                                               RISTF.RISTF_ADDCOMP,
                                                               RISTF.RISTF_DISTRICT,
                                                               RISTF.RISTF_CITY,
                                                               RISTF.RISTF_ZIP,
                                                               RISTF.RISTF_DOCNBR2,
                                                               RISTF.DT_ID2,
                                                               RISTF.RISTF_EMAIL,
                                                               RISTF.RISTF_TEL_AREACODE,
                                                               RISTF.RISTF_TEL_NUMBER,
                                                               RISTF.RISTF_GENDER,
                                                               RISTF.FG_ID,
                                                               RISTF.SC_ID,
                                                               CRDUSR.CD_ID,
                                                               CRDUSR.CRD_SNR,
                                                               CRDUSR.ISS_ID,
                                                               CRDUSR.CRDUSR_STATUS
                                                          FROM RECHARGEINFO RI
                                                          LEFT JOIN (SELECT RISTF.RI_ID,
                                                                            RISTF.RISTF_ID,
                                                                            RISTF.PRV_ID,
                                                                            RISTF.PRVGRP_SEQNBR,
                                                                            RISTF.DT_ID,
                                                                            RISTF.RISTF_NAME,
                                                                            RISTF.RISTF_BIRTHDATE,
                                                                            RISTF.RISTF_NAMEMOTHER,
                                                                            RISTF.RISTF_DOCNBR,
                                                                            RISTF.RISTF_HRID,
                                                                            RISTF.RISTF_QTDPERDAY,
                                                                            RISTF.RISTF_STATUS,
                                                                            RISTF.RISTF_REGDATE,
                                                                            RISTF.RISTF_REGUSER,
                                                                            RISTF.RISTF_ST_CODE,
                                                                            RISTF.RISTF_ADDRESS,
                                                                            RISTF.RISTF_ADDNBR,
                                                                            RISTF.RISTF_ADDCOMP,
                                                                            RISTF.RISTF_DISTRICT,
                                                                            RISTF.RISTF_CITY,
                                                                            RISTF.RISTF_ZIP,
                                                                            RISTF.RISTF_DOCNBR2,
                                                                            RISTF.DT_ID2,
                                                                            RISTF.RISTF_EMAIL,
                                                                            RISTF.RISTF_TEL_AREACODE,
                                                                            RISTF.RISTF_TEL_NUMBER,
                                                                            RISTF.RISTF_GENDER,
                                                                            RISTF.FG_ID,
                                                                            RISTF.SC_ID
                                                                       FROM RECHARGEINFOSTAFFS RISTF
                                                                      WHERE RISTF.RISTF_STATUS = 'A'
                                                                         OR (RISTF.RISTF_STATUS = 'I'
                                                                        AND RISTF.RISTF_ID = (SELECT MAX(RISTF_ID)
                                                                                                FROM RECHARGEINFOSTAFFS RS 
                                                                                               WHERE RISTF.RI_ID = RS.RI_ID
                                                                                                 AND RS.RISTF_STATUS = 'I')
                                                                        AND (SELECT COUNT(1)
                                                                               FROM RECHARGEINFOSTAFFS RS2
                                                                              WHERE RISTF.RI_ID = RS2.RI_ID
                                                                                AND RS2.RISTF_STATUS = 'A') = 0)) RISTF ON RI.RI_ID = RISTF.RI_ID 
                                                          LEFT JOIN CARDSXUSERS CRDUSR ON  RI.USR_ID = CRDUSR.USR_ID 
                                                                                       AND CRDUSR.CRDUSR_STATUS NOT IN ('I', 'H')
                                                                                       AND CRDUSR.CD_ID IN (>>CD_IDS)
                                                        WHERE  RI.RI_ID= >>RI_ID
                                                      ";
        #endregion

        /// <summary>
        /// Esta Query é utilizada no construtor da classe por sobrecarga 
        /// estática e seleciona os atributos da classe com Cartão em um único dia
        /// </summary>
        /// <history>Criado método construtor por sobrecarga</history>
        #region QUERYCONSTRUCTORUNIQUEOVERLOAD
        private const string QUERYCONSTRUCTORUNIQUEOVERLOAD = @"
                                                    SELECT 
                                                        RECHARGEINFO.RI_ID        
                                                        ,RECHARGEINFO.PRV_ID       
                                                        ,RECHARGEINFO.USR_ID       
                                                        ,RECHARGEINFO.UT_ID       
                                                        ,RECHARGEINFO.USRUT_SEQNBR 
                                                        ,RECHARGEINFO.RI_QTYPERDAY 
                                                        ,RECHARGEINFO.RI_STATUS    
                                                        ,RECHARGEINFO.RI_REGDATE   
                                                        ,RECHARGEINFO.RI_REGUSER   
                                                        ,RECHARGEINFO.RI_TEMP      
                                                        ,RECHARGEINFO.RI_CARDTYPE  
                                                        ,RECHARGEINFO.RDT_ID       
                                                        ,RECHARGEINFO.CD_ID AS RI_CD_ID        
                                                        ,RECHARGEINFO.CTE_ID AS RI_CTE_ID                 
                                                        ,RECHARGEINFOSTAFFS.RI_ID                   
                                                        ,RECHARGEINFOSTAFFS.RISTF_ID                
                                                        ,RECHARGEINFOSTAFFS.PRV_ID                 
                                                        ,RECHARGEINFOSTAFFS.PRVGRP_SEQNBR
                                                        ,RECHARGEINFOSTAFFS.DT_ID                   
                                                        ,RECHARGEINFOSTAFFS.RISTF_NAME              
                                                        ,RECHARGEINFOSTAFFS.RISTF_BIRTHDATE         
                                                        ,RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER        
                                                        ,RECHARGEINFOSTAFFS.RISTF_DOCNBR         
                                                        ,RECHARGEINFOSTAFFS.RISTF_HRID             
                                                        ,RECHARGEINFOSTAFFS.RISTF_QTDPERDAY         
                                                        ,RECHARGEINFOSTAFFS.RISTF_STATUS            
                                                        ,RECHARGEINFOSTAFFS.RISTF_REGDATE           
                                                        ,RECHARGEINFOSTAFFS.RISTF_REGUSER           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ST_CODE           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDRESS           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDNBR            
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDCOMP           
                                                        ,RECHARGEINFOSTAFFS.RISTF_DISTRICT          
                                                        ,RECHARGEINFOSTAFFS.RISTF_CITY              
                                                        ,RECHARGEINFOSTAFFS.RISTF_ZIP               
                                                        ,RECHARGEINFOSTAFFS.RISTF_DOCNBR2           
                                                        ,RECHARGEINFOSTAFFS.DT_ID2                  
                                                        ,RECHARGEINFOSTAFFS.RISTF_EMAIL             
                                                        ,RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE      
                                                        ,RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER       
                                                        ,RECHARGEINFOSTAFFS.RISTF_GENDER            
                                                        ,RECHARGEINFOSTAFFS.FG_ID                   
                                                        ,RECHARGEINFOSTAFFS.SC_ID
                                                        ,CARDSXUSERS.CD_ID
                                                        ,CARDSXUSERS.CRD_SNR
                                                        ,CARDSXUSERS.ISS_ID
                                                        ,CARDSXUSERS.CRDUSR_STATUS     
                                                    FROM 
                                                                    RECHARGEINFO 
                                                        INNER JOIN  RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS = 'A')
                                                        LEFT JOIN   CARDSXUSERS ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID AND CARDSXUSERS.CRDUSR_STATUS NOT IN ('I','H')) 
                                                                                    AND CARDSXUSERS.CD_ID IN (>>CD_IDS) 
                                                    WHERE 
                                                            RECHARGEINFOSTAFFS.DT_ID = >>DT_ID 
                                                        AND RECHARGEINFOSTAFFS.RISTF_DOCNBR = >>RISTF_DOCNBR
                                                               ";
        #endregion

        /// <summary>
        /// Esta Query é utilizada no construtor da classe por sobrecarga 
        /// estática e seleciona os atributos da classe com Cartão em um único dia.
        /// </summary>
        /// <history>Criado método construtor por sobrecarga</history>
        #region QUERYCONSTRUCTORUNIQUEOVERLOAD2
        private const string QUERYCONSTRUCTORUNIQUEOVERLOAD2 = @"
                                                    SELECT 
                                                        RECHARGEINFO.RI_ID        
                                                        ,RECHARGEINFO.PRV_ID       
                                                        ,RECHARGEINFO.USR_ID       
                                                        ,RECHARGEINFO.UT_ID       
                                                        ,RECHARGEINFO.USRUT_SEQNBR 
                                                        ,RECHARGEINFO.RI_QTYPERDAY 
                                                        ,RECHARGEINFO.RI_STATUS    
                                                        ,RECHARGEINFO.RI_REGDATE   
                                                        ,RECHARGEINFO.RI_REGUSER   
                                                        ,RECHARGEINFO.RI_TEMP      
                                                        ,RECHARGEINFO.RI_CARDTYPE  
                                                        ,RECHARGEINFO.RDT_ID       
                                                        ,RECHARGEINFO.CD_ID AS RI_CD_ID        
                                                        ,RECHARGEINFO.CTE_ID AS RI_CTE_ID                 
                                                        ,RECHARGEINFOSTAFFS.RI_ID                   
                                                        ,RECHARGEINFOSTAFFS.RISTF_ID                
                                                        ,RECHARGEINFOSTAFFS.PRV_ID                 
                                                        ,RECHARGEINFOSTAFFS.PRVGRP_SEQNBR
                                                        ,RECHARGEINFOSTAFFS.DT_ID                   
                                                        ,RECHARGEINFOSTAFFS.RISTF_NAME              
                                                        ,RECHARGEINFOSTAFFS.RISTF_BIRTHDATE         
                                                        ,RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER        
                                                        ,RECHARGEINFOSTAFFS.RISTF_DOCNBR         
                                                        ,RECHARGEINFOSTAFFS.RISTF_HRID             
                                                        ,RECHARGEINFOSTAFFS.RISTF_QTDPERDAY         
                                                        ,RECHARGEINFOSTAFFS.RISTF_STATUS            
                                                        ,RECHARGEINFOSTAFFS.RISTF_REGDATE           
                                                        ,RECHARGEINFOSTAFFS.RISTF_REGUSER           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ST_CODE           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDRESS           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDNBR            
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDCOMP           
                                                        ,RECHARGEINFOSTAFFS.RISTF_DISTRICT          
                                                        ,RECHARGEINFOSTAFFS.RISTF_CITY              
                                                        ,RECHARGEINFOSTAFFS.RISTF_ZIP               
                                                        ,RECHARGEINFOSTAFFS.RISTF_DOCNBR2           
                                                        ,RECHARGEINFOSTAFFS.DT_ID2                  
                                                        ,RECHARGEINFOSTAFFS.RISTF_EMAIL             
                                                        ,RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE      
                                                        ,RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER       
                                                        ,RECHARGEINFOSTAFFS.RISTF_GENDER            
                                                        ,RECHARGEINFOSTAFFS.FG_ID                   
                                                        ,RECHARGEINFOSTAFFS.SC_ID
                                                        ,CARDSXUSERS.CD_ID
                                                        ,CARDSXUSERS.CRD_SNR
                                                        ,CARDSXUSERS.ISS_ID
                                                        ,CARDSXUSERS.CRDUSR_STATUS 
                                                    FROM 
                                                                    RECHARGEINFO 
                                                        INNER JOIN  RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS = 'A')
                                                        LEFT JOIN   CARDSXUSERS ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID AND CARDSXUSERS.CRDUSR_STATUS NOT IN ('I','H')) 
                                                                                    AND CARDSXUSERS.CD_ID IN (>>CD_IDS) 
                                                    WHERE 
                                                            RECHARGEINFOSTAFFS.DT_ID = >>DT_ID 
                                                        AND RI_STATUS = >>RI_STATUS 
                                                        AND RECHARGEINFOSTAFFS.RISTF_DOCNBR = >>RISTF_DOCNBR
                                                    ";
        #endregion

        /// <summary>
        /// Esta Query é utilizada no construtor da classe por sobrecarga 
        /// estática e seleciona os atributos da classe com Cartão em um único dia.
        /// </summary>
        /// <history>Criado método construtor por sobrecarga</history>
        #region QUERYCONSTRUCTORLAYOUT0800
        private const string QUERYCONSTRUCTORLAYOUT0800 = @"
                                                    SELECT 
                                                        CARDSXUSERS.ISS_ID,
                                                        CARDSXUSERS.CD_ID,
                                                        CARDSXUSERS.CRD_SNR,
                                                        CARDSXUSERS.CRDUSR_STATUS,
                                                        RECHARGEINFO.RI_ID,
                                                        RECHARGEINFO.PRV_ID,
                                                        RECHARGEINFO.RI_STATUS,
                                                        RECHARGEINFO.USR_ID,
                                                        RECHARGEINFOSTAFFS.RISTF_NAME 
                                                    FROM 
                                                                    RECHARGEINFO 
                                                        INNER JOIN  RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS = 'A')
                                                        LEFT JOIN   CARDSXUSERS ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID AND CARDSXUSERS.CRDUSR_STATUS NOT IN ('I','H')) 
                                                                                    AND CARDSXUSERS.CD_ID IN (>>CD_IDS) 
                                                    WHERE 
                                                            RECHARGEINFOSTAFFS.DT_ID = >>DT_ID 
                                                        AND RECHARGEINFOSTAFFS.RISTF_DOCNBR = >>RISTF_DOCNBR
                                                               ";
        #endregion

        /// <summary>
        /// Esta Query é utilizada no construtor da classe por sobrecarga 
        /// estática e seleciona os atributos da classe com Cartão em um único dia.
        /// </summary>
        /// <history>Criado método construtor por sobrecarga</history>
        #region QUERYRETURNRIROMUSER
        private const string QUERYRETURNRIFROMUSER = @"
                                                    SELECT 
                                                        RECHARGEINFO.RI_ID        
                                                        ,RECHARGEINFO.PRV_ID       
                                                        ,RECHARGEINFO.USR_ID       
                                                        ,RECHARGEINFO.UT_ID       
                                                        ,RECHARGEINFO.USRUT_SEQNBR 
                                                        ,RECHARGEINFO.RI_QTYPERDAY 
                                                        ,RECHARGEINFO.RI_STATUS    
                                                        ,RECHARGEINFO.RI_REGDATE   
                                                        ,RECHARGEINFO.RI_REGUSER   
                                                        ,RECHARGEINFO.RI_TEMP      
                                                        ,RECHARGEINFO.RI_CARDTYPE  
                                                        ,RECHARGEINFO.RDT_ID       
                                                        ,RECHARGEINFO.CD_ID AS RI_CD_ID        
                                                        ,RECHARGEINFO.CTE_ID AS RI_CTE_ID                 
                                                        ,RECHARGEINFOSTAFFS.RI_ID                   
                                                        ,RECHARGEINFOSTAFFS.RISTF_ID                
                                                        ,RECHARGEINFOSTAFFS.PRV_ID                 
                                                        ,RECHARGEINFOSTAFFS.PRVGRP_SEQNBR
                                                        ,RECHARGEINFOSTAFFS.DT_ID                   
                                                        ,RECHARGEINFOSTAFFS.RISTF_NAME              
                                                        ,RECHARGEINFOSTAFFS.RISTF_BIRTHDATE         
                                                        ,RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER        
                                                        ,RECHARGEINFOSTAFFS.RISTF_DOCNBR         
                                                        ,RECHARGEINFOSTAFFS.RISTF_HRID             
                                                        ,RECHARGEINFOSTAFFS.RISTF_QTDPERDAY         
                                                        ,RECHARGEINFOSTAFFS.RISTF_STATUS            
                                                        ,RECHARGEINFOSTAFFS.RISTF_REGDATE           
                                                        ,RECHARGEINFOSTAFFS.RISTF_REGUSER           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ST_CODE           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDRESS           
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDNBR            
                                                        ,RECHARGEINFOSTAFFS.RISTF_ADDCOMP           
                                                        ,RECHARGEINFOSTAFFS.RISTF_DISTRICT          
                                                        ,RECHARGEINFOSTAFFS.RISTF_CITY              
                                                        ,RECHARGEINFOSTAFFS.RISTF_ZIP               
                                                        ,RECHARGEINFOSTAFFS.RISTF_DOCNBR2           
                                                        ,RECHARGEINFOSTAFFS.DT_ID2                  
                                                        ,RECHARGEINFOSTAFFS.RISTF_EMAIL             
                                                        ,RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE      
                                                        ,RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER       
                                                        ,RECHARGEINFOSTAFFS.RISTF_GENDER            
                                                        ,RECHARGEINFOSTAFFS.FG_ID                   
                                                        ,RECHARGEINFOSTAFFS.SC_ID
                                                        ,CARDSXUSERS.CD_ID
                                                        ,CARDSXUSERS.CRD_SNR
                                                        ,CARDSXUSERS.ISS_ID
                                                        ,CARDSXUSERS.CRDUSR_STATUS      
                                                    FROM 
                                                                    RECHARGEINFO 
                                                        INNER JOIN  RECHARGEINFOSTAFFS  ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS = 'A') 
                                                        LEFT JOIN   CARDSXUSERS         ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID AND CARDSXUSERS.CRDUSR_STATUS NOT IN ('I','H')) 
                                                                                            AND CARDSXUSERS.CD_ID IN (>>CD_IDS) 
                                                    WHERE 
                                                        RECHARGEINFO.USR_ID = >>USR_ID
                                                    ";
        #endregion

        /// <summary>
        /// Esta Query é utilizada no construtor da classe por sobrecarga 
        /// estática e seleciona os atributos da classe com Cartão em um único dia.
        /// </summary>
        /// <history>Criado método construtor por sobrecarga</history>
        #region QUERYRIIDFROMUSER
        private const string QUERYRIIDFROMUSER = @"SELECT RI_ID FROM RECHARGEINFO WHERE USR_ID = >>USR_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo RI_TEMP da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em RI_TEMP.
        /// </history>
        #region SELECT_RECHARGEINFO_RI_TEMP
        private const string SELECT_RECHARGEINFO_RI_TEMP = @"SELECT RI_TEMP FROM RECHARGEINFO WHERE RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo SELECT_COUNT_CARDORDERDT da Classe
        /// </summary>
        /// <history>
        /// Criado método para select no RI_ID do cartão provisório\titular.
        /// </history>
        #region SELECT_COUNT_CARDORDERDT
        private const string SELECT_COUNT_CARDORDERDT = @"SELECT COUNT(1) FROM CARDORDERDT 
                     JOIN CARDORDERMT ON CARDORDERDT.COM_ID = CARDORDERMT.COM_ID
                     WHERE COM_STATUS = >>COM_STATUS AND COM_RECSTAT = >>COM_RECSTAT  AND  RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo RI_CARDTYPE da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em RI_CARDTYPE.
        /// </history>
        #region SELECT_RECHARGEINFO_RI_CARDTYPE
        private const string SELECT_RECHARGEINFO_RI_CARDTYPE = @"SELECT RI_CARDTYPE FROM RECHARGEINFO WHERE RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo PRV_ID da Classe
        /// </summary>
        /// <history>
        /// Criado método o select em prv_id.
        /// </history>
        #region SELECT_RECHARGEINFO_PRV_ID
        private const string SELECT_RECHARGEINFO_PRV_ID = @"SELECT PRV_ID FROM RECHARGEINFO WHERE RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYFORUSERTYPESEQNBR da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYFORUSERTYPESEQNBR
        private const string QUERYFORUSERTYPESEQNBR = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo CARDIMAGESRECHARGEINFO da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYCARDIMAGESRECHARGEINFO
        private const string QUERYCARDIMAGESRECHARGEINFO = @"SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYCOUNTCARDIMAGESXAPPSXRECHARGEINFO da Classe
        /// </summary>
        /// <history>
        /// Criado para select semrelação na tabela CARDIMAGESXAPPSXRECHARGEINFO.
        /// </history>
        #region QUERYCOUNTCARDIMAGESXAPPSXRECHARGEINFO
        private const string QUERYCOUNTCARDIMAGESXAPPSXRECHARGEINFO = @"SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYCIAPP_SEQNBRCARDIMAGESXAPPLICATIONS da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYCIAPP_SEQNBRCARDIMAGESXAPPLICATIONS
        private const string QUERYCIAPP_SEQNBRCARDIMAGESXAPPLICATIONS = @"SELECT CIAPP_SEQNBR FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND APP_ID= >>APP_ID AND ISS_ID = >>ISS_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYCARDIMAGESXAPPSXRECHARGEINFO da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYCARDIMAGESXAPPSXRECHARGEINFO
        private const string QUERYCARDIMAGESXAPPSXRECHARGEINFO = @"SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE RI_ID = >>RI_ID AND CI_ID = >>CI_ID AND APP_ID=>>APP_IS AND ISS_ID=>>ISS_ID AND USR_ID=>>USR_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYCARDIMAGESXAPPLICATIONS da Classe
        /// </summary>
        /// <history>
        /// Criado método para select na tabela CARDIMGAGEXAPPLICATIONS.
        /// </history>
        #region QUERYCARDIMAGESXAPPLICATIONS
        private const string QUERYCARDIMAGESXAPPLICATIONS = @"SELECT CIAPP_SEQNBR FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND APP_ID= >>APP_ID AND ISS_ID = >>ISS_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYUSERDOCUMENTS da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYUSERDOCUMENTS
        private const string QUERYUSERDOCUMENTS = @"SELECT COUNT(1) FROM USERDOCUMENTS A JOIN USERS B ON A.USR_ID = B.USR_ID 
                         WHERE A.USRDOC_NUMBER = >>USRDOC_NUMBER
                         AND A.USRDOC_NUMBER <> >>USRDOC_NUMBER_OLD
                         AND A.DT_ID = >>DT_ID
                         AND A.USRDOC_STATUS = 'A' 
                         AND B.USR_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo QUERYUSERSXUSERTYPES da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYUSERSXUSERTYPES
        private const string QUERYUSERSXUSERTYPES = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo USERS NO METODO DE RECARGA POR LOTE da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYCARDSXUSERS
        private const string QUERYCARDSXUSERS = @"SELECT CD_ID FROM CARDSXUSERS WHERE USR_ID = >> USR_ID AND CRDUSR_STATUS IN ('A','T')";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo USERS NO METODO DE RECARGA POR LOTE da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYUSERDATA
        private const string QUERYUSERDATA = @"SELECT USERS.USR_ID, FG_ID, SC_ID, USR_NAME, USR_GENDER, USR_BIRTHDATE, USR_NAMEMOTHER, USERDOCUMENTS.USRDOC_NUMBER,USERDOCUMENTS.DT_ID FROM USERS 
                     LEFT JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID 
                     AND USERDOCUMENTS.USRDOC_STATUS = 'A' 
                     WHERE USERS.USR_ID = >>USR_ID
                     AND USERS.USR_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo USERS NO METODO DE RECARGA DO USUARIO da Classe
        /// </summary>
        /// <history>
        /// Criado método para buscar informações do usuario.
        /// </history>
        #region QUERYUSERDATAUPDATE
        private const string QUERYUSERDATAUPDATE = @"SELECT USERS.USR_ID, FG_ID, SC_ID, USR_NAME, USR_GENDER, USR_BIRTHDATE, USR_NAMEMOTHER, NVL(USERDOCUMENTS.USRDOC_NUMBER,'000') USRDOC_NUMBER,NVL(USERDOCUMENTS.DT_ID,6) DT_ID,USERADDRESSES.ST_CODE, USERADDRESSES.USRADD_ADDRESS, USERADDRESSES.USRADD_ADDNBR, USERADDRESSES.USRADD_ADDCOMP, USERADDRESSES.USRADD_DISTRICT, USERADDRESSES.USRADD_CITY, USERADDRESSES.USRADD_ZIP, NVL(B.DT_ID,1) as DT_ID2, NVL(B.USRDOC_NUMBER,'000') as USRDOC_NUMBER2 FROM USERS 
                    LEFT JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND USERDOCUMENTS.DT_ID IN (1,6) AND USERDOCUMENTS.USRDOC_STATUS = 'A'
                    LEFT JOIN USERADDRESSES ON USERS.USR_ID = USERADDRESSES.USR_ID AND USERADDRESSES.USRADD_STATUS = 'A' 
                    LEFT JOIN USERDOCUMENTS B ON USERS.USR_ID = B.USR_ID AND B.DT_ID = 1 AND B.USRDOC_STATUS = 'A'
                    WHERE USERS.USR_ID = >>USR_ID
                    AND USERS.USR_STATUS = 'A'
                    ORDER BY USERDOCUMENTS.DT_ID DESC";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo RISTF_NAME IGNORANDO RF_STATUS NO METODO DE RECARGA POR LOTE da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em usruts_seqnbr.
        /// </history>
        #region QUERYRISTFMAX
        private const string QUERYRISTFMAX = @"SELECT MAX(RISTF_ID) AS RISTF_ID FROM RECHARGEINFOSTAFFS WHERE RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo TP_ID & TP_DESC da Classe
        /// </summary>
        /// <history>
        /// Criado método para selecionar TP_ID & TP_DESC usruts_seqnbr (criada nova select em BLLRechargeInfo ).
        /// </history>
        #region QUERYTRANSPORTPROVIDERS
        private const string QUERYTRANSPORTPROVIDERS = @"SELECT TRANSPORTPROVIDERS.TP_ID, TRANSPORTPROVIDERS.TP_DESC FROM RECHARGEINFOXTRANSPPROVIDERS 
                     JOIN TRANSPORTPROVIDERS ON RECHARGEINFOXTRANSPPROVIDERS.TP_ID = TRANSPORTPROVIDERS.TP_ID WHERE RI_ID = >>RI_ID AND RITP_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo COUNT(1) da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em RISTF_DOCNBR.
        /// </history>
        #region QUERYCOUNTRECHARGEINFOSTAFFS
        private const string QUERYCOUNTRECHARGEINFOSTAFFS = @"SELECT COUNT(1) FROM RECHARGEINFO  JOIN RECHARGEINFOSTAFFS ON RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID 
                     WHERE RECHARGEINFO.PRV_ID = >>PRV_ID 
                     AND RECHARGEINFO.RI_STATUS <> 'D'
                     AND ((RECHARGEINFOSTAFFS.DT_ID = >>DT_ID
                     AND RECHARGEINFOSTAFFS.RISTF_DOCNBR = >>RISTF_DOCNBR) OR 
                     (RECHARGEINFOSTAFFS.DT_ID2 = >>DT_ID2 
                     AND RECHARGEINFOSTAFFS.RISTF_DOCNBR2 = >>RISTF_DOCNBR2))
                     AND RECHARGEINFOSTAFFS.RISTF_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo COUNT(1) da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em RISTF_DOCNBR.
        /// </history>
        #region QUERYCOUNTRECHARGEINFOSTAFFSBYCDID
        private const string QUERYCOUNTRECHARGEINFOSTAFFSBYCDID = @"SELECT COUNT(1) FROM RECHARGEINFO  JOIN RECHARGEINFOSTAFFS ON RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID 
                     WHERE RECHARGEINFO.PRV_ID = >>PRV_ID 
                     AND RECHARGEINFO.RI_STATUS <> 'D'
                     AND ((RECHARGEINFOSTAFFS.DT_ID = >>DT_ID
                     AND RECHARGEINFOSTAFFS.RISTF_DOCNBR = >>RISTF_DOCNBR) OR 
                     (RECHARGEINFOSTAFFS.DT_ID2 = >>DT_ID2 
                     AND RECHARGEINFOSTAFFS.RISTF_DOCNBR2 = >>RISTF_DOCNBR2))
                     AND (RECHARGEINFO.CD_ID = >>CD_ID OR >>CD_ID = -1)
                     AND RECHARGEINFOSTAFFS.RISTF_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo COUNT(1) da Classe
        /// </summary>
        /// <history>
        /// Criado método para select em RISTF_DOCNBR.
        /// </history>
       #region QUERYCOUNTRECHARGEINFOBYDYNAMICDOCUMENT
        private const string QUERYCOUNTRECHARGEINFOBYDYNAMICDOCUMENT = @"SELECT COUNT(1) 
                                                                FROM RECHARGEINFO RI 
                                                                JOIN RECHARGEINFOSTAFFS RISTF ON RI.RI_ID = RISTF.RI_ID 
                                                               WHERE RI.RI_STATUS <> 'D'
                                                                 AND ((RISTF.DT_ID = >>DT_ID
                                                                 AND RISTF.RISTF_DOCNBR = >>RISTF_DOCNBR) OR 
                                                                     (RISTF.DT_ID2 = >>DT_ID2 
                                                                 AND RISTF.RISTF_DOCNBR2 = >>RISTF_DOCNBR2))
                                                                 AND RISTF.RISTF_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query insere dados em RECHARGEINFOSTAFFS
        /// </summary>
        /// <history>
        /// Criado método para insert em RECHARGEINFOSTAFFS oracle.
        /// </history>
        #region QUERYINSERTRECHARGEINFOSTAFFS_ORACLE
        private const string QUERYINSERTRECHARGEINFOSTAFFS_ORACLE = @"INSERT INTO RECHARGEINFOSTAFFS
																				(
																					RI_ID,
																					RISTF_ID,
																					DT_ID,
																					PRVGRP_SEQNBR,
																					RISTF_NAME,
																					RISTF_BIRTHDATE,
																					RISTF_NAMEMOTHER,
																					RISTF_DOCNBR,
																					RISTF_HRID,
																					RISTF_QTDPERDAY,
																					RISTF_STATUS,
																					RISTF_REGDATE,
																					RISTF_REGUSER,
																					PRV_ID,
																					RISTF_EMAIL,
																					RISTF_TEL_AREACODE,
																					RISTF_TEL_NUMBER,
																					RISTF_GENDER,
																					FG_ID,
																					SC_ID
																				)
																					SELECT
																						RECHARGEINFO.RI_ID,
																						ROWNUM, -- Valor antigo = 1, modificado devido a PK
																						USERDOCUMENTS.DT_ID,
																						null,
																						USERS.USR_NAME,
																						USERS.USR_BIRTHDATE,
																						USERS.USR_NAMEMOTHER,
																						USERDOCUMENTS.USRDOC_NUMBER,
																						null,
																						null,
																						'A',
																						>>REG_DATE,
																						>>REG_USER,
																						RECHARGEINFO.PRV_ID,
																						(SELECT USREM_ACCOUNT FROM USEREMAILS JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID WHERE USR_ID = >>USR_ID AND USREM_STATUS = 'A' AND ROWNUM = 1),
																						(SELECT USRTEL_AREACODE FROM USERTELEPHONES JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID WHERE USR_ID = >>USR_ID AND USRTEL_STATUS = 'A' AND ROWNUM = 1),
																						(SELECT USRTEL_NUMBER FROM USERTELEPHONES JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID WHERE USR_ID = >>USR_ID AND USRTEL_STATUS = 'A' AND ROWNUM = 1),
																						USR_GENDER,
																						FG_ID,
																						SC_ID
																					FROM
																						USERS
																						JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND USERDOCUMENTS.DT_ID IN (6,1) AND USERDOCUMENTS.USRDOC_STATUS = 'A'
																						JOIN RECHARGEINFO ON USERS.USR_ID = RECHARGEINFO.USR_ID
																					WHERE
																						USR_STATUS NOT IN ('I','H') AND
																						RECHARGEINFO.RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query insere dados em RECHARGEINFOSTAFFS
        /// </summary>
        /// <history>
        /// Criado método para insert em RECHARGEINFOSTAFFS sql.
        /// </history>
        #region QUERYINSERTRECHARGEINFOSTAFFS_SQL
        private const string QUERYINSERTRECHARGEINFOSTAFFS_SQL = @"INSERT INTO RECHARGEINFOSTAFFS
                                                                  (RI_ID,
                                                                   RISTF_ID,
                                                                   DT_ID,
                                                                   PRVGRP_SEQNBR,
                                                                   RISTF_NAME,
                                                                   RISTF_BIRTHDATE,
                                                                   RISTF_NAMEMOTHER,
                                                                   RISTF_DOCNBR,
                                                                   RISTF_HRID,
                                                                   RISTF_QTDPERDAY,
                                                                   RISTF_STATUS,
                                                                   RISTF_REGDATE,
                                                                   RISTF_REGUSER,
                                                                   PRV_ID,
                                                                   RISTF_EMAIL,
                                                                   RISTF_TEL_NUMBER,
                                                                   RISTF_TEL_AREACODE,
                                                                   RISTF_GENDER,
                                                                   FG_ID,
                                                                   SC_ID)
                                                                  SELECT RECHARGEINFO.RI_ID,
                                                                         ROW_NUMBER() OVER (ORDER BY USERDOCUMENTS.DT_ID),
                                                                         USERDOCUMENTS.DT_ID,
                                                                         null,
                                                                         USERS.USR_NAME,
                                                                         USERS.USR_BIRTHDATE,
                                                                         USERS.USR_NAMEMOTHER,
                                                                         USERDOCUMENTS.USRDOC_NUMBER,
                                                                         null,
                                                                         null,
                                                                         'A',
                                                                         >>REG_DATE,
                                                                         >>REG_USER,
                                                                         RECHARGEINFO.PRV_ID,
                                                                         (SELECT TOP 1 USREM_ACCOUNT
                                                                            FROM USEREMAILS
                                                                            JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID
                                                                           WHERE USR_ID = >>USR_ID
                                                                             AND USREM_STATUS = 'A'),
                                                                         (SELECT TOP 1 USRTEL_NUMBER
                                                                            FROM USERTELEPHONES
                                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID =
                                                                                                   TELEPHONETYPES.TT_ID
                                                                           WHERE USR_ID = >>USR_ID
                                                                             AND USRTEL_STATUS = 'A'),
                                                                         (SELECT TOP 1 USRTEL_AREACODE
                                                                            FROM USERTELEPHONES
                                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID =
                                                                                                   TELEPHONETYPES.TT_ID
                                                                           WHERE USR_ID = >>USR_ID
                                                                             AND USRTEL_STATUS = 'A'),
                                                                         USERS.USR_GENDER,
                                                                         USERS.FG_ID,
                                                                         USERS.SC_ID
                                                                    FROM USERS
                                                                    JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID AND USERDOCUMENTS.DT_ID IN (6,1) AND USERDOCUMENTS.USRDOC_STATUS = 'A'
                                                                    JOIN RECHARGEINFO ON USERS.USR_ID = RECHARGEINFO.USR_ID
                                                                   WHERE RECHARGEINFO.RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo USR_ID na RECHARGEINFO
        /// </summary>
        /// <history>
        /// Criado método para select em usr_id.
        /// </history>
        #region QUERYUSRFROMRECHARGEINFO
        private const string QUERYUSRFROMRECHARGEINFO = @"SELECT USR_ID FROM RECHARGEINFO WHERE RI_ID = >>RI_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo USER_ID da Classe na procura pelo USRDOC_NUMBER
        /// </summary>
        /// <history>
        /// Criado método para select em USER_ID.
        /// </history>
        #region QUERYUSR_IDUSERDOCUMENTS
        private const string QUERYUSR_IDUSERDOCUMENTS = @"SELECT USERS.USR_ID FROM USERDOCUMENTS 
                                        JOIN USERS ON USERS.USR_ID = USERDOCUMENTS.USR_ID
                                        WHERE USRDOC_NUMBER = >>USRDOC_NUMBER 
                                        AND DT_ID = 6 
                                        AND USRDOC_STATUS = 'A'
                                        AND USR_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona os atributos da classe a partir do usuario
        /// </summary>
        #region gGetAddressByUserId
        private const string gGetAddressByUserId = @"SELECT
                                                         RISTF.RI_ID, RISTF.RISTF_ST_CODE, RISTF.RISTF_ADDRESS, RISTF.RISTF_ADDNBR, RISTF.RISTF_ADDCOMP, RISTF.RISTF_DISTRICT, RISTF.RISTF_CITY, RISTF.RISTF_ZIP,
                                                         RISTF.RI_ID, RISTF.PRV_ID, RISTF.PRVGRP_SEQNBR, RISTF.DT_ID, RISTF.RISTF_NAME, RISTF.RISTF_BIRTHDATE, RISTF.RISTF_NAMEMOTHER, RISTF.RISTF_DOCNBR,
                                                         RISTF.RISTF_HRID, RISTF.RISTF_QTDPERDAY, RISTF.RISTF_DOCNBR2, RISTF.DT_ID2, RISTF.RISTF_EMAIL, RISTF.RISTF_TEL_AREACODE,
                                                         RISTF.RISTF_TEL_NUMBER, RISTF.RISTF_GENDER, RISTF.FG_ID, RISTF.SC_ID, RISTF.RISTF_STATUSGENERATIONCARD
                                                     FROM
                                                         RECHARGEINFO RI INNER JOIN RECHARGEINFOSTAFFS RISTF ON RISTF.RI_ID = RI.RI_ID
                                                     WHERE
                                                         RI.RI_STATUS = 'A'
                                                     AND
                                                         RISTF.RISTF_STATUS = 'A'
                                                     AND
                                                         RI.USR_ID = >>USR_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona os atributos da classe caso exista um cartao ativo
        /// </summary>
        #region gHasCard
        private const string gHasCard = @"SELECT
                                              RI_ID
                                          FROM
                                              RECHARGEINFO RI INNER JOIN CARDSXUSERS CRDUSR ON CRDUSR.USR_ID = RI.USR_ID
                                          WHERE
                                              RI.RI_ID = >>RI_ID
                                              AND CRDUSR.CRDUSR_STATUS IN ('T','A','H')";
        #endregion

        /// <summary>
        /// Esta Query seleciona os atributos da classe verificar se possui uma carga ou conciliação
        /// </summary>
        #region gHasRechargeOrder
        private const string gHasRechargeOrder = @"SELECT   RI.RI_ID
                                                     FROM   RECHARGEINFO RI 
                                               INNER JOIN   RECHARGEORDERDT ROD 
                                                       ON   ROD.RI_ID = RI.RI_ID
                                               INNER JOIN   RECHARGEORDERMT ROM 
                                                       ON   ROM.ROM_TRANID = ROD.ROM_TRANID
                                                      AND   ROM.PRV_ID     = ROD.PRV_ID
                                                      AND   ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                                    WHERE   RI.RI_ID = >>RI_ID
                                                      AND   ROM.ROM_STATUS <> 'D'
                                                      AND   ROM.ROM_RECSTAT = 'A'";
        #endregion
        #region gLoadCardFromUser
        /// <summary>
        /// Loads the cards linked to the user behind one beneficiary record, for a single card
        /// design. The RI_ID only leads to the user through RECHARGEINFO, so if the beneficiary
        /// record is missing no rows come back, even when the user holds cards. Status 'I' is
        /// included together with 'T', 'A' and 'H', so replaced or inactive cards are returned too.
        /// Callers that need only usable cards must filter on CRDUSR_STATUS themselves. Rows are
        /// ordered by CRD_SNR descending, so a caller that reads only the first row gets the card
        /// with the highest serial number for that design. Zero rows means the user has no card of
        /// that design in any of these four statuses. The &gt;&gt;RI_ID and &gt;&gt;CD_ID markers
        /// are replaced before the text is run and must each hold a single value, because both are
        /// compared with '=' and not IN.
        /// </summary>
        private const string gLoadCardFromUser = @"SELECT
                                                       CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRDUSR.CRDUSR_STATUS
                                                   FROM
                                                       RECHARGEINFO RI INNER JOIN CARDSXUSERS CRDUSR ON CRDUSR.USR_ID = RI.USR_ID
                                                   WHERE
                                                       RI.RI_ID = >>RI_ID
                                                       AND CRDUSR.CD_ID = >>CD_ID
                                                       AND CRDUSR.CRDUSR_STATUS IN ('T','A','H','I')
                                                       ORDER BY CRD_SNR DESC";
        #endregion

        #region gLoadCardFromUserByUserId
        /// <summary>
        /// Same column list, status set and ordering as gLoadCardFromUser, but it filters
        /// CARDSXUSERS directly by USR_ID. It does not need a RECHARGEINFO row, so it still finds a
        /// user's cards before a beneficiary record exists for that user. Keep the two status lists
        /// and the CRD_SNR DESC ordering in step, or the two load paths will choose different cards
        /// for the same user.
        /// </summary>
        private const string gLoadCardFromUserByUserId = @"SELECT
                                                       CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRDUSR.CRDUSR_STATUS
                                                   FROM
                                                       CARDSXUSERS CRDUSR
                                                   WHERE
                                                       CRDUSR.USR_ID = >>USR_ID
                                                       AND CRDUSR.CD_ID = >>CD_ID
                                                       AND CRDUSR.CRDUSR_STATUS IN ('T','A','H','I')
                                                       ORDER BY CRD_SNR DESC";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo USERS para retornar todos os cartoes validos
        /// </summary>
        /// <history>
        /// Criado método que busca os cartoes validos de um usuario.
        /// </history>
        #region gLoadCardFromUser_NumberOfCards
        private const string gLoadCardFromUser_NumberOfCards = @"SELECT CRDUSR.ISS_ID,
                                                                                                     CRDUSR.CD_ID,
                                                                                                     CRDUSR.CRD_SNR,
                                                                                                     CRDUSR.USR_ID,
                                                                                                     CRDUSR.CRDUSR_STATUS
                                                                                                FROM CARDSXUSERS CRDUSR
                                                                                               WHERE CRDUSR.USR_ID = >>USR_ID
                                                                                                 AND CRDUSR.CD_ID IN (#CDID#)
                                                                                                 AND CRDUSR.CRDUSR_STATUS <> 'I'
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
                                                                                                                AND CRDUSRAPP.APP_ID  IN (#APPLICATIONS#)
                                                                                                                    ) ";
        #endregion

        /// <summary>
        /// Esta Query seleciona o atributo RI_ID da recharge info para o metodo GetRechargeInfoByCardAndProvider
        /// </summary>
        /// <history>
        /// Criado método para buscar RI_ID por cartão e provedor .
        /// </history>
        #region gGetRechargeInfoByCardAndProvider
        private const string gGetRechargeInfoByCardAndProvider = @"SELECT RI.RI_ID
                                                                     FROM RECHARGEINFO RI 
                                                                    INNER JOIN USERS USR 
                                                                       ON RI.USR_ID = USR.USR_ID
                                                                    INNER JOIN CARDSXUSERS CRDUSR 
                                                                       ON CRDUSR.USR_ID = USR.USR_ID
                                                                    INNER JOIN PROVIDERS PRV
                                                                       ON PRV.PRV_ID = RI.PRV_ID
                                                                    WHERE CRDUSR.ISS_ID = >>ISS_ID
                                                                      AND CRDUSR.CD_ID = >>CD_ID
                                                                      AND CRDUSR.CRD_SNR = >>CRD_SNR  
                                                                      AND PRV.PRV_ID = >>PRV_ID
                                                                      AND RI.RI_STATUS = 'A'";
        #endregion

        /// <summary>
        /// Esta Query seleciona os atributos da classe com Cartão em um único dia
        /// através de um ONLOAD    
        /// </summary>
        /// <history>
        /// Criado mótodo de ONLOAD, busca Cartões .
        /// </history>
        #region QUERYCONSTRUCTORLISTITEMPED
        private const string QUERYCONSTRUCTORLISTITEMPED = @"SELECT RI.RI_ID,
                                                                    RI.PRV_ID,
                                                                    RI.USR_ID,
                                                                    RI.UT_ID,
                                                                    RI.USRUT_SEQNBR,
                                                                    RI.RI_QTYPERDAY,
                                                                    RI.RI_STATUS,
                                                                    RI.RI_REGDATE,
                                                                    RI.RI_REGUSER,
                                                                    RI.RI_TEMP,
                                                                    RI.RI_CARDTYPE,
                                                                    RI.RDT_ID,
                                                                    RI.CD_ID AS RI_CD_ID,
                                                                    RI.CTE_ID AS RI_CTE_ID,
                                                                    RI.RI_EXTERNALCRDINTSNR,
                                                                    RI.RI_EXTERNALPRODUCTID,
                                                                    RISTF.RI_ID,
                                                                    RISTF.RISTF_ID,
                                                                    RISTF.PRV_ID,
                                                                    RISTF.PRVGRP_SEQNBR,
                                                                    RISTF.DT_ID,
                                                                    RISTF.RISTF_NAME,
                                                                    RISTF.RISTF_BIRTHDATE,
                                                                    RISTF.RISTF_NAMEMOTHER,
                                                                    RISTF.RISTF_DOCNBR,
                                                                    RISTF.RISTF_HRID,
                                                                    RISTF.RISTF_QTDPERDAY,
                                                                    RISTF.RISTF_STATUS,
                                                                    RISTF.RISTF_REGDATE,
                                                                    RISTF.RISTF_REGUSER,
                                                                    RISTF.RISTF_ST_CODE,
                                                                    RISTF.RISTF_ADDRESS,
                                                                    RISTF.RISTF_ADDNBR,
                                                                    RISTF.RISTF_ADDCOMP,
                                                                    RISTF.RISTF_DISTRICT,
                                                                    RISTF.RISTF_CITY,
                                                                    RISTF.RISTF_ZIP,
                                                                    RISTF.RISTF_DOCNBR2,
                                                                    RISTF.DT_ID2,
                                                                    RISTF.RISTF_EMAIL,
                                                                    RISTF.RISTF_TEL_AREACODE,
                                                                    RISTF.RISTF_TEL_NUMBER,
                                                                    RISTF.RISTF_GENDER,
                                                                    RISTF.FG_ID,
                                                                    RISTF.SC_ID,
                                                                    CRDUSR.CD_ID,
                                                                    CRDUSR.CRD_SNR,
                                                                    CRDUSR.ISS_ID,
                                                                    CRDUSR.CRDUSR_STATUS
                                                               FROM RECHARGEINFO RI
                                                               LEFT JOIN (SELECT RISTF.RI_ID,
                                                                                 RISTF.RISTF_ID,
                                                                                 RISTF.PRV_ID,
                                                                                 RISTF.PRVGRP_SEQNBR,
                                                                                 RISTF.DT_ID,
                                                                                 RISTF.RISTF_NAME,
                                                                                 RISTF.RISTF_BIRTHDATE,
                                                                                 RISTF.RISTF_NAMEMOTHER,
                                                                                 RISTF.RISTF_DOCNBR,
                                                                                 RISTF.RISTF_HRID,
                                                                                 RISTF.RISTF_QTDPERDAY,
                                                                                 RISTF.RISTF_STATUS,
                                                                                 RISTF.RISTF_REGDATE,
                                                                                 RISTF.RISTF_REGUSER,
                                                                                 RISTF.RISTF_ST_CODE,
                                                                                 RISTF.RISTF_ADDRESS,
                                                                                 RISTF.RISTF_ADDNBR,
                                                                                 RISTF.RISTF_ADDCOMP,
                                                                                 RISTF.RISTF_DISTRICT,
                                                                                 RISTF.RISTF_CITY,
                                                                                 RISTF.RISTF_ZIP,
                                                                                 RISTF.RISTF_DOCNBR2,
                                                                                 RISTF.DT_ID2,
                                                                                 RISTF.RISTF_EMAIL,
                                                                                 RISTF.RISTF_TEL_AREACODE,
                                                                                 RISTF.RISTF_TEL_NUMBER,
                                                                                 RISTF.RISTF_GENDER,
                                                                                 RISTF.FG_ID,
                                                                                 RISTF.SC_ID
                                                                            FROM RECHARGEINFOSTAFFS RISTF
                                                                           WHERE RISTF.RISTF_STATUS = 'A'
                                                                              OR (RISTF.RISTF_STATUS = 'I'
                                                                             AND RISTF.RISTF_ID = (SELECT MAX(RISTF_ID)
                                                                                                     FROM RECHARGEINFOSTAFFS RS 
                                                                                                    WHERE RISTF.RI_ID = RS.RI_ID
                                                                                                      AND RS.RISTF_STATUS = 'I')
                                                                             AND (SELECT COUNT(1)
                                                                                    FROM RECHARGEINFOSTAFFS RS2
                                                                                   WHERE RISTF.RI_ID = RS2.RI_ID
                                                                                     AND RS2.RISTF_STATUS = 'A') = 0)) RISTF 
                                                                 ON RI.RI_ID = RISTF.RI_ID 
                                                               LEFT JOIN CARDSXUSERS CRDUSR 
                                                                 ON RI.USR_ID = CRDUSR.USR_ID 
                                                                AND CRDUSR.CRDUSR_STATUS IN ('A')
                                                                AND CRDUSR.CD_ID IN (>>CD_IDS)
                                                              WHERE RI.RI_ID= >>RI_ID
                                                               AND (
                                                               
                                                                       -1 = >>APP_ID
                                                                       
                                                                     OR
                                                                     
                                                                       EXISTS(SELECT 'X'
                                                                                FROM CARDSXUSERSXAPPLICATIONS APP
                                                                               WHERE APP.ISS_ID     = CRDUSR.ISS_ID
                                                                                 AND APP.CD_ID      = CRDUSR.CD_ID
                                                                                 AND APP.CRD_SNR    = CRDUSR.CRD_SNR
                                                                                 AND APP.USR_ID     = CRDUSR.USR_ID
                                                                                 AND APP.CI_ID      = CRDUSR.CI_ID
                                                                                 AND APP.APP_ISS_ID = CRDUSR.ISS_ID
                                                                                 AND APP.APP_ID     = >>APP_ID)
                                                                     OR
                                                                      
                                                                       (CRDUSR.ISS_ID IS NULL 
                                                                        AND CRDUSR.CD_ID IS NULL
                                                                        AND CRDUSR.CRD_SNR IS NULL)
                                                                        
                                                                   )";
        #endregion

        /// <summary>
        /// Esta Query seleciona os APPS ID e ISS_ID para o metodo GetAppsIdAndIssIdByCdIdAndCteId
        /// </summary>
        /// <history>
        /// Criado metodo para buscar APP_ID e ISS_ID por CD_ID e CTE_ID .
        /// </history>
        #region GETAPPSIDANDISSIDBYCDIDANDCTEID
        private const string GETAPPSIDANDISSIDBYCDIDANDCTEID = @"
                                    SELECT CDA.ISS_ID, 
                                           CDA.APP_ID
                                      FROM CARDDESIGNXAPPLICATIONS CDA 
                                INNER JOIN CARDTEMPLATESXAPPLICATIONS CTEA 
                                        ON CTEA.ISS_ID = CDA.ISS_ID 
                                       AND CTEA.APP_ID = CDA.APP_ID
                                     WHERE CDA.CD_ID = >>CD_ID 
                                       AND CTEA.CTE_ID = >>CTE_ID
                                       AND CDA.APP_ID = >>APP_ID
                                       AND CDA.ISS_ID = >>ISS_ID";
        #endregion

        /// <summary>
        /// Esta Query seleciona os atributos da classe com Cartão em um único dia
        /// através de um ONLOAD    
        /// </summary>
        #region gQueryRechargeInfoWithoutActiveCard
        private const string gQueryRechargeInfoWithoutActiveCard = @"SELECT
                                                                RECHARGEINFOSTAFFS.RI_ID,
                                                                RECHARGEINFO.RI_STATUS,                                                            
                                                                RECHARGEINFOSTAFFS.RISTF_NAME,
                                                                RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER,
                                                                RECHARGEINFOSTAFFS.RISTF_DOCNBR,
                                                                RECHARGEINFO.PRV_ID,
                                                                RECHARGEINFOSTAFFS.PRVGRP_SEQNBR,   
                                                                PROVIDERGROUPS.PRVGRP_DESC,                                                         
                                                                RECHARGEINFO.USR_ID,
                                                                RECHARGEINFO.UT_ID,                                                                    
                                                                (SELECT COUNT(1)
                                                                 FROM 
                                                                    CARDSXUSERS
                                                                 WHERE 
                                                                    RECHARGEINFO.CD_ID = CARDSXUSERS.CD_ID                                                               
                                                                    AND RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID) AS NUMBEROFCARDS                                                        
                                                            FROM
                                                                RECHARGEINFO
                                                                INNER JOIN RECHARGEINFOSTAFFS ON RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS = 'A'
                                                                LEFT JOIN PROVIDERGROUPS ON (RECHARGEINFOSTAFFS.PRVGRP_SEQNBR = PROVIDERGROUPS.PRVGRP_SEQNBR AND RECHARGEINFO.PRV_ID = PROVIDERGROUPS.PRV_ID)
                                                                LEFT OUTER JOIN CARDSXUSERS ON RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID AND CARDSXUSERS.CRDUSR_STATUS IN('A', 'T') AND CARDSXUSERS.CD_ID IN({0})                                                           
                                                                LEFT OUTER JOIN CARDORDERDT ON RECHARGEINFO.RI_ID = CARDORDERDT.RI_ID AND (CARDORDERDT.COM_ID IN (SELECT CARDORDERMT.COM_ID FROM CARDORDERMT WHERE COM_STATUS IN('N'))
                                                                                                                                           OR CARDORDERDT.COM_ID IN (SELECT CARDORDERMT.COM_ID FROM CARDORDERMT WHERE COM_STATUS IN('P')) AND CARDORDERDT.CRD_SNR IS NULL)
                                                                                                                                                
                                                            WHERE
                                                                RECHARGEINFO.PRV_ID = >>PRV_ID                                                            
                                                                AND CARDSXUSERS.USR_ID IS NULL AND CARDORDERDT.RI_ID IS NULL";
        #endregion

        /// <summary>
        /// Unlike the other query texts this one is public, so code outside the class can read and
        /// run it. It returns one row per linked card for every active beneficiary of the provider.
        /// A beneficiary with several cards therefore appears several times, and one with no card
        /// does not appear at all, because both joins are inner. Card status and card design are
        /// not filtered, so blocked and inactive cards are listed along with active ones. Only the
        /// beneficiary record has to be active ('A').
        /// </summary>
        public const string gQueryRechargeInfoWithCard = @"SELECT
                                                              CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRDUSR.CRDUSR_DATERECORD, CRDUSR.CRDUSR_STATUS, USR.USR_NAME
                                                           FROM
                                                              RECHARGEINFO RI INNER JOIN USERS USR ON RI.USR_ID = USR.USR_ID
                                                              INNER JOIN CARDSXUSERS CRDUSR ON CRDUSR.USR_ID = USR.USR_ID
                                                           WHERE
                                                              PRV_ID = >>PRV_ID AND
                                                              RI.RI_STATUS = 'A'";

        #region Atributos
        /// <summary>
        /// Key of the RECHARGEINFO row, and the value most texts here take through &gt;&gt;RI_ID.
        /// The constructor queries return two columns named RI_ID, one from RECHARGEINFO and one
        /// from RECHARGEINFOSTAFFS. In QUERYCONSTRUCTORUNIQUE and QUERYCONSTRUCTORLISTITEMPED the
        /// staff side is a left join. So when a record has no qualifying staff row, the second
        /// RI_ID is null while the first still holds the key. QUERYRIIDFROMUSER finds this key from
        /// a user id and can return more than one row, because the query itself does not limit a
        /// user to one record.
        /// </summary>
        private decimal _RI_ID;
        /// <summary>
        /// Daily quantity kept on the RECHARGEINFO row itself. The staff table has its own
        /// RISTF_QTDPERDAY column, and both staff-row inserts write null into it. For staff rows
        /// made by those inserts, the per-day figure is therefore found only here. The constructor
        /// queries return both columns side by side as separate values.
        /// </summary>
        private decimal _RI_QTYPERDAY;
        /// <summary>
        /// Only QUERYCONSTRUCTORUNIQUE and QUERYCONSTRUCTORLISTITEMPED select this column. The
        /// other constructor queries leave it at its default of zero.
        /// </summary>
        private decimal _RI_EXTERNALCRDINTSNR;
        /// <summary>
        /// Loaded only by the same two queries as _RI_EXTERNALCRDINTSNR, so it is zero after the
        /// other loads.
        /// </summary>
        private decimal _RI_EXTERNALPRODUCTID;
        /// <summary>
        /// Date of birth from the chosen staff row; both inserts copy it from USERS.USR_BIRTHDATE.
        /// As a plain DateTime it cannot hold a database null, which the constructor queries return
        /// when the left join finds no staff row. Its unset value is DateTime.MinValue, so a
        /// missing date and an unset field look the same.
        /// </summary>
        private DateTime _RISTF_BIRTHDATE;
        /// <summary>
        /// Mother's name from the staff row, copied from USERS.USR_NAMEMOTHER when a staff row is
        /// inserted; QUERYUSERDATA and QUERYUSERDATAUPDATE read the same user column directly. The
        /// Oracle insert copies only users whose USR_STATUS is neither 'I' nor 'H', while the SQL
        /// Server form has no status filter on the user. For example, a user in status 'I' with one
        /// active type 6 document gets no row from the Oracle form and one row from the SQL Server
        /// form.
        /// </summary>
        private string _RISTF_NAMEMOTHER;
        /// <summary>
        /// Beneficiary name from the staff row, copied from USERS.USR_NAME by both inserts.
        /// QUERYCONSTRUCTORLAYOUT0800 returns it as the only staff column, next to the card key and
        /// a few RECHARGEINFO columns, so after that load the other staff fields stay unset.
        /// gQueryRechargeInfoWithoutActiveCard also returns it. That query lists a provider's
        /// records that have no 'A' or 'T' card in the designs put into {0}. It also drops any
        /// record with a CARDORDERDT row whose order has COM_STATUS 'N', or has 'P' with no CRD_SNR
        /// yet.
        /// </summary>
        private string _RISTF_NAME;
        /// <summary>
        /// The first document type. The duplicate checks match a beneficiary if either DT_ID with
        /// RISTF_DOCNBR or DT_ID2 with RISTF_DOCNBR2 is equal, so each number must stay paired with
        /// its own type.
        /// </summary>
        private decimal _DT_ID;
        /// <summary>
        /// Document number paired with _DT_ID. QUERYCONSTRUCTORUNIQUEOVERLOAD,
        /// QUERYCONSTRUCTORUNIQUEOVERLOAD2 and QUERYCONSTRUCTORLAYOUT0800 look up a beneficiary by
        /// this pair on an active staff row, with no provider filter. So the same document held
        /// under two providers returns two records. The inserts make one staff row per active user
        /// document of type 1 or 6. In the SQL Server form, ROW_NUMBER ordered by DT_ID gives a
        /// type 1 row RISTF_ID 1 and a type 6 row RISTF_ID 2 for a user holding both.
        /// </summary>
        private string _RISTF_DOCNBR;
        /// <summary>
        /// Read from RISTF_HRID by the constructor queries and gGetAddressByUserId, and both
        /// inserts write null into it. QUERYCONSTRUCTORUNIQUE and QUERYCONSTRUCTORLISTITEMPED take
        /// every active staff row of the record. When the record has no active row, they take only
        /// the inactive row with the highest RISTF_ID. For example, a record with inactive rows 1
        /// and 2 and no active one loads row 2.
        /// </summary>
        private string _RISTF_HRID;
        /// <summary>
        /// Provider object held next to the plain _PRV_ID and _PRV_DESC values. The query texts
        /// here return the provider only as the PRV_ID number. gGetRechargeInfoByCardAndProvider
        /// joins PROVIDERS only to require that the id exists, and returns RI_ID alone.
        /// </summary>
        private Provider provider;
        /// <summary>
        /// Card linked to the beneficiary's user. The constructor queries return its key as
        /// CARDSXUSERS ISS_ID, CD_ID and CRD_SNR, plus CRDUSR_STATUS. All three key parts are
        /// needed to name one card, as the EXISTS checks and gGetRechargeInfoByCardAndProvider
        /// match on the full triple. Because CARDSXUSERS is left-joined, these columns are null
        /// when the user has no card of the listed designs. QUERYCONSTRUCTORLISTITEMPED keeps such
        /// a row explicitly through its all-null branch. It accepts only cards in status 'A', while
        /// the other constructor queries skip 'I' and 'H'.
        /// </summary>
        private Card card;
        /// <summary>
        /// None of the query texts in this class select a column by this name, so it is not filled
        /// from their results.
        /// </summary>
        private string _CardCode;
        /// <summary>
        /// This is the card design set on the beneficiary record. The queries return it under the
        /// alias RI_CD_ID so it does not clash with CARDSXUSERS.CD_ID, the design of the card
        /// actually linked. It is nullable because RECHARGEINFO.CD_ID may be empty.
        /// </summary>
        private Nullable<decimal> _CD_ID;
        /// <summary>
        /// This is the card template set on the beneficiary record, returned under the alias
        /// RI_CTE_ID. GETAPPSIDANDISSIDBYCDIDANDCTEID pairs it with the design to find the allowed
        /// issuer and application pairs.
        /// </summary>
        private Nullable<decimal> _CTE_ID;
        /// <summary>
        /// The issuer of the application used for recharge. It is nullable so that "not chosen" can
        /// be kept apart from a real issuer id.
        /// </summary>
        private Nullable<decimal> _ISS_ID_RECHARGE;
        /// <summary>
        /// The application used for recharge, paired with _ISS_ID_RECHARGE. Together they must
        /// match a CARDDESIGNXAPPLICATIONS row for the design.
        /// </summary>
        private Nullable<decimal> _APP_ID_RECHARGE;
        /// <summary>
        /// Provider that owns the beneficiary record. Both inserts copy RECHARGEINFO.PRV_ID into
        /// the new staff row, so the RI.PRV_ID and RISTF.PRV_ID values returned together agree for
        /// those rows. QUERYCOUNTRECHARGEINFOSTAFFS and its CD_ID variant count duplicate documents
        /// only within this provider. QUERYCOUNTRECHARGEINFOBYDYNAMICDOCUMENT counts across all
        /// providers. Passing -1 as &gt;&gt;CD_ID makes the variant count the same rows as
        /// QUERYCOUNTRECHARGEINFOSTAFFS.
        /// </summary>
        private decimal _PRV_ID;
        /// <summary>
        /// Provider description. No query text in this class selects a provider description column,
        /// so it is not filled from their results.
        /// </summary>
        private string _PRV_DESC;
        /// <summary>
        /// This is the staff row key. The constructor queries return it as RISTF.RISTF_ID, and the
        /// Oracle insert fills it with ROWNUM, so the value is 1 for the first row inserted in a
        /// statement.
        /// </summary>
        private decimal RISTF_ID;
        /// <summary>
        /// Provider group sequence from the staff row, which both inserts set to null.
        /// gQueryRechargeInfoWithoutActiveCard left-joins PROVIDERGROUPS on this value together
        /// with PRV_ID. A null or unmatched group therefore still returns the beneficiary, just
        /// with PRVGRP_DESC empty.
        /// </summary>
        private decimal _PRVGRP_SEQNBR;
        /// <summary>
        /// Group description. Among these texts only gQueryRechargeInfoWithoutActiveCard selects
        /// PRVGRP_DESC, and it is null there when the staff row has no matching group for the
        /// provider.
        /// </summary>
        private string _PRVGRP_DESC;
        /// <summary>
        /// Typed form of a document type, kept apart from the numeric _DT_ID and _DT_ID2. The query
        /// texts compare DT_ID with plain numbers, such as the fixed 6 in QUERYUSR_IDUSERDOCUMENTS
        /// and the set 1 and 6 in the inserts and QUERYUSERDATAUPDATE. So the enum must be turned
        /// into the matching number before it is put into a text.
        /// </summary>
        private RechargeInfoDocumentType _documentType;
        /// <summary>
        /// Held as an enum, but the queries compare RI_STATUS with the characters 'A' and 'D'. Any
        /// mapping must turn the enum into those codes before the value is substituted.
        /// </summary>
        private RechargeInfoStatus _RI_STATUS;
        /// <summary>
        /// E-mail copied into a new staff row by a scalar subquery over the user's active
        /// USEREMAILS rows. It takes one row with ROWNUM = 1 in the Oracle form and with TOP 1 in
        /// the SQL Server form. Neither form has an ORDER BY, so when there are several active
        /// addresses the database decides which one is taken. With none, the subquery returns no
        /// row and the column is null.
        /// </summary>
        private string _RISTF_EMAIL;
        /// <summary>
        /// Telephone number, taken by its own scalar subquery over active USERTELEPHONES rows and
        /// null when there are none. The two insert forms list RISTF_TEL_AREACODE and
        /// RISTF_TEL_NUMBER in opposite order, and each select list follows its own column list. A
        /// reorder in one column list must be copied into its select list, or the area code and
        /// number are swapped.
        /// </summary>
        private string _RISTF_TEL_NUMBER;
        /// <summary>
        /// Area code from a separate scalar subquery over active USERTELEPHONES rows, apart from
        /// the one that fetches the number; it is null when the user has no active telephone.
        /// </summary>
        private string _RISTF_TEL_AREACODE;
        /// <summary>
        /// Copied from USERS.USR_GENDER by both inserts; QUERYUSERDATA and QUERYUSERDATAUPDATE also
        /// return USR_GENDER for the user.
        /// </summary>
        private string _RISTF_GENDER;
        /// <summary>
        /// Nullable because USERS.FG_ID can be empty and is copied as it is into the staff row.
        /// </summary>
        private Nullable<decimal> _FG_ID;
        /// <summary>
        /// Nullable for the same reason as _FG_ID, using USERS.SC_ID.
        /// </summary>
        private Nullable<decimal> _SC_ID;
        /// <summary>
        /// Nullable because QUERYFORUSERTYPESEQNBR may find no USERSXUSERTYPES row for the user and
        /// user type.
        /// </summary>
        private Nullable<decimal> _USRUT_SEQNBR;
        /// <summary>
        /// No query text in this class selects a balance column, so it is not filled from their
        /// results.
        /// </summary>
        private decimal _CARD_BALANCE;
        /// <summary>
        /// First of the address fields, RISTF_ST_CODE through RISTF_ZIP. Neither insert names the
        /// address columns, so staff rows they create have no address. QUERYUSERDATAUPDATE returns
        /// the user's active USERADDRESSES columns, and gGetAddressByUserId reads the address from
        /// active staff rows of active records. The USERADDRESSES and USERDOCUMENTS joins multiply
        /// rows. For example, two active addresses and active documents of types 6 and 1 give four
        /// rows.
        /// </summary>
        private string _RISTF_ST_CODE;
        /// <summary>
        /// Street part of the address; the inserts leave it empty and QUERYUSERDATAUPDATE returns
        /// the user's USRADD_ADDRESS next to it.
        /// </summary>
        private string _RISTF_ADDRESS;
        /// <summary>
        /// Address number held as a string, like USRADD_ADDNBR in QUERYUSERDATAUPDATE, so a value
        /// that is not only digits can still be stored.
        /// </summary>
        private string _RISTF_ADDNBR;
        /// <summary>
        /// Address complement; filled only by the address-reading texts, never by the inserts.
        /// </summary>
        private string _RISTF_ADDCOMP;
        /// <summary>
        /// District of the address; QUERYUSERDATAUPDATE returns USRADD_DISTRICT for it.
        /// </summary>
        private string _RISTF_DISTRICT;
        /// <summary>
        /// City of the address; QUERYUSERDATAUPDATE returns USRADD_CITY for it.
        /// </summary>
        private string _RISTF_CITY;
        /// <summary>
        /// Postal code kept as a string, so leading zeros are not lost; QUERYUSERDATAUPDATE returns
        /// USRADD_ZIP for it.
        /// </summary>
        private string _RISTF_ZIP;
        /// <summary>
        /// The second document type, paired with _RISTF_DOCNBR2. QUERYUSERDATAUPDATE defaults it to
        /// 1 and the number to '000' when the user has no active document of type 1.
        /// </summary>
        private decimal _DT_ID2;
        /// <summary>
        /// Second document number, matched together with _DT_ID2 in the duplicate counts. In
        /// QUERYUSERDATAUPDATE the second pair comes from a separate join limited to type 1
        /// documents, and rows are sorted by USERDOCUMENTS.DT_ID descending. For a user with an
        /// active type 6 document X and type 1 document Y, the first row holds DT_ID 6 with X and
        /// DT_ID2 1 with Y, and a second row holds Y in both pairs. With only Y, every row holds Y
        /// in both pairs. With no document, the first pair falls back to 6 and '000'.
        /// </summary>
        private string _RISTF_DOCNBR2;
        /// <summary>
        /// Only gGetAddressByUserId selects this column, so it stays unset after the other loads.
        /// </summary>
        private string _RISTF_STATUSGENERATIONCARD;
        #endregion
    }

}
