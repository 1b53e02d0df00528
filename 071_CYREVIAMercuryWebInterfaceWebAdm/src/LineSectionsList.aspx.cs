/*
 * Lists line sections one page at a time, filtered by transport provider, line and section
 * description, and offers edit and delete on each row. The provider and line are chosen in
 * pop-ups, each of which writes an id into a hidden field and a description into its paired text
 * box. On every load the descriptions are looked up again from those hidden ids. The pager control
 * Wuc_Paginacao1 keeps the current page and calls PopulateSource through IPaging. The sort column
 * and direction are kept in ViewState and work on the current page's rows only.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using Extensions = CYREVIA.Mercury.DataObjects.Extensions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineSectionsList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Reloads the page the pager control is currently on.
        /// </summary>
        private void Interface_LoadLineSectionsList()
        {
            Interface_LoadLineSectionsList(Wuc_Paginacao1.atualpage);
        }
        /// <summary>
        /// The provider and line filters are switched on by their text boxes being non-empty, but
        /// the values sent are the ids held in the hidden fields. The section filter sends the
        /// trimmed text itself.
        /// </summary>
        private void Interface_LoadLineSectionsList(int pPage)
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            if (!string.IsNullOrEmpty(txtTranspProvider.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderId.Value.Trim());
            }

            if (!string.IsNullOrEmpty(txtLine.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.LineSectionsTd._LD_ID, hidLineDetailsId.Value.Trim());
            }

            if (!string.IsNullOrEmpty(txtSection.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.LineSectionsTd._LS_DESC, txtSection.Text.Trim());
            }

            // Passes the requested page number and the configured page size, converted to int, so
            // the result holds one page of rows plus paging details.
            opResult = WebAdminExternalInterfaces.LineSections.List(LocalInstance.ConnectionInfo, dataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (opResult.IsValid == true)
            {
                Data data = (Data)opResult.ReturnObject;

                grdLineSections.DataSource = data.dataTable;
                grdLineSections.DataBind();

                // With no rows the pager is hidden rather than fed empty paging data.
                if (data.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Paging(data.paging);
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                ((BaseMaster) MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), (byte) BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Works like the sort in the line details pop-up, but the reload fetches only one page, so
        /// the DataView orders only the rows of that page. A sort chosen here is not passed to the
        /// paged query.
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            Interface_LoadLineSectionsList();

            string SortDirection = "ASC";

            DataTable dataSource = (DataTable)grdLineSections.DataSource;

            if (dataSource != null)
            {
                SortDirection = "ASC";

                if ((this.ViewState["SortExpression"] != null))
                {
                    if ((string)this.ViewState["SortExpression"] == e.SortExpression)
                    {
                        if ((SortDirection)this.ViewState["SortDirection"] == System.Web.UI.WebControls.SortDirection.Ascending)
                        {
                            SortDirection = "DESC";
                            this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Descending;
                        }
                        else
                        {
                            SortDirection = "ASC";
                            this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;
                        }
                    }
                    else
                        this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;
                }
                else
                    this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;

                DataView dataView = new DataView(dataSource);
                dataView.Sort = e.SortExpression + " " + SortDirection;

                grdLineSections.DataSource = dataView;
                grdLineSections.DataBind();

                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        #region Interface_LoadPage
        /// <summary>
        /// Runs on every request. The descriptions are reloaded from the hidden ids so that the
        /// text boxes match any selection the pop-ups made on the client before the postback.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                ((BaseMaster)MasterPage).AddJavaScript("Pages/SearchPopUp.js");

                if (!string.IsNullOrEmpty(hidTranspProviderId.Value))
                    LoadTranspProviderDesc();

                if (!string.IsNullOrEmpty(hidLineDetailsId.Value))
                    LoadLineDetailsDesc();

                if (!Page.IsPostBack)
                {
                    // Set up on the first request only. The provider pop-up URL carries the client
                    // ids of the hidden field and the text box, so the pop-up knows which fields
                    // to fill.
                    imgTranspProviderSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgTranspProviderSearch.OnClientClick = "popUpSearchList('TransportProviderSearchPopUp.aspx" +
                                                   "?ParentFieldId=" + hidTranspProviderId.ClientID +
                                                   "&ParentFieldText=" + txtTranspProvider.ClientID + "','TransportProviderSearchPopUp');";

                    imgTranspProviderClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

                    imgLineSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgLineClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

                    Interface_LoadLineSectionsList();
                }
            }
            catch (Exception error)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(error.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Shows the first matching provider's description. When no row matches, the text box keeps
        /// whatever it held.
        /// </summary>
        private void LoadTranspProviderDesc()
        {
            DataTable dt;
            DataFieldCollection dataFields = new DataFieldCollection();
            dataFields.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderId.Value);

            dt = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, dataFields).ReturnObject;

            if (dt.Rows.Count != 0)
            {
                txtTranspProvider.Text = dt.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
            }
        }

        /// <summary>
        /// Same lookup as for the provider, but on line details by LD_ID, filling txtLine.
        /// </summary>
        private void LoadLineDetailsDesc()
        {
            DataTable dt;
            DataFieldCollection dataFields = new DataFieldCollection();
            dataFields.Add(TableDefinitions.LineDetailsTd._LD_ID, hidLineDetailsId.Value);

            dt = (DataTable)WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, dataFields).ReturnObject;

            if (dt.Rows.Count != 0)
            {
                txtLine.Text = dt.Rows[0][TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
            }

        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Goes back to page 1, since new criteria may return fewer pages than the current page
        /// number.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadLineSectionsList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("LineSectionsForm.aspx");
        }

        /// <summary>
        /// Builds the line pop-up script on the server so the URL can include the provider
        /// currently chosen. An empty provider becomes -1, which the pop-up treats as no provider
        /// filter; for example, hidTranspProviderId "12" gives TranspProviderId=12. The provider
        /// field ids are also sent so a picked line can fill the provider fields too.
        /// </summary>
        protected void imgLineSearch_Click(object sender, EventArgs e)
        {
            decimal transpProvider;

            if (string.IsNullOrEmpty(hidTranspProviderId.Value))
                transpProvider = new decimal(-1);
            else
                transpProvider = Convert.ToDecimal(hidTranspProviderId.Value);

            string script = string.Empty;

            script = "<script type='text/javascript'>";
            script += "popUpSearchList('LineDetailsSearchPopUp.aspx" +
                      "?ParentFieldId=" + hidLineDetailsId.ClientID +
                      "&ParentFieldText=" + txtLine.ClientID +
                      "&TranspProviderId=" + transpProvider +
                      "&ParentTransportProviderFieldId=" + hidTranspProviderId.ClientID +
                      "&ParentTransportProviderFieldDesc=" + txtTranspProvider.ClientID + "','LineDetailsSearchPopUp');";

            script += "</script>";
            // Registered under the type and key "Close", so repeated registrations with that same
            // type and key during one request add the block only once.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", script);
        }

        protected void imgLineClear_Click(object sender, EventArgs e)
        {
            txtLine.Text = string.Empty;
            hidLineDetailsId.Value = string.Empty;
        }

        /// <summary>
        /// Clearing the provider also clears the line selection, so neither filter is left applied.
        /// </summary>
        protected void imgTranspProviderClear_Click(object sender, EventArgs e)
        {
            txtTranspProvider.Text = string.Empty;
            hidTranspProviderId.Value = string.Empty;

            txtLine.Text = string.Empty;
            hidLineDetailsId.Value = string.Empty;
        }

        /// <summary>
        /// CommandArgument is a row index into grdLineSections.Rows, so it points to a row of the
        /// page currently bound. Edit passes that row's LD and LS ids in the form URL.
        /// </summary>
        protected void grdLineSections_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string returnUrl;
                int id = Convert.ToInt32(e.CommandArgument);
                var row = grdLineSections.Rows[id];

                HiddenField hidLdId = (HiddenField)row.FindControl("hidLdId");
                HiddenField hidLsId = (HiddenField)row.FindControl("hidLsId");
                returnUrl = ((BaseMaster)MasterPage).BaseURL + "Seltefen/LineConnection/LineSectionsForm.aspx?RowEditLdId=" + hidLdId.Value + "&RowEditLsId=" + hidLsId.Value;
                Response.Redirect(returnUrl);
            }
            else if (e.CommandName == "DeleteRow")
            {
                // Delete reads the same hidden ids and records the session user in the delete
                // request. On success it reloads the current page and shows the operation
                // messages; otherwise it shows the errors.
                int id = Convert.ToInt32(e.CommandArgument);
                var row = grdLineSections.Rows[id];

                OperationResult opResult = new OperationResult();

                HiddenField hidLdId = (HiddenField)row.FindControl("hidLdId");
                HiddenField hidLsId = (HiddenField)row.FindControl("hidLsId");

                DataFieldCollection dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.LineSectionsTd._LD_ID, hidLdId.Value);
                dataFields.Add(TableDefinitions.LineSectionsTd._LS_ID, hidLsId.Value);

                dataFields.Add(TableDefinitions.LineSectionsTd._LS_REGUSER, SessionUser.TruncName);

                opResult = WebAdminExternalInterfaces.LineSections.Delete(LocalInstance.ConnectionInfo, dataFields);

                if (opResult.IsValid)
                {
                    Interface_LoadLineSectionsList();
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetOperationMessages(), (byte)BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        protected void grdLineSections_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imgButtonDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // The localized confirmation text is placed into the script, and a false return
                // from confirm cancels the delete postback.
                imgButtonDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pager callback. It ignores the paging argument and reloads by the control's atualpage,
        /// which the control is expected to have updated already.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadLineSectionsList(Wuc_Paginacao1.atualpage);
        }
    }
}
