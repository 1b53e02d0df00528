-- Cardholders / users registration (area A16): the external users the list page
-- Seltefen/ExternalUser/ExternalUserList.aspx reads (012 ExternalUsersQd.qExternalUserWithoutFilter:
-- EXTERNALUSER joined to USERS for the user's name), with one user of the sales portal.

-- UserTd (its columns: User.Add writes them for the users the recharge-info job makes,
-- db/251_services.sql)
CREATE TABLE USERS (
  USR_ID     NUMBER(10)    NOT NULL,
  USR_NAME   VARCHAR2(100) NOT NULL,
  USR_STATUS CHAR(1)       DEFAULT 'A' NOT NULL,
  NAT_ID                 NUMBER(18),
  CS_ID                  NUMBER(18),
  OWN_ID                 NUMBER(18),
  BK_ID                  NUMBER(18),
  FG_ID                  NUMBER(18),
  SC_ID                  NUMBER(18),
  USR_NAMEFATHER         VARCHAR2(255),
  USR_NAMEMOTHER         VARCHAR2(255),
  USR_BIRTHDATE          DATE,
  USR_GENDER             VARCHAR2(255),
  USR_COMMENT            VARCHAR2(2000),
  USR_PERSONALGAIN       NUMBER,
  USR_FAMILYGAIN         NUMBER,
  USR_RESPONSIBLE        VARCHAR2(255),
  USR_DOCRESPONSIBLE     VARCHAR2(255),
  USR_NAMEONCARD1        VARCHAR2(255),
  USR_NAMEONCARD2        VARCHAR2(255),
  USR_CARDBILLCLOSUREDAY NUMBER,
  USR_EXPORTDATE         DATE,
  USR_USERDATE           DATE,
  USR_USERCAD            VARCHAR2(255),
  USR_REGDATE            DATE,
  USR_REGUSER            VARCHAR2(255),
  CONSTRAINT PK_USERS PRIMARY KEY (USR_ID)
);

-- ExternalUserTd
CREATE TABLE EXTERNALUSER (
  EUSR_ID       NUMBER(10)    NOT NULL,
  PIU_ID        NUMBER(10),
  EUSR_LOGIN    VARCHAR2(50)  NOT NULL,
  EUSR_EMAIL    VARCHAR2(100),
  EUSR_PASSWORD VARCHAR2(100),
  EUSR_TYPE     NUMBER(10),
  USR_ID        NUMBER(10),
  EUSR_STATUS   CHAR(1)       DEFAULT 'A' NOT NULL,
  WPD_ID        NUMBER(10),
  EUSR_REGDATE  DATE          DEFAULT SYSDATE,
  EUSR_REGUSER  VARCHAR2(50),
  CONSTRAINT PK_EXTERNALUSER PRIMARY KEY (EUSR_ID)
);

INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS) VALUES (1, 'MARIA DA SILVA', 'A');

INSERT INTO EXTERNALUSER (EUSR_ID, EUSR_LOGIN, EUSR_EMAIL, EUSR_TYPE, USR_ID, EUSR_STATUS, EUSR_REGDATE, EUSR_REGUSER)
VALUES (1, 'MSILVA', 'MSILVA@EXAMPLE.COM', 2, 1, 'A', DATE '2026-01-05', 'ADMIN');
