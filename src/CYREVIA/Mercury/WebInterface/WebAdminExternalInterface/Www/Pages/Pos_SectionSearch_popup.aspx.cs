/*
 * Shows the numbered sections of one line detail in a popup grid, each with a "Gone" and a "Back"
 * checkbox, and saves the chosen sections as PosDevicexLineDetailsSections records. Selections are
 * kept in a DataTable stored in Session["_TABLESECTION"]. Its key is direction (LDR_ID 0 for Gone,
 * 1 for Back), section number and LD_ID, so choices for several line details can be held at once.
 * On the first request the page binds the grid, seeds the session table from stored sections if it
 * has no entry for the current LD_ID, and ticks the matching checkboxes; paging rebinds and ticks
 * them again. The select button rebuilds the current line's entries from the checkboxes. If a
 * PDLD_ID was passed, it replaces the stored rows for that PDLD_ID in the database; otherwise it
 * leaves the table in the session and closes the window.
 */
using System;
using System.Collections.Generic;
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
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_SectionSearch_popup : BaseSeltefenPage, IPaging
    {
        #region Global Variables

        /// <summary>
        /// Hides the inherited Profile member and reads the profile of the current HTTP context,
        /// cast to the default profile type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)HttpContext.Current.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return HttpContext.Current.ApplicationInstance; }
        }
        #endregion

        #region Page Events

        #region Page_Load
        /// <summary>
        /// Load event of the section search popup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion

        #region grdSectionSearch_DataBound

        /// <summary>
        /// Only the header row is handled. Its two select-all checkboxes call the CheckAllGone and
        /// CheckAllBack client functions that FunctionsCheckAll registers. Without that
        /// registration, clicking them would call an undefined script function.
        /// </summary>
        protected void grdSectionSearch_DataBound(object sender, GridViewRowEventArgs e)
        {
            string pNameClient = string.Empty;

            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((CheckBox)e.Row.FindControl("chkSelectAllGone")).Attributes.Add("onclick", "javascript:CheckAllGone(this.checked" + ",'" + pNameClient + "');");
                ((CheckBox)e.Row.FindControl("chkSelectAllBack")).Attributes.Add("onclick", "javascript:CheckAllBack(this.checked" + ",'" + pNameClient + "');");
            }
        }
        #endregion

        #region btnSelect_Click
        /// <summary>
        /// Postback handler of the select button. An exception from either step is caught here and
        /// shown as an alert rather than an error page.
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs first so the session table reflects the current checkboxes before anything
                // is written to the database.
                CreateTable_PosDevicexLineDetailsSections();

                if (!string.IsNullOrEmpty(hidPDLD_ID.Value))
                {
                    InterfaceInclude_PosDevicexLineDetailsSections();
                }
                else
                {
                    // With no PDLD_ID there is nothing to save, so the selections stay in the
                    // session table and the popup closes itself.
                    Response.Write("<script type='text/javascript' language='javascript'>" + "close();" + "</script>");
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #endregion

        #region Page Functions

        #region Interface_LoadPage

        /// <summary>
        /// Runs on every request. The query values are copied into the hidden fields before the
        /// first-request block, because that block and later handlers read them from there. A
        /// missing or non-numeric Value1 makes decimal.Parse throw, and the catch turns that into
        /// an alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasMasterPageHidden = true;
                this.HasGrid = true;
                this.LoadHeader();

                // On a postback the grid rows already exist before any rebinding, so the client
                // select-all script is registered here for those rows.
                if (grdSectionSearch.Rows.Count > 0)
                {
                    FunctionsCheckAll();
                }

                hidLD_ID.Value = Request.QueryString["Value1"];
                hidPDLD_ID.Value = Request.QueryString["Value2"];
                hidPD_CODE.Value = Request.QueryString["Value3"];

                if (!Page.IsPostBack)
                {
                    grdSectionSearch.PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString());

                    this.PopulateGrid(1);

                    // Stored sections are only looked up when the popup was opened for an existing
                    // PDLD_ID or a PD_CODE.
                    if (!string.IsNullOrEmpty(hidPDLD_ID.Value) || !string.IsNullOrEmpty(hidPD_CODE.Value))
                    {
                        // If the session already holds rows for this LD_ID, those unsaved choices
                        // win and the database is not read again.
                        if (!ContainsTableSession(decimal.Parse(hidLD_ID.Value)))
                        {
                            GetSelectedSections();
                        }
                    }

                    // Ticks the checkboxes from the session table after the grid has been bound,
                    // since binding recreates the rows unchecked.
                    this.Update_grdSectionSearch();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region CreateTable_PosDevicexLineDetailsSections

        private void CreateTable_PosDevicexLineDetailsSections()
        {
            CheckBox chkSelectGone = null;
            CheckBox chkSelectBack = null;
            DataTable LineZonesTable = new DataTable();

            // First use builds the schema with all three columns as a composite primary key, which
            // lets Rows.Contains take a whole ItemArray below.
            if (Session["_TABLESECTION"] == null)
            {
                LineZonesTable.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name, typeof(decimal));
                LineZonesTable.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name, typeof(decimal));
                LineZonesTable.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));

                DataColumn[] columns = new DataColumn[LineZonesTable.Columns.Count];
                LineZonesTable.Columns.CopyTo(columns, 0);

                LineZonesTable.PrimaryKey = columns;
            }
            else
            {
                // Before reuse, the existing table loses every row of the current LD_ID. This
                // means a box that was unticked drops out, while entries for other line details
                // are kept.
                Clear_grdSectionSearch();

                LineZonesTable = (DataTable)Session["_TABLESECTION"];
            }

            try
            {
                foreach (GridViewRow rowGrid in grdSectionSearch.Rows)
                {
                    chkSelectGone = ((CheckBox)rowGrid.FindControl("chkSelectGone"));
                    chkSelectBack = ((CheckBox)rowGrid.FindControl("chkSelectBack"));
                    DataKey dataKeyValue = (grdSectionSearch.DataKeys[rowGrid.RowIndex]);

                    if (chkSelectGone.Checked == true)
                    {
                        DataRow LineZonesRow = LineZonesTable.NewRow();
                        LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = 0;
                        LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = Extensions.DBToDecimal(dataKeyValue["ROWID"]);
                        LineZonesRow[TableDefinitions.LineZonePricesTd._LD_ID.Name] = Extensions.DBToDecimal(dataKeyValue[TableDefinitions.LineZonePricesTd._LD_ID.Name]);

                        // The composite key makes a repeated direction, section and line a no-op
                        // instead of a ConstraintException.
                        if (!LineZonesTable.Rows.Contains(LineZonesRow.ItemArray))
                        {
                            LineZonesTable.Rows.Add(LineZonesRow);
                        }
                    }
                    if (chkSelectBack.Checked == true)
                    {
                        DataRow LineZonesRow = LineZonesTable.NewRow();
                        LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = 1;
                        LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = Extensions.DBToDecimal(dataKeyValue["ROWID"]);
                        LineZonesRow[TableDefinitions.LineZonePricesTd._LD_ID.Name] = Extensions.DBToDecimal(dataKeyValue[TableDefinitions.LineZonePricesTd._LD_ID.Name]);
                        
                        if (!LineZonesTable.Rows.Contains(LineZonesRow.ItemArray))
                        {
                            LineZonesTable.Rows.Add(LineZonesRow);
                        }
                    }
                }

                // Only reached when the loop completes; if it throws, the alert is shown and the
                // session keeps its previous table.
                Session["_TABLESECTION"] = LineZonesTable;
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region InterfaceInclude_PosDevicexLineDetailsSections

        private void InterfaceInclude_PosDevicexLineDetailsSections()
        { 
            DataFieldCollection tDataFieldCollection = new DataFieldCollection();
            OperationResult tOperationResult = null;

            DataTable LineZonesTable = (DataTable)Session["_TABLESECTION"];

            if (LineZonesTable != null && LineZonesTable.Rows.Count > 0)
            {
                tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, decimal.Parse(hidPDLD_ID.Value));

                // All existing section rows for this PDLD_ID are deleted first, so the inserts
                // that follow replace the stored set rather than adding to it.
                tOperationResult = PosDevicexLineDetailsSections.Delete(LocalInstance.ConnectionInfo, tDataFieldCollection);

                // A failed delete drops the session table and throws, so the caller's catch shows
                // the error text and the user must select again.
                if (!tOperationResult.IsValid)
                {
                    Session.Remove("_TABLESECTION");
                    Exception tException = new Exception(tOperationResult.OperationException != null ? tOperationResult.OperationException.Message : "Erro nao identificado");
                    throw tException;
                }

                tDataFieldCollection.Clear();

                foreach (DataRow LineZonesRow in LineZonesTable.Rows)
                {
                    decimal LD_ID = Extensions.DBToDecimal(LineZonesRow[TableDefinitions.LineDetailsTd._LD_ID.Name]);

                    // Rows belonging to other line details are skipped by comparing the decimal's
                    // string form with the hidden field. For example, LD_ID 12 gives "12", which
                    // must match the query value exactly.
                    if (!LD_ID.ToString().Equals(hidLD_ID.Value))
                    {
                        continue;
                    }

                      tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, decimal.Parse(hidPDLD_ID.Value));
                      tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                      tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                      tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, SessionUser.TruncName);
                      tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                      tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                      tOperationResult = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, tDataFieldCollection);

                    // A failed insert throws before the session table is removed. Rows inserted
                    // earlier in this loop and the preceding delete are not undone here.
                    if (!tOperationResult.IsValid)
                    {
                        Exception tException = new Exception(tOperationResult.OperationException != null ? tOperationResult.OperationException.Message : "Erro nao identificado");
                        throw tException;
                    }

                    tDataFieldCollection.Clear();
                }

                // The session table is discarded only after every insert has succeeded, just
                // before the success alert.
                Session.Remove("_TABLESECTION");

                MasterPage.JavaScriptAlert(base.GetLocalResourceObject("SaveSuccessfully").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
            else
            {
                MasterPage.JavaScriptAlert(base.GetLocalResourceObject("NoSectionSelected").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region FunctionsCheckAll
        /// <summary>
        /// Builds two client functions as script text, CheckAllGone and CheckAllBack. Each contains
        /// one statement per data row that sets that row's checkbox, found by its ClientID, to the
        /// given state, and stores the second argument in lReceipt.
        /// </summary>
        private void FunctionsCheckAll()
        {
            String paramGone = "<script language=javascript>function CheckAllGone(checktype, pSeleciona){";
            String paramBack = "<script language=javascript>function CheckAllBack(checktype, pSeleciona){";

            //Look for all checkboxes on the GridView and check them all
            foreach (GridViewRow Grv in grdSectionSearch.Rows)
            {
                // Header and footer rows have no per-row checkboxes, so only data rows contribute
                // statements.
                if (Grv.RowType == DataControlRowType.DataRow)
                {
                    paramGone = paramGone + "document.getElementById('"
                    + ((CheckBox)Grv.FindControl("chkSelectGone")).ClientID
                    + "').checked = checktype;"
                    + "lReceipt=pSeleciona;";

                    paramBack = paramBack + "document.getElementById('"
                    + ((CheckBox)Grv.FindControl("chkSelectBack")).ClientID
                    + "').checked = checktype;"
                    + "lReceipt=pSeleciona;";
                }
            }
            paramGone = paramGone + "}</script>";
            paramBack = paramBack + "}</script>";

            // The keys are per page type, and ASP.NET ignores a later registration with the same
            // type and key within one request.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAllGone", paramGone);
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAllBack", paramBack);
        }
        #endregion
        
        #region LoadPage

        #region PopulateGrid
        /// <summary>
        /// Method that Populated the grid
        /// </summary>
        private void PopulateGrid(int pPage)
        {
            // Loads one page of active LineZonePrices rows for the LD_ID in Value1, expands them
            // into section rows, binds the grid and updates the paging control.
            DataFieldCollection tDataFieldCollection = new DataFieldCollection();

            string Value1 = Request.QueryString["Value1"];
            string Value2 = Request.QueryString["Value2"];

            // Without Value1 no LD_ID filter is added, and only the status filter applies.
            if (!string.IsNullOrEmpty(Value1))
            {
                tDataFieldCollection.Add(TableDefinitions.LineZonePricesTd._LD_ID, decimal.Parse(Value1));
            }

            //filter by active zones
            tDataFieldCollection.Add(TableDefinitions.LineZonePricesTd._LZP_STATUS, "A");

            // The page size comes from the PageSize app setting, the same value assigned to the
            // grid on the first request.
            OperationResult result = LineZonePrices.GroupedList(LocalInstance.ConnectionInfo, tDataFieldCollection, pPage, int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));
            DataTable tTable = ((Data)result.ReturnObject).dataTable;

            // The grid is bound to the derived section list, not to the price rows themselves.
            DataTable tDataTable = GenerateSection(tTable);

            grdSectionSearch.DataSource = tDataTable;
            grdSectionSearch.DataBind();
            Wuc_Paginacao1.Paging(((Data)result.ReturnObject).paging);

            // The select button and the select-all script only make sense when there is at least
            // one section row.
            if (grdSectionSearch.Rows.Count > 0)
            {
                btnSelect.Visible = true;
                this.FunctionsCheckAll();
            }
            else
            {
                btnSelect.Visible = false;
            }
        }
        #endregion

        #region IPaging
        /// <summary>
        /// IPaging callback: rebinds the grid for the paging control's current page and then
        /// re-ticks the checkboxes from the session table.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.PopulateGrid(Wuc_Paginacao1.atualpage);

            this.Update_grdSectionSearch();
        }
        #endregion

        #region Metods to Generate Sections DataSource
        /// <summary>
        /// Turns the first price row into one grid row per defined section. The column
        /// LZP_SCTn_IDA, for n from 1 to 30, marks section n; a null or empty value skips it.
        /// Example: if only columns 1 and 4 hold values, rows "Section 1" and "Section 4" are
        /// produced with ROWID 1 and 4. Further rows of pTable are not read.
        /// </summary>
        private DataTable GenerateSection(DataTable pTable)
        {
            DataTable tDataTable = new DataTable();
            tDataTable.Columns.Add("Section", typeof(string));
            tDataTable.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));
            tDataTable.Columns.Add("ROWID", typeof(int));

            // An empty source gives an empty table with the three columns, which binds as an empty
            // grid.
            if (pTable.Rows.Count > 0)
            {
                for (int i = 1; i <= 30; i++)
                {
                    string SctName = pTable.Rows[0]["LZP_SCT" + i.ToString() + "_IDA"].ToString();

                    if (!string.IsNullOrEmpty(SctName))
                    {
                        DataRow tDataRow = tDataTable.NewRow();

                        tDataRow["Section"] = base.GetLocalResourceObject("ColumnHeaderSection.HeaderText").ToString() + " " + i.ToString();
                        tDataRow[TableDefinitions.LineZonePricesTd._LD_ID.Name] = Extensions.DBToDecimal(pTable.Rows[0][TableDefinitions.LineZonePricesTd._LD_ID.Name]);
                        // ROWID is the section number. CreateTable_PosDevicexLineDetailsSections
                        // stores it as PDLDS_SECTIONNBR, and Update_grdSectionSearch compares it
                        // against that column.
                        tDataRow["ROWID"] = i;
                        tDataTable.Rows.Add(tDataRow);
                    }
                }
            }

            return tDataTable;
        }
        #endregion Metods to Generate Sections DataSource

        #endregion

        #region Update_grdSectionSearch
        /// <summary>
        /// Ticks checkboxes from the session table and never unticks them. A row is matched when
        /// its LD_ID equals the hidden LD_ID and its section number equals the grid row's ROWID.
        /// </summary>
        private void Update_grdSectionSearch()
        {
            DataTable LineZonesTable = (DataTable)Session["_TABLESECTION"];
  
            // The null test comes first, so the Rows access is short-circuited when there is no
            // session table.
            if (Session["_TABLESECTION"] != null && LineZonesTable.Rows.Count > 0 && grdSectionSearch.Rows.Count > 0)
            {
                CheckBox chkSelectGone;
                CheckBox chkSelectBack;

                foreach (GridViewRow Grv in grdSectionSearch.Rows)
                {
                    chkSelectGone = (CheckBox)Grv.FindControl("chkSelectGone");
                    chkSelectBack = (CheckBox)Grv.FindControl("chkSelectBack");
                    DataKey dataKeyValue = (grdSectionSearch.DataKeys[Grv.RowIndex]);

                    foreach (DataRow LineZonesRow in LineZonesTable.Rows)
                    {
                       
                        if (hidLD_ID.Value.Equals(LineZonesRow[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString()) && dataKeyValue["ROWID"].ToString().Equals(LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name].ToString()))
                        {
                            // LDR_ID 0 maps to the Gone checkbox; any other value maps to Back,
                            // matching the 0 and 1 written by
                            // CreateTable_PosDevicexLineDetailsSections.
                            if (LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name].ToString().Equals("0"))
                            {
                                chkSelectGone.Checked = true;
                            }
                            else
                            {
                                chkSelectBack.Checked = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Clear_grdSectionSearch
        /// <summary>
        /// Replaces the session table with a copy that keeps only rows whose LD_ID differs from the
        /// current one. Nothing happens when the table is missing or empty.
        /// </summary>
        private void Clear_grdSectionSearch()
        {
            DataTable LineZonesTable = (DataTable)Session["_TABLESECTION"];
            DataTable LineZoneDst = null;

            if (Session["_TABLESECTION"] != null && LineZonesTable.Rows.Count > 0)
            {
                // Clone copies the schema and primary key but no rows, so the imported rows keep
                // the same uniqueness rule.
                LineZoneDst = LineZonesTable.Clone();

                foreach (DataRow LineZonesRow in LineZonesTable.Rows)
                {
                    if (!LineZonesRow[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString().Equals(hidLD_ID.Value))
                    {
                        LineZoneDst.ImportRow(LineZonesRow);
                    }
                }

                Session["_TABLESECTION"] = LineZoneDst;
            }
        }
        #endregion

        #region GetSelectedSections
        /// <summary>
        /// Reads the stored sections and loads them into the session table. The filter is LD_ID
        /// plus PD_CODE when there is no PDLD_ID, otherwise the PDLD_ID alone. A parse failure or a
        /// repeated key from the list throws into the catch of Interface_LoadPage.
        /// </summary>
        private void GetSelectedSections()
        {
            OperationResult tOperationResult;
            DataFieldCollection tDataFieldCollection = new DataFieldCollection();

            if (string.IsNullOrEmpty(hidPDLD_ID.Value))
            {
                tDataFieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, decimal.Parse(hidLD_ID.Value));
                tDataFieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, decimal.Parse(hidPD_CODE.Value));
            }
            else
            {
                tDataFieldCollection.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, decimal.Parse(hidPDLD_ID.Value));
            }

            // An invalid result or an empty list leaves the session table untouched.
            tOperationResult = PosDevicexLineDetailsSections.ListSelectedSections(LocalInstance.ConnectionInfo, tDataFieldCollection);

            if (tOperationResult.IsValid)
            {
                DataTable SelectedSectionsTable = (DataTable)tOperationResult.ReturnObject;

                if (SelectedSectionsTable.Rows.Count > 0)
                {
                    DataTable LineZonesTable = new DataTable();

                    LineZonesTable.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name, typeof(decimal));
                    LineZonesTable.Columns.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name, typeof(decimal));
                    LineZonesTable.Columns.Add(TableDefinitions.LineZonePricesTd._LD_ID.Name, typeof(decimal));

                    DataColumn[] columns = new DataColumn[LineZonesTable.Columns.Count];
                    LineZonesTable.Columns.CopyTo(columns, 0);

                    // Same three-column composite key as in
                    // CreateTable_PosDevicexLineDetailsSections, so both tables can be merged and
                    // searched the same way.
                    LineZonesTable.PrimaryKey = columns;

                    foreach (DataRow SelectedSectionsRow in SelectedSectionsTable.Rows)
                    {
                        DataRow LineZonesRow = LineZonesTable.NewRow();
                        LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name] = SelectedSectionsRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name].ToString();
                        LineZonesRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name] = SelectedSectionsRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name].ToString();
                        // The string values are converted to decimal by the typed columns. Every
                        // loaded row is tagged with the current LD_ID, whatever the list returned.
                        LineZonesRow[TableDefinitions.LineZonePricesTd._LD_ID.Name] = hidLD_ID.Value;
                        LineZonesTable.Rows.Add(LineZonesRow);
                    }

                    if (Session["_TABLESECTION"] != null)
                    {
                        // Existing session rows are merged into the freshly loaded table. Rows
                        // with the same key are overwritten rather than duplicated, and rows of
                        // other line details are kept.
                        LineZonesTable.Merge((DataTable)Session["_TABLESECTION"]);
                        Session["_TABLESECTION"] = LineZonesTable;
                    }
                    else
                    {
                        Session["_TABLESECTION"] = LineZonesTable;
                    }
                }
            }
        }
        #endregion

        #region ContainsTableSession
        /// <summary>
        /// Returns true as soon as any session row carries the given LD_ID. It returns false when
        /// the session table is missing or holds no such row.
        /// </summary>
        private bool ContainsTableSession(decimal pLD_ID)
        {
            if (Session["_TABLESECTION"] != null)
            {
                DataTable LineZonesTable = (DataTable)Session["_TABLESECTION"];

                foreach (DataRow LineZonesRow in LineZonesTable.Rows)
                {
                    if (Extensions.DBToDecimal(LineZonesRow[TableDefinitions.LineDetailsTd._LD_ID.Name]) == pLD_ID)
                        return true;
                }

                return false;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #endregion
    }
}
