/*
 * Shows a search pop-up that lists line sections matching a code, a name and optional transport
 * provider and line detail ids from the query string, and lets the user pick one row to send back
 * to the opener page. On every request Page_Load calls Interface_LoadPage, which copies the parent
 * field names into ViewState and the filter ids into the two decimal fields. Only the first
 * request binds the grid there; the filter, clear, sort and paging handlers each re-query through
 * Interface_LoadLineSectionsList. RowDataBound then builds each row's client click script from the
 * row data and the stored field names.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using System.Data.SqlClient;
using CYREVIA.Mercury.DataObjects.WebGlobal;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineSectionsSearchPopUp : BaseSeltefenPage
    {

        #region "Variable Local"
        /// <summary>
        /// A value of -1 means no provider filter. Page fields do not survive postbacks, so
        /// Interface_LoadPage sets this again from TranspProviderId on each request.
        /// </summary>
        private decimal gTransProviderId = -1;
        private decimal gLineDetailsId = -1;
        #endregion

        #region "Métodos del Formulario"

        /// <summary>
        /// Limpia el filtro de la búsqueda
        /// </summary> 
        private void Interface_ClearFilter()
        {            
            // The reload that follows shows every section still allowed by the provider, line
            // detail and status filters.
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtCode.Focus();
            Interface_LoadLineSectionsList();
        }

        /// <summary>
        /// Carga la tabla LineSections que coincida con la búsqueda. 
        /// </summary> 
        private void Interface_LoadLineSectionsList()
        {
            OperationResult resultado = new OperationResult();
            DataFieldCollection dfcFilters = new DataFieldCollection();

            // Only the emptiness test uses the trimmed text, so a code of spaces adds no filter
            // but "A1 " is passed with its space. The name is not trimmed, so spaces alone do add
            // a name filter.
            if (!string.IsNullOrEmpty(txtCode.Text.Trim())) dfcFilters.Add(DataObjects.TableDefinitions.LineSectionsTd._LS_ID, txtCode.Text);
            if (!string.IsNullOrEmpty(txtName.Text)) dfcFilters.Add(DataObjects.TableDefinitions.LineSectionsTd._LS_DESC, txtName.Text);
            if (gTransProviderId > -1) dfcFilters.Add(DataObjects.TableDefinitions.TransportProvidersTd._TP_ID, gTransProviderId);
            if (gLineDetailsId > -1) dfcFilters.Add(DataObjects.TableDefinitions.LineSectionsTd._LD_ID, gLineDetailsId);
            // The status filter is added every time, so results are limited to active line details
            // even with every other filter empty.
            dfcFilters.Add(DataObjects.TableDefinitions.LineDetailsTd._LD_STATUS, RegStatus.Active);

            // On success ReturnObject holds a DataTable; on failure the errors are shown as a
            // browser alert and the grid keeps its previous binding.
            resultado = DataObjects.WebAdminExternalInterfaces.LineSections.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, dfcFilters);

            if (resultado.IsValid)
            {
                System.Data.DataTable dtDatos = ((System.Data.DataTable)resultado.ReturnObject);
                // The table stays as the grid's DataSource, and Interface_SortingGrid reads it
                // back straight after this call to build its sorted view.
                grdLineSections.DataSource = dtDatos;
                grdLineSections.DataBind();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(resultado.GetErrorMessages());
            }
        }

        /// <summary>
        /// Carga el PopUp de búsqueda de Secciones de Línea
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {              
                ((BaseMaster)MasterPage).AddJavaScript("Pages/SearchPopUp.js");                              

                HasMasterPageHidden = true;
                HasGrid = true;
                LoadHeader();

                // RowDataBound reads ParentFieldId and ParentFieldText with no null check, so both
                // are expected in the query string. The other four names are optional.
                if (Request.QueryString["ParentFieldId"] != null)
                    this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());

                if (Request.QueryString["ParentFieldText"] != null)
                    this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());

                if (Request.QueryString["ParentTransportProviderFieldId"] != null)
                    this.ViewState.Add("ParentTransportProviderFieldId", Request.QueryString["ParentTransportProviderFieldId"].ToString());

                if (Request.QueryString["ParentTransportProviderFieldDesc"] != null)
                    this.ViewState.Add("ParentTransportProviderFieldDesc", Request.QueryString["ParentTransportProviderFieldDesc"].ToString());

                if (Request.QueryString["ParentLineDetailsFieldId"] != null)
                    this.ViewState.Add("ParentLineDetailsFieldId", Request.QueryString["ParentLineDetailsFieldId"].ToString());

                if (Request.QueryString["ParentLineDetailsFieldDesc"] != null)
                    this.ViewState.Add("ParentLineDetailsFieldDesc", Request.QueryString["ParentLineDetailsFieldDesc"].ToString());

                if (Request.QueryString["TranspProviderId"] != null)
                {
                    // A value that is not a number makes Convert.ToDecimal throw, and the catch
                    // below shows its message as an alert. For "12", only provider 12's sections
                    // are listed.
                    gTransProviderId = Convert.ToDecimal(Request.QueryString["TranspProviderId"]);
                    LoadTranspProviderDesc();
                }

                if (Request.QueryString["LineDetailsId"] != null)
                {
                    gLineDetailsId = Convert.ToDecimal(Request.QueryString["LineDetailsId"]);
                    LoadLineDetailsDesc();
                }

                // Postbacks skip this bind because the event handlers that follow Page_Load
                // re-query and bind themselves.
                if (!IsPostBack)
                {
                    Interface_LoadLineSectionsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadTranspProviderDesc()
        {
            DataTable dtTransProvider;
            DataFieldCollection dfcFilters = new DataFieldCollection();

            dfcFilters.Add(DataObjects.TableDefinitions.TransportProvidersTd._TP_ID, gTransProviderId);
            // Only the first row's description is used. With no match the text box is left
            // unchanged.
            dtTransProvider = (DataTable)DataObjects.TransportProvider.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, dfcFilters).ReturnObject;
            
            if (dtTransProvider.Rows.Count > 0)
                txtTranspProvider.Text = dtTransProvider.Rows[0][DataObjects.TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
        }

        private void LoadLineDetailsDesc()
        {
            DataTable dtLineDetails;
            DataFieldCollection dfcFilters = new DataFieldCollection();

            dfcFilters.Add(DataObjects.TableDefinitions.LineDetailsTd._LD_ID, gLineDetailsId);
            dtLineDetails = (DataTable)DataObjects.WebAdminExternalInterfaces.LineDetails.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, dfcFilters).ReturnObject;

            if (dtLineDetails.Rows.Count > 0)
                txtLine.Text = dtLineDetails.Rows[0][DataObjects.TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();            
        }
        #endregion
               
        #region "Métodos de la page"
        /// <summary>
        /// Runs before the button and grid handlers on a postback, so the filter ids are already
        /// set when those handlers query.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region "Métodos del grdLineSections"
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadLineSectionsList();
        }  

        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }
                
        /// <summary>
        /// Queries again, then sorts a DataView over the new table. Clicking the same column as
        /// last time flips the direction; a new column starts ascending. For example, Name gives
        /// ASC, Name again gives DESC, and then Code gives ASC.
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {                               
            System.Data.DataTable dtgrdData;

            Interface_LoadLineSectionsList();

            // The DataSource is still the earlier binding or null if no bind happened, because a
            // failed query does not reset it. Sorting is skipped when it is null.
            dtgrdData = (System.Data.DataTable)grdLineSections.DataSource;
            if (dtgrdData != null)
            {
                string sortDirection = "ASC";

                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if (((System.Web.UI.WebControls.SortDirection)this.ViewState["SortDirection"]) == System.Web.UI.WebControls.SortDirection.Ascending)
                    {
                        sortDirection = "DESC";
                        this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Descending;
                    }
                    else
                    {
                        sortDirection = "ASC";
                        this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;
                    }
                }
                else
                    this.ViewState["SortDirection"] = System.Web.UI.WebControls.SortDirection.Ascending;                
                System.Data.DataView dataView = new System.Data.DataView(dtgrdData);
                // DataView.Sort takes "column direction", for example "Name DESC".
                dataView.Sort = e.SortExpression + " " + sortDirection;
                grdLineSections.DataSource = dataView;
                grdLineSections.DataBind();
                // Stored after binding so the next click can compare against the column sorted
                // now.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        /// <summary>
        /// Rebinding comes from a fresh query without the ViewState sort, so the new page follows
        /// the query's own row order.
        /// </summary>
        protected void grdLineSections_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grdLineSections.PageIndex = e.NewPageIndex;
            Interface_LoadLineSectionsList();
        }

        protected void grdLineSections_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                decimal iScheduleId, iTpId;
                string sCode, sLineSecDesc, sLineDetailDesc;
                HiddenField hidTpId, hidLdId;
                ImageButton imgSelect;
                
                // Columns are read by position, so the list query's column order must stay: 0
                // section description, 2 line detail description, 3 code, 4 provider id, 5 the id
                // returned as iScheduleId.
                iTpId = DataObjects.Extensions.DBToDecimal(((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[4]);
                sLineSecDesc = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[0].ToString();
                sLineDetailDesc = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString();
                iScheduleId = DataObjects.Extensions.DBToDecimal(((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[5]);
                sCode = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[3].ToString();
                
                hidTpId = (HiddenField)e.Row.FindControl("hidTpId");
                hidLdId = (HiddenField)e.Row.FindControl("hidLdId");
                                
                imgSelect = (ImageButton)e.Row.FindControl("imgSelect");
                
                string sLinkTranspProv = string.Empty;
                // This extra SelectValue call is built only when both provider parent field names
                // were given. It uses the id from the row's hidTpId hidden field, and
                // JavaScriptStringEncode keeps a quote in the data from ending the JavaScript
                // string, for example A'1 becomes A\'1.
                if (this.ViewState["ParentTransportProviderFieldId"] != null && this.ViewState["ParentTransportProviderFieldDesc"] != null)
                    sLinkTranspProv = "SelectValue('" + HttpUtility.JavaScriptStringEncode(hidTpId.Value) + "','" + HttpUtility.JavaScriptStringEncode(sLineSecDesc) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentTransportProviderFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentTransportProviderFieldDesc"].ToString()) + "');";

                string sLinkLineDetails = string.Empty;
                if (this.ViewState["ParentLineDetailsFieldId"] != null && this.ViewState["ParentLineDetailsFieldDesc"] != null)
                    sLinkLineDetails = "SelectValue('" + HttpUtility.JavaScriptStringEncode(hidLdId.Value) + "','" + HttpUtility.JavaScriptStringEncode(sLineDetailDesc) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentLineDetailsFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentLineDetailsFieldDesc"].ToString()) + "');";

                // The optional provider and line detail calls run first. The final SelectValue's
                // return value is what the click returns, and a false value cancels the button's
                // postback.
                imgSelect.OnClientClick = sLinkTranspProv + sLinkLineDetails + " return SelectValue('" + iScheduleId + "','" + HttpUtility.JavaScriptStringEncode(sCode) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
            }
        }
        #endregion
    }
}
