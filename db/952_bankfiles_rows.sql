-- Rows of the bank-file jobs (issue 13) in tables of db/900_tables.sql: bank 600, whose payee 1
-- (db/253_bankfiles.sql) the jobs' settings name and whose SFTP server is build/sftp/start's, and
-- payment mode 1, the bank slip (VTWEB PMCODERETURNBANK), that the return file's payments are
-- recorded with.
INSERT INTO BANKS (BK_ID, BK_DESC, BK_DESCSHORT, BK_STATUS, BK_REGDATE, BK_REGUSER)
VALUES (600, 'BANCO LUSO BRASILEIRO S.A.', 'BANCO LUSO', 'A', DATE '2026-01-05', 'SERVICES');
INSERT INTO PAYMENTMODES (PM_CODE, PM_DESC, PM_STATUS, PM_REGUSER, PM_REGDATE)
VALUES (1, 'BOLETO BANCARIO', 'A', 'SERVICES', DATE '2026-01-05');
