/*
 * Lists and edits the schedule time limits and scheduled hours groups linked to one transport
 * provider store, whose id each load and save reads from the TPS_ID query-string value. On the
 * first request it fills two dropdowns, each headed by a "-1" placeholder, and binds one page of
 * the store's rows to the grid. An EditRow grid command copies a row's ids into hidTpsStlId and
 * the dropdowns and shows Update and Cancel instead of Insert and Back. A DeleteRow command
 * deletes by row id. Insert and Update both save through Interface_SaveRegister, and after a
 * successful save or delete the form is cleared and the grid reloaded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Web.Profile;
using System.Text.RegularExpressions;

using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TranspProviderStoreXScheduleTimeLimitsForm : BaseSeltefenPage, IPaging
    {
        #region [ Private Variables ]
        #endregion

        #region [ Private Methods ]
        #region [ LoadComboScheduleTimeLimits - Carregar o Combo de Time Limits a partr do Banco de Dados  ]
        private void LoadComboScheduleTimeLimits()
        {
            // Clearing first and setting AppendDataBoundItems keeps the placeholder added below in
            // the list after DataBind, instead of having the bound rows replace it.
            ddlScheduleTimeLimits.Items.Clear();
            ddlScheduleTimeLimits.AppendDataBoundItems = true;
            ddlScheduleTimeLimits.DataTextField = ScheduleTimeLimitsTd._STL_DESC.Name;
            ddlScheduleTimeLimits.DataValueField = ScheduleTimeLimitsTd._STL_ID.Name;
            // "-1" is the sentinel that Interface_SaveRegister turns into a null STL_ID and that
            // Interface_ClearFields selects to reset the combo.
            ddlScheduleTimeLimits.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // ReturnObject is cast straight to DataTable, so a result of another type throws;
            // Interface_LoadPage's catch then shows the message as an error alert.
            ddlScheduleTimeLimits.DataSource = (DataTable)ScheduleTimeLimits.List(LocalInstance.ConnectionInfo).ReturnObject;
            ddlScheduleTimeLimits.DataBind();
        }
        #endregion

        #region [ LoadComboScheduleHoursGroup - Carregar o Combo de Shedule Hours Group a partr do Banco de Dados  ]
        private void LoadComboScheduleHoursGroup()
        {
            // Fills the scheduled hours group combo the same way, with the same "-1" placeholder
            // that the save maps to a null SHOG_ID.
            ddlScheduledHoursGroup.Items.Clear();
            ddlScheduledHoursGroup.AppendDataBoundItems = true;
            ddlScheduledHoursGroup.DataTextField = ScheduledHoursGroupTd._SHOG_DESC.Name;
            ddlScheduledHoursGroup.DataValueField = ScheduledHoursGroupTd._SHOG_ID.Name;
            ddlScheduledHoursGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlScheduledHoursGroup.DataSource = (DataTable)ScheduledHoursGroup.List(LocalInstance.ConnectionInfo).ReturnObject;
            ddlScheduledHoursGroup.DataBind();
        }
        #endregion

        #region [ Interface_LoadTpsXScheduleTimeLimits ]
        /// <summary>
        /// Reloads whatever page the pager currently shows, so the grid stays on that page after a
        /// save or delete.
        /// </summary>
        private void Interface_LoadTpsXScheduleTimeLimits()
        {
            Interface_LoadTpsXScheduleTimeLimits(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Loads page pPage of the store's rows, using the page size from the validated settings,
        /// and puts the form back in insert mode when the load succeeds.
        /// </summary>
        private void Interface_LoadTpsXScheduleTimeLimits(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection filters = new DataFieldCollection();
            Data data;

            // The store id is read from the query string on each call rather than from hidTpsId,
            // so every reload depends on TPS_ID still being in the URL.
            if (!String.IsNullOrEmpty(Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name]))
            {
                if (Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name] != null)
                    hidTpsId.Value = Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name].ToString();

                filters.Add(TpsxScheduleTimeLimitsTd._TPS_ID, Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name].DBToDecimal());

                result = TpsXScheduleTimeLimits.List(LocalInstance.ConnectionInfo, filters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (result.IsValid)
                {
                    data = (Data)result.ReturnObject;

                    grdTpsXScheduleTimeLimits.DataSource = data.dataTable;
                    grdTpsXScheduleTimeLimits.DataBind();

                    // Hands the paging data returned with the rows to the pager; page changes come
                    // back through PopulateSource.
                    Wuc_Paginacao1.Paging(data.paging);

                    btnInsert.Visible = true;
                    btnBack.Visible = true;
                    btnUpate.Visible = false;
                    btnCancel.Visible = false;
                }
                else
                {
                    // On a failed list the grid keeps its previous binding and only the error
                    // messages are shown.
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                // Without a TPS_ID the grid is never bound and only the not-found alert appears.
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion


        #region [ Interface_LoadPage - Método chamado ao abrir a tela ]
        private void Interface_LoadPage()
        {
            try
            {
                // The script, the header and the PageIni call are set up on every request; only
                // the data loading below is limited to the first one.
                this.MasterPage.AddJavaScript("Pages/TransportProvider/TpsXScheduleTimeLimits.js");

                base.HasGrid = true;

                base.HasValidation = true;

                base.LoadHeader();

                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    LoadComboScheduleTimeLimits();
                    LoadComboScheduleHoursGroup();
                    Interface_LoadTpsXScheduleTimeLimits();
                }

            }
            catch (Exception ex)
            {
                // Any exception from loading, including a failed cast in the combo loaders,
                // becomes an error alert instead of an error page.
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region [ Interface_ClearFields - Limpa os campos da tela ]
        private void Interface_ClearFields()
        {
            // An empty hidTpsStlId means the next save adds no TPSSTL_ID to its fields.
            hidTpsStlId.Value = string.Empty;
            // Selecting "-1" depends on the placeholder item each combo loader adds.
            ddlScheduleTimeLimits.SelectedValue = "-1";
            ddlScheduledHoursGroup.SelectedValue = "-1";

            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }
        #endregion

        #region [ Interface_SaveRegister - Salva um Registro ]
        /// <summary>
        /// Builds the field set from the query-string store id, the optional row id and both
        /// combos, stamps status, date and user, and saves. The row id is present only after an
        /// EditRow command, because Interface_ClearFields empties it.
        /// </summary>
        private void Interface_SaveRegister()
        {
            decimal idTransportProviderStore = 0;
            OperationResult opResult = new OperationResult();
            DataFieldCollection filters = new DataFieldCollection();
            try
            {
                if (!String.IsNullOrEmpty(Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name]))
                {
                    idTransportProviderStore = Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name].DBToDecimal();

                    if (!string.IsNullOrEmpty(hidTpsStlId.Value))
                        filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_ID, hidTpsStlId.Value.DBToDecimal());

                    filters.Add(TpsxScheduleTimeLimitsTd._TPS_ID, idTransportProviderStore);

                    // For example, leaving the hours group on the placeholder saves SHOG_ID as
                    // null while STL_ID carries the selected value.
                    if (ddlScheduleTimeLimits.SelectedValue != "-1")
                        filters.Add(TpsxScheduleTimeLimitsTd._STL_ID, ddlScheduleTimeLimits.SelectedValue);
                    else
                        filters.Add(TpsxScheduleTimeLimitsTd._STL_ID, null);

                    if (ddlScheduledHoursGroup.SelectedValue != "-1")
                        filters.Add(TpsxScheduleTimeLimitsTd._SHOG_ID, ddlScheduledHoursGroup.SelectedValue);
                    else
                        filters.Add(TpsxScheduleTimeLimitsTd._SHOG_ID, null);

                    // Each save writes status "A", whether the row was new or edited.
                    filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_STATUS, "A");

                    filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, DateTime.Now);
                    filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, SessionUser.TruncName);

                    opResult = TpsXScheduleTimeLimits.SaveRegister(filters, LocalInstance.ConnectionInfo);
                    if (opResult.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                        // Clearing comes before the reload so hidTpsStlId is empty and the buttons
                        // are back in insert mode for the next entry.
                        Interface_ClearFields();
                        Interface_LoadTpsXScheduleTimeLimits();
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion
        #endregion

        #region [ Eventos da Página ]

        #region [ Page_Load ]
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region [ btnInsert_Click ]
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        #endregion

        #region [ btnBack_Click ]
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the store form in edit mode for the store whose id was kept in hidTpsId
            // when the grid loaded.
            Response.Redirect("TransportProviderStoreForm.aspx?RowEditId=" + hidTpsId.Value);
        }
        #endregion

        #region [ btnUpdate_Click ]
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        #endregion

        #region [ btnCancel_Click ]
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }
        #endregion

        #region [ grdTpsXScheduleTimeLimits_RowCommand ]
        protected void grdTpsXScheduleTimeLimits_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] command;
            decimal id;
            OperationResult opResult;
            DataFieldCollection filters;

            if (e.CommandName == "EditRow")
            {
                // EditRow expects "rowId;timeLimitId;hoursGroupId". For "12;3;7", hidTpsStlId
                // becomes 12 and the combos select 3 and 7. Empty parts are dropped, so "12;;7"
                // yields two parts and is ignored.
                command = e.CommandArgument.ToString().Split(new char[] { Convert.ToChar(";") }, StringSplitOptions.RemoveEmptyEntries);
                if (command.Length == 3)
                {
                    hidTpsStlId.Value = command[0].ToString();
                    ddlScheduleTimeLimits.SelectedValue = command[1].ToString();
                    ddlScheduledHoursGroup.SelectedValue = command[2].ToString();

                    // Edit mode: only Update and Cancel are visible until a save or Cancel calls
                    // Interface_ClearFields.
                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;

                    ddlScheduleTimeLimits.Focus();
                }
            }
            else if (e.CommandName == "DeleteRow")
            {
                opResult = new OperationResult();
                filters = new DataFieldCollection();

                // DeleteRow expects only the numeric row id. Anything else produces a
                // REGISTER_NON_EXISTS error without calling Delete.
                if (decimal.TryParse(e.CommandArgument.ToString(), out id))
                {
                    filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_ID, id);
                    // The date and user are sent along with the id in the delete call.
                    filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, DateTime.Now);
                    filters.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, SessionUser.TruncName);
                    
                    opResult = TpsXScheduleTimeLimits.Delete(filters, LocalInstance.ConnectionInfo);
                }
                else
                {
                    opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (opResult.IsValid)
                {
                    // Clearing also empties hidTpsStlId, so a row that was open for editing and
                    // has just been deleted is not saved again by mistake.
                    Interface_ClearFields();
                    Interface_LoadTpsXScheduleTimeLimits();
                    this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        #endregion

        #region [ grdTpsXScheduleTimeLimits_RowDataBound ]
        protected void grdTpsXScheduleTimeLimits_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // The confirm result is returned from the client click, so choosing Cancel stops
                // the postback and no DeleteRow command is raised.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";

            }
        }
        #endregion

        #region [ Métodos da Interface IPaging ]
        
        /// <summary>
        /// Método para recarregar os dados, sempre use o mesmo método do carregamento da página
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            // The page number comes from Wuc_Paginacao1.atualpage, not from the paging argument.
            Interface_LoadTpsXScheduleTimeLimits(Wuc_Paginacao1.atualpage);
        }

        #endregion
        #endregion
    }
}
