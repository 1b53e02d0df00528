/*
 * Lists external users in a paged grid that can be filtered by login, login type, email and
 * status. On the first request it fills both drop-downs and shows page 1 with no filter. The
 * filter button reloads page 1 from the current control values, and the paging user control calls
 * back through PopulateSource to load the page it holds. Grid row commands either redirect to the
 * edit form with the row's hidden id, or delete by numeric id, then reload page 1 and alert the
 * outcome. Failures from listing, deleting and page setup appear as JavaScript alerts through the
 * master page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ExternalUserList : BaseSeltefenPage, IPaging
    {
         #region Controls

        protected Literal litLogin;
        protected TextBox txtLogin;
        protected Literal litLoginType;
        protected DropDownList ddlLoginType;
        protected Literal litEmail;
        protected TextBox txtEmail;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Button btnFilter;
        protected Button btnInsert;
        protected GridView grdExternalUser;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region "Metodos"

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("optionSelectAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("optionSelectActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("optionSelectBlocked").ToString(), "T"));
            ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("optionSelectInactive").ToString(), "I"));
        }

        private void LoadComboLoginType()
        {
            ddlLoginType.Items.Clear();
            // AppendDataBoundItems keeps the "-1" prompt item added below when DataBind runs,
            // instead of replacing it with the bound rows.
            ddlLoginType.AppendDataBoundItems = true;
            ddlLoginType.DataValueField = TableDefinitions.ExternalUserTd._EUSR_TYPE;
            ddlLoginType.DataTextField = TableDefinitions.ExternalUserTd._EUSR_TYPE_DESC;
            ddlLoginType.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlLoginType.DataSource = ExternalUser.EusrTypeList().ReturnObject;
            ddlLoginType.DataBind();
        }

        /// <summary>
        /// Interface_LoadExternalUserList
        /// </summary>
        private void Interface_LoadExternalUserList()
        {
            Interface_LoadExternalUserList(1);
        }

        /// <summary>
        /// Adds a filter only for non-blank text boxes and drop-downs not on "-1", so empty fields
        /// place no restriction. Blankness is tested on the trimmed text, but the untrimmed text is
        /// sent. For example, a login of "  " with both lists on "-1" gives an empty collection and
        /// lists every user. The page size comes from the validated settings.
        /// </summary>
        private void Interface_LoadExternalUserList(int pPage)
        {
            OperationResult lResult = new OperationResult();

            DataFieldCollection params_ = new DataFieldCollection();

            if (!string.IsNullOrEmpty(txtLogin.Text.Trim())) params_.Add(TableDefinitions.ExternalUserTd._EUSR_LOGIN, txtLogin.Text);
            if (ddlLoginType.SelectedValue != "-1") params_.Add(TableDefinitions.ExternalUserTd._EUSR_TYPE, ddlLoginType.SelectedValue);
            if (!string.IsNullOrEmpty(txtEmail.Text.Trim())) params_.Add(TableDefinitions.ExternalUserTd._EUSR_EMAIL, txtEmail.Text);
            if (ddlStatus.SelectedValue != "-1") params_.Add(TableDefinitions.ExternalUserTd._EUSR_STATUS, ddlStatus.SelectedValue);

            lResult = ExternalUser.List(LocalInstance.ConnectionInfo, params_, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                Data resultData = (Data)lResult.ReturnObject;

                grdExternalUser.DataSource = resultData.dataTable;
                grdExternalUser.DataBind();

                // The pager takes the paging data returned with the rows and is hidden when the
                // current page has no rows.
                Wuc_Paginacao1.Paging(resultData.paging);

                if (resultData.dataTable.Rows.Count == 0)
                    Wuc_Paginacao1.Visible = false;
                else
                    Wuc_Paginacao1.Visible = true;
            }
            else
            {
                // On failure the grid is not rebound, so it keeps its earlier content.
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages());
            }
        }

        /// <summary>
        /// Interface_LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/ExternalUser/ExternalUserList.js");
                // HasGrid is set before LoadHeader runs.
                HasGrid = true;

                base.LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                          
                // Combos and the first listing are loaded only on the initial request, so
                // postbacks do not reset the user's filter selections before the event handlers
                // read them.
                if(!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboLoginType();

                    Interface_LoadExternalUserList();
                }
            }
            catch (Exception ex)
            {
                // Any exception during setup is shown to the user as an alert and is not rethrown.
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region "Eventos"

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();           
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts again at page 1.
            Interface_LoadExternalUserList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("ExternalUserForm.aspx");
        }

        protected void grdExternalUser_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string LURLRedirect;

            // For Edit, CommandArgument is read as an index into the grid's current rows, and the
            // record id comes from that row's hidRowId hidden field.
            if (e.CommandName == "Edit")
            {
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = this.grdExternalUser.Rows[rowIndex];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");
                
                LURLRedirect = MasterPage.BaseURL + ("Seltefen/ExternalUser/ExternalUserForm.aspx?RowEditId=" + hidRowId.Value);

                Response.Redirect(LURLRedirect);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult LibOpNounit = new OperationResult ();

                decimal Id;
                // For DeleteRow, CommandArgument is parsed as the decimal id. A non-numeric
                // argument skips the delete and records a REGISTER_NON_EXISTS exception on the
                // result.
                if (decimal.TryParse(e.CommandArgument.ToString(), out Id))
                {
                    DataFieldCollection fparams = new DataFieldCollection();
                    fparams.Add(TableDefinitions.ExternalUserTd._EUSR_ID, Id);

                    LibOpNounit = ExternalUser.Delete(LocalInstance.ConnectionInfo, fparams);
                }
                else
                    LibOpNounit.OperationException = new SerializableException (new Exception ("REGISTER_NON_EXISTS"));

                if (LibOpNounit.IsValid)
                {
                    // The list reloads at page 1 before the success message is shown.
                    Interface_LoadExternalUserList();
                    MasterPage.JavaScriptAlert(LibOpNounit.GetOperationMessages(), 1);
                }
                else
                {
                    MasterPage.JavaScriptAlert(LibOpNounit.GetErrorMessages());
                }
            }
        }

        protected void grdExternalUser_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");

                // The resource text is placed between single quotes in a confirm call. Returning
                // false from the click cancels the delete postback.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        #endregion

        #region >> Paging  <<
        /// <summary>
        /// This is the IPaging callback. It reloads the pager's atualpage using whatever the filter
        /// controls currently hold.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {

            Interface_LoadExternalUserList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
