/*
 * Renders a cross-tab fare grid: each row is an origin line section, each column a destination
 * line section, and each cell shows the fare between the two. Each side (origin and destination)
 * has three cascading filters, transport provider, line and station, and each keeps its chosen id
 * in a hidden field and its description in a textbox. Popup search windows fill those pairs on the
 * client, and every request reloads the provider and line descriptions from the stored ids. The
 * Filter button runs LoadTableList, which lists origin sections, destination sections and fares
 * with the same two filter collections and builds the table. The clear buttons reset a filter
 * together with every filter below it in the cascade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Globalization;
using System.Resources;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using DOs = CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// The hidden field of each pair is what goes into the query filters; whether a filter is
    /// applied at all is decided by its textbox being non-empty.
    /// </summary>
    public class LineConnectionFareList : BaseSeltefenPage
    {
        #region controls

        protected Literal litOrigem;
        protected Literal litTranspProviderOrig;
        protected TextBox txtTranspProviderOrig;
        protected ImageButton imgTranspProviderOrigSearch;
        protected ImageButton imgTranspProviderOrigClear;
        /// <summary>
        /// Written on the client by the provider popup, which is handed this control's ClientID as
        /// ParentFieldId.
        /// </summary>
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

        #region page events

        /// <summary>
        /// Resets every id/description pair on both sides and removes all rows, so the grid shows
        /// nothing until Filter is pressed again.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            hidTranspProviderOrigId.Value = string.Empty;
            txtTranspProviderOrig.Text = string.Empty;
            hidLineDetailsOrigId.Value = string.Empty;
            txtLineOrig.Text = string.Empty;
            hidStationOrigId.Value = string.Empty;
            txtStationOrig.Text = string.Empty;

            hidTranspProviderDestId.Value = string.Empty;
            txtTranspProviderDest.Text = string.Empty;
            hidLineDetailsDestId.Value = string.Empty;
            txtLineDest.Text = string.Empty;
            hidStationDestId.Value = string.Empty;
            txtStationDest.Text = string.Empty;          

            tbList.Rows.Clear();
        }

        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
        }

        /// <summary>
        /// Runs on every request, postbacks included, because the popups change hidden ids on the
        /// client and the matching descriptions must be read back from the database on the next
        /// round trip. Only provider and line descriptions are reloaded here; station text is
        /// whatever the popup or the user left in the textbox. Any exception is shown as an error
        /// alert through the master page instead of failing the request.
        /// </summary>
        void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();

                ((BaseMaster)MasterPage).AddJavaScript("Pages/SearchPopUp.js");

                // An empty hidden value means nothing has been chosen, so no lookup is made and
                // the textbox keeps its posted text.
                if (!string.IsNullOrEmpty(hidTranspProviderOrigId.Value))
                {
                    LoadTranspProviderOrigDesc();
                }
                if (!string.IsNullOrEmpty(hidLineDetailsOrigId.Value))
                {
                    LoadLineDetailsOrigDesc();
                }

                if (!string.IsNullOrEmpty(hidTranspProviderDestId.Value))
                {
                    LoadTranspProviderDestDesc();
                }
                if (!string.IsNullOrEmpty(hidLineDetailsDestId.Value))
                {
                    LoadLineDetailsDestDesc();
                }

                // Image URLs and client click scripts are set only on the first load; these
                // control properties are kept in view state for later postbacks.
                if (!Page.IsPostBack)
                {

                    //*** Origin Images
                    imgTranspProviderOrigSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    // Opens the provider popup purely on the client, passing the ClientIDs of the
                    // hidden field and textbox it should fill. Line and station searches use
                    // server click handlers instead, because they must also pass the currently
                    // selected provider and line ids.
                    imgTranspProviderOrigSearch.OnClientClick = "popUpSearchList('TransportProviderSearchPopUp.aspx" + "?ParentFieldId=" + hidTranspProviderOrigId.ClientID + "&ParentFieldText=" + txtTranspProviderOrig.ClientID + "','TransportProviderSearchPopUp');";

                    imgTranspProviderOrigClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

                    //*** Destination Images
                    imgTranspProviderDestSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgTranspProviderDestSearch.OnClientClick = "popUpSearchList('TransportProviderSearchPopUp.aspx" + "?ParentFieldId=" + hidTranspProviderDestId.ClientID + "&ParentFieldText=" + txtTranspProviderDest.ClientID + "','TransportProviderSearchPopUp');";

                    imgTranspProviderDestClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";
                   
                    // Origem
                    imgLineOrigSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgLineOrigClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

                    // Destino
                    imgLineDestSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgLineDestClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";
                    
                    // Origem
                    imgStationOrigSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgStationOrigClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

                    // Destino
                    imgStationDestSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
                    imgStationDestClear.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.MessageType.Error);
            }
        }

        /// <summary>
        /// Looks up the origin provider by the stored id string and copies its description into the
        /// textbox; if no row matches, the textbox is left unchanged.
        /// </summary>
        private void LoadTranspProviderOrigDesc()
        {
            DataTable transpProviderOrig;

            DOs.DataFieldCollection filters = new DOs.DataFieldCollection();
            filters.Add(DOs.TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderOrigId.Value);

            transpProviderOrig = (DataTable)DOs.TransportProvider.List(LocalInstance.ConnectionInfo, filters).ReturnObject;
            if (transpProviderOrig.Rows.Count > 0)
            {
                txtTranspProviderOrig.Text = transpProviderOrig.Rows[0][DOs.TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
            }
        }

        /// <summary>
        /// Destination counterpart of LoadTranspProviderOrigDesc, reading hidTranspProviderDestId
        /// and writing txtTranspProviderDest.
        /// </summary>
        private void LoadTranspProviderDestDesc()
        {
            DataTable transpProviderDest;

            DOs.DataFieldCollection filters = new DOs.DataFieldCollection();
            filters.Add(DOs.TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderDestId.Value);

            transpProviderDest = (DataTable)DOs.TransportProvider.List(LocalInstance.ConnectionInfo, filters).ReturnObject;
            if (transpProviderDest.Rows.Count > 0)
            {
                txtTranspProviderDest.Text = transpProviderDest.Rows[0][DOs.TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
            }
        }

        /// <summary>
        /// Looks up the origin line by id through LineDetails.List and shows the first row's
        /// description; no match leaves the textbox as posted.
        /// </summary>
        private void LoadLineDetailsOrigDesc()
        {
            DataTable lineDetailsOrig;

            DOs.DataFieldCollection filters = new DOs.DataFieldCollection();
            filters.Add(DOs.TableDefinitions.LineDetailsTd._LD_ID, hidLineDetailsOrigId.Value);
            
            lineDetailsOrig = (DataTable)DOs.WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, filters).ReturnObject;
            if (lineDetailsOrig.Rows.Count > 0)
            {
                txtLineOrig.Text = lineDetailsOrig.Rows[0][DOs.TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
            }
        }

        /// <summary>
        /// Destination counterpart of LoadLineDetailsOrigDesc.
        /// </summary>
        private void LoadLineDetailsDestDesc()
        {
            DataTable lineDetailsDest;

            DOs.DataFieldCollection filters = new DOs.DataFieldCollection();
            filters.Add(DOs.TableDefinitions.LineDetailsTd._LD_ID, hidLineDetailsDestId.Value);
            
            lineDetailsDest = (DataTable)DOs.WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, filters).ReturnObject;
            if (lineDetailsDest.Rows.Count > 0)
            {
                txtLineDest.Text = lineDetailsDest.Rows[0][DOs.TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
            }
        }

        /// <summary>
        /// Builds the fare matrix from three queries: origin sections, destination sections and the
        /// fares between them. Header cells come from the destination table and row labels from the
        /// origin table, and each inner cell is matched against the fare table by the four ids of
        /// the pair.
        /// </summary>
        private void LoadTableList()
        {
            HtmlTableRow row;
            HtmlTableCell cell;
            CYREVIA.Mercury.DataObjects.OperationResult result;

            DataTable tableOrig = null;
            DataTable tableDest = null;
            DataTable tableFare = null;
            DOs.DataFieldCollection filterOrig = new DOs.DataFieldCollection();
            DOs.DataFieldCollection filterDest = new DOs.DataFieldCollection();

            // A filter is added only when its textbox has text, but the value sent is the hidden
            // id. For example, with txtLineOrig showing a line and hidLineDetailsOrigId holding
            // "7", the origin filter gets LD_ID = "7".
            if (!string.IsNullOrEmpty(txtTranspProviderOrig.Text))
            {
                filterOrig.Add(DOs.TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderOrigId.Value);
            }
            if (!string.IsNullOrEmpty(txtLineOrig.Text))
            {
                filterOrig.Add(DOs.TableDefinitions.LineSectionsTd._LD_ID, hidLineDetailsOrigId.Value);
            }
            if (!string.IsNullOrEmpty(txtStationOrig.Text))
            {
                filterOrig.Add(DOs.TableDefinitions.LineSectionsTd._LS_ID, hidStationOrigId.Value);
            }

            // Each result table is taken only when the operation reports IsValid.
            result = LineConnection.ListOrigFareList(LocalInstance.ConnectionInfo, filterOrig);

            if (result.IsValid)
            {
                tableOrig = (DataTable)result.ReturnObject;
            }

            if (!string.IsNullOrEmpty(txtTranspProviderDest.Text))
            {
                filterDest.Add(DOs.TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderDestId.Value);
            }
            if (!string.IsNullOrEmpty(txtLineDest.Text))
            {
                filterDest.Add(DOs.TableDefinitions.LineSectionsTd._LD_ID, hidLineDetailsDestId.Value);
            }
            if (!string.IsNullOrEmpty(txtStationDest.Text))
            {
                filterDest.Add(DOs.TableDefinitions.LineSectionsTd._LS_ID, hidStationDestId.Value);
            }

            result = LineConnection.ListDestFareList(LocalInstance.ConnectionInfo, filterDest);

            if (result.IsValid)
            {
                tableDest = (DataTable)result.ReturnObject;
            }

            // The fare query receives both filter collections, so it is narrowed by origin and
            // destination criteria together.
            result = LineConnection.ListFareList(LocalInstance.ConnectionInfo, filterOrig, filterDest);

            if (result.IsValid)
            {
                tableFare = (DataTable)result.ReturnObject;
            }


            // Emptied before rebuilding so that repeated Filter clicks replace the grid instead of
            // appending to it.
            tbList.Rows.Clear();

            // Header
            row = new HtmlTableRow();
            // first column
            cell = new HtmlTableCell();
            // Blank top-left corner cell, so that each header cell sits above its destination
            // column.
            cell.Attributes.Add("class", "CrossTabCellDisabledContent");
            row.Cells.Add(cell);

            //LD do destino
            foreach (DataRow rowDest in tableDest.Rows)
            {
                cell = new HtmlTableCell();
                cell.Attributes.Add("class", "CrossTabAxisLabel");
                // Descriptions come from the database and are HTML-encoded before going into
                // InnerHtml, with non-breaking spaces as padding.
                cell.InnerHtml = "&nbsp " + HttpUtility.HtmlEncode(rowDest[DOs.TableDefinitions.LineSectionsTd._LS_DESC.Name].ToString()) + " &nbsp";

                row.Cells.Add(cell);
            }

            tbList.Rows.Add(row);

            // Rows
            foreach (DataRow originRow in tableOrig.Rows)
            {
                row = new HtmlTableRow();

                // first column
                cell = new HtmlTableCell();
                cell.Attributes.Add("class", "CrossTabAxisLabel");
                cell.InnerHtml = "&nbsp " + HttpUtility.HtmlEncode(originRow[DOs.TableDefinitions.LineSectionsTd._LS_DESC.Name].ToString()) + "&nbsp";

                row.Cells.Add(cell);

                // foreach column add a new cell, with TD
                foreach (DataRow rowDest in tableDest.Rows)
                {
                    cell = new HtmlTableCell();
                    cell.Align = "center";

                    // The same LD_ID and LS_ID on both sides means the origin and the destination
                    // are the same section, so the cell is marked "-" and styled as disabled. The
                    // ids are compared as strings.
                    if (originRow[DOs.TableDefinitions.LineSectionsTd._LD_ID.Name].ToString() == rowDest[DOs.TableDefinitions.LineSectionsTd._LD_ID.Name].ToString() && 
                        originRow[DOs.TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() == rowDest[DOs.TableDefinitions.LineSectionsTd._LS_ID.Name].ToString())
                    {
                        cell.InnerText = "-";
                        cell.Attributes.Add("class", "CrossTabCellDisabledContent");
                    }
                    else
                    {
                        // Builds a DataTable.Select expression from the four ids. Origin LS_ID 12,
                        // LD_ID 3 and destination LS_ID 15, LD_ID 4 give "LS_ID_ORIG = 12 AND
                        // LD_ID_ORIG = 3 AND LS_ID_DEST = 15 AND LD_ID_DEST = 4".
                        DataRow[] fare = tableFare.Select("LS_ID_ORIG = " + originRow[DOs.TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + " AND LD_ID_ORIG = " + originRow[DOs.TableDefinitions.LineSectionsTd._LD_ID.Name].ToString() +
                                                         " AND LS_ID_DEST = " + rowDest[DOs.TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + " AND LD_ID_DEST = " + rowDest[DOs.TableDefinitions.LineSectionsTd._LD_ID.Name].ToString());

                        // Only the first matching fare row is shown when more than one matches.
                        if (fare.Length > 0)
                        {
                            // The price is converted from its database value and formatted as
                            // currency in the configured UI culture; 2.5 under en-US becomes
                            // "$2.50".
                            cell.InnerText = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", DOs.Extensions.DBToDecimal(fare[0][DOs.TableDefinitions.LineConnectionTd._LCO_PRICE.Name]));
                        }
                        else
                            cell.InnerText = string.Empty;

                        // Cells without a fare still get the content style, so they look like
                        // empty editable cells rather than disabled ones.
                        cell.Attributes.Add("class", "CrossTabCellContent");
                    }

                    row.Cells.Add(cell);
                }

                tbList.Rows.Add(row);
            }            

            // Style table grid.
            tbList.Attributes.Add("class", "CrossTab");
        }
        
        #endregion
        
        #region Events



        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile by casting Context.Profile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Gives the page the HttpApplication that serves the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        /// <summary>
        /// Delegates to Interface_LoadPage on every load; the grid itself is not built here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        /// <summary>
        /// The matrix is built only on this click, so description reloads and clear actions alone
        /// leave the grid as it is.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            LoadTableList();
        }
        /// <summary>
        /// A server round trip is used so the popup URL can carry the current origin provider id;
        /// -1 is sent when none is chosen. Convert.ToDecimal parses the hidden value with the
        /// current culture.
        /// </summary>
        protected void imgLineOrigSearch_Click(object sender, EventArgs e)
        {            
            decimal transpProviderId;

            if (string.IsNullOrEmpty(hidTranspProviderOrigId.Value))            
                transpProviderId = -1;
            else
                transpProviderId = Convert.ToDecimal(hidTranspProviderOrigId.Value);

            // The popup also gets the provider field ids, so it can fill in the provider when a
            // line is picked without one.
            string trigger = string.Empty;
            trigger = "<script type='text/javascript'>";
            trigger += "popUpSearchList('LineDetailsSearchPopUp.aspx" +
                                      "?ParentFieldId=" + hidLineDetailsOrigId.ClientID +
                                      "&ParentFieldText=" + txtLineOrig.ClientID +
                                      "&TranspProviderId=" + transpProviderId +
                                      "&ParentTransportProviderFieldId=" + hidTranspProviderOrigId.ClientID +
                                      "&ParentTransportProviderFieldDesc=" + txtTranspProviderOrig.ClientID +
                                      "','LineDetailsSearchPopUp');";
            trigger += "</script>";

            // A script block in the response opens the popup as soon as the page reloads. Every
            // search handler uses the key "Close"; only one block per type and key is registered
            // per request, and each click triggers a single handler.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", trigger);
        }

        /// <summary>
        /// Opens the station popup narrowed by the origin provider and line, sending -1 for either
        /// one that is not chosen. The parent field ids let the popup fill in provider and line
        /// from the chosen station.
        /// </summary>
        protected void imgStationOrigSearch_Click(object sender, EventArgs e)
        {            
            decimal transpProviderId;
            decimal lineDetailsId;

            if (string.IsNullOrEmpty(hidTranspProviderOrigId.Value))            
                transpProviderId = -1;            
            else
                transpProviderId = Convert.ToDecimal(hidTranspProviderOrigId.Value);

            if (string.IsNullOrEmpty(hidLineDetailsOrigId.Value))
                lineDetailsId = -1;
            else
                lineDetailsId = Convert.ToDecimal(hidLineDetailsOrigId.Value);

            string trigger = string.Empty;
            trigger = "<script type='text/javascript'>";
            trigger += "popUpSearchList('LineSectionsSearchPopUp.aspx" +
                                      "?ParentFieldId=" + hidStationOrigId.ClientID +
                                      "&ParentFieldText=" + txtStationOrig.ClientID +
                                      "&TranspProviderId=" + transpProviderId +
                                      "&ParentTransportProviderFieldId=" + hidTranspProviderOrigId.ClientID +
                                      "&ParentTransportProviderFieldDesc=" + txtTranspProviderOrig.ClientID +
                                      "&LineDetailsId=" + lineDetailsId +
                                      "&ParentLineDetailsFieldId=" + hidLineDetailsOrigId.ClientID +
                                      "&ParentLineDetailsFieldDesc=" + txtLineOrig.ClientID +
                                      "','LineDetailsSearchPopUp');";
            trigger += "</script>";

            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", trigger);
        }

        /// <summary>
        /// Destination counterpart of imgStationOrigSearch_Click, using the destination provider,
        /// line and station controls.
        /// </summary>
        protected void imgStationDestSearch_Click(object sender, EventArgs e)
        {
            decimal transpProviderId;
            decimal lineDetailsId;

            if (string.IsNullOrEmpty(hidTranspProviderDestId.Value))
                transpProviderId = -1;
            else
                transpProviderId = Convert.ToDecimal(hidTranspProviderDestId.Value);

            if (string.IsNullOrEmpty(hidLineDetailsDestId.Value))
                lineDetailsId = -1;
            else
                lineDetailsId = Convert.ToDecimal(hidLineDetailsDestId.Value);

            string trigger = string.Empty;
            trigger = "<script type='text/javascript'>";
            trigger += "popUpSearchList('LineSectionsSearchPopUp.aspx" +
                                      "?ParentFieldId=" + hidStationDestId.ClientID +
                                      "&ParentFieldText=" + txtStationDest.ClientID +
                                      "&TranspProviderId=" + transpProviderId +
                                      "&ParentTransportProviderFieldId=" + hidTranspProviderDestId.ClientID +
                                      "&ParentTransportProviderFieldDesc=" + txtTranspProviderDest.ClientID +
                                      "&LineDetailsId=" + lineDetailsId +
                                      "&ParentLineDetailsFieldId=" + hidLineDetailsDestId.ClientID +
                                      "&ParentLineDetailsFieldDesc=" + txtLineDest.ClientID +
                                      "','LineDetailsSearchPopUp');";
            trigger += "</script>";

            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", trigger);
        }


        /// <summary>
        /// Destination counterpart of imgLineOrigSearch_Click: the line popup is narrowed by the
        /// destination provider id, or -1 when none is chosen.
        /// </summary>
        protected void imgLineDestSearch_Click(object sender, EventArgs e)
        {
            decimal transpProviderId;

            if (string.IsNullOrEmpty(hidTranspProviderDestId.Value))
                transpProviderId = -1;
            else
                transpProviderId = Convert.ToDecimal(hidTranspProviderDestId.Value);

            string trigger = string.Empty;
            trigger = "<script type='text/javascript'>";
            trigger += "popUpSearchList('LineDetailsSearchPopUp.aspx" +
                                      "?ParentFieldId=" + hidLineDetailsDestId.ClientID +
                                      "&ParentFieldText=" + txtLineDest.ClientID +
                                      "&TranspProviderId=" + transpProviderId +
                                      "&ParentTransportProviderFieldId=" + hidTranspProviderDestId.ClientID +
                                      "&ParentTransportProviderFieldDesc=" + txtTranspProviderDest.ClientID +
                                      "','LineDetailsSearchPopUp');";
            trigger += "</script>";
            
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", trigger);
        }

        /// <summary>
        /// A station belongs to a line, so clearing the origin line also clears the origin station
        /// to keep the pair consistent.
        /// </summary>
        protected void imgLineOrigClear_Click(object sender, EventArgs e)
        {
            txtLineOrig.Text = string.Empty;
            hidLineDetailsOrigId.Value = string.Empty;
            txtStationOrig.Text = string.Empty;
            hidStationOrigId.Value = string.Empty;
        }

        /// <summary>
        /// Destination counterpart: clearing the line also clears the station below it.
        /// </summary>
        protected void imgLineDestClear_Click(object sender, EventArgs e)
        {
            txtLineDest.Text = string.Empty;
            hidLineDetailsDestId.Value = string.Empty;
            txtStationDest.Text = string.Empty;
            hidStationDestId.Value = string.Empty;
        }

        /// <summary>
        /// The provider is the top of the cascade, so clearing it also clears the line and station
        /// on the same side.
        /// </summary>
        protected void imgTranspProviderOrigClear_Click(object sender, EventArgs e)
        {
            txtTranspProviderOrig.Text = string.Empty;
            hidTranspProviderOrigId.Value = string.Empty;

            txtLineOrig.Text = string.Empty;
            hidLineDetailsOrigId.Value = string.Empty;
            hidStationOrigId.Value = string.Empty;
            txtStationOrig.Text = string.Empty;            
        }

        /// <summary>
        /// Destination counterpart of imgTranspProviderOrigClear_Click, clearing provider, line and
        /// station.
        /// </summary>
        protected void imgTranspProviderDestClear_Click(object sender, EventArgs e)
        {
            txtTranspProviderDest.Text = string.Empty;
            hidTranspProviderDestId.Value = string.Empty;

            txtLineDest.Text = string.Empty;
            hidLineDetailsDestId.Value = string.Empty;
            hidStationDestId.Value = string.Empty;
            txtStationDest.Text = string.Empty;
        }

        /// <summary>
        /// The station is the bottom of the cascade, so only its own pair is reset.
        /// </summary>
        protected void imgStationOrigClear_Click(object sender, EventArgs e)
        {
            txtStationOrig.Text = string.Empty;
            hidStationOrigId.Value = string.Empty;
        }

        protected void imgStationDestClear_Click(object sender, EventArgs e)
        {
            txtStationDest.Text = string.Empty;
            hidStationDestId.Value = string.Empty;
        }

        protected void grdLineSections_RowCommand(object sender, GridViewCommandEventArgs e)
        {                        
        }        

        /// <summary>
        /// For data rows, attaches a browser confirm to the imbDelete button using the localized
        /// DeleteMessageConfirm resource. When the user cancels, the script returns false and the
        /// postback does not happen.
        /// </summary>
        protected void grdLineSections_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton btnDelete = (ImageButton)e.Row.FindControl("imbDelete");

                btnDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";                
            }            
        }

        /// <summary>
        /// Returns to the previous page through the base page's GoBackPage.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
    }
}
