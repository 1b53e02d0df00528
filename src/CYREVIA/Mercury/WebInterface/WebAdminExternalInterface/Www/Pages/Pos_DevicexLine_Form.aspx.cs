/*
 * Lets a user link a set of terminals to a set of lines and write those links, with their
 * sections, to the database. The chosen terminals are read from session key "_TerminalValue" as
 * "code:description" pairs joined by '|' and are kept in view state as the table "_TERMINALS". The
 * paged line grid records its checked line ids in session key "_TABLEITEMCHECKEDPREVIOUS" as
 * ";id;id;", so a selection survives page changes. On save, one transaction deletes each
 * terminal's existing line links and then inserts a link per checked line. For each link it
 * inserts the section rows from session "_TABLESECTION", or rows built from the line's zone
 * prices.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DevicexLine_Form : BaseSeltefenPage,IRequiresSessionState, IPaging
    {
       #region Page Load/Irequires/IPage
        /// <summary>
        /// Runs on every request, including postbacks, before any button or grid event handler on
        /// this page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback the checkboxes already hold their posted state here, so the
            // ViewGridLine call inside records the current page's selection before a paging event
            // rebinds the grid.
            Interface_LoadPage();
        }
       #endregion

        #region IPaging
        /// <summary>
        /// The paging argument is not used; the page number comes from the pager control's
        /// atualpage value.
        /// </summary>
        public void PopulateSource(Framework.DataBase.Data.Paging paging)
        {
            Populate_grdLine(Wuc_Paginacao1.atualpage);
        }
        #endregion

        #region Session
            /// <summary>
            /// Metodo que converte tabela em array
            /// </summary>
            private ArrayList GetValuesFromTerminalTable(DataTable pTable)
            {
                // Returns the terminal codes in the table's row order, one element per row; an
                // empty table gives an empty list.
                ArrayList lArray = new ArrayList();

                foreach (DataRow drvRow in pTable.Rows)
                {
                    lArray.Add(drvRow[TableDefinitions.PosDeviceTd._PD_CODE.Name]);
                }

                return lArray;
            }
        #endregion

        #region Event
            /// <summary>
            /// Limpa grid terminal e linha
            /// </summary>
            protected void imgbtnClearTerminal_Click(object sender, EventArgs e)
            {
                clear();
            }
            /// <summary>
            /// Abre o popup de pesquisa de terminais
            /// </summary>
            protected void imgbtnSearchTerminal_Click(object sender, EventArgs e)
            {                
                // The client function popUpSearchList must exist on the page; Interface_LoadPage
                // adds Pages/SearchPopUp.js on every load.
                string lScript = "popUpSearchList('Pos_TerminalSearch.aspx', 'TerminalSearch');";
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "TerminalSearch", lScript, true);
            }
            /// <summary>
            /// Populate grid terminal
            /// Populate grid line
            /// </summary>
            protected void btnPesquisar_Click(object sender, EventArgs e)
            {
                // Any section choices made for an earlier search are dropped, so a save after this
                // search generates sections from zone prices unless sections are picked again.
                Session.Remove("_TABLESECTION");

                // Nothing is bound until at least one terminal has been chosen, because
                // Populate_grdTerminal parses this session value without a null check.
                if (Session["_TerminalValue"] == null)
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("MessageNoTerminalSelected").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                // The terminal grid must be built first, since it fills the "_TERMINALS" view
                // state that VerifyConfiguration reads.
                Populate_grdTerminal();
                // A new search always starts the line grid at page 1.
                Populate_grdLine(1);

		        // When any shown terminal and line pair already has an active configuration, the
		        // insert button asks for confirmation, because saving first deletes each
		        // terminal's existing links.
		        if (VerifyConfiguration())
		        {
		            btnInsert.Attributes.Add("onClick", "return confirm('" + GetLocalResourceObject("MessageConfirmConfiguration").ToString() + "');");
		        }
		        else
		        {
		            // Removing the attribute keeps a confirmation from an earlier search from
		            // applying when no configuration exists.
		            btnInsert.Attributes.Remove("onClick");
		        }
            }
            /// <summary>
            /// Grava os dados da grid
            /// </summary>
            protected void btnInsert_Click(object sender, EventArgs e)
            {
                // All database work and messages happen in Interface_SaveTerminalLine; nothing is
                // written if it fails.
                Interface_SaveTerminalLine();
            }
            /// <summary>
            /// Metodo de evento da grid grdTerminal que remove o terminal e popula a grid da tela
            /// </summary> 
            protected void grdTerminal_RowCommand(object sender, GridViewCommandEventArgs e)
            {
                try
                {
                    // Pager clicks also raise RowCommand with the "Page" name, and their argument
                    // is not a row index, so they are skipped.
                    if (e.CommandName != "Page")
                    {
                        // Turns the row index on the current page into an index in the full table:
                        // with a PageSize of 10, row 2 on page index 1 gives 10 * 1 + 2 = 12.
                        int lRegisterPosition = int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdTerminal.PageIndex + Convert.ToInt32(e.CommandArgument);

                        if (e.CommandName == "Exclude")
                        {
                            // The view state table holds every chosen terminal, so removing the
                            // row here changes the set that a later save will use.
                            DataTable lTable = (DataTable)this.ViewState["_TERMINALS"];

                            lTable.Rows.RemoveAt(lRegisterPosition);

                            this.ViewState["_TERMINALS"] = lTable;

                            grdTerminal.DataSource = lTable;
                            grdTerminal.DataBind();

                            // The session string is rebuilt from the reduced table, so the next
                            // page load and search see the same terminals.
                            UpdateSessionTerminal();

		                    // Rebuilding from session also re-applies the visibility rule, which
		                    // hides the grid once one terminal remains.
		                    Populate_grdTerminal();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }
            /// <summary>
            /// Metodo de evento da grid grdLine que abre o popup de setores da linha
            /// </summary>
            protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
            {
                try
                {
                    if (e.CommandName != "Page")
                    {
                        // Same index rule as the terminal grid, but the result is then used as an
                        // index into the rows of the grid's current page.
                        int lRegisterPosition = int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdLine.PageIndex + Convert.ToInt32(e.CommandArgument);

                        if (e.CommandName.Equals("OpenLine"))
                        {
                            // Cell 1 of a line row holds the line id; the save and the
                            // configuration check also read the id from this cell.
                            string lLine = grdLine.Rows[lRegisterPosition].Cells[1].Text;

                            // The line id goes into the popup URL as Value1; the popup is opened
                            // under the script key "SectionSearch".
                            string lScript = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=" + lLine + "', 'SectionSearch');";
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SectionSearch", lScript, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }

            protected void grdLine_RowDataBound(object sender, GridViewRowEventArgs e)
            {
                // The second argument passed to CheckAll is this empty string, which the generated
                // CheckAll function stores in lReceipt.
                string lGenerateScript = string.Empty;
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    CheckBox chkSelectAll = (CheckBox)e.Row.FindControl("chkSelectAll");
                    // The header checkbox calls CheckAll, the function that FunctionsCheckAll
                    // writes for the rows currently bound in the grid.
                    chkSelectAll.Attributes.Add("onclick", "javascript:CheckAll(this.checked,'" + lGenerateScript + "');");
                }
            }
        #endregion

        #region Function
            /// <summary>
            /// Limpar tela
            /// </summary>
            private void clear()
            {
                // Returns the form to its first-load state, covering both grids, the controls and
                // every session and view state key the page uses.
                txtTerminal.Text        = string.Empty;
                litLine.Visible         = false;
                litTerminalSelected.Visible  = false;
                grdLine.DataSource      = null;
                grdLine.DataBind();
                // litTerminalSelected was set false just above, so the terminal grid is hidden
                // too.
                grdTerminal.Visible     = litTerminalSelected.Visible;
                // Removing these keys also drops the chosen terminals, the checked lines and any
                // picked sections, so a later save has nothing to use.
                Session.Remove("_TerminalValue");
                ViewState.Remove("_TERMINALS");
		        Session.Remove("_TABLESECTION");
		        Session.Remove("_TABLEITEMCHECKEDPREVIOUS");

                // The line grid was just bound to null and has no rows, so this hides the line
                // label, the pager and the insert button.
                ViewGridLine(); 
            }
            /// <summary>
            /// Metodo que carrega as propriedades dos controles da página Pos_DevicexLine_Form
            /// </summary>
            private void Interface_LoadPage()
            {
                try
                {
                    // The script is added on every load, postbacks included, so the popup function
                    // stays available after each request.
                    MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                    HasGrid = true;
                    LoadHeader();

                    // A fresh visit drops the terminals and checked lines left in the session by
                    // an earlier use of the page.
                    if (!Page.IsPostBack)
                    {
                        Session.Remove("_TerminalValue");
		                Session.Remove("_TABLEITEMCHECKEDPREVIOUS");
                    }

                    // On later requests the text box shows only the description part of each
                    // "code:description" pair, each followed by '|': "3:Bus A|4:Bus B" shows as
                    // "Bus A|Bus B|".
                    if (Session["_TerminalValue"] != null)
                    {
                        String[] lArrayTerminal        = Session["_TerminalValue"].ToString().Split('|');
                        string lTime                = string.Empty;

                        foreach (string lItem in lArrayTerminal)
                        {
                            // An item without ':' makes lArray[1] throw; the catch below turns
                            // that into an error alert.
                            string[] lArray = lItem.Split(':');
                            lTime = lTime + lArray[1] + "|";
                        }

                        txtTerminal.Text = lTime;
                    }
                    // Keeps the line controls' visibility in step with the grid, and on postback
                    // records checkbox changes into the session.
                    ViewGridLine(); 
                }
                catch (Exception ex)
                {
                    MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }
            /// <summary>
            /// Popula a grid grdLine da tela
            /// </summary>
            private void Populate_grdLine(int pPage)
            {
                // Asks for only one page of line details, whose size is the PageSize app setting.
                OperationResult lResult = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, pPage, int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));

                DataTable lTable        = ((Framework.DataBase.Data)lResult.ReturnObject).dataTable;

                grdLine.DataSource      = lTable;
                grdLine.DataBind();

                foreach (GridViewRow lRowGrid in grdLine.Rows)
                {
                    // Re-checks rows whose line id is in the session list; ids are wrapped in ';'
                    // so that id 1 does not match inside ";12;".
                    if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null && Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Contains(";" + lRowGrid.Cells[1].Text + ";"))
                    {
                        ((CheckBox)lRowGrid.FindControl("chkSelect")).Checked = true;
                    }
                }

                // The pager is rebuilt from the paging data returned with this page of results.
                Wuc_Paginacao1.Paging(((Framework.DataBase.Data)(lResult.ReturnObject)).paging);

                // Runs after the re-checking above, so GetItemGridPrevious sees the restored
                // checkboxes and keeps them in the session list.
                ViewGridLine(); 
           }
            /// <summary>
            /// Popula a grid grdTerminal da tela
            /// </summary>
            private void Populate_grdTerminal()
            {
                // Each '|' item must have the form "code:description"; the code must convert to
                // int for the column below.
                String[] lArrayTerminal = Session["_TerminalValue"].ToString().Split('|');

                DataTable lTable        = new DataTable();

                lTable.Columns.Add(TableDefinitions.PosDeviceTd._PD_CODE.Name, typeof(int));
                lTable.Columns.Add(TableDefinitions.PosDeviceTd._PD_DESC.Name, typeof(string));

                foreach(string lItem in lArrayTerminal)
                {
                    string[] lArray          = lItem.Split(':');

                    DataRow  lRow            = lTable.NewRow();

                    // The first part of each pair becomes the terminal code and the second part
                    // becomes the description.
                    lRow[TableDefinitions.PosDeviceTd._PD_CODE.Name]         = lArray[0];
                    lRow[TableDefinitions.PosDeviceTd._PD_DESC.Name]         = lArray[1];

                    lTable.Rows.Add(lRow);
                }

	            // This table is what the exclude command, the configuration check and the save all
	            // work from.
	            this.ViewState["_TERMINALS"] = lTable;

	            grdTerminal.DataSource = lTable;
	            grdTerminal.DataBind();

                // The grid and its label are shown only when there are two or more terminals; with
                // a single terminal both stay hidden.
                if (grdTerminal.Rows.Count > 1)
                {
                    grdTerminal.Visible         = true;
                    litTerminalSelected.Visible = true;
                }
                else
                {
                    grdTerminal.Visible         = false;
                    litTerminalSelected.Visible = false;
                }
            }
            /// <summary>
            /// Metodo que faz a checagem de todo o grid quando utiliza o marcar todos
            /// </summary>
            private void FunctionsCheckAll()
            {
                // Builds a client function that sets every data-row checkbox by its ClientID, so
                // it only reaches the rows bound when it is generated.
                string Script = "<script language=javascript>";
                Script += "function CheckAll(checktype, pSeleciona){";
                foreach (GridViewRow oItem in grdLine.Rows)
                {
                    if (oItem.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox cb = (CheckBox)oItem.FindControl("chkSelect");
                        Script += "document.getElementById('" + cb.ClientID + "').checked = checktype;lReceipt=pSeleciona;";
                    }
                }
                Script += "}</script>";

                // Registered with the key "CheckAll", so only the first block registered under
                // that key in a request is written to the page.
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAll", Script);
            }
            /// <summary>
            /// Metodo que atualiza a sessao caso alguma linha de terminal foi removida
            /// </summary>
            private void UpdateSessionTerminal()
            {
                // Does nothing if no terminal table is in view state.
                if (ViewState["_TERMINALS"] != null)
                {
                    DataTable   lTable          = (DataTable)this.ViewState["_TERMINALS"];
                    String      lResult          = string.Empty;
                    
                    foreach (DataRow lRow in lTable.Rows)
                    {
                        // Writes each row back in the same "code:description|" form that
                        // Populate_grdTerminal parses.
                        lResult = lResult + lRow[TableDefinitions.PosDeviceTd._PD_CODE.Name].ToString() + ":" + lRow[TableDefinitions.PosDeviceTd._PD_DESC.Name].ToString() + "|";
                    }

                    // Drops the final '|', so "5:A|6:B|" is stored as "5:A|6:B".
                    Session["_TerminalValue"]    = lResult.Substring(0, lResult.Length - 1);
                }
            }
            /// <summary>
            /// Inclui terminais x linhas
            /// </summary>
            private void Interface_SaveTerminalLine()
            {
                // Uses the terminals left in view state after any exclusions, not the session
                // string.
                DataTable lTable                = (DataTable)this.ViewState["_TERMINALS"];

                decimal lPD_CODE                = 0;
                decimal lLD_ID                  = 0;
                decimal lReturnID               = 0;

                DataFieldCollection lParameters;

                // Every delete and insert below goes through this one transaction, so a failure
                // for any terminal can undo the work already done for the others.
                Transaction lTransaction        = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo)); 

                bool lHasError                  = false;
                
                try
                {
                    // With no terminals nothing is written, lHasError stays false and the no-line
                    // message is shown.
                    if (lTable != null && lTable.Rows.Count > 0)
                    {
                        //Limpa as linhas de cada terminal antes de incluir as selecionadas
                        foreach (DataRow lRowTerminal in lTable.Rows)
                        {
                            // The terminal's current line links are deleted before the checked
                            // lines are inserted, so the save replaces the links rather than
                            // adding to them.
                            lPD_CODE       = Convert.ToDecimal(lRowTerminal[TableDefinitions.PosDeviceTd._PD_CODE.Name]);
    
                            lParameters     =  new DataFieldCollection();
    
                            lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, lPD_CODE);
    
                            OperationResult lResult = PosDevicexLineDetails.Delete(lTransaction, LocalInstance.ConnectionInfo, lParameters);

                            if (lResult.IsValid)
                            {
                                // Set once a delete succeeds; from then on the transaction is
                                // committed on success and rolled back on an exception.
                                lHasError = true;

                                //Percorre as linhas marcadas guardadas na sessao _TABLEITEMCHECKEDPREVIOUS
                                string[] lArrayPrevious = null;

                                if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null)
                                {                                
                                    // Strips the leading and trailing ';' before splitting, so
                                    // ";12;15;" gives the ids 12 and 15.
                                    string lItemPrevious = Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Substring(1, Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Length - 2);
                                    lArrayPrevious  = lItemPrevious.Split(';');

                                    foreach (string item in lArrayPrevious)
                                    {
                                        lLD_ID         = Convert.ToDecimal(item);
                                        // Each checked line gets its own link row for this
                                        // terminal; the returned id ties the section rows to it.
                                        lReturnID      = InterfaceInclude_PosDevicexLineDetails(lTransaction, lPD_CODE, lLD_ID);

                                        // Sections are added only when the insert returned an id
                                        // greater than zero.
                                        if (lReturnID > 0)
                                        {
                                            //inserir os setores
                                            InterfaceInclude_PosDevicexLineDetailsSections(lTransaction, lReturnID, lLD_ID);
                                        }
                                    }
                                }
                                else
                                {
                                    // With no checked line the exception ends the loop, and
                                    // because a delete has already run, the catch rolls back.
                                    Exception e = new Exception(GetLocalResourceObject("MessageNoLineSelected").ToString());

                                    throw e;                                
                                }
                            }
                            else
                            {
                                // A failed delete stops the save with the operation's error
                                // message.
                                Exception e = new Exception(lResult.OperationException.Message);

                                throw e;
                            }
                        }
                    }

                    // Clearing after commit empties the form and the session keys, so the same
                    // selection cannot be saved twice by accident.
                    if (lHasError)
                    {
                        lTransaction.Commit();

                        clear();
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("MessageSaveSucessfully").ToString(), BaseMaster.JavaScriptAlertType.Success);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("MessageNoLineSelected").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Rollback happens only after at least one delete has succeeded; if the first
                    // delete fails, no rollback call is made.
                    if (lHasError)
                    {
                        lTransaction.Rollback();
                    }

                    MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }
            /// <summary>
            /// Inclui pos x linha
            /// </summary>
            private decimal InterfaceInclude_PosDevicexLineDetails(Transaction pTransaction, decimal pPD_CODE, decimal pLD_ID)
            {
                // Each link row is stored with status "A", the current time and the logged-in
                // user's TruncName.
                decimal lPDLD_ID    = 0;

                DataFieldCollection lParameters = new DataFieldCollection();

                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, pLD_ID);
                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, pPD_CODE);
                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, SessionUser.TruncName);
                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");

                OperationResult lResult = PosDevicexLineDetails.Insert(LocalInstance.ConnectionInfo, pTransaction, lParameters);

                if (!lResult.IsValid)
                {
        		    // Uses the operation's own message when it has one, else the page's generic
        		    // error text.
        		    Exception lException = new Exception(lResult.OperationException != null ? lResult.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());
                    throw lException;                
                }

                // The insert's ReturnObject is treated as the new link id and must convert to
                // decimal.
                lPDLD_ID        = Convert.ToDecimal(lResult.ReturnObject);

                return lPDLD_ID;
            }
            /// <summary>
            /// Inclui pos x linha x setor
            /// </summary>
            private void InterfaceInclude_PosDevicexLineDetailsSections(Transaction pTransaction, decimal pPDLD_ID, decimal pLD_ID)
            {
                DataFieldCollection lParameters = new DataFieldCollection();

                OperationResult lResult         = null;

                // This table is only expected to hold rows when sections were picked in the
                // section popup after the last search.
                DataTable lTable                = (DataTable)Session["_TABLESECTION"];

                // Session sections are used only if some row is for this line; otherwise sections
                // are built from the line's zone prices.
                if (lTable != null && lTable.Rows.Count > 0 && ContainsTableSession(pLD_ID))
                {
		            decimal id;

                    foreach (DataRow row in lTable.Rows)
                    {
			            // Rows are matched on the LD_ID column, so the session table may hold
			            // sections for several lines at once.
			            id = Extensions.DBToDecimal(row[TableDefinitions.LineDetailsTd._LD_ID.Name]);

                        if(id == pLD_ID)
                        {
                            // One section row per matching row, with that row's LDR_ID and section
                            // number; the shared parameter list is cleared after every row.
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, pPDLD_ID);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, SessionUser.TruncName);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                            lResult = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, pTransaction, lParameters);

                            if (!lResult.IsValid)
                            {
			                    Exception lException = new Exception(lResult.OperationException != null ? lResult.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());
                                throw lException;
                            }
                        }
		    
                        //Limpar parametros
                        lParameters.Clear();
                    }
                }
                else
                {
                    //recupera as seçoes referentes ao id do line pelo metodo list
                    lParameters.Clear();

                    // Reads the zone price row or rows stored for this line.
                    lParameters.Add(TableDefinitions.LineZonePricesTd._LD_ID, pLD_ID);

                    lResult = LineZonePrices.List(LocalInstance.ConnectionInfo, lParameters);

                    // Two section rows are generated for every section column that has a value.
                    lTable  = GenerateSection(((DataTable)lResult.ReturnObject));

                    lParameters.Clear();

                    //Caso nao existam setores gera erro
                    if (lTable.Rows.Count == 0)
                    {
                        // The line id is placed into the resource message, so the user sees which
                        // line has no sections.
                        Exception lException = new Exception(string.Format(GetLocalResourceObject("MessageNoSectionSelected").ToString(),pLD_ID));

                        throw lException;
                    }

		            decimal id;

                    foreach (DataRow lRow in lTable.Rows)
                    {
			            // Generated rows carry the LD_ID of the first zone price row, so they
			            // match only when that row belongs to this line.
			            id = Extensions.DBToDecimal(lRow[TableDefinitions.LineDetailsTd._LD_ID.Name]);

                        if(id == pLD_ID){

                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, pPDLD_ID);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, lRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, lRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, SessionUser.TruncName);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                            lResult = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, pTransaction, lParameters);

                            if (!lResult.IsValid)
                            {
    			                Exception lException = new Exception(lResult.OperationException != null ? lResult.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());
                                throw lException;    			
                            }
                        }
		    
                        //Limpar parametros
                        lParameters.Clear();
                    }
                }
            }

            private void ViewGridLine()
            {
                // The line label, the pager and the insert button are shown only when the current
                // page has rows.
                if (grdLine.Rows.Count > 0)
                {
                    litLine.Visible         = true;
                    Wuc_Paginacao1.Visible  = true;
                    btnInsert.Visible       = true;
                    // The CheckAll script is written only while there are rows for it to reach.
                    FunctionsCheckAll(); 
                    // Syncs the session list of checked lines with the checkboxes on the current
                    // page.
                    GetItemGridPrevious();
                }
                else
                {
                    litLine.Visible         = false;
                    Wuc_Paginacao1.Visible  = false;
                    btnInsert.Visible       = false; 
                }
            }

            private bool VerifyConfiguration()
            {
		        // Returns true when any terminal in view state and any line on the current grid
		        // page already have an active configuration.
		        DataTable lTable                    = (DataTable) this.ViewState["_TERMINALS"];
		        DataFieldCollection lParameters     = new DataFieldCollection();

                decimal lPD_CODE = 0, lLD_ID = 0;

        		bool lResult	= false;
		        if (lTable != null && lTable.Rows.Count > 0)
		        {
		            foreach (DataRow lRow in lTable.Rows)
		            {
			            lPD_CODE 	= Convert.ToDecimal(lRow[TableDefinitions.PosDeviceTd._PD_CODE.Name]);

			            // Only lines on the grid's current page are checked, not every line in the
			            // result set.
			            foreach (GridViewRow lRowGrid in grdLine.Rows)
			            {
			                // Cell 1 text must be a number, or the conversion throws.
			                lLD_ID 	= Convert.ToDecimal(lRowGrid.Cells[1].Text);
        
			                // The same list is reused for each pair; on a match the method returns
			                // before the Clear call below.
			                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, lPD_CODE);
			                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, lLD_ID);
			                lParameters.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
                            lParameters.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");
						    
			                lResult 	= PosDevicexLineDetailsSections.ExistConfiguration(LocalInstance.ConnectionInfo, lParameters);
						    
			                if (lResult)
			                {
			                    return true;
			                }
		                    lParameters.Clear();
			            }
		            }
		        }
		        // Reached only when no pair matched or there were no terminals, so the value
		        // returned here is false.
		        return lResult;
            }

            private DataTable GenerateSection(DataTable pTable)
            {
                // Turns one zone price row into section rows holding the LDR_ID, the section
                // number and the line id.
                DataTable lTable                    = new DataTable();

                lTable.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name,             typeof(decimal));
                lTable.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name,   typeof(decimal));
                lTable.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name,                             typeof(decimal));

                // Every column is in the primary key, so two rows with the same three values
                // cannot both be added.
                DataColumn[] PKey                   = new DataColumn[lTable.Columns.Count];
                lTable.Columns.CopyTo(PKey, 0);
                lTable.PrimaryKey = PKey;
                
                // With no zone price rows the empty table is returned, and the caller reports that
                // no sections exist.
                if (pTable.Rows.Count > 0)
                {
		            // Only the first zone price row is read; all generated rows get its line id.
		            decimal lLD_ID			= Extensions.DBToDecimal(pTable.Rows[0][TableDefinitions.LineZonePricesTd._LD_ID.Name]);

                    // Reads columns LZP_SCT1_IDA to LZP_SCT30_IDA; each column must exist in the
                    // result, or the lookup throws.
                    for (int i = 1; i <= 30; i++)
                    {
                        string lValueSection = pTable.Rows[0]["LZP_SCT" +  i.ToString() + "_IDA"].ToString();

                        // A null value turns into an empty string here, so null and empty both
                        // skip the section. If only sections 1 and 3 have values, four rows
                        // result: (0,1), (1,1), (0,3), (1,3).
                        if (!string.IsNullOrEmpty(lValueSection))
                        {
                            DataRow lRowAdult           = lTable.NewRow();

                            //Campo de identificação, adulto = 0 e estudante = 1
                            lRowAdult[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]              = 0; 
                            lRowAdult[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]    = i;
                            lRowAdult[TableDefinitions.LineZonePricesTd._LD_ID.Name]                              = lLD_ID;

                            lTable.Rows.Add(lRowAdult);

                            DataRow lRowStudent         = lTable.NewRow();

                            //Campo de identificação, adulto = 0 e estudante = 1
                            lRowStudent[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]              = 1; 
                            lRowStudent[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]    = i;
                            lRowStudent[TableDefinitions.LineZonePricesTd._LD_ID.Name]                              = lLD_ID;

                            lTable.Rows.Add(lRowStudent);
                        }
                    }
                }

                return lTable;
            }

            private bool ContainsTableSession(decimal pLD_ID)
            {
                DataTable lTable;

                // A missing session table and a table with no row for the line both give false.
                if (Session["_TABLESECTION"] != null)
                {
                    lTable              = (DataTable)Session["_TABLESECTION"];
                
                    foreach (DataRow lRow in lTable.Rows)
                    {
                        // The comparison goes through Extensions.DBToDecimal, the same conversion
                        // the insert loop uses, so the two agree on which rows match.
                        if (Extensions.DBToDecimal(lRow[TableDefinitions.LineDetailsTd._LD_ID.Name]) == pLD_ID)
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            } 

            private void GetItemGridPrevious()
            {
                CheckBox lItemChecked;

                // Goes through the rows currently in the grid, so it only changes ids that appear
                // on this page and keeps the ids from other pages.
                foreach (GridViewRow oItem in grdLine.Rows)
                {
                    lItemChecked = (CheckBox)oItem.FindControl("chkSelect");

                    if (lItemChecked.Checked)
                    {
                        if (Session["_TABLEITEMCHECKEDPREVIOUS"] == null)
                        {
                            Session["_TABLEITEMCHECKEDPREVIOUS"] = Session["_TABLEITEMCHECKEDPREVIOUS"] + ";" + oItem.Cells[1].Text + ";"; 
                        }
                        else if (!Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Contains(";" + oItem.Cells[1].Text + ";"))
                        {
                            // Later ids are appended with only a trailing ';', since the list
                            // already ends with one: ";12;" plus 15 gives ";12;15;".
                            Session["_TABLEITEMCHECKEDPREVIOUS"] = Session["_TABLEITEMCHECKEDPREVIOUS"] + oItem.Cells[1].Text + ";";
                        }
                    }
                    else
                    {
                        // An unchecked row is removed from the list if it is there.
                        if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null)
                        {
                            string lItemRemove = ";" + oItem.Cells[1].Text + ";";

                            if (Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Contains(lItemRemove))
                            {
                                // Removes all but the last character of ";id;", keeping the list's
                                // separator: removing 15 from ";12;15;" leaves ";12;", and
                                // removing 12 from ";12;" leaves ";".
                                Session["_TABLEITEMCHECKEDPREVIOUS"] = Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Remove(Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().IndexOf(lItemRemove), Convert.ToInt16(lItemRemove.Length) - 1);
                                lItemChecked.Checked = false;
                            }
                        }
                    }
                }

		        if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null)
		        {
                    // A list reduced to ";" holds no ids and is reset to null, so the save reports
                    // that no line was selected.
                    if (Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Equals(";"))
                    {
                        Session["_TABLEITEMCHECKEDPREVIOUS"] = null;
                    }
		        }
            }
        #endregion

    }
}
