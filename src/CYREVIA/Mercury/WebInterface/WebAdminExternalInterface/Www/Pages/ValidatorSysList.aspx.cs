/*
 * Lists validator system records in a paged grid that can be filtered by ID, description, status,
 * issuer and key type. On the first request the three dropdowns are filled, status defaults to
 * active, and page 1 is loaded; later requests rebuild the list only through button, grid and
 * paging events. The filter button reloads from page 1, and the clear button resets the filters
 * and reloads. Each grid row either redirects to the edit form or flips the record's status, saves
 * it and reloads the current page. In every dropdown the value "-1" means "no filter".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// IPaging contributes PopulateSource, which reloads the grid at the page held by
    /// Wuc_Paginacao1.
    /// </summary>
    public class ValidatorSysList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region __ memberwise ______________________________________________

        #region __| controls |________

        protected Literal litID;
        protected TextBox txtID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litIssuer;
        protected DropDownList ddlIssuer;
        protected Literal litKeyType;
        protected DropDownList ddlKeyType;
        protected Button btnFilter;
        protected Button btnClear;
        protected Button btnInsert;
        protected GridView grdValidatorSys;
        /// <summary>
        /// The paging control whose atualpage is reused when reloading after a status change and in
        /// PopulateSource; it is hidden whenever a load returns no rows.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion __| controls |________

        #region __| protected properties |________

        /// <summary>
        /// Profile from current context.
        /// </summary>
        protected DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the context profile is not a DefaultProfile.
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// HttpApplication object from current clients request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion __| protected properties |________

        #endregion __ memberwise ______________________________________________

        #region __ methods ____________________________________________________

        #region _ load combos ______________________

        /// <summary>
        /// Load combo of status.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            // The placeholder keeps the value "-1", which Interface_LoadValidatorSysList skips;
            // the status values are RegStatus names from ToString, the same strings compared in
            // the grid events.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// Load combo of issuers.
        /// </summary>
        private void LoadComboIssuer()
        {
            DataFieldCollection filter = new DataFieldCollection();
            OperationResult result = new OperationResult();

            try
            {
                // Only issuers whose status is active are offered for filtering.
                filter.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
                result = WebAdminExternalInterfaces.Issuer.List(filter, LocalInstance.ConnectionInfo);

                if (result.IsValid)
                {
                    ddlIssuer.Items.Clear();
                    // AppendDataBoundItems lets the placeholder added before DataBind survive
                    // binding, and the Items.Clear above keeps repeated calls from piling up
                    // duplicates.
                    ddlIssuer.AppendDataBoundItems = true;
                    ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    // ReturnObject is cast to a DataTable whose columns must match the
                    // short-description and ID field names set above.
                    ddlIssuer.DataSource = (DataTable)result.ReturnObject;
                    ddlIssuer.DataBind();
                }
                else
                {
                    // On failure the dropdown keeps whatever items it had, and the error is shown
                    // as an alert; the catch below likewise keeps one failing combo from stopping
                    // the others in Interface_LoadPage.
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Load combo of key type.
        /// </summary>
        private void LoadComboKeyType()
        {
            DataFieldCollection filter = new DataFieldCollection();
            OperationResult result = new OperationResult();

            try
            {
                filter.Add(TableDefinitions.KeyTypesTd._KT_STATUS, RegStatus.Active.ToString());
                // Unlike Issuer.List, this call takes the connection first and the filter second.
                result = WebAdminExternalInterfaces.Applications.GetKeyTypes(LocalInstance.ConnectionInfo, filter);

                if (result.IsValid)
                {
                    ddlKeyType.Items.Clear();
                    ddlKeyType.AppendDataBoundItems = true;
                    ddlKeyType.DataTextField = TableDefinitions.KeyTypesTd._KT_DESC.Name;
                    ddlKeyType.DataValueField = TableDefinitions.KeyTypesTd._KT_CODE.Name;
                    ddlKeyType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlKeyType.DataSource = (DataTable)result.ReturnObject;
                    ddlKeyType.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion _ load combos ______________________

        #region _ load ______________

        /// <summary>
        /// Load the ValidatorSys list.
        /// </summary>
        private void Interface_LoadValidatorSysList()
        {
            // Always starts at page 1, so a new filter or a reset never lands on a page past the
            // end of the new result.
            Interface_LoadValidatorSysList(1);
        }

        /// <summary>
        /// Load the ValidatorSys list filter by the passed page.
        /// </summary>
        /// <param name="pPage">The page to filter.</param>
        private void Interface_LoadValidatorSysList(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection filter = new DataFieldCollection();
            Data data;

            // Trim only decides whether the box is empty; the untrimmed text is what gets
            // filtered, so "  " adds nothing but " 12" is sent as " 12".
            if (!String.IsNullOrEmpty(txtID.Text.Trim()))
                filter.Add(TableDefinitions.ValidatorSysTd._VST_ID, txtID.Text);

            if (!String.IsNullOrEmpty(txtDescription.Text.Trim()))
                filter.Add(TableDefinitions.ValidatorSysTd._VST_DESC, txtDescription.Text);

            // "-1" is the placeholder value every combo was loaded with, meaning no condition on
            // that column.
            if (ddlStatus.SelectedValue != "-1")
                filter.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, ddlStatus.SelectedValue);

            if (ddlIssuer.SelectedValue != "-1")
                filter.Add(TableDefinitions.ValidatorSysTd._ISS_ID, ddlIssuer.SelectedValue);

            if (ddlKeyType.SelectedValue != "-1")
                filter.Add(TableDefinitions.ValidatorSysTd._KT_CODE, ddlKeyType.SelectedValue);

            // No try block here, so an exception, such as a non-numeric PageSize in
            // Convert.ToInt32, becomes an alert only when called from Interface_ClearPage or
            // Interface_LoadPage.
            result = WebAdminExternalInterfaces.ValidatorSys.List(LocalInstance.ConnectionInfo, filter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (result.IsValid)
            {
                // The returned Data object carries both the rows for this page and the paging
                // details passed to the pager.
                data = (Data)result.ReturnObject;
                grdValidatorSys.DataSource = data.dataTable;
                grdValidatorSys.DataBind();
                Wuc_Paginacao1.Paging(data.paging);
                // The pager is shown only when the page has rows; a search returning 0 rows hides
                // it.
                Wuc_Paginacao1.Visible = (data.dataTable.Rows.Count > 0);
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion _ load ______________

        #region _ others ______________

        /// <summary>
        /// Clear the page.
        /// </summary>
        private void Interface_ClearPage()
        {
            try
            {
                txtID.Text = String.Empty;
                // Clearing sets status back to Active, not the placeholder, matching the default
                // of the first load.
                ddlStatus.SelectedValue = RegStatus.Active.ToString();
                txtDescription.Text = String.Empty;
                ddlIssuer.SelectedIndex = 0;
                ddlKeyType.SelectedIndex = 0;
                Interface_LoadValidatorSysList();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Load page operation.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, postbacks included, before LoadHeader
                // runs.
                HasMaskedInput = true;
                HasGrid = true;

                LoadHeader();

                // Combos and the first list are built only on the first request; postbacks rely on
                // the state ASP.NET restores for the controls.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboIssuer();
                    LoadComboKeyType();
                    Wuc_Paginacao1.Visible = false;
                    // The default is set after LoadComboStatus so the Active item exists, making
                    // the first list show active records only.
                    ddlStatus.SelectedValue = RegStatus.Active.ToString();
                    Interface_LoadValidatorSysList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion _ others ______________

        #endregion __ methods ____________________________________________________

        #region __ events _____________________________________________________

        #region _ common events ______________

        /// <summary>
        /// On page load event.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// On btnFilter click event.
        /// </summary>
        protected void btnFilter_Click(Object sender, EventArgs e)
        {
            Interface_LoadValidatorSysList();
        }

        /// <summary>
        /// On btnClear click event.
        /// </summary>
        protected void btnClear_Click(Object sender, EventArgs e)
        {
            Interface_ClearPage();
        }

        /// <summary>
        /// On btnInsert click event.
        /// </summary>
        protected void btnInsert_Click(Object sender, EventArgs e)
        {
            // Uses a path relative to the current page, whereas the edit command builds its URL
            // from MasterPage.BaseURL.
            Response.Redirect("ValidatorSysForm.aspx");
        }

        #endregion _ common events ______________

        #region _ grid events ______________

        protected void grdValidatorSys_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            String redirectUrl;
            Int32 rowIndex;
            GridViewRow row;
            OperationResult result;
            DataFieldCollection dataFields;
            HiddenField hidden;

            // CommandArgument is read as the row index within the current grid page.
            if (e.CommandName == "Edit")
            {
                rowIndex = Convert.ToInt32(e.CommandArgument);
                row = grdValidatorSys.Rows[rowIndex];
                // The edit ID comes from the text of the first cell, so column 0 must show the
                // record ID; the status command reads hidRowId instead.
                redirectUrl = MasterPage.BaseURL + "Seltefen/Admin/ValidatorSys/ValidatorSysForm.aspx?RowEditId=" + row.Cells[0].Text;
                Response.Redirect(redirectUrl);
            }
            else if (e.CommandName == "UpdateStatus")
            {
                result = new OperationResult();
                dataFields = new DataFieldCollection();

                rowIndex = Convert.ToInt32(e.CommandArgument);
                row = grdValidatorSys.Rows[rowIndex];

                hidden = (HiddenField)row.FindControl("hidRowId");
                dataFields.Add(TableDefinitions.ValidatorSysTd._VST_ID, hidden.Value.ToString());

                hidden = (HiddenField)row.FindControl("hidStatus");
                // Toggles the status: a row stored as Active is saved as Inactive, and any other
                // value, Inactive included, is saved as Active.
                dataFields.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, hidden.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString());
                dataFields.Add(TableDefinitions.ValidatorSysTd._VST_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.ValidatorSysTd._VST_REGUSER, SessionUser.TruncName);
                // The "1" flag is sent with the ID, new status, timestamp and current user's
                // TruncName to SaveRegister.
                dataFields.Add(TableDefinitions.ValidatorSysTd._FL_UPDONLYSTATUS, "1");

                result = WebAdminExternalInterfaces.ValidatorSys.SaveRegister(LocalInstance.ConnectionInfo, dataFields);

                if (result.IsValid)
                {
                    // Reloads at the pager's current page so the user stays where the toggle was
                    // made, then shows the save messages as a success alert.
                    Interface_LoadValidatorSysList(Wuc_Paginacao1.atualpage);
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Styles each data row from its bound values; header, footer and pager rows are left
        /// alone.
        /// </summary>
        protected void grdValidatorSys_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            DataRowView rowView;
            ImageButton imageButton;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                rowView = (DataRowView)e.Row.DataItem;

                // Assumes every data row has an ImageButton named imbStatus; the inline style
                // overrides sizing and float for it.
                imageButton = (ImageButton)e.Row.FindControl("imbStatus");
                imageButton.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // Inactive rows are greyed to RGB (157, 157, 157) and get the check icon with an
                // activate prompt; every other status gets the delete icon with an inactivate
                // prompt.
                if (rowView[TableDefinitions.ValidatorSysTd._VST_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
                {
                    e.Row.ForeColor = Color.FromArgb(157, 157, 157);
                    imageButton.ToolTip = GetLocalResourceObject("Status_I").ToString();
                    imageButton.ImageUrl = "~/Images/check.gif";
                    // The onclick returns the confirm result, so choosing Cancel stops the
                    // postback and RowCommand never runs.
                    imageButton.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                }
                else
                {
                    imageButton.ToolTip = GetLocalResourceObject("Status_A").ToString();
                    imageButton.ImageUrl = "~/Images/icon-delete.gif";
                    imageButton.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                }

                // Security type codes "0", "1" and "2" replace the text of cell 3 with localized
                // labels; any other value keeps the bound text.
                switch (rowView[TableDefinitions.ValidatorSysTd._VST_SECTYPE.Name].ToString())
                {
                    case "0":
                        e.Row.Cells[3].Text = GetLocalResourceObject("SecType_0").ToString();
                        break;

                    case "1":
                        e.Row.Cells[3].Text = GetLocalResourceObject("SecType_1").ToString();
                        break;

                    case "2":
                        e.Row.Cells[3].Text = GetLocalResourceObject("SecType_2").ToString();
                        break;
                }
            }
        }

        #endregion _ grid events ______________

        #region _ paging ______________

        /// <summary>
        /// The paging argument is not used; the page number is taken from Wuc_Paginacao1.atualpage,
        /// so the pager must update it before calling.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadValidatorSysList(Wuc_Paginacao1.atualpage);
        }

        #endregion _ paging ______________

        #region _ others ______________

        /// <summary>
        /// Navigation back is left entirely to the base page's GoBackPage.
        /// </summary>
        protected void btnBack_Click(Object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        #endregion _ others ______________

        #endregion __ events _____________________________________________________
    }
}
