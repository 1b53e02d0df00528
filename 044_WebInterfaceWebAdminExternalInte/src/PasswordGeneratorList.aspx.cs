/*
 * Runs an admin page that lists registration operators by city and school, sets new six-letter
 * passwords for them, queues the password e-mail, and blocks, unblocks and exports operators. The
 * first request fills the city and school dropdowns. The grid stays empty until the filter button
 * or a paging event calls Interface_LoadRegistrationOperatorList, which asks for ten rows per page
 * and adds a decoded password column for display. Grid row commands and the buttons call
 * RegistrationOperator data methods through LocalInstance.ConnectionInfo and report the outcome
 * with MasterPage.JavaScriptAlert. The city dropdown value, with empty meaning all and becoming 0,
 * scopes the block, export and generate-all actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.Encryption;
using OfficeOpenXml;
using System.Text;
using System.Net.Mail;
using OfficeOpenXml;
using System.Security.Cryptography;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Profile;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschPasswordGeneratorList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Cast with "as", so this is null when the context profile is not a DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile { get { return this.Context.Profile as DefaultProfile; } }

        protected HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        public delegate void AsyncMethodCaller(HtmlSelect items);

        #region events

        /// <summary>
        /// Runs on every request, postbacks included; the one-time setup inside Interface_LoadPage
        /// is guarded by IsPostBack.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Handles the per-row grid commands; CommandArgument carries the operator's PRV_ID, used
        /// as a filter for "SendMail" and converted to int for "Unblock".
        /// </summary>
        protected void grdSendMails_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            if (e.CommandName == "SendMail")
            {
                // Looks up the checkbox in the first cell of the row whose button raised the
                // command, so the mail is sent only when that same row is ticked.
                var chkRow = (CheckBox)((GridViewRow)((Control)e.CommandSource).NamingContainer).Cells[0].FindControl("chkRow");
                if (!chkRow.Checked)
                {
                    MasterPage.JavaScriptAlert(@"Selecione o item para enviar o e-mail.");
                    return;
                }

                // The mail template id is read as a scheduler parameter, and the template row is
                // then fetched from web content by that id.
                string PassId = Scheduler.GetParameterValue(LocalInstance.ConnectionInfo, "DIRECTORPASSMAILID", "VTWEB");
                DataFieldCollection filters = new DataFieldCollection();
                filters.Add(TableDefinitions.WebContentTd._WC_ID, PassId);
                var register = WebContent.GetWebContentById(LocalInstance.ConnectionInfo, filters);

                var SendMail = (DataTable)register.ReturnObject;
                if (SendMail.Rows.Count > 0)
                {

                    // These values are taken by position from the first template row and are added
                    // to filters after the template has already been fetched.
                    filters.Add(TableDefinitions.WebContentTd._SF_ID, SendMail.Rows[0].ItemArray[2]);
                    filters.Add(TableDefinitions.WebContentTd._WCT_ID, SendMail.Rows[0].ItemArray[3]);

                    filters.Add(TableDefinitions.WebContentTd._WCG_ID, SendMail.Rows[0].ItemArray[4]);

                    filters.Add(TableDefinitions.WebContentTd._WC_FORMNAME, SendMail.Rows[0].ItemArray[8]);
                    
                    DataFieldCollection filterId = new DataFieldCollection();
                    filterId.Add(DataObjectsTd.RegistrationOperatorTd._PRV_ID, e.CommandArgument);

                    OperationResult resultOperator = DataObjects.RegistrationOperator.Get(LocalInstance.ConnectionInfo, filterId);

                    if (resultOperator.ReturnObject != null)
                    {
                        if (((DataTable)resultOperator.ReturnObject).Rows.Count > 0)
                        {
                            // Columns 3 and 4 of the first operator row hold the login and the
                            // stored encoded password; if either is empty the mail is not queued.
                            var login = ((DataTable)resultOperator.ReturnObject).Rows[0].ItemArray[3].ToString();
                            var senha = ((DataTable)resultOperator.ReturnObject).Rows[0].ItemArray[4].ToString();
                            
                            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(senha))
                            {
                                MasterPage.JavaScriptAlert(@"Operador e/ou senha não encontrado(s).");
                                return;
                            }

                            DataFieldCollection collPt = new DataFieldCollection();
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_FROM, SessionUser.Settings.EmailFrom);
                            // Column 5 of the operator row is the recipient address.
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_TO, ((DataTable)resultOperator.ReturnObject).Rows[0].ItemArray[5].ToString());  
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_SUBJECT, SendMail.Rows[0].ItemArray[5]);
                            // Template column 6 is the body, in which {Operador} becomes the login
                            // and {Senha} becomes the decoded, uppercased password; column 5 of
                            // the template row is the subject.
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_BODY, SendMail.Rows[0].ItemArray[6].ToString()
                                .Replace("{Operador}", ((DataTable)resultOperator.ReturnObject).Rows[0].ItemArray[3].ToString())
                                .Replace("{Senha}", Crypto.Decode(((DataTable)resultOperator.ReturnObject).Rows[0].ItemArray[4].ToString()).ToUpper())); ;
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                            // The mail is recorded as a send-mail row with status "N" and delivery
                            // date now; nothing here sends it over SMTP.
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_STATUS, "N");
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_REGDATE, DateTime.Now);
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_REGUSER, SessionUser.Name);
                            collPt.Add(TableDefinitions.SendMailsTd._SMA_FORMATTYPE, 1);

                            OperationResult result = CYREVIA.Mercury.DataObjects.SendMail.Insert(collPt, LocalInstance.ConnectionInfo);

                            if (result.IsValid)
                            {
                                MasterPage.JavaScriptAlert(@"E-mail enviado com sucesso.", enumMessageType.Information);
                            }
                            else
                            {
                                // An invalid insert result is reported with the same
                                // address-not-found message as the missing operator cases.
                                MasterPage.JavaScriptAlert(@"Endereço de e-mail não encontrado.");
                            }
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(@"Endereço de e-mail não encontrado.");
                        }
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(@"Endereço de e-mail não encontrado.");
                    }
                }
            }

            if (e.CommandName == "Unblock")
            { 
                // Convert.ToInt32 throws on a non-numeric argument, and no try block catches it in
                // this handler.
                int lPrvId = Convert.ToInt32(e.CommandArgument);
                
                OperationResult opResult = 
                    DataObjects.RegistrationOperator.UnblockOperator(LocalInstance.ConnectionInfo, 
                       lPrvId, SessionUser.Name, DateTime.Now);

                if (opResult.IsValid)
                    MasterPage.JavaScriptAlert(@"Usuários Desbloqueados com sucesso!", enumMessageType.Information);
                else
                    MasterPage.JavaScriptAlert(@"Erro ao Desbloquear os usuários. Por favor tente novamente", enumMessageType.Information);
            
            }
        }

        protected void grdSendMails_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void btnBlockPeriod_Click(object sender, EventArgs e)
        {
            int citId = ddlCidade.SelectedValue == "" ? 0 : int.Parse(ddlCidade.SelectedValue);
            OperationResult opResult = DataObjects.RegistrationOperator.BlockPeriod(LocalInstance.ConnectionInfo, SessionUser.Name, DateTime.Now, citId);

            if (opResult.IsValid)
                MasterPage.JavaScriptAlert(@"Usuários Bloqueados com sucesso!", enumMessageType.Information);
            else
                MasterPage.JavaScriptAlert(@"Erro ao bloquear os usuários. Por favor tente novamente", enumMessageType.Information);
        }

        protected void btnExportar_Click(object sender, EventArgs e)
        {

            try
            {
                int citId = ddlCidade.SelectedValue == "" ? 0 : int.Parse(ddlCidade.SelectedValue);
                // Export is scoped only by the city dropdown, using the same empty-to-0 rule; the
                // school filter is not applied.
                OperationResult opResult = DataObjects.RegistrationOperator.ExportOperator(LocalInstance.ConnectionInfo, citId);

                if (opResult.IsValid)
                {
                    DataTable resultOperator = (DataTable)opResult.ReturnObject;
                    StringBuilder sBuilder = new StringBuilder();

                    ExcelPackage excel = new ExcelPackage();

                    excel.DoAdjustDrawings = true;
                    // The worksheet is named after the page title.
                    ExcelWorksheet sheet = excel.Workbook.Worksheets.Add(this.Title);

                    // pass name of the register
                    for (var Col = 0; Col < resultOperator.Columns.Count; Col++)
                    {
                        // EPPlus cells are 1-based, so the column names go into row 1 and
                        // DataTable column 0 lands in column 1.
                        sheet.SetValue(1, Col + 1, resultOperator.Columns[Col].ColumnName);
                    }

                    for (var Row = 0; Row < resultOperator.Rows.Count; Row++)
                    {
                        for (var Col = 0; Col < resultOperator.Columns.Count; Col++)
                        {
                            // The column at index 9 (the tenth) is decoded and uppercased in the
                            // DataTable itself before being written, so the sheet shows plain text
                            // for it.
                            if (Col == 9)
                            {
                                resultOperator.Rows[Row][Col] = Crypto.Decode(resultOperator.Rows[Row][Col].ToString()).ToUpper();
                            }

                            // Data starts at sheet row 2 under the header, e.g. DataTable row 0,
                            // column 0 goes to cell (2,1).
                            sheet.SetValue(Row + 2, Col + 1, resultOperator.Rows[Row][Col].ToString());
                        }
                    }

                    sheet.Cells.AutoFitColumns();  //Autofit columns for all cells

                    // Clears any buffered page output so the response body holds only the xlsx
                    // bytes.
                    Response.Clear();
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // Ticks make the file name differ between exports.
                    Response.AddHeader("content-disposition", "attachment;  filename=ExportacaoUsuario" + DateTime.Now.Ticks + ".xlsx");
                    Response.BinaryWrite(excel.GetAsByteArray());
                    Response.End();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        protected void btnPassGeneration_Click(object sender, EventArgs e)
        {
            try
            {
                OperationResult result = new OperationResult();
                
                // Walks only the rows bound on the current grid page; a PRV_ID that fails to parse
                // leaves prvId at 0.
                foreach (GridViewRow item in grdSendMails.Rows)
                {
                    CheckBox chkRow = (CheckBox)item.FindControl("chkRow");
                    if (chkRow.Checked)
                    {
                        int prvId;
                        Int32.TryParse(grdSendMails.DataKeys[item.RowIndex].Value.ToString(), out prvId);

                        // ResetPassword runs only when storing the new password succeeded for that
                        // row.
                        result = GenerateNewPassword(prvId);
                        if(result.IsValid)
                            DataObjects.RegistrationOperator.ResetPassword(LocalInstance.ConnectionInfo, prvId, SessionUser.Name, DateTime.Now);
                    }
                }

                // result holds only the outcome of the last checked row, so one success or error
                // alert covers the whole batch.
                if (result != null)
                {
                    if (result.IsValid)
                    {
                        // On a postback this only sets flags and reloads the header, because the
                        // dropdown setup is skipped.
                        Interface_LoadPage();
                        MasterPage.JavaScriptAlert(@"Senha(s) gerada(s) com sucesso.", enumMessageType.Information);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(@"Erro na geração de senha.");
                    }
                }

                // Rebinds the grid at page 1 so the decoded password column shows the new values.
                Interface_LoadSendMails();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }            
        }
        protected void btnPassGenerationAll_Click(object sender, EventArgs e)
        {
            try
            {
                int citId = ddlCidade.SelectedValue == "" ? 0 : int.Parse(ddlCidade.SelectedValue);
                OperationResult result = DataObjects.RegistrationOperator.GenerateAllPassword(LocalInstance.ConnectionInfo, SessionUser.Name, DateTime.Now, citId);
                if (result.IsValid)
                {
                    MasterPage.JavaScriptAlert(@"Senha(s) gerada(s) com sucesso.", enumMessageType.Information);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }


        #endregion

        #region btns
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Filtering always restarts at page 1.
            Interface_LoadSendMails();
        }
        #endregion

        #region methods

		private void Interface_LoadPage()
        {			
			try
			{
                // These flags and the header are set on every request, before the first-request
                // block.
                HasJQueryAlert = true;
                HasGrid = true;
                LoadHeader();

				if(!Page.IsPostBack)
                {
                    // The pager and the generate button stay hidden until a grid load returns
                    // rows.
                    Wuc_Paginacao1.Visible = false;
                    btnPassGeneration.Visible = false;
                    LoadComboSchool();
                    LoadComboCity();


                    this.hdnAppPath.Value = string.Format("{0}://{1}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.ServerVariables["HTTP_HOST"]);
                    this.hdnAppPath.Value += HttpContext.Current.Request.ApplicationPath + "/Seltefen/Admin/WSCH/PasswordGeneratorList.aspx?CheckThread=true";
				}
			}
			catch(Exception error)
			{
				MasterPage.JavaScriptAlert(error.Message);
			}
        }        

        private void Interface_LoadSendMails()
        { 
            Interface_LoadRegistrationOperatorList(1);
        }

       

		private void Interface_LoadRegistrationOperatorList(int pPage)
		{
			try
			{
                DataFieldCollection filters = new DataFieldCollection();
                if (!string.IsNullOrEmpty(ddlNameSchool.Value))
                {
                    // The school dropdown's value is a PRV_ID, so the school filter is applied on
                    // the provider id column.
                    filters.Add(DataObjectsTd.RegistrationOperatorTd._PRV_ID, ddlNameSchool.Value.ToUpper());
                }
                if (!string.IsNullOrEmpty(ddlCidade.SelectedValue))
                {
                    filters.Add(DataObjectsTd.RegistrationOperatorTd._CIT_ID, ddlCidade.SelectedValue.ToUpper());
                }

                int TotalRecords;
                OperationResult result = DataObjects.RegistrationOperator.List(LocalInstance.ConnectionInfo, filters, pPage, 10, out TotalRecords);

				if (result.IsValid)
				{
                    var totalRegistros = 0;
                    DataTable RefLink = ((DataTable)result.ReturnObject);
                    // Adds a display column filled with the decoded, uppercased PRO_PASSWORD of
                    // each row, which leaves the encoded value in place.
                    RefLink.Columns.Add("PRO_PASSWORD_DECODE");
                    for (var r = 0; r < RefLink.Rows.Count; r++)
                    {
                        RefLink.Rows[r]["PRO_PASSWORD_DECODE"] = Crypto.Decode(RefLink.Rows[r]["PRO_PASSWORD"].ToString()).ToUpper();
                    }                  
                    
					grdSendMails.DataSource = RefLink;
					grdSendMails.DataBind();
                    totalRegistros = TotalRecords;
                    // Page count is integer division plus one, e.g. 25 records gives 25 / 10 + 1 =
                    // 3 pages.
                    Wuc_Paginacao1.Paging(new Paging
                        {
                            atualpagenumber = pPage,
                            numberofpages = totalRegistros / 10 + 1,
                            numberofregisters = totalRegistros,
                            registersperpage = 10
                        });

                    // Both controls are hidden when the page came back empty, so selection-based
                    // generation is offered only when rows exist.
                    Wuc_Paginacao1.Visible = grdSendMails.Rows.Count > 0;
                    btnPassGeneration.Visible = grdSendMails.Rows.Count > 0;
                }
				else
					MasterPage.JavaScriptAlert(result.GetErrorMessages());
			}
			catch(Exception ex)
			{
				MasterPage.JavaScriptAlert(ex.Message);
			}
		}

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

        protected void ddlCidade_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlCidade.SelectedValue != "")
                LoadComboSchool(int.Parse(ddlCidade.SelectedValue));
            else
                LoadComboSchool();
        }

        private void LoadComboSchool(int pCitID)
        {
            ddlNameSchool.DataSource = Provider.ListIdAndDescCitId(LocalInstance.ConnectionInfo, new DataFieldCollection(), pCitID).ReturnObject;
            ddlNameSchool.DataValueField = "PRV_ID";
            ddlNameSchool.DataTextField = "ESCOLA";
            ddlNameSchool.DataBind();
            ddlNameSchool.Items.Insert(0, new ListItem { Text = "TODOS", Value = "", Selected = true });
        }

        /// <summary>
        /// Builds a six-letter password and stores its encoded form as the operator's password
        /// through InsertDirector.
        /// </summary>
        private OperationResult GenerateNewPassword(int lPrvId)
        {
            StringBuilder password = new StringBuilder();
            using (RNGCryptoServiceProvider r = new RNGCryptoServiceProvider())
            {
                // Each letter draws four random bytes as a UInt32 and takes it modulo 26.
                byte[] buffer = new byte[4];
                for (int i = 0; i < 6; i++)
                {
                    r.GetBytes(buffer);
                    // 65 is 'A', so the remainder maps to 'A'..'Z', e.g. 27 % 26 = 1 gives 66,
                    // which is 'B'.
                    char c = Convert.ToChar(65 + (int)(BitConverter.ToUInt32(buffer, 0) % 26));
                    password.Append(c.ToString(CultureInfo.InvariantCulture).ToUpper());
                }
            }

            return DataObjects.RegistrationOperator.InsertDirector(LocalInstance.ConnectionInfo
                , lPrvId, Crypto.Encode(password.ToString()), SessionUser.Name, DateTime.Now);

        }

        #endregion

        #region IPaging
        /// <summary>
        /// Called by the pager control; it reads the page number from Wuc_Paginacao1.atualpage, not
        /// from the paging argument.
        /// </summary>
        public void PopulateSource(Paging paging)
        {
            Interface_LoadRegistrationOperatorList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
