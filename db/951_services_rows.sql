-- The rows the batch jobs' SYSTEMPARAMETERS defaults name (db/251_services.sql), loaded after
-- db/900_tables.sql, which creates most of their tables (issuer 1 is db/140_validators.sql's): card type 1, card design 4,
-- user type 5 (UT_TYPE 5 is a recharge-info user, InsertCardType.RechargeInfo), card template 1
-- of user type 5 with application 1 of issuer 1 (db/905_fielddevices.sql's).
INSERT INTO CARDTYPES (CTY_ID, CTY_DESC, CTY_SECTORQTY, CTY_BLOCKSIZE, CTY_BLOCKSPERSECTOR, CTY_STATUS, CTY_REGDATE, CTY_REGUSER) VALUES (1, 'MIFARE 1K', 16, 16, 4, 'A', SYSDATE, 'SERVICES');
INSERT INTO CARDDESIGN (CD_ID, CD_DESC, CD_STATUS, CD_REGDATE, CD_REGUSER) VALUES (4, 'VALE TRANSPORTE', 'A', SYSDATE, 'SERVICES');
INSERT INTO USERTYPES (UT_ID, CTY_ID, UT_TYPE, UT_DESC, UT_STATUS, UT_REGDATE, UT_REGUSER) VALUES (5, 1, 5, 'VALE TRANSPORTE', 'A', SYSDATE, 'SERVICES');
INSERT INTO CARDTEMPLATES (CTE_ID, UT_ID, CTE_DESC, CTY_ID, CTE_STATUS, CTE_REGDATE, CTE_REGUSER) VALUES (1, 5, 'VALE TRANSPORTE', 1, 'A', SYSDATE, 'SERVICES');
INSERT INTO CARDTEMPLATESXAPPLICATIONS (CTE_ID, ISS_ID, APP_ID) VALUES (1, 1, 1);

-- SEQUENCESCONTROL counter CT_ID (SequenceControl.NextValue("CT_ID"), which reads 0 without a row):
-- CardTransfer numbers the credit transfers of second copies with it.
INSERT INTO SEQUENCESCONTROL (CONTROLNAME, CONTROLVALUE) SELECT 'CT_ID', NVL(MAX(CT_ID), 0) FROM CREDITTRANSFER;
