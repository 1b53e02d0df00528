/*
 * Shows web content records in a paged grid that can be filtered by code, description, group and
 * type. On the first request it fills the group and type dropdowns and loads the grid. After that,
 * the filter button, a successful delete and the pager's PopulateSource callback all reload
 * through Interface_LoadWebContentList, reading the pager's atualpage. That method builds the
 * filter from the current inputs and falls back to page 1 when the requested page comes back
 * empty. The Edit and Insert actions leave the page by redirecting to the content form.
 */
#region .NET Base Class Namespace Imports

using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;

#endregion

#region Custom Namespace Imports

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

using WebLocalInstance = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;
using CYREVIA.Mercury.DataObjects;
using TableDef = CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebContentList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {

        #region Interface

        /// <summary>
        /// LoadComboGroup
        /// </summary>
        private void LoadComboGroup()
        {
            // Only groups with WCG_STATUS "A" are listed, unlike the type dropdown, which gets an
            // empty filter.
            DataFieldCollection FieldList = new DataFieldCollection();

            ddlGroup.Items.Clear();
            // Clearing first and appending data-bound items keeps the "-1" placeholder added below
            // at the top, with no duplicates if the method runs again.
            ddlGroup.AppendDataBoundItems = true;
            ddlGroup.DataValueField = "WCG_ID";
            ddlGroup.DataTextField = "WCG_DESC";
            // The "-1" value is the sentinel that Interface_LoadWebContentList treats as "no group
            // filter".
            ddlGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            FieldList.Add(TableDef.WebContentGroupTd._WCG_STATUS, "A");
            ddlGroup.DataSource = (DataTable)WebContentGroup.List(FieldList, WebLocalInstance.ConnectionInfo).ReturnObject;
            ddlGroup.DataBind();
        }
        /// <summary>
        /// LoadComboType
        /// </summary>
        private void LoadComboType()
        {
            DataFieldCollection FieldList = new DataFieldCollection();

            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            // Column names come from the table definitions here, while the group dropdown uses
            // string literals.
            ddlType.DataValueField = TableDef.WebContentTypeTd._WCT_ID.Name;
            ddlType.DataTextField = TableDef.WebContentTypeTd._WCT_DESC.Name;
            ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlType.DataSource = (DataTable)WebContentType.List(FieldList, WebLocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// Carrega a grade de conteúdos
        /// </summary>
        private void Interface_LoadWebContent()
        {
            // Reloads the page the pager currently shows, so filtering or deleting keeps the user
            // on that page number rather than returning to the first, unless that page is now empty.
            Interface_LoadWebContentList(Wuc_Paginacao1.atualpage);
        }
        /// <summary>
        /// Carrega a grade de conteúdos da página informada
        /// </summary>
        private void Interface_LoadWebContentList(int pPage)
        {
            Data cData;
            OperationResult OpResult = new OperationResult();
            DataFieldCollection Fields = new DataFieldCollection();

            // Each criterion is added only when its input is non-empty or not the "-1"
            // placeholder. An untouched form sends an empty filter collection.
            if (txtDesc.Text != string.Empty)
                Fields.Add(TableDef.WebContentTd._WC_DESC, this.txtDesc.Text);

            if (txtCod.Text != string.Empty)
                Fields.Add(TableDef.WebContentTd._WC_ID, this.txtCod.Text);

            if (ddlGroup.SelectedValue != "-1")
                Fields.Add(TableDef.WebContentTd._WCG_ID, this.ddlGroup.SelectedValue);

            if (ddlType.SelectedValue != "-1")
                Fields.Add(TableDef.WebContentTd._WCT_ID, this.ddlType.SelectedValue);

            // Convert.ToInt32 throws if the PageSize setting is not numeric. Such an exception is
            // caught by Interface_LoadPage only on the first load.
            OpResult = WebContent.List(WebLocalInstance.ConnectionInfo, Fields, pPage, Convert.ToInt32(WebLocalInstance.ValidatedSettings.PageSize));

            if (OpResult.IsValid)
            {
                cData = (Data)OpResult.ReturnObject;

                grdWebContent.DataSource = cData.dataTable;
                grdWebContent.DataBind();

                //Verifica se trouxe registro, caso contrario não exibe a barra,
                //caso exista mais de uma página lança os dados na barra para controle
                if (cData.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Visible = true;
                    // Passes the result's paging data to the pager so it can draw its page links.
                    Wuc_Paginacao1.Paging(cData.paging);
                }
                else if (pPage > 1)
                {
                    // For example, deleting the only row on page 3 leaves page 3 empty, so the
                    // grid reloads page 1. The recursion stops because the second call has pPage 1
                    // and reaches one of the other branches.
                    Interface_LoadWebContentList(1);
                }
                else
                {
                    // No rows on page 1 means nothing matched, so the pager is hidden.
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                //Exibe Mensagens de Erro
                ((BaseMaster)base.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(OpResult), 0);
            }
        }
        /// <summary>
        /// Métodos que carregam a página.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Scripts are registered on every request, while dropdowns and grid load only on
                // the first. Reloading the dropdowns on a postback would clear them and lose the
                // selections the filter reads.
                base.HasGrid = true;
                this.LoadHeader();
                base.MasterPage.AddJavaScript("Pages/WebContent/WebContentList.js");
                base.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    this.LoadComboGroup();
                    this.LoadComboType();
                    this.Interface_LoadWebContent();
                }

            }
            catch (Exception ex)
            {
                // Level 0 is the value this page passes with error messages; level 1 goes with
                // success messages.
                base.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        #endregion

        #region Page Events

        /// <summary>
        /// Método que executa os comandos dos botões que estão dentro do grid.
        /// </summary>
        protected void grdWebContent_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string Url;
            int Codigo;
            decimal Code;
            OperationResult opResult;
            DataFieldCollection FieldList;


            if (e.CommandName == "Edit")
            {
                // ToInt32 throws on a non-numeric argument, unlike the delete branch, which uses
                // TryParse.
                Codigo = Convert.ToInt32(e.CommandArgument);
                Url = base.MasterPage.BaseURL + "Seltefen/WebContent/WebContentForm.aspx?RowEditId=" + Codigo;
                Response.Redirect(Url);
            }

            //Verifica se o botão “Excluir” da grid foi acionado
            if (e.CommandName == "DeleteRow")
            {
                opResult = new OperationResult();

                // If the argument does not parse as a decimal, Delete is never called and the
                // result is given an operation exception instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out Code))
                {
                    FieldList = new DataFieldCollection();
                    FieldList.Add(TableDef.WebContentTd._WC_ID, Code);
                    // The ID is sent together with the current time and the session user's
                    // truncated name.
                    FieldList.Add(TableDef.WebContentTd._WC_REGDATE, DateTime.Now);
                    FieldList.Add(TableDef.WebContentTd._WC_REGUSER, base.SessionUser.TruncName);
                    opResult = WebContent.Delete(WebLocalInstance.ConnectionInfo, FieldList);
                }
                else
                {
                    opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                // The grid is reloaded before the alert, so the deleted row is already gone when
                // the message shows.
                if (opResult.IsValid)
                {
                    //Carrega a listagem
                    this.Interface_LoadWebContent();

                    //Exibe a Mensagem de sucesso
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(Extensions.GetOperationMessages(opResult), 1);
                }
                else
                {
                    //Exibe Mensagens de Erro
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(opResult), 0);
                }
                
            }
        }

        /// <summary>
        /// Método que e lançado a cada linha de dados do grid. Utilizado para formatar as datas e
        /// inserir a confirmação no botão de exclusão.
        /// </summary>
        protected void grdWebContent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataRowView dataRowView;
            ImageButton imgDelete;

            // Header and footer rows have no DataItem or imgDelete button, so only data rows are
            // formatted.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                dataRowView = ((DataRowView)e.Row.DataItem);

                // Cells 2 and 3 depend on the grid's column order in the markup. Null dates keep
                // whatever text was bound.
                if (dataRowView[TableDef.WebContentTd._WC_STARTDATE.Name] != DBNull.Value)
                    e.Row.Cells[2].Text = Convert.ToDateTime(dataRowView[TableDef.WebContentTd._WC_STARTDATE.Name]).ToString(WebLocalInstance.ValidatedSettings.DateOutPut);

                if (dataRowView[TableDef.WebContentTd._WC_ENDDATE.Name] != DBNull.Value)
                    e.Row.Cells[3].Text = Convert.ToDateTime(dataRowView[TableDef.WebContentTd._WC_ENDDATE.Name]).ToString(WebLocalInstance.ValidatedSettings.DateOutPut);

                imgDelete = (ImageButton)e.Row.FindControl("imgDelete");
                // If the user cancels, confirm returns false and the postback is stopped, so
                // grdWebContent_RowCommand never receives DeleteRow.
                imgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // All page setup runs through Interface_LoadPage, which guards the first-load work
            // with IsPostBack.
            this.Interface_LoadPage();
        }

        protected void btnInsertContent_Click(object sender, EventArgs e)
        {
            string URLSet = String.Empty;

            try
            {
                // On success the redirect ends the request, so nothing after it in this handler
                // runs.
                URLSet = base.MasterPage.BaseURL + "Seltefen/WebContent/WebContentForm.aspx";
                Response.Redirect(URLSet);
            }
            catch (Exception ex)
            {
                base.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Filtering reloads the page number the pager currently shows, and falls back to page
            // 1 only if that page is empty.
            this.Interface_LoadWebContent();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // GoBackPage is inherited from the base page.
            this.GoBackPage();
        }
        #endregion

        #region IPaging Members
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is ignored; the page number is read from
            // Wuc_Paginacao1.atualpage instead.
            Interface_LoadWebContentList(Wuc_Paginacao1.atualpage);
        }
        #endregion


    }
}
