/*
 * Lists and edits the payment-mode limits (payment mode, minimum value, maximum value, maximum
 * times) of one web product, whose ID and description arrive in the query string. The first
 * request fills the payment-mode list, resets the form and loads the grid. Interface_LoadGrid
 * copies the product ID into hidWPD_ID, and saving and the back button later read it from there.
 * Grid commands either copy a row into the form for editing or flip that row's status. Every
 * successful save or status change reloads the grid. The pager calls back through PopulateSource
 * to reload the current page.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class WebProductXPaymentModesForm : BaseSeltefenPage, IPaging
    {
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
            // Returns to the product form for the product held in hidWPD_ID, which
            // Interface_LoadGrid filled from the query string.
            Response.Redirect("WebProductForm.aspx?RowEditId=" + hidWPD_ID.Value);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves edit mode by clearing the key and fields and restoring the Insert caption and
            // button visibility.
            Interface_ClearFields();
        }

        protected void grdPaymentModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Empty entries are dropped, so an argument like "12;;10;20;3" yields four items and
            // neither branch below matches, leaving the command ignored.
            string[] lvItems = e.CommandArgument.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (e.CommandName == "EditRow" && lvItems.Length == 5)
            {
                // Formatting uses the configured UI culture, so 1500 becomes "1500.00" under en-US
                // and "1500,00" under pt-BR.
                CultureInfo currCulture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                // Storing the row key here makes the next save update this row instead of
                // inserting a new one.
                hidWPDPM_ID.Value = lvItems[0].ToString();
                ddlPaymentMode.Text = lvItems[1].ToString();
                txtMinValue.Text = string.Format(currCulture, "{0:f}", Extensions.DBToDecimal(lvItems[2]));
                txtMaxValue.Text = string.Format(currCulture, "{0:f}", Extensions.DBToDecimal(lvItems[3]));
                txtMaxQuantity.Text = lvItems[4].ToString();
                // The form is now in edit mode: the Save caption changes, Back is hidden, and
                // Cancel is offered to leave the mode.
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
                btnBack.Visible = false;
                btnCancel.Visible = true;
                ddlPaymentMode.Focus();
            }
            else if (e.CommandName == "DeleteRow" && lvItems.Length == 2)
            {
                // Any pending edit is discarded first, so a status toggle never leaves a
                // half-edited row in the form.
                Interface_ClearFields();
                OperationResult lvResult = new OperationResult();
                decimal lvWPDPM_ID = 0;
                // A key that fails to parse becomes the "REGISTER_NON_EXISTS" error, which the
                // error branch below reports.
                if (decimal.TryParse(lvItems[0], out lvWPDPM_ID))
                {
                    DataFieldCollection lvFieldCollection = new DataFieldCollection();
                    if (!string.IsNullOrEmpty(Request.QueryString[WebProductXPaymentModesTd._WPD_ID.Name]))
                    {
                        lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_ID, lvWPDPM_ID);
                        // The status toggles: Active becomes Inactive, and any other value becomes
                        // Active.
                        lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_STATUS, (lvItems[1] == RegStatus.Active ? RegStatus.Inactive : RegStatus.Active));
                        lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_REGDATE, DateTime.Now);
                        lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_REGUSER, SessionUser.TruncName);
                        // The flag is sent with value 1 alongside a collection that holds only the
                        // key, status and audit fields.
                        lvFieldCollection.Add(WebProductXPaymentModesTd._FL_UPDONLYSTATUS, 1);

                        lvResult = WebProductXPaymentModes.Save(LocalInstance.ConnectionInfo, lvFieldCollection);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), (byte)AlertType.Error);
                    }
                }
                else
                {
                    // Setting an exception gives the result a failure state, so the error branch
                    // below reports it.
                    lvResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lvResult.IsValid)
                {
                    Interface_LoadGrid();
                    MasterPage.JavaScriptAlert(lvResult.GetOperationMessages(), (byte)AlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lvResult.GetErrorMessages(), (byte)AlertType.Error);
                }
            }
        }

        /// <summary>
        /// Formats each data row and sets up its status button according to whether the row is
        /// active.
        /// </summary>
        protected void grdPaymentModes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView lvRow = (DataRowView)e.Row.DataItem;
                CultureInfo currCulture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                // "{0:c}" renders the value as currency in the UI culture.
                e.Row.Cells[1].Text = string.Format(currCulture, "{0:c}", lvRow[WebProductXPaymentModesTd._WPDPM_MINVALUE.Name]);
                e.Row.Cells[2].Text = string.Format(currCulture, "{0:c}", lvRow[WebProductXPaymentModesTd._WPDPM_MAXVALUE.Name]);
                e.Row.Cells[3].Text = lvRow[WebProductXPaymentModesTd._WPDPM_MAXTIMES.Name].ToString();

                // The cast assumes every data row template contains an ImageButton with ID
                // "imgDelete".
                ImageButton lvImgBtn = (ImageButton)e.Row.FindControl("imgDelete");
                string lvStatus = lvRow[WebProductXPaymentModesTd._WPDPM_STATUS.Name].ToString();

                if (lvStatus == RegStatus.Inactive)
                {
                    // Inactive rows are greyed out, and their button shows a check image because
                    // clicking it reactivates the row.
                    e.Row.ForeColor = Color.FromArgb(157, 157, 157);
                    lvImgBtn.ImageUrl = "~/Images/check.gif";
                }

                // Resource keys are built from the raw status value, so each stored status needs
                // matching "Status_" and "StatusMessage_" entries.
                lvImgBtn.ToolTip = GetLocalResourceObject("Status_" + lvStatus).ToString();
                // If the user declines the browser confirm dialog, it returns false and cancels
                // the postback, so no DeleteRow command is raised.
                lvImgBtn.OnClientClick = "return confirm('" + GetLocalResourceObject("StatusMessage_" + lvStatus).ToString() + "');";
            }
        }

        private void Interface_LoadGrid()
        {
            // Reloads the page the pager is currently on, so a save or toggle keeps the user's
            // position.
            Interface_LoadGrid(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadGrid(int pPage)
        {
            // Keeping the product ID in a hidden field lets it survive postbacks for saving and
            // for the Back redirect; a missing key becomes an empty string.
            hidWPD_ID.Value = Request.QueryString[WebProductTd._WPD_ID.Name] ?? string.Empty;

            if (!string.IsNullOrEmpty(hidWPD_ID.Value))
            {
                DataFieldCollection lvFieldCollection = new DataFieldCollection();
                lvFieldCollection.Add(WebProductXPaymentModesTd._WPD_ID, hidWPD_ID.Value);

                OperationResult lvResult = WebProductXPaymentModes.List(
                                                                         LocalInstance.ConnectionInfo,
                                                                         lvFieldCollection,
                                                                         pPage,
                                                                         Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize)
                                                                        );

                if (lvResult.IsValid)
                {
                    Data lvObjectData = (Data)lvResult.ReturnObject;

                    grdPaymentModes.DataSource = lvObjectData.dataTable;
                    grdPaymentModes.DataBind();
                    // The pager receives the returned paging data so its page links match the rows
                    // just bound.
                    Wuc_Paginacao1.Paging(lvObjectData.paging);

                    // A reload always returns the buttons to insert mode.
                    btnBack.Visible = true;
                    btnCancel.Visible = false;
                }
                else
                {
                    MasterPage.JavaScriptAlert(lvResult.GetErrorMessages(), (byte)AlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductXPaymentModesNotFound").ToString(), (byte)AlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                // These page flags are set before base.LoadHeader runs.
                HasGrid = true;
                HasValidation = true;
                HasMaskedInput = true;

                base.LoadHeader();

                MasterPage.AddJavaScript("jquery/js/jquery.price_format.1.3.js");

                // The product description comes from the query string and is HTML-encoded before
                // it is appended to the heading.
                MasterPage.PageH3 = MasterPage.PageH3 + " - " + Server.HtmlEncode(Request.QueryString[WebProductTd._WPD_DESC.Name]);

                // Initialisation runs only on the first request, so postbacks keep the user's
                // selection and entries from view state.
                if (!Page.IsPostBack)
                {
                    LoadComboPaymentModes();
                    Interface_ClearFields();
                    Interface_LoadGrid();
                }
            }
            catch (Exception ex)
            {
                // Any failure during loading is shown to the user as an alert instead of being
                // raised.
                MasterPage.JavaScriptAlert(ex.Message, (byte)AlertType.Error);
            }
        }

        private void Interface_ClearFields()
        {
            hidWPDPM_ID.Value = string.Empty;
            ddlPaymentMode.SelectedValue = string.Empty;
            // Numeric fields reset to "0" rather than empty.
            txtMinValue.Text = 0.ToString();
            txtMaxValue.Text = 0.ToString();
            txtMaxQuantity.Text = 0.ToString();

            btnBack.Visible = true;
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            btnCancel.Visible = false;
        }

        private void Interface_SaveRegister()
        {
            try
            {
                // Without a product ID taken from the query string, nothing is saved.
                if (!string.IsNullOrEmpty(hidWPD_ID.Value))
                {
                    DataFieldCollection lvFieldCollection = new DataFieldCollection();

                    // With no key the collection identifies no existing row, matching the Insert
                    // caption; with a key it targets the row chosen by EditRow.
                    if (!string.IsNullOrEmpty(hidWPDPM_ID.Value))
                        lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_ID, hidWPDPM_ID.Value);

                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPD_ID, hidWPD_ID.Value);

                    if (!string.IsNullOrEmpty(ddlPaymentMode.SelectedValue))
                        lvFieldCollection.Add(WebProductXPaymentModesTd._PM_CODE, ddlPaymentMode.SelectedValue);

                    // The raw text of the numeric boxes is passed on without being parsed on this
                    // page.
                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_MINVALUE, txtMinValue.Text);
                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_MAXVALUE, txtMaxValue.Text);
                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_MAXTIMES, txtMaxQuantity.Text);
                    // Every save writes Active, so saving a row that was inactive also reactivates
                    // it.
                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_STATUS, RegStatus.Active);
                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_REGDATE, DateTime.Now);
                    lvFieldCollection.Add(WebProductXPaymentModesTd._WPDPM_REGUSER, SessionUser.TruncName);

                    OperationResult lvResult = WebProductXPaymentModes.Save(LocalInstance.ConnectionInfo, lvFieldCollection);

                    if (lvResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lvResult.GetOperationMessages(), (byte)AlertType.Information);
                        // The form is cleared before the grid reloads, leaving it in insert mode.
                        Interface_ClearFields();
                        Interface_LoadGrid();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lvResult.GetErrorMessages(), (byte)AlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), (byte)AlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)AlertType.Error);
            }
        }

        private void LoadComboPaymentModes()
        {
            // Clearing first means a repeated call does not append a second copy of the bound
            // items.
            ddlPaymentMode.Items.Clear();
            // AppendDataBoundItems keeps the empty-valued placeholder added below ahead of the
            // bound payment modes.
            ddlPaymentMode.AppendDataBoundItems = true;

            ddlPaymentMode.DataTextField = PaymentModesTd._PM_DESC.Name;
            ddlPaymentMode.DataValueField = PaymentModesTd._PM_CODE.Name;
            
            ddlPaymentMode.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
            ddlPaymentMode.DataSource = (DataTable)PaymentModes.PayGateList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPaymentMode.DataBind();
        }

        /// <summary>
        /// The pager argument is not read here; the page number comes from the pager's atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadGrid(Wuc_Paginacao1.atualpage);
        }
    }
}
