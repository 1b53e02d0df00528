using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ProductsConditions_List : BaseSeltefenPage, IPaging, System.Web.SessionState.IRequiresSessionState
    {
        #region Default Methods
        //Controla a carga da lista da página
        private void Interface_LoadPos_ProductsConditionsList()
        {
            //Carregar a Lista
            Interface_LoadPos_ProductsConditionsList(1);
        }

        //Controla a carga da lista da página
        private void Interface_LoadPos_ProductsConditionsList(int pPage)
        {
            //Inicia o resultado da operação
            OperationResult result = new OperationResult();

            //Inicia o objeto de filtro
            DataFieldCollection fields = new DataFieldCollection();

            //Preencher o Objeto DataFields para o Where
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
            {
                // Filters are added only for boxes that are not blank, so an empty filter lists
                // all records; the text is passed untrimmed.
                fields.Add(PosProductsConditionsTd._PPC_CODE, txtID.Text);
            }

            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
            {
                fields.Add(PosProductsConditionsTd._PPC_DESCRIPTION, txtDescription.Text);
            }            
              
            //Pesquisa
            result = PosProductsConditions.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            // Verify List
            if (result.IsValid)
            {
                //Obter o objeto data da operação
                Data data = (Data)result.ReturnObject;

                //Associa o grid ao resulaset na tela
                grdPos_ProductsConditions.DataSource = data.dataTable;
                grdPos_ProductsConditions.DataBind();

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
                    //Carrega a lista
                    Interface_LoadPos_ProductsConditionsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, eMessageType.Error);
            }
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
            Interface_LoadPos_ProductsConditionsList();
        }

        protected void btnInsertPosProductsConditions_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_ProductsConditions_Form.aspx");
        }

        /// <summary>
        /// Hides the first column for every row type, header included, so header and data cells
        /// stay aligned.
        /// </summary>
        protected void grdPos_ProductsConditions_DataBound(object sender, GridViewRowEventArgs e)
        {
            //Não mostra a coluna Id
            e.Row.Cells[0].Visible = false;
        }

        protected void grdPos_ProductsConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // For "Edit" the command argument is the row index in the current page, not the
                // record code; the code is read from the row's hidRowId field.
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdPos_ProductsConditions.Rows[index];
                var hidRowId = (HiddenField)row.FindControl("hidRowId");

                string pMenssageURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/POSSys/Pos_ProductsConditions_Form.aspx?RowEditId=" + hidRowId.Value;
                Response.Redirect(pMenssageURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult result = new OperationResult();

                //Delete Register
                decimal codeRegister;

                // For "DeleteRow" the command argument must be the numeric record code; anything
                // that does not parse is reported as REGISTER_NON_EXISTS and nothing is deleted.
                if (decimal.TryParse(e.CommandArgument.ToString(), out codeRegister))
                {
                    //Dicionário de Dados
                    DataFieldCollection fields = new DataFieldCollection();

                    fields.Add(PosProductsConditionsTd._PPC_CODE, codeRegister);

                    //Delete
                    result = PosProductsConditions.Delete(LocalInstance.ConnectionInfo, fields);
                }
                else
                {
                    result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                // Verify Delete
                if (result.IsValid)
                {
                    // The list is reloaded from page 1 with the current filter boxes, so after a
                    // delete the grid does not stay on the page the user was on.
                    Interface_LoadPos_ProductsConditionsList();
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), eMessageType.Success);
                }
                else
                {
                    //Show Error Message
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages(), eMessageType.Error);
                }
            }
        }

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
            // The paging control's current page is used instead of the paging argument.
            Interface_LoadPos_ProductsConditionsList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
