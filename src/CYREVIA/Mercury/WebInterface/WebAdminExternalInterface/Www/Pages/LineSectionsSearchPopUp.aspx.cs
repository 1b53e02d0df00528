/*
 * Backs a pop-up that lists line sections and lets the user pick one to send back to fields on the
 * opening page. On every request it rereads the query string. Parent control ids go into
 * ViewState, and the optional provider and line ids become fields that fill the description boxes
 * and narrow the list. Interface_LoadLineSectionsList fetches and binds the list on first load,
 * filter, clear, paging and sorting; sorting then rebinds the fetched table through a sorted
 * DataView. As each row binds, its select button gets client script that calls SelectValue for the
 * section and, when ViewState holds the ids, for its provider and line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using static CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements IRequiresSessionState so the handler gets read-write session state for each
    /// request.
    /// </summary>
    public class LineSectionsSearchPopUp : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Literal litTranspProvider;
        protected TextBox txtTranspProvider;
        protected Literal litLineDetail;
        protected TextBox txtLine;
        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected HtmlGenericControl fdsSearchList;
        protected GridView grdLineSections;

        /// <summary>
        /// The value -1 means no provider filter. It is set from the TranspProviderId query value
        /// on every request, because page fields do not survive postbacks, and it is tested with
        /// &gt; -1, so an id of 0 still filters.
        /// </summary>
        decimal gTransProviderId = -1;
        /// <summary>
        /// The value -1 means no line filter. It is set from the LineDetailsId query value on every
        /// request and tested with &gt; -1, like gTransProviderId.
        /// </summary>
        decimal gLineDetailsId = -1;

        /// <summary>
        /// Casts the request's profile to DefaultProfile, so a profile of any other type throws an
        /// InvalidCastException.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }


        #region Interface

        /// <summary>
        /// Empties both text filters and moves focus to the code box before reloading. The list
        /// then falls back to the query-string provider and line filters and the active-status rule
        /// alone.
        /// </summary>
        private void Interface_ClearFilter()
        {
            this.txtCode.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtCode.Focus();

            Interface_LoadLineSectionsList();
        }

        /// <summary>
        /// Builds a field filter from the text boxes, the query-string ids and the active-status
        /// rule. It asks LineSections.List for a DataTable and binds it to the grid, or shows the
        /// error messages as a script alert. The grid's current PageIndex is left as it is, so
        /// paging and sorting call this first to get fresh rows.
        /// </summary>
        private void Interface_LoadLineSectionsList()
        {
            OperationResult vOperationResult = new OperationResult();
            DataFieldCollection vFilter = new DataFieldCollection();

            // A whitespace-only code is skipped, but a non-blank code is passed as typed, without
            // trimming. The name check below does not trim, so a name of only spaces is still sent
            // as a filter.
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                vFilter.Add(LineSectionsTd._LS_ID, this.txtCode.Text);
            }

            if (!string.IsNullOrEmpty(this.txtName.Text))
            {
                vFilter.Add(LineSectionsTd._LS_DESC, this.txtName.Text);
            }

            // Filtro de la pantalla padre del proveedor
            if (gTransProviderId > -1)
            {
                // Example: with TranspProviderId=7 in the query string, this adds TP_ID = 7;
                // without it, the field stays -1 and no provider filter is added.
                vFilter.Add(TransportProvidersTd._TP_ID, gTransProviderId);
            }
            // Filtro de la pantalla padre de las líneas
            if (gLineDetailsId > -1)
            {
                vFilter.Add(LineSectionsTd._LD_ID, gLineDetailsId);
            }

            // Se cargan únicamente las lineas que están asociadas a un servicio activo.
            vFilter.Add(LineDetailsTd._LD_STATUS, RegStatus.Active);

            vOperationResult = LineSections.List(LocalInstance.ConnectionInfo, vFilter);

            if (vOperationResult.IsValid)
            {
                DataTable vDataTable = (DataTable)vOperationResult.ReturnObject;

                grdLineSections.DataSource = vDataTable;
                grdLineSections.DataBind();
            }
            else
            {
                this.MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Registers the pop-up script, sets the master-page flags and loads the header. It then
        /// copies query-string values into ViewState and page fields before the first list load.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                this.HasMasterPageHidden = true;
                this.HasGrid = true;
                this.LoadHeader();

                // Se almacenan el id y la descripción del control al cual se le deben cargar los valores seleccionados.
                if (Request.QueryString["ParentFieldId"] != null)
                {
                    // StateBag.Add replaces an existing entry, so rereading these keys on each
                    // postback overwrites them with the same values. RowDataBound reads
                    // ParentFieldId and ParentFieldText for every row.
                    ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                }

                if (Request.QueryString["ParentFieldText"] != null)
                {
                    ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                }


                // Se almacenan el ID y la descripción del control al cual se le deben cargar los valores seleccionados para el proveedor.
                if (Request.QueryString["ParentTransportProviderFieldId"] != null)
                {
                    ViewState.Add("ParentTransportProviderFieldId", Request.QueryString["ParentTransportProviderFieldId"].ToString());
                }

                if (Request.QueryString["ParentTransportProviderFieldDesc"] != null)
                {
                    ViewState.Add("ParentTransportProviderFieldDesc", Request.QueryString["ParentTransportProviderFieldDesc"].ToString());
                }


                // Se almacenan el ID y la descripción del control al cual se le deben cargar los valores seleccionados para las líneas.
                if (Request.QueryString["ParentLineDetailsFieldId"] != null)
                {
                    ViewState.Add("ParentLineDetailsFieldId", Request.QueryString["ParentLineDetailsFieldId"].ToString());
                }

                if (Request.QueryString["ParentLineDetailsFieldDesc"] != null)
                {
                    ViewState.Add("ParentLineDetailsFieldDesc", Request.QueryString["ParentLineDetailsFieldDesc"].ToString());
                }

                // Se almacena el ID del transportista si se especifica un filtro.
                if (Request.QueryString["TranspProviderId"] != null)
                {
                    // A value that is not a number makes Convert.ToDecimal throw. The catch below
                    // turns that into an error alert and skips the rest of the load, including the
                    // first list bind.
                    gTransProviderId = Convert.ToDecimal(Request.QueryString["TranspProviderId"]);

                    LoadTranspProviderDesc();
                }

                // Se almacena el ID de la línea si se especifica un filtro.
                if (Request.QueryString["LineDetailsId"] != null)
                {
                    gLineDetailsId = Convert.ToDecimal(Request.QueryString["LineDetailsId"]);

                    LoadLineDetailsDesc();
                }


                // Postbacks leave the list to the filter, clear, paging and sorting handlers.
                if (!IsPostBack)
                {
                    Interface_LoadLineSectionsList();
                }
            }
            catch (Exception vException)
            {
                // An exception from the query-string parse, the description lookups or the list
                // load is shown as an alert, and the request does not fail.
                this.MasterPage.JavaScriptAlert(vException.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Carga la descripción del proveedor de transportes basandose en el Id recibido.
        /// </summary>
        private void LoadTranspProviderDesc()
        {
            // Only the first matching row is used. When no provider matches, txtTranspProvider
            // keeps its previous text.
            DataTable dataTable;
            DataFieldCollection vFilter = new DataFieldCollection();

            vFilter.Add(TransportProvidersTd._TP_ID, gTransProviderId);
            dataTable = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, vFilter).ReturnObject;

            if (dataTable.Rows.Count > 0)
            {
                this.txtTranspProvider.Text = dataTable.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
            }
        }

        /// <summary>
        /// Carga la descripción de la línea basandose en el Id recibido.
        /// </summary>
        private void LoadLineDetailsDesc()
        {
            // Only the first matching row is used. When no line matches, txtLine keeps its
            // previous text.
            DataTable dataTable;
            DataFieldCollection vFilter = new DataFieldCollection();

            vFilter.Add(LineDetailsTd._LD_ID, gLineDetailsId);
            dataTable = (DataTable)LineDetails.List(LocalInstance.ConnectionInfo, vFilter).ReturnObject;

            if (dataTable.Rows.Count > 0)
            {
                this.txtLine.Text = dataTable.Rows[0][LineDetailsTd._LD_DESC.Name].ToString();
            }
        }
        #endregion


        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadLineSectionsList();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }

        /// <summary>
        /// Reloads the list to get a fresh DataTable, then chooses the direction and rebinds
        /// through a sorted DataView. Example: the first click on a column gives ASC and stores
        /// Ascending. A second click on the same column finds Ascending and gives DESC. A click on
        /// another column resets to ASC.
        /// </summary>
        protected void Interface_SortingGrid(Object sender, GridViewSortEventArgs e)
        {
            Interface_LoadLineSectionsList();

            string vSortDirection;

            DataTable vDataTable = (DataTable)this.grdLineSections.DataSource;

            // DataSource holds a table only when the reload above bound one in this request,
            // because GridView does not keep DataSource across postbacks. Otherwise nothing is
            // sorted and no sort state is saved.
            if (vDataTable != null)
            {
                vSortDirection = "ASC";

                if (ViewState["SortExpression"] != null)
                {
                    if (ViewState["SortExpression"].ToString() == e.SortExpression)
                    {
                        if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                        {
                            vSortDirection = "DESC";
                            ViewState["SortDirection"] = SortDirection.Descending;
                        }
                        else
                        {
                            vSortDirection = "ASC";
                            ViewState["SortDirection"] = SortDirection.Ascending;
                        }
                    }
                    else
                    {
                        ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }

                DataView vDataView = new DataView(vDataTable);
                // DataView uses the sort expression as a column name, so it must match a column of
                // the table that LineSections.List returns.
                vDataView.Sort = e.SortExpression + " " + vSortDirection;

                grdLineSections.DataSource = vDataView;
                grdLineSections.DataBind();

                // Stored after binding so the next click can compare against this column.
                ViewState["SortExpression"] = e.SortExpression;
            }
        }

        protected void grdLineSections_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            grdLineSections.PageIndex = e.NewPageIndex;
            Interface_LoadLineSectionsList();
        }

        /// <summary>
        /// Reads positional columns of the bound row: 0 as vLineSectionDesc, 2 as vLineDesc, 3 as
        /// vLineSectionId and 5 as vLineDetailId. A change in the column order of LineSections.List
        /// therefore changes what is sent back.
        /// </summary>
        protected void grdLineSections_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string vLineDesc = ((DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString();
                decimal vLineDetailId = ((DataRowView)e.Row.DataItem).Row.ItemArray[5].DBToDecimal();
                string vLineSectionId = ((DataRowView)e.Row.DataItem).Row.ItemArray[3].ToString();
                string vLineSectionDesc = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].ToString();
                HiddenField vHidProvId = (HiddenField)e.Row.FindControl("hidTpId");
                HiddenField vHidLdId = (HiddenField)e.Row.FindControl("hidLdId");
                ImageButton imgSelect = (ImageButton)e.Row.FindControl("imgSelect");

                // Se obtiene el evento OnClientClick del proveedor de transportes.
                String vSelectedValueProvider = String.Empty;
                // Both provider keys must be in ViewState, or no provider call is emitted. The id
                // comes from the row's hidTpId hidden field, and the text sent with it is
                // vLineSectionDesc.
                if (ViewState["ParentTransportProviderFieldId"] != null &&
                    ViewState["ParentTransportProviderFieldDesc"] != null)
                {
                    vSelectedValueProvider = "SelectValue('" + HttpUtility.JavaScriptStringEncode(vHidProvId.Value) + "','" + HttpUtility.JavaScriptStringEncode(vLineSectionDesc) + "','" + HttpUtility.JavaScriptStringEncode(ViewState["ParentTransportProviderFieldId"].ToString()) + "','" +
                                            HttpUtility.JavaScriptStringEncode(ViewState["ParentTransportProviderFieldDesc"].ToString()) + "');";
                }

                // Se obtiene el evento OnClientClick de las líneas.
                String vSelectedValueLine = String.Empty;
                // Both line keys must be in ViewState, or no line call is emitted. The id comes
                // from the row's hidLdId hidden field, and the text is vLineDesc.
                if (ViewState["ParentLineDetailsFieldId"] != null &&
                    ViewState["ParentLineDetailsFieldDesc"] != null)
                {
                    vSelectedValueLine = "SelectValue('" + HttpUtility.JavaScriptStringEncode(vHidLdId.Value) + "','" + HttpUtility.JavaScriptStringEncode(vLineDesc) + "','" + HttpUtility.JavaScriptStringEncode(ViewState["ParentLineDetailsFieldId"].ToString()) + "','" +
                                            HttpUtility.JavaScriptStringEncode(ViewState["ParentLineDetailsFieldDesc"].ToString()) + "');";
                }

                // Se asigna el evento OnClientClick.
                imgSelect.OnClientClick = vSelectedValueProvider + vSelectedValueLine + " return SelectValue('" + vLineDetailId + "','" + HttpUtility.JavaScriptStringEncode(vLineSectionId) + "','" + HttpUtility.JavaScriptStringEncode(ViewState["ParentFieldId"].ToString()) + "','" +
                                            HttpUtility.JavaScriptStringEncode(ViewState["ParentFieldText"].ToString()) + "');";
            }
        }

        #endregion

    }
}
