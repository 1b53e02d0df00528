/*
 * Implements an admin web form that finds a pre-registered student by enrollment code, shows and
 * edits that student's user record, and saves it back. A search fills the fields, the photo, the
 * pending-document grid and the history grid; txtChave and txtCodUsuario hold the keys that later
 * postbacks use. Saving checks the student's age against the limits of the user type set in the
 * system parameters, then refuses students holding an elderly or disabled card, and only then
 * sends the non-empty fields. City, district and gender combos are bound once on the first request
 * and stay bound through view state; the CEP lookup and the city change rebind or reselect them.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.CEP;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class StudentForm : BaseSeltefenPage
    {
        #region Extended Repeated Properties

        /// <summary>
        /// Exposes the current request's profile from the HttpContext.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return Context.Profile; }
        }

        /// <summary>
        /// Exposes the running application object from the HttpContext.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region Local Methods

        #region Load Dora Methods

        /// <summary>
        /// Carrega as cidades no combo
        /// </summary>
        private void LoadCities()
        {
            // Only cities of state code "PA" are listed.
            var filters = new DataFieldCollection
            {
                {TableDefinitions.CitiesTd._ST_CODE, "PA"}
            };

            ddlCidade.DataSource = DataObjects.DataObjects.Cities.GetCitiesByState(filters, LocalInstance.ConnectionInfo).ReturnObject;
            ddlCidade.DataValueField = TableDefinitions.CitiesTd._CIT_ID.Name;
            ddlCidade.DataTextField = TableDefinitions.CitiesTd._CIT_DESC.Name;
            ddlCidade.DataBind();
            // The "Selecione" placeholder is put at index 0 after binding; btnSalvar_Click treats
            // index 0 as no city chosen, and imgCep_OnClick finds this item by its text.
            ddlCidade.Items.Insert(0, new ListItem("Selecione", "-1"));
            ddlCidade.SelectedValue = "0";
        }


        /// <summary>
        /// Carrega o combo de gêneros
        /// </summary>
        private void LoadGender()
        {
            // Keys are the codes stored in the user's gender column; btnSearch_Click selects them
            // by value.
            IDictionary<string, string> gender = new Dictionary<string, string>();
            gender.Add("F", "FEMININO");
            gender.Add("M", "MASCULINO");

            ddlSexo.DataSource = gender;
            ddlSexo.DataValueField = "Key";
            ddlSexo.DataTextField = "Value";
            ddlSexo.DataBind();
            // The placeholder value is empty, so btnSalvar_Click adds no gender when it is
            // selected, and btnLimpar_Click returns to it by setting the empty value.
            ddlSexo.Items.Insert(0, new ListItem("Selecione", ""));
        }

        /// <summary>
        /// Carrega os bairros no combo pela cidade escolhida
        /// </summary>
        /// <param name="cityId"></param>
        private void LoadDistricts(int cityId)
        {
            // Called with 0 when no city is chosen yet, both at first load and before a CEP
            // lookup.
            var filters = new DataFieldCollection
            {
                {TableDefinitions.DistrictTd._CIT_ID, cityId}
            };

            ddlBairro.DataSource = DataObjects.DataObjects.District.GetDistrictByCity(filters, LocalInstance.ConnectionInfo).ReturnObject;
            ddlBairro.DataValueField = TableDefinitions.DistrictTd._DIS_ID.Name;
            ddlBairro.DataTextField = TableDefinitions.DistrictTd._DIS_DESC.Name;
            ddlBairro.DataBind();
            // The placeholder has an empty value, which btnSalvar_Click reads as no district
            // chosen.
            ddlBairro.Items.Insert(0, new ListItem("Selecione", ""));
        }

        /// <summary>
        /// Carrega o histórico de tipo de usuário
        /// </summary>
        private void LoadUserHistory()
        {
            OperationResult result;
            var filters = new DataFieldCollection();
            // The history is only loaded after a search has filled txtCodUsuario; the filter
            // itself takes the registration key from txtChave.
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                filters.Add(DataObjectsTd.PreRegistrationStudentTd._PRSTU_ID, txtChave.Text.ToUpper());
                result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.ListHistory(LocalInstance.ConnectionInfo, filters);
                if (result.IsValid)
                {
                    this.gdvHistory.DataSource = result.ReturnObject;
                    this.gdvHistory.DataBind();
                }
                else this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JsPopUpTypes.AlertPopUp);
            }
        }

        /// <summary>
        /// Carrega as pendências do usuário
        /// </summary>
        private void LoadUserPendings()
        {
            // Same guard as LoadUserHistory, but here the user id itself is the filter. RowEditing
            // calls this again to refresh the grid after a change.
            OperationResult result;
            var filters = new DataFieldCollection();
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                filters.Add(DataObjectsTd.PreRegistrationStudentTd._USR_ID, txtCodUsuario.Text.ToUpper());
                result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.ListPendingDocs(LocalInstance.ConnectionInfo, filters);
                if (result.IsValid)
                {
                    this.gdvPendencia.DataSource = result.ReturnObject;
                    this.gdvPendencia.DataBind();
                }
                else
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JsPopUpTypes.AlertPopUp);
            }
        }

        /// <summary>
        /// Carrega a foto do usuário selecionado
        /// </summary>
        private void LoadPhoto()
        {
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                // Convert.ToInt32 throws if the field holds non-numeric text; the field is filled
                // from the user id column by btnSearch_Click.
                var userId = Convert.ToInt32(txtCodUsuario.Text);
                var visiblePhoto = false;

                var result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.GetRowUserPhoto(LocalInstance.ConnectionInfo, userId);
                if (result.IsValid)
                {
                    // A valid result may still carry a null row, meaning the user has no photo
                    // stored.
                    DataRow dr = (DataRow)result.ReturnObject;
                    if (dr != null)
                    {
                        var image = (byte[])dr[TableDefinitions.UserPhotoTd._USRPH_PHOTO.Name];
                        // The stored bytes are embedded straight into the page as a base64 data
                        // URI, so no separate image request is made.
                        var imageString = Convert.ToBase64String(image, 0, image.Length);
                        imgPhoto.ImageUrl = "data:image/png;base64," + imageString;
                        visiblePhoto = true;
                    }
                }
                // Covers both a failed query and a missing row.
                if (!visiblePhoto)
                    imgPhoto.ImageUrl = "../../../Images/noPhoto.png";
            }
        }

        #endregion        

        #region Interface Load Dora Methods

        /// <summary>
        /// Binds all three combos; districts are loaded for city 0 because nothing is selected yet.
        /// </summary>
        private void InterfaceLoadPage()
        {
            LoadCities();
            LoadDistricts(0);
            LoadGender();
        }

        #endregion

        #endregion

        #region Events

        #region Page Events

        /// <summary>
        /// The feature flags and header are set on every request, postbacks included; combo binding
        /// runs only on the first request since view state keeps the items afterwards.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HasGrid = true;
            HasMaskedInput = true;
            HasJQueryAlert = true;

            LoadHeader();

            if (!Page.IsPostBack)
            {
                InterfaceLoadPage();
            }
        }

        #endregion

        #region Controls Events

        /// <summary>
        /// Looks the student up by the enrollment code typed by the user and copies the row into
        /// the form. Only rows with status "A" are loaded; other statuses show a notice that the
        /// student is already registered, and a null row shows "not found".
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            var code = txtInscricao.Text;
            var result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.GetRow(LocalInstance.ConnectionInfo, code);
            if (result.IsValid)
            {
                var dr = (DataRow)result.ReturnObject;
                if (dr != null)
                {
                    if (dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_STATUS.Name].ToString() == "A")
                    {
                        // These two hidden keys are what the later calls (photo, pendings,
                        // history, save, upload) read, so they must be set before those calls
                        // below.
                        txtChave.Text = dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_REGISTRATIONID.Name].ToString();
                        txtCodUsuario.Text = dr[DataObjectsTd.PreRegistrationStudentTd._USR_ID.Name].ToString();
                        // Only select a city when the row has one; otherwise the combo keeps its
                        // current item.
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.UserAddressesTd._CIT_ID.Name].ToString()))
                            ddlCidade.SelectedValue = dr[TableDefinitions.UserAddressesTd._CIT_ID.Name].ToString();
                        txtAno.Text = dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_ACADEMICYEAR.Name].ToString();

                        txtEscola.Text = dr[TableDefinitions.ProviderTd._PRV_DESC.Name].ToString();

                        txtAluno.Text = dr[TableDefinitions.UserTd._USR_NAME.Name].ToString();
                        // Dates are shown as dd/MM/yyyy; a DBNull column formats to an empty
                        // string, leaving the box blank.
                        txtNascimento.Text = string.Format("{0:dd/MM/yyyy}", dr[TableDefinitions.UserTd._USR_BIRTHDATE.Name]);
                        txtDataFoto.Text = string.Format("{0:dd/MM/yyyy}", dr[TableDefinitions.UserPhotoTd._USRPH_REGDATE.Name]);
                        txtDataFinger.Text = string.Format("{0:dd/MM/yyyy}", dr[TableDefinitions.UserFingerPrintsTd._USRFP_COLLECTDATE.Name]);

                        // The school-side name, birth date and mother's name are shown next to the
                        // user's own values so the two can be compared.
                        txtNomeEscola.Text = dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAME.Name].ToString();
                        txtNascimentoEscola.Text = string.Format("{0:dd/MM/yyyy}", dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_BIRTHDATE.Name]);

                        txtMae.Text = dr[TableDefinitions.UserTd._USR_NAMEMOTHER.Name].ToString();
                        txtMaeEscola.Text = dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAMEMOTHER.Name].ToString();
                        txtPai.Text = dr[DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAMEFATHER.Name].ToString();

                        txtOrgao.Text = dr[TableDefinitions.UserDocumentsTd._USRDOC_INSTITUTION.Name].ToString();
                        txtRg.Text = dr[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString();
                        txtCpf.Text = dr[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString();
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.UserTd._USR_GENDER.Name].ToString()))
                            ddlSexo.SelectedValue = dr[TableDefinitions.UserTd._USR_GENDER.Name].ToString();

                        txtEndereco.Text = dr[TableDefinitions.UserAddressesTd._USRADD_ADDRESS.Name].ToString();
                        txtNumero.Text = dr[TableDefinitions.UserAddressesTd._USRADD_ADDNBR.Name].ToString();
                        // The address stores the district as text, so it is matched by item text;
                        // if no item has that text, the current selection is kept.
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.UserAddressesTd._USRADD_DISTRICT.Name].ToString()))
                        {
                            if (ddlBairro.Items.FindByText(dr[TableDefinitions.UserAddressesTd._USRADD_DISTRICT.Name].ToString()) != null)
                                ddlBairro.SelectedValue = ddlBairro.Items.FindByText(dr[TableDefinitions.UserAddressesTd._USRADD_DISTRICT.Name].ToString()).Value;
                        }
                        txtComplemento.Text = dr[TableDefinitions.UserAddressesTd._USRADD_ADDCOMP.Name].ToString();
                        txtCep.Text = dr[TableDefinitions.UserAddressesTd._USRADD_ZIP.Name].ToString();

                        LoadPhoto();

                        LoadUserPendings();

                        LoadUserHistory();

                        // Saving is only allowed once a student with status "A" has been loaded.
                        btnSalvar.Enabled = true;
                    }
                    else MasterPage.JavaScriptAlert("Aluno já foi cadastrado.", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JsPopUpTypes.NoticePopUp);
                }
                else MasterPage.JavaScriptAlert("Registro não encontrado!", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JsPopUpTypes.NoticePopUp);
            }
            else MasterPage.JavaScriptAlert(result.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JsPopUpTypes.AlertPopUp);
        }

        /// <summary>
        /// Rebinds the district combo for the chosen city; picking the placeholder gives -1, which
        /// loads districts for that id.
        /// </summary>
        protected void ddlCidade_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cityId = Convert.ToInt32(ddlCidade.SelectedValue);
            LoadDistricts(cityId);
        }

        /// <summary>
        /// The grid's edit command is used to remove a pending document: the row's data key is
        /// saved with inactive status instead of entering edit mode.
        /// </summary>
        protected void gdvPendencia_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // keys is null when the grid has no DataKeyNames entry for that row, in which case
            // nothing happens.
            var keys = ((GridView)sender).DataKeys[e.NewEditIndex];
            if (keys != null)
            {
                var id = Convert.ToInt32(keys.Value);
                var filters = new DataFieldCollection
                {
                    {TableDefinitions.UsersXPendingDocsTd._USRPD_ID, id},
                    {TableDefinitions.UsersXPendingDocsTd._USRPD_STATUS, RegStatus.Inactive}
                };

                var result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.SavePendingDocs(LocalInstance.ConnectionInfo, filters);
                if (result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JsPopUpTypes.NoticePopUp);
                    LoadUserPendings();
                }
                else this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JsPopUpTypes.AlertPopUp);
            }
        }
        
        /// <summary>
        /// Validates the loaded student and saves the form, stopping with a notice at the first
        /// check that fails: no city, age out of range, or an elderly or disabled card.
        /// </summary>
        protected void btnSalvar_Click(object sender, EventArgs e)
        {
            OperationResult result = null;
            var filters = new DataFieldCollection();
            // The user id is only added when a search has loaded one.
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
                filters.Add(TableDefinitions.UserTd._USR_ID, Convert.ToInt32(txtCodUsuario.Text));

            // Index 0 is the "Selecione" placeholder put in by LoadCities.
            if (ddlCidade.SelectedIndex == 0)
            {
                this.MasterPage.JavaScriptAlert("Selecione uma cidade.", BaseMaster.JsPopUpTypes.NoticePopUp);
            }
            else
            {
                #region Verifica Idade do Aluno

                var filtrosTipoUser = new DataFieldCollection();

                int? idTipoUser = null;
                DateTime? dataMin = null;
                DateTime? dataMax = null;
                int idadeMin = 0;
                int idadeMax = 0;

                // The user type to check against comes from a system parameter; if the lookup
                // fails, idTipoUser stays null and the age check is skipped.
                var opTipoUsuario = DataObjects.Select.SystemParameter("WEBSTUDENT", "USERTYPE", true, LocalInstance.ConnectionInfo);

                if (opTipoUsuario.IsValid)
                    idTipoUser = Convert.ToInt32(opTipoUsuario.ReturnObject);

                OperationResult resultTipoUser;

                if (idTipoUser != null)
                {
                    filtrosTipoUser.Add(TableDefinitions.UserTypesTd._UT_ID, idTipoUser);
                    resultTipoUser = DataObjects.UserType.List(filtrosTipoUser, LocalInstance.ConnectionInfo);
                    if (resultTipoUser.IsValid && ((DataTable)resultTipoUser.ReturnObject).Rows.Count > 0)
                    {
                        var dr = ((DataTable)resultTipoUser.ReturnObject).Rows[0];
                        // Ages are stored as positive years and negated so AddYears moves back in
                        // time. Example: min 6 and max 18 give idadeMin -6 and idadeMax -18, so
                        // dataMin is now minus 6 years and dataMax is now minus 18 years. A null
                        // limit becomes 0, which puts that bound at the present moment.
                        idadeMin = dr.IsNull(TableDefinitions.UserTypesTd._MINAGEALLOWED.Name)
                            ? 0
                            : int.Parse(dr[TableDefinitions.UserTypesTd._MINAGEALLOWED.Name].ToString()) * -1;
                        idadeMax = dr.IsNull(TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name)
                            ? 0
                            : int.Parse(dr[TableDefinitions.UserTypesTd._MAXAGEALLOWED.Name].ToString()) * -1;

                        
                        dataMin = DateTime.Now.AddYears(idadeMin);
                        dataMax = DateTime.Now.AddYears(idadeMax);
                    }
                }

                // If the text does not parse, nascimento stays DateTime.MinValue, which is earlier
                // than any dataMax and so fails the range when a user type is set.
                DateTime nascimento;
                DateTime.TryParse(txtNascimento.Text, out nascimento);
                var valida = false;
                // The birth date must lie between dataMax (oldest allowed) and dataMin (youngest
                // allowed). With 6 and 18, a child born 10 years ago passes; one born 3 or 20
                // years ago does not.
                if (dataMin != null && dataMax != null && idTipoUser != null)
                {
                    if (nascimento <= dataMin && nascimento >= dataMax)
                    {
                        valida = true;
                    }
                }

                // With no configured user type, every birth date is accepted. If a type is
                // configured but no row is found for it, the dates stay null and the save is
                // refused.
                if (idTipoUser == null)
                    valida = true;

                if (!valida)
                {
                    // Negating again shows the ages as positive years, for example "entre 6 a 18
                    // anos".
                    this.MasterPage.JavaScriptAlert("O aluno deve ter entre " + idadeMin * -1 + " a " + idadeMax * -1 + " anos", BaseMaster.JsPopUpTypes.NoticePopUp);
                    return;
                }
                
                #endregion

                #region Verifica se aluno tem cartão do tipo Idoso ou deficiente
                // int.Parse throws if txtChave is empty or not numeric, so a search must have
                // filled it first.
                var freeCard = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.VerifyFreeCard(LocalInstance.ConnectionInfo,
                    int.Parse(txtChave.Text));

                // The save stops both when the check itself fails and when it returns a nonzero
                // count.
                if (!freeCard.IsValid || (int)freeCard.ReturnObject != 0)
                {
                    this.MasterPage.JavaScriptAlert("O aluno tem cartão do tipo Idoso ou Deficiente", BaseMaster.JsPopUpTypes.NoticePopUp);
                    return;
                }
                #endregion

                if (!string.IsNullOrEmpty(ddlCidade.SelectedValue))
                {
                    // Both the city id and its display name are sent.
                    filters.Add(TableDefinitions.UserAddressesTd._CIT_ID, ddlCidade.SelectedValue);
                    filters.Add(TableDefinitions.UserAddressesTd._USRADD_CITY, ddlCidade.SelectedItem.Text);
                }
                if (!string.IsNullOrEmpty(txtAluno.Text))
                    filters.Add(TableDefinitions.UserTd._USR_NAME, txtAluno.Text);
                if (!string.IsNullOrEmpty(txtNascimento.Text))
                    filters.Add(TableDefinitions.UserTd._USR_BIRTHDATE, txtNascimento.Text);
                if (!string.IsNullOrEmpty(txtMae.Text))
                    filters.Add(TableDefinitions.UserTd._USR_NAMEMOTHER, txtMae.Text);
                if (!string.IsNullOrEmpty(txtPai.Text))
                    filters.Add(TableDefinitions.UserTd._USR_NAMEFATHER, txtPai.Text);
                // The CPF is saved without its mask dots and dash.
                if (!string.IsNullOrEmpty(txtCpf.Text))
                {
                    var cpf = txtCpf.Text;
                    cpf = cpf.Replace(".", "").Replace("-", "");
                    filters.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_CPF, cpf);
                }
                if (!string.IsNullOrEmpty(txtRg.Text))
                    filters.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, txtRg.Text);
                if (!string.IsNullOrEmpty(txtOrgao.Text))
                    filters.Add(TableDefinitions.UserDocumentsTd._USRDOC_INSTITUTION, txtOrgao.Text);
                if (!string.IsNullOrEmpty(ddlSexo.SelectedValue))
                    filters.Add(TableDefinitions.UserTd._USR_GENDER, ddlSexo.SelectedValue);
                if (!string.IsNullOrEmpty(txtEndereco.Text))
                    filters.Add(TableDefinitions.UserAddressesTd._USRADD_ADDRESS, txtEndereco.Text);
                if (!string.IsNullOrEmpty(txtNumero.Text))
                    filters.Add(TableDefinitions.UserAddressesTd._USRADD_ADDNBR, txtNumero.Text);
                if (!string.IsNullOrEmpty(txtComplemento.Text))
                    filters.Add(TableDefinitions.UserAddressesTd._USRADD_ADDCOMP, txtComplemento.Text);
                // The placeholder's empty value keeps the district out; otherwise the district's
                // text, not its id, is saved, which is why btnSearch_Click matches it by text.
                if (!string.IsNullOrEmpty(ddlBairro.SelectedItem.Value))
                    filters.Add(TableDefinitions.UserAddressesTd._USRADD_DISTRICT, ddlBairro.SelectedItem.Text);
                // The CEP is saved without its mask dash.
                if (!string.IsNullOrEmpty(txtCep.Text))
                {
                    var cep = txtCep.Text;
                    cep = cep.Replace("-", "");
                    filters.Add(TableDefinitions.UserAddressesTd._USRADD_ZIP, cep);
                }
                // The logged-in user's name is stored as the registering user.
                filters.Add(TableDefinitions.UserTd._USR_REGUSER, SessionUser.Name);
                
                result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.Save(LocalInstance.ConnectionInfo, filters);
                if (result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JsPopUpTypes.NoticePopUp);
                }
                else this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JsPopUpTypes.AlertPopUp);

            }
        }

        /// <summary>
        /// Reads the whole uploaded file into memory and saves it as the user's active photo, then
        /// redisplays it through LoadPhoto. Nothing is done until a search has set the user id.
        /// </summary>
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCodUsuario.Text))
            {
                var userId = Convert.ToInt32(txtCodUsuario.Text);
                var filters = new DataFieldCollection();
                using (Stream fs = fUpload.PostedFile.InputStream)
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        // The stream length is cast to Int32, so the whole file is read in one
                        // call.
                        byte[] image = br.ReadBytes((Int32)fs.Length);
                        filters.Add(TableDefinitions.UserPhotoTd._USRPH_PHOTO, image);
                    }
                }
                filters.Add(TableDefinitions.UserTd._USR_ID, userId);
                filters.Add(TableDefinitions.UserPhotoTd._USRPH_REGUSER, SessionUser.Name);
                filters.Add(TableDefinitions.UserPhotoTd._USRPH_STATUS, RegStatus.Active);
                // Exceptions from the save are shown as an alert rather than escaping to the page.
                try
                {
                    var result = DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.SaveUserPhoto(LocalInstance.ConnectionInfo, filters);
                    if (result.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JsPopUpTypes.NoticePopUp);
                        LoadPhoto();
                    }
                    else this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JsPopUpTypes.AlertPopUp);
                }
                catch (Exception ex)
                {
                    MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JsPopUpTypes.AlertPopUp);
                }
            }
        }

        /// <summary>
        /// Header, footer and pager rows have no ibtnEdit, so only data rows are handled.
        /// </summary>
        protected void gdvPendencia_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow) return;

            var ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            // Returning false from confirm cancels the postback, so RowEditing only runs after the
            // user agrees.
            ibtnEdit.OnClientClick = "return confirm('Deseja excluir essa pendência?');";
        }

        /// <summary>
        /// Blanks the text fields, returns gender to its placeholder and shows the default photo;
        /// the city and district combos, the grids and btnSalvar are left as they are.
        /// </summary>
        protected void btnLimpar_Click(object sender, EventArgs e)
        {
            this.txtInscricao.Text = this.txtChave.Text = this.txtCodUsuario.Text = this.txtAno.Text = string.Empty;
            this.txtEscola.Text = this.txtAluno.Text = string.Empty;
            this.txtNascimento.Text = this.txtDataFinger.Text = this.txtDataFoto.Text = string.Empty;
            this.txtNomeEscola.Text = this.txtNascimentoEscola.Text = string.Empty;
            this.txtMae.Text = this.txtMaeEscola.Text = string.Empty;
            this.txtPai.Text = this.txtCpf.Text = this.txtRg.Text = this.txtOrgao.Text = string.Empty;
            this.txtEndereco.Text = this.txtNumero.Text = string.Empty;
            this.txtCep.Text = this.txtComplemento.Text = string.Empty;

            this.ddlSexo.SelectedValue = string.Empty;

            imgPhoto.ImageUrl = "../../../Images/noPhoto.png";
        }

        /// <summary>
        /// Fills the address from the CEP database. The form is first cleared to the placeholders,
        /// then street, district, city and complement are copied from the result, with district and
        /// city matched by uppercase item text.
        /// </summary>
        protected void imgCep_OnClick(object sender, ImageClickEventArgs e)
        {
            try
            {
                var cep = txtCep.Text;
                if (string.IsNullOrEmpty(cep))
                {
                    this.MasterPage.JavaScriptAlert("Por favor preencha o campo CEP", BaseMaster.JsPopUpTypes.NoticePopUp);
                    return;
                }
                // The CEP is looked up without its mask dash; a null result means it is unknown.
                var busEnd = CEPDatabase.GetAddress(cep.Replace("-", ""), LocalInstance.ConnectionInfo.ConnectionString);
                if (busEnd == null)
                {
                    this.MasterPage.JavaScriptAlert("CEP não encontrado", BaseMaster.JsPopUpTypes.NoticePopUp);
                    return;
                }

                // Rebinds districts for city 0 so the "Selecione" item looked up just below exists
                // again.
                this.LoadDistricts(0);
                this.txtEndereco.Text = string.Empty;
                ddlBairro.ClearSelection();
                ddlBairro.Items.FindByText("Selecione").Selected = true;
                this.txtComplemento.Text = string.Empty;
                ddlCidade.ClearSelection();
                ddlCidade.Items.FindByText("Selecione").Selected = true;

                this.txtEndereco.Text = busEnd.ENDERECO;

                // A district or city is only selected when an item with the same uppercase text
                // exists; otherwise the placeholder stays. Selecting a city here does not rebind
                // the district list.
                if (ddlBairro.Items.FindByText(busEnd.BAIRRO.ToUpper()) != null)
                {
                    ddlBairro.ClearSelection();
                    ddlBairro.Items.FindByText(busEnd.BAIRRO.ToUpper()).Selected = true;
                }

                if (ddlCidade.Items.FindByText(busEnd.CIDADE.ToUpper()) != null)
                {
                    ddlCidade.ClearSelection();
                    ddlCidade.Items.FindByText(busEnd.CIDADE.ToUpper()).Selected = true;
                }

                this.txtComplemento.Text = busEnd.INFORMACAO_COMPLEMENTAR;
            }
            catch (Exception ex)
            {
                // Any error from the lookup or from the control updates is shown as an alert.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JsPopUpTypes.AlertPopUp);
            }
        }

        #endregion

        #endregion
    }
}
