/*
 * Lets a user tick lines for the POS device named by the Value1 query string and save section
 * assignments for those lines in one database transaction. On first load the grid is bound to one
 * page of active line details, and the device's existing line links are read into gDeviceXLine so
 * that row binding can pre-tick matching rows. The paging control calls PopulateSource to rebind
 * another page. On save, each ticked row's link id is looked up; the link's old sections are
 * inactivated and new ones are inserted from the Session table "_TABLESECTION". The transaction is
 * committed only when at least one line was saved.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using CYREVIA.Mercury.DataObjects.Resource;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;
using System.Text;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements IPaging so the paging user control can call PopulateSource when the user changes
    /// page; IRequiresSessionState gives access to the section table and the back-page URL kept in
    /// Session.
    /// </summary>
    public class Pos_DeviceXLine_MainTenance_Edit : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region - Controls -

        protected Literal litTerminalSelected;
        protected Literal litLine;
        protected GridView grdLine;
        protected uc_Paging Wuc_Paginacao1;
        protected Button btnBack;
        protected Button btnUpdate;
        protected HtmlGenericControl fdsMainForm;

        #endregion

        #region - Properties -

        /// <summary>
        /// Casts the request's profile to DefaultProfile, so the cast throws if the configured
        /// profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)base.Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }


        #endregion

        #region "Private Variables"

        /// <summary>
        /// Existing device-line links for the current device, used only by grdLine_RowDataBound to
        /// pre-tick rows; it stays null on postbacks that do not rebind the grid, and then no row
        /// is pre-ticked.
        /// </summary>
        private DataTable gDeviceXLine;

        #endregion

        #region - Events -

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            Interface_SaveTerminalLine();
        }

        protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Paging commands are left to the grid, so only custom row commands are handled
                // here.
                if (e.CommandName != "Page")
                {
                    // The row index adds the configured page size times the grid's page index to
                    // the row number in the command argument; with PageSize 10, page index 0 and
                    // argument 3 it is 3.
                    int intRowIndex = (int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdLine.PageIndex) + Convert.ToInt32(e.CommandArgument);
                    if (e.CommandName.Equals("OpenLine"))
                    {
                        // The second cell holds the line id; it is passed to the popup together
                        // with the JavaScript-encoded device code.
                        string l_LD_ID = grdLine.Rows[intRowIndex].Cells[1].Text;
                        String l_PD_CODE = HttpUtility.JavaScriptStringEncode(Request.QueryString["Value1"]);
                        String javaSave = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=" + l_LD_ID + "&Value3=" + l_PD_CODE + "', 'SectionSearch');";
                        ScriptManager.RegisterClientScriptBlock(this, GetType(), "SectionSearch", javaSave, true);
                    }
                }
            }
            catch (Exception x)
            {
                // Any failure here, such as a missing or non-numeric PageSize setting, is shown as
                // a browser alert rather than an error page.
                MasterPage.JavaScriptAlert(x.Message, (byte)0);
            }
        }

        protected void grdLine_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            String l_lblPDD_IDCNT = String.Empty;
            CheckBox l_chkSelect = null;

            if (e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox chkSelectAll = (CheckBox)e.Row.FindControl("chkSelectAll");
                // The header checkbox calls the client CheckAll function written by
                // FunctionsCheckAll, passing its own checked state and an empty second argument.
                chkSelectAll.Attributes.Add("onclick", "javascript:CheckAll(this.checked,'" + l_lblPDD_IDCNT + "');");
            }

            if (gDeviceXLine != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    l_chkSelect = (CheckBox)e.Row.FindControl("chkSelect");

                    // A row is ticked when its line id in the second cell, trimmed, matches the
                    // LD_ID of any existing link; the first match stops the search.
                    foreach (DataRow dr in gDeviceXLine.Rows)
                    {
                        if (e.Row.Cells[1].Text.Trim().Equals(dr["LD_ID"].ToString()))
                        {
                            l_chkSelect.Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Without a stored back-page URL the click does nothing.
            if (Session["_PageBack"] != null)
                Response.Redirect(Session["_PageBack"].ToString());
        }

        #endregion

        #region - Methods -

        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                this.HasGrid = true;
                base.LoadHeader();

                // If value2 is missing from the query string, ToString throws and the catch below
                // shows the message as an alert.
                litTerminalSelected.Text = HttpUtility.HtmlEncode(Request.QueryString["value2"].ToString());

                // The grid is bound only on the first request; on postbacks it is rebuilt from
                // view state, which keeps the user's ticks for saving.
                if (!Page.IsPostBack)
                {
                    Populate_grdLine(1);
                }

                // The literal and the paging control are shown only when the grid has rows, and
                // CheckAll is registered again because it is built from the client ids of the rows
                // now present.
                if (grdLine.Rows.Count > 0)
                {
                    litLine.Visible = true;
                    Wuc_Paginacao1.Visible = true;
                    FunctionsCheckAll();
                }
                else
                {
                    litLine.Visible = false;
                    Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)0);
            }
        }

        /// <summary>
        /// Populates the Line grid
        /// </summary>
        /// <param name="pPage">Page index</param>
        private void Populate_grdLine(int pPage)
        {
            String l_PD_CODE = Request.QueryString["Value1"];
            // Without a device code the grid is not bound and stays empty.
            if (!String.IsNullOrEmpty(l_PD_CODE))
            {
                DataFieldCollection l_ddf;
                DataFieldCollection l_ddf_has_line = new DataFieldCollection();
                l_ddf_has_line.Add(TableDefinitions.PosDeviceTd._PD_CODE, Decimal.Parse(l_PD_CODE));
                l_ddf_has_line.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");

                // Lists one page of line details, with the page size read from the PageSize app
                // setting.
                OperationResult odr_has_line = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, pPage, int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"].ToString()));
                if (odr_has_line.OperationException == null)
                {
                    l_ddf = new DataFieldCollection();
                    l_ddf.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, Extensions.DBToDecimal(l_PD_CODE));

                    // Reads the device's current links to lines, filtered by device code, only the
                    // first 100 rows; lines linked beyond that are not pre-ticked.
                    gDeviceXLine = ((Data)PosDevicexLineDetails.List(LocalInstance.ConnectionInfo, l_ddf, 1, 100).ReturnObject).dataTable;

                    DataTable dtbFieldValues = ((Data)odr_has_line.ReturnObject).dataTable;

                    grdLine.DataSource = dtbFieldValues;
                    grdLine.DataBind();

                    // Passes the paging data of the listed page to the paging control so it can
                    // show the page links.
                    Wuc_Paginacao1.Paging(((Data)odr_has_line.ReturnObject).paging);

                    if (grdLine.Rows.Count > 0)
                    {
                        // ClientScriptManager keeps only the first block registered under a given
                        // type and key, so when Interface_LoadPage registers CheckAll again in the
                        // same request, that call adds nothing.
                        FunctionsCheckAll();
                    }
                }
            }
        }

        public void PopulateSource(Framework.DataBase.Data.Paging paging)
        {
            // Ignores the paging argument and rebinds using the page number held by the paging
            // control.
            Populate_grdLine(Wuc_Paginacao1.atualpage);
        }

        private void FunctionsCheckAll()
        {
            // Builds a CheckAll function with one statement per data row that sets that row's
            // checkbox by client id, so it must be rebuilt whenever the rows change.
            String FunctionScript = "<script language=javascript>function CheckAll(checktype, pSeleciona){";

            foreach (GridViewRow grdr in grdLine.Rows)
            {
                if (grdr.RowType == DataControlRowType.DataRow)
                {
                    FunctionScript += "document.getElementById('" + ((CheckBox)grdr.FindControl("chkSelect")).ClientID + "').checked = checktype;";
                    // Each row also assigns the second argument to the page-level variable
                    // lReceipt, so it is set once for every row.
                    FunctionScript += "lReceipt=pSeleciona;";
                }
            }

            FunctionScript += "}</script>";
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAll", FunctionScript);
        }


        private void InterfaceInclude_PosDevicexLineDetailsSections(Transaction pTransaction, decimal pPDLD_ID, decimal pLD_ID)
        {
            DataFieldCollection l_ddf = new DataFieldCollection();
            OperationResult odr = null;

            // The section table is read from Session; its rows carry LD_ID, LDR_ID and section
            // number columns.
            DataTable l_dtbSection = (DataTable)Session["_TABLESECTION"];
            decimal vLD_ID = 0; 

            // Throws the MessageNoSectionSelected text, formatted with the line id, unless the
            // session table has at least one row for this line, so a ticked line with a device
            // link but no sections fails the whole save.
            if (l_dtbSection != null && l_dtbSection.Rows.Count > 0 && this.ContainsTableSession(pLD_ID))
            {
                foreach(DataRow row in l_dtbSection.Rows)
                {
                    vLD_ID = Extensions.DBToDecimal(row[TableDefinitions.LineDetailsTd._LD_ID.Name]);
                    if (vLD_ID == pLD_ID)
                    {
                        // For each session row of this line a new active section row is inserted
                        // under the link id, stamped with the current user and time.
                        l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, pPDLD_ID);
                        l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                        l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, row[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);
                        l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, SessionUser.TruncName);
                        l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                        l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");
                        odr = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, pTransaction, l_ddf);

                        if (!odr.IsValid)
                        {
                            // A failed insert throws, which makes Interface_SaveTerminalLine roll
                            // back the whole transaction.
                            Exception x = new Exception(odr.OperationException != null ? odr.OperationException.Message : GetLocalResourceObject("MessageUnknownError").ToString());
                            throw x;
                        }
                    }
                    // Cleared after every session row, matching or not, so each insert starts from
                    // an empty field set.
                    l_ddf.Clear();
                }
            }
            else
            {
                Exception x = new Exception(String.Format(GetLocalResourceObject("MessageNoSectionSelected").ToString(), pLD_ID));
                throw x;
            }
        }

        /// <summary>
        /// Save checked Line
        /// </summary>
        private void Interface_SaveTerminalLine()
        {
            // All inserts and inactivations for every ticked row share one transaction, so the
            // save is all or nothing.
            decimal vPD_CODE = 0;
            decimal vLD_ID = 0;
            decimal vPDLD_ID = 0;

            CheckBox l_chkSelect;

            DataFieldCollection l_ddf = new DataFieldCollection();
            Transaction l_transaction = new Transaction(CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));
            bool bSalvar = false;
            // Set to false just before Commit or Rollback, so the catch block does not roll back a
            // transaction that has already been ended.
            bool bTransactionOpen = true;

            OperationResult odr = null;

            StringBuilder m_line_not_related_to_device = new StringBuilder();

            try
            {
                vPD_CODE = Convert.ToDecimal(Request.QueryString["Value1"].ToString());

                foreach (GridViewRow gv_grdLine in grdLine.Rows)
                {
                    l_chkSelect = (CheckBox)(gv_grdLine).FindControl("chkSelect");

                    if (l_chkSelect.Checked)
                    {
                        vLD_ID = Convert.ToDecimal(gv_grdLine.Cells[1].Text);

                        l_ddf.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, vLD_ID);
                        l_ddf.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, vPD_CODE);

                        // Reset for each row so a failed lookup cannot reuse the previous row's
                        // link id.
                        vPDLD_ID = 0;
                        odr = PosDevicexLineDetails.GetPDLD_ID(LocalInstance.ConnectionInfo, l_ddf);

                        if (odr.IsValid)
                        {
                            vPDLD_ID = Extensions.DBToDecimal(odr.ReturnObject);
                        }

                        if (vPDLD_ID > 0)
                        {
                            // The same field set, holding line id, device code and link id, is
                            // passed to Inactivate, which runs inside the transaction.
                            l_ddf.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, vPDLD_ID);
                            odr = PosDevicexLineDetailsSectionsDo.Inactivate(l_transaction, l_ddf);
                            if (odr.IsValid)
                            {
                                // Marked before the sections are inserted; if that insert throws,
                                // the catch rolls back instead.
                                bSalvar = true;
                                this.InterfaceInclude_PosDevicexLineDetailsSections(l_transaction, vPDLD_ID, vLD_ID);
                            }
                            else
                            {
                                Exception x = new Exception(odr.OperationException.Message);
                                throw x;
                            }
                        }
                        else
                        {
                            // A ticked line with no link to the device is not saved; the message
                            // header and a blank line are added once, then one "[id] text" line
                            // for each such row from its second and third cells.
                            if (m_line_not_related_to_device.Length == 0)
                            {
                                m_line_not_related_to_device.AppendLine(GetLocalResourceObject("LinesNotRelatedToDevice").ToString());
                                m_line_not_related_to_device.AppendLine();
                            }

                            m_line_not_related_to_device.AppendLine("[" + gv_grdLine.Cells[1].Text + "] " + gv_grdLine.Cells[2].Text);

                        }
                    }
                    // Cleared after every row so fields from one row never reach the next lookup.
                    l_ddf.Clear();
                }

                if (m_line_not_related_to_device.Length > 0)
                {
                    // The list of unlinked lines is shown even when other lines were saved.
                    MasterPage.JavaScriptAlert(m_line_not_related_to_device.ToString(), (byte)0);
                }

                if (bSalvar)
                {
                    bSalvar = false;
                    bTransactionOpen = false;
                    l_transaction.Commit();
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("MessageSaveSucessfully").ToString(), (byte)1);
                }
                else
                {
                    bTransactionOpen = false;
                    l_transaction.Rollback();
                    // When nothing was saved and no unlinked lines were reported, no box was
                    // ticked, so that message is shown.
                    if (m_line_not_related_to_device.Length == 0)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("MessageNoLineSelected").ToString(), (byte)0);
                    }
                }
            }
            catch (Exception x)
            {
                // If Commit itself throws, no rollback is attempted and only the message is shown.
                if (bTransactionOpen)
                {
                    l_transaction.Rollback();
                }

                MasterPage.JavaScriptAlert(x.Message, (byte)0);
            }
        }

        /// <summary>
        /// Returns true when any row in the session section table has the given line id, and false
        /// when the table is absent or has no such row.
        /// </summary>
        private Boolean ContainsTableSession(decimal pLD_ID)
        {
            if (Session["_TABLESECTION"] != null)
            {
                DataTable l_dtbSection = (DataTable)Session["_TABLESECTION"];
                foreach (DataRow row in l_dtbSection.Rows)
                {
                    if (Extensions.DBToDecimal(row[TableDefinitions.LineDetailsTd._LD_ID.Name]) == pLD_ID)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
