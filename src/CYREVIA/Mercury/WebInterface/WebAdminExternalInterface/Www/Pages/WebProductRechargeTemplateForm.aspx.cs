/*
 * Manages the recharge templates of one web product, whose id arrives in the query string under
 * the product-id column name. The grid shows the templates one page at a time through the paging
 * user control, which calls back into the page through PopulateSource. A single form handles both
 * insert and edit. Choosing EditRow fills the fields and a hidden sequence number and swaps the
 * visible buttons, and both the insert and the update button run the same save routine. A
 * successful save, a delete and a cancel all put the form back into insert mode, and a successful
 * save or delete also reloads the current grid page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Data;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class WebProductRechargeTemplateForm : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Holds the sequence number of the row picked for editing. It is empty in insert mode, and
        /// that is how the save routine tells the two modes apart.
        /// </summary>
        protected HiddenField hidWpdrtSeqNbr;
        /// <summary>
        /// Keeps the product id so the Back button can return to the product form.
        /// </summary>
        protected HiddenField hidWebProductId;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litPriority;
        protected TextBox txtPriority;
        protected Literal litValue;
        protected TextBox txtValue;
        protected Button btnInsert;
        protected Button btnBack;
        protected Button btnUpate;
        protected Button btnCancel;
        protected GridView grdTemplate;
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #region " class specific methods "

        /// <summary>
        /// Reloads whatever page the paging control currently shows. The save and delete handlers
        /// use this, so the user stays on the same page.
        /// </summary>
        private void Interface_LoadWebProductRechargeTemplate()
        {
            Interface_LoadWebProductRechargeTemplate(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Needs the product id in the query string. Without it, nothing is queried and a localized
        /// "WebProductNotFound" error is shown instead.
        /// </summary>
        private void Interface_LoadWebProductRechargeTemplate(int pPage)
        {
            OperationResult OperationResult = new OperationResult();
            var DataFieldCollection = new DataFieldCollection();

            if (Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name] != null)
                hidWebProductId.Value = Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name].ToString();

            if (!string.IsNullOrEmpty(Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name]))
            {
                DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPD_ID, Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name].DBToDecimal());

                // Asks the data layer for one page: pPage is the page number, and the page size
                // comes from the validated settings.
                OperationResult = CYREVIA.Mercury.DataObjects.WebProductRechargeTemplate.List(LocalInstance.ConnectionInfo, DataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (OperationResult.IsValid)
                {
                    // The result carries both the rows and the paging details. The paging control
                    // is refreshed from the paging details so its page links match the data just
                    // bound.
                    var LirData = (CYREVIA.Framework.DataBase.Data)OperationResult.ReturnObject;

                    grdTemplate.DataSource = LirData.dataTable;
                    grdTemplate.DataBind();

                    Wuc_Paginacao1.Paging(LirData.paging);
                    // A successful load always leaves the form in insert mode, with Insert and
                    // Back visible and Update and Cancel hidden.
                    btnInsert.Visible = true;
                    btnBack.Visible = true;
                    btnUpate.Visible = false;
                    btnCancel.Visible = false;
                }
                else
                {
                    MasterPage.JavaScriptAlert(OperationResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), (byte)BaseMaster.JavaScriptAlertType.Error);
            }


        }


        /// <summary>
        /// Registers the page script and the "PageIni();" body-onload call on every request, but
        /// loads the grid only on the first one. Postbacks rely on the grid's view state and on the
        /// handlers that reload it.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                //Add custom javascript file to master page
                MasterPage.AddJavaScript("Pages/WebProduct/WebProductRechargeTemplate.js");
                //Validation controller
                base.HasGrid = true;
                base.HasValidation = true;
                base.HasMaskedInput = true;
                //Inicialize secure structure
                base.LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!IsPostBack)
                {
                    Interface_LoadWebProductRechargeTemplate();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Returns the form to insert mode. The hidden sequence number is cleared so that the next
        /// save carries no row key.
        /// </summary>
        private void Interface_ClearFields()
        {
            hidWpdrtSeqNbr.Value = string.Empty;                                    
            txtDescription.Text = string.Empty;
            txtPriority.Text = string.Empty;
            txtValue.Text = string.Empty;            

            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }

        /// <summary>
        /// Collects the form fields into a field collection for the product in the query string and
        /// saves them. Insert and update share this path, and they differ only in whether the
        /// sequence number is sent.
        /// </summary>
        private void Interface_SaveRegister()
        {
            decimal decValue = 0;
            decimal decWpdId = 0;
            OperationResult OperationResult = new OperationResult();
            var DataFieldCollection = new DataFieldCollection();

            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name]))
                {
                    decWpdId = (Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name]).DBToDecimal();

                    // The sequence number is added only when a row was picked for editing.
                    if (!string.IsNullOrEmpty(hidWpdrtSeqNbr.Value))
                        DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_SEQNBR, (hidWpdrtSeqNbr.Value).DBToDecimal());

                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPD_ID, decWpdId);
                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_DESC, txtDescription.Text);
                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_PRIORITY, txtPriority.Text);
                    
                    // An empty value box is saved as 0. Text that Convert.ToDecimal cannot parse
                    // in the current culture throws, and the catch below turns that into an error
                    // alert.
                    if (!string.IsNullOrEmpty(txtValue.Text))
                        decValue = Convert.ToDecimal(txtValue.Text);
                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_VALUE, decValue);

                    // Every save sets status "A" and stamps the current time and the session
                    // user's name.
                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_STATUS, "A");

                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_REGDATE, DateTime.Now);
                    DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_REGUSER, SessionUser.TruncName);                    
                                        
                    OperationResult = CYREVIA.Mercury.DataObjects.WebProductRechargeTemplate.SaveRegister(DataFieldCollection, LocalInstance.ConnectionInfo);

                    if (OperationResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(OperationResult.GetOperationMessages(), (byte)BaseMaster.JavaScriptAlertType.Success);
                        // The form is cleared before the reload, so the reload lands in insert
                        // mode with empty fields.
                        Interface_ClearFields();
                        Interface_LoadWebProductRechargeTemplate();                                              
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(OperationResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region " interface events "

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // The hidden field is used here instead of the query string, and it is filled on each
            // load that finds the id in the query string.
            Response.Redirect("WebProductForm.aspx?RowEditId="+ hidWebProductId.Value);
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        /// <summary>
        /// Handles the grid's two row commands. EditRow copies the row into the form, and DeleteRow
        /// removes the row after a numeric check on its key.
        /// </summary>
        protected void grdTemplate_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] commandArgs;            

            //Edit operation
            if (e.CommandName == "EditRow")
            {
                // The argument is expected in the form "seq;description;priority;value", for
                // example "12;Top up;1;25.5".
                commandArgs = e.CommandArgument.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                // Any other number of parts leaves the form untouched. This covers a ';' inside
                // the description, which adds a part, and an empty field, which RemoveEmptyEntries
                // drops.
                if (commandArgs.Length == 4)
                {
                    CultureInfo culture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                    hidWpdrtSeqNbr.Value = commandArgs[0].ToString();                    
                    txtDescription.Text = commandArgs[1].ToString();
                    txtPriority.Text = commandArgs[2].ToString();
                    // The value is shown with two decimals in the UI culture. For example, 25.5
                    // becomes "25.50" in a culture with a dot separator or "25,50" in one with a
                    // comma.
                    txtValue.Text = string.Format(culture, "{0:f}", Convert.ToDecimal(commandArgs[3].ToString()));

                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;
                    txtDescription.Focus();
                }
            }
            //Delete operation
            else if (e.CommandName == "DeleteRow")
            {
                decimal decWpdrt_SeqNbr = 0;
                decimal decWpdId = 0;
                // Clearing first ends any edit in progress, so a deleted row cannot stay loaded in
                // the form.
                Interface_ClearFields();
                var DataFieldCollection = new DataFieldCollection();
                var OperationResult = new OperationResult();

                // A non-numeric argument skips the delete. The exception set below makes the
                // result invalid, so the error branch shows "REGISTER_NON_EXISTS".
                if (decimal.TryParse(e.CommandArgument.ToString(), out decWpdrt_SeqNbr))
                {
                    if (!string.IsNullOrEmpty(Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name]))
                    {
                        decWpdId = (Request.QueryString[TableDefinitions.WebProductRechargeTemplateTd._WPD_ID.Name]).DBToDecimal();

                        DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPD_ID, decWpdId);
                        DataFieldCollection.Add(TableDefinitions.WebProductRechargeTemplateTd._WPDRT_SEQNBR, decWpdrt_SeqNbr);

                        OperationResult = CYREVIA.Mercury.DataObjects.WebProductRechargeTemplate.Delete(DataFieldCollection, LocalInstance.ConnectionInfo);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString(), (byte)BaseMaster.JavaScriptAlertType.Error);
                    }                    
                }
                else
                {
                    OperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                // On success the grid is reloaded before the success alert is queued.
                if (OperationResult.IsValid)
                {                    
                    Interface_LoadWebProductRechargeTemplate();
                    MasterPage.JavaScriptAlert(OperationResult.GetOperationMessages(), (byte)BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(OperationResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdTemplate_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Data.DataRowView R = (System.Data.DataRowView)e.Row.DataItem;
                var culture = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                                
                // Cell 2 is reformatted as currency in the UI culture, read by column name from
                // the bound row. For example, 25.5 in en-US shows as "$25.50".
                e.Row.Cells[2].Text = String.Format(culture, "{0:c}", Convert.ToDecimal(R[TableDefinitions.WebProductRechargeTemplateTd._WPDRT_VALUE.Name]));

                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // Each delete button first asks for a confirm with the localized message, and
                // returning false from the confirm cancels the postback.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        #endregion               

        #region " User controls methods "

        /// <summary>
        /// Callback from the paging control. The paging argument is not used: the page number is
        /// read back from the control itself.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadWebProductRechargeTemplate(Wuc_Paginacao1.atualpage);
        }

        #endregion

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(base.Context.Profile)); }
        }
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
    }
}
