/*
 * Manages the links between locations and the product whose code is held in Session["PP_CODE"]. It
 * lists the links a page at a time, adds a link chosen from a drop-down of active locations, and
 * deletes a link by location code plus product code. On the first request the page fills the
 * drop-down and binds the grid. Later postbacks rebind the grid after a delete or through the
 * paging control's PopulateSource callback. Results go to the master page's JavaScriptAlert, with
 * 1 for success and 0 for errors.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class Pos_LocationsXProducts : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        protected System.Web.UI.WebControls.Button btnInsertLocation;
        protected System.Web.UI.WebControls.DropDownList ddlLocation;
        protected System.Web.UI.WebControls.GridView grdPos_LocationsXProducts;
        protected UserControls.uc_Paging Wuc_Paginacao;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Exposes the current HttpContext's profile, cast to DefaultProfile, and its application
        /// instance.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)HttpContext.Current.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return HttpContext.Current.ApplicationInstance; }
        }

        /// <summary>
        /// Values are PL_CODE and text is PL_SHORTDESC from the active-location list.
        /// AppendDataBoundItems keeps the "-1" prompt ahead of the bound rows. Its own try/catch
        /// reports a load failure without stopping the grid load that follows in
        /// Interface_LoadPage.
        /// </summary>
        private void LoadComboLocations()
        {
            try
            {
                ddlLocation.Items.Clear();
                ddlLocation.AppendDataBoundItems = true;

                this.ddlLocation.DataValueField = PosLocationsTd._PL_CODE.Name;
                this.ddlLocation.DataTextField = PosLocationsTd._PL_SHORTDESC.Name;

                this.ddlLocation.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                this.ddlLocation.DataSource = (DataTable)PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                this.ddlLocation.DataBind();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void Interface_LoadPos_LocationsXProductsList()
        {
            Interface_LoadPos_LocationsXProductsList(this.Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Filters the list on the session product code, where a missing session value converts to
        /// 0. Page number and settings page size go to PosLocationsXProducts.List. A valid result
        /// supplies both the grid rows and the state for Wuc_Paginacao.
        /// </summary>
        private void Interface_LoadPos_LocationsXProductsList(int pPage)
        {
            OperationResult operResult = new OperationResult();

            DataFieldCollection filters;
            Decimal idPp = Convert.ToDecimal(Session["PP_CODE"]);
            filters = new DataFieldCollection();
            filters.Add(PosLocationsXProductsTd._PP_CODE, idPp);

            operResult = PosLocationsXProducts.List(LocalInstance.ConnectionInfo, filters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (operResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data DataPaging = (CYREVIA.Framework.DataBase.Data)operResult.ReturnObject;
                this.grdPos_LocationsXProducts.DataSource = DataPaging.dataTable;
                this.grdPos_LocationsXProducts.DataBind();
                this.Wuc_Paginacao.Paging(DataPaging.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Header setup runs on every request. The combo and grid are loaded only on the first
        /// request, and later postbacks rely on view state.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboLocations();
                    this.Interface_LoadPos_LocationsXProductsList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// The new row holds only the location and product codes. The drop-down's "-1" prompt value
        /// would be passed as-is if it is still selected.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Decimal idPp = Convert.ToDecimal(Session["PP_CODE"]);
            Decimal idLocation = Convert.ToDecimal(ddlLocation.SelectedValue);
       
            OperationResult operResult = new OperationResult();
            
            DataFieldCollection values = new DataFieldCollection();
            values.Add(PosLocationsXProductsTd._PL_CODE, idLocation);
            values.Add(PosLocationsXProductsTd._PP_CODE, idPp);

            operResult = PosLocationsXProducts.Insert(LocalInstance.ConnectionInfo, values);
            if (operResult.IsValid)
            {
                this.MasterPage.JavaScriptAlert(operResult.GetOperationMessages(), 1);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// operResult is created up front so a non-numeric CommandArgument can be recorded on it as
        /// a REGISTER_NON_EXISTS exception. Deleting by both PL_CODE and PP_CODE removes only this
        /// product's link to that location.
        /// </summary>
        protected void grdPos_LocationsXProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                OperationResult operResult = new OperationResult();
                Decimal idLocation;
                Decimal idPp = Convert.ToDecimal(Session["PP_CODE"]);
                if (Decimal.TryParse(e.CommandArgument.ToString(), out idLocation))
                {
                    DataFieldCollection filter = new DataFieldCollection();
                    filter.Add(PosLocationsXProductsTd._PL_CODE, idLocation);
                    filter.Add(PosLocationsXProductsTd._PP_CODE, idPp);
                    operResult = PosLocationsXProducts.Delete(LocalInstance.ConnectionInfo, filter);
                }
                else
                {
                    operResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (operResult.IsValid)
                {
                    // Rebinds the current page before the alert so the removed link disappears
                    // from the grid.
                    Interface_LoadPos_LocationsXProductsList();
                    this.MasterPage.JavaScriptAlert(operResult.GetOperationMessages(), 1);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(operResult.GetErrorMessages(), 0);
                }
            }
        }

        /// <summary>
        /// Adds a browser confirm to each data row's imbDelete button. Cancelling the confirm stops
        /// the postback, so the delete command is never raised.
        /// </summary>
        protected void grdPos_LocationsXProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.ImageButton cmd = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbDelete");
                cmd.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #region IPaging Members
        /// <summary>
        /// The paging argument is unused, and the page number comes from Wuc_Paginacao.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadPos_LocationsXProductsList(this.Wuc_Paginacao.atualpage);
        }
        #endregion
    }
}
