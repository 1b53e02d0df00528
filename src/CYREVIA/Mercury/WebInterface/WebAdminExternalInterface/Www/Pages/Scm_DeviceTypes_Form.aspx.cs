/*
 * Inserts or edits one device type record made of ID, description and status. On the first request
 * LoadEditMode checks the query string for RowEditId and opens either an insert form, with status
 * fixed to Active, or an update form filled from the database. The key is carried across postbacks
 * in hidRowEditId, because gRowEditId lives only for one request, and Interface_SaveRegister
 * chooses Insert or Update from that hidden field. A successful insert reloads the form in update
 * mode for the new key, while a successful update redirects to the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
public class Scm_DeviceTypes_Form : BaseSeltefenPage, IRequiresSessionState
{
    #region Controls

    protected Literal litId;
    protected TextBox txtId;
    protected Literal litStatus;
    protected DropDownList ddlStatus;
    protected Literal litDescription;
    protected TextBox txtDescription;
    protected Button btnSave;
    protected Button btnBack;
    protected HiddenField hidRowEditId;
    protected HtmlGenericControl fdsMainForm;

    #endregion

    #region Declarations

    /// <summary>
    /// Holds the key being edited during the current request only; hidRowEditId is what carries it
    /// to later postbacks.
    /// </summary>
    private Decimal gRowEditId;

    #endregion

    #region Properties

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    #endregion

    #region Events

    #region Methods

    private void LoadComboStatus()
    {
        this.ddlStatus.Items.Clear();
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusAll").ToString(), "-1"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusActive").ToString(), "A"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusInactive").ToString(), "I"));
    }

    private void LoadComboStatusUpdate()
    {
        this.ddlStatus.Items.Clear();
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusActive").ToString(), "A"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusInactive").ToString(), "I"));
    }

    private void Interface_LoadPage()
    {
        try
        {
            this.LoadHeader();

            if (!this.Page.IsPostBack)
            {
                // LoadComboStatus runs first so that insert mode can pick "A" by index; update
                // mode then replaces these items with the two-item list.
                this.LoadComboStatus();
                this.LoadEditMode();
            }
        }
        catch (Exception exception)
        {
            this.MasterPage.JavaScriptAlert(exception.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Responsável pela criação do layout do form em modo de alteração.
    /// </summary>
    private void LoadEditMode()
    {
        Boolean editingRegister = false;

        // Caso exista chave no form, atualiza.
        if (this.Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
        {
            editingRegister = true;
            this.gRowEditId = this.Request.QueryString["RowEditId"].DBToDecimal();
            this.hidRowEditId.Value = this.gRowEditId.ToString();
        }
        else
        {
            editingRegister = false;
            // "0" marks insert mode, because the save step updates only when the hidden key is
            // greater than 0.
            this.hidRowEditId.Value = 0.ToString();
        }

        if (editingRegister)
            this.PrepareToUpdate();
        else
            this.PrepareToInsert();
    }

    /// <summary>
    /// Modo inserção.
    /// </summary>
    private void PrepareToInsert()
    {
        this.btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();

        this.txtId.Text = String.Empty;
        this.txtDescription.Text = String.Empty;
        this.ddlStatus.ClearSelection();
        this.ddlStatus.Enabled = true;
        // Index 1 is "A" in the three-item list built by LoadComboStatus, since index 0 is "-1";
        // the list is then disabled so a new record starts out Active.
        this.ddlStatus.SelectedIndex = 1;
        this.ddlStatus.Enabled = false;
    }

    /// <summary>
    /// Modo atualização.
    /// </summary>
    private void PrepareToUpdate()
    {
        DataTable resultDataTable;
        OperationResult result;
        DataFieldCollection selectParams = new DataFieldCollection();
        // Filters by the key held in gRowEditId, so this must run after that field is set, whether
        // by LoadEditMode or by a successful insert.
        selectParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_ID, this.gRowEditId);

        this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();

        // Removing the "-1" item leaves only "A" and "I", and it must happen before SelectedValue
        // is assigned, since SelectedValue throws when given a value that is not in the items.
        this.LoadComboStatusUpdate();

        result = ScmDeviceTypes.List(LocalInstance.ConnectionInfo, selectParams);
        if (result.IsValid == true)
        {
            resultDataTable = (DataTable)result.ReturnObject;
            if (resultDataTable.Rows.Count > 0)
            {
                // Only the first returned row is used to fill the form.
                this.txtId.Text = resultDataTable.Rows[0][TableDefinitions.ScmDeviceTypesTd._SDT_ID.Name].ToString();
                this.txtDescription.Text = resultDataTable.Rows[0][TableDefinitions.ScmDeviceTypesTd._SDT_DESC.Name].ToString();
                this.ddlStatus.SelectedValue = resultDataTable.Rows[0][TableDefinitions.ScmDeviceTypesTd._SDT_STATUS.Name].ToString();
            }
            else
            {
                // When no row matches, the alert is shown and the fields keep their previous
                // contents.
                this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }
        else
        {
            this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Reponsável pela chamada dos métodos de DLL correspondentes ao save dos dados da página.
    /// </summary>
    private void Interface_SaveRegister()
    {
        OperationResult result;
        DataFieldCollection saveParams;
        Boolean isUpdate = false;

        // Parâmetros do método de save.
        saveParams = new DataFieldCollection();
        saveParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_DESC, this.txtDescription.Text);
        // A status of "-1" is saved as null rather than as the text "-1".
        if (this.ddlStatus.SelectedValue.ToString() != "-1")
            saveParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_STATUS, this.ddlStatus.SelectedValue.ToString());
        else
            saveParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_STATUS, null);
        // The registration date and user are rewritten on every save, for updates as well as
        // inserts.
        saveParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_REGDATE, DateTime.Now);
        saveParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_REGUSER, this.SessionUser.TruncName);

        // Caso exista chave no form as strings contidas nessa chave serão usadas como parâmetro no update.
        if (this.hidRowEditId.Value.DBToDecimal() > 0)
        {
            saveParams.Add(TableDefinitions.ScmDeviceTypesTd._SDT_ID, this.hidRowEditId.Value.DBToDecimal());
            result = ScmDeviceTypes.Update(LocalInstance.ConnectionInfo, saveParams);
            isUpdate = true;
        }
        // Caso não exista chave no form as strings contidas nessa chave serão usadas como parâmetro no insert.
        else
            result = ScmDeviceTypes.Insert(LocalInstance.ConnectionInfo, saveParams);

        // Caso não ocorra erro durante as operações atualiza o form para update e exibe mensagem de operação.
        if (result.IsValid)
        {
            if (!isUpdate)
            {
                this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("InsertSucessfuly").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                // The new key is taken from the first child result's ReturnObject and stored in
                // both the field and the hidden field, so a second click on Save updates this
                // record instead of inserting it again.
                this.gRowEditId = result.ChildOperationResults[0].ReturnObject.DBToDecimal();
                this.hidRowEditId.Value = this.gRowEditId.ToString();
                // Reloads the saved record from the database and switches the button text and
                // status list to update mode.
                this.PrepareToUpdate();
            }
            else
            {
                // A successful update leaves the form and returns to the device type list.
                Response.Redirect("Scm_DeviceTypes_List.aspx");
            }
        }
        else
            this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
    }

    #endregion

    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        this.Interface_SaveRegister();
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        this.GoBackPage();
    }

    #endregion
}

}
