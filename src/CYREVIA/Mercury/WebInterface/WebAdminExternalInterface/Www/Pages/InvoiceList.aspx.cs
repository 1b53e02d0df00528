/*
 * Lists invoices in a filterable grid, exports the checked rows as a semicolon-separated text
 * download, and lets a row's invoice be sent again. Filter inputs and the status list feed
 * PopulateGrid, which asks Invoice.List for page 1 and binds the returned table. ExportTXT walks
 * the bound rows, loads each checked invoice, flattens its stored XML into one fixed-position
 * line, and passes the joined lines to GenerateTXTFile. The status codes that PopulateStatusCombo
 * puts in the list are the same strings the grid's data-bound handler compares against column 5.
 * Most actions end by rebinding the grid to page 1.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Order = CYREVIA.Mercury.Library.Class.Order;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class InvoiceList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region [ProfileManage]
        /// <summary>
        /// Exposes the request's profile cast to DefaultProfile; the cast throws if the context
        /// holds a different profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

       
        #endregion

        #region [Page Settings]
        /// <summary>
        /// Shortcut to the HttpApplication that is serving the current request, read from the
        /// context each time.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
 
        #endregion
        
        #region [Events]

        /// <summary>
        /// Runs on every request, first load and postback alike. The grid, calendar and
        /// masked-input flags and the invoice script are set each time, before the header loads;
        /// only the status list is limited to the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Necessary information
            this.HasGrid = true;
            this.HasCalendar = true;
            this.HasMaskedInput = true;

            MasterPage.AddJavaScript("Pages/Invoice/Invoice.js");
            this.LoadHeader();

            //Loads page for first time
            if (!Page.IsPostBack)
            {
                // Filling the list again on a postback would clear it and drop the status the user
                // picked before the filter or export button posted back.
                this.PopulateStatusCombo();
            }
        }

        /// <summary>
        /// Method to populate status combo.
        /// </summary>
        private void PopulateStatusCombo()
        {
            // Any exception raised while adding items is shown as a browser alert instead of
            // failing the page.
            try
            {               
                ddlStatus.Items.Clear();
                // The blank first entry means no status filter: PopulateGrid adds a status
                // condition only when the selected value is not empty.
                ddlStatus.Items.Add(new ListItem(string.Empty, string.Empty));                
                // Each item's value is the status code's ToString form. grdInvoice_ItemDataBound
                // compares column 5 against the same strings, so the two must stay in step.
                ddlStatus.Items.Add(new ListItem(InvoiceTd.InvoiceStatusText.Waiting, InvoiceTd.InvoiceStatusCode.Waiting.ToString()));
                ddlStatus.Items.Add(new ListItem(InvoiceTd.InvoiceStatusText.Authorized, InvoiceTd.InvoiceStatusCode.Authorized.ToString()));
                ddlStatus.Items.Add(new ListItem(InvoiceTd.InvoiceStatusText.Rejected, InvoiceTd.InvoiceStatusCode.Rejected.ToString()));
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region [Methods]
        /// <summary>
        /// Entry point for a new search; the filter button uses it so that results always restart
        /// at page 1.
        /// </summary>
        public void LoadInvoiceList()
        {
            this.PopulateGrid(1);
        }
        /// <summary>
        /// Method to populate invoice grid.
        /// </summary>
        public void PopulateGrid(int pPage)
        {
            // Builds one condition for each filter box that holds non-blank text, so blank boxes
            // do not narrow the query. The check trims the text, but the condition gets the text
            // as typed: an order id of " 42 " is sent with its spaces.
            OperationResult lvOperationResult = new OperationResult();
            DataFieldCollection lvCond = new DataFieldCollection();
            // Stays null when the list call fails. The no-data alert below is then skipped, and
            // only the error alert shows.
            Data lvData = null;
            
            if (!string.IsNullOrEmpty(txtStartDate.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_REGDATE_MIN, txtStartDate.Text);
            }

            if (!string.IsNullOrEmpty(txtEndDate.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_REGDATE_MAX, txtEndDate.Text);
            }

            if (!string.IsNullOrEmpty(txtStartEmissionDate.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_EMISSIONDATE_MIN, txtStartEmissionDate.Text);
            }

            if (!string.IsNullOrEmpty(txtEndEmissionDate.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_EMISSIONDATE_MAX, txtEndEmissionDate.Text);
            }

            if (!string.IsNullOrEmpty(txtOrderId.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_ORDERID, txtOrderId.Text);
            }

            if (!string.IsNullOrEmpty(txtIssuedInvoice.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_EXTERNALRECEIPTNBR, txtIssuedInvoice.Text);
            }

            if (!string.IsNullOrEmpty(txtId.Text.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_ID, txtId.Text);
            }

            // Unlike the text boxes, this reads SelectedItem, so the list must already hold items;
            // PopulateStatusCombo fills it with a blank entry first.
            if (!string.IsNullOrEmpty(ddlStatus.SelectedItem.Value.Trim()))
            {
                lvCond.Add(InvoiceTd._INV_INVOICESTATUS, ddlStatus.SelectedItem.Value);
            }            

            // The page number comes from the caller, and every caller shown passes 1. The -1 is
            // passed through to Invoice.List as given.
            lvOperationResult = Invoice.List(LocalInstance.ConnectionInfo, lvCond, pPage, -1);

            // On success the result object is cast to Data and its table is bound; a result of any
            // other type would make the cast throw.
            if (lvOperationResult.IsValid)
            {
                lvData = (Data)lvOperationResult.ReturnObject;
                grdInvoice.DataSource = lvData.dataTable;
                grdInvoice.DataBind();
            }
            else
            {
                MasterPage.JavaScriptAlert(lvOperationResult.GetErrorMessages());
            }

            // A successful query with zero rows has already bound an empty grid, and this alert
            // adds a localized message. It only fires when lvData was assigned, that is, when the
            // query succeeded.
            if (lvData != null && lvData.dataTable.Rows.Count <= 0)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString());
            }            
        }

        /// <summary>
        /// Generate Export .TXT File.
        /// </summary>        
        protected void ExportTXT(Object sender, EventArgs e)
        {   
            // The controller, the condition collection and the XML document are each reused for
            // every checked row. The id condition is removed after each row so the next lookup
            // carries only one id.
            Invoice lvController = new Invoice();
            ProviderDocuments lvProviderDocuments = new ProviderDocuments();
            OperationResult lvOperationResult = null;
            DataFieldCollection lvParameters = new DataFieldCollection();
            XmlDocument lvDocXML = new XmlDocument();

            // lvLine holds the fields of the row being built; lvLinesStates gathers the finished
            // lines, one per exported invoice, each ending in "\n".
            string lvLine = string.Empty;
            string lvLinesStates = string.Empty;
            string lvDateHour = string.Empty;
            string lvFinalString = string.Empty;

            //Move across all the invoice grid, in order to get the reported checked data and generate the lines to the .TXT file.
            foreach (GridViewRow lvRow in grdInvoice.Rows)
            {
                // Only data rows carry the checkbox and the id, so header and footer rows are
                // skipped.
                if (lvRow.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chkSelected = lvRow.Cells[0].FindControl("checkInvoice") as CheckBox;

                    // The checkbox is found by id in the first cell; the invoice id is read as the
                    // text of the second cell and used as the lookup condition.
                    if (chkSelected.Checked)
                    {
                        lvParameters.Add(InvoiceTd._INV_ID, lvRow.Cells[1].Text);
                        lvOperationResult = lvController.GetInvoiceById(LocalInstance.ConnectionInfo, lvParameters);

                        // Column 14 of the first returned row holds the invoice XML. The "ns3:"
                        // and "ns4:" prefixes are removed from the text before parsing, so that
                        // element names match the unprefixed paths used below, such as
                        // "CompNfse/Nfse/InfNfse".
                        string lvInvoiceXML = ((DataTable)lvOperationResult.ReturnObject).Rows[0].ItemArray[14].ToString().Replace("ns3:", string.Empty).Replace("ns4:", string.Empty);

                        // An invoice whose XML column is empty adds no line, but its id condition
                        // is still removed below.
                        if (!string.IsNullOrEmpty(lvInvoiceXML))
                        {     
                            lvDocXML.LoadXml(lvInvoiceXML);
                            //Fields that belongs to the file.
                            XmlNode lvXmlNode = lvDocXML.SelectSingleNode("CompNfse/Nfse/InfNfse");
                            XmlNode lvDocNode = null;
                            XmlNode lvXmlNodeDados = null;

                            // Fields are appended in a fixed order, each followed by "; ". Every
                            // element value has its line feeds removed, so one invoice cannot span
                            // several output lines.
                            if (lvXmlNode != null)
                            {
                                lvLine += (lvXmlNode["Numero"] != null ? lvXmlNode["Numero"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["CodigoVerificacao"] != null ? lvXmlNode["CodigoVerificacao"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["DataEmissao"] != null ? lvXmlNode["DataEmissao"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvDocNode = lvXmlNode.SelectSingleNode("IdentificacaoRps");
                                // Each optional group is read only when its node exists. A
                                // missing group writes one empty field per column, so every later
                                // field keeps its position. A missing element inside a present
                                // group still writes an empty field.
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Numero"] != null ? lvDocNode["Numero"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Serie"] != null ? lvDocNode["Serie"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Tipo"] != null ? lvDocNode["Tipo"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    // Three empty fields stand in for RPS number, series and type.
                                    lvLine += "; ; ; ";
                                }
                                // Six top-level InfNfse fields follow, read from the same InfNfse
                                // node as the first three.
                                lvLine += (lvXmlNode["DataEmissaoRps"] != null ? lvXmlNode["DataEmissaoRps"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["NaturezaOperacao"] != null ? lvXmlNode["NaturezaOperacao"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["RegimeEspecialTributacao"] != null ? lvXmlNode["RegimeEspecialTributacao"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["OptanteSimplesNacional"] != null ? lvXmlNode["OptanteSimplesNacional"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["IncentivadorCultural"] != null ? lvXmlNode["IncentivadorCultural"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvLine += (lvXmlNode["Competencia"] != null ? lvXmlNode["Competencia"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                lvDocNode = lvXmlNode.SelectSingleNode("Servico");
                                if (lvDocNode != null)
                                {
                                    // Valores holds the six amount fields. They are written before
                                    // the four service fields that sit directly under Servico.
                                    lvXmlNodeDados = lvDocNode.SelectSingleNode("Valores");
                                    if (lvXmlNodeDados != null)
                                    {
                                        lvLine += (lvXmlNodeDados["ValorServicos"] != null ? lvXmlNodeDados["ValorServicos"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                        lvLine += (lvXmlNodeDados["IssRetido"] != null ? lvXmlNodeDados["IssRetido"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                        lvLine += (lvXmlNodeDados["ValorIss"] != null ? lvXmlNodeDados["ValorIss"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                        lvLine += (lvXmlNodeDados["BaseCalculo"] != null ? lvXmlNodeDados["BaseCalculo"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                        lvLine += (lvXmlNodeDados["Aliquota"] != null ? lvXmlNodeDados["Aliquota"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                        lvLine += (lvXmlNodeDados["ValorLiquidoNfse"] != null ? lvXmlNodeDados["ValorLiquidoNfse"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    }
                                    else
                                    {
                                        // Six empty fields, one for each amount column in Valores;
                                        // the four service fields after this block are still read.
                                        lvLine += "; ; ; ; ; ; ";
                                    }
                                    lvLine += (lvDocNode["ItemListaServico"] != null ? lvDocNode["ItemListaServico"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["CodigoTributacaoMunicipio"] != null ? lvDocNode["CodigoTributacaoMunicipio"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Discriminacao"] != null ? lvDocNode["Discriminacao"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["CodigoMunicipio"] != null ? lvDocNode["CodigoMunicipio"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    // With no Servico node, all ten of its columns are left empty:
                                    // six from Valores plus item list, municipal tax code,
                                    // description and municipality code.
                                    lvLine += "; ; ; ; ; ; ; ; ; ; ";
                                }
                                lvLine += (lvXmlNode["ValorCredito"] != null ? lvXmlNode["ValorCredito"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                // The provider section is read from three sub-nodes in turn:
                                // identification (2 fields), name (1), address (6) and contact
                                // (2). Each missing node is padded to its own width.
                                lvDocNode = lvXmlNode.SelectSingleNode("PrestadorServico/IdentificacaoPrestador");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Cnpj"] != null ? lvDocNode["Cnpj"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["InscricaoMunicipal"] != null ? lvDocNode["InscricaoMunicipal"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ; ";
                                }
                                lvDocNode = lvXmlNode.SelectSingleNode("PrestadorServico");
                                if (lvDocNode != null)
                                {
                                    // RazaoSocial is read straight under PrestadorServico, next to
                                    // the identification, address and contact sub-nodes.
                                    lvLine += (lvDocNode["RazaoSocial"] != null ? lvDocNode["RazaoSocial"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ";
                                }
                                lvDocNode = lvXmlNode.SelectSingleNode("PrestadorServico/Endereco");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Endereco"] != null ? lvDocNode["Endereco"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Numero"] != null ? lvDocNode["Numero"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Bairro"] != null ? lvDocNode["Bairro"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["CodigoMunicipio"] != null ? lvDocNode["CodigoMunicipio"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Uf"] != null ? lvDocNode["Uf"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Cep"] != null ? lvDocNode["Cep"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ; ; ; ; ; ";
                                }
                                lvDocNode = lvXmlNode.SelectSingleNode("PrestadorServico/Contato");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Telefone"] != null ? lvDocNode["Telefone"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Email"] != null ? lvDocNode["Email"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ; ";
                                }
                                // A single column holds the taker's document. Cnpj is used when
                                // present, otherwise Cpf, otherwise the field is empty.
                                lvDocNode = lvXmlNode.SelectSingleNode("TomadorServico/IdentificacaoTomador/CpfCnpj");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Cnpj"] != null ? lvDocNode["Cnpj"].InnerText.Replace("\n", string.Empty) : (lvDocNode["Cpf"] != null ? lvDocNode["Cpf"].InnerText.Replace("\n", string.Empty) : string.Empty)) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ";
                                }
                                // The taker's name, address and contact follow the same pattern
                                // and widths as the provider's.
                                lvDocNode = lvXmlNode.SelectSingleNode("TomadorServico");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["RazaoSocial"] != null ? lvDocNode["RazaoSocial"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ";
                                }
                                lvDocNode = lvXmlNode.SelectSingleNode("TomadorServico/Endereco");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Endereco"] != null ? lvDocNode["Endereco"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Numero"] != null ? lvDocNode["Numero"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Bairro"] != null ? lvDocNode["Bairro"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["CodigoMunicipio"] != null ? lvDocNode["CodigoMunicipio"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Uf"] != null ? lvDocNode["Uf"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Cep"] != null ? lvDocNode["Cep"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ; ; ; ; ; ";
                                }
                                lvDocNode = lvXmlNode.SelectSingleNode("TomadorServico/Contato");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["Telefone"] != null ? lvDocNode["Telefone"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Email"] != null ? lvDocNode["Email"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ; ";
                                }
                                // Issuing-body municipality and state close the XML-derived fields
                                // of the invoice.
                                lvDocNode = lvXmlNode.SelectSingleNode("OrgaoGerador");
                                if (lvDocNode != null)
                                {
                                    lvLine += (lvDocNode["CodigoMunicipio"] != null ? lvDocNode["CodigoMunicipio"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                    lvLine += (lvDocNode["Uf"] != null ? lvDocNode["Uf"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                                }
                                else
                                {
                                    lvLine += "; ; ";
                                }

                                //Define the current status and the special set to the represent it on the file.
                                if (((DataTable)lvOperationResult.ReturnObject).Rows[0].ItemArray[3].ToString() == InvoiceTd.InvoiceStatusCode.Authorized.ToString())
                                {
                                    lvLine += InvoiceTd.InvoiceStatusText.Authorized.ToUpper() + "; ";
                                }
                                else if (((DataTable)lvOperationResult.ReturnObject).Rows[0].ItemArray[3].ToString() == InvoiceTd.InvoiceStatusCode.Rejected.ToString())
                                {
                                    lvLine += InvoiceTd.InvoiceStatusText.Rejected.ToUpper() + "; ";
                                }
                                else
                                {
                                    lvLine += InvoiceTd.InvoiceStatusText.Waiting.ToUpper() + "; ";
                                }
                            }
                            // The cancellation lookup runs even when InfNfse was not found. In
                            // that case the line starts with only the cancellation field and the
                            // trailing empty field.
                            lvXmlNode = null;
                            //Fileds that belong to the cancellation date
                            lvXmlNode = lvDocXML.SelectSingleNode("CompNfse/NfseCancelamento/Confirmacao/InfConfirmacaoCancelamento");
                            if (lvXmlNode != null)
                            {
                                lvLine += (lvXmlNode["DataHora"] != null ? lvXmlNode["DataHora"].InnerText.Replace("\n", string.Empty) : string.Empty) + "; ";
                            }else if (lvXmlNode == null)
                            {
                                lvLine += string.Empty + "; ";
                            }

                            // A final empty field is always appended, so each line ends with "; ;
                            // " after the cancellation column when no cancellation exists.
                            lvLine += string.Empty + "; ";

                            lvLinesStates += lvLine + "\n";

                            // Cleared here so the next checked invoice starts a fresh line; it is
                            // only ever filled inside this block.
                            lvLine = string.Empty;                          
                        }

                        // Removing the id lets the next checked row add its own, instead of a
                        // second id condition alongside the first.
                        lvParameters.Remove(InvoiceTd._INV_ID);
                    }
                }
            }

            //Generate and open the .TXt file.
            if (lvLinesStates != string.Empty)
            {
                // Only called when at least one line was produced, so checking nothing, or only
                // rows with empty XML, leads straight to the grid reload.
                this.GenerateTXTFile(lvLinesStates);
            }

            //Reloads the Grid.
            this.PopulateGrid(1);
        }

        /// <summary>
        /// Generate a .TXT file and download it.
        /// </summary>
        public void GenerateTXTFile(string pTextContent)
        {
            // WriteLine adds a line terminator after the content, which already ends with "\n"
            // from ExportTXT, so the file ends with a blank line.
            StringWriter lvStringWriter = new StringWriter();
            lvStringWriter.WriteLine(pTextContent);
    
            //Download.
            Response.ContentType = "text/plain";
            // The file name is NFS- followed by day, month, four-digit year, 12-hour-clock hour,
            // minutes and seconds of the server's local time. The hh specifier gives the same
            // digits for morning and afternoon hours with the same clock value.
            Response.AddHeader("content-disposition", "attachment;filename=" + string.Format("NFS-{0}.txt", string.Format("{0:ddMMyyyyhhmmss}", DateTime.Now)));
            // Clear discards any page output buffered so far, so the download holds only the text
            // written below; the content type and disposition header set above are kept.
            Response.Clear();

            // The text is encoded as UTF-8 straight onto the response stream, so accented
            // characters in names and addresses survive. Disposing the writer flushes it before
            // the response ends.
            using (System.IO.StreamWriter lvWriter = new System.IO.StreamWriter(Response.OutputStream,System.Text.Encoding.UTF8))
            {
                lvWriter.Write(lvStringWriter.ToString()); 
            }
            
            // Ends the request here, so no page markup follows the file content and the caller's
            // later statements do not run.
            Response.End();

        }
        
        /// <summary>
        /// Method to back to the last page.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation is left to the base page's GoBackPage; nothing on this page is saved
            // first.
            this.GoBackPage();
        }
        #endregion

        #region [Grid Events]
        /// <summary>
        /// Runs for each bound row. Column 5 arrives as a raw status code and is swapped for its
        /// display text; column 8 gets a fixed message for Authorized and Waiting, and column 9 is
        /// blanked unless the status is Rejected.
        /// </summary>
        protected void grdInvoice_ItemDataBound(object sender, GridViewRowEventArgs e)
        {
            // The header check guards only the blanking of column 9. The checks below also run on
            // header rows, where the header text is not expected to equal a status code.
            if (e.Row.RowType != DataControlRowType.Header && e.Row.Cells[5].Text != InvoiceTd.InvoiceStatusCode.Rejected.ToString())
            {
                e.Row.Cells[9].Text = string.Empty;
            }

            // This check must come after the one above, which still sees the raw code. Once column
            // 5 is replaced with display text, later comparisons against codes no longer match.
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

            // Rows without a changeStatus button, such as the header, return null and are skipped.
            // Where the button exists, the browser asks for confirmation before posting back.
            ImageButton ImageBntRetry = (ImageButton)e.Row.FindControl("changeStatus");
            
            if (ImageBntRetry != null)
            {
                ImageBntRetry.OnClientClick = "return confirm('Deseja realmente emitir a nota novamente?');";
            } 
        }

        /// <summary>
        /// CommandArgument is expected as "invoiceId;orderId". An argument of "125;9870" builds
        /// invoice 125 and order 9870. Both objects are built for every command, before the command
        /// name is checked, and decimal.Parse throws on a missing or non-numeric part.
        /// </summary>
        protected void grdInvoice_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string lvNote = e.CommandArgument.ToString();

            Invoice l_note = new Invoice(decimal.Parse(lvNote.Split(';')[0]));
            // The system parameter is parsed as an int and then cast to decimal, to become the
            // second argument of the Order constructor.
            int l_marketPlace = int.Parse(SystemParameters.PROVIDERMISSUERS);

            string lvOrderId = e.CommandArgument.ToString();

            Order l_order = new Order(decimal.Parse(lvOrderId.Split(';')[1]), (decimal)l_marketPlace);

            decimal lvDecOut;

            if (e.CommandName == "ChangeStatus")
            {
                string lvNoteOut = e.CommandArgument.ToString();

                // Both parts are checked again with TryParse before the status update. lvDecOut is
                // only a throwaway target, and the objects built above are what get passed on.
                if (decimal.TryParse(lvNoteOut.Split(';')[0], out lvDecOut))
                {
                    string lvOrderIdOut = e.CommandArgument.ToString();
                    if (decimal.TryParse(lvOrderIdOut.Split(';')[1], out lvDecOut))
                    {
                        // The same invoice instance is both the target and the first argument of
                        // UpdateInvoiceStatus, along with the order built from the second part.
                        l_note.UpdateInvoiceStatus(l_note, l_order);
                    }
                }

                // The grid is reloaded from page 1 after a ChangeStatus command, whether or not
                // the update ran.
                this.PopulateGrid(1);
            }
        }
        #endregion

        /// <summary>
        /// Filter button handler; it runs the search with the current filter values, starting from
        /// page 1.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            LoadInvoiceList();
        }

        /// <summary>
        /// Paging callback for the IPaging contract. It calls PopulateGrid with page 1 whatever the
        /// paging argument holds.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            PopulateGrid(1);
        }
    }
}
