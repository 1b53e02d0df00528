/*
 * Edits the payment modes attached to one web product, whose id and description come from the
 * query string. The first request fills the payment mode list, resets the form to insert mode and
 * loads one page of existing rows; later requests rely on view state. Save sends the form fields
 * to WebProductXPaymentModes.Save, including the row id only when a grid row is being edited, then
 * clears the form and reloads the grid. Grid row commands either copy a row into the form for
 * editing or flip that row's status, and the paging control pulls further pages through
 * PopulateSource.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class WebProductXPaymentModesForm : BaseSeltefenPage, IPaging
    {
        protected System.Web.UI.WebControls.HiddenField hidWPDPM_ID;
        protected System.Web.UI.WebControls.HiddenField hidWPD_ID;
        protected System.Web.UI.WebControls.Literal litPaymentMode;
        protected System.Web.UI.WebControls.DropDownList ddlPaymentMode;
        protected System.Web.UI.WebControls.Literal litMinValue;
        protected System.Web.UI.WebControls.TextBox txtMinValue;
        protected System.Web.UI.WebControls.Literal litMaxValue;
        protected System.Web.UI.WebControls.TextBox txtMaxValue;
        protected System.Web.UI.WebControls.Literal litMaxQuantity;
        protected System.Web.UI.WebControls.TextBox txtMaxQuantity;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.GridView grdPaymentModes;
        protected uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainFieldSet;

        #region ---[Propriedades]---

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region ---[Funções]---

        /// <summary>
        /// Reloads at the page the paging control currently shows, so saves and status changes keep
        /// the user on the same page.
        /// </summary>
        private void Interface_LoadGrid()
        {
            Interface_LoadGrid(Wuc_Paginacao1.atualpage);
        }
        private void Interface_LoadGrid(int pPage)
        {
            // The product id is re-read from the query string on every load and copied into the
            // hidden field, which Save and the back button then use. With no id, nothing is listed
            // and a not-found message is shown.
            hidWPD_ID.Value = Request.QueryString[TableDefinitions.WebProductTd._WPD_ID.Name];

            if (!string.IsNullOrEmpty(hidWPD_ID.Value))
            {
                OperationResult valOpResult = new OperationResult();
                DataFieldCollection valDbFields = new DataFieldCollection();

                valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPD_ID, hidWPD_ID.Value);

                // Paging is passed to the list call: pPage and the configured page size go in, and
                // the returned Data carries both the rows and the paging info handed to the paging
                // control.
                valOpResult = WebProductXPaymentModes.List(
                    LocalInstance.ConnectionInfo
                    , valDbFields
                    , pPage
                    , Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize)
                    );

                if (valOpResult.IsValid)
                {
                    Data valResult = (Data)valOpResult.ReturnObject;

                    grdPaymentModes.DataSource = valResult.dataTable;
                    grdPaymentModes.DataBind();

                    Wuc_Paginacao1.Paging(valResult.paging);

                    // A successful load puts the buttons into the insert-mode layout, with back
                    // shown and cancel hidden, even when it follows an edit.
                    btnBack.Visible = true;
                    btnCancel.Visible = false;
                }
                else
                {
                    #region (Mensagem padrão ao usuário quando a operação falhar)
                    MasterPage.JavaScriptAlert(valOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    #endregion
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductXPaymentModesNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                #region ---[Atualizações das propriedades da página para utilização da base de código]---

                #region (Configurações zonas da página)
                this.HasGrid = true;
                this.HasValidation = true;
                this.HasMaskedInput = true;
                #endregion

                #endregion


                // Executa a página básica.
                base.LoadHeader();

                #region (Código JavaScript da página)
                // The price-format script is added on every request, postbacks included, alongside
                // the masked-input flag set above.
                MasterPage.AddJavaScript("jquery/js/jquery.price_format.1.3.js");
                #endregion

                // The product description comes straight from the URL, so it is HTML-encoded
                // before being appended to the heading.
                MasterPage.PageH3 += " - " + HttpUtility.HtmlEncode(Request.QueryString[TableDefinitions.WebProductTd._WPD_DESC.Name]);

                #region [1. Realizar XXX.]

                // Order matters here. The combo must be filled before Interface_ClearFields
                // selects its empty placeholder value, and the grid loads last.
                if (!Page.IsPostBack)
                {
                    LoadComboPaymentModes();

                    #region [(Acessa o Not)]

                    Interface_ClearFields();

                    #endregion

                    Interface_LoadGrid();
                }

                #endregion

            }
            catch (Exception exc)
            {
                MasterPage.JavaScriptAlert(exc.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_ClearFields()
        {
            hidWPDPM_ID.Value = String.Empty;
            ddlPaymentMode.SelectedValue = String.Empty;
            // new decimal() is zero, so each numeric box starts as "0".
            txtMinValue.Text = new decimal().ToString();
            txtMaxValue.Text = new decimal().ToString();
            txtMaxQuantity.Text = new decimal().ToString();
            btnBack.Visible = true;
            // The insert caption and the visible back button mark insert mode. With hidWPDPM_ID
            // empty, the next save sends no row id.
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            btnCancel.Visible = false;
        }

        private void Interface_SaveRegister()
        {
            try
            {
                if (!string.IsNullOrEmpty(hidWPD_ID.Value))
                {
                    OperationResult valOpResult = new OperationResult();
                    DataFieldCollection valDbFields = new DataFieldCollection();

                    // An id in the hidden field means a row was loaded for editing, so that id is
                    // sent with the fields. Without it the fields are sent with no row id, as for
                    // a new row.
                    if (!string.IsNullOrEmpty(hidWPDPM_ID.Value))
                    {
                        valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_ID, hidWPDPM_ID.Value);
                    }

                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPD_ID, hidWPD_ID.Value);
                    // The placeholder's empty value is left out rather than sent as an empty
                    // payment mode code.
                    if (!string.IsNullOrEmpty(ddlPaymentMode.SelectedValue))
                    {
                        valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._PM_CODE, ddlPaymentMode.SelectedValue);
                    }
                    // The amounts and the quantity are sent as raw text; how they are parsed is
                    // left to Save.
                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_MINVALUE, txtMinValue.Text);
                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_MAXVALUE, txtMaxValue.Text);
                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_MAXTIMES, txtMaxQuantity.Text);
                    // Every save sends status Active, so saving an edited inactive row also sends
                    // it as active. The current time and the session user's name are sent with it.
                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_STATUS, RegStatus.Active);
                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_REGDATE, DateTime.Now);
                    valDbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_REGUSER, SessionUser.TruncName);

                    valOpResult = WebProductXPaymentModes.Save(
                        LocalInstance.ConnectionInfo
                        , valDbFields
                        );

                    if (valOpResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(valOpResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                        // After success the form is reset before reloading, so the next save
                        // starts as a new row.
                        Interface_ClearFields();
                        Interface_LoadGrid();
                    }
                    else
                    {
                        #region (Mensagem padrão ao usuário quando a operação falhar)
                        MasterPage.JavaScriptAlert(valOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        #endregion
                    }
                }
                else
                {
                    // The hidden product id is empty when the grid load found no id in the query
                    // string.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception exc)
            {
                MasterPage.JavaScriptAlert(exc.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary> Carrega o combo ddlPaymentMode a partir do PaymentModes.PayGateList.</summary>
        private void LoadComboPaymentModes()
        {
            // Clearing first keeps a repeated call from stacking items. AppendDataBoundItems keeps
            // the placeholder that is added before DataBind.
            ddlPaymentMode.Items.Clear();
            ddlPaymentMode.AppendDataBoundItems = true;

            ddlPaymentMode.DataTextField = TableDefinitions.PaymentModesTd._PM_DESC.Name;
            ddlPaymentMode.DataValueField = TableDefinitions.PaymentModesTd._PM_CODE.Name;

            ddlPaymentMode.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), String.Empty));

            ddlPaymentMode.DataSource = (DataTable)PaymentModes.PayGateList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPaymentMode.DataBind();
        }

        #endregion

        #region ---[Eventos]---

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
            // Returns to the product form, passing the product id from the hidden field as
            // RowEditId.
            Response.Redirect("WebProductForm.aspx?RowEditId=" + hidWPD_ID.Value);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only resets the form to insert mode; the grid is not reloaded.
            Interface_ClearFields();
        }

        protected void grdPaymentModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string item = e.CommandArgument.ToString();
            // CommandArgument holds semicolon-separated values and empty entries are dropped. A
            // row with an empty value therefore yields fewer parts, matches neither branch below,
            // and the click has no effect.
            string[] Fields = item.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            // Edit expects five parts: row id, payment mode code, min value, max value and max
            // quantity, e.g. "7;X1;10;500;3".
            if (e.CommandName == "EditRow" && Fields.Length == 5)
            {
                CultureInfo culture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);

                hidWPDPM_ID.Value = Fields[0].ToString();
                ddlPaymentMode.Text = Fields[1].ToString();
                // Amounts are re-formatted with the UI culture's fixed-point format; 1234.5
                // becomes 1234,50 in a culture that uses a comma and two decimals.
                txtMinValue.Text = string.Format(culture, "{0:f}", Fields[2].DBToDecimal());
                txtMaxValue.Text = string.Format(culture, "{0:f}", Fields[3].DBToDecimal());
                txtMaxQuantity.Text = Fields[4].ToString();
                // The update caption, hidden back button and visible cancel button mark edit mode
                // until Interface_ClearFields resets them.
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
                btnBack.Visible = false;
                btnCancel.Visible = true;
                ddlPaymentMode.Focus();
            }
            else if (e.CommandName == "DeleteRow" && Fields.Length == 2)
            {
                // Delete expects two parts: row id and current status. The form is reset first, so
                // any pending edit is dropped.
                Interface_ClearFields();

                OperationResult valOpResult = new OperationResult();

                decimal valWPDPM_ID;
                if (decimal.TryParse(Fields[0], out valWPDPM_ID))
                {
                    DataFieldCollection dbFields = new DataFieldCollection();
                    if (!String.IsNullOrEmpty(Request.QueryString[TableDefinitions.WebProductXPaymentModesTd._WPD_ID.Name]))
                    {
                        dbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_ID, valWPDPM_ID);
                        // Status flips: a row sent as Active goes Inactive, and any other value
                        // goes Active. FL_UPDONLYSTATUS is set to 1 alongside the status.
                        dbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_STATUS, (Fields[1] == RegStatus.Active) ? RegStatus.Inactive : RegStatus.Active);
                        dbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_REGDATE, DateTime.Now);
                        dbFields.Add(TableDefinitions.WebProductXPaymentModesTd._WPDPM_REGUSER, SessionUser.TruncName);
                        dbFields.Add(TableDefinitions.WebProductXPaymentModesTd._FL_UPDONLYSTATUS, 1);

                        valOpResult = WebProductXPaymentModes.Save(LocalInstance.ConnectionInfo, dbFields);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    // An id that does not parse as a number is recorded on the result as
                    // REGISTER_NON_EXISTS before the result is checked below.
                    valOpResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (valOpResult.IsValid)
                {
                    // On success the grid is reloaded before the message, so the changed status
                    // colour and icon are already shown with it.
                    Interface_LoadGrid();
                    MasterPage.JavaScriptAlert(valOpResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    #region (Mensagem padrão ao usuário quando a operação falhar)
                    MasterPage.JavaScriptAlert(valOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    #endregion
                }
            }
        }

        protected void grdPaymentModes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Recupera somente linhas que contenham registros
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView Rows = (DataRowView)e.Row.DataItem;

                // Cells 1 to 3 are filled by position. The amounts are shown as currency using the
                // configured UI culture's symbol and decimals.
                CultureInfo culture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                e.Row.Cells[1].Text = string.Format(culture, "{0:c}", Rows[TableDefinitions.WebProductXPaymentModesTd._WPDPM_MINVALUE.Name]);
                e.Row.Cells[2].Text = string.Format(culture, "{0:c}", Rows[TableDefinitions.WebProductXPaymentModesTd._WPDPM_MAXVALUE.Name]);
                e.Row.Cells[3].Text = Rows[TableDefinitions.WebProductXPaymentModesTd._WPDPM_MAXTIMES.Name].ToString();
                ImageButton Val = ((ImageButton)e.Row.FindControl("imgDelete"));
                string valWPDPM_STATUS = Rows[TableDefinitions.WebProductXPaymentModesTd._WPDPM_STATUS.Name].ToString();
                // Inactive rows are greyed and get the check image; rows with any other status
                // keep the image set in the markup.
                if (valWPDPM_STATUS == RegStatus.Inactive)
                {
                    e.Row.ForeColor = Color.FromArgb(157, 157, 157);
                    Val.ImageUrl = @"~/Images/check.gif";
                }
                // Tooltip and confirm text come from resources keyed by the status value, so each
                // status used needs Status_ and StatusMessage_ entries. Answering no to the
                // confirm returns false and stops the postback.
                Val.ToolTip = GetLocalResourceObject("Status_" + valWPDPM_STATUS).ToString();
                Val.OnClientClick = "return confirm('" + GetLocalResourceObject("StatusMessage_" + valWPDPM_STATUS).ToString() + "');";
            }
        }
        #endregion

        /// <summary>
        /// The paging argument is not used; the page comes from the paging control's current page.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadGrid(Wuc_Paginacao1.atualpage);
        }

    }
}
