-- Card generation (area A18): the user types the batch page Seltefen/Admin/CardGenerate/
-- BatchList.aspx offers (012 UserTypeQd.qListUserType, ordered by UT_TYPE), with one type.

-- UserTypesTd
CREATE TABLE USERTYPES (
  UT_ID            NUMBER(10)    NOT NULL,
  CTY_ID           NUMBER(10),
  UT_TYPE          NUMBER(10),
  UT_DESC          VARCHAR2(100) NOT NULL,
  UT_STATUS        CHAR(1)       DEFAULT 'A' NOT NULL,
  UT_MINAGEALLOWED NUMBER(10),
  UT_MAXAGEALLOWED NUMBER(10),
  UT_REGDATE       DATE          DEFAULT SYSDATE,
  UT_REGUSER       VARCHAR2(50),
  CONSTRAINT PK_USERTYPES PRIMARY KEY (UT_ID)
);

INSERT INTO USERTYPES (UT_ID, UT_TYPE, UT_DESC, UT_STATUS, UT_MINAGEALLOWED, UT_MAXAGEALLOWED, UT_REGDATE, UT_REGUSER)
VALUES (2, 1, 'ESTUDANTE', 'A', 6, 99, DATE '2026-01-05', 'ADMIN');
