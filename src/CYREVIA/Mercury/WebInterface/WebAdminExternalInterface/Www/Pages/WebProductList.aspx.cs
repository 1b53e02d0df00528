/*
 * Shows web products in a paged grid, filtered by description, short description, issuer and
 * application, and lets the user open a product for editing, create a new one or delete one. On
 * the first request Page_Load fills the issuer combo, then the application combo, and then loads
 * the grid at the paging control's current page. The application combo reads the issuer selection,
 * so the issuer combo must be filled first. Every grid load reads the filters from the controls at
 * that moment. The paging control reaches back through PopulateSource, the filter button restarts
 * at page 1, and a delete reloads in place.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region Referencias

    using System;
    using System.Data;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using System.Collections.Generic;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using Applications = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    #endregion

    /// <summary>
    /// Implementing IPaging lets the paging user control call PopulateSource when the user changes
    /// page.
    /// </summary>
    public class WebProductList : BaseSeltefenPage, IPaging, IRequiresSessionState
    {
        #region Controles

        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litShortDescription;
        protected TextBox txtShortDescription;
        protected Literal litIssuer;
        protected DropDownList ddlIssuer;
        protected Literal litApplication;
        protected DropDownList ddlApplication;
        protected Button btnFilter;
        protected Button btnInsert;
        protected GridView grdWebProduct;
        /// <summary>
        /// Its atualpage value is the page used by every reload that is not given an explicit page.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Metodos

        #region Private

        /// <summary>
        /// Metodo que carrega a combo de Issuer
        /// </summary>
        private void LoadComboIssuer()
        {
            DataFieldCollection dParams = new DataFieldCollection();

            // Items are cleared first so that repeated calls do not stack a second placeholder or
            // duplicate rows.
            this.ddlIssuer.Items.Clear();
            // With AppendDataBoundItems set, DataBind adds the issuers after the placeholder
            // instead of replacing it.
            this.ddlIssuer.AppendDataBoundItems = true;
            this.ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCLONG.Name;
            this.ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            // The value "-1" is the "no selection" sentinel that LoadComboApplication and the grid
            // filter test for.
            this.ddlIssuer.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // Only issuers with status "A" are listed.
            dParams.Add(TableDefinitions.IssuerTd._ISS_STATUS, "A");

            // ReturnObject is cast straight to DataTable, with no IsValid check on the result.
            this.ddlIssuer.DataSource = (DataTable)Issuer.List(dParams, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlIssuer.DataBind();
        }

        /// <summary>
        /// Metodo que carrega a combo de Application
        /// </summary>
        private void LoadComboApplication()
        {
            DataFieldCollection dParams = new DataFieldCollection();

            this.ddlApplication.Items.Clear();
            this.ddlApplication.AppendDataBoundItems = true;
            this.ddlApplication.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
            this.ddlApplication.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
            this.ddlApplication.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // With the placeholder selected, applications of every issuer are listed; otherwise
            // only those of the selected issuer are.
            if(this.ddlIssuer.SelectedValue != "-1")
              dParams.Add(TableDefinitions.ApplicationTd._ISS_ID, this.ddlIssuer.SelectedValue);

            this.ddlApplication.DataSource = (DataTable)Applications.List(dParams, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlApplication.DataBind();
        }

        /// <summary>
        /// Metodo que chama o método para listar os registros WebProduct,
        /// a partir da pagina atual.
        /// </summary>
        private void Interface_LoadWebProductList()
        {
            this.Interface_LoadWebProductList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Metodo que lista os registros WebProduct
        /// </summary>
        /// <param name="pPage">Pagina a ser carregada</param>
        private void Interface_LoadWebProductList(int pPage)
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection dParans = new DataFieldCollection();

            // Whitespace-only text adds no filter, but non-empty text is passed untrimmed, so "
            // abc " is sent with its spaces.
            if (!string.IsNullOrEmpty(this.txtDescription.Text.Trim()))
                dParans.Add(TableDefinitions.WebProductTd._WPD_DESC, this.txtDescription.Text);

            if(!string.IsNullOrEmpty(this.txtShortDescription.Text.Trim()))
                dParans.Add(TableDefinitions.WebProductTd._WPD_SHORTDESC, this.txtShortDescription.Text);

            // The issuer and application filters are each applied independently, only when their
            // combo is not on "-1".
            if (this.ddlIssuer.SelectedValue != "-1")
                dParans.Add(TableDefinitions.WebProductTd._ISS_ID, this.ddlIssuer.SelectedValue);

            if (this.ddlApplication.SelectedValue != "-1")
                dParans.Add(TableDefinitions.WebProductTd._APP_ID, this.ddlApplication.SelectedValue);

            // The page size comes from settings as text and is converted to int; a non-numeric
            // setting throws here.
            opResult = CYREVIA.Mercury.DataObjects.WebProduct.List(LocalInstance.ConnectionInfo, dParans, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (opResult.IsValid)
            {
                Data result = (Data)opResult.ReturnObject;

                this.grdWebProduct.DataSource = result.dataTable;
                this.grdWebProduct.DataBind();
                
                // The paging control is refreshed with the paging data returned alongside the
                // rows.
                this.Wuc_Paginacao1.Paging(result.paging);

                // The pager is hidden when the requested page has no rows, so an empty result
                // shows no page links.
                if(result.dataTable.Rows.Count == 0)
                  this.Wuc_Paginacao1.Visible = false;
                else
                  this.Wuc_Paginacao1.Visible = true;
            }
            else
            {
                // On failure the grid and pager keep whatever they last showed, and only an error
                // alert is raised.
                base.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Metodo que carrega os eventos do controles
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.MasterPage.AddJavaScript("Pages/WebProduct/WebProductList.js");
                base.HasGrid = true;

                base.LoadHeader();
                base.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // The combos and grid are filled only on the first request; postbacks rely on the
                // control state and on the handlers that reload.
                if (!Page.IsPostBack)
                {
                    this.LoadComboIssuer();
                    this.LoadComboApplication();
                    this.Interface_LoadWebProductList();
                }
            }
            catch (Exception ex)
            {
                // Any exception from setup or the first load is turned into an alert instead of an
                // error page.
                base.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Metodo de inicialização da tela
        /// </summary>
        /// <param name="sender">Objeto que chamo o evento</param>
        /// <param name="e">Argumentos do evento</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Método do evento Click do botão FILTER
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Filters take effect only here or on paging; changing a field alone does not reload
            // the grid. A new filter starts again from the first page.
            this.Interface_LoadWebProductList(1);
        }

        /// <summary>
        /// Método do evento Click do botão INSERT
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Redirecting without RowEditId opens the form for a new product.
            Response.Redirect("WebProductForm.aspx");
        }

        /// <summary>
        /// Eventos do click do grid
        /// </summary>
        protected void grdWebProduct_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string caminhoForm;
            int cod_linha;
            GridViewRow grdAlterarRow;
            HiddenField hidIdLinha;

            decimal intId;
            OperationResult opResult;
            DataFieldCollection dParams;

            if (e.CommandName == "Edit")
            {
                // For "Edit" the command argument is the row index within the current grid page,
                // used to reach the row's hidden hidRowId field.
                cod_linha = Convert.ToInt32(e.CommandArgument);
                grdAlterarRow = grdWebProduct.Rows[cod_linha];
                hidIdLinha = (HiddenField)grdAlterarRow.FindControl("hidRowId");
                // The product id is taken from the hidden field, not the argument, and passed to
                // the form as RowEditId.
                caminhoForm = base.MasterPage.BaseURL + "Seltefen/WebProduct/WebProductForm.aspx?RowEditId=" + hidIdLinha.Value;
                Response.Redirect(caminhoForm);
            }
            else if (e.CommandName == "DeleteRow")
            {
                opResult = new OperationResult();

                // For "DeleteRow" the argument is the product id itself; a non-numeric argument
                // records an exception for the error branch below.
                if (decimal.TryParse(e.CommandArgument.ToString(), out intId))
                {
                    dParams = new DataFieldCollection();
                    dParams.Add(TableDefinitions.WebProductTd._WPD_ID, intId);
                    opResult = CYREVIA.Mercury.DataObjects.WebProduct.Delete(dParams, LocalInstance.ConnectionInfo);
                }
                else
                {
                    opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (opResult.IsValid)
                {
                    // The list reloads at the current page with the current filter fields, or at the
                    // previous page when the current one has become empty.
                    int currentPage = this.Wuc_Paginacao1.atualpage;
                    this.Interface_LoadWebProductList();
                    // Example: deleting the only row on page 3 reloads page 3 empty, then loads
                    // page 2.
                    if (this.grdWebProduct.Rows.Count == 0 && currentPage > 1)
                        this.Interface_LoadWebProductList(currentPage - 1);
                    base.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    base.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Metodo que controla todos os eventos do Grid
        /// </summary>
        protected void grdWebProduct_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            ImageButton imbDelete;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // Returning false from the confirm dialog stops the client click from posting
                // back, so a cancelled delete never reaches RowCommand.
                imbDelete.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        /// <summary>
        /// Evento SelectedIndexChanged da combo de Issuer
        /// </summary>
        protected void ddlIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilding the application list resets it to the placeholder, but the grid is not
            // reloaded until Filter or paging.
            this.LoadComboApplication();
        }
        #endregion

        #region Interface Methods

        /// <summary>
        /// Context.Profile is cast to DefaultProfile, so a different profile type there would throw
        /// on access.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)base.Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return base.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The paging argument is ignored; the page is read from the paging control, which is
        /// expected to have updated atualpage already.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadWebProductList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

        #endregion
    }
}
