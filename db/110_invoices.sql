-- Invoices: the service invoices the list page Seltefen/Admin/BankStatement/InvoiceList.aspx
-- reads (Invoice.List over InvoiceQd.qInvoice): invoice 1 issued (its XML receipt is what the list exports),
-- invoice 2 of recharge order 88001 (db/960_bankstatement.sql) refused, which the list issues again.

-- InvoiceTd
CREATE TABLE INVOICE (
  INV_ID                     NUMBER(10)    NOT NULL,
  OD_ID                      NUMBER(10),
  INV_ROMRECEIPTNBR          NUMBER(10),
  INV_INVOICESTATUS          NUMBER(2)     DEFAULT 0 NOT NULL,
  INV_FILEPATH               VARCHAR2(500),
  INV_STATUS                 CHAR(1)       DEFAULT 'A' NOT NULL,
  INV_REGDATE                DATE          DEFAULT SYSDATE,
  INV_REGUSER                VARCHAR2(50),
  INV_EXTERNALHANDLEID       NUMBER(20),
  INV_EXTERNALRECEIPTNBR     NUMBER(20),
  INV_EXTERNALBATCHNBR       NUMBER(20),
  INV_EMISSIONDATE           DATE,
  INV_EXTERNALMESSAGERECEIPT VARCHAR2(4000),
  INV_TXDATA                 CLOB,
  INV_XMLRECEIPT             CLOB,
  INV_RPSNUMBER              NUMBER(20),
  INV_CANCELDATE             DATE,
  CONSTRAINT PK_INVOICE PRIMARY KEY (INV_ID)
);

INSERT INTO INVOICE (INV_ID, OD_ID, INV_ROMRECEIPTNBR, INV_INVOICESTATUS, INV_STATUS, INV_REGDATE, INV_REGUSER, INV_EXTERNALRECEIPTNBR, INV_EMISSIONDATE)
VALUES (1, 500, NULL, 2, 'A', DATE '2026-01-05', 'ADMIN', 9001, DATE '2026-01-06');
UPDATE INVOICE SET INV_EXTERNALBATCHNBR = 31, INV_RPSNUMBER = 1, INV_XMLRECEIPT =
'<CompNfse><Nfse><InfNfse><Numero>9001</Numero><CodigoVerificacao>AB12CD34</CodigoVerificacao><DataEmissao>2026-01-06T10:00:00</DataEmissao><IdentificacaoRps><Numero>1</Numero><Serie>CRP</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissaoRps>2026-01-05</DataEmissaoRps><NaturezaOperacao>1</NaturezaOperacao><OptanteSimplesNacional>2</OptanteSimplesNacional><IncentivadorCultural>2</IncentivadorCultural><Competencia>2026-01-01</Competencia><Servico><Valores><ValorServicos>50.00</ValorServicos><IssRetido>2</IssRetido><ValorIss>1.00</ValorIss><BaseCalculo>50.00</BaseCalculo><Aliquota>0.02</Aliquota><ValorLiquidoNfse>50.00</ValorLiquidoNfse></Valores><ItemListaServico>1.05</ItemListaServico><Discriminacao>RECARGA DE CARTAO</Discriminacao><CodigoMunicipio>3549805</CodigoMunicipio></Servico><PrestadorServico><IdentificacaoPrestador><Cnpj>12345678000199</Cnpj><InscricaoMunicipal>654321</InscricaoMunicipal></IdentificacaoPrestador><RazaoSocial>MERCURY TRANSPORTES LTDA</RazaoSocial></PrestadorServico><TomadorServico><IdentificacaoTomador><CpfCnpj><Cnpj>11222333000181</Cnpj></CpfCnpj></IdentificacaoTomador><RazaoSocial>PADARIA CENTRAL LTDA</RazaoSocial></TomadorServico></InfNfse></Nfse></CompNfse>'
 WHERE INV_ID = 1;

INSERT INTO INVOICE (INV_ID, OD_ID, INV_ROMRECEIPTNBR, INV_INVOICESTATUS, INV_STATUS, INV_REGDATE, INV_REGUSER, INV_EXTERNALBATCHNBR,
  INV_EXTERNALMESSAGERECEIPT, INV_RPSNUMBER)
VALUES (2, NULL, 88001, 4, 'A', DATE '2026-01-07', 'ADMIN', 32, 'E160 CNPJ DO TOMADOR INVALIDO', 2);

