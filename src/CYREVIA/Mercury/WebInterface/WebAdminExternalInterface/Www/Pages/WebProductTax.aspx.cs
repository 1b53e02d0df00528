/*
 * Maintains the tax bands of one web product, identified by a query string value keyed by the
 * product id column name. A single form (minimum value, maximum value, tax type and tax value)
 * serves both insert and update; the hidden hidWpdtId is empty for a new band and holds the band
 * id while one is being edited. EditRow copies a grid row into the form and swaps the Insert and
 * Back buttons for Update and Cancel. Clearing the fields and each successful grid load swap them
 * back. Saving sends every field to WebProductTax.SaveRegister and then clears and reloads.
 * RowDataBound formats amounts in the configured UI culture, as currency or as a percentage
 * depending on the tax type.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region Referencias

    using System;
    using System.Data;
    using System.Globalization;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using System.Collections.Generic;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    #endregion

    /// <summary>
    /// IPaging lets the paging user control call PopulateSource when the page changes.
    /// </summary>
    public class WebProductTaxForm : BaseSeltefenPage, IPaging, IRequiresSessionState
    {
        #region Controls

        /// <summary>
        /// Holds the id of the band loaded by EditRow; it is sent on save only when non-empty, and
        /// it is emptied by Interface_ClearFields.
        /// </summary>
        protected HiddenField hidWpdtId;
        /// <summary>
        /// Copied from the query string on each grid load so the Back button can return to this
        /// product's form.
        /// </summary>
        protected HiddenField hidWebProductId;
        protected Literal litMinValue;
        protected TextBox txtMinValue;
        protected HtmlGenericControl pMinValue;
        protected Literal litMaxValue;
        protected TextBox txtMaxValue;
        protected HtmlGenericControl pMaxValue;
        protected Literal litTaxType;
        protected DropDownList ddlTaxType;
        protected HtmlGenericControl pTaxType;
        protected Literal litTaxValue;
        protected TextBox txtTaxValue;
        protected HtmlGenericControl pTaxValue;
        protected Button btnInsert;
        protected Button btnBack;
        protected Button btnUpate;
        protected Button btnCancel;
        protected GridView grdWebProductTax;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Metodo que carrega a combo da Tax Type
        /// </summary>
        private void LoadComboWebProductTaxType()
        {
            this.ddlTaxType.Items.Clear();
            // AppendDataBoundItems keeps the "-1" placeholder ahead of the bound tax types; every
            // tax type is listed, with no filter.
            this.ddlTaxType.AppendDataBoundItems = true;
            this.ddlTaxType.DataTextField = TableDefinitions.WebProductTaxTypeTd._WPDTT_DESC.Name;
            this.ddlTaxType.DataValueField = TableDefinitions.WebProductTaxTypeTd._WPDTT_ID.Name;
            this.ddlTaxType.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            this.ddlTaxType.DataSource = (DataTable)WebProductTaxType.List(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlTaxType.DataBind();
        }

        /// <summary>
        /// Metodo que chama o método para listar os registros WebProductTax,
        /// a partir da pagina atual.
        /// </summary>
        private void Interface_LoadWebProductTax()
        {
            this.Interface_LoadWebProductTax(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Metodo que lista os registros WebProductTax
        /// </summary>
        /// <param name="pPage">Pagina a ser carregada</param>
        private void Interface_LoadWebProductTax(int pPage)
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection dParans = new DataFieldCollection();
            // Without the product id in the query string, nothing is listed and only a "not found"
            // alert is shown.
            if (!string.IsNullOrEmpty(this.Request.QueryString[TableDefinitions.WebProductTaxTd._WPD_ID.Name])) 
            {
                this.hidWebProductId.Value = this.Request.QueryString[TableDefinitions.WebProductTaxTd._WPD_ID.Name].ToString();
                dParans.Add(TableDefinitions.WebProductTaxTd._WPD_ID, Extensions.DBToDecimal(this.Request.QueryString[TableDefinitions.WebProductTaxTd._WPD_ID.Name]));

                opResult = WebProductTax.List(LocalInstance.ConnectionInfo, dParans, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (opResult.IsValid)
                {
                    Data result = (Data)opResult.ReturnObject;

                    this.grdWebProductTax.DataSource = result.dataTable;
                    this.grdWebProductTax.DataBind();

                    this.Wuc_Paginacao1.Paging(result.paging);
                    // Each successful load puts the buttons back in insert mode.
                    this.btnInsert.Visible = true;
                    this.btnBack.Visible = true;
                    this.btnUpate.Visible = false;
                    this.btnCancel.Visible = false;
                }
                else
                {
                    base.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else 
            {
                base.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("WebProductNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Metodo que carrega os eventos do controles
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.MasterPage.AddJavaScript("Pages/WebProduct/WebProductTax.js");

                base.HasGrid = true;
                base.HasValidation = true;
                base.HasMaskedInput = true;

                base.LoadHeader();
                base.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // The combo and grid load only on the first request; later loads come from the
                // save, delete and paging paths.
                if (!Page.IsPostBack)
                {
                    this.LoadComboWebProductTaxType();
                    this.Interface_LoadWebProductTax();
                }
            }
            catch (Exception ex)
            {
                base.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Metodo que Limpa os campos do formulario
        /// </summary>
        private void Interface_ClearFields()
        {
            this.hidWpdtId.Value = string.Empty;
            this.txtMinValue.Text = string.Empty;
            this.txtMaxValue.Text = string.Empty;
            this.txtTaxValue.Text = string.Empty;
            // Resetting to "-1" relies on the combo already holding its placeholder item.
            this.ddlTaxType.SelectedValue = "-1";

            // Showing Insert and Back while hiding Update and Cancel returns the form to insert
            // mode.
            this.btnInsert.Visible = true;
            this.btnBack.Visible = true;
            this.btnUpate.Visible = false;
            this.btnCancel.Visible = false;
        }

        /// <summary>
        /// Metodo que cadastra/atualiza o registro WebProductTax
        /// </summary>
        private void Interface_SaveRegister()
        {
            Decimal decValue = 0;
            Decimal webProductId = 0;
            OperationResult opResult = new OperationResult();
            DataFieldCollection dParans = new DataFieldCollection();

            try
            {
                // The product id is always taken from the query string, never from the form, so
                // each band is saved against the product in the URL.
                if (!string.IsNullOrEmpty(this.Request.QueryString[TableDefinitions.WebProductTaxTd._WPD_ID.Name]))
                {
                    webProductId = Extensions.DBToDecimal(this.Request.QueryString[TableDefinitions.WebProductTaxTd._WPD_ID.Name]);

                    // The band id is sent only when a row was loaded by EditRow, which is what
                    // tells SaveRegister which band to update.
                    if (!string.IsNullOrEmpty(this.hidWpdtId.Value))
                        dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_ID, Extensions.DBToDecimal(this.hidWpdtId.Value));

                    dParans.Add(TableDefinitions.WebProductTaxTd._WPD_ID, webProductId);

                    // Convert.ToDecimal parses with the current thread culture; bad text throws a
                    // FormatException that the outer catch shows as an alert.
                    if (!string.IsNullOrEmpty(this.txtMinValue.Text))
                        decValue = Convert.ToDecimal(this.txtMinValue.Text);

                    // An empty field is saved as 0; for example, an empty minimum and "100" as the
                    // maximum save 0 and 100.
                    dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_MINVALUE, decValue);

                    // decValue is reused for each amount, so it is reset to 0 first; otherwise an
                    // empty field would inherit the previous field's value.
                    decValue = 0;
                    if (!string.IsNullOrEmpty(this.txtMaxValue.Text))
                        decValue = Convert.ToDecimal(this.txtMaxValue.Text);

                    dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_MAXVALUE, decValue);

                    if (this.ddlTaxType.SelectedValue != "-1")
                        dParans.Add(TableDefinitions.WebProductTaxTd._WPDTT_ID, this.ddlTaxType.SelectedValue);
                    else
                        dParans.Add(TableDefinitions.WebProductTaxTd._WPDTT_ID, null);

                    decValue = 0;
                    if (!string.IsNullOrEmpty(this.txtTaxValue.Text))
                        decValue = Convert.ToDecimal(this.txtTaxValue.Text);

                    dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_ADMINTAX, decValue);

                    // Every save, including an update, stamps status "A", the current local time
                    // and the session user.
                    dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_STATUS, "A");
                    dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_REGDATE, DateTime.Now);
                    dParans.Add(TableDefinitions.WebProductTaxTd._WPDT_REGUSER, SessionUser.TruncName);

                    opResult = WebProductTax.SaveRegister(dParans, LocalInstance.ConnectionInfo);
                    if (opResult.IsValid)
                    {
                        base.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                        // Clearing before reloading empties hidWpdtId, so the next save creates a
                        // new band rather than overwriting this one.
                        this.Interface_ClearFields();
                        this.Interface_LoadWebProductTax();
                    }
                    else
                    {
                        base.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    base.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("WebProductNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                base.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Evento Click do botão INSERT
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        /// <summary>
        /// Evento Click do botão BACK
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Uses the product id stored during the grid load, so it works only after a load has
            // run.
            Response.Redirect("WebProductForm.aspx?RowEditId="+this.hidWebProductId.Value);
        }

        /// <summary>
        /// Evento Click do botão UPDATE
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Update and Insert share the same save; only the presence of hidWpdtId makes the
            // difference.
            this.Interface_SaveRegister();
        }

        /// <summary>
        /// Evento Click do botão CANCEL
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling only clears the form and restores insert mode; the grid is not reloaded.
            this.Interface_ClearFields();
        }

        /// <summary>
        /// Eventos do click do grid
        /// </summary>
        protected void grdWebProductTax_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] arrValues = null;
            CultureInfo culture;
            decimal intId;
            OperationResult opResult;
            DataFieldCollection dParams;

            if (e.CommandName == "EditRow")
            {
                 // The argument must carry five ";"-separated values: band id, tax type id,
                 // minimum, maximum and tax, for example "7;2;10;500;1.5". RemoveEmptyEntries
                 // drops empty parts, so a row with any empty value is silently ignored.
                 arrValues = e.CommandArgument.ToString().Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                if (arrValues.Length == 5)
                {
                    // The form is filled using the culture from settings.
                    culture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);

                    this.hidWpdtId.Value = arrValues[0].ToString();
                    this.ddlTaxType.SelectedValue = arrValues[1].ToString();
                    // "n" adds group separators with two decimals (10 shows as "10.00" in en-US),
                    // while the tax value uses "f", with no separators.
                    this.txtMinValue.Text = string.Format(culture, "{0:n}", Convert.ToDecimal(arrValues[2].ToString()));
                    this.txtMaxValue.Text = string.Format(culture, "{0:n}", Convert.ToDecimal(arrValues[3].ToString()));
                    this.txtTaxValue.Text = string.Format(culture, "{0:f}", Convert.ToDecimal(arrValues[4].ToString()));

                    // The form switches to edit mode: Update and Cancel replace Insert and Back
                    // until a save or cancel.
                    this.btnInsert.Visible = false;
                    this.btnBack.Visible = false;
                    this.btnUpate.Visible = true;
                    this.btnCancel.Visible = true;

                    this.txtMinValue.Focus();
                }
            }
            else if (e.CommandName == "DeleteRow")
            {
                // The form is cleared before deleting so that an edit in progress cannot later
                // target the removed band.
                this.Interface_ClearFields();

                opResult = new OperationResult();
                dParams = new DataFieldCollection();

                // The argument is the band id; non-numeric text records an exception for the error
                // branch below.
                if (decimal.TryParse(e.CommandArgument.ToString(), out intId))
                {
                    dParams.Add(TableDefinitions.WebProductTaxTd._WPDT_ID, intId);
                    opResult = WebProductTax.Delete(dParams, LocalInstance.ConnectionInfo);
                }
                else
                {
                    opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (opResult.IsValid)
                {
                    // After a successful delete the grid is reloaded at the current page.
                    this.Interface_LoadWebProductTax();
                    base.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    base.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Metodo que controla todos os eventos do Grid
        /// </summary>
        protected void grdWebProductTax_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataRowView drv;
            CultureInfo culture;
            ImageButton imbDelete;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's data is read from DataItem, which is available only during data
                // binding.
                drv = (DataRowView)e.Row.DataItem;

                culture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);

                // The first two cells are overwritten with the minimum and maximum as currency, so
                // the grid's column order must stay minimum, maximum, tax.
                e.Row.Cells[0].Text = string.Format(culture, "{0:c}", Convert.ToDecimal(drv[TableDefinitions.WebProductTaxTd._WPDT_MINVALUE.Name]));
                e.Row.Cells[1].Text = string.Format(culture, "{0:c}", Convert.ToDecimal(drv[TableDefinitions.WebProductTaxTd._WPDT_MAXVALUE.Name]));

                // A null tax type is checked before conversion; only the TaxaPorValor type shows
                // the tax as an amount, while any other type, or a null one, shows it as a
                // percentage.
                if (drv[TableDefinitions.WebProductTaxTd._WPDTT_ID.Name] != System.DBNull.Value && Convert.ToDecimal(drv[TableDefinitions.WebProductTaxTd._WPDTT_ID.Name]) == Convert.ToDecimal(WebProductTaxType.Type.TaxaPorValor))
                {
                    e.Row.Cells[2].Text = string.Format(culture, "{0:c}", Convert.ToDecimal(drv[TableDefinitions.WebProductTaxTd._WPDT_ADMINTAX.Name]));
                }
                else
                {
                    // The stored value is a plain percent, and "p" multiplies by 100, so it is
                    // divided first: 2.5 becomes 0.025 and shows as "2.50%" in en-US.
                    e.Row.Cells[2].Text = string.Format(culture, "{0:p}", Convert.ToDecimal(drv[TableDefinitions.WebProductTaxTd._WPDT_ADMINTAX.Name]) / 100);
                }
                
                imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // Returning false from the confirm dialog cancels the postback, so a cancelled
                // delete never reaches RowCommand.
                imbDelete.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Context.Profile is cast to DefaultProfile, so any other profile type would throw here.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)base.Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return base.Context.ApplicationInstance;
            }
        }

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is ignored; the page is taken from the paging control's
            // atualpage.
            this.Interface_LoadWebProductTax(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

        #endregion
    }
}
