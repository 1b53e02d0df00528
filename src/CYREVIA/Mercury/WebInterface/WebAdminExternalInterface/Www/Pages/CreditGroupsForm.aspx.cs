/*
 * Code-behind for a form that creates or edits one credit group. On the first request it fills the
 * classification, boarding-type and status lists. It then reads RowEditId from the query string
 * into the hidden field hidRowId: a value puts the form in edit mode and loads that record, and no
 * value sets hidRowId to "-1" and clears the form for insertion. hidRowId is the state all methods
 * share, because saving sends it as the record id only when it is a positive number, and the page
 * heading and the reset after a save both depend on it. Most steps catch exceptions and show them
 * through the master page's JavaScript alert.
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


using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CreditGroupsForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Casts Context.Profile to DefaultProfile, so reading it throws InvalidCastException if
        /// the configured profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Builds a DataFieldCollection from the controls and passes it to
        /// ClrCreditGroups.SaveRegister. Optional lists and the record id are added only when they
        /// hold a real value. The page later checks whether the id key is present to decide which
        /// mode to return to.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult retorno = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                // "-1" is the value of the placeholder item that the combo loaders add, so with no
                // choice made the key is left out instead of being sent as -1.
                if (!string.IsNullOrEmpty(ddlBoardingType.SelectedValue) && ddlBoardingType.SelectedValue != "-1")
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._BS_ID, ddlBoardingType.SelectedValue);
                }

                if (!string.IsNullOrEmpty(ddlClassification.SelectedValue) && ddlClassification.SelectedValue != "-1")
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID, ddlClassification.SelectedValue);
                }

                // In insert mode hidRowId is "-1", which converts to -1, is not above 0, and so
                // sends no id. In edit mode "15" becomes 15m and is added as the key.
                if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowId.Value) > 0m)
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowId.Value));
                }

                // When the status list is not visible the status is forced to "A", the same code
                // as the active item in LoadComboStatus, so such records are saved as active.
                if (ddlStatus.Visible)
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS, ddlStatus.SelectedValue);
                }
                else
                {
                    fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS, "A");
                }

                // The description is stored upper-cased with the current culture. The registration
                // date is the server's local time and the user comes from SessionUser.
                fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC, txtDesc.Text.ToUpper());
                fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_REGDATE, DateTime.Now);
                fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_REGUSER, SessionUser.Name);

                //INVOCANDO O MÉTODO DE SERVIÇO EM REGRA DE NEGÓCIO
                retorno = ClrCreditGroups.SaveRegister(LocalInstance.ConnectionInfo, fields);

                //BLOCO DO ERRO E SUCESSO
                if (retorno.IsValid)
                {
                    // After a successful save the operation's messages are shown as a success
                    // alert before the form is reset.
                    MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(retorno), BaseMaster.JavaScriptAlertType.Success);

                    // When an id was sent, the saved record is reloaded from the database into the
                    // form. Otherwise the form is cleared for another insert, and hidRowId stays
                    // "-1".
                    if(fields.ContainsKey(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID))
                        PrepareToUpdate();
                    else
                        PrepareToInsert();
                }
                else
                {                    
                    // On a failed save the inputs are left as the user entered them so they can be
                    // corrected.
                    MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(retorno), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast or a missing resource, becomes an error
                // alert with its message.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Runs on every request. The lists and the insert/edit mode are set up only on the first
        /// request, so postbacks keep the user's selections. The heading is worked out again each
        /// time from hidRowId.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                //CONFIGURAÇÕES INICIAIS DA PAGINA
                HasValidation = true;
                LoadHeader();

                //ELEMENTOS PAGELOAD
                if (!Page.IsPostBack)
                {
                    // The lists must be filled before PrepareToUpdate or PrepareToInsert runs,
                    // because those set SelectedValue to "-1" and to stored values, and
                    // DropDownList throws when asked to select a value it does not contain.
                    LoadComboClassification();
                    LoadComboBoardingType();
                    LoadComboStatus();

                    //SE DEVER SER CONSIDERADO O CASO DE ATUALIZAÇÃO DE REGISTRO
                    if (Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                    {
                        // Any non-empty value is taken as it stands. For example, ?RowEditId=15
                        // stores "15", and PrepareToUpdate then loads record 15.
                        hidRowId.Value = Request.QueryString["RowEditId"].ToString();
                        PrepareToUpdate();
                    }
                    else
                    {
                        // "-1" marks insert mode for SetPageH3 and for Interface_SaveRegister's id
                        // check.
                        hidRowId.Value = "-1";
                        PrepareToInsert();
                    }
                }

                //CONFIGURAÇÃO DO TÍTULO
                SetPageH3();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Shows the update heading unless the trimmed hidRowId is "0" (the text of 0m) or "-1".
        /// For example, "15" gives the update heading and "-1" gives the insert heading.
        /// </summary>
        private void SetPageH3()
        {
            //SE FOR PAGE EDIT
            if (hidRowId.Value.ToString().Trim() != 0m.ToString() && hidRowId.Value.ToString().Trim() != "-1")
            {
                MasterPage.PageH3 = GetLocalResourceObject("PageH3.Update").ToString();
            }
            //SE FOR PAGE INSERT
            else
            {
                MasterPage.PageH3 = GetLocalResourceObject("PageH3.Insert").ToString();
            }
        }

        /// <summary>
        /// Clears the list, adds the "-1" placeholder, then binds the rows from
        /// ClrCreditClassType.LoadCombo with false (the list page passes true).
        /// AppendDataBoundItems keeps the placeholder when DataBind adds the rows, and the returned
        /// table must contain the columns CLRCCT_ID and CLRCCT_DESC.
        /// </summary>
        private void LoadComboClassification()
        {
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                //LIMPA CONTROLE
                ddlClassification.Items.Clear();

                ddlClassification.AppendDataBoundItems = true;
                ddlClassification.DataValueField = "CLRCCT_ID";
                ddlClassification.DataTextField = "CLRCCT_DESC";
                ddlClassification.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                // The ReturnObject is cast to DataTable. Any other type throws here and is caught
                // below as an alert.
                ddlClassification.DataSource = (DataTable)ClrCreditClassType.LoadCombo(LocalInstance.ConnectionInfo, false).ReturnObject;
                ddlClassification.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fixed items whose values "A" and "I" must match the status codes stored on the record,
        /// because PrepareToUpdate selects the stored code directly.
        /// </summary>
        private void LoadComboStatus()
        {
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ValueActiveDropDownListStatus").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ValueInactiveDropDownListStatus").ToString(), "I"));
                ddlStatus.DataBind();
            }
            catch(Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Same pattern as the classification list, with the placeholder "-1" and the columns BS_ID
        /// and BS_DESC from ClrCreditGroups.ListComboBoardingType.
        /// </summary>
        private void LoadComboBoardingType()
        {
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                ddlBoardingType.Items.Clear();
                ddlBoardingType.AppendDataBoundItems = true;
                ddlBoardingType.DataValueField = "BS_ID";
                ddlBoardingType.DataTextField = "BS_DESC";
                ddlBoardingType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlBoardingType.DataSource = (DataTable)ClrCreditGroups.ListComboBoardingType(LocalInstance.ConnectionInfo).ReturnObject;
                ddlBoardingType.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Switches to edit mode: sets the button text, shows divStatus, clears the inputs, then
        /// queries ClrCreditGroups.List filtered by the id in hidRowId and copies only the first
        /// row into the controls. Clearing first means the form stays blank if nothing is found.
        /// </summary>
        private void PrepareToUpdate()
        {
            try
            {
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
                divStatus.Visible = true;
                ddlClassification.SelectedValue = "-1";
                ddlBoardingType.SelectedValue = "-1";
                txtDesc.Text = String.Empty;                

                //CONSTRUÇÃO DOS CAMPOS DE BUSCA
                DataFieldCollection fields = new DataFieldCollection();

                //BLOCO DEDICADO PARA O CAMPO CREDITGROUPS_ID
                fields.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowId.Value));

                //INVOCANDO O MÉTODO DE SERVIÇO EM REGRA DE NEGÓCIO
                OperationResult retorno = ClrCreditGroups.List(LocalInstance.ConnectionInfo, fields);

                //BLOCO DO ERRO E SUCESSO
                if (retorno.IsValid)
                {
                    //DATABLE ESTANCIADO
                    DataTable dataTable = (DataTable)retorno.ReturnObject;

                    //#################################
                    //VALIDAÇÃO DE DADOS REQUERIDOS
                    if (dataTable.Rows.Count > 0)
                    {
                        // Status is selected without a check, so a stored code other than "A" or
                        // "I" makes the setter throw, which the catch below turns into an alert.
                        txtDesc.Text = dataTable.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name].ToString();
                        ddlStatus.SelectedValue = dataTable.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS.Name].ToString();

                        // A null database value converts to an empty string, so a record without a
                        // boarding type or classification leaves the "-1" placeholder selected.
                        if(!string.IsNullOrEmpty(dataTable.Rows[0][TableDefinitions.ClrCreditGroupsTd._BS_ID.Name].ToString()))
                            ddlBoardingType.SelectedValue = dataTable.Rows[0][TableDefinitions.ClrCreditGroupsTd._BS_ID.Name].ToString();

                        if (!string.IsNullOrEmpty(dataTable.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name].ToString()))
                            ddlClassification.SelectedValue = dataTable.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name].ToString();


                        //FOCO NO CAMPO DESC
                        txtDesc.Focus();
                    }
                    else
                    {
                        // With no matching row the form stays blank and a resource message is
                        // shown.
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                    }
                    //#################################
                }
                else
                {
                    MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(retorno), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Sets insert mode: the insert button text, a hidden divStatus (so saving forces status
        /// "A"), and reset inputs. The status list's selection is not reset.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
                divStatus.Visible = false;
                ddlClassification.SelectedValue = "-1";
                ddlBoardingType.SelectedValue = "-1";
                txtDesc.Text = String.Empty;

                //FOCO NO CAMPO DESC
                txtDesc.Focus();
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

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Returns to the list page built from MasterPage.BaseURL. Nothing is saved, so any unsaved
        /// input is lost.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            //NAVEGAÇÃO PARA TELA DE LISTAGEM
            string s_URL = MasterPage.BaseURL + "Seltefen/Admin/ClrCreditGroups/CreditGroupsList.aspx";
            Response.Redirect(s_URL);
        }
    }
}
