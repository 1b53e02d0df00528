-- Lines and sections: rows of tables that db/900_tables.sql and db/950_popups.sql (ENTITY)
-- create; this file loads after them.

-- Operator 160 of provider 160 (entity 1600), which runs line 200 (db/108_lines.sql): the connection fares
-- of Seltefen/LineConnection/* join the operators' providers and entities. One fare: from section 1 of
-- line detail 200 into section 2 of line detail 210, R$ 3,50.
INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_DESC, PRV_STATUS, PRV_REGDATE, PRV_REGUSER)
VALUES (160, 'COLETIVO SUL', 'TRANSPORTE COLETIVO SUL', 'A', DATE '2026-01-05', 'ADMIN');
INSERT INTO ENTITY (EN_ENTID, PRV_ID) VALUES (1600, 160);
INSERT INTO TRANSPORTPROVIDERS (TP_ID, TP_DESC, TP_NAMEONCARD, TP_STATUS, PRV_ID, TP_REGDATE, TP_REGUSER)
VALUES (160, 'VIACAO SUL', 'VIACAO SUL', 'A', 160, DATE '2026-01-05', 'ADMIN');
INSERT INTO LINECONNECTION (LCO_ID, LCO_PRVIDORIG, LCO_LDIDORIG, LCO_STATIONIDORIG, LCO_PRVIDDEST, LCO_ENTITYDEST,
  LCO_LDIDDEST, LCO_STATIONIDDEST, LCO_PRICE, LCO_TIME, LCO_STARTDATE, LCO_TIMEOUTFARE, LCO_STATUS, LCO_REGDATE, LCO_REGUSER)
VALUES (1, 160, 200, 1, 160, 1600, 210, 2, 3.5, 40, DATE '2026-01-05', 90, 'A', DATE '2026-01-05', 'ADMIN');

-- Seltefen/LineConnection/LineSectionsForm.aspx: the device modes a validation point's devices take, and
-- section 1 of line detail 100 (db/108_lines.sql) with one validation point holding one device.
INSERT INTO DEVICEMODE (DVM_ID, DVM_DESC, DVM_STATUS) VALUES (1, 'ENTRADA', 'A');
INSERT INTO DEVICEMODE (DVM_ID, DVM_DESC, DVM_STATUS) VALUES (2, 'SAIDA', 'A');
INSERT INTO VALIDATIONPOINT (VPT_ID, LD_ID, LS_ID, VPT_DESC, VPT_STATUS, VPT_REGDATE, VPT_REGUSER)
VALUES (1, 100, 1, 'PORTAO NORTE', 'A', DATE '2026-01-05', 'ADMIN');
INSERT INTO POINTINFRASTRUCTURE (PTI_ID, PTI_DESC, DVM_ID, VPT_ID, PTI_SEQUENCE, PTI_STATUS, PTI_REGDATE, PTI_REGUSER)
VALUES (1, 'DEFAULT', 1, 1, 1, 'A', DATE '2026-01-05', 'ADMIN');

-- The counters (SEQUENCES, db/009_shared.sql) the new validation points, devices and connection fares take
-- their ids from (ValidationPointTd, PointInfrastructureTd, LineConnectionTd.SequenceName).
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES ('VPT_ID', 1, 'A');
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES ('PTI_ID', 1, 'A');
INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_STATUS) VALUES ('LCO_ID', 1, 'A');
