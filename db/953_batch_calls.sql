-- The tables of the Library calls that no page or job in the sources makes:
-- HotlistBatch (cards put on and taken off the hot list in bulk), RemotePrinterCards_Batch
-- (card batches for the remote printers) and TempUsersMTBatch (batches of temporary users), each with the
-- columns every caller in the tree reads or writes, and the columns HOTLISTSINGLE and HOTLISTREASON lack.
-- Loaded after db/900_tables.sql, which creates those two.

-- HOTLISTSINGLE (db/900_tables.sql): when a card's block ends, and who detected a card (HotListSingleQd);
-- HOTLISTREASON: the days until a card on the list for the reason comes off (0 none).
ALTER TABLE HOTLISTSINGLE ADD COLUMN IF NOT EXISTS (HLS_REACTIVATIONDATE DATE, HLS_DETECTNAME VARCHAR2(255),
  HLS_DETECTDT_ID NUMBER(18), HLS_DETECTDOCNBR VARCHAR2(255));
ALTER TABLE HOTLISTREASON ADD COLUMN IF NOT EXISTS (HLR_REACTIVATIONDAYQTY NUMBER);

-- CC_ATENDIMENTO: a call-centre attendance on a card or user (CTA_ID its kind), with the order it opened.
CREATE TABLE CC_ATENDIMENTO (
  CC_ID        NUMBER(18) NOT NULL,
  SS_ID        NUMBER(18),
  CC_DATAHORA  DATE,
  CTA_ID       NUMBER(18),
  USR_ID       NUMBER(18),
  ISS_ID       NUMBER(18),
  CD_ID        NUMBER(18),
  CRD_SNR      NUMBER(18),
  OD_ID        NUMBER(18),
  PRV_ID       NUMBER(18),
  PRL_ID       NUMBER(18),
  SU_LOGINNAME VARCHAR2(255),
  CC_STATUS    VARCHAR2(1),
  CONSTRAINT PK_CC_ATENDIMENTO PRIMARY KEY (CC_ID)
);

-- PREREGISTRATIONATTENDANCE: an attendance at a pre-registration place on a card, with its order.
CREATE TABLE PREREGISTRATIONATTENDANCE (
  PRA_ID             NUMBER(18) NOT NULL,
  PRA_DATEATTENDANCE DATE,
  PRA_DATEDELIVERY   DATE,
  PRA_ATTENDANCETYPE NUMBER(18),
  PRA_FLAGOCCURRENCE VARCHAR2(255),
  PRL_ID             NUMBER(18),
  WPD_ID             NUMBER(18),
  SU_ID              NUMBER(18),
  OD_ID              NUMBER(18),
  USR_ID             NUMBER(18),
  ISS_ID             NUMBER(18),
  CD_ID              NUMBER(18),
  CRD_SNR            NUMBER(18),
  PRA_STATUS         VARCHAR2(1),
  CONSTRAINT PK_PREREGISTRATIONATTENDANCE PRIMARY KEY (PRA_ID)
);

-- SECONDCARDEMISSION: a second copy of a user's card, with its payment slip's number.
CREATE TABLE SECONDCARDEMISSION (
  SC_ID          NUMBER(18) NOT NULL,
  USR_ID         NUMBER(18),
  UT_ID          NUMBER(18),
  CRD_SNR        NUMBER(18),
  SC_KEY         NUMBER(18),
  SC_NOSSONUMERO VARCHAR2(255),
  SC_DATA        DATE,
  SC_STATUS      VARCHAR2(1),
  SC_REGUSER     VARCHAR2(255),
  CONSTRAINT PK_SECONDCARDEMISSION PRIMARY KEY (SC_ID)
);

-- TEMPUSERSMT: a temporary user (TempUsersMt), named by its certificate.
CREATE TABLE TEMPUSERSMT (
  TUM_CERTIFICATE NUMBER(18) NOT NULL,
  TUM_TYPE        VARCHAR2(255),
  TUM_OPERATION   VARCHAR2(255),
  USR_ID          NUMBER(18),
  TUM_STATUS      VARCHAR2(1),
  TUM_REGDATE     DATE,
  TUM_REGUSER     VARCHAR2(255),
  CONSTRAINT PK_TEMPUSERSMT PRIMARY KEY (TUM_CERTIFICATE)
);

-- TEMPUSERSMTBATCH: a provider's batch of temporary users; TUMB_STATUS B made, W closed.
CREATE TABLE TEMPUSERSMTBATCH (
  TUMB_ID      NUMBER(18) NOT NULL,
  PRV_ID       NUMBER(18),
  TUMB_DESC    VARCHAR2(255),
  TUMB_STATUS  VARCHAR2(1),
  TUMB_REGDATE DATE,
  TUMB_REGUSER VARCHAR2(255),
  CONSTRAINT PK_TEMPUSERSMTBATCH PRIMARY KEY (TUMB_ID)
);

-- TEMPUSERSMTBATCHXTEMPUSERMT: the temporary users of a batch.
CREATE TABLE TEMPUSERSMTBATCHXTEMPUSERMT (
  TUMB_ID         NUMBER(18) NOT NULL,
  TUM_CERTIFICATE NUMBER(18) NOT NULL,
  CONSTRAINT PK_TEMPUSERSMTBATCHXTEMPUSERMT PRIMARY KEY (TUMB_ID, TUM_CERTIFICATE)
);

-- SYSTEMPARAMETERS the calls read: RetiraHotList cancels no card order of the card's holder
-- (GENERTORDERONCANCEL 0, the code's own default); the hot-list grid query keeps 100 rows
-- (TOPROWNUMHOTLIST, alimentaGridBatch's limit); CreateBatch reports the cards whose application has
-- expired (CHKPRINTCRDAPPEXP 1).
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'GENERTORDERONCANCEL', 'NUMBER', '0', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'TOPROWNUMHOTLIST', 'NUMBER', '100', 'A', 'SERVICES');
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER) VALUES ('VTWEB', 'CHKPRINTCRDAPPEXP', 'NUMBER', '1', 'A', 'SERVICES');
