/*
 * Shows a paged, filterable list of document protocols for administration. On the first request it
 * fills the card design, protocol type and status drop-downs, defaults status to Active and loads
 * page 1. Search, Cancel and the paging control (through IPaging.PopulateSource) all reload the
 * grid through Interface_LoadDocumentProtocolList, which turns each non-empty drop-down value into
 * a filter. The Insert button and the grid's Edit command redirect to ProtocolDocumentEdit.aspx,
 * and only Edit passes a RowEditId. Failures are shown as JavaScript alerts through the master
 * page.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Implements IPaging so the uc_Paging control can ask this page to reload when the user moves
    /// to another page.
    /// </summary>
    public class ProtocolDocumentList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        protected Button btnCancel;
        protected Button btnInsertProtocolConfirmation;
        protected Button btnSearch;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        protected DropDownList ddlCardDesign;
        protected DropDownList ddlStatus;
        protected DropDownList ddlTypeProtocol;
        protected GridView grdDocumentProtocol;
        protected Literal litCardDesign;
        protected Literal litStatus;
        protected Literal litTypeProtocol;
        protected uc_Paging Wuc_Paginacao1;

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            this.Interface_ClearPage();
        }

        protected void btnInsertProtocolConfirmation_Click(object sender, EventArgs e)
        {
            // Unlike the grid's Edit command, no RowEditId is appended here.
            string str = ((BaseMaster)base.MasterPage).BaseURL + @"Seltefen/Admin/ProtocolDocument/ProtocolDocumentEdit.aspx";
            this.Response.Redirect(str);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Starts again at page 1, so a new filter is not combined with a page number from the
            // previous result.
            this.Interface_LoadDocumentProtocolList(1);
        }

        private void Interface_ClearPage()
        {
            try
            {
                // A null SelectedValue clears the selection, so the list falls back to its first
                // item, the empty placeholder, and that filter is dropped.
                this.ddlCardDesign.SelectedValue = null;
                this.ddlTypeProtocol.SelectedValue = null;
                // This string must equal one of the item values added in LoadComboStatus, or the
                // SelectedValue setter throws and the catch below shows the message.
                this.ddlStatus.SelectedValue = CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString();
                this.Interface_LoadDocumentProtocolList(1);
            }
            catch (Exception exception)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// pPage is the 1-based page to fetch. An empty or placeholder selection adds no criterion,
        /// so with all three empty the list is unfiltered. This method has no try/catch of its own:
        /// only the call from Interface_ClearPage is wrapped.
        /// </summary>
        private void Interface_LoadDocumentProtocolList(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();
            if (!string.IsNullOrEmpty(this.ddlCardDesign.SelectedValue.Trim()))
            {
                dataFields.Add(TableDefinitions.DocumentProtocolTd._CD_ID, this.ddlCardDesign.SelectedValue.Trim());
            }
            if (!string.IsNullOrEmpty(this.ddlStatus.SelectedValue.Trim()))
            {
                dataFields.Add(TableDefinitions.DocumentProtocolTd._DOCP_STATUS, this.ddlStatus.SelectedValue.Trim());
            }
            if (!string.IsNullOrEmpty(this.ddlTypeProtocol.SelectedValue.Trim()))
            {
                dataFields.Add(TableDefinitions.DocumentProtocolTd._DOCPT_ID, this.ddlTypeProtocol.SelectedValue.Trim());
            }
            // The page size comes from settings as text, and Convert.ToInt32 throws if it is not
            // numeric.
            result = DocumentProtocol.List(LocalInstance.ConnectionInfo, dataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (result.IsValid)
            {
                // The returned Data object carries both the rows for the requested page and the
                // paging details passed to the pager below.
                CYREVIA.Framework.DataBase.Data returnObject = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;
                this.grdDocumentProtocol.DataSource = returnObject.dataTable;
                this.grdDocumentProtocol.DataBind();
                this.Wuc_Paginacao1.Paging(returnObject.paging);
                // The pager is hidden when the current page has no rows.
                this.Wuc_Paginacao1.Visible = returnObject.dataTable.Rows.Count > 0;
            }
            else
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills the card design filter with active card designs only, after a placeholder item
        /// whose empty value means no filter.
        /// </summary>
        private void LoadComboCardDesign()
        {
            OperationResult result = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();
            try
            {
                dataFields.Add(TableDefinitions.CardDesignTd._CD_STATUS, RegStatus.Active);
                result = CardDesign.List(dataFields, LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    // Clearing first keeps repeated calls from stacking a second placeholder and
                    // duplicate rows.
                    this.ddlCardDesign.Items.Clear();
                    // Without AppendDataBoundItems, DataBind would replace the placeholder added
                    // just below.
                    this.ddlCardDesign.AppendDataBoundItems = true;
                    this.ddlCardDesign.DataTextField = TableDefinitions.CardDesignTd._CD_DESC.Name;
                    this.ddlCardDesign.DataValueField = TableDefinitions.CardDesignTd._CD_ID.Name;
                    this.ddlCardDesign.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                    this.ddlCardDesign.DataSource = (DataTable)result.ReturnObject;
                    this.ddlCardDesign.DataBind();
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception exception)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Builds a fixed list. The values "A" and "I" are the same codes that
        /// grdDocumentProtocol_RowDataBound turns into localized labels.
        /// </summary>
        private void LoadComboStatus()
        {
            DataFieldCollection dataFields = new DataFieldCollection();
            try
            {
                this.ddlStatus.Items.Clear();
                this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("ValueActiveDropDownListStatus").ToString(), "A"));
                this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("ValueInactiveDropDownListStatus").ToString(), "I"));
                this.ddlStatus.DataBind();
            }
            catch (Exception exception)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Follows the same pattern as LoadComboCardDesign, with active document protocol types.
        /// </summary>
        private void LoadTypeProtocolCombo()
        {
            OperationResult result = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();
            try
            {
                dataFields.Add(TableDefinitions.DocumentProtocolTypeTd._DOCPT_STATUS, RegStatus.Active.ToString());
                result = DocumentProtocolType.List(dataFields, LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.ddlTypeProtocol.Items.Clear();
                    this.ddlTypeProtocol.AppendDataBoundItems = true;
                    this.ddlTypeProtocol.DataTextField = TableDefinitions.DocumentProtocolTypeTd._DOCPT_DESC.Name;
                    this.ddlTypeProtocol.DataValueField = TableDefinitions.DocumentProtocolTypeTd._DOCPT_ID.Name;
                    this.ddlTypeProtocol.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                    this.ddlTypeProtocol.DataSource = (DataTable)result.ReturnObject;
                    this.ddlTypeProtocol.DataBind();
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception exception)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// HasGrid, the header and the script are set up on every request, postbacks included. The
        /// drop-downs are filled only on the first request, because reloading them on a postback
        /// would reset the user's selection. They must be filled before the status default is set
        /// and before the list reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            base.HasGrid = true;
            base.LoadHeader();
            ((BaseMaster)base.MasterPage).AddJavaScript("Pages/SearchPopUp.js");
            if (!this.Page.IsPostBack)
            {
                this.LoadComboCardDesign();
                this.LoadTypeProtocolCombo();
                this.LoadComboStatus();
                this.ddlStatus.SelectedValue = CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString();
                this.Interface_LoadDocumentProtocolList(1);
            }
        }

        /// <summary>
        /// The paging argument is not used. The page number is read from the control's atualpage
        /// instead.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadDocumentProtocolList(this.Wuc_Paginacao1.atualpage);
        }

        protected void grdDocumentProtocol_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command argument must parse as an integer, or Convert.ToInt32 throws.
            if (e.CommandName == "Edit")
            {
                int rowEditId = Convert.ToInt32(e.CommandArgument);
                string url = ((BaseMaster)base.MasterPage).BaseURL + @"Seltefen/Admin/ProtocolDocument/ProtocolDocumentEdit.aspx?RowEditId=" + rowEditId.ToString();
                // Redirect with only a URL ends the current response, so nothing after the command
                // handler runs for this request.
                this.Response.Redirect(url);
            }
        }

        protected void grdDocumentProtocol_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column index 2 is taken to be the status column. Stored codes "A" and "I" become
                // the same localized labels used in the status filter, and any other text is left
                // unchanged.
                if (e.Row.Cells[2].Text == @"A")
                {
                    e.Row.Cells[2].Text = this.GetLocalResourceObject("ValueActiveDropDownListStatus").ToString();
                }
                else if (e.Row.Cells[2].Text == @"I")
                {
                    e.Row.Cells[2].Text = this.GetLocalResourceObject("ValueInactiveDropDownListStatus").ToString();
                }
            }
        }

        /// <summary>
        /// Exposes the request's profile as DefaultProfile. The cast throws if the configured
        /// profile is another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Exposes the HttpApplication that is serving the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
    }
}
