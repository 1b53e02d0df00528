/*
 * Searches condominium records by description, shows them in a paged grid and toggles each record
 * between active and inactive. A search and each page change go through Interface_LoadImagesList,
 * which reads the search box, calls Condo.List with the page number and the configured page size,
 * binds grdCondo and passes the paging data to Wuc_Paginacao1. The row commands either redirect to
 * the form with the row's id or flip its status through Condo.Save and reload the current page.
 * grdImages_RowDataBound sets each row's status button to suit the record's current state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Data = CYREVIA.Framework.DataBase.Data;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using WuAppConfig = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CondomínioList : BaseSeltefenPage, Framework.DataBase.IPaging
    {
        #region Interface

        /// <summary>
        /// A new search always starts at page 1.
        /// </summary>
        private void Interface_LoadImagesList()
        {
            Interface_LoadImagesList(1);
        }
        /// <summary>
        /// pPage is passed straight to Condo.List, with 1 as the first page.
        /// </summary>
        private void Interface_LoadImagesList(Int32 pPage)
        {

            try
            {

                OperationResult operationResult = new OperationResult();
                DataFieldCollection data = new DataFieldCollection();


                // The search text is read again on every call, including paging and the reload
                // after a status toggle, so editing the box and then paging searches with the new
                // text.
                if (!string.IsNullOrEmpty(this.txtDesc.Text.Trim()))
                {
                    // The search text is uppercased, just as the form page uppercases descriptions
                    // when it saves them.
                    data.Add(TableDefinitions.CondoTd._CND_DESC, this.txtDesc.Text.ToUpper());

                    // The status field is present in the filter but blank.
                    data.Add(TableDefinitions.CondoTd._CND_STATUS, string.Empty);

                    // PageSize is converted on every call, and a non-numeric setting throws into
                    // the catch below.
                    operationResult = WebAdminExternalInterfaces.Condo.List(WuAppConfig.ConnectionInfo, data, pPage, Convert.ToInt32(WuAppConfig.ValidatedSettings.PageSize));
                    if (operationResult.IsValid)
                    {
                        Data images = (Data)operationResult.ReturnObject;

                        this.grdCondo.DataSource = images.dataTable;

                        this.grdCondo.DataBind();

                        Wuc_Paginacao1.Paging(images.paging);

                        this.grdCondo.Visible = true;

                        // When no rows come back the pager is hidden while the grid stays visible.
                        this.Wuc_Paginacao1.Visible = (images.dataTable.Rows.Count > 0);
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    // An empty search clears and hides both the grid and the pager, then shows the
                    // required-field alert.
                    this.grdCondo.DataSource = null;

                    this.grdCondo.Visible = false;

                    this.Wuc_Paginacao1.Visible = false;

                    this.MasterPage.JavaScriptAlert("O campo Nome é obrigatório.", MasterPages.BaseMaster.JavaScriptAlertType.Error);

                }

            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        #endregion

        #region Events

        protected void grdImages_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            try
            {

                // CommandArgument is the row's index within the grid's current page, and it is
                // used to find that row and its hidden id.
                if (e.CommandName == "Edit")
                {
                    String url;

                    Int32 index = Convert.ToInt32(e.CommandArgument);

                    GridViewRow row = grdCondo.Rows[index];

                    HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                    // The form page reads RowEditId on its first load and opens in update mode.
                    url = string.Concat(this.MasterPage.BaseURL, "Seltefen/Admin/Condomínio/CondomínioForm.aspx?RowEditId=" + hidRowId.Value.ToString());

                    Response.Redirect(url);

                }
                else if (e.CommandName == "UpdateStatus")
                {

                    OperationResult operationResult = new OperationResult();
                    DataFieldCollection data = new DataFieldCollection();

                    GridViewRow row = grdCondo.Rows[Convert.ToInt32(e.CommandArgument)];

                    HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");
                    // Every value here comes from the row's hidden fields as bound at the last
                    // load, not from a fresh database read.
                    data.Add(TableDefinitions.CondoTd._CND_ID, hidRowId.Value.ToString());

                    hidRowId = (HiddenField)row.FindControl("hidRowDesc");
                    data.Add(TableDefinitions.CondoTd._CND_DESC, hidRowId.Value.ToString());


                    hidRowId = (HiddenField)row.FindControl("hidStatus");

                    // The status flips from Active to Inactive, and any other value becomes
                    // Active: "Inactive" gives "Active", and so does an unexpected value.
                    data.Add(TableDefinitions.CondoTd._CND_STATUS, hidRowId.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString());


                    data.Add(TableDefinitions.CondoTd._CND_REGDATE, DateTime.Now);
                    data.Add(TableDefinitions.CondoTd._CND_REGUSER, SessionUser.TruncName);
                    // "1" marks a status-only save, unlike the 0 the form sends; the id,
                    // description, date and user are still included.
                    data.Add(TableDefinitions.CondoTd._FL_UPDONLYSTATUS, "1");

                    //--Execute operation

                    operationResult = WebAdminExternalInterfaces.Condo.Save(WuAppConfig.ConnectionInfo, data);

                    //--Process operation result

                    if (operationResult.IsValid)
                    {

                        // The current page is reloaded first so the grid shows the new status and
                        // button before the success alert.
                        Interface_LoadImagesList(Wuc_Paginacao1.atualpage);

                        this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }

                }

            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;

                HasGrid = true;

                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    // The pager stays hidden until the first search binds data.
                    this.Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        protected void grdImages_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            try
            {
                // Header, footer and pager rows are skipped; only data rows carry the status
                // controls.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    DataRowView dr = (DataRowView)e.Row.DataItem;

                    ImageButton imb = (ImageButton)e.Row.FindControl("imbStatus");
                    ImageButton ibalter = (ImageButton)e.Row.FindControl("btnAlter");


                    imb.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                    // Inactive rows are greyed, show a check image that reactivates them and lose
                    // the edit button. Active rows show the delete icon, which inactivates them.
                    if (dr[TableDefinitions.CondoTd._CND_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
                    {
                        e.Row.ForeColor = System.Drawing.Color.FromArgb(157, 157, 157);

                        imb.ToolTip = GetLocalResourceObject("Status_I").ToString();

                        imb.ImageUrl = "~/Images/check.gif";

                        // If the user cancels the confirm, it returns false and the postback does
                        // not happen.
                        imb.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                        ibalter.Visible = false;
                    }
                    else
                    {
                        imb.ToolTip = GetLocalResourceObject("Status_A").ToString();

                        imb.ImageUrl = "~/Images/icon-delete.gif";

                        imb.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");


                    }
                }
            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        protected void btnResearch_Click(object sender, EventArgs e)
        {
            Interface_LoadImagesList();
        }

        #endregion
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #region Paging

        /// <summary>
        /// Implements IPaging by ignoring the paging argument and reloading at the pager's
        /// atualpage with the current search text.
        /// </summary>
        public void PopulateSource(Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadImagesList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

    }
}
