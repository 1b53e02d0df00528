/*
 * An ASP.NET Web Forms page for viewing and setting the usage plan and application linked to one
 * recharge-info record. On the first request it reads the record id from the "_Params" query
 * string into a hidden field, fills the usage-plan list, then the application list filtered by the
 * selected plan, and then reads the existing link to fill the user fields and both selections.
 * Changing the plan rebuilds the application list. Save reads the current link again, builds a
 * value collection from the hidden id and both drop-downs, and passes it to the data layer. Errors
 * are shown to the user as JavaScript alerts through the master page rather than thrown.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
 using System;
 using System.Data;
 using System.Web;
 using System.Web.Security;
 using System.Web.UI;
 using System.Web.UI.WebControls;
 using System.Web.UI.WebControls.WebParts;
 using System.Web.UI.HtmlControls;
 using CYREVIA.Mercury.DataObjects;
 using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
 using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

 namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
 {
     public partial class RechargeInfoXUsagePlanAppForm : BaseSeltefenPage
     {

         #region ::: Propriedades Campos por página :::
         /// <summary>
         /// Casts Context.Profile to DefaultProfile, so a profile object of any other type makes
         /// this getter throw InvalidCastException.
         /// </summary>
         protected System.Web.Profile.DefaultProfile Profile
         {
             get
             {
                 return (System.Web.Profile.DefaultProfile)Context.Profile;
             }
         }


         /// <summary>
         /// Returns the HttpApplication object that is handling the current request.
         /// </summary>
         protected HttpApplication ApplicationInstance
         {
             get
             {
                 return Context.ApplicationInstance;
             }
         }

         #endregion ::: Propriedades Campos por página :::

         #region ::: Métodos/Funções Privadas :::

         #region ## Participants Calls ##

         /// <summary>
         /// Rebuilds the application list, with a "-1" placeholder first. The filter on plan id,
         /// the issuer id from system parameter GENERAL/ISS_ID, and status "A" is added only when a
         /// plan is selected. Otherwise List is called with an empty filter collection.
         /// </summary>
         private void LoadComboApplication()
         {
             DataFieldCollection pk = new DataFieldCollection();
             ddlApplication.Items.Clear();
             // Keeps the placeholder added by hand when DataBind runs. The earlier Items.Clear
             // stops placeholders and rows from piling up, since this method runs again on every
             // plan change.
             ddlApplication.AppendDataBoundItems = true;
             ddlApplication.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
             ddlApplication.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
             ddlApplication.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
             // Reads the plan drop-down, so that list must already be filled and selected before
             // this runs.
             if (ddlUsagePlan.SelectedValue != "-1")
             {
                 pk.Add(TableDefinitions.UsagePlanXApplicationTd._UP_ID, ddlUsagePlan.SelectedValue.DBToDecimal());
                 // Convert.ToDecimal throws if the system parameter value cannot be converted, and
                 // the caller's catch turns that into an alert.
                 pk.Add(TableDefinitions.UsagePlanXApplicationTd._ISS_ID, Convert.ToDecimal(CYREVIA.Mercury.DataObjects.Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject));
                 pk.Add(TableDefinitions.UsagePlanXApplicationTd._UPAPP_STATUS, "A");
             }
             ddlApplication.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.UsagePlanXApplication.List(pk, LocalInstance.ConnectionInfo).ReturnObject;
             ddlApplication.DataBind();
         }

         /// <summary>
         /// Fills the usage-plan list with only plans whose status is "A", below the same "-1"
         /// placeholder.
         /// </summary>
         private void LoadComboUsagePlan()
         {
             DataFieldCollection pk = new DataFieldCollection();
             ddlUsagePlan.Items.Clear();
             ddlUsagePlan.AppendDataBoundItems = true;
             ddlUsagePlan.DataTextField = TableDefinitions.UsagePlanTd._UP_DESC.Name;
             ddlUsagePlan.DataValueField = TableDefinitions.UsagePlanTd._UP_ID.Name;
             ddlUsagePlan.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
             pk.Add(TableDefinitions.UsagePlanTd._UP_STATUS, "A");
             ddlUsagePlan.DataSource = (DataTable)WebAdminExternalInterfaces.UsagePlan.List(LocalInstance.ConnectionInfo, pk).ReturnObject;
             ddlUsagePlan.DataBind();
         }
         #endregion

         #region ## Page Events Calls ##

         /// <summary>
         /// Runs on every request. Script registration and the calendar, validation and mask flags
         /// are redone each time. The data is loaded only on the first GET.
         /// </summary>
         private void Interface_LoadPage()
         {
             try
             {
                 //Busca e inseri os js do form na pasta JavaScript
                 MasterPage.AddJavaScript("Pages/RechargeInfoXUsagePlanApp/RechargeInfoXUsagePlanAppForm.js");
                 //Controles de Calendarios, Mascaras etc... neste caso sempre setar true
                 this.HasCalendar = true;
                 this.HasValidation = true;
                 this.HasMaskedInput = true;
                 //Carrega a barra de navegação
                 this.LoadHeader();
                 //Força a executar a função PageIni no carregamento da página
                 MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                 // On postbacks, view state keeps the fields. Reloading here would reset the
                 // user's choices before btnSave_Click reads them.
                 if (!Page.IsPostBack)
                 {
                     // The order matters. getQueryString sets hidRechargeInfoId, which
                     // Interface_LoadRegister reads. The plan list must exist before the
                     // application list is filtered by it.
                     getQueryString();
                     LoadComboUsagePlan();
                     LoadComboApplication();
                     Interface_LoadRegister();
                 }
             }
             catch (Exception exception)
             {
                 MasterPage.JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
             }
         }

         /// <summary>
         /// Only the first '|'-separated piece of "_Params" is used, as the recharge-info id. For
         /// example, "_Params=42|7" puts "42" into hidRechargeInfoId. Exceptions are wrapped into
         /// the returned OperationResult rather than thrown.
         /// </summary>
         private OperationResult getQueryString()
         {
             OperationResult operationResult = new OperationResult();
             try
             {
                 if (Request.QueryString["_Params"] != null)
                 {
                     //Parâmetros passados via QueryString:
                     string cptp_Params = Request.QueryString["_Params"];
                     //_Params: Contém todos os parâmetros passados em uma strin com divisores "|"
                     string[] _Params;
                     // A value with no '|' gives a one-element array, so _Params[0] is then the
                     // whole string.
                     _Params = cptp_Params.Split('|');
                     //Tratar aqui os campos vindos da querystring para os campos hidden!

                     hidRechargeInfoId.Value = _Params[0].ToString();
                 }
             }
             catch (Exception e)
             {
                 operationResult.OperationException = new SerializableException(new Exception("getQueryString(Leitura dos parametros) - " + e.Message, e));
             }

             return operationResult;
         }


         /// <summary>
         /// Clears the form first, so a missing record leaves it empty. Then it lists links by
         /// RI_ID and uses only the first row. An invalid result shows no alert at all. Only an
         /// empty result shows REGISTER_NON_EXISTS.
         /// </summary>
         private void Interface_LoadRegister()
         {
             DataTable dtDados;
             OperationResult result = new OperationResult();
             DataFieldCollection dfcPrimaryKeys = new DataFieldCollection();
             try
             {
                 hidRiupAppId.Value = string.Empty;
                 txtUserId.Text = string.Empty;
                 txtUserName.Text = string.Empty;
                 ddlUsagePlan.SelectedIndex = -1;
                 ddlApplication.SelectedIndex = -1;

                 dfcPrimaryKeys.Add(TableDefinitions.RechargeInfoTd._RI_ID, hidRechargeInfoId.Value.DBToDecimal());
                 result = WebAdminExternalInterfaces.RechargeInfoXUsagePlanApp.List(LocalInstance.ConnectionInfo, dfcPrimaryKeys);

                 if (result.IsValid)
                 {
                     dtDados = (DataTable)result.ReturnObject;
                     if (dtDados.Rows.Count > 0)
                     {
                         hidRiupAppId.Value = dtDados.Rows[0][TableDefinitions.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name].ToString();
                         txtUserId.Text = dtDados.Rows[0][TableDefinitions.UserTd._USR_ID.Name].ToString();
                         txtUserName.Text = dtDados.Rows[0][TableDefinitions.UserTd._USR_NAME.Name].ToString();
                         // The record counts as postpaid when its UT_ID text equals system
                         // parameter WEBCITYBUS/UT_ID_POSTPAY. The result is stored as the string
                         // "True" or "False".
                         if (dtDados.Rows[0][TableDefinitions.RechargeInfoTd._UT_ID.Name].ToString() == CYREVIA.Mercury.DataObjects.Select.SystemParameter("WEBCITYBUS", "UT_ID_POSTPAY", LocalInstance.ConnectionInfo).ReturnObject.ToString())
                             hidIsPostpaid.Value = "True";
                         else
                             hidIsPostpaid.Value = "False";
                         // The plan must be selected before LoadComboApplication, because that
                         // method filters by ddlUsagePlan.SelectedValue. The application is then
                         // picked from the rebuilt list. A value missing from a list makes the
                         // SelectedValue setter throw, and the catch shows that as an error alert.
                         ddlUsagePlan.SelectedValue = dtDados.Rows[0][TableDefinitions.UsagePlanTd._UP_ID.Name].ToString();
                         LoadComboApplication();
                         ddlApplication.SelectedValue = dtDados.Rows[0][TableDefinitions.ApplicationTd._APP_ID.Name].ToString();
                     }
                     else
                     {
                         MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                     }
                 }
             }
             catch (Exception exception)
             {
                 MasterPage.JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
             }
         }

         /// <summary>
         /// Reads the link again from the database instead of using hidRiupAppId or hidIsPostpaid.
         /// When a row exists, its RIUPAPP_ID goes into the values so the data layer receives the
         /// existing key. Otherwise the key is left out.
         /// </summary>
         private void Interface_SaveRegister()
         {
             bool E_P = false;

             OperationResult result = new OperationResult();
             DataFieldCollection values = new DataFieldCollection();
             try
             {
                 bool isPostpaid = false;
                 string riupAppId = string.Empty;
                 DataFieldCollection dfcPrimaryKeys = new DataFieldCollection();
                 dfcPrimaryKeys.Add(TableDefinitions.RechargeInfoTd._RI_ID, hidRechargeInfoId.Value.DBToDecimal());
                 OperationResult current = WebAdminExternalInterfaces.RechargeInfoXUsagePlanApp.List(LocalInstance.ConnectionInfo, dfcPrimaryKeys);
                 if (current.IsValid)
                 {
                     DataTable dtDados = (DataTable)current.ReturnObject;
                     if (dtDados.Rows.Count > 0)
                     {
                         riupAppId = dtDados.Rows[0][TableDefinitions.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name].ToString();
                         // The same postpaid test as on load, done again on the server.
                         isPostpaid = dtDados.Rows[0][TableDefinitions.RechargeInfoTd._UT_ID.Name].ToString() == CYREVIA.Mercury.DataObjects.Select.SystemParameter("WEBCITYBUS", "UT_ID_POSTPAY", LocalInstance.ConnectionInfo).ReturnObject.ToString();
                     }
                 }
                 else
                 {
                     MasterPage.JavaScriptAlert(current.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                     // Stops the save when the lookup itself fails. A valid but empty lookup
                     // continues with no key and isPostpaid false.
                     return;
                 }

                 // An empty riupAppId means no existing row was found.
                 if (riupAppId != string.Empty)
                     values.Add(TableDefinitions.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID, riupAppId.DBToDecimal());
                 values.Add(TableDefinitions.RechargeInfoXUsagePlanAppTd._RI_ID, hidRechargeInfoId.Value.DBToDecimal());
                 values.Add(TableDefinitions.UsagePlanXApplicationTd._UP_ID, ddlUsagePlan.SelectedValue.DBToDecimal());
                 values.Add(TableDefinitions.UsagePlanXApplicationTd._ISS_ID, CYREVIA.Mercury.DataObjects.Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.ToString());
                 values.Add(TableDefinitions.UsagePlanXApplicationTd._APP_ID, ddlApplication.SelectedValue.DBToDecimal());
                 // E_P is the inverse of isPostpaid. For example, if UT_ID equals UT_ID_POSTPAY,
                 // then isPostpaid is true and E_P is false. With no existing row, E_P is true.
                 if (isPostpaid) E_P = false;
                 else E_P = true;

                 values.Add(TableDefinitions.RechargeInfoXUsagePlanAppTd._RIUPAPP_STATUS, "A");
                 // Registration time is the web server's local clock, and the user is the session
                 // user's name.
                 values.Add(TableDefinitions.RechargeInfoXUsagePlanAppTd._RIUPAPP_REGDATE, DateTime.Now);
                 values.Add(TableDefinitions.RechargeInfoXUsagePlanAppTd._RIUPAPP_REGUSER, this.SessionUser.Name);
                 // Passes the session user, the "WEBCITYBUS" parameter group and E_P along with
                 // the values. Success shows the operation messages; failure shows the error
                 // messages.
                 result = WebAdminExternalInterfaces.RechargeInfoXUsagePlanApp.SaveRegister(LocalInstance.ConnectionInfo, values, this.SessionUser.Name, "WEBCITYBUS", E_P);

                 if (result.IsValid)
                     MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                 else
                     MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
             }
             catch (Exception exception)
             {
                 MasterPage.JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
             }
         }
         #endregion

         #endregion ::: Métodos/Funções Privadas :::

         #region ::: Eventos Controles :::

         

         /// <summary>
         /// Rebuilds the application list for the newly chosen plan. Any previous application
         /// choice is lost, and the placeholder is selected again.
         /// </summary>
         protected void ddlUsagePlan_SelectedIndexChanged(object sender, EventArgs e)
         {
             LoadComboApplication();
         }

         /// <summary>
         /// All page setup is delegated to Interface_LoadPage.
         /// </summary>
         protected void Page_Load(object sender, EventArgs e)
         {
             Interface_LoadPage();
         }

         protected void btnSave_Click(object sender, EventArgs e)
         {
             // Saving uses the drop-down values restored from view state on this postback.
             Interface_SaveRegister();
         }

         protected void btnBack_Click(object sender, EventArgs e)
         {
             // Navigation is left to the inherited GoBackPage.
             GoBackPage();
         }

         #endregion ::: Eventos Controles :::

        

     }

 }
