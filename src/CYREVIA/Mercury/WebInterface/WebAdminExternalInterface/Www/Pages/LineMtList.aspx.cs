/*
 * Shows a filterable, paged grid of lines and links to the form for adding one. On the first
 * request the page fills every filter drop-down and then loads page 1. Later, the filter button
 * reloads page 1, and the paging control, through IPaging.PopulateSource, reloads whatever page it
 * currently holds. Interface_LoadLines is the single query path. It turns the filled-in fields
 * into a DataFieldCollection, asks LineMT.List for one page of ten rows, binds the grid and hands
 * the returned paging data back to the pager. grdLines_RowDataBound then swaps each row's raw
 * status code for localized text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineMtList : BaseSeltefenPage, IPaging, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Gives the page a typed view of the current request's profile by casting Context.Profile
        /// to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        /// <summary>
        /// Exposes the HttpApplication that is handling the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These flags are set on every request, postbacks included, and always before
            // LoadHeader runs.
            this.HasGrid = true;
            this.HasMaskedInput = true;

            LoadHeader();

            // The combos are filled only on the first request. Each LoadCombo method starts with
            // Items.Clear, so refilling them on a postback would discard the user's selections
            // before Interface_LoadLines reads them.
            if (!Page.IsPostBack)
            {

                LoadComboLocation();
                LoadComboLineType();
                LoadComboStatus();
                LoadComboScope();
                LoadComboSection();
                LoadComboEmission();
                LoadComboGroupLinesValidator();
                LoadComboGroupLinesIntegration();


                // This runs after the combos are filled, so the first query reads their initial
                // selections. For most of them that is the "-1" placeholder, which adds no filter.
                Interface_LoadLines(1);
            }
        }

        protected void btnFilter_OnClick(object sender, EventArgs e)
        {
            // A new filter always starts on page 1, since the new result may have fewer pages.
            Interface_LoadLines(1);
        }

        protected void btnInsertLines_OnClick(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the current response, so nothing after this call runs
            // for the request.
            Response.Redirect(MasterPage.BaseURL + "Seltefen/Admin/Line/LineMtForm.aspx");
        }

        /// <summary>
        /// The paging argument is not read here. The page number comes from the pager control's
        /// atualpage, which the paging control is expected to have updated before calling back.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadLines(this.Wuc_Paginacao1.atualpage);
        }        

        #region | Private Methods |
        /// <summary>
        /// This overload reloads the pager's current page, so the grid keeps its position, unlike
        /// the filter button, which resets to page 1.
        /// </summary>
        private void Interface_LoadLines()
        {
            Interface_LoadLines(this.Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadLines(int pPage)
        {
            // The grid's source is cleared before the query, so a failed or throwing query never
            // binds rows left over from an earlier call in this request.
            grdLines.DataSource = null;

            OperationResult opResult = new OperationResult();
            Data data;

            // Only fields the user filled in are added to the collection. Empty text boxes and
            // drop-downs left on "-1" send nothing, so the query is not narrowed by that field.
            DataFieldCollection oDfc = new DataFieldCollection();

            try
            {

                if (!string.IsNullOrEmpty(txtID.Text))
                    oDfc.Add(TableDefinitions.LineMtTd._LM_ID, txtID.Text.DBToDecimal());

                // Text filters are upper-cased before they are added. For example, typing "centro"
                // in the short description sends "CENTRO".
                if (!string.IsNullOrEmpty(txtBasicDesc.Text))
                    oDfc.Add(TableDefinitions.LineMtTd._LM_DESCSHORT, txtBasicDesc.Text.ToUpper());

                if (!string.IsNullOrEmpty(txtDesc.Text))
                    oDfc.Add(TableDefinitions.LineMtTd._LM_DESC, txtDesc.Text.ToUpper());

                if (ddlLineTypes.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LT_CODE, ddlLineTypes.SelectedValue);

                if (ddlLocation.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LOC_CODE, ddlLocation.SelectedValue);

                if (!string.IsNullOrEmpty(txtRoute.Text))
                    oDfc.Add(TableDefinitions.LineMtTd._LM_VIADESC, txtRoute.Text.ToUpper());

                if (ddlStatus.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LM_STATUS, ddlStatus.SelectedValue);

                if (ddlScope.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LR_ID, ddlScope.SelectedValue);

                // The section combo has no "-1" placeholder, only "0" and "1", so this condition
                // always holds and a section value is always sent. On first load that value is
                // "0".
                if (ddlSection.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LM_SECTION, ddlSection.SelectedValue);

                if (ddlEmission.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._ISS_ID, ddlEmission.SelectedValue);

                if (!string.IsNullOrEmpty(txtExternalCode.Text))
                    oDfc.Add(TableDefinitions.LineMtTd._LM_EXTCODE, txtExternalCode.Text.ToUpper());

                if (ddlLinesGroupValidator.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LSG_ID, ddlLinesGroupValidator.SelectedValue);

                if (ddlGroupLineIntegration.SelectedValue != "-1")
                    oDfc.Add(TableDefinitions.LineMtTd._LG_ID_INTEG, ddlGroupLineIntegration.SelectedValue);




                // Asks for page pPage with a fixed page size of 10. The result wraps a Data object
                // holding both the rows and the paging details that the pager needs.
                opResult = WebAdminExternalInterfaces.LineMT.List(LocalInstance.ConnectionInfo, oDfc, pPage, 10);

                if (opResult.IsValid)
                {
                    data = (Data)opResult.ReturnObject;
                    grdLines.DataSource = data.dataTable;
                    grdLines.DataBind();
                    Wuc_Paginacao1.Paging(data.paging);

                    // When no rows match, the pager is hidden rather than showing an empty page
                    // range. It is shown again as soon as a later query returns rows.
                    if (data.dataTable.Rows.Count == 0)
                        Wuc_Paginacao1.Visible = false;
                    else
                        Wuc_Paginacao1.Visible = true;
                }
                else
                {
                    // An invalid result only raises a client-side alert, and the grid is not
                    // rebound in this branch.
                    MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the filters or querying, including the conversion
                // of the ID text, is reported as an alert instead of failing the page.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }


        /// <summary>
        /// Fills the location filter with active locations only, those whose status is "A". The
        /// placeholder is added first.
        /// </summary>
        private void LoadComboLocation()
        {

            var oDfc = new DataFieldCollection();
            ddlLocation.Items.Clear();
            // AppendDataBoundItems keeps the "-1" placeholder when DataBind adds the bound rows.
            // Without it, binding would replace the placeholder.
            ddlLocation.AppendDataBoundItems = true;
            ddlLocation.DataTextField = TableDefinitions.LocationsTd._LOC_DESC.Name;
            ddlLocation.DataValueField = TableDefinitions.LocationsTd._LOC_CODE.Name;
            ddlLocation.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            oDfc.Add(TableDefinitions.LocationsTd._LOC_STATUS, "A");
            // The result's IsValid is not checked here. The "as" cast yields null when
            // ReturnObject is not a DataTable.
            ddlLocation.DataSource = Locations.List(LocalInstance.ConnectionInfo, oDfc).ReturnObject as DataTable;
            ddlLocation.DataBind();
        }

        /// <summary>
        /// Unlike the location combo, this one binds only after IsValid passes. On failure the
        /// combo is left as it was and an alert is shown.
        /// </summary>
        private void LoadComboLineType()
        {
            DataFieldCollection oDfc = new DataFieldCollection();
            OperationResult opResult = new OperationResult();

            try
            {
                oDfc.Add(TableDefinitions.LineTypesTd._LT_STATUS, (RegStatus.Active.ToString()));
                opResult = LineTypes.List(oDfc, LocalInstance.ConnectionInfo);

                if (opResult.IsValid)
                {
                    ddlLineTypes.Items.Clear();
                    ddlLineTypes.AppendDataBoundItems = true;
                    ddlLineTypes.DataTextField = TableDefinitions.LineTypesTd._LT_DESC.Name;
                    ddlLineTypes.DataValueField = TableDefinitions.LineTypesTd._LT_CODE.Name;
                    ddlLineTypes.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlLineTypes.DataSource = opResult.ReturnObject as DataTable;
                    ddlLineTypes.DataBind();

                }
                else
                {
                    MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        private void LoadComboScope()
        {
            ddlScope.Items.Clear();
            ddlScope.AppendDataBoundItems = true;
            ddlScope.DataTextField = TableDefinitions.LineRangeTd._LR_DESC.Name;
            ddlScope.DataValueField = TableDefinitions.LineRangeTd._LR_ID.Name;
            ddlScope.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlScope.DataSource = LineRange.List(LocalInstance.ConnectionInfo).ReturnObject as DataTable;
            ddlScope.DataBind();
        }

        private void LoadComboSection()
        {
            try
            {
                ddlSection.Items.Clear();
                ddlSection.Items.Add(new ListItem(GetLocalResourceObject("SectionNormal").ToString(), "0"));
                ddlSection.Items.Add(new ListItem(GetLocalResourceObject("SectionSeccionada").ToString(), "1"));

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The issuer filter is bound with an empty DataFieldCollection, so Issuer.List receives no
        /// conditions. Issuers are shown by their short description.
        /// </summary>
        private void LoadComboEmission()
        {

            DataFieldCollection oDfc = new DataFieldCollection();
            ddlEmission.Items.Clear();
            ddlEmission.AppendDataBoundItems = true;
            ddlEmission.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
            ddlEmission.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            ddlEmission.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlEmission.DataSource = WebAdminExternalInterfaces.Issuer.List(oDfc, LocalInstance.ConnectionInfo).ReturnObject as DataTable;
            ddlEmission.DataBind();
        }

        /// <summary>
        /// Like the location combo, this one is limited to groups whose status is "A" and binds
        /// without an IsValid check.
        /// </summary>
        private void LoadComboGroupLinesIntegration()
        {
            DataFieldCollection oDfc = new DataFieldCollection();
            ddlGroupLineIntegration.Items.Clear();
            ddlGroupLineIntegration.AppendDataBoundItems = true;
            ddlGroupLineIntegration.DataTextField = TableDefinitions.LineGroupsTd._LG_DESC.Name;
            ddlGroupLineIntegration.DataValueField = TableDefinitions.LineGroupsTd._LG_ID.Name;
            ddlGroupLineIntegration.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            oDfc.Add(TableDefinitions.LineGroupsTd._LG_STATUS, "A");
            ddlGroupLineIntegration.DataSource = WebAdminExternalInterfaces.LineGroups.List(LocalInstance.ConnectionInfo, oDfc).ReturnObject as DataTable;
            ddlGroupLineIntegration.DataBind();
        }

        /// <summary>
        /// Binds every row LineSelectGroups.List returns. No status condition is passed here.
        /// </summary>
        private void LoadComboGroupLinesValidator()
        {
            ddlLinesGroupValidator.Items.Clear();
            ddlLinesGroupValidator.AppendDataBoundItems = true;
            ddlLinesGroupValidator.DataTextField = TableDefinitions.LineSelectGroupsTd._LSG_DESC.Name;
            ddlLinesGroupValidator.DataValueField = TableDefinitions.LineSelectGroupsTd._LSG_ID.Name;
            ddlLinesGroupValidator.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlLinesGroupValidator.DataSource = LineSelectGroups.List(LocalInstance.ConnectionInfo).ReturnObject as DataTable;
            ddlLinesGroupValidator.DataBind();
        }
        #endregion

        /// <summary>
        /// Cell index 4 assumes the status column is the fifth column in the grid markup, so
        /// reordering the columns means updating this index.
        /// </summary>
        protected void grdLines_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only the exact text "A" shows as active. Any other value, empty text included,
                // is shown with the inactive label.
                if (e.Row.Cells[4].Text == "A")
                    e.Row.Cells[4].Text = GetLocalResourceObject("status_A").ToString();
                else
                    e.Row.Cells[4].Text = GetLocalResourceObject("status_I").ToString();
            }
        }
    }
}
