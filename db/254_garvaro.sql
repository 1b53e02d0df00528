-- The GarvaRo program (build/Services job GarvaRo, started by frmExecuteGarvaRo): the tables of
-- the GarvaRo data objects whose TableDefinitions sit in *.Designer.cs files (missed by
-- db/900_tables.sql), USEREXPORTBATCH and EXTERNALREJECTFILETYPE (the ZalriTro pages),
-- VALIDATIONPERIODS (CardBr.CalculateValidationPeriod), and the system parameters
-- and SEQUENCES rows its user export reads (UserBr.ReturnUserToExport,
-- UserExportBr.CreateUserExportBatch).

-- ExternalRecordCardMtTd: a batch of cards handed to the external card issuer.
CREATE TABLE EXTERNALRECORDCARDMT (
  ERCM_ID      NUMBER(18)   NOT NULL,
  ERCM_DATE    DATE,
  ERCM_STATUS  VARCHAR2(1),
  ERCM_REGDATE DATE,
  ERCM_REGUSER VARCHAR2(50),
  CONSTRAINT PK_EXTERNALRECORDCARDMT PRIMARY KEY (ERCM_ID)
);

-- ExternalRecordCardDTTd: a card of such a batch (status T sent, I replaced by a later batch).
CREATE TABLE EXTERNALRECORDCARDDT (
  ERCD_ID              NUMBER(18)    NOT NULL,
  ERCM_ID              NUMBER(18),
  ISS_ID               NUMBER(10),
  CD_ID                NUMBER(10),
  CRD_SNR              NUMBER(20),
  ERCD_CTE_ID          NUMBER(10),
  ERCD_TEMPLATEVERSION NUMBER(10),
  ERCD_USR_BIRTHDATE   DATE,
  ERCD_ERROR           VARCHAR2(2000),
  ERCD_STATUS          VARCHAR2(1),
  ERCD_REGDATE         DATE,
  ERCD_REGUSER         VARCHAR2(50),
  CONSTRAINT PK_EXTERNALRECORDCARDDT PRIMARY KEY (ERCD_ID)
);

-- ExternalRecordCardDTHistTd: the status changes of such a card.
CREATE TABLE EXTERNALRECORDCARDDT_HIST (
  ERCDH_ID      NUMBER(18)  NOT NULL,
  ERCD_ID       NUMBER(18),
  ERCDH_STATUS  VARCHAR2(1),
  ERCDH_REGDATE DATE,
  ERCDH_REGUSER VARCHAR2(50),
  CONSTRAINT PK_EXTERNALRECORDCARDDT_HIST PRIMARY KEY (ERCDH_ID)
);

-- ExternalFileImportMtTd: a file the program imported (QTD_* are counts its queries compute).
CREATE TABLE EXTERNALFILEIMPORTMT (
  EFI_ID       NUMBER(18)    NOT NULL,
  EFI_FILENAME VARCHAR2(255),
  EFI_REGQTY   NUMBER(10),
  EFI_HASH     VARCHAR2(255),
  EFI_FILESIZE NUMBER(18),
  EFI_TYPE     VARCHAR2(10),
  EFI_EXTCODE  VARCHAR2(50),
  EFI_STATUS   VARCHAR2(1),
  EFI_REGDATE  DATE,
  EFI_REGUSER  VARCHAR2(50),
  EFI_VERSION  NUMBER(10),
  CONSTRAINT PK_EXTERNALFILEIMPORTMT PRIMARY KEY (EFI_ID)
);

-- ExternalFileImportDtTd: a line of such a file (status W waiting, A done, R rejected, E error).
CREATE TABLE EXTERNALFILEIMPORTDT (
  EFID_ID         NUMBER(18)     NOT NULL,
  EFI_ID          NUMBER(18),
  EFID_LINE       VARCHAR2(4000),
  EFID_ERROR      VARCHAR2(2000),
  EFID_STATUS     VARCHAR2(1),
  EFID_REGDATE    DATE,
  EFID_REGDATEINI DATE,
  EFID_REGDATEEND DATE,
  EFID_REGUSER    VARCHAR2(50),
  CONSTRAINT PK_EXTERNALFILEIMPORTDT PRIMARY KEY (EFID_ID)
);

-- ExternalRejectFileType: the kind of file a rejection came back in (frmExternalRejectCardList's
-- filter; its code treats 1, the user export, and 3, the external cards).
CREATE TABLE EXTERNALREJECTFILETYPE (
  ERJFT_ID   NUMBER(10)    NOT NULL,
  ERJFT_DESC VARCHAR2(100),
  CONSTRAINT PK_EXTERNALREJECTFILETYPE PRIMARY KEY (ERJFT_ID)
);
INSERT INTO EXTERNALREJECTFILETYPE (ERJFT_ID, ERJFT_DESC) VALUES (1, 'EXPORTACAO DE USUARIOS');
INSERT INTO EXTERNALREJECTFILETYPE (ERJFT_ID, ERJFT_DESC) VALUES (3, 'CARTOES EXTERNOS');

-- UserExportBatchTd: a batch of the user export. Its file name (USREB_FILENAME) is no column: the queries
-- that show a batch (UserExportBatchQd) make it from the date and the key.
CREATE TABLE USEREXPORTBATCH (
  USREB_ID     NUMBER(18)  NOT NULL,
  USREB_DATE   DATE,
  USREB_REGQTY NUMBER(10),
  CONSTRAINT PK_USEREXPORTBATCH PRIMARY KEY (USREB_ID)
);

-- VALIDATIONPERIODS: the periods CardBr.CalculateValidationPeriod adds to a date.
CREATE TABLE VALIDATIONPERIODS (
  VP_ID       NUMBER(18)   NOT NULL,
  VP_DESC     VARCHAR2(100),
  VP_YEARQTY  NUMBER(5)    DEFAULT 0,
  VP_MONTHQTY NUMBER(5)    DEFAULT 0,
  VP_DAYQTY   NUMBER(5)    DEFAULT 0,
  VP_WEEKQTY  NUMBER(5)    DEFAULT 0,
  CONSTRAINT PK_VALIDATIONPERIODS PRIMARY KEY (VP_ID)
);

-- The user export (SP_TYPE GARVARO, as CardBr names it): users need an active CPF
-- (EXTUSER_CPFCONTROL 1), cards printed up to today (EXPORTUSER_QTYDAYS 0), of design 4, the
-- design of db/951_services_rows.sql (EXTRECORDCARD_DESIGN "exported designs=design of the
-- external card").
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('GARVARO', 'EXTUSER_CPFCONTROL', 'NUMBER', '1', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('GARVARO', 'EXPORTUSER_QTYDAYS', 'NUMBER', '0', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('GARVARO', 'EXTRECORDCARD_DESIGN', 'STRING', '4=4', 'A', 'SERVICES');

-- The keys of the export batches and their rows (DataBaseSequence.GetNext).
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END, SEQ_STATUS) VALUES ('USREB_ID', 0, 999999999999, 'A');
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END, SEQ_STATUS) VALUES ('USRE_ID', 0, 999999999999, 'A');
-- The status history of an external card and of an exported user (ExternalRecordCardDtDo.Update and
-- UserExportDo.Update, when frmExternalRejectCardList treats a rejection).
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END, SEQ_STATUS) VALUES ('ERCDH_ID', 0, 999999999999, 'A');
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END, SEQ_STATUS) VALUES ('USREH_ID', 0, 999999999999, 'A');
