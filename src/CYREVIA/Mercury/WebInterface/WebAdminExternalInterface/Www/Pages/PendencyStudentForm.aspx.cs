using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Data;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /* 
     * Esta tela destina-se à inserção de pendências dos alunos que estiverem cursando uma faculdade
     * Deve somente ser preenchido com o número de inscrição para que o sistema possa mostrar
     * o aluno que está inscrito baseado no número, e insira as pendências para o mesmo.
     * O dropdownlist mostra as pendencias que podem ser selecionadas e o GridView
     * mostra as pendências do aluno baseado em seu número de inscrição.
     */

    public partial class PendencyStudentForm : BaseSeltefenPage
    {
        #region PROPERTIES
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)base.Context.Profile;
            }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return base.Context.ApplicationInstance;
            }
        }

        #endregion

        #region  FUNCTIONS

        private void LoadUserPendings()
        {
            DataFieldCollection parms = new DataFieldCollection();
            
            // ViewState["id"] is only set by a successful search, so a typed number without a
            // search throws a NullReferenceException here.
            if (!string.IsNullOrEmpty(txtInscricao.Text))
            {
                parms.Add(CYREVIA.Mercury.DataObjects.DataObjectsTd.PreRegistrationStudentTd._USR_ID, ViewState["id"].ToString());

                OperationResult res = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.ListPendingDocs(LocalInstance.ConnectionInfo, parms);
                
                if(res.IsValid)
                {
                    gdvPendencia.DataSource = res.ReturnObject;
                    gdvPendencia.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(res), 0);
                }
            }
        }

        /*
         * Esse método lista as pendências e o coloca na combobox
         */

        private void LoadPendings()
        {
            DataFieldCollection parms = new DataFieldCollection();

            OperationResult res = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PendingDoc.List(LocalInstance.ConnectionInfo, parms);

            if (res.IsValid)
            {
                ddlPendencia.DataSource = res.ReturnObject;
                ddlPendencia.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.PendingDocTd._PEND_ID.Name;
                ddlPendencia.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.PendingDocTd._PEND_DESCRIPTION.Name;
                ddlPendencia.DataBind();
                // The blank "Selecione" entry sits at index 0; its empty value makes the insert
                // skip the PEND_ID parameter.
                ddlPendencia.Items.Insert(0, new ListItem("Selecione", ""));
            }
            else
            {
                MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(res), 0);
            }
        }

        private void InterfaceLoadPage()
        {
            LoadPendings();
            // The panel stays hidden until a search finds a student, so the grid and insert
            // controls only appear after an id is in ViewState.
            pnlPendencia.Visible = false;
        }

        #endregion

        #region EVENTS

        /* 
         * Event de page_load onde carrega a combobox de pendências
         */

        protected void Page_Load(object sender, EventArgs e)
        {
            base.HasGrid = true;
            base.HasMaskedInput = true;
            base.HasJQueryAlert = true;

            /* Atualiza o cabeçalho da página */
            base.LoadHeader();
            
            if (!Page.IsPostBack)
            {
                InterfaceLoadPage();
            }
        }

        /* Evento do botão de palisa onde carregas os nome do aluno que é referente ao número de inscrição */

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            decimal RegNumber;
            // Text that is not a number is ignored without any message.
            if (decimal.TryParse(txtInscricao.Text, out RegNumber))
            {
                try
                {
                    /* Instancia a classe de usuário e carrega o reg number */
                    CYREVIA.Mercury.Library.Class.User User = new CYREVIA.Mercury.Library.Class.User(RegNumber);

                    /* Verifica se o usuário é um estudante válido */
                    if (User.HasUserType(2))
                    {
                        // The box is briefly enabled before its text is set and then locked, so
                        // the name shows as read-only.
                        txtAluno.Enabled = true;
                        txtAluno.Text = User.USR_NAME.ToString();
                        txtAluno.Enabled = false;

                        // The id is kept in ViewState so later postbacks on this page act on the
                        // same student.
                        ViewState["id"] = User.USR_ID.ToString();

                        pnlPendencia.Visible = true;

                        LoadUserPendings();
                    }
                    else //Não é estudante
                    {
                        MasterPage.JavaScriptAlert("Usuário não possui o tipo Estudante", 1);
                    }
                }
                catch
                {
                    MasterPage.JavaScriptAlert("Registro não encontrado!", 1);
                }
            }
        }

        /* Evento do botão de inserir pendência onde insere no banco a pendência do aluno */

        protected void btnInserirPend_Click(object sender, EventArgs e)
        {
            DataFieldCollection parms = new DataFieldCollection();

            // The id comes from the last search, not from the current box text; a changed number
            // without a new search still saves for the earlier student.
            if (!string.IsNullOrEmpty(txtInscricao.Text)) parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTd._USR_ID, ViewState["id"].ToString());
            if (!string.IsNullOrEmpty(ddlPendencia.SelectedValue)) parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.PendingDocTd._PEND_ID, ddlPendencia.SelectedValue);
            
            // New links are saved as Active; removal on the grid reuses SavePendingDocs with
            // Inactive rather than deleting the row.
            parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsersXPendingDocsTd._USRPD_STATUS, RegStatus.Active);
            parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsersXPendingDocsTd._USRPD_REGUSER, SessionUser.Name);

            OperationResult res = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.SavePendingDocs(LocalInstance.ConnectionInfo, parms);
            
            if(res.IsValid)
            {
                MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(res), 1);
                LoadUserPendings();
            }
            else
            {
                MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(res), 0);
            }
        }

        #region Grid

        /* Evento de editar do grid que na verdade excluirá a pendência da tabela de pendência do aluno */

        protected void gdvPendencia_RowEditing(object sender, GridViewEditEventArgs e)
        {
            
            GridView gType = sender as GridView;
            // The grid's DataKeys must hold USRPD_ID, since that key is sent as the record to
            // deactivate.
            DataKey Key = gType.DataKeys[e.NewEditIndex];
            if (Key != null)
            {
                // The Edit command acts as a removal: the row is marked Inactive and the grid is
                // reloaded instead of entering edit mode.
                int USRPD_ID = Convert.ToInt32(Key.Value);
                DataFieldCollection parms = new DataFieldCollection(); 
                parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsersXPendingDocsTd._USRPD_ID, USRPD_ID);
                parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsersXPendingDocsTd._USRPD_STATUS, RegStatus.Inactive);
                
                OperationResult res = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.SavePendingDocs(LocalInstance.ConnectionInfo,parms);
                
                if (res.IsValid)
                {
                    MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(res), 1);
                    LoadUserPendings();
                }
                else
                {
                    MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(res), 0);
                }
            }
        }

        /* Evento do gridview individual do aluno onde aciona a tela para confirmar exclusão da pendência */
        
        protected void gdvPendencia_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            ImageButton imb2;

            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:
                    imb2 = (ImageButton)e.Row.FindControl("ibtnEdit");
                    // The browser confirm runs before the postback; choosing Cancel stops the
                    // removal.
                    imb2.OnClientClick = "return confirm('Deseja excluir essa pendência?');";
                    break;
            }
        }

        #endregion

        /* Evento de limpar que fecha o painel e deixa tudo em branco */

        protected void btnLimpar_Click(object sender, EventArgs e)
        {
            txtInscricao.Text = string.Empty;
            txtAluno.Text = string.Empty;
            // ViewState["id"] is kept, so the student from the last search stays set until a new
            // search.
            pnlPendencia.Visible = false;
        }

        #endregion

    }
}
