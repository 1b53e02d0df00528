/*
 * Lets a user mark sections of one line detail as "gone" and/or "back" in a paged grid with two
 * checkbox columns, then save those marks for a device. Value1, Value2 and Value3 from the query
 * string fill the hidden LD_ID, PDLD_ID and PD_CODE fields on every request. PopulateGrid fetches
 * grouped LineZonePrices rows, and GenerateSection turns them into one grid row per filled
 * section. Pending marks live in the session table "_TABLESECTION", whose rows are (direction 0/1,
 * section number, LD_ID) and may span several line details; Update_grdSectionSearch re-checks
 * boxes from it after each bind. On btnSelect, CreateTable_PosDevicexLineDetailsSections copies
 * the checkboxes into that table, then InterfaceInclude_PosDevicexLineDetailsSections replaces the
 * device's saved sections and drops the session table.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_SectionSearch_popup : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Runs on both the first request and postbacks; all setup is in Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Wires the header's select-all checkboxes to the CheckAllGone/CheckAllBack client
        /// functions that FunctionsCheckAll registers, passing auxBooth as their second argument.
        /// </summary>
        protected void grdSectionSearch_DataBound(object sender, GridViewRowEventArgs e)
        {
            String auxBooth = string.Empty;

            // Only the header row holds the select-all checkboxes; data rows are left untouched.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((CheckBox)e.Row.FindControl("chkSelectAllGone")).Attributes.Add("onclick", "javascript:CheckAllGone(this.checked,'" + auxBooth + "');");
                ((CheckBox)e.Row.FindControl("chkSelectAllBack")).Attributes.Add("onclick", "javascript:CheckAllBack(this.checked,'" + auxBooth + "');");
            }
        }

        /// <summary>
        /// Saving is two steps, because InterfaceInclude reads only from the session table, never
        /// from the grid.
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Must run first so the session table reflects the boxes checked on the current
                // page.
                CreateTable_PosDevicexLineDetailsSections();
                // With no PDLD_ID there is no device row to write under, so the marks stay in the
                // session and the popup closes itself with script.
                if (!String.IsNullOrEmpty(hidPDLD_ID.Value))
                {
                    InterfaceInclude_PosDevicexLineDetailsSections();
                }
                else
                {
                    Response.Write("<script type='text/javascript' language='javascript'>" +
                        "close();" +
                        "</script>");
                }

            }
            catch (Exception Ex)
            {
                // Exceptions thrown by InterfaceInclude after a failed delete or insert surface
                // here as a browser alert with their message.
                base.MasterPage.JavaScriptAlert(Ex.Message);
            }
        }

        #region Private Method

        /// <summary>
        /// Loads page settings, copies the query string into hidden fields and, on the first
        /// request only, binds the grid and restores earlier marks.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.HasMasterPageHidden = true;
                base.HasGrid = true;
                base.LoadHeader();

                // On a postback the grid rows come back from view state before Load, so the
                // select-all script can be rebuilt with their client IDs; on the first request the
                // grid is still empty and PopulateGrid registers it instead.
                if (grdSectionSearch.Rows.Count > 0)
                    FunctionsCheckAll();

                // Overwritten on every request, postbacks included, so the query string stays the
                // source of these IDs.
                hidLD_ID.Value = Request.QueryString["Value1"];
                hidPDLD_ID.Value = Request.QueryString["Value2"];
                hidPD_CODE.Value = Request.QueryString["Value3"];

                if (!Page.IsPostBack)
                {
                    // The PageSize app setting must parse as an integer; a missing key throws here
                    // and ends up in the alert below.
                    grdSectionSearch.PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString());
                    PopulateGrid(1);
                    // Saved sections are read from the database only when a device is identified
                    // and the session has no rows yet for this LD_ID, so unsaved marks already in
                    // the session win over the database. Because of short-circuiting, hidLD_ID is
                    // parsed only when PDLD_ID or PD_CODE is present.
                    if ((!String.IsNullOrEmpty(hidPDLD_ID.Value) || !String.IsNullOrEmpty(hidPD_CODE.Value)) && !ContainsTableSession(decimal.Parse(hidLD_ID.Value)))
                        GetSelectedSections();

                    // Runs after GetSelectedSections so boxes reflect both earlier session rows
                    // and rows just loaded from the database.
                    Update_grdSectionSearch();
                }
            }
            catch (Exception Ex)
            {
                base.MasterPage.JavaScriptAlert(Ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the current line detail's part of the session table from the checkboxes of the
        /// rows now shown in the grid.
        /// </summary>
        private void CreateTable_PosDevicexLineDetailsSections()
        {
            CheckBox BoxGone = null, BoxBack = null;
            DataTable TablePosDevicexLineDetailsSections = new DataTable();            

            if (Session["_TABLESECTION"] == null)
            {
                // The schema here matches the one in GetSelectedSections, so tables from either
                // source can be merged and compared.
                TablePosDevicexLineDetailsSections.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name, typeof(decimal));
                TablePosDevicexLineDetailsSections.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name, typeof(decimal));
                TablePosDevicexLineDetailsSections.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));

                // The key spans all three columns, so one section of one LD_ID can be stored once
                // as gone and once as back.
                DataColumn[] Key = new DataColumn[TablePosDevicexLineDetailsSections.Columns.Count];
                TablePosDevicexLineDetailsSections.Columns.CopyTo(Key, 0);

                TablePosDevicexLineDetailsSections.PrimaryKey = Key;
            }
            else
            {
                // Removes this LD_ID's rows first, so unchecking a box drops an earlier mark; rows
                // of other line details are kept. Only rows visible in the grid are added back
                // below.
                Clear_grdSectionSearch();
                TablePosDevicexLineDetailsSections = (DataTable)Session["_TABLESECTION"];
            }

            try
            {
                foreach (GridViewRow row in grdSectionSearch.Rows)
                {
                    BoxGone = (CheckBox)row.FindControl("chkSelectGone");
                    BoxBack = (CheckBox)row.FindControl("chkSelectBack");
                    // The grid's data keys must carry ROWID (the section number) and LD_ID, as
                    // produced by GenerateSection.
                    DataKey dk = grdSectionSearch.DataKeys[row.RowIndex];

                    if (BoxGone.Checked)
                    {
                        DataRow RowPosDevicexLineDetailsSections = TablePosDevicexLineDetailsSections.NewRow();

                        // Direction 0 means gone; Update_grdSectionSearch treats "0" as gone and
                        // anything else as back.
                        RowPosDevicexLineDetailsSections[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = 0;
                        // Example: ticking Gone on section 7 of LD_ID 15 adds the row (0, 7, 15).
                        RowPosDevicexLineDetailsSections[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = dk["ROWID"].DBToDecimal();
                        RowPosDevicexLineDetailsSections[TableDefinitions.LineZonePricesTd._LD_ID.Name] = dk[TableDefinitions.LineZonePricesTd._LD_ID.Name].DBToDecimal();

                        // Rows.Contains checks the composite key, avoiding the ConstraintException
                        // a duplicate add would raise.
                        if (!TablePosDevicexLineDetailsSections.Rows.Contains(RowPosDevicexLineDetailsSections.ItemArray))
                            TablePosDevicexLineDetailsSections.Rows.Add(RowPosDevicexLineDetailsSections);
                    }

                    if (BoxBack.Checked)
                    {
                        DataRow RowPosDevicexLineDetailsSections = TablePosDevicexLineDetailsSections.NewRow();

                        // Direction 1 means back; ticking both boxes on a row adds two rows
                        // differing only here.
                        RowPosDevicexLineDetailsSections[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = 1;
                        RowPosDevicexLineDetailsSections[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = dk["ROWID"].DBToDecimal();
                        RowPosDevicexLineDetailsSections[TableDefinitions.LineZonePricesTd._LD_ID.Name] = dk[TableDefinitions.LineZonePricesTd._LD_ID.Name].DBToDecimal();
                        
                        if (!TablePosDevicexLineDetailsSections.Rows.Contains(RowPosDevicexLineDetailsSections.ItemArray))
                            TablePosDevicexLineDetailsSections.Rows.Add(RowPosDevicexLineDetailsSections);
                    }
                }

                // Stored even when no box is checked, so the session holds a table after this
                // call; InterfaceInclude then finds no rows and alerts.
                Session["_TABLESECTION"] = TablePosDevicexLineDetailsSections;

            }
            catch (Exception Ex)
            {
                // Errors are only alerted here, so btnSelect_Click still goes on to save whatever
                // the session holds.
                base.MasterPage.JavaScriptAlert(Ex.Message);
            }

        }

        /// <summary>
        /// Replaces every saved section of the device given by hidPDLD_ID with the session rows for
        /// the current LD_ID.
        /// </summary>
        private void InterfaceInclude_PosDevicexLineDetailsSections()
        {
            DataFieldCollection Dictionary = new DataFieldCollection();
            OperationResult opResult = null;
            DataTable TablePosDevicexLineDetailsSections = (DataTable)Session["_TABLESECTION"];

            if (TablePosDevicexLineDetailsSections != null && TablePosDevicexLineDetailsSections.Rows.Count > 0)
            {
                //Apaga todos os registros desse Device da tabela POSDEVICEXLINEDETAILS_SECTIONS
                Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, decimal.Parse(hidPDLD_ID.Value));
                // Deletes all existing rows of this PDLD_ID first, so the inserts below become the
                // device's full set.
                opResult = PosDevicexLineDetailsSections.Delete(LocalInstance.ConnectionInfo, Dictionary);

                if (!opResult.IsValid)
                {
                    //Caso aconteça erro ao apagar os registros, a session é removida e lançada uma mensagem de erro.
                    Session.Remove("_TABLESECTION");
                    // A missing OperationException falls back to a fixed message so the alert is
                    // never blank.
                    Exception Ex = new Exception(opResult.OperationException != null ? opResult.OperationException.Message : "Erro nao identificado");
                    throw Ex;
                }
                else
                {
                    // One field collection is reused for every call, so it must be emptied before
                    // each insert is built.
                    Dictionary.Clear();

                    //Insere todos os registros do grid de secoes que estao marcados como TO GONE ou TO BACK
                    foreach (DataRow Dr in TablePosDevicexLineDetailsSections.Rows)
                    {
                        // Only session rows for the current line detail are inserted under this
                        // device's PDLD_ID.
                        decimal LD_ID = Dr[TableDefinitions.LineDetailsTd._LD_ID.Name].DBToDecimal();
                        // Session rows of other line details are skipped rather than stored under
                        // this PDLD_ID.
                        if (LD_ID != decimal.Parse(hidLD_ID.Value))
                            continue;

                        Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, decimal.Parse(hidPDLD_ID.Value));
                        Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, Dr[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                        Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, Dr[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                        // Each inserted row records the current user's TruncName, the server time
                        // and status "A".
                        Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, base.SessionUser.TruncName);
                        Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                        Dictionary.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                        opResult = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, Dictionary);

                        if (!opResult.IsValid)
                        {
                            // A failed insert throws midway through the loop; unlike a failed
                            // delete, this path does not remove the session table.
                            Exception Ex = new Exception(opResult.OperationException != null ? opResult.OperationException.Message : "Erro nao identificado");
                            throw Ex;
                        }
                        else
                        {
                            Dictionary.Clear();
                        }
                    }

                    //Session é removida e lança uma mensagem de sucesso.
                    Session.Remove("_TABLESECTION");
                    // The removal just before this also discards session rows of other line
                    // details that were skipped above.
                    base.MasterPage.JavaScriptAlert(GetLocalResourceObject("SaveSuccessfully").ToString(), MensagemIconeTipo.Confirmacao);
                }
            }
            else
            {
                base.MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSectionSelected").ToString());
            }
        }

        /// <summary>
        /// Funcao para selecionar ou nao todos os registros no grid dependendo se o Checkbox de SelectAll (Header) esta Checked ou nao.
        /// </summary>
        private void FunctionsCheckAll()
        {
            // Each function gets one assignment per data row, targeting the checkbox by client ID;
            // with three rows, CheckAllGone sets three boxes.
            String strScriptA = "<script language=javascript>function CheckAllGone(checktype, pSeleciona){";
            String strScriptB = "<script language=javascript>function CheckAllBack(checktype, pSeleciona){";
            foreach (GridViewRow row in grdSectionSearch.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    strScriptA = strScriptA + "document.getElementById('" + ((CheckBox)row.FindControl("chkSelectGone")).ClientID + "').checked = checktype;lReceipt=pSeleciona;";
                    strScriptB = strScriptB + "document.getElementById('" + ((CheckBox)row.FindControl("chkSelectBack")).ClientID + "').checked = checktype;lReceipt=pSeleciona;";
                }
            }

            strScriptA += "}</script>";
            strScriptB += "}</script>";

            // Blocks are keyed by type and name, so within one request only the first registration
            // under each key is used and later calls are ignored.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAllGone", strScriptA);
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAllBack", strScriptB);

        }

        /// <summary>
        /// Funcao para preencher o grid das secoes com todos os registros correspondentes ao linedetails
        /// selecionado
        /// </summary>
        /// <param name="pPage">index da pagina do paginador</param>
        private void PopulateGrid(int pPage)
        {
            // Reads Value1 straight from the query string rather than from hidLD_ID; without it
            // the list is filtered by status "A" alone.
            DataFieldCollection Dictionary = new DataFieldCollection();
            string LD_ID = Request.QueryString["Value1"];

            if (!string.IsNullOrEmpty(LD_ID))
                Dictionary.Add(TableDefinitions.LineZonePricesTd._LD_ID, decimal.Parse(LD_ID));

            Dictionary.Add(TableDefinitions.LineZonePricesTd._LZP_STATUS, "A");



            // Asks the data layer for one page of grouped rows, using the same PageSize setting as
            // the grid.
            OperationResult opResult = LineZonePrices.GroupedList(LocalInstance.ConnectionInfo,
                                                                  Dictionary,
                                                                  pPage,
                                                                  int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));


            // ReturnObject must be a Data holding both the rows and the paging info used below.
            DataTable Table = ((Data)opResult.ReturnObject).dataTable;

            // The grid is bound to derived section rows, not to the LineZonePrices rows
            // themselves.
            grdSectionSearch.DataSource = GenerateSection(Table);
            grdSectionSearch.DataBind();
            Wuc_Paginacao1.Paging(((Data)opResult.ReturnObject).paging);


            // The select button appears only when at least one section exists to choose from.
            if (grdSectionSearch.Rows.Count > 0)
            {
                btnSelect.Visible = true;
                FunctionsCheckAll();
            }
            else
            {
                btnSelect.Visible = false;
            }
        }

        /// <summary>
        /// Popula o gridview de acordo com o index do componente paginacao
        /// </summary>
        /// <param name="paging">dados do paginador</param>
        public void PopulateSource(Data.Paging paging)
        {
            // Rebinding to another page resets the checkboxes, and marks on the page being left
            // are not copied into the session first; Update_grdSectionSearch then re-checks boxes
            // from the session.
            PopulateGrid(Wuc_Paginacao1.atualpage);
            Update_grdSectionSearch();
        }

        /// <summary>
        /// Reads only the first row of pTable and checks the columns LZP_SCT1_IDA through
        /// LZP_SCT30_IDA; each non-empty one becomes a grid row whose ROWID is its number. Example:
        /// if only SCT2 and SCT5 hold values, rows with ROWID 2 and 5 are produced.
        /// </summary>
        private DataTable GenerateSection(DataTable pTable)
        {
            DataTable Table = new DataTable();

            Table.Columns.Add("Section", typeof(string));
            Table.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));
            Table.Columns.Add("ROWID", typeof(int));

            // An empty input yields a table with columns but no rows, which hides btnSelect in
            // PopulateGrid.
            if (pTable.Rows.Count > 0)
            {
                for (int i = 1; i <= 30; i++)
                {
                    String AUX_SECTION = pTable.Rows[0]["LZP_SCT" + i.ToString() + "_IDA"].ToString();
                    if (!String.IsNullOrEmpty(AUX_SECTION))
                    {
                        DataRow Row = Table.NewRow();
                        Row["Section"] = this.GetLocalResourceObject("ColumnHeaderSection.HeaderText").ToString() + " " + i.ToString();
                        Row[TableDefinitions.LineZonePricesTd._LD_ID.Name] = pTable.Rows[0][TableDefinitions.LineZonePricesTd._LD_ID.Name].DBToDecimal();
                        Row["ROWID"] = i;
                        Table.Rows.Add(Row);
                    }
                }
            }
            // The LD_ID column is copied from the source so
            // CreateTable_PosDevicexLineDetailsSections can read it back from the data keys.
            return Table;
        }

        //Compara os códigos das Sections que foram previamente selecionadas com os códigos da lista que está em tela, e marca como To Gone ou To Back se forem iguais
        private void Update_grdSectionSearch()
        {
            // Re-applies session marks to the visible checkboxes; boxes are only ever set, never
            // cleared here.
            DataTable TablePosDevicexLineDetailsSections = (DataTable)Session["_TABLESECTION"];

            if (Session["_TABLESECTION"] != null && TablePosDevicexLineDetailsSections.Rows.Count > 0 && grdSectionSearch.Rows.Count > 0)
            {
                CheckBox BoxGone, BoxBack;

                foreach (GridViewRow Gr in grdSectionSearch.Rows)
                {
                    BoxGone = (CheckBox)Gr.FindControl("chkSelectGone");
                    BoxBack = (CheckBox)Gr.FindControl("chkSelectBack");
                    DataKey dk = grdSectionSearch.DataKeys[Gr.RowIndex];

                    foreach (DataRow Dr in TablePosDevicexLineDetailsSections.Rows)
                    {
                        // IDs are compared as text, so the query-string value must match the
                        // decimal's string form exactly.
                        if (hidLD_ID.Value.Equals(Dr[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString()))
                        {
                            // ROWID and the stored section number are also compared as text, e.g.
                            // "7" against "7".
                            if (dk["ROWID"].ToString().Equals(Dr[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name].ToString()))
                            {
                                // Any direction other than "0" checks the Back box.
                                if (Dr[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name].ToString().Equals("0"))
                                    BoxGone.Checked = true;
                                else
                                    BoxBack.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        //Remove da session os registros da LineDetails corrente.
        private void Clear_grdSectionSearch()
        {
            // Removes the current LD_ID's rows from the session table while keeping those of other
            // line details.
            DataTable TablePosDevicexLineDetailsSections = (DataTable)Session["_TABLESECTION"];
            DataTable NewTable = null;

            if (Session["_TABLESECTION"] != null && TablePosDevicexLineDetailsSections.Rows.Count > 0)
            {
                // Clone copies the schema and primary key without rows, so the filtered table
                // keeps the same constraints.
                NewTable = TablePosDevicexLineDetailsSections.Clone();

                foreach (DataRow Dr in TablePosDevicexLineDetailsSections.Rows)
                {
                    //Se a Session possuir registros de uma outra LineDetails esses registros são incluídos em uma Datatable, para que os registros da LineDetails que esta
                    //sendo consultada não venha duplicada na Session.
                    if (!Dr[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString().Equals(hidLD_ID.Value))
                        NewTable.ImportRow(Dr);
                }

                // An empty session table is left as it is, because this assignment is skipped.
                Session["_TABLESECTION"] = NewTable;
            }
        }

        /// <summary>
        /// Loads a device's saved sections into the session table, looked up by LD_ID and PD_CODE
        /// when there is no PDLD_ID, otherwise by PDLD_ID.
        /// </summary>
        private void GetSelectedSections()
        {
            OperationResult opResult;
            DataFieldCollection DicoPosDeviceXLineDetails = new DataFieldCollection();

            if (String.IsNullOrEmpty(hidPDLD_ID.Value))
            {
                DicoPosDeviceXLineDetails.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, decimal.Parse(hidLD_ID.Value));
                DicoPosDeviceXLineDetails.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, decimal.Parse(hidPD_CODE.Value));
            }
            else
                DicoPosDeviceXLineDetails.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, decimal.Parse(hidPDLD_ID.Value));

            // If the lookup fails (IsValid false), nothing is stored and no message is shown.
            opResult = PosDevicexLineDetailsSections.ListSelectedSections(LocalInstance.ConnectionInfo, DicoPosDeviceXLineDetails);

            if (opResult.IsValid)
            {
                // The local name Data hides the Data type within this block.
                DataTable Data = (DataTable)opResult.ReturnObject;

                //Caso existam registros na tabela POSDEVICEXLINEDETAILS_SECTIONS, o ID dos registros de LineZonePrices e o campo SECTIONNUMBER sao resgatados na DATATABLE e armazenados na SESSION
                //para serem marcados no grid de LineZonePrices posteriormente.
                if (Data.Rows.Count > 0)
                {
                    DataTable TablePosDevicexLineDetailsSections = new DataTable();
                    TablePosDevicexLineDetailsSections.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name, typeof(decimal));
                    TablePosDevicexLineDetailsSections.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name, typeof(decimal));
                    TablePosDevicexLineDetailsSections.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));

                    DataColumn[] Key = new DataColumn[TablePosDevicexLineDetailsSections.Columns.Count];
                    TablePosDevicexLineDetailsSections.Columns.CopyTo(Key, 0);
                    TablePosDevicexLineDetailsSections.PrimaryKey = Key;

                    foreach (DataRow Dr in Data.Rows)
                    {
                        DataRow Row = TablePosDevicexLineDetailsSections.NewRow();
                        // Values are stored as strings and converted by the DataTable into the
                        // decimal columns.
                        Row[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = Dr[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name].ToString();
                        Row[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = Dr[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name].ToString();
                        // LD_ID comes from the hidden field, not from the result, tying every
                        // loaded row to the current line detail.
                        Row[TableDefinitions.LineZonePricesTd._LD_ID.Name] = hidLD_ID.Value;

                        // A duplicate (direction, section) pair in the result would throw a
                        // ConstraintException here.
                        TablePosDevicexLineDetailsSections.Rows.Add(Row);
                    }

                    //caso haja na SESSION registro de outro linedetails.

                    if (Session["_TABLESECTION"] != null)
                    {
                        // With matching primary keys, Merge updates equal rows instead of
                        // duplicating them, so rows of other line details join the new table.
                        TablePosDevicexLineDetailsSections.Merge((DataTable)Session["_TABLESECTION"]);
                        Session["_TABLESECTION"] = TablePosDevicexLineDetailsSections;
                    }
                    else
                        Session["_TABLESECTION"] = TablePosDevicexLineDetailsSections;
                }
            }
        }

        /// <summary>
        /// Reports whether the session table already holds any row for the given LD_ID; with no
        /// table it returns false.
        /// </summary>
        private bool ContainsTableSession(decimal pLD_ID)
        {
            if (Session["_TABLESECTION"] != null)
            {
                //pega os registros da SESSION e guarda na tabela TablePosDevicexLineDetailsSections
                DataTable TablePosDevicexLineDetailsSections = (DataTable)Session["_TABLESECTION"];

                foreach (DataRow Dr in TablePosDevicexLineDetailsSections.Rows)
                {
                    //verifica se há algum registro da SESSION no LineDetails corrente, da entrada para CREATE de novo registros de PosXLineDetailsXSections 
                    //pois a SESSION jah esta preenchida com registros já selecionados para este LineDetails mas nao presentes na tabela de 
                    //POSXLINEDETAILSXSECTIONS

                    if (Dr[TableDefinitions.LineDetailsTd._LD_ID.Name].DBToDecimal() == pLD_ID)
                        return true;
                }

                // Reached only when no session row carries the requested LD_ID.
                return false;
            }
            else
                return false;
        }

        #endregion
    }
}
