/*
 * Drives an admin form that creates or edits a receipt type, with its short and long descriptions
 * and status. On the first request the status list is filled and the RowEditId query value selects
 * insert or update mode. The hidden field hidRowEditId keeps the key across postbacks.
 * Interface_SaveRegister chooses Update or Insert from that value. A successful update redirects
 * to the receipt type list, while a successful insert takes the new key from the result and
 * switches the form to edit that record.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptTypes_Form : BaseSeltefenPage
    {
        /// <summary>
        /// Key of the record being edited. It is set before each PrepareToUpdate call because that
        /// method reads it, and it resets to zero on every postback.
        /// </summary>
        private decimal gRowEditId;
        #region Accessors
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
        #endregion

        /// <summary>
        /// Only "A" (index 0) and "I" (index 1) are offered, with no "-1" entry.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }
        #region Methods

        #region Interface
        /// <summary>
        /// The combo and edit-mode setup run only on the first request, so postbacks keep user
        /// input; exceptions become an error alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        private void LoadEditMode()
        {
            bool isEditMode;
            // A missing or empty RowEditId means insert mode with "0" in the hidden field;
            // otherwise the parsed key goes into both gRowEditId and the hidden field.
            if ((Request.QueryString["RowEditId"] == null) || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                isEditMode = false;
                hidRowEditId.Value = Convert.ToDecimal(0).ToString();
            }
            else
            {
                isEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            if (isEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }
        /// <summary>
        /// Blanks the fields and locks the status list on the item at index 1.
        /// </summary>
        private void PrepareToInsert()
        {
            //Coloca nome do botão para modo de "novo"
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();            
            txtID.Text = String.Empty;
            txtShortDescription.Text = String.Empty;
            txtLongDescription.Text = String.Empty;
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            // With this list, index 1 is "I", so the locked selection is "Inativo".
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;
        }
        /// <summary>
        /// Fetches the record whose code equals gRowEditId, so callers must set that field first.
        /// </summary>
        private void PrepareToUpdate()
        {
            //Coloca nome do botão para modo de "atualização"
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            
            OperationResult lResul;
            DataFieldCollection lConditions;
            DataTable lData;
            lConditions = new DataFieldCollection();
            lConditions.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_CODE, gRowEditId);
            lResul = DataObjects.PosReceiptTypes.List(LocalInstance.ConnectionInfo, lConditions);

            if (lResul.IsValid)
            {
                lData = (DataTable)lResul.ReturnObject;
                // No matching row leaves the fields as they were and only shows the
                // REGISTER_NON_EXISTS message.
                if (lData.Rows.Count > 0)
                {
                    //Informações do registro para edição!
                    txtID.Text = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_CODE.Name].ToString();
                    txtShortDescription.Text = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_LONGDESC.Name].ToString();
                    ddlStatus.SelectedValue = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_STATUS.Name].ToString();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lResul.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Shared parameters go in first; the code key is added only when the hidden field holds a
        /// value above zero.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lResult;
            DataFieldCollection lParameters;
            // Set only on the update path, where it makes a successful save leave the page.
            bool lIsClose = false;
            lParameters = new DataFieldCollection();
            //Adiciona parametros para qualquer tipo (Update,insert)            
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_SHORTDESC, txtShortDescription.Text);
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_LONGDESC, txtLongDescription.Text);
            // "-1" would be saved as a null status, but this list offers only "A" and "I".
            if (ddlStatus.SelectedValue.ToString() != ("-1"))
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_STATUS, ddlStatus.SelectedValue.ToString());
            else
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_STATUS, null);
            
            // The registration date and user are refreshed on every save, updates included.
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_REGDATE, DateTime.Now);
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_REGUSER, this.SessionUser.TruncName);

            // Caso seja update da informação
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // The key comes from the hidden field because gRowEditId is zero on a postback.
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTypesTd._PRT_CODE, hidRowEditId.Value.DBToDecimal());
                lResult = DataObjects.PosReceiptTypes.Update(LocalInstance.ConnectionInfo, lParameters);
                lIsClose = true;
            }
            // Caso seja novo registro
            else
            {
                lResult = DataObjects.PosReceiptTypes.Insert(LocalInstance.ConnectionInfo, lParameters);
            }
            if (lResult.IsValid)
            {
                // An update returns to the list page, while an insert stays on this form.
                if(lIsClose)
                    Response.Redirect("Pos_ReceiptTypes_List.aspx");
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                    // The new code is read from the first child result and assigned before
                    // PrepareToUpdate, which reads gRowEditId. Storing it in the hidden field
                    // makes the next save an update rather than a second insert.
                    gRowEditId = lResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
            }
            else
            {
                // On failure the key and the typed values stay in place, so the user can correct
                // them and save again.
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Every request goes through Interface_LoadPage, which skips the data setup on postbacks.
        /// </summary>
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
            GoBackPage();
        }
        #endregion
    }
}
