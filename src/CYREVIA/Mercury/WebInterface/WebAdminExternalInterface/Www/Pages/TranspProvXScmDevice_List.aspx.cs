/*
 * Manages the transport providers linked to the SCM device whose id is kept in session under
 * "SD_ID". On the first request the page fills the provider drop-down and binds the current page
 * of links to the grid. Inserting sends the chosen provider with the session device id, the
 * current time and the session user's TruncName. Deleting sends the row's command argument as the
 * provider id, paired with the session device id. Each call goes through
 * TransportProvidersXScmDevices with the instance connection info. Successes are reported with the
 * Success alert type, and failures and caught exceptions with the Information type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
 
using CYREVIA.Framework.Security;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TranspProvXScmDevice_List : BaseSeltefenPage, IPaging, IRequiresSessionState
    {
		protected System.Web.UI.WebControls.Button btnInsert;

		/// <summary>
		/// ddlTransportProvider controle.
		/// </summary>
		/// <remarks>ddlTransportProvider.
		/// </remarks>
		///
		protected System.Web.UI.WebControls.DropDownList ddlTransportProvider;

		/// <summary>
		/// grdTransportProvider controle.
		/// </summary>
		/// <remarks>grdTransportProvider.
		/// </remarks>
		///
		protected System.Web.UI.WebControls.GridView grdTransportProvider;

		/// <summary>
		/// Wuc_Paginacao controle.
		/// </summary>
		/// <remarks>Wuc_Paginacao.
		/// </remarks>
		///
		protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;

		/// <summary>
		/// fdsFilterArea controle.
		/// </summary>
		/// <remarks>fdsFilterArea.
		/// </remarks>
		///
		protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Carrega Combo de TransportProvider
        /// </summary>
        private void LoadComboTransportProvider()
        {
            // Clearing first matters because AppendDataBoundItems is true; without the clear, a
            // repeated call would add the bound providers a second time after the old ones.
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            // The value field is the TP_ID column name from the table definition, and the text
            // comes from the DESCRIPTION column, so the returned table must contain both.
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.DataTextField = "DESCRIPTION";

            // The placeholder has value "-1"; if it is still selected on insert, it is converted
            // to -1 and sent as the provider id.
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // The cast assumes ReturnObject is a DataTable; on the first load, any exception
            // raised here is caught in Interface_LoadPage.
            ddlTransportProvider.DataSource = (System.Data.DataTable)TransportProvidersXScmDevices.TransportProviderList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }

        /// <summary>
		/// Load PosTransportProvider List.
		/// </summary>
        private void Interface_LoadPos_TransportProviderList()
        {
            // Uses the page number the pager control currently holds.
            Interface_LoadPos_TransportProviderList(Wuc_Paginacao.atualpage);
        }


        private void Interface_LoadPos_TransportProviderList(int pPage)
        {
            OperationResult vResult = new OperationResult();

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            // The list is filtered only by device id; a null session value converts to 0.
            lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, Convert.ToDecimal(Session["SD_ID"]));

            // The configured page size is converted to int; a valid result carries a Data object
            // with the rows and the paging details.
            vResult = TransportProvidersXScmDevices.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (vResult.IsValid)
            {
                Data lData = (Data)vResult.ReturnObject;

                grdTransportProvider.DataSource = lData.dataTable;
                grdTransportProvider.DataBind();

                // Hands the paging details to the pager, which calls PopulateSource when the user
                // changes page.
                Wuc_Paginacao.Paging(lData.paging);
            }
            else
            {
                // Failures here are shown with the Information alert type, the same type this page
                // uses for its other failures.
                MasterPage.JavaScriptAlert(vResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        /// <summary>
		/// Load - Página.
		/// </summary>
        private void Interface_LoadPage()
        {
			try
			{
				// These two steps run on every request, before the first-load check.
				HasGrid = true;
				LoadHeader();

  			// The combo and the list are bound only on the first request; on postbacks the
  			// drop-down keeps its items and selection through view state, which btnInsert_Click
  			// relies on.
  			if (!Page.IsPostBack)
   			{
                LoadComboTransportProvider();

   				/* Load PosTransportProvider List. */
 				Interface_LoadPos_TransportProviderList();
 			}
			}
			catch(Exception Ex)
			{
 				// Any exception raised while loading the header, the combo or the list becomes an
 				// alert rather than a failed request.
 				MasterPage.JavaScriptAlert(Ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Information);
			}
        }

		#region Page events.

		/// <summary>
		/// Início da página.
		/// </summary>
		/// <remarks>Page_Load.
		/// </remarks>
		///
		protected void Page_Load(object sender, EventArgs e)
		{
            Interface_LoadPage();
		}

		#endregion

		#region btnFilter events.

		/// <summary>
		/// Clique do botão btnFilter.
		/// </summary>
		/// <remarks>btnFilter_Click.
		/// </remarks>
		///
		protected void btnFilter_Click(object sender, EventArgs e)
		{
			/* Load PosTransportProvider List. */
			Interface_LoadPos_TransportProviderList();
		}

        /// <summary>
        /// Clique do botão btnInsert.
        /// </summary>
        /// <remarks>btnInsert_Click.</remarks>
        protected void btnInsert_Click(object sender, EventArgs e)
        { 
            decimal sd_code, tp_code;
            // The session device id and the selected drop-down value are both converted to
            // decimal; a null session value gives 0.
            sd_code = Convert.ToDecimal(Session["SD_ID"]);
            tp_code = Convert.ToDecimal(ddlTransportProvider.SelectedValue);

            OperationResult lResult = new OperationResult();

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, sd_code);
            lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TP_ID, tp_code);
            // The registration time is DateTime.Now, which is the server's local clock, not UTC.
            lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_REGDATE, DateTime.Now);
            // The registering user is recorded as the session user's TruncName.
            lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_REGUSER, SessionUser.TruncName);

            lResult = TransportProvidersXScmDevices.Insert(LocalInstance.ConnectionInfo, lDataFieldCollection);


            // Depending on the result, the alert shows either the operation messages or the error
            // messages.
            if (lResult.IsValid)
            {
                MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);

            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

		#endregion

		#region grdTransportProvider events.

		/// <summary>
		/// Clique no botão do GridView.
		/// </summary>
		/// <remarks>grdTransportProvider_RowCommand.
		/// </remarks>
		///
		protected void grdTransportProvider_RowCommand(Object sender, GridViewCommandEventArgs e)
		{
			// Only the "DeleteRow" command is handled; any other command name does nothing.
			switch(e.CommandName)
			{
 	 			case "DeleteRow":
				{ 
 					decimal sd_id, tp_code;
 					// tp_code holds the session SD_ID, which is stored under _SD_ID below.
 					tp_code = Convert.ToDecimal(Session["SD_ID"]);
					OperationResult result = new OperationResult();
					// The parsed command argument goes into sd_id and is stored as the TP_ID
					// field; a non-numeric argument skips Delete and sets a REGISTER_NON_EXISTS
					// exception on the result.
					if (decimal.TryParse(e.CommandArgument.ToString(), out sd_id))
					{
              			DataFieldCollection lDataFieldCollection = new DataFieldCollection();
                        lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TP_ID, sd_id);
                        lDataFieldCollection.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, tp_code);
                        result = TransportProvidersXScmDevices.Delete(LocalInstance.ConnectionInfo, lDataFieldCollection);
					}
					else
					{
						result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
					}

					if (result.IsValid)
					{
						// The list is reloaded at the current page before the success alert, so
						// the removed link is gone from the grid.
						Interface_LoadPos_TransportProviderList();
						MasterPage.JavaScriptAlert(result.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
					}
					else
					{
						MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
					}
  				}
				break;
			}
		}

		/// <summary>
		/// Confirmação de exclusão nas linhas do GridView.
		/// </summary>
		/// <remarks>grdTransportProvider_RowDataBound.
		/// </remarks>
		///
		protected void grdTransportProvider_RowDataBound(Object sender, GridViewRowEventArgs e)
		{
			// Only data rows hold imbDelete; header and footer rows are skipped.
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");

				// If the user cancels the confirm dialog, false is returned and the DeleteRow
				// postback does not happen.
				imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
			}
		}

		#endregion

		#region btnBack Events.

		/// <summary>
		/// Botão "Voltar".
		/// </summary>
		/// <remarks>btnBack_Click.
		/// </remarks>
		///
		protected void btnBack_Click(object sender, EventArgs e)
		{
			GoBackPage();
		}

		#endregion

        #region IPaging Methods.

		/// <summary>
		/// IPage Interface Paging method.
		/// </summary>
		/// <remarks>PopulateSource.
		/// </remarks>
		///
		public void PopulateSource(Data.Paging paging)
		{
            // The paging argument is not read; the page number comes from the pager control.
            Interface_LoadPos_TransportProviderList(Wuc_Paginacao.atualpage);
		}

#endregion


        /// <summary>
        /// Hides the inherited Profile with a typed view of Context.Profile; the cast throws if the
        /// profile is not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// Shadows the inherited member and returns the current context's application object.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
    }
}
