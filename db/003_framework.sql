-- Tables of the Framework layer.

-- Exceptions recorded by CYREVIAException (WE_ID = MAX + 1; lengths as the code cuts them).
CREATE TABLE WEBEXCEPTIONS (
  WE_ID         NUMBER(10)     NOT NULL,
  WE_PROJECT    VARCHAR2(20),
  WE_STACKTRACE VARCHAR2(2000),
  WE_DESC       VARCHAR2(400),
  WE_REGDATE    DATE,
  CONSTRAINT PK_WEBEXCEPTIONS PRIMARY KEY (WE_ID)
);
