/*
 * Shows a paged, filterable grid of provider conditions for the software named in the Software
 * query-string value, and lets the user switch a condition between active and inactive or open its
 * permission form. Every load first reads Software into gSoftware. On the first request, and later
 * on filter, paging or a status change, Interface_LoadProviderConditionsList resolves the software
 * id through GetSoftware, queries one page of rows, binds the grid and updates the pager. Row
 * binding then styles each row by status, carries Software into the edit link and hides the
 * permission button when the user's permission string for a resource-named security object is
 * "0000".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using System.Web.Profile;
using System.Drawing;
using System.Web;
using System.Web.Mail;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataAccess;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Framework.Security;
using CYREVIA.Framework.Utility;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Security.DataObjects;
using System.Data;
using CYREVIA.Framework.Security.DAL.DataAccess;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Software query-string value, read again on every request because the field is not kept
        /// across postbacks. It filters the list, picks the page heading and is passed on in the
        /// edit and permission links.
        /// </summary>
        private string gSoftware;

        #region Control Events
        #region General Page/Controls Events

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Carregamentos

        /// <summary>
        /// A new filter always starts again from page 1 instead of the pager's current page.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Load search
            Interface_LoadProviderConditionsList();
        }

        #endregion

        #region Eventos da Grid

        #region grdProviderConditions

        /// <summary>
        /// grdProviderConditions_RowCommand
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewCommandEventArgs</param>
        protected void grdProviderConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Any exception from either command is shown to the user as a JavaScript alert instead
            // of propagating.
            try
            {
                if (e.CommandName == "UpdateStatus")
                {

                    OperationResult opResult = new OperationResult();
                    DataFieldCollection parameters = new DataFieldCollection();
                    // CommandArgument holds the index of the clicked row within the current grid
                    // page, so that row's hidden fields give the record id and its current status.
                    GridViewRow _Row = grdProviderConditions.Rows[Convert.ToInt32(e.CommandArgument)];
                    HiddenField _Hdn = (HiddenField)_Row.FindControl("hidRowId");

                    parameters.Add(DataObjectsTd.ProviderConditionsTd._PC_ID, _Hdn.Value.ToString());
                    _Hdn = (HiddenField)_Row.FindControl("hidStatus");
                    // The new status is the opposite of the stored one: a row whose hidden status
                    // equals Active is saved as Inactive, and any other value, Inactive included,
                    // is saved as Active.
                    parameters.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, (_Hdn.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString()));
                    parameters.Add(DataObjectsTd.ProviderConditionsTd._PC_REGDATE, DateTime.Now);
                    parameters.Add(DataObjectsTd.ProviderConditionsTd._PC_REGUSER, SessionUser.TruncName.Trim());
                    // Flag telling Save that this is a status-only update; besides the id and
                    // status, the parameters carry only the registration date and user.
                    parameters.Add(DataObjectsTd.ProviderConditionsTd._FL_UPDONLYSTATUS, 1);


                    opResult = DataObjects.DataObjects.ProviderConditions.Save(LocalInstance.ConnectionInfo, parameters);

                    if (opResult.IsValid)
                    {
                        // Reloads the page the pager is on, so the user stays on the same page and
                        // sees the changed row.
                        Interface_LoadProviderConditionsList(Wuc_Paginacao1.atualpage);
                        MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), 1);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), 0);
                    }
                }
                else if (e.CommandName == "Permissions")
                {
                    string url = "";
                    int gLine = Convert.ToInt32(e.CommandArgument);
                    GridViewRow grdRow = grdProviderConditions.Rows[gLine];

                    HiddenField hidProviderConditionsId = (HiddenField)grdRow.FindControl("hidRowId");

                    // The condition name is read from the row's second cell and HTML-decoded,
                    // because the grid renders cell text encoded. The id, the name and the
                    // Software value all go to the permission form, whose cancel button sends
                    // Software back to this list.
                    url = MasterPage.BaseURL + "Seltefen/Admin/ProviderConditions/SecurityObjectsXProviderCondForm.aspx?ProviderCondId=" + hidProviderConditionsId.Value.ToString() + "&ProviderCondName=" + HttpUtility.HtmlDecode(grdRow.Cells[1].Text.Trim()) + "&Software=" + gSoftware;

                    Page.Response.Redirect(url.ToString());
                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        protected void grdProviderConditions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows have no data item, so only data rows are styled.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    DataRowView _Row = (DataRowView)e.Row.DataItem;
                    ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                    HyperLink linkEdit = (HyperLink)e.Row.FindControl("lnkEdit");
                    // Appended with an ampersand, so the edit link's template URL is expected to
                    // already contain a query string.
                    linkEdit.NavigateUrl += "&Software=" + gSoftware;

                    imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                    // Inactive rows are greyed and their button shows the check icon and asks to
                    // activate. Every other status gets the delete icon and asks to inactivate.
                    // The confirm result is returned, so cancelling the dialog stops the postback.
                    if (_Row[DataObjectsTd.ProviderConditionsTd._PC_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
                    {
                        e.Row.ForeColor = Color.FromArgb(157, 157, 157);
                        imbStatus.ToolTip = GetLocalResourceObject("Status_I").ToString();
                        imbStatus.ImageUrl = "~/Images/check.gif";
                        imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                    }
                    else
                    {
                        imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                        imbStatus.ImageUrl = "~/Images/icon-delete.gif";
                        imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                    }

                    // Looks up the session user's permission string for the security object whose
                    // id is stored in the SO_ID_SECURITY resource. This lookup runs again for each
                    // data row bound.
                    string _Permissions = Users.GetObjectPermission(Instance.CreateDatabase(LocalInstance.ConnectionInfo), Convert.ToInt32(SessionUser.Id), GetLocalResourceObject("SO_ID_SECURITY").DBToUInt16());

                    ImageButton imbPermission = (ImageButton)e.Row.FindControl("imbPermission");
                    // Only a permission string of exactly "0000" hides the permission button, and
                    // it is hidden with CSS while still rendered. Any other value leaves it
                    // visible.
                    if (_Permissions == "0000") imbPermission.Style.Add("display", "none");

                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        #endregion

        #endregion

        #region Events Buttons
        /// <summary>
        /// btnBack_Click
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region Paginação
        /// <summary>
        /// Returns populated paging
        /// </summary>
        /// <param name="paging">Current Paging</param>
        void IPaging.PopulateSource(Data.Paging paging)
        {
            // The paging argument is ignored; the page number is read from the pager control
            // instead.
            try
            {
                Interface_LoadProviderConditionsList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }
        #endregion

        #endregion

        #region Methods

        #region Interface Methods

        /// <summary>
        /// Load Search
        /// </summary>
        private void Interface_LoadProviderConditionsList()
        {
            // Starts the list at page 1.
            Interface_LoadProviderConditionsList(1);
        }

        /// <summary>
        /// Load Search
        /// </summary>
        /// <param name="pPage"></param>
        private void Interface_LoadProviderConditionsList(int pPage)
        {
            // Runs outside the try block, so an exception while resolving the software propagates
            // to the caller instead of being alerted here.
            GetSoftware();

            try
            {
                OperationResult opResult = new OperationResult();
                DataFieldCollection parameters = new DataFieldCollection();

                // The emptiness test uses the trimmed text, but the value sent is the untrimmed
                // text in upper case. A description of only spaces adds no filter.
                if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                    parameters.Add(DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION, txtDescription.Text.ToUpper());

                // The software filter uses the id that GetSoftware stored in hidSoftwareId, not
                // gSoftware itself.
                if (!string.IsNullOrEmpty(gSoftware))
                    parameters.Add(DataObjectsTd.ProviderConditionsTd._SF_ID, Convert.ToInt32(hidSoftwareId.Value));

                // Returns one page of rows, sized by the PageSize setting, together with the
                // paging information the pager needs.
                opResult = DataObjects.DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (opResult.IsValid)
                {
                    Data _Data = (Data)opResult.ReturnObject;

                    grdProviderConditions.DataSource = _Data.dataTable;
                    grdProviderConditions.DataBind();
                    Wuc_Paginacao1.Paging(_Data.paging);
                    // The pager is shown only when the current page has rows.
                    Wuc_Paginacao1.Visible = (_Data.dataTable.Rows.Count > 0);
                }
                else
                {
                    MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), 0);
                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        #endregion

        #region General Methods

        /// <summary>
        /// Resolves the Software query value to a software id in hidSoftwareId. The value is
        /// matched by containment: if it contains the Expert code the search uses that code, else
        /// if it contains the Corporate code it uses that one, otherwise no code filter is added.
        /// The id is the first column of the first row returned. When nothing is found,
        /// hidSoftwareId keeps its previous value.
        /// </summary>
        private void GetSoftware()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["Software"]))
            {
                gSoftware = Request.QueryString["Software"];
                DataFieldCollection parameters = new DataFieldCollection();

                if (gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.Expert.ToString()))
                    parameters.Add(TableDefinitions.SoftwaresTd._SF_COD, Library.Class.Softwares.Software_SF_COD.Expert.ToString());

                else if (gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.Corporate.ToString()))
                    parameters.Add(TableDefinitions.SoftwaresTd._SF_COD, Library.Class.Softwares.Software_SF_COD.Corporate.ToString());

                OperationResult _Result = DataObjects.Softwares.List(parameters, LocalInstance.ConnectionInfo);

                if (_Result.IsValid)
                {
                    System.Data.DataTable dataTable = (System.Data.DataTable)_Result.ReturnObject;

                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        hidSoftwareId.Value = dataTable.Rows[0].ItemArray[0].ToString();
                    }
                }
            }

        }

        /// <summary>
        /// Load PAge
        /// </summary>
        private void Interface_LoadPage()
        {
            // Read before the other steps so that grid events raised later in the same request see
            // the Software value.
            if (!string.IsNullOrEmpty(Request.QueryString["Software"]))
                gSoftware = Request.QueryString["Software"];

            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                LoadHeader();

                // The grid is filled here only on the first request. On postbacks it is refilled
                // by the filter, paging and status handlers.
                if (!Page.IsPostBack)
                {
                    Wuc_Paginacao1.Visible = false;
                    Interface_LoadProviderConditionsList();
                }

                // The heading depends on whether the Software value contains the Expert code; with
                // no Software value the default PageH3 resource is used.
                if (!string.IsNullOrEmpty(gSoftware) && gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.Expert.ToString()))
                    MasterPage.PageH3 = GetLocalResourceObject("PageH3Corporate").ToString();

                else
                    MasterPage.PageH3 = GetLocalResourceObject("PageH3").ToString();
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message, 0);
            }
        }

        #endregion

        #endregion
    }
}
