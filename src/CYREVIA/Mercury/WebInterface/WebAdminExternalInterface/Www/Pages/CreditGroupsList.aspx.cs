/*
 * Code-behind for the credit group search page, with a filter by description and classification, a
 * paged GridView of results, and links to the form page for inserting or editing. The first
 * request fills the classification filter and shows the current page. The filter button restarts
 * at page 1, and the paging user control calls back through IPaging.PopulateSource to reload its
 * current page. Each load reads the filter controls again, so results follow what is entered at
 * that moment. A row opens for editing by passing the text of its first cell as RowEditId to the
 * form.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Data;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Web.Profile;
using System.Web.UI.WebControls.WebParts;


using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CreditGroupsList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Same as the form's classification list, but passes true to ClrCreditClassType.LoadCombo.
        /// </summary>
        private void LoadComboCreditClassType()
        {
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                ddlClassification.Items.Clear();
                ddlClassification.AppendDataBoundItems = true;
                ddlClassification.DataValueField = "CLRCCT_ID";
                ddlClassification.DataTextField = "CLRCCT_DESC";
                ddlClassification.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlClassification.DataSource = (DataTable)ClrCreditClassType.LoadCombo(LocalInstance.ConnectionInfo, true).ReturnObject;
                ddlClassification.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Reloads the grid at the page the paging control currently holds.
        /// </summary>
        private void Interface_LoadCreditGroupsList()
        {
            //PREENCHE O GRID
            Interface_LoadCreditGroupsList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Filters only on what is filled in: an empty description and the "-1" placeholder are
        /// left out. Page size comes from settings. The ReturnObject here is a Data object that
        /// carries both the table and the paging information.
        /// </summary>
        private void Interface_LoadCreditGroupsList(int pPage)
        {
            OperationResult retorno = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                if (!string.IsNullOrEmpty(txtDesc.Text))
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC, txtDesc.Text);
                }

                if (ddlClassification.SelectedValue != "-1")
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID, ddlClassification.SelectedValue);
                }

                //INVOCANDO O MÉTODO DE SERVIÇO EM REGRA DE NEGÓCIO
                retorno = ClrCreditGroups.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                //CONFIGURA O GRID CASO A OPERAÇÃO TENHA SUCESSO
                if (retorno.IsValid)
                {
                    Data datatable = (Data)retorno.ReturnObject;
                    grdCreditGroup.DataSource = datatable.dataTable;
                    grdCreditGroup.DataBind();

                    // The pager is hidden when the requested page has no rows. Otherwise it gets
                    // the paging information to draw its links.
                    if (datatable.dataTable.Rows.Count > 0)
                    {
                        Wuc_Paginacao1.Visible = true;
                        Wuc_Paginacao1.Paging(datatable.paging);
                    }
                    else
                    {
                        Wuc_Paginacao1.Visible = false;
                    }
                }
                else
                {
                    // On failure the grid keeps whatever it last showed.
                    MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(retorno), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                //CONFIGURAÇÕES INICIAIS DA PAGINA
                HasGrid = true;
                HasValidation = true;
                LoadHeader();

                // On postbacks the grid is not reloaded here; the filter button or the pager
                // handler reloads it.
                if (!Page.IsPostBack)
                {
                    LoadComboCreditClassType();
                    Interface_LoadCreditGroupsList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// For "Edit" the CommandArgument is the row index, and the first cell must contain the
        /// record id. For example, index 2 with Cells[0] "15" redirects to
        /// CreditGroupsForm.aspx?RowEditId=15.
        /// </summary>
        protected void grdCreditGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "Edit")
                {
                    string url;
                    int index = Convert.ToInt32(e.CommandArgument);

                    GridViewRow row = grdCreditGroup.Rows[index];
                    url = MasterPage.BaseURL + "Seltefen/Admin/ClrCreditGroups/CreditGroupsForm.aspx" + "?RowEditId=" + row.Cells[0].Text;
                    Response.Redirect(url);
                }
            }
            catch(Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void grdCreditGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Only data rows have their fourth cell parsed as a date and reformatted with the
                // configured output format. A value that does not parse is caught and shown as an
                // alert.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //FORMATA DATAS
                    e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                }
            }
            catch(Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }        

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Restarts at page 1 so that a narrower filter does not ask for a page beyond the new
        /// result count.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadCreditGroupsList(1);
        }

        /// <summary>
        /// Opens the form without RowEditId, which puts it in insert mode.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                //NAVEGAÇÃO PARA TELA DE INSERIR
                string s_URL = MasterPage.BaseURL + "Seltefen/Admin/ClrCreditGroups/CreditGroupsForm.aspx";
                Response.Redirect(s_URL);
            }
            catch(Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Called by the paging control. It reloads using Wuc_Paginacao1.atualpage rather than the
        /// paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadCreditGroupsList(Wuc_Paginacao1.atualpage);
        }
    }
}
