-- External integrations: the SAP integration runs the list page Seltefen/SAPIntegration/
-- SAPIntegrationList.aspx reads (SAPIntegrationQd.qList, paged through WADM_SEL_WITHPAGING of
-- db/014_collections.sql), with one finished automatic run.

-- SAPIntegrationMtTd
CREATE TABLE SAPINTEGRATIONMT (
  SIMT_ID         NUMBER(10)   NOT NULL,
  SIMT_START      DATE,
  SIMT_END        DATE,
  SIMT_TOTAL      NUMBER(10),
  SIMT_SUCCESS    NUMBER(10),
  SIMT_ERROR      NUMBER(10),
  SIMT_LAST_UDFID NUMBER(10),
  SIMT_TYPE       VARCHAR2(1),
  SIMT_ARGS       VARCHAR2(200),
  SIMT_STATUS     VARCHAR2(1),
  SIMT_REGDATE    DATE         DEFAULT SYSDATE,
  SIMT_REGUSER    VARCHAR2(50),
  CONSTRAINT PK_SAPINTEGRATIONMT PRIMARY KEY (SIMT_ID)
);

INSERT INTO SAPINTEGRATIONMT (SIMT_ID, SIMT_START, SIMT_END, SIMT_TOTAL, SIMT_SUCCESS, SIMT_ERROR, SIMT_TYPE, SIMT_ARGS, SIMT_STATUS, SIMT_REGDATE, SIMT_REGUSER)
VALUES (1, TIMESTAMP '2026-01-05 02:00:00', TIMESTAMP '2026-01-05 02:07:30', 12, 10, 1, 'A', '05/01/2026;12', 'S', DATE '2026-01-05', 'ADMIN');

-- The manual requests of SAPIntegration_Async (SAPIntegration.Insert) take their key from SEQ_SIMT_ID,
-- after the run above.
CREATE SEQUENCE SEQ_SIMT_ID START WITH 2 INCREMENT BY 1 NOCACHE;

-- The applications of a trip and their passengers (SAPIntegrationQd: the trip details the run's
-- detail list shows through SAPIntegration_Async, and the trip list SAPIntegrationTripList).
CREATE TABLE USAGEDATATRIPDT (
  UDTM_ID    NUMBER(18)   NOT NULL,
  APP_ISS_ID NUMBER(10)   NOT NULL,
  APP_ID     NUMBER(10)   NOT NULL,
  BS_ID      NUMBER(10)   NOT NULL,
  FAREVALUE  NUMBER(12,2),
  TDT_QTYPSG NUMBER(10),
  TDT_QTYVAL NUMBER(12,2),
  CONSTRAINT PK_USAGEDATATRIPDT PRIMARY KEY (UDTM_ID, APP_ISS_ID, APP_ID, BS_ID)
);

-- The trip list's companies (SAPIntegrationTripList: its combo, and its filter when none is chosen).
INSERT INTO SYSTEMPARAMETERS (SP_TYPE, SP_CODE, SP_DATATYPE, SP_VALUE, SP_STATUS, SP_REGUSER)
VALUES ('VTWEB', 'TRIPFILTERTPID', 'STRING', '1,2', 'A', 'ADMIN');
