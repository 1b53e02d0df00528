/*
 * Backs a single-record form for pending-document descriptions that either creates a new record or
 * edits an existing one. On the first request, the RowEditId query value picks the mode: if
 * present, the row is fetched and its description shown; if absent, the form starts empty. The id
 * is copied into the hidden field hidRowEditId so it survives postbacks. On save, that hidden
 * field decides between insert and update, and after a successful save the form is either reloaded
 * from the database or cleared for another entry.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

//Standards
using System.Web.Profile;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PendingDocForm : BaseSeltefenPage
    {
        #region Global members

        /// <summary>
        /// Holds the edit id only for the current request, because a new page instance is built for
        /// each postback; later code restores it from hidRowEditId when it is needed again.
        /// </summary>
        decimal _gRowEditId = 0;

        #endregion

        private void ApplyPermissions()
        {
            Boolean btnSave = _gRowEditId > 0;
            this.btnSave.Enabled = btnSave;

            this.btnSave.Enabled = true;
        }

        #region Private method

        private void InterfaceLoadPage()
        {
            try
            {
                //Load master's headers
                LoadHeader();

                // Mode setup runs only on the first request; running it on a postback would
                // overwrite the description the user just typed with stored or empty values.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)MessageType.Error);
            }
        }

        private void LoadEditMode()
        {
            Boolean tLoadEditMode;
            // A missing or empty RowEditId means insert mode, and the hidden value "0" later makes
            // the save path treat the record as new.
            if (String.IsNullOrEmpty(Request.QueryString["RowEditId"]))
            {
                tLoadEditMode = false;
                hidRowEditId.Value = "0";
            }
            else
            {
                tLoadEditMode = true;
                // The converted id is written back to the hidden field so the save postback still
                // knows which row is being edited.
                _gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = _gRowEditId.ToString();
            }

            if (tLoadEditMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }
        }

        private void PrepareToInsert()
        {
            Object tLocalText = GetLocalResourceObject("btnSave.Insert.Text");

            if (tLocalText != null)
            {
                btnSave.Text = tLocalText.ToString();
            }

            txtPEND_DESCRIPTION.Text = string.Empty;

            //Focus
            this.txtPEND_DESCRIPTION.Focus();
        }

        private void PrepareToUpdate()
        {
            Object tLocalText = GetLocalResourceObject("btnSave.Update.Text");

            if (tLocalText != null)
            {
                btnSave.Text = tLocalText.ToString();
            }

            // Reads the row by _gRowEditId; a valid result with a null DataRow means no record has
            // that id.
            OperationResult result = PendingDoc.GetRow(LocalInstance.ConnectionInfo, _gRowEditId);

            if (result.IsValid)
            {
                System.Data.DataRow tDataRow = (System.Data.DataRow)result.ReturnObject;

                if (tDataRow != null)
                {
                    txtPEND_DESCRIPTION.Text = tDataRow[TableDefinitions.PendingDocTd._PEND_DESCRIPTION.Name].ToString();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), (byte)MessageType.Information);
                }

            }
            else
            {
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), (byte)MessageType.Error);
            }

        }

        private void InterfaceSaveRegister()
        {
            Boolean tUpdateRegister = false;

            DataFieldCollection parameters = new DataFieldCollection();

            //Input parameters
            if (!String.IsNullOrEmpty(txtPEND_DESCRIPTION.Text))
            {
                // The description is sent only when the box is non-empty, while status (always
                // Active) and the registering user are sent on every save.
                parameters.Add(TableDefinitions.PendingDocTd._PEND_DESCRIPTION, txtPEND_DESCRIPTION.Text);
            }
            parameters.Add(TableDefinitions.PendingDocTd._PEND_STATUS, RegStatus.Active);

            parameters.Add(TableDefinitions.PendingDocTd._PEND_REGUSER, SessionUser.TruncName);

            //Update register
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                parameters.Add(TableDefinitions.PendingDocTd._PEND_ID, hidRowEditId.Value);
                tUpdateRegister = true;
            }

            OperationResult result =  PendingDoc.Save(LocalInstance.ConnectionInfo, parameters);

            if (result.IsValid)
            {
                //Messages generated in BD
                MasterPage.JavaScriptAlert(result.GetOperationMessages(), (byte)MessageType.Information);

                //Clear fields or reload fields
                if (tUpdateRegister)
                {
                    // The field is 0 again on this postback, so it is restored from the hidden
                    // value so that PrepareToUpdate reloads the saved row.
                    _gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value.Trim());
                    PrepareToUpdate();
                }
                else
                {
                    // After an insert the form is cleared; the hidden value stays "0", so the next
                    // save is also an insert.
                    PrepareToInsert();
                }

            }
            else MasterPage.JavaScriptAlert(result.GetErrorMessages(), (byte)MessageType.Error);

        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            InterfaceLoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            InterfaceSaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            var compUrl =  MasterPage.BaseURL + "Seltefen/Admin/User/PendingDocList.aspx";

            Response.Redirect(compUrl);
        }

        #endregion
    }

}
