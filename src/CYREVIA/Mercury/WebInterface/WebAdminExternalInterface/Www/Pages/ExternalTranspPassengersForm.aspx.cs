/*
 * Edits one external transport passenger record: it creates a new one, or updates the one named by
 * the RowEditId query value. On the first request the page fills the three combos and then either
 * loads the stored row or clears the form. The record id is kept in the hidRowEditId hidden field,
 * because page instance fields are rebuilt on every request. Saving gathers the combo and quantity
 * values into a DataFieldCollection, adds the id only when it is positive, and passes the
 * collection to ClrExternalTranspPassengers.SaveRegister. After a successful save the page either
 * reloads the updated row or clears itself for the next insert.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages 
{
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
   using System;
   using CYREVIA.Mercury.DataObjects;
   using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

   public partial class ExternalTranspPassengersForm : BaseSeltefenPage
   {
        /// <summary>
        /// Id of the row being edited. It is set from the query string or the hidden field just
        /// before PrepareToUpdate reads it, and it is zero on any other request.
        /// </summary>
        private decimal gRowEditId;

        #region Interface Methods

        /// <summary>
        /// Only periods whose status is InProcess are offered, so a record can only be saved
        /// against an open period.
        /// </summary>
        private void LoadComboPeriod()
        {
            ddlPeriod.Items.Clear();
            // AppendDataBoundItems keeps the "-1" placeholder through DataBind. The Items.Clear
            // above stops repeated loads from adding duplicate entries, and the other two combos
            // follow the same pattern.
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            ddlPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            DataFieldCollection lFields = new DataFieldCollection();
			lFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, Convert.ToChar(TableDefinitions.ClrControlTd.Status.InProcess));

            ddlPeriod.DataSource = (System.Data.DataTable) ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo, lFields).ReturnObject;
            ddlPeriod.DataBind();
        }

        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTransportProvider.DataSource = (System.Data.DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }

        private void LoadComboCreditType()
        {
            ddlCreditType.Items.Clear();
            ddlCreditType.AppendDataBoundItems = true;
            ddlCreditType.DataTextField = TableDefinitions.ClrCreditTypesTd._CLRCT_DESC.Name;
            ddlCreditType.DataValueField = TableDefinitions.ClrCreditTypesTd._CLRCT_ID.Name;
            ddlCreditType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlCreditType.DataSource = (System.Data.DataTable)ClrCreditTypes.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCreditType.DataBind();
        }

        #endregion

        /// <summary>
        /// Runs on every request, but combos and field values load only on the first GET. On
        /// postbacks the controls keep their posted state, so btnSave_Click reads what the user
        /// typed. Any exception is shown as an alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasValidation = true;
                HasMaskedInput = true;

                LoadHeader();

                if (!Page.IsPostBack)
                {
                    //Carrega no modo edicao
                    LoadEditMode();
                }

                SetPageH3();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void SetPageH3()
        {
            // The hidden field holds "0" in insert mode, so any other value picks the edit
            // heading. For example, RowEditId=15 stores "15" and shows PageH3Edit.
            if (hidRowEditId.Value.ToString().Trim() != (new decimal(0)).ToString())
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        /// <summary>
        /// The combos are filled first because PrepareToUpdate assigns SelectedValue, which needs
        /// the matching items to be present.
        /// </summary>
        private void LoadEditMode()
        {
            LoadComboPeriod();
            LoadComboTransportProvider();
            LoadComboCreditType();

            bool lEditMode = true;
            // A present, non-empty RowEditId selects edit mode. The id is copied to the hidden
            // field so that later postbacks still know it.
            if ((Request.QueryString["RowEditId"] != null) && (!string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                lEditMode = true;
                gRowEditId = Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                lEditMode = false;
                hidRowEditId.Value = (new decimal(0)).ToString();
            }

            if (lEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert(false);
        }

        /// <summary>
        /// Clears the entry fields. With pKeepFields true, period and provider stay selected, so
        /// the user can add several records for the same pair after an insert.
        /// </summary>
        private void PrepareToInsert(bool pKeepFields)
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            ddlCreditType.SelectedIndex = 0;
            txtQty.Text = string.Empty;

            if (!pKeepFields)//limpar tambem
            {
                ddlPeriod.SelectedIndex = 0;
                ddlTransportProvider.SelectedIndex = 0;
            }
            ddlPeriod.Focus();//ddlPeriod é o campo primário (1o. campo do form)
        }

        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            OperationResult lReturn = ClrExternalTranspPassengers.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
            // A valid result with a null row means no record has this id, and that case gets its
            // own message.
            if (lReturn.IsValid)
            {
                System.Data.DataRow lRow = (System.Data.DataRow)lReturn.ReturnObject;
                if (lRow != null)
                {
                    ddlPeriod.SelectedValue = lRow[TableDefinitions.ClrExternalTranspPassengersTd._CLRC_ID.Name].ToString();
                    ddlTransportProvider.SelectedValue = lRow[TableDefinitions.ClrExternalTranspPassengersTd._TP_ID.Name].ToString();
                    ddlCreditType.SelectedValue = lRow[TableDefinitions.ClrExternalTranspPassengersTd._CLRCT_ID.Name].ToString();
                    // The ##### pattern drops decimals and grouping: 1234 shows as "1234", and a
                    // stored 0 shows as an empty box because the pattern has no required digit.
                    txtQty.Text = String.Format("{0:#####}", Extensions.DBToDecimal(lRow[TableDefinitions.ClrExternalTranspPassengersTd._CLRETPSG_PSGQTY.Name]));

                    ddlPeriod.Focus();//principal
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), 0);
            }
        }

        private void Interface_SaveRegister()
        {
            OperationResult lReturn;
            bool lIsUpdate = false;
            DataFieldCollection lFields = new DataFieldCollection();

            // A "-1" placeholder is sent as an explicit null field rather than left out, so all
            // three columns are always present in the collection.
            if (ddlPeriod.SelectedValue.ToString() != "-1")
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRC_ID, ddlPeriod.SelectedValue.ToString());
            else
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRC_ID, null);

            if(ddlTransportProvider.SelectedValue.ToString() != "-1")
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._TP_ID, ddlTransportProvider.SelectedValue.ToString());
            else
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._TP_ID, null);

            if(ddlCreditType.SelectedValue.ToString() != "-1")
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRCT_ID, ddlCreditType.SelectedValue.ToString());
            else
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRCT_ID, null);

            // Dots and commas are removed before parsing, so "1.234" is saved as 1234. Any other
            // non-digit text makes Convert.ToInt32 throw a FormatException.
            if (txtQty.Text.Trim() != string.Empty)
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRETPSG_PSGQTY, Convert.ToInt32(txtQty.Text.Replace(".", "").Replace(",", "")));
            else
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRETPSG_PSGQTY, null);
		
            // Only a positive hidden id adds the key column and marks the save as an update. With
            // "0", the collection is sent without a key.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRETPSG_ID, hidRowEditId.Value.DBToDecimal());
                lIsUpdate = true;
            }

            lReturn = ClrExternalTranspPassengers.SaveRegister(LocalInstance.ConnectionInfo, lFields);

            if (lReturn.IsValid)
            {
                this.MasterPage.JavaScriptAlert(lReturn.GetOperationMessages(), 1);
                if (lIsUpdate)//carrega o regitro recem-atualizado
                {
                    // The id is read again from the hidden field, because this postback never ran
                    // LoadEditMode and gRowEditId is still zero.
                    gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();
                    PrepareToUpdate();
                }
                else//limpa os campos para o usuário inserir um novo
                    PrepareToInsert(true);
            }
            else 
            {
                this.MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), 0);
            }
        }

        #region Base Overrides

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Event Handles

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            string lURL = this.MasterPage.BaseURL + "Seltefen/Admin/ClrExternalTranspPassengers/ExternalTranspPassengersList.aspx";
            Response.Redirect(lURL);
        }
        #endregion
   }
}
