using System;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    ///<summary>
    ///Description     : Pos Main Groups List
    ///</summary>

    public partial class Pos_MainGroups_List : BaseSeltefenPage, IPaging, System.Web.SessionState.IRequiresSessionState
    {
        #region Default Methods

        //Carregar Combo Status
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            // Item texts come from local resources so the filter appears in the user's language,
            // while the values "A" and "I" stay fixed because they are what is stored and
            // compared.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusInactive").ToString(), "I"));
        }

        //Controla a carga da lista da página
        private void Interface_LoadPos_MainGroupsList()
        {
            //Carregar a Lista
            Interface_LoadPos_MainGroupsList(1);
        }

        //Controla a carga da lista da página
        private void Interface_LoadPos_MainGroupsList(int pPage)
        {
            //Inicia o resultado da operação
            OperationResult result = new OperationResult();

            //Inicia o objeto de filtro
            DataFieldCollection fields = new DataFieldCollection();

            //Preencher o Objeto DataFields para o Where
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
            {
                fields.Add(PosMainGroupsTd._PMG_CODE, txtID.Text);
            }

            // "-1" is the "all" entry from LoadComboStatus, so no status filter is added for it.
            if (ddlStatus.SelectedValue != "-1")
                fields.Add(PosMainGroupsTd._PMG_STATUS, ddlStatus.SelectedValue);

            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
            {
                fields.Add(PosMainGroupsTd._PMG_SHORTDESC, txtDescription.Text);
            }

            if (!string.IsNullOrEmpty(txtLongDescription.Text.Trim()))
            {
                fields.Add(PosMainGroupsTd._PMG_LONGDESC, txtLongDescription.Text);
            }
              
            //Pesquisa
            result = PosMainGroups.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            // Verify List
            if (result.IsValid)
            {
                //Obter o objeto data da operação
                Data data = (Data)result.ReturnObject;

                //Associa o grid ao resulaset na tela
                grdPos_MainGroups.DataSource = data.dataTable;
                grdPos_MainGroups.DataBind();

                //Atualiza a paginação
                this.Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                //Show Error Message
                ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages(), eMessageType.Error);
            }
        }

        //Controla a carga das informações na tela
        private void Interface_LoadPage()
        {
            try
            {
                //Habilita o grid de lista
                HasGrid = true;

                //Cabeçalho
                LoadHeader();

                //Verify if is a postback
                if (!Page.IsPostBack)
                {
                    //Carregar Combo Status
                    LoadComboStatus();

                    //Carrega a lista
                    Interface_LoadPos_MainGroupsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, eMessageType.Error);
            }
        }

        //Traduzir Status
        protected void Status_Desciption(GridViewRow row)
        {
            // The status column is expected at cell index 4; if the grid columns are reordered
            // this index must change too. Values other than "A" or "I" are left as they are.
            if (row.Cells[4].Text == "A")
                row.Cells[4].Text = GetLocalResourceObject("StatusActive").ToString();
            else if (row.Cells[4].Text == "I")
                row.Cells[4].Text = GetLocalResourceObject("StatusInactive").ToString();
           
        }

        #endregion

        #region Page_Events

        protected void Page_Load(object sender, EventArgs e)
        {
            //Call Default Methods
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Carrega a Lista
            Interface_LoadPos_MainGroupsList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_MainGroups_Form.aspx");
        }


        protected void grdPos_MainGroups_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // For "Edit" the argument is the row index in the current page; the record code
                // used in the redirect comes from the row's hidRowId field.
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdPos_MainGroups.Rows[index];

                var hidRowId = (HiddenField)row.FindControl("hidRowId");

                string pMenssageURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/POSSys/Pos_MainGroups_Form.aspx?RowEditId=" + hidRowId.Value;
                Response.Redirect(pMenssageURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult result = new OperationResult();

                //Delete Register
                decimal codeRegister;

                // For "DeleteRow" the argument must parse as the numeric group code; otherwise
                // REGISTER_NON_EXISTS is reported and nothing is deleted.
                if (decimal.TryParse(e.CommandArgument.ToString(), out codeRegister))
                {
                    //Dicionário de Dados
                    DataFieldCollection fields = new DataFieldCollection();

                    fields.Add(PosMainGroupsTd._PMG_CODE, codeRegister);

                    //Delete
                    result = PosMainGroups.Delete(LocalInstance.ConnectionInfo, fields);
                }
                else
                {
                    result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                // Verify Delete
                if (result.IsValid)
                {
                    // Reloads from page 1 using the current filters, including the status combo,
                    // before the success message is shown.
                    Interface_LoadPos_MainGroupsList();
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), eMessageType.Success);
                }
                else
                {
                    //Show Error Message
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages(), eMessageType.Error);
                }
            }
        }

        protected void grdPos_MainGroups_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are translated, so the header text in cell 4 is never compared or
            // replaced.
            if (e.Row.RowType == DataControlRowType.DataRow)            
                Status_Desciption(e.Row);                           

            //Não mostra a coluna Id
            e.Row.Cells[0].Visible = false;
        }

        #endregion

        #region Methods

        protected void btnBack_Click(object sender, EventArgs e)
        {
            //Controla a votla para a tela de filtros
            GoBackPage();
        }

        #endregion

        #region Methods - Paging

        //Evento usado para mudar a grid para uma nova pagina. Neste metodo
        //e chamado o novo carregamento da mesma.
        public void PopulateSource(Data.Paging paging)
        {
            // Uses the paging control's current page rather than the paging argument, so the
            // filters in the boxes at that moment apply to the new page.
            Interface_LoadPos_MainGroupsList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
