/*
 * Lists price correlations between issuer/application pairs in a paged grid, with dropdown filters
 * and per-row edit and deactivate actions. Page_Load reads the localized labels on every request,
 * and on the first request ResetForm loads the grid with only Active records, then fills the
 * dropdowns. The filter builder LoadGrid(int) reads the dropdowns and hands the result to
 * LoadGrid(int, DataFieldCollection), which queries the business layer and binds a projected list
 * to ctList and the pager. Row commands either recheck that a record is still active and redirect
 * to the edit form, or deactivate it and reload the page's initial state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CorrelationList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Value of the placeholder item added at the top of every dropdown; filter building skips
        /// any dropdown whose selected value equals it.
        /// </summary>
        private string DefaultSelectValue = "-1";
        /// <summary>
        /// Localized status label shown in the grid; ctList_RowDataBound also compares row text
        /// against it, so it must be loaded before any grid binding in the request.
        /// </summary>
        private string Active = string.Empty;
        private string Inactive = string.Empty;
        /// <summary>
        /// Localized label passed to both ListCorrelation calls when the issuer and application
        /// dropdowns are filled.
        /// </summary>
        private string ValuedAppList = string.Empty;
        private string FreeAppList = string.Empty;
        public string CompleteAppList = string.Empty;

        #region Eventos

        /// <summary>
        /// Runs on every request, including postbacks, so the label fields are refilled before any
        /// event handler binds the grid or dropdowns.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Instance fields are not kept between requests, which is why these four lookups run
            // before the IsPostBack check instead of inside it.
            Active = GetLocalResourceObject("ActiveItem").ToString();
            Inactive = GetLocalResourceObject("InactiveItem").ToString();
            ValuedAppList = GetLocalResourceObject("ValuedApps").ToString();
            FreeAppList = GetLocalResourceObject("FreeApps").ToString();

            // These flags are set on every request before LoadHeader is called.
            HasValidation = true;
            HasCalendar = true;
            HasMaskedInput = true;
            HasLookup = true;
            HasGrid = true;
            HasAutoComplete = true;
            HasJQueryAlert = true;

            LoadHeader();

            // Atribui permissões
            btnInsert.Visible = true;
            btnList.Visible = true;
            btnClear.Visible = true;

            // Carrega grid
            if (!IsPostBack)
            {
                // Only the first request builds the default grid and dropdowns; on postbacks the
                // controls keep their posted state so filters and selections survive.
                ResetForm();
            }
        }

        /// <summary>
        /// Reset do formulario, carregando combos e grid com os valores iniciais
        /// </summary>
        private void ResetForm()
        {
            // The grid is bound before the dropdowns exist; this works because LoadGrid() passes a
            // null filter and never reads the dropdowns.
            LoadGrid();
            LoadCombos();
        }

        /// <summary>
        /// Método sobrecarregado, aqui sempre seta o pFilterValues em null, passando pra próxima página
        /// </summary>
        private void LoadGrid()
        {
            // Clears the id kept for the record being edited, then loads page 1 with a null
            // filter, which LoadGrid(int, DataFieldCollection) turns into an Active-only
            // condition.
            hidCPRCID.Value = string.Empty;
            LoadGrid(1, null);
        }

        /// <summary>
        /// Método sobrecarregado, aqui monta o dicionario de filtro e joga pra próxima página
        /// </summary>
        private void LoadGrid(int pPage)
        {
            // Monta o dicionario de filtro
            var lFilterValues = new DataFieldCollection();

            // Adicionando se o Emissor foi preenchido
            if (!string.IsNullOrEmpty(ddlIssuer.SelectedValue) && ddlIssuer.SelectedValue != DefaultSelectValue)
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            
            // Adicionando se o Aplicativo foi preenchido
            if (!string.IsNullOrEmpty(ddlApplication.SelectedValue) && ddlApplication.SelectedValue != DefaultSelectValue)
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);

            // Adicionando se o Emissor Relacionado foi preenchido
            if (!string.IsNullOrEmpty(ddlRelatedIssuer.SelectedValue) && ddlRelatedIssuer.SelectedValue != DefaultSelectValue)
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);

            // Adicionando se o Aplicativo Relacionado foi preenchido
            if (!string.IsNullOrEmpty(ddlRelatedApplication.SelectedValue) && ddlRelatedApplication.SelectedValue != DefaultSelectValue)
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);

            // Monta os filtros de pesquisa
            if (!string.IsNullOrEmpty(ddlStatus.SelectedValue) && ddlStatus.SelectedValue != DefaultSelectValue)
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);

            // Executa a LoadGrid
            LoadGrid(pPage, lFilterValues);
        }

        /// <summary>
        /// Método sobrecarregado, aqui joga pra camada de NEGOCIO, e se tiver resultados seta o DataSource do Grid
        /// se não, oculta o Grid
        /// </summary>
        private void LoadGrid(int pPage, DataFieldCollection pFilterValues)
        {
            // Page size comes from configuration and is converted to int here; a non-numeric
            // setting would make Convert.ToInt32 throw.
            int numRowsPage = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

            // Tem q ter um filtro por no mínimo STATUS
            var lCondition = new DataFieldCollection();

            // Only a null filter gets the default Active condition; a non-null collection, even an
            // empty one, is passed through unchanged.
            if (pFilterValues == null)
                lCondition.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, RegStatus.Active.ToString());
            else
                lCondition = pFilterValues;

            // Asks for one page of rows, where pPage is the page number and numRowsPage the row
            // count per page; the returned Data holds both the rows and the paging information
            // used below.
            OperationResult lOpResult = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, lCondition, pPage, numRowsPage);

            // Preenche o DataSource o Grid
            if (lOpResult.IsValid && (Data)lOpResult.ReturnObject != null && ((Data)lOpResult.ReturnObject).dataTable != null)
            {
                var dtResultado = ((Data)lOpResult.ReturnObject).dataTable;

                // Projects each row into an anonymous type the grid binds to, with values already
                // formatted for display.
                var results = from cp in dtResultado.AsEnumerable()
                              select new
                              {
                                  // Numeric columns go through DBToDecimal, and text columns go
                                  // through DBToString.
                                  CPRC_ID = cp[TableDefinitions.CorrelationPriceTd._CPRC_ID.Name].DBToDecimal(),
                                  ISS_ID = cp[TableDefinitions.CorrelationPriceTd._ISS_ID.Name].DBToDecimal(),
                                  APP_NAME = ApplicationGrid(
                                        cp[TableDefinitions.CorrelationPriceTd._APP_ID.Name].DBToDecimal(),
                                        cp[TableDefinitions.CorrelationPriceTd._APP_DESCLONG.Name].DBToString()
                                        ),
                                  ISS_ID_RELATED = cp[TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED.Name].DBToDecimal(),
                                  APP_NAME_RELATED = ApplicationGrid(
                                        cp[TableDefinitions.CorrelationPriceTd._APP_ID_RELATED.Name].DBToDecimal(),
                                        cp[TableDefinitions.CorrelationPriceTd._APP_DESCLONG_RELATED.Name].DBToString()
                                        ),
                                  CPRC_PERCENTDEBIT = cp[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT.Name].DBToDecimal().Equals(0) ? GetLocalResourceObject("ZeroPercentValue").ToString() :  cp[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT.Name].DBToDecimal().ToString() + "%",
                                  CPRC_PERCENTRECORD = cp[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD.Name].DBToDecimal().ToString() + "%",
                                  CPRC_STATUS = cp[TableDefinitions.CorrelationPriceTd._CPRC_STATUS.Name].DBToString().ToUpper().Equals("A") ? Active : Inactive
                              };

                // ToList runs the projection once, so the count check and the grid binding use the
                // same materialized rows.
                var correlationList = results.ToList();

                if (correlationList.Count > 0)
                {
                    ctList.DataSource = correlationList;
                    ctList.DataBind();
                    ctList.Visible = true;

                    // Habilita o PAGING
                    Wuc_Paginacao1.Visible = true;
                    // The pager is given the paging data from the same result, so its page count
                    // matches the rows just bound.
                    Wuc_Paginacao1.Paging(((Data)lOpResult.ReturnObject).paging);
                }
                else
                {
                    // Desabilita o Grid caso retorne 0 Rows
                    ctList.Visible = false;
                    // An empty page hides both the grid and the pager, so no empty table or page
                    // links are shown.
                    Wuc_Paginacao1.Visible = false;
                }

            }
            else
            {
                // Desabilita o Grid caso retorne 0 Rows
                ctList.Visible = false;
                // An invalid result, or one with no Data or no DataTable, is handled the same way
                // as an empty result.
                Wuc_Paginacao1.Visible = false;
            }
        }

        /// <summary>
        /// Builds the "id - description" text for a grid cell, for example 12 and "Foo" give "12 -
        /// Foo"; a zero id or an empty description gives an empty cell. The id is cast to int, so
        /// any fractional part is dropped.
        /// </summary>
        private string ApplicationGrid(decimal pAppId, string pAppDesc)
        {
            if (pAppId == 0 || string.IsNullOrEmpty(pAppDesc))
                return string.Empty;
            else
                return ((int)pAppId).ToString() + " - " + pAppDesc;
        }

        /// <summary>
        /// Carrega todas as combos da página
        /// </summary>
        private void LoadCombos()
        {
            // Issuers are loaded before applications; each loader clears and rebinds its own pair
            // of dropdowns.
            LoadIssuerCombos();
            LoadApplicationCombos();

            // Carrega a combo de Status, as estátisticas vem fixa
            var selectDefaultItem = new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);
            // The status values are the RegStatus names, the same strings LoadGrid(int,
            // DataFieldCollection) uses for its default Active condition.
            var statusA = new ListItem(Active, RegStatus.Active.ToString());
            var statusI = new ListItem(Inactive, RegStatus.Inactive.ToString());

            // Mantem o status Ativo selecionado
            statusA.Selected = true;

            // Clearing first means reloading from btnClear_Click resets the list instead of adding
            // duplicate items, and Active becomes the selected status again.
            ddlStatus.Items.Clear();
            ddlStatus.Items.AddRange(new[] { selectDefaultItem, statusA, statusI });
        }

        /// <summary>
        /// Carrega as combos de aplicativo
        /// </summary>
        private void LoadApplicationCombos()
        {
            // One placeholder ListItem instance is added to both the application and the related
            // application dropdowns.
            var selectDefaultItem = new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            // Monta dicionario de busca filtrando apenas Aplicativos Ativos
            var lConditions = new DataFieldCollection();
            // Only active applications are offered in the filters.
            lConditions.Add(TableDefinitions.ApplicationTd._APP_STATUS, RegStatus.Active.ToString());

            // Passes the ISS_ID column name and both localized list labels to the business layer
            // along with the condition.
            var lOpResult = WebAdminExternalInterfaces.Applications.ListCorrelation(
                lConditions,
                LocalInstance.ConnectionInfo,
                TableDefinitions.ApplicationTd._ISS_ID.Name,
                FreeAppList,
                ValuedAppList
                );

            // Seta a DataSource da combo Aplicativo se o método retornou algum resultado
            if (lOpResult.IsValid && (DataTable)lOpResult.ReturnObject != null)
            {
                // If the call is invalid or returns null, neither application dropdown is touched
                // and both keep their previous items.
                var dtResultado = (DataTable)lOpResult.ReturnObject;

                // The value packs issuer, application and the APP_FREE flag joined by '|', which
                // is why readers split on '|' and take index 1. The text shows
                // "[issuer|application] short description".
                var applications = dtResultado.AsEnumerable().Select(app => new
                {
                    APP_ISS_ID = app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal() + "|" + app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal() + "|" + app[TableDefinitions.ApplicationTd._APP_FREE.Name].DBToDecimal(),
                    APP_NAME = "[" + app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal() + "|"
                        + app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal() + "] "
                        + app[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].DBToString()
                }).ToList();


                // Alimenta a combo aplicativo
                ddlApplication.Items.Clear();
                // AppendDataBoundItems keeps the placeholder added next ahead of the bound rows;
                // the Clear above stops items from piling up across reloads.
                ddlApplication.AppendDataBoundItems = true;
                ddlApplication.Items.Add(selectDefaultItem);
                ddlApplication.DataTextField = "APP_NAME";
                ddlApplication.DataValueField = "APP_ISS_ID";
                ddlApplication.DataSource = applications;
                // Both application dropdowns bind to the same list, so a filter and its related
                // counterpart always offer the same choices.
                ddlApplication.DataBind();

                // Alimenta a combo aplicativo relacionado
                ddlRelatedApplication.Items.Clear();
                ddlRelatedApplication.AppendDataBoundItems = true;
                ddlRelatedApplication.Items.Add(selectDefaultItem);
                ddlRelatedApplication.DataTextField = "APP_NAME";
                ddlRelatedApplication.DataValueField = "APP_ISS_ID";
                ddlRelatedApplication.DataSource = applications;
                ddlRelatedApplication.DataBind();
            }
        }

        /// <summary>
        /// Carrega as combos de emissor
        /// </summary>
        private void LoadIssuerCombos()
        {
            // The issuer dropdowns use the same placeholder pattern as the application dropdowns,
            // and their value is the plain issuer id, so nothing is split.
            var selectDefaultItem = new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            // Monta dicionario de busca filtrando apenas Emissores Ativos
            var lConditions = new DataFieldCollection();
            // Only active issuers are offered in the filters.
            lConditions.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

            // Unlike the application call, only the ValuedAppList label is passed here.
            var lOpResult = WebAdminExternalInterfaces.Issuer.ListCorrelation(lConditions, LocalInstance.ConnectionInfo, TableDefinitions.IssuerTd._ISS_ID.Name, ValuedAppList);

            // Seta a DataSource da combo Emissor se o método retornou algum resultado
            if (lOpResult.IsValid && (DataTable)lOpResult.ReturnObject != null)
            {
                var dtResultado = (DataTable)lOpResult.ReturnObject;

                // Text is shown as "[id] short description", for example "[3] Name", and the value
                // is the bare id.
                var issuers = dtResultado.AsEnumerable().Select(issuer => new
                {
                    ISS_ID = issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal(),
                    ISS_NAME = "[" + issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal().ToString() + "] "
                    + issuer[TableDefinitions.IssuerTd._ISS_DESCSHORT.Name].DBToString()
                }).ToList();

                // Combo emissor
                ddlIssuer.Items.Clear();
                ddlIssuer.AppendDataBoundItems = true;
                ddlIssuer.Items.Add(selectDefaultItem);
                ddlIssuer.DataTextField = "ISS_NAME";
                ddlIssuer.DataValueField = "ISS_ID";
                ddlIssuer.DataSource = issuers;
                ddlIssuer.DataBind();

                // Combo emissor relacionado
                ddlRelatedIssuer.Items.Clear();
                ddlRelatedIssuer.AppendDataBoundItems = true;
                ddlRelatedIssuer.Items.Add(selectDefaultItem);
                ddlRelatedIssuer.DataTextField = "ISS_NAME";
                ddlRelatedIssuer.DataValueField = "ISS_ID";
                ddlRelatedIssuer.DataSource = issuers;
                ddlRelatedIssuer.DataBind();
            }
        }

        #region Eventos dos Controles

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Creating a record happens on a separate form page; a relative redirect is used here.
            Response.Redirect("CorrelationForm.aspx");
        }

        protected void btnList_Click(object sender, EventArgs e)
        {
            // Filtering always restarts at page 1, because the filtered result may have fewer
            // pages than the page being viewed.
            LoadGrid(1);
        }

        /// <summary>
        /// Builds the full record from the hidden id and the current dropdown selections, then
        /// saves it through the business layer.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            var lCorrelationPriceValues = new DataFieldCollection();

            // int.Parse throws if the hidden field is empty or not numeric, so this handler
            // depends on hidCPRCID holding a record id.
            var lCorrelationPriceId = int.Parse(hidCPRCID.Value);

            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, lCorrelationPriceId);
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            // Both application values are split the same way as in the filter builder, so index 1
            // of "issuer|application|free" is stored.
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);
            // The registration date and user are set on the server at save time, not taken from
            // the form.
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGDATE, DateTime.Now);
            lCorrelationPriceValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGUSER, SessionUser.TruncName);

            // Errors come back through the OperationResult rather than as an exception, and are
            // checked below.
            var opSave = WebAdminExternalInterfaces.CorrelationPrice.Save(LocalInstance.ConnectionInfo, lCorrelationPriceValues);

            // Valida retorno da tela caso tenha ocorrido algum erro
            if (!opSave.IsValid)
            {
                string lErrorMessage = string.Empty;

                string[] lErrors = opSave.GetErrorMessages();

                if (lErrors != null && lErrors.Length > 0)
                {
                    // Messages are joined with no separator, so several errors appear as one
                    // run-on string in the alert.
                    for (int i = 0; i < lErrors.Length; i++)
                        lErrorMessage += lErrors[i];
                }

                ((BaseMaster)this.MasterPage).JavaScriptAlert(lErrorMessage, 0);

                // After the alert is queued, EnterEditMode redirects to the edit form for the same
                // id; Response.Redirect ends the current response.
                EnterEditMode(lCorrelationPriceId);
            }
            else
            {
                // Alert de sucesso quando salvar
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("SaveSuccess").ToString(), 0);
                
                //Retorna para control de listagem
                LeaveEditMode();
                // On success the filters are unlocked and the page reloads its first-request
                // state: Active-only rows on page 1 and freshly bound dropdowns.
                ResetForm();
            }
        }

        /// <summary>
        /// Cancel leaves edit state and rebuilds the default grid and dropdowns, dropping any
        /// filter choices.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            LeaveEditMode();
            ResetForm();
        }

        protected void ctList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows carry a bound item.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var entity = e.Row.DataItem;

                // The bound item is an anonymous type from LoadGrid, so its CPRC_STATUS is read
                // through reflection; renaming that projection property would make GetProperty
                // return null here.
                var val = entity.GetType().GetProperty("CPRC_STATUS");
                var stat = val.GetValue(entity, null);
                var strStat = (string)stat;

                var editButton = (ImageButton)e.Row.FindControl("imbEdit");
                var delButton = (ImageButton)e.Row.FindControl("imbDeactivate");

                // Bota o icone de ACTIVE
                if (strStat.Equals(Active))
                {
                    editButton.ImageUrl = GetLocalResourceObject("imbEdit_Active_Icon").ToString();
                    delButton.ImageUrl = GetLocalResourceObject("imbDeactivate_Active_Icon").ToString();
                    editButton.Enabled = true;
                    delButton.Enabled = true;

                    // Confirma de exclusão
                    delButton.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
                }
                else // Se estiver bloqueado, troca de cor o icone e torna-o INATIVO
                {
                    // Inactive rows get the inactive icons and both buttons are disabled, so those
                    // rows can't be edited or deactivated.
                    editButton.ImageUrl = GetLocalResourceObject("imbEdit_Inactive_Icon").ToString();
                    delButton.ImageUrl = GetLocalResourceObject("imbDeactivate_Inactive_Icon").ToString();
                    editButton.Enabled = false;
                    delButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Ação de clique no item do grid, será passado o ID pra edição nos controles
        /// </summary>
        protected void ctList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is expected to hold the record id as a string; any other content
            // makes int.Parse throw.
            var lCorrelationPriceId = int.Parse((string)e.CommandArgument);

            // Command names are matched by prefix, so any name starting with "Edit" or
            // "Deactivate" triggers the matching branch.
            if (e.CommandName.StartsWith("Edit"))
            {
                // Antes de entrar em EDIÇÃO, valida se o registro ainda se encontra ATIVO
                var lConditions = new DataFieldCollection();
                // The id plus the Active condition, with page 1 and page size 1, checks that the
                // record still exists and is still active before the edit form opens.
                lConditions.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, lCorrelationPriceId);
                lConditions.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, RegStatus.Active.ToString());

                var lOpResult = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, lConditions, 1, 1);

                if (lOpResult.IsValid && (Data)lOpResult.ReturnObject != null && ((Data)lOpResult.ReturnObject).dataTable != null && 
                    ((Data)lOpResult.ReturnObject).dataTable.Rows != null && ((Data)lOpResult.ReturnObject).dataTable.Rows.Count > 0)
                {
                    // This redirects to the edit form, so nothing after it runs in this request.
                    EnterEditMode(lCorrelationPriceId);
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("NoLongerAvailable").ToString(), 0);
                    // A record that is gone or was deactivated since the grid was drawn gives an
                    // alert, and the page returns to list mode instead of editing.
                    LeaveEditMode();
                }
            }
            else if (e.CommandName.StartsWith("Deactivate"))
            {
                // Chama método de deleção
                var execResult = WebAdminExternalInterfaces.CorrelationPrice.Deactivate(LocalInstance.ConnectionInfo, lCorrelationPriceId, SessionUser.TruncName);

                // Valida se foi deletado, caso tenha entrado na validation, emite alerta
                if (!execResult.IsValid)
                {
                    // Errors are joined and shown the same way as in btnSave_Click.
                    string lErrorMessage = string.Empty;

                    string[] lErrors = execResult.GetErrorMessages();

                    if (lErrors != null && lErrors.Length > 0)
                    {
                        for (int i = 0; i < lErrors.Length; i++)
                            lErrorMessage += lErrors[i];
                    }

                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lErrorMessage, 0);
                }
                else
                {
                    // After a successful deactivation the page reloads its default view, showing
                    // Active rows only, so the deactivated row drops out.
                    ResetForm();
                }
            }
        }

        /* ACTIONS */
        /// <summary>
        /// Trata a ação quando entrar em modo de edição, preenchendo os campos e tratando traduções
        /// </summary>
        /// <param name="lCorrelationPriceId"></param>
        private void EnterEditMode(int lCorrelationPriceId)
        {

            // Builds an absolute address from the master page's BaseURL, with the record id in the
            // CPRC_ID query string.
            var lURL = ((BaseMaster)MasterPage).BaseURL + @"Seltefen/WebAdmin/Correlation/CorrelationForm.aspx?CPRC_ID=" + lCorrelationPriceId;

            // Edita os dados da correlação se encontrar, caso contrario, nova inserção
            Response.Redirect(lURL);
        }

        /// <summary>
        /// Retorna a edição ao seu estado original
        /// </summary>
        private void LeaveEditMode()
        {
            // Habilita as combos de filtro
            ddlIssuer.Enabled = true;
            // Re-enables all four issuer and application filters in case an earlier step disabled
            // them.
            ddlRelatedIssuer.Enabled = true;
            ddlApplication.Enabled = true;
            ddlRelatedApplication.Enabled = true;

            // Shows the grid and pager; a following ResetForm may hide them again if no rows come
            // back.
            ctList.Visible = true;
            Wuc_Paginacao1.Visible = true;

            // Limpa hidden de Edição
            hidCPRCID.Value = string.Empty;

            // Atribui permissões
            btnInsert.Visible = true;
            // Restores the same button visibility that Page_Load sets on every request.
            btnList.Visible = true;
            btnClear.Visible = true;
        }

        /// <summary>
        /// Carrega grid com valores default
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Dropdowns go back to their defaults, including Active status, and the grid reloads
            // through LoadGrid(), which ignores the dropdowns and lists Active rows on page 1.
            LoadCombos();
            LoadGrid();
        }

        #endregion

        /// <summary>
        /// Pager callback from IPaging: the paging argument is not read, and the grid reloads page
        /// atualpage of Wuc_Paginacao1 using the current dropdown filters.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            LoadGrid(Wuc_Paginacao1.atualpage);
        }
    }
    #endregion
}
