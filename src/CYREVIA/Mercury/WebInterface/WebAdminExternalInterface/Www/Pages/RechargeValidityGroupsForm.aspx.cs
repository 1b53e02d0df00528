/*
 * Creates or edits one recharge validity group, made of a description and a number of days. On
 * first load, a RowEditId query value is copied into txtID and PrepareToUpdate fills the form from
 * that record. On save, txtID decides whether an id is sent, so new and edited records go through
 * the same SaveRegister call. The back button returns to RechargeValidityGroupsList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class RechargeValidityGroupsForm : BaseSeltefenPage
    {
        /// <summary>
        /// Set only while handling the first request that carries RowEditId; txtID is what keeps
        /// the id across postbacks.
        /// </summary>
        private Decimal gRowEditId;

        #region Métodos de manipulação de dados

        /// <summary>
        /// Rotina que chama o método que salva os dados do objeto
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult Result = new OperationResult();
            DataFieldCollection parameter = new DataFieldCollection();

            // An id is sent only when it is positive; a blank or zero txtID sends SaveRegister no
            // id at all.
            if (txtID.Text.DBToDecimal() > 0)
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_ID, txtID.Text.DBToDecimal());
            }
            // A blank or whitespace-only description is sent as null.
            if (!string.IsNullOrEmpty(txtDescricao.Text.Trim()))
            {
                // The description is uppercased but not trimmed before saving.
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DESC, txtDescricao.Text.ToUpper().DBToString());
            }
            else
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DESC, null);
            }
            // Same rule for the days field: blank or whitespace sends null, otherwise the text is
            // converted with DBToDecimal.
            if (!string.IsNullOrEmpty(txtQtDias.Text.Trim()))
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE, txtQtDias.Text.DBToDecimal());
            }
            else
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE, null);
            }

            // Both audit fields are set on every save, from the server clock and the logged-in
            // session user.
            parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_REGDATE, DateTime.Now);
            parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_REGUSER, SessionUser.Name);

            Result = RechargeValidityGroups.SaveRegister(LocalInstance.ConnectionInfo, parameter);

            if (Result.IsValid)
            {
                // After a successful save the form stays as it is and only the operation messages
                // are shown.
                MasterPage.JavaScriptAlert(Result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
            }
            else
            {
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                return;
            }
        }

        #endregion

        #region Métodos de Carrega página

        /// <summary>
        /// Rotina de execução especifica da página junto com o Page_Load padrão
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasValidation = true;
                LoadHeader();
                MasterPage.AddJavaScript("Pages/Admin/RechargeValidityGroupsForm.js");
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                if (!Page.IsPostBack)
                {
                    // RowEditId must be present and non-empty; otherwise the form opens empty for
                    // a new record.
                    if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                    {
                        gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                        // The id is written to txtID because both PrepareToUpdate and
                        // Interface_SaveRegister read it from there, and the text box keeps it
                        // across postbacks.
                        txtID.Text = gRowEditId.ToString();
                        PrepareToUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while loading, such as one from the query value conversion or the
                // lookup, is shown as an error alert instead of failing the page.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Método utilizado para preparar os controles para update no registro selecionado no RechargeValidityGroupsList
        /// </summary>
        private void PrepareToUpdate()
        {
            OperationResult Result;
            DataTable Tabela;
            DataFieldCollection parameter = new DataFieldCollection();

            parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_ID, txtID.Text);

            // This List overload takes no paging arguments, and its ReturnObject is cast to a
            // plain DataTable.
            Result = RechargeValidityGroups.List(LocalInstance.ConnectionInfo, parameter);

            if (Result.IsValid)
            {
                Tabela = (DataTable)Result.ReturnObject;
                // Only the first returned row is used.
                if (Tabela.Rows.Count > 0)
                {
                    // A null or empty column, including DBNull, whose ToString() is empty, leaves
                    // the text box unchanged.
                    if (!string.IsNullOrEmpty(Tabela.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DESC.Name].ToString()))
                    {
                        txtDescricao.Text = Tabela.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DESC.Name].ToString();
                    }

                    if (!string.IsNullOrEmpty(Tabela.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE.Name].ToString()))
                    {
                        txtQtDias.Text = Tabela.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE.Name].ToString();
                    }
                }
                else
                {
                    // A missing record is reported with the REGISTER_NON_EXISTS resource text and
                    // the fields stay empty, while txtID still holds the requested id.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                    return;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }


        #endregion

        #region Métodos de eventos

        /// <summary>
        /// Evento executado sempre que a página for carregada
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Evento de click do botão btnSave (Salvar)
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Evento de click do botão btnBack (Voltar)
        /// </summary> 
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // The list page's address is built from the master page's BaseURL.
            String sURL = MasterPage.BaseURL + "Seltefen/Admin/RechargeValidityGroupsList.aspx";
            Response.Redirect(sURL);
        }

        #endregion
    }
}
