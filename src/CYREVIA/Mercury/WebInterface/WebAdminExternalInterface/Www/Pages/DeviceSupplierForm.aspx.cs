/*
 * Adds or edits one device supplier record. On the first request LoadEditMode reads RowEditId from
 * the query string, stores it in the hidden field hidRowEditId and prepares the form for insert or
 * update. On postbacks gRowEditId is read back from that hidden field, because page fields are
 * rebuilt empty on every request. Permission 1497 enables the Save button and is checked again
 * when saving. After a successful save the form either reloads the stored row or clears itself for
 * another insert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceSupplierForm : BaseSeltefenPage
    {
        #region Variables
        /// <summary>
        /// Variaveis com o identificador da linha da grid de pesquisa.
        /// </summary>
        private decimal gRowEditId;
        #endregion

        #region Methods
        /// <summary>
        /// Refina as permissões necessárias para esse tipo de cadastro.
        /// </summary>
        private void ApplyPermissions()
        {
            // gRowEditId is positive only when a record id came from the query string or the
            // hidden field, so zero means insert mode and the insert permission applies.
            if (this.gRowEditId > 0)
            {
                this.btnSave.Enabled = Permissions.CanEdit(1497);
            }
            else
            {
                this.btnSave.Enabled = Permissions.CanInsert(1497);
            }
        }

        /// <summary>
        /// Carrega os status do cadastro.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlDSU_STATUS.Items.Clear();
            this.ddlDSU_STATUS.Items.Add(new ListItem(GetLocalResourceObject("STATUS_A").ToString(), "A"));
            this.ddlDSU_STATUS.Items.Add(new ListItem(GetLocalResourceObject("STATUS_I").ToString(), "I"));
        }

        /// <summary>
        /// Carrega os valores da página.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                LoadHeader();
                // The first request takes its mode from the query string, while postbacks restore
                // it from the hidden field.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
                else
                {
                    this.gRowEditId = this.hidRowEditId.Value.DBToDecimal();
                }
                // Runs after gRowEditId is set on both paths, so the Save button follows the
                // current mode.
                ApplyPermissions();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Detecta o modo de edição da página.
        /// </summary>
        private void LoadEditMode()
        {
            bool wEditMode;

            // A missing RowEditId and an empty one are both treated as insert, and the hidden
            // field gets "0" so later postbacks also stay in insert mode.
            if ((Request.QueryString["RowEditId"] == null) || (string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                wEditMode = false;
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                wEditMode = true;
                // For example, ?RowEditId=15 gives gRowEditId 15 and a hidden value of "15", which
                // later postbacks and saves read back.
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (wEditMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }
        }

        /// <summary>
        /// Prepara a página para o modo de inserção de um novo registro.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            this.txtDSU_CODE.Text = string.Empty;
            this.txtDSU_NAME.Text = string.Empty;

            // A new record shows no status, and Interface_SaveRegister uses this visibility to
            // write RegStatus.Active instead of the dropdown value.
            divDSU_STATUS.Visible = false;

            txtDSU_CODE.Focus();
        }

        /// <summary>
        /// Prepara a página para o modo de alteração de um registro existente.
        /// </summary>
        private void PrepareToUpdate()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Depends on gRowEditId being set beforehand, either by LoadEditMode or by
            // Interface_SaveRegister after a save.
            var wResult = WebAdminExternalInterfaces.DeviceSupplier.GetRow(LocalInstance.ConnectionInfo, this.gRowEditId);
            if (wResult.IsValid)
            {
                var wRow = (DataRow)wResult.ReturnObject;
                if (wRow != null)
                {
                    // The status list is filled only in update mode, because only then is it shown
                    // and given a selected value.
                    LoadComboStatus();
                    // The code cannot be changed while editing, and the save sends the code field
                    // but no row id.
                    this.txtDSU_CODE.Enabled = false;
                    this.txtDSU_CODE.Text = wRow[TableDefinitions.DeviceSupplierTd._DSU_CODE.Name].ToString();
                    this.txtDSU_NAME.Text = wRow[TableDefinitions.DeviceSupplierTd._DSU_NAME.Name].ToString();
                    this.ddlDSU_STATUS.SelectedValue = wRow[TableDefinitions.DeviceSupplierTd._DSU_STATUS.Name].ToString();

                    txtDSU_NAME.Focus();
                }
                else
                {
                    // A valid result with no row means the id was not found, so only a warning is
                    // shown and the fields stay empty.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Warning);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(wResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Salva os dados no cadastro.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult wResult;
            var wUpdate = false;
            // The hidden field decides the mode here. Without the matching permission the method
            // returns without saving and without any message, even if the button was enabled.
            var wAllowed = (this.hidRowEditId.Value.DBToDecimal() > 0) ? Permissions.CanEdit(1497) : Permissions.CanInsert(1497);
            if (!wAllowed)
            {
                return;
            }
            var wFields = new DataFieldCollection();
            // Code and name are always stored in upper case.
            wFields.Add(TableDefinitions.DeviceSupplierTd._DSU_CODE, this.txtDSU_CODE.Text.ToUpper());
            wFields.Add(TableDefinitions.DeviceSupplierTd._DSU_NAME, this.txtDSU_NAME.Text.ToUpper());
            // A hidden status section means insert mode, so a new supplier always starts as
            // Active.
            if (!divDSU_STATUS.Visible)
            {
                wFields.Add(TableDefinitions.DeviceSupplierTd._DSU_STATUS, RegStatus.Active);
            }
            else
            {
                wFields.Add(TableDefinitions.DeviceSupplierTd._DSU_STATUS, this.ddlDSU_STATUS.SelectedValue);
            }
            // Registration date and user are written on every save, for inserts and updates alike.
            wFields.Add(TableDefinitions.DeviceSupplierTd._DSU_REGDATE, System.DateTime.Now);
            wFields.Add(TableDefinitions.DeviceSupplierTd._DSU_REGUSER, SessionUser.TruncName);
            if (this.hidRowEditId.Value.DBToDecimal() > 0)
            {
                wUpdate = true;
            }

            // One Save call serves both insert and update, and the field collection carries no row
            // id.
            wResult = WebAdminExternalInterfaces.DeviceSupplier.Save(LocalInstance.ConnectionInfo, wFields);
            if (wResult.IsValid)
            {
                MasterPage.JavaScriptAlert(wResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Warning);
                if (wUpdate)
                {
                    // Restores gRowEditId from the hidden field so PrepareToUpdate reads the saved
                    // row back and shows the stored, upper-cased values.
                    this.gRowEditId = this.hidRowEditId.Value.Trim().DBToDecimal();
                    PrepareToUpdate();
                }
                else
                {
                    // After an insert the form is cleared, and the hidden field still holds "0",
                    // so the next save is also an insert.
                    PrepareToInsert();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(wResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region [ Events methods ]

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            var redirectURL = this.MasterPage.BaseURL + ("Seltefen/Admin/DeviceSupplier/DeviceSupplierList.aspx");
            Response.Redirect(redirectURL);
        }
        #endregion

    }
}
