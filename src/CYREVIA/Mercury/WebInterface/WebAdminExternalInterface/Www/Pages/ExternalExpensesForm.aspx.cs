/*
 * Add and edit form for a single external expense entry. On the first request it fills the period
 * and transport provider lists and reads RowEditId from the query string. It then either loads
 * that entry into the controls or clears them for a new entry. The id is kept in hidRowEditId
 * across postbacks, because gRowEditId is an instance field and starts at zero on every request.
 * Saving reads the hidden field back to choose between insert and update, sends the four inputs to
 * ClrExternalExpenses.SaveRegister and shows the result as an alert. After a successful save the
 * page reloads the entry (update) or clears date and value but keeps the lists (insert).
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExternalExpensesForm : BaseSeltefenPage
    {
        /// <summary>
        /// Id of the entry being edited, valid only within the current request. PrepareToUpdate
        /// reads it, so it must be set from the query string or the hidden field before that call.
        /// </summary>
        private decimal gRowEditId;

        private void LoadComboPeriod()
        {
            ddlPeriod.Items.Clear();
            // Items.Clear stops repeated loads from stacking rows. AppendDataBoundItems keeps the
            // placeholder added below in front of the bound periods, since DataBind would
            // otherwise replace it.
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            // The "-1" value of this placeholder is what Interface_SaveRegister turns into null.
            ddlPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            DataFieldCollection lDataFields = new DataFieldCollection();
            // Only periods in process are offered (the list edits the entries of those periods), so
            // a new or edited entry cannot be moved into a closed period.
            lDataFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, Convert.ToChar(TableDefinitions.ClrControlTd.Status.InProcess));

            ddlPeriod.DataSource = (DataTable)ClrControl.LoadComboPeriod(Www.LocalInstance.ConnectionInfo, lDataFields).ReturnObject;
            ddlPeriod.DataBind();
        }

        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(Www.LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }

        #region Page Interface

        private void Interface_LoadPage()
        {
            try
            {
                HasValidation = true;
                HasMaskedInput = true;
                HasCalendar = true;
                LoadHeader();

                // Lists and field values are filled only on the first request. On postbacks view
                // state holds the user's choices, and reloading here would overwrite them before
                // the save handler runs.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }

                // Runs on every request, after LoadEditMode has set the hidden id on the first
                // one.
                SetPageH3();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void SetPageH3()
        {
            // Only the exact text "0" gives the insert heading. For example, RowEditId=15 stores
            // "15" and shows the edit heading.
            if (hidRowEditId.Value.ToString().Trim() != decimal.Zero.ToString())
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        private void LoadEditMode()
        {
            LoadComboPeriod();
            LoadComboTransportProvider();

            bool lEditMode;
            // A missing or empty RowEditId means insert mode, marked by storing "0" in the hidden
            // field.
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lEditMode = false;
                hidRowEditId.Value = decimal.Zero.ToString();
            }
            else
            {
                lEditMode = true;
                gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                // The id is written to the hidden field so that the save postback, where
                // gRowEditId is zero again, still knows which entry to update.
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (lEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert(false);
        }

        /// <summary>
        /// pKeepFields is true only after a successful insert. The chosen period and provider then
        /// stay selected for the next entry, while date and value are cleared.
        /// </summary>
        private void PrepareToInsert(bool pKeepFields)
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtDate.Text = string.Empty;
            txtValue.Text = string.Empty;

            if (!pKeepFields)
            {
                // Index 0 is the "-1" placeholder added when the lists were loaded.
                ddlPeriod.SelectedIndex = 0;
                ddlTransportProvider.SelectedIndex = 0;
            }

            ddlPeriod.Focus();
        }

        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            OperationResult lResult = ClrExternalExpenses.GetRow(Www.LocalInstance.ConnectionInfo, gRowEditId);
            DataRow lRow;

            if (lResult.IsValid)
            {
                lRow = (DataRow)lResult.ReturnObject;

                if (lRow != null)
                {
                    // The list holds only in-process periods. If the entry's period is not among
                    // them, assigning SelectedValue throws. On first load, the catch in
                    // Interface_LoadPage shows that as an error alert.
                    ddlPeriod.SelectedValue = lRow[TableDefinitions.ClrExternalExpensesTd._CLRC_ID.Name].ToString();
                    ddlTransportProvider.SelectedValue = lRow[TableDefinitions.ClrExternalExpensesTd._TP_ID.Name].ToString();
                    txtDate.Text = Convert.ToDateTime(lRow[TableDefinitions.ClrExternalExpensesTd._CLREE_DATE.Name].ToString()).ToString(Www.LocalInstance.ValidatedSettings.DateOutPut);
                    // For example, 1234567.5 becomes "1,234,567.50", with the separators taken
                    // from the current culture.
                    txtValue.Text = String.Format("{0:##,###,###,##0.00}", CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(lRow[TableDefinitions.ClrExternalExpensesTd._CLREE_VALUE.Name]));
                    ddlPeriod.Focus();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(lResult), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_SaveRegister()
        {
            OperationResult lResult;
            bool lIsUpdate = false;
            DataFieldCollection lDataFields = new DataFieldCollection();

            // Each of the four columns is always added, with null when nothing was chosen or
            // typed. The collection therefore has the same columns for insert and update.
            if (ddlPeriod.SelectedValue.ToString() != "-1")
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLRC_ID, ddlPeriod.SelectedValue.ToString());
            else
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLRC_ID, null);

            if (ddlTransportProvider.SelectedValue.ToString() != "-1")
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._TP_ID, ddlTransportProvider.SelectedValue.ToString());
            else
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._TP_ID, null);

            // Date and value are passed as the raw typed text and are not parsed on this page.
            if (txtDate.Text.Trim() != string.Empty)
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_DATE, txtDate.Text);
            else
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_DATE, null);

            if (txtValue.Text.Trim() != string.Empty)
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_VALUE, txtValue.Text);
            else
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_VALUE, null);

            // A hidden id greater than zero adds CLREE_ID and makes this an update. For example,
            // "15" gives CLREE_ID = 15. "0" sends no id, which means an insert.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > decimal.Zero)
            {
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                lIsUpdate = true;
            }

            lResult = ClrExternalExpenses.SaveRegister(Www.LocalInstance.ConnectionInfo, lDataFields);

            if (lResult.IsValid)
            {
                MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(lResult), BaseMaster.JavaScriptAlertType.Success);

                if (lIsUpdate)
                {
                    // gRowEditId is zero on this postback, so it is restored from the hidden field
                    // before PrepareToUpdate re-reads the saved row.
                    gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value.Trim());
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert(true);
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(lResult), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list page under the site base URL.
            string lURL = MasterPage.BaseURL + "Seltefen/Admin/ClrExternalExpenses/ExternalExpensesList.aspx";
            Response.Redirect(lURL);
        }
    }
}
