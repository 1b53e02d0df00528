using System;
using System.Data;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Description     : Pos Receipt Text Form
    /// </summary>

    public partial class Pos_ReceiptText_Form : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Methods

        #region Default Methods
        //Carregar Combo Status
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem("Todos", "-1"));
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        //Controla a carga das informações na tela
        private void Interface_LoadPage()
        {
            // Any exception while loading is shown as an error alert rather than breaking the
            // page.
            try
            {
                //Load Header
                LoadHeader();

                //Verify if is a postback
                if (!Page.IsPostBack)
                {
                    //Load Combo Status
                    LoadComboStatus();

                    //Painel de Edição de Registros
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, eMessageType.Error);
            }
        }

        //Carrega a tela em modo de edição
        private void LoadEditMode()
        {
            bool isEdit;

            // A missing or empty RowEditId opens the page in insert mode; any other value is taken
            // as the line number to edit.
            if ((Request.QueryString["RowEditId"] == null) || (string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                isEdit = false;
                this.hidRowEditId.Value = 0.ToString();
            }
            else
            {
                isEdit = true;
                this.gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();

                this.hidRowEditId.Value = this.gRowEditId.ToString();
            }

            if (isEdit == true)
                //Preparar a tela para atualizar
                PrepareToUpdate();
            else
                //Preparar a tela para inserir
                PrepareToInsert();
        }

        //Método para preparar a tela para inserir
        private void PrepareToInsert()
        {
            //Ajustar o caption para [inserir]
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            //Deixar todos os campos em branco
            this.txtID.Text = string.Empty;
            this.txtText.Text = string.Empty;
            this.ddlStatus.ClearSelection();
            this.ddlStatus.Enabled = true;
            this.rblHeaderFooterFlag.ClearSelection();

            // Index 1 is "Ativo" in the order LoadComboStatus adds items, so a new line always
            // starts active; disabling the list afterwards keeps staff from changing it on insert.
            this.ddlStatus.SelectedIndex = 1;
            this.ddlStatus.Enabled = false;
        }

        //Método para preparar a tela para atualizar
        private void PrepareToUpdate()
        {
            // The receipt is the one the list passes (PosReceiptID); a non-numeric value throws here
            // and the alert in Interface_LoadPage shows the exception message.
            decimal vPosReceiptCode = Convert.ToDecimal(Request.QueryString["PosReceiptID"].ToString());

            //Ajustar o caption para [alterar]
            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            //Filtrar os dados pelo ID
            DataFieldCollection fields = new DataFieldCollection();

            // The receipt code comes from PosReceiptID and the line number from RowEditId.
            fields.Add(PosReceiptTd._PR_CODE, vPosReceiptCode);
            fields.Add(PosReceiptTextTd._PRT_LINENBR, this.gRowEditId);

            OperationResult result = PosReceiptText.List(LocalInstance.ConnectionInfo, fields);

            // Verify List
            if (result.IsValid)
            {
                //Convert To Data Table
                DataTable data = (DataTable)result.ReturnObject;

                //Check Count
                if (data.Rows.Count > 0)
                {
                    //Preecher os campos da tela
                    this.txtID.Text = data.Rows[0][PosReceiptTextTd._PRT_LINENBR.Name].ToString();
                    this.txtText.Text = data.Rows[0][PosReceiptTextTd._PRT_TEXT.Name].ToString();
                    this.ddlStatus.SelectedValue = data.Rows[0][PosReceiptTextTd._PRT_STATUS.Name].ToString();

                    // Header and footer are read one after the other, so if both flags are "1" the
                    // footer check runs last and "Footer" ends up selected.
                    if (data.Rows[0][PosReceiptTextTd._PRT_HEADERFLAG.Name].ToString() == "1")                     
                        this.rblHeaderFooterFlag.SelectedValue = "Header";
        

                    if (data.Rows[0][PosReceiptTextTd._PRT_FOOTERFLAG.Name].ToString() == "1")
                        this.rblHeaderFooterFlag.SelectedValue = "Footer";


                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), eMessageType.Success);
                }
            }
            else
            {
                //Show Error Message
                ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages(), eMessageType.Error);
            }
        }

        //Método para salvar o registro
        private void Interface_SaveRegister()
        {
            OperationResult result;

            //Preencher o Objeto DataFields
            DataFieldCollection fields = new DataFieldCollection();

            fields.Add(PosReceiptTextTd._PRT_TEXT, this.txtText.Text);

            if (ddlStatus.SelectedValue.ToString() != "-1")
                fields.Add(PosReceiptTextTd._PRT_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                fields.Add(PosReceiptTextTd._PRT_STATUS, null);

            // The radio list allows one choice, so at most one of the header and footer flags is
            // saved as 1; with nothing selected both are saved as 0.
            if (rblHeaderFooterFlag.SelectedValue.ToString() == "Header")
                fields.Add(PosReceiptTextTd._PRT_HEADERFLAG, 1);
            else
                fields.Add(PosReceiptTextTd._PRT_HEADERFLAG, 0);

            if (rblHeaderFooterFlag.SelectedValue == "Footer")
                fields.Add(PosReceiptTextTd._PRT_FOOTERFLAG, 1);
            else
                fields.Add(PosReceiptTextTd._PRT_FOOTERFLAG, 0);

            fields.Add(PosReceiptTextTd._PRT_REGDATE, DateTime.Now);
            fields.Add(PosReceiptTextTd._PRT_REGUSER, SessionUser.TruncName);

            //Verifica o escopo de ação
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                //Atualiza o registro
                fields.Add(PosReceiptTextTd._PRT_LINENBR, hidRowEditId.Value.DBToDecimal());

                result = PosReceiptText.Update(LocalInstance.ConnectionInfo, fields);

            }
            else
            {
                //Insere o registro
                result = PosReceiptText.Insert(LocalInstance.ConnectionInfo, fields);
            }

            // Verify Operation
            if (result.IsValid)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), eMessageType.Success);

                //Limpa a tela para inserir um próximo registro
                this.hidRowEditId.Value = 0.ToString();
                PrepareToInsert();
            }
            else
            {
                //Show Error Message
                ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages(), eMessageType.Error);
            }
        }

        #endregion

        #endregion

        #region Page_Events

        protected void Page_Load(object sender, EventArgs e)
        {
            //Call Default Methods
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            //Controla a votla para a tela de filtros
            GoBackPage();
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Set only in LoadEditMode on the first request; on postbacks it keeps its default of
        /// zero, so saving relies on hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;
        #endregion
    }
}
