-- Shared lookup pop-ups (area A02): a second line detail of line 100 (db/108_lines.sql, run by
-- provider 1 of db/114_transportproviders.sql) for the pop-up Seltefen/LineConnection/
-- LineDetailsSearchPopUp.aspx (174 LineDetailsQd.qLineDetailsPopUpSearch), and an inactive one it
-- must leave out. (Named 150 so it loads after the files that create LINEDETAILS.)

INSERT INTO LINEDETAILS (LD_ID, LM_ID, LD_DESC, LD_STATUS, LD_REGDATE, LD_REGUSER)
VALUES (110, 100, 'CENTRO - AEROPORTO (VOLTA)', 'A', DATE '2026-01-05', 'ADMIN');

INSERT INTO LINEDETAILS (LD_ID, LM_ID, LD_DESC, LD_STATUS, LD_REGDATE, LD_REGUSER)
VALUES (111, 100, 'CENTRO - AEROPORTO (EXTINTA)', 'I', DATE '2026-01-05', 'ADMIN');
