-- Transport providers and their stores: the tables the store list page
-- Seltefen/TransportProvider/TransportProviderStoreList.aspx reads (TranspProviderStoreQd.
-- qTranspProviderStoreWithoutFilter; the provider filter list: TransportProviderQd.
-- qTransportProviderWithoutFilter), with one provider and one store.

-- TransportProvidersTd
CREATE TABLE TRANSPORTPROVIDERS (
  TP_ID            NUMBER(10)    NOT NULL,
  TP_DESC          VARCHAR2(100) NOT NULL,
  TP_PERMIS        VARCHAR2(50),
  TP_ADDRESS       VARCHAR2(200),
  TP_NAMEONCARD    VARCHAR2(50),
  TP_CNPJ          VARCHAR2(20),
  TP_EXTCODE       VARCHAR2(15),
  TP_STATUS        CHAR(1)       DEFAULT 'A' NOT NULL,
  VST_ID           NUMBER(10),
  TP_REGDATE       DATE          DEFAULT SYSDATE,
  TP_REGUSER       VARCHAR2(50),
  PRV_ID           NUMBER(10),
  EPRF_ID          NUMBER(10),
  TP_ID_NAMEONCARD NUMBER(10),
  CONSTRAINT PK_TRANSPORTPROVIDERS PRIMARY KEY (TP_ID)
);

-- TranspProviderStoreTd
CREATE TABLE TRANSPPROVIDERSTORE (
  TPS_ID      NUMBER(10)    NOT NULL,
  TP_ID       NUMBER(10)    NOT NULL,
  TPS_DESC    VARCHAR2(100) NOT NULL,
  TPS_ADDRESS VARCHAR2(200),
  TPS_STATUS  CHAR(1)       DEFAULT 'A' NOT NULL,
  TPS_REGDATE DATE          DEFAULT SYSDATE,
  TPS_REGUSER VARCHAR2(50),
  CONSTRAINT PK_TRANSPPROVIDERSTORE PRIMARY KEY (TPS_ID)
);

INSERT INTO TRANSPORTPROVIDERS (TP_ID, TP_DESC, TP_NAMEONCARD, TP_STATUS, TP_REGDATE, TP_REGUSER)
VALUES (1, 'VIACAO CENTRAL', 'CENTRAL', 'A', DATE '2026-01-05', 'ADMIN');

INSERT INTO TRANSPPROVIDERSTORE (TPS_ID, TP_ID, TPS_DESC, TPS_ADDRESS, TPS_STATUS, TPS_REGDATE, TPS_REGUSER)
VALUES (1, 1, 'POSTO RODOVIARIA', 'RUA DA ESTACAO 100', 'A', DATE '2026-01-05', 'ADMIN');

-- TranspProviderStore.Insert takes the next TPS_ID from the SEQUENCES counter of that name (the
-- schedule tables' rows and counters are in db/914_transportproviders_rows.sql).
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES ('TPS_ID', 1, 'A');
