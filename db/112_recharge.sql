-- Recharge orders and restrictions (area A12): the recharge validity groups the list page
-- Seltefen/Admin/RechargeValidityGroupsList.aspx reads (DataObjects RechargeValidityGroups.List), with one group.

-- RechargeValidityGroupsTd (sequence RVG_ID)
CREATE TABLE RECHARGEVALIDITYGROUPS (
  RVG_ID             NUMBER(10)    NOT NULL,
  RVG_DESC           VARCHAR2(100),
  RVG_DAYSTORECHARGE NUMBER(5),
  RVG_STATUS         CHAR(1)       DEFAULT 'A' NOT NULL,
  RVG_REGDATE        DATE          DEFAULT SYSDATE,
  RVG_REGUSER        VARCHAR2(50),
  CONSTRAINT PK_RECHARGEVALIDITYGROUPS PRIMARY KEY (RVG_ID)
);
CREATE SEQUENCE RVG_ID START WITH 2;

INSERT INTO RECHARGEVALIDITYGROUPS (RVG_ID, RVG_DESC, RVG_DAYSTORECHARGE, RVG_STATUS, RVG_REGDATE, RVG_REGUSER)
VALUES (1, 'MONTHLY PASS', 30, 'A', DATE '2026-01-05', 'ADMIN');
