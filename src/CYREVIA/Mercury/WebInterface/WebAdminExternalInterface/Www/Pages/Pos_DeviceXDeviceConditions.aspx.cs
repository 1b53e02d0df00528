/*
 * Manages the device conditions linked to the device whose code is kept in session under
 * "PD_CODE". On the first request the page fills the condition drop-down and binds the current
 * page of linked conditions to the grid. After that, the list is reloaded only by the filter
 * button, the pager callback or a successful delete. Inserting sends the selected drop-down value
 * together with the session device code, and deleting takes the condition id from the row's
 * command argument. Each data call passes the instance connection info to
 * PosDeviceXDeviceConditions, and every outcome is shown to the user as a master-page JavaScript
 * alert.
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
    public partial class Pos_DeviceXDeviceConditions : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        /// <summary>
		/// ddlCondition controle.
		/// </summary>
		/// <remarks>ddlCondition.
		/// </remarks>
		///
		protected System.Web.UI.WebControls.DropDownList ddlCondition;

		protected System.Web.UI.WebControls.Button btnInsertCondition;

		/// <summary>
		/// grdPos_DeviceXDeviceConditions controle.
		/// </summary>
		/// <remarks>grdPos_DeviceXDeviceConditions.
		/// </remarks>
		///
		protected System.Web.UI.WebControls.GridView grdPos_DeviceXDeviceConditions;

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
        /// Hides the inherited Profile with a typed view of Context.Profile; the cast throws
        /// InvalidCastException if the configured profile is not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// Shadows the inherited member and returns the application object of the current HTTP
        /// context.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Load Combo - Condition
        /// </summary>
        private void LoadComboCondition()
        {
            // Clearing first matters because AppendDataBoundItems is true, which makes DataBind
            // add rows after the existing items; without the clear, a second call would duplicate
            // every entry.
            ddlCondition.Items.Clear();
            ddlCondition.AppendDataBoundItems = true;
            // The value field is the DC_ID column name taken from the table definition, and the
            // text comes from the DC_DESC column, so the returned table must contain both columns.
            ddlCondition.DataValueField = TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID.Name;
            ddlCondition.DataTextField = "DC_DESC";

            // The placeholder has value "-1"; if it is still selected, btnInsert_Click converts it
            // to -1 and passes it to Insert as the condition id.
            ddlCondition.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // The cast assumes ReturnObject is a DataTable; on the first load, any exception
            // raised here reaches the catch in Interface_LoadPage.
            ddlCondition.DataSource = (System.Data.DataTable)PosDeviceXDeviceConditions.ConditionList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCondition.DataBind();
        }

        /// <summary>
		/// Load Pos_DeviceXDeviceConditions List.
		/// </summary>
        private void Interface_LoadPos_DeviceXDeviceConditionsList()
        {
            // Uses the page number the pager control currently holds, so the filter button and the
            // refresh after a delete stay on the page being viewed.
            Interface_LoadPos_DeviceXDeviceConditionsList(Wuc_Paginacao.atualpage);
        }


        private void Interface_LoadPos_DeviceXDeviceConditionsList(int pPage)
		{
            OperationResult vResult = new OperationResult();

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            // The list is filtered only by device code; if the session value is null,
            // Convert.ToDecimal yields 0 and the query runs for device 0.
            lDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, Convert.ToDecimal(Session["PD_CODE"]));

            // The configured page size is converted to int; a valid result carries a Data object
            // with both the rows and the paging details.
            vResult = PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

			if (vResult.IsValid)
			{
                Data lData = (Data)vResult.ReturnObject;

                grdPos_DeviceXDeviceConditions.DataSource = lData.dataTable;
                grdPos_DeviceXDeviceConditions.DataBind();

                // Handing the paging details to the pager lets it draw its links; changing page
                // then calls back into PopulateSource.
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
				// These two steps run on every request, postbacks included, before the first-load
				// check below.
				HasGrid = true;
				LoadHeader();

  			// The combo and the list are bound only on the first request; on postbacks the
  			// controls rebuild themselves from view state, so the selected condition is still
  			// available to btnInsert_Click.
  			if (!Page.IsPostBack)
   			{
                LoadComboCondition();
                
                /* Load Pos_DeviceXDeviceConditions List. */
 				Interface_LoadPos_DeviceXDeviceConditionsList();
 			}
			}
			catch(Exception Ex)
			{
 				// Any exception from loading the header, the combo or the list is shown as an
 				// error alert, and the request itself does not fail.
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
			/* Load PosDeviceXDeviceConditions List. */
			Interface_LoadPos_DeviceXDeviceConditionsList();
		}

		#endregion

		#region grdPos_DeviceXDeviceConditions events.

		/// <summary>
		/// Links the condition selected in the drop-down to the session device, then reports the
		/// result's operation messages or error messages.
		/// </summary>
		protected void btnInsert_Click(object sender, EventArgs e)
        {
            decimal dc_code, pd_code;
            pd_code = Convert.ToDecimal(Session["PD_CODE"]);
            dc_code = Convert.ToDecimal(ddlCondition.SelectedValue);

            OperationResult lResult = new OperationResult();

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            lDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, pd_code);
            lDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, dc_code);

            lResult = PosDeviceXDeviceConditions.Insert(LocalInstance.ConnectionInfo, lDataFieldCollection);


            if (lResult.IsValid)
            {
                MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }


		/// <summary>
		/// Clique no botão do GridView.
		/// </summary>
		/// <remarks>grdPos_DeviceXDeviceConditions_RowCommand.
		/// </remarks>
		///
		protected void grdPos_DeviceXDeviceConditions_RowCommand(Object sender, GridViewCommandEventArgs e)
		{
			// Only the "DeleteRow" command is handled; a command with any other name does nothing.
			switch(e.CommandName)
			{
 	 			case "DeleteRow":
				{
 					decimal pd_code, dc_code;
					OperationResult result = new OperationResult();

 					pd_code = Convert.ToDecimal(Session["PD_CODE"]);

					// The command argument must parse as the condition id; if it does not, Delete
					// is skipped and the result instead carries a REGISTER_NON_EXISTS exception.
					if (decimal.TryParse(e.CommandArgument.ToString(), out dc_code))
					{
              			DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                        lDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, pd_code);
                        lDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, dc_code);

                        result = PosDeviceXDeviceConditions.Delete(LocalInstance.ConnectionInfo, lDataFieldCollection);
					}
					else
					{
						result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
					}

					if (result.IsValid)
					{
						// The list is reloaded at the current page before the success alert is
						// shown, so the grid no longer shows the removed row.
						Interface_LoadPos_DeviceXDeviceConditionsList();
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
		/// <remarks>grdPos_DeviceXDeviceConditions_RowDataBound.
		/// </remarks>
		///
		protected void grdPos_DeviceXDeviceConditions_RowDataBound(Object sender, GridViewRowEventArgs e)
		{
			// Only data rows contain imbDelete, so header and footer rows are skipped; a data row
			// template without that control would make the next line throw.
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");

				// The browser's confirm returns false when the user cancels, and returning that
				// value stops the postback, so Delete is never called.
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
            // The paging argument is not read; the page number comes from the pager control
            // instead.
            Interface_LoadPos_DeviceXDeviceConditionsList(Wuc_Paginacao.atualpage);
		}

        #endregion
    }
}
