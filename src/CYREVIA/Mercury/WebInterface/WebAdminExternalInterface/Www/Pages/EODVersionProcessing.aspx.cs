/*
 * ASP.NET page that lists version records in a grid with one checkbox per row and a select-all
 * checkbox in the header, and writes each checkbox change back through
 * EodVersionInfo.UpdateProcessingFlag. Page_Load runs ApplyPermissions on every request and stores
 * the result in gCanEdit, which row binding and both checkbox handlers then read. While the grid
 * binds, each row's version goes into a per-row hidden field and is appended to the
 * comma-separated hidEveryVersion list, which the select-all handler sends. Every update, whether
 * it succeeds or fails, ends by reloading the grid so the checkboxes and the list match the stored
 * data.
 */
using System;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Web.SessionState;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class EODVersionProcessing : BaseSeltefenPage, IRequiresSessionState
    {
        protected Literal litCONFIRMSTATUSCHANGEALL;
        protected GridView grdEodVersionProcessing;
        protected Literal litEVI_GENERALWARNING;
        protected HiddenField hidEveryVersion;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Defaults to false, and Page_Load sets it on every request. ASP.NET raises the checkbox
        /// change events after Load, so the handlers see the current value.
        /// </summary>
        private bool gCanEdit;

        #region Non Standard Methods

        /// <summary>
        /// Adds the registration timestamp, the truncated user name and, when the page resource
        /// defines one, the EVI_CODE to the caller's collection. The method changes the collection
        /// it is given and returns nothing.
        /// </summary>
        private void SetCommonFilters(DataFieldCollection lUpdateEVIParameters)
        {
            lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_REGDATE, DateTime.Now);
            lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_REGUSER, this.SessionUser.TruncName);

            string lEviCode = (string)GetLocalResourceObject("EVI_CODE");
            if (!string.IsNullOrEmpty(lEviCode))
                lUpdateEVIParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_CODE, lEviCode);
        }

        /// <summary>
        /// Returns true only if every comma-separated item parses as a decimal. For example,
        /// "3,4.5" gives true, while "3,,4" and "3,4," give false because the empty item fails to
        /// parse. That is why callers strip the trailing comma first.
        /// </summary>
        private static bool IsVersionList(string aValue)
        {
            if (string.IsNullOrEmpty(aValue)) return false;
            foreach (string lItem in aValue.Split(','))
            {
                decimal lVersion;
                if (!decimal.TryParse(lItem, out lVersion)) return false;
            }
            return true;
        }

        private void ApplyPermissions()
        {
            // Without edit rights the page still loads. The alert only warns the user, and
            // gCanEdit then disables the checkboxes and blocks the handlers.
            gCanEdit = this.Permissions.CanEdit(1658);
            if (!gCanEdit)
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString());
        }

        /// <summary>
        /// Sends EVI_CODE and a record limit taken from page resources to ListProcessingContext,
        /// and binds the returned table only when it has rows.
        /// </summary>
        private void Interface_LoadGrid()
        {
            DataFieldCollection lParameters = new DataFieldCollection();

            string lEviCode = (string)GetLocalResourceObject("EVI_CODE");
            if (!string.IsNullOrEmpty(lEviCode))
                lParameters.Add(TableDefinitions.EodVersionInfoTd._EVI_CODE, lEviCode);

            string lQtyAvailableRecords = (string)GetLocalResourceObject("QtyAvailableRecords");
            int lQty = 0;
            // If the resource is missing or is not an integer, no record limit is sent.
            if (!string.IsNullOrEmpty(lQtyAvailableRecords) && int.TryParse(lQtyAvailableRecords, out lQty))
                lParameters.Add(TableDefinitions.EodVersionInfoTd._FL_QTY_RECORDS, lQty);

            OperationResult lResult = WebAdminExternalInterfaces.EodVersionInfo.ListProcessingContext(LocalInstance.ConnectionInfo, lParameters);

            if (lResult.IsValid && lResult.ReturnObject != null)
            {
                System.Data.DataTable lTable = (System.Data.DataTable)lResult.ReturnObject;
                if (lTable.Rows != null && lTable.Rows.Count > 0)
                {
                    // Cleared just before DataBind because RowDataBound appends to it row by row.
                    // When no rows come back, both the grid and this field keep their earlier
                    // contents.
                    hidEveryVersion.Value = string.Empty;
                    grdEodVersionProcessing.DataSource = lResult.ReturnObject;
                    grdEodVersionProcessing.DataBind();
                }
            }
        }

        /// <summary>
        /// Carrega os dados da tela.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                base.LoadHeader();
                ApplyPermissions();

                // The list is fetched only on the first request. On postbacks the grid comes back
                // from view state, and the handlers reload it after each update.
                if (!Page.IsPostBack)
                {
                    Interface_LoadGrid();
                }
            }
            catch (Exception error)
            {
                // An exception from the header, the permission check or the grid load is shown as
                // a browser alert and is not rethrown.
                MasterPage.JavaScriptAlert(error.Message);
            }
        }

        #endregion

        #region Events Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void grdEodVersionProcessing_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox lChkEVI_KEY_ALL = (CheckBox)e.Row.FindControl("chkEVI_KEY_ALL");
                // Disabling the header checkbox stops users without edit rights from starting a
                // bulk change.
                if (lChkEVI_KEY_ALL != null && !gCanEdit)
                {
                    lChkEVI_KEY_ALL.Enabled = false;
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Data.DataRowView lDataRowView = (System.Data.DataRowView)e.Row.DataItem;

                CheckBox lChkEVI_KEY = (CheckBox)e.Row.FindControl("chkEVI_KEY");
                HiddenField lHidEVI_ID = (HiddenField)e.Row.FindControl("hidEVI_ID");

                // A row that lacks either control is skipped.
                if (lChkEVI_KEY == null || lHidEVI_ID == null) return;
                // Without edit rights the row's hidden ID and hidEveryVersion are never filled, so
                // only the disabled checkbox is shown.
                if (!gCanEdit)
                {
                    lChkEVI_KEY.Enabled = false;
                    return;
                }

                // The checkbox is checked when the row's EVI_SELECTED value equals
                // RegStatus.Active.
                lChkEVI_KEY.Checked = lDataRowView[TableDefinitions.EodVersionInfoTd._EVI_SELECTED.Name].Equals(RegStatus.Active);
                lHidEVI_ID.Value = ((decimal)lDataRowView[TableDefinitions.EodVersionInfoTd._EVI_VERSION.Name]).ToString();
                // Each version is appended with a trailing comma. For example, rows with versions
                // 3 and 4.5 build "3,4.5,".
                hidEveryVersion.Value += ((decimal)lDataRowView[TableDefinitions.EodVersionInfoTd._EVI_VERSION.Name]).ToString() + ",";
            }
        }

        protected void chkEVI_KEY_ALL_CheckedChanged(object sender, EventArgs e)
        {
            if (!gCanEdit)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString());
                return;
            }

            DataFieldCollection lParameters = new DataFieldCollection();
            SetCommonFilters(lParameters);

            // The sender is the header checkbox. Its new Checked state decides whether every
            // listed version is activated or removed.
            CheckBox lChkSender = (CheckBox)sender;
            if (lChkSender == null)
            {
                MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_VALUE"));
                return;
            }

            string lEveryVersion = hidEveryVersion.Value;
            // The length check runs first, so Substring never sees an empty string. Then the
            // trailing comma is removed before validation: "3,4.5," becomes "3,4.5". A lone ","
            // becomes "", which fails validation.
            if (string.IsNullOrEmpty(lEveryVersion) || !IsVersionList(lEveryVersion.Substring(0, lEveryVersion.Length - 1)))
            {
                MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_VALUE"));
                return;
            }
            lEveryVersion = lEveryVersion.Substring(0, lEveryVersion.Length - 1);

            // A checked box sends the list as the activate list, and an unchecked box sends it as
            // the remove list. Only one of the two is ever added.
            if (lChkSender.Checked)
            {
                lParameters.Add(TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST, lEveryVersion);
            }
            else
            {
                lParameters.Add(TableDefinitions.EodVersionInfoTd._FL_REMOVELIST, lEveryVersion);
            }

            OperationResult lResult = WebAdminExternalInterfaces.EodVersionInfo.UpdateProcessingFlag(LocalInstance.ConnectionInfo, lParameters);

            if (lResult.IsValid)
            {
                MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages());
            }

            // The grid reloads on failure too, so checkboxes the user toggled go back to the
            // stored state.
            Interface_LoadGrid();
        }

        protected void chkEVI_KEY_CheckedChanged(object sender, EventArgs e)
        {
            if (!gCanEdit)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString());
                return;
            }

            DataFieldCollection lParameters = new DataFieldCollection();
            SetCommonFilters(lParameters);

            CheckBox lChkSender = (CheckBox)sender;
            if (lChkSender == null)
            {
                MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_VALUE"));
                return;
            }

            // Assumes the checkbox is a direct child of its grid cell, so that two Parent steps
            // reach the GridViewRow.
            GridViewRow lGridRow = (GridViewRow)lChkSender.Parent.Parent;
            if (lGridRow == null)
            {
                MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_ID"));
                return;
            }

            HiddenField lHidEVI_ID = (HiddenField)lGridRow.FindControl("hidEVI_ID");
            // The hidden field holds a single version. IsVersionList checks it as a one-item list,
            // and the same value is then passed on as the activate or remove list.
            if (lHidEVI_ID == null || string.IsNullOrEmpty(lHidEVI_ID.Value) || !IsVersionList(lHidEVI_ID.Value))
            {
                MasterPage.JavaScriptAlert((string)GetLocalResourceObject("ERROR_GETTING_ID"));
                return;
            }

            if (lChkSender.Checked)
            {
                lParameters.Add(TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST, lHidEVI_ID.Value);
            }
            else
            {
                lParameters.Add(TableDefinitions.EodVersionInfoTd._FL_REMOVELIST, lHidEVI_ID.Value);
            }
            OperationResult lResult = WebAdminExternalInterfaces.EodVersionInfo.UpdateProcessingFlag(LocalInstance.ConnectionInfo, lParameters);
            if (lResult.IsValid)
            {
                MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages());
            }

            // Reloading the grid rebuilds hidEveryVersion as well, so a select-all that follows
            // uses the current rows.
            Interface_LoadGrid();
        }

        #endregion
    }
}
