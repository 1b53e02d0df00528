/*
 * Drives a form that reviews and completes a pre-registered student's record. A search by
 * registration loads one joined data row into the text boxes and lists, keeps its registration key
 * in txtChave and its user id in txtCodUsuario, then loads photo, pending documents and history
 * and enables saving. Saving, photo upload and the helper loaders all read those two boxes, so a
 * successful search must come first. Saving checks the city, checks the birth date against an age
 * range from a user type named by a system parameter, and runs a card check, then sends only
 * non-empty fields. A postal-code lookup refills the address controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.CEP;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class StudentForm : BaseSeltefenPage
    {
        /// <summary>
        /// Shown when no stored photo is available, and after the form is cleared.
        /// </summary>
        private const string NoPhotoUrl = "../../../Images/noPhoto.png";

        /// <summary>
        /// Both overloads hand off to the master page; across this page, type 0 goes with errors
        /// returned by failed operations and type 1 with validation notices and success messages.
        /// </summary>
        private void ShowAlert(string message, byte type)
        {
            MasterPage.JavaScriptAlert(message, type);
        }

        private void ShowAlert(string[] messages, byte type)
        {
            MasterPage.JavaScriptAlert(messages, type);
        }

        private void LoadCities()
        {
            DataFieldCollection filter = new DataFieldCollection();
            // Restricts the list to cities whose state code equals this value.
            filter.Add(CitiesTd._ST_CODE, "PA");

            ddlCidade.DataSource = Cities.GetCitiesByState(filter, LocalInstance.ConnectionInfo).ReturnObject;
            ddlCidade.DataValueField = CitiesTd._CIT_ID.Name;
            ddlCidade.DataTextField = CitiesTd._CIT_DESC.Name;
            ddlCidade.DataBind();
            // The placeholder carries -1, so switching back to it calls LoadDistricts(-1), and
            // btnSalvar_Click rejects it by its index 0 rather than by its value.
            ddlCidade.Items.Insert(0, new ListItem("Selecione", "-1"));
            ddlCidade.SelectedValue = "0";
        }

        private void LoadGender()
        {
            IDictionary<string, string> genders = new Dictionary<string, string>();
            genders.Add("F", "FEMININO");
            genders.Add("M", "MASCULINO");

            ddlSexo.DataSource = genders;
            ddlSexo.DataValueField = "Key";
            ddlSexo.DataTextField = "Value";
            ddlSexo.DataBind();
            // The empty placeholder value lets btnSalvar_Click skip gender when nothing is chosen,
            // and lets btnLimpar_Click reselect it with an empty SelectedValue.
            ddlSexo.Items.Insert(0, new ListItem("Selecione", ""));
        }

        /// <summary>
        /// Rebinds the district list for one city and puts an empty-valued placeholder first;
        /// values are district ids, but the rest of the page matches and saves districts by their
        /// text.
        /// </summary>
        private void LoadDistricts(int cityId)
        {
            DataFieldCollection filter = new DataFieldCollection();
            filter.Add(DistrictTd._CIT_ID, cityId);

            ddlBairro.DataSource = District.GetDistrictByCity(filter, LocalInstance.ConnectionInfo).ReturnObject;
            ddlBairro.DataValueField = DistrictTd._DIS_ID.Name;
            ddlBairro.DataTextField = DistrictTd._DIS_DESC.Name;
            ddlBairro.DataBind();
            ddlBairro.Items.Insert(0, new ListItem("Selecione", ""));
        }

        private void LoadUserHistory()
        {
            DataFieldCollection filter = new DataFieldCollection();

            // History is fetched only once a search has filled the user code, while the filter key
            // comes from the registration key box; an error goes to an alert and leaves the grid
            // unchanged.
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                filter.Add(PreRegistrationStudentTd._PRSTU_ID, txtChave.Text.ToUpper());
                OperationResult result = PreRegistrationStudent.ListHistory(LocalInstance.ConnectionInfo, filter);

                if (result.IsValid)
                {
                    gdvHistory.DataSource = result.ReturnObject;
                    gdvHistory.DataBind();
                }
                else
                {
                    ShowAlert(Extensions.GetErrorMessages(result), 0);
                }
            }
        }

        private void LoadUserPendings()
        {
            DataFieldCollection filter = new DataFieldCollection();

            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                filter.Add(PreRegistrationStudentTd._USR_ID, txtCodUsuario.Text.ToUpper());
                OperationResult result = PreRegistrationStudent.ListPendingDocs(LocalInstance.ConnectionInfo, filter);

                // Only a failure is acted on, by showing its messages.
                if (!result.IsValid)
                {
                    ShowAlert(Extensions.GetErrorMessages(result), 0);
                }
            }
        }

        /// <summary>
        /// With no user code it returns and leaves the image as it is; otherwise a failed lookup or
        /// a missing row falls back to the placeholder image.
        /// </summary>
        private void LoadPhoto()
        {
            if (string.IsNullOrEmpty(txtCodUsuario.Text))
                return;

            int userId = Convert.ToInt32(txtCodUsuario.Text);
            bool hasPhoto = false;

            OperationResult result = PreRegistrationStudent.GetRowUserPhoto(LocalInstance.ConnectionInfo, userId);
            if (result.IsValid)
            {
                DataRow row = (DataRow)result.ReturnObject;
                if (row != null)
                {
                    byte[] photo = (byte[])row[UserPhotoTd._USRPH_PHOTO.Name];
                    string base64 = Convert.ToBase64String(photo, 0, photo.Length);
                    // The whole byte array is embedded inline as a base64 data URI, always labeled
                    // as PNG.
                    imgPhoto.ImageUrl = "data:image/png;base64," + base64;
                    hasPhoto = true;
                }
            }

            if (!hasPhoto)
                imgPhoto.ImageUrl = NoPhotoUrl;
        }

        private void InterfaceLoadPage()
        {
            LoadCities();
            // Id 0 binds a district list before any city is chosen, so its placeholder exists for
            // later selections.
            LoadDistricts(0);
            LoadGender();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These flags and the header are set on every request, postbacks included, while the
            // lists are bound only on the first load and rely on view state to survive postbacks.
            HasGrid = true;
            HasMaskedInput = true;
            HasJQueryAlert = true;
            LoadHeader();

            if (!Page.IsPostBack)
            {
                InterfaceLoadPage();
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The registration text is passed through unchanged; a failed call, a missing row, or
            // a row whose status is anything but A each stop with an alert before any control is
            // touched.
            string registration = txtInscricao.Text;
            OperationResult result = PreRegistrationStudent.GetRow(LocalInstance.ConnectionInfo, registration);

            if (!result.IsValid)
            {
                ShowAlert(Extensions.GetErrorMessages(result), 0);
                return;
            }

            DataRow row = (DataRow)result.ReturnObject;
            if (row == null)
            {
                ShowAlert("Registro não encontrado!", 1);
                return;
            }

            if (row[PreRegistrationStudentTd._PRSTU_STATUS.Name].ToString() != "A")
            {
                ShowAlert("Aluno já foi cadastrado.", 1);
                return;
            }

            // These two boxes are the state later handlers depend on: saving parses txtChave as an
            // int, and upload, photo, pending and history loading read txtCodUsuario.
            txtChave.Text = row[PreRegistrationStudentTd._PRSTU_REGISTRATIONID.Name].ToString();
            txtCodUsuario.Text = row[PreRegistrationStudentTd._USR_ID.Name].ToString();

            // The city must be selected and its districts bound before the district text is
            // matched below; otherwise the match would run against the previous list.
            if (!string.IsNullOrEmpty(row[UserAddressesTd._CIT_ID.Name].ToString()))
            {
                ddlCidade.SelectedValue = row[UserAddressesTd._CIT_ID.Name].ToString();
                LoadDistricts(Convert.ToInt32(ddlCidade.SelectedValue));
            }

            txtAno.Text = row[PreRegistrationStudentTd._PRSTU_ACADEMICYEAR.Name].ToString();
            txtEscola.Text = row[ProviderTd._PRV_DESC.Name].ToString();
            txtAluno.Text = row[UserTd._USR_NAME.Name].ToString();
            // A DBNull date formats as an empty string, so a missing date leaves the box blank; 5
            // March 2010 appears as 05/03/2010.
            txtNascimento.Text = string.Format("{0:dd/MM/yyyy}", row[UserTd._USR_BIRTHDATE.Name]);
            txtDataFoto.Text = string.Format("{0:dd/MM/yyyy}", row[UserPhotoTd._USRPH_REGDATE.Name]);
            txtDataFinger.Text = string.Format("{0:dd/MM/yyyy}", row[UserFingerPrintsTd._USRFP_COLLECTDATE.Name]);
            txtNomeEscola.Text = row[PreRegistrationStudentTd._PRSTU_NAME.Name].ToString();
            txtNascimentoEscola.Text = string.Format("{0:dd/MM/yyyy}", row[PreRegistrationStudentTd._PRSTU_BIRTHDATE.Name]);
            txtMae.Text = row[UserTd._USR_NAMEMOTHER.Name].ToString();
            txtMaeEscola.Text = row[PreRegistrationStudentTd._PRSTU_NAMEMOTHER.Name].ToString();
            txtPai.Text = row[PreRegistrationStudentTd._PRSTU_NAMEFATHER.Name].ToString();
            txtOrgao.Text = row[UserDocumentsTd._USRDOC_INSTITUTION.Name].ToString();
            txtRg.Text = row[UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString();
            txtCpf.Text = row[UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString();

            if (!string.IsNullOrEmpty(row[UserTd._USR_GENDER.Name].ToString()))
                ddlSexo.SelectedValue = row[UserTd._USR_GENDER.Name].ToString();

            txtEndereco.Text = row[UserAddressesTd._USRADD_ADDRESS.Name].ToString();
            txtNumero.Text = row[UserAddressesTd._USRADD_ADDNBR.Name].ToString();

            // Districts are stored by name, so the item is found by text; ClearSelection comes
            // first because a DropDownList rejects more than one selected item. An unknown name
            // keeps the current selection.
            string district = row[UserAddressesTd._USRADD_DISTRICT.Name].ToString();
            if (!string.IsNullOrEmpty(district))
            {
                ListItem districtItem = ddlBairro.Items.FindByText(district);
                if (districtItem != null)
                {
                    ddlBairro.ClearSelection();
                    districtItem.Selected = true;
                }
            }

            txtComplemento.Text = row[UserAddressesTd._USRADD_ADDCOMP.Name].ToString();
            txtCep.Text = row[UserAddressesTd._USRADD_ZIP.Name].ToString();

            LoadPhoto();
            LoadUserPendings();
            LoadUserHistory();

            // This handler enables saving only after every check above has passed.
            btnSalvar.Enabled = true;
        }

        protected void ddlCidade_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting the placeholder yields -1, which is passed on as a city id.
            int cityId = Convert.ToInt32(ddlCidade.SelectedValue);
            LoadDistricts(cityId);
        }

        /// <summary>
        /// The grid's edit command retires a pending document: its data key is saved with inactive
        /// status, then the pending list is reloaded.
        /// </summary>
        protected void gdvPendencia_RowEditing(object sender, GridViewEditEventArgs e)
        {
            DataKey key = ((GridView)sender).DataKeys[e.NewEditIndex];
            if (key == null)
                return;

            int pendingId = Convert.ToInt32(key.Value);

            DataFieldCollection fields = new DataFieldCollection();
            fields.Add(UsersXPendingDocsTd._USRPD_ID, pendingId);
            fields.Add(UsersXPendingDocsTd._USRPD_STATUS, RegStatus.Inactive);

            OperationResult result = PreRegistrationStudent.SavePendingDocs(LocalInstance.ConnectionInfo, fields);
            if (result.IsValid)
            {
                ShowAlert(Extensions.GetOperationMessages(result), 1);
                LoadUserPendings();
            }
            else
            {
                ShowAlert(Extensions.GetErrorMessages(result), 0);
            }
        }

        protected void btnSalvar_Click(object sender, EventArgs e)
        {
            OperationResult result = null;
            DataFieldCollection fields = new DataFieldCollection();

            // A missing user code is not rejected here; the save then runs without a user id.
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                fields.Add(UserTd._USR_ID, Convert.ToInt32(txtCodUsuario.Text));
            }

            // Index 0 is the placeholder inserted by LoadCities.
            if (ddlCidade.SelectedIndex == 0)
            {
                ShowAlert("Selecione uma cidade.", 1);
                return;
            }

            DataFieldCollection userTypeFilter = new DataFieldCollection();
            int? userTypeId = null;

            // The parameter names the user type whose age limits apply; if the lookup fails,
            // userTypeId stays null and the age check is skipped below.
            OperationResult parameter = Select.SystemParameter("WEBSTUDENT", "USERTYPE", true, LocalInstance.ConnectionInfo);
            if (parameter.IsValid)
            {
                userTypeId = Convert.ToInt32(parameter.ReturnObject);
            }

            DateTime? latestBirthDate = null;
            DateTime? earliestBirthDate = null;
            int minYears = 0;
            int maxYears = 0;

            if (userTypeId.HasValue)
            {
                userTypeFilter.Add(UserTypesTd._UT_ID, userTypeId);
                OperationResult userTypes = UserType.List(userTypeFilter, LocalInstance.ConnectionInfo);

                if (userTypes.IsValid && ((DataTable)userTypes.ReturnObject).Rows.Count > 0)
                {
                    DataRow userTypeRow = ((DataTable)userTypes.ReturnObject).Rows[0];
                    // Limits are negated so they can be passed to AddYears: with minimum 6 and
                    // maximum 18, latestBirthDate is now minus 6 years and earliestBirthDate now
                    // minus 18 years. A null limit becomes 0, which puts that bound at the current
                    // moment.
                    minYears = Convert.IsDBNull(userTypeRow[UserTypesTd._MINAGEALLOWED.Name]) ? 0 : int.Parse(userTypeRow[UserTypesTd._MINAGEALLOWED.Name].ToString()) * -1;
                    maxYears = Convert.IsDBNull(userTypeRow[UserTypesTd._MAXAGEALLOWED.Name]) ? 0 : int.Parse(userTypeRow[UserTypesTd._MAXAGEALLOWED.Name].ToString()) * -1;
                    latestBirthDate = DateTime.Now.AddYears(minYears);
                    earliestBirthDate = DateTime.Now.AddYears(maxYears);
                }
            }

            DateTime birthDate;
            // TryParse uses the current culture, so the dd/MM/yyyy text written by the search is
            // read day-first only under a day-first culture.
            if (!DateTime.TryParse(txtNascimento.Text, out birthDate))
            {
                ShowAlert("Informe uma data de nascimento válida.", 1);
                return;
            }
            bool ageAllowed = false;

            // The birth date must fall inside both bounds, inclusive. When a user type id exists
            // but no user type row came back, no bounds are set and the student is refused.
            if (latestBirthDate.HasValue && earliestBirthDate.HasValue)
            {
                if (userTypeId.HasValue && birthDate <= latestBirthDate.Value && birthDate >= earliestBirthDate.Value)
                {
                    ageAllowed = true;
                }
            }

            if (!userTypeId.HasValue)
            {
                ageAllowed = true;
            }

            if (!ageAllowed)
            {
                // Negating again turns the stored offsets back into positive ages for the message.
                ShowAlert("O aluno deve ter entre " + (minYears * -1) + " a " + (maxYears * -1) + " anos", 1);
                return;
            }

            // txtChave must hold an integer here, so this line throws if no search has filled it.
            // A failed call or any non-zero result blocks the save.
            OperationResult freeCard = PreRegistrationStudent.VerifyFreeCard(LocalInstance.ConnectionInfo, int.Parse(txtChave.Text));
            if (!freeCard.IsValid || (int)freeCard.ReturnObject != 0)
            {
                ShowAlert("O aluno tem cartão do tipo Idoso ou Deficiente", 1);
                return;
            }

            // Both the city id and its display text are sent.
            if (!string.IsNullOrEmpty(ddlCidade.SelectedValue))
            {
                fields.Add(UserAddressesTd._CIT_ID, ddlCidade.SelectedValue);
                fields.Add(UserAddressesTd._USRADD_CITY, ddlCidade.SelectedItem.Text);
            }

            // Each value is added only when non-empty, so a blank box is omitted from the save
            // rather than sent as empty.
            if (!string.IsNullOrEmpty(txtAluno.Text))
                fields.Add(UserTd._USR_NAME, txtAluno.Text);

            // The birth date goes as the typed text, not as the parsed DateTime.
            if (!string.IsNullOrEmpty(txtNascimento.Text))
                fields.Add(UserTd._USR_BIRTHDATE, txtNascimento.Text);

            if (!string.IsNullOrEmpty(txtMae.Text))
                fields.Add(UserTd._USR_NAMEMOTHER, txtMae.Text);

            if (!string.IsNullOrEmpty(txtPai.Text))
                fields.Add(UserTd._USR_NAMEFATHER, txtPai.Text);

            if (!string.IsNullOrEmpty(txtCpf.Text))
            {
                string cpf = txtCpf.Text;
                // Formatting marks are stripped: 123.456.789-09 becomes 12345678909.
                cpf = cpf.Replace(".", "").Replace("-", "");
                fields.Add(UserDocumentsTd._USRDOC_NUMBER_CPF, cpf);
            }

            if (!string.IsNullOrEmpty(txtRg.Text))
                fields.Add(UserDocumentsTd._USRDOC_NUMBER, txtRg.Text);

            if (!string.IsNullOrEmpty(txtOrgao.Text))
                fields.Add(UserDocumentsTd._USRDOC_INSTITUTION, txtOrgao.Text);

            if (!string.IsNullOrEmpty(ddlSexo.SelectedValue))
                fields.Add(UserTd._USR_GENDER, ddlSexo.SelectedValue);

            if (!string.IsNullOrEmpty(txtEndereco.Text))
                fields.Add(UserAddressesTd._USRADD_ADDRESS, txtEndereco.Text);

            if (!string.IsNullOrEmpty(txtNumero.Text))
                fields.Add(UserAddressesTd._USRADD_ADDNBR, txtNumero.Text);

            if (!string.IsNullOrEmpty(txtComplemento.Text))
                fields.Add(UserAddressesTd._USRADD_ADDCOMP, txtComplemento.Text);

            // The placeholder's empty value keeps it out; a real choice is saved by its name,
            // matching how the search looks districts up.
            if (!string.IsNullOrEmpty(ddlBairro.SelectedItem.Value))
                fields.Add(UserAddressesTd._USRADD_DISTRICT, ddlBairro.SelectedItem.Text);

            if (!string.IsNullOrEmpty(txtCep.Text))
            {
                string zip = txtCep.Text;
                // Only the dash is removed: 12345-678 becomes 12345678.
                zip = zip.Replace("-", "");
                fields.Add(UserAddressesTd._USRADD_ZIP, zip);
            }

            // The signed-in user's name is recorded on the saved record.
            fields.Add(UserTd._USR_REGUSER, SessionUser.Name);

            result = PreRegistrationStudent.Save(LocalInstance.ConnectionInfo, fields);
            if (result.IsValid)
            {
                ShowAlert(Extensions.GetOperationMessages(result), 1);
            }
            else
            {
                ShowAlert(Extensions.GetErrorMessages(result), 0);
            }
        }

        /// <summary>
        /// Needs a loaded user code; with none the click is ignored. The posted file is read whole
        /// into memory and saved as an active photo, and the image is reloaded from storage on
        /// success.
        /// </summary>
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtCodUsuario.Text))
                return;

            int userId = Convert.ToInt32(txtCodUsuario.Text);
            DataFieldCollection fields = new DataFieldCollection();

            using (Stream stream = fUpload.PostedFile.InputStream)
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // The stream length is cast to int, so the file is read in one call into a single
                // array.
                byte[] photo = reader.ReadBytes((int)stream.Length);
                fields.Add(UserPhotoTd._USRPH_PHOTO, photo);
            }

            fields.Add(UserTd._USR_ID, userId);
            fields.Add(UserPhotoTd._USRPH_REGUSER, SessionUser.Name);
            fields.Add(UserPhotoTd._USRPH_STATUS, RegStatus.Active);

            // Exceptions from the save become an error alert instead of failing the request.
            try
            {
                OperationResult result = PreRegistrationStudent.SaveUserPhoto(LocalInstance.ConnectionInfo, fields);
                if (result.IsValid)
                {
                    ShowAlert(Extensions.GetOperationMessages(result), 1);
                    LoadPhoto();
                }
                else
                {
                    ShowAlert(Extensions.GetErrorMessages(result), 0);
                }
            }
            catch (Exception ex)
            {
                ShowAlert(ex.Message, 0);
            }
        }

        protected void gdvPendencia_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
                return;

            ImageButton editButton = (ImageButton)e.Row.FindControl("ibtnEdit");
            // A false return from confirm cancels the postback, so gdvPendencia_RowEditing runs
            // only after the user agrees.
            editButton.OnClientClick = "return confirm('Deseja excluir essa pendência?');";
        }

        /// <summary>
        /// Resets the text boxes, gender and photo; the city and district lists, the grids and the
        /// save button's enabled state are left as they are.
        /// </summary>
        protected void btnLimpar_Click(object sender, EventArgs e)
        {
            txtInscricao.Text = txtChave.Text = txtCodUsuario.Text = txtAno.Text = string.Empty;
            txtEscola.Text = txtAluno.Text = string.Empty;
            txtNascimento.Text = txtDataFinger.Text = txtDataFoto.Text = string.Empty;
            txtNomeEscola.Text = txtNascimentoEscola.Text = string.Empty;
            txtMae.Text = txtMaeEscola.Text = string.Empty;
            txtPai.Text = txtCpf.Text = txtRg.Text = txtOrgao.Text = string.Empty;
            txtEndereco.Text = txtNumero.Text = string.Empty;
            txtCep.Text = txtComplemento.Text = string.Empty;
            ddlSexo.SelectedValue = string.Empty;
            imgPhoto.ImageUrl = NoPhotoUrl;
        }

        /// <summary>
        /// Looks up the postal code without its dash, clears the address controls and reselects the
        /// placeholders, then fills street, city, district and complement from the result. City and
        /// district are matched by upper-cased text; with no city match the district list stays
        /// bound for id 0. Any exception ends in an error alert.
        /// </summary>
        protected void imgCep_OnClick(object sender, ImageClickEventArgs e)
        {
            try
            {
                string cep = txtCep.Text;

                if (string.IsNullOrEmpty(cep))
                {
                    ShowAlert("Por favor preencha o campo CEP", 1);
                    return;
                }

                Address address = CEPDatabase.GetAddress(cep.Replace("-", ""), LocalInstance.ConnectionInfo.ConnectionString);
                if (address == null)
                {
                    ShowAlert("CEP não encontrado", 1);
                    return;
                }

                LoadDistricts(0);
                txtEndereco.Text = string.Empty;
                ddlBairro.Items.FindByText("Selecione").Selected = true;
                txtComplemento.Text = string.Empty;
                // ClearSelection prevents two selected items when the placeholder is then selected
                // by text.
                ddlCidade.ClearSelection();
                ddlCidade.Items.FindByText("Selecione").Selected = true;

                txtEndereco.Text = address.ENDERECO;

                if (ddlCidade.Items.FindByText(address.CIDADE.ToUpper()) != null)
                {
                    ddlCidade.ClearSelection();
                    ddlCidade.Items.FindByText(address.CIDADE.ToUpper()).Selected = true;
                    // Districts for the matched city must be bound before the district name is
                    // looked up below.
                    LoadDistricts(Convert.ToInt32(ddlCidade.SelectedValue));
                }

                if (ddlBairro.Items.FindByText(address.BAIRRO.ToUpper()) != null)
                {
                    ddlBairro.ClearSelection();
                    ddlBairro.Items.FindByText(address.BAIRRO.ToUpper()).Selected = true;
                }

                txtComplemento.Text = address.INFORMACAO_COMPLEMENTAR;
            }
            catch (Exception ex)
            {
                ShowAlert(ex.Message, 0);
            }
        }
    }
}
