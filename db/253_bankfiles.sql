-- Bank files run from the batch jobs' start:
-- the return files (ProcessReceiveFileBank registers them, ProcessReturnBankFile applies them), the
-- attendance tables of the remittance file's instruction text (ProcessDeliveryFileBank), the payee
-- the jobs' settings name and the SYSTEMPARAMETERS rows they read. The payee, slip and recharge-tax
-- tables are db/111_bankstatement.sql's; bank 600 and its payment mode are in db/952_bankfiles_rows.sql.

-- ReturnFileBank.Add: one row per return file (RFM_STATUSFILE W waiting, A processed, P with
-- inconsistencies, E with errors; ReturnFilesMt), RFM_SEQNBR from SEQUENCES RFM_ID; the totals are
-- written by ProcessReturnBankFile.
CREATE TABLE RETURNFILESMT (
  RFM_FILENAME      VARCHAR2(255) NOT NULL,
  RFM_SEQNBR        NUMBER(18)    NOT NULL,
  RFM_UPLOADDATE    DATE,
  RFM_PROCESSDATE   DATE,
  RFM_STATUSFILE    VARCHAR2(1),
  RFM_STATUS        VARCHAR2(1),
  RFM_REGDATE       DATE,
  RFM_REGUSER       VARCHAR2(50),
  BK_ID             NUMBER(18),
  RFM_SUCCESSAMNT   NUMBER,
  RFM_ERRORAMNT     NUMBER,
  RFM_SUCCESSQTY    NUMBER,
  RFM_ERRORQTY      NUMBER,
  RFM_INCONSISTAMNT NUMBER,
  RFM_INCONSISTQTY  NUMBER,
  CONSTRAINT PK_RETURNFILESMT PRIMARY KEY (RFM_FILENAME, RFM_SEQNBR)
);

-- The file's detail lines: RFD_ID is the line's own sequence number, RFD_STATUS as ReturnFilesDt
-- (W, A, P, E, R registered, T refused, C cancelled), RFD_LINEHASH the SHA-1 that keeps a line from
-- being paid twice.
CREATE TABLE RETURNFILESDT (
  RFM_FILENAME VARCHAR2(255)  NOT NULL,
  RFM_SEQNBR   NUMBER(18)     NOT NULL,
  RFD_ID       NUMBER(18)     NOT NULL,
  RFD_NN       VARCHAR2(50),
  RFD_LINE     VARCHAR2(400),
  RFD_LINEHASH VARCHAR2(40),
  RFD_STATUS   VARCHAR2(1),
  RFD_COMMENT  VARCHAR2(4000),
  CONSTRAINT PK_RETURNFILESDT PRIMARY KEY (RFM_FILENAME, RFM_SEQNBR, RFD_ID)
);
CREATE INDEX IX_RETURNFILESDT_HASH ON RETURNFILESDT (RFD_LINEHASH);

-- The attendances of an order (ProcessDeliveryFileBank.qReturnAttendanceByOrder, read when
-- USEATTDESCONBILLET is 1): call-center attendances, the delivery period of a user type, and the
-- pre-registration attendances (CC_ATENDIMENTO and PREREGISTRATIONATTENDANCE are db/953_batch_calls.sql's).
CREATE TABLE DELIVERYPERIOD (
  DLVP_ID        NUMBER(18) NOT NULL,
  UT_ID          NUMBER(18),
  DLVP_DATESTART DATE,
  DLVP_DATEEND   DATE,
  DLVP_DAYQTY    NUMBER,
  CONSTRAINT PK_DELIVERYPERIOD PRIMARY KEY (DLVP_ID)
);

-- Payee 1 of bank 600 (build/Services/App.config BankId 600, CedenteId 1): component 1 writes its
-- remittance files through Boleto.Net into OutputFilePath/1/ and sends them to the bank's SFTP
-- server; set CED_BILLETCOMPONENT to 0 for CobreBemX, whose licence file is
-- CobreBemXConfigPath + CED_ARQUIVOLICENCA.
INSERT INTO CEDENTE (BK_ID, CED_ID, CED_DESC, CED_DESCSHORT, CED_AGENCY, CED_CC, CED_CODCEDENTE, CED_ESPECIE,
  CED_DOCNUMBER, CED_LOCALPGTO, CED_ACEITE, CED_CARTEIRA, CED_INSTRUCT1, CED_INSTRUCT2, CED_STATUS, CED_REGUSER,
  CED_FIMNOSSONUMERO, CED_ARQUIVOLICENCA, CED_VALORBOLETO, CED_BILLETCOMPONENT, CED_FATORVCTO, CED_HASPARTICULARCONTRACT)
VALUES (600, 1, 'MERCURY TRANSPORTES LTDA', 'MERCURY', '0123-4', '0045678-9', '4567890', 'DM', '12345678000199',
  'PAGAVEL EM QUALQUER BANCO ATE O VENCIMENTO', 'N', '09', 'Tarifa %P1%', 'Tarifa do boleto %P2%<br>Nao receber apos o vencimento',
  'A', 'SERVICES', '99999999999', 'cobrebemx.lic', 2.5, '1', 0, 0);

-- The settings of the bank-file jobs (VTWEB): amounts are stored in reais (FINANCENUMBERFACTOR 1);
-- a paid order keeps its memo date (SP_DTPAYMENT 0); a paid recharge order is paid through
-- WADM_PROCESSPAYMENTBILLET (ROMBANKFILEBYPROC 1) and released at once (ALLOWLIBORDERONPAYM 1);
-- the bank's payments are of payment mode 1 (PMCODERETURNBANK); a paid order gets its invoice, waiting to be
-- issued (ENABLENFE 1; the issuer and taxes in db/961_invoice_issuer.sql).
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'FINANCENUMBERFACTOR', 'NUMBER', '1', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'SP_DTPAYMENT', 'NUMBER', '0', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'ROMBANKFILEBYPROC', 'NUMBER', '1', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'ALLOWLIBORDERONPAYM', 'NUMBER', '1', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'PMCODERETURNBANK', 'NUMBER', '1', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'ENABLENFE', 'NUMBER', '1', 'A', 'SERVICES');
