/*
 * Inserts or edits one price correlation record, which links an issuer and application to a
 * related issuer and application and stores debit and record percentages and a status. On the
 * first load the page fills the issuer, application and status lists. If the query string carries
 * CPRC_ID, it loads that record, selects its values, locks the four key lists and keeps the id in
 * a hidden field for later postbacks. Insert first checks for an active record with the same
 * issuer and application, while Save sends the stored id with the edited values. Both redirect to
 * the correlation list on success and show the joined error messages in an alert on failure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using System.Linq;
using CYREVIA.Mercury.Withdrawal.Core.Business;
using System.Collections.Generic;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Formulario de Correlação de Preços
    /// </summary>
    public partial class CorrelationForm : BaseSeltefenPage
    {
        #region Métodos

        /// <summary>
        /// Carrega os dados do formulário
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These localized texts are read on every request, postbacks included, because the
            // private fields start empty on each new page instance; they label the status items
            // and are passed to the list queries.
            Active = GetLocalResourceObject("ActiveItem").ToString();
            Inactive = GetLocalResourceObject("InactiveItem").ToString();
            ValuedAppList = GetLocalResourceObject("ValuedApps").ToString();
            FreeAppList = GetLocalResourceObject("FreeApps").ToString();

            // These feature flags are set on every request before base.LoadHeader is called.
            HasValidation = true;
            HasCalendar = true;
            HasMaskedInput = true;
            HasLookup = true;
            HasGrid = true;
            HasAutoComplete = true;
            HasJQueryAlert = true;

            base.LoadHeader();

            // Every request starts with insert-mode buttons; only EnterEditMode switches them to
            // Save.
            btnInsert.Visible = true;
            btnClear.Visible = true;
            btnSave.Visible = false;

            if (!IsPostBack)
            {
                // The lists are built only on the first request, so the selections a user posts
                // back are not overwritten by a reload.
                ResetForm();

                if (!String.IsNullOrEmpty(Page.Request["CPRC_ID"]))
                {
                    // A non-empty CPRC_ID switches the form to editing that record, after the
                    // lists exist so its values can be selected.
                    EnterEditMode(Convert.ToInt32(Page.Request["CPRC_ID"]));
                }

            }//if (!IsPostBack)
        }

        #region Controle de página

        /// <summary>
        /// Reseta o formulário
        /// </summary>
        private void ResetForm()
        {
            // btnClear_Click repeats these same steps.
            LoadCombos();

            txtPercentDebit.Text = string.Empty;
            txtPercentRecord.Text = string.Empty;

        }//private void ResetForm()

        #endregion

        #region Carga das listas

        /// <summary>
        /// Carrega os componentes de emissor, aplicação e situação
        /// </summary>
        private void LoadCombos()
        {
            LoadIssuerCombos();
            LoadApplicationCombos();

            // The status list gets a Select entry carrying DefaultSelectValue, then Active and
            // Inactive, with Active preselected so a new record defaults to active.
            ListItem liSelect = new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);
            ListItem liActive = new ListItem(Active, RegStatus.Active.ToString());
            ListItem liInactive = new ListItem(Inactive, RegStatus.Inactive.ToString());

            liActive.Selected = true;

            // The list is cleared before adding, so calling this again does not duplicate the
            // items.
            ddlStatus.Items.Clear();
            ddlStatus.Items.AddRange(new ListItem[] { liSelect, liActive, liInactive });

        }//private void LoadCombos()

        /// <summary>
        /// Popula os campos Aplicação e Aplicação relacionada
        /// </summary>
        private void LoadApplicationCombos()
        {
            ListItem liSelect = new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            var criteria = new DataFieldCollection();
            // Only active applications are requested; the query also receives the ISS_ID column
            // name and the free and valued lists read from resources.
            criteria.Add(TableDefinitions.ApplicationTd._APP_STATUS, RegStatus.Active.ToString());

            OperationResult result = WebAdminExternalInterfaces.Applications.ListCorrelation(criteria, LocalInstance.ConnectionInfo, TableDefinitions.ApplicationTd._ISS_ID.Name, FreeAppList, ValuedAppList);
            // When the query fails or returns no table, both application lists are left as they
            // were.
            if (result.IsValid && (result.ReturnObject as System.Data.DataTable) != null)
            {
                var dtApps = (System.Data.DataTable)result.ReturnObject;

                // Each row becomes the value "issuer|app|free" and the text "[issuer|app] short
                // description"; for example, issuer 5, application 12 and free flag 0 give the
                // value "5|12|0" and the text "[5|12] Name". The save handlers take the middle
                // part as the application id, and EnterEditMode selects by the "issuer|app|"
                // prefix.
                var apps = (from app in dtApps.AsEnumerable()
                            select new
                            {
                                APP_ISS_ID = (app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal()).ToString() + "|" +
                                    (app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal()).ToString() + "|" +
                                    (app[TableDefinitions.ApplicationTd._APP_FREE.Name].DBToDecimal()).ToString(),
                                APP_NAME = "[" + app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal().ToString() + "|" + (app[TableDefinitions.ApplicationTd._APP_ID.Name]).DBToDecimal().ToString() + "]" + " " +
                                   app[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].DBToString()
                            }).ToList();

                ddlApplication.Items.Clear();
                // Items.Clear removes older items, and AppendDataBoundItems keeps the Select entry
                // added just before DataBind at the top of the list.
                ddlApplication.AppendDataBoundItems = true;
                ddlApplication.Items.Add(liSelect);
                ddlApplication.DataTextField = "APP_NAME";
                ddlApplication.DataValueField = "APP_ISS_ID";
                ddlApplication.DataSource = apps;
                ddlApplication.DataBind();

                // The related list is bound to the same rows, so any active application can be
                // chosen as the related one.
                ddlRelatedApplication.Items.Clear();
                ddlRelatedApplication.AppendDataBoundItems = true;
                ddlRelatedApplication.Items.Add(liSelect);
                ddlRelatedApplication.DataTextField = "APP_NAME";
                ddlRelatedApplication.DataValueField = "APP_ISS_ID";
                ddlRelatedApplication.DataSource = apps;
                ddlRelatedApplication.DataBind();
            }
        }//private void LoadApplicationCombos()

        /// <summary>
        /// Popula o campo Emissor
        /// </summary>
        private void LoadIssuerCombos()
        {
            ListItem liSelect = new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            var criteria = new DataFieldCollection();
            // Only active issuers are requested, filtered together with the valued application
            // list.
            criteria.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

            OperationResult result = WebAdminExternalInterfaces.Issuer.ListCorrelation(criteria, LocalInstance.ConnectionInfo, TableDefinitions.IssuerTd._ISS_ID.Name, ValuedAppList);
            if (result.IsValid && (result.ReturnObject as System.Data.DataTable) != null)
            {
                var dtIssuers = (System.Data.DataTable)result.ReturnObject;

                var issuers = (from issuer in dtIssuers.AsEnumerable()
                               select new
                               {
                                   // The value is the bare issuer id, such as "5", which is
                                   // exactly what EnterEditMode matches against; the text has the
                                   // form "[5] short description".
                                   ISS_ID = issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal(),
                                   ISS_NAME = "[" + issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal().ToString() + "]" + " " + issuer[TableDefinitions.IssuerTd._ISS_DESCSHORT.Name].DBToString()
                               }).ToList();

                ddlIssuer.Items.Clear();
                ddlIssuer.AppendDataBoundItems = true;
                ddlIssuer.Items.Add(liSelect);
                ddlIssuer.DataTextField = "ISS_NAME";
                ddlIssuer.DataValueField = "ISS_ID";
                ddlIssuer.DataSource = issuers;
                ddlIssuer.DataBind();

                // The related issuer list offers the same issuers as the main list.
                ddlRelatedIssuer.Items.Clear();
                ddlRelatedIssuer.AppendDataBoundItems = true;
                ddlRelatedIssuer.Items.Add(liSelect);
                ddlRelatedIssuer.DataTextField = "ISS_NAME";
                ddlRelatedIssuer.DataValueField = "ISS_ID";
                ddlRelatedIssuer.DataSource = issuers;
                ddlRelatedIssuer.DataBind();
            }
        }//private void LoadIssuerCombos()
        #endregion

        #region Controle de Interface

        /// <summary>
        /// Captura o Evento inserir
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            /*Consista se a introdução da correlação para o emissor principal, aplicação principal, emissor relacionado e aplicação relacionada não existe ainda*/
            var criteria = new DataFieldCollection();
            // The duplicate check filters only on the main issuer, the main application and active
            // status; the application id is the middle part of the list value, so "5|12|0" gives
            // "12".
            criteria.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            criteria.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            criteria.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, RegStatus.Active.ToString());

            var consistence = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, criteria, 1, 1);
            // If any row comes back, an active correlation already exists for this issuer and
            // application, so the page shows an alert and nothing is saved.
            if (consistence.IsValid && consistence.ReturnObject != null && consistence.ReturnObject.dataTable != null && consistence.ReturnObject.dataTable.Rows != null && consistence.ReturnObject.dataTable.Rows.Count > 0)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString());
                return;
            }

            /*Insere o registro*/
            var parameters = new DataFieldCollection();
            parameters.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            parameters.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            parameters.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);
            parameters.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);
            // An empty debit percentage is stored as 0, while the record percentage is always
            // parsed from its text box.
            if (!String.IsNullOrEmpty(txtPercentDebit.Text.ToString()))
                parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, decimal.Parse(txtPercentDebit.Text.ToString()));
            else
                parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, 0);
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD, decimal.Parse(txtPercentRecord.Text.ToString()));
            // The status is taken from the list value as it stands, so it is "-1" when the Select
            // entry is chosen.
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);
            // The registration date and user are written on every save, edits included.
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGDATE, DateTime.Now);
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGUSER, SessionUser.TruncName);

            OperationResult result = WebAdminExternalInterfaces.CorrelationPrice.Save(LocalInstance.ConnectionInfo, parameters);
            if (!result.IsValid)
            {
                // All error messages are joined with no separator into a single alert.
                string message = string.Empty;
                string[] lst = result.GetErrorMessages();

                if (lst != null && lst.Length > 0)
                {
                    for (int i = 0; i < lst.Length; i++)
                    {
                        message += lst[i];
                    }
                }
                ((BaseMaster)this.MasterPage).JavaScriptAlert(message);
                return;

            }//if (!result.IsValid)
            // After a successful insert, the browser is sent back to the list page.
            Interface_Back();}//protected void btnInsert_Click(object sender, EventArgs e)

        /// <summary>
        /// Chama o evento de gravação do registro
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            /*Grava o registro*/
            var parameters = new DataFieldCollection();
            // The id comes from the hidden field filled by EnterEditMode, which carries the record
            // identity from the request that loaded it to this postback.
            int id = int.Parse(hidCPRCID.Value);

            // Passing CPRC_ID separates this save from the insert; unlike the insert, no duplicate
            // check runs first.
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, id);
            parameters.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            parameters.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            parameters.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);
            parameters.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);
            if (!String.IsNullOrEmpty(txtPercentDebit.Text.ToString()))
                parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, decimal.Parse(txtPercentDebit.Text.ToString()));
            else
                parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, 0);
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD, decimal.Parse(txtPercentRecord.Text.ToString()));
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGDATE, DateTime.Now);
            parameters.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGUSER, SessionUser.TruncName);

            OperationResult result = WebAdminExternalInterfaces.CorrelationPrice.Save(LocalInstance.ConnectionInfo, parameters);
            if (!result.IsValid)
            {
                string message = string.Empty;
                string[] lst = result.GetErrorMessages();

                if (lst != null && lst.Length > 0)
                {
                    for (int i = 0; i < lst.Length; i++)
                    {
                        message += lst[i];
                    }
                }
                ((BaseMaster)this.MasterPage).JavaScriptAlert(message);
                // After a failure, the stored record is read again so the form stays in edit mode;
                // its fields then show the stored values, not the ones just typed.
                EnterEditMode(id);
                return;

            }//if (!result.IsValid)

            // After a successful save, the browser returns to the list page.
            Interface_Back();
        }//protected void btnSave_Click(object sender, EventArgs e)

        #region Eventos de Navegação

        /// <summary>
        /// Realiza a navegação pelo portal
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Interface_Back();
        }//protected void btnBack_Click(object sender, EventArgs e)

        /// <summary>
        /// Redireciona a tela para o formulário inicial
        /// </summary>
        private void Interface_Back()
        {
            // The list page path is resolved against the master page's BaseURL.
            string redirectURL = ((BaseMaster)this.MasterPage).BaseURL + @"Seltefen/WebAdmin/Correlation/CorrelationList.aspx";
            // Response.Redirect with only a URL ends the current response, so code after a call to
            // Interface_Back does not run.
            Response.Redirect(redirectURL);
        }//private void Interface_Back()

        #endregion

        #endregion

        #region Obtenção de informações para os campos-chave

        /// <summary>
        /// Remove a seleção de um combo
        /// </summary>
        /// <param name="pTarget">Combo destino</param>
        private void RemoveDropValue(DropDownList pTarget)
        {
            // Each item in the target list is deselected, leaving nothing chosen.
            for (int i = 0; i < pTarget.Items.Count; i++)
                pTarget.Items[i].Selected = false;

        }//private void RemoveDropValue(DropDownList pTarget)

        private void SetDropValue(DropDownList pTarget, string pValue)
        {
            for (int i = 0; i < pTarget.Items.Count; i++)
            {
                // Every item is cleared before it is tested, so a selection left from an earlier
                // state does not stay next to the new match.
                pTarget.Items[i].Selected = false;
                // A value ending in a bar is matched by prefix, so application values are searched
                // as "issuer|app|": "5|12|" finds "5|12|0" but not "5|120|1". Issuer and status
                // values are passed without a bar and must match the item value exactly.
                if (pValue.EndsWith("|") ? pTarget.Items[i].Value.StartsWith(pValue) : pTarget.Items[i].Value == pValue)
                    pTarget.Items[i].Selected = true;
            }//for (int i = 0; i < pTarget.Items.Count; i++)
        }//private void SetDropValue(DropDownList pTarget, string pValue)
        #endregion

        #region Modo de edição

        /// <summary>
        /// Carrega a tela em modo de edição
        /// </summary>
        private void EnterEditMode(int lCorrelationPriceId)
        {
            // The issuer and application lists are disabled in edit mode, so only the percentages
            // and the status can be changed.
            ddlIssuer.Enabled = false;
            ddlRelatedIssuer.Enabled = false;
            ddlApplication.Enabled = false;
            ddlRelatedApplication.Enabled = false;

            // The visibility set here replaces the insert-mode defaults applied in Page_Load.
            btnInsert.Visible = false;
            btnClear.Visible = false;
            btnSave.Visible = true;

            // The hidden field keeps the id for btnSave_Click; LeaveEditMode clears it.
            hidCPRCID.Value = lCorrelationPriceId.ToString();

            var paramValue = new DataFieldCollection();
            paramValue.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, lCorrelationPriceId);

            // The record is looked up by its CPRC_ID alone.
            OperationResult result = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, paramValue, 1, 1);
            if (result.IsValid && result.ReturnObject != null && result.ReturnObject.dataTable != null && result.ReturnObject.dataTable.Rows != null && result.ReturnObject.dataTable.Rows.Count >  0)
            {
                var registro = result.ReturnObject.dataTable.Rows[0];
                // Issuer ids are matched exactly against values such as "5".
                SetDropValue(this.ddlIssuer, registro[TableDefinitions.CorrelationPriceTd._ISS_ID.Name].DBToString());
                SetDropValue(this.ddlRelatedIssuer, registro[TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED.Name].DBToString());
                // The free flag is not in the correlation record, so the application is searched
                // with a trailing bar; issuer 5 and application 12 give "5|12|", which selects
                // "5|12|0".
                SetDropValue(this.ddlApplication, registro[TableDefinitions.CorrelationPriceTd._ISS_ID.Name].DBToString() + "|" + registro[TableDefinitions.CorrelationPriceTd._APP_ID.Name].DBToString() + "|");
                SetDropValue(this.ddlRelatedApplication, registro[TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED.Name].DBToString() + "|" + registro[TableDefinitions.CorrelationPriceTd._APP_ID_RELATED.Name].DBToString() + "|");
                // The percentages are shown as the text DBToString gives, and the save handlers
                // parse that text back with decimal.Parse.
                this.txtPercentDebit.Text = registro[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT.Name].DBToString().ToString();
                this.txtPercentRecord.Text = registro[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD.Name].DBToString().ToString();
                // The stored status must equal one of the RegStatus texts to be selected.
                SetDropValue(ddlStatus, registro[TableDefinitions.CorrelationPriceTd._CPRC_STATUS.Name].DBToString());
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("NoLongerAvailable").ToString());
                LeaveEditMode();
            }

        }//private void EnterEditMode()

        /// <summary>
        /// Descarrega a tela do modo de edição
        /// </summary>
        private void LeaveEditMode()
        {
            // The key lists are enabled again so a new correlation can be entered.
            ddlIssuer.Enabled = true;
            ddlRelatedIssuer.Enabled = true;
            ddlApplication.Enabled = true;
            ddlRelatedApplication.Enabled = true;

            // An empty hidden field marks the form as being in insert mode.
            hidCPRCID.Value = string.Empty;

            btnInsert.Visible = true;
            btnClear.Visible = true;
            btnSave.Visible = false;

        }//private void LeaveEditMode()

        #endregion

        #endregion

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // The lists are reloaded, so the status returns to Active and every other list returns
            // to its Select entry; the Clear button is hidden in edit mode.
            LoadCombos();

            txtPercentDebit.Text = string.Empty;
            txtPercentRecord.Text = string.Empty;
        }

        /// <summary>
        /// "-1" is the value of the Select entry added at the top of every list.
        /// </summary>
        private string DefaultSelectValue = "-1";
        private string Active = string.Empty;
        private string Inactive = string.Empty;
        /// <summary>
        /// These two resource lists are passed to the ListCorrelation queries that fill the
        /// application and issuer lists.
        /// </summary>
        private string ValuedAppList = string.Empty;
        private string FreeAppList = string.Empty;
        public string CompleteAppList = string.Empty;
    }
}
