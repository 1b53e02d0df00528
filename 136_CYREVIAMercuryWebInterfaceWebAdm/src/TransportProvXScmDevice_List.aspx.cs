/*
 * Lets an administrator link transport providers to the device whose id is held in
 * Session["SD_ID"], list those links a page at a time, and remove them. On the first request the
 * page fills the provider drop-down and binds the current grid page. Later postbacks keep the grid
 * from view state and rebind it through the filter button, a successful delete, or the paging
 * control's PopulateSource callback. Insert and delete both key on that session device id plus a
 * provider id. Outcomes go to the master page's JavaScriptAlert, with 1 for success and 0 for
 * errors.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class TranspProvXScmDevice_List : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.Button btnInsert;
        protected System.Web.UI.WebControls.DropDownList ddlTransportProvider;
        protected System.Web.UI.WebControls.GridView grdTransportProvider;
        protected UserControls.uc_Paging Wuc_Paginacao;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Clears the list, then sets AppendDataBoundItems so the "-1" prompt added before DataBind
        /// stays above the bound rows instead of being replaced. The returned table must contain a
        /// "DESCRIPTION" column for the text field.
        /// </summary>
        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;

            this.ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;
            this.ddlTransportProvider.DataTextField = "DESCRIPTION";

            this.ddlTransportProvider.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            this.ddlTransportProvider.DataSource = (DataTable)TransportProvidersXScmDevices.TransportProviderList(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlTransportProvider.DataBind();
        }

        /// <summary>
        /// Reloads whichever page the paging control currently shows, so filtering and deleting
        /// keep the user on that page.
        /// </summary>
        private void Interface_LoadPos_TransportProviderList()
        {
            Interface_LoadPos_TransportProviderList(this.Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Filters on the session device id only, and takes the page size from the validated
        /// settings. Convert.ToDecimal turns a missing session value into 0. On success the
        /// framework Data object supplies both this page's rows and the paging state given to
        /// Wuc_Paginacao, so its links match the data. On failure the grid keeps its previous
        /// contents.
        /// </summary>
        private void Interface_LoadPos_TransportProviderList(int pPage)
        {
            OperationResult operResult = new OperationResult();

            DataFieldCollection filters = new DataFieldCollection();
            Decimal idDevice = Convert.ToDecimal(Session["SD_ID"]);
            filters.Add(TransportProvidersXScmDevicesTd._SD_ID, idDevice);

            operResult = TransportProvidersXScmDevices.List(LocalInstance.ConnectionInfo, filters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (operResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data DataPaging = (CYREVIA.Framework.DataBase.Data)operResult.ReturnObject;
                this.grdTransportProvider.DataSource = DataPaging.dataTable;
                this.grdTransportProvider.DataBind();
                this.Wuc_Paginacao.Paging(DataPaging.paging);
            }
            else
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(operResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// HasGrid and LoadHeader run on every request, postbacks included, while data binding runs
        /// only on the first request. An exception from any step is shown as an alert instead of
        /// propagating.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    this.LoadComboTransportProvider();
                    this.Interface_LoadPos_TransportProviderList();
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadPos_TransportProviderList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // This reads Session["SD_ID"], the same device id the list and the delete filter
            // on.
            Decimal idDevice = Convert.ToDecimal(Session["SD_ID"]);
            // SelectedValue is the TP_ID bound in LoadComboTransportProvider, or "-1" for the
            // prompt item.
            Decimal idTransportProv = Convert.ToDecimal(this.ddlTransportProvider.SelectedValue);
       
            OperationResult operResult = new OperationResult();         
            DataFieldCollection values = new DataFieldCollection();
            values.Add(TransportProvidersXScmDevicesTd._SD_ID, idDevice);
            values.Add(TransportProvidersXScmDevicesTd._TP_ID, idTransportProv);
            // Records when and by whom the link was registered, using the session user's
            // TruncName.
            values.Add(TransportProvidersXScmDevicesTd._TPSD_REGDATE, DateTime.Now);
            values.Add(TransportProvidersXScmDevicesTd._TPSD_REGUSER, SessionUser.TruncName);

            operResult = TransportProvidersXScmDevices.Insert(LocalInstance.ConnectionInfo, values);
            if (operResult.IsValid)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(operResult.GetOperationMessages(), 1);
            }
            else
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(operResult.GetErrorMessages(), 0);
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)HttpContext.Current.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return HttpContext.Current.ApplicationInstance; }
        }

        /// <summary>
        /// The "DeleteRow" command carries the provider id as its CommandArgument. Filtering on
        /// both TP_ID and SD_ID limits the delete to this device's link. A non-numeric argument
        /// skips Delete and builds a result carrying a REGISTER_NON_EXISTS exception.
        /// </summary>
        protected void grdTransportProvider_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                OperationResult operResult;
                Decimal idTransportProv;
                Decimal idDevice = Convert.ToDecimal(Session["SD_ID"]);
                if (Decimal.TryParse(e.CommandArgument.ToString(), out idTransportProv))
                {
                    DataFieldCollection filter = new DataFieldCollection();
                    filter.Add(TransportProvidersXScmDevicesTd._TP_ID, idTransportProv);
                    filter.Add(TransportProvidersXScmDevicesTd._SD_ID, idDevice);
                    operResult = TransportProvidersXScmDevices.Delete(LocalInstance.ConnectionInfo, filter);
                }
                else
                {
                    operResult = new OperationResult();
                    operResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (operResult.IsValid)
                {
                    // The grid is rebound before the alert so it already reflects the removal.
                    Interface_LoadPos_TransportProviderList();
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(operResult.GetOperationMessages(), 1);
                }
                else
                {
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(operResult.GetErrorMessages(), 0);
                }
            }
        }

        /// <summary>
        /// Only data rows hold the imbDelete button, so header and footer rows are skipped. When
        /// the browser confirm returns false, the postback is cancelled and RowCommand never runs.
        /// </summary>
        protected void grdTransportProvider_RowDataBound(object sender, GridViewRowEventArgs e)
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
        /// Ignores the paging argument and reads the target page from Wuc_Paginacao.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadPos_TransportProviderList(this.Wuc_Paginacao.atualpage);
        }
        #endregion
    }
}
