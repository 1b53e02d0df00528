/*
 * Loads, creates and updates rows of the INVOICE table, and builds the tx2 text that describes a
 * service invoice for an order. The constructors fill an Invoice from the row found by receipt
 * number or by id. The Order-based constructors also set INV_VALUE from the sum of the order's
 * recharge lines. CreateInvoiceTx2Data reads that value through pOrder.Invoice, so the order's
 * Invoice must be built before the text is made. The text is stored by InsertInvoice or
 * UpdateInvoiceStatus, and UpdateInvoice later writes the external outcome: handle, batch,
 * receipt, XML, and an Authorized or Rejected status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class.General;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Marked serializable so the runtime serializers accept instances; the fields declared in this
    /// class are all decimals and strings.
    /// </summary>
    [Serializable()]
    public class Invoice : Base.Object
    {
        #region Queries
        /// <summary>
        /// Finds the invoice for a receipt number, limited to rows whose INV_INVOICESTATUS is 0;
        /// Build uses it. The &gt;&gt;INV_ROMRECEIPTNBR token is the parameter bound by the
        /// Fields.Add call that has the same name.
        /// </summary>
        private const string QUERYINVOICEBYORDERID = @"SELECT             INV_ID,
                                                                          OD_ID,
                                                                          INV_ROMRECEIPTNBR,
                                                                          INV_INVOICESTATUS,
                                                                          INV_FILEPATH,
                                                                          INV_STATUS,
                                                                          INV_EXTERNALHANDLEID,
                                                                          INV_EXTERNALRECEIPTNBR,
                                                                          INV_EXTERNALBATCHNBR
                                                                     FROM INVOICE
                                                                    WHERE INV_INVOICESTATUS = 0
                                                                      AND INV_ROMRECEIPTNBR = >>INV_ROMRECEIPTNBR";

        /// <summary>
        /// Same receipt-number lookup with no status filter, so a row in any status is found. It
        /// also selects the message receipt, XML receipt, tx2 data and RPS number columns, which
        /// GetInvoiceByOrderId copies onto an Invoice.
        /// </summary>
        private const string QUERYINVOICEBYORDERIDNOSTATUS = @"SELECT     INV_ID,
                                                                          OD_ID,
                                                                          INV_ROMRECEIPTNBR,
                                                                          INV_INVOICESTATUS,
                                                                          INV_FILEPATH,
                                                                          INV_STATUS,
                                                                          INV_EXTERNALMESSAGERECEIPT,
                                                                          INV_EXTERNALHANDLEID,
                                                                          INV_EXTERNALRECEIPTNBR,
                                                                          INV_EXTERNALBATCHNBR,
                                                                          INV_XMLRECEIPT,
                                                                          INV_TXDATA,
                                                                          INV_RPSNUMBER
                                                                     FROM INVOICE
                                                                    WHERE INV_ROMRECEIPTNBR = >>INV_ROMRECEIPTNBR";

        /// <summary>
        /// Finds a row with INV_INVOICESTATUS 2 whose receipt number or OD_ID equals the one
        /// ORDERID parameter, so a single value can match either column; GetEmittedInvoice reads
        /// it.
        /// </summary>
        private const string QUERYEMITTEDINVOICEBYORDERID = @"SELECT      INV_ID,
                                                                          OD_ID,
                                                                          INV_ROMRECEIPTNBR,
                                                                          INV_INVOICESTATUS,
                                                                          INV_FILEPATH,
                                                                          INV_STATUS,
                                                                          INV_EXTERNALHANDLEID,
                                                                          INV_EXTERNALRECEIPTNBR,
                                                                          INV_EXTERNALBATCHNBR,
                                                                          INV_EXTERNALMESSAGERECEIPT,
                                                                          INV_XMLRECEIPT,
                                                                          INV_TXDATA,
                                                                          INV_RPSNUMBER
                                                                     FROM INVOICE
                                                                    WHERE INV_INVOICESTATUS = 2
                                                                      AND (INV_ROMRECEIPTNBR = >>ORDERID OR OD_ID = >>ORDERID)";
        
        /// <summary>
        /// Sums ROD_AMOUNT over one order's lines, keyed by provider, transaction id and sequence
        /// number, and leaves out lines whose ROD_STATUS is '7'. With no matching lines SUM yields
        /// NULL, which ReturnBalanceActiveOrders turns into 0.
        /// </summary>
        private const string gQUERYRETURNBALANCE = "SELECT SUM(ROD_AMOUNT) AS ROD_AMOUNT FROM RECHARGEORDERDT WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR AND ROD_STATUS NOT IN('7')";
        /// <summary>
        /// Public query text with {0} and {1} composite-format placeholders for the lower and upper
        /// INV_REGDATE bounds, both inclusive, so it must pass through string.Format before it
        /// runs. INV_ORDERID shows the receipt number, or OD_ID when the receipt number is null.
        /// </summary>
        public const string CONST_GETINVOICE = @"SELECT                   INV_ID,
                                                                          OD_ID,
                                                                          INV_ROMRECEIPTNBR,
                                                                          INV_INVOICESTATUS,
                                                                          INV_FILEPATH,
                                                                          INV_STATUS,
                                                                          INV_REGDATE,
                                                                          INV_REGUSER,
                                                                          INV_EXTERNALHANDLEID,
                                                                          INV_EXTERNALRECEIPTNBR,
                                                                          INV_EXTERNALBATCHNBR,
                                                                          COALESCE(INV_ROMRECEIPTNBR, OD_ID) AS INV_ORDERID
                                                                     FROM INVOICE
                                                                    WHERE INV_REGDATE >= {0}
                                                                      AND INV_REGDATE <= {1}";
        #endregion

        #region Constructors
        /// <summary>
        /// Construtor da classe Invoice.
        /// </summary>
        public Invoice()
        { }

        /// <summary>
        /// Construtor da classe Invoice.
        /// </summary>
        /// <param name="order">Pedido associado a nota fiscal</param>
        public Invoice(Order order)
        {
            // Runs the status-0 lookup and then the balance sum; if no invoice row exists, the
            // fields keep their defaults but INV_VALUE is still set.
            Build(order);
        }

        /// <summary>
        /// Construtor da classe Invoice.
        /// </summary>
        /// <param name="order">Pedido associado a nota fiscal</param>
        public Invoice(Order order, bool pNoStatus)
        {
            // Loads through the lookup without a status filter, so an invoice in any status is
            // picked up; INV_VALUE is set from the balance sum as in Build.
            BuildInvoiceByOrder(order, pNoStatus);
        }

        /// <summary>
        /// Construtor da classe Invoice.
        /// </summary>
        /// <param name="pInvoiceId">Identificação da nota fiscal</param>
        public Invoice(decimal pInvoiceId)
        {
            //Criar o SelectCommand.
            var lInvoice = new SelectCommand(QueryDictionaries.WebAdminExternalInterfaces.InvoiceQd.qInvoiceById);
            // The id is bound as a decimal to the query taken from the shared query dictionary,
            // and ReturnDataRow supplies the row read below.
            lInvoice.Fields.Add("INV_ID", pInvoiceId, ItemType.Decimal);
            // Every column read below is taken straight from this row, so the dictionary query
            // must return all of them, including message receipt, XML receipt, tx2 data and RPS
            // number.
            DataRow lData = lInvoice.ReturnDataRow(DataBase.Instance.CreateDatabase());

            //Carrregar propriedades de Invoice.
            INV_ID = Convert.ToDecimal(lData["INV_ID"]);
            // When INV_ROMRECEIPTNBR is null, the property takes OD_ID instead; for example, a row
            // with a null receipt and OD_ID 5120 gives 5120. The receipt is parsed back from its
            // string form with decimal.Parse under the current culture.
            INV_ROMRECEIPTNBR = lData["INV_ROMRECEIPTNBR"] != DBNull.Value ? decimal.Parse(lData["INV_ROMRECEIPTNBR"].ToString()) : Convert.ToDecimal(lData["OD_ID"]);
            // Read without a null check, so the row must carry a status; Convert.ToDecimal throws
            // on DBNull.
            INV_INVOICESTATUS = Convert.ToDecimal(lData["INV_INVOICESTATUS"]);
            // ToString on DBNull gives an empty string, so a null INV_STATUS ends up empty rather
            // than null.
            INV_STATUS = lData["INV_STATUS"].ToString();
            // Nullable numeric columns fall back to 0 here and in the two lines that follow.
            INV_EXTERNALHANDLEID = lData["INV_EXTERNALHANDLEID"] != DBNull.Value ? Convert.ToDecimal(lData["INV_EXTERNALHANDLEID"]) : 0;
            INV_EXTERNALRECEIPTNBR = lData["INV_EXTERNALRECEIPTNBR"] != DBNull.Value ? Convert.ToDecimal(lData["INV_EXTERNALRECEIPTNBR"]) : 0;
            INV_EXTERNALBATCHNBR = lData["INV_EXTERNALBATCHNBR"] != DBNull.Value ? Convert.ToDecimal(lData["INV_EXTERNALBATCHNBR"]) : 0;
            // Nullable text columns fall back to string.Empty here and for the XML receipt and tx2
            // data. After this constructor those three properties are therefore never null.
            INV_EXTERNALMESSAGERECEIPT = lData["INV_EXTERNALMESSAGERECEIPT"] != DBNull.Value ? lData["INV_EXTERNALMESSAGERECEIPT"].ToString() : string.Empty;
            INV_XMLRECEIPT = lData["INV_XMLRECEIPT"] != DBNull.Value ? lData["INV_XMLRECEIPT"].ToString() : string.Empty;
            INV_TXDATA = lData["INV_TXDATA"] != DBNull.Value ? lData["INV_TXDATA"].ToString() : string.Empty;
            // RPS number falls back to 0 when the row has none.
            INV_RPSNUMBER = lData["INV_RPSNUMBER"] != DBNull.Value ? Convert.ToDecimal(lData["INV_RPSNUMBER"]) : 0;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// The backing fields are written directly by Build and BuildInvoiceByOrder and through the
        /// properties everywhere else; the properties themselves add no logic.
        /// </summary>
        private decimal _INV_ID;
        /// <summary>
        /// Identificação da nota fiscal
        /// </summary>
        public decimal INV_ID
        {
            get { return _INV_ID; }
            set { _INV_ID = value; }
        }

        private decimal _OD_ID;
        /// <summary>
        /// Identificação do pedido
        /// </summary>
        public decimal OD_ID
        {
            get { return _OD_ID; }
            set { _OD_ID = value; }
        }

        private decimal _INV_ROMRECEIPTNBR;
        /// <summary>
        /// Numero da nota fiscal.
        /// </summary>
        public decimal INV_ROMRECEIPTNBR
        {
            get { return _INV_ROMRECEIPTNBR; }
            set { _INV_ROMRECEIPTNBR = value; }
        }

        private decimal _INV_INVOICESTATUS;
        /// <summary>
        /// Status da nota fiscal.
        /// </summary>
        public decimal INV_INVOICESTATUS
        {
            get { return _INV_INVOICESTATUS; }
            set { _INV_INVOICESTATUS = value; }
        }

        private string _INV_FILEPATH;
        /// <summary>
        /// Caminho do arquivo com a nota fiscal
        /// </summary>
        public string INV_FILEPATH
        {
            get { return _INV_FILEPATH; }
            set { _INV_FILEPATH = value; }
        }

        private string _INV_STATUS;
        /// <summary>
        /// Status da nota fiscal
        /// </summary>
        public string INV_STATUS
        {
            get { return _INV_STATUS; }
            set { _INV_STATUS = value; }
        }

        /// <summary>
        /// Not read from the INVOICE table by any query here. It is filled only by Build and
        /// BuildInvoiceByOrder from ReturnBalanceActiveOrders, and CreateInvoiceTx2Data uses it as
        /// the service value.
        /// </summary>
        private decimal _INV_VALUE;
        public decimal INV_VALUE
        {
            get { return _INV_VALUE; }
            set { _INV_VALUE = value; }
        }

        /// <summary>
        /// External handle id. UpdateInvoice stores it when the reject code is "0", and the loaders
        /// give 0 when the column is null.
        /// </summary>
        private decimal _INV_EXTERNALHANDLEID;
        public decimal INV_EXTERNALHANDLEID
        {
            get { return _INV_EXTERNALHANDLEID; }
            set { _INV_EXTERNALHANDLEID = value; }
        }

        /// <summary>
        /// External receipt number; UpdateInvoice writes it only when a receipt id arrives,
        /// together with the Authorized status.
        /// </summary>
        private decimal _INV_EXTERNALRECEIPTNBR;
        public decimal INV_EXTERNALRECEIPTNBR
        {
            get { return _INV_EXTERNALRECEIPTNBR; }
            set { _INV_EXTERNALRECEIPTNBR = value; }
        }

        /// <summary>
        /// External batch number. UpdateInvoiceStatus sets the column to null, and UpdateInvoice
        /// sets it when the reject code is "0".
        /// </summary>
        private decimal _INV_EXTERNALBATCHNBR;
        public decimal INV_EXTERNALBATCHNBR
        {
            get { return _INV_EXTERNALBATCHNBR; }
            set { _INV_EXTERNALBATCHNBR = value; }
        }

        /// <summary>
        /// Message written by UpdateInvoice: empty on authorization, and the result text or the
        /// reject code on rejection.
        /// </summary>
        private string _INV_EXTERNALMESSAGERECEIPT;
        public string INV_EXTERNALMESSAGERECEIPT
        {
            get { return _INV_EXTERNALMESSAGERECEIPT; }
            set { _INV_EXTERNALMESSAGERECEIPT = value; }
        }

        /// <summary>
        /// Receipt XML, written by UpdateInvoice as long text and reset to null by
        /// UpdateInvoiceStatus.
        /// </summary>
        private string _INV_XMLRECEIPT;
        public string INV_XMLRECEIPT
        {
            get { return _INV_XMLRECEIPT; }
            set { _INV_XMLRECEIPT = value; }
        }

        /// <summary>
        /// RPS number drawn from INV_RPSNUMBERSEQUENCE. UpdateInvoiceStatus also uses the same
        /// number as the lot and RPS id inside the tx2 text.
        /// </summary>
        private decimal _INV_RPSNUMBER;
        public decimal INV_RPSNUMBER
        {
            get { return _INV_RPSNUMBER; }
            set { _INV_RPSNUMBER = value; }
        }
        
        /// <summary>
        /// The tx2 text produced by CreateInvoiceTx2Data, as stored in the table.
        /// </summary>
        private string _INV_TXDATA;
        public string INV_TXDATA
        {
            get { return _INV_TXDATA; }
            set { _INV_TXDATA = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Inicializando o construtor da classe Invoice
        /// </summary>
        protected void Build(Order order)
        {
            // This transaction is handed only to ReturnBalanceActiveOrders for the sum. The
            // invoice lookup runs on its own new database instance, and nothing is committed
            // because both steps are selects.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                //Criando o SelectCommand e preenchendo os campos.
                SelectCommand lInvoice = new SelectCommand(QUERYINVOICEBYORDERID);
                // The order's receipt number is the key; the parameter name must match the
                // >>INV_ROMRECEIPTNBR token in the query.
                lInvoice.Fields.Add("INV_ROMRECEIPTNBR", order.ROM_RECEIPTNBR);
                
                // Row is the shared row inherited from the base object. It holds the result only
                // while the fields are copied and is reset to null in finally, so it does not
                // outlive this call.
                Row = lInvoice.ReturnDataRow(DataBase.Instance.CreateDatabase());
                if (Row != null)
                {
                    // Each numeric column goes through Convert.ToInt32 and then a cast to decimal.
                    // A null column leaves its field unchanged, which is 0 on a new object.
                    if (Row["INV_ID"] != DBNull.Value)
                        this._INV_ID = (decimal)Convert.ToInt32(Row["INV_ID"]);
                    if (Row["OD_ID"] != DBNull.Value)
                        this._OD_ID = (decimal)Convert.ToInt32(Row["OD_ID"]);
                    if (Row["INV_ROMRECEIPTNBR"] != DBNull.Value)
                        this._INV_ROMRECEIPTNBR = (decimal)Convert.ToInt32(Row["INV_ROMRECEIPTNBR"]);

                    // Unlike the other numeric columns, a null status is set to 0 explicitly.
                    if (Row["INV_INVOICESTATUS"] != DBNull.Value)
                        this._INV_INVOICESTATUS = (decimal)Convert.ToInt32(Row["INV_INVOICESTATUS"]);
                    else
                        this._INV_INVOICESTATUS = 0;

                    if (Row["INV_EXTERNALHANDLEID"] != DBNull.Value)
                        this._INV_EXTERNALHANDLEID = (decimal)Convert.ToInt32(Row["INV_EXTERNALHANDLEID"]);
                    if (Row["INV_EXTERNALRECEIPTNBR"] != DBNull.Value)
                        this._INV_EXTERNALRECEIPTNBR = (decimal)Convert.ToInt32(Row["INV_EXTERNALRECEIPTNBR"]);
                    if (Row["INV_EXTERNALBATCHNBR"] != DBNull.Value)
                        this._INV_EXTERNALBATCHNBR = (decimal)Convert.ToInt32(Row["INV_EXTERNALBATCHNBR"]);

                    // ToString on DBNull gives an empty string, so a null file path or status ends
                    // up empty.
                    this._INV_FILEPATH = Row["INV_FILEPATH"].ToString();
                    this._INV_STATUS = Row["INV_STATUS"].ToString();
                }

                // Runs even when no invoice row was found, so INV_VALUE reflects the order's lines
                // whether or not an invoice exists.
                this._INV_VALUE = this.ReturnBalanceActiveOrders(order, transaction);
            }
            catch (Exception ex)
            {
                // Any failure, including one from the balance sum, is wrapped in a new exception
                // with the original kept as inner exception.
                throw new Exception("Erro ao construir uma nota fiscal", ex);
            }
            finally
            {
                // Cleared on both success and failure.
                Row = null;
            }
        }

        /// <summary>
        /// Inicializando o construtor da classe Invoice
        /// </summary>
        protected void BuildInvoiceByOrder(Order order, bool pNoStatus)
        {
            // As in Build, this transaction serves only the balance sum, and the lookup uses a
            // separate database instance.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                //Criando o SelectCommand e preenchendo os campos.
                SelectCommand lInvoice = new SelectCommand(QUERYINVOICEBYORDERIDNOSTATUS);
                lInvoice.Fields.Add("INV_ROMRECEIPTNBR", order.ROM_RECEIPTNBR);
                // This query has no status filter, so the row returned for the receipt number is
                // used whatever its INV_INVOICESTATUS.
                Row = lInvoice.ReturnDataRow(DataBase.Instance.CreateDatabase());
                if (Row != null)
                {
                    // Field copying mirrors Build: each value goes through Convert.ToInt32 and a
                    // cast to decimal, and a null column leaves the default in place.
                    if (Row["INV_ID"] != DBNull.Value)
                        this._INV_ID = (decimal)Convert.ToInt32(Row["INV_ID"]);
                    if (Row["OD_ID"] != DBNull.Value)
                        this._OD_ID = (decimal)Convert.ToInt32(Row["OD_ID"]);
                    if (Row["INV_ROMRECEIPTNBR"] != DBNull.Value)
                        this._INV_ROMRECEIPTNBR = (decimal)Convert.ToInt32(Row["INV_ROMRECEIPTNBR"]);

                    // A null status becomes 0.
                    if (Row["INV_INVOICESTATUS"] != DBNull.Value)
                        this._INV_INVOICESTATUS = (decimal)Convert.ToInt32(Row["INV_INVOICESTATUS"]);
                    else
                        this._INV_INVOICESTATUS = 0;

                    if (Row["INV_EXTERNALHANDLEID"] != DBNull.Value)
                        this._INV_EXTERNALHANDLEID = (decimal)Convert.ToInt32(Row["INV_EXTERNALHANDLEID"]);
                    if (Row["INV_EXTERNALRECEIPTNBR"] != DBNull.Value)
                        this._INV_EXTERNALRECEIPTNBR = (decimal)Convert.ToInt32(Row["INV_EXTERNALRECEIPTNBR"]);
                    if (Row["INV_EXTERNALBATCHNBR"] != DBNull.Value)
                        this._INV_EXTERNALBATCHNBR = (decimal)Convert.ToInt32(Row["INV_EXTERNALBATCHNBR"]);

                    // A null file path or status becomes an empty string.
                    this._INV_FILEPATH = Row["INV_FILEPATH"].ToString();
                    this._INV_STATUS = Row["INV_STATUS"].ToString();
                }

                // The value is computed whether or not a row was found.
                this._INV_VALUE = this.ReturnBalanceActiveOrders(order, lTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir uma nota fiscal", ex);
            }
            finally
            {
                // Row is reset whatever the outcome.
                Row = null;
            }
        }

        /// <summary>
        /// Retorna a soma dos valores ativos do pedido.
        /// </summary>
        /// <param name="pOrder">Pedido associado a nota fiscal.</param>
        /// <param name="lTransaction">Transaction utilizada.</param>
        /// <returns>Retorna a soma do pedido.</returns>
        public decimal ReturnBalanceActiveOrders(Order pOrder, Transaction lTransaction)
        {
            // Binds the order's ProviderID, TransactionID and SequenceID to the three parameters
            // of the sum query and runs it as a scalar within the caller's transaction.
            try
            {
                decimal lValue = 0;

                SelectCommand lScalar;
                lScalar = new SelectCommand(gQUERYRETURNBALANCE);
                lScalar.Fields.Add("PRV_ID", pOrder.ProviderID);
                lScalar.Fields.Add("ROM_TRANID", pOrder.TransactionID);
                lScalar.Fields.Add("ROM_SEQNBR", pOrder.SequenceID);
                var lData = lScalar.ReturnScalar(lTransaction);

                // A missing result or SQL NULL (no matching lines) keeps 0. For example, lines of
                // 10.00 and 15.50 plus one of 5.00 with status '7' give 25.50.
                if (lData != null && lData != DBNull.Value)
                    lValue = Convert.ToDecimal(lData);

                return lValue;
            }
            catch (Exception ex)
            {
                // Errors are wrapped with the original kept as inner exception.
                throw new Exception("Erro ao retornar a soma do pedido", ex);
            }
        }

        /// <summary>
        /// Builds the tx2 text as key=value lines: a header, an INCLUIR…SALVAR lot block, then one
        /// INCLUIRRPS…SALVARRPS block with amounts, issuer data and taker data. pRPSId serves as
        /// both id and number of the lot and of the RPS. Amounts come from
        /// pOrder.Invoice.INV_VALUE, tax lines from RechargeTaxesMt, and fixed settings from
        /// SystemParameters.
        /// </summary>
        public static string CreateInvoiceTx2Data(Order pOrder, Transaction pTransaction, decimal pRPSId)
        {
            // Taker's document number; it stays empty when no document with DT_ID 6 or 8 is found.
            string lLocalCpfCnpj = string.Empty;
            string lIssuerCpfCnpj = string.Empty;
            // Nullable ISS amount, filled once INV_VALUE and the tax percentage setting are
            // combined below.
            decimal? lIssValue = 0;
            StringBuilder lSbTx2Data = new StringBuilder("");

            try
            {
                // The taker's document is taken from the provider's documents when it has any and
                // its ProviderID is not 99999, and from the user's documents otherwise. The first
                // row with DT_ID 6 or 8 wins and the loop stops there. If the provider has
                // documents but none of those types, the user branch is skipped and the number
                // stays empty.
                if (pOrder.provider.providerDocuments.Rows.Count > 0 && pOrder.ProviderID != 99999)
                {
                    foreach (DataRow lDocument in pOrder.provider.providerDocuments.Rows)
                    {
                        if ((Convert.ToDecimal(lDocument["DT_ID"]) == 6) || (Convert.ToDecimal(lDocument["DT_ID"]) == 8))
                        {
                            lLocalCpfCnpj = lDocument["PRVDOC_NUMBER"].ToString();
                            break;
                        }
                    }
                }
                else if (pOrder.user.userDocuments.Rows.Count > 0)
                {
                    // Reached only when the provider branch is skipped; it reads USRDOC_NUMBER
                    // instead of PRVDOC_NUMBER.
                    foreach (DataRow lDocument in pOrder.user.userDocuments.Rows)
                    {
                        if ((Convert.ToDecimal(lDocument["DT_ID"]) == 6) || (Convert.ToDecimal(lDocument["DT_ID"]) == 8))
                        {
                            lLocalCpfCnpj = lDocument["USRDOC_NUMBER"].ToString();
                            break;
                        }
                    }
                }

                // The issuer's document is found the same way and fills the cnpj header, the
                // sender line and the provider line; without one, those lines carry an empty
                // value.
                if (pOrder.providerIssuer.providerDocuments.Rows.Count > 0)
                {
                    foreach (DataRow lDocument in pOrder.providerIssuer.providerDocuments.Rows)
                    {
                        if ((Convert.ToDecimal(lDocument["DT_ID"]) == 6) || (Convert.ToDecimal(lDocument["DT_ID"]) == 8))
                        {
                            lIssuerCpfCnpj = lDocument["PRVDOC_NUMBER"].ToString();
                            break;
                        }
                    }
                }

                #region Montagem String

                // The header values for format, layout, city and group are fixed literals here,
                // not read from settings.
                lSbTx2Data.AppendLine("formato=tx2");
                lSbTx2Data.AppendLine("padrao=TecnoNFSe");
                lSbTx2Data.AppendLine("NomeCidade=SAOJOSEDORIOPRETO");
                lSbTx2Data.AppendLine("grupo=CRP");
                lSbTx2Data.AppendLine("cnpj=" + lIssuerCpfCnpj);
                lSbTx2Data.AppendLine();
                // The lot block uses pRPSId for both IdLote and NumeroLote and declares a single
                // RPS.
                lSbTx2Data.AppendLine("INCLUIR");
                lSbTx2Data.AppendLine("IdLote=" + pRPSId);
                lSbTx2Data.AppendLine("NumeroLote=" + pRPSId);
                lSbTx2Data.AppendLine("CpfCnpjRemetente=" + lIssuerCpfCnpj);
                // Reads the issuer's first registration row, so the issuer needs at least one; an
                // empty table throws and the method fails.
                lSbTx2Data.AppendLine("InscricaoMunicipalRemetente=" + pOrder.providerIssuer.providerRegistration.Rows[0]["PRV_INSCRMUNICIPAL"]);
                lSbTx2Data.AppendLine("QuantidadeRps=1");
                lSbTx2Data.AppendLine("SALVAR");
                lSbTx2Data.AppendLine();

                #region
                // The RPS block repeats pRPSId as its id and number. The emission date is the
                // local clock in dd/MM/yyyy HH:mm:ss form, day first with a 24-hour clock.
                lSbTx2Data.AppendLine("INCLUIRRPS");
                lSbTx2Data.AppendLine("IdRps=" + pRPSId);
                lSbTx2Data.AppendLine("NumeroRps=" + pRPSId);
                lSbTx2Data.AppendLine("SerieRps=CRP");
                lSbTx2Data.AppendLine("TipoRps=1");
                lSbTx2Data.AppendLine("DataEmissao=" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                // Taxation flags are copied as stored in SystemParameters, with no conversion.
                lSbTx2Data.AppendLine("TipoTributacao=" + SystemParameters.TAXATIONTYPE);
                lSbTx2Data.AppendLine("OptanteSimplesNacional=" + SystemParameters.NATIONALSIMPLE);
                lSbTx2Data.AppendLine("IncentivadorCultural=" + SystemParameters.CULTURALINCENTIVE);
                lSbTx2Data.AppendLine("SituacaoNota=" + SystemParameters.INVOICESITUATION);
                lSbTx2Data.AppendLine("RegimeEspecialTributacao=" + SystemParameters.SPECIALTAXATION);
                lSbTx2Data.AppendLine();

                // ValorServicos and ValorLiquidoNfse both carry INV_VALUE unchanged. Each tax line
                // writes the RTXD_PERCENTAGE of its tax type as stored, and GetTaxByType is called
                // anew for every line.
                lSbTx2Data.AppendLine("ValorServicos=" + pOrder.Invoice.INV_VALUE);
                lSbTx2Data.AppendLine("ValorPis=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.PISVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("ValorCofins=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.COFINSVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("ValorInss=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.INSSVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("ValorIr=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.IRVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("ValorCsll=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.CSLLVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("IssRetido=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.RETISSVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("ValorIss=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.ISSVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                // BaseCalculo subtracts the unconditional discount entry from INV_VALUE; for
                // example, value 100.00 with a discount entry of 5 gives 95.00. The same entry is
                // written again on the DescontoIncondicionado line.
                lSbTx2Data.AppendLine("BaseCalculo=" + (pOrder.Invoice.INV_VALUE - RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.DISCOUNTINCVALUE).RechargeTaxesDt.RTXD_PERCENTAGE));
                lSbTx2Data.AppendLine("ValorLiquidoNfse=" + pOrder.Invoice.INV_VALUE);
                lSbTx2Data.AppendLine("DescontoIncondicionado=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.DISCOUNTINCVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                lSbTx2Data.AppendLine("AliquotaISS=" + RechargeTaxesMt.GetTaxByType(General.Enums.RechargeTaxes.ALQISSVALUE).RechargeTaxesDt.RTXD_PERCENTAGE);
                // The service list code and the county taxation code come from settings.
                lSbTx2Data.AppendLine("CodigoItemListaServico=" + SystemParameters.ITEMLISTSERVICECODE);
                lSbTx2Data.AppendLine("CodigoTributacaoMunicipio=" + SystemParameters.COUNTYTAXATIONCODE);

                lSbTx2Data.AppendLine();

                // The tax setting has its '%' removed, its dots turned into commas and its spaces
                // trimmed, then it is converted under the current culture, which must read a comma
                // as the decimal separator. For example, "2.5%" becomes "2,5", read as 2.5, and
                // INV_VALUE 200 gives 200 * 2.5 / 100 = 5.
                lIssValue = (pOrder.Invoice.INV_VALUE * Convert.ToDecimal(SystemParameters.INVOICETAXPERCENTAGE.Replace("%", string.Empty).Replace(".", ",").Trim())) / 100;

                // INVOICEDESCRIPTION is a composite format string that receives the fare as {0},
                // the ISS amount as {1} and the original percentage text in parentheses as {2}.
                // The "0.##" format drops trailing zeros, so 5.00 prints as 5 and 2.50 as 2.5,
                // with the separator following the culture.
                lSbTx2Data.AppendLine("DiscriminacaoServico=" + string.Format(SystemParameters.INVOICEDESCRIPTION, SystemParameters.INVOICEFARE, "R$ " + lIssValue.Value.ToString("0.##"), "(" + SystemParameters.INVOICETAXPERCENTAGE + ")"));
                // The provider's city code and registration come from the issuer's first address
                // row and first registration row, which must exist.
                lSbTx2Data.AppendLine("CodigoCidadePrestacao=" + pOrder.providerIssuer.providerAddresses.Rows[0]["CIT_EXTERNALCODE"]);
                lSbTx2Data.AppendLine("CpfCnpjPrestador=" + lIssuerCpfCnpj);
                lSbTx2Data.AppendLine("InscricaoMunicipalPrestador=" + pOrder.providerIssuer.providerRegistration.Rows[0]["PRV_INSCRMUNICIPAL"]);

                lSbTx2Data.AppendLine();

                // Taker fields switch on pOrder.user. When it is null, the provider's name and
                // first address row are used; otherwise the user's name and first address row. The
                // chosen address table must have a row.
                lSbTx2Data.AppendLine("CpfCnpjTomador=" + lLocalCpfCnpj);
                lSbTx2Data.AppendLine("RazaoSocialTomador=" + ((pOrder.user == null) ? pOrder.provider.PRV_DESC : pOrder.user.USR_NAME));
                lSbTx2Data.AppendLine("EnderecoTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["PRVADD_ADDRESS"] : pOrder.user.userAddresses.Rows[0]["USRADD_ADDRESS"]));
                lSbTx2Data.AppendLine("NumeroTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["PRVADD_ADDNBR"] : pOrder.user.userAddresses.Rows[0]["USRADD_ADDNBR"]));

                // The taker's municipal registration is written only for a provider taker, taken
                // from its first registration row.
                if (pOrder.user == null)
                    lSbTx2Data.AppendLine("InscricaoMunicipalTomador=" + pOrder.provider.providerRegistration.Rows[0]["PRV_INSCRMUNICIPAL"]);

                lSbTx2Data.AppendLine("ComplementoTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["PRVADD_ADDCOMP"] : pOrder.user.userAddresses.Rows[0]["USRADD_ADDCOMP"]));
                lSbTx2Data.AppendLine("BairroTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["PRVADD_DISTRICT"] : pOrder.user.userAddresses.Rows[0]["USRADD_DISTRICT"]));
                lSbTx2Data.AppendLine("CodigoCidadeTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["CIT_EXTERNALCODE"] : pOrder.user.userAddresses.Rows[0]["CIT_EXTERNALCODE"]));
                lSbTx2Data.AppendLine("UFTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["ST_CODE"] : pOrder.user.userAddresses.Rows[0]["ST_CODE"]));
                lSbTx2Data.AppendLine("CepTomador=" + ((pOrder.user == null) ? pOrder.provider.providerAddresses.Rows[0]["PRVADD_ZIP"] : pOrder.user.userAddresses.Rows[0]["USRADD_ZIP"]));

                // The phone comes from the provider's first telephone when its text is 10 or 11
                // characters long, and otherwise from the user's first telephone under the same
                // rule. A 9-character number is skipped, and with no qualifying number the line is
                // left out.
                if ((pOrder.provider.providerTelephones.Rows.Count > 0) && ((pOrder.provider.providerTelephones.Rows[0]["PRVTEL_NUMBER"].ToString().Length) == 11 || (pOrder.provider.providerTelephones.Rows[0]["PRVTEL_NUMBER"].ToString().Length) == 10))
                    lSbTx2Data.AppendLine("TelefoneTomador=" + pOrder.provider.providerTelephones.Rows[0]["PRVTEL_NUMBER"]);
                else if ((pOrder.user != null) && (pOrder.user.userTelephones.Rows.Count > 0) && ((pOrder.user.userTelephones.Rows[0]["USRTEL_NUMBER"].ToString().Length) == 11 || (pOrder.user.userTelephones.Rows[0]["USRTEL_NUMBER"].ToString().Length) == 10))
                    lSbTx2Data.AppendLine("TelefoneTomador=" + pOrder.user.userTelephones.Rows[0]["USRTEL_NUMBER"]);

                // The email prefers the provider's first address and falls back to the user's;
                // with neither, the line is left out.
                if (pOrder.provider.providerEmails.Rows.Count > 0)
                    lSbTx2Data.AppendLine("EmailTomador=" + pOrder.provider.providerEmails.Rows[0]["PRVEM_ACCOUNT"]);
                else if ((pOrder.user != null) && (pOrder.user.userEmails.Rows.Count > 0))
                    lSbTx2Data.AppendLine("EmailTomador=" + pOrder.user.userEmails.Rows[0]["USREM_ACCOUNT"]);

                // Closes the RPS block; the blank line that follows ends the text.
                lSbTx2Data.AppendLine("SALVARRPS");
                lSbTx2Data.AppendLine();
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
            // Reached only when the try block completes, because every failure leaves through the
            // throw above.
            return lSbTx2Data.ToString();
        }

        /// <summary>
        /// Lista as NFs de acordo com os parâmetros de pesquisa.
        /// </summary>
        /// <param name="pConnInfo">Informações sobre a conexão utilizada.</param>
        /// <param name="pInvoice">Parâmetros de pesquisa.</param>
        /// <param name="pPage">Página de inicio da consulta.</param>
        /// <param name="pRowCount">Número máximo de linhas.</param>
        /// <returns>Retorna o Datagrid das NFs e o número total de registros encontrados como um produto cartesino.</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pInvoice, int pPage, int pRowCount)
        {
            // Returns an OperationResult whose ReturnObject holds the page of rows. Errors are not
            // thrown but stored in OperationException, so callers must check it.
            OperationResult lResult = new OperationResult();
            CYREVIA.Framework.DataBase.DataBase lDataBase;
            SelectCommand lQuery;
            FieldList lFieldList = new FieldList();
            string lQueryString;

            try
            {
                // Uses a database built from the caller's connection info, unlike the instance
                // methods, which use the default instance.
                lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);

                //Perparar a query
                lQueryString = QueryDictionaries.WebAdminExternalInterfaces.InvoiceQd.qInvoice;
                #region Filtros

                // Each filter present in pInvoice appends one AND condition and adds a parameter
                // of the same name to lFieldList. Date bounds compare the column truncated to the
                // day, so the time of day is ignored and both bounds are inclusive: a maximum of
                // some day matches rows registered at any hour of that day.
                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_REGDATE_MAX))
                {
                    lQueryString += " AND " + "TRUNC(" + TableDefinitions.InvoiceTd._INV_REGDATE.Name + ") " + " <= >>" + TableDefinitions.InvoiceTd._INV_REGDATE_MAX.Name;
                    // DBToDateTime turns the filter value into a DateTime before it is bound.
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_REGDATE_MAX.Name, pInvoice[TableDefinitions.InvoiceTd._INV_REGDATE_MAX].DBToDateTime());
                }

                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_REGDATE_MIN))
                {
                    lQueryString += " AND " + "TRUNC(" + TableDefinitions.InvoiceTd._INV_REGDATE.Name + ") " + " >= >>" + TableDefinitions.InvoiceTd._INV_REGDATE_MIN.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_REGDATE_MIN.Name, pInvoice[TableDefinitions.InvoiceTd._INV_REGDATE_MIN].DBToDateTime());
                }

                // Emission date bounds work the same way on INV_EMISSIONDATE.
                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MAX))
                {
                    lQueryString += " AND " + "TRUNC(" + TableDefinitions.InvoiceTd._INV_EMISSIONDATE.Name + ") " + " <= >>" + TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MAX.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MAX.Name, pInvoice[TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MAX].DBToDateTime());
                }

                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MIN))
                {
                    lQueryString += " AND " + "TRUNC(" + TableDefinitions.InvoiceTd._INV_EMISSIONDATE.Name + ") " + " >= >>" + TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MIN.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MIN.Name, pInvoice[TableDefinitions.InvoiceTd._INV_EMISSIONDATE_MIN].DBToDateTime());
                }

                // The order id filter matches either the receipt number or OD_ID, using one
                // parameter referenced twice.
                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_ORDERID))
                {
                    lQueryString += " AND "
                        + "(" + TableDefinitions.InvoiceTd._INV_ROMRECEIPTNBR.Name + " = >>" + TableDefinitions.InvoiceTd._INV_ORDERID.Name.Trim() + " OR "
                        + TableDefinitions.InvoiceTd._OD_ID.Name + " = >>" + TableDefinitions.InvoiceTd._INV_ORDERID.Name.Trim() + ")";
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_ORDERID.Name, pInvoice[TableDefinitions.InvoiceTd._INV_ORDERID]);
                }

                // The exact-match filters on external receipt, id, status and tx2 data follow,
                // each binding the filter value as given.
                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_EXTERNALRECEIPTNBR))
                {
                    lQueryString += " AND " + TableDefinitions.InvoiceTd._INV_EXTERNALRECEIPTNBR.Name + " = >>" + TableDefinitions.InvoiceTd._INV_EXTERNALRECEIPTNBR.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_EXTERNALRECEIPTNBR.Name, pInvoice[TableDefinitions.InvoiceTd._INV_EXTERNALRECEIPTNBR]);
                }

                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_ID))
                {
                    lQueryString += " AND " + TableDefinitions.InvoiceTd._INV_ID.Name + " = >>" + TableDefinitions.InvoiceTd._INV_ID.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_ID.Name, pInvoice[TableDefinitions.InvoiceTd._INV_ID]);
                }

                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_INVOICESTATUS))
                {
                    lQueryString += " AND " + TableDefinitions.InvoiceTd._INV_INVOICESTATUS.Name + " = >>" + TableDefinitions.InvoiceTd._INV_INVOICESTATUS.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_INVOICESTATUS.Name, pInvoice[TableDefinitions.InvoiceTd._INV_INVOICESTATUS]);
                }

                if (pInvoice.ContainsKey(TableDefinitions.InvoiceTd._INV_TXDATA))
                {
                    lQueryString += " AND " + TableDefinitions.InvoiceTd._INV_TXDATA.Name + " = >>" + TableDefinitions.InvoiceTd._INV_TXDATA.Name;
                    lFieldList.Add(TableDefinitions.InvoiceTd._INV_TXDATA.Name, pInvoice[TableDefinitions.InvoiceTd._INV_TXDATA]);
                }

                #endregion

                // The ordering is appended after all filters, newest registration first.
                lQueryString += " ORDER BY INV_REGDATE DESC";

                //Criar o SelectCommand.
                lQuery = new SelectCommand(lQueryString);

                //Preencher os campos passados, no SelectCommand.
                lQuery.Fields.AddRange(lFieldList);

                // ReturnData returns only the page selected by pPage and pRowCount.
                lResult.ReturnObject = lQuery.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // The exception is wrapped in a SerializableException and stored, and ReturnObject
                // is left unset.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
        
        /// <summary>
        /// Runs the unfiltered invoice query with conditions built from pFilterField, and returns
        /// the table in ReturnObject or the error in OperationException.
        /// </summary>
        public OperationResult GetInvoiceById(ConnectionInfo pConnInfo, DataFieldCollection pFilterField)
        {
            OperationResult lResult = new OperationResult();

            CYREVIA.Framework.DataBase.DataBase lDataBase = null;
            SqlQuery lSqlQuery = null;

            try
            {
                lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces.InvoiceQd.qInvoiceNoFilter);

                // Each key adds a WHERE clause on its column name with a parameter of that name,
                // and every value is bound as a decimal through DBToDecimal. For example, an
                // INV_ID key with 42 gives WHERE INV_ID = >>INV_ID, bound to 42.
                foreach (var lFiltroItem in pFilterField.Keys)
                {
                    lSqlQuery.Query += " WHERE " + lFiltroItem.Name + " = >>" + lFiltroItem.Name;
                    lSqlQuery.AddParameter(lFiltroItem.Name, pFilterField[lFiltroItem].DBToDecimal());
                }

                // ExecuteDataTable returns the matching rows as a DataTable.
                lResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Returns a new Invoice for the emitted row whose receipt number or OD_ID equals
        /// pInvoiceId; the instance it is called on is left untouched.
        /// </summary>
        public Invoice GetEmittedInvoice(decimal pInvoiceId)
        {
            try
            {
                Invoice lInvoice = new Invoice();

                //Criando o SelectCommand e preenchendo os campos.
                SelectCommand lQueryInvoice = new SelectCommand(QUERYEMITTEDINVOICEBYORDERID);
                lQueryInvoice.Fields.Add("ORDERID", pInvoiceId, ItemType.Decimal);

                // The row is used without a null check, so a match must exist.
                DataRow lDataRow = lQueryInvoice.ReturnDataRow(DataBase.Instance.CreateDatabase());
                
                lInvoice.INV_ID = lDataRow["INV_ID"] != DBNull.Value ? Convert.ToDecimal(lDataRow["INV_ID"]) : 0;
                // The receipt number falls back to OD_ID when null, as in the id constructor.
                lInvoice.INV_ROMRECEIPTNBR = lDataRow["INV_ROMRECEIPTNBR"] != DBNull.Value ? decimal.Parse(lDataRow["INV_ROMRECEIPTNBR"].ToString()) : Convert.ToDecimal(lDataRow["OD_ID"]);
                // The status is read without a null check.
                lInvoice.INV_INVOICESTATUS = Convert.ToDecimal(lDataRow["INV_INVOICESTATUS"]);
                lInvoice.INV_STATUS = lDataRow["INV_STATUS"].ToString();
                lInvoice.INV_EXTERNALHANDLEID = lDataRow["INV_EXTERNALHANDLEID"] != DBNull.Value ? Convert.ToDecimal(lDataRow["INV_EXTERNALHANDLEID"]) : 0;
                lInvoice.INV_EXTERNALRECEIPTNBR = lDataRow["INV_EXTERNALRECEIPTNBR"] != DBNull.Value ? Convert.ToDecimal(lDataRow["INV_EXTERNALRECEIPTNBR"]) : 0;
                lInvoice.INV_EXTERNALBATCHNBR = lDataRow["INV_EXTERNALBATCHNBR"] != DBNull.Value ? Convert.ToDecimal(lDataRow["INV_EXTERNALBATCHNBR"]) : 0;
                lInvoice.INV_EXTERNALMESSAGERECEIPT = lDataRow["INV_EXTERNALMESSAGERECEIPT"] != DBNull.Value ? lDataRow["INV_EXTERNALMESSAGERECEIPT"].ToString() : string.Empty;
                lInvoice.INV_XMLRECEIPT = lDataRow["INV_XMLRECEIPT"] != DBNull.Value ? lDataRow["INV_XMLRECEIPT"].ToString() : string.Empty;
                lInvoice.INV_TXDATA = lDataRow["INV_TXDATA"] != DBNull.Value ? lDataRow["INV_TXDATA"].ToString() : string.Empty;
                lInvoice.INV_RPSNUMBER = lDataRow["INV_RPSNUMBER"] != DBNull.Value ? Convert.ToDecimal(lDataRow["INV_RPSNUMBER"]) : 0;

                return lInvoice;
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with only the original message.
                throw new Exception(ex.Message);
            }
        }
        
        /// <summary>
        ///     Atualiza o status da Nota Fiscal para aguardando.
        /// </summary>
        public void UpdateInvoiceStatus(Invoice pInvoice, Order pOrder)
        {
            // Prepares the invoice for a new attempt: status Waiting, a fresh RPS number and new
            // tx2 text, with XML receipt, batch, handle and emission date set to null. All of it
            // goes in one committed update keyed by pInvoice.INV_ID. The tx2 text is built from
            // pOrder, whose Invoice supplies the value, not from pInvoice.
            try
            {
                //Criação do UpdateCommand.
                UpdateCommand lQueryUpdateCommand = new UpdateCommand("INVOICE");

                //Criação da Transação.
                Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                // The same sequence value becomes both the stored RPS number and the lot and RPS
                // id inside the tx2 text, so the two match. For example, 1043 gives INV_RPSNUMBER
                // 1043 and IdRps=1043.
                decimal lLastSequence = Sequence.GetNextValue("INV_RPSNUMBERSEQUENCE");

                lQueryUpdateCommand.Fields.Add(new DBItem("INV_INVOICESTATUS", TableDefinitions.InvoiceTd.InvoiceStatusCode.Waiting));
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_XMLRECEIPT", null));
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_TXDATA", CreateInvoiceTx2Data(pOrder, lTransaction, lLastSequence)));
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_EXTERNALBATCHNBR", null));
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_EXTERNALHANDLEID", null));
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_EMISSIONDATE", null));
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_RPSNUMBER", lLastSequence));

                // The <<INV_ID token in the condition is bound by the Conditions entry below.
                lQueryUpdateCommand.Condition = " WHERE INV_ID = <<INV_ID ";

                lQueryUpdateCommand.Conditions.Add("INV_ID", pInvoice.INV_ID);

                // Runs within lTransaction, and the change is kept only once Commit runs; an
                // exception raised before that point skips the commit.
                lQueryUpdateCommand.Execute(lTransaction, false);

                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Atualiza o número do lote RPS
        /// </summary>
        public void UpdateRPSNumber(decimal pInvoiceId)
        {
                // Draws a new RPS number and writes it to one invoice in its own transaction,
                // committed right away. There is no try block here, so errors propagate unwrapped.
                UpdateCommand lQueryUpdateCommand = new UpdateCommand("INVOICE");
                Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                lQueryUpdateCommand.Fields.Add(new DBItem("INV_RPSNUMBER", Sequence.GetNextValue("INV_RPSNUMBERSEQUENCE")));
                lQueryUpdateCommand.Condition = " WHERE INV_ID = <<INV_ID ";

                lQueryUpdateCommand.Conditions.Add("INV_ID", pInvoiceId);

                lQueryUpdateCommand.Execute(lTransaction);

                lTransaction.Commit();
        }

        /// <summary>
        ///     Inclui uma Nota Fiscal.
        /// </summary>
        public static void InsertInvoice(Transaction pTransaction, Order pOrder, decimal pRpsId, string pTx2Data)
        {
            try
            {
                // Adds a Waiting invoice within the caller's transaction without committing, so
                // the caller decides when it takes effect. INV_ID comes from the INVOICEID
                // sequence, OD_ID and the file path start null, INV_STATUS is "A", and the row
                // gets the local time and a fixed user name.
                InsertCommand lInvoice = new InsertCommand("INVOICE");
                lInvoice.Fields.Add("INV_ID", Sequence.GetNextValue("INVOICEID"));
                lInvoice.Fields.Add("OD_ID", null);
                lInvoice.Fields.Add("INV_ROMRECEIPTNBR", pOrder.ROM_RECEIPTNBR);
                lInvoice.Fields.Add("INV_INVOICESTATUS", TableDefinitions.InvoiceTd.InvoiceStatusCode.Waiting);
                lInvoice.Fields.Add("INV_FILEPATH", null);
                lInvoice.Fields.Add("INV_STATUS", "A");
                lInvoice.Fields.Add("INV_REGDATE", DateTime.Now);
                lInvoice.Fields.Add("INV_REGUSER", "VTWEB");
                // pRpsId and pTx2Data are stored as given, and the tx2 text is bound as long text;
                // no step here compares pRpsId with the id written inside the text.
                lInvoice.Fields.Add("INV_RPSNUMBER", pRpsId);
                lInvoice.Fields.Add("INV_TXDATA", pTx2Data, ItemType.LongText);

                lInvoice.Execute(pTransaction, false);
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Records the external response for the invoice whose INV_ID is in pData. When pRejectCode
        /// is "0", the handle and batch are stored, and the status becomes Authorized if a receipt
        /// id arrives or Rejected with pResult as the message if it doesn't; XML and emission date
        /// are stored in both cases. Any other code sets Rejected with the code itself as the
        /// message.
        /// </summary>
        public void UpdateInvoice(DataRow pData, string pHandleId, string pBatchId, string pReceiptId, DateTime pDate, string pRejectCode, string pXml, string pResult)
        {
            try
            {
                //Criação do UpdateCommand.
                UpdateCommand lUpdateCommand = new UpdateCommand("INVOICE");

                //Montar os campos de consulta.
                if (pRejectCode == 0.ToString())
                {
                    // The handle and batch ids arrive as strings and are written as given.
                    lUpdateCommand.Fields.Add("INV_EXTERNALHANDLEID", pHandleId);
                    lUpdateCommand.Fields.Add("INV_EXTERNALBATCHNBR", pBatchId);

                    // For example, code "0" with receipt "8812" gives Authorized with the message
                    // cleared; code "0" with an empty or null receipt gives Rejected with pResult;
                    // code "E12" gives Rejected with message "E12".
                    if (pReceiptId != null && pReceiptId != "")
                    {
                        lUpdateCommand.Fields.Add("INV_EXTERNALRECEIPTNBR", pReceiptId);
                        lUpdateCommand.Fields.Add("INV_INVOICESTATUS", TableDefinitions.InvoiceTd.InvoiceStatusCode.Authorized);
                        lUpdateCommand.Fields.Add("INV_EXTERNALMESSAGERECEIPT", string.Empty);
                    }
                    else
                    {
                        lUpdateCommand.Fields.Add("INV_INVOICESTATUS", TableDefinitions.InvoiceTd.InvoiceStatusCode.Rejected);
                        lUpdateCommand.Fields.Add("INV_EXTERNALMESSAGERECEIPT", pResult);
                    }

                    // The XML is bound as long text; these two lines run for both outcomes under
                    // code "0".
                    lUpdateCommand.Fields.Add("INV_XMLRECEIPT", pXml, ItemType.LongText);
                    lUpdateCommand.Fields.Add("INV_EMISSIONDATE", pDate);
                }
                else
                {
                    // Only the status and message change here; handle, batch, XML and emission
                    // date keep their current values.
                    lUpdateCommand.Fields.Add("INV_INVOICESTATUS", TableDefinitions.InvoiceTd.InvoiceStatusCode.Rejected);
                    lUpdateCommand.Fields.Add("INV_EXTERNALMESSAGERECEIPT", pRejectCode);
                }

                lUpdateCommand.Condition = "WHERE INV_ID = <<INV_ID";
                // The id is taken as a string from the INV_ID column of the given row.
                lUpdateCommand.Conditions.Add("INV_ID", pData["INV_ID"].ToString());

                // Runs directly against a new default database instance, with no transaction to
                // commit.
                lUpdateCommand.Execute(DataBase.Instance.CreateDatabase(), false);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo que retorna o invoice a partir do pReceiptNumber.
        /// </summary>
        public Invoice GetInvoiceByOrderId(decimal pReceiptNumber)
        {
            // Returns a new Invoice for the receipt number in any status. When no row matches, the
            // object keeps its defaults (INV_ID 0, text properties null), so INV_ID 0 signals no
            // match.
            try
            {
                Invoice lInvoice = new Invoice();

                //Criando o SelectCommand e preenchendo os campos.
                SelectCommand lInvoiceQuery = new SelectCommand(QUERYINVOICEBYORDERIDNOSTATUS);
                lInvoiceQuery.Fields.Add("INV_ROMRECEIPTNBR", pReceiptNumber, ItemType.Decimal);

                DataRow lResult = lInvoiceQuery.ReturnDataRow(DataBase.Instance.CreateDatabase());
                
                if (lResult != null)
                {
                    lInvoice.INV_ID = lResult["INV_ID"] != DBNull.Value ? Convert.ToDecimal(lResult["INV_ID"]) : 0;
                    // The receipt number falls back to OD_ID when null; the status is read without
                    // a null check.
                    lInvoice.INV_ROMRECEIPTNBR = lResult["INV_ROMRECEIPTNBR"] != DBNull.Value ? decimal.Parse(lResult["INV_ROMRECEIPTNBR"].ToString()) : Convert.ToDecimal(lResult["OD_ID"]);
                    lInvoice.INV_INVOICESTATUS = Convert.ToDecimal(lResult["INV_INVOICESTATUS"]);
                    lInvoice.INV_STATUS = lResult["INV_STATUS"].ToString();
                    lInvoice.INV_EXTERNALHANDLEID = lResult["INV_EXTERNALHANDLEID"] != DBNull.Value ? Convert.ToDecimal(lResult["INV_EXTERNALHANDLEID"]) : 0;
                    lInvoice.INV_EXTERNALRECEIPTNBR = lResult["INV_EXTERNALRECEIPTNBR"] != DBNull.Value ? Convert.ToDecimal(lResult["INV_EXTERNALRECEIPTNBR"]) : 0;
                    lInvoice.INV_EXTERNALBATCHNBR = lResult["INV_EXTERNALBATCHNBR"] != DBNull.Value ? Convert.ToDecimal(lResult["INV_EXTERNALBATCHNBR"]) : 0;
                    lInvoice.INV_EXTERNALMESSAGERECEIPT = lResult["INV_EXTERNALMESSAGERECEIPT"] != DBNull.Value ? lResult["INV_EXTERNALMESSAGERECEIPT"].ToString(): string.Empty;
                    lInvoice.INV_XMLRECEIPT = lResult["INV_XMLRECEIPT"] != DBNull.Value ? lResult["INV_XMLRECEIPT"].ToString() : string.Empty;
                    lInvoice.INV_TXDATA = lResult["INV_TXDATA"] != DBNull.Value ? lResult["INV_TXDATA"].ToString() : string.Empty;
                    lInvoice.INV_RPSNUMBER = lResult["INV_RPSNUMBER"] != DBNull.Value ? Convert.ToDecimal(lResult["INV_RPSNUMBER"]) : 0;
                }

                return lInvoice;
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with only the original message.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
