/*
 * Lets an administrator create or edit one external checking account entry with a period,
 * transport provider, date, type and value. On the first request, Page_Load fills the three
 * drop-downs. It then reads the RowEditId query string and either loads the stored row into the
 * controls or clears them for a new entry. A new page object serves each request, so the row id is
 * carried across postbacks in hidRowEditId, and both SetPageH3 and Interface_SaveRegister read it
 * from there. Saving turns "-1" selections and blank text into nulls, sends the collection to
 * SaveRegister, and then reloads the form in update or insert mode.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region USING

    using System;
    using System.Web;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data.SqlClient;

    using CYREVIA.Framework;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

    #endregion

    /// <summary>
    /// Class ExternalCheckingAccountForm
    /// </summary>
    public partial class ExternalCheckingAccountForm : BaseSeltefenPage
    {
        /// <summary>
        /// Id of the row being edited, valid only within the current request. LoadEditMode or
        /// Interface_SaveRegister must set it before PrepareToUpdate reads it.
        /// </summary>
        private decimal gRowEditId;

        private void LoadComboPeriod()
        {
            // Clearing first keeps items from doubling if the list is loaded again.
            // AppendDataBoundItems keeps the placeholder added below when DataBind appends the
            // table rows.
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = ClrControlTd._CLRC_ID.Name;

            // The placeholder's value "-1" is what Interface_SaveRegister checks for, and it
            // stores null for that field.
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            // Only periods whose status is InProcess are offered here, while the list page's
            // period filter loads them unfiltered.
            lDataFieldCollection.Add(ClrControlTd._CLRC_STATUS, Convert.ToChar(ClrControlTd.Status.InProcess));
            ddlPeriod.DataSource = (DataTable)WebAdminExternalInterfaces.ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo, lDataFieldCollection).ReturnObject;
            ddlPeriod.DataBind();
        }


        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;

            // Same placeholder convention as the period list: "-1" means no provider chosen.
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }


        private void LoadComboType()
        {
            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            ddlType.DataTextField = ClrCheckingAccountTypesTd._CLRCAT_DESC.Name;
            ddlType.DataValueField = ClrCheckingAccountTypesTd._CLRCAT_ID.Name;

            // Same "-1" placeholder, which Interface_SaveRegister maps to a null type.
            ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlType.DataSource = (DataTable)WebAdminExternalInterfaces.ClrCheckingAccountTypes.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// Interface_s the load page.
        /// </summary>
        private void Interface_LoadPage()
        {            
            // Any exception raised while loading is shown as an error alert with its message
            // instead of ending the request.
            try
            {
                this.HasValidation = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;

                base.LoadHeader();

                // On postbacks the controls keep their posted values through view state, and
                // reloading here would wipe what the user entered or selected.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }

                // Runs on every request because the mode can change after a save, and it reads the
                // hidden field, not the query string.
                SetPageH3();                
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }


        private void SetPageH3()
        {
            // The hidden field holds "0" for a new entry, so any other value, e.g. "15", selects
            // the edit heading.
            if (hidRowEditId.Value.ToString().Trim() != ((decimal)0).ToString())
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }



        private void LoadEditMode()
        {
            LoadComboPeriod();
            LoadComboTransportProvider();
            LoadComboType();   
                           
            // A missing or empty RowEditId means insert mode; any non-empty value means edit mode.
            bool lHasId = Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString());

            bool lEditMode;
            if (!lHasId)
            {
                lEditMode = false;
                // Storing "0" lets later postbacks recognise insert mode through SetPageH3 and the
                // > 0 test in Interface_SaveRegister.
                hidRowEditId.Value = ((decimal)0).ToString();
            }
            else
            {
                lEditMode = true;
                // Copied into the hidden field as well, because gRowEditId does not survive to the
                // next request.
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (lEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert(false);
        }


        /// <summary>
        /// When pKeepFields is true, period and provider stay selected so the next entry can share
        /// them. Date, type and value are always cleared.
        /// </summary>
        private void PrepareToInsert(bool pKeepFields)
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtDate.Text = string.Empty;
            // Index 0 is the "-1" placeholder added by the combo loaders.
            ddlType.SelectedIndex = 0;
            txtValue.Text = string.Empty;

            if (!pKeepFields)
            {
                ddlPeriod.SelectedIndex = 0;
                ddlTransportProvider.SelectedIndex = 0;
            }

            ddlPeriod.Focus();
        }


        private void PrepareToUpdate()
        {
            btnSave.Text =  GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Depends on gRowEditId having been set for this request by LoadEditMode or
            // Interface_SaveRegister.
            OperationResult lReturn = WebAdminExternalInterfaces.ClrExternalCheckingAccount.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
            if (lReturn.IsValid)
            {                
                DataRow lrow = (DataRow)lReturn.ReturnObject;

                if (lrow != null)
                {
                    // Setting SelectedValue to a value not among the loaded items throws, for
                    // example when the row's period is not among the InProcess periods
                    // LoadComboPeriod offers.
                    ddlPeriod.SelectedValue = lrow[ClrExternalCheckingAccountTd._CLRC_ID.Name].ToString();
                    ddlTransportProvider.SelectedValue = lrow[ClrExternalCheckingAccountTd._TP_ID.Name].ToString();
                    // The stored date is parsed from its string form and re-rendered in the
                    // configured DateOutPut format.
                    txtDate.Text = Convert.ToDateTime(lrow[ClrExternalCheckingAccountTd._CLRECA_DATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                    ddlType.SelectedValue = lrow[ClrExternalCheckingAccountTd._CLRCAT_ID.Name].ToString();                    
                    // Example: 1234567.5 is shown as "1,234,567.50" and 0 as "0.00", with
                    // separators taken from the current culture.
                    txtValue.Text = string.Format("{0:##,###,###,##0.00}", lrow[ClrExternalCheckingAccountTd._CLRECA_VALUE.Name].DBToDecimal());
                    ddlPeriod.Focus();
                }
                else
                {
                    // A valid result with no row means no entry has that id.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }


        /// <summary>
        /// Interface_s the save register.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lReturn;
            bool lInsert = false;
            DataFieldCollection lClrBaseHourDataFieldCollection = new DataFieldCollection();
            // Each field is added even when empty, with null standing for a "-1" selection or
            // blank text.
            if (ddlPeriod.SelectedValue.ToString() != "-1")
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRC_ID, ddlPeriod.SelectedValue.ToString());
            else
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRC_ID, null);

            if (ddlTransportProvider.SelectedValue.ToString() != "-1")
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._TP_ID, ddlTransportProvider.SelectedValue.ToString());
            else
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._TP_ID, null);

            // The date is passed as the typed text, so parsing it is left to SaveRegister.
            if (txtDate.Text.Trim() != string.Empty)
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_DATE, txtDate.Text);
            else
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_DATE, null);
            

            if (ddlType.SelectedValue.ToString() != "-1")
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRCAT_ID, ddlType.SelectedValue.ToString());
            else
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRCAT_ID, null);

            if (txtValue.Text.Trim() != string.Empty)
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_VALUE, txtValue.Text);
            else
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_VALUE, null);
            

            // The id is added only when the hidden field holds an existing row id above 0. The
            // flag then sends the form back through PrepareToUpdate after the save.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                lClrBaseHourDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_ID, hidRowEditId.Value.DBToDecimal());
                lInsert = true;
            }
            
            lReturn = WebAdminExternalInterfaces.ClrExternalCheckingAccount.SaveRegister(LocalInstance.ConnectionInfo, lClrBaseHourDataFieldCollection);
            if (lReturn.IsValid)
            {
                MasterPage.JavaScriptAlert(lReturn.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                // After saving an existing row the form reloads it from the database. After a new
                // entry the form clears for another, and the hidden field stays "0", so the next
                // save is also new.
                if (lInsert)
                {
                    // Re-read from the hidden field because gRowEditId was not set on this
                    // postback.
                    gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert(true);
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }        

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();            
        }

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Handles the Click event of the btnBack control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string lURL = MasterPage.BaseURL;
            // Builds an absolute URL to the list page from the master page's base URL.
            lURL = lURL + "Seltefen/Admin/ClrExternalCheckingAccount/ExternalCheckingAccountList.aspx";

            Response.Redirect(lURL);
        }
    }
}
