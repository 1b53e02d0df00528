/*
 * Manages the conditions linked to one device, whose code is read from Session["PD_CODE"] on every
 * load, insert and delete. On the first request it fills the condition drop-down and loads the
 * grid at the paging control's current page. Later reloads come from the filter button, from a
 * successful delete, or from the paging control through PopulateSource. Inserting sends the device
 * code and the chosen condition ID, and deleting sends the device code and the clicked row's
 * command argument. Both report their outcome through BaseMaster.JavaScriptAlert.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXDeviceConditions : BaseSeltefenPage, IPaging
    {
        #region LoadComboCondition
        /// <summary>
        /// Rebuilds the condition drop-down. Clearing first stops repeated calls from stacking
        /// items, and AppendDataBoundItems keeps the localized placeholder (value "-1") at the top
        /// when DataBind appends the rows, which use the DC_ID column as value and DC_DESC as text.
        /// </summary>
        private void LoadComboCondition()
        {
            ddlCondition.Items.Clear();
            ddlCondition.AppendDataBoundItems = true;
            ddlCondition.DataValueField = TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID.Name;
            ddlCondition.DataTextField = "DC_DESC";
            ddlCondition.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // Any exception thrown while casting or binding this result goes to the catch in
            // Interface_LoadPage, which shows its message.
            ddlCondition.DataSource = (DataTable)PosDeviceXDeviceConditions.ConditionList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCondition.DataBind();
        }
        #endregion

        #region Interface_LoadPos_DeviceXDeviceConditionsList
        private void Interface_LoadPos_DeviceXDeviceConditionsList()
        {
            // Uses the page the paging control currently holds, so filter and delete reloads keep
            // the user on the same page.
            Interface_LoadPos_DeviceXDeviceConditionsList(this.Wuc_Paginacao.atualpage);
        }

        private void Interface_LoadPos_DeviceXDeviceConditionsList(Int32 pPage)
        {
            OperationResult wOperationResult = new OperationResult();
            DataFieldCollection wDataFieldCollection = new DataFieldCollection();
            Data wDataResult;

            // Convert.ToDecimal returns 0 when the session entry is missing, so the list is then
            // requested for device code 0.
            decimal vPD_CODE = Convert.ToDecimal(Session["PD_CODE"]);

            wDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, vPD_CODE);

            // The page size comes from the validated settings, and the returned Data carries both
            // the rows and the paging state.
            wOperationResult = PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, wDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (wOperationResult.IsValid)
            {
                wDataResult = (Data)wOperationResult.ReturnObject;
                this.grdPos_DeviceXDeviceConditions.DataSource = wDataResult.dataTable;
                this.grdPos_DeviceXDeviceConditions.DataBind();

                // The pager is refreshed from the same result, so its page count matches the rows
                // just bound.
                this.Wuc_Paginacao.Paging(wDataResult.paging);
            }
            else
            {
                this.BaseMaster.JavaScriptAlert(wOperationResult.GetErrorMessages(), Snd.Error);
            }
        }
        #endregion

        #region Interface_LoadPage
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.LoadHeader();

                // The combo and grid are filled only on the first request. On postbacks they keep
                // their state, and the event handlers reload the grid when needed.
                if (!this.Page.IsPostBack)
                {
                    this.LoadComboCondition();
                    this.Interface_LoadPos_DeviceXDeviceConditionsList();
                }
            }
            catch (Exception exception)
            {
                this.BaseMaster.JavaScriptAlert(exception.Message, Snd.Error);
            }
        }
        #endregion



        #region Page events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadPos_DeviceXDeviceConditionsList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            decimal vPD_CODE = Convert.ToDecimal(Session["PD_CODE"]);
            // SelectedValue holds the DC_ID bound in LoadComboCondition for the chosen item.
            decimal vDC_ID = Convert.ToDecimal(ddlCondition.SelectedValue);

            OperationResult wOperationResult;
            DataFieldCollection wDataFieldCollection = new DataFieldCollection();

            wDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, vPD_CODE);
            wDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, vDC_ID);

            // The link is identified by the device code and condition ID together.
            wOperationResult = PosDeviceXDeviceConditions.Insert(LocalInstance.ConnectionInfo, wDataFieldCollection);

            if (wOperationResult.IsValid)
            {
                this.BaseMaster.JavaScriptAlert(wOperationResult.GetOperationMessages(), Snd.Info);
            }
            else
            {
                this.BaseMaster.JavaScriptAlert(wOperationResult.GetErrorMessages(), Snd.Error);
            }
        }

        protected void grdPos_DeviceXDeviceConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "DeleteRow":

                    decimal vDC_ID;

                    OperationResult wOperationResult = new OperationResult();

                    decimal vPD_CODE = Convert.ToDecimal(Session["PD_CODE"]);

                    // The argument is the clicked row's DC_ID. When it does not parse, Delete is
                    // not called: an exception named REGISTER_NON_EXISTS is recorded on the
                    // result, which then goes through the IsValid check below.
                    if (decimal.TryParse(e.CommandArgument.ToString(), out vDC_ID))
                    {
                        DataFieldCollection wDataFieldCollection = new DataFieldCollection();

                        wDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, vPD_CODE);
                        wDataFieldCollection.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, vDC_ID);

                        wOperationResult = PosDeviceXDeviceConditions.Delete(LocalInstance.ConnectionInfo, wDataFieldCollection);
                    }
                    else
                    {
                        wOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                    }

                    if (wOperationResult.IsValid)
                    {
                        // The grid is reloaded before the alert so the deleted row no longer shows
                        // on the current page.
                        this.Interface_LoadPos_DeviceXDeviceConditionsList();
                        this.BaseMaster.JavaScriptAlert(wOperationResult.GetOperationMessages(), Snd.Info);
                    }
                    else
                    {
                        this.BaseMaster.JavaScriptAlert(wOperationResult.GetErrorMessages(), Snd.Error);
                    }
                    break;
            }
        }

        protected void grdPos_DeviceXDeviceConditions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton btnDelete = (ImageButton)e.Row.FindControl("imbDelete");

                // Returning the confirm result from OnClientClick cancels the postback when the
                // user declines, so RowCommand runs only for confirmed deletes.
                btnDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion

        #region IPaging Members

        /// <summary>
        /// IPaging is required to inform BasePage how to populate the grids from the UC_Paging 
        /// User Control.
        /// </summary>
        /// <param name="paging"></param>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not read; the page number comes from the paging control
            // itself.
            this.Interface_LoadPos_DeviceXDeviceConditionsList(this.Wuc_Paginacao.atualpage);
        }

        #endregion

    }

}
