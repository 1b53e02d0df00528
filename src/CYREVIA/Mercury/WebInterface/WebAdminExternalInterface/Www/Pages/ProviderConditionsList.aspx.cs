/*
 * Lists provider conditions in a paged grid and lets the user switch a row between active and
 * inactive or open its permissions form. On every request Interface_LoadPage reads the Software
 * query value into gSoftware, and the list is loaded only on the first request. After that, the
 * filter button, the row commands and the pager's PopulateSource rebind the grid. Each load first
 * calls GetSoftware, which puts the software id into hidSoftwareId. That id, together with the
 * description text, becomes the filter. RowDataBound and the Permissions redirect both add
 * gSoftware to the URLs they build.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebAdmin = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using Security = CYREVIA.Framework.Security.DAL.DataAccess;
using System.Drawing;
using CYREVIA.Mercury.Library.Class;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, Framework.DataBase.IPaging
    {
        #region [ Properties ]

        /// <summary>
        /// Casts the context's profile to the default profile type; the cast fails if another
        /// profile type is configured.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }


        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Raw Software query value for the current request, or null when absent. Page fields do
        /// not survive between requests, so it is re-read in Interface_LoadPage and GetSoftware.
        /// </summary>
        private string gSoftware;

        #endregion [ Properties ]

        #region [ Interface Methods ]

        private void Interface_LoadProviderConditionsList()

        {
            // Always starts at page 1, so the first load and a new filter never land on a page
            // that the new result may not have.
            this.Interface_LoadProviderConditionsList(1);
        }

        /// <summary>
        /// Rebinds the grid and pager for one page; the pager's atualpage supplies pPage when the
        /// current page is kept.
        /// </summary>
        private void Interface_LoadProviderConditionsList(int pPage)
        {
            // Must run before the filters are built, because the software filter takes its value
            // from hidSoftwareId, which this call fills.
            GetSoftware();

            try
            {
                OperationResult _Result = new OperationResult();
                DataFieldCollection _Filters = new DataFieldCollection();

                // Blank or whitespace-only text adds no filter; otherwise the text is uppercased
                // but not trimmed, e.g. " abc" is sent as " ABC".
                if (!String.IsNullOrEmpty(txtDescription.Text.Trim()))
                { _Filters.Add(DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION, txtDescription.Text.ToUpper()); }

                // Whether the software filter is added depends on the query value, but the value
                // sent is the id held in hidSoftwareId.
                if (!String.IsNullOrEmpty(gSoftware))
                { _Filters.Add(DataObjectsTd.ProviderConditionsTd._SF_ID, Convert.ToInt32(hidSoftwareId.Value)); }

                _Result =
                    DataObjects.DataObjects.ProviderConditions.List(
                        WebAdmin.LocalInstance.ConnectionInfo,
                        _Filters,
                        pPage,
                        Convert.ToInt32(WebAdmin.LocalInstance.ValidatedSettings.PageSize));
                // Only a valid result rebinds; an invalid one shows its errors as an alert and
                // leaves the grid as it was.
                if (_Result.IsValid)
                {
                    Framework.DataBase.Data _Data = (Framework.DataBase.Data)_Result.ReturnObject;
                    grdProviderConditions.DataSource = _Data.dataTable;
                    grdProviderConditions.DataBind();
                    Wuc_Paginacao1.Paging(_Data.paging);
                    // The pager is hidden when the requested page came back with no rows.
                    Wuc_Paginacao1.Visible = _Data.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(_Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }


        /// <summary>
        /// Maps the Software query value to a software code, with CorporateFacil checked before
        /// SaudeFacil (the codes the form maps it to), and stores the id from the first column of
        /// the first matching row in hidSoftwareId.
        /// </summary>
        private void GetSoftware()
       {
            if (!String.IsNullOrEmpty(Request.QueryString["Software"]))
            {
                gSoftware = Request.QueryString["Software"];
                DataFieldCollection lfiltro = new DataFieldCollection();
                // Contains matches the code anywhere in the query value, not only the whole value.
                if (gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.CorporateFacil.ToString()))
                { lfiltro.Add(DataObjects.TableDefinitions.SoftwaresTd._SF_COD, Library.Class.Softwares.Software_SF_COD.CorporateFacil.ToString()); }

                else if (gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()))
                { lfiltro.Add(DataObjects.TableDefinitions.SoftwaresTd._SF_COD, Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()); }


                // If neither code matched, lfiltro is empty when passed to the list call.
                OperationResult _Result = DataObjects.Softwares.List(lfiltro, WebAdmin.LocalInstance.ConnectionInfo);

                if (_Result.IsValid)
                {
                    System.Data.DataTable _List = (System.Data.DataTable)_Result.ReturnObject;

                    // With no row, hidSoftwareId keeps whatever value it already held, including
                    // one posted back with the form.
                    if (_List != null && _List.Rows.Count > 0)
                    {
                        hidSoftwareId.Value = _List.Rows[0].ItemArray[0].ToString();
                    }
                }


            }

        }

        private void Interface_LoadPage()
        {
            // Repeated here on every request, postbacks included, so that the row binding and the
            // redirect URLs see the Software value.
            if (!String.IsNullOrEmpty(Request.QueryString["Software"]))
            {
                gSoftware = Request.QueryString["Software"];
            }

            try
            {
                base.HasMaskedInput = true;
                base.HasGrid = true;

                base.LoadHeader();
                // On postbacks the list is not reloaded here; the button, row command and paging
                // handlers rebind it instead.
                if (!this.Page.IsPostBack)
                {
                    Wuc_Paginacao1.Visible = false;
                    this.Interface_LoadProviderConditionsList();


                }

                // The heading checks for the SIGSS code, which GetSoftware does not map; a value
                // containing it gets the PageH3Corporate resource, and any other value, or none,
                // gets PageH3.
                if (!String.IsNullOrEmpty(gSoftware) && gSoftware.Contains(Library.Class.Softwares.Software_SF_COD.SIGSS.ToString()))
                {
                    this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Corporate").ToString();

                }
                else
                {
                    this.MasterPage.PageH3 = GetLocalResourceObject("PageH3").ToString();

                }

                

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }

            
        }

       

      

        #endregion [ Interface Methods ]

        #region [ Form Events ]

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// A new filter restarts at page 1 through the parameterless overload.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadProviderConditionsList();
        }

        protected void grdProviderConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string redirectURL;

            try
            {
                // CommandArgument holds the row's index among the grid's current rows, and both
                // commands read hidRowId from that row.
                if (e.CommandName == "UpdateStatus")
                {
                    OperationResult _Result = new OperationResult();
                    DataFieldCollection _Filter = new DataFieldCollection();
                    GridViewRow _Row = grdProviderConditions.Rows[Convert.ToInt32(e.CommandArgument)];
                    HiddenField _HiddenField;

                    _HiddenField = (HiddenField)_Row.FindControl("hidRowId");
                    _Filter.Add(DataObjectsTd.ProviderConditionsTd._PC_ID, _HiddenField.Value.ToString());

                    _HiddenField = (HiddenField)_Row.FindControl("hidStatus");
                    // Toggles the status: Active becomes Inactive, and any other stored value,
                    // Inactive included, becomes Active.
                    _Filter.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS,
                        _HiddenField.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString()
                        );

                    _Filter.Add(DataObjectsTd.ProviderConditionsTd._PC_REGDATE, DateTime.Now);
                    _Filter.Add(DataObjectsTd.ProviderConditionsTd._PC_REGUSER, this.SessionUser.TruncName.Trim());
                    // The flag is sent as 1 along with id, status, date and user, so the save
                    // receives only these fields and no description.
                    _Filter.Add(DataObjectsTd.ProviderConditionsTd._FL_UPDONLYSTATUS, 1);

                    _Result = DataObjects.DataObjects.ProviderConditions.Save(
                        WebAdmin.LocalInstance.ConnectionInfo,
                        _Filter);

                    if (_Result.IsValid)
                    {
                        // Reloads the pager's current page so the user stays where they were, then
                        // reports success.
                        this.Interface_LoadProviderConditionsList(this.Wuc_Paginacao1.atualpage);
                        this.MasterPage.JavaScriptAlert(_Result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(_Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else if (e.CommandName == "Permissions")
                {
                    Int32 _FromIdx = Convert.ToInt32(e.CommandArgument);
                    GridViewRow _CurrentRow = grdProviderConditions.Rows[_FromIdx];
                    HiddenField _CodHiddenField;

                    _CodHiddenField = (HiddenField)_CurrentRow.FindControl("hidRowId");
                    // The name comes from the second cell's text, HTML-decoded and then
                    // URL-encoded; e.g. cell text "A &amp; B" becomes "A & B" and then "A+%26+B".
                    redirectURL = this.MasterPage.BaseURL +
                          String.Concat("Seltefen/Admin/ProviderConditions/SecurityObjectsXProviderCondForm.aspx?ProviderCondId=",
                              System.Web.HttpUtility.UrlEncode(_CodHiddenField.Value.ToString()), "&ProviderCondName=", System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.HtmlDecode(_CurrentRow.Cells[1].Text.Trim())), "&Software=" + System.Web.HttpUtility.UrlEncode(gSoftware));


                    Page.Response.Redirect(redirectURL.ToString());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void grdProviderConditions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows are skipped; only data rows carry a DataRowView.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    System.Data.DataRowView _Row = (System.Data.DataRowView)e.Row.DataItem;
                    ImageButton _Action = (ImageButton)e.Row.FindControl("imbStatus");
                    HyperLink _Link = (HyperLink)e.Row.FindControl("lnkEdit");

                    // Appends Software with '&', continuing the query string already in the link's
                    // NavigateUrl.
                    _Link.NavigateUrl = _Link.NavigateUrl + "&Software=" + System.Web.HttpUtility.UrlEncode(gSoftware);

                    _Action.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                    // Inactive rows are greyed and get the check icon with an activation prompt;
                    // all other rows get the delete icon with an inactivation prompt. Returning
                    // false from confirm cancels the postback.
                    if (_Row[DataObjectsTd.ProviderConditionsTd._PC_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
                    {
                        e.Row.ForeColor = Color.FromArgb(157, 157, 157);
                        _Action.ToolTip = GetLocalResourceObject("Status_I").ToString();
                        _Action.ImageUrl = "~/Images/check.gif";
                        _Action.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                    }
                    else
                    {
                        _Action.ToolTip = GetLocalResourceObject("Status_A").ToString();
                        _Action.ImageUrl = "~/Images/icon-delete.gif";
                        _Action.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                    }

                    // Looked up once per data row, for the same user and the same resource object
                    // id each time.
                    string _Permission = Security.Users.GetObjectPermission(
                        DataObjects.Instance.CreateDatabase(WebAdmin.LocalInstance.ConnectionInfo)
                        , Convert.ToInt32(this.SessionUser.Id)
                        , Convert.ToInt32(DataObjects.Extensions.DBToUInt16(GetLocalResourceObject("SO_ID_SECURITY"))));

                    _Action = (ImageButton)e.Row.FindControl("imbPermission");

                    // Only the exact string "0000" hides the permissions button; any other value
                    // leaves it shown.
                    if (_Permission == "0000")
                    { _Action.Style.Add("display", "none"); }

                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// The paging argument is not used; the page number is read from the pager control instead.
        /// </summary>
        void Framework.DataBase.IPaging.PopulateSource(Framework.DataBase.Data.Paging paging)
        {
            try
            {
                Interface_LoadProviderConditionsList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }



        #endregion [ Form Events ]


    }
}
