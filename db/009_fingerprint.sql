-- FingerPrintAccuracyMtTd: the biometric accuracy settings listed and saved by
-- DataObjects.FingerPrintAccuracyMt (FPAM_ID is the highest value plus one, no sequence).
CREATE TABLE FINGERPRINTACCURACYMT (
  FPAM_ID                NUMBER(10)    NOT NULL,
  FPAM_DESC              VARCHAR2(100) NOT NULL,
  FPAM_ALLOWSYSTEMUPDATE NUMBER(1)     DEFAULT 0 NOT NULL,
  FPAM_QTYMINRETRY       NUMBER(5),
  FPAM_STATUS            CHAR(1)       DEFAULT 'A' NOT NULL,
  FPAM_REGDATE           DATE          DEFAULT SYSDATE,
  FPAM_REGUSER           VARCHAR2(50),
  CONSTRAINT PK_FINGERPRINTACCURACYMT PRIMARY KEY (FPAM_ID)
);
