/*
 * Lists EOD profiles in a paged grid, filtered by status, code and description. The first,
 * non-postback load fills the status combo and then clears the filters, which loads page 1. The
 * filter and clean buttons also reload page 1, while the paging control calls PopulateSource to
 * reload its current page with the filter values still in the controls. An Edit command redirects
 * to the profile form with the row's hidden id, and the insert button opens the form without one.
 * Most handlers show errors as script alerts through the master page instead of throwing them.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

//CYREVIA
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileList : BaseSeltefenPage, IPaging
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Always restarts at page 1 with the current filter values.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadGridProfile();
        }

        protected void btnClean_Click(object sender, EventArgs e)
        {
            Interface_CleanPage();
        }

        protected void bntInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("frmEodProfileForm.aspx");
        }

        #endregion

        #region Metods


        /// <summary>
        /// Resets the filters and reloads page 1. "-1" is the placeholder item added by
        /// LoadComboStatus, and the grid load treats it as no status filter. That item must already
        /// exist, because ListControl.SelectedValue throws when set to a value that is not in the
        /// list.
        /// </summary>
        private void Interface_CleanPage()
        {
            try
            {
                this.txtCode.Text = String.Empty;
                this.txtDescription.Text = String.Empty;
                this.ddlStatus.SelectedValue = "-1";
                this.Interface_LoadGridProfile();
            }
            catch (Exception ex)
            { ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.IconType.ERROR_SHORT_ICON); }
        }

        private void Interface_LoadPage()
        {
            try
            {
                base.HasMaskedInput = true;
                base.HasGrid = true;
                base.LoadHeader();

                // Only the first request fills the combo and loads the grid, so postbacks do not
                // add the status items again. LoadComboStatus must run before Interface_CleanPage,
                // which selects the "-1" item.
                if (!this.Page.IsPostBack == true)
                {
                    this.LoadComboStatus();
                    this.Interface_CleanPage();
                }
            }
            catch (Exception ex)
            { ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.IconType.ERROR_SHORT_ICON); }
        }
                
        /// <summary>
        /// Adds three items: "-1" means no filter, "A" is active and "I" is inactive. The same
        /// resource keys label the status column in gvProfiles_RowDataBound.
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), "A"));
                this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), "I"));
                this.ddlStatus.SelectedValue = "-1";

            }
            catch (Exception ex)
            { ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.IconType.ERROR_SHORT_ICON); }
        }

        /// <summary>
        /// Overload used by the filter and clean actions; it always asks for page 1.
        /// </summary>
        private void Interface_LoadGridProfile()
        {
            this.Interface_LoadGridProfile(1);            
        }

        /// <summary>
        /// Builds a filter collection holding only the fields the user filled, asks
        /// EodProfiles.List for the requested page using the configured page size, and binds the
        /// result. For example, status "A" with empty code and description gives a filter
        /// containing only _EPRF_STATUS.
        /// </summary>
        private void Interface_LoadGridProfile(int pPage)
        {
            try
            {
                Data lData;

                OperationResult lOperationResult = new OperationResult();
                DataFieldCollection lFilterTD = new DataFieldCollection();

                if (this.ddlStatus.SelectedValue != "-1")
                    lFilterTD.Add(TableDefinitions.EodProfilesTd._EPRF_STATUS, this.ddlStatus.SelectedValue);
                
                // The emptiness check trims the text, but the value added is the untrimmed text,
                // so surrounding spaces reach the filter.
                if(!String.IsNullOrEmpty(txtCode.Text.Trim()))
                    lFilterTD.Add(TableDefinitions.EodProfilesTd._EPRF_ID, this.txtCode.Text);

                if (!String.IsNullOrEmpty(txtDescription.Text.Trim()))
                    lFilterTD.Add(TableDefinitions.EodProfilesTd._EPRF_DESC, this.txtDescription.Text);

                // The PageSize setting goes through Convert.ToInt32, so a non-numeric setting
                // throws and ends in the catch alert.
                lOperationResult = EodProfiles.List(LocalInstance.ConnectionInfo, lFilterTD, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                // When the result is invalid, the grid and pager keep their previous contents and
                // only the error messages are shown.
                if (lOperationResult.IsValid)
                {
                    lData = (Data)lOperationResult.ReturnObject;

                    this.gvProfiles.DataSource = lData.dataTable;
                    this.gvProfiles.DataBind();
                    this.Wuc_Paginacao1.Paging(lData.paging);

                    // The pager is hidden when the returned page has no rows, for example when the
                    // filter matches nothing.
                    if (lData.dataTable.Rows.Count == 0)
                        this.Wuc_Paginacao1.Visible = false;
                    else
                        this.Wuc_Paginacao1.Visible = true;
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.IconType.ERROR_SHORT_ICON);
                }
            }
            catch (Exception ex)
            { ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.IconType.ERROR_SHORT_ICON); }
        }

        #endregion

        #region Methods grid

        /// <summary>
        /// CommandArgument is used as an index into gvProfiles.Rows, which holds only the rows of
        /// the page currently shown. That row's hidRowId hidden field supplies the profile id
        /// passed in the form's Profile query value.
        /// </summary>
        protected void gvProfiles_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "Edit")
                {
                    Int32 index = Convert.ToInt32(e.CommandArgument);
                    GridViewRow row = gvProfiles.Rows[index];
                    HiddenField lhiddenField = (HiddenField)row.FindControl("hidRowId");

                    // Builds an absolute URL from the master page's BaseURL, unlike the relative
                    // redirect in bntInsert_Click.
                    String lQueryString = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/Eod/frmEodProfileForm.aspx?Profile=" + lhiddenField.Value;
                    
                    Response.Redirect(lQueryString);
                }
            }
            catch (Exception ex)
            { ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.IconType.ERROR_SHORT_ICON); }
        }

        /// <summary>
        /// Replaces the raw status code with localized text, reusing the combo's resource strings
        /// for "A" and "I". Any other code leaves lblStatus unchanged.
        /// </summary>
        protected void gvProfiles_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.DataItem != null)
                    {
                        System.Data.DataRowView lDataRow = (System.Data.DataRowView)e.Row.DataItem;
                        Label lLabel = (Label)e.Row.FindControl("lblStatus");

                        switch (lDataRow[TableDefinitions.EodProfilesTd._EPRF_STATUS.Name].ToString())
                        {
                            case "A":
                                lLabel.Text = base.GetLocalResourceObject("ActiveStatusItemDropDownList").ToString();
                                break;
                            case "I":
                                lLabel.Text = base.GetLocalResourceObject("InactiveStatusItemDropDownList").ToString();
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            { ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.IconType.ERROR_SHORT_ICON); }
        }
        #endregion

        #region Metods Paging

        /// <summary>
        /// Paging callback from the pager. It reloads the page number held in
        /// Wuc_Paginacao1.atualpage and ignores the paging argument, using the filter values
        /// currently in the text boxes and the combo.
        /// </summary>
        public new void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadGridProfile(this.Wuc_Paginacao1.atualpage);
        }

        #endregion
     

    }
}
