/*
 * Code-behind for a web admin page that links POS terminals to lines and to each line's sections.
 * The chosen terminals come from Session["_TerminalValue"] as "code:desc" pairs joined by '|'. A
 * search rebuilds the terminal grid from that value, keeps the same list in
 * ViewState["_TERMINALS"] and loads the paged line grid. Line check boxes build up across pages in
 * Session["_TABLEITEMCHECKEDPREVIOUS"] as ";id;id;" text, and section picks are read from
 * Session["_TABLESECTION"]. Saving runs one transaction that, for each terminal, deletes its old
 * line links, inserts one link per checked line and then that line's section rows.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using DataObjects.WebPOSSys;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DevicexLine_Form : BaseSeltefenPage, IPaging
    {
        #region Events

        /// <summary>
        /// Runs on every request, postbacks included, so the terminal text box and the line grid
        /// state are rebuilt each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }


        /// <summary>
        /// Resets the page's terminal, line and selection state through clear.
        /// </summary>
        protected void imgbtnClearTerminal_Click(object sender, EventArgs e)
        {
            clear();
        }

        /// <summary>
        /// Registers a client script that opens the terminal search popup with the key
        /// "TerminalSearch".
        /// </summary>
        protected void imgbtnSearchTerminal_Click(object sender, EventArgs e)
        {
            string script = "popUpSearchList('Pos_TerminalSearch.aspx', 'TerminalSearch');";

            ScriptManager.RegisterClientScriptBlock(this, GetType(), "TerminalSearch", script, true);
        }

        /// <summary>
        /// Dropping the stored section table first means section picks from an earlier search are
        /// not reused for the new terminal set.
        /// </summary>
        protected void btnPesquisar_Click(object sender, EventArgs e)
        {
            Session.Remove("_TABLESECTION");

            // Stops with an error alert when no terminal has been chosen yet; Populate_grdTerminal
            // would otherwise fail reading the session value.
            if (Session["_TerminalValue"] == null)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("MessageNoTerminalSelected").ToString(), BaseMaster.JavaScriptAlertType.Error);
                return;
            }

            Populate_grdTerminal();
            Populate_grdLine(1);

            // When any chosen terminal already has an active configuration for a listed line, the
            // insert button asks for confirmation before it posts back; otherwise any earlier
            // prompt is removed.
            if (VerifyConfiguration())
                btnInsert.Attributes.Add("onClick", "return confirm('" + GetLocalResourceObject("MessageConfirmConfiguration").ToString() + "');");
            else
                btnInsert.Attributes.Remove("onClick");
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveTerminalLine();
        }

        /// <summary>
        /// Handles row commands on the terminal grid; "Exclude" removes one terminal from the
        /// working list and rebuilds the session value and the grid from it.
        /// </summary>
        protected void grdTerminal_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                if (e.CommandName != "Page")
                {
                    // Turns the page-relative row number into an index in the full table, e.g.
                    // PageSize 10, PageIndex 1 and argument 3 give 13.
                    int index = int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdTerminal.PageIndex + Convert.ToInt32(e.CommandArgument);
                    if (e.CommandName == "Exclude")
                    {
                        DataTable dtNewDataSource = (DataTable)ViewState["_TERMINALS"];
                        dtNewDataSource.Rows.RemoveAt(index);
                        ViewState["_TERMINALS"] = dtNewDataSource;
                        grdTerminal.DataSource = dtNewDataSource;
                        grdTerminal.DataBind();

                        // The session string is rebuilt from the trimmed table before
                        // Populate_grdTerminal, because that method reads only the session value
                        // and replaces ViewState["_TERMINALS"].
                        UpdateSessionTerminal();
                        Populate_grdTerminal();

                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// "OpenLine" takes the line id from cell 1 of the clicked row and opens the section search
        /// popup with it as the Value1 query parameter.
        /// </summary>
        protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName != "Page")
                {
                    int index = int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdLine.PageIndex + Convert.ToInt32(e.CommandArgument);
                    if (e.CommandName.Equals("OpenLine"))
                    {
                        string value1 = grdLine.Rows[index].Cells[1].Text;

                        string script = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=" + value1 + "', 'SectionSearch');";

                        ScriptManager.RegisterClientScriptBlock(this, GetType(), "SectionSearch", script, true);
                    }
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Wires the header "select all" check box to the CheckAll client function, which
        /// FunctionsCheckAll generates.
        /// </summary>
        protected void grdLine_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            string code = string.Empty;

            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((CheckBox)e.Row.FindControl("chkSelectAll")).Attributes.Add("onclick", "javascript:CheckAll(this.checked,'" + code + "');");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the terminal text, hides the literals and grids, and drops the session and
        /// ViewState keys that hold terminals, sections and checked lines.
        /// </summary>
        private void clear()
        {
            txtTerminal.Text = string.Empty;
            litLine.Visible = false;
            litTerminalSelected.Visible = false;
            grdLine.DataSource = null;
            grdLine.DataBind();
            // litTerminalSelected was just hidden, so this hides the terminal grid too.
            grdTerminal.Visible = litTerminalSelected.Visible;
            Session.Remove("_TerminalValue");

            ViewState.Remove("_TERMINALS");
            Session.Remove("_TABLESECTION");
            Session.Remove("_TABLEITEMCHECKEDPREVIOUS");
            // The line grid was just bound to null, so this takes the empty branch and hides the
            // pager and insert button.
            ViewGridLine();
        }

        /// <summary>
        /// Shared load routine: adds the popup script, resets selection state on the first load,
        /// shows the chosen terminals and sets the visibility of the line section.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {

                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).AddJavaScript("Pages/SearchPopUp.js");
                HasGrid = true;

                LoadHeader();
                // On a first load any terminal and checked-line values left in the session from an
                // earlier visit are discarded.
                if (!Page.IsPostBack)
                {
                    Session.Remove("_TerminalValue");
                    Session.Remove("_TABLEITEMCHECKEDPREVIOUS");
                }


                // Shows the descriptions only, each followed by '|': "12:Alpha|15:Beta" becomes
                // "Alpha|Beta|".
                if (Session["_TerminalValue"] != null)
                {
                    string s1 = Session["_TerminalValue"].ToString();

                    string[] valor = s1.Split('|');

                    string strTmp = string.Empty;

                    foreach (string v in valor)
                    {
                        string valor2 = v;

                        string[] valor3 = valor2.Split(':');

                        strTmp = strTmp + valor3[1] + "|";
                    }

                    txtTerminal.Text = strTmp;
                }

                this.ViewGridLine();

            }
            catch (Exception ex)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads one page of line details, with the page size from the PageSize app setting, binds
        /// it and hands the returned paging data to the pager control.
        /// </summary>
        private void Populate_grdLine(int pPage)
        {
            OperationResult opRes;

            opRes = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, pPage, int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));

            DataTable dt = ((CYREVIA.Framework.DataBase.Data)(opRes.ReturnObject)).dataTable;

            grdLine.DataSource = dt;
            grdLine.DataBind();

            Wuc_Paginacao1.Paging(((Data)(opRes.ReturnObject)).paging);
            // Refreshes visibility, the CheckAll script and the checked-line list for the newly
            // bound page.
            ViewGridLine();
        }

        /// <summary>
        /// Parses the session value into a two-column table of terminal code and description, one
        /// row per "code:desc" pair, and stores it in ViewState["_TERMINALS"] for the grid
        /// commands, the configuration check and saving.
        /// </summary>
        private void Populate_grdTerminal()
        {

            string pValue1 = Session["_TerminalValue"].ToString();

            string[] valor = pValue1.Split('|');

            DataTable dtTERMINALS = new DataTable();

            dtTERMINALS.Columns.Add(TableDefinitions.PosDeviceTd._PD_CODE.Name, typeof(int));
            dtTERMINALS.Columns.Add(TableDefinitions.PosDeviceTd._PD_DESC.Name, typeof(string));

            foreach (string v in valor)
            {
                string valor2 = v;

                string[] valor3 = valor2.Split(':');

                DataRow dr = dtTERMINALS.NewRow();

                dr[TableDefinitions.PosDeviceTd._PD_CODE.Name] = valor3[0];
                dr[TableDefinitions.PosDeviceTd._PD_DESC.Name] = valor3[1];

                dtTERMINALS.Rows.Add(dr);
            }


            ViewState["_TERMINALS"] = dtTERMINALS;

            grdTerminal.DataSource = dtTERMINALS;
            grdTerminal.DataBind();

            // The terminal grid and its caption appear only when more than one terminal is chosen;
            // a single terminal stays hidden even though it is still in ViewState.
            if (grdTerminal.Rows.Count > 1)
            {
                grdTerminal.Visible = true;
                litTerminalSelected.Visible = true;
            }
            else
            {
                grdTerminal.Visible = false;
                litTerminalSelected.Visible = false;
            }

        }

        #endregion

        #region IPaging Members

        /// <summary>
        /// Pager callback: the paging argument is not used; the current page number comes from the
        /// pager control itself.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Populate_grdLine(Wuc_Paginacao1.atualpage);
        }

        #endregion

        /// <summary>
        /// Collects the terminal codes from the given table in row order.
        /// </summary>
        private ArrayList GetValuesFromTerminalTable(DataTable pTable)
        {
            ArrayList al = new ArrayList();
            foreach (DataRow row in pTable.Rows)
            {
                al.Add(row[TableDefinitions.PosDeviceTd._PD_CODE.Name]);
            }

            return al;
        }

        /// <summary>
        /// Emits a CheckAll(checktype, pSeleciona) script that sets each chkSelect on the current
        /// grid page by client id and assigns pSeleciona to lReceipt. Since it is rebuilt from
        /// grdLine.Rows, it covers only the rows now bound.
        /// </summary>
        private void FunctionsCheckAll()
        {

            string script = "<script language=javascript>function CheckAll(checktype, pSeleciona){";

            foreach (GridViewRow row in grdLine.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {

                    script = script + "document.getElementById('" + ((CheckBox)row.FindControl("chkSelect")).ClientID + "').checked = checktype;lReceipt=pSeleciona;";
                }

            }

            script += "}</script>";

            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAll", script);
        }

        /// <summary>
        /// Writes the ViewState terminal table back into Session["_TerminalValue"] as "code:desc"
        /// pairs joined by '|', cutting off the trailing separator.
        /// </summary>
        private void UpdateSessionTerminal()
        {
            if (ViewState["_TERMINALS"] != null)
            {
                DataTable table = (DataTable)ViewState["_TERMINALS"];

                string value = string.Empty;

                foreach (DataRow dr in table.Rows)
                {
                    value = value + dr[TableDefinitions.PosDeviceTd._PD_CODE.Name].ToString() + ":" + dr[TableDefinitions.PosDeviceTd._PD_DESC.Name].ToString() + "|";
                }

                Session["_TerminalValue"] = value.Substring(0, value.Length - 1);
            }
        }


        /// <summary>
        /// Saves the links for every terminal in ViewState inside one transaction. Any failure in a
        /// delete or insert throws to the catch, which rolls back if a delete already succeeded.
        /// </summary>
        private void Interface_SaveTerminalLine()
        {
            DataTable dt = (DataTable)ViewState["_TERMINALS"];
            decimal pPD_CODE = 0;
            decimal pLD_ID = 0;
            decimal pPDLD_ID = 0;

            DataFieldCollection fields;

            // The transaction is created before the try, so the delete and insert helpers all
            // share it.
            Transaction t = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
            bool transactionOK = false;



            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        pPD_CODE = Convert.ToDecimal(dr[TableDefinitions.PosDeviceTd._PD_CODE.Name]);

                        fields = new DataFieldCollection();
                        fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, pPD_CODE);

                        OperationResult opRes = PosDevicexLineDetails.Delete(t, LocalInstance.ConnectionInfo, fields);
                        if (!opRes.IsValid)
                            throw new Exception(opRes.OperationException.Message);

                        // Marks that work has started; commit and rollback both depend on this
                        // flag, so an empty terminal table only yields the "no line selected"
                        // alert.
                        transactionOK = true;

                        if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null)
                        {
                            // Strips the outer separators before splitting: ";5;7;" becomes "5;7",
                            // then the ids 5 and 7.
                            string valor1 = Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Substring(1, Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Length - 2);

                            string[] valor = valor1.Split(';');

                            foreach (string v in valor)
                            {
                                pLD_ID = Convert.ToDecimal(v);

                                // A link id of zero or less skips the section inserts for that
                                // line.
                                pPDLD_ID = InterfaceInclude_PosDevicexLineDetails(t, pPD_CODE, pLD_ID);

                                if (pPDLD_ID > 0)
                                {
                                    InterfaceInclude_PosDevicexLineDetailsSections(t, pPDLD_ID, pLD_ID);
                                }
                            }
                        }
                        else
                        {
                            // A terminal with no checked lines aborts the whole save, so the
                            // deletes made so far are rolled back.
                            Exception ex = new Exception(GetLocalResourceObject("MessageNoLineSelected").ToString());
                            throw ex;
                        }
                    }
                }

                if (transactionOK)
                {
                    t.Commit();
                    // Clearing after commit drops the session selections, so a second save cannot
                    // reuse them.
                    clear();
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("MessageSaveSucessfully").ToString(), BaseMaster.Type.Sucess);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("MessageNoLineSelected").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                if (transactionOK)
                    t.Rollback();

                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Inserts one active link between a terminal and a line, stamped with the current time and
        /// user, and returns the value in ReturnObject as the new link id. A failed insert throws,
        /// using the operation's message or a localized fallback.
        /// </summary>
        private decimal InterfaceInclude_PosDevicexLineDetails(Transaction pTransaction, decimal pPD_CODE, decimal pLD_ID)
        {
            decimal result = 0;
            DataFieldCollection fields = new DataFieldCollection();

            fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, pLD_ID);
            fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, pPD_CODE);
            fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
            fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, SessionUser.TruncName);
            fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");

            OperationResult opRes = PosDevicexLineDetails.Insert(LocalInstance.ConnectionInfo, pTransaction, fields);

            if (!opRes.IsValid)
                throw new Exception(opRes.OperationException != null ? opRes.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());

            result = Convert.ToDecimal(opRes.ReturnObject);

            return result;
        }

        /// <summary>
        /// Inserts the section rows for one saved link. It uses the session section table when that
        /// table has rows for this line; otherwise it builds the sections from the line's zone
        /// price row and throws when that gives none.
        /// </summary>
        private void InterfaceInclude_PosDevicexLineDetailsSections(Transaction pTransaction, decimal pPDLD_ID, decimal pLD_ID)
        {
            DataFieldCollection fields = new DataFieldCollection();
            OperationResult opRes = null;

            DataTable table = (DataTable)Session["_TABLESECTION"];

            // ContainsTableSession checks for a row with this line id, so a section table that
            // holds only other lines still falls to the generated branch.
            if (table != null && table.Rows.Count > 0 && ContainsTableSession(pLD_ID))
            {
                foreach (DataRow row in table.Rows)
                {
                    decimal LD_ID = row[TableDefinitions.LineDetailsTd._LD_ID.Name].DBToDecimal();

                    // Rows for other lines are skipped; the field collection is cleared after
                    // every row so each insert gets just its own six fields.
                    if (LD_ID == pLD_ID)
                    {
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, pPDLD_ID);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, SessionUser.TruncName);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                        opRes = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, pTransaction, fields);
                        if (!opRes.IsValid)
                            throw new Exception(opRes.OperationException != null ? opRes.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());
                    }

                    fields.Clear();

                }
            }
            else
            {
                fields.Clear();
                fields.Add(TableDefinitions.LineZonePricesTd._LD_ID, pLD_ID);
                // Loads the zone price rows for this line; GenerateSection reads only the first
                // one.
                opRes = LineZonePrices.List(LocalInstance.ConnectionInfo, fields);

                table = GenerateSection((DataTable)opRes.ReturnObject);

                fields.Clear();

                if (table.Rows.Count == 0)
                {
                    // The message is formatted with the line id, so the user sees which line lacks
                    // sections.
                    throw new Exception(string.Format(GetLocalResourceObject("MessageNoSectionSelected").ToString(), pLD_ID));
                }


                foreach (DataRow row in table.Rows)
                {
                    decimal LD_ID = row[TableDefinitions.LineDetailsTd._LD_ID.Name].DBToDecimal();

                    if (LD_ID == pLD_ID)
                    {
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, pPDLD_ID);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, SessionUser.TruncName);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                        opRes = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, pTransaction, fields);
                        if (!opRes.IsValid)
                            throw new Exception(opRes.OperationException != null ? opRes.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());
                    }

                    fields.Clear();
                }


            }
        }

        /// <summary>
        /// Shows the line caption, pager and insert button only when the line grid has rows, and
        /// then also rebuilds the CheckAll script and syncs the checked-line list with the grid.
        /// </summary>
        private void ViewGridLine()
        {
            if (grdLine.Rows.Count > 0)
            {
                litLine.Visible = true;
                Wuc_Paginacao1.Visible = true;
                btnInsert.Visible = true;
                FunctionsCheckAll();
                GetItemGridPrevious();
            }
            else
            {
                litLine.Visible = false;
                Wuc_Paginacao1.Visible = false;
                btnInsert.Visible = false;
            }
        }

        /// <summary>
        /// Returns true as soon as any terminal in ViewState pairs with any line on the current
        /// grid page in an existing active configuration. It makes one ExistConfiguration call per
        /// pair and returns false for no terminals or no rows.
        /// </summary>
        private bool VerifyConfiguration()
        {
            DataTable dt = (DataTable)ViewState["_TERMINALS"];

            DataFieldCollection fields = new DataFieldCollection();
            decimal pPD_CODE = 0;
            decimal pLD_ID = 0;
            bool bResult = false;

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    pPD_CODE = Convert.ToDecimal(dr[TableDefinitions.PosDeviceTd._PD_CODE.Name]);

                    foreach (GridViewRow row in grdLine.Rows)
                    {
                        // Cell 1 of the line grid holds the line id; the same cell feeds the popup
                        // and the checked-line list.
                        pLD_ID = Convert.ToDecimal(row.Cells[1].Text);

                        fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, pPD_CODE);
                        fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, pLD_ID);
                        fields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
                        fields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                        bResult = PosDevicexLineDetailsSections.ExistConfiguration(LocalInstance.ConnectionInfo, fields);

                        if (bResult == true)
                            return true;

                        fields.Clear();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds section rows from the first zone price row: for each of the 30 columns
        /// LZP_SCT1_IDA to LZP_SCT30_IDA that is not empty, it adds two rows with LDR_ID 0 and 1.
        /// If only column 3 is filled, the result is (0, 3, LD_ID) and (1, 3, LD_ID).
        /// </summary>
        private DataTable GenerateSection(DataTable pTable)
        {
            DataTable table = new DataTable();
            table.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name, typeof(decimal));
            table.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name, typeof(decimal));
            table.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));

            DataColumn[] keys = new DataColumn[table.Columns.Count];
            table.Columns.CopyTo(keys, 0);
            // All three columns form the primary key, so a duplicate (LDR_ID, section, line) row
            // would be rejected on Add.
            table.PrimaryKey = keys;

            // With no zone price rows the empty table is returned, which makes the caller throw
            // its "no section selected" error.
            if (pTable.Rows.Count > 0)
            {
                for (int i = 1; i <= 30; i++)
                {
                    string strSection = pTable.Rows[0]["LZP_SCT" + i.ToString() + "_IDA"].ToString();

                    if (!string.IsNullOrEmpty(strSection))
                    {

                        DataRow row1 = table.NewRow();
                        row1[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = 0;
                        row1[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = i;
                        row1[TableDefinitions.LineZonePricesTd._LD_ID.Name] = pTable.Rows[0][TableDefinitions.LineZonePricesTd._LD_ID.Name].DBToDecimal();
                        table.Rows.Add(row1);

                        DataRow row2 = table.NewRow();
                        row2[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = 1;
                        row2[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = i;
                        row2[TableDefinitions.LineZonePricesTd._LD_ID.Name] = pTable.Rows[0][TableDefinitions.LineZonePricesTd._LD_ID.Name].DBToDecimal();
                        table.Rows.Add(row2);
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Reports whether the session section table has any row for the given line id; false when
        /// the table is absent.
        /// </summary>
        private bool ContainsTableSession(decimal pLD_ID)
        {
            if (Session["_TABLESECTION"] != null)
            {
                DataTable table = (DataTable)Session["_TABLESECTION"];

                foreach (DataRow row in table.Rows)
                {
                    if (row[TableDefinitions.LineDetailsTd._LD_ID.Name].DBToDecimal() == pLD_ID)
                        return true;
                }

                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Syncs the ";id;id;" session list with the check boxes on the current grid page, so
        /// checks made on other pages are kept across paging.
        /// </summary>
        private void GetItemGridPrevious()
        {
            CheckBox check;
            foreach (GridViewRow row in grdLine.Rows)
            {
                check = (CheckBox)row.FindControl("chkSelect");
                if (check.Checked == true)
                {
                    if (Session["_TABLEITEMCHECKEDPREVIOUS"] == null)
                    {
                        // The key is null here, so concatenation yields ";id;", which opens the
                        // list with a leading separator.
                        Session["_TABLEITEMCHECKEDPREVIOUS"] = Session["_TABLEITEMCHECKEDPREVIOUS"] + ";" + row.Cells[1].Text + ";";
                    }
                    else
                    {
                        // Ids are matched with their surrounding separators so that id 5 does not
                        // match inside ";15;".
                        if (!Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Contains(";" + row.Cells[1].Text + ";"))
                            Session["_TABLEITEMCHECKEDPREVIOUS"] = Session["_TABLEITEMCHECKEDPREVIOUS"] + row.Cells[1].Text + ";";
                    }
                }
                else
                {
                    if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null)
                    {
                        string strTmp = ";" + row.Cells[1].Text + ";";
                        if (Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Contains(strTmp))
                        {
                            // Removes ";id" but keeps the following ';' so the neighbours stay
                            // delimited: removing 5 from ";5;7;" leaves ";7;".
                            Session["_TABLEITEMCHECKEDPREVIOUS"] = Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Remove(Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().IndexOf(strTmp), Convert.ToInt16(strTmp.Length) - 1);
                            check.Checked = true;
                        }
                    }
                }
            }

            // When the last id is removed only ";" remains; the key is then set to null so the
            // save shows "no line selected" instead of parsing an empty list.
            if (Session["_TABLEITEMCHECKEDPREVIOUS"] != null)
            {
                if (Session["_TABLEITEMCHECKEDPREVIOUS"].ToString().Equals(";"))
                    Session["_TABLEITEMCHECKEDPREVIOUS"] = null;
            }
        }

    }
}
