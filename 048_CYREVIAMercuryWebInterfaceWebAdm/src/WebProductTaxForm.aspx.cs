/*
 * Maintains the tax bands of one web product taken from the query string, where each band has a
 * minimum value, maximum value, tax type and tax value. A paged grid lists the existing bands. The
 * same form fields either insert a new band or, after the EditRow grid command fills them and
 * swaps the buttons, update an existing one; the hidden band id is what tells the two cases apart.
 * Insert and update both go through Interface_SaveRegister, which clears the form and reloads the
 * grid on success. DeleteRow removes a band by id and reloads the grid, and the paging control
 * calls back through PopulateSource to show another page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using static CYREVIA.Mercury.DataObjects.SerializableException;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using static CYREVIA.Mercury.DataObjects.TableDefinitions.WebProductTaxTd;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// IPaging is implemented through PopulateSource, which the paging control uses to request a
    /// reload.
    /// </summary>
    public class WebProductTaxForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Holds the id of the band being edited. When it is empty, a save creates a new band.
        /// </summary>
        protected HiddenField hidWpdtId;
        /// <summary>
        /// Keeps the product id from the query string so the Back button can return to the product
        /// form.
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

        /// <summary>
        /// Gets the Profile property from the current context, and casts it to the DefaultProfile type.
        /// This allows type - safe access to the current profile
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
        /// <summary>
        /// A typed System.Web.HttpApplication. The HttpApplication class defines the methods, properties, and
        /// events that are common to all application objects within an ASP.NET application, use this if you need
        /// to access the ASP.NET HttpApplication properties and methods in a typed manner
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        //*** Inicio da Região das Interfaces ***

        private void LoadComboWebProductTaxType()
        {
            // Items are cleared first because AppendDataBoundItems is on, so repeated calls would
            // otherwise pile up duplicate entries.
            ddlTaxType.Items.Clear();
            ddlTaxType.AppendDataBoundItems = true;
            ddlTaxType.DataTextField = WebProductTaxTypeTd._WPDTT_DESC.Name;
            ddlTaxType.DataValueField = WebProductTaxTypeTd._WPDTT_ID.Name;
            // The placeholder item is added before binding so it stays at the top of the list. Its
            // value "-1" is treated as "no tax type" by the save and clear methods.
            ddlTaxType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTaxType.DataSource = (DataTable)WebProductTaxType.List(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTaxType.DataBind();
        }

        private void Interface_LoadWebProductTax()
        {
            // Reloads using the paging control's current page.
            Interface_LoadWebProductTax(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadWebProductTax(Int32 pPage)
        {
            OperationResult vror = new OperationResult();
            DataFieldCollection cols = new DataFieldCollection();
            // Without a product id in the query string, the grid is not loaded and an alert is
            // shown instead.
            if (String.IsNullOrEmpty(Request.QueryString[_WPD_ID.Name]) == false)
            {
                hidWebProductId.Value = Request.QueryString[_WPD_ID.Name].ToString();
                cols.Add(_WPD_ID, Request.QueryString[_WPD_ID.Name].DBToDecimal());
                // The page size comes from the validated settings, converted to Int32.
                vror = WebProductTax.List(LocalInstance.ConnectionInfo, cols, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (vror.IsValid)
                {
                    // The result holds both the rows and the paging data. The paging data is
                    // handed to the paging control so it can render the page links.
                    Data Datatemp = (Data)vror.ReturnObject;
                    grdWebProductTax.DataSource = Datatemp.dataTable;
                    grdWebProductTax.DataBind();
                    Wuc_Paginacao1.Paging(Datatemp.paging);
                    // A reload always returns the buttons to insert mode.
                    btnInsert.Visible = true;
                    btnBack.Visible = true;
                    btnUpate.Visible = false;
                    btnCancel.Visible = false;
                }
                else
                {
                    MasterPage.JavaScriptAlert(vror.GetErrorMessages());
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString());
            }
        } 

        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/WebProduct/WebProductTax.js");
                HasGrid = true;
                HasValidation = true;
                HasMaskedInput = true;
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // The combo and grid are bound only on the first request; postbacks rely on view
                // state.
                if (!Page.IsPostBack)
                {
                    LoadComboWebProductTaxType();
                    Interface_LoadWebProductTax();
                }
            }
            catch(Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message);
            }
        }

        private void Interface_ClearFields()
        {
            // Clearing the band id puts the form back in insert mode, so the next save creates a
            // new band.
            hidWpdtId.Value = String.Empty;
            txtMinValue.Text = String.Empty;
            txtMaxValue.Text = String.Empty;
            txtTaxValue.Text = String.Empty;
            ddlTaxType.SelectedValue = "-1";
            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }

        private void Interface_SaveRegister()
        {
            Decimal vnumvalue = 0.0M;
            Decimal vProductId = 0;
            OperationResult vror = new OperationResult();
            DataFieldCollection cols = new DataFieldCollection();
            try
            {
                if (String.IsNullOrEmpty(Request.QueryString[_WPD_ID.Name]) == false)
                {
                    vProductId = Request.QueryString[_WPD_ID.Name].DBToDecimal();
                    // The band id is added only while a row is being edited, so the collection for
                    // a new band has no _WPDT_ID field.
                    if (String.IsNullOrEmpty(hidWpdtId.Value) == false)
                    { cols.Add(_WPDT_ID, hidWpdtId.Value.DBToDecimal()); }
                    cols.Add(_WPD_ID, vProductId);
                    // An empty box saves 0. Text is converted with Convert.ToDecimal under the
                    // current thread culture, and text it cannot parse throws, which the catch
                    // below turns into an alert.
                    if (String.IsNullOrEmpty(txtMinValue.Text) == false)
                    { vnumvalue = Convert.ToDecimal(txtMinValue.Text); }
                    cols.Add(_WPDT_MINVALUE, vnumvalue);
                    // The shared variable is reset so a minimum value is not carried over when the
                    // maximum box is empty.
                    vnumvalue = 0.0M;
                    if (String.IsNullOrEmpty(txtMaxValue.Text) == false)
                    { vnumvalue = Convert.ToDecimal(txtMaxValue.Text); }
                    cols.Add(_WPDT_MAXVALUE, vnumvalue);
                    // The placeholder "-1" is stored as a null tax type; otherwise the selected
                    // value string is stored.
                    if (ddlTaxType.SelectedValue != "-1")
                    { cols.Add(_WPDTT_ID, ddlTaxType.SelectedValue); }
                    else
                    { cols.Add(_WPDTT_ID, null); }
                    vnumvalue = 0.0M;
                    if (String.IsNullOrEmpty(txtTaxValue.Text) == false)
                    { vnumvalue = Convert.ToDecimal(txtTaxValue.Text); }
                    cols.Add(_WPDT_ADMINTAX, vnumvalue);
                    // Every saved band is stored with status "A".
                    cols.Add(_WPDT_STATUS, "A");
                    cols.Add(_WPDT_REGDATE, DateTime.Now);
                    cols.Add(_WPDT_REGUSER, SessionUser.TruncName);
                    vror = CYREVIA.Mercury.DataObjects.WebProductTax.SaveRegister(cols, LocalInstance.ConnectionInfo);
                    if (vror.IsValid)
                    {
                        MasterPage.JavaScriptAlert(vror.GetOperationMessages(), (byte)MessagesType.Information);
                        // The form is cleared before the grid reloads, so the user sees the saved
                        // band with the buttons back in insert mode.
                        Interface_ClearFields();
                        Interface_LoadWebProductTax();
                    }
                    else
                        MasterPage.JavaScriptAlert(vror.GetErrorMessages());
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("WebProductNotFound").ToString());
                }
            }
            catch (Exception error)
            {
                MasterPage.JavaScriptAlert(error.Message);
            }
        }
        //***  Fim da Região das Interfaces   ***

        //***   Inicio da Região dos Eventos   ***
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
            // Uses the product id kept in the hidden field during load.
            Response.Redirect("WebProductForm.aspx?RowEditId=" + hidWebProductId.Value);
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Uses the same save path as insert. The band id placed in the hidden field by EditRow
            // makes this an update.
            Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        protected void grdWebProductTax_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            String[] vsplitted;
            System.Globalization.CultureInfo vculture;
            // The EditRow argument is five values joined by semicolons: band id, tax type id,
            // minimum, maximum and tax value, for example "7;2;100;500;3.5". Because empty entries
            // are removed, a row with a blank value splits into fewer than five parts and is
            // ignored.
            if (e.CommandName == "EditRow")
            {
                String varg = e.CommandArgument.ToString();
                vsplitted = varg.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if (vsplitted.Length == 5)
                {
                    // The configured UI culture formats the values back into the text boxes. "n"
                    // adds group separators with two decimals, while "f" writes the tax value
                    // without group separators.
                    vculture = new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                    hidWpdtId.Value = vsplitted[0].ToString();
                    ddlTaxType.SelectedValue = vsplitted[1].ToString();
                    txtMinValue.Text = String.Format(vculture,"{0:n}", Convert.ToDecimal(vsplitted[2].ToString()));
                    txtMaxValue.Text = String.Format(vculture, "{0:n}", Convert.ToDecimal(vsplitted[3].ToString()));
                    txtTaxValue.Text = String.Format(vculture, "{0:f}", Convert.ToDecimal(vsplitted[4].ToString()));

                    // Switches to edit mode by hiding Insert and Back and showing Update and
                    // Cancel until a save or cancel clears the form.
                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;
                    txtMinValue.Focus();
                }
            }
            else if (e.CommandName == "DeleteRow")
            {
                Decimal vwpdtid;
                // The form is cleared first, so deleting while a row is open for editing also
                // leaves edit mode.
                Interface_ClearFields();
                OperationResult vror = new OperationResult();
                DataFieldCollection cols = new DataFieldCollection();
                // A non-numeric argument skips Delete, and an exception named REGISTER_NON_EXISTS
                // is set on the result instead.
                if (Decimal.TryParse(e.CommandArgument.ToString(), out vwpdtid))
                {
                    cols.Add(WebProductTaxTd._WPDT_ID, vwpdtid);
                    vror = CYREVIA.Mercury.DataObjects.WebProductTax.Delete(cols, LocalInstance.ConnectionInfo);
                }
                else
                {
                    vror.OperationException = new SerializableException(new System.Exception("REGISTER_NON_EXISTS"));
                }
                if (vror.IsValid)
                {
                    // The grid is reloaded before the alert so the deleted band no longer appears.
                    Interface_LoadWebProductTax();
                    MasterPage.JavaScriptAlert(vror.GetOperationMessages(), (byte)MessagesType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(vror.GetErrorMessages());
                }
            }
        }

        protected void grdWebProductTax_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            System.Globalization.CultureInfo vculture;
            ImageButton imb = default(ImageButton);
            DataRowView vdrv;
            // Header, footer and pager rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                vdrv = (DataRowView)e.Row.DataItem;
                vculture = new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture);
                // Cells 0 and 1 show the minimum and maximum as currency in the configured
                // culture.
                e.Row.Cells[0].Text = String.Format(vculture, "{0:c}", Convert.ToDecimal(vdrv[_WPDT_MINVALUE.Name]));
                e.Row.Cells[1].Text = String.Format(vculture, "{0:c}", Convert.ToDecimal(vdrv[_WPDT_MAXVALUE.Name]));
                // When the tax type equals WebProductTaxType.Type.Value, the tax is shown as a
                // currency amount. Otherwise, including a null tax type, the stored number is read
                // as a percentage, so 3.5 becomes 0.035, which "p" shows as 3.50% under en-US.
                if (vdrv[_WPDTT_ID.Name] != DBNull.Value && Convert.ToDecimal(vdrv[_WPDTT_ID.Name]) == (Decimal)WebProductTaxType.Type.Value)
                {
                    e.Row.Cells[2].Text = String.Format(vculture, "{0:c}", Convert.ToDecimal(vdrv[_WPDT_ADMINTAX.Name]));
                }
                else
                {
                    e.Row.Cells[2].Text = String.Format(vculture, "{0:p}", (Convert.ToDecimal(vdrv[_WPDT_ADMINTAX.Name]) / 100));
                }
                imb = (ImageButton)e.Row.FindControl("imbDelete");
                // Adds a browser confirm dialog to the delete button so the postback happens only
                // when the user accepts. The resource text is placed inside single quotes in the
                // script.
                imb.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        /// <summary>
        /// The paging argument is not read. The page number comes from the paging control, which
        /// has already moved to the requested page.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadWebProductTax(Wuc_Paginacao1.atualpage);
        }
        //***   Fim da Região dos Eventos   ***
    }
} 
