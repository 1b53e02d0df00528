/*
 * Admin page that shows fares between line sections as a cross-tab grid. Each row is an origin
 * section, each column a destination section, and each cell holds the connection price. Origin and
 * destination each have three filters: transport provider, line and station. Each filter is a
 * hidden id paired with a display text box, and popup search windows fill them through client
 * script. Page_Load refreshes provider and line descriptions from the hidden ids on every request,
 * and sets skin images and the provider popups on the first load only. The filter button runs
 * three queries and rebuilds the table. The clear buttons empty a filter together with any filters
 * below it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IRequiresSessionState marks the page handler as needing read/write session
    /// access during the request.
    /// </summary>
    public class LineConnectionFareList : BaseSeltefenPage, IRequiresSessionState
    {
        #region Controls
        protected Literal litOrigem;
        protected Literal litTranspProviderOrig;
        protected TextBox txtTranspProviderOrig;
        protected ImageButton imgTranspProviderOrigSearch;
        protected ImageButton imgTranspProviderOrigClear;
        protected HiddenField hidTranspProviderOrigId;
        protected Literal litLineOrig;
        protected TextBox txtLineOrig;
        protected ImageButton imgLineOrigSearch;
        protected ImageButton imgLineOrigClear;
        protected HiddenField hidLineDetailsOrigId;
        protected Literal litStationOrig;
        protected TextBox txtStationOrig;
        protected ImageButton imgStationOrigSearch;
        protected ImageButton imgStationOrigClear;
        protected HiddenField hidStationOrigId;
        protected Literal litDestino;
        protected Literal litTranspProviderDest;
        protected TextBox txtTranspProviderDest;
        protected ImageButton imgTranspProviderDestSearch;
        protected ImageButton imgTranspProviderDestClear;
        protected HiddenField hidTranspProviderDestId;
        protected Literal litLineDest;
        protected TextBox txtLineDest;
        protected ImageButton imgLineDestSearch;
        protected ImageButton imgLineDestClear;
        protected HiddenField hidLineDetailsDestId;
        protected Literal litStationDest;
        protected TextBox txtStationDest;
        protected ImageButton imgStationDestSearch;
        protected ImageButton imgStationDestClear;
        protected HiddenField hidStationDestId;
        protected Button btnFilter;
        protected Button btlClear;
        protected HtmlTable tbList;
        protected HtmlGenericControl fdsFilterArea;
        #endregion

        #region Properties
        /// <summary>
        /// Casts the request's profile to DefaultProfile; if the configured profile is of another
        /// type, the cast throws InvalidCastException.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Resets all twelve filter fields, both hidden ids and visible texts, and removes every
        /// row of the fare grid. The grid stays empty until the filter button is pressed again.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.hidTranspProviderOrigId.Value = String.Empty;
            this.txtTranspProviderOrig.Text = String.Empty;
            this.hidLineDetailsOrigId.Value = String.Empty;
            this.txtLineOrig.Text = String.Empty;
            this.hidStationOrigId.Value = String.Empty;
            this.txtStationOrig.Text = String.Empty;

            this.hidTranspProviderDestId.Value = String.Empty;
            this.txtTranspProviderDest.Text = String.Empty;
            this.hidLineDetailsDestId.Value = String.Empty;
            this.txtLineDest.Text = String.Empty;
            this.hidStationDestId.Value = String.Empty;
            this.txtStationDest.Text = String.Empty;

            this.tbList.Rows.Clear();
        }
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
        }
        /// <summary>
        /// Called from Page_Load, so in the ASP.NET lifecycle it runs before any click handler on a
        /// postback. Clear handlers therefore empty fields after their descriptions were reloaded,
        /// and LoadTableList sees the refreshed text boxes.
        /// </summary>
        void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();

                // Registers the client script that defines popUpSearchList, which every search
                // button's script calls.
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");

                // Each description is reloaded from its hidden id on every request, so the text
                // box matches the id posted back from the popup. Station text is not reloaded here
                // and keeps its posted value.
                if (!String.IsNullOrEmpty(this.hidTranspProviderOrigId.Value))
                    LoadTranspProviderOrigDesc();

                if (!String.IsNullOrEmpty(this.hidLineDetailsOrigId.Value))
                    LoadLineDetailsOrigDesc();

                if (!String.IsNullOrEmpty(this.hidTranspProviderDestId.Value))
                    LoadTranspProviderDestDesc();

                if (!String.IsNullOrEmpty(this.hidLineDetailsDestId.Value))
                    LoadLineDetailsDestDesc();

                //-------------------------------
                // FIRST TIME
                //-------------------------------
                if (!Page.IsPostBack)
                {
                    //----------------
                    // Skin Images
                    //----------------
                    this.imgTranspProviderOrigSearch.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/ico_lista.gif";
                    // The provider popup needs no filter, so its script is wired once on the
                    // client with the client ids of the hidden id and text box it should fill. The
                    // line and station searches instead build their scripts on the server at click
                    // time, using the ids selected at that moment.
                    this.imgTranspProviderOrigSearch.OnClientClick = "popUpSearchList('TransportProviderSearchPopUp.aspx"
                                                                       + "?ParentFieldId=" + hidTranspProviderOrigId.ClientID
                                                                       + "&ParentFieldText=" + txtTranspProviderOrig.ClientID
                                                                       + "','TransportProviderSearchPopUp');";

                    // ImageUrl and OnClientClick are set only on the first load; on later
                    // postbacks these values are restored from view state.
                    this.imgTranspProviderOrigClear.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/textfield_delete.png";

                    this.imgTranspProviderDestSearch.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/ico_lista.gif";
                    this.imgTranspProviderDestSearch.OnClientClick = "popUpSearchList('TransportProviderSearchPopUp.aspx"
                                                                        + "?ParentFieldId=" + hidTranspProviderDestId.ClientID
                                                                        + "&ParentFieldText=" + txtTranspProviderDest.ClientID
                                                                        + "','TransportProviderSearchPopUp');";


                    this.imgTranspProviderDestClear.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/textfield_delete.png";

                    this.imgLineOrigSearch.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/ico_lista.gif";
                    this.imgLineOrigClear.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/textfield_delete.png";

                    this.imgLineDestSearch.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/ico_lista.gif";
                    this.imgLineDestClear.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/textfield_delete.png";

                    this.imgStationOrigSearch.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/ico_lista.gif";
                    this.imgStationOrigClear.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/textfield_delete.png";

                    this.imgStationDestSearch.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/ico_lista.gif";
                    this.imgStationDestClear.ImageUrl = @"~/Skin/" + this.MasterPage.SkinFolder + @"/Img/textfield_delete.png";
               }
            }
            catch (Exception ex)
            {
                // Any exception thrown while loading, including from the description lookups, is
                // shown to the user as an error alert through the master page instead of
                // propagating.
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Looks up the origin provider by TP_ID and copies its TP_DESC into the text box. If no
        /// row matches, the text box keeps whatever was posted.
        /// </summary>
        void LoadTranspProviderOrigDesc()
        {

            DataTable dtTranspProvider;
            DataFieldCollection Fields = new DataFieldCollection();

            Fields.Add(TransportProvidersTd._TP_ID, this.hidTranspProviderOrigId.Value);

            dtTranspProvider = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, Fields).ReturnObject;

            if (dtTranspProvider.Rows.Count != 0)
                this.txtTranspProviderOrig.Text = dtTranspProvider.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
        }
        /// <summary>
        /// Same lookup as the origin version, but reads and writes the destination provider fields.
        /// </summary>
        void LoadTranspProviderDestDesc()
        {
            DataTable dtTranspProvider;
            DataFieldCollection Fields = new DataFieldCollection();

            Fields.Add(TransportProvidersTd._TP_ID, this.hidTranspProviderDestId.Value);

            dtTranspProvider = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, Fields).ReturnObject;

            if (dtTranspProvider.Rows.Count != 0)
                this.txtTranspProviderDest.Text = dtTranspProvider.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
        }
        /// <summary>
        /// Looks up the origin line by LD_ID and shows its LD_DESC; with no matching row the posted
        /// text is left unchanged.
        /// </summary>
        void LoadLineDetailsOrigDesc()
        {
            DataTable dtLineDetails;
            DataFieldCollection Fields = new DataFieldCollection();

            Fields.Add(LineDetailsTd._LD_ID, this.hidLineDetailsOrigId.Value);

            dtLineDetails = (DataTable)LineDetails.List(LocalInstance.ConnectionInfo, Fields).ReturnObject;

            if (dtLineDetails.Rows.Count != 0)
                this.txtLineOrig.Text = dtLineDetails.Rows[0][LineDetailsTd._LD_DESC.Name].ToString();
        }
        /// <summary>
        /// Destination counterpart of LoadLineDetailsOrigDesc, keyed on hidLineDetailsDestId.
        /// </summary>
        void LoadLineDetailsDestDesc()
        {
            DataTable dtLineDetails;
            DataFieldCollection Fields = new DataFieldCollection();

            Fields.Add(LineDetailsTd._LD_ID, this.hidLineDetailsDestId.Value);

            dtLineDetails = (DataTable)LineDetails.List(LocalInstance.ConnectionInfo, Fields).ReturnObject;

            if (dtLineDetails.Rows.Count != 0)
                this.txtLineDest.Text = dtLineDetails.Rows[0][LineDetailsTd._LD_DESC.Name].ToString();
        }
        /// <summary>
        /// Builds the fare cross-tab in three steps. It lists origin sections and destination
        /// sections, each under its own filter set. It then lists connection prices using both
        /// filter sets together, and renders one table with destination sections as columns and
        /// origin sections as rows. Results whose OperationResult is not valid leave the matching
        /// table null.
        /// </summary>
        void LoadTableList()
        {
            HtmlTableRow oHeaderRow;
            HtmlTableCell oHeaderCell;
            OperationResult orReturn;
            DataTable dtOrigList = null;
            DataTable dtDestList = null;
            DataTable dtConnectionList = null;
            DataFieldCollection FieldsOrig = new DataFieldCollection();
            DataFieldCollection FieldsDest = new DataFieldCollection();                                   

            // A filter is added only when its text box is non-empty, but the value used is the
            // hidden id. Clearing the text alone therefore drops that filter even if the id is
            // still set.
            if (!String.IsNullOrEmpty(this.txtTranspProviderOrig.Text))
                FieldsOrig.Add(TransportProvidersTd._TP_ID, hidTranspProviderOrigId.Value);

            if (!String.IsNullOrEmpty(this.txtLineOrig.Text))
                FieldsOrig.Add(LineSectionsTd._LD_ID, hidLineDetailsOrigId.Value);

            if (!String.IsNullOrEmpty(this.txtStationOrig.Text))
                FieldsOrig.Add(LineSectionsTd._LS_ID, hidStationOrigId.Value);

            orReturn = LineConnection.ListOrigFareList(LocalInstance.ConnectionInfo, FieldsOrig);

            if (orReturn.IsValid)
                dtOrigList = (DataTable)orReturn.ReturnObject;


            if (!String.IsNullOrEmpty(this.txtTranspProviderDest.Text))
                FieldsDest.Add(TransportProvidersTd._TP_ID, hidTranspProviderDestId.Value);

            if (!String.IsNullOrEmpty(this.txtLineDest.Text))
                FieldsDest.Add(LineSectionsTd._LD_ID, hidLineDetailsDestId.Value);

            if (!String.IsNullOrEmpty(this.txtStationDest.Text))
                FieldsDest.Add(LineSectionsTd._LS_ID, hidStationDestId.Value);

            orReturn = LineConnection.ListDestFareList(LocalInstance.ConnectionInfo, FieldsDest);

            if (orReturn.IsValid)
                dtDestList = (DataTable)orReturn.ReturnObject;

            // The same FieldsOrig and FieldsDest collections are passed again, so the price list
            // is limited by exactly the filters that shaped the two axes.
            orReturn = LineConnection.ListFareList(LocalInstance.ConnectionInfo, FieldsOrig, FieldsDest);

            if (orReturn.IsValid)
                dtConnectionList = (DataTable)orReturn.ReturnObject;

            // Clears rows left from an earlier render before rebuilding, so repeated filtering
            // does not stack tables.
            tbList.Rows.Clear();

            //-------------------------------
            // Header
            //-------------------------------
            oHeaderRow = new HtmlTableRow();
            // The top-left corner cell is left empty, with the disabled style, so the header's
            // column labels line up above the price cells.
            oHeaderCell = new HtmlTableCell();
            oHeaderCell.Attributes.Add("class", "CrossTabCellDisabledContent");
            oHeaderRow.Cells.Add(oHeaderCell);

            // One column label is made per destination row, in the table's row order. The inner
            // loop below walks dtDestList in the same order, which keeps every price under its
            // label.
            foreach (DataRow oorig in dtDestList.Rows)
            {
                oHeaderCell = new HtmlTableCell();
                oHeaderCell.Attributes.Add("class", "CrossTabAxisLabel");
                // Section descriptions are HTML-encoded before being placed in InnerHtml between
                // non-breaking-space entities.
                oHeaderCell.InnerHtml = @"&nbsp " + HttpUtility.HtmlEncode(oorig[LineSectionsTd._LS_DESC.Name].ToString()) + @" &nbsp";
                oHeaderRow.Cells.Add(oHeaderCell);
            }

            tbList.Rows.Add(oHeaderRow);

            foreach (DataRow orig in dtOrigList.Rows)
            {
                // Each origin section starts a new row whose first cell labels it.
                oHeaderRow = new HtmlTableRow();
                oHeaderCell = new HtmlTableCell();
                oHeaderCell.Attributes.Add("class", "CrossTabAxisLabel");
                oHeaderCell.InnerHtml = @"&nbsp " + HttpUtility.HtmlEncode(orig[LineSectionsTd._LS_DESC.Name].ToString()) + @"&nbsp";
                oHeaderRow.Cells.Add(oHeaderCell);

                foreach (DataRow dest in dtDestList.Rows)
                {
                    oHeaderCell = new HtmlTableCell();
                    oHeaderCell.Align = "center";

                    // A section is matched to itself only when both LD_ID and LS_ID are equal;
                    // that diagonal cell shows "-" with the disabled style and no price lookup.
                    // Equal LS_ID on different lines still counts as a distinct pair.
                    if (orig[LineSectionsTd._LD_ID.Name].ToString() == dest[LineSectionsTd._LD_ID.Name].ToString()
                        && orig[LineSectionsTd._LS_ID.Name].ToString() == dest[LineSectionsTd._LS_ID.Name].ToString()
                        )
                    {
                        oHeaderCell.InnerText = "-";
                        oHeaderCell.Attributes.Add("class", "CrossTabCellDisabledContent");                        
                    }
                    else
                    {                        
                        // DataTable.Select filters the price rows in memory by the four ids. For
                        // an origin with LS_ID 5 and LD_ID 2 and a destination with LS_ID 7 and
                        // LD_ID 3, the expression is "LS_ID_ORIG = 5 AND LD_ID_ORIG = 2 AND
                        // LS_ID_DEST = 7 AND LD_ID_DEST = 3".
                        DataRow[] oResultRow = dtConnectionList.Select("LS_ID_ORIG = " + orig[LineSectionsTd._LS_ID.Name].ToString() +
                                                                       " AND LD_ID_ORIG = " + orig[LineSectionsTd._LD_ID.Name].ToString() +
                                                                       " AND LS_ID_DEST = " + dest[LineSectionsTd._LS_ID.Name].ToString() +
                                                                       " AND LD_ID_DEST = " + dest[LineSectionsTd._LD_ID.Name].ToString());


                        

                        // Only the first matching row is used. The price is formatted as currency
                        // in the configured UI culture, so under en-US a price of 12.5 shows as
                        // $12.50. With no match the cell is left blank but keeps the normal
                        // content style.
                        if (oResultRow.Length > 0)
                            oHeaderCell.InnerText = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture),
                                                                  "{0:c}", oResultRow[0][LineConnectionTd._LCO_PRICE.Name].DBToDecimal());
                        else
                            oHeaderCell.InnerText = String.Empty;

                        oHeaderCell.Attributes.Add("class", "CrossTabCellContent");             
                        
                    }

                    
                    oHeaderRow.Cells.Add(oHeaderCell);
               }


                tbList.Rows.Add(oHeaderRow);
            }

            // The CrossTab class is applied after all rows are added; it styles the table as a
            // whole.
            tbList.Attributes.Add("class", "CrossTab");

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Runs after Page_Load on a postback, so the grid is built from the freshly reloaded
        /// filter texts.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            LoadTableList();
        }
        /// <summary>
        /// Opens the line search popup filtered by the origin provider; -1 is sent when no provider
        /// is selected. A non-numeric hidden value would make Convert.ToDecimal throw.
        /// </summary>
        protected void imgLineOrigSearch_Click(object sender, EventArgs e)
        {
            Decimal TranspProviderFilter;
            String sVarScript;

            if (String.IsNullOrEmpty(this.hidTranspProviderOrigId.Value))
                TranspProviderFilter = -1;
            else
                TranspProviderFilter = Convert.ToDecimal(this.hidTranspProviderOrigId.Value);

            sVarScript = String.Empty;
            sVarScript = "<script type='text/javascript'>";
            // The popup receives the client ids of the line fields it fills, and also those of the
            // provider fields, along with the provider filter value.
            sVarScript = sVarScript + "popUpSearchList('LineDetailsSearchPopUp.aspx"
                                    + "?ParentFieldId=" + hidLineDetailsOrigId.ClientID
                                    + "&ParentFieldText=" + txtLineOrig.ClientID
                                    + "&TranspProviderId=" + TranspProviderFilter
                                    + "&ParentTransportProviderFieldId=" + hidTranspProviderOrigId.ClientID
                                    + "&ParentTransportProviderFieldDesc=" + txtTranspProviderOrig.ClientID                                    
                                    + "','LineDetailsSearchPopUp');";
            sVarScript = sVarScript + "</script>";

            // The script block is emitted into the response of this postback, so the popup opens
            // once the page reloads in the browser. All four search handlers register under the
            // same type and key "Close".
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", sVarScript);
        }
        /// <summary>
        /// Opens the section search popup for the origin station. It is filtered by the origin
        /// provider and line, with -1 standing for each unselected one, and receives the client ids
        /// of the station, line and provider fields.
        /// </summary>
        protected void imgStationOrigSearch_Click(object sender, EventArgs e)
        {
            Decimal TranspProviderFilter;
            Decimal LineDetailFilter;
            String sVarScript;

            if (String.IsNullOrEmpty(this.hidTranspProviderOrigId.Value))
                TranspProviderFilter = -1;
            else
                TranspProviderFilter = Convert.ToDecimal(this.hidTranspProviderOrigId.Value);

            if (String.IsNullOrEmpty(this.hidLineDetailsOrigId.Value))
                LineDetailFilter = -1;
            else
                LineDetailFilter = Convert.ToDecimal(this.hidLineDetailsOrigId.Value);

            sVarScript = String.Empty;
            sVarScript = "<script type='text/javascript'>";
            sVarScript = sVarScript + "popUpSearchList('LineSectionsSearchPopUp.aspx"
                                    + "?ParentFieldId=" + hidStationOrigId.ClientID
                                    + "&ParentFieldText=" + txtStationOrig.ClientID                                    
                                    + "&TranspProviderId=" + TranspProviderFilter
                                    + "&ParentTransportProviderFieldId=" + hidTranspProviderOrigId.ClientID
                                    + "&ParentTransportProviderFieldDesc=" + txtTranspProviderOrig.ClientID
                                    + "&LineDetailsId=" + LineDetailFilter
                                    + "&ParentLineDetailsFieldId=" + hidLineDetailsOrigId.ClientID
                                    + "&ParentLineDetailsFieldDesc=" + txtLineOrig.ClientID
                                    + "','LineDetailsSearchPopUp');";
            sVarScript = sVarScript + "</script>";

            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", sVarScript);
        }
        /// <summary>
        /// Destination counterpart of imgStationOrigSearch_Click. It reads the destination provider
        /// and line ids and passes the destination field client ids.
        /// </summary>
        protected void imgStationDestSearch_Click(object sender, EventArgs e)
        {
            Decimal TranspProviderFilter;
            Decimal LineDetailFilter;
            String sVarScript;

            if (String.IsNullOrEmpty(this.hidTranspProviderDestId.Value))
                TranspProviderFilter = -1;
            else
                TranspProviderFilter = Convert.ToDecimal(this.hidTranspProviderDestId.Value);

            if (String.IsNullOrEmpty(this.hidLineDetailsDestId.Value))
                LineDetailFilter = -1;
            else
                LineDetailFilter = Convert.ToDecimal(this.hidLineDetailsDestId.Value);

            sVarScript = String.Empty;
            sVarScript = "<script type='text/javascript'>";
            sVarScript = sVarScript + "popUpSearchList('LineSectionsSearchPopUp.aspx"
                                    + "?ParentFieldId=" + hidStationDestId.ClientID
                                    + "&ParentFieldText=" + txtStationDest.ClientID
                                    + "&TranspProviderId=" + TranspProviderFilter
                                    + "&ParentTransportProviderFieldId=" + hidTranspProviderDestId.ClientID
                                    + "&ParentTransportProviderFieldDesc=" + txtTranspProviderDest.ClientID
                                    + "&LineDetailsId=" + LineDetailFilter
                                    + "&ParentLineDetailsFieldId=" + hidLineDetailsDestId.ClientID
                                    + "&ParentLineDetailsFieldDesc=" + txtLineDest.ClientID
                                    + "','LineDetailsSearchPopUp');";
            sVarScript = sVarScript + "</script>";

            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", sVarScript);
        }
        /// <summary>
        /// Destination counterpart of imgLineOrigSearch_Click, filtered by the destination
        /// provider.
        /// </summary>
        protected void imgLineDestSearch_Click(object sender, EventArgs e)
        {
            Decimal TranspProviderFilter;
            String sVarScript;

            if (String.IsNullOrEmpty(this.hidTranspProviderDestId.Value))
                TranspProviderFilter = -1;
            else
                TranspProviderFilter = Convert.ToDecimal(this.hidTranspProviderDestId.Value);

            sVarScript = String.Empty;
            sVarScript = "<script type='text/javascript'>";
            sVarScript = sVarScript + "popUpSearchList('LineDetailsSearchPopUp.aspx"
                                    + "?ParentFieldId=" + hidLineDetailsDestId.ClientID
                                    + "&ParentFieldText=" + txtLineDest.ClientID
                                    + "&TranspProviderId=" + TranspProviderFilter
                                    + "&ParentTransportProviderFieldId=" + hidTranspProviderDestId.ClientID
                                    + "&ParentTransportProviderFieldDesc=" + txtTranspProviderDest.ClientID
                                    + "','LineDetailsSearchPopUp');";
            sVarScript = sVarScript + "</script>";

            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", sVarScript);
        }
        /// <summary>
        /// Clearing the origin line also clears the origin station, since the station search is
        /// filtered by the line.
        /// </summary>
        protected void imgLineOrigClear_Click(object sender, EventArgs e)
        {
            this.txtLineOrig.Text = String.Empty;
            this.hidLineDetailsOrigId.Value = String.Empty;

            this.txtStationOrig.Text = String.Empty;
            this.hidStationOrigId.Value = String.Empty;
        }
        protected void imgLineDestClear_Click(object sender, EventArgs e)
        {
            this.txtLineDest.Text = String.Empty;
            this.hidLineDetailsDestId.Value = String.Empty;

            this.txtStationDest.Text = String.Empty;
            this.hidStationDestId.Value = String.Empty;
        }
        /// <summary>
        /// Clearing the origin provider clears the origin line and station as well, following the
        /// provider, line, station order the search popups filter by.
        /// </summary>
        protected void imgTranspProviderOrigClear_Click(object sender, EventArgs e)
        {
            this.txtTranspProviderOrig.Text = String.Empty;
            this.hidTranspProviderOrigId.Value = String.Empty;

            this.txtLineOrig.Text = String.Empty;
            this.hidLineDetailsOrigId.Value = String.Empty;

            this.hidStationOrigId.Value = String.Empty;
            this.txtStationOrig.Text = String.Empty;
        }
        /// <summary>
        /// Destination version of the provider clear; it cascades to the destination line and
        /// station.
        /// </summary>
        protected void imgTranspProviderDestClear_Click(object sender, EventArgs e)
        {
            this.txtTranspProviderDest.Text = String.Empty;
            this.hidTranspProviderDestId.Value = String.Empty;
            
            this.txtLineDest.Text = String.Empty;
            this.hidLineDetailsDestId.Value = String.Empty;

            this.hidStationDestId.Value = String.Empty;
            this.txtStationDest.Text = String.Empty;
        }
        /// <summary>
        /// The station is the lowest filter, so clearing it touches no other field.
        /// </summary>
        protected void imgStationOrigClear_Click(object sender, EventArgs e)
        {
            this.txtStationOrig.Text = String.Empty;
            this.hidStationOrigId.Value = String.Empty;
        }
        protected void imgStationDestClear_Click(object sender, EventArgs e)
        {
            this.txtStationDest.Text = String.Empty;
            this.hidStationDestId.Value = String.Empty;
        }
        protected void grdLineSections_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }
        /// <summary>
        /// For data rows only, wires the row's imbDelete button to a confirm dialog. The dialog
        /// text is the localized DeleteMessageConfirm resource, and returning the dialog's result
        /// lets the user cancel the postback. Header and footer rows are skipped.
        /// </summary>
        protected void grdLineSections_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imgDelete = ((ImageButton)e.Row.FindControl("imbDelete"));

                imgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

    }

}
