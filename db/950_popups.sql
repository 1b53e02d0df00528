-- Shared lookup pop-ups. Named 950 so it loads after the files that create the tables it fills
-- (LINEDETAILS of db/108_lines.sql, PROVIDERS, USERSXUSERTYPES, WEBPRODUCT and USERDOCUMENTS of
-- db/900_tables.sql).

-- Seltefen/LineConnection/LineDetailsSearchPopUp.aspx (LineDetailsQd.qLineDetailsPopUpSearch): a
-- second line detail of line 100 (run by provider 1 of db/114_transportproviders.sql), and an inactive one
-- it must leave out.
INSERT INTO LINEDETAILS (LD_ID, LM_ID, LD_DESC, LD_STATUS, LD_REGDATE, LD_REGUSER)
VALUES (110, 100, 'CENTRO - AEROPORTO (VOLTA)', 'A', DATE '2026-01-05', 'ADMIN');

INSERT INTO LINEDETAILS (LD_ID, LM_ID, LD_DESC, LD_STATUS, LD_REGDATE, LD_REGUSER)
VALUES (111, 100, 'CENTRO - AEROPORTO (EXTINTA)', 'I', DATE '2026-01-05', 'ADMIN');

-- Seltefen/LineConnection/TransportProviderSearchPopUp.aspx (TransportProviderQd.
-- qTransportProviderWithProviderEntity) lists the transport providers that have a PROVIDERS row, with the
-- entity of that provider (no TableDefinition describes ENTITY; LineConnectionQd reads the same two
-- columns). Seltefen/WebProduct/ProviderSearchPopUp.aspx and SearchPopup.aspx (ProviderQd, Provider.
-- Search) list the active providers.
CREATE TABLE ENTITY (
  EN_ENTID NUMBER(10) NOT NULL,
  PRV_ID   NUMBER(10),
  CONSTRAINT PK_ENTITY PRIMARY KEY (EN_ENTID)
);

INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_DESC, PRV_STATUS, PRV_REGDATE, PRV_REGUSER)
VALUES (150, 'METROPOLITANA', 'EXPRESSO METROPOLITANA', 'A', DATE '2026-01-05', 'ADMIN');

INSERT INTO ENTITY (EN_ENTID, PRV_ID) VALUES (1500, 150);

INSERT INTO TRANSPORTPROVIDERS (TP_ID, TP_DESC, TP_NAMEONCARD, TP_STATUS, PRV_ID, TP_REGDATE, TP_REGUSER)
VALUES (150, 'EXPRESSO METROPOLITANA', 'METROPOLITANA', 'A', 150, DATE '2026-01-05', 'ADMIN');

-- Seltefen/WebProduct/SecurityObjectsSearchPopUp.aspx (SecurityObjectsQd.qReturnObjectWithoutFilter):
-- an active security object.
INSERT INTO SECURITYOBJECTS (SO_OBJECTID, SO_DESC, SO_STATUS)
VALUES (2100, 'RECARGA PELA INTERNET', 'A');

-- Seltefen/PopUp/UserSearchPopUp.aspx and LookupEntity.aspx (UserQd.qReturnUserWithoutFilter): user 1
-- of db/116_externalusers.sql is of user type 2 (db/118_cardgenerate.sql), the type of a web product, and
-- has the CPF that external user 1 is found by (the RowEditId search of the pop-up).
INSERT INTO USERSXUSERTYPES (USR_ID, UT_ID, USRUT_SEQNBR, USRUT_STATUS, USRUT_REGDATE, USRUT_REGUSER)
VALUES (1, 2, 1, 'A', DATE '2026-01-05', 'ADMIN');

INSERT INTO WEBPRODUCT (WPD_ID, WPD_DESC, WPD_SHORTDESC, UT_ID, PRV_ID, WPD_STATUS, WPD_REGDATE, WPD_REGUSER)
VALUES (150, 'CARTAO ESTUDANTE PELA INTERNET', 'ESTUDANTE WEB', 2, 150, 'A', DATE '2026-01-05', 'ADMIN');

INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS, USRDOC_REGDATE, USRDOC_REGUSER)
VALUES (6, 1, 1, '52998224725', 'A', DATE '2026-01-05', 'ADMIN');
