/*
 * Drives an ASP.NET Web Forms page that creates or edits a POS product, together with its linked
 * card application, recharge application, locations and conditions. On the first request,
 * Interface_LoadPage fills the dropdowns, and LoadEditMode picks insert or update mode from the
 * RowEditId query string. The chosen code is kept in hidRowEditId, because the gRowEditId field
 * starts at zero on every request. Interface_SaveRegister gathers the form into several
 * DataFieldCollection sets and hands them to PosProducts.Insert or PosProducts.Update in one call.
 * The location and condition tabs show only in update mode and read the product code from txtID,
 * so PrepareToUpdate fills txtID before their grids load; each grid has its own pager, and
 * PopulateSource refreshes both. Data-layer failures and caught exceptions are reported through
 * the master page's JavaScript alert.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;
using CYREVIA.Mercury.Library.Class;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Products_Form : BaseSeltefenPage, IPaging
    {
        #region Private Attributes

        /// <summary>
        /// Code of the product being edited. As a page field it is 0 again on every request, so
        /// hidRowEditId is what carries the code across postbacks. LoadEditMode and the post-insert
        /// step set it, and PrepareToUpdate reads it to fetch the product.
        /// </summary>
        private decimal gRowEditId = 0;
        /// <summary>
        /// UI culture taken from the validated settings. Its group and decimal separators drive the
        /// client-side price mask, the displayed price and the parsing of a typed price. Prices
        /// read from the database are parsed with DBCulture instead.
        /// </summary>
        private CultureInfo gCultureInfo = new CultureInfo(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.Culture);

        #endregion

        #region Private and Protected Generic Methods

        /// <summary>
        /// Fills the status list with exactly two localized items, "A" and "I", and no "-1"
        /// placeholder. The placeholder test in Interface_SaveRegister therefore has no item to
        /// match in this list.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Fills the group list with groups whose status is "A" only. The value is the group code
        /// and the text is the short description. Any exception is shown as an alert that closes
        /// the window.
        /// </summary>
        private void LoadComboGroup()
        {
            try
            {
                DataFieldCollection _parameter = new DataFieldCollection();

                ddlGroup.Items.Clear();
                // With AppendDataBoundItems set, DataBind adds the rows after the "-1" placeholder
                // added below instead of replacing it, so the placeholder stays first.
                ddlGroup.AppendDataBoundItems = true;
                ddlGroup.DataValueField = PosProdGroupsTd._PPG_CODE.Name;
                ddlGroup.DataTextField = PosProdGroupsTd._PPG_SHORTDESC.Name;
                ddlGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                // The only filter sent to PosProdGroups.List, so inactive groups never reach the
                // list.
                _parameter.Add(PosProdGroupsTd._PPG_STATUS, "A");

                ddlGroup.DataSource = (DataTable)PosProdGroups.List(LocalInstance.ConnectionInfo, _parameter).ReturnObject;
                ddlGroup.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Shared by the card application list and the recharge application list. It binds APP_ID
        /// as the value and the short description as the text, then prefixes each text with its id.
        /// </summary>
        private void LoadComboCardApplicationAction(System.Web.UI.WebControls.DropDownList ddl)
        {
            try
            {
                DataFieldCollection _parameter = new DataFieldCollection();
                DataTable dd = new DataTable();
                OperationResult oResult = new OperationResult();
                

                ddl.Items.Clear();
                ddl.AppendDataBoundItems = true;
                ddl.DataValueField = ApplicationTd._APP_ID.Name;
                ddl.DataTextField = ApplicationTd._APP_DESCSHORT.Name;
                ddl.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                // The parameter collection is empty, so the list is requested without a filter.
                oResult = CYREVIA.Mercury.DataObjects.Applications.List(_parameter, LocalInstance.ConnectionInfo);

                // When the result is not valid, the list keeps only the placeholder and no alert
                // is raised.
                if (oResult.IsValid)
                {
                    dd = (DataTable)oResult.ReturnObject;
                    ddl.DataSource = dd;
                    ddl.DataBind();

                    // Only the text changes. For example, value "7" with text "Transport" becomes
                    // "7 - Transport", while the value stays "7", which is what saving reads. The
                    // "-1" placeholder is left as it is.
                    foreach (System.Web.UI.WebControls.ListItem item in ddl.Items)
                    {
                        if (item.Value.ToString() != "-1")
                            item.Text = item.Value.ToString() + " - " + item.Text;
                    }

                }
            }
            
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Fills the main group list from PosProducts.MainGroupList with no filter, behind the same
        /// "-1" placeholder. Errors become a window-closing alert.
        /// </summary>
        private void LoadComboMainGroup()
        {
            try
            {
                ddlMainGroup.Items.Clear();
                ddlMainGroup.AppendDataBoundItems = true;
                ddlMainGroup.DataValueField = PosMainGroupsTd._PMG_CODE.Name;
                ddlMainGroup.DataTextField = PosMainGroupsTd._PMG_SHORTDESC.Name;
                ddlMainGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                
                ddlMainGroup.DataSource = (DataTable)PosProducts.MainGroupList(LocalInstance.ConnectionInfo).ReturnObject;
                ddlMainGroup.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// Runs on every request through Page_Load. It sets up the masked input, header and scripts
        /// each time, but fills the lists and chooses the mode only on the first request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                LoadHeader();
                ((BaseMaster)this.MasterPage).AddJavaScript("Pages/POSSys/PosReceiptForm.js");
                ((BaseMaster)this.MasterPage).AddJavaScript("jquery/js/js_FEntrada.js");

                // On postbacks the lists and text boxes keep their values through view state.
                // Reloading them here would wipe the user's choices before btnSave_Click or the
                // tab handlers read them, since Page_Load runs before control events.
                if (!Page.IsPostBack)
                {
                    // Hooks the client mask onto the price box, passing this culture's group and
                    // decimal separators. What the user types then matches what ToDecimal parses
                    // with gCultureInfo on save.
                    txtPrice.Attributes.Add("onKeyDown", string.Format("FormataValorCulture(this,10,event, '{0}', '{1}');", gCultureInfo.NumberFormat.NumberGroupSeparator, gCultureInfo.NumberFormat.NumberDecimalSeparator));

                    LoadComboStatus();
                    LoadComboGroup();
                    LoadComboMainGroup();
                    LoadComboCardApplicationAction(ddlCardApplicationAction);
                    LoadComboCardApplicationAction(ddlRechargeApplication);
                    // The location and condition lists are filled even in insert mode, although
                    // their tabs stay hidden until the product exists.
                    LocationXProducts_LoadComboLocations();
                    DeviceXCodition_LoadComboCondition();
                    // Called last, because PrepareToUpdate sets SelectedValue on the status,
                    // location and other lists that the calls above have already filled.
                    LoadEditMode();
                }

                ((BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("SetPageSettings('#" + fdsMainForm.ClientID + "');");
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }

        }

        /// <summary>
        /// Chooses insert or update mode from the RowEditId query string and stores the code in
        /// both gRowEditId and hidRowEditId before preparing the form.
        /// </summary>
        private void LoadEditMode()
        {
            bool _mod_save = false;

            // A missing or empty RowEditId means insert mode, and the hidden field is set to "0".
            // Interface_SaveRegister treats "0" as "insert".
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                _mod_save = false;
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                _mod_save = true;
                // The code goes into the field for PrepareToUpdate in this request, and into the
                // hidden field for later postbacks.
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (_mod_save)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Resets the form for a new product. It empties the text boxes and reloads every list,
        /// which drops any selection left from a previous state.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            txtShortDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            txtSellMaxValue.Text = string.Empty;
            txtSellMinValue.Text = string.Empty;
            txtPrice.Text = string.Empty;
            LoadComboStatus();
            LoadComboGroup();
            LoadComboMainGroup();
            LoadComboCardApplicationAction(ddlCardApplicationAction);
            LoadComboCardApplicationAction(ddlRechargeApplication);
            LocationXProducts_LoadComboLocations();

            hidRowEditId.Value = "0";
            // A new product is always created as active. The status list is disabled, so the user
            // cannot change it before the first save.
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;
            // Both tabs key their grids on txtID, which is empty until the product exists, so they
            // stay hidden in insert mode.
            pnlTabs.Visible = false;
        }

        /// <summary>
        /// Loads the product whose code is in gRowEditId into the form, selects its linked
        /// applications and shows the location and condition tabs. The status list is not reloaded
        /// here; its items come from LoadComboStatus or from view state.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            LoadComboGroup();
            LoadComboMainGroup();

            LoadComboCardApplicationAction(ddlCardApplicationAction);
            LoadComboCardApplicationAction(ddlRechargeApplication);

            DataTable oTable;
            DataTable oApp;
            DataTable oRecharge;
            OperationResult _Result;

            DataFieldCollection _parameter = new DataFieldCollection();

            _parameter.Add(PosProductsTd._PP_CODE, gRowEditId);
            // The result is filtered by product code, so at most the first row is used.
            _Result = PosProducts.List(LocalInstance.ConnectionInfo, _parameter);

            if (_Result.IsValid)
            {
                oTable = (DataTable)_Result.ReturnObject;

                // No matching row raises the REGISTER_NON_EXISTS alert and closes the window,
                // leaving the form unfilled.
                if (oTable.Rows.Count > 0)
                {
                    txtID.Text = oTable.Rows[0][PosProductsTd._PP_CODE.Name].ToString();
                    txtShortDescription.Text = oTable.Rows[0][PosProductsTd._PP_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = oTable.Rows[0][PosProductsTd._PP_LONGDESC.Name].ToString();
                    ddlStatus.SelectedValue = oTable.Rows[0][PosProductsTd._PP_STATUS.Name].ToString();
                    // The group and main group codes are read from the product row under the group
                    // tables' column names.
                    ddlGroup.SelectedValue = oTable.Rows[0][PosProdGroupsTd._PPG_CODE.Name].ToString();
                    ddlMainGroup.SelectedValue = oTable.Rows[0][PosMainGroupsTd._PMG_CODE.Name].ToString();

                    DataFieldCollection p1 = new DataFieldCollection();
                    p1.Add(PosProductsTd._PP_CODE, oTable.Rows[0][PosProductsTd._PP_CODE.Name].DBToDecimal());

                    // The product's card application comes from its card action link. Only the
                    // first row's APP_ID is selected.
                    _Result = PosProductsXCardActions.ListApplicationByProductId(LocalInstance.ConnectionInfo, p1);

                    if (_Result.IsValid)
                    {
                        oApp = (DataTable)_Result.ReturnObject;
                        if(oApp.Rows.Count > 0)
                            ddlCardApplicationAction.SelectedValue = oApp.Rows[0]["APP_ID"].ToString();
                    }

                    DataFieldCollection p2 = new DataFieldCollection();
                    p2.Add(RechargeProductsXApplicationsTd._PP_CODE, oTable.Rows[0][PosProductsTd._PP_CODE.Name].DBToDecimal());

                    // Asks for page 1 with 10 rows. Only the first row's APP_ID selects the
                    // recharge application.
                    _Result = RechargeProductsXApplications.List(LocalInstance.ConnectionInfo, p2, 1, 10);

                    if (_Result.IsValid)
                    {
                        // This list returns a Data wrapper rather than a bare DataTable, so the
                        // table is taken from its dataTable member.
                        oRecharge = ((Data)_Result.ReturnObject).dataTable;

                        if (oRecharge.Rows.Count > 0)
                            ddlRechargeApplication.SelectedValue = oRecharge.Rows[0]["APP_ID"].ToString();
                    }

                    // The stored price is parsed with DBCulture, written with two decimals in
                    // gCultureInfo, and then regrouped by FormataValor. For example, 1234.5 in a
                    // culture with "," as decimal and "." as group gives "1234,50", then "123450",
                    // then "1.234,50".
                    txtPrice.Text = FormataValor(ToDecimal(oTable.Rows[0][PosProductsTd._PP_PRICE.Name], new CultureInfo(LocalInstance.ValidatedSettings.DBCulture)).ToString("F", gCultureInfo));
                    txtSellMinValue.Text = oTable.Rows[0][PosProductsTd._PP_MINSELLQTY.Name].ToString();
                    txtSellMaxValue.Text = oTable.Rows[0][PosProductsTd._PP_MAXSELLQTY.Name].ToString();
                    // These grid loads read the product code from txtID, which is why txtID is
                    // filled above before they run.
                    LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                    DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                    pnlTabs.Visible = true;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.CloseWindow);
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(_Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Removes every "/", "," and "." and treats the last two remaining digits as decimals. The
        /// digits before them are split into groups of three from the right, with gCultureInfo's
        /// separators. Length selects the branch.
        /// </summary>
        private string FormataValor(string pField)
        {
            string pFormatado = string.Empty;

            // Each Replace removes every occurrence, so the repeated calls change nothing further.
            // Only digits and any other characters remain.
            string pValor = pField.Replace("/", "").Replace("/", "").Replace(",", "").Replace(".", "").Replace(".", "").Replace(".", "").Replace(".", "");

            int tamvalor = pValor.Length;

            // One or two characters are taken as the whole part with "00" added. For example, "5"
            // gives "5" plus the decimal separator plus "00", and an empty input gives the
            // separator plus "00".
            if (tamvalor <= 2)
            {
                pFormatado = pValor + gCultureInfo.NumberFormat.NumberDecimalSeparator + "00";
            }
            if (tamvalor > 2 && tamvalor <= 5)
            {
                // Three to five characters are split into whole part and two decimals. For
                // example, "1250" gives "12", the separator and "50".
                pFormatado = pValor.Substring(0, tamvalor - 2) + gCultureInfo.NumberFormat.NumberDecimalSeparator + pValor.Substring(tamvalor - 2, 2);
            }
            if (tamvalor >= 6 && tamvalor <= 8)
            {
                // Six to eight characters get one group separator. For example, "123450" gives
                // "1", group separator, "234", decimal separator, "50".
                pFormatado = pValor.Substring(0, tamvalor - 5) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + pValor.Substring(tamvalor - 2, 2);
            }
            if (tamvalor >= 9 && tamvalor <= 11)
            {
                pFormatado = pValor.Substring(0, tamvalor - 8) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 8, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + pValor.Substring(tamvalor - 2, 2);
            }
            if (tamvalor >= 12 && tamvalor <= 14)
            {
                pFormatado = pValor.Substring(0, tamvalor - 11) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 11, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 8, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + pValor.Substring(tamvalor - 2, 2);
            }
            if (tamvalor >= 15 && tamvalor <= 17)
            {
                pFormatado = pValor.Substring(0, tamvalor - 14) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 14, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 11, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 8, 3) + gCultureInfo.NumberFormat.NumberGroupSeparator + pValor.Substring(tamvalor - 5, 3) + gCultureInfo.NumberFormat.NumberDecimalSeparator + pValor.Substring(tamvalor - 2, 2);
            }
            // Input longer than 17 characters matches no branch, so the result is an empty string.
            return pFormatado;
        }

        /// <summary>
        /// Converts a value to decimal. Null and DBNull give 0, and a boxed decimal is returned as
        /// it is. Anything else is parsed from its string with NumberStyles.Any, using the given
        /// culture or gCultureInfo when none is given. Unparsable text also gives 0.
        /// </summary>
        private decimal ToDecimal(object pObject, CultureInfo pCulture = null)
        {
            decimal val;
            if ((pObject == null) || (pObject == DBNull.Value))
                return 0;
            else if (pObject.GetType() == typeof(decimal))
            {
                return (decimal)pObject;
            }
            else if (decimal.TryParse(pObject.ToString(), NumberStyles.Any, pCulture == null ? gCultureInfo.NumberFormat : pCulture.NumberFormat, out val))
            {
                return val;
            }
            else
                return 0;
        }

        /// <summary>
        /// Builds every parameter set from the form, then either updates the product, when
        /// hidRowEditId is above 0, or inserts it. After an update it redirects to the list; after
        /// an insert it reloads the form in edit mode.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult _Result;
            bool insert = false;

            DataFieldCollection productParams = new DataFieldCollection();

            productParams.Add(PosProductsTd._PP_SHORTDESC, txtShortDescription.Text);
            productParams.Add(PosProductsTd._PP_LONGDESC, txtLongDescription.Text);

            // The "-1" placeholder value is sent as null rather than as a code. The same rule
            // applies to the group and main group below.
            if (ddlStatus.SelectedValue.ToString() != "-1")
                productParams.Add(PosProductsTd._PP_STATUS, ddlStatus.SelectedValue.ToString());
            else
                productParams.Add(PosProductsTd._PP_STATUS, null);

            // The registration date and user are overwritten on every save, updates included.
            productParams.Add(PosProductsTd._PP_REGDATE, DateTime.Now);
            productParams.Add(PosProductsTd._PP_REGUSER, SessionUser.TruncName);

            if (ddlGroup.SelectedValue.ToString() != "-1")
                productParams.Add(PosProductsTd._PPG_CODE, ddlGroup.SelectedValue.ToString().DBToDecimal());
            else
                productParams.Add(PosProductsTd._PPG_CODE, null);

            if (ddlMainGroup.SelectedValue.ToString() != "-1")
                productParams.Add(PosProductsTd._PMG_CODE, ddlMainGroup.SelectedValue.ToString().DBToDecimal());
            else
                productParams.Add(PosProductsTd._PMG_CODE, null);


            // A blank quantity box sends an explicit null, and any other text goes through
            // DBToDecimal.
            if (!string.IsNullOrEmpty(txtSellMaxValue.Text.Trim()))
                productParams.Add(PosProductsTd._PP_MAXSELLQTY, txtSellMaxValue.Text.DBToDecimal());
            else
                productParams.Add(PosProductsTd._PP_MAXSELLQTY, null);

            if (!string.IsNullOrEmpty(txtSellMinValue.Text.Trim()))
                productParams.Add(PosProductsTd._PP_MINSELLQTY, txtSellMinValue.Text.DBToDecimal());
            else
                productParams.Add(PosProductsTd._PP_MINSELLQTY, null);

            // Unlike the quantities, a blank price adds no price field at all. A typed price is
            // parsed with gCultureInfo, matching the client mask's separators.
            if (!string.IsNullOrEmpty(txtPrice.Text.Trim()))
                productParams.Add(PosProductsTd._PP_PRICE, ToDecimal(txtPrice.Text, null));
            
        

            // Card action record for this product. Its description is the product's short
            // description and its status is always "A".
            DataFieldCollection productParamsCardApplicationAction = new DataFieldCollection();
            
            productParamsCardApplicationAction.Add(PosCardActionsTd._PCA_DESC, txtShortDescription.Text);
            productParamsCardApplicationAction.Add(PosCardActionsTd._PCA_REGDATE, ((DateTime)DateTime.Now).DBToDateTime());           
            productParamsCardApplicationAction.Add(PosCardActionsTd._PCA_REGUSER, ((string)SessionUser.Name).DBToString());
            productParamsCardApplicationAction.Add(PosCardActionsTd._PCA_STATUS, "A");

            List<DataFieldCollection> applicationProductParams = new List<DataFieldCollection>();
            DataFieldCollection applicationProductParam = new DataFieldCollection();

            // The issuer comes from the POSSYSTEM/ISS_ID system parameter and is used for both the
            // card application link and the recharge link.
            string _pIssuer = Select.SystemParameter("POSSYSTEM", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.ToString();
            applicationProductParam.Add(PosCardActionsXApplicationsTd._ISS_ID, _pIssuer);
            // The value is split on '-' and the first part is kept. A value of "7" stays "7",
            // while the "-1" placeholder splits into "" and "1", so an empty string is sent as
            // APP_ID.
            string[] _pAppId = ddlCardApplicationAction.SelectedValue.DBToString().Split('-');
            applicationProductParam.Add(PosCardActionsXApplicationsTd._APP_ID, _pAppId[0]);
            applicationProductParams.Add(applicationProductParam);

            // A one-element list. Its collection stays empty on insert and receives only the
            // product code on update.
            List<DataFieldCollection> productCardActionParams = new List<DataFieldCollection>();
            DataFieldCollection productCardActionParam = new DataFieldCollection();
            productCardActionParams.Add(productCardActionParam);

            DataFieldCollection rechargeProductParam = new DataFieldCollection();
            DataTable productCardActions = new DataTable();

            // Same first-part rule as the card application, applied after trimming the selected
            // value.
            string[] _pRechargeApp = ddlRechargeApplication.SelectedValue.DBToString().Trim().Split('-');
            rechargeProductParam.Add(RechargeProductsXApplicationsTd._APP_ID, _pRechargeApp[0]);
            rechargeProductParam.Add(RechargeProductsXApplicationsTd._ISS_ID, _pIssuer);

            // A hidden code above 0 means edit mode; the "0" set in insert mode takes the else
            // branch.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // The same product code goes into all four collections, so Update can address the
                // product and each of its linked rows.
                productParams.Add(PosProductsTd._PP_CODE, hidRowEditId.Value.DBToDecimal());
                productParamsCardApplicationAction.Add(PosProductsTd._PP_CODE, hidRowEditId.Value.DBToDecimal());
                productCardActionParam.Add(PosProductsXCardActionsTd._PP_CODE, hidRowEditId.Value.DBToDecimal());
                rechargeProductParam.Add(RechargeProductsXApplicationsTd._PP_CODE, hidRowEditId.Value.DBToDecimal());

                // Looks up the product's existing card action. When one is found, its PCA_CODE is
                // added to the card action and to every application link so they point at that
                // row; when none is found, no PCA_CODE is added.
                _Result = PosProductsXCardActions.ListApplicationByProductId(LocalInstance.ConnectionInfo, productCardActionParam);
                
                if (_Result.IsValid && ((DataTable)_Result.ReturnObject).Rows.Count > 0)
                {
                    productCardActions = (DataTable)_Result.ReturnObject;
                    productParamsCardApplicationAction.Add(PosCardActionsTd._PCA_CODE, productCardActions.Rows[0]["PCA_CODE"].DBToDecimal());

                    foreach (DataFieldCollection applicationParam in applicationProductParams)
                    {
                        applicationParam.Add(PosCardActionsXApplicationsTd._PCA_CODE, productCardActions.Rows[0]["PCA_CODE"].DBToDecimal());
                    }
                }

                _Result = PosProducts.Update(LocalInstance.ConnectionInfo, productParams, productParamsCardApplicationAction, applicationProductParams, productCardActionParams, rechargeProductParam);
                // This flag is set only on the update path. Below, it selects the redirect to the
                // product list.
                insert = true;
            }
            else
            {
                // On insert these six fields receive the fixed value 1. Nothing on this form edits them.
                productParams.Add(PosProductsTd._PP_CERTIFICATE, 1);
                productParams.Add(PosProductsTd._PP_CURRSTOCKQTY, 1);
                productParams.Add(PosProductsTd._PP_DISCOUNT, 1);
                productParams.Add(PosProductsTd._PP_MINSTOCKQTY, 1);
                productParams.Add(PosProductsTd._PP_OPENPRESET, 1);
                productParams.Add(PosProductsTd._PP_MAXSTOCKQTY, 1);

                // An empty default PVC code stops the insert with an alert before anything is
                // written.
                if (string.IsNullOrEmpty(SystemParameters.PVCDEFAULTCODE))
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("DefaultPvcCodeNotSet").ToString(), BaseMaster.JavaScriptAlertType.CloseWindow);
                    return;
                }

                productParams.Add(PosProductsTd._PVC_CODE, SystemParameters.PVCDEFAULTCODE);
                // Insert receives the same five collections as Update, without any product or card
                // action codes.
                _Result = PosProducts.Insert(LocalInstance.ConnectionInfo, productParams, productParamsCardApplicationAction, applicationProductParams, productCardActionParams, rechargeProductParam);
            }

            if (_Result.IsValid)
            {
                // True only after an update, which leaves for Pos_Products_List.aspx. After an
                // insert the user stays on the form.
                if (insert)
                    Response.Redirect("Pos_Products_List.aspx");
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_Result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.GoTo);
                    // The new product code is read from the first child operation result, stored
                    // in both places, and PrepareToUpdate reloads the form in edit mode with the
                    // tabs visible.
                    gRowEditId = _Result.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.DBToString();
                    PrepareToUpdate();
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(_Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }
        #endregion

        #region Postback Events

        /// <summary>
        /// Every request, postbacks included, goes through Interface_LoadPage before any button
        /// handler runs.
        /// </summary>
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
            GoBackPage();
        }

        #region Tabs

        #region Locations

        /// <summary>
        /// Links the selected location to the current product unless that pair already exists. It
        /// then refreshes the grid on page 1.
        /// </summary>
        protected void LocationXProducts_btnInsert_Click(object sender, EventArgs e)
        {
            decimal articleTypeSchemeId;
            decimal schemeCode;
            bool insertArticlesForSchemes = true;
            DataFieldCollection _parameter;
            OperationResult _result;

            if (ddlLocation.SelectedValue != "-1")
            {
                insertArticlesForSchemes = true;
                // The product code comes from txtID, which is filled only in edit mode, when this
                // tab is visible.
                schemeCode = Convert.ToDecimal(txtID.Text.Trim());
                articleTypeSchemeId = Convert.ToDecimal(ddlLocation.SelectedValue);

                _parameter = new DataFieldCollection();
                _parameter.Add(PosLocationsXPosProductsTd._PL_CODE, articleTypeSchemeId);
                _parameter.Add(PosLocationsXPosProductsTd._PP_CODE, schemeCode);

                // Any row returned for this location and product pair marks it as a duplicate, and
                // the AlreadyExists alert is shown instead.
                if (((Data)PosLocationsXProducts.List(LocalInstance.ConnectionInfo, _parameter, 1, 10).ReturnObject).dataTable.Rows.Count > 0)
                    insertArticlesForSchemes = false;

                if (insertArticlesForSchemes)
                {
                    // The same collection is cleared and refilled with the same two codes under
                    // the PosLocationsXProductsTd keys before inserting.
                    _parameter.Clear();
                    _parameter.Add(PosLocationsXProductsTd._PL_CODE, articleTypeSchemeId);
                    _parameter.Add(PosLocationsXProductsTd._PP_CODE, schemeCode);
                    _result = PosLocationsXProducts.Insert(LocalInstance.ConnectionInfo, _parameter);

                    if (_result.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.GoTo);
                        gRowEditId = schemeCode;
                        LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), BaseMaster.JavaScriptAlertType.CloseWindow);
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ConditionNotSelected").ToString(), BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        protected void LocationXProducts_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Handles the grid's "DeleteRow" command. The command argument carries the location code,
        /// and it is deleted together with the product code from txtID.
        /// </summary>
        protected void LocationXProducts_Interface_grdPos_LocationsXProducts_RowCommand(System.Object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            decimal articleTypeSchemeId;
            OperationResult _result;
            DataFieldCollection _parameter;

            if (e.CommandName == "DeleteRow")
            {
                _result = new OperationResult();
                decimal schemeCode = Convert.ToDecimal(txtID.Text.Trim());

                // If the argument does not parse as a decimal, no delete is attempted. An
                // exception carrying "REGISTER_NON_EXISTS" is recorded on the result instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out articleTypeSchemeId))
                {
                    _parameter = new DataFieldCollection();
                    _parameter.Add(PosLocationsXProductsTd._PL_CODE, articleTypeSchemeId);
                    _parameter.Add(PosLocationsXProductsTd._PP_CODE, schemeCode);
                    _result = PosLocationsXProducts.Delete(LocalInstance.ConnectionInfo, _parameter);
                }
                else
                    _result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                if (_result.IsValid)
                {
                    // The grid is reloaded on page 1 before the alert is raised.
                    LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.GoTo);
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
                }
            }
        }

        /// <summary>
        /// Adds a localized confirm prompt to each data row's delete button, and hides the first
        /// cell of every row.
        /// </summary>
        protected void LocationXProducts_Interface_grdPos_LocationsXProducts_RowDataBound(System.Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.ImageButton imbDelete = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbDelete");
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
            // Outside the DataRow test, so header and footer rows lose their first cell too, which
            // keeps the columns aligned.
            e.Row.Cells[0].Visible = false;
        }

        /// <summary>
        /// Marks the page as having a grid, loads the header and, on the first request only, fills
        /// the location list and its grid.
        /// </summary>
        private void LocationXProducts_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LocationXProducts_LoadComboLocations();
                    LocationXProducts_Interface_LoadPos_LocationsXProductsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Fills the location list with PosLocations.ActiveList results behind the "-1"
        /// placeholder. Errors become a window-closing alert.
        /// </summary>
        private void LocationXProducts_LoadComboLocations()
        {
            try
            {
                ddlLocation.Items.Clear();
                ddlLocation.AppendDataBoundItems = true;
                ddlLocation.DataValueField = PosLocationsTd._PL_CODE.Name;
                ddlLocation.DataTextField = PosLocationsTd._PL_SHORTDESC.Name;
                ddlLocation.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlLocation.DataSource = (DataTable)PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                ddlLocation.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Loads the location grid at page 1.
        /// </summary>
        private void LocationXProducts_Interface_LoadPos_LocationsXProductsList()
        {
            LocationXProducts_Interface_LoadPos_LocationsXProductsList(1);
        }
        /// <summary>
        /// Lists the product's locations for the requested page, binds the grid and passes the
        /// paging data to Wuc_Paginacao.
        /// </summary>
        private void LocationXProducts_Interface_LoadPos_LocationsXProductsList(int pPage)
        {
            OperationResult _result = new OperationResult();
            DataFieldCollection _parameter;
            Data _data;
            // The product code is read from txtID, so this must run after PrepareToUpdate has
            // filled it.
            decimal schemeCode = (txtID.Text.Trim()).DBToDecimal();

            _parameter = new DataFieldCollection();
            _parameter.Add(PosLocationsXPosProductsTd._PP_CODE, schemeCode);
            // The page size comes from the validated settings.
            _result = PosLocationsXProducts.List(LocalInstance.ConnectionInfo, _parameter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (_result.IsValid)
            {
                _data = (Data)_result.ReturnObject;
                grdPos_LocationsXProducts.DataSource = _data.dataTable;
                grdPos_LocationsXProducts.DataBind();
                Wuc_Paginacao.Paging(_data.paging);
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Reloads the location grid at Wuc_Paginacao's current page.
        /// </summary>
        public void LocationXProducts_Interface_PopulateSource(Data.Paging paging)
        {
            LocationXProducts_Interface_LoadPos_LocationsXProductsList(Wuc_Paginacao.atualpage);
        }

        #endregion

        #region Conditions

        /// <summary>
        /// Links the selected condition to the current product unless the product already has it.
        /// It refreshes the condition grid on success.
        /// </summary>
        protected void DeviceXCodition_btnInsert_Click(object sender, EventArgs e)
        {
            decimal conditionCode;
            decimal schemeCode;
            bool insertArticlesForSchemes = true;
            DataFieldCollection _parameter;
            Transaction _Transaction;
            OperationResult _result;

            if (ddlCondition.SelectedValue != "-1")
            {
                insertArticlesForSchemes = true;
                // A Transaction over a database created from the connection info is passed to
                // PosProductsXPosProdConditions.Insert.
                _Transaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                schemeCode = Convert.ToDecimal(txtID.Text.Trim());
                conditionCode = Convert.ToDecimal(ddlCondition.SelectedValue);

                _parameter = new DataFieldCollection();
                _parameter.Add(PosProductsXPosProdConditionsTd._PP_CODE, schemeCode);
                _parameter.Add(PosProductsXPosProdConditionsTd._PPC_CODE, conditionCode);

                // Compares the selected condition code with each row of the first page, ten rows,
                // listed for this product. A match marks it as a duplicate.
                foreach (DataRow dr in ((Data)PosProductsXPosProdConditions.ListByPosProductId(LocalInstance.ConnectionInfo, _parameter, 1, 10).ReturnObject).dataTable.Rows)
                {
                    if (ddlCondition.SelectedValue.DBToDecimal() == dr["PPC_CODE"].DBToDecimal())
                    {
                        insertArticlesForSchemes = false;
                        break;
                    }
                }

                if (insertArticlesForSchemes)
                {
                    // The collection used for the listing already holds both the product code and
                    // the condition code, and is reused for the insert.
                    _result = PosProductsXPosProdConditions.Insert(LocalInstance.ConnectionInfo, _Transaction, _parameter);

                    if (_result.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.GoTo);
                        DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), BaseMaster.JavaScriptAlertType.CloseWindow);
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ConditionNotSelected").ToString(), BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Handles "DeleteRow" on the condition grid. It deletes the pair made of the product code
        /// in txtID and the condition code from the command argument.
        /// </summary>
        protected void DeviceXCodition_grdPos_DeviceXDeviceConditions_RowCommand(System.Object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            decimal conditionCode;
            OperationResult _result;
            DataFieldCollection _parameter;

            if (e.CommandName == "DeleteRow")
            {
                _result = new OperationResult();
                decimal schemeCode = Convert.ToDecimal(txtID.Text.Trim());

                // An argument that does not parse as a decimal skips the delete. An exception
                // carrying "REGISTER_NON_EXISTS" is recorded on the result instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out conditionCode))
                {
                    _parameter = new DataFieldCollection();
                    _parameter.Add(PosProductsXPosProdConditionsTd._PP_CODE, schemeCode);
                    _parameter.Add(PosProductsXPosProdConditionsTd._PPC_CODE, conditionCode);
                    _result = PosProductsXPosProdConditions.Delete(LocalInstance.ConnectionInfo, _parameter);
                }
                else
                    _result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                if (_result.IsValid)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.GoTo);
                    gRowEditId = schemeCode;
                    DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
                }
            }
        }

        /// <summary>
        /// Same as the location grid: adds a confirm prompt to data rows and hides the first cell
        /// in every row, header and footer included.
        /// </summary>
        protected void DeviceXCodition_grdPos_DeviceXDeviceConditions_RowDataBound(System.Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.ImageButton imbDelete = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbDelete");
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
            e.Row.Cells[0].Visible = false;
        }

        protected void DeviceXCodition_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Marks the page as having a grid, loads the header and, on the first request only, fills
        /// the condition list and its grid.
        /// </summary>
        private void DeviceXCodition_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    DeviceXCodition_LoadComboCondition();
                    DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Loads the condition grid at page 1.
        /// </summary>
        private void DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList()
        {
            DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList(1);
        }
        /// <summary>
        /// Lists the product's conditions for the requested page and binds them. The paging data
        /// goes to Uc_Paginacao1, the second pager.
        /// </summary>
        private void DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList(int pPage)
        {
            OperationResult _result = new OperationResult();
            DataFieldCollection _parameter = new DataFieldCollection();
            Data _data;
            // The product code is parsed from txtID with Convert.ToDecimal, so it relies on the
            // code that PrepareToUpdate puts there.
            decimal schemeCode = Convert.ToDecimal(txtID.Text.Trim());
            _parameter.Add(PosProductsXPosProdConditionsTd._PP_CODE, schemeCode);
            _result = PosProductsXPosProdConditions.ListByPosProductId(LocalInstance.ConnectionInfo, _parameter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (_result.IsValid)
            {
                _data = (Data)_result.ReturnObject;
                grdPos_DeviceXDeviceConditions.DataSource = _data.dataTable;
                grdPos_DeviceXDeviceConditions.DataBind();
                Uc_Paginacao1.Paging(_data.paging);
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(_result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.CloseWindow);
            }
        }

        /// <summary>
        /// Fills the condition list from an unfiltered query behind the "-1" placeholder. It has no
        /// try/catch, so an exception reaches the caller's handler, which is Interface_LoadPage on
        /// the first request.
        /// </summary>
        private void DeviceXCodition_LoadComboCondition()
        {
            DataFieldCollection _parameter = new DataFieldCollection();
            ddlCondition.Items.Clear();
            ddlCondition.AppendDataBoundItems = true;
            ddlCondition.DataValueField = PosProductsConditionsTd._PPC_CODE.Name;
            // The text column is named by a literal rather than through PosProductsConditionsTd.
            ddlCondition.DataTextField = "PPC_DESCRIPTION";
            ddlCondition.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlCondition.DataSource = (DataTable)PosProductsConditions.List(LocalInstance.ConnectionInfo, _parameter).ReturnObject;
            ddlCondition.DataBind();
        }

        /// <summary>
        /// Reloads the condition grid at page 1.
        /// </summary>
        protected void DeviceXCodition_btnFilter_Click(object sender, EventArgs e)
        {
            DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList();
        }

        #endregion

        #endregion
        #endregion

        #region IPaging Members

        /// <summary>
        /// The one IPaging implementation for two pagers. It refreshes both grids, each at its own
        /// pager's current page, so neither grid falls back to page 1 when the other pages.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            LocationXProducts_Interface_LoadPos_LocationsXProductsList(Wuc_Paginacao.atualpage);
            DeviceXCodition_Interface_LoadPos_DeviceXDeviceConditionsList(Uc_Paginacao1.atualpage);
        }

        #endregion
    }
}
