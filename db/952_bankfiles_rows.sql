-- Rows of the bank-file jobs in tables of db/900_tables.sql: bank 600, whose payee 1
-- (db/253_bankfiles.sql) the jobs' settings name and whose SFTP server is build/sftp/start's. The
-- return file's payments are recorded with payment mode 1, the bank slip (VTWEB PMCODERETURNBANK;
-- db/912_recharge_rows.sql's row).
INSERT INTO BANKS (BK_ID, BK_DESC, BK_DESCSHORT, BK_STATUS, BK_REGDATE, BK_REGUSER)
VALUES (600, 'BANCO LUSO BRASILEIRO S.A.', 'BANCO LUSO', 'A', DATE '2026-01-05', 'SERVICES');
