-- Card applications / provider conditions (area A13): the provider conditions the list page
-- Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx reads through ProviderConditionsDo.List
-- (procedure WADM_SEL_PROVIDERCONDITIONS), with one condition.

-- ProviderConditionsTd
CREATE TABLE PROVIDERCONDITIONS (
  PC_ID          NUMBER(10)    NOT NULL,
  PC_DESCRIPTION VARCHAR2(100) NOT NULL,
  PCIT_ID        NUMBER(10),
  PCPM_ID        NUMBER(10),
  PC_PRIORITY    NUMBER(5),
  PC_UPDATEABLE  NUMBER(1)     DEFAULT 0,
  PC_STATUS      CHAR(1)       DEFAULT 'A' NOT NULL,
  PC_REGDATE     DATE          DEFAULT SYSDATE,
  PC_REGUSER     VARCHAR2(50),
  SF_ID          NUMBER(10),
  CONSTRAINT PK_PROVIDERCONDITIONS PRIMARY KEY (PC_ID)
);

INSERT INTO PROVIDERCONDITIONS (PC_ID, PC_DESCRIPTION, PCIT_ID, PCPM_ID, PC_PRIORITY, PC_UPDATEABLE, PC_STATUS, PC_REGDATE, PC_REGUSER, SF_ID)
VALUES (1, 'PRE-PAGO MENSAL', 1, 1, 1, 1, 'A', DATE '2026-01-05', 'ADMIN', NULL);

DELIMITER $$

-- ProviderConditionsDo.List: the conditions matching the filters given (P_PC_DESCRIPTION contained,
-- any case; the others equal), by priority; the description comes first (the list page reads it
-- from the row's first data column). P_RESULT 1 with a message when the caller's procedure version
-- is not this one's. (Oracle's P_CUR OUT: here the result set comes back directly.)
CREATE OR REPLACE PROCEDURE WADM_SEL_PROVIDERCONDITIONS(P_PROC_VERSION IN NUMBER, P_RESULT OUT NUMBER,
  P_RESULT_MSG OUT VARCHAR2, P_PC_ID IN NUMBER, P_PC_DESCRIPTION IN VARCHAR2, P_PC_STATUS IN VARCHAR2,
  P_SF_ID IN NUMBER)
AS
BEGIN
  P_RESULT := 0;
  IF P_PROC_VERSION <> 12001 THEN
    P_RESULT := 1;
    P_RESULT_MSG := 'Versão de procedure incompatível: ' || P_PROC_VERSION;
  END IF;
  SELECT PC_DESCRIPTION, PC_ID, PCIT_ID, PCPM_ID, PC_PRIORITY, PC_UPDATEABLE, PC_STATUS, PC_REGDATE, PC_REGUSER, SF_ID
    FROM PROVIDERCONDITIONS
   WHERE P_RESULT = 0
     AND (P_PC_ID IS NULL OR PC_ID = P_PC_ID)
     AND (P_PC_DESCRIPTION IS NULL OR UPPER(PC_DESCRIPTION) LIKE '%' || UPPER(P_PC_DESCRIPTION) || '%')
     AND (P_PC_STATUS IS NULL OR PC_STATUS = P_PC_STATUS)
     AND (P_SF_ID IS NULL OR SF_ID = P_SF_ID)
   ORDER BY PC_PRIORITY, PC_ID;
END;
$$

DELIMITER ;
