/*
 * Lists invoices in a filterable grid, lets the user resend a single invoice, and exports the
 * checked invoices as a downloadable semicolon-separated text file. Filter controls feed
 * PopulateGrid, which queries the invoice library and binds the result to grdInvoice; the filter
 * button, the paging callback, row commands and the export all end by rebinding page 1. During
 * binding, grdInvoice_ItemDataBound replaces status codes with readable text. ExportTXT loads each
 * checked invoice's stored XML and flattens it into one line per invoice, then GenerateTXTFile
 * streams those lines to the browser as an attachment.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Collections.Generic;
using System.IO;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class InvoiceList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Exposes the current request's profile cast to DefaultProfile; the cast yields null
        /// rather than throwing if the profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return base.Context.Profile as System.Web.Profile.DefaultProfile; } }
        /// <summary>
        /// Gives the page direct access to the HttpApplication that is serving the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance { get { return base.Context.ApplicationInstance; } }

        /// <summary>
        /// Runs on every request, including postbacks, so the grid, calendar and masked-input flags
        /// and the Invoice.js script are registered again each time the page renders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.HasCalendar = true;
            this.HasMaskedInput = true;
            ((BaseMaster)this.MasterPage).AddJavaScript(@"Pages/Invoice/Invoice.js");
            this.LoadHeader();

            // The status list is filled only on the first load; on postbacks the items and the
            // user's selection come back from view state, and rebuilding them here would reset the
            // filter.
            if (!Page.IsPostBack)
                this.PopulateStatusCombo();
        }

        /// <summary>
        /// Builds the status filter list with an empty first entry meaning no status filter,
        /// followed by Waiting, Authorized and Rejected. Each item shows the status text and
        /// carries the status code as its value; any exception is shown to the user as a script
        /// alert.
        /// </summary>
        private void PopulateStatusCombo()
        {
            try
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(String.Empty, String.Empty));
                ddlStatus.Items.Add(new ListItem(InvoiceTd.InvoiceStatusText.Waiting, InvoiceTd.InvoiceStatusCode.Waiting.ToString()));
                ddlStatus.Items.Add(new ListItem(InvoiceTd.InvoiceStatusText.Authorized, InvoiceTd.InvoiceStatusCode.Authorized.ToString()));
                ddlStatus.Items.Add(new ListItem(InvoiceTd.InvoiceStatusText.Rejected, InvoiceTd.InvoiceStatusCode.Rejected.ToString()));
     
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Loads the list from its first page, using whatever filters are currently entered.
        /// </summary>
        public void LoadInvoiceList()
        {
            this.PopulateGrid(1);
        }

        /// <summary>
        /// Builds a filter collection from the form, queries one page of invoices, and binds the
        /// rows to grdInvoice or alerts the error messages. A field becomes a filter only when its
        /// trimmed text is non-empty, but the untrimmed text is what gets added, so " 42 " in the
        /// order box is sent as " 42 ".
        /// </summary>
        public void PopulateGrid(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection dataFieldCollection = new DataFieldCollection();

            Data Data = null;
            #region Filters

            if (!String.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_REGDATE_MIN, this.txtStartDate.Text);
            if (!String.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_REGDATE_MAX, this.txtEndDate.Text);
            if (!String.IsNullOrEmpty(this.txtStartEmissionDate.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_EMISSIONDATE_MIN, this.txtStartEmissionDate.Text);
            if (!String.IsNullOrEmpty(this.txtEndEmissionDate.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_EMISSIONDATE_MAX, this.txtEndEmissionDate.Text);
            if (!String.IsNullOrEmpty(this.txtOrderId.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_ORDERID, this.txtOrderId.Text);
            if (!String.IsNullOrEmpty(this.txtIssuedInvoice.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_EXTERNALRECEIPTNBR, this.txtIssuedInvoice.Text);
            if (!String.IsNullOrEmpty(this.txtId.Text.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_ID, this.txtId.Text);
            // The empty first item of the status list has an empty value, so choosing it adds no
            // status filter.
            if (!String.IsNullOrEmpty(this.ddlStatus.SelectedItem.Value.Trim()))
                dataFieldCollection.Add(InvoiceTd._INV_INVOICESTATUS, this.ddlStatus.SelectedItem.Value);

            #endregion

            // The requested page number is passed straight through to the library list call
            // together with the -1 argument.
            result = CYREVIA.Mercury.Library.Class.Invoice.List(LocalInstance.ConnectionInfo, dataFieldCollection, pPage, -1);

            if (result.IsValid)
            {
                Data = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;

                grdInvoice.DataSource = Data.dataTable;
                grdInvoice.DataBind();
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(global::Extensions.GetErrorMessages(result), 0);
            }

            // Data stays null when the query fails, so the no-data alert appears only after a
            // successful query that returned zero rows; a failed query shows only the error alert.
            if (Data != null && Data.dataTable.Rows.Count <= 0)
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("NoData").ToString(), 0);

        }

        /// <summary>
        /// For each checked data row, looks up the invoice by the id in cell 1, reads the XML text
        /// held at index 14 of the first result row, and appends one semicolon-separated line. Each
        /// field is added as its text with line feeds removed followed by "; ", or as a bare "; "
        /// when the element is missing, so every line has the same columns in the same order.
        /// </summary>
        protected void ExportTXT(object sender, EventArgs e)
        {
            CYREVIA.Mercury.Library.Class.Invoice _invoice = new CYREVIA.Mercury.Library.Class.Invoice();
            CYREVIA.Mercury.Library.Class.ProviderDocuments _providerdoc = new CYREVIA.Mercury.Library.Class.ProviderDocuments();
            OperationResult result = null;
            DataFieldCollection dataFieldCollection = new DataFieldCollection();
            // A single XmlDocument is reused for every selected row; each LoadXml call replaces
            // its previous content.
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the stored XML are not
            // fetched while it is loaded.
            doc.XmlResolver = null;
            string response = string.Empty;
            string txt = string.Empty;
            String pText = string.Empty;
            string textToExport = string.Empty;
            
            foreach (GridViewRow g in grdInvoice.Rows)
            {
                if (g.RowType == DataControlRowType.DataRow)
                {
                    // The check box state comes from the posted form, so only rows ticked before
                    // the export button was pressed are exported.
                    if ((g.Cells[0].FindControl("checkInvoice") as CheckBox).Checked)
                    {
                        // The id filter is added for this row and removed again after the row is
                        // processed, so each lookup runs with exactly one invoice id.
                        dataFieldCollection.Add(InvoiceTd._INV_ID, g.Cells[1].Text);
                        result = _invoice.GetInvoiceById(LocalInstance.ConnectionInfo,dataFieldCollection );
                        // Removing the ns3: and ns4: prefixes leaves element names that match the
                        // prefix-free paths used with SelectSingleNode below.
                        pText = ((DataTable)result.ReturnObject).Rows[0].ItemArray[14].ToString().Replace("ns3:","").Replace("ns4:","");

                        // Rows whose XML text is empty add no line to the export at all.
                        if (!string.IsNullOrEmpty(pText))
                        {
                            doc.LoadXml(pText);
                            
                            //Xml de Resposta para Geração de Nota
                            XmlNode _node = doc.SelectSingleNode("CompNfse/Nfse/InfNfse");
                            XmlNode _node1 = null;
                            XmlNode _node2 = null;
                            // When the document has no CompNfse/Nfse/InfNfse element, none of the
                            // invoice columns or the status column is written, and only the
                            // cancellation part below can contribute to the line.
                            if (_node != null)
                            {
                                // Example: a Numero element holding 123 adds "123; ", while a
                                // missing Numero adds just "; ".
                                response += (_node["Numero"] != null ? _node["Numero"].InnerText.Replace("\n", "")+"; " : ""+"; ") ;
                                response += (_node["CodigoVerificacao"] != null ? _node["CodigoVerificacao"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                response += (_node["DataEmissao"] != null ? _node["DataEmissao"].InnerText.Replace("\n", "") + "; " : "" + "; ");


                                // When a parent element such as IdentificacaoRps is absent, an
                                // empty stand-in element is used, so its fields are still written
                                // as empty columns and later columns keep their positions.
                                _node1 = _node.SelectSingleNode("IdentificacaoRps") ?? doc.CreateElement("IdentificacaoRps");
                                if (_node1 != null)
	                            {
		                            response += (_node1["Numero"] != null ? _node1["Numero"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Serie"] != null ? _node1["Serie"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Tipo"] != null ? _node1["Tipo"].InnerText.Replace("\n", "") + "; " : "" + "; ");
	                            }
                                
                                // These fields are read directly from InfNfse, between the RPS
                                // identification columns and the service columns.
                                response += (_node["DataEmissaoRps"] != null ? _node["DataEmissaoRps"].InnerText.Replace("\n", "") + "; " : "" +"; ");
                                response += (_node["NaturezaOperacao"] != null ? _node["NaturezaOperacao"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                response += (_node["RegimeEspecialTributacao"] != null ? _node["RegimeEspecialTributacao"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                response += (_node["OptanteSimplesNacional"] != null ? _node["OptanteSimplesNacional"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                response += (_node["IncentivadorCultural"] != null ? _node["IncentivadorCultural"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                response += (_node["Competencia"] != null ? _node["Competencia"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                              
                                _node1 = _node.SelectSingleNode("Servico") ?? doc.CreateElement("Servico");
                                if (_node1 != null)
                                {
                                    // The values block lives under Servico, so its six columns
                                    // come before Servico's own item, tax code, description and
                                    // municipality columns.
                                    _node2 = _node1.SelectSingleNode("Valores") ?? doc.CreateElement("Valores");
                                    if (_node2 != null)
	                                {
		                                response += (_node2["ValorServicos"] != null ? _node2["ValorServicos"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                        response += (_node2["IssRetido"] != null ? _node2["IssRetido"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                        response += (_node2["ValorIss"] != null ? _node2["ValorIss"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                        response += (_node2["BaseCalculo"] != null ? _node2["BaseCalculo"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                        response += (_node2["Aliquota"] != null ? _node2["Aliquota"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                        response += (_node2["ValorLiquidoNfse"] != null ? _node2["ValorLiquidoNfse"].InnerText.Replace("\n", "") + "; " : "" + "; ");
	                                }
                                    
                                    response += (_node1["ItemListaServico"] != null ? _node1["ItemListaServico"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["CodigoTributacaoMunicipio"] != null ? _node1["CodigoTributacaoMunicipio"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Discriminacao"] != null ? _node1["Discriminacao"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["CodigoMunicipio"] != null ? _node1["CodigoMunicipio"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                }
                                
                                response += (_node["ValorCredito"] != null ? _node["ValorCredito"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                
                                // Provider identification, company name, address and contact are
                                // read from separate paths under PrestadorServico, each written as
                                // its own group of columns.
                                _node1 = _node.SelectSingleNode("PrestadorServico/IdentificacaoPrestador") ?? doc.CreateElement("IdentificacaoPrestador");
                                if (_node1 != null)
	                            {
                                    response += (_node1["Cnpj"] != null ? _node1["Cnpj"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["InscricaoMunicipal"] != null ? _node1["InscricaoMunicipal"].InnerText.Replace("\n", "") + "; " : "" + "; ");
	                            }
                                
                                _node1 = _node.SelectSingleNode("PrestadorServico") ?? doc.CreateElement("PrestadorServico");
                                if (_node1 != null)
                                    response += (_node1["RazaoSocial"] != null ? _node1["RazaoSocial"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                
                                _node1 = _node.SelectSingleNode("PrestadorServico/Endereco") ?? doc.CreateElement("Endereco");
                                if (_node1 != null)
	                            {
                                    response += (_node1["Endereco"] != null ? _node1["Endereco"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Numero"] != null ? _node1["Numero"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Bairro"] != null ? _node1["Bairro"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["CodigoMunicipio"] != null ? _node1["CodigoMunicipio"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Uf"] != null ? _node1["Uf"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Cep"] != null ? _node1["Cep"].InnerText.Replace("\n", "") + "; " : "" + "; ");
	                            }
                                
                                _node1 = _node.SelectSingleNode("PrestadorServico/Contato") ?? doc.CreateElement("Contato");
                                if (_node1 != null)
                                {
                                    response += (_node1["Telefone"] != null ? _node1["Telefone"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Email"] != null ? _node1["Email"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                }
                               
                                _node1 = _node.SelectSingleNode("TomadorServico/IdentificacaoTomador/CpfCnpj") ?? doc.CreateElement("CpfCnpj");
                                if (_node1 != null)
	                            {
                                    // The customer document column holds Cnpj when present,
                                    // otherwise Cpf, otherwise an empty column, so it always takes
                                    // one position.
                                    response += (_node1["Cnpj"] != null ? _node1["Cnpj"].InnerText.Replace("\n", "") + "; " : _node1["Cpf"] != null ? _node1["Cpf"].InnerText.Replace("\n", "") + "; " : "" + "; ");
	                            }
                                
                                // Customer name, address and contact mirror the provider columns,
                                // but are read from TomadorServico.
                                _node1 = _node.SelectSingleNode("TomadorServico") ?? doc.CreateElement("TomadorServico");
                                if (_node1 != null)
                                    response += (_node1["RazaoSocial"] != null ? _node1["RazaoSocial"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                
                                _node1 = _node.SelectSingleNode("TomadorServico/Endereco") ?? doc.CreateElement("Endereco");
                                if (_node1 != null)
	                            {
                                    response += (_node1["Endereco"] != null ? _node1["Endereco"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Numero"] != null ? _node1["Numero"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Bairro"] != null ? _node1["Bairro"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["CodigoMunicipio"] != null ? _node1["CodigoMunicipio"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Uf"] != null ? _node1["Uf"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Cep"] != null ? _node1["Cep"].InnerText.Replace("\n", "") + "; " : "" + "; ");
	                            }
                               
                                _node1 = _node.SelectSingleNode("TomadorServico/Contato") ?? doc.CreateElement("Contato");
                                if (_node1 != null)
                                {
                                    response += (_node1["Telefone"] != null ? _node1["Telefone"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Email"] != null ? _node1["Email"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                }
                                
                                _node1 = _node.SelectSingleNode("OrgaoGerador") ?? doc.CreateElement("OrgaoGerador");
                                if (_node1 != null)
                                {
                                    response += (_node1["CodigoMunicipio"] != null ? _node1["CodigoMunicipio"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                    response += (_node1["Uf"] != null ? _node1["Uf"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                                }

                                // The status column compares the value at index 3 of the first
                                // result row with the Authorized and Rejected codes and writes the
                                // matching text in upper case; any other value is written as the
                                // Waiting text.
                                if (((DataTable)result.ReturnObject).Rows[0].ItemArray[3].ToString() == InvoiceTd.InvoiceStatusCode.Authorized.ToString())
                                    response = response + ((InvoiceTd.InvoiceStatusText.Authorized)).ToUpper() + "; ";
                                else if (((DataTable)result.ReturnObject).Rows[0].ItemArray[3].ToString() == InvoiceTd.InvoiceStatusCode.Rejected.ToString())
                                    response = response + ((InvoiceTd.InvoiceStatusText.Rejected)).ToUpper() + "; ";
                                else
                                    response = response + ((InvoiceTd.InvoiceStatusText.Waiting)).ToUpper() + "; ";
                            }
                            
                            //Xml da Resposta do Cancelamento -> se tiver.
                            _node = null;
                            // When a cancellation confirmation exists, its DataHora is added as
                            // one more column; otherwise no column is added here.
                            _node = doc.SelectSingleNode("CompNfse/NfseCancelamento/Confirmacao/InfConfirmacaoCancelamento");
                            if (_node != null)
                            {
                                response += (_node["DataHora"] != null ? _node["DataHora"].InnerText.Replace("\n", "") + "; " : "" + "; ");
                            }
                            // Every line ends with an extra "; " after the optional cancellation
                            // column, so a cancelled invoice ends "DataHora; ; " and others end
                            // with the status followed by "; ; ".
                            response = response + "; ";
                            
                            // Lines are joined with "\n", and response is cleared so the next
                            // selected row starts a fresh line.
                            textToExport = textToExport + response + "\n";
                            response = string.Empty;
                        }
                        
                        // Runs for every checked row, including rows whose XML was empty, so the
                        // id filter never carries over to the next row.
                        dataFieldCollection.Remove(InvoiceTd._INV_ID);
                        
                    }
                }
            }
            // The file is produced only when at least one selected row gave a line; otherwise the
            // request just rebinds the grid.
            if (textToExport != string.Empty)
                GenerateTXTFile(textToExport);

            // Rebinds the grid when no file was sent; after a file is sent, Response.End in
            // GenerateTXTFile ends the request by aborting the thread, so this line is not
            // reached.
            PopulateGrid(1);
        }


        /// <summary>
        /// Sends the given text as a plain-text attachment and ends the response. WriteLine adds a
        /// line break after the content, so the file ends with one more line break than the text
        /// passed in.
        /// </summary>
        public void GenerateTXTFile(string pTextContent)
        {
            StringWriter sw = new StringWriter();
            sw.WriteLine(pTextContent);
           
            Response.ContentType = "text/plain";
            // The name is NFS- followed by the current day, month, year, hour, minute and second
            // with no separators; hh gives the hour on a 12-hour clock.
            Response.AddHeader("content-disposition", "attachment;filename=" + string.Format("NFS-{0}.txt", string.Format("{0:ddMMyyyyhhmmss}", DateTime.Now)));
            // Discards any page output already buffered so that only the exported text reaches the
            // client.
            Response.Clear();

            // The text is written to the response stream as UTF-8.
            using (StreamWriter sw1 = new StreamWriter(Response.OutputStream, Encoding.UTF8))
            {
                sw1.Write(sw.ToString());
            }
            // Ends the request immediately, so no page markup is rendered after the file content.
            Response.End();
            
        }


        /// <summary>
        /// Returns to the previous page through the base page's navigation.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        /// <summary>
        /// Turns the status code in cell 5 into display text and fills cell 8 with a message for
        /// Authorized and Waiting rows. Cell 9 is blanked on every non-header row unless the code
        /// is Rejected, which makes it visible only for rejected invoices; the check runs before
        /// cell 5 is rewritten, so it sees the raw code.
        /// </summary>
        protected void grdInvoice_ItemDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.Header  &&
                e.Row.Cells[5].Text != InvoiceTd.InvoiceStatusCode.Rejected.ToString())
                e.Row.Cells[9].Text = "";

            if (e.Row.Cells[5].Text == InvoiceTd.InvoiceStatusCode.Authorized.ToString())
            {
                e.Row.Cells[5].Text = InvoiceTd.InvoiceStatusText.Authorized;
                e.Row.Cells[8].Text = "Nota emitida com sucesso";
            }
            else if (e.Row.Cells[5].Text == InvoiceTd.InvoiceStatusCode.Rejected.ToString())
            {
                e.Row.Cells[5].Text = InvoiceTd.InvoiceStatusText.Rejected;
            }
            else if (e.Row.Cells[5].Text == InvoiceTd.InvoiceStatusCode.Waiting.ToString())
            {
                e.Row.Cells[5].Text = InvoiceTd.InvoiceStatusText.Waiting;
                e.Row.Cells[8].Text = "Aguardando emissão";
            }
            
            // Rows without the changeStatus button, such as the header, return null here and are
            // skipped; when the button exists, cancelling the browser confirm dialog stops its
            // postback.
            ImageButton btn = (ImageButton)e.Row.FindControl("changeStatus");
            if(btn != null)
                btn.OnClientClick = "return confirm('Deseja realmente emitir a nota novamente?');";

        }
        /// <summary>
        /// Handles row commands whose argument is "invoiceId;orderId". For example, "12;345" loads
        /// invoice 12 and order 345, with the order bound to the provider id read from
        /// SystemParameters.PROVIDERMISSUERS. Both objects are built before the command name is
        /// checked.
        /// </summary>
        protected void grdInvoice_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] IDs = e.CommandArgument.ToString().Split(';');
            CYREVIA.Mercury.Library.Class.Invoice _Invoice = new CYREVIA.Mercury.Library.Class.Invoice(decimal.Parse(IDs[0]));

            int _providerID = int.Parse(SystemParameters.PROVIDERMISSUERS);
            decimal _pDecimal = 0;

            IDs = e.CommandArgument.ToString().Split(';');
            CYREVIA.Mercury.Library.Class.Order _order = new CYREVIA.Mercury.Library.Class.Order(decimal.Parse(IDs[1]), _providerID);

            // Only the ChangeStatus command updates the invoice status, and it does so only when
            // both parts of the argument parse as decimals; the grid is then rebound from page 1.
            if (e.CommandName == "ChangeStatus")
            {
                if (decimal.TryParse(e.CommandArgument.ToString().Split(';')[0], out _pDecimal) &&
                    decimal.TryParse(e.CommandArgument.ToString().Split(';')[1], out _pDecimal))
                    _Invoice.UpdateInvoiceStatus(_Invoice, _order);
                
                PopulateGrid(1);
            }
        }
        /// <summary>
        /// Applies the current filter values by reloading the list from page 1.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.LoadInvoiceList();
        }
        /// <summary>
        /// Paging callback from the IPaging contract; the paging argument is not read, so every
        /// call reloads page 1 with the current filters.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.PopulateGrid(1);
        }
    }
}
