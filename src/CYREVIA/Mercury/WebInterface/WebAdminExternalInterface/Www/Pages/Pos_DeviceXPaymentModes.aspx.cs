/*
 * Manages the payment modes linked to one point-of-sale device, whose code is read from the
 * session key PD_CODE. A paged grid lists that device's links, optionally narrowed to one payment
 * mode chosen in a combo filled from the payment mode list. Insert adds the pair of device code
 * and selected mode, and each grid row can delete its pair after a browser confirmation. All
 * reloads, from the filter button, the pager callback or a delete, use the pager's current page
 * rather than going back to page 1.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXPaymentModes : BaseSeltefenPage, IPaging
    {
        private void LoadComboPaymentMode()
        {
            ddlPaymentMode.Items.Clear();
            // AppendDataBoundItems keeps the manually added "-1" prompt ahead of the bound rows.
            // The earlier Clear stops items from piling up if this runs again.
            ddlPaymentMode.AppendDataBoundItems = true;
            ddlPaymentMode.DataValueField = TableDefinitions.PosPaymentModesTd._PPM_CODE.Name;
            // The combo shows the DESCRIPTION column and uses the payment mode code as each item's
            // value.
            ddlPaymentMode.DataTextField = "DESCRIPTION";
            ddlPaymentMode.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPaymentMode.DataSource = (System.Data.DataTable)CYREVIA.Mercury.DataObjects.PosDeviceXPaymentModes.PaymentModesList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPaymentMode.DataBind();            
        }

        /// <summary>
        /// Carrega a Grid.        
        /// </summary>
        private void Interface_LoadPos_DeviceXPaymentModesList()
        {
            // Reloads the pager's current page, so filtering keeps the page number instead of
            // going back to the first page.
            Interface_LoadPos_DeviceXPaymentModesList(Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Carrega a Grid.
        /// </summary>
        private void Interface_LoadPos_DeviceXPaymentModesList(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection lFilters = new DataFieldCollection();
            CYREVIA.Framework.DataBase.Data data;

            // The device filter is always applied. Convert.ToDecimal turns a missing session value
            // into 0.
            lFilters.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, Convert.ToDecimal(Session["PD_CODE"]));

            // "-1" is the prompt entry and means "all payment modes".
            if (ddlPaymentMode.SelectedValue != "-1")
                lFilters.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, ddlPaymentMode.SelectedValue);

            oResult = CYREVIA.Mercury.DataObjects.PosDeviceXPaymentModes.List(LocalInstance.ConnectionInfo, lFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (oResult.IsValid)
            {
                data = (CYREVIA.Framework.DataBase.Data)oResult.ReturnObject;
                grdPos_DeviceXPaymentModes.DataSource = data.dataTable;
                grdPos_DeviceXPaymentModes.DataBind();
                Wuc_Paginacao.Paging(data.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Carrega a tela.
        /// </summary>
        private void Interface_LoadPage()
        {

            try
            {
                HasGrid = true;
                LoadHeader();

                //Inicia o combo e grid
                if (!Page.IsPostBack)
                {
                    // Loaded only on the first request, so postback handlers read the user's
                    // selected payment mode instead of a freshly rebuilt combo.
                    LoadComboPaymentMode();
                    Interface_LoadPos_DeviceXPaymentModesList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
             Interface_LoadPos_DeviceXPaymentModesList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            //PK "composta" do pai e filho
            decimal CodigoPD;
            decimal CodigoPM;

            // The device code from the session and the selected mode together form the link's key.
            CodigoPD = Convert.ToDecimal(Session["PD_CODE"]);
            CodigoPM = Convert.ToDecimal(ddlPaymentMode.SelectedValue);

            OperationResult oResult;
            DataFieldCollection lValues = new DataFieldCollection();

            lValues.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, CodigoPD);
            lValues.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, CodigoPM);
            // The registration date and current user are stored with each new link.
            lValues.Add(TableDefinitions.PosDeviceXPaymentModesTd._PDPM_REGDATE, DateTime.Now);
            lValues.Add(TableDefinitions.PosDeviceXPaymentModesTd._PDPM_REGUSER, SessionUser.TruncName);

            oResult = CYREVIA.Mercury.DataObjects.PosDeviceXPaymentModes.Insert(LocalInstance.ConnectionInfo, lValues);
            if (oResult.IsValid)
            {

                MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                
            }
            else
            {
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void grdPos_DeviceXPaymentModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            decimal CodigoPD;
            decimal CodigoPM; 
            OperationResult oResult;
            DataFieldCollection lFilters;

            if (e.CommandName == "DeleteRow")
            {
                // The device part of the key always comes from the session, so a row can only be
                // deleted for the device currently in session.
                CodigoPD = Convert.ToDecimal(Session["PD_CODE"]);

                oResult = new OperationResult();
                // The command argument carries the payment mode code. When it does not parse, a
                // REGISTER_NON_EXISTS exception is attached instead of calling Delete.
                if (decimal.TryParse(e.CommandArgument.ToString(), out CodigoPM))
                {
                    lFilters = new DataFieldCollection();
                    lFilters.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, CodigoPD);
                    lFilters.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, CodigoPM);
                    oResult = CYREVIA.Mercury.DataObjects.PosDeviceXPaymentModes.Delete(LocalInstance.ConnectionInfo, lFilters);
                }
                else
                {
                    oResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }
                if (oResult.IsValid)
                {
                    // After a successful delete the grid is reloaded on the current pager page
                    // before the message is shown.
                    Interface_LoadPos_DeviceXPaymentModesList();
                    MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdPos_DeviceXPaymentModes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.ImageButton imbDelete = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbDelete");
                // The delete button asks for a localized confirmation, and returning false from
                // the client click cancels the postback.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        /// <summary>
        /// This is the IPaging callback from the pager, and it loads the page the pager now holds.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_DeviceXPaymentModesList(Wuc_Paginacao.atualpage);
        }
    }
}
