/*
 * Creates or edits one web product record through an ASP.NET Web Forms page. On the first request
 * it fills the lookup dropdowns. It then reads RowEditId from the query string to pick insert mode
 * or update mode, and in update mode it loads the stored row into the controls. The row id is
 * carried across postbacks in hidRowEditId, because gRowEditId is set only on that first request.
 * Saving maps every control to a column, writing null for an unset choice, then calls Update or
 * Insert depending on that hidden id. Saving also redirects to the list page on success. The
 * sub-form buttons redirect to related pages, passing the same id in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using Applications = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// IRequiresSessionState gives the handler read/write session access, which the save step
    /// relies on when it reads SessionUser.
    /// </summary>
    public class WebProductForm : BaseSeltefenPage, IRequiresSessionState
    {
        #region Controls .............................................................. .
        /// <summary>
        /// These fields are matched by ID to server controls declared in the page markup. Most
        /// inputs come as a label literal, the input itself and an enclosing element.
        /// </summary>
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected HtmlGenericControl pDescription;
        protected Literal litShortDescription;
        protected TextBox txtShortDescription;
        protected HtmlGenericControl pShortDescription;
        protected Literal litApplication;
        protected DropDownList ddlApplication;
        protected HtmlGenericControl pApplication;
        protected Literal litCardDesign;
        protected DropDownList ddlCardDesign;
        protected HtmlGenericControl pCardDesign;
        protected Literal litUserType;
        protected DropDownList ddlUserType;
        protected HtmlGenericControl pUserType;
        protected Literal litCardTemplate;
        protected DropDownList ddlCardTemplate;
        protected HtmlGenericControl pCardTemplate;
        protected Literal litProvider;
        protected TextBox txtProvider;
        /// <summary>
        /// Provider is chosen through a popup rather than typed. txtProvider shows the name,
        /// hidProviderId holds the id that is saved, and hiddenTxtProvider keeps a posted copy of
        /// the name.
        /// </summary>
        protected ImageButton imgProviderSearch;
        protected HiddenField hidProviderId;
        protected HiddenField hiddenTxtProvider;
        protected Literal litSkin;
        protected DropDownList ddlSkin;
        protected HtmlGenericControl pSkin;
        protected Literal litMinFirstSellValue;
        protected TextBox txtMinFirstSellValue;
        protected HtmlGenericControl pMinFirstSellValue;
        protected Literal litMinSellValue;
        protected TextBox txtMinSellValue;
        protected HtmlGenericControl pMinSellValue;
        protected Literal litMaxSellValue;
        protected TextBox txtMaxSellValue;
        protected HtmlGenericControl pMaxSellValue;
        protected Literal litCardValue;
        protected TextBox txtCardValue;
        protected HtmlGenericControl pCardValue;
        protected Literal litSecondCardValue;
        protected TextBox txtSecondCardValue;
        protected HtmlGenericControl pSecondCardValue;
        protected Literal litUrlLogin;
        protected TextBox txtUrlLogin;
        protected HtmlGenericControl pUrlLogin;
        protected Button btnConditions;
        protected Button btnRechargeTemplate;
        protected Button btnSecurity;
        protected Button btnAdminTax;
        protected Button btnPaymentModes;
        protected HtmlGenericControl pLinks;
        protected Button btnSave;
        protected Button btnBack;
        /// <summary>
        /// Holds the edited row id across postbacks. It is "0" for a new row, and this value
        /// decides between Update and Insert on save and is passed to every sub-form redirect.
        /// </summary>
        protected HiddenField hidRowEditId;
        protected HtmlGenericControl fdsMainForm;
        #endregion

        /// <summary>
        /// Set only in LoadEditMode on the first request. On postbacks it keeps its default of 0,
        /// so code that runs then reads hidRowEditId instead.
        /// </summary>
        private Decimal gRowEditId;

        #region Page Attribuites Properties   .............................................................. .
        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws InvalidCastException if the
        /// configured profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }            
        }
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        #region Loading Methods & Functions .............................................................. .

        /// <summary>
        /// Clears the list and adds the "-1" placeholder first. AppendDataBoundItems keeps that
        /// placeholder at index 0 when the bound rows are appended after it. The same pattern is
        /// used by every combo loader below.
        /// </summary>
        private void LoadComboApplication()
        {
            DataFieldCollection filters = new DataFieldCollection();
            ddlApplication.Items.Clear();
            ddlApplication.AppendDataBoundItems = true;
            ddlApplication.DataTextField = ApplicationTd._APP_DESC.Name;
            // The value column is named literally rather than through the table definition.
            // PrepareToUpdate and Interface_SaveRegister both treat these values as
            // "issuer|application", e.g. "3|12" for issuer 3 and application 12.
            ddlApplication.DataValueField = "IssApp";
            ddlApplication.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // Only rows with status "A" are listed, so a product pointing at an inactive
            // application cannot have it selected.
            filters.Add(ApplicationTd._APP_STATUS, "A");
            ddlApplication.DataSource = (DataTable)Applications.List(filters, LocalInstance.ConnectionInfo).ReturnObject;
            ddlApplication.DataBind();
        }

        private void LoadComboCardDesign()
        {
            DataFieldCollection filters = new DataFieldCollection();
            ddlCardDesign.Items.Clear();
            ddlCardDesign.AppendDataBoundItems = true;
            ddlCardDesign.DataTextField = CardDesignTd._CD_DESC.Name;
            ddlCardDesign.DataValueField = CardDesignTd._CD_ID.Name;
            ddlCardDesign.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            filters.Add(CardDesignTd._CD_STATUS, "A");
            ddlCardDesign.DataSource = (DataTable)CardDesign.List(filters, LocalInstance.ConnectionInfo).ReturnObject;
            ddlCardDesign.DataBind();
        }

        /// <summary>
        /// The value chosen here filters the card template list, so this combo must be loaded
        /// before LoadComboCardTemplate runs.
        /// </summary>
        private void LoadComboUserType()
        {
            DataFieldCollection filters = new DataFieldCollection();
            ddlUserType.Items.Clear();
            ddlUserType.AppendDataBoundItems = true;
            ddlUserType.DataTextField = UserTypesTd._UT_DESC.Name;
            ddlUserType.DataValueField = UserTypesTd._UT_ID.Name;
            ddlUserType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            filters.Add(UserTypesTd._UT_STATUS, "A");
            ddlUserType.DataSource = (DataTable)UserType.List(filters, LocalInstance.ConnectionInfo).ReturnObject;
            ddlUserType.DataBind();
        }

        /// <summary>
        /// Rebuilds the template list for the current user type. Items are cleared first, so
        /// changing the user type drops the templates of the earlier type. When the placeholder is
        /// selected, no data source is assigned and only the placeholder remains.
        /// </summary>
        private void LoadComboCardTemplate()
        {
            DataFieldCollection filters = new DataFieldCollection();
            ddlCardTemplate.Items.Clear();
            ddlCardTemplate.AppendDataBoundItems = true;
            ddlCardTemplate.DataTextField = CardTemplateTd._CTE_DESC.Name;
            ddlCardTemplate.DataValueField = CardTemplateTd._CTE_ID.Name;
            ddlCardTemplate.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            if (ddlUserType.SelectedValue != "-1")
            {
                // Convert.ToDecimal of the selected value; this branch is reached only for real
                // user type ids, never the "-1" placeholder.
                filters.Add(CardTemplateTd._UT_ID, Convert.ToDecimal(ddlUserType.SelectedValue));
                filters.Add(CardTemplateTd._CTE_STATUS, "A");
                ddlCardTemplate.DataSource = (DataTable)CardTemplate.List(filters, LocalInstance.ConnectionInfo).ReturnObject;
            }
            ddlCardTemplate.DataBind();
        }

        private void LoadComboSkin()
        {
            DataFieldCollection filters = new DataFieldCollection();
            ddlSkin.Items.Clear();
            ddlSkin.AppendDataBoundItems = true;
            ddlSkin.DataTextField = SkinTd._SKN_DESC.Name;
            ddlSkin.DataValueField = SkinTd._SKN_ID.Name;
            ddlSkin.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            filters.Add(SkinTd._SKN_STATUS, "A");
            ddlSkin.DataSource = (DataTable)Skin.List(filters, LocalInstance.ConnectionInfo).ReturnObject;
            ddlSkin.DataBind();
        }
        #endregion

        #region Interface Events and Methods .............................................................. .

        /// <summary>
        /// Runs on every request, including postbacks, so the scripts, validation flags and header
        /// are registered each time. Any exception raised here, including from LoadEditMode, is
        /// shown as an error alert instead of an error page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                MasterPage.AddJavaScript("Pages/WebProduct/WebProductForm.js");   // Nombre de la interfaz js

                this.HasValidation = true;
                this.HasMaskedInput = true;
                this.BackPageButton = btnBack;

                this.LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // Browsers do not post disabled inputs, so the provider name is restored from its
                // hidden copy on each postback. Without this, the name would vanish after any
                // postback.
                if (!string.IsNullOrEmpty(this.hiddenTxtProvider.Value)) this.txtProvider.Text = this.hiddenTxtProvider.Value;
                // Added as a plain HTML attribute, so the user cannot type a provider. The search
                // popup set up in LoadEditMode is given the client ids of the id field and both
                // text fields.
                txtProvider.Attributes.Add("disabled", "disabled");

                // Only the first request loads combos and data. On postbacks the controls keep
                // their values through view state, and reloading would overwrite the user's edits.
                if (!Page.IsPostBack)
                {
                    this.LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// The order matters: the combos must hold their items before PrepareToUpdate sets
        /// SelectedValue. The card template list is loaded here while the user type is still the
        /// placeholder, and is reloaded once the real user type is known.
        /// </summary>
        private void LoadEditMode()
        {
            Boolean gIsNewRow;

            this.LoadComboApplication();
            this.LoadComboCardDesign();
            this.LoadComboUserType();
            this.LoadComboCardTemplate();
            this.LoadComboSkin();

            imgProviderSearch.ImageUrl = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
            // ParentFieldText carries two client ids joined by '|', the visible textbox and its
            // hidden copy. ParentFieldId carries the hidden id field.
            imgProviderSearch.OnClientClick = "popUpSearchList('ProviderSearchPopUp.aspx" + "?ParentFieldId=" + hidProviderId.ClientID + "&ParentFieldText=" + txtProvider.ClientID + "|" + hiddenTxtProvider.ClientID + "','ProviderSearchPopUp');";

            // A missing or empty RowEditId means a new row, and hidRowEditId is set to "0". For
            // example, ?RowEditId=15 sets gRowEditId and hidRowEditId to 15 and takes the update
            // path.
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                gIsNewRow = true;
                hidRowEditId.Value = (new Decimal(0)).ToString();
            }
            else
            {
                gIsNewRow = false;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (gIsNewRow) this.PrepareToInsert(); else this.PrepareToUpdate();
        }

        /// <summary>
        /// The sub-form buttons are disabled because they redirect with hidRowEditId, which is
        /// still 0 until the row exists. A successful insert redirects to the list, so the row must
        /// be reopened in edit mode to reach them.
        /// </summary>
        private void PrepareToInsert()
        {
            btnConditions.Enabled = false;
            btnSecurity.Enabled = false;
            btnAdminTax.Enabled = false;
            btnRechargeTemplate.Enabled = false;
            btnPaymentModes.Enabled = false;

            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtDescription.Text = String.Empty;
            txtShortDescription.Text = String.Empty;
            this.hidProviderId.Value = String.Empty;
            this.hiddenTxtProvider.Value = String.Empty;
            this.txtProvider.Text = String.Empty;
            this.txtMinFirstSellValue.Text = String.Empty;
            this.txtMinSellValue.Text = String.Empty;
            this.txtMaxSellValue.Text = String.Empty;
            this.txtCardValue.Text = String.Empty;
            this.txtSecondCardValue.Text = String.Empty;
            // Index 0 is the "-1" placeholder each loader adds before binding.
            ddlApplication.SelectedIndex = 0;
            ddlCardDesign.SelectedIndex = 0;
            ddlUserType.SelectedIndex = 0;
            ddlCardTemplate.SelectedIndex = 0;
            ddlSkin.SelectedIndex = 0;
            this.txtUrlLogin.Text = string.Empty;
        }

        /// <summary>
        /// Fetches the row by WPD_ID and copies it into the controls. The result also carries
        /// provider columns (PRV_DESC, PRV_ID), so the list call returns provider data alongside
        /// the product.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnConditions.Enabled = true;
            btnSecurity.Enabled = true;
            btnAdminTax.Enabled = true;
            btnRechargeTemplate.Enabled = true;
            btnPaymentModes.Enabled = true;

            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            DataTable table;
            OperationResult returnCode;
            DataFieldCollection filters = new DataFieldCollection();

            filters.Add(WebProductTd._WPD_ID, gRowEditId);
            returnCode = DataObjects.WebProduct.List(LocalInstance.ConnectionInfo, filters);

            if (returnCode.IsValid)
            {
                table = (DataTable)returnCode.ReturnObject;

                if (table.Rows.Count > 0)
                {
                    txtDescription.Text = table.Rows[0][WebProductTd._WPD_DESC.Name].ToString();
                    txtShortDescription.Text = table.Rows[0][WebProductTd._WPD_SHORTDESC.Name].ToString();

                    // Rebuilds the composite "issuer|application" value, e.g. ISS_ID 3 and APP_ID
                    // 12 give "3|12". A null APP_ID selects the placeholder. Setting a value that
                    // is not in a loaded list throws ArgumentOutOfRangeException, which surfaces
                    // as the alert in Interface_LoadPage.
                    this.ddlApplication.SelectedValue = table.Rows[0][WebProductTd._APP_ID.Name] == System.DBNull.Value ? "-1" : table.Rows[0][WebProductTd._ISS_ID.Name].ToString() + '|' + table.Rows[0][WebProductTd._APP_ID.Name].ToString();
                    this.ddlCardDesign.SelectedValue = table.Rows[0][WebProductTd._CD_ID.Name] == System.DBNull.Value ? "-1" : table.Rows[0][WebProductTd._CD_ID.Name].ToString();
                    this.ddlUserType.SelectedValue = table.Rows[0][WebProductTd._UT_ID.Name] == System.DBNull.Value ? "-1" : table.Rows[0][WebProductTd._UT_ID.Name].ToString();
                    // Reloads the templates now that the stored user type is selected. The stored
                    // template can only be selected after this call.
                    this.LoadComboCardTemplate();
                    this.ddlCardTemplate.SelectedValue = table.Rows[0][WebProductTd._CTE_ID.Name] == System.DBNull.Value ? "-1" : table.Rows[0][WebProductTd._CTE_ID.Name].ToString();

                    this.txtProvider.Text = table.Rows[0][ProviderTd._PRV_DESC.Name].ToString();
                    this.hiddenTxtProvider.Value = this.txtProvider.Text;
                    this.ddlSkin.SelectedValue = table.Rows[0][WebProductTd._SKN_ID.Name] == System.DBNull.Value ? "-1" : table.Rows[0][WebProductTd._SKN_ID.Name].ToString();
                    // Amounts are shown with "{0:f}", a fixed-point number using the configured UI
                    // culture's decimal separator and digits. For example, 1500 becomes "1500.00"
                    // under a culture that uses two digits and a point. A null column leaves the
                    // textbox empty.
                    if (table.Rows[0][WebProductTd._WPD_MINFIRSTSELLVALUE.Name] != System.DBNull.Value) this.txtMinFirstSellValue.Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(table.Rows[0][WebProductTd._WPD_MINFIRSTSELLVALUE.Name]));
                    if (table.Rows[0][WebProductTd._WPD_MINSELLVALUE.Name] != System.DBNull.Value) this.txtMinSellValue.Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(table.Rows[0][WebProductTd._WPD_MINSELLVALUE.Name]));
                    if (table.Rows[0][WebProductTd._WPD_MAXVALUE.Name] != System.DBNull.Value) this.txtMaxSellValue.Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(table.Rows[0][WebProductTd._WPD_MAXVALUE.Name]));
                    if (table.Rows[0][WebProductTd._WPD_CARDVALUE.Name] != System.DBNull.Value) this.txtCardValue.Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(table.Rows[0][WebProductTd._WPD_CARDVALUE.Name]));
                    if (table.Rows[0][WebProductTd._WPD_SECONDCARDVALUE.Name] != System.DBNull.Value) this.txtSecondCardValue.Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(table.Rows[0][WebProductTd._WPD_SECONDCARDVALUE.Name]));
                    this.txtUrlLogin.Text = table.Rows[0][WebProductTd._WPD_LOGINURL.Name].ToString();

                    // A null provider id converts to an empty string, which Interface_SaveRegister
                    // turns back into a null PRV_ID.
                    this.hidProviderId.Value = table.Rows[0][ProviderTd._PRV_ID.Name].ToString();

                }
                else
                {
                    // No row matched: the controls stay blank while the sub-form buttons remain
                    // enabled.
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(returnCode.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Every column is added, with null for a placeholder choice or an empty textbox. An update
        /// therefore clears any field the user emptied instead of leaving the old value.
        /// </summary>
        private void Interface_SaveRegister()
        {

            DataFieldCollection filters = new DataFieldCollection();
            OperationResult returnCode;
            String[] AppSplit;

            filters.Add(WebProductTd._WPD_DESC, txtDescription.Text);
            filters.Add(WebProductTd._WPD_SHORTDESC, txtShortDescription.Text);
            if (ddlApplication.SelectedValue.ToString() != "-1")
            {
                // Splits the composite value, e.g. "3|12" gives ISS_ID "3" and APP_ID "12".
                AppSplit = ddlApplication.SelectedValue.ToString().Split('|');
                filters.Add(WebProductTd._ISS_ID, AppSplit[0]);
                filters.Add(WebProductTd._APP_ID, AppSplit[1]);
            }
            else
            {
                filters.Add(WebProductTd._APP_ID, null);
                filters.Add(WebProductTd._ISS_ID, null);
            }
            if (ddlCardDesign.SelectedValue.ToString() != "-1") filters.Add(WebProductTd._CD_ID, ddlCardDesign.SelectedValue.ToString()); else filters.Add(WebProductTd._CD_ID, null);
            if (ddlUserType.SelectedValue.ToString() != "-1") filters.Add(WebProductTd._UT_ID, ddlUserType.SelectedValue.ToString()); else filters.Add(WebProductTd._UT_ID, null);
            if (ddlCardTemplate.SelectedValue.ToString() != "-1") filters.Add(WebProductTd._CTE_ID, ddlCardTemplate.SelectedValue.ToString()); else filters.Add(WebProductTd._CTE_ID, null);
            // The provider id comes from the hidden field filled by the popup or by
            // PrepareToUpdate, not from the disabled textbox.
            if (!string.IsNullOrEmpty(hidProviderId.Value)) filters.Add(WebProductTd._PRV_ID, hidProviderId.Value.DBToDecimal()); else filters.Add(WebProductTd._PRV_ID, null);
            if (ddlSkin.SelectedValue.ToString() != "-1") filters.Add(WebProductTd._SKN_ID, ddlSkin.SelectedValue.ToString()); else filters.Add(WebProductTd._SKN_ID, null);
            // Convert.ToDecimal(string) parses with the current thread culture and throws
            // FormatException on text it cannot read. No handler in this page surrounds the save
            // path.
            if (!string.IsNullOrEmpty(this.txtMinFirstSellValue.Text)) filters.Add(WebProductTd._WPD_MINFIRSTSELLVALUE, System.Convert.ToDecimal(this.txtMinFirstSellValue.Text)); else filters.Add(WebProductTd._WPD_MINFIRSTSELLVALUE, null);
            if (!string.IsNullOrEmpty(this.txtMinSellValue.Text)) filters.Add(WebProductTd._WPD_MINSELLVALUE, System.Convert.ToDecimal(this.txtMinSellValue.Text)); else filters.Add(WebProductTd._WPD_MINSELLVALUE, null);
            if (!string.IsNullOrEmpty(this.txtMaxSellValue.Text)) filters.Add(WebProductTd._WPD_MAXVALUE, System.Convert.ToDecimal(this.txtMaxSellValue.Text)); else filters.Add(WebProductTd._WPD_MAXVALUE, null);
            if (!string.IsNullOrEmpty(this.txtCardValue.Text)) filters.Add(WebProductTd._WPD_CARDVALUE, System.Convert.ToDecimal(this.txtCardValue.Text)); else filters.Add(WebProductTd._WPD_CARDVALUE, null);
            if (!string.IsNullOrEmpty(this.txtSecondCardValue.Text)) filters.Add(WebProductTd._WPD_SECONDCARDVALUE, System.Convert.ToDecimal(this.txtSecondCardValue.Text)); else filters.Add(WebProductTd._WPD_SECONDCARDVALUE, null);
            filters.Add(WebProductTd._WPD_LOGINURL, this.txtUrlLogin.Text);
            // Status is written as "A" on both insert and update.
            filters.Add(WebProductTd._WPD_STATUS, "A");	// Estado del Registro ( A : Activo , I: Inactivo).
            // The registration date and user are overwritten on every save, not only on insert.
            filters.Add(WebProductTd._WPD_REGDATE, DateTime.Now);
            filters.Add(WebProductTd._WPD_REGUSER, SessionUser.TruncName);

            // The hidden field is used because gRowEditId is 0 on postbacks. A value above 0
            // updates that row, while the "0" set for a new row inserts.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                filters.Add(WebProductTd._WPD_ID, hidRowEditId.Value.DBToDecimal());
                returnCode = DataObjects.WebProduct.Update(LocalInstance.ConnectionInfo, filters);
            }
            else
            {
                returnCode = DataObjects.WebProduct.Insert(LocalInstance.ConnectionInfo, filters);
            }

            // On success the user is sent to the product list. On failure the page stays open with
            // the entered values and shows the error messages.
            if (returnCode.IsValid)
            {
                MasterPage.JavaScriptAlert(returnCode.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                Response.Redirect(MasterPage.BaseURL + "/Seltefen/WebProduct/WebProductList.aspx");
            }
            else
            {
                MasterPage.JavaScriptAlert(returnCode.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Each sub-form redirect passes the current row id under the WPD_ID column name, e.g.
        /// "...WebProductConditionForm.aspx?&lt;name&gt;=15".
        /// </summary>
        protected void Interface_LoadConditions()
        {
            String url = MasterPage.BaseURL + "Seltefen/WebProduct/WebProductConditionForm.aspx?" + WebProductTd._WPD_ID.Name + "=" + hidRowEditId.Value;
            Response.Redirect(url);
        }

        protected void Interface_LoadRechargeTemplate()
        {
            String url = MasterPage.BaseURL + "Seltefen/WebProduct/WebProductRechargeTemplateForm.aspx?" + WebProductTd._WPD_ID.Name + "=" + hidRowEditId.Value;
            Response.Redirect(url);
        }

        /// <summary>
        /// Same query-string pattern as the other sub-form redirects, targeting the security
        /// objects form.
        /// </summary>
        protected void Interface_LoadSecurity()
        {
            String url = MasterPage.BaseURL + "Seltefen/WebProduct/WebProductSecurityObjectsForm.aspx?" + WebProductTd._WPD_ID.Name + "=" + hidRowEditId.Value;
            Response.Redirect(url);
        }

        protected void Interface_LoadAdminTax()
        {
            String url = MasterPage.BaseURL + "Seltefen/WebProduct/WebProductTaxForm.aspx?" + WebProductTd._WPD_ID.Name + "=" + hidRowEditId.Value;
            Response.Redirect(url);
        }

        #endregion

        #region --------------- Events ---------------
        /// <summary>
        /// Delegates to Interface_LoadPage, which handles both the first request and postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        /// <summary>
        /// Rebuilds only the card template list, so the template choice must be redone after a user
        /// type change.
        /// </summary>
        protected void ddlUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadComboCardTemplate();
        }
        protected void lnkConditions_Click(object sender, EventArgs e)
        {
            this.Interface_LoadConditions();
        }
        protected void lnkRechargeTemplate_Click(object sender, EventArgs e)
        {
            this.Interface_LoadRechargeTemplate();
        }
        protected void lnkSecurity_Click(object sender, EventArgs e)
        {
            this.Interface_LoadSecurity();
        }
        protected void lnkAdminTax_Click(object sender, EventArgs e)
        {
            this.Interface_LoadAdminTax();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        /// <summary>
        /// Passes the description as well as the id. UrlEncode keeps characters such as spaces or
        /// '&amp;' from breaking the query string, e.g. "Gold &amp; Co" becomes "Gold+%26+Co".
        /// </summary>
        protected void btnPaymentModes_Click(Object sender, EventArgs e)
        {
            Response.Redirect(MasterPage.BaseURL + "Seltefen/WebProduct/WebProductXPaymentModesForm.aspx?" + WebProductTd._WPD_ID.Name + "=" + hidRowEditId.Value + "&" + WebProductTd._WPD_DESC.Name + "=" + HttpUtility.UrlEncode(txtDescription.Text));
        }
        #endregion

    }
}
