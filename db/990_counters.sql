-- Loaded after every file that seeds users and mails: the SEQUENCESCONTROL counter USR_ID
-- (SequenceControl.NextValue("USR_ID"), which reads 0 without a row), with which User.Add and UserDo
-- number new users, starts after the users already loaded; the SEQUENCES counter SMA_ID (db/251_services.sql),
-- with which EMail.NextValue and SendMailsDo number queued mails, after the mails already loaded.
INSERT INTO SEQUENCESCONTROL (CONTROLNAME, CONTROLVALUE) SELECT 'USR_ID', NVL(MAX(USR_ID), 0) FROM USERS;
UPDATE SEQUENCES SET SEQ_VALUE = (SELECT NVL(MAX(SMA_ID), 0) FROM SENDMAILS) WHERE SEQ_NAME = 'SMA_ID';
