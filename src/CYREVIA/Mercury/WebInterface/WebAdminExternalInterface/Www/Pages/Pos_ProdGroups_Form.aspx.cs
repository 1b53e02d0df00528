/*
 * Inserts or edits one POS product group. On the first request LoadEditMode reads RowEditId from
 * the query string. If it is missing or empty, PrepareToInsert clears the form; otherwise
 * PrepareToUpdate loads the record into the boxes. The record code lives in hidRowEditId across
 * postbacks. Interface_SaveRegister reads it to choose the mode: above zero updates that code,
 * zero inserts. After an insert the new code is written back and the page reloads the record in
 * update mode; after an update it redirects to the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class Pos_ProdGroups_Form : BaseSeltefenPage
    {
        #region [ Local Fields ]
        /// <summary>
        /// The page object is created again on each request, so this field is zero on a postback
        /// until code sets it. hidRowEditId is what keeps the code between requests.
        /// </summary>
        private decimal gRowEditId;
        #endregion

        #region [ Controls ]
        protected Literal lblID;
        protected TextBox txtID;
        protected Literal lblStatus;
        protected DropDownList ddlStatus;
        protected Literal lblShortDescription;
        protected TextBox txtShortDescription;
        protected Literal lblLongDescription;
        protected TextBox txtLongDescription;
        protected Button btnSave;
        protected Button btnBack;
        protected HiddenField hidRowEditId;
        protected HtmlGenericControl fdsMainForm;
        #endregion

        #region [ Protected Methods ]
        /// <summary>
        /// There is no "-1" entry here, only "A" and "I". A status loaded from a record must be one
        /// of these for the SelectedValue assignment in PrepareToUpdate to work.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// LoadHeader runs on every request. Mode selection and the form fill run only on the
        /// first, so a postback keeps the user's edits and the hidden code. Exceptions become an
        /// error alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboStatus();

                    this.LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Example: "?RowEditId=12" sets gRowEditId and the hidden field to 12 and loads record 12.
        /// No parameter, or an empty one, stores "0" and prepares a blank form.
        /// </summary>
        private void LoadEditMode()
        {
            bool _updateMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                _updateMode = false;
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                _updateMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            
            if (_updateMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }
        }

        /// <summary>
        /// The ID box is cleared because the code comes back from Insert. The combo is enabled just
        /// long enough to select "A", then disabled, so new groups start Active and the user cannot
        /// change the status.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();
            
            txtID.Text = string.Empty;
            txtShortDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;

            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;
        }

        /// <summary>
        /// Needs gRowEditId to be set in this request, either by LoadEditMode or by
        /// Interface_SaveRegister after an insert. If no row is found, a REGISTER_NON_EXISTS notice
        /// is shown and the boxes stay as they were. A failed List call shows an error alert.
        /// </summary>
        private void PrepareToUpdate()
        {   
            this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();

            DataTable _dtResult;
            CYREVIA.Mercury.DataObjects.OperationResult _operationResult;

            
            CYREVIA.Mercury.DataObjects.DataFieldCollection _filter = new DataFieldCollection();
            _filter.Add(TableDefinitions.PosProdGroupsTd._PPG_CODE, gRowEditId);
            _operationResult = CYREVIA.Mercury.DataObjects.PosProdGroups.List(LocalInstance.ConnectionInfo, _filter);

            if (_operationResult.IsValid)
            {
                // Called without paging arguments, List returns a plain DataTable here, not the
                // Data wrapper used by the paged list call.
                _dtResult = (DataTable)_operationResult.ReturnObject;

                if (_dtResult.Rows.Count > 0)
                {
                    txtID.Text = _dtResult.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_CODE.Name].ToString();
                    txtShortDescription.Text = _dtResult.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = _dtResult.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_LONGDESC.Name].ToString();
                    ddlStatus.SelectedValue = _dtResult.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_STATUS.Name].ToString();

                    hidRowEditId.Value = gRowEditId.ToString().Trim();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(_operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Every save sends both descriptions, the status, the current time and the session user's
        /// TruncName; the modes differ only in the code field. Example: hidden "12" adds code 12
        /// and calls Update; hidden "0" leaves the code out and calls Insert.
        /// </summary>
        private void Interface_SaveRegister()
        {
            CYREVIA.Mercury.DataObjects.OperationResult _operationResult;
            CYREVIA.Mercury.DataObjects.DataFieldCollection _dataFields;
            bool isUpdate = false;
            _dataFields = new CYREVIA.Mercury.DataObjects.DataFieldCollection();

            _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_SHORTDESC, this.txtShortDescription.Text);
            _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_LONGDESC, this.txtLongDescription.Text);

            // A "-1" selection is sent as a null status, not as the text "-1".
            if(this.ddlStatus.SelectedValue.ToString() != "-1")
                _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_STATUS, null);
            
            _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_REGDATE, DateTime.Now);
            _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_REGUSER, SessionUser.TruncName);
            

            if (hidRowEditId.Value.DBToDecimal() > 0)  //update           
            {
                _dataFields.Add(TableDefinitions.PosProdGroupsTd._PPG_CODE, hidRowEditId.Value.DBToDecimal());
                _operationResult = CYREVIA.Mercury.DataObjects.PosProdGroups.Update(LocalInstance.ConnectionInfo, _dataFields);
                isUpdate = true;
            }
            else
            {
                _operationResult = CYREVIA.Mercury.DataObjects.PosProdGroups.Insert(LocalInstance.ConnectionInfo, _dataFields);
            }

            if (_operationResult.IsValid)
            {
                if (!isUpdate)
                {
                    this.MasterPage.JavaScriptAlert(_operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                    // The new code comes from the first child result of the insert. Storing it in
                    // gRowEditId and the hidden field before PrepareToUpdate makes the reload
                    // fetch the new record, and makes the next save an update rather than a second
                    // insert.
                    gRowEditId = _operationResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else
                {
                    Response.Redirect("Pos_ProdGroups_List.aspx");
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(_operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region [ Events ]
        #region [ Page ]
        protected void Page_Load(object sender, EventArgs e)
        {

            this.Interface_LoadPage();
        }        
        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }


        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }        
        #endregion

    }
}
