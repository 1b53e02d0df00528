/*
 * Insert-or-edit form for a product group. On the first request it fills the status combo and
 * picks a mode from the RowEditId query string: with no value it clears the fields and fixes the
 * status to "A"; with a value it loads that group's record into the fields. The hidden field
 * hidRowEditId carries the code across postbacks, because gRowEditId lives only for one request.
 * Saving sends an update when the hidden code is above 0 and then returns to the list. Otherwise
 * it inserts, takes the new key from the result and switches the form into edit mode for that key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ProdGroups_Form : BaseSeltefenPage
    {
        /// <summary>
        /// Holds the edited code only for the current request. Later postbacks rely on hidRowEditId
        /// instead.
        /// </summary>
        private decimal gRowEditId;

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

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
                MasterPage.JavaScriptAlert(ex.Message, ALERT_TYPE.ERROR_MESSAGE);
            }
        }

        private void LoadEditMode()
        {
            bool InsertModeFlag;
            // A missing or empty RowEditId means insert mode.
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                InsertModeFlag = true;
                // Zero marks insert mode, because the save tests the hidden value for being
                // greater than 0.
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                InsertModeFlag = false;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            if (!InsertModeFlag)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text =  string.Empty;
            txtShortDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;

            // New groups start as active ("A"), and the combo is then disabled so the user cannot
            // change that before the first save.
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;            
        }
        
        /// <summary>
        /// Prepara a tela para um update.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataTable dt;
            OperationResult oResult;
            DataFieldCollection lFields = new DataFieldCollection();
            // The group is looked up by its code alone. This List overload returns a plain
            // DataTable rather than paged data.
            lFields.Add(TableDefinitions.PosProdGroupsTd._PPG_CODE, gRowEditId);
            oResult = CYREVIA.Mercury.DataObjects.PosProdGroups.List(LocalInstance.ConnectionInfo, lFields);
            if (oResult.IsValid)
            {
                dt = (DataTable)oResult.ReturnObject;
                if (dt.Rows.Count > 0)
                {
                    txtID.Text = dt.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_CODE.Name].ToString();
                    txtShortDescription.Text = dt.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = dt.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_LONGDESC.Name].ToString();
                    ddlStatus.SelectedValue = dt.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_STATUS.Name].ToString();
                    // Refreshing the hidden field makes the next save update this code.
                    hidRowEditId.Value = gRowEditId.ToString().Trim();
                }
                else
                {
                    // When no row matches the code, an info alert is shown and the fields are not
                    // filled.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), ALERT_TYPE.INFO_MESSAGE);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), ALERT_TYPE.ERROR_MESSAGE);
            }
        }

        /// <summary>
        /// Salva/Altera.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult oResult;
            DataFieldCollection lValues;
            bool UpdateFlag = false;

            lValues = new DataFieldCollection();

            lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_SHORTDESC, txtShortDescription.Text);
            lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_LONGDESC, txtLongDescription.Text);
            if (ddlStatus.SelectedValue.ToString() != "-1")
                lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_STATUS, ddlStatus.SelectedValue.ToString());
            else
                lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_STATUS, null);

            // The registration date and user are written on every save, both on insert and on
            // update.
            lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_REGDATE, DateTime.Now);
            lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_REGUSER, SessionUser.TruncName);

            // Example: a hidden value of "12" updates group 12, while "0" from insert mode goes to
            // Insert.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // The code is sent only for an update; on insert the data layer supplies it and
                // returns it in the result.
                lValues.Add(TableDefinitions.PosProdGroupsTd._PPG_CODE, hidRowEditId.Value.DBToDecimal());
                oResult = CYREVIA.Mercury.DataObjects.PosProdGroups.Update(LocalInstance.ConnectionInfo, lValues);
                UpdateFlag = true;
            }
            else
            {
                oResult = CYREVIA.Mercury.DataObjects.PosProdGroups.Insert(LocalInstance.ConnectionInfo, lValues);
            }

            if (oResult.IsValid)
            {
                if (!UpdateFlag)
                {
                    //Sempre retorna a PK na primeira posicao do Array
                    MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), ALERT_TYPE.INFO_MESSAGE);
                    // The new key is read from the first child result. PrepareToUpdate then
                    // reloads the record and relabels the button, so the next save updates instead
                    // of inserting again.
                    gRowEditId = oResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else
                {
                    // A successful update returns to the list page.
                    Response.Redirect("Pos_ProdGroups_List.aspx");
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), ALERT_TYPE.ERROR_MESSAGE);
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

     
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

    }
}
