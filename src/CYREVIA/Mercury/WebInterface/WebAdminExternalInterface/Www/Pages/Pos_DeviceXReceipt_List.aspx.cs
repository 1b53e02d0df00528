/*
 * Lists the receipts linked to the device whose code is kept in session under "PD_CODE", one page
 * at a time. On the first request the page binds the current page of the list. The filter button,
 * the pager callback and a successful delete reload it afterwards. Row edits and the insert button
 * redirect to the receipt form, while deletes run on this page through PosDeviceXReceipt using the
 * session device code and the row's command argument. Results and failures are shown as
 * master-page JavaScript alerts.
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
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXReceipt_List : BaseSeltefenPage, IPaging, IRequiresSessionState
    {
		protected System.Web.UI.WebControls.Button btnInsertReceipt;

		/// <summary>
		/// grdPos_DeviceXReceipt controle.
		/// </summary>
		/// <remarks>grdPos_DeviceXReceipt.
		/// </remarks>
		///
		protected System.Web.UI.WebControls.GridView grdPos_DeviceXReceipt;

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
		/// Load PosDeviceXReceipt List.
		/// </summary>
        private void Interface_LoadPos_DeviceXReceiptList()
        {
            // Uses the page number the pager control currently holds.
            Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
        }


        private void Interface_LoadPos_DeviceXReceiptList(int pPage)
		{
            OperationResult vResult = new OperationResult();

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            // If the session device code is null, Convert.ToDecimal gives 0, and the list then
            // asks for device 0.
            lDataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, Convert.ToDecimal(Session["PD_CODE"]));

            // The configured page size is converted to int; a valid result carries a Data object
            // holding the rows and the paging details.
            vResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

			if (vResult.IsValid)
			{
                Data lData = (Data)vResult.ReturnObject;

                grdPos_DeviceXReceipt.DataSource = lData.dataTable;
                grdPos_DeviceXReceipt.DataBind();

                // Hands the paging details to the pager, which calls PopulateSource when the user
                // changes page.
                Wuc_Paginacao.Paging(lData.paging);
           }
           else
           {
               MasterPage.JavaScriptAlert(vResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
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

  			// The list is bound only on the first request; on postbacks the grid is rebuilt from
  			// view state, so row commands can still find their rows.
  			if (!Page.IsPostBack)
   			{
   				/* Load PosDeviceXReceipt List. */
 				Interface_LoadPos_DeviceXReceiptList();
 			}
			}
			catch(Exception Ex)
			{
 				// Any exception raised while loading the header or the list becomes an error alert
 				// rather than a failed request.
 				MasterPage.JavaScriptAlert(Ex.Message, BaseMaster.JavaScriptAlertType.Error);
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

		#region uc_ButtonBar events.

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
			/* Load PosDeviceXReceipt List. */
			Interface_LoadPos_DeviceXReceiptList();
		}

		#endregion

		#region grdPos_DeviceXReceipt events.

		/// <summary>
		/// Clique no botão do GridView.
		/// </summary>
		/// <remarks>grdPos_DeviceXReceipt_RowCommand.
		/// </remarks>
		///
		protected void grdPos_DeviceXReceipt_RowCommand(Object sender, GridViewCommandEventArgs e)
		{
			// "Edit" and "DeleteRow" are the only commands handled; any other command name does
			// nothing.
			switch(e.CommandName)
			{
				case "Edit":
				{
 					// For Edit, the command argument is the row's index within the page currently
 					// shown, not a key; for example, "2" selects the third visible row, and the
 					// key is then read from that row's hidRowId hidden field.
 					int index = Convert.ToInt32(e.CommandArgument);
					 GridViewRow row = grdPos_DeviceXReceipt.Rows[index];
					HiddenField lRowEditId = (HiddenField)row.FindControl("hidRowId");
					// The edit URL is built from MasterPage.BaseURL and carries the key as
					// RowEditId.
					String vUrl = MasterPage.BaseURL + "Seltefen/POSSys/Pos_DeviceXReceipt_Form.aspx?RowEditId=" + lRowEditId.Value;

					// Response.Redirect with a single argument ends the current response, so the
					// break after it is not reached.
					Response.Redirect(vUrl);
 					}
				break;

 	 			case "DeleteRow":
				{
 					decimal rw_id, pd_code;
					OperationResult result = new OperationResult();

 					pd_code = Convert.ToDecimal(Session["PD_CODE"]);

					// For DeleteRow, the command argument must parse as the receipt code
					// (PR_CODE); if it does not, Delete is skipped and the result carries a
					// REGISTER_NON_EXISTS exception instead.
					if (decimal.TryParse(e.CommandArgument.ToString(), out rw_id))
					{
              			DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                        lDataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, pd_code);
                        lDataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, rw_id);

                        result = PosDeviceXReceipt.Delete(LocalInstance.ConnectionInfo, lDataFieldCollection);
					}
					else
					{
						result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
					}

					if (result.IsValid)
					{
						// The list is reloaded at the current page before the success alert, so
						// the deleted receipt disappears from the grid.
						Interface_LoadPos_DeviceXReceiptList();
						MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
					}
					else
					{
						MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
					}
  				}
				break;
			}
		}

		/// <summary>
		/// Confirmação de exclusão nas linhas do GridView.
		/// </summary>
		/// <remarks>grdPos_DeviceXReceipt_RowDataBound.
		/// </remarks>
		///
		protected void grdPos_DeviceXReceipt_RowDataBound(Object sender, GridViewRowEventArgs e)
		{
			// Only data rows hold imbDelete; header and footer rows are skipped.
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");

				// If the user cancels the confirm dialog, the handler returns false and the
				// DeleteRow postback never happens.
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
            Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
		}

		#endregion

        protected void btnInsertReceipt_Click(object sender, EventArgs e)
        {
            // The relative URL resolves against this page's folder, and the form receives no
            // RowEditId, unlike the edit redirect that is built from BaseURL.
            String vUrl = "Pos_DeviceXReceipt_Form.aspx";

            Response.Redirect(vUrl);
        }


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
