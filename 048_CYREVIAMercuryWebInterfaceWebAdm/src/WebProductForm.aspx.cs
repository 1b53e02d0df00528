/*
 * Drives an admin form that creates or edits one web product record. On the first request the page
 * fills five lookup dropdowns with active rows, then reads RowEditId from the query string. With a
 * value it loads that record into the controls and enables the buttons to related forms; without
 * one it clears the form for a new record. The record id and the chosen provider travel between
 * requests in hidden fields, because postbacks skip the loading step. Saving gathers every control
 * into one field collection, inserts when the stored id is zero or less and updates otherwise,
 * then redirects to the product list on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.Www.WebSales;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebProductForm : BaseSeltefenPage
    {
        /// <summary>
        /// Record id parsed from the query string on the first request only. On postbacks it keeps
        /// its default of zero, so later steps read the id from hidRowEditId instead.
        /// </summary>
        decimal gRowEditId;

        /// <summary>
        /// Fills the application list with active rows behind a "-1" placeholder. Items are cleared
        /// and AppendDataBoundItems is set before the placeholder is added, so binding appends rows
        /// after it instead of replacing it. The bound value is expected in the issuer|application
        /// form that PrepareToUpdate composes and Interface_SaveRegister splits.
        /// </summary>
        private void LoadComboApplication()
        {
            DataFieldCollection Filters = new DataFieldCollection();

            this.ddlApplication.Items.Clear();
            this.ddlApplication.AppendDataBoundItems = true;
            this.ddlApplication.DataTextField = TableDefinitions.ApplicationTd._APP_DESC.Name;
            this.ddlApplication.DataValueField = "IssApp";
            this.ddlApplication.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            Filters.Add(TableDefinitions.ApplicationTd._APP_STATUS, "A");
            this.ddlApplication.DataSource = (DataTable)Applications.List(Filters, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlApplication.DataBind();

        }

        /// <summary>
        /// Same pattern as the application list, keyed by the card design id and limited to rows
        /// with status "A".
        /// </summary>
        private void LoadComboCardDesign()
        {
            DataFieldCollection cFilters = new DataFieldCollection();
            
            this.ddlCardDesign.Items.Clear();
            this.ddlCardDesign.AppendDataBoundItems = true;
            this.ddlCardDesign.DataTextField = TableDefinitions.CardDesignTd._CD_DESC.Name;
            this.ddlCardDesign.DataValueField = TableDefinitions.CardDesignTd._CD_ID.Name;
            this.ddlCardDesign.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            cFilters.Add(TableDefinitions.CardDesignTd._CD_STATUS, "A");
            this.ddlCardDesign.DataSource = (DataTable)CardDesign.List(cFilters, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlCardDesign.DataBind();
        }

        /// <summary>
        /// Same pattern for user types. It must run before LoadComboCardTemplate, because that
        /// method filters on the user type selection.
        /// </summary>
        private void LoadComboUserType()
        {
            DataFieldCollection Filters = new DataFieldCollection();
            
            this.ddlUserType.Items.Clear();
            this.ddlUserType.AppendDataBoundItems = true;
            this.ddlUserType.DataTextField = TableDefinitions.UserTypesTd._UT_DESC.Name;
            this.ddlUserType.DataValueField = TableDefinitions.UserTypesTd._UT_ID.Name;
            this.ddlUserType.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            Filters.Add(TableDefinitions.UserTypesTd._UT_STATUS, "A");
            this.ddlUserType.DataSource = (DataTable)UserType.List(Filters, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlUserType.DataBind();        
        }

        /// <summary>
        /// Rebuilds the card template list for the selected user type. With the placeholder
        /// selected, no query is made and the placeholder is the only item added here. Otherwise
        /// templates are filtered by that user type id and status "A". Clearing the items also
        /// drops any earlier template selection.
        /// </summary>
        private void LoadComboCardTemplate()
        {
            DataFieldCollection Filters = new DataFieldCollection();
            
            this.ddlCardTemplate.Items.Clear();
            this.ddlCardTemplate.AppendDataBoundItems = true;
            this.ddlCardTemplate.DataTextField = TableDefinitions.CardTemplateTd._CTE_DESC.Name;
            this.ddlCardTemplate.DataValueField = TableDefinitions.CardTemplateTd._CTE_ID.Name;
            this.ddlCardTemplate.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            if (this.ddlUserType.SelectedValue != "-1")
            {
                Filters.Add(TableDefinitions.CardTemplateTd._UT_ID, Convert.ToDecimal(this.ddlUserType.SelectedValue));

                Filters.Add(TableDefinitions.CardTemplateTd._CTE_STATUS, "A");
                this.ddlCardTemplate.DataSource = (DataTable)CardTemplate.List(Filters, LocalInstance.ConnectionInfo).ReturnObject;
            }
            this.ddlCardTemplate.DataBind();        
        }



        /// <summary>
        /// Same pattern for skins, limited to rows with status "A".
        /// </summary>
        private void LoadComboSkin()
        {
            DataFieldCollection Filters = new DataFieldCollection();
            
            this.ddlSkin.Items.Clear();
            this.ddlSkin.AppendDataBoundItems = true;
            this.ddlSkin.DataTextField = TableDefinitions.SkinTd._SKN_DESC.Name;
            this.ddlSkin.DataValueField = TableDefinitions.SkinTd._SKN_ID.Name;
            this.ddlSkin.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            Filters.Add(TableDefinitions.SkinTd._SKN_STATUS, "A");
            this.ddlSkin.DataSource = (DataTable)Skin.List(Filters, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlSkin.DataBind();        
        }

        /// <summary>
        /// Método para carregar os campos da interface gráfica
        /// </summary>
        private void Interface_LoadPage()
        {
            // Runs on every request. Any exception raised while setting up the page or loading the
            // record is shown to the user as a browser alert with its message, not as an error
            // page.
            try
            {
                ((MasterPages.BaseMaster)this.MasterPage).AddJavaScript("Pages/SearchPopUp.js");
                ((MasterPages.BaseMaster)this.MasterPage).AddJavaScript("Pages/WebProduct/WebProductForm.js");

                this.HasValidation = true;
                this.HasMaskedInput = true;
                this.BackPageButton = btnBack;
                this.LoadHeader();
                ((MasterPages.BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("PageIni();");
                // The provider text box is disabled in the browser, and browsers do not post
                // disabled fields. Its text is therefore restored from the hidden copy on each
                // postback.
                if (!String.IsNullOrEmpty(hiddenTxtProvider.Value))
                {
                    this.txtProvider.Text = hiddenTxtProvider.Value;
                }
                this.txtProvider.Attributes.Add("disabled", "disabled");
                // Lookups and record data load only on the first request. Postbacks keep what the
                // controls already hold, so the user's edits are not overwritten.
                if (!Page.IsPostBack)
                    this.LoadEditMode();


            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }


        }

        /// <summary>
        ///  Método para verificar se o registro deve ser inserido ou alterado
        /// </summary>
        private void LoadEditMode()
        {
            
            // Order matters: user types must be bound before card templates, because the template
            // list is filtered by the user type selection.
            LoadComboApplication();
            LoadComboCardDesign();
            LoadComboUserType();
            LoadComboCardTemplate();
            LoadComboSkin();
            imgProviderSearch.ImageUrl = "~/Skin/" + ((MasterPages.BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
            // Opens the provider search popup. ParentFieldId carries the client id of the hidden
            // provider id field. ParentFieldText carries the ids of the visible and hidden
            // provider text fields, joined by '|'.
            imgProviderSearch.OnClientClick = "popUpSearchList('ProviderSearchPopUp.aspx" +
                                                               "?ParentFieldId=" + this.hidProviderId.ClientID +
                                                               "&ParentFieldText=" + this.txtProvider.ClientID +
                                                               "|" + this.hiddenTxtProvider.ClientID + 
                                                               "','ProviderSearchPopUp');";
            bool Edit = false;
            // A non-empty RowEditId selects edit mode, and the parsed id is copied into
            // hidRowEditId so it survives postbacks. A missing or empty value stores "0", which
            // the save step treats as an insert.
            if (Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                Edit = true;
                this.gRowEditId = Request.QueryString["RowEditId"].ToString().DBToDecimal();
                this.hidRowEditId.Value = gRowEditId.ToString();

            }
            else
            {
                Edit = false;
                this.hidRowEditId.Value = ((decimal)0).ToString();

            }
            
            //Verifica se deve atualizar ou inserir um registro
            if (Edit)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }


        }
        //Método para preparar para inserir um registro
        private void PrepareToInsert()
        {
            // The related-form navigations send hidRowEditId as the product id, and that field is
            // "0" for a new record, so these buttons are disabled until the product exists.
            this.btnConditions.Enabled = false;
            this.btnSecurity.Enabled = false;
            this.btnAdminTax.Enabled = false;
            this.btnRechargeTemplate.Enabled = false;
            this.btnPaymentModes.Enabled = false;
            this.btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();
            this.txtDescription.Text = String.Empty;
            this.txtShortDescription.Text = String.Empty;
            this.hidProviderId.Value = String.Empty;
            this.hiddenTxtProvider.Value = String.Empty;
            this.txtProvider.Text = String.Empty;
            this.txtMinFirstSellValue.Text = String.Empty;
            this.txtMinSellValue.Text = String.Empty;
            this.txtMaxSellValue.Text = String.Empty;
            this.txtCardValue.Text = String.Empty;
            this.txtSecondCardValue.Text = String.Empty;
            // Index 0 is the "-1" placeholder that each loader adds, so every dropdown starts with
            // nothing chosen.
            this.ddlApplication.SelectedIndex = 0;
            this.ddlCardDesign.SelectedIndex = 0;
            this.ddlUserType.SelectedIndex = 0;
            this.ddlCardTemplate.SelectedIndex = 0;
            this.ddlSkin.SelectedIndex = 0;
            this.txtUrlLogin.Text = String.Empty;
        }
        //Método para preparar para atualizar um registro
        private void PrepareToUpdate()
        {
            // A saved record exists, so the buttons to related forms are enabled.
            this.btnConditions.Enabled = true;
            this.btnSecurity.Enabled = true;
            this.btnAdminTax.Enabled = true;
            this.btnRechargeTemplate.Enabled = true;
            this.btnPaymentModes.Enabled = true;
            this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();
            
            DataTable WebProductTable;
            OperationResult OpResult;
            DataFieldCollection Filters = new DataFieldCollection();
            // Looks up the product by the id taken from the query string. Only the first returned
            // row is used.
            Filters.Add(TableDefinitions.WebProductTd._WPD_ID, this.gRowEditId);
            OpResult = WebProduct.List(LocalInstance.ConnectionInfo, Filters);

            if (OpResult.IsValid)
            {
                WebProductTable = (DataTable)OpResult.ReturnObject;
                // An empty result shows the not-found alert and leaves the controls unfilled. A
                // failed lookup shows the operation's error messages instead.
                if (WebProductTable.Rows.Count > 0)
                {
                    this.txtDescription.Text = WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_DESC.Name].ToString();
                    this.txtShortDescription.Text = WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_SHORTDESC.Name].ToString();
                    // Null foreign keys map to the "-1" placeholder. The application value is
                    // rebuilt as issuer id, '|', application id. For example, issuer 3 and
                    // application 12 give "3|12", the same form the save step splits.
                    this.ddlApplication.SelectedValue = WebProductTable.Rows[0][TableDefinitions.WebProductTd._APP_ID.Name] == DBNull.Value ? "-1" : WebProductTable.Rows[0][TableDefinitions.WebProductTd._ISS_ID.Name].ToString() + "|" + WebProductTable.Rows[0][TableDefinitions.WebProductTd._APP_ID.Name].ToString();
                    this.ddlCardDesign.SelectedValue = WebProductTable.Rows[0][TableDefinitions.WebProductTd._CD_ID.Name] == DBNull.Value ? "-1" : WebProductTable.Rows[0][TableDefinitions.WebProductTd._CD_ID.Name].ToString();
                    this.ddlUserType.SelectedValue = WebProductTable.Rows[0][TableDefinitions.WebProductTd._UT_ID.Name] == DBNull.Value ? "-1" : WebProductTable.Rows[0][TableDefinitions.WebProductTd._UT_ID.Name].ToString();
                    // Reloads the templates now that the user type is set. Without this reload the
                    // list would hold only the placeholder, and the stored template id could not
                    // be selected.
                    LoadComboCardTemplate();
                    this.ddlCardTemplate.SelectedValue = WebProductTable.Rows[0][TableDefinitions.WebProductTd._CTE_ID.Name] == DBNull.Value ? "-1" : WebProductTable.Rows[0][TableDefinitions.WebProductTd._CTE_ID.Name].ToString();
                    // The product row is expected to carry provider description and provider id
                    // columns as well as its own.
                    this.txtProvider.Text = WebProductTable.Rows[0][TableDefinitions.ProviderTd._PRV_DESC.Name].ToString();
                    // Mirrors the text into the hidden field that Interface_LoadPage copies back
                    // on postbacks.
                    this.hiddenTxtProvider.Value = this.txtProvider.Text;
                    this.ddlSkin.SelectedValue = WebProductTable.Rows[0][TableDefinitions.WebProductTd._SKN_ID.Name] == DBNull.Value ? "-1" : WebProductTable.Rows[0][TableDefinitions.WebProductTd._SKN_ID.Name].ToString();
                    // Non-null money values are shown in fixed-point format under the configured
                    // UI culture. For example, 1234.5 becomes "1234.50" in a culture with a period
                    // separator and two default decimals. A null value leaves the box empty.
                    if (WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_MINFIRSTSELLVALUE.Name] != DBNull.Value)
                    {
                        this.txtMinFirstSellValue.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", 
                            Convert.ToDecimal(WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_MINFIRSTSELLVALUE.Name]));
                    }
                    if (WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_MINSELLVALUE.Name] != DBNull.Value)
                    {
                        this.txtMinSellValue.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}",
                            Convert.ToDecimal(WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_MINSELLVALUE.Name]));
                    }
                    if (WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_MAXVALUE.Name] != DBNull.Value)
                    {
                        this.txtMaxSellValue.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}",
                            Convert.ToDecimal(WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_MAXVALUE.Name]));
                    }
                    if (WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_CARDVALUE.Name] != DBNull.Value)
                    {
                        this.txtCardValue.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}",
                            Convert.ToDecimal(WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_CARDVALUE.Name]));
                    }
                    if (WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_SECONDCARDVALUE.Name] != DBNull.Value)
                    {
                        this.txtSecondCardValue.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}",
                            Convert.ToDecimal(WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_SECONDCARDVALUE.Name]));
                    }

                    this.txtUrlLogin.Text = WebProductTable.Rows[0][TableDefinitions.WebProductTd._WPD_LOGINURL.Name].ToString();
                    this.hidProviderId.Value = WebProductTable.Rows[0][TableDefinitions.ProviderTd._PRV_ID.Name].ToString();
                }
                else
                {
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);

                }

            }
            else
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(OpResult.GetErrorMessages(), 0);

            }

        }

        /// <summary>
        /// Método para salvar os dados na base de dados
        /// </summary>
        private void Interface_SaveRegister()
        {
            // Collects every column for insert or update into one field collection. Dropdown
            // placeholders and empty text boxes are written as null values.
            DataFieldCollection WebProductFilter = new DataFieldCollection();
            WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_DESC, this.txtDescription.Text);
            WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_SHORTDESC, this.txtShortDescription.Text);
            if (ddlApplication.SelectedValue.ToString() != "-1")
            {
                // The issuer id comes before the '|' and the application id after it, so "3|12"
                // gives issuer "3" and application "12". A value without '|' makes StrSplit[1]
                // throw.
                string[] StrSplit = this.ddlApplication.SelectedValue.ToString().Split('|');

                WebProductFilter.Add(TableDefinitions.WebProductTd._ISS_ID, StrSplit[0]);
                WebProductFilter.Add(TableDefinitions.WebProductTd._APP_ID, StrSplit[1]);
            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._APP_ID, null);
                WebProductFilter.Add(TableDefinitions.WebProductTd._ISS_ID, null);

            }
            if (ddlCardDesign.SelectedValue.ToString() != "-1")
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._CD_ID, this.ddlCardDesign.SelectedValue.ToString());

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._CD_ID, null);
            }
            if (ddlUserType.SelectedValue.ToString() != "-1")
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._UT_ID, this.ddlUserType.SelectedValue.ToString());

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._UT_ID, null);
            }
            if (ddlCardTemplate.SelectedValue.ToString() != "-1")
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._CTE_ID, this.ddlCardTemplate.SelectedValue.ToString());

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._CTE_ID, null);
            }
            // The provider is taken only from the hidden id, which the search popup or
            // PrepareToUpdate fills. The disabled text box is not read here.
            if (!String.IsNullOrEmpty(hidProviderId.Value))
                WebProductFilter.Add(TableDefinitions.WebProductTd._PRV_ID, this.hidProviderId.Value.DBToDecimal());
            else
                WebProductFilter.Add(TableDefinitions.WebProductTd._PRV_ID, null);
            if (ddlSkin.SelectedValue.ToString() != "-1")
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._SKN_ID, this.ddlSkin.SelectedValue.ToString());

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._SKN_ID, null);
            }

            // Amounts are parsed with Convert.ToDecimal, which uses the current thread culture. An
            // empty box stores null, and text that is not a number throws a FormatException.
            if (!String.IsNullOrEmpty(txtMinFirstSellValue.Text))
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_MINFIRSTSELLVALUE, Convert.ToDecimal(this.txtMinFirstSellValue.Text));

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_MINFIRSTSELLVALUE, null);
            }
            if (!String.IsNullOrEmpty(txtMinSellValue.Text))
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_MINSELLVALUE, Convert.ToDecimal(this.txtMinSellValue.Text));

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_MINSELLVALUE, null);
            }
            if (!String.IsNullOrEmpty(txtMaxSellValue.Text))
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_MAXVALUE, Convert.ToDecimal(this.txtMaxSellValue.Text));

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_MAXVALUE, null);
            }
            if (!String.IsNullOrEmpty(txtCardValue.Text))
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_CARDVALUE, Convert.ToDecimal(this.txtCardValue.Text));

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_CARDVALUE, null);
            }
            if (!String.IsNullOrEmpty(txtSecondCardValue.Text))
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_SECONDCARDVALUE, Convert.ToDecimal(this.txtSecondCardValue.Text));

            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_SECONDCARDVALUE, null);
            }


            WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_LOGINURL, this.txtUrlLogin.Text);
            // Each save writes status "A" and stamps the current server time and the session
            // user's name as registration data. This holds for updates as well as inserts.
            WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_STATUS, "A");
            WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_REGDATE, DateTime.Now);
            WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_REGUSER, this.SessionUser.TruncName);

            OperationResult OpResult;

            // An id of zero or less means no saved record, matching the "0" that LoadEditMode
            // stores for new products. Otherwise the id is added to the collection so Update
            // targets that row.
            if (this.hidRowEditId.Value.DBToDecimal() <= 0)
            {
                OpResult = DataObjects.WebAdminExternalInterfaces.WebProduct.Insert(LocalInstance.ConnectionInfo, WebProductFilter);
            }
            else
            {
                WebProductFilter.Add(TableDefinitions.WebProductTd._WPD_ID, this.hidRowEditId.Value.DBToDecimal());
                OpResult = DataObjects.WebAdminExternalInterfaces.WebProduct.Update(LocalInstance.ConnectionInfo, WebProductFilter);
            }


            // On success the operation messages are alerted and the browser is sent back to the
            // product list. On failure the error messages are shown and the form keeps its input.
            if (OpResult.IsValid)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(OpResult.GetOperationMessages(), 1);
                Response.Redirect(((MasterPages.BaseMaster)this.MasterPage).BaseURL + "/Seltefen/WebProduct/WebProductList.aspx");
            }
            else
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(OpResult.GetErrorMessages(), 0);
            }

        }

        /// <summary>
        /// Opens the conditions form for this product. The id from hidRowEditId is passed as a
        /// query parameter named after the product id column.
        /// </summary>
        protected void Interface_LoadConditions()
        {
            string vURL = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/WebProduct/WebProductConditionForm.aspx?" + TableDefinitions.WebProductTd._WPD_ID.Name + "=" + this.hidRowEditId.Value;
            Response.Redirect(vURL);
        }

        /// <summary>
        /// Same navigation as Interface_LoadConditions, to the recharge template form.
        /// </summary>
        protected void Interface_LoadRechargeTemplate()
        {
            string vURL = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/WebProduct/WebProductRechargeTemplateForm.aspx?" + TableDefinitions.WebProductTd._WPD_ID.Name + "=" + this.hidRowEditId.Value;
            Response.Redirect(vURL);
        }
        
        /// <summary>
        /// Same navigation as Interface_LoadConditions, to the security objects form.
        /// </summary>
        protected void Interface_LoadSecurity()
        {
            string vURL = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/WebProduct/WebProductSecurityObjectsForm.aspx?" + TableDefinitions.WebProductTd._WPD_ID.Name + "=" + this.hidRowEditId.Value;
            Response.Redirect(vURL);
        }

        /// <summary>
        /// Same navigation as Interface_LoadConditions, to the tax form.
        /// </summary>
        protected void Interface_LoadAdminTax()
        {
            string vURL = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/WebProduct/WebProductTaxForm.aspx?" + TableDefinitions.WebProductTd._WPD_ID.Name + "=" + this.hidRowEditId.Value;
            Response.Redirect(vURL);
        }
        #region Eventos

        /// <summary>
        /// Page setup runs before any control event handler. On postbacks the provider text is
        /// therefore already restored when save or navigation runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Fires on postback when the user type changes. The template list is rebuilt here because
        /// Page_Load skips the loaders on postback.
        /// </summary>
        protected void ddlUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComboCardTemplate();

        }
        protected void lnkConditions_Click(object sender, EventArgs e)
        {
            Interface_LoadConditions();
        }

        protected void lnkRechargeTemplate_Click(object sender, EventArgs e)
        {
            Interface_LoadRechargeTemplate();
        }

        protected void lnkSecurity_Click(object sender, EventArgs e)
        {
            Interface_LoadSecurity();
        }

        protected void lnkAdminTax_Click(object sender, EventArgs e)
        {
            Interface_LoadAdminTax();
        }
        #endregion

        #region Buttons Events

        /// <summary>
        /// Saving reads hidRowEditId rather than gRowEditId, since gRowEditId is zero on every
        /// postback.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        /// <summary>
        /// Also sends the product description, URL-encoded so that spaces or ampersands in it do
        /// not break the query string.
        /// </summary>
        protected void btnPaymentModes_Click(object sender, EventArgs e)
        {
            Response.Redirect(((MasterPages.BaseMaster)this.MasterPage).BaseURL + "Seltefen/WebProduct/WebProductXPaymentModesForm.aspx?"
                              + TableDefinitions.WebProductTd._WPD_ID.Name + "=" + this.hidRowEditId.Value
                              + "&" + TableDefinitions.WebProductTd._WPD_DESC.Name + "=" + Server.UrlEncode(this.txtDescription.Text));
        }
    }
}
