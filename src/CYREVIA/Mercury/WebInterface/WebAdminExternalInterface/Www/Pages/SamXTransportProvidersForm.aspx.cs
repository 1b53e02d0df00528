/*
 * Serves an admin page that links SAM records to transport providers (TPs). Page_Load checks edit
 * permission and reloads the thread-static TransportProviderView on every request. On the first
 * request it also fills the issuer, SAM type and TP drop-downs. The filter, checkbox and TP events
 * refill the available and linked list boxes, and each row is turned into a FormattedSAM that
 * reads TransportProviderView. For that reason the view must be loaded before any list is built.
 * Saving reads the hidden fields, sorts their items into remove, link and move XML lists, and
 * sends them with the TP id in one DataFieldCollection.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SamXTransportProvidersForm : BaseSeltefenPage
    {
        /// <summary>
        /// Set from the permissions on each Page_Load. Page_Load runs before control events, so
        /// btnSave_Click always sees the value for the current request.
        /// </summary>
        private bool gCanEdit;
        /// <summary>
        /// Kept per thread, so each request works on its own view.
        /// LoadTransportProviders replaces it on each page load, and FormatDataRecord changes its
        /// RowFilter for a moment and then sets it back.
        /// </summary>
        [ThreadStatic]
        private static DataView TransportProviderView;

        //==========================================================================================---
        // Utilities
        //==========================================================================================---
        /// <summary>
        /// GetXMLData
        /// Method that Builds a XMLString with the data to save (Used in Join method)
        /// </summary>
        private string GetXMLData(string samxtpData)
        {
            // Expects at least four '|'-separated parts, in the JoinedIds form. Extra parts are
            // ignored. Each part is XML-escaped, so for example "1|3|42|7" becomes
            // <SAMXTP><ISS>1</ISS><STP>3</STP><SNR>42</SNR><TP>7</TP></SAMXTP>.
            if (!String.IsNullOrEmpty(samxtpData))
            {
                //order passed into data = iss_id|stp_id|sam_snr|tp_id
                string[] details = samxtpData.Split('|');
                return @"<SAMXTP><ISS>" + System.Security.SecurityElement.Escape(details[0]) +
                       @"</ISS><STP>" + System.Security.SecurityElement.Escape(details[1]) +
                       @"</STP><SNR>" + System.Security.SecurityElement.Escape(details[2]) +
                       @"</SNR><TP>" + System.Security.SecurityElement.Escape(details[3]) + @"</TP></SAMXTP>";
            }
            // Empty or null input gives null instead of an element.
            return null;
        }
        //==========================================================================================---
        // Control Methods
        //==========================================================================================---
        /// <summary>
        /// ApplyPermissions  
        /// This method change the controls behavior in order to know what 
        /// tasks a user can do based on their permissions 
        /// </summary>
        private void ApplyPermissions()
        {
            // The result is cached in gCanEdit for the save handler of this request.
            this.gCanEdit = base.Permissions.CanEdit(1657);
        }

        /// <summary>
        /// Interface_SaveLinks
        /// Saves a List of links or updates an existing TP 
        /// </summary>
        private void Interface_SaveLinks()
        {
            // Each hidden field holds items of the form iss|stp|snr|tp, split on ':', and its
            // first character is dropped before splitting.
            string availableFields = hidAvailable.Value;
            string linkedFields = hidLinked.Value;

            // TryParse overwrites this value. The -1 only matters as the placeholder value of the
            // first drop-down item.
            int selectedTP = -1;

            string remList = null;
            string linkList = null;
            string moveList = null;

            // Without a chosen TP (the "-1" placeholder) nothing is saved.
            if (!int.TryParse(ddlTP_ID.SelectedValue, out selectedTP) || selectedTP == -1)
            {
                // The save stops here, and no change lists are built or sent.
                MasterPage.JavaScriptAlert(GetLocalResourceObject("litSELECTTP.Text").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                return;
            }

            // SAMs taken back from the selected TP are removed
            if (!String.IsNullOrEmpty(availableFields))
            {
                // Drops the leading separator, so ":1|3|42|7:1|3|43|0" splits into "1|3|42|7" and
                // "1|3|43|0".
                availableFields = availableFields.Substring(1);

                //split to items
                string[] associateRequest = availableFields.Split(':');

                // Keeps only items whose last part is the selected TP, meaning SAMs that were
                // linked to it and now sit on the available side. With TP 7, "1|3|42|7" is kept,
                // while "1|3|43|0" and "1|3|44|17" are not, because the pipe is part of the match.
                List<string> samsRemoveAvailable = associateRequest.Where(goodbye => goodbye.EndsWith("|" + selectedTP.ToString())).Select(goodbye => GetXMLData(goodbye)).ToList();
                if (samsRemoveAvailable != null && samsRemoveAvailable.Count > 0)
                {
                    // All removal elements are wrapped in a single CHANGES root. The list stays
                    // null when nothing matched, so no removal field is sent.
                    remList = "<CHANGES>" + samsRemoveAvailable.Join(' ') + "</CHANGES>";
                }
            }
            // Build changes LinkedStr XML
            if (!String.IsNullOrEmpty(linkedFields))
            {
                // Same leading-separator handling as the available field.
                linkedFields = linkedFields.Substring(1);

                //split to items
                string[] associateRequest = linkedFields.Split(':');


                // SAMs without TP are new links
                List<string> samsLinkLinked = associateRequest.Where(fresh => fresh.EndsWith("|0")).Select(fresh => GetXMLData(fresh)).ToList();
                // A linked item ending in "|0" had no TP before, so it becomes a new link under
                // the selected TP.
                if (samsLinkLinked != null && samsLinkLinked.Count > 0)
                {
                    linkList = "<CHANGES>" + samsLinkLinked.Join(' ') + "</CHANGES>";
                }

                // SAMs of another TP are moved
                List<string> samsMoveLinked = associateRequest.Where(betrayal => !betrayal.EndsWith("|0") && !betrayal.EndsWith("|" + selectedTP.ToString())).Select(betrayal => GetXMLData(betrayal)).ToList();
                // Items whose TP is neither 0 nor the selected one are moved from their old TP.
                // Items already on the selected TP fall into none of the three lists and stay
                // unchanged. With TP 7, "1|3|44|5" moves and "1|3|45|7" is left alone.
                if (samsMoveLinked != null && samsMoveLinked.Count > 0)
                {
                    moveList = "<CHANGES>" + samsMoveLinked.Join(' ') + "</CHANGES>";
                }
            }

            // One collection carries the TP id, the registration date and user, and up to three
            // change lists to the single Save call.
            DataFieldCollection samxtp = new DataFieldCollection();

            if (!String.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
            {
                samxtp.Add(TableDefinitions.SamXTransportProvidersTd._TP_ID, ddlTP_ID.SelectedValue);
            }
            // Save regDate & _reguser
            if (!String.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
            {
                // Registration time is the web server's local clock at save time.
                samxtp.Add(TableDefinitions.SamXTransportProvidersTd._SAMTP_REGDATE, DateTime.Now);
            }

            if (!String.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
            {
                // Registration user is the session user's TruncName.
                samxtp.Add(TableDefinitions.SamXTransportProvidersTd._SAMTP_REGUSER, base.SessionUser.TruncName);
            }
            // REMove

            if (!String.IsNullOrEmpty(remList))
            {
                // Each change list is added only when it has content, so a save with no moved
                // items still sends TP id, date and user.
                samxtp.Add(TableDefinitions.SamXTransportProvidersTd._FL_REMOVELIST, remList);
            }
            //adding inserted items

            if (!String.IsNullOrEmpty(linkList))
            {
                samxtp.Add(TableDefinitions.SamXTransportProvidersTd._FL_LINKLIST, linkList);
            }

            if (!String.IsNullOrEmpty(moveList))
            {
                samxtp.Add(TableDefinitions.SamXTransportProvidersTd._FL_MOVELIST, moveList);
            }

            // The data layer applies all three lists in one call. Its OperationResult decides
            // between the success and error paths.
            OperationResult interfaceResult = DataObjects.WebAdminExternalInterfaces.SamXTransportProviders.Save(LocalInstance.ConnectionInfo, samxtp);

            // On success the form is reset first. Interface_Clean puts ddlTP_ID back on index 0,
            // the "-1" placeholder, so the following Interface_FilterSAM reloads available SAMs
            // with the cleared filters and empties the linked list.
            if (interfaceResult.IsValid)
            {

                //cleaning

                this.Interface_Clean();

                //reload search
                this.Interface_FilterSAM();
                // Messages from the data layer are shown as an information alert.
                base.MasterPage.JavaScriptAlert(interfaceResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
            else
            {
                // Error messages from the data layer are shown and the form is left as it was, so
                // the user can retry.
                base.MasterPage.JavaScriptAlert(interfaceResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        private void Interface_Clean()
        {
            // The issuer drop-down is only reset when ShowIssuer made it visible. Otherwise it has
            // no items to select.
            if (fldISS_ID.Visible)
            {
                ddlISS_ID.SelectedIndex = 0;
            }
            ddlSTP_ID.SelectedIndex = 0;
            txtSAM_SNRSTART.Text = string.Empty;
            txtSAM_SNREND.Text = string.Empty;
            txtSAM_INTSNR.Text = string.Empty;
            chkSAM_SELECTALL.Checked = false;
            // Both list boxes and both hidden fields are emptied, so stale items cannot be resent
            // on the next save.
            lstSAM_AVAILABLE.Items.Clear();
            lstSAM_LINKED.Items.Clear();
            ddlTP_ID.SelectedIndex = 0;
            hidAvailable.Value = string.Empty;
            hidLinked.Value = string.Empty;
        }
        //==========================================================================================---
        // Loading Methods
        //==========================================================================================---
        /// <summary>
        /// ShowIssuer
        /// Shows ISS dropdownlist only if more than 1 issuer is active
        /// </summary>
        private void ShowIssuer()
        {
            // Hidden by default. With one active issuer or none, ddlISS_ID stays unbound, its
            // SelectedValue is empty, and SetCommonFilters adds no issuer filter.
            fldISS_ID.Visible = false;
            OperationResult lResult = DataObjects.DataObjects.Issuers.ActiveList(LocalInstance.ConnectionInfo);

            if (lResult.IsValid)
            {
                DataTable lIssuerList = (DataTable)lResult.ReturnObject;

                if (lIssuerList.Rows.Count > 1)
                {
                    fldISS_ID.Visible = true;
                    ddlISS_ID.Items.Clear();
                    ddlISS_ID.AppendDataBoundItems = true;
                    ddlISS_ID.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlISS_ID.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;

                    // The "-1" placeholder comes first. AppendDataBoundItems keeps it when the
                    // issuer rows are bound after it.
                    ddlISS_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlISS_ID.DataSource = lIssuerList;
                    ddlISS_ID.DataBind();
                }
            }
        }
        /// <summary>
        /// LoadTransportProviders
        /// Loads all Transport Providers
        /// </summary>
        private void LoadTransportProviders()
        {
            // Runs on every request, postbacks included, because the view lives in a thread-static
            // field and is not kept between requests.
            OperationResult lResult = DataObjects.TransportProvider.ActiveList(LocalInstance.ConnectionInfo);

            if (lResult.IsValid)
            {
                DataTable lTpList = (DataTable)lResult.ReturnObject;
                if (lTpList != null && lTpList.Rows != null && lTpList.Rows.Count > 0)
                {
                    // The table's DefaultView is shared with ddlTP_ID binding and with
                    // FormatDataRecord's lookups.
                    TransportProviderView = lTpList.DefaultView;
                    // FormatDataRecord sets this same range back after each of its lookups, so
                    // both places must change together.
                    TransportProviderView.RowFilter = TableDefinitions.TransportProvidersTd._TP_ID.Name + " > 0 " +
                                                       "AND " + TableDefinitions.TransportProvidersTd._TP_ID.Name + @" < 9999";
                    // Ordering by description gives the TP drop-down its display order.
                    TransportProviderView.Sort = TableDefinitions.TransportProvidersTd._TP_DESC.Name + " asc";
                }
            }
        }
        /// <summary>
        /// LoadDropDownLists
        /// Loads SAM Types and Transport Providers
        /// </summary>
        private void LoadDropDownLists()
        {
            // An empty collection is passed, so SAM types are requested without extra filters.
            DataFieldCollection filters = new DataFieldCollection();

            OperationResult lResult = DataObjects.SamTypes.ListByIssuer(LocalInstance.ConnectionInfo, filters);

            // SAM TYPES
            if (lResult.IsValid)
            {
                DataTable lSamTypes = (DataTable)lResult.ReturnObject;
                if (lSamTypes != null && lSamTypes.Rows != null && lSamTypes.Rows.Count > 0)
                {
                    DataView lView = lSamTypes.DefaultView;
                    lView.Sort = TableDefinitions.SamTypesTd._STP_DESC.Name + " asc";

                    ddlSTP_ID.Items.Clear();
                    ddlSTP_ID.AppendDataBoundItems = true;
                    ddlSTP_ID.DataTextField = TableDefinitions.SamTypesTd._STP_DESC.Name;
                    ddlSTP_ID.DataValueField = TableDefinitions.SamTypesTd._STP_ID.Name;

                    // Placeholder "-1" first, then the SAM types sorted by description.
                    ddlSTP_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlSTP_ID.DataSource = lView;
                    ddlSTP_ID.DataBind();
                }
            }
            // SAM LINKED
            ddlTP_ID.Items.Clear();
            // Bound to TransportProviderView, so the list holds the placeholder followed by
            // providers within the id range, ordered by description.
            ddlTP_ID.AppendDataBoundItems = true;
            ddlTP_ID.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
            ddlTP_ID.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;

            ddlTP_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTP_ID.DataSource = TransportProviderView;
            ddlTP_ID.DataBind();

            // On the first request no filters are set and the checkbox is unchecked, so the
            // available list starts with new SAMs only.
            LoadAvailableSAM();
        }
        /// <summary>
        /// LoadLinkedSAM
        /// Loads linked SAMs   (with the filters SATUSED,AVAILABLE) 
        /// </summary>
        private void LoadLinkedSAM()
        {
            // Filters come from the same controls as the available list. In addition, only used
            // and active SAMs are requested.
            lstSAM_LINKED.Items.Clear();
            DataFieldCollection filters = new DataFieldCollection();

            SetCommonFilters(filters);

            //Only Used
            filters.Add(TableDefinitions.SamXTransportProvidersTd._FL_AVAILABLE, (int)FilterAvailable.UsedSAMsOnly);
            filters.Add(TableDefinitions.SamXTransportProvidersTd._FL_ACTIVE, (int)FilterActive.ActiveYesOnly);

            // Interface_FilterSAM calls this only when a TP is selected, so SetCommonFilters
            // always adds the TP id here.
            OperationResult sResult = DataObjects.WebAdminExternalInterfaces.SamXTransportProviders.List(LocalInstance.ConnectionInfo, filters);

            if (sResult.IsValid && sResult.ReturnObject != null)
            {

                DataTable lSamXTPList = (DataTable)sResult.ReturnObject;

                if (lSamXTPList.Rows != null && lSamXTPList.Rows.Count > 0)
                {
                    //Lets create a list to be able to sort it before binding it to the ListBox
                    List<FormattedSAM> formattedSAMs = new List<FormattedSAM>();

                    foreach (DataRow samRow in lSamXTPList.Rows)
                    {
                        // Each row becomes display text and a JoinedIds value. This reads
                        // TransportProviderView, which LoadTransportProviders must have filled
                        // earlier in the request.
                        formattedSAMs.Add(FormattedSAM.FormatDataRecord(samRow,false));
                    }
                    //using LINQ(Language INtegrate Query) 
                    formattedSAMs = formattedSAMs.OrderBy(fl => fl.FaceplateNumber).ToList();

                    // The displayed text is the faceplate number. The value is JoinedIds, the
                    // iss|stp|snr|tp form that GetXMLData later splits. Zero padding makes the
                    // string sort follow issuer, type, then serial.
                    lstSAM_LINKED.DataTextField = @"FaceplateNumber";
                    lstSAM_LINKED.DataValueField = @"JoinedIds";
                    lstSAM_LINKED.DataSource = formattedSAMs;
                    lstSAM_LINKED.DataBind();


                }
            }
        }
        /// <summary>
        /// LoadAvailableSAM
        /// Filters SAMs and fill up the Available SAMs List
        /// </summary>
        private void LoadAvailableSAM()
        {
            // Old items are cleared first. If the query fails or finds no rows, the list stays
            // empty.
            lstSAM_AVAILABLE.Items.Clear();
            DataFieldCollection filters = new DataFieldCollection();

            SetCommonFilters(filters);

            // Checked asks for all SAMs, unchecked for new SAMs only. Active-only applies in both
            // cases.
            if (chkSAM_SELECTALL.Checked)
            {
                filters.Add(TableDefinitions.SamXTransportProvidersTd._FL_AVAILABLE, (int)FilterAvailable.AllSAMs);
            }
            else
            {
                filters.Add(TableDefinitions.SamXTransportProvidersTd._FL_AVAILABLE, (int)FilterAvailable.NewSAMsOnly);
            }
            filters.Add(TableDefinitions.SamXTransportProvidersTd._FL_ACTIVE, (int)FilterActive.ActiveYesOnly);

            OperationResult sResult = DataObjects.WebAdminExternalInterfaces.SamXTransportProviders.List(LocalInstance.ConnectionInfo, filters);

            if (sResult.IsValid && sResult.ReturnObject != null)
            {

                DataTable lSamXTPList = (DataTable)sResult.ReturnObject;

                if (lSamXTPList.Rows != null && lSamXTPList.Rows.Count > 0)
                {
                    //Lets create a list to be able to sort it before binding it to the ListBox
                    List<FormattedSAM> formattedSAMs = new List<FormattedSAM>();

                    foreach (DataRow samRow in lSamXTPList.Rows)
                    {
                        // Same formatting and sorting path as the linked list.
                        formattedSAMs.Add(FormattedSAM.FormatDataRecord(samRow,true));
                    }
                    //using LINQ(Language INtegrate Query) 
                    formattedSAMs = formattedSAMs.OrderBy(fl => fl.FaceplateNumber).ToList();

                    lstSAM_AVAILABLE.DataTextField = @"FaceplateNumber";
                    lstSAM_AVAILABLE.DataValueField = @"JoinedIds";
                    lstSAM_AVAILABLE.DataSource = formattedSAMs;
                    lstSAM_AVAILABLE.DataBind();
                }
            }
        }
        /// <summary>
        /// SetCommonFilters
        /// Executes code that is needed in LoadAvailableSAM & LoadLinkedSAM
        /// </summary>
        /// <param name="lSAMXTPFilters"></param>
        private void SetCommonFilters(DataFieldCollection lSAMXTPFilters)
        {
            // Each filter is added only when set. The "-1" placeholder and empty text count as no
            // filter. Because the selected TP is included, it also narrows the available list.
            if (!String.IsNullOrEmpty(ddlISS_ID.SelectedValue) && ddlISS_ID.SelectedValue != "-1")
            {
                lSAMXTPFilters.Add(TableDefinitions.SamXTransportProvidersTd._ISS_ID, ddlISS_ID.SelectedValue);
            }
            if (!String.IsNullOrEmpty(ddlSTP_ID.SelectedValue) && ddlSTP_ID.SelectedValue != "-1")
            {
                lSAMXTPFilters.Add(TableDefinitions.SamXTransportProvidersTd._STP_ID, ddlSTP_ID.SelectedValue);
            }
            // Serial start, end and internal serial number are passed as typed, without parsing.
            if (!String.IsNullOrEmpty(txtSAM_SNRSTART.Text))
            {
                lSAMXTPFilters.Add(TableDefinitions.SamXTransportProvidersTd._FL_SAM_SNRSTART, txtSAM_SNRSTART.Text);
            }
            if (!String.IsNullOrEmpty(txtSAM_SNREND.Text))
            {
                lSAMXTPFilters.Add(TableDefinitions.SamXTransportProvidersTd._FL_SAM_SNREND, txtSAM_SNREND.Text);
            }
            if (!String.IsNullOrEmpty(txtSAM_INTSNR.Text))
            {
                lSAMXTPFilters.Add(TableDefinitions.SamXTransportProvidersTd._FL_SAM_INTSNR, txtSAM_INTSNR.Text);
            }
            if (!String.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
            {
                lSAMXTPFilters.Add(TableDefinitions.SamXTransportProvidersTd._TP_ID, ddlTP_ID.SelectedValue);
            }
        }

        //==========================================================================================---
        // Interface Methods
        //==========================================================================================---

        /// <summary>
        /// Interface_LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception during loading is shown as an alert instead of failing the page.
            try
            {
                this.ApplyPermissions();

                // Load the Header of the page
                base.LoadHeader();

                // This comes before the IsPostBack check because the filter and save handlers run
                // after Page_Load and build list items that read the view.
                LoadTransportProviders();
                if (!IsPostBack)
                {
                    // Drop-downs are filled only on the first request. On postbacks they keep
                    // their items and the user's selection.
                    ShowIssuer();
                    LoadDropDownLists();
                }

            }
            catch (Exception exception)
            {
                base.MasterPage.JavaScriptAlert(exception.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Interface_FilterSAM
        /// Executes depending on the filter selected the loading of both
        /// SAMs lists
        /// </summary>
        private void Interface_FilterSAM()
        {
            try
            {
                // The available list is always reloaded, even when no TP is selected.
                LoadAvailableSAM();

                // The linked list only has meaning for a chosen TP. Without one it is emptied.
                if (!String.IsNullOrEmpty(ddlTP_ID.SelectedValue) &&
                    ddlTP_ID.SelectedValue != "-1")
                {
                    LoadLinkedSAM();
                }
                else
                {
                    lstSAM_LINKED.Items.Clear();
                }
            }
            catch (Exception exception)
            {
                // Errors from either list load end up here, and the lists keep whatever state they
                // reached.
                base.MasterPage.JavaScriptAlert(exception.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        //==========================================================================================---
        // Events
        //==========================================================================================---
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before the control events below, so permissions and the provider view
            // are ready for them.
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_FilterSAM();
        }

        protected void chkSAM_SELECTALL_Click(object sender, EventArgs e)
        {
            // Toggling the checkbox switches the available list between new-only and all SAMs.
            this.Interface_FilterSAM();
        }

        protected void ddlTP_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the TP refreshes both lists, because the TP also acts as a filter on the
            // available list.
            this.Interface_FilterSAM();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The permission is checked on the server at save time, whatever the page shows.
            if (this.gCanEdit)
            {
                this.Interface_SaveLinks();
            }
            else
            {
                base.MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Pairs the text shown in a list box with the value that identifies the SAM and its
        /// current TP.
        /// </summary>
        private class FormattedSAM
        {
            public string FaceplateNumber { get; set; } //NN.NN.NNNNNNNN-C (+ TP name on card)
            public string JoinedIds { get; set; }	    //iss|stp|snr|tp

            // method
            public static FormattedSAM FormatDataRecord(DataRow currentRow,bool available)
            {

                // Returns null when the row or any of the issuer, type or serial values is null.
                if (currentRow == null
                    || currentRow[TableDefinitions.SamXTransportProvidersTd._ISS_ID.Name] == null
                    || currentRow[TableDefinitions.SamXTransportProvidersTd._STP_ID.Name] == null
                    || currentRow[TableDefinitions.SamXTransportProvidersTd._SAM_SNR.Name] == null)
                {
                    return null;
                }

                // The id columns are read as decimal, and their plain string form is used in
                // JoinedIds.
                decimal tempIss = (decimal)currentRow[TableDefinitions.SamXTransportProvidersTd._ISS_ID.Name];
                String issAsString = tempIss.ToString();
                decimal tempStp = (decimal)currentRow[TableDefinitions.SamXTransportProvidersTd._STP_ID.Name];
                String stpAsString = tempStp.ToString();
                decimal tempSnr = (decimal)currentRow[TableDefinitions.SamXTransportProvidersTd._SAM_SNR.Name];
                String snrAsString = tempSnr.ToString();
                // Zero padding to 2, 2 and 8 digits. For issuer 1, type 3, serial 42 this gives
                // "01", "03" and "00000042", which join to "010300000042".
                String issAsString_0 = issAsString.PadLeft(2, '0');
                String stpAsString_0 = stpAsString.PadLeft(2, '0');
                String snrAsString_0 = snrAsString.PadLeft(8, '0');
                decimal tempTp = (decimal)currentRow[TableDefinitions.SamXTransportProvidersTd._TP_ID.Name];
                String tpAsString = tempTp.ToString();

                FormattedSAM formattedData = new FormattedSAM();
                String totalSAM = issAsString_0 + stpAsString_0 + snrAsString_0;
                // The number returned by Module11.Execute for the 12-digit string is appended
                // after a dash, giving "01.03.00000042-" followed by that number.
                int cValue = DataObjects.Module11.Execute(totalSAM);
                formattedData.FaceplateNumber = issAsString_0 + "." + stpAsString_0 + "." + snrAsString_0 + "-" + cValue.ToString();

                // TP ids 0 and 9999 get no name suffix. The linked-list path treats a "|0" suffix
                // as having no TP.
                if (!tpAsString.Equals("0") && !tpAsString.Equals("9999"))
                {
                    // Narrows the shared view to one TP to read its name on card. The range filter
                    // is restored right after, so the drop-down binding and the next lookup see
                    // the full list again.
                    TransportProviderView.RowFilter = TableDefinitions.TransportProvidersTd._TP_ID.Name + " = " + tpAsString;
                    if (TransportProviderView != null && TransportProviderView.Count > 0)
                    {
                        formattedData.FaceplateNumber += " (" + TransportProviderView[0][TableDefinitions.TransportProvidersTd._TP_NAMEONCARD.Name] + ") ";
                    }
                    TransportProviderView.RowFilter = TableDefinitions.TransportProvidersTd._TP_ID.Name + " > 0 " +
                                                           "AND " + TableDefinitions.TransportProvidersTd._TP_ID.Name + @" < 9999";
                }
                
                // JoinedIds uses the unpadded values, for example "1|3|42|7", so the EndsWith
                // checks in Interface_SaveLinks compare against the raw TP id.
                formattedData.JoinedIds = issAsString + "|" + stpAsString + "|" + snrAsString + "|" + tpAsString;
                return formattedData;
            }
        }
    }


}
