-- Bank slips, remittance files and payment orders: the pages under Seltefen/Admin/BankStatement.
-- Loaded before db/900_tables.sql, so CEDENTE and SCHEDULEDPAYMENTS stand
-- here with the columns the pages' queries read that their TableDefinitions lack (CED_BILLETCOMPONENT,
-- CED_FATORVCTO, CED_HASPARTICULARCONTRACT, CED_LOGOURL; SP.UPBC_ID; ROM.PRL_ID, ROM.PRVGRP_SEQNBR,
-- ROM_RELEASEDATE, ROM_PAYMENTDATE; UPBC.DT_ID, and UPBC_BILLETHTML holding a whole slip).
-- The rows of the pages (but payee 10, here) are in db/960_bankstatement.sql, which loads after db/900_tables.sql.

-- CedenteTd: the payees (bank accounts that issue the slips)
CREATE TABLE CEDENTE (
  BK_ID                     NUMBER(18)    NOT NULL,
  CED_ID                    NUMBER(18)    NOT NULL,
  BK_ID_CED_ID              VARCHAR2(255),
  CED_DESC                  VARCHAR2(255),
  CED_DESCSHORT             VARCHAR2(255),
  CED_AGENCY                VARCHAR2(255),
  CED_CC                    VARCHAR2(255),
  CED_CODCEDENTE            VARCHAR2(255),
  CED_ESPECIE               VARCHAR2(255),
  CED_DOCNUMBER             VARCHAR2(255),
  CED_OBS01                 VARCHAR2(255),
  CED_OBS02                 VARCHAR2(255),
  CED_OBS03                 VARCHAR2(255),
  CED_OBS04                 VARCHAR2(255),
  CED_OBS05                 VARCHAR2(255),
  CED_LOCALPGTO             VARCHAR2(255),
  CED_ACEITE                VARCHAR2(255),
  CED_USOBANCO              VARCHAR2(255),
  CED_CARTEIRA              VARCHAR2(255),
  CED_QTDE                  NUMBER,
  CED_INSTRUCT1             VARCHAR2(1000),
  CED_INSTRUCT2             VARCHAR2(1000),
  CED_STATUS                VARCHAR2(1)   DEFAULT 'A',
  CED_REGDATE               DATE          DEFAULT SYSDATE,
  CED_REGUSER               VARCHAR2(255),
  CED_FIMNOSSONUMERO        VARCHAR2(255),
  CED_ARQUIVOLICENCA        VARCHAR2(255),
  CED_REGEXNOSSONUMERO      VARCHAR2(255),
  CED_TAXAADMINISTRATIVA    NUMBER,
  CED_VALORBOLETO           NUMBER,
  CED_PENALTYTYPE           NUMBER,
  CED_PENALTYVALUE          NUMBER,
  CED_INTERESTTYPE          NUMBER,
  CED_INTERESTVALUE         NUMBER,
  CED_SPFMSEQ               NUMBER,
  CED_ADDRESS               VARCHAR2(255),
  CED_CODPART1              NUMBER,
  CED_CODPART2              NUMBER,
  CED_CODPART3              NUMBER,
  CED_CODPART4              NUMBER,
  CED_PERCPART1             NUMBER,
  CED_PERCPART2             NUMBER,
  CED_PERCPART3             NUMBER,
  CED_PERCPART4             NUMBER,
  -- 1 or 2: slips and remittance files through Boleto.Net; any other value: through CobreBemX
  CED_BILLETCOMPONENT       VARCHAR2(1),
  CED_FATORVCTO             NUMBER,
  CED_HASPARTICULARCONTRACT NUMBER,
  CED_LOGOURL               VARCHAR2(255),
  CONSTRAINT PK_CEDENTE PRIMARY KEY (BK_ID, CED_ID)
);

-- ScheduledPaymentTd: the payment orders (slips); UPBC_ID ties a slip to its usage-plan bill closure.
CREATE TABLE SCHEDULEDPAYMENTS (
  SP_ID                 NUMBER(18)    NOT NULL,
  BK_ID                 NUMBER(18),
  CED_ID                NUMBER(18),
  NN_ID                 NUMBER(18),
  PRV_ID                NUMBER(18),
  SP_VALUE              NUMBER,
  SP_DTVCTO             DATE,
  SP_DTPROCESS          DATE,
  SP_STATUS             VARCHAR2(1),
  SP_REGDATE            DATE,
  SP_REGUSER            VARCHAR2(255),
  SP_TAXAADMINISTRATIVA NUMBER,
  SP_VALORBOLETO        NUMBER,
  SP_ROMTRANID          NUMBER,
  SP_DTCREDIT           DATE,
  SP_DTPAYMENT          DATE,
  SP_TYPE               NUMBER,
  SP_NN                 NUMBER,
  OD_ID                 NUMBER(18),
  COM_ID                NUMBER(18),   -- the card order a slip charges (ProcessReturnBankFile, ScheduledPayments)
  SP_ACTION             NUMBER,
  SP_INTERESTTYPE       NUMBER,
  SP_PENALTYTYPE        NUMBER,
  SP_INTERESTAMNT       NUMBER,
  SP_PENALTYAMNT        NUMBER,
  SP_PAIDVALUE          NUMBER,
  SP_ORDERSTATUS        NUMBER,
  SPT_ID                NUMBER(18),
  SP_SERVICEFEE         NUMBER,
  SP_DISCOUNTAMNT       NUMBER,
  SP_FILEGENERATED      NUMBER,
  SP_DELIVERYTAX        NUMBER,
  SP_PAIDTOTALVALUE     NUMBER,
  SP_PAIDINTERESTVALUE  NUMBER,
  SP_PAIDPENALTYVALUE   NUMBER,
  FL_UPDONLYSTATUS      NUMBER,
  SP_OVERDUEPENALTYAMNT NUMBER,
  SP_PART1VALUE         NUMBER,
  SP_PART2VALUE         NUMBER,
  SP_PART3VALUE         NUMBER,
  SP_PART4VALUE         NUMBER,
  UPBC_ID               NUMBER(18),
  CONSTRAINT PK_SCHEDULEDPAYMENTS PRIMARY KEY (SP_ID)
);

-- The recharge taxes (RechargeTaxesMt, RechargeTaxesDt) and the taxes of a scheduled payment
-- (ScheduledPaymentsXRechTaxesDt), which the pending-slip queries join (ScheduledPaymentsQd).
CREATE TABLE RECHARGETAXESMT (
  RTXM_ID           NUMBER(10)    NOT NULL,
  RTXM_TYPE         NUMBER(5),
  RTXM_DESCSHORT    VARCHAR2(50),
  RTXM_DESCLONG     VARCHAR2(200),
  RTXM_COMMENT      VARCHAR2(500),
  RTXM_ZIPCODESTART VARCHAR2(10),
  RTXM_ZIPCODEEND   VARCHAR2(10),
  RTXM_STATUS       CHAR(1)       DEFAULT 'A',
  RTXM_REGDATE      DATE          DEFAULT SYSDATE,
  RTXM_REGUSER      VARCHAR2(50),
  CONSTRAINT PK_RECHARGETAXESMT PRIMARY KEY (RTXM_ID)
);

CREATE TABLE RECHARGETAXESDT (
  RTXM_ID         NUMBER(10)    NOT NULL,
  RTXD_ID         NUMBER(10)    NOT NULL,
  RTXD_STARTDATE  DATE,
  RTXD_PERCENTAGE NUMBER(12,4),
  RTXD_CONDITION  NUMBER(12,2),
  RTXD_STATUS     CHAR(1)       DEFAULT 'A',
  RTXD_REGDATE    DATE          DEFAULT SYSDATE,
  RTXD_REGUSER    VARCHAR2(50),
  CONSTRAINT PK_RECHARGETAXESDT PRIMARY KEY (RTXM_ID, RTXD_ID)
);

CREATE TABLE SCHEDULEDPAYMENTSXRECHTAXESDT (
  SP_ID      NUMBER(18)    NOT NULL,
  RTXM_ID    NUMBER(10)    NOT NULL,
  RTXD_ID    NUMBER(10)    NOT NULL,
  SRTX_VALUE NUMBER(12,2),
  CONSTRAINT PK_SCHEDULEDPAYMENTSXRECHTAX PRIMARY KEY (SP_ID, RTXM_ID, RTXD_ID)
);

-- Payee 10 of bank 1 issues its slips through Boleto.Net (BankStatementGenerator's process); its
-- instruction text takes the values the page puts in for %P1%..%P10%.
INSERT INTO CEDENTE (BK_ID, CED_ID, CED_DESC, CED_DESCSHORT, CED_AGENCY, CED_CC, CED_CODCEDENTE, CED_ESPECIE,
  CED_DOCNUMBER, CED_LOCALPGTO, CED_ACEITE, CED_CARTEIRA, CED_INSTRUCT1, CED_INSTRUCT2, CED_STATUS, CED_REGUSER,
  CED_FIMNOSSONUMERO, CED_ARQUIVOLICENCA, CED_VALORBOLETO, CED_BILLETCOMPONENT, CED_FATORVCTO, CED_HASPARTICULARCONTRACT)
VALUES (1, 10, 'MERCURY TRANSPORTES LTDA', 'MERCURY', '1234-5', '67890-1', '1234567', 'DM', '12345678000199',
  'PAGAVEL EM QUALQUER BANCO ATE O VENCIMENTO', 'N', '17', 'Tarifa %P1%', 'Tarifa do boleto %P2%<br>Nao receber apos o vencimento',
  'A', 'ADMIN', '9999999999', 'cobrebemx.conf', 2.5, '1', 0, 0);

DELIMITER $$

-- ScheduledPaymentsFileMTSeqDo.GetNextSeqSPFM: the sequence of the payee's next remittance file (the
-- highest of its files + 1).
CREATE OR REPLACE PROCEDURE WAEI_SEL_GETNEXTSPFMSEQ(P_PROC_VERSION IN NUMBER, P_RESULT OUT NUMBER,
  P_RESULT_MSG OUT VARCHAR2, P_BK_ID IN NUMBER, P_CED_ID IN NUMBER, P_SPFM_SEQ OUT NUMBER)
AS
BEGIN
  P_RESULT := 0;
  IF P_PROC_VERSION <> 16001 THEN
    P_RESULT := 1;
    P_RESULT_MSG := 'Versão de procedure incompatível: ' || P_PROC_VERSION;
    RETURN;
  END IF;
  SELECT NVL(MAX(SPFM_SEQ), 0) + 1 INTO P_SPFM_SEQ FROM SCHEDULEDPAYMENTSFILEMT
   WHERE BK_ID = P_BK_ID AND CED_ID = P_CED_ID;
END;
$$

DELIMITER ;
