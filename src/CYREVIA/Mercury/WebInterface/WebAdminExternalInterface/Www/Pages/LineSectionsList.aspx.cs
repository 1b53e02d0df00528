/*
 * Lists line sections in a paged, sortable grid, filtered by transport provider, line and section
 * description, with row actions to edit or delete a section. Page_Load runs Interface_LoadPage,
 * which on every request refills the provider and line text boxes from the ids in their hidden
 * fields, and binds the grid only on the first request. Interface_LoadLineSectionsList builds the
 * filter, queries LineSections and hands the returned paging data to the Wuc_Paginacao1 control,
 * which calls back through PopulateSource when the page changes. Search buttons open pop-ups that
 * receive the client ids of the hidden field and text box for each filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements IPaging so the paging user control can ask the page to rebind through
    /// PopulateSource.
    /// </summary>
    public class LineSectionsList : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region "Controls"
        protected Literal litTranspProvider;
        protected TextBox txtTranspProvider;
        protected ImageButton imgTranspProviderSearch;
        protected ImageButton imgTranspProviderClear;
        /// <summary>
        /// Holds the id of the chosen transport provider; the filter sends this value, not the text
        /// shown in txtTranspProvider.
        /// </summary>
        protected HiddenField hidTranspProviderId;
        protected Literal litLine;
        protected TextBox txtLine;
        protected ImageButton imgLineSearch;
        protected ImageButton imgLineClear;
        /// <summary>
        /// Holds the id of the chosen line, used as the LD_ID filter and refilled into txtLine by
        /// LoadLineDetailsDesc.
        /// </summary>
        protected HiddenField hidLineDetailsId;
        protected Literal litStation;
        protected TextBox txtSection;
        protected Button btnFilter;
        protected Button btnClear;
        protected Button btnInsert;
        protected GridView grdLineSections;
        /// <summary>
        /// Paging user control; its atualpage is the page number reused whenever the grid is
        /// reloaded without an explicit page.
        /// </summary>
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;
        #endregion

        #region "Properties"
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return (this.Context.ApplicationInstance); }
        }
        #endregion

        #region "Paging Method's"
        /// <summary>
        /// Reloads whatever page the paging control currently shows, so a delete or a sort stays on
        /// the same page.
        /// </summary>
        private void Interface_LoadLineSectionsList()
        {
            this.Interface_LoadLineSectionsList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Each filter is added only when its visible text box has non-blank text. For the provider
        /// and line filters, the value sent is the trimmed hidden id rather than that text.
        /// </summary>
        private void Interface_LoadLineSectionsList(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection oItemFilter = new DataFieldCollection();
            CYREVIA.Framework.DataBase.Data oLineSectionsInfo;

            // Search Parameters
            if (!string.IsNullOrEmpty(txtTranspProvider.Text.Trim()))
                oItemFilter.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderId.Value.Trim());
            if (!string.IsNullOrEmpty(txtLine.Text.Trim()))
                oItemFilter.Add(TableDefinitions.LineSectionsTd._LD_ID, hidLineDetailsId.Value.Trim());
            // Section is the only filter that sends the typed text itself, trimmed, as LS_DESC.
            if (!string.IsNullOrEmpty(txtSection.Text.Trim()))
                oItemFilter.Add(TableDefinitions.LineSectionsTd._LS_DESC, txtSection.Text.Trim());

            // The page size comes from the validated settings and is converted to int. pPage is
            // the page number, for example 1 from btnFilter.
            oResult = LineSections.List(LocalInstance.ConnectionInfo, oItemFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (oResult.IsValid)
            {
                // On success the ReturnObject carries both the rows (dataTable) and the paging
                // state passed to the paging control.
                oLineSectionsInfo = (CYREVIA.Framework.DataBase.Data)oResult.ReturnObject;
                grdLineSections.DataSource = oLineSectionsInfo.dataTable;
                grdLineSections.DataBind();

                // No Records
                if (oLineSectionsInfo.dataTable.Rows.Count > 0)
                    Wuc_Paginacao1.Paging(oLineSectionsInfo.paging);
                else
                    Wuc_Paginacao1.Visible = false;
            }
            else
            {
                // Query failures are shown as a client-side error alert instead of being thrown.
                this.MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region "Event's"

        /// <summary>
        /// Reloads the current page first, then sorts only the rows just loaded, in a DataView, and
        /// rebinds the grid.
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e) // Order By colum
        {
            Interface_LoadLineSectionsList();

            string vSortDir = "ASC";
            // Null when the reload above failed, because no data source is set in that case and no
            // sort is done.
            DataTable dataTable = (DataTable)this.grdLineSections.DataSource;

            if (dataTable != null)
            {
                // Clicking the column already sorted flips the direction: LS_DESC clicked once
                // gives ASC, again DESC, then ASC again. A different column starts at ascending.
                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Ascending)
                    {
                        vSortDir = "DESC";
                        this.ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        vSortDir = "ASC";
                        this.ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    this.ViewState["SortDirection"] = SortDirection.Ascending;
                }

                DataView dataView = new DataView(dataTable);
                // Builds a sort string such as "LS_DESC DESC" from the column's sort expression
                // and the chosen direction.
                dataView.Sort = e.SortExpression + " " + vSortDir;

                this.grdLineSections.DataSource = dataView;
                this.grdLineSections.DataBind();
                // Stored after binding so the next click can compare its expression against it.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        /// <summary>
        /// HasGrid is set before LoadHeader runs. Any exception during setup or loading ends as an
        /// error alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;

                base.LoadHeader();

                // Add scripts for pop-up windows.
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");

                // Runs on every request, including postbacks, so the description text matches
                // whatever id the pop-up left in the hidden field.
                if (!string.IsNullOrEmpty(hidTranspProviderId.Value))
                    LoadTranspProviderDesc();
                if (!string.IsNullOrEmpty(hidLineDetailsId.Value))
                    LoadLineDetailsDesc();

                if (!this.Page.IsPostBack)
                {
                    //Buttons Set-up
                    imgTranspProviderSearch.ImageUrl = "~/Skin/" + this.MasterPage.SkinFolder + "/Img/ico_lista.gif";
                    // The pop-up receives the client ids of the hidden id field and the text box
                    // it should fill.
                    imgTranspProviderSearch.OnClientClick = "popUpSearchList('TransportProviderSearchPopUp.aspx" +
                                                            "?ParentFieldId=" + hidTranspProviderId.ClientID +
                                                            "&ParentFieldText="+ txtTranspProvider.ClientID +
                                                            "','TransportProviderSearchPopUp');";
                    imgTranspProviderClear.ImageUrl = "~/Skin/" + this.MasterPage.SkinFolder + "/Img/textfield_delete.png";

                    imgLineSearch.ImageUrl = "~/Skin/" + this.MasterPage.SkinFolder + "/Img/ico_lista.gif";
                    imgLineClear.ImageUrl = "~/Skin/" + this.MasterPage.SkinFolder + "/Img/textfield_delete.png";

                    // The first bind uses the paging control's current page; later binds come from
                    // filter, sort, paging or delete.
                    Interface_LoadLineSectionsList();

                }

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Looks up the provider by the hidden id and copies its description into the text box. If
        /// no row matches, the text box is left unchanged.
        /// </summary>
        private void LoadTranspProviderDesc()
        {
            DataTable dataTable;

            DataFieldCollection oItemFilter = new DataFieldCollection();
            oItemFilter.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderId.Value);

            dataTable = (DataTable)CYREVIA.Mercury.DataObjects.TransportProvider.List(LocalInstance.ConnectionInfo, oItemFilter).ReturnObject;
            if (dataTable.Rows.Count != 0)
                txtTranspProvider.Text = dataTable.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
        }

        /// <summary>
        /// Same lookup as LoadTranspProviderDesc, for the line id and its description.
        /// </summary>
        private void LoadLineDetailsDesc()
        {
            DataTable dataTable;

            DataFieldCollection oItemFilter = new DataFieldCollection();
            oItemFilter.Add(TableDefinitions.LineDetailsTd._LD_ID, hidLineDetailsId.Value);

            dataTable = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, oItemFilter).ReturnObject;
            if (dataTable.Rows.Count != 0)
                txtLine.Text = dataTable.Rows[0][TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Always restarts at page 1, so a narrower filter does not ask for a page beyond the
            // new result.
            Interface_LoadLineSectionsList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("LineSectionsForm.aspx");
        }

        /// <summary>
        /// Opens the line pop-up from the server so it can pass the selected provider id, or -1
        /// when none is chosen. A hidden value that is not numeric makes Convert.ToDecimal throw.
        /// </summary>
        protected void imgLineSearch_Click(object sender, EventArgs e)
        {
            decimal vTPId;
            if (string.IsNullOrEmpty(hidTranspProviderId.Value))
                vTPId = -1;
            else
                vTPId = Convert.ToDecimal(hidTranspProviderId.Value);

            String csname1 = String.Empty;

            csname1 = "<script type='text/javascript'>";
            csname1 +=
                "popUpSearchList('LineDetailsSearchPopUp.aspx" +
                    "?ParentFieldId=" + hidLineDetailsId.ClientID +
                    "&ParentFieldText=" + txtLine.ClientID +
                    "&TranspProviderId=" + vTPId +
                    "&ParentTransportProviderFieldId=" + hidTranspProviderId.ClientID +
                    "&ParentTransportProviderFieldDesc=" + txtTranspProvider.ClientID +
                    "','LineDetailsSearchPopUp');";
            csname1 += "</script>";

            // Registered under the key "Close" on the page type. A second block with the same type
            // and key in the same request is not added again.
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", csname1);
        }

        protected void imgLineClear_Click(object sender, EventArgs e)
        {
            txtLine.Text = string.Empty;
            hidLineDetailsId.Value = string.Empty;
        }

        /// <summary>
        /// Clearing the provider also clears the line text and id, so both filters are dropped
        /// together.
        /// </summary>
        protected void imgTranspProviderClear_Click(object sender, EventArgs e)
        {
            txtTranspProvider.Text = string.Empty;
            hidTranspProviderId.Value = string.Empty;

            txtLine.Text = string.Empty;
            hidLineDetailsId.Value = string.Empty;
        }

        /// <summary>
        /// CommandArgument is the row's index in the grid's current Rows. Both commands read the
        /// hidLdId and hidLsId hidden fields of that row as the composite key.
        /// </summary>
        protected void grdLineSections_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // Get Id from button.
                int vIndex = Convert.ToInt32(e.CommandArgument);

                // Get row from grid.
                GridViewRow vRow = grdLineSections.Rows[vIndex];

                /* Declare Local Variables */
                HiddenField hidldID = (HiddenField)vRow.FindControl("hidLdId");
                // LD_ID and LS_ID together identify the section; the edit form gets both values in
                // its query string.
                HiddenField hidLsID = (HiddenField)vRow.FindControl("hidLsId");

                /* Carrega Variáveis locais */
                String outURL = this.MasterPage.BaseURL + "Seltefen/LineConnection/LineSectionsForm.aspx" 
                    + "?RowEditLdId=" + hidldID.Value 
                    + "&RowEditLsId=" + hidLsID.Value
                ;
                // Response.Redirect ends the current response here, so no further handling of this
                // row command runs.
                Response.Redirect(outURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                // Get Id from button.
                int vIndex = Convert.ToInt32(e.CommandArgument);

                // Get row from grid.
                GridViewRow vRow = grdLineSections.Rows[vIndex];

                /* Declara variáveis locais */
                OperationResult oResult = new OperationResult();

                HiddenField hidldID = (HiddenField)vRow.FindControl("hidLdId");
                HiddenField hidLsID = (HiddenField)vRow.FindControl("hidLsId");

                /* Preenche coleção de dados */
                DataFieldCollection oItemIdentifier = new DataFieldCollection();
                oItemIdentifier.Add(TableDefinitions.LineSectionsTd._LD_ID, hidldID.Value);
                oItemIdentifier.Add(TableDefinitions.LineSectionsTd._LS_ID, hidLsID.Value);
                // Besides the LD_ID and LS_ID key, the current user's TruncName goes in under
                // LS_REGUSER with the delete request.
                oItemIdentifier.Add(TableDefinitions.LineSectionsTd._LS_REGUSER, SessionUser.TruncName);

                /* Exclui registro na base de dados */
                oResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineSections.Delete(LocalInstance.ConnectionInfo, oItemIdentifier);

                /* Trata Resultado */
                if (oResult.IsValid)
                {
                    // Rebinds the same page before showing the success messages, so the deleted
                    // row is gone from the grid behind the alert.
                    Interface_LoadLineSectionsList();
                    this.MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }


        /// <summary>
        /// Gives each data row's delete button a browser confirm built from the localized
        /// DeleteMessageConfirm resource. Answering no returns false and cancels the postback.
        /// </summary>
        protected void grdLineSections_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton eraseButton = (ImageButton)e.Row.FindControl("imbDelete");
                eraseButton.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }
        #endregion

        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// IPaging callback. The paging argument is not read; the grid reloads from the control's
        /// atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadLineSectionsList(this.Wuc_Paginacao1.atualpage);
        }
    }
}
