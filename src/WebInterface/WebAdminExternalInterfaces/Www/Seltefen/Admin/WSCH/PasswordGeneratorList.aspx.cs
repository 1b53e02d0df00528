/*
 * A WebForms admin page lists registration operators filtered by city and school, showing each
 * one's decoded password. From it an administrator can generate new passwords for checked rows or
 * for a whole city, block or unblock operators, export the list to an Excel workbook, and store an
 * e-mail that carries an operator's login and password. Page_Load only prepares the page and fills
 * the two dropdowns on the first request. The grid is filled on demand by the filter button, the
 * password-generation button or the pager, all through Interface_LoadRegistrationOperatorList. The
 * city dropdown's value is shared by the list query, export, block-period and bulk generation,
 * where an empty value means no city filter or city 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Framework;
using WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH;
using System.Data;
using CYREVIA.Framework.DataBase;
using static CYREVIA.Framework.DataBase.Data;
using System.Text;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Utility;


namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschPasswordGeneratorList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        public delegate void AsyncMethodCaller(HtmlSelect items);

        #region Propriedades

        /// <summary>
        /// Returns the current request's profile cast with "as", so it is null when the profile is
        /// not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return Context.Profile as System.Web.Profile.DefaultProfile; }
        }


        /// <summary>
        /// Exposes the HttpApplication object that is serving the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Runs on every request, postbacks included; Interface_LoadPage decides what only happens
        /// on the first load.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }
        /// <summary>
        /// Handles the grid's row buttons; for both commands CommandArgument carries the operator's
        /// PRV_ID, and SendMail additionally requires that row's checkbox to be checked.
        /// </summary>
        protected void grdSendMails_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SendMail")
            {
                // Climbs from the clicked button to its GridViewRow through NamingContainer, then
                // finds chkRow in the first cell; the cast throws if that control is missing.
                var chkSelected = (CheckBox)((GridViewRow)((Control)e.CommandSource).NamingContainer).Cells[0].FindControl("chkRow");
                if (chkSelected.Checked)
                {

                    // Reads the id of the web-content template configured under this scheduler
                    // parameter; that template supplies the mail subject and body.
                    string webContent = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Scheduler.GetParameterValue(LocalInstance.ConnectionInfo, "DIRECTORPASSMAILID", "VTWEB");
                    DataFieldCollection SearchFields = new DataFieldCollection();
                    SearchFields.Add(TableDefinitions.WebContentTd._WC_ID, webContent);
                    // Template columns are read by position: 5 is the subject and 6 the body, so a
                    // change in the query's column order changes what is mailed; with no template
                    // row the handler ends with no alert.
                    OperationResult ReturnValue = WebContent.GetWebContentById(LocalInstance.ConnectionInfo, SearchFields);
                    DataTable rosletter = (DataTable)ReturnValue.ReturnObject;
                    if (rosletter.Rows.Count > 0)
                    {
                        SearchFields.Add(TableDefinitions.WebContentTd._SF_ID, rosletter.Rows[0].ItemArray[2]);
                        SearchFields.Add(TableDefinitions.WebContentTd._WCT_ID, rosletter.Rows[0].ItemArray[3]);
                        SearchFields.Add(TableDefinitions.WebContentTd._WCG_ID, rosletter.Rows[0].ItemArray[4]);
                        SearchFields.Add(TableDefinitions.WebContentTd._WC_FORMNAME, rosletter.Rows[0].ItemArray[8]);

                        DataFieldCollection lDictionaryFields = new DataFieldCollection();
                        lDictionaryFields.Add(DataObjectsTd.RegistrationOperatorTd._PRV_ID, e.CommandArgument);
                        // Loads the operator by PRV_ID; positions 3, 4 and 5 of the first row are
                        // used as login, encoded password and recipient address.
                        OperationResult lOperationResult = DataObjects.RegistrationOperator.Get(LocalInstance.ConnectionInfo, lDictionaryFields);

                        if (lOperationResult.ReturnObject != null)
                        {
                            if (((DataTable)lOperationResult.ReturnObject).Rows.Count > 0)
                            {

                                string operador = ((DataTable)lOperationResult.ReturnObject).Rows[0].ItemArray[3].ToString();
                                string senha = ((DataTable)lOperationResult.ReturnObject).Rows[0].ItemArray[4].ToString();
                                
                                // Stops with an alert before building any mail when either the
                                // login or the stored password is empty.
                                if (string.IsNullOrEmpty(operador) || string.IsNullOrEmpty(senha))
                                {
                                    MasterPage.JavaScriptAlert("Operador e/ou senha não encontrado(s).", 0);
                                    return;
                                }

                                // The message becomes a SendMails record inserted through
                                // SendMail.Insert, with status "N", delivery date of now and
                                // format type 1, rather than being sent over SMTP in this method.
                                DataFieldCollection lSendMail = new DataFieldCollection();

                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_FROM, this.SessionUser.Settings.EmailFrom);
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_TO, ((DataTable)lOperationResult.ReturnObject).Rows[0].ItemArray[5].ToString());
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_SUBJECT, rosletter.Rows[0].ItemArray[5]);
                                // The template's {Operador} placeholder receives the login and
                                // {Senha} the decoded password in upper case, so a password that
                                // decodes to "abcdef" appears as "ABCDEF".
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_BODY,
                                    (rosletter.Rows[0].ItemArray[6])
                                    .ToString()
                                    .Replace("{Operador}", ((DataTable)lOperationResult.ReturnObject).Rows[0].ItemArray[3].ToString())
                                    .Replace("{Senha}", Crypto.Decode(senha).ToUpper()));
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_STATUS, "N");
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_REGDATE, DateTime.Now);
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_REGUSER, this.SessionUser.Name);
                                lSendMail.Add(TableDefinitions.SendMailsTd._SMA_FORMATTYPE, 1);

                                OperationResult lMessage = SendMail.Insert(lSendMail, LocalInstance.ConnectionInfo);

                                // A failed insert is reported with the same missing-address
                                // message used by the not-found branches below.
                                if (lMessage.IsValid)
                                {
                                    MasterPage.JavaScriptAlert("E-mail enviado com sucesso.", 1);
                                }
                                else
                                    MasterPage.JavaScriptAlert("Endereço de e-mail não encontrado.", 0);

                            }
                            else
                            {
                                MasterPage.JavaScriptAlert("Endereço de e-mail não encontrado.", 0);
                            }
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert("Endereço de e-mail não encontrado.", 0);
                        }
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert("Selecione o item para enviar o e-mail.", 0);
                    return;
                }
            }
            // Convert.ToInt32 throws FormatException on a non-numeric argument, and nothing in
            // this handler catches it.
            if (e.CommandName == "Unblock")
            {
                int lPrvId = Convert.ToInt32(e.CommandArgument);
                // Unblocks one operator and records who did it and when.
                OperationResult lMessage = DataObjects.RegistrationOperator.UnblockOperator(LocalInstance.ConnectionInfo, lPrvId, this.SessionUser.Name, DateTime.Now);
                if (lMessage.IsValid)
                {
                   MasterPage.JavaScriptAlert("Usuários Desbloqueados com sucesso!", 1);
                   
                }
                else
                {
                    MasterPage.JavaScriptAlert("Erro ao Desbloquear os usuários. Por favor tente novamente", 1);
                   
                }
            }

        }
        /// <summary>
        /// No per-row changes are made while the grid binds.
        /// </summary>
        protected void grdSendMails_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
        protected void btnBlockPeriod_Click(object sender, EventArgs e)
        {
            int pCity = ddlCidade.SelectedValue == "" ? 0 : int.Parse(ddlCidade.SelectedValue);

            // Blocks operators for the chosen city, recording the current user and time.
            OperationResult lMessage = DataObjects.RegistrationOperator.BlockPeriod(LocalInstance.ConnectionInfo, this.SessionUser.Name, DateTime.Now, pCity);
            if (lMessage.IsValid)
            {
                MasterPage.JavaScriptAlert("Usuários Bloqueados com sucesso!", 1);
            }
            else
            {
                MasterPage.JavaScriptAlert("Erro ao bloquear os usuários. Por favor tente novamente", 1);
            }
        }
        /// <summary>
        /// Builds an .xlsx file from ExportOperator's rows for the chosen city and streams it as a
        /// download; exceptions become an alert.
        /// </summary>
        protected void btnExportar_Click(object sender, EventArgs e)
        {
            try
            {
                int pCity = ddlCidade.SelectedValue == "" ? 0 : int.Parse(ddlCidade.SelectedValue);

                OperationResult lResult = DataObjects.RegistrationOperator.ExportOperator(LocalInstance.ConnectionInfo, pCity);
                if (lResult.IsValid)
                {
                    DataTable dt = (DataTable)lResult.ReturnObject;

                    var strTable = new StringBuilder();
                    // EPPlus package with one worksheet named after the page title; EPPlus cells
                    // are 1-based.
                    var pck = new OfficeOpenXml.ExcelPackage();
                    pck.DoAdjustDrawings = true;
                    var ws = pck.Workbook.Worksheets.Add(Page.Title);

                    // Row 1 holds the column names, so data starts at row 2: DataTable row 0,
                    // column 0 lands in cell (2, 1).
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        ws.SetValue(1, (i + 1), dt.Columns[i].ColumnName);
                    }

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {

                            // Column index 9 is fixed as the password column; it is decoded and
                            // upper-cased in the DataTable before being written, so reordering the
                            // export query shifts which column is decoded.
                            if (j == 9) //Coluna de Senha
                                dt.Rows[i][j] = Crypto.Decode(dt.Rows[i][j].ToString()).ToUpper();

                            ws.SetValue(i + 2, (j + 1), dt.Rows[i][j].ToString());
                        }
                    }
                    ws.Cells.AutoFitColumns();

                    // Clears any page output so the workbook is the only body; the Ticks suffix
                    // gives each download a different file name, and Response.End stops further
                    // page processing.
                    Response.Clear();
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;  filename=ExportacaoUsuario" + DateTime.Now.Ticks + ".xlsx");
                    Response.BinaryWrite(pck.GetAsByteArray());
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        /// <summary>
        /// Generates a password for each checked grid row and logs a reset for each one that
        /// succeeds.
        /// </summary>
        protected void btnPassGeneration_Click(object sender, System.EventArgs e)
        {
            try
            {
                OperationResult ret = new OperationResult();
                foreach (GridViewRow grdRow in grdSendMails.Rows)
                {
                    if (((CheckBox)grdRow.FindControl("chkRow")).Checked)
                    {
                        int prvId;
                        // PRV_ID comes from the grid's DataKeys for the row; if parsing fails,
                        // TryParse leaves prvId at 0 and that value is still passed on.
                        int.TryParse(grdSendMails.DataKeys[grdRow.RowIndex].Value.ToString(), out prvId);
                        // ret is overwritten on each checked row, so the alert after the loop
                        // reflects the last checked row processed.
                        ret = GenerateNewPassword(prvId);
                        if (ret.IsValid)
                        {
                            // The reset is logged only after InsertDirector reports success.
                            OperationResult retLog = DataObjects.RegistrationOperator.ResetPassword(LocalInstance.ConnectionInfo, prvId, this.SessionUser.Name, DateTime.Now);
                        }
                    }
                }

                if (ret != null)
                {
                    if (ret.IsValid)
                    {
                        Interface_LoadPage();
                        MasterPage.JavaScriptAlert("Senha(s) gerada(s) com sucesso.", 1);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert("Erro na geração de senha.", 0);
                    }

                }

                // Rebinds page 1 of the list so the newly generated passwords are shown.
                Interface_LoadSendMails();

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        protected void btnPassGenerationAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                int pCity = ddlCidade.SelectedValue == "" ? 0 : int.Parse(ddlCidade.SelectedValue);

                OperationResult ret = DataObjects.RegistrationOperator.GenerateAllPassword(LocalInstance.ConnectionInfo, this.SessionUser.Name, DateTime.Now, pCity);
                if (ret.IsValid)
                {
                    MasterPage.JavaScriptAlert("Senha(s) gerada(s) com sucesso.", 1);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Applying the filters restarts the list at page 1.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadSendMails();
        }



        #endregion

        #region Metodos
        /// <summary>
        /// Runs on every request: sets the master-page flags and loads the header each time. On the
        /// first request only, it hides the pager and generate button until a list is loaded, fills
        /// both dropdowns and stores a URL in hdnAppPath.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasJQueryAlert = true;
                this.HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    Wuc_Paginacao1.Visible = false;
                    btnPassGeneration.Visible = false;
                    LoadComboSchool();
                    LoadComboCity();
                    // Composed from the request scheme, the HTTP_HOST header (including a port if
                    // the client sent one), the application path and this page's path with
                    // CheckThread=true appended.
                    hdnAppPath.Value = string.Format("{0}://{1}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.ServerVariables["HTTP_HOST"]);
                    hdnAppPath.Value = hdnAppPath.Value + HttpContext.Current.Request.ApplicationPath + "/Seltefen/Admin/WSCH/PasswordGeneratorList.aspx?CheckThread=true";
                }
            }

            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void Interface_LoadSendMails()
        {
            // Every caller of this method starts from the first page.
            Interface_LoadRegistrationOperatorList(1);
        }

        /// <summary>
        /// Queries one page of up to 10 operators using only the filters that are set, then binds
        /// the grid and updates the pager; errors are shown as alerts.
        /// </summary>
        private void Interface_LoadRegistrationOperatorList(int pPage)
        {
            try
            {
                DataFieldCollection parameters = new DataFieldCollection();
                if (!string.IsNullOrEmpty(ddlNameSchool.Value)) parameters.Add(DataObjectsTd.RegistrationOperatorTd._PRV_ID, ddlNameSchool.Value.ToUpper());
                if (!string.IsNullOrEmpty(ddlCidade.SelectedValue)) parameters.Add(DataObjectsTd.RegistrationOperatorTd._CIT_ID, ddlCidade.SelectedValue.ToUpper());

                int count;
                // Page size 10 is passed here and repeated in the paging math below, so both must
                // change together; count receives the total number of matching rows.
                OperationResult lResult = DataObjects.RegistrationOperator.List(LocalInstance.ConnectionInfo, parameters, pPage, 10, out count);

                if (lResult.IsValid)
                {
                    int quantityOfItens = 0;
                    DataTable dtRegistrationOperator = (DataTable)lResult.ReturnObject;
                    // Adds a column the grid binds to, filled for each row by decoding
                    // PRO_PASSWORD and upper-casing it.
                    dtRegistrationOperator.Columns.Add("PRO_PASSWORD_DECODE");
                    for (int i = 0; i < dtRegistrationOperator.Rows.Count; i++)
                    {
                        dtRegistrationOperator.Rows[i]["PRO_PASSWORD_DECODE"] = Crypto.Decode(dtRegistrationOperator.Rows[i]["PRO_PASSWORD"].ToString()).ToUpper();
                    }

                    grdSendMails.DataSource = dtRegistrationOperator;
                    grdSendMails.DataBind();
                    quantityOfItens = count;
                    // Page count uses integer division: 25 matching rows give 25 / 10 + 1 = 3
                    // pages.
                    Wuc_Paginacao1.Paging(new Paging { atualpagenumber = pPage, numberofpages = quantityOfItens / 10 + 1, numberofregisters = quantityOfItens, registersperpage = 10 });
                    // The pager and the generate button appear only when the current page has
                    // rows.
                    Wuc_Paginacao1.Visible = grdSendMails.Rows.Count > 0;
                    btnPassGeneration.Visible = grdSendMails.Rows.Count > 0;
                }
                else
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Fills the school dropdown with every provider, value PRV_ID and text ESCOLA.
        /// </summary>
        private void LoadComboSchool()
        {
            ddlNameSchool.DataSource = Provider.ListIdAndDesc(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            ddlNameSchool.DataValueField = "PRV_ID";
            ddlNameSchool.DataTextField = "ESCOLA";
            ddlNameSchool.DataBind();

            ddlNameSchool.Items.Insert(0, new ListItem { Text = "TODOS", Value = "", Selected = true });
        }

        private void LoadComboCity()
        {
            ddlCidade.DataSource = DataObjects.Cities.GetCities(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCidade.DataValueField = "CIT_ID";
            ddlCidade.DataTextField = "CIT_DESC";
            ddlCidade.DataBind();

            ddlCidade.Items.Insert(0, new ListItem { Text = "TODOS", Value = "", Selected = true });
        }

        /// <summary>
        /// Same as the parameterless overload, but lists only the providers of the given city.
        /// </summary>
        private void LoadComboSchool(Int32 pCitID)
        {
            ddlNameSchool.DataSource = Provider.ListIdAndDescCitId(LocalInstance.ConnectionInfo, new DataFieldCollection(), pCitID).ReturnObject;
            ddlNameSchool.DataValueField = "PRV_ID";
            ddlNameSchool.DataTextField = "ESCOLA";
            ddlNameSchool.DataBind();

            ddlNameSchool.Items.Insert(0, new ListItem { Text = "TODOS", Value = "", Selected = true });
        }

        /// <summary>
        /// Builds a six-letter password from A–Z with a cryptographic random generator and stores
        /// it encoded through InsertDirector, returning that call's result.
        /// </summary>
        private OperationResult GenerateNewPassword(int lPrvId)
        {
            OperationResult lResult = null;

            StringBuilder builder = new StringBuilder();

            using (var random = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[1];
                for (int i = 0; i < 6; i++)
                {
                    // Rejection sampling: bytes of 234 or more are discarded because 234 = 9 × 26,
                    // so the kept values 0–233 spread evenly over the 26 letters.
                    do { random.GetBytes(buffer); } while (buffer[0] >= 234);
                    // Maps the byte onto a letter: 27 % 26 = 1, giving 'B'.
                    char ch = (char)('A' + buffer[0] % 26);
                    builder.Append(ch.ToString().ToUpper());
                }
            }

            lResult = DataObjects.RegistrationOperator.InsertDirector(LocalInstance.ConnectionInfo, lPrvId, Crypto.Encode(builder.ToString()), this.SessionUser.Name, DateTime.Now);
            return lResult;
        }
        #endregion

        #region Paginganco
        /// <summary>
        /// Pager callback from IPaging; it ignores the argument and reloads the page number the
        /// pager control currently holds.
        /// </summary>
        public void PopulateSource(Paging paging)
        {
            Interface_LoadRegistrationOperatorList(Wuc_Paginacao1.atualpage);
        }
        #endregion
        protected void ddlCidade_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlCidade.SelectedValue != "")
            {
                LoadComboSchool(int.Parse(ddlCidade.SelectedValue));
            }
            else
            {
                LoadComboSchool();
            }
        }
        
    }
}
