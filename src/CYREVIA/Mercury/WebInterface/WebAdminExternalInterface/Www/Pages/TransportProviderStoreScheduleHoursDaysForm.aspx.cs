/*
 * Manages the schedule-hours-day records of a single transport provider store, identified by the
 * TPS_ID query string value. The page lists the records in a paged grid and offers a form with a
 * date and a scheduled-hours group. The same save routine handles both insert and update,
 * depending on whether the hidden field hidTsHdId holds a record id. Grid row commands either load
 * a row into the form, which switches the buttons to update mode, or delete it. After each
 * successful change the form is cleared and the grid is reloaded on the page the paging control
 * reports. Without TPS_ID the page only shows an alert and binds nothing.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.SessionState;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// The IPaging implementation, PopulateSource, lets the paging control ask for a reload of the
    /// grid.
    /// </summary>
    public class TransportProviderStoreScheduleHoursDaysForm : BaseSeltefenPage, IPaging, IRequiresSessionState
    {
        protected HiddenField hidTsHdId;
        protected HiddenField hidTpsId;
        protected Literal litTpsHoursDaysDate;
        protected TextBox txtTpsHoursDaysDate;
        protected Label lblTpsHoursDaysDate_Rqd;
        protected HtmlGenericControl pTpsHoursDaysDate;
        protected Literal litScheduledHoursGroup;
        protected DropDownList ddlScheduledHoursGroup;
        protected HtmlGenericControl pScheduledHoursGroup;
        protected Button btnInsert;
        protected Button btnBack;
        protected Button btnUpate;
        protected Button btnCancel;
        protected GridView grdTpsScheduleHoursDays;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        protected DefaultProfile Profile
        {
            get { return Context.Profile as DefaultProfile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Preenche o combo.
        /// </summary>
        private void LoadComboScheduleHoursGroup()
        {
            // Clearing first prevents duplicate items when the combo is filled again, and
            // AppendDataBoundItems keeps the "-1" placeholder in front of the bound rows instead
            // of letting DataBind replace it.
            this.ddlScheduledHoursGroup.Items.Clear();
            this.ddlScheduledHoursGroup.AppendDataBoundItems = true;
            this.ddlScheduledHoursGroup.DataTextField = TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC.Name;
            this.ddlScheduledHoursGroup.DataValueField = TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name;
            // The value "-1" marks "nothing selected"; Interface_ClearFields selects it to reset
            // the combo.
            this.ddlScheduledHoursGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // ScheduledHoursGroup.List is called without filters, and its ReturnObject is bound
            // directly as a DataTable.
            this.ddlScheduledHoursGroup.DataSource = (DataTable)ScheduledHoursGroup.List(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlScheduledHoursGroup.DataBind();            
        }

        /// <summary>
        /// Carrega o grid
        /// </summary>
        private void Interface_LoadTpsScheduleHoursDays()
        {
            // The parameterless overload reloads the page the paging control currently reports,
            // which keeps the user on that page after a save or delete.
            this.Interface_LoadTpsScheduleHoursDays(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Carrega TpsScheduleDays
        /// </summary>
        private void Interface_LoadTpsScheduleHoursDays(int pPage)
        {
            OperationResult lOpResult = new OperationResult();
            DataFieldCollection lFld = new DataFieldCollection();

            if (!string.IsNullOrEmpty(Request.QueryString[TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID.Name]))
            {
                if (Request.QueryString[TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID.Name] != null)
                {
                    // The store id is kept in hidTpsId so that btnBack can build its redirect from
                    // it.
                    this.hidTpsId.Value = Request.QueryString[TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID.Name].ToString();
                }

                // The filter holds only the store id; the page number and the configured page size
                // are passed separately to List.
                lFld.Add(TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID, Extensions.DBToDecimal(Request.QueryString[TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID.Name]));
                lOpResult = TpsScheduleHoursDays.List(LocalInstance.ConnectionInfo, lFld, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (lOpResult.IsValid)
                {
                    // The result wraps both the page's rows (dataTable) and the paging data that
                    // the paging control renders.
                    Data vData = ((Data)lOpResult.ReturnObject);

                    this.grdTpsScheduleHoursDays.DataSource = vData.dataTable;
                    this.grdTpsScheduleHoursDays.DataBind();
                    this.Wuc_Paginacao1.Paging(vData.paging);

                    // A successful load always returns the buttons to insert mode, so it also ends
                    // any edit in progress on screen.
                    this.btnInsert.Visible = true;
                    this.btnBack.Visible = true;
                    this.btnUpate.Visible = false;
                    this.btnCancel.Visible = false;
                }
                else
                {
                    // On failure the grid and the paging control keep whatever they already
                    // showed.
                    this.MasterPage.JavaScriptAlert(lOpResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                // Without a store id no query is made and the grid stays unbound.
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), (byte)BaseMaster.JavaScriptAlertType.Information);
            }
        }

        /// <summary>
        /// Main da tela.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Carregando os javascript.
                this.MasterPage.AddJavaScript("Pages/TransportProvider/TpsScheduleHoursDays.js");

                // Carregando os calendários.
                this.HasCalendar = true;

                //// Carregando as máscaras.
                this.HasMaskedInput = true;

                // Carregando a grid com a function que cria o objeto
                this.HasGrid = true;

                // Carregando o cabeçalho dos javascripts.
                LoadHeader();
                // The body-onload call PageIni is registered after LoadHeader, on every request
                // including postbacks.
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // Alimentando os combos.
                if (!this.Page.IsPostBack)
                {
                    // The combo is filled before the grid and only on first load; on postbacks
                    // both keep their items through view state.
                    LoadComboScheduleHoursGroup();
                    Interface_LoadTpsScheduleHoursDays();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (byte)BaseMaster.JavaScriptAlertType.Information);
                return;
            }
        }

        /// <summary>
        /// Limpa os campos das caixas de textos e a propriedade runat="server" de cada um.
        /// </summary>
        private void Interface_ClearFields()
        {
            // Emptying hidTsHdId is what makes the next save an insert rather than an update.
            this.hidTsHdId.Value = string.Empty;
            this.txtTpsHoursDaysDate.Text = string.Empty;
            this.ddlScheduledHoursGroup.SelectedValue = "-1";
            this.btnInsert.Visible = true;
            this.btnBack.Visible = true;
            this.btnUpate.Visible = false;
            this.btnCancel.Visible = false;
        }

        /// <summary>
        /// Salva o registro.
        /// </summary>
        private void Interface_SaveRegister()
        {
            decimal lTPSId = 0;
            OperationResult lResult = new OperationResult();
            // The date typed in the form is parsed with the UI culture; rows in the grid are
            // parsed with a different setting in the EditRow handler.
            CultureInfo lCultureFormat = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            DataFieldCollection lExistRegister = new DataFieldCollection();

            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString[TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID.Name]))
                {
                    lTPSId = Extensions.DBToDecimal(Request.QueryString[TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID.Name]);

                    // A non-empty hidden id means the form was loaded by EditRow, so the save
                    // targets that record.
                    if (!string.IsNullOrEmpty(this.hidTsHdId.Value))
                    {
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID, Extensions.DBToDecimal(this.hidTsHdId.Value));
                    }
                    else
                    {
                        // In insert mode the code first looks for a record with the same store,
                        // date and group.
                        lExistRegister.Add(TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID, lTPSId);
                        // This parse is outside the inner try, so in insert mode an unparsable
                        // date reaches the outer catch and is shown as the exception message, not
                        // as an invalid field.
                        lExistRegister.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_DATE, Convert.ToDateTime(this.txtTpsHoursDaysDate.Text, lCultureFormat));
                        lExistRegister.Add(TableDefinitions.TpsScheduleHoursDaysTd._SHOG_ID, this.ddlScheduledHoursGroup.SelectedValue);
                        TpsScheduleHoursDays vExistRegister = TpsScheduleHoursDays.ReturnRegisterExists(lExistRegister, LocalInstance.ConnectionInfo);

                        // An existing record with a non-zero id and a status other than "A" is
                        // reused by id, so saving reactivates it with status "A" instead of
                        // creating a second row.
                        if (lExistRegister != null && vExistRegister.Tshd_id != 0 && vExistRegister.Tshd_status != "A")
                        {
                            lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID, vExistRegister.Tshd_id);
                        }
                    }

                    lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID, lTPSId);
                    lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._SHOG_ID, this.ddlScheduledHoursGroup.SelectedValue);
                    try
                    {
                        // In update mode this is the first parse of the date, so a bad value here
                        // is reported as an invalid field and SaveRegister is not called.
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_DATE, Convert.ToDateTime(this.txtTpsHoursDaysDate.Text, lCultureFormat));
                    }
                    catch (Exception)
                    {
                        lResult.InvalidField(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_DATE.Name, "Invalid", TableDefinitions.TpsScheduleHoursDaysTd._TSHD_DATE.ToString());
                    }

                    if (lResult.IsValid)
                    {
                        // The status, the registration time and the session user are added only
                        // once validation has passed, and status "A" is written on every save.
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_STATUS, "A");
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGDATE, DateTime.Now);
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGUSER, this.SessionUser.TruncName);
                        lResult = TpsScheduleHoursDays.SaveRegister(lDataFieldCollection, LocalInstance.ConnectionInfo);
                    }

                    if (lResult.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), (byte)BaseMaster.JavaScriptAlertType.Information);
                        // Clearing the form before reloading returns it to insert mode, and the
                        // reload shows the saved row on the current page.
                        this.Interface_ClearFields();
                        Interface_LoadTpsScheduleHoursDays();
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Information);
                    }
                }
                else
                {
                    // Without a store id nothing is saved.
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), (byte)BaseMaster.JavaScriptAlertType.Information);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a date parse failure in insert mode, becomes an alert,
                // and the form keeps its values.
                this.MasterPage.JavaScriptAlert(ex.Message, (byte)BaseMaster.JavaScriptAlertType.Information);
                return;
            }
        }
        #region Override methods

        /// <summary>
        /// Instancia a interface no load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Events

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // The redirect returns to the store's form and passes the id that was kept when the
            // grid was loaded.
            Response.Redirect("TransportProviderStoreForm.aspx?RowEditId=" + this.hidTpsId.Value);
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Update uses the same routine as insert; the filled hidTsHdId is what makes it an
            // update.
            this.Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel resets the form and the buttons but does not reload the grid.
            this.Interface_ClearFields();
        }

        protected void grdTpsScheduleHoursDays_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] lArgs;
            decimal vTsHdId;
            OperationResult lOperationResult;
            DataFieldCollection lDataFieldCollection;

            switch(e.CommandName)
            {
                case "EditRow":

                    // The EditRow argument is expected as "id;date;group", for example "12;d;3"
                    // where d is a date text; RemoveEmptyEntries drops empty parts.
                    lArgs = e.CommandArgument.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    // Any other part count, including one caused by an empty part, leaves the form
                    // unchanged.
                    if (lArgs.Length == 3)
                    {
                        this.hidTsHdId.Value = lArgs[0].ToString();
                        // The row's date is parsed with the Culture setting and written back in
                        // the DateOutPut format, which the save routine then parses with
                        // UICulture.
                        this.txtTpsHoursDaysDate.Text = Convert.ToDateTime(lArgs[1].ToString(), new CultureInfo(LocalInstance.ValidatedSettings.Culture)).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                        // Setting SelectedValue needs the group id to be among the combo items
                        // loaded on first load.
                        this.ddlScheduledHoursGroup.SelectedValue = lArgs[2].ToString();

                        // Only Update and Cancel remain visible, so a second click can't insert a
                        // new record while one is being edited.
                        this.btnInsert.Visible = false;
                        this.btnBack.Visible = false;
                        this.btnUpate.Visible = true;
                        this.btnCancel.Visible = true;
                        this.txtTpsHoursDaysDate.Focus();
                    }
                    break;

                case "DeleteRow":

                    lOperationResult = new OperationResult();
                    lDataFieldCollection = new DataFieldCollection();

                    // For DeleteRow the argument must be just the record id, parsed as a decimal.
                    if (decimal.TryParse(e.CommandArgument.ToString(), out vTsHdId))
                    {
                        // Along with the id, the registration time and the session user are sent
                        // to Delete.
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID, vTsHdId);
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGDATE, DateTime.Now);
                        lDataFieldCollection.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGUSER, this.SessionUser.TruncName);
                        lOperationResult = TpsScheduleHoursDays.Delete(lDataFieldCollection, LocalInstance.ConnectionInfo);
                    }
                    else
                    {
                        // When the argument is not a number, the result gets an exception instead
                        // of a Delete call, and the branch below reports it.
                        lOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                    }

                    if (lOperationResult.IsValid)
                    {
                        // A successful delete also clears the form, so a row being edited when
                        // another is deleted leaves edit mode.
                        this.Interface_ClearFields();
                        Interface_LoadTpsScheduleHoursDays();
                        this.MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), (byte)BaseMaster.JavaScriptAlertType.Information);
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Information);
                    }

                    break;
            }
        }


        protected void grdTpsScheduleHoursDays_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drView = (DataRowView)e.Row.DataItem;
                CultureInfo culture = new CultureInfo(LocalInstance.ValidatedSettings.DBCulture);
                
                // The row template must contain an ImageButton with the id imbDelete.
                ImageButton imbConfirmDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // When the user declines the confirm, the click returns false and no DeleteRow
                // postback is sent.
                imbConfirmDelete.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        public void PopulateSource(Data.Paging paging)
        {
            // The paging control reloads the grid at its own current page, atualpage, through this
            // call.
            Interface_LoadTpsScheduleHoursDays(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
