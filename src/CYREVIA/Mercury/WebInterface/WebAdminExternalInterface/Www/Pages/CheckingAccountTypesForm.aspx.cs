/*
 * Page code-behind for inserting or editing one checking-account-type record. On the first request
 * Page_Load runs Interface_LoadPage, whose LoadEditMode reads RowEditId from the query string: a
 * non-empty value loads that row through PrepareToUpdate, otherwise PrepareToInsert clears the
 * form. The mode is carried across postbacks in the hidden field hidRowEditId, since each request
 * gets a new page instance and gRowEditId starts over. SetPageH3 and Interface_SaveRegister read
 * that hidden field, and a successful save reloads the form in the same mode.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Web;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Classe de interface de Tipos de Conta Corrente
    /// </summary>
    public partial class CheckingAccountTypesForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {

        #region "Variáveis da página"

        /// <summary>
        /// Id of the row being edited, set from the query string in LoadEditMode or from
        /// hidRowEditId after a save; PrepareToUpdate reads it, so it must be set before that call.
        /// </summary>
        private decimal gRowEditId;

        #endregion


        #region "Popula Combos"


        /// Popula o combo de Debito ou Crédito        
        private void LoadComboDebitCredit()
        {

            // Clearing first keeps repeated calls from duplicating items; the "-1" entry is the
            // "no choice" placeholder that Interface_SaveRegister turns into a null value.
            ddlDebitCredit.Items.Clear();

            ddlDebitCredit.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlDebitCredit.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("CLRCAT_DEBITCREDIT_DEBIT").ToString(), "D"));
            ddlDebitCredit.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("CLRCAT_DEBITCREDIT_CREDIT").ToString(), "C"));

        }


        // Popula o combo de Status        
        private void LoadComboStatus()
        {

            // Unlike the debit/credit combo there is no "-1" entry, so the stored status selected
            // in PrepareToUpdate must be "A" or "I".
            ddlStatus.Items.Clear();

            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_I").ToString(), "I"));

        }


        #endregion


        #region "Métodos"

        /// <summary>
        /// Carrega a página com todas as configurações necessárias.
        /// </summary>
        private void Interface_LoadPage()
        {

            try
            {

                this.HasValidation = true; //inicializamos validadores

                this.LoadHeader();

                // Page_Load runs before button events, so loading only on the first request keeps
                // postbacks from overwriting what the user typed before btnSave_Click reads it.
                if (!Page.IsPostBack)
                {
                    this.LoadEditMode();
                }

                // Runs on every request, after LoadEditMode has filled hidRowEditId on the first
                // one.
                this.SetPageH3();


            }
            catch (Exception ex)
            {
                // Any exception during loading shows as a browser alert instead of an error page;
                // 0 is the same alert type used for the other errors here.
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }

        }


        /// O método define a label que será exibida no topo da página
        private void SetPageH3()
        {

            // Compares strings: "0" gives the insert title, any other value such as "15" gives the
            // edit title.
            if (hidRowEditId.Value.ToString().Trim() != new decimal(0).ToString()) MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString(); else MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();

        }


        /// <summary>
        /// Verifica se a página foi chamada do cadastro para editar.
        /// </summary>
        private void LoadEditMode()
        {

            // Loaded in both modes, before PrepareToInsert selects index 0 or PrepareToUpdate
            // selects the stored value.
            this.LoadComboDebitCredit();

            bool isUpdate;

            // Verificamos se a Query possui o RowEditId
            bool bDecide = (Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()));

            // Se a query não possui código, significa que a tela foi chamada para inserir
            if (!bDecide)
            {

                isUpdate = false;
                // "0" in the hidden field marks insert mode for SetPageH3 and
                // Interface_SaveRegister.
                this.hidRowEditId.Value = new decimal(0).ToString();

            }
            else
            {

                isUpdate = true;
                this.gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                // Kept in the hidden field so a later save postback still knows which row it is
                // editing.
                this.hidRowEditId.Value = this.gRowEditId.ToString();

            }


            if (isUpdate)
            {
                this.PrepareToUpdate();
            }
            else
            {
                this.PrepareToInsert();
            }
        }


        /// <summary>
        /// Prepara a tela para inserir um registro.
        /// </summary>
        private void PrepareToInsert()
        {

            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtDescription.Text = String.Empty;

            ddlDebitCredit.SelectedIndex = 0;

            // Hiding the status block is what tells Interface_SaveRegister to store a new row as
            // "A".
            divStatus.Visible = false;


            txtDescription.Focus();

        }


        /// <summary>
        /// Prepara a tela para alterar um registro.
        /// </summary>
        private void PrepareToUpdate()
        {


            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // An invalid result shows the error messages; a valid result with a null row shows the
            // "register does not exist" alert.
            OperationResult OpResult = ClrCheckingAccountTypes.GetRow(LocalInstance.ConnectionInfo, this.gRowEditId);

            if (OpResult.IsValid)
            {

                DataRow dr = (DataRow)OpResult.ReturnObject;

                if (dr != null)
                {

                    // The status combo is filled only in edit mode, where the status block stays
                    // visible.
                    this.LoadComboStatus();

                    txtDescription.Text = dr[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC.Name].ToString();

                    // SelectedValue must match one of the combo values ("-1", "D", "C"); an empty
                    // stored value selects "-1", and any other would make the assignment fail.
                    string debitCredit = dr[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT.Name].ToString();
                    ddlDebitCredit.SelectedValue = String.IsNullOrEmpty(debitCredit) ? "-1" : debitCredit;

                    ddlStatus.SelectedValue = dr[TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS.Name].ToString();


                    txtDescription.Focus();

                }
                else
                {

                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);

                }

            }
            else
            {

                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(OpResult), 0);

            }


        }


        /// O método é responsável por salvar o registro na interface
        private void Interface_SaveRegister()
        {

            OperationResult OpResult;

            bool isEdit = false;


            // Criamos o objeto dos campos
            DataFieldCollection pObj = new DataFieldCollection();

            pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC, txtDescription.Text.ToUpper());
            // The "-1" placeholder is stored as null, so debit/credit is optional.
            if (ddlDebitCredit.SelectedValue.ToString() != "-1") pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT, ddlDebitCredit.SelectedValue.ToString()); else pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT, null);
            // A hidden status block means insert mode, so new rows are always saved as "A".
            if (!divStatus.Visible) pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS, "A"); else pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS, ddlStatus.SelectedValue);


            // Seção de controle de log
            pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_REGDATE, DateTime.Now);
            // Registration date and user are written on every save, edits included.
            pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_REGUSER, SessionUser.TruncName);


            // Only in edit mode does the collection carry the id, e.g. hidden value "15" adds id
            // 15; with "0" no id is sent.
            if (hidRowEditId.Value.DBToDecimal() > new decimal(0))
            {
                
                pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_ID, hidRowEditId.Value.DBToDecimal());
                
                isEdit = true;
            
            }


            OpResult = ClrCheckingAccountTypes.SaveRegister(LocalInstance.ConnectionInfo, pObj);


            if (OpResult.IsValid)
            {

                MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(OpResult), 1);

                if (isEdit)
                {

                    // gRowEditId is reset from the hidden field because on this postback it was
                    // never set; reloading shows the stored values, such as the uppercased
                    // description.
                    this.gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();
                    this.PrepareToUpdate();

                }
                else
                    this.PrepareToInsert();

            }
            else
            {

                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(OpResult), 0);

            }


        }

        #endregion


        #region "Eventos da Página"

        protected void Page_Load(object sender, EventArgs e)
        {

            this.Interface_LoadPage();

        }


        protected void btnSave_Click(object sender, EventArgs e)
        {

            // Salva o registro no banco
            this.Interface_SaveRegister();

        }


        protected void btnBack_Click(object sender, EventArgs e)
        {

            // Back button goes to the list page through the absolute path under BaseURL.
            string Url = this.MasterPage.BaseURL + "Seltefen/Admin/ClrCheckingAccountTypes/CheckingAccountTypesList.aspx";
            Response.Redirect(Url);

        }


        #endregion

    }
}
