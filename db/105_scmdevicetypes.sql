-- Field devices: the tables of its pages that no other file gives in the form the code
-- reads, with their rows: SCM device types (Seltefen/POSSys/Scm_DeviceTypes_*), the transport providers
-- of an SCM device (TranspProvXScmDevice_List), and the devices and the usage data files in error of
-- Seltefen/Devices/FileStatusList. The rows of its other tables, created by db/900_tables.sql and other
-- files, and its security objects are in db/905_fielddevices.sql.

-- ScmDeviceTypesTd
CREATE TABLE SCM_DEVICETYPES (
  SDT_ID      NUMBER(10)    NOT NULL,
  SDT_DESC    VARCHAR2(100) NOT NULL,
  SDT_STATUS  CHAR(1)       DEFAULT 'A' NOT NULL,
  SDT_REGDATE DATE          DEFAULT SYSDATE,
  SDT_REGUSER VARCHAR2(50),
  CONSTRAINT PK_SCM_DEVICETYPES PRIMARY KEY (SDT_ID)
);

INSERT INTO SCM_DEVICETYPES (SDT_ID, SDT_DESC, SDT_STATUS, SDT_REGUSER) VALUES (1, 'VALIDADOR EMBARCADO', 'A', 'ADMIN');
INSERT INTO SCM_DEVICETYPES (SDT_ID, SDT_DESC, SDT_STATUS, SDT_REGUSER) VALUES (2, 'CATRACA', 'A', 'ADMIN');
-- ScmDeviceTypesDo.Insert takes the next SDT_ID from the SEQUENCES counter of that name.
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES ('SDT_ID', 2, 'A');

-- TransportProvidersXScmDevicesTd, without its SD_DESC: the list joins in the device's
-- (TransportProvidersXScmDevices.qList), and a second SD_DESC is a duplicate column.
CREATE TABLE TRANSPORTPROVIDERSXSCM_DEVICES (
  TPSD_ID      NUMBER(18) NOT NULL,
  TP_ID        NUMBER(18),
  SD_ID        NUMBER(18),
  TPSD_STATUS  VARCHAR2(255),
  TPSD_REGDATE DATE,
  TPSD_REGUSER VARCHAR2(255),
  CONSTRAINT PK_TRANSPORTPROVIDERSXSCM_DEV PRIMARY KEY (TPSD_ID)
);

-- The device lists show the device of Session["SD_ID"], which no page of the sources sets, so they
-- show device 0 (Convert.ToDecimal(null)), which db/905_fielddevices.sql seeds.
INSERT INTO TRANSPORTPROVIDERSXSCM_DEVICES (TPSD_ID, TP_ID, SD_ID, TPSD_STATUS, TPSD_REGDATE, TPSD_REGUSER)
VALUES (1, 1, 0, 'A', DATE '2026-01-05', 'ADMIN');

-- DevicesTd, with the device type that UsageDataFileQd reads (DV.DVT_ID).
CREATE TABLE DEVICES (
  DV_ID      NUMBER(18) NOT NULL,
  DVT_ID     NUMBER(18),
  DV_SERIAL  VARCHAR2(255),
  DV_STATUS  VARCHAR2(255),
  DV_REGDATE DATE,
  DV_REGUSER VARCHAR2(255),
  CONSTRAINT PK_DEVICES PRIMARY KEY (DV_ID)
);

-- The usage data files that ended in error (status E), as UsageDataFileQd reads them (UDFE_*).
CREATE TABLE USAGEDATAFILEERRORS (
  UDFE_ID        NUMBER(18),
  UDFE_FILEDATE  DATE,
  UDFE_STATUS    VARCHAR2(255),
  UDFE_FILENAME  VARCHAR2(255),
  UDFE_FILESIZE  NUMBER,
  UDFE_ERRORTYPE VARCHAR2(255),
  DV_SERIAL      VARCHAR2(255),
  DVT_ID         NUMBER(18),
  TP_ID          NUMBER(18),
  DP_ID          NUMBER(18),
  VEH_ID         NUMBER(18)
);

INSERT INTO DEVICES (DV_ID, DVT_ID, DV_SERIAL, DV_STATUS, DV_REGDATE, DV_REGUSER)
VALUES (1, 1, '7001', 'A', DATE '2026-01-05', 'ADMIN');
INSERT INTO USAGEDATAFILEERRORS (UDFE_ID, UDFE_FILEDATE, UDFE_STATUS, UDFE_FILENAME, UDFE_FILESIZE, UDFE_ERRORTYPE, DV_SERIAL, DVT_ID, TP_ID, DP_ID, VEH_ID)
VALUES (1, TIMESTAMP '2026-01-12 07:00:00', 'E', 'UD_7001_20260112B.DAT', 1024, 'Structural', '7001', 1, 1, 1, 1502);
