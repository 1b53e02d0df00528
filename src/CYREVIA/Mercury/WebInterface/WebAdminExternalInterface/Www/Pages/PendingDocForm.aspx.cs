/*
 * Lets a user create or edit one pending-document description record. On the first request the
 * RowEditId query value picks the mode: without it the form is a blank insert, and with it the row
 * is fetched and its description shown. The id is kept in a hidden field because the page object,
 * and with it _gRowEditId, is rebuilt on every request. The save handler reads the id back from
 * that field to decide whether the record id goes into the saved data, and results and failures
 * reach the user as JavaScript alerts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PendingDocForm : BaseSeltefenPage
    {
        #region Fields;
        /// <summary>
        /// Id of the row being edited, set from the query string or the hidden field within one
        /// request; it stays 0 on a plain insert.
        /// </summary>
        decimal _gRowEditId;
        #endregion

        #region Methods
        private void ApplyPermissions()
        {
            if (_gRowEditId > 0)
                btnSave.Enabled = true;
            else
                btnSave.Enabled = true;
        }
        private void InterfaceLoadPage()
        {
            try
            {
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        private void LoadEditMode()
        {
            bool _isEditMode;
            // A missing or empty RowEditId means insert, and the hidden field then holds 0 so a
            // later save sends no id.
            if (string.IsNullOrEmpty(Request.QueryString["RowEditId"]))
            {
                _isEditMode = false;
                hidRowEditId.Value = (0m).ToString();
            }
            else
            {
                _isEditMode = true;
                // The converted id is copied to the hidden field so it survives the postback that
                // saves.
                _gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = _gRowEditId.ToString();
            }
            if (_isEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }
        private void PrepareToInsert()
        {
            object _txt = GetLocalResourceObject("btnSave.Insert.Text");
            if (_txt != null)
                btnSave.Text = _txt.ToString();
            txtPEND_DESCRIPTION.Text = string.Empty;
            txtPEND_DESCRIPTION.Focus();
        }
        private void PrepareToUpdate()
        {
            object _txt = GetLocalResourceObject("btnSave.Update.Text");
            if (_txt != null)
                btnSave.Text = _txt.ToString();

            // GetRow depends on _gRowEditId being set first, which is why both callers assign it
            // before calling this.
            OperationResult _result = PendingDoc.GetRow(LocalInstance.ConnectionInfo, _gRowEditId);
            if (_result.IsValid)
            {
                DataRow _row = (DataRow)_result.ReturnObject;
                // A valid result can still carry no row, for an id that matches nothing.
                if (_row != null)
                {
                    txtPEND_DESCRIPTION.Text = _row[TableDefinitions.PendingDocTd._PEND_DESCRIPTION.Name].ToString();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }

            }
            else
                MasterPage.JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }
        private void InterfaceSaveRegister()
        {
            bool _isNew = false;

            DataFieldCollection _data = new DataFieldCollection();
            // An empty description is left out of the data rather than saved as an empty string.
            if (!string.IsNullOrEmpty(txtPEND_DESCRIPTION.Text))
                _data.Add(TableDefinitions.PendingDocTd._PEND_DESCRIPTION, txtPEND_DESCRIPTION.Text);
            _data.Add(TableDefinitions.PendingDocTd._PEND_STATUS, RegStatus.Active);    
            _data.Add(TableDefinitions.PendingDocTd._PEND_REGUSER, SessionUser.TruncName);
            // A hidden id above 0, for example 15, adds the id column, so the data handed to Save
            // carries 15; with 0 no id is sent.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                _data.Add(TableDefinitions.PendingDocTd._PEND_ID, hidRowEditId.Value);
                _isNew = true;
            }
            OperationResult _result = PendingDoc.Save(LocalInstance.ConnectionInfo, _data);
            if (_result.IsValid)
            {
                MasterPage.JavaScriptAlert(_result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                if (_isNew)
                {
                    // On a postback LoadEditMode did not run, so _gRowEditId is still 0 until it
                    // is re-read here from the hidden field.
                    _gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value.Trim());
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert();
            }
            else
                MasterPage.JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }
        #endregion
        #region Interface Events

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
            string _toGo;
            // Response.Redirect ends the current response and sends the browser to the list page
            // under the master page's base URL.
            _toGo = MasterPage.BaseURL + "Seltefen/Admin/User/PendingDocList.aspx";
            Response.Redirect(_toGo);
        }
        #endregion
    }
}
