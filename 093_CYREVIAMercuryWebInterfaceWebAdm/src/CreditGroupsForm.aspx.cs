/*
 * Drives a single-record edit form for credit groups. On the first request it fills the
 * classification, boarding type and status lists, then either loads the record named by the
 * RowEditId query value or clears the form for a new one. The hidden field hidRowId carries the
 * record id across postbacks and decides both the page heading and whether the save request
 * includes an id. Saving gathers the control values into a DataFieldCollection and passes it to
 * ClrCreditGroups.SaveRegister. Afterwards the form is reloaded or cleared depending on whether an
 * id was sent. The dropdowns are filled before any record is loaded, so the selections
 * PrepareToUpdate makes apply to populated lists.
 */
#region NameSpaces

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using static CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;
using static CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_JavaScriptConfirm;
using ClrCreditGroups = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ClrCreditGroups;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CreditGroupsForm : BaseSeltefenPage
    {

        #region PRIVATE METHODS

        /// <summary>
        /// Builds the save request from the form controls and shows the outcome, success or error,
        /// through the master page's alert.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection filter = new DataFieldCollection();

            try
            {
                // Optional foreign keys are added only when a real option is chosen, so the "-1"
                // placeholder never reaches the data layer.
                if (!string.IsNullOrEmpty(ddlBoardingType.SelectedValue) && ddlBoardingType.SelectedValue != "-1")
                    filter.Add(TableDefinitions.ClrCreditGroupsTd._BS_ID, ddlBoardingType.SelectedValue);

                if (!string.IsNullOrEmpty(ddlClassification.SelectedValue) && ddlClassification.SelectedValue != "-1")
                    filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID, ddlClassification.SelectedValue);

                // The id is sent only when hidRowId converts to more than zero. A new record
                // carries "-1", so its request has no id, and the success branch below uses that
                // absence to tell insert from update.
                if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowId.Value) > 0)
                    filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowId.Value));

                // ddlStatus sits inside divStatus, which PrepareToInsert hides. A control inside a
                // hidden container reports Visible as false, so new records get status "A" while
                // edits send the chosen "A" or "I".
                if (ddlStatus.Visible)
                    filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS, ddlStatus.SelectedValue);
                else
                    filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS, "A");

                // The description is stored upper-cased. The registration date and user are
                // stamped on every save, for new and edited records alike, from the server clock
                // and the session user.
                filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC, txtDesc.Text.ToUpper());
                filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_REGDATE, DateTime.Now);
                filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_REGUSER, base.SessionUser.Name);

                opResult = ClrCreditGroups.SaveRegister(ConnectionInfo, filter);

                if (opResult.IsValid)
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(opResult.GetOperationMessages(), enumMessageChoices.OkOnly);

                    // With an id, the record is read again so the form shows what was stored.
                    // Without one, the form is cleared and hidRowId stays "-1", ready for another
                    // new record rather than switching to edit mode.
                    if (filter.ContainsKey(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID))
                        PrepareToUpdate();
                    else
                        PrepareToInsert();
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(opResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Runs on every request. The header and heading are set each time, but the dropdown fill
        /// and record load happen only on the first request, so postbacks do not overwrite what the
        /// user has typed or chosen.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasValidation = true;

                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboClassification();
                    LoadComboBoardingType();
                    LoadComboStatus();

                    // An absent or empty RowEditId means insert mode. Otherwise the query text is
                    // kept in hidRowId and converted with DBToDecimal each time the record is
                    // queried or saved.
                    if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                    {
                        hidRowId.Value = Request.QueryString["RowEditId"].ToString();
                        PrepareToUpdate();
                    }
                    else
                    {
                        hidRowId.Value = "-1";
                        PrepareToInsert();
                    }

                }

                // Runs after the first-request branch, so the heading reflects the id as it stands
                // once loading is done.
                this.SetPageH3();
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Chooses the heading from hidRowId, where both "0" and "-1" mean no record. For example,
        /// "-1" shows the insert heading and "15" the update heading. The comparison is on trimmed
        /// text, so only those exact strings count as no record.
        /// </summary>
        private void SetPageH3()

        {
            if (hidRowId.Value.ToString().Trim() != 0.ToString() && hidRowId.Value.ToString().Trim() != "-1")
                ((BaseMaster)this.MasterPage).PageH3 = GetLocalResourceObject("PageH3.Update").ToString();
            else
                ((BaseMaster)this.MasterPage).PageH3 = GetLocalResourceObject("PageH3.Insert").ToString();
        }

        /// <summary>
        /// Carrega combo com os itens
        /// </summary>
        private void LoadComboClassification()
        {
            DataFieldCollection Filter = new DataFieldCollection();

            try
            {
                ddlClassification.Items.Clear();
                // AppendDataBoundItems keeps the "-1" placeholder added below when DataBind
                // appends the data rows; otherwise the bound rows would replace it.
                ddlClassification.AppendDataBoundItems = true;
                ddlClassification.DataValueField = "CLRCCT_ID";
                ddlClassification.DataTextField = "CLRCCT_DESC";
                ddlClassification.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                // The list page passes true as LoadCombo's second argument where this form passes
                // false. ReturnObject is cast straight to a DataTable.
                ddlClassification.DataSource = (System.Data.DataTable)
                                                        ClrCreditClassType.LoadCombo(ConnectionInfo
                                                                                     , false
                                                                                     ).ReturnObject;
                ddlClassification.DataBind();

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega combo com os itens
        /// </summary>
        private void LoadComboStatus()
        {
            DataFieldCollection Filter = new DataFieldCollection();

            try
            {
                ddlStatus.Items.Clear();
                // The fixed codes "A" and "I" are the values PrepareToUpdate selects from the
                // stored status and SaveRegister writes back.
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ValueActiveDropDownListStatus").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ValueInactiveDropDownListStatus").ToString(), "I"));
                ddlStatus.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega combo com os itens
        /// </summary>
        private void LoadComboBoardingType()
        {
            DataFieldCollection Filter = new DataFieldCollection();

            try
            {
                ddlBoardingType.Items.Clear();
                ddlBoardingType.AppendDataBoundItems = true;
                ddlBoardingType.DataValueField = "BS_ID";
                ddlBoardingType.DataTextField = "BS_DESC";
                // Same placeholder pattern as the classification list, but the rows come from
                // ClrCreditGroups and are bound by BS_ID and BS_DESC.
                ddlBoardingType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                ddlBoardingType.DataSource = (System.Data.DataTable)
                                                        ClrCreditGroups.ListComboBoardingType(ConnectionInfo).ReturnObject;
                                                                                     
                ddlBoardingType.DataBind();

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Recupera dados
        /// </summary>
        private void PrepareToUpdate()
        {
            try
            {
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

                // Showing divStatus makes ddlStatus visible, so its choice is saved. The fields
                // are reset first, so a record without boarding type or classification shows "-1"
                // rather than an earlier selection.
                divStatus.Visible = true;
                ddlClassification.SelectedValue = "-1";
                ddlBoardingType.SelectedValue = "-1";
                txtDesc.Text = string.Empty;

                OperationResult Result;
                DataTable ClrCreditGroupsData;
                DataFieldCollection Filter = new DataFieldCollection();
                // The record is fetched by the id filter alone, and only the first returned row is
                // used.
                Filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowId.Value));

                Result = ClrCreditGroups.List(ConnectionInfo, Filter);

                if (Result.IsValid)
                {
                    ClrCreditGroupsData = (DataTable)Result.ReturnObject;

                    if (ClrCreditGroupsData.Rows.Count > 0)
                    {
                        txtDesc.Text = ClrCreditGroupsData.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC.Name].ToString();
                        ddlStatus.SelectedValue = ClrCreditGroupsData.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS.Name].ToString();

                        // An empty BS_ID or CLRCCT_ID, for example a database null whose ToString
                        // is empty, leaves the placeholder selected.
                        if (!string.IsNullOrEmpty(ClrCreditGroupsData.Rows[0][TableDefinitions.ClrCreditGroupsTd._BS_ID.Name].ToString()))
                            ddlBoardingType.SelectedValue = ClrCreditGroupsData.Rows[0][TableDefinitions.ClrCreditGroupsTd._BS_ID.Name].ToString();

                        if (!string.IsNullOrEmpty(ClrCreditGroupsData.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name].ToString()))
                            ddlClassification.SelectedValue = ClrCreditGroupsData.Rows[0][TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID.Name].ToString();

                        txtDesc.Focus();
                    }
                    else
                    {
                        ((BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), enumMessageChoices.OkOnly);
                    }
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(Result.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Prepara os controles para novo registro
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

                // Hiding divStatus is what makes SaveRegister force status "A" for new records.
                divStatus.Visible = false;
                ddlClassification.SelectedValue = "-1";
                ddlBoardingType.SelectedValue = "-1";
                txtDesc.Text = string.Empty;

                txtDesc.Focus();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion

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
            // Returns to the list page under the master's BaseURL without saving anything from the
            // form.
            string url = ((BaseMaster)this.MasterPage).BaseURL
                            + "Seltefen/Admin/ClrCreditGroups/CreditGroupsList.aspx";
            Response.Redirect(url);
        }
    }
}
