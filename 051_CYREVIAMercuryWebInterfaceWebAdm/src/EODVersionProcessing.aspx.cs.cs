/*
 * An ASP.NET Web Forms page that lists processing records in a grid with one checkbox per row and
 * one in the header, and writes each checkbox change back through
 * EodVersionInfo.UpdateProcessingFlag. Page_Load runs the permission check on every request, and
 * it binds the grid only on the first request. While rows bind, the row version numbers are
 * collected into a hidden field so the header checkbox can act on all of them after a postback.
 * Each change handler builds a parameter set from SetCommonFilters, sends an activate or remove
 * list, shows the result as an alert, and rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class EODVersionProcessing : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Literal litCONFIRMSTATUSCHANGEALL;
        protected GridView grdEodVersionProcessing;
        protected Literal litEVI_GENERALWARNING;
        /// <summary>
        /// Holds the version numbers of the bound rows as a comma-terminated list, for example
        /// "12,15,". Being a hidden field, it is posted back, so the header handler can read it.
        /// </summary>
        protected HiddenField hidEveryVersion;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Set by ApplyPermissions during Page_Load. Web Forms raises checkbox change events after
        /// Page_Load, so the handlers and RowDataBound see this request's value.
        /// </summary>
        private bool gCanEdit;

        /// <summary>
        /// Gets the information about the current profile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Stamps the update with the current time and the session user's truncated name. When the
        /// local resource has an EVI_CODE, it adds that code, which is the same code
        /// Interface_LoadGrid filters the list by.
        /// </summary>
        private void SetCommonFilters(DataFieldCollection lUpdateEVIParameters)
        {
            lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_REGDATE, DateTime.Now);
            lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_REGUSER, SessionUser.TruncName);
            string lEVIcode = (string)GetLocalResourceObject("EVI_CODE");
            if (!string.IsNullOrEmpty(lEVIcode))
            {
                lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_CODE, lEVIcode);
            }
        }

        private void ApplyPermissions()
        {
            // Without edit rights, the user only gets an error alert; the page still loads and
            // shows the grid read-only.
            gCanEdit = Permissions.CanEdit(1658);
            if (!gCanEdit)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString(), AlertType.Error);
            }
        }

        /// <summary>
        /// Carga la grilla.
        /// </summary>
        private void Interface_LoadGrid()
        {
            DataFieldCollection filters = new DataFieldCollection();
            // Both filters are optional. If a resource entry is missing or empty, that filter is
            // simply not sent to the query.
            string lEVIcode = (string)GetLocalResourceObject("EVI_CODE");
            if (!string.IsNullOrEmpty(lEVIcode))
            {
                filters.Add(TableDefinitions.EodVersionInfoTd._EVI_CODE, lEVIcode);
            }

            string lQtyRecords = (string)GetLocalResourceObject("QtyAvailableRecords");
            int lQtyRecordsInt = 0;
            // A non-numeric value such as "abc" fails TryParse and drops the record-count filter;
            // "50" adds the filter with 50.
            if (!string.IsNullOrEmpty(lQtyRecords) && int.TryParse(lQtyRecords, out lQtyRecordsInt))
            {
                filters.Add(TableDefinitions.EodVersionInfoTd._FL_QTY_RECORDS, lQtyRecordsInt);
            }

            var result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.EodVersionInfo.ListProcessingContext(LocalInstance.ConnectionInfo, filters);
            if (result.IsValid)
            {
                if (result.ReturnObject != null)
                {
                    DataTable rstValores = (DataTable)result.ReturnObject;
                    // An empty result leaves the grid unbound and does not clear hidEveryVersion.
                    // Binding a non-empty result clears the field first, so RowDataBound rebuilds
                    // it from scratch.
                    if (rstValores.Rows != null && rstValores.Rows.Count > 0)
                    {
                        hidEveryVersion.Value = string.Empty;
                        grdEodVersionProcessing.DataSource = result.ReturnObject;
                        grdEodVersionProcessing.DataBind();
                    }
                }
            }
        }

        /// <summary>
        /// Carga la página.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Any exception during header, permission or grid loading is caught and shown to
                // the user as an error alert.
                HasGrid = true;
                LoadHeader();
                ApplyPermissions();
                // On postbacks the grid keeps its view state, and the change handlers rebind it
                // themselves after updating.
                if (!Page.IsPostBack)
                {
                    Interface_LoadGrid();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertType.Error);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void grdEodVersionProcessing_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataRowView lDrv;
            CheckBox chkEVI_KEY;

            // The header checkbox is only disabled here; its checked state is not set from the
            // data.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Header)
            {
                chkEVI_KEY = (CheckBox)e.Row.FindControl("chkEVI_KEY_ALL");
                if (chkEVI_KEY != null)
                {
                    if (!gCanEdit)
                    {
                        chkEVI_KEY.Enabled = false;
                    }
                }
            }

            // if it's DataRow
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // take the row of data for that row
                lDrv = (DataRowView)e.Row.DataItem;

                chkEVI_KEY = (CheckBox)e.Row.FindControl("chkEVI_KEY");
                HiddenField hidEVI_ID = (HiddenField)e.Row.FindControl("hidEVI_ID");
                // set to checkbox
                if (chkEVI_KEY != null && hidEVI_ID != null)
                {
                    // Without edit rights, the row checkbox is disabled and neither hidEVI_ID nor
                    // hidEveryVersion is filled for that row.
                    if (!gCanEdit)
                    {
                        chkEVI_KEY.Enabled = false;
                    }
                    else
                    {
                        // The box is ticked when the row's selected column equals
                        // RegStatus.Active; the version column is read as a decimal.
                        chkEVI_KEY.Checked = lDrv[TableDefinitions.EodVersionInfoTd._EVI_SELECTED.Name].Equals(RegStatus.Active);
                        hidEVI_ID.Value = ((decimal)lDrv[TableDefinitions.EodVersionInfoTd._EVI_VERSION.Name]).ToString();
                        // Appends with a trailing comma. After rows with versions 12 and 15, the
                        // field holds "12,15,".
                        hidEveryVersion.Value += ((decimal)lDrv[TableDefinitions.EodVersionInfoTd._EVI_VERSION.Name]).ToString() + ",";
                    }
                }
            }
        }

        protected void chkEVI_KEY_ALL_CheckedChanged(object sender, EventArgs e)
        {
            DataFieldCollection lUpdateEVIParameters = new DataFieldCollection();
            SetCommonFilters(lUpdateEVIParameters);
            CheckBox chkBox = (CheckBox)sender;
            if (chkBox == null)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_VALUE"), AlertType.Error);
                return;
            }

            // Substring drops the trailing comma, so "12,15," is sent as "12,15". Checking the box
            // activates every listed version; clearing it removes them all.
            if (chkBox.Checked)
            {
                lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST, hidEveryVersion.Value.Substring(0, hidEveryVersion.Value.Length - 1));
            }
            else
            {
                lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._FL_REMOVELIST, hidEveryVersion.Value.Substring(0, hidEveryVersion.Value.Length - 1));
            }

            var result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.EodVersionInfo.UpdateProcessingFlag(LocalInstance.ConnectionInfo, lUpdateEVIParameters);
            if (result.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), AlertType.Success);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), AlertType.Error);
            }

            // Rebinding clears and rebuilds hidEveryVersion and reloads each row checkbox from the
            // updated data.
            Interface_LoadGrid();

            return;
        }

        protected void chkEVI_KEY_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the header handler, this one stops silently when the user lacks edit rights.
            if (!gCanEdit)
            {
                return;
            }

            DataFieldCollection lUpdateEVIParameters = new DataFieldCollection();
            SetCommonFilters(lUpdateEVIParameters);

            CheckBox chkBox = (CheckBox)sender;
            if (chkBox == null)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_VALUE"), AlertType.Error);
                return;
            }

            // Assumes the checkbox sits directly in a template cell, whose parent is the
            // GridViewRow.
            GridViewRow oGVR = (GridViewRow)chkBox.Parent.Parent;

            if (oGVR == null)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_ID"), AlertType.Error);
                return;
            }

            // The hidden field was filled during binding and survives the postback in view state.
            // An empty value means the row was bound without edit rights.
            HiddenField hidEVI_ID = (HiddenField)oGVR.FindControl("hidEVI_ID");
            if (hidEVI_ID == null || string.IsNullOrEmpty(hidEVI_ID.Value))
            {
                ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_ID"), AlertType.Error);
                return;
            }

            // Only this row's version is sent, as a single-item activate or remove list.
            if (chkBox.Checked)
            {
                lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST, hidEVI_ID.Value);
            }
            else
            {
                lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._FL_REMOVELIST, hidEVI_ID.Value);
            }

            var result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.EodVersionInfo.UpdateProcessingFlag(LocalInstance.ConnectionInfo, lUpdateEVIParameters);
            if (result.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), AlertType.Success);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), AlertType.Error);
            }

            // Reloading shows the stored flags, so every checkbox reflects the data even when the
            // update failed.
            Interface_LoadGrid();

            return;
        }
    }
}
