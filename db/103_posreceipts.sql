-- POS receipts (area A03): the receipt list page Seltefen/POSSys/Pos_Receipt_List.aspx reads
-- (PosReceipt.List over POS_RECEIPT, PosReceiptQd.qPosReceiptQd), with one receipt.

-- PosReceiptTd
CREATE TABLE POS_RECEIPT (
  PR_CODE    NUMBER(10)    NOT NULL,
  PR_DESC    VARCHAR2(100) NOT NULL,
  PR_STATUS  CHAR(1)       DEFAULT 'A' NOT NULL,
  PR_REGDATE DATE          DEFAULT SYSDATE,
  PR_REGUSER VARCHAR2(50),
  CONSTRAINT PK_POS_RECEIPT PRIMARY KEY (PR_CODE)
);

INSERT INTO POS_RECEIPT (PR_CODE, PR_DESC, PR_STATUS, PR_REGUSER) VALUES (1, 'RECIBO PADRAO', 'A', 'ADMIN');
