/*
 * Runs a Web Forms page that searches line integration records in batch, shows them in a grid, and
 * also writes them to a hidden field as JSON. Page_Load calls InterfaceLoadPage, which fills the
 * drop-downs and search controls. On first load it also reads the RequestGroup query value, for
 * example "GLXLI", keeps it in hidRequestGroup and hides the panels that code does not use. The
 * execute button calls GetBatchIntegration. That method loads the time-group and value-type tables
 * into fields, builds a filter from the form, and binds the returned rows. The grid's RowCreated
 * and RowDataBound handlers then reshape the header and fill each row from those fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// The page class needs session state, which IRequiresSessionState turns on. Its behaviour
    /// comes from BaseIntegrationForm's flags and MasterPage helpers together with the control
    /// fields below.
    /// </summary>
    public class BatchIntegrationForm : BaseIntegrationForm, IRequiresSessionState
    {
        /// <summary>
        /// Holds the origin/destination code, such as "LIXGL", taken from the query string on first
        /// load. Because it is a posted hidden field, GetBatchIntegration can still read the code
        /// on later postbacks.
        /// </summary>
        protected HtmlInputHidden hidRequestGroup;
        /// <summary>
        /// When this is non-empty, GetBatchIntegration sends it as the APP_ID filter. In this
        /// class, only ClearForm writes to it.
        /// </summary>
        protected HtmlInputHidden hidSelectedApplication;
        /// <summary>
        /// Receives the JSON dictionary of result rows, keyed by SeqId, from
        /// LoadIntegrationListHidden. ClearForm empties it.
        /// </summary>
        protected HtmlInputHidden hidIntegrationMatrixItemJSONList;
        /// <summary>
        /// Both message fields are set from local resources on first load, so page script can read
        /// the localized texts.
        /// </summary>
        protected HtmlInputHidden hidDescMessageAll;
        protected HtmlInputHidden hidMessageNoRecords;
        /// <summary>
        /// Refilled with active applications on every request; each item carries an iss_id
        /// attribute.
        /// </summary>
        protected DropDownList ddlHiddenApplications;
        protected HtmlGenericControl divInstruct;
        protected global::Controls_uc_Search srcDestinyLine;
        protected HtmlGenericControl divDestinyLine;
        protected Literal litDestinyLineGroups;
        protected DropDownList ddlDestinyLineGroups;
        protected HtmlGenericControl divDestinyGroupLine;
        protected Literal litDestinyDirection;
        protected DropDownList ddlDestinyDirection;
        protected Literal litDestinySection;
        protected TextBox txtDestinySection;
        protected Literal litDestinySectionExit;
        protected TextBox txtDestinySectionExit;
        protected Literal litTransportProvider;
        protected DropDownList ddlTransportProvider;
        protected global::Controls_uc_Search srcOriginLine;
        protected HtmlGenericControl divOriginLine;
        protected Literal litOriginLineGroups;
        protected DropDownList ddlOriginLineGroups;
        protected HtmlGenericControl divOriginLineGroup;
        protected Literal litOriginLineIntegration;
        protected TextBox txtOriginLineIntegration;
        protected HtmlGenericControl divOriginLineIntegration;
        protected Literal litOriginLineIntegrationGroups;
        protected DropDownList ddlOriginLineIntegrationGroups;
        protected HtmlGenericControl divOriginLineIntegrationGroup;
        protected Literal litLineFrom;
        protected TextBox txtLineFrom;
        protected Literal litLineTo;
        protected TextBox txtLineTo;
        protected Literal litOriginDirection;
        protected DropDownList ddlOriginDirection;
        protected Literal litIssuer;
        protected DropDownList ddlIssuer;
        protected Literal litIntegrationType;
        protected DropDownList ddlIntegrationType;
        protected Literal litIntegrationTypeFare;
        protected DropDownList ddlIntegrationTypeFare;
        protected Literal litOriginSection;
        protected TextBox txtOriginSection;
        protected Literal litOriginSectionExit;
        protected TextBox txtOriginSectionExit;
        protected Literal litApplications;
        protected DropDownList ddlApplications;
        protected Literal litIntegrationTerm;
        protected TextBox txtIntegrationTerm;
        protected Literal litTimeGroups;
        protected DropDownList ddlTimeGroups;
        protected Literal litTime;
        protected TextBox txtTime;
        protected Literal litValue;
        protected TextBox txtValue;
        protected Button btnExecute;
        protected Button btnClear;
        protected GridView grdBatchIntegrations;

        /// <summary>
        /// The active time groups, loaded by GetBatchIntegration and bound into each row's
        /// time-group drop-down in RowDataBound. The page instance is created again for each
        /// request, so this is null unless GetBatchIntegration has run earlier in the same request.
        /// </summary>
        private DataTable gTimeGroups = null;
        /// <summary>
        /// The active value types, loaded and used in the same way as gTimeGroups, but for each
        /// row's fare-type drop-down.
        /// </summary>
        private DataTable gValueType = null;

        protected DefaultProfile Profile
        {
            // Casts the current context profile. If the profile is of another type, the cast
            // throws InvalidCastException.
            get { return (DefaultProfile)base.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Every request, first load or postback, goes through InterfaceLoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            InterfaceLoadPage();
        }

        /// <summary>
        /// Runs the batch search with the current form values and the stored request group.
        /// </summary>
        protected void btnExecute_Click(object sender, EventArgs e)
        {
            GetBatchIntegration();
        }

        /// <summary>
        /// Resets the filters, the hidden JSON and the grid.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Fills rows while the grid binds to the IntegrationMatrixItemJSON list from
        /// GetBatchIntegration. The header gets a select-all checkbox, and data rows get their
        /// attributes, drop-downs and formatted text.
        /// </summary>
        protected void grdBatchIntegrations_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // The header template must contain a CheckBox with ID chkAll. If it is missing,
                // FindControl returns null and the next line throws.
                CheckBox chkAll = (CheckBox)e.Row.FindControl("chkAll");
                // Passes the grid's rendered client ID so the client handler ChangeStatusAll can
                // find the grid's rows.
                chkAll.Attributes.Add("onclick", "ChangeStatusAll(this, '" + grdBatchIntegrations.ClientID + "')");
                // The select-all box starts checked on every bind.
                chkAll.Checked = true;
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // A DataRow bound from a list always has a DataItem, so this check only guards
                // against a null element in the list.
                if (e.Row.DataItem != null)
                {
                    // Cell 13 counts data-row cells, which still include the two cells removed
                    // from the header in RowCreated.
                    e.Row.Cells[13].Style.Add("width", "40px");

                    // The cast holds only when the grid's DataSource is the list built in
                    // GetBatchIntegration.
                    IntegrationMatrixItemJSON lIntegrationMatrixItemJSON = (IntegrationMatrixItemJSON)e.Row.DataItem;

                    // SeqId and EditStatus are rendered as row attributes, so page script can
                    // match a row to its entry in the hidden JSON dictionary.
                    e.Row.Attributes.Add("seqid", lIntegrationMatrixItemJSON.SeqId.ToString());
                    e.Row.Attributes.Add("editstatus", lIntegrationMatrixItemJSON.EditStatus.ToString());

                    // Binds the row's time-group choices from gTimeGroups. This handler must run
                    // during GetBatchIntegration's DataBind, after that field has been loaded.
                    DropDownList lDropDownList = (DropDownList)e.Row.FindControl("grd_ddlTimeGroups");
                    lDropDownList.DataValueField = LineIntegTimeGroupsTd._LITG_ID.Name;
                    lDropDownList.DataTextField = LineIntegTimeGroupsTd._LITG_DESC.Name;
                    lDropDownList.DataSource = gTimeGroups;
                    lDropDownList.DataBind();
                    // Setting SelectedValue to an id that is not in the bound list throws
                    // ArgumentOutOfRangeException. This happens inside GetBatchIntegration's
                    // DataBind, whose catch shows the message.
                    lDropDownList.SelectedValue = lIntegrationMatrixItemJSON.LITG_ID;

                    // The same control variable is reused for the fare-type drop-down, which is
                    // bound from gValueType.
                    lDropDownList = (DropDownList)e.Row.FindControl("grd_ddlTypeFare");
                    lDropDownList.DataValueField = LineIntegrationValueTypeTd._LIVT_ID.Name;
                    lDropDownList.DataTextField = LineIntegrationValueTypeTd._LIVT_DESC.Name;
                    lDropDownList.DataSource = gValueType;
                    lDropDownList.DataBind();
                    // As with the time group, a LIVT_ID that is absent from the active value types
                    // throws on assignment.
                    lDropDownList.SelectedValue = lIntegrationMatrixItemJSON.LIVT_ID;
                    
                    // Origin and destination cells show "id | description", for example "101 |
                    // CENTRO".
                    e.Row.Cells[0].Text = lIntegrationMatrixItemJSON.LI_ORIG_ID + " | " + lIntegrationMatrixItemJSON.LI_ORIG_DESC;
                    e.Row.Cells[1].Text = lIntegrationMatrixItemJSON.LI_DEST_ID + " | " + lIntegrationMatrixItemJSON.LI_DEST_DESC;
                    // Turns direction codes "0", "1" and "2" into resource texts. Any other code
                    // gives an empty cell.
                    e.Row.Cells[2].Text = GetDirectionDesc(lIntegrationMatrixItemJSON.LI_ORIG_DIR);
                    e.Row.Cells[3].Text = GetDirectionDesc(lIntegrationMatrixItemJSON.LI_DEST_DIR);
                    // Integration type "0" or "1" becomes its resource text. Other values leave
                    // the cell empty.
                    e.Row.Cells[8].Text = GetIntegrationTypeDesc(lIntegrationMatrixItemJSON.LI_INTEG_TYPE);
                    // LID_DATE already holds a "dd/MM/yyyy" string. Convert.ToDateTime parses it
                    // again with the current culture before it is formatted, so a culture with
                    // another date order can read it differently or throw.
                    e.Row.Cells[12].Text = Convert.ToDateTime(lIntegrationMatrixItemJSON.LID_DATE).ToString("dd/MM/yyyy");

                }
            }
        }

        /// <summary>
        /// Reshapes only the header row while rows are created. It merges each section column pair
        /// under one heading and sets tooltip titles.
        /// </summary>
        protected void grdBatchIntegrations_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // Cell 4 is emptied and given three labels instead: a full-width heading above two
                // half-width sub-headings, which float left and right.
                e.Row.Cells[4].Text = string.Empty;
                Label lSectionTypeOrigin = new Label();
                lSectionTypeOrigin.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION.HeaderText").ToString();
                lSectionTypeOrigin.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_Title").ToString().ToUpper());
                lSectionTypeOrigin.Style.Add("width","100%");
                lSectionTypeOrigin.Style.Add("float", "left");
                // The first label, at 100% width, takes the top line, and the two 49% labels share
                // the line below it.
                e.Row.Cells[4].Controls.Add(lSectionTypeOrigin);

                lSectionTypeOrigin = new Label();
                lSectionTypeOrigin.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SE").ToString();
                lSectionTypeOrigin.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SE_Title").ToString().ToUpper());
                lSectionTypeOrigin.Style.Add("width", "49%");
                lSectionTypeOrigin.Style.Add("float", "right");
                e.Row.Cells[4].Controls.Add(lSectionTypeOrigin);

                lSectionTypeOrigin = new Label();
                lSectionTypeOrigin.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SS").ToString();
                lSectionTypeOrigin.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SS_Title").ToString().ToUpper());
                lSectionTypeOrigin.Style.Add("width", "49%");
                lSectionTypeOrigin.Style.Add("float", "left");
                e.Row.Cells[4].Controls.Add(lSectionTypeOrigin);
                // Spanning two columns makes the header cell cover data columns 4 and 5, so header
                // cell 5 is removed below.
                e.Row.Cells[4].ColumnSpan = 2;

                // Destination sections get the same three-label layout in cell 6, which spans data
                // columns 6 and 7.
                e.Row.Cells[6].Text = string.Empty;
                Label lSectionTypeDestiny = new Label();
                lSectionTypeDestiny.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION.HeaderText").ToString();
                lSectionTypeDestiny.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_Title").ToString().ToUpper());
                lSectionTypeDestiny.Style.Add("width", "100%");
                lSectionTypeDestiny.Style.Add("float", "left");
                e.Row.Cells[6].Controls.Add(lSectionTypeDestiny);

                lSectionTypeDestiny = new Label();
                lSectionTypeDestiny.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SE").ToString();
                lSectionTypeDestiny.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SE_Title").ToString().ToUpper());
                lSectionTypeDestiny.Style.Add("width", "49%");
                lSectionTypeDestiny.Style.Add("float", "right");
                e.Row.Cells[6].Controls.Add(lSectionTypeDestiny);

                lSectionTypeDestiny = new Label();
                lSectionTypeDestiny.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SS").ToString();
                lSectionTypeDestiny.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SS_Title").ToString().ToUpper());
                lSectionTypeDestiny.Style.Add("width", "49%");
                lSectionTypeDestiny.Style.Add("float", "left");
                e.Row.Cells[6].Controls.Add(lSectionTypeDestiny);
                e.Row.Cells[6].ColumnSpan = 2;

                // Cell 7 is removed before cell 5. Removing 5 first would shift the old cell 7
                // down to index 6, and RemoveAt(7) would then drop the wrong cell.
                e.Row.Cells.RemoveAt(7);
                e.Row.Cells.RemoveAt(5);

                // After the two removals, header index 6 and above is two less than the data-row
                // index. For example, header cell 6 sits over data cell 8, the integration type.
                e.Row.Cells[0].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_LIID_Title").ToString().ToUpper());
                e.Row.Cells[1].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_LIID_Title").ToString().ToUpper());
                e.Row.Cells[2].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_DIR_Title").ToString().ToUpper());
                e.Row.Cells[3].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_DIR_Title").ToString().ToUpper());
                e.Row.Cells[6].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_TYPE_Title").ToString().ToUpper());
                e.Row.Cells[7].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLIVT_ID_Title").ToString().ToUpper());
                e.Row.Cells[8].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLITG_ID_Title").ToString().ToUpper());
                e.Row.Cells[9].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_TIME_Title").ToString().ToUpper());
                e.Row.Cells[10].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLID_DATE_Title").ToString().ToUpper());
                e.Row.Cells[11].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_TIME_Title").ToString().ToUpper());
                e.Row.Cells[12].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnAPP_ISS_ID_Title").ToString().ToUpper());
                e.Row.Cells[13].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnAPP_ID_Title").ToString().ToUpper());
                e.Row.Cells[14].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_VALUE_Title").ToString().ToUpper());
            }
        }
        
        /// <summary>
        /// Sets up the page on every request. Resources and scripts, the search controls and the
        /// application list are configured each time. Drop-downs, panels and the section-field
        /// switch are set only on first load. On postbacks, the search controls are refreshed
        /// instead.
        /// </summary>
        private void InterfaceLoadPage()
        {
            // These BaseIntegrationForm flags are set before LoadHeader runs.
            this.HasCalendar = true;
            this.HasMaskedInput = true;
            this.HasLookup = true;
            this.HasGrid = true;
            this.HasJQueryAlert = true;

            LoadHeader();

            // The page script and the price-format plugin are added on every request, together
            // with the skin's stylesheet.
            this.MasterPage.AddJavaScript("IntegrationForm/BatchIntegrationForm.js");
            this.MasterPage.AddJavaScript("jquery/js/jquery.price_format.1.3.js");
            this.MasterPage.AddCSS(this.MasterPage.SkinFolder + "/BatchIntegrationForm.css");
            
            // Configures the destination line lookup to call LineMT.Search in the named assembly.
            // _ClassHidId and _ClassTxtSearch give the hidden and text fields it uses.
            srcDestinyLine._Description = "Linha Destino";
            srcDestinyLine._Enabled = true;
            srcDestinyLine._Class = "LineMT";
            srcDestinyLine._Method = "Search";
            srcDestinyLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
            srcDestinyLine._AssemblyName = "WebAdminExternalInterfaces";
            srcDestinyLine._ClassHidId = "hidDestinyLine";
            srcDestinyLine._ClassTxtSearch = "txtDestinyLine";

            // The origin line lookup uses the same search class and method, but its own hidden and
            // text fields.
            srcOriginLine._Description = "Linha";
            srcOriginLine._Enabled = true;
            srcOriginLine._Class = "LineMT";
            srcOriginLine._Method = "Search";
            srcOriginLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
            srcOriginLine._AssemblyName = "WebAdminExternalInterfaces";
            srcOriginLine._ClassHidId = "hidLine";
            srcOriginLine._ClassTxtSearch = "txtLine";


            // Active line groups are queried before the IsPostBack branch. Only the first-load
            // branch uses the table, for both origin and destination group drop-downs.
            DataFieldCollection gTableParam = new DataFieldCollection();
            gTableParam.Add(LineGroupsTd._LG_STATUS, RegStatus.Active);
            DataTable gLineTypeCombo = (DataTable)LineGroups.List(LocalInstance.ConnectionInfo, gTableParam).ReturnObject;

            // Rebuilt on every request because ListItem attributes such as iss_id are not kept in
            // view state. Building the items again keeps the attribute in the rendered options.
            this.LoadComboApplications();
            
            // On first load the drop-downs are filled and later requests rely on view state. A
            // postback therefore keeps the user's selections instead of resetting them.
            if (!IsPostBack)
            {
                // The four section fields start disabled and are enabled only when the system
                // parameter below allows it.
                txtDestinySection.Enabled = false;
                txtDestinySectionExit.Enabled = false;
                txtOriginSection.Enabled = false;
                txtOriginSectionExit.Enabled = false;

                // Reads RequestGroup and hides the panels the code does not use. This must run on
                // first load so hidRequestGroup is set before any search.
                ConfigElements();

                // The issuer, transport provider, line group, integration group and time group
                // lists each get a "-1" placeholder. The integration type, value type and
                // direction lists get none.
                LoadComboIssuer();
                LoadComboTransportProvider();
                // The same active line group table fills both the origin and destination group
                // drop-downs.
                LoadComboLineGroups(ddlOriginLineGroups, gLineTypeCombo);
                LoadComboLineGroups(ddlDestinyLineGroups, gLineTypeCombo);
                LoadComboIntegrationGroups();
                LoadComboIntegrationType();
                LoadComboTimeGroups();
                LoadComboValueType();
                LoadComboDirection(ddlDestinyDirection);
                LoadComboDirection(ddlOriginDirection);
                
                // Localized messages are copied into hidden fields for page script.
                hidMessageNoRecords.Value = GetLocalResourceObject("MessageNoRecords").ToString();
                hidDescMessageAll.Value = GetLocalResourceObject("MessageAll").ToString();

                // The section fields are enabled only when parameter ENABLE_SECTION_INTEG of group
                // VTWEB is valid and returns "1". Any other result leaves them disabled.
                OperationResult lOperationResult = Select.SystemParameter("VTWEB", "ENABLE_SECTION_INTEG", LocalInstance.ConnectionInfo);
                if (lOperationResult.IsValid)
                {
                    if (lOperationResult.ReturnObject.ToString() == "1")
                    {
                        txtDestinySection.Enabled = true;
                        txtDestinySectionExit.Enabled = true;
                        txtOriginSection.Enabled = true;
                        txtOriginSectionExit.Enabled = true;
                    }
                }
            }
            else
            {
                // On postback, each lookup reloads its filter when it has a selected id and is
                // cleared otherwise, so a lookup left empty does not keep old state.
                if (!string.IsNullOrEmpty(srcDestinyLine._IdSelected))
                    srcDestinyLine.LoadFilter();
                else
                    srcDestinyLine.Clear();

                if (!string.IsNullOrEmpty(srcOriginLine._IdSelected))
                    srcOriginLine.LoadFilter();
                else
                    srcOriginLine.Clear();
            }

            // Instruction HTML comes from a resource and is set on every request.
            divInstruct.InnerHtml = GetLocalResourceObject("divInstructContent").ToString();
        }

        /// <summary>
        /// Serializes the result dictionary, keyed by SeqId, into the hidden field as JSON. If
        /// serializing fails, an alert is shown and the field keeps its earlier value.
        /// </summary>
        private void LoadIntegrationListHidden(Dictionary<string, IntegrationMatrixItemJSON> pDictIntegrationMatrixItemJSON)
        {
            string lJsonString = string.Empty;
            try
            {

                // JavaScriptSerializer throws when the output passes its default MaxJsonLength. A
                // very large result set therefore ends in the alert below.
                JavaScriptSerializer lJavaScriptSerializer = new JavaScriptSerializer();
                lJsonString = lJavaScriptSerializer.Serialize(pDictIntegrationMatrixItemJSON);

                hidIntegrationMatrixItemJSONList.Value = lJsonString;
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Runs the batch search. It loads the lookup tables the grid rows need, maps the form into
        /// a filter, calls LineIntegration.GetBatchIntegration, and turns each returned row into an
        /// IntegrationMatrixItemJSON. The results go to both the hidden JSON field and the grid.
        /// Any exception on the way, including one thrown during grid binding, ends in a JavaScript
        /// alert.
        /// </summary>
        private void GetBatchIntegration()
        {
            OperationResult lOperationResult;
            DataFieldCollection lBatchIntegrationParam;
            List<IntegrationMatrixItemJSON> lIntegrationMatrixItemJSONList;
            Dictionary<string, IntegrationMatrixItemJSON> lDictIntegrationMatrixItemJSON;
            DataTable lDataTable;
            int lOriginSection;
            int lOriginSectionExit;
            int lDestinySection;
            int lDestinySectionExit;

            // Each section defaults to 0, which is also the value sent when its text box is empty
            // or not numeric.
            lOriginSection = 0;
            lOriginSectionExit = 0;
            lDestinySection = 0;
            lDestinySectionExit = 0;
            try
            {
                DataFieldCollection lParam = new DataFieldCollection();
                // gTimeGroups and gValueType must be loaded before the grid's DataBind further
                // down, because RowDataBound binds each row's drop-downs from them.
                lParam.Add(LineIntegTimeGroupsTd._LITG_STATUS, RegStatus.Active.ToString());
                gTimeGroups = (DataTable)LineIntegTimeGroups.List(LocalInstance.ConnectionInfo, lParam).ReturnObject;


                lParam = new DataFieldCollection();
                lParam.Add(LineIntegrationValueTypeTd._LIVT_STATUS, RegStatus.Active.ToString());
                gValueType = (DataTable)LineIntegrationValueType.List(LocalInstance.ConnectionInfo, lParam).ReturnObject;

                // The request group is origin and destination codes joined by 'X'. For example,
                // "INXGL" gives origin "IN" and destination "GL". A value with no 'X', such as an
                // empty one, has no second part, and indexing [1] throws into the catch.
                string[] lRequestGroupParts = hidRequestGroup.Value.Split('X');
                string lOriginaRequestGroup = lRequestGroupParts[0];
                string lDestinyRequestGroup = lRequestGroupParts[1];
                
                //CONSULTA TODAS AS COMBINAÇÕES PARA OPERAÇÃO LOTE
                lBatchIntegrationParam = new DataFieldCollection();

                //PARAMENTROS GERAIS 
                if (!string.IsNullOrEmpty(this.txtLineFrom.Text) && !string.IsNullOrEmpty(this.txtLineTo.Text))
                {
                    // The origin id range is sent only when both From and To are filled in. A
                    // single bound adds no range filter.
                    lBatchIntegrationParam.Add(LineIntegrationTd._ORIG_START_ID, txtLineFrom.Text);
                    lBatchIntegrationParam.Add(LineIntegrationTd._ORIG_END_ID, txtLineTo.Text);
                }

                // In the drop-down filters, "-1" is the placeholder meaning no filter.
                if (this.ddlTransportProvider.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegrationTd._ORIG_TP_ID, this.ddlTransportProvider.SelectedValue);

                // GetOriginId maps the origin code to whichever control that code shows. An empty
                // result means no origin filter.
                if (!string.IsNullOrEmpty(GetOriginId(lOriginaRequestGroup)))
                    lBatchIntegrationParam.Add(LineIntegrationTd._ORIG_ID, GetOriginId(lOriginaRequestGroup));

                // Only "LI" and "GL" are mapped for the destination, so any other code adds no
                // destination filter.
                if (!string.IsNullOrEmpty(GetDestinyId(lDestinyRequestGroup)))
                    lBatchIntegrationParam.Add(LineIntegrationTd._DEST_ID, GetDestinyId(lDestinyRequestGroup));

                // The direction lists have no "-1" item, so a direction, "0" to "2", is always
                // sent.
                if (ddlOriginDirection.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_ORIG_DIR, ddlOriginDirection.SelectedValue);

                if (ddlDestinyDirection.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_DEST_DIR, ddlDestinyDirection.SelectedValue);

                // Sections are always sent. For example, "3" sends 3, while "" or "abc" fails
                // TryParse and sends 0.
                if (!string.IsNullOrEmpty(txtOriginSection.Text) && int.TryParse(txtOriginSection.Text, out lOriginSection))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_ORIG_SECTION, lOriginSection);
                else
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_ORIG_SECTION, 0);

                if (!string.IsNullOrEmpty(txtOriginSectionExit.Text) && int.TryParse(txtOriginSectionExit.Text, out lOriginSectionExit))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_ORIG_SECTIONEXIT, lOriginSectionExit);
                else
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_ORIG_SECTIONEXIT, 0);

                if (!string.IsNullOrEmpty(txtDestinySection.Text) && int.TryParse(txtDestinySection.Text, out lDestinySection))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_DEST_SECTION, lDestinySection);
                else
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_DEST_SECTION, 0);

                if (!string.IsNullOrEmpty(txtDestinySectionExit.Text) && int.TryParse(txtDestinySectionExit.Text, out lDestinySectionExit))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_DEST_SECTIONEXIT, lDestinySectionExit);
                else
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_DEST_SECTIONEXIT, 0);

                // Issuer, integration type, fare type and time group are sent only when their list
                // is off the "-1" placeholder. The fare type list has no placeholder, so its
                // selected value is always sent.
                if (this.ddlIssuer.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegrationTd._ISS_ID, this.ddlIssuer.SelectedValue);

                // The application filter comes from the hidden field, not from ddlApplications.
                if (!string.IsNullOrEmpty(hidSelectedApplication.Value))
                    lBatchIntegrationParam.Add(LineIntegrationTd._APP_ID, this.hidSelectedApplication.Value);

                if (this.ddlIntegrationType.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_INTEG_TYPE, this.ddlIntegrationType.SelectedValue);

                if (this.ddlIntegrationTypeFare.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegrationTd._LIVT_ID, this.ddlIntegrationTypeFare.SelectedValue);

                // The term date and time are passed on as the raw text typed.
                if (!string.IsNullOrEmpty(txtIntegrationTerm.Text))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LID_DATE, txtIntegrationTerm.Text);

                if (this.ddlTimeGroups.SelectedValue != "-1")
                    lBatchIntegrationParam.Add(LineIntegTimeGroupsTd._LITG_ID, this.ddlTimeGroups.SelectedValue);

                if (!string.IsNullOrEmpty(txtTime.Text))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_INTEG_TIME, this.txtTime.Text);

                // The integration value is always sent, as "0" when the box is empty.
                if (!string.IsNullOrEmpty(this.txtValue.Text))
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_INTEG_VALUE, this.txtValue.Text);
                else
                    lBatchIntegrationParam.Add(LineIntegrationTd._LI_INTEG_VALUE, "0");

                // The full request group, such as "GLXLI", is sent as the integration code.
                lBatchIntegrationParam.Add(LineIntegrationTd._INTEG_CODE, hidRequestGroup.Value);

                // This one call returns every matching combination as a DataTable in ReturnObject.
                lOperationResult = LineIntegration.GetBatchIntegration(LocalInstance.ConnectionInfo, lBatchIntegrationParam);

                if (lOperationResult.IsValid)
                {
                    // The column names used below must match those in the returned table. A
                    // missing column throws ArgumentException, which the catch reports.
                    lDataTable = (DataTable)lOperationResult.ReturnObject;

                    var lDataRowList = lDataTable.AsEnumerable().ToList();
                    // Section values that are empty or "0" become the localized "all" text. For
                    // example, LI_ORIG_SECTION "0" shows MessageAll, while "4" stays "4".
                    lIntegrationMatrixItemJSONList = lDataRowList
                                                        .ConvertAll(lTable => new IntegrationMatrixItemJSON 
                                                            { 
                                                                LI_ORIG_ID = lTable[LineIntegrationTd._ORIG_ID.Name].ToString().ToString(),
                                                                LI_ORIG_DESC = lTable[LineIntegrationTd._ORIG_DESC.Name].ToString().ToString(),
                                                                LI_ORIG_TYPE = lTable[LineIntegrationTd._LI_ORIG_TYPE.Name].ToString(),
                                                                LI_DEST_ID = lTable[LineIntegrationTd._DEST_ID.Name].ToString().ToString(),
                                                                LI_DEST_DESC = lTable[LineIntegrationTd._DEST_DESC.Name].ToString().ToString(),
                                                                LI_DEST_TYPE = lTable[LineIntegrationTd._LI_DEST_TYPE.Name].ToString(),
                                                                LI_ORIG_DIR = lTable[LineIntegrationTd._LI_ORIG_DIR.Name].ToString(),
                                                                LI_ORIG_DIR_DESC = GetLocalResourceObject("Direction_" + lTable[LineIntegrationTd._LI_ORIG_DIR.Name].ToString()).ToString(),
                                                                LI_DEST_DIR = lTable[LineIntegrationTd._LI_DEST_DIR.Name].ToString(),
                                                                LI_DEST_DIR_DESC = GetLocalResourceObject("Direction_" + lTable[LineIntegrationTd._LI_DEST_DIR.Name].ToString()).ToString(),
                                                                LI_ORIG_SECTION = (lTable[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString() == string.Empty || lTable[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString() == "0") ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString(),
                                                                LI_ORIG_SECTIONEXIT = (lTable[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString() == string.Empty || lTable[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString() == "0") ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString(),
                                                                LI_DEST_SECTION = (lTable[LineIntegrationTd._LI_DEST_SECTION.Name].ToString() == string.Empty || lTable[LineIntegrationTd._LI_DEST_SECTION.Name].ToString() == "0") ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_DEST_SECTION.Name].ToString(),
                                                                LI_DEST_SECTIONEXIT = (lTable[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString() == string.Empty || lTable[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString() == "0") ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString(),
                                                                APP_ISS_ID = lTable[LineIntegrationTd._ISS_ID.Name].ToString(),
                                                                APP_ISS_DESC = lTable[IssuerTd._ISS_DESCSHORT.Name].ToString(),
                                                                APP_ID = lTable[LineIntegrationTd._APP_ID.Name].ToString(),
                                                                APP_DESC = lTable[ApplicationTd._APP_DESCSHORT.Name].ToString(),
                                                                LI_INTEG_TYPE = lTable[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString(),
                                                                LI_INTEG_TYPE_DESC = GetLocalResourceObject("IntegrationType_" + lTable[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString()).ToString(),
                                                                LIVT_ID = lTable[LineIntegrationTd._LIVT_ID.Name].ToString(),
                                                                LID_DATE = CYREVIA.Mercury.DataObjects.Extensions.DBToDateTime(lTable[LineIntegrationTd._LID_DATE.Name]).ToString("dd/MM/yyyy"),
                                                                LITG_ID = lTable[LineIntegTimeGroupsTd._LITG_ID.Name].ToString(),
                                                                LITG_DESC = ddlTimeGroups.SelectedItem.Text,
                                                                LI_INTEG_TIME = lTable[LineIntegrationTd._LI_INTEG_TIME.Name].ToString(),
                                                                LI_INTEG_VALUE = lTable[LineIntegrationTd._LI_INTEG_VALUE.Name].ToString(),
                                                                SeqId = lTable["SEQID"].ToString(),
                                                                EditStatus = Convert.ToInt32(lTable["EDITSTATUS"])
                                                            });

                    // Keys are SeqId. A repeated SeqId makes ToDictionary throw ArgumentException,
                    // so nothing is written to the hidden field or grid.
                    lDictIntegrationMatrixItemJSON = lIntegrationMatrixItemJSONList.AsEnumerable().ToDictionary(lSeqId => lSeqId.SeqId, lIntegrationMatrixItemJSON => lIntegrationMatrixItemJSON);

                    // The hidden JSON is written before the grid binds, so it is set even if
                    // binding throws later.
                    LoadIntegrationListHidden(lDictIntegrationMatrixItemJSON);
                    
                    // Binding here raises RowCreated and RowDataBound, which depend on gTimeGroups
                    // and gValueType loaded above.
                    this.grdBatchIntegrations.DataSource = lIntegrationMatrixItemJSONList;
                    this.grdBatchIntegrations.DataBind();

                    // The grid is shown only after a valid result has been bound; ClearForm hides
                    // it.
                    grdBatchIntegrations.Visible = true;
                }
                else
                {
                    // An invalid result shows the error messages and leaves the grid and hidden
                    // JSON unchanged.
                    this.MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages());
                }
            }
            catch(Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Returns the destination id for code "LI", from the line lookup, or "GL", from the group
        /// list. Any other code, an empty lookup or the "-1" placeholder gives an empty string.
        /// </summary>
        private string GetDestinyId(string pDestCode)
        {
            string lDestinyCode = string.Empty;

            switch (pDestCode)
            {
                // "LI" reads the id picked in the destination line lookup.
                case "LI":
                    if (!string.IsNullOrEmpty(srcDestinyLine._IdSelected))
                        lDestinyCode = srcDestinyLine._IdSelected;

                    break;
                // "GL" reads the destination line group drop-down, treating "-1" as none.
                case "GL":
                    if (ddlDestinyLineGroups.SelectedValue != "-1")
                        lDestinyCode = ddlDestinyLineGroups.SelectedValue;

                    break;
            }

            return lDestinyCode;
        }

        /// <summary>
        /// Returns the origin id for the four origin codes that ConfigElements can show. Unknown
        /// codes and empty selections give an empty string, so no origin filter is added.
        /// </summary>
        private string GetOriginId(string pOrigCode)
        {
            string lOriginCode = string.Empty;

            switch (pOrigCode)
            {
                case "LI":
                    if (!string.IsNullOrEmpty(srcOriginLine._IdSelected))
                        lOriginCode = srcOriginLine._IdSelected;

                    break;
                case "GL":
                    if (ddlOriginLineGroups.SelectedValue != "-1")
                        lOriginCode = ddlOriginLineGroups.SelectedValue;

                    break;
                // "IN" uses the free-text integration line box as typed.
                case "IN":
                    if (!string.IsNullOrEmpty(txtOriginLineIntegration.Text))
                        lOriginCode = txtOriginLineIntegration.Text;

                    break;
                // "GI" uses the integration group drop-down, treating "-1" as none.
                case "GI":
                    if (ddlOriginLineIntegrationGroups.SelectedValue != "-1")
                        lOriginCode = ddlOriginLineIntegrationGroups.SelectedValue;
                    
                    break;
            }

            return lOriginCode;
        }

        /// <summary>
        /// Maps direction codes "0", "1" and "2" to their resource texts. Any other input,
        /// including null, returns an empty string.
        /// </summary>
        private string GetDirectionDesc(string pDirection)
        {
            string lDescDirection = string.Empty;

            switch(pDirection)
            {
                case "0":
                    lDescDirection = GetLocalResourceObject("Direction_0").ToString();
                    break;
                case "1":
                    lDescDirection = GetLocalResourceObject("Direction_1").ToString();
                    break;
                case "2":
                    lDescDirection = GetLocalResourceObject("Direction_2").ToString();
                    break;
            }
            return lDescDirection;
        }

        /// <summary>
        /// Maps integration type "0" or "1" to its resource text. Other values return an empty
        /// string.
        /// </summary>
        private string GetIntegrationTypeDesc(string pIntegrationType)
        {
            string lDescDirection = string.Empty;

            switch (pIntegrationType)
            {
                case "0":
                    lDescDirection = GetLocalResourceObject("IntegrationType_0").ToString();
                    break;
                case "1":
                    lDescDirection = GetLocalResourceObject("IntegrationType_1").ToString();
                    break;
            }

            return lDescDirection;
        }

        /// <summary>
        /// Returns the filters to their defaults, clears both lookups and the hidden state, and
        /// empties and hides the grid.
        /// </summary>
        private void ClearForm()
        {
            srcDestinyLine.Clear();
            srcOriginLine.Clear();

            // Directions and integration type reset to "0", since those lists have no "-1" item.
            // The placeholder lists reset to "-1".
            ddlDestinyDirection.SelectedValue = "0";
            ddlOriginDirection.SelectedValue = "0";
            ddlTransportProvider.SelectedValue = "-1";
            ddlIssuer.SelectedValue = "-1";
            ddlApplications.SelectedValue = "-1";
            ddlIntegrationType.SelectedValue = "0";
            ddlTimeGroups.SelectedValue = "-1";
            // Section boxes reset to "0". GetBatchIntegration sends 0 for them either way.
            txtDestinySection.Text = "0";
            txtDestinySectionExit.Text = "0";
            txtOriginSection.Text = "0";
            txtOriginSectionExit.Text = "0";
            txtLineFrom.Text = string.Empty;
            txtLineTo.Text = string.Empty;
            txtIntegrationTerm.Text = string.Empty;
            txtTime.Text = string.Empty;
            txtValue.Text = "0";

            // Emptying the hidden JSON keeps page script from seeing the rows that were just
            // cleared.
            hidIntegrationMatrixItemJSONList.Value = string.Empty;
            hidSelectedApplication.Value = string.Empty;

            // Binding a null source empties the grid's rows, and Visible false stops it from
            // rendering.
            this.grdBatchIntegrations.DataSource = null;
            this.grdBatchIntegrations.Visible = false;
            this.grdBatchIntegrations.DataBind();
        }

        /// <summary>
        /// Reads the RequestGroup query value into hidRequestGroup and hides the panels that do not
        /// belong to that origin/destination pair. If the value is missing or empty, it shows an
        /// alert and leaves the hidden field empty.
        /// </summary>
        private void ConfigElements()
        {
            string lErrorQueryString = string.Empty;

            try
            {

                // The indexer returns null when the key is absent, so the null check comes before
                // ToString.
                if (Request.QueryString["RequestGroup"] != null && !string.IsNullOrEmpty(Request.QueryString["RequestGroup"].ToString()))
                {
                    hidRequestGroup.Value = Request.QueryString["RequestGroup"].ToString();

                    // A value not listed below hides no panels, so every origin and destination
                    // panel stays visible.
                    switch (hidRequestGroup.Value)
                    {
                        case "LIXLI":
                            ConfigureLIXLI();
                            break;
                        case "LIXGL":
                            ConfigureLIXGL();
                            break;
                        case "GLXGL":
                            ConfigureGLXGL();
                            break;
                        case "GLXLI":
                            ConfigureGLXLI();
                            break;
                        case "INXLI":
                            ConfigureINXLI();
                            break;
                        case "INXGL":
                            ConfigureINXGL();
                            break;
                        case "GIXLI":
                            ConfigureGIXLI();
                            break;
                        case "GIXGL":
                            ConfigureGIXGL();
                            break;
                    }
                }
                else
                {
                    // Without RequestGroup, hidRequestGroup stays empty, and a later
                    // GetBatchIntegration fails at the split and shows its catch alert.
                    this.MasterPage.JavaScriptAlert("A página não foi chamada corretamente. Parâmetro RequestGroup é obrigatório");
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Line origin to line destination: only divOriginLine and divDestinyLine stay visible.
        /// </summary>
        private void ConfigureLIXLI()
        {
            this.divDestinyGroupLine.Visible = false;
            this.divOriginLineGroup.Visible = false;
            this.divOriginLineIntegrationGroup.Visible = false;
            this.divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Line origin to group destination: divOriginLine and divDestinyGroupLine stay visible.
        /// </summary>
        private void ConfigureLIXGL()
        {
            this.divDestinyLine.Visible = false;
            this.divOriginLineGroup.Visible = false;
            this.divOriginLineIntegrationGroup.Visible = false;
            this.divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Group to group: divOriginLineGroup and divDestinyGroupLine stay visible.
        /// </summary>
        private void ConfigureGLXGL()
        {
            this.divDestinyLine.Visible = false;
            this.divOriginLine.Visible = false;
            this.divOriginLineIntegrationGroup.Visible = false;
            this.divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Group origin to line destination: divOriginLineGroup and divDestinyLine stay visible.
        /// </summary>
        private void ConfigureGLXLI()
        {
            this.divDestinyGroupLine.Visible = false;
            this.divOriginLine.Visible = false;
            this.divOriginLineIntegrationGroup.Visible = false;
            this.divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Integration line to line: divOriginLineIntegration and divDestinyLine stay visible,
        /// matching GetOriginId's "IN" case.
        /// </summary>
        private void ConfigureINXLI()
        {
            this.divDestinyGroupLine.Visible = false;
            this.divOriginLine.Visible = false;
            this.divOriginLineGroup.Visible = false;
            this.divOriginLineIntegrationGroup.Visible = false;
        }

        /// <summary>
        /// Integration line to group: divOriginLineIntegration and divDestinyGroupLine stay
        /// visible.
        /// </summary>
        private void ConfigureINXGL()
        {
            this.divDestinyLine.Visible = false;
            this.divOriginLine.Visible = false;
            this.divOriginLineGroup.Visible = false;
            this.divOriginLineIntegrationGroup.Visible = false;
        }

        /// <summary>
        /// Integration group to line: divOriginLineIntegrationGroup and divDestinyLine stay
        /// visible, matching GetOriginId's "GI" case.
        /// </summary>
        private void ConfigureGIXLI()
        {
            this.divDestinyGroupLine.Visible = false;
            this.divOriginLine.Visible = false;
            this.divOriginLineGroup.Visible = false;
            this.divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Integration group to group: divOriginLineIntegrationGroup and divDestinyGroupLine stay
        /// visible.
        /// </summary>
        private void ConfigureGIXGL()
        {
            this.divDestinyLine.Visible = false;
            this.divOriginLine.Visible = false;
            this.divOriginLineGroup.Visible = false;
            this.divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Fills the issuer list with active issuers after a "-1" placeholder.
        /// </summary>
        private void LoadComboIssuer()
        {   
            DataTable gIssuerCombo;
                
            DataFieldCollection gTableParam = new DataFieldCollection();
            gTableParam.Add(IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

            gIssuerCombo = (DataTable)Issuer.List(gTableParam, LocalInstance.ConnectionInfo).ReturnObject;

            // Clearing first stops items from piling up if this is called again, since
            // AppendDataBoundItems keeps existing items.
            ddlIssuer.Items.Clear();
            // AppendDataBoundItems keeps the placeholder added below when DataBind adds the table
            // rows after it.
            ddlIssuer.AppendDataBoundItems = true;
            ddlIssuer.DataTextField = IssuerTd._ISS_DESCSHORT.Name;
            ddlIssuer.DataValueField = IssuerTd._ISS_ID.Name;
            ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));
            ddlIssuer.DataSource = gIssuerCombo;
            ddlIssuer.DataBind();
        }
        
        /// <summary>
        /// Builds the hidden application list by hand instead of by DataBind, so each item can
        /// carry its issuer id as an attribute.
        /// </summary>
        private void LoadComboApplications()
        {
            ddlHiddenApplications.Items.Clear();
            ddlHiddenApplications.AppendDataBoundItems = true;
            ddlHiddenApplications.DataTextField = ApplicationTd._APP_DESCSHORT.Name;
            ddlHiddenApplications.DataValueField = ApplicationTd._APP_ID.Name;
            ListItem lDropDownListItem;

            DataFieldCollection gTableParam = new DataFieldCollection();
            gTableParam.Add(ApplicationTd._APP_STATUS, RegStatus.Active.ToString());
            // Only active applications are listed. The DataTextField and DataValueField set above
            // are not used, because items are added directly.
            DataTable lTableCombo = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo, gTableParam).ReturnObject;

            foreach (DataRow lRow in lTableCombo.Rows)
            {
                lDropDownListItem = new ListItem(lRow[ApplicationTd._APP_DESCSHORT.Name].ToString(), lRow[ApplicationTd._APP_ID.Name].ToString());
                // The iss_id attribute links each application to its issuer in the rendered
                // markup.
                lDropDownListItem.Attributes.Add("iss_id", lRow[ApplicationTd._ISS_ID.Name].ToString());

                ddlHiddenApplications.Items.Add(lDropDownListItem);
            }
        }

        /// <summary>
        /// Same placeholder-then-bind pattern as the issuer list. Items show the provider's on-card
        /// name, and their value is the provider id.
        /// </summary>
        private void LoadComboTransportProvider()
        {
            DataTable lTableCombo = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;

            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TransportProvidersTd._TP_NAMEONCARD.Name;
            ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));
            ddlTransportProvider.DataSource = lTableCombo;
            ddlTransportProvider.DataBind();
        }

        /// <summary>
        /// Fills the origin integration group list with active groups, which the "GI" origin code
        /// reads.
        /// </summary>
        private void LoadComboIntegrationGroups()
        {
            DataTable gLineIntegrationGroupsCombo;

            DataFieldCollection gTableParam = new DataFieldCollection();
            gTableParam.Add(LineIntegrationGroupsTd._LIG_STATUS, RegStatus.Active.ToString());

            gLineIntegrationGroupsCombo = (DataTable)LineIntegrationGroups.List(LocalInstance.ConnectionInfo, gTableParam).ReturnObject;

            this.ddlOriginLineIntegrationGroups.Items.Clear();
            this.ddlOriginLineIntegrationGroups.AppendDataBoundItems = true;
            this.ddlOriginLineIntegrationGroups.DataTextField = LineIntegrationGroupsTd._LIG_DESC.Name;
            this.ddlOriginLineIntegrationGroups.DataValueField = LineIntegrationGroupsTd._LIG_ID.Name;
            this.ddlOriginLineIntegrationGroups.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));
            this.ddlOriginLineIntegrationGroups.DataSource = gLineIntegrationGroupsCombo;
            this.ddlOriginLineIntegrationGroups.DataBind();
        }

        /// <summary>
        /// Shared by the origin and destination group lists. It clears the list, adds the "-1"
        /// placeholder and binds the given table.
        /// </summary>
        private void LoadComboLineGroups(DropDownList pDropDownList, DataTable pDataTable)
        {
            pDropDownList.Items.Clear();
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.DataTextField = LineGroupsTd._LG_DESC.Name;
            pDropDownList.DataValueField = LineGroupsTd._LG_ID.Name;
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));
            pDropDownList.DataSource = pDataTable;
            pDropDownList.DataBind();
        }

        /// <summary>
        /// Fills the time group filter with active groups. Its "-1" first item uses the "select
        /// all" text, and in GetBatchIntegration it means no time group filter.
        /// </summary>
        private void LoadComboTimeGroups()
        {
            DataTable gLineIntegTimeGroupsCombo;
                
            DataFieldCollection gTableParam = new DataFieldCollection();
            gTableParam.Add(LineIntegTimeGroupsTd._LITG_STATUS, RegStatus.Active.ToString());

            gLineIntegTimeGroupsCombo = (DataTable)LineIntegTimeGroups.List(LocalInstance.ConnectionInfo, gTableParam).ReturnObject;

            this.ddlTimeGroups.Items.Clear();
            this.ddlTimeGroups.AppendDataBoundItems = true;
            this.ddlTimeGroups.DataTextField = LineIntegTimeGroupsTd._LITG_DESC.Name;
            this.ddlTimeGroups.DataValueField = LineIntegTimeGroupsTd._LITG_ID.Name;
            // This selected text becomes LITG_DESC for every result row in GetBatchIntegration.
            this.ddlTimeGroups.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_GroupTI").ToString(), "-1"));
            this.ddlTimeGroups.DataSource = gLineIntegTimeGroupsCombo;
            this.ddlTimeGroups.DataBind();
        }

        /// <summary>
        /// Fills the fare type list with active value types. There is no placeholder and no
        /// AppendDataBoundItems.
        /// </summary>
        private void LoadComboValueType()
        {
            DataTable gLineIntegTimeGroupsCombo;
            
            DataFieldCollection gTableParam = new DataFieldCollection();
            gTableParam.Add(LineIntegrationValueTypeTd._LIVT_STATUS, RegStatus.Active.ToString());

            gLineIntegTimeGroupsCombo = (DataTable)LineIntegrationValueType.List(LocalInstance.ConnectionInfo, gTableParam).ReturnObject;

            this.ddlIntegrationTypeFare.Items.Clear();
            this.ddlIntegrationTypeFare.DataTextField = LineIntegrationValueTypeTd._LIVT_DESC.Name;
            this.ddlIntegrationTypeFare.DataValueField = LineIntegrationValueTypeTd._LIVT_ID.Name;
            // With no "-1" item, the first bound type is selected by default, so
            // GetBatchIntegration always sends a LIVT_ID filter when types exist.
            this.ddlIntegrationTypeFare.DataSource = gLineIntegTimeGroupsCombo;
            this.ddlIntegrationTypeFare.DataBind();
        }

        /// <summary>
        /// Binds integration types "0" and "1" from a dictionary. It is called only on first load,
        /// because AppendDataBoundItems without clearing would add the items again.
        /// </summary>
        private void LoadComboIntegrationType()
        {
            // A bound dictionary yields KeyValuePair items, so "Key" becomes the option value and
            // "Value" the resource text.
            this.ddlIntegrationType.DataTextField = "Value";
            this.ddlIntegrationType.DataValueField = "Key";
            Dictionary<string, string> lIntegrationType = new Dictionary<string, string>();
            this.ddlIntegrationType.AppendDataBoundItems = true;
            lIntegrationType.Add("0", GetLocalResourceObject("IntegrationType_0").ToString());
            lIntegrationType.Add("1", GetLocalResourceObject("IntegrationType_1").ToString());
            this.ddlIntegrationType.DataSource = lIntegrationType;
            this.ddlIntegrationType.DataBind();
        }

        /// <summary>
        /// Binds directions "0" to "2" with their resource texts into the given list. With no
        /// placeholder, "0" is selected by default.
        /// </summary>
        private void LoadComboDirection(DropDownList pDropDownList)
        {
            pDropDownList.DataTextField = "Value";
            pDropDownList.DataValueField = "Key";
            Dictionary<string, string> lOriginDirection = new Dictionary<string, string>();
            lOriginDirection.Add("0", GetLocalResourceObject("Direction_0").ToString());
            lOriginDirection.Add("1", GetLocalResourceObject("Direction_1").ToString());
            lOriginDirection.Add("2", GetLocalResourceObject("Direction_2").ToString());
            pDropDownList.DataSource = lOriginDirection;
            pDropDownList.DataBind();
        }
    }
}
