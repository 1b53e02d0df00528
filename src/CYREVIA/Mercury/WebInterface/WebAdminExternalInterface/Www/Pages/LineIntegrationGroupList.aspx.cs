/*
 * Drives a search page for line integration groups: it filters by id, description and status,
 * shows ten groups per page in a grid and links each row to the edit form. The first request fills
 * the status combo and shows page 1. The Filter button reloads page 1 with the current filters,
 * and the paging control calls PopulateSource to load the page it holds. Every load reads the
 * filter controls afresh, so a page change uses whatever they contain at that moment. Insert and
 * Edit both send the user to LineIntegrationGroupForm, and Edit passes the group id in RowEditId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using Global = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Description: Consulta de Grupos de Integrações de Linhas
    /// </summary>
    /// 
    public class LineIntegrationGroupList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        protected System.Web.UI.WebControls.Button btnInsertLineIntegrationGroup;
        protected System.Web.UI.WebControls.Literal litID;
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.Literal litDescription;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Literal litStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.Button btnFilter;
        protected System.Web.UI.WebControls.GridView grdLineIntegrationGroup;
        protected uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        protected System.Web.Profile.DefaultProfile Profile { get { return ((System.Web.Profile.DefaultProfile)this.Context.Profile); } }

        protected System.Web.HttpApplication ApplicationInstance { get { return (this.Context.ApplicationInstance); } }

        /// <summary>
        /// Description: Controlar carregamento da página 
        /// </summary>
        private void Interface_LoadPage()
        {

            try
            {
                // Both flags are set on every request, before LoadHeader runs.
                base.HasGrid = true;
                base.HasMaskedInput = true;

                base.LoadHeader();

                // Only the first request fills the combo and shows the first page; later requests
                // reload the grid only through Filter or paging.
                if (!this.Page.IsPostBack)
                {

                    LoadComboStatus();
                    Interface_LoadLineIntegrationGroupList(1);

                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Description: Carregar uma lista de Grupos de Integrações de Linhas
        /// </summary>
        private void Interface_LoadLineIntegrationGroupList(int pPage)
        {

            OperationResult objOpRes = new OperationResult();

            try
            {

                // Only non-empty filters are sent. The description is uppercased, as the form does
                // when it saves. An empty status choice leaves status out, so groups of both
                // statuses are listed.
                DataFieldCollection objDataInfo = new DataFieldCollection();
                if (!String.IsNullOrEmpty(txtID.Text))
                {
                    objDataInfo.Add(Global.LineIntegrationGroupsTd._LIG_ID, txtID.Text);
                }
                if (!String.IsNullOrEmpty(txtDescription.Text))
                {
                    objDataInfo.Add(Global.LineIntegrationGroupsTd._LIG_DESC, txtDescription.Text.ToUpper());
                }

                if (!string.IsNullOrEmpty(this.ddlStatus.SelectedValue))
                {
                    objDataInfo.Add(Global.LineIntegrationGroupsTd._LIG_STATUS, this.ddlStatus.SelectedValue);
                }
                //Pesquisa
                objOpRes = LineIntegrationGroups.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, objDataInfo, pPage, 10);

                // Page pPage was requested with a page size of 10.
                if (objOpRes.IsValid)
                {

                    CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)objOpRes.ReturnObject;

                    // The grid binds the table inside the returned Data object, and the pager
                    // receives the paging part of the same object.
                    this.grdLineIntegrationGroup.DataSource = data.dataTable;
                    this.grdLineIntegrationGroup.DataBind();

                    // The pager is hidden when the page has no rows, but it still receives the
                    // returned paging data.
                    this.Wuc_Paginacao1.Visible = (data.dataTable.Rows.Count > 0 ? true : false);
                    this.Wuc_Paginacao1.Paging(data.paging);

                }
                else
                {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(objOpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }

            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }


        /// <summary>
        /// Description: Carrega o ComboBox de Status com os dados disponíveis
        /// </summary>
        private void LoadComboStatus()
        {

            try
            {
                this.ddlStatus.Items.Clear();

                // The first option has an empty value and stands for no status filter.
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));

            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        protected void grdLineIntegrationGroup_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // Only the Edit command is handled.
            if (e.CommandName == "Edit")
            {
                // CommandArgument must be a numeric group id; it is passed to the form as
                // RowEditId.
                int rowID = Convert.ToInt32(e.CommandArgument);
                
                string url = ((MasterPages.BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupForm.aspx?RowEditId=" + rowID.ToString();

                Response.Redirect(url);

            }
        }

        protected void grdLineIntegrationGroup_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {

            try
            {

                // Header and footer rows are skipped.
                if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
                {
                    
                    // Cell index 2 is taken as the status column. Stored Active or Inactive codes
                    // are replaced with their localized labels, and any other text is left as is.
                    if (e.Row.Cells[2].Text == RegStatus.Active.ToString())
                    {
                        e.Row.Cells[2].Text = base.GetLocalResourceObject("status_A").ToString();
                    }
                    else if (e.Row.Cells[2].Text == RegStatus.Inactive.ToString())
                    {
                        e.Row.Cells[2].Text = base.GetLocalResourceObject("status_I").ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts again at page 1.
            Interface_LoadLineIntegrationGroupList(1);
        }

        protected void btnInsertLineIntegrationGroup_Click(object sender, EventArgs e)
        {
            // Opening the form without RowEditId puts it in insert mode.
            string url = ((MasterPages.BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupForm.aspx";

            Response.Redirect(url);
        }

        #region IPaging Members

        /// <summary>
        /// Controla a página selecionada em outra camada de apresentação
        /// </summary>
        /// <param name="paging">Informações de Paginação</param>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // Loads the page number held by the paging control rather than reading it from the
            // paging argument, using the current filter values.
            Interface_LoadLineIntegrationGroupList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion
    }

}
