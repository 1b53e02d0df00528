-- Table of the Library layer's ProviderNearZIPs (Class/ProviderNearZips.cs and
-- Collections/ProviderNearZIPsCollection.cs): the zips (and house-number ranges) near a provider.
-- PNZ_ID is handed out by Max.NextValue; null bounds mean the whole zip.
CREATE TABLE PROVIDERNEARZIPS (
  PRV_ID          NUMBER(18)   NOT NULL,
  PNZ_ID          NUMBER(18)   NOT NULL,
  PNZ_STARTNUMBER NUMBER(18),
  PNZ_ENDNUMBER   NUMBER(18),
  PNZ_ZIP         VARCHAR2(8)  NOT NULL,
  PNZ_STATUS      CHAR(1)      DEFAULT 'A' NOT NULL,
  PNZ_REGDATE     DATE,
  PNZ_REGUSER     VARCHAR2(20),
  CONSTRAINT PK_PROVIDERNEARZIPS PRIMARY KEY (PNZ_ID)
);
