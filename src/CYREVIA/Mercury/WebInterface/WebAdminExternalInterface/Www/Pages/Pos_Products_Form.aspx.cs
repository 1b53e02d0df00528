/*
 * Lets a user create or edit a point-of-sale product in an ASP.NET Web Forms page. On the first
 * request it reads an optional RowEditId from the query string and fills the form either empty for
 * a new product or from the stored row. Save writes the product together with its card action,
 * card-action application link and recharge application link in one insert or update call. The
 * product code is carried between postbacks in a hidden field, and a value above zero there
 * selects update over insert. After an insert the form switches to edit mode and shows tabs that
 * link the product to locations and to product conditions; both tabs read the product code from
 * the ID text box and page their grids through their own pagers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data;
using System.Globalization;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Products_Form : BaseSeltefenPage, IPaging
    {
        #region Main

        /// <summary>
        /// Culture built from the configured UI culture for each page instance. It supplies the
        /// separators sent to the price-input script, the "F" formatting of the price shown on
        /// screen, and the default culture ToDecimal uses when it parses text.
        /// </summary>
        private CultureInfo gCultureInfo = new CultureInfo(LocalInstance.ValidatedSettings.Culture);

        /// <summary>
        /// Product code for the current request only, because a new page instance is built for
        /// every request. Code that runs on a later postback must read hidRowEditId or txtID
        /// instead, since this field starts at zero there.
        /// </summary>
        private decimal gRowEditId;

        /// <summary>
        /// Casts Context.Profile to DefaultProfile. If the configured profile is of another type,
        /// the cast throws InvalidCastException when the property is read.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Fixed two-item list with no "-1" placeholder. Its values "A" and "I" are the codes
        /// stored in and read back from PP_STATUS.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void LoadComboGroup()
        {
            try
            {
                DataFieldCollection pFilter = new DataFieldCollection();
                this.ddlGroup.Items.Clear();
                // Keeps the "-1" placeholder added below ahead of the bound rows. The Items.Clear
                // above stops repeated calls, such as one from Interface_LoadPage and another from
                // PrepareToUpdate, from stacking duplicate items.
                this.ddlGroup.AppendDataBoundItems = true;
                this.ddlGroup.DataValueField = TableDefinitions.PosProdGroupsTd._PPG_CODE.Name;
                this.ddlGroup.DataTextField = TableDefinitions.PosProdGroupsTd._PPG_SHORTDESC.Name;
                this.ddlGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                // Lists only groups whose status is "A". A product whose stored group is inactive
                // therefore finds no matching item in PrepareToUpdate and keeps the placeholder
                // selected.
                pFilter.Add(TableDefinitions.PosProdGroupsTd._PPG_STATUS, "A");
                this.ddlGroup.DataSource = (DataTable)PosProdGroups.List(LocalInstance.ConnectionInfo, pFilter).ReturnObject;
                this.ddlGroup.DataBind();
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills either of the two application dropdowns, ddlCardApplicationAction or
        /// ddlRechargeApplication, from the full application list (the filter is empty). Item
        /// values are APP_ID; the displayed text gets the id as a prefix.
        /// </summary>
        private void LoadComboCardApplicationAction(DropDownList ddl)
        {
            try
            {
                DataFieldCollection pFilter = new DataFieldCollection();
                DataTable lDataTable;
                OperationResult loriOperationResult = new OperationResult();

                ddl.Items.Clear();
                ddl.AppendDataBoundItems = true;
                ddl.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
                ddl.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
                ddl.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                loriOperationResult = Applications.List(pFilter, LocalInstance.ConnectionInfo);

                // When the list call reports failure, no alert is raised and the dropdown holds
                // only the placeholder. Any exception is caught below and shown as an error alert.
                if (loriOperationResult.IsValid)
                {
                    lDataTable = (DataTable)loriOperationResult.ReturnObject;
                    ddl.DataSource = lDataTable;
                    ddl.DataBind();

                    // Only the text changes, not the value. For example, an application with
                    // APP_ID 7 and short description Transit shows as "7 - Transit" but still
                    // posts "7", so selected values stay plain ids.
                    foreach (ListItem item in ddl.Items)
                    {
                        if (item.Value.ToString() != "-1")
                        {
                            item.Text = item.Value.ToString() + " - " + item.Text;
                        }
                    }
                }
            }
            catch (Exception loEx)
            {
                MasterPage.JavaScriptAlert(loEx.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Unlike the group list, main groups are loaded with no status filter, using
        /// MainGroupList.
        /// </summary>
        private void LoadComboMainGroup()
        {
            try
            {
                this.ddlMainGroup.Items.Clear();
                this.ddlMainGroup.AppendDataBoundItems = true;
                this.ddlMainGroup.DataValueField = TableDefinitions.PosMainGroupsTd._PMG_CODE.Name;
                this.ddlMainGroup.DataTextField = TableDefinitions.PosMainGroupsTd._PMG_SHORTDESC.Name;
                this.ddlMainGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlMainGroup.DataSource = (DataTable)PosProducts.MainGroupList(LocalInstance.ConnectionInfo).ReturnObject;
                this.ddlMainGroup.DataBind();
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Runs on every request from Page_Load. The first request loads all dropdowns and then
        /// picks insert or edit mode; postbacks rely on view state to keep control contents and
        /// only add the header and scripts again. Any exception becomes an error alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                this.LoadHeader();

                MasterPage.AddJavaScript("Pages/POSSys/PosReceiptForm.js");
                MasterPage.AddJavaScript("jquery/js/js_FEntrada.js");

                if (!this.Page.IsPostBack)
                {
                    // Passes the culture's group and decimal separators to the client-side price
                    // formatter, so typed prices look the same as the server-formatted value from
                    // FormataValor. The 10 is passed straight to that script function.
                    txtPrice.Attributes.Add("onKeyDown", String.Format("FormataValorCulture(this,10,event, '{0}', '{1}');", gCultureInfo.NumberFormat.NumberGroupSeparator, gCultureInfo.NumberFormat.NumberDecimalSeparator));
                    LoadComboStatus();
                    LoadComboGroup();
                    LoadComboMainGroup();
                    LoadComboCardApplicationAction(ddlCardApplicationAction);
                    LoadComboCardApplicationAction(ddlRechargeApplication);
                    LocationXProducts_LoadComboLocations();
                    DeviceXCodition_LoadComboCondition();
                    // Must come after the dropdowns are loaded, because edit mode selects stored
                    // values in them and skips a selection whose value is not found in the list.
                    LoadEditMode();
                }
                MasterPage.AddJavaScriptBodyOnLoad("SetPageSettings('#" + "" + "');");
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void LoadEditMode()
        {
            bool gIsUpdate;

            // A present, non-empty RowEditId means edit mode. Otherwise the hidden field is set to
            // 0, which Interface_SaveRegister reads as an insert.
            if (this.Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
            {
                gIsUpdate = true;
                gRowEditId = this.Request.QueryString["RowEditId"].DBToDecimal();
                // Stores the code in the hidden field so it survives postbacks;
                // Interface_SaveRegister compares it with zero to choose update.
                this.hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                gIsUpdate = false;
                this.hidRowEditId.Value = (0).ToString();
            }

            if (gIsUpdate)
            {
                this.PrepareToUpdate();
            }
            else
            {
                this.PrepareToInsert();
            }
        }

        /// <summary>
        /// Clears the text fields and reloads the dropdowns. Status is forced to "A" and locked,
        /// and the tabs are hidden because the location and condition lists need a saved product
        /// code in txtID.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            this.txtID.Text = string.Empty;
            this.txtShortDescription.Text = string.Empty;
            this.txtLongDescription.Text = string.Empty;
            this.ddlStatus.ClearSelection();
            this.ddlStatus.Enabled = true;
            this.txtSellMaxValue.Text = string.Empty;
            this.txtSellMinValue.Text = string.Empty;
            this.txtPrice.Text = string.Empty;

            // These dropdowns were already filled by Interface_LoadPage just before this call.
            // Loading them again is harmless because each loader clears its items first.
            LoadComboStatus();
            LoadComboGroup();
            LoadComboMainGroup();
            LoadComboCardApplicationAction(ddlCardApplicationAction);
            LoadComboCardApplicationAction(ddlRechargeApplication);
            LocationXProducts_LoadComboLocations();

            this.hidRowEditId.Value = "0";
            // Status is set after the reload and then disabled, so a new product always shows
            // Active and the user cannot change it on the insert form.
            this.ddlStatus.SelectedValue = "A";
            this.ddlStatus.Enabled = false;
            this.pnlTabs.Visible = false;
        }

        /// <summary>
        /// Fills the form for the product code in gRowEditId. It is called from LoadEditMode, and
        /// also after a successful insert once gRowEditId holds the new code. Status is not
        /// reloaded here; its items come from Interface_LoadPage.
        /// </summary>
        private void PrepareToUpdate()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataTable lDataTable, loriDataTable0, loriDataTable;
            OperationResult loriOperationResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();

            LoadComboGroup();
            LoadComboMainGroup();
            LoadComboCardApplicationAction(ddlCardApplicationAction);
            LoadComboCardApplicationAction(ddlRechargeApplication);

            // Filters the product list on PP_CODE. Only the first returned row is used below.
            lFilter.Add(TableDefinitions.PosProductsTd._PP_CODE, gRowEditId);

            loriOperationResult = PosProducts.List(LocalInstance.ConnectionInfo, lFilter);
            if (loriOperationResult.IsValid)
            {
                lDataTable = (DataTable)loriOperationResult.ReturnObject;

                if (lDataTable.Rows.Count > 0)
                {
                    this.txtID.Text = lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_CODE.Name].ToString();
                    this.txtShortDescription.Text = lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_SHORTDESC.Name].ToString();
                    this.txtLongDescription.Text = lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_LONGDESC.Name].ToString();
                    this.ddlStatus.SelectedValue = lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_STATUS.Name].ToString();
                    // The FindByValue checks leave the placeholder selected when the stored group
                    // or main group is not in the loaded list, for example an inactive group, so
                    // SelectedValue is never set to a value that is missing.
                    if (this.ddlGroup.Items.FindByValue(lDataTable.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_CODE.Name].ToString()) != null)
                        this.ddlGroup.SelectedValue = lDataTable.Rows[0][TableDefinitions.PosProdGroupsTd._PPG_CODE.Name].ToString();
                    if (this.ddlMainGroup.Items.FindByValue(lDataTable.Rows[0][TableDefinitions.PosMainGroupsTd._PMG_CODE.Name].ToString()) != null)
                        this.ddlMainGroup.SelectedValue = lDataTable.Rows[0][TableDefinitions.PosMainGroupsTd._PMG_CODE.Name].ToString();

                    //Carrega Combo ACTION 
                    lFilter = new DataFieldCollection();
                    // Looks up the product's card-action application by product code and selects
                    // the APP_ID of the first row. When there are no rows, the dropdown keeps its
                    // current selection.
                    lFilter.Add(TableDefinitions.PosProductsTd._PP_CODE, lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_CODE.Name].DBToDecimal());
                    loriOperationResult = PosProductsXCardActions.ListApplicationByProductId(LocalInstance.ConnectionInfo, lFilter);

                    if (loriOperationResult.IsValid)
                    {
                        loriDataTable0 = (DataTable)loriOperationResult.ReturnObject;

                        if (loriDataTable0.Rows.Count > 0)
                        {
                            // The column is read by the literal name "APP_ID". The value must be
                            // one of the application ids loaded into the dropdown.
                            this.ddlCardApplicationAction.SelectedValue = loriDataTable0.Rows[0]["APP_ID"].ToString();
                        }
                    }

                    //Carrega Combo RECHARGE
                    lFilter = new DataFieldCollection();
                    lFilter.Add(TableDefinitions.RechargeProductsXApplicationsTd._PP_CODE, lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_CODE.Name].DBToDecimal());
                    // Reads page 1 with up to 10 rows of recharge links for this product and
                    // selects the APP_ID of the first row. The result is wrapped in Data, so the
                    // table comes from its dataTable member.
                    loriOperationResult = RechargeProductsXApplications.List(LocalInstance.ConnectionInfo, lFilter, 1, 10);

                    if (loriOperationResult.IsValid)
                    {
                        loriDataTable = ((Data)loriOperationResult.ReturnObject).dataTable;

                        if (loriDataTable.Rows.Count > 0)
                        {
                            this.ddlRechargeApplication.SelectedValue = loriDataTable.Rows[0]["APP_ID"].ToString();
                        }
                    }

                    // The stored price is parsed with the database culture, formatted with two
                    // decimals in the UI culture, and then given group separators. For example,
                    // with a DB culture using "." and a UI culture of pt-BR, 1234.5 becomes
                    // "1234,50" and then "1.234,50".
                    String lPrice = FormataValor(ToDecimal(lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_PRICE.Name], new CultureInfo(LocalInstance.ValidatedSettings.DBCulture)).ToString("F", gCultureInfo));
                    this.txtPrice.Text = lPrice;
                    this.txtSellMinValue.Text = lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_MINSELLQTY.Name].ToString();
                    this.txtSellMaxValue.Text = lDataTable.Rows[0][TableDefinitions.PosProductsTd._PP_MAXSELLQTY.Name].ToString();

                    // Both sub-lists read the product code from txtID, so they must run after
                    // txtID is filled above.
                    LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                    DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();

                    this.pnlTabs.Visible = true;
                }
                else
                {
                    // No product row matches the code. The form keeps its current contents and the
                    // tabs stay as they were.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(loriOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Takes a number already formatted with two decimals, strips "/", "," and "." and then
        /// puts the digits back in groups of three using the UI culture's separators. For example,
        /// "1234567.89" becomes the 9 digits "123456789" and then "1,234,567.89" under en-US.
        /// </summary>
        private string FormataValor(string pField)
        {
            string lField = string.Empty;

            // Only these three characters are removed. The length checks below count everything
            // that is left, including any other character.
            string lCampo = pField.Replace("/", "").Replace("/", "").Replace(",", "").Replace(".", "").Replace(".", "").Replace(".", "").Replace(".", "");
            int lTamanho = lCampo.Length;

            // The last two digits always become the decimals. With up to 2 digits, "00" is
            // appended as the decimals instead, so "5" becomes "5.00" under en-US.
            if (lTamanho <= 2) { lField = lCampo + gCultureInfo.NumberFormat.NumberDecimalSeparator + "00"; }
            if (lTamanho > 2 && lTamanho <= 5) { lField = lCampo.Substring(0, lTamanho - 2) + gCultureInfo.NumberFormat.NumberDecimalSeparator + lCampo.Substring(lTamanho - 2, 2); }
            if (lTamanho >= 6 && lTamanho <= 8) { lField = lCampo.Substring(0, lTamanho - 5) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + lCampo.Substring(lTamanho - 2, 2); }
            if (lTamanho >= 9 && lTamanho <= 11) { lField = lCampo.Substring(0, lTamanho - 8) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 8, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + lCampo.Substring(lTamanho - 2, 2); }
            if (lTamanho >= 12 && lTamanho <= 14) { lField = lCampo.Substring(0, lTamanho - 11) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 11, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 8, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + lCampo.Substring(lTamanho - 2, 2); }
            // Each branch adds one more group of three. Inputs longer than 17 characters match no
            // branch and return an empty string.
            if (lTamanho >= 15 && lTamanho <= 17) { lField = lCampo.Substring(0, lTamanho - 14) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 14, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 11, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 8, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + lCampo.Substring(lTamanho - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + lCampo.Substring(lTamanho - 2, 2); }

            return lField;
        }

        /// <summary>
        /// Returns 0 for null, DBNull or text that cannot be parsed. A boxed decimal is returned
        /// unchanged; anything else is parsed as text with NumberStyles.Any in the given culture,
        /// or in the UI culture when none is given.
        /// </summary>
        private decimal ToDecimal(object pObject, CultureInfo pCulture = null)
        {
            if (pObject == null || pObject == DBNull.Value)
            {
                return 0;
            }
            if (pObject.GetType() == typeof(decimal))
            {
                return (decimal)pObject;
            }
            decimal lToReturn;
            // NumberStyles.Any accepts group separators and currency symbols. For example,
            // "1.234,50" parses to 1234.50 under pt-BR; under en-US the same text does not parse
            // as that value.
            if (decimal.TryParse(pObject.ToString(), NumberStyles.Any, (pCulture != null ? pCulture.NumberFormat : gCultureInfo.NumberFormat), out lToReturn))
            {
                return lToReturn;
            }
            return 0;
        }

        /// <summary>
        /// Builds one field collection each for the product, its card action, the card-action
        /// application link, the product-card-action link and the recharge link. It then calls
        /// PosProducts.Update or PosProducts.Insert once with all of them, chosen by the hidden
        /// product code.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult loriOperationResult;
            DataFieldCollection lFilter;
            bool gRedirect = false;

            //Insere nova configuracao retornando o codigo para ser usado nos outros metodos
            lFilter = new DataFieldCollection();

            lFilter.Add(TableDefinitions.PosProductsTd._PP_SHORTDESC, this.txtShortDescription.Text);
            lFilter.Add(TableDefinitions.PosProductsTd._PP_LONGDESC, this.txtLongDescription.Text);

            // Every dropdown below uses "-1" as its placeholder, and a placeholder selection is
            // saved as null. ddlStatus has no such item, so its chosen value is always sent.
            if (this.ddlStatus.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosProductsTd._PP_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosProductsTd._PP_STATUS, null);

            // Registration date and user are set on every save, both on insert and on update.
            lFilter.Add(TableDefinitions.PosProductsTd._PP_REGDATE, DateTime.Now);
            lFilter.Add(TableDefinitions.PosProductsTd._PP_REGUSER, SessionUser.TruncName);

            if (this.ddlGroup.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosProductsTd._PPG_CODE, this.ddlGroup.SelectedValue.ToString().DBToDecimal());
            else
                lFilter.Add(TableDefinitions.PosProductsTd._PPG_CODE, null);

            if (this.ddlMainGroup.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosProductsTd._PMG_CODE, this.ddlMainGroup.SelectedValue.ToString().DBToDecimal());
            else
                lFilter.Add(TableDefinitions.PosProductsTd._PMG_CODE, null);

            // A blank quantity is saved as null; otherwise the text is converted with DBToDecimal.
            if (!String.IsNullOrEmpty(this.txtSellMaxValue.Text.Trim()))
                lFilter.Add(TableDefinitions.PosProductsTd._PP_MAXSELLQTY, this.txtSellMaxValue.Text.DBToDecimal());
            else
                lFilter.Add(TableDefinitions.PosProductsTd._PP_MAXSELLQTY, null);

            if (!String.IsNullOrEmpty(this.txtSellMinValue.Text.Trim()))
                lFilter.Add(TableDefinitions.PosProductsTd._PP_MINSELLQTY, this.txtSellMinValue.Text.DBToDecimal());
            else
                lFilter.Add(TableDefinitions.PosProductsTd._PP_MINSELLQTY, null);

            // Unlike the fields above, a blank price adds no PP_PRICE entry at all rather than a
            // null. The text is parsed in the UI culture, the same format FormataValor produces
            // for display.
            if (!String.IsNullOrEmpty(this.txtPrice.Text.Trim()))
                lFilter.Add(TableDefinitions.PosProductsTd._PP_PRICE, ToDecimal(this.txtPrice.Text));

            //Campos para a Tebela PosCardActions
            DataFieldCollection lFilterCardActions = new DataFieldCollection();
            // The card action takes the short description as its description and is always saved
            // with status "A".
            lFilterCardActions.Add(TableDefinitions.PosCardActionsTd._PCA_DESC, txtShortDescription.Text);
            lFilterCardActions.Add(TableDefinitions.PosCardActionsTd._PCA_REGDATE, DateTime.Now.DBToDateTime());
            lFilterCardActions.Add(TableDefinitions.PosCardActionsTd._PCA_REGUSER, SessionUser.Name.DBToString());
            lFilterCardActions.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, "A");

            //Campos para a Tabela PosCardActionsXApplications
            List<DataFieldCollection> ListCardActionsXApplicationsFilters = new List<DataFieldCollection>();

            DataFieldCollection lCardActionsXApplicationsFilter = new DataFieldCollection();

            //Issuer do sistema
            string lIssuer = Select.SystemParameter("POSSYSTEM", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.ToString();

            lCardActionsXApplicationsFilter.Add(TableDefinitions.PosCardActionsXApplicationsTd._ISS_ID, lIssuer);

            // Takes the text before the first '-' as APP_ID; a plain id with no dash passes
            // through whole. For the placeholder "-1", the first element is an empty string.
            String[] lSplit = ddlCardApplicationAction.SelectedValue.DBToString().Split('-');
            lCardActionsXApplicationsFilter.Add(TableDefinitions.PosCardActionsXApplicationsTd._APP_ID, lSplit[0]);

            ListCardActionsXApplicationsFilters.Add(lCardActionsXApplicationsFilter);

            //Campos para a Tabela PosProductsXCardActions
            List<DataFieldCollection> ListProductsXCardActionsFilters = new List<DataFieldCollection>();
            // This collection stays empty on insert. On update it gets only the product code.
            DataFieldCollection lFilterProductsXCardActions = new DataFieldCollection();

            ListProductsXCardActionsFilters.Add(lFilterProductsXCardActions);

            //Campos da Tabela RechargeProductsXApplications
            DataFieldCollection listRechargeProductsXApplicationsFilter = new DataFieldCollection();
            DataTable lRechargeProductsXApplicationsFilter = new DataTable();
            
            // Same split as the card-action application, applied to the trimmed recharge
            // selection.
            String[] array = ddlRechargeApplication.SelectedValue.DBToString().Trim().Split('-');
            listRechargeProductsXApplicationsFilter.Add(TableDefinitions.RechargeProductsXApplicationsTd._APP_ID, array[0]);
            listRechargeProductsXApplicationsFilter.Add(TableDefinitions.RechargeProductsXApplicationsTd._ISS_ID, lIssuer);

            
            //Verifica se e atualizacao ou insercao
            if (this.hidRowEditId.Value.DBToDecimal() > 0)
            {
                // Update path: the same code is added as the key to the product, card-action,
                // product-card-action and recharge collections.
                lFilter.Add(TableDefinitions.PosProductsTd._PP_CODE, this.hidRowEditId.Value.DBToDecimal());
                lFilterCardActions.Add(TableDefinitions.PosProductsTd._PP_CODE, this.hidRowEditId.Value.DBToDecimal());
                lFilterProductsXCardActions.Add(TableDefinitions.PosProductsXCardActionsTd._PP_CODE, this.hidRowEditId.Value.DBToDecimal());
                listRechargeProductsXApplicationsFilter.Add(TableDefinitions.RechargeProductsXApplicationsTd._PP_CODE, this.hidRowEditId.Value.DBToDecimal());

                DataTable lCardActionsFilter = new DataTable();
                // Looks up the product's existing card action so the update can target it by
                // PCA_CODE. If none is found, the card-action collections go to Update without a
                // PCA_CODE.
                loriOperationResult = PosProductsXCardActions.ListApplicationByProductId(LocalInstance.ConnectionInfo, lFilterProductsXCardActions);

                if (loriOperationResult.IsValid && ((DataTable)loriOperationResult.ReturnObject).Rows.Count > 0)
                {
                    lCardActionsFilter = (DataTable)loriOperationResult.ReturnObject;
                    // The existing card action's PCA_CODE is taken from the first row.
                    lFilterCardActions.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, lCardActionsFilter.Rows[0]["PCA_CODE"].DBToDecimal());

                    // The list holds the single collection built above, so this adds PCA_CODE to
                    // that one entry.
                    foreach (DataFieldCollection lListCardActionsXApplicationsFilter in ListCardActionsXApplicationsFilters)
                    {
                        lListCardActionsXApplicationsFilter.Add(TableDefinitions.PosCardActionsXApplicationsTd._PCA_CODE, lCardActionsFilter.Rows[0]["PCA_CODE"].DBToDecimal());
                    }
                }

                loriOperationResult = PosProducts.Update(LocalInstance.ConnectionInfo, lFilter, lFilterCardActions, ListCardActionsXApplicationsFilters, ListProductsXCardActionsFilters, listRechargeProductsXApplicationsFilter);
                // An update redirects to the list page on success, while an insert stays on this
                // form.
                gRedirect = true;
            }
            else
            {
                // On insert these stock, discount and certificate fields are saved as 1. This form does
                // not edit them.
                lFilter.Add(TableDefinitions.PosProductsTd._PP_CERTIFICATE, 1);
                lFilter.Add(TableDefinitions.PosProductsTd._PP_CURRSTOCKQTY, 1);
                lFilter.Add(TableDefinitions.PosProductsTd._PP_DISCOUNT, 1);
                lFilter.Add(TableDefinitions.PosProductsTd._PP_MINSTOCKQTY, 1);
                lFilter.Add(TableDefinitions.PosProductsTd._PP_OPENPRESET, 1);
                lFilter.Add(TableDefinitions.PosProductsTd._PP_MAXSTOCKQTY, 1);

                // An insert is refused with an alert, and nothing is saved, when the default PVC
                // code system parameter is empty.
                if (String.IsNullOrEmpty(CYREVIA.Mercury.Library.Class.SystemParameters.PVCDEFAULTCODE))
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("DefaultPvcCodeNotSet").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
                else
                {
                    lFilter.Add(TableDefinitions.PosProductsTd._PVC_CODE, CYREVIA.Mercury.Library.Class.SystemParameters.PVCDEFAULTCODE);
                }

                // The four link collections carry no product code on insert. The product code is
                // only known from the result of this call.
                loriOperationResult = PosProducts.Insert(LocalInstance.ConnectionInfo, lFilter, lFilterCardActions, ListCardActionsXApplicationsFilters, ListProductsXCardActionsFilters, listRechargeProductsXApplicationsFilter);
            }

            if (loriOperationResult.IsValid)
            {
                if (gRedirect)
                {
                    // Response.Redirect with no second argument ends the current response, so
                    // nothing after it runs on success.
                    Response.Redirect("Pos_Products_List.aspx");
                }
                else
                {
                    MasterPage.JavaScriptAlert(loriOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    // The new product code is read from the first child result. Storing it in both
                    // the field and the hidden value makes PrepareToUpdate load the saved row, and
                    // makes the next save an update.
                    this.gRowEditId = loriOperationResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    this.hidRowEditId.Value = this.gRowEditId.DBToString();

                    // Switches the form to edit mode and shows the tabs, which now have a product
                    // code in txtID to list by.
                    PrepareToUpdate();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(loriOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region Events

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
            this.GoBackPage();
        }
        #endregion
        #region Location X Products

        #region Events

        /// <summary>
        /// Links the selected location to the product whose code is in txtID. Convert.ToDecimal
        /// throws FormatException when txtID is blank, and this handler does not catch it.
        /// </summary>
        protected void LocationXProducts_btnInsert_Click(object sender, EventArgs e)
        {
            if (ddlLocation.SelectedValue != "-1")
            {
                decimal lLocationCode, lProductsCode;
                bool lInsert = true;
                lProductsCode = System.Convert.ToDecimal(this.txtID.Text.Trim());
                lLocationCode = System.Convert.ToDecimal(this.ddlLocation.SelectedValue);

                DataFieldCollection lFilter = new DataFieldCollection();
                lFilter.Add(TableDefinitions.PosLocationsXPosProductsTd._PL_CODE, lLocationCode);
                lFilter.Add(TableDefinitions.PosLocationsXPosProductsTd._PP_CODE, lProductsCode);

                // Duplicate check: it reads page 1 (up to 10 rows) filtered by both location and
                // product, and any row returned means the link already exists.
                Data loriData = (Data)PosLocationsXProducts.List(LocalInstance.ConnectionInfo, lFilter, 1, 10).ReturnObject;
                DataTable lDataTable = new DataTable();
                lDataTable = loriData.dataTable;

                if (lDataTable.Rows.Count > 0)
                {
                    lInsert = false;
                }

                if (lInsert)
                {
                    // The collection is cleared and reused for the insert, this time keyed with
                    // the PosLocationsXProductsTd definitions.
                    lFilter.Clear();
                    lFilter.Add(TableDefinitions.PosLocationsXProductsTd._PL_CODE, lLocationCode);
                    lFilter.Add(TableDefinitions.PosLocationsXProductsTd._PP_CODE, lProductsCode);

                    OperationResult lOperationResult = PosLocationsXProducts.Insert(LocalInstance.ConnectionInfo, lFilter);
                    if (lOperationResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                        // Sets the request-scoped code. The list reload that follows reads the
                        // product code from txtID.
                        gRowEditId = lProductsCode;

                        LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("ConditionNotSelected").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void LocationXProducts_btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        /// <summary>
        /// Handles the grid's "DeleteRow" command. CommandArgument carries the location code, and
        /// the product code comes from txtID.
        /// </summary>
        protected void LocationXProducts_Interface_grdPos_LocationsXProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                decimal lLocationCode, lProductsCode;
                OperationResult lOperationResult = new OperationResult();
                lProductsCode = System.Convert.ToDecimal(this.txtID.Text.Trim());

                if (decimal.TryParse(e.CommandArgument.ToString(), out lLocationCode))
                {
                    DataFieldCollection lFilter = new DataFieldCollection();
                    lFilter.Add(TableDefinitions.PosLocationsXProductsTd._PL_CODE, lLocationCode);
                    lFilter.Add(TableDefinitions.PosLocationsXProductsTd._PP_CODE, lProductsCode);
                    lOperationResult = PosLocationsXProducts.Delete(LocalInstance.ConnectionInfo, lFilter);
                }
                else
                {
                    // When the argument is not a number, no delete is attempted; an exception
                    // carrying REGISTER_NON_EXISTS is recorded on the result, which the check
                    // below reports.
                    lOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lOperationResult.IsValid)
                {
                    LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                    MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Adds a localized confirmation prompt to each data row's delete button, so a click that
        /// is cancelled does not post back.
        /// </summary>
        protected void LocationXProducts_Interface_grdPos_LocationsXProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lnkbtnDelete = (ImageButton)e.Row.FindControl("imbDelete");
                lnkbtnDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }

            // Runs for every row type, including header and footer, so the first column is hidden
            // throughout the grid.
            e.Row.Cells[0].Visible = false;
        }
        #endregion

        #region Uteis
        /// <summary>
        /// Marks the page as having a grid, loads the header, and on the first request fills the
        /// location dropdown and the location list.
        /// </summary>
        private void LocationXProducts_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    LocationXProducts_LoadComboLocations();
                    LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                }
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void LocationXProducts_LoadComboLocations()
        {
            try
            {
                this.ddlLocation.Items.Clear();
                this.ddlLocation.AppendDataBoundItems = true;
                this.ddlLocation.DataValueField = TableDefinitions.PosLocationsTd._PL_CODE.Name;
                this.ddlLocation.DataTextField = TableDefinitions.PosLocationsTd._PL_SHORTDESC.Name;
                this.ddlLocation.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlLocation.DataSource = (DataTable)PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                this.ddlLocation.DataBind();
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Reloads from page 1, as after an insert or delete.
        /// </summary>
        private void LocationXProducts_Interface_LoadPos_LocationsXProductsList()
        {
            LocationXProducts_Interface_LoadPos_LocationsXProductsList(1);
        }

        private void LocationXProducts_Interface_LoadPos_LocationsXProductsList(int pPage)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilter;
            Data ldtbGrid;
            // The product code is read from txtID, so the list shows links only for the product
            // currently on the form.
            decimal lProductsCode = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.txtID.Text.Trim());

            lFilter = new DataFieldCollection();
            lFilter.Add(TableDefinitions.PosLocationsXPosProductsTd._PP_CODE, lProductsCode);

            // Page size comes from the validated settings. The returned paging data drives the
            // Wuc_Paginacao pager.
            lOperationResult = PosLocationsXProducts.List(LocalInstance.ConnectionInfo, lFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (lOperationResult.IsValid)
            {
                ldtbGrid = (Data)lOperationResult.ReturnObject;
                this.grdPos_LocationsXProducts.DataSource = ldtbGrid.dataTable;
                this.grdPos_LocationsXProducts.DataBind();
                this.Wuc_Paginacao.Paging(ldtbGrid.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Reloads only the location grid at its pager's current page.
        /// </summary>
        public void LocationXProducts_Interface_PopulateSource(Data.Paging paging)
        {
            LocationXProducts_Interface_LoadPos_LocationsXProductsList(Wuc_Paginacao.atualpage);
        }

        #endregion

        #endregion

        #region Device X Codition

        #region Events

        /// <summary>
        /// Links the selected condition to the product whose code is in txtID. As with locations, a
        /// blank txtID makes Convert.ToDecimal throw.
        /// </summary>
        protected void DeviceXCodition_btnInsert_Click(object sender, EventArgs e)
        {
            if (ddlCondition.SelectedValue != "-1")
            {
                decimal lPosProducts;
                decimal lConditionCode;
                bool lInsert = true;
                // A transaction is built on a database created from the connection info and passed
                // to the insert below.
                Transaction lTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                lPosProducts = System.Convert.ToDecimal(this.txtID.Text.Trim());
                lConditionCode = System.Convert.ToDecimal(this.ddlCondition.SelectedValue);

                DataFieldCollection lFilter = new DataFieldCollection();
                lFilter.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PP_CODE, lPosProducts);
                lFilter.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PPC_CODE, lConditionCode);

                // Reads page 1 (up to 10 rows) filtered by product and condition for the duplicate
                // check.
                Data loriData = (Data)PosProductsXPosProdConditions.ListByPosProductId(LocalInstance.ConnectionInfo, lFilter, 1, 10).ReturnObject;
                DataTable lDataTable = new DataTable();
                lDataTable = loriData.dataTable;

                // Any returned row whose PPC_CODE equals the selected condition blocks the insert;
                // the loop stops at the first match.
                foreach (DataRow row in lDataTable.Rows)
                {
                    if (ddlCondition.SelectedValue.DBToDecimal() == row["PPC_CODE"].DBToDecimal())
                    {
                        lInsert = false;
                        break;
                    }
                }

                if (lInsert)
                {
                    // On success the condition list is reloaded from page 1.
                    OperationResult lOperationResult = PosProductsXPosProdConditions.Insert(LocalInstance.ConnectionInfo, lTransaction, lFilter);
                    if (lOperationResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                        DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("ConditionNotSelected").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Handles the "DeleteRow" command for conditions. CommandArgument is the condition code
        /// (PPC_CODE), and the product code comes from txtID.
        /// </summary>
        protected void DeviceXCodition_grdPos_DeviceXDeviceConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                decimal lPpcCode, lPpCode;
                OperationResult lOperationResult = new OperationResult();
                lPpCode = System.Convert.ToDecimal(this.txtID.Text.Trim());

                if (decimal.TryParse(e.CommandArgument.ToString(), out lPpcCode))
                {
                    DataFieldCollection lFilter = new DataFieldCollection();
                    lFilter.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PP_CODE, lPpCode);
                    lFilter.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PPC_CODE, lPpcCode);

                    lOperationResult = PosProductsXPosProdConditions.Delete(LocalInstance.ConnectionInfo, lFilter);
                }
                else
                {
                    // A non-numeric argument records an exception carrying REGISTER_NON_EXISTS
                    // instead of deleting, and the check below reports it.
                    lOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lOperationResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    // The condition list reloaded next reads the product code from txtID, not from
                    // this field.
                    this.gRowEditId = lPpCode;
                    DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Same as the location grid: a delete confirmation on data rows, and the first column
        /// hidden on every row.
        /// </summary>
        protected void DeviceXCodition_grdPos_DeviceXDeviceConditions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lnkbtnDelete = (ImageButton)e.Row.FindControl("imbDelete");
                lnkbtnDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }

            e.Row.Cells[0].Visible = false;
        }

        protected void DeviceXCodition_btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion

        #region Utils

        /// <summary>
        /// Marks the page as having a grid, loads the header, and on the first request fills the
        /// condition dropdown and the condition list.
        /// </summary>
        private void DeviceXCodition_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    DeviceXCodition_LoadComboCondition();
                    DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList()
        {
            DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList(1);
        }

        /// <summary>
        /// Lists the conditions linked to the product in txtID at the given page, with the page
        /// size from settings, and feeds the paging data to Uc_Paginacao1.
        /// </summary>
        private void DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList(int pPage)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();
            Data ldtbGrid;
            // Convert.ToDecimal throws FormatException on a blank txtID. PrepareToUpdate calls
            // this only after txtID has been filled.
            decimal lProductsCode = System.Convert.ToDecimal(this.txtID.Text.Trim());
            lFilter.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PP_CODE, lProductsCode);

            lOperationResult = PosProductsXPosProdConditions.ListByPosProductId(LocalInstance.ConnectionInfo, lFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lOperationResult.IsValid)
            {
                ldtbGrid = (Data)lOperationResult.ReturnObject;
                this.grdPos_DeviceXDeviceConditions.DataSource = ldtbGrid.dataTable;
                this.grdPos_DeviceXDeviceConditions.DataBind();
                this.Uc_Paginacao1.Paging(ldtbGrid.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Has no try/catch of its own. When it is called from Interface_LoadPage, an error here is
        /// caught there and shown as an alert.
        /// </summary>
        private void DeviceXCodition_LoadComboCondition()
        {
            DataFieldCollection lFilter = new DataFieldCollection();

            this.ddlCondition.Items.Clear();
            this.ddlCondition.AppendDataBoundItems = true;
            this.ddlCondition.DataValueField = TableDefinitions.PosProductsConditionsTd._PPC_CODE.Name;
            // The text column is given as the literal name "PPC_DESCRIPTION", unlike the value
            // field, which comes from the table definition.
            this.ddlCondition.DataTextField = "PPC_DESCRIPTION";
            this.ddlCondition.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlCondition.DataSource = (DataTable)PosProductsConditions.List(LocalInstance.ConnectionInfo, lFilter).ReturnObject;
            this.ddlCondition.DataBind();
        }

        /// <summary>
        /// Reloads the condition list from page 1.
        /// </summary>
        protected void DeviceXCodition_btnFilter_Click(object sender, EventArgs e)
        {
            DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
        }

        /// <summary>
        /// Pager callback: it reloads both grids, each at its own pager's current page, so a page
        /// change on either pager rebinds both lists.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            LocationXProducts_Interface_LoadPos_LocationsXProductsList(Wuc_Paginacao.atualpage);
            DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList(Uc_Paginacao1.atualpage);
        }
        #endregion

        #endregion

    }
}
