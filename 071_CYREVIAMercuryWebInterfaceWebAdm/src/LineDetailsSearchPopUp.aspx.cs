/*
 * Shows a pop-up list of active line details, filtered by code, description and an optional
 * transport provider id from the query string, and lets the user pick one row into fields of the
 * opening page. Page_Load runs Interface_LoadPage on every request; it copies the parent field ids
 * from the query string into ViewState and sets gTransProviderId, but binds the grid only on the
 * first request. The filter, clear, sort and paging handlers each re-query through
 * Interface_LoadLineDetailsList. The sort column and direction are kept in ViewState and reapplied
 * when paging. RowDataBound reads the stored parent ids to build each row's client-side select
 * call, so ParentFieldId and ParentFieldText must have been supplied.
 */
using System;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Data;
using System.Web;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.HtmlControls;
using Extensions = CYREVIA.Mercury.DataObjects.Extensions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineDetailsSearchPopUp : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// -1 means no provider filter. The field is not kept between requests, so
        /// Interface_LoadPage reads it again from the query string on each load.
        /// </summary>
        private decimal gTransProviderId = new decimal(-1);

        /// <summary>
        /// Empties both text filters and requeries, so the grid shows all active lines again, still
        /// limited to the provider if one was passed in.
        /// </summary>
        private void Interface_ClearFilter()
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;

            txtCode.Focus();

            Interface_LoadLineDetailsList();
        }
        
        /// <summary>
        /// Requeries first so DataSource holds a fresh table to sort. Clicking the same column
        /// toggles the direction; a new column starts ascending. For example, the first click on a
        /// column gives ASC, a second click gives DESC, and then a click on another column gives
        /// ASC again.
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            Interface_LoadLineDetailsList();

            string SortDirection = "ASC";
            
            // DataSource stays null when the query failed, because the list method does not bind
            // in that case, and then no sort is applied.
            DataTable dataSource = (DataTable)grdLineDetails.DataSource;

            if (dataSource != null)
            {
                SortDirection = "ASC";

                if ((this.ViewState["SortExpression"] != null))
                {
                    if ((string)this.ViewState["SortExpression"] == e.SortExpression)
                    {
                        if ((SortDirection)this.ViewState["SortDirection"] == System.Web.UI.WebControls.SortDirection.Ascending)
                        {
                            SortDirection = "DESC";
                            this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Descending;
                        }
                        else
                        {
                            SortDirection = "ASC";
                            this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;
                        }
                    }
                    else
                        this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;
                }
                else
                    this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;

                DataView dataView = new DataView(dataSource);
                dataView.Sort = e.SortExpression + " " + SortDirection;

                grdLineDetails.DataSource = dataView;
                grdLineDetails.DataBind();

                // Saved after binding so the next click can tell whether the same column was
                // clicked again.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        /// <summary>
        /// The code filter is tested after trimming but sent untrimmed. The name filter is not
        /// trimmed at all, so a name made only of spaces is still sent as a filter.
        /// </summary>
        private void Interface_LoadLineDetailsList()
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                dataFields.Add(TableDefinitions.LineDetailsTd._LD_ID, txtCode.Text);
            }

            if (!string.IsNullOrEmpty(txtName.Text))
            {
                dataFields.Add(TableDefinitions.LineDetailsTd._LD_DESC, txtName.Text);
            }

            // A value of 0 or more adds the provider filter. -1, the default, or a
            // TranspProviderId=-1 in the query string, leaves it out.
            if (gTransProviderId > -1)
            {
                dataFields.Add(TableDefinitions.TransportProvidersTd._TP_ID, gTransProviderId);
            }

            // The status filter is always added, so only active lines are listed whatever the
            // other filters are.
            dataFields.Add(TableDefinitions.LineDetailsTd._LD_STATUS, RegStatus.Active);

            opResult = WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, dataFields);

            if (opResult.IsValid)
            {
                DataTable dt = (DataTable)opResult.ReturnObject;

                grdLineDetails.DataSource = dt;
                grdLineDetails.DataBind();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Interface_LoadPage
        /// <summary>
        /// Runs on every request, including postbacks, so the query-string values and
        /// gTransProviderId are set before any event handler requeries.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster)MasterPage).AddJavaScript("Pages/SearchPopUp.js");

                HasMasterPageHidden = true;
                HasGrid = true;
                LoadHeader();

                // Stored in ViewState so RowDataBound can still read them when it rebinds on a
                // postback.
                if (Request.QueryString["ParentFieldId"] != null)
                    this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                if (Request.QueryString["ParentFieldText"] != null)
                    this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());

                if (Request.QueryString["ParentTransportProviderFieldId"] != null)
                    this.ViewState.Add("ParentTransportProviderFieldId", Request.QueryString["ParentTransportProviderFieldId"].ToString());

                if (Request.QueryString["ParentTransportProviderFieldDesc"] != null)
                    this.ViewState.Add("ParentTransportProviderFieldDesc", Request.QueryString["ParentTransportProviderFieldDesc"].ToString());

                if (Request.QueryString["TranspProviderId"] != null)
                {
                    // A TranspProviderId that is not a number throws here, and the catch below
                    // turns that into a JavaScript alert.
                    gTransProviderId = Convert.ToDecimal(Request.QueryString["TranspProviderId"]);
                    LoadTranspProviderDesc();
                }

                if (!IsPostBack)
                {
                    Interface_LoadLineDetailsList();
                }
            }
            catch (Exception error)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(error.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Puts the description of the first matching provider into txtTranspProvider. When no row
        /// matches, the text box keeps its value.
        /// </summary>
        private void LoadTranspProviderDesc()
        {
            DataTable dt;
            DataFieldCollection dataFields = new DataFieldCollection();
            dataFields.Add(TableDefinitions.TransportProvidersTd._TP_ID, gTransProviderId);

            dt = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, dataFields).ReturnObject;

            if (dt.Rows.Count != 0)
            {
                txtTranspProvider.Text = dt.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
            }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadLineDetailsList();
        }
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }

        /// <summary>
        /// Sets the new page index before requerying so the bind shows that page. A stored sort is
        /// then reapplied without toggling the direction. For example, SortExpression "X" with
        /// Descending gives the sort "X DESC".
        /// </summary>
        protected void grdLineDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grdLineDetails.PageIndex = e.NewPageIndex;
            Interface_LoadLineDetailsList();

            DataTable pagedSource = grdLineDetails.DataSource as DataTable;
            if (pagedSource != null && this.ViewState["SortExpression"] != null)
            {
                DataView dataView = new DataView(pagedSource);
                dataView.Sort = (string)this.ViewState["SortExpression"] + ((System.Web.UI.WebControls.SortDirection)this.ViewState["SortDirection"] == System.Web.UI.WebControls.SortDirection.Descending ? " DESC" : " ASC");
                grdLineDetails.DataSource = dataView;
                grdLineDetails.DataBind();
            }
        }

        protected void grdLineDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Reads cells by position, taking the first column of the returned table as the
                // id, the second as the code and the third as the name. The strings are
                // JavaScript-encoded because they are placed inside single-quoted script literals.
                decimal id = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string cmpCode = HttpUtility.JavaScriptStringEncode(((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString());
                string cmpName = HttpUtility.JavaScriptStringEncode(((DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString());

                HiddenField hidTpId = (HiddenField)e.Row.FindControl("hidTpId");
                ImageButton imgSelectButton = (ImageButton)e.Row.FindControl("imgSelect");

                string transProv = string.Empty;

                // Only when both provider field ids were passed in is a first SelectValue call
                // added. It passes the row's hidTpId value and the row name to the provider
                // fields.
                if (this.ViewState["ParentTransportProviderFieldId"] != null && this.ViewState["ParentTransportProviderFieldDesc"] != null)
                {
                    transProv = "SelectValue('" + HttpUtility.JavaScriptStringEncode(hidTpId.Value) + "','" + cmpName + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentTransportProviderFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentTransportProviderFieldDesc"].ToString()) + "');";
                }

                // The id is a number and is not encoded. The value returned by SelectValue decides
                // whether the image button's postback goes ahead; a false return cancels it.
                imgSelectButton.OnClientClick = transProv + " return SelectValue('" + id + "','" + cmpCode + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
            }
        }

    }
}
