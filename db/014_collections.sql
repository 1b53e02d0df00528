-- Procedures of the Library layer's collections (Collections/CollectionBase).

DELIMITER $$

-- CollectionBase(Type, field, rows, page, query) and GetCollection: one page of the rows of
-- P_SQLQUERY (any SELECT) with P_ROWCOUNT the number of all its rows. P_CURRENTPAG counts from 0,
-- P_ROWPERPAG is the page size. Each row comes with its 1-based position as LINHA, which the
-- collection drops before building its objects. P_RESULT 1 with a message when the caller's
-- procedure version is not this one's. (Oracle's P_CUR OUT: here the result set comes back directly.)
CREATE OR REPLACE PROCEDURE WADM_SEL_WITHPAGING(P_PROC_VERSION IN NUMBER, P_RESULT OUT NUMBER,
  P_RESULT_MSG OUT VARCHAR2, P_SQLQUERY IN VARCHAR2, P_CURRENTPAG IN NUMBER, P_ROWPERPAG IN NUMBER,
  P_ROWCOUNT OUT NUMBER)
AS
BEGIN
  P_RESULT := 0;
  IF P_PROC_VERSION <> 11001 THEN
    P_RESULT := 1;
    P_RESULT_MSG := 'Versão de procedure incompatível: ' || P_PROC_VERSION;
  ELSE
    EXECUTE IMMEDIATE 'SELECT COUNT(*) INTO @WADM_ROWCOUNT FROM (' || P_SQLQUERY || ') Q';
    P_ROWCOUNT := @WADM_ROWCOUNT;
    EXECUTE IMMEDIATE 'SELECT * FROM (SELECT Q.*, ROWNUM LINHA FROM (' || P_SQLQUERY || ') Q) P WHERE LINHA > ? AND LINHA <= ?'
      USING P_CURRENTPAG * P_ROWPERPAG, (P_CURRENTPAG + 1) * P_ROWPERPAG;
  END IF;
END;
$$

DELIMITER ;
