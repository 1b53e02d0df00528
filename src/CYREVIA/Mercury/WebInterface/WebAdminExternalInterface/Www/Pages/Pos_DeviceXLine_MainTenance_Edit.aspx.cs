/*
 * Lets a user choose which lines are attached to a terminal and save section assignments for them.
 * The terminal code comes from the Value1 query string and its display text from value2. The first
 * request fills grdLine with one page of line details. It also loads the terminal's existing line
 * links into gDeviceXLine, which grdLine_RowDataBound uses to pre-check matching rows. Saving
 * walks the checked rows, inactivates each linked line's current sections and inserts new ones
 * from the session table _TABLESECTION. All of this runs in one transaction, which commits only
 * when at least one line was processed.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class Pos_DeviceXLine_MainTenance_Edit : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region HTML Controls properties

        protected System.Web.UI.WebControls.Literal litTerminalSelected;
        protected System.Web.UI.WebControls.Literal litLine;
        protected System.Web.UI.WebControls.GridView grdLine;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Button btnUpdate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        
        #endregion

        #region Events

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// btnUpdate_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            Interface_SaveTerminalLine();
        }

        /// <summary>
        /// grdLine_RowCommand
        /// </summary>
        protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Commands named Page come from the grid's own paging and are ignored here.
                if (e.CommandName != "Page")
                {
                    // The index is the configured PageSize times the grid's PageIndex plus the row
                    // argument; for example, size 10, page 2 and argument 3 give 23. int.Parse
                    // throws when the PageSize setting is missing, and the catch below reports it.
                    int lIndex = int.Parse(ConfigurationManager.AppSettings["PageSize"]) * this.grdLine.PageIndex + Convert.ToInt32(e.CommandArgument);

                    if (e.CommandName.Equals("OpenLine"))
                    {
                        // Value of Line
                        string lLineNumber = this.grdLine.Rows[lIndex].Cells[1].Text;
                        // The terminal code is JavaScript-encoded because it is placed inside a
                        // single-quoted string in the popup script, while the line number is taken
                        // as the text of the row's second cell.
                        string lTerminalSelected = HttpUtility.JavaScriptStringEncode(Request.QueryString["Value1"]);
                        string script = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=" + lLineNumber + "&Value3=" + lTerminalSelected + "', 'SectionSearch');";
                        // The block is registered through the ScriptManager under the key
                        // SectionSearch with script tags added, so the popup call runs when the
                        // response reaches the browser.
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SectionSearch", script, true);
                    }
                }
            }
            catch (System.Exception criticalEx)
            {
                // Any failure here, including a bad PageSize or row index, becomes an error alert
                // instead of propagating.
                this.MasterPage.JavaScriptAlert(criticalEx.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// grdLine_RowDataBound
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdLine_RowDataBound(object sender, GridViewRowEventArgs e) 
        {
            string changeColor = string.Empty;
            CheckBox cbLine = null;

            if (e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox chkSelectAll = (CheckBox)e.Row.FindControl("chkSelectAll");
                // The header checkbox calls the CheckAll function that FunctionsCheckAll
                // registers, so select-all only works once that script has been emitted for the
                // current rows.
                chkSelectAll.Attributes.Add("onclick", "javascript:CheckAll(this.checked,'" + changeColor + "');");
            }

            // gDeviceXLine is assigned in Populate_grdLine just before DataBind, so it is
            // available during binding; when it is null, no row is pre-checked.
            if (this.gDeviceXLine != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    cbLine = (CheckBox)e.Row.FindControl("chkSelect");

                    foreach (DataRow dr in gDeviceXLine.Rows)
                    {
                        // A data row is checked when its second cell, the line id, equals the
                        // LD_ID of any link already stored for the terminal, and the first match
                        // ends the scan.
                        if (e.Row.Cells[1].Text.Trim().Equals(dr["LD_ID"].ToString()))
                        {
                            cbLine.Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// btnBack_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Without a stored return address in _PageBack, the click does nothing.
            if (Session["_PageBack"] != null)
                Response.Redirect(Session["_PageBack"].ToString());
        }
        #endregion

        #region Interface Methods

        /// <summary>
        /// Load Page
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                base.HasGrid = true;

                base.LoadHeader();

                // The terminal label is HTML-encoded before it goes into the literal. If value2 is
                // absent, the ToString call throws and the catch shows the error, which also skips
                // the grid load.
                this.litTerminalSelected.Text = HttpUtility.HtmlEncode(Request.QueryString["value2"].ToString());
                                
                // Only the first request binds data; postbacks rely on the grid keeping its rows
                // between requests, and both the checks below and the save depend on that.
                if (!this.Page.IsPostBack)
                {
                    this.Populate_grdLine(1);
                }

                // Line List
                if (this.grdLine.Rows.Count > 0)
                {
                    // With rows present, the heading and pager are shown and CheckAll is
                    // registered again, which postbacks need because Populate_grdLine does not run
                    // there.
                    this.litLine.Visible = true;
                    this.Wuc_Paginacao1.Visible = true;
                    FunctionsCheckAll();
                }
                else
                {
                    // An empty grid hides both the heading and the pager.
                    this.litLine.Visible = false;
                    this.Wuc_Paginacao1.Visible = false;
                }
            }
            catch (System.Exception criticalEx)
            {
                this.MasterPage.JavaScriptAlert(criticalEx.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Method to populate grdLine control
        /// </summary>
        /// <param name="pPage"></param>
        private void Populate_grdLine(int pPage)
        {
            // Get Terminal By Code
            string lPOSNumber = Request.QueryString["Value1"];

            // Without a terminal code nothing is bound and the grid stays empty.
            if (!string.IsNullOrEmpty(lPOSNumber))
            {
                DataFieldCollection pWhere;

                DataFieldCollection lDataFields = new DataFieldCollection();
                // decimal.Parse throws on a code that is not a number, so a bad Value1 stops the
                // load before any query runs.
                lDataFields.Add(TableDefinitions.PosDeviceTd._PD_CODE, decimal.Parse(lPOSNumber));
                lDataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");

                // pPage selects which page of line details is read, with the first load asking for
                // page 1, and the page size comes from the PageSize app setting.
                OperationResult lOperation = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, pPage, int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));
                
                // If the query reports an exception, the grid is left as it was and no message is
                // shown.
                if (lOperation.OperationException == null)
                {
                    // Poppulate devicesXLines
                    pWhere = new DataFieldCollection();
                    pWhere.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, DataObjects.Extensions.DBToDecimal(lPOSNumber));

                    // The terminal's existing links are loaded before DataBind because row binding
                    // reads gDeviceXLine to pre-check rows; they are requested with the arguments
                    // 1 and 100.
                    this.gDeviceXLine = ((CYREVIA.Framework.DataBase.Data)PosDevicexLineDetails.List(LocalInstance.ConnectionInfo, pWhere, 1, 100).ReturnObject).dataTable;

                    DataTable lDtLine = ((CYREVIA.Framework.DataBase.Data)lOperation.ReturnObject).dataTable;

                    this.grdLine.DataSource = lDtLine;
                    this.grdLine.DataBind();
                    // The pager receives the paging data from the same result, so its page links
                    // match the rows just bound.
                    this.Wuc_Paginacao1.Paging(((CYREVIA.Framework.DataBase.Data)lOperation.ReturnObject).paging);

                    // CheckAll must list the checkbox ids of exactly the rows now bound, so it is
                    // rebuilt after each bind.
                    if (this.grdLine.Rows.Count > 0)
                        this.FunctionsCheckAll();
                }
            }
        }

        #region IPaging Members

        /// <summary>
        /// Implements for interface IPaging
        /// </summary>
        /// <param name="paging"></param>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not used; the page number is read from the pager control's
            // atualpage instead.
            Populate_grdLine(this.Wuc_Paginacao1.atualpage);
        }
        #endregion

        /// <summary>
        /// FunctionsCheckAll
        /// </summary>
        private void FunctionsCheckAll()
        {
            // Builds a CheckAll(checktype, pSeleciona) function with one statement per data row.
            // Each statement sets that row's checkbox by its ClientID and assigns pSeleciona to
            // lReceipt, so three bound rows give three such statements.
            string script = "<script language=javascript>function CheckAll(checktype, pSeleciona){";

            foreach (GridViewRow grow in this.grdLine.Rows)
            {
                if (grow.RowType == DataControlRowType.DataRow)
                {
                    script = script + "document.getElementById('" + ((CheckBox)grow.FindControl("chkSelect")).ClientID + "').checked = checktype;lReceipt=pSeleciona;";
                }
            }
            script += "}</script>";
            // The script is registered under the key CheckAll on the page type.
            // ClientScriptManager ignores a repeated registration of the same type and key, so
            // when this runs twice in one request, the first script is the one emitted.
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "CheckAll", script);
        }

        /// <summary>
        /// InterfaceInclude_PosDevicexLineDetailsSections
        /// </summary>
        private void InterfaceInclude_PosDevicexLineDetailsSections(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pPDLD_ID, decimal pLD_ID)
        {
            DataFieldCollection lDataFields = new DataFieldCollection();
            OperationResult     lOperation  = null; 

            DataTable lDtSection = (DataTable)this.Session["_TABLESECTION"];

            // A line with no rows in the session section table is treated as an error. The
            // exception carries MessageNoSectionSelected formatted with the line id, and the
            // caller's catch then rolls back the whole save.
            if (lDtSection != null && lDtSection.Rows.Count > 0 && ContainsTableSession(pLD_ID))
            {
                decimal lLineSession;
                foreach (DataRow dRow in lDtSection.Rows)
                {
                    lLineSession = Extensions.DBToDecimal(dRow[TableDefinitions.LineDetailsTd._LD_ID.Name]);

                    // Only session rows for the requested line are inserted. Each one becomes a
                    // section record under pPDLD_ID, stamped with the session user, the current
                    // time and status A.
                    if (lLineSession == pLD_ID)
                    {
                        lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID,      pPDLD_ID);
                        lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID,       dRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._LDR_ID.Name]);
                        lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR,  dRow[TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name]);

                        lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, base.SessionUser.TruncName);
                        lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, DateTime.Now);
                        lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, "A");

                        lOperation = PosDevicexLineDetailsSections.Insert(LocalInstance.ConnectionInfo, pTransaction, lDataFields);

                        // A failed insert throws with the operation's message, or with the
                        // localized unknown-error text when there is none, and this aborts the
                        // save.
                        if (!lOperation.IsValid)
                        {
                            Exception criticalEx = new Exception((lOperation.OperationException != null ? lOperation.OperationException.Message : base.GetLocalResourceObject("MessageUnknownError").ToString()));
                            throw criticalEx;
                        }
                    }
                    // The field set is cleared after every row, matching or not, so each insert
                    // starts from empty fields.
                    lDataFields.Clear();
                }
            }
            else
            {
                Exception criticalEx = new Exception(string.Format(base.GetLocalResourceObject("MessageNoSectionSelected").ToString(), pLD_ID));
                throw criticalEx;
            }
        }


        private void Interface_SaveTerminalLine()
        {
            decimal lTerminal = 0;
            decimal lLine = 0;
            decimal lPosDevicexLineDetails = 0;

            CheckBox chkSelect;
            DataFieldCollection lDataFields = new DataFieldCollection();
            // One transaction spans all checked rows, so the inactivations and inserts for every
            // line commit or roll back together.
            CYREVIA.Framework.DataBase.Transaction lTransaction = new CYREVIA.Framework.DataBase.Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            bool hasInclude = false;
            OperationResult lOperation = null;

            System.Text.StringBuilder lMessage = new System.Text.StringBuilder();

            try
            {
                // Value1 must be a terminal code; a missing or non-numeric value throws into the
                // catch, which rolls back and shows an alert.
                lTerminal = System.Convert.ToDecimal(Request.QueryString["Value1"].ToString());

                foreach (GridViewRow gr in grdLine.Rows)
                {
                    chkSelect = (CheckBox)gr.FindControl("chkSelect");

                    if (chkSelect.Checked)
                    {
                        // The second cell holds the line id. The same field set serves both the
                        // lookup and the inactivation, and it is cleared at the end of each row.
                        lLine = System.Convert.ToDecimal(gr.Cells[1].Text);

                        lDataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, lLine);
                        lDataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, lTerminal);

                        lPosDevicexLineDetails = 0;
                        // GetPDLD_ID looks up the link record for this terminal and line. A failed
                        // lookup leaves 0, which sends the row to the list of unrelated lines.
                        lOperation = PosDevicexLineDetails.GetPDLD_ID(LocalInstance.ConnectionInfo, lDataFields);
                        if (lOperation.IsValid)
                            lPosDevicexLineDetails = Extensions.DBToDecimal(lOperation.ReturnObject);

                        if (lPosDevicexLineDetails > 0)
                        {
                            lDataFields.Add(TableDefinitions.PosDevicexLineDetailsSectionsTd._PDLD_ID, lPosDevicexLineDetails);

                            // The link's existing sections are passed to Inactivate inside the
                            // transaction, using LD_ID, PD_CODE and PDLD_ID, before the session
                            // sections are inserted for it.
                            lOperation = PosDevicexLineDetailsSectionsDo.Inactivate(lTransaction, lDataFields);
                            if (lOperation.IsValid)
                            {
                                // hasInclude is set before the insert. If the insert throws, the
                                // catch still rolls back, so one failing line undoes every earlier
                                // line as well.
                                hasInclude = true;

                                InterfaceInclude_PosDevicexLineDetailsSections(lTransaction, lPosDevicexLineDetails, lLine);
                            }
                            else
                            {
                                Exception criticalEx = new Exception(lOperation.OperationException.Message);
                                throw criticalEx;
                            }
                        }
                        else
                        {
                            // The LinesNotRelatedToDevice heading and a blank line are written
                            // once, before the first unrelated line. Each unrelated line then adds
                            // "[id] name" from cells 1 and 2.
                            if (lMessage.Length == 0)
                            {
                                lMessage.AppendLine(this.GetLocalResourceObject("LinesNotRelatedToDevice").ToString());
                                lMessage.AppendLine();
                            }
                            lMessage.AppendLine("[" + gr.Cells[1].Text + "] " + gr.Cells[2].Text);
                        }
                    }

                    lDataFields.Clear();
                }

                if (lMessage.Length > 0)
                    this.MasterPage.JavaScriptAlert(lMessage.ToString(), (byte)BaseMaster.JavaScriptAlertType.Error);

                if (hasInclude)
                {
                    hasInclude = false;
                    lTransaction.Commit();

                    this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("MessageSaveSucessfully").ToString(), (byte)BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    // Nothing was processed, so the transaction is rolled back. The
                    // no-line-selected message appears only when no unrelated lines have already
                    // been reported.
                    lTransaction.Rollback();

                    if (lMessage.Length == 0)
                        this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("MessageNoLineSelected").ToString(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (System.Exception criticalEx)
            {
                // A transaction not yet committed or rolled back (its DataBase still set) is rolled
                // back.
                if (lTransaction.DataBase != null)
                    lTransaction.Rollback();

                this.MasterPage.JavaScriptAlert(criticalEx.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// ContainsTableSession
        /// </summary>
        /// <param name="pLD_ID"></param>
        /// <returns></returns>
        private bool ContainsTableSession(decimal pLD_ID)
        {
            // Returns true as soon as any row's LD_ID equals pLD_ID; a missing session table or no
            // match returns false.
            if (Session["_TABLESECTION"] != null)
            {
                DataTable lDt = (DataTable)Session["_TABLESECTION"];

                foreach (DataRow dRow in lDt.Rows)
                {
                    if (Extensions.DBToDecimal(dRow[TableDefinitions.LineDetailsTd._LD_ID.Name]) == pLD_ID)
                        return true;
                }
                return false;
            }
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Holds the lines already linked to the terminal; it is set by Populate_grdLine and read
        /// during row binding. As an instance field, it holds data only within the request that
        /// filled it.
        /// </summary>
        private DataTable gDeviceXLine = null;
    }
}
