-- Validator and device images (area A06): what the image list page Seltefen/Admin/Images/ImagesList.aspx
-- reads: the image types of its filter (ImagesMT.ListImageTypes over IMAGESTYPES) and one page of images
-- (ImagesMTDo.List, procedure WADM_SEL_IMAGESMT), with one type and one image.

-- image types (IMGT_ID, IMGT_DESC: the columns the image pages bind)
CREATE TABLE IMAGESTYPES (
  IMGT_ID   NUMBER(10)   NOT NULL,
  IMGT_DESC VARCHAR2(50) NOT NULL,
  CONSTRAINT PK_IMAGESTYPES PRIMARY KEY (IMGT_ID)
);

-- ImagesMTTd
CREATE TABLE IMAGESMT (
  IMGMT_ID         NUMBER(10)    NOT NULL,
  IMGT_ID          NUMBER(10)    NOT NULL,
  IMGMT_DESC       VARCHAR2(100) NOT NULL,
  IMGMT_STATUS     CHAR(1)       DEFAULT 'A' NOT NULL,
  IMGMT_CHANGETIME NUMBER(10),
  IMGMT_REGDATE    DATE          DEFAULT SYSDATE,
  IMGMT_REGUSER    VARCHAR2(50),
  CONSTRAINT PK_IMAGESMT PRIMARY KEY (IMGMT_ID)
);

INSERT INTO IMAGESTYPES (IMGT_ID, IMGT_DESC) VALUES (1, 'FUNDO DE VALIDADOR');
INSERT INTO IMAGESMT (IMGMT_ID, IMGT_ID, IMGMT_DESC, IMGMT_STATUS, IMGMT_CHANGETIME, IMGMT_REGUSER)
VALUES (1, 1, 'LOGO DA CIDADE', 'A', 5, 'ADMIN');

DELIMITER $$

-- ImagesMTDo.List: the images matching the filters given (id, description anywhere in the text, type,
-- status), with their type's description, by id. P_RESULT 1 with a message when the caller's procedure
-- version is not this one's. (Oracle's P_CUR OUT: here the result set comes back directly.)
CREATE OR REPLACE PROCEDURE WADM_SEL_IMAGESMT(P_PROC_VERSION IN NUMBER, P_RESULT OUT NUMBER,
  P_RESULT_MSG OUT VARCHAR2, P_IMGMT_ID IN NUMBER, P_IMGMT_DESC IN VARCHAR2, P_IMGT_ID IN NUMBER,
  P_IMGMT_STATUS IN VARCHAR2)
AS
BEGIN
  P_RESULT := 0;
  IF P_PROC_VERSION <> 11001 THEN
    P_RESULT := 1;
    P_RESULT_MSG := 'Versão de procedure incompatível: ' || P_PROC_VERSION;
  END IF;
  SELECT M.IMGMT_ID, M.IMGT_ID, T.IMGT_DESC, M.IMGMT_DESC, M.IMGMT_STATUS, M.IMGMT_CHANGETIME,
         M.IMGMT_REGDATE, M.IMGMT_REGUSER
    FROM IMAGESMT M JOIN IMAGESTYPES T ON T.IMGT_ID = M.IMGT_ID
   WHERE P_RESULT = 0
     AND (P_IMGMT_ID IS NULL OR M.IMGMT_ID = P_IMGMT_ID)
     AND (P_IMGMT_DESC IS NULL OR UPPER(M.IMGMT_DESC) LIKE '%' || UPPER(P_IMGMT_DESC) || '%')
     AND (P_IMGT_ID IS NULL OR M.IMGT_ID = P_IMGT_ID)
     AND (P_IMGMT_STATUS IS NULL OR M.IMGMT_STATUS = P_IMGMT_STATUS)
   ORDER BY M.IMGMT_ID;
END;
$$

DELIMITER ;
