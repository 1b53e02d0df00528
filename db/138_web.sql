-- Tables of the administration site's sign-in: LoginHub.LogUser checks login,
-- password and status against SYSTEMUSERS (SystemUserQd.qListSystemUsers); LoginRedirect then
-- reads the user's permissions (SystemUserQd.qGetPermissions).

-- SystemUserTd (PRV_DESC comes from PROVIDERS in the queries that join it, so it is no column here).
CREATE TABLE SYSTEMUSERS (
  SU_ID        NUMBER(10)    NOT NULL,
  PRV_ID       NUMBER(10),
  USR_ID       NUMBER(10),
  UT_ID        NUMBER(10),
  USRUT_SEQNBR NUMBER(10),
  LNG_ID       NUMBER(10),
  SU_HRID      NUMBER(10),
  SU_LOGINNAME VARCHAR2(50)  NOT NULL,
  SU_PASSWORD  VARCHAR2(100) NOT NULL,
  SU_STATUS    CHAR(1)       DEFAULT 'A' NOT NULL,
  SU_REGDATE   DATE          DEFAULT SYSDATE,
  SU_REGUSER   VARCHAR2(50),
  SU_UPDATEPSW VARCHAR2(1),
  CONSTRAINT PK_SYSTEMUSERS PRIMARY KEY (SU_ID)
);

-- SecurityObjectsTd
CREATE TABLE SECURITYOBJECTS (
  SO_OBJECTID NUMBER(10)    NOT NULL,
  SO_PARENT   NUMBER(10),
  SO_DESC     VARCHAR2(200),
  SO_TYPE     VARCHAR2(10),
  SO_CLASS    VARCHAR2(100),
  SO_STATUS   CHAR(1)       DEFAULT 'A' NOT NULL,
  CONSTRAINT PK_SECURITYOBJECTS PRIMARY KEY (SO_OBJECTID)
);

-- SecurityUsersDtTd: SUD_PERMISSION is four flags, view/edit/insert/delete ("1111").
CREATE TABLE SECURITYUSERSDT (
  SU_ID          NUMBER(10)  NOT NULL,
  SO_OBJECTID    NUMBER(10)  NOT NULL,
  SUD_PERMISSION VARCHAR2(4) NOT NULL,
  SUD_STATUS     CHAR(1)     DEFAULT 'A' NOT NULL,
  SUD_REGDATE    DATE        DEFAULT SYSDATE,
  SUD_REGUSER    VARCHAR2(50),
  CONSTRAINT PK_SECURITYUSERSDT PRIMARY KEY (SU_ID, SO_OBJECTID)
);

-- The administrator: login ADMIN, password admin. LoginHub compares SU_LOGINNAME with the login in
-- upper case and SU_PASSWORD with Crypto.Encode(password.ToUpper()); the value below is what
-- Crypto.Encode("ADMIN") returns.
INSERT INTO SYSTEMUSERS (SU_ID, SU_LOGINNAME, SU_PASSWORD, SU_STATUS, SU_REGUSER)
VALUES (1, 'ADMIN', '3431383C3B', 'A', 'ADMIN');
