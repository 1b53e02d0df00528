-- Loaded after every file that seeds users: the SEQUENCESCONTROL counter USR_ID
-- (SequenceControl.NextValue("USR_ID"), which reads 0 without a row), with which User.Add and UserDo
-- number new users, starts after the users already loaded.
INSERT INTO SEQUENCESCONTROL (CONTROLNAME, CONTROLVALUE) SELECT 'USR_ID', NVL(MAX(USR_ID), 0) FROM USERS;
