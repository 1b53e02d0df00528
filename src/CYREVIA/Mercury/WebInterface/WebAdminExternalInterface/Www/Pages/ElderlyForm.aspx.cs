/*
 * Runs an ASP.NET Web Forms page that registers and edits elderly users and searches for likely
 * duplicates. The first request fills the lookup lists and writes the age limits into hidden
 * fields. The search button goes through SearchElderly, where TesteElderly builds and runs a UNION
 * query from name prefixes and spelling variants, scores each row with ConsultaTeste and the
 * phonetic helpers, and pages the kept rows in memory. Picking a grid row stores its id in view
 * state so GetElderly can fill the form. Saving goes through SetElderly, which checks age and
 * existing cards before Elder.Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ElderlyForm : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        /// <summary>
        /// Returns the request's profile cast to DefaultProfile; the cast throws
        /// InvalidCastException if the application's configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Runs on every request, postbacks included: the Has* flags are set before LoadHeader is
        /// called, and the key-press handler is attached to txtCelular each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.HasMaskedInput = true;
            this.HasJQueryAlert = true;
            this.HasCalendar = true;
            LoadHeader();

            // The client function ApenasTeclasNumericas must exist in the page's script; the
            // handler returns its result, so a false return cancels the key press in the browser.
            txtCelular.Attributes.Add("onKeyPress", "return ApenasTeclasNumericas();");

            // Lookup lists are filled only on the first request; on postbacks the drop-downs keep
            // their items through view state, and rebinding would reset the user's choices because
            // the Load methods select fixed defaults.
            if (!Page.IsPostBack)
            {
                InterfaceLoadPage();
            }
        }

        #region Prepare Interface

        /// <summary>
        /// Returns the form to a blank new-record state after a successful save or the clear
        /// button, with every text box emptied and each drop-down set back to its default.
        /// </summary>
        private void PrepareToInsert()
        {
            txtNome.Text = txtNascimento.Text = txtMae.Text = txtOrgao.Text = txtNrDoc.Text = txtCpf.Text = txtPai.Text = txtMae.Text = txtPai.Text = txtEndereco.Text = txtNumero.Text = txtComplemento.Text =
            txtCep.Text = txtAreaTel.Text = txtTelefone.Text = txtAreaCel.Text = txtAreaCel.Text = txtCelular.Text = txtEmail.Text = txtNrRegistro.Text = txtDtCadastro.Text = string.Empty;

            // These values must exist in the lists, or the SelectedValue setter throws
            // ArgumentOutOfRangeException: 0 matches the Selecione placeholders that LoadGender
            // and LoadLocalAgenda insert, and the empty value matches the placeholder of
            // LoadMaritalStatus.
            ddlSexo.SelectedValue = ddlPosto.SelectedValue = "0";
            ddlEstadoCivil.SelectedValue = string.Empty;
            // Restores the same default document type that LoadDocumentType selects; the
            // nationality list has no placeholder, so an item with value 1 must come from the
            // nationality data itself.
            ddlTipoDoc.SelectedValue = ddlNacionalidade.SelectedValue = "1";

            // Dropping id puts the form back in insert mode: SetElderly adds USR_ID to the saved
            // fields only when this key is present, and PrepareToUpdate can't run without it.
            this.ViewState.Remove("id");
            this.ViewState.Remove("lEyId");

            // No data source is assigned here, and a GridView doesn't keep its DataSource across
            // postbacks, so binding during a postback that ran no search leaves the grid empty;
            // the results panel is hidden as well.
            gdUsuario.DataBind();
            pnlPesquisa.Visible = false;
        }

        /// <summary>
        /// Must run only after a grid handler has put id in view state; a missing key makes
        /// ToString throw NullReferenceException. ToString followed by Convert.ToInt32 accepts both
        /// the int stored by gdUsuario_RowEditing and the command argument stored by
        /// gdUsuario_OnRowCommand.
        /// </summary>
        private void PrepareToUpdate()
        {
            var id = Convert.ToInt32(this.ViewState["id"].ToString());
            this.GetElderly(id);
        }

        /// <summary>
        /// Loads one joined record (user, documents, address, phones, e-mail and the elderly
        /// registration) through Elder.GetRow and copies it into the form. An invalid result or a
        /// null row leaves every control unchanged and shows no message. Drop-down values are
        /// applied only when FindByValue finds them, because setting SelectedValue to a value
        /// missing from a filled list throws.
        /// </summary>
        private void GetElderly(decimal lUsrId)
        {
            var result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Elder.GetRow(LocalInstance.ConnectionInfo, lUsrId);

            if (result.IsValid)
            {
                var row = (DataRow)result.ReturnObject;
                if (row != null)
                {
                    // Keeps the registration's own key in view state for the rest of the edit;
                    // StateBag.Add replaces an existing value, so editing another record
                    // overwrites it, and PrepareToInsert removes it.
                    var lEyId = row[TableDefinitions.ElderlyTd._EY_ID.Name].ToString();
                    this.ViewState.Add("lEyId", lEyId);

                    // The city has to be selected before LoadDistricts below, because that method
                    // fills the district list for whatever city is selected.
                    if (ddlCidade.Items.FindByValue(row[TableDefinitions.UserAddressesTd._CIT_ID.Name].ToString()) != null)
                        ddlCidade.SelectedValue = row[TableDefinitions.UserAddressesTd._CIT_ID.Name].ToString();
                    txtNome.Text = row[TableDefinitions.UserTd._USR_NAME.Name].ToString();
                    // The {0:dd/MM/yyyy} format applies to the DateTime in the row; a DBNull
                    // birthdate isn't IFormattable and formats as an empty string. The slash is
                    // the current culture's date separator, so the text comes out in the same
                    // day/month/year form the search compares by position.
                    txtNascimento.Text = string.Format("{0:dd/MM/yyyy}", row[TableDefinitions.UserTd._USR_BIRTHDATE.Name]);
                    if (ddlSexo.Items.FindByValue(row[TableDefinitions.UserTd._USR_GENDER.Name].ToString()) != null)
                        ddlSexo.SelectedValue = row[TableDefinitions.UserTd._USR_GENDER.Name].ToString();
                    if (ddlNacionalidade.Items.FindByValue(row[TableDefinitions.UserTd._NAT_ID.Name].ToString()) != null)
                        ddlNacionalidade.SelectedValue = row[TableDefinitions.UserTd._NAT_ID.Name].ToString();
                    if (ddlEstadoCivil.Items.FindByValue(row[TableDefinitions.UserTd._CS_ID.Name].ToString()) != null)
                        ddlEstadoCivil.SelectedValue = row[TableDefinitions.UserTd._CS_ID.Name].ToString();
                    txtOrgao.Text = row[TableDefinitions.UserDocumentsTd._USRDOC_INSTITUTION.Name].ToString();
                    txtNrDoc.Text = row[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString();
                    txtCpf.Text = row[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString();
                    txtPai.Text = row[TableDefinitions.UserTd._USR_NAMEFATHER.Name].ToString();
                    txtMae.Text = row[TableDefinitions.UserTd._USR_NAMEMOTHER.Name].ToString();
                    txtEndereco.Text = row[TableDefinitions.UserAddressesTd._USRADD_ADDRESS.Name].ToString();
                    txtNumero.Text = row[TableDefinitions.UserAddressesTd._USRADD_ADDNBR.Name].ToString();
                    txtComplemento.Text = row[TableDefinitions.UserAddressesTd._USRADD_ADDCOMP.Name].ToString();
                    // Rebuilding the district list resets its selection to the placeholder, so the
                    // saved district can only be looked up after this call.
                    LoadDistricts(ddlCidade.SelectedValue);
                    // Districts are saved as text, since SetElderly stores ddlBairro's
                    // SelectedItem.Text in USRADD_DISTRICT, so the row is matched against item
                    // text rather than value; a text that matches no entry leaves the placeholder
                    // selected.
                    ListItem lBairro = ddlBairro.Items.FindByText(row[TableDefinitions.UserAddressesTd._USRADD_DISTRICT.Name].ToString());
                    if (lBairro != null)
                        ddlBairro.SelectedValue = lBairro.Value;
                    txtCep.Text = row[TableDefinitions.UserAddressesTd._USRADD_ZIP.Name].ToString();
                    txtAreaTel.Text = row[TableDefinitions.UserTelephonesTd._USRTEL_AREACODE_RES.Name].ToString();
                    txtTelefone.Text = row[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER_RES.Name].ToString();
                    txtAreaCel.Text = row[TableDefinitions.UserTelephonesTd._USRTEL_AREACODE_CEL.Name].ToString();
                    txtCelular.Text = row[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER_CEL.Name].ToString();
                    txtEmail.Text = row[TableDefinitions.UserEmailsTd._USREM_ACCOUNT.Name].ToString();
                    txtNrRegistro.Text = row[TableDefinitions.ElderlyTd._EY_REGISTRATIONNBR.Name].ToString();
                    txtDtCadastro.Text = string.Format("{0:dd/MM/yyyy}", row[TableDefinitions.ElderlyTd._EY_REGISTRATIONDATE.Name]);
                    if (ddlPosto.Items.FindByValue(row[TableDefinitions.ElderlyTd._LA_ID.Name].ToString()) != null)
                        ddlPosto.SelectedValue = row[TableDefinitions.ElderlyTd._LA_ID.Name].ToString();
                }
            }
        }

        /// <summary>
        /// Validates and saves the form in a fixed order: resolve the configured user type, turn
        /// its age limits into a birthdate window, check the birthdate, refuse the save when the
        /// user already has a matching card, then collect the non-empty fields plus audit fields
        /// into one DataFieldCollection for Elder.Save. Each failed check shows an alert and stops
        /// without saving, leaving the form as typed. On success the form is reset through
        /// PrepareToInsert.
        /// </summary>
        private void SetElderly()
        {
            OperationResult result = null;
            // lDataFields is used twice: first as the card-lookup filter, holding at most USR_ID,
            // and then extended with every field to save; lDataFields1 is kept apart so the
            // user-type filter never reaches Elder.Save.
            var lDataFields = new DataFieldCollection();
            var lDataFields1 = new DataFieldCollection();

            // Pesquisando Min e Max de idade para o tipo configurado
            int? lUtIdElderly = null;
            // When the parameter lookup is not valid, lUtIdElderly stays null and the age check
            // below is skipped. A valid result whose value isn't numeric makes Convert.ToInt32
            // throw, and nothing in this method catches it.
            var resultParam = Select.SystemParameter("WEBSTUDENT", "UTIDELDERLY", true, LocalInstance.ConnectionInfo);
            if (resultParam.IsValid)
            {
                lUtIdElderly = Convert.ToInt32(resultParam.ReturnObject);
            }

            DateTime? minAge = null;
            DateTime? maxAge = null;

            var iMinAgeAllowed = 0;
            var iMaxAgeAllowed = 0;

            if (lUtIdElderly != null)
            {
                lDataFields1.Add(TableDefinitions.UserTypesTd._UT_ID, lUtIdElderly);
                // The user type is looked up by its id, and only the first returned row is read.
                var result1 = DataObjects.UserType.List(lDataFields1, LocalInstance.ConnectionInfo);
                if (result1.IsValid && ((DataTable)result1.ReturnObject).Rows.Count > 0)
                {
                    var row = ((DataTable)result1.ReturnObject).Rows[0];
                    // DBNull doesn't equal null, but its ToString is empty, so a NULL column
                    // becomes 0. Otherwise the limit is negated so AddYears moves back in time: a
                    // MINAGEALLOWED of 60 gives -60. int.Parse throws FormatException on
                    // non-integer text.
                    iMinAgeAllowed = row[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name] == null || row[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name].ToString() == string.Empty ? 0 : int.Parse(row[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name].ToString()) * -1;
                    iMaxAgeAllowed = row[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name] == null || row[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name].ToString() == string.Empty ? 0 : int.Parse(row[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name].ToString()) * -1;

                    // minAge is the latest allowed birthdate and maxAge the earliest: with limits
                    // 60 and 120, a birthdate must fall between today minus 120 years and today
                    // minus 60 years. An empty limit becomes 0, so that bound is today.
                    minAge = DateTime.Now.AddYears(iMinAgeAllowed);
                    maxAge = DateTime.Now.AddYears(iMaxAgeAllowed);
                }
            }
            DateTime lCheckDate;
            bool lValidaDate = false;
            // DateTime.TryParse reads the typed text in the server's current culture. An empty or
            // unparsable birthdate leaves lValidaDate false, which blocks the save whenever a user
            // type is configured.
            if (!string.IsNullOrEmpty(txtNascimento.Text) && DateTime.TryParse(txtNascimento.Text, out lCheckDate))
            {
                if (minAge != null && maxAge != null)
                {
                    // Both bounds are compared by date only, and both are inclusive. If the user
                    // type id was configured but its row wasn't found, minAge and maxAge stay
                    // null, the check fails, and the alert reports limits of 0 to 0 years.
                    if (lUtIdElderly != null && (lCheckDate <= minAge.Value.Date && lCheckDate >= maxAge.Value.Date))
                    {
                        lValidaDate = true;
                    }
                }
            }

            // With no configured user type, any birthdate passes, an empty one included.
            if (lUtIdElderly == null)
            {
                lValidaDate = true;
            }
            var response = new CYREVIA.Mercury.DataObjects.OperationResult();
            // The stored negative limits are multiplied by -1 again, so the alert shows positive
            // numbers of years.
            if (!lValidaDate)
            {
                ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(string.Concat("O usuário deve ter entre ", iMinAgeAllowed * -1, " a ", iMaxAgeAllowed * -1, " anos"), 1);
            }
            else
            {
                response = new CYREVIA.Mercury.DataObjects.OperationResult();
                // Present only when editing; when adding, the card lookup gets an empty filter and
                // the saved fields carry no USR_ID.
                if (this.ViewState["id"] != null)
                {
                    lDataFields.Add(TableDefinitions.UserTd._USR_ID, Convert.ToInt32(this.ViewState["id"].ToString()));
                }
                // The collection is passed as the card filter before any form field has been
                // added, so at this point it holds at most USR_ID.
                response = CYREVIA.Mercury.DataObjects.DataObjects.CardsXUsers.GetListCardByUsr(lDataFields, LocalInstance.ConnectionInfo);
                bool achou = false;
                if (response.IsValid)
                {
                    DataTable dt = (DataTable)response.ReturnObject;
                    // A card blocks the save only when its number contains the substring .12. and
                    // its CRDUSR_STATUS text equals the given status exactly, case included; the
                    // first such row ends the scan. An invalid lookup result counts as no card
                    // found.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["CARDNUMBER"].ToString().Contains(".12."))
                        {
                            if (dt.Rows[i]["CRDUSR_STATUS"].ToString() == "Gravado com sucesso")
                            {
                                achou = true;
                                break;
                            }
                        }
                    }
                }
                // Returns before any field is added or saved, so the form keeps what was typed.
                if (achou)
                {
                    ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert("O Usuário tem um cartão do tipo Idoso Ativo", 1);
                    return;
                }

                // Both the city id and its display text are saved; GetElderly later selects the
                // city by id.
                if (!String.IsNullOrEmpty(ddlCidade.SelectedValue))
                {
                    lDataFields.Add(TableDefinitions.UserAddressesTd._CIT_ID, ddlCidade.SelectedValue);
                    lDataFields.Add(TableDefinitions.UserAddressesTd._USRADD_CITY, ddlCidade.SelectedItem.Text);
                }
                if (!string.IsNullOrEmpty(txtNome.Text)) lDataFields.Add(TableDefinitions.UserTd._USR_NAME, txtNome.Text);
                // The birthdate, like the registration date further down, is passed as the typed
                // text rather than as a parsed DateTime.
                if (!string.IsNullOrEmpty(txtNascimento.Text)) lDataFields.Add(TableDefinitions.UserTd._USR_BIRTHDATE, txtNascimento.Text);
                if (!string.IsNullOrEmpty(ddlSexo.SelectedValue)) lDataFields.Add(TableDefinitions.UserTd._USR_GENDER, ddlSexo.SelectedValue);
                if (!string.IsNullOrEmpty(ddlNacionalidade.SelectedValue)) lDataFields.Add(TableDefinitions.UserTd._NAT_ID, ddlNacionalidade.SelectedValue);
                if (!string.IsNullOrEmpty(ddlEstadoCivil.SelectedValue)) lDataFields.Add(TableDefinitions.UserTd._CS_ID, ddlEstadoCivil.SelectedValue);
                if (!string.IsNullOrEmpty(ddlTipoDoc.SelectedValue)) lDataFields.Add(TableDefinitions.UserDocumentsTd._DT_ID, ddlTipoDoc.SelectedValue);
                if (!string.IsNullOrEmpty(txtOrgao.Text)) lDataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_INSTITUTION, txtOrgao.Text);
                // USRDOC_NUMBER takes txtNrDoc as typed, while the CPF goes to its own field with
                // punctuation removed.
                if (!string.IsNullOrEmpty(txtNrDoc.Text)) lDataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, txtNrDoc.Text);
                if (!string.IsNullOrEmpty(txtCpf.Text))
                {
                    // Remove ponto e traço do CPF
                    var lMaskCPF = txtCpf.Text;
                    // Dots and dashes are stripped, so 111.222.333-44 becomes 11122233344.
                    lMaskCPF = lMaskCPF.Replace(".", "").Replace("-", "");

                    lDataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_CPF, lMaskCPF);
                }
                if (!string.IsNullOrEmpty(txtPai.Text)) lDataFields.Add(TableDefinitions.UserTd._USR_NAMEFATHER, txtPai.Text);
                if (!string.IsNullOrEmpty(txtMae.Text)) lDataFields.Add(TableDefinitions.UserTd._USR_NAMEMOTHER, txtMae.Text);
                if (!string.IsNullOrEmpty(txtEndereco.Text)) lDataFields.Add(TableDefinitions.UserAddressesTd._USRADD_ADDRESS, txtEndereco.Text);
                if (!string.IsNullOrEmpty(txtNumero.Text)) lDataFields.Add(TableDefinitions.UserAddressesTd._USRADD_ADDNBR, txtNumero.Text);
                if (!string.IsNullOrEmpty(txtComplemento.Text)) lDataFields.Add(TableDefinitions.UserAddressesTd._USRADD_ADDCOMP, txtComplemento.Text);
                // LoadDistricts always inserts a placeholder at index 0, so SelectedItem isn't
                // null here; the placeholder's empty value, or a value of 0, skips the field. The
                // district's text, not its id, is what gets saved.
                if (!string.IsNullOrEmpty(ddlBairro.SelectedItem.Value) && ddlBairro.SelectedItem.Value != "0") lDataFields.Add(TableDefinitions.UserAddressesTd._USRADD_DISTRICT, ddlBairro.SelectedItem.Text);
                if (!string.IsNullOrEmpty(txtCep.Text))
                {
                    // Remove traço do CEP
                    var lMaskCEP = txtCep.Text;
                    // The dash is stripped, so 12345-678 becomes 12345678.
                    lMaskCEP = lMaskCEP.Replace("-", "");

                    lDataFields.Add(TableDefinitions.UserAddressesTd._USRADD_ZIP, lMaskCEP);
                }
                // Area code and number are saved only as a pair; filling just one of the two boxes
                // saves neither. (12) becomes 12 and 3222-1234 becomes 32221234.
                if (!string.IsNullOrEmpty(txtAreaTel.Text) && !string.IsNullOrEmpty(txtTelefone.Text))
                {
                    // Remove parênteses do DDD do telefone
                    var lMaskDDDTel = txtAreaTel.Text;
                    lMaskDDDTel = lMaskDDDTel.Replace("(", "").Replace(")", "");

                    lDataFields.Add(TableDefinitions.UserTelephonesTd._USRTEL_AREACODE_RES, lMaskDDDTel);

                    // Remove traço do telefone
                    var lMaskTel = txtTelefone.Text;
                    lMaskTel = lMaskTel.Replace("-", "");

                    lDataFields.Add(TableDefinitions.UserTelephonesTd._USRTEL_NUMBER_RES, lMaskTel);
                }
                // Same pairing and stripping as the landline: one box alone saves neither value.
                if (!string.IsNullOrEmpty(txtAreaCel.Text) && !string.IsNullOrEmpty(txtCelular.Text))
                {
                    // Remove parênteses do DDD do celular
                    var lMaskDDDCel = txtAreaCel.Text;
                    lMaskDDDCel = lMaskDDDCel.Replace("(", "").Replace(")", "");

                    lDataFields.Add(TableDefinitions.UserTelephonesTd._USRTEL_AREACODE_CEL, lMaskDDDCel);

                    // Remove traço do celular
                    var lMaskCel = txtCelular.Text;
                    lMaskCel = lMaskCel.Replace("-", "");

                    lDataFields.Add(TableDefinitions.UserTelephonesTd._USRTEL_NUMBER_CEL, lMaskCel);
                }
                // E-mail, registration number and registration date are added only when filled;
                // the registration date text is not parsed here.
                if (!string.IsNullOrEmpty(txtEmail.Text)) lDataFields.Add(TableDefinitions.UserEmailsTd._USREM_ACCOUNT, txtEmail.Text);
                if (!string.IsNullOrEmpty(txtNrRegistro.Text)) lDataFields.Add(TableDefinitions.ElderlyTd._EY_REGISTRATIONNBR, txtNrRegistro.Text);
                if (!string.IsNullOrEmpty(txtDtCadastro.Text)) lDataFields.Add(TableDefinitions.ElderlyTd._EY_REGISTRATIONDATE, txtDtCadastro.Text);
                // The ddlPosto placeholder has the value 0, which isn't empty, so LA_ID is always
                // added, as 0 when nothing is chosen.
                if (!string.IsNullOrEmpty(ddlPosto.SelectedValue)) lDataFields.Add(TableDefinitions.ElderlyTd._LA_ID, ddlPosto.SelectedValue);

                // Audit fields are set by the server on every save, insert or edit alike: the
                // EY_DATE and USR_REGDATE timestamps, an Active status and the signed-in user's
                // name.
                lDataFields.Add(TableDefinitions.ElderlyTd._EY_DATE, DateTime.Now);
                lDataFields.Add(TableDefinitions.UserTd._USR_STATUS, RegStatus.Active);
                lDataFields.Add(TableDefinitions.UserTd._USR_REGUSER, SessionUser.Name);
                lDataFields.Add(TableDefinitions.UserTd._USR_REGDATE, System.DateTime.Now);

                // Only the first entry of OperationMessages or GetErrorMessages is shown, so
                // Elder.Save must return at least one message for either outcome. On success the
                // form is cleared and hdnSearched goes back to false; on failure the typed values
                // stay for correction.
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Elder.Save(LocalInstance.ConnectionInfo, lDataFields);
                if (result.IsValid)
                {
                    ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(result.OperationMessages[0], 1);
                    this.PrepareToInsert();
                    hdnSearched.Value = "false";
                }
                else
                {
                    ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(result.GetErrorMessages()[0]);
                }
            }
        }
        #endregion

        #region Prepare Fields

        /// <summary>
        /// Fills every lookup list on the first request. LoadCities must run before LoadDistricts,
        /// which reads ddlCidade.SelectedValue after LoadCities has set it to 0. SetAgeLimits runs
        /// last and copies the configured birthdate window into hidden fields.
        /// </summary>
        private void InterfaceLoadPage()
        {
            LoadGender();
            LoadMaritalStatus();

            LoadCities();

            LoadDistricts(ddlCidade.SelectedValue);
            LoadNationality();
            LoadDocumentType();
            LoadLocalAgenda();

            pnlPesquisa.Visible = false;
            SetAgeLimits();
        }

        /// <summary>
        /// Fills the city list for state code PA, narrowed to the ids held in system parameter
        /// ELDERLYCTIIDS when that parameter has a non-empty value. The id string is passed as one
        /// CIT_ID value, and its format is left to GetCitiesByStateAndId. A null or empty value
        /// selects the whole-state branch. ReturnObject is used without checking the result's
        /// validity.
        /// </summary>
        private void LoadCities()
        {
            DataFieldCollection filter;
            var cityIds = Select.SystemParameter("VTWEB", "ELDERLYCTIIDS", LocalInstance.ConnectionInfo).ReturnObject;

            if (cityIds != null && !string.IsNullOrEmpty(cityIds.ToString()))
            {
                var lDataFields = new DataFieldCollection();
                lDataFields.Add(TableDefinitions.CitiesTd._ST_CODE, "PA");
                lDataFields.Add(TableDefinitions.CitiesTd._CIT_ID, cityIds.ToString());
                filter = lDataFields;
                ddlCidade.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.Cities.GetCitiesByStateAndId(filter, LocalInstance.ConnectionInfo).ReturnObject;
            }
            else
            {
                var lDataFields = new DataFieldCollection();
                lDataFields.Add(TableDefinitions.CitiesTd._ST_CODE, "PA");
                filter = lDataFields;
                ddlCidade.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.Cities.GetCitiesByState(filter, LocalInstance.ConnectionInfo).ReturnObject;
            }

            // Items take the city id as value and the description as text; imgCep_OnClick finds
            // cities by comparing against this text in upper case.
            ddlCidade.DataValueField = TableDefinitions.CitiesTd._CIT_ID.Name;
            ddlCidade.DataTextField = TableDefinitions.CitiesTd._CIT_DESC.Name;
            ddlCidade.DataBind();
            // The bound data must include a city with id 0, since the setter throws for a value
            // missing from a filled list.
            ddlCidade.SelectedValue = "0";
        }

        /// <summary>
        /// Binds a fixed dictionary whose KeyValuePair Key and Value properties give each item's
        /// value and text; F and M are what SetElderly saves in USR_GENDER and GetElderly selects
        /// back. The 0 placeholder is inserted after DataBind because binding clears the list.
        /// </summary>
        private void LoadGender()
        {
            IDictionary<string, string> list = new Dictionary<string, string>();
            list.Add("F", "FEMININO");
            list.Add("M", "MASCULINO");

            ddlSexo.DataSource = list;
            ddlSexo.DataValueField = "Key";
            ddlSexo.DataTextField = "Value";
            ddlSexo.DataBind();
            ddlSexo.Items.Insert(0, new ListItem("Selecione", "0"));
        }

        /// <summary>
        /// No placeholder is inserted, so the nationality data itself must contain an id of 0 for
        /// the final SelectedValue assignment not to throw.
        /// </summary>
        private void LoadNationality()
        {
            ddlNacionalidade.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.Citizenship.GetNationality(LocalInstance.ConnectionInfo).ReturnObject;
            ddlNacionalidade.DataValueField = TableDefinitions.NationalityTd._NAT_ID.Name;
            ddlNacionalidade.DataTextField = TableDefinitions.NationalityTd._NAT_DESC.Name;
            ddlNacionalidade.DataBind();
            ddlNacionalidade.SelectedValue = "0";
        }

        /// <summary>
        /// The placeholder's empty value makes SetElderly skip CS_ID when no status is chosen.
        /// </summary>
        private void LoadMaritalStatus()
        {
            ddlEstadoCivil.DataSource = DataObjects.CivilStatus.GetCivilStatus(LocalInstance.ConnectionInfo).ReturnObject;
            ddlEstadoCivil.DataValueField = TableDefinitions.CivilStatusTd._CS_ID.Name;
            ddlEstadoCivil.DataTextField = TableDefinitions.CivilStatusTd._CS_DESC.Name;
            ddlEstadoCivil.DataBind();
            ddlEstadoCivil.Items.Insert(0, new ListItem("Selecione", ""));
        }

        /// <summary>
        /// Defaults to document type 1, the same value PrepareToInsert restores.
        /// </summary>
        private void LoadDocumentType()
        {
            ddlTipoDoc.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.DocumentType.GetDocumentType(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTipoDoc.DataValueField = TableDefinitions.DocumentTypesTd._DT_ID.Name;
            ddlTipoDoc.DataTextField = TableDefinitions.DocumentTypesTd._DT_DESC.Name;
            ddlTipoDoc.DataBind();
            ddlTipoDoc.SelectedValue = "1";
        }

        /// <summary>
        /// Rebinds the district list for one city and always resets the selection to the
        /// empty-valued placeholder, so callers that need a district selected, like GetElderly,
        /// must select it afterwards. A null or empty cityId sends a null CIT_ID filter;
        /// non-numeric text makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private void LoadDistricts(string cityId)
        {
            int? lCityId = null;
            if (!string.IsNullOrEmpty(cityId))
            {
                lCityId = Convert.ToInt32(cityId);
            }
            var lDataFields = new DataFieldCollection();

            lDataFields.Add(TableDefinitions.DistrictTd._CIT_ID, lCityId);
            var filter = lDataFields;
            // ReturnObject is bound without checking the result's validity.
            ddlBairro.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.District.GetDistrictByCity(filter, LocalInstance.ConnectionInfo).ReturnObject;
            ddlBairro.DataValueField = TableDefinitions.DistrictTd._DIS_ID.Name;
            ddlBairro.DataTextField = TableDefinitions.DistrictTd._DIS_DESC.Name;
            ddlBairro.DataBind();

            // Inserted after DataBind because binding replaces the items; its empty value is what
            // SetElderly treats as no district chosen.
            ddlBairro.Items.Insert(0, new ListItem("-- Selecione --", string.Empty));
            ddlBairro.SelectedIndex = 0;
        }

        /// <summary>
        /// Repeats the user-type lookup and birthdate-window computation of SetElderly and writes
        /// both bounds into hdnMinAgeDate and hdnMaxAgeDate with ToShortDateString, so their format
        /// follows the server's culture. When no user type or row is found the hidden fields are
        /// left unchanged. A change to the age rule has to be made here and in SetElderly alike.
        /// </summary>
        private void SetAgeLimits()
        {
            var lDataFields = new DataFieldCollection();

            int? lUtIdElderly = null;

            //Pesquisando Min e Max de idade para o tipo configurado
            var result = Select.SystemParameter("WEBSTUDENT", "UTIDELDERLY", true, LocalInstance.ConnectionInfo);
            if (result.IsValid)
            {
                lUtIdElderly = Convert.ToInt32(result.ReturnObject);
            }

            DateTime? minAge = null;
            DateTime? maxAge = null;

            var iMinAgeAllowed = 0;
            var iMaxAgeAllowed = 0;


            if (lUtIdElderly != null)
            {
                lDataFields.Add(TableDefinitions.UserTypesTd._UT_ID, lUtIdElderly);
                var result1 = DataObjects.UserType.List(lDataFields, LocalInstance.ConnectionInfo);
                if (result1.IsValid && ((DataTable)result1.ReturnObject).Rows.Count > 0)
                {
                    var row = ((DataTable)result1.ReturnObject).Rows[0];
                    iMinAgeAllowed = row[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name] == null || row[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name].ToString() == string.Empty ? 0 : int.Parse(row[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name].ToString()) * -1;
                    iMaxAgeAllowed = row[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name] == null || row[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name].ToString() == string.Empty ? 0 : int.Parse(row[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name].ToString()) * -1;

                    minAge = DateTime.Now.AddYears(iMinAgeAllowed);
                    maxAge = DateTime.Now.AddYears(iMaxAgeAllowed);
                }
            }

            if (minAge != null && maxAge != null)
            {
                this.hdnMinAgeDate.Value = minAge.Value.ToShortDateString();
                this.hdnMaxAgeDate.Value = maxAge.Value.ToShortDateString();
            }
        }

        /// <summary>
        /// The 0 placeholder is inserted after DataBind because binding clears the list; 0 is also
        /// the value PrepareToInsert restores.
        /// </summary>
        private void LoadLocalAgenda()
        {
            ddlPosto.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.LocalAgenda.GetLocalAgenda(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPosto.DataValueField = TableDefinitions.LocalAgendaTd._LA_ID.Name;
            ddlPosto.DataTextField = TableDefinitions.LocalAgendaTd._LA_DESC.Name;
            ddlPosto.DataBind();
            ddlPosto.Items.Insert(0, new ListItem("Selecione", "0"));
        }

        #endregion

        #region Save Information
        /// <summary>
        /// Runs the duplicate search for one page of ten results. Name, mother, birthdate and
        /// father each count as one filled field, and at least two are needed; a CPF sets the count
        /// to exactly 2, so a CPF alone is enough. Name and mother give 2 and search; name alone
        /// gives 1 and only shows the alert. Any exception from the query or the scoring helpers is
        /// shown as an alert instead of failing the request.
        /// </summary>
        private void SearchElderly(int pPage)
        {
            try
            {
                int cCont = 0;
                // A single space is the not-given marker that the generated SQL tests with ' '='
                // ', so empty father and CPF values must stay as one space rather than an empty
                // string.
                String pfather = " ", cpffather = " ";
                if (!String.IsNullOrEmpty(txtNome.Text)) { cCont++; }
                if (!String.IsNullOrEmpty(txtMae.Text)) { cCont++; }
                if (!String.IsNullOrEmpty(txtNascimento.Text)) { cCont++; }
                if (!String.IsNullOrEmpty(txtPai.Text)) { cCont++; pfather = txtPai.Text.ToUpper(); }
                // The CPF check comes last, so its assignment overrides the running count.
                if (!String.IsNullOrEmpty(txtCpf.Text)) { cCont = 2; cpffather = txtCpf.Text.ToUpper().Replace(".", "").Replace("-", ""); }

                if (cCont >= 2)
                {
                    // Page size is fixed at 10 rows; father and CPF arrive as the single-space
                    // marker when they are empty.
                    CYREVIA.Framework.DataBase.Data data = TesteElderly(txtNome.Text, txtMae.Text, txtNascimento.Text, pfather, cpffather, pPage, 10);
                    if (data != null)
                    {
                        // The paging control receives the page details and is hidden when the
                        // current page has no rows; the grid and results panel are shown either
                        // way.
                        Wuc_Paginacao1.Paging(data.paging);
                        Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                        gdUsuario.DataSource = data.dataTable;
                        gdUsuario.DataBind();
                        pnlPesquisa.Visible = true;
                    }
                }
                else
                {
                    ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert("É necessário o preenchimento de pelo menos 2 campos ou o CPF para realizar a pesquisa", 1);
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Scores two birthdates written as dd/MM/yyyy by comparing their day, month and year
        /// substrings: day 30, month 30, year 40. An exact match is 100, and the same day and year
        /// with a different month gives 70. An empty s2 scores 0. s1 is sliced before that check
        /// and must have at least ten characters, or Substring throws.
        /// </summary>
        double DoNascimento(String s1, String s2)
        {
            String dia1 = s1.Substring(0, 2);
            String mes1 = s1.Substring(3, 2);
            String ano1 = s1.Substring(6, 4);
            String dia2, mes2, ano2;

            if (string.IsNullOrEmpty(s2))
            {
                return 00;
            }

            dia2 = s2.Substring(0, 2);
            mes2 = s2.Substring(3, 2);
            ano2 = s2.Substring(6, 4);

            double pt = 0;
            if (dia1 == dia2) pt += 30;
            if (mes1 == mes2) pt += 30;
            if (ano1 == ano2) pt += 40;

            return pt;


        }

        /// <summary>
        /// Compares two strings position by position, ignoring case, up to the shorter length, and
        /// returns the share of equal positions over the longer length as a percentage. ABCD
        /// against ABCE gives 3 of 4, which is 75; ABC against ABCDEF gives 3 of 6, which is 50.
        /// Positions are never realigned, so one inserted character shifts every later comparison.
        /// </summary>
        double DoStringMatchFonetico(String s1, String s2)
        {
            s1 = s1.ToLower();
            s2 = s2.ToLower();

            double maxLen;
            double minLen;
            double percent;
            double numMatch;

            maxLen = Math.Max(s1.Length, s2.Length);
            minLen = Math.Min(s1.Length, s2.Length);

            numMatch = 0;

            for (int i = 0; i < maxLen; i++)
            {
                if (i >= minLen)
                {
                    break;
                }
                if (s1[i] == s2[i])
                    numMatch++;

            }

            if (numMatch > 0)
            {
                percent = (numMatch / maxLen) * 100;
                return percent;
            }
            else
                return 0;
        }

        /// <summary>
        /// Splits both names into words on spaces, keeping words longer than two characters other
        /// than DAS and DOS, plus the last word whatever its length. It then counts every pair of
        /// words across the two names whose DoStringMatchFonetico score is above 90. The result is
        /// that count over the larger word count, times 100, and iMax returns that larger count.
        /// Two three-word names sharing two words give 2 of 3, about 66.7. A word matching several
        /// words counts once per pair, so the result can exceed 100.
        /// </summary>
        double DoWordMatchFonetico(String nome1, String nome2, out int iMax)
        {
            int k, l, m;
            String campo;
            // Each array holds at most 50 kept words; a name with more throws
            // IndexOutOfRangeException.
            String[] vat1 = new String[50]; //Matriz com o nome1
            String[] vat2 = new String[50]; //Matriz com o nome2
            String txt;
            String strLetra;
            String palavra;
            double percent;
            double numMatch;
            double numMatch2;
            for (int i = 0; i < 50; i++)
            {
                vat1[i] = String.Empty;
                vat2[i] = String.Empty;
            }
            m = 0;
            campo = String.Empty;
            txt = nome1;
            strLetra = String.Empty;
            palavra = string.Empty;

            for (int i = 0; i < txt.Length; i++)
            {
                if (txt[i] == ' ')
                {
                    // The DAS/DOS test covers only these exact spellings; shorter words such as DA
                    // or DE are dropped by the length test.
                    if (palavra.Length > 2 && palavra != "DAS" && palavra != "DOS" && palavra != "das" && palavra != "dos")
                    {
                        vat1[m] = palavra;  //guarda palavra na matriz
                        m++;
                    }
                    palavra = String.Empty;
                }
                else
                {
                    palavra += txt[i];
                }
            }

            // The final word is stored without the length and DAS/DOS filter, and m++ counts it,
            // so an empty name still counts as one empty word.
            vat1[m] = palavra;  //armazenar a última palavra

            m++;
            k = m;

            m = 0;
            campo = String.Empty;
            txt = nome2;
            strLetra = String.Empty;
            palavra = string.Empty;

            for (int i = 0; i < txt.Length; i++)
            {
                if (txt[i] == ' ')
                {
                    if (palavra.Length > 2 && palavra != "DAS" && palavra != "DOS" && palavra != "das" && palavra != "dos")
                    {
                        vat2[m] = palavra;  //guarda palavra na matriz
                        m++;
                    }
                    palavra = String.Empty;
                }
                else
                {
                    palavra += txt[i];
                }
            }

            vat2[m] = palavra;  //armazenar a última palavra

            m++;
            l = m;

            percent = 0;
            numMatch = 0;


            for (int i = 0; i < k; i++)
            {
                for (int j = 0; j < l; j++)
                {
                    numMatch2 = DoStringMatchFonetico(vat1[i], vat2[j]);
                    // Above 90 needs near-identical words: a five-letter pair with one differing
                    // position scores 80 and doesn't count, while an eleven-letter pair with one
                    // difference scores about 90.9 and does.
                    if (numMatch2 > 90) numMatch++;
                }
            }

            iMax = Math.Max(k, l);

            // The divisor is at least 1, because each name always counts its last word.
            percent = (numMatch / iMax) * 100;

            return percent;
        }

        /// <summary>
        /// Rebuilds a name keeping only words longer than two characters that aren't das or dos,
        /// each preceded by a space; the last word is always kept. So abcd de efgh becomes ' abcd
        /// efgh', and callers Trim the leading space. Consecutive spaces produce empty words, which
        /// the length test drops.
        /// </summary>
        String removedo(String nome)
        {
            String campo = string.Empty;
            String txt;
            String strLetra = string.Empty;
            String palavra = string.Empty;

            txt = nome;

            for (int i = 0; i < txt.Length; i++)
            {
                if (txt[i] == ' ')
                {
                    if (palavra.Length > 2 && palavra != "DAS" && palavra != "DOS" && palavra != "das" && palavra != "dos")
                    {
                        campo = campo + ' ' + palavra;  //guarda palavra no campo
                    }

                    palavra = String.Empty;
                }
                else
                {
                    palavra += txt[i];
                }
            }
            campo = campo + ' ' + palavra; //armazenar a última palavra

            return campo;
        }

        /// <summary>
        /// Works like DoStringMatchFonetico, but at each compared position of both lowercased
        /// strings it first maps i to y, s to z, w to v and g to j, so those spelling swaps count
        /// as equal: casa against caza gives 4 of 4, which is 100. Lengths come from the original
        /// strings, and the mapping only touches the compared prefix.
        /// </summary>
        double DoStringMatch(String s1, String s2)
        {
            double maxLen;
            double minLen;
            StringBuilder ss1 = new System.Text.StringBuilder(s1.ToLower());
            StringBuilder ss2 = new System.Text.StringBuilder(s2.ToLower());


            maxLen = Math.Max(s1.Length, s2.Length);
            minLen = Math.Min(s1.Length, s2.Length);


            double percent;
            double numMatch;

            numMatch = 0;

            for (int i = 0; i < maxLen; i++)
            {
                if (i >= minLen)
                {
                    break;
                }
                if (ss1[i] == 'i') ss1[i] = 'y';
                if (ss2[i] == 'i') ss2[i] = 'y';

                if (ss1[i] == 's') ss1[i] = 'z';
                if (ss2[i] == 's') ss2[i] = 'z';

                if (ss1[i] == 'w') ss1[i] = 'v';
                if (ss2[i] == 'w') ss2[i] = 'v';

                if (ss1[i] == 'g') ss1[i] = 'j';
                if (ss2[i] == 'g') ss2[i] = 'j';

                if (ss1[i] == ss2[i])
                    numMatch++;

            }

            if (numMatch > 0)
            {
                percent = (numMatch / maxLen) * 100;
                return percent;
            }
            else
                return 0;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: d'x becomes
        /// d''x. A null value passes through as null.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Finds candidate users for the search and ranks them. The search name and mother name are
        /// lowercased and stripped of short words, their first two letters become LIKE prefixes,
        /// and a spelling-variant prefix is chosen where a rule applies. The v1 and v2 flags then
        /// pick one of four UNION query shapes. Each returned row is scored by ConsultaTeste, rows
        /// that pass are sorted by score and USR_ID, and the requested page is returned; when
        /// nothing passes, an empty placeholder result comes back.
        /// </summary>
        private CYREVIA.Framework.DataBase.Data TesteElderly(string pnome, string pmae, string pnas, string pfather, string pcpf, int pPage, int pRowCount) 
        {
            String nome, mae, ss;
            String ss1 = null, ss2 = null;
            String cpar1 = "";
            String cpar2 = "";

            // TextBox.Text returns an empty string rather than null, so these calls get at worst
            // empty input.
            nome = pnome.ToLower();
            mae = pmae.ToLower();

            // Only kept words feed the prefix: de abcd cleans to abcd, so the prefix becomes AB%
            // rather than DE%.
            nome = removedo(nome).Trim();
            mae = removedo(mae).Trim();

            String nas;

            nas = pnas;

            if (!string.IsNullOrEmpty(nome))
            {
                // A cleaned name shorter than two characters makes Substring throw
                // ArgumentOutOfRangeException, which SearchElderly shows as an alert. abcd efgh
                // gives the pattern AB%.
                ss = nome.Substring(0, 2);
                ss1 = ss + '%';
                ss1 = ss1.ToUpper();
            }
            else ss1 = " ";

            if (!string.IsNullOrEmpty(mae))
            {
                ss = mae.Substring(0, 2);
                ss2 = ss + '%';
                ss2 = ss2.ToUpper();
            }
            else
                ss2 = " ";

            int v1 = 0;
            int v2 = 0;

            // Builds the alternative name prefix cpar1. The rules are independent ifs rather than
            // else-ifs, so later matches overwrite earlier ones and the last applicable rule wins.
            // AL first becomes HAL% from the vowel rule, then AU%. AU passes through HAU% and AL%
            // and ends as AN%. IE goes through HIE% and YE% to LE%. Setting v1 to 1 marks that a
            // variant exists, which selects the query shapes that search with cpar1.
            if (!string.IsNullOrEmpty(ss1) && ss1 != " ")
            {
                if (ss1.Substring(0, 1) == "A") { cpar1 = "HA" + ss1.Substring(1, 1) + '%'; v1 = 1; }
                if (ss1.Substring(0, 1) == "E") { cpar1 = "HE" + ss1.Substring(1, 1) + '%'; v1 = 1; }
                if (ss1.Substring(0, 1) == "I") { cpar1 = "HI" + ss1.Substring(1, 1) + '%'; v1 = 1; }
                if (ss1.Substring(0, 1) == "O") { cpar1 = "HO" + ss1.Substring(1, 1) + '%'; v1 = 1; }
                if (ss1.Substring(0, 1) == "U") { cpar1 = "HU" + ss1.Substring(1, 1) + '%'; v1 = 1; }

                // An H followed by a vowel drops the H, so HE becomes E%.
                if (ss1.Substring(0, 1) == "H")
                {
                    if ((ss1.Substring(1, 1) == "A") || (ss1.Substring(1, 1) == "E") || (ss1.Substring(1, 1) == "I") || (ss1.Substring(1, 1) == "O") || (ss1.Substring(1, 1) == "U"))
                    {
                        cpar1 = ss1.Substring(1, 1) + '%'; v1 = 1;
                    }
                }
                if (ss1.Substring(0, 1) == "G")
                {
                    cpar1 = "J" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "J")
                {
                    cpar1 = "G" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "V")
                {
                    cpar1 = "W" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "W")
                {
                    cpar1 = "V" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "Y")
                {
                    cpar1 = "I" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "I")
                {
                    cpar1 = "Y" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "A" && ss1.Substring(1, 1) == "L")
                {
                    cpar1 = "AU%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "A" && ss1.Substring(1, 1) == "U")
                {
                    cpar1 = "AL%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "I" && ss1.Substring(1, 1) == "E")
                {
                    cpar1 = "LE%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "L" && ss1.Substring(1, 1) == "E")
                {
                    cpar1 = "IE%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "P" && ss1.Substring(1, 1) == "R")
                {
                    cpar1 = "PL%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "P" && ss1.Substring(1, 1) == "L")
                {
                    cpar1 = "PR%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "A" && ss1.Substring(1, 1) == "N")
                {
                    cpar1 = "AU%"; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "A" && ss1.Substring(1, 1) == "U")
                {
                    cpar1 = "AN%"; v1 = 1;
                }
                // CA becomes KA% and KA becomes CA%; SE or SI and CE or CI swap S and C the same
                // way.
                if (ss1.Substring(0, 1) == "K" && ss1.Substring(1, 1) == "A")
                {
                    cpar1 = "C" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "C" && ss1.Substring(1, 1) == "A")
                {
                    cpar1 = "K" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }

                if (ss1.Substring(0, 1) == "S" && (ss1.Substring(1, 1) == "I" || ss1.Substring(1, 1) == "E"))
                {
                    cpar1 = "C" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
                if (ss1.Substring(0, 1) == "C" && (ss1.Substring(1, 1) == "I" || ss1.Substring(1, 1) == "E"))
                {
                    cpar1 = "S" + ss1.Substring(1, 1) + '%'; v1 = 1;
                }
            }
            // The mother's prefix goes through the same rules into cpar2 and v2.
            if (!string.IsNullOrEmpty(ss2) && ss2 != " ")
            {
                if (ss2.Substring(0, 1) == "A") { cpar2 = "HA" + ss2.Substring(1, 1) + '%'; v2 = 1; }
                if (ss2.Substring(0, 1) == "E") { cpar2 = "HE" + ss2.Substring(1, 1) + '%'; v2 = 1; }
                if (ss2.Substring(0, 1) == "I") { cpar2 = "HI" + ss2.Substring(1, 1) + '%'; v2 = 1; }
                if (ss2.Substring(0, 1) == "O") { cpar2 = "HO" + ss2.Substring(1, 1) + '%'; v2 = 1; }
                if (ss2.Substring(0, 1) == "U") { cpar2 = "HU" + ss2.Substring(1, 1) + '%'; v2 = 1; }
                if (ss2.Substring(0, 1) == "H")
                {
                    if ((ss2.Substring(1, 1) == "A") || (ss2.Substring(1, 1) == "E") || (ss2.Substring(1, 1) == "I") || (ss2.Substring(1, 1) == "O") || (ss2.Substring(1, 1) == "U"))
                    {
                        cpar2 = ss2.Substring(1, 1) + '%'; v2 = 1;
                    }
                }
                if (ss2.Substring(0, 1) == "G")
                {
                    cpar2 = "J" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "J")
                {
                    cpar2 = "G" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "V")
                {
                    cpar2 = "W" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "W")
                {
                    cpar2 = "V" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "Y")
                {
                    cpar2 = "I" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "I")
                {
                    cpar2 = "Y" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "A" && ss2.Substring(1, 1) == "L")
                {
                    cpar2 = "AU%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "A" && ss2.Substring(1, 1) == "U")
                {
                    cpar2 = "AL%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "I" && ss2.Substring(1, 1) == "E")
                {
                    cpar2 = "LE%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "L" && ss2.Substring(1, 1) == "E")
                {
                    cpar2 = "IE%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "P" && ss2.Substring(1, 1) == "R")
                {
                    cpar2 = "PL%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "P" && ss2.Substring(1, 1) == "L")
                {
                    cpar2 = "PR%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "A" && ss2.Substring(1, 1) == "N")
                {
                    cpar2 = "AU%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "A" && ss2.Substring(1, 1) == "U")
                {
                    cpar2 = "AN%"; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "K" && ss2.Substring(1, 1) == "A")
                {
                    cpar2 = "C" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "C" && ss2.Substring(1, 1) == "A")
                {
                    cpar2 = "K" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "S" && (ss2.Substring(1, 1) == "I" || ss2.Substring(1, 1) == "E"))
                {
                    cpar2 = "C" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
                if (ss2.Substring(0, 1) == "C" && (ss2.Substring(1, 1) == "I" || ss2.Substring(1, 1) == "E"))
                {
                    cpar2 = "S" + ss2.Substring(1, 1) + '%'; v2 = 1;
                }
            }

            // Every value concatenated into the SQL below first passes through EscapeSql; the full
            // name and mother name never reach the SQL, only their prefixes.
            ss1 = EscapeSql(ss1);
            ss2 = EscapeSql(ss2);
            cpar1 = EscapeSql(cpar1);
            cpar2 = EscapeSql(cpar2);
            pfather = EscapeSql(pfather);
            pcpf = EscapeSql(pcpf);
            nas = EscapeSql(nas);

            // Monta o select para possíveis pesquisas
            String strSql = string.Empty;

            DataTable dt;

            //percorre a tabela resultante comparando os campos fonéticos
            List<DataRow> newDt;

            double maxFator;

            //Utilizado apenas para manter a compatibilidade, mas deveria ser uma paginação de resultado de pesquisa
            CYREVIA.Framework.DataBase.Data data = new CYREVIA.Framework.DataBase.Data(new DataTable(), 1, 1, 0, int.MaxValue);

            // Name variant without a mother variant: five selects, pairing the name prefix with
            // the mother prefix, the name variant with the mother prefix, the name variant with
            // the birthdate, the name prefix with the birthdate, and the mother prefix with the
            // birthdate. UNION removes rows repeated across the selects.
            if (v1 == 1 && v2 == 0)
            {
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                // The test 'X'=' ' is true only when the value is the single-space marker, which
                // switches the filter off; otherwise usr_name must match the prefix pattern, such
                // as AB%.
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')            ";
                // The father's name is matched as an uppercase substring anywhere in
                // usr_namefather. A given CPF must equal a document number from the left-joined
                // userdocuments row with dt_id 6, so users without such a document drop out
                // whenever a CPF is given.
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_name like '" + cpar1 + "'       ";
                strSql = strSql + "and   ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')            ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_name like '" + cpar1 + "'       ";
                // Birthdates are compared as dd/MM/yyyy text, so the typed birthdate has to use
                // exactly that form, leading zeros included, to match.
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_namemother like '" + ss2 + "'            ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
            }
            // Both variants exist: eight selects covering every pairing of name prefix or variant
            // with mother prefix or variant, plus each of those four prefixes paired with the
            // birthdate.
            if (v1 == 1 && v2 == 1)
            {
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users  ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')            ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_name like '" + cpar1 + "'       ";
                strSql = strSql + "and   ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')            ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                          ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users  ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and    usr_namemother like '" + cpar2 + "'        ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                          ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users  ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_name like '" + cpar1 + "'     ";
                strSql = strSql + "and    usr_namemother like '" + cpar2 + "'        ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                          ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_name like '" + cpar1 + "'       ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                          ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_namemother like '" + ss2 + "'            ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                          ";
                strSql = strSql + "union                                                    ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_namemother like '" + cpar2 + "'        ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
            }
            // Only a mother variant: five selects, using the mother variant together with the name
            // prefix and with the birthdate, alongside the plain prefix combinations.
            if (v1 == 0 && v2 == 1)
            {
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')            ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and    usr_namemother like '" + cpar2 + "'     ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_name like '" + ss1 + "'          ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_namemother like '" + ss2 + "'            ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_namemother like '" + cpar2 + "'            ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
            }
            // No variant, which also covers both names being empty: four selects built from the
            // name prefix, mother prefix and birthdate only.
            if (v1 == 0 && v2 == 0)
            {
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')            ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss1 + "'=' ' or usr_name like '" + ss1 + "')           ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where ('" + ss2 + "'=' ' or usr_namemother like '" + ss2 + "')           ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
                strSql = strSql + "                                                         ";
                strSql = strSql + "union                                                   ";
                strSql = strSql + "select users.USR_ID, USR_NAME, USR_NAMEMOTHER, to_char(USR_BIRTHDATE,'dd/MM/yyyy') as USR_BIRTHDATE from users ";
                strSql = strSql + "left join userdocuments usrdoc on users.usr_id = usrdoc.usr_id and usrdoc.dt_id  = 6 ";
                strSql = strSql + "where  usr_namemother like '" + ss2 + "'            ";
                strSql = strSql + "and   (to_char(usr_birthdate,'dd/MM/yyyy') = '" + nas + "' or '" + nas + "'=' ')          ";
                strSql = strSql + "and   (usr_namefather like '%" + pfather + "%' or '" + pfather + "'=' ')           ";
                strSql = strSql + "and   (usrdoc.usrdoc_number = '" + pcpf + "' or '" + pcpf + "'=' ')           ";
            }

            // The assembled text runs as one SELECT against a database created from the page's
            // connection info.
            CYREVIA.Framework.DataBase.SelectCommand select = new CYREVIA.Framework.DataBase.SelectCommand(strSql);
            dt = select.ReturnData(CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            newDt = new List<DataRow>();

            if (dt.Rows.Count > 0)
            {
                dt.Columns.Add("FATOR");

                foreach (DataRow d in dt.Rows)
                {
                    // With no name, mother or birthdate, the search could only pass SearchElderly
                    // through the CPF, with or without the father's name. Every returned row is
                    // kept with 300, the highest score ConsultaTeste can give for three full
                    // parts.
                    if (string.IsNullOrEmpty(pnome) && string.IsNullOrEmpty(pmae) && string.IsNullOrEmpty(pnas))
                    {
                        d["FATOR"] = 300;
                        newDt.Add(d);
                        continue;
                    }
                    // The cleaned, lowercased nome and mae are scored, together with the birthdate
                    // as it was typed.
                    if (ConsultaTeste(nome, mae, pnas, d["USR_NAME"].ToString(), d["USR_NAMEMOTHER"].ToString(), d["USR_BIRTHDATE"].ToString(), out maxFator))
                    {
                        d["FATOR"] = maxFator;
                        newDt.Add(d);
                    }
                }

                // When no row passes the scoring, the empty placeholder built above is returned.
                if (newDt.Count > 0)
                {
                    //Paginação
                    if (pRowCount == -1) pRowCount = int.MaxValue;
                    pPage -= 1;

                    // Clone copies only the schema, FATOR included, which is removed after the
                    // rows are imported.
                    DataTable dataTablePaged = dt.Clone();
                    var skipCt = (pPage * pRowCount);
                    var totalRegCt = newDt.Count;
                    // Page count is the ceiling of total over page size: 23 matches with page size
                    // 10 give remainder 3 and 2 + 1 = 3 pages; page 2 skips 10 rows and takes the
                    // next 10.
                    var addIn = totalRegCt % pRowCount;
                    var nrOfPages = ((totalRegCt - addIn) / pRowCount + (addIn == 0 ? 0 : 1));
                    // Sorted by descending score, then by ascending USR_ID, so equal scores keep
                    // the same order on every page request.
                    foreach (DataRow row in newDt.OrderByDescending(x => Convert.ToDouble(x["FATOR"])).ThenBy(x => Convert.ToInt32(x["USR_ID"])).Skip(skipCt).Take(pRowCount))
                    {
                        dataTablePaged.ImportRow(row);
                    }
                    dataTablePaged.Columns.Remove("FATOR");
                    // The page number goes back to one-based for the result.
                    data = new CYREVIA.Framework.DataBase.Data(dataTablePaged, pPage + 1, nrOfPages, totalRegCt, pRowCount);
                }
            }

            return data;
        }

        /// <summary>
        /// Decides whether a database row matches the search and returns its score in pFator. An
        /// empty search field counts as matched through bnome, bmae or bnas and adds 100 to pFator.
        /// Matching runs in up to three passes, each only when the previous one failed:
        /// letter-by-letter scores from DoStringMatch and DoNascimento, then phonetic word scores
        /// from fonetizar and DoWordMatchFonetico, then the phonetic scores again with the
        /// arguments swapped. The birthdate score from the first pass is reused by the later ones.
        /// </summary>
        bool ConsultaTeste(
           String pnome,
           String pmae,
           String pnas,
           String pinome,
           String pimae,
           String pinas,
           out double pFator)
        {
            bool bret = false;
            bool bnome = false;
            bool bmae = false;
            bool bnas = false;
            String mae1, fone1, fone2, comp1;

            // Candidate names get the same short-word removal that TesteElderly already applied to
            // the search names.
            String pinome1 = removedo(pinome).Trim();
            String pinsmae = removedo(pimae).Trim();
            // The candidate birthdate comes from the query already formatted as dd/MM/yyyy.
            String pinasc1 = pinas.Trim();
            int imax;
            double pontnome = 0;
            double pontmae = 0;
            double pontnas = 0;


            // An empty search name is flagged as matched and never scored, so pontnome stays 0.
            if (String.IsNullOrEmpty(pnome))
            {
                bnome = true;
            }
            else
            {
                pontnome = DoStringMatch(pnome, pinome1);
            }
            if (String.IsNullOrEmpty(pmae)) { bmae = true; }
            else { pontmae = DoStringMatch(pmae, pinsmae); }

            if (String.IsNullOrEmpty(pnas)) bnas = true;
            else
            {
                // pnas is the birthdate as typed and must be at least ten characters long for
                // DoNascimento's slicing.
                pontnas = DoNascimento(pnas, pinasc1);
            }

            // DoNascimento never returns more than 100, so the birthdate term here always holds,
            // and this rule depends only on a name score of at least 70 and a mother score of at
            // least 65.
            if ((bnome || pontnome >= 70) && (bmae || pontmae >= 65) && (bnas || pontnas <= 100)) { bret = true; }
            // Lower name and mother scores are accepted when the birthdate matches exactly.
            if ((bnome || pontnome >= 60) && (bmae || pontmae >= 40) && (bnas || pontnas == 100)) { bret = true; }
            // Any two exact scores of 100 among name, mother and birthdate are enough; an omitted
            // field keeps its score at 0, so these rules need both fields to have been given.
            if ((pontnome == 100) && (pontmae == 100)) { bret = true; }
            if ((pontnome == 100) && (pontnas == 100)) { bret = true; }
            if ((pontmae == 100) && (pontnas == 100)) { bret = true; }
            double ppontoF = 0;
            double ppontoM = 0;
            //Primeira comparação

            if (bret == false)
            {
                // Second pass: both names become phonetic codes and are compared word by word. The
                // required name score depends on the larger word count: up to 2 words needs 50,
                // exactly 3 needs 65, more than 3 needs 60. Two three-word names sharing two codes
                // score about 66.7 and pass 65. An omitted field leaves its threshold at 0.
                if (!bnome)
                {
                    fone1 = fonetizar(pinome1.Trim(), false);
                    fone2 = fonetizar(pnome.Trim(), false);
                    int iMax;
                    double d1 = DoWordMatchFonetico(fone2, fone1, out iMax);
                    imax = iMax;
                    pontnome = d1;

                    if (imax <= 2) ppontoF = 50;
                    if (imax == 3) ppontoF = 65;
                    if (imax > 3) ppontoF = 60;
                }
                if (!bmae)
                {
                    mae1 = fonetizar(pinsmae.Trim(), false);
                    comp1 = fonetizar(pmae.Trim(), false);
                    int iMax;
                    double d2 = DoWordMatchFonetico(comp1, mae1, out iMax);
                    pontmae = d2;
                    int imax2 = iMax;
                    if (imax2 <= 2) ppontoM = 50;
                    if (imax2 == 3) ppontoM = 65;
                    if (imax2 > 3) ppontoM = 60;
                }
                // Accepted combinations, each also needing an exact birthdate when one was given:
                // name and mother at their word-count thresholds, a name above 90 with a mother of
                // at least 40, or name and mother of at least 75 and 75, 60 and 75, 50 and 60, or
                // 75 and 50.
                if ((bnome || pontnome >= ppontoF) && (bmae || pontmae >= ppontoM) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome > 90) && (bmae || pontmae >= 40) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 75) && (bmae || pontmae >= 75) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 60) && (bmae || pontmae >= 75) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 50) && (bmae || pontmae >= 60) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 75) && (bmae || pontmae >= 50) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
            }

            //Segunda comparação
            if (bret == false)
            {
                // Third pass: repeats the phonetic comparison with candidate and search swapped as
                // first and second arguments, then applies the same thresholds and rules.
                if (!bnome)
                {
                    fone1 = fonetizar(pinome1.Trim(), false);
                    fone2 = fonetizar(pnome.Trim(), false);
                    int iMax;
                    double d3 = DoWordMatchFonetico(fone1, fone2, out iMax);
                    pontnome = d3;
                    imax = iMax;

                    if (imax <= 2) ppontoF = 50;
                    if (imax == 3) ppontoF = 65;
                    if (imax > 3) ppontoF = 60;
                }
                if (!bmae)
                {
                    mae1 = fonetizar(pinsmae.Trim(), false);
                    comp1 = fonetizar(pmae.Trim(), false);
                    int iMax;
                    double d4 = DoWordMatchFonetico(mae1, comp1, out iMax);
                    pontmae = d4;
                    int imax2 = iMax;

                    if (imax2 <= 2) ppontoM = 50;
                    if (imax2 == 3) ppontoM = 65;
                    if (imax2 > 3) ppontoM = 60;
                }
                if ((bnome || pontnome >= ppontoF) && (bmae || pontmae >= ppontoM) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome > 90) && (bmae || pontmae >= 40) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 75) && (bmae || pontmae >= 75) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 60) && (bmae || pontmae >= 75) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 50) && (bmae || pontmae >= 60) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
                if ((bnome || pontnome >= 75) && (bmae || pontmae >= 50) && (bnas || pontnas == 100))
                {
                    bret = true;
                }
            }

            // Sums the scores from the last pass that ran, using 100 for omitted fields: a name of
            // 80, an omitted mother and a birthdate of 70 give 80 + 100 + 70 = 250. The total
            // ranks the results; word scores above 100 can push it past 300.
            pFator = ((bnome ? 100 : pontnome) + (bmae ? 100 : pontmae) + (bnas ? 100 : pontnas));

            return bret;
        }

        String trataConsoanteMuda(String str, String consoante, String complemento)
        {
            String strChar;
            char chrAux;
            List<char> vogais = new List<char> { 'A', 'E', 'I', 'O', 'U' };

            for (int iIndex = 0; iIndex < str.Length; iIndex++)
            {
                strChar = str.Substring(iIndex, 1);
                chrAux = strChar[0];
                if ((str.Substring(iIndex, 1) == consoante) && vogais.Contains(chrAux))
                {
                    str = str.Substring(0, iIndex + 1) + complemento + str.Substring(iIndex + 1, str.Length);
                }
            }

            return str;
        }

        /// <summary>
        /// Replaces one word ending using the parallel tables: an entry applies when the word is
        /// longer than its limit and ends with the entry's text. The loop stops after the first
        /// replacement, except after the N-to-M entry, which lets later endings still apply. JOAO
        /// ends in AO and becomes JON. Entries that map to a single space leave a trailing space,
        /// which fonetizarParticula trims at the end.
        /// </summary>
        String substituiTerminacao(String str)
        {
            String[] desinencia = { "N", "B", "D", "T", "W", "AM", "OM", "OIM", "UIM", "AO", "OEM", "ONS", "EIA", "X", "US", "TH" };
            String[] desinenciaSubstituid = { "M", " ", " ", " ", " ", "N", "N", "N", "N", "N", "N", "N", "IA", "IS", "OS", "TI" };

            int[] desinenciaLimit = { 2, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };
            int charPos;
            for (charPos = 0; charPos < 16; charPos++)
            {
                if ((str.Length > desinenciaLimit[charPos])
                   && ((str.Substring(str.Length - desinencia[charPos].Length, desinencia[charPos].Length)) == desinencia[charPos]))
                {
                    str = str.Substring(0, str.Length - desinencia[charPos].Length) + desinenciaSubstituid[charPos];
                    if (charPos > 0)
                    {
                        break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Turns one uppercase word into a compact phonetic code. It collapses repeated letters,
        /// rewrites a leading W, replaces the ending, rewrites letter clusters, drops H after the
        /// first character along with new repeats, and finally maps each letter to a code
        /// character. JOAO becomes JON after the ending step and CGE after the letter mapping.
        /// </summary>
        String fonetizarParticula(String str)
        {
            String[] sons1 = { "TSCH", "SCH", "TSH", "TCH", "SH", "CH",
                "LH", "NH", "PH", "GN", "MN", "SCE", "SCI", "SCY", "CS", "KS",
                "PS", "TS", "TZ", "XS", "CE", "CI", "CY",
                "GE", "GI", "GY", "GD", "CK", "PC", "QU", "SC", "SK", "XC",
                "SQ", "CT", "GT", "PT" };

            String[] sons2 = { "XXXX", "XXX", "XXX", "XXX", "XX", "XX", "LI",
                "NN", "FF", "NN", "NN", "SSI", "SSI", "SSI", "SS", "SS",
                "SS", "SS", "SS", "SS", "SE", "SI", "SI",
                "JE", "JI", "JI", "DD", "QQ", "QQ", "QQ", "SQ", "SQ", "SQ",
                "99", "TT", "TT", "TT" };

            String[] letras1 = { "A", "B", "P", "C", "K", "Q",
                "D", "T", "E", "I", "Y", "F", "V", "W", "G", "J",
                "L", "M", "N", "O", "U", "R", "S",
                "Z", "X", "9" };

            String[] letras2 = { "1", "2", "3", "4", "4", "4", "5",
                "6", "8", "8", "8", "0", "A", "A", "B", "C",
                "D", "E", "E", "G", "A", "I", "J",
                "J", "L", "9" };

            List<char> vogais = new List<char> { 'A', 'E', 'O', 'U' };

            int prPosition;
            String seq;

            // An empty word returns empty before any Substring call can fail on it.
            if (string.IsNullOrEmpty(str)) return string.Empty;
            seq = str.Substring(0, 1);

            // Collapses runs of the same letter, so ANNA becomes ANA.
            for (int prPos = 1; prPos < str.Length; prPos++)
            {
                if (str.Substring(prPos - 1, 1) != str.Substring(prPos, 1))
                    seq += str.Substring(prPos, 1);
            }

            if (seq.Substring(0, 1) == "W")
            {                  //W no início da palavra
                if (seq.Substring(1, 1) == "I")
                {                   //um "WI" é transformado
                    seq = "U" + seq.Substring(1, (seq.Length - 1));            //em um "U"
                }
                else
                {
                    if (seq.Length > 1)
                    {
                        var strChars = seq.Substring(1, 1);
                        char chrAux = strChars[0];
                        if (vogais.Contains(chrAux))
                        {
                            seq = "V" + seq.Substring(1, seq.Length - 1);
                        }
                    }
                    else seq = "V";
                }
            }

            seq = substituiTerminacao(seq);

            // Clusters are replaced in table order across the whole word, longer ones first, so
            // TSCH is handled before SCH and SH, and SCE becomes SSI before the CE rule could make
            // it SE. CH gives XX, which the next loop collapses to X.
            for (prPosition = 0; prPosition < 37; prPosition++)
            {                                 // Troca os sons para termos comuns
                seq = seq.Replace(sons1[prPosition], sons2[prPosition]);
            }

            seq = trataConsoanteMuda(seq, "B", "I");
            seq = trataConsoanteMuda(seq, "D", "I");
            seq = trataConsoanteMuda(seq, "P", "I");

            String auxstr;
            int prPositionIntern;
            if (seq.Substring(0, 1) == "H")
            {
                auxstr = seq.Substring(0, 1);
                prPositionIntern = 1;
            }
            else
            {
                auxstr = seq.Substring(0, 1);
                prPositionIntern = 1;
            }

            // Starts from the first character as it is, even when that is H; later H letters, and
            // letters equal to their predecessor, are dropped, so XX from a cluster becomes X.
            for (prPosition = prPositionIntern; prPosition < seq.Length; prPosition++)
            {
                if ((seq.Substring(prPosition - 1, 1) != seq.Substring(prPosition, 1))
                    && (seq.Substring(prPosition, 1) != "H"))
                {
                    auxstr += seq.Substring(prPosition, 1);
                }
            }

            seq = auxstr;

            auxstr = seq;
            // Each character is rewritten at most once, because every letter an entry produces
            // appears as a source only in an earlier entry: for example V becomes A after the A
            // entry has already run. Reordering the tables would let codes be rewritten a second
            // time.
            for (prPosition = 0; prPosition < 26; prPosition++)
            {                                 // Troca as letras pelos códigos fonéticos
                auxstr = auxstr.Replace(letras1[prPosition], letras2[prPosition]);
            }
            return auxstr.Trim();
        }

        /// <summary>
        /// Normalizes a full name for phonetic comparison. It uppercases and trims, strips accents
        /// and ç, turns punctuation into spaces, shrinks double spaces, and drops LTDA,
        /// prepositions and single letters. Roman numerals and digits are rewritten as words. Each
        /// space-separated word then goes to fonetizarParticula, and the codes are joined with
        /// single spaces. Every call in ConsultaTeste passes false for bConsulta.
        /// </summary>
        String fonetizar(String str, Boolean bConsulta)
        {
            String[] acentos = { "á", "Á", "à", "À", "â", "Â"
                , "ã", "Ã", "é", "É", "è", "È"
                , "ê", "Ê", "í", "Í", "ì", "Ì"
                , "î", "Î", "ó", "Ó", "ò", "Ò"
                , "ô", "Ô", "õ", "Õ", "ú", "Ú"
                , "ù", "Ù", "û", "Û", "ü", "Ü"
                , "ç", "Ç" };

            String[] letras = { "A", "A", "A", "A", "A", "A"
                , "A", "A", "E", "E", "E", "E"
                , "E", "E", "I", "I", "I", "I"
                , "I", "I", "O", "O", "O", "O"
                , "O", "O", "O", "O", "U", "U"
                , "U", "U", "U", "U", "U", "U"
                , "C", "C" };

            String[] pontuacao = { ".", "/", "\\", "$", "?",
                ":", "\"", ";", ",", "-", "_"
                , "&", "!", "~", "`", "("
                , ")", "Ý", "=", "+", ">", "<" };

            String[] pontuacaSub = { "", " ", " ", " ", " ",
                " ", " ", " ", " "
                , " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " " };

            String[] prepSrc = { " DE ", " DA ", " DAS ", " DO ",
                " DOS ", " AS ", " OS ", " AO ", " AOS ", " NA ", " NAS ", " NO ", " NOS ", " COM " };

            String[] romanos = { " X ", " IX ", " VIII ", " VII ", " VI ", " V ",
                " IV ", " III ", " II ", " I " };

            String[] cardinais = { " 10 ", " 9 ", " 8 ", " 7 ", " 6 ", " 5 ",
                " 4 ", " 3 ", " 2 ", " 1 " };

            String[] numsrc = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

            String[] numdst = { "ZERO", "UM", "DOIS", "TRES", "QUATRO", "CINCO", "SEIS", "SETE", "OITO", "NOVE" };

            String[] fonemsrc = { " A ", " B ", " C ", " D ", " E ", " F ", " G ",
                " H ", " I ", " J ", " K ", " L ", " M ", " N ", " O ", " P ", " Q ",
                " R ", " S ", " T ", " U ", " V ", " X ", " Z "
                , " W ", " Y " };

            // ----------------------------------------------------------------------------

            str = str.ToUpper();
            str = str.Trim();

            for (int prPosition = 0; prPosition < 38; prPosition++)  //Elimina acentos e Ç
            {
                str = str.Replace(acentos[prPosition], letras[prPosition]);
            }

            if (str == " H ")
            {
                str = " AGA ";
            }

            // A dot is deleted while the other marks become spaces, so A.B becomes AB but A-B
            // becomes two words.
            for (int prPosition = 0; prPosition < 22; prPosition++)  //Elimina pontuação
            {
                str = str.Replace(pontuacao[prPosition], pontuacaSub[prPosition]);
            }

            // Two passes of replacing a double space with one: a run of four spaces becomes two
            // and then one, while five spaces end as two.
            for (int prPosition = 0; prPosition < 2; prPosition++)  // Elimina dois espaços sequenciais
            {
                str = str.Replace("  ", " ");
            }

            str = str.Replace(" LTDA ", " ");

            // The preposition, LTDA and single-letter patterns need a space on each side, and the
            // string is already trimmed, so such a word at the very start or end is never removed;
            // only interior ones are.
            for (int prPosition = 0; prPosition < 14; prPosition++)  // Elimina preposições
            {
                str = str.Replace(prepSrc[prPosition], " ");
            }

            for (int prPosition = 0; prPosition < 10; prPosition++)  // Troca romanos por cardinais
            {
                str = str.Replace(romanos[prPosition], cardinais[prPosition]);
            }

            for (int prPosition = 0; prPosition < 10; prPosition++)  // Troca números por extenso
            {
                str = str.Replace(numsrc[prPosition], numdst[prPosition]);
            }

            // Removes isolated letters surrounded by spaces, such as a middle initial: ABC D EFG
            // becomes ABC EFG.
            for (int prPosition = 0; prPosition < 26; prPosition++)  // Elimina letras isoladas
            {
                str = str.Replace(fonemsrc[prPosition], " ");
            }

            // Trim removes spaces that the replacements left at either end.
            str = str.Trim();

            String strParticula = "";
            String auxstr = "";

            // The loop runs one index past the end so the last word, which has no trailing space,
            // is converted in the final iteration; two adjacent spaces would pass an empty word,
            // which fonetizarParticula returns as empty.
            for (int prPosition = 0; prPosition <= str.Length; prPosition++)
            {
                if (prPosition < str.Length)
                {
                    if (str.Substring(prPosition, 1) != " ")
                    {
                        //divide em palavra e realiza o tratamento das particulas
                        strParticula += str.Substring(prPosition, 1);
                    }
                    else
                    {
                        strParticula = fonetizarParticula(strParticula);
                        auxstr = auxstr + " " + strParticula;
                        strParticula = String.Empty;
                    }
                }
                else
                {
                    strParticula = fonetizarParticula(strParticula);
                    auxstr = auxstr + " " + strParticula;
                    strParticula = String.Empty;
                }
            }
            // Each word was prefixed with a space, so Trim removes the leading one.
            auxstr = auxstr.Trim();

            /* Transforma nome completo em pesquisa para SELECT/LIKE, quando for o caso */

            if (bConsulta)
            {
                String auxstr2 = "%";
                for (int prPosition = 0; prPosition < auxstr.Length; prPosition++)
                {
                    if (auxstr.Substring(prPosition, 1) == " ")
                    {
                        auxstr2 += "% %";
                    }
                    else
                    {
                        auxstr2 += auxstr.Substring(prPosition, 1);
                    }
                }

                if ((auxstr.Substring(auxstr.Length, 1)) != "%")
                {
                    auxstr2 += "%";
                }
                auxstr = auxstr2;
            }
            return auxstr;
        }

        /// <summary>
        /// Saving goes straight to SetElderly, which does all checks and messages itself.
        /// </summary>
        private void InterfaceSaveRegister()
        {
            this.SetElderly();
        }
        #endregion

        #region GridView A
        /// <summary>
        /// Changing the city rebuilds the district list for the new city and resets it to its
        /// placeholder.
        /// </summary>
        protected void ddlCidade_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDistricts(ddlCidade.SelectedValue);
        }

        /// <summary>
        /// hdnShowSearchMessage is true only right after the search button; the save, clear, edit,
        /// paging and card-list actions set it to false.
        /// </summary>
        protected void btnSalvar_Click(object sender, EventArgs e)
        {
            this.InterfaceSaveRegister();
            this.hdnShowSearchMessage.Value = "false";
        }

        /// <summary>
        /// A new search always starts on page 1; later pages come through PopulateSource.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.SearchElderly(1);
            this.hdnShowSearchMessage.Value = "true";
        }

        /// <summary>
        /// Loads the clicked row into the form for editing: the row's data key becomes id in view
        /// state and hdnSearched is set to true. For a button with CommandName Edit, GridView
        /// raises RowCommand before RowEditing, and gdUsuario_OnRowCommand also handles Edit.
        /// </summary>
        protected void gdUsuario_RowEditing(object sender, GridViewEditEventArgs e)
        {
            var key = ((GridView)sender).DataKeys[e.NewEditIndex];

            if (key != null)
            {
                var id = Convert.ToInt32(key.Value);
                this.ViewState.Add("id", id);
                this.hdnSearched.Value = "true";
                this.hdnShowSearchMessage.Value = "false";
                PrepareToUpdate();
            }
        }

        /// <summary>
        /// Clears the form and puts it back in insert mode.
        /// </summary>
        protected void btnLimpar_Click(object sender, EventArgs e)
        {
            this.PrepareToInsert();
            this.hdnShowSearchMessage.Value = "false";
        }

        /// <summary>
        /// Fills the address from the typed CEP through CEPDatabase, with the dash removed. When an
        /// address is found, the district list is rebuilt through LoadDistricts with 0, then
        /// district and city are selected by the uppercased text of the result if their lists
        /// contain it. Any exception is shown as an alert.
        /// </summary>
        protected void imgCep_OnClick(object sender, ImageClickEventArgs e)
        {
            try
            {
                String cep = txtCep.Text;
                if (String.IsNullOrEmpty(cep))
                {
                    ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert("Por favor preencha o campo CEP", 1);
                }
                else
                {
                    CEP.Address res = CEP.CEPDatabase.GetAddress(cep.Replace("-", ""), LocalInstance.ConnectionInfo.ConnectionString);
                    if (res == null)
                    {
                        ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert("CEP não encontrado", 1);
                    }
                    else
                    {
                        LoadDistricts("0");
                        txtEndereco.Text = string.Empty;
                        txtComplemento.Text = string.Empty;
                        txtEndereco.Text = res.ENDERECO;
                        if (ddlBairro.Items.FindByText(res.BAIRRO.ToUpper()) != null)
                        {
                            // ClearSelection comes first because a DropDownList with two selected
                            // items throws when it renders.
                            ddlBairro.ClearSelection();
                            ddlBairro.Items.FindByText(res.BAIRRO.ToUpper()).Selected = true;
                        }
                        if (ddlCidade.Items.FindByText(res.CIDADE.ToUpper()) != null)
                        {
                            ddlCidade.ClearSelection();
                            ddlCidade.Items.FindByText(res.CIDADE.ToUpper()).Selected = true;
                        }

                        txtComplemento.Text = res.INFORMACAO_COMPLEMENTAR;
                    }
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region User Control Paging

        /// <summary>
        /// Called by the paging user control through IPaging; the page number comes from
        /// Wuc_Paginacao1.atualpage rather than from the paging argument, and SearchElderly runs
        /// the whole query and scoring again for that page.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            try
            {
                this.hdnShowSearchMessage.Value = "false";
                this.SearchElderly(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message, 0);
            }
        }
        #endregion 
        /// <summary>
        /// CardList opens the user's card list in a popup window; Edit works like
        /// gdUsuario_RowEditing but takes the id from the command argument.
        /// </summary>
        protected void gdUsuario_OnRowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "CardList")
            {
                this.hdnShowSearchMessage.Value = "false";

                // The absolute URL is built from the current request; only port 80 is left out, so
                // any other port, 443 included, is written explicitly.
                var port = Request.Url.Port == 80 ? "" : ":" + Request.Url.Port;
                String lUrl = Request.Url.Scheme + "://" + Request.Url.Host + port + Request.ApplicationPath + "/Seltefen/Admin/User/CardsXUserslist.aspx?id=" + e.CommandArgument;

                // The window.open call is registered through the master page to run when the
                // returned page loads, because this handler runs on the server during a postback.
                String lJSCommand = "window.open('" + lUrl + "','page' ,'toolbar=no,location=no,status=no,menubar=no,scrollbars=no,resizable=no,width=1000,height=500');";

                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).AddJavaScriptBodyOnLoad(lJSCommand);
            }

            if (e.CommandName == "Edit")
            {
                // The command argument is stored as given; PrepareToUpdate turns it into the id
                // with ToString and Convert.ToInt32, so it must be numeric text.
                this.ViewState.Add("id", e.CommandArgument);
                this.hdnSearched.Value = "true";
                this.hdnShowSearchMessage.Value = "false";
                PrepareToUpdate();
            }
        }

    }
}
