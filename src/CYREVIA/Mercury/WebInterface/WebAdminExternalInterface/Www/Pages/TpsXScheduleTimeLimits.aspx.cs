/*
 * Admin page that links one transport provider store, identified by the TPS_ID query-string value,
 * to pairs of a schedule time limit and a scheduled hours group, and lets the user list, add, edit
 * and delete those links. On the first request it fills both dropdowns and binds the grid for the
 * paging control's current page. The hidden field hidTpsStlId holds the edit state: when empty the
 * next save is an insert, and when set the save carries that row id. Grid commands either fill the
 * form for editing or delete a row, and a successful save or delete clears the form and rebinds
 * the grid. The page implements IPaging so the paging control can ask it to rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TranspProviderStoreXScheduleTimeLimitsForm : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        /// <summary>
        /// Id of the row being edited, taken from the EditRow command argument;
        /// Interface_SaveRegister sends it only when it is non-empty, so clearing it turns the next
        /// save back into an insert.
        /// </summary>
        protected HiddenField hidTpsStlId;
        /// <summary>
        /// Copied from the query string each time the list loads with a TPS_ID, and read by
        /// btnBack_Click to build the return URL.
        /// </summary>
        protected HiddenField hidTpsId;
        protected Literal litScheduleTimeLimits;
        protected DropDownList ddlScheduleTimeLimits;        
        protected HtmlGenericControl pScheduleTimeLimits;       
        protected Literal litScheduledHoursGroup;
        protected DropDownList ddlScheduledHoursGroup;
        protected HtmlGenericControl pScheduledHoursGroup;
        protected Button btnInsert;
        protected Button btnBack;
        protected Button btnUpate;
        protected Button btnCancel;
        protected GridView grdTpsXScheduleTimeLimits;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #region [Interface]

        /// <summary>
        /// Rebuilds the dropdown from scratch: Clear prevents duplicate items on repeated calls,
        /// the "-1" placeholder goes first, and the bound rows follow it. The returned object is
        /// cast straight to DataTable without checking the result.
        /// </summary>
        private void LoadComboScheduleTimeLimits()
        {
            this.ddlScheduleTimeLimits.Items.Clear();
            // Without AppendDataBoundItems, DataBind would discard the placeholder added below;
            // "-1" is the sentinel that Interface_SaveRegister and Interface_ClearFields rely on.
            this.ddlScheduleTimeLimits.AppendDataBoundItems = true;
            this.ddlScheduleTimeLimits.DataTextField = ScheduleTimeLimitsTd._STL_DESC.Name;
            this.ddlScheduleTimeLimits.DataValueField = ScheduleTimeLimitsTd._STL_ID.Name;
            this.ddlScheduleTimeLimits.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlScheduleTimeLimits.DataSource = (System.Data.DataTable)(CYREVIA.Mercury.DataObjects.ScheduleTimeLimits.List(LocalInstance.ConnectionInfo)).ReturnObject;
            this.ddlScheduleTimeLimits.DataBind();
        }

        /// <summary>
        /// Same pattern as LoadComboScheduleTimeLimits, using SHOG_DESC as the text and SHOG_ID as
        /// the value, with the same "-1" placeholder first.
        /// </summary>
        private void LoadComboScheduleHoursGroup()
        {
            this.ddlScheduledHoursGroup.Items.Clear();
            this.ddlScheduledHoursGroup.AppendDataBoundItems = true;
            this.ddlScheduledHoursGroup.DataTextField = ScheduledHoursGroupTd._SHOG_DESC.Name;
            this.ddlScheduledHoursGroup.DataValueField = ScheduledHoursGroupTd._SHOG_ID.Name;
            this.ddlScheduledHoursGroup.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlScheduledHoursGroup.DataSource = (System.Data.DataTable)(CYREVIA.Mercury.DataObjects.ScheduledHoursGroup.List(LocalInstance.ConnectionInfo)).ReturnObject;
            this.ddlScheduledHoursGroup.DataBind();
        }
        
        /// <summary>
        /// Rebinds at the paging control's current page, so a reload after a save or delete keeps
        /// the user on the same page.
        /// </summary>
        private void Interface_LoadTpsXScheduleTimeLimits()
        {
            this.Interface_LoadTpsXScheduleTimeLimits(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Lists only the rows for the TPS_ID in the query string, one page at a time, with the
        /// page size taken from settings. On success it binds the grid, passes the paging data to
        /// the paging control and returns the buttons to insert mode. It does not reset the
        /// dropdowns, so callers that need a blank form call Interface_ClearFields as well. With no
        /// TPS_ID it shows an alert and leaves the grid unbound.
        /// </summary>
        private void Interface_LoadTpsXScheduleTimeLimits(int pPage)
        {
            CYREVIA.Mercury.DataObjects.OperationResult oResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection oDFCol = new CYREVIA.Mercury.DataObjects.DataFieldCollection();

            if (!string.IsNullOrEmpty(Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name]))
            {
                if (Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name] != null)
                    hidTpsId.Value = Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name].ToString();

                oDFCol.Add(TpsxScheduleTimeLimitsTd._TPS_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name]));                
                oResult = TpsXScheduleTimeLimits.List(LocalInstance.ConnectionInfo, oDFCol, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (oResult.IsValid)
                {
                    CYREVIA.Framework.DataBase.Data resultData = (CYREVIA.Framework.DataBase.Data)oResult.ReturnObject;
                    this.grdTpsXScheduleTimeLimits.DataSource = resultData.dataTable;
                    this.grdTpsXScheduleTimeLimits.DataBind();
                    Wuc_Paginacao1.Paging(resultData.paging);

                    // After every successful reload the form is back in insert mode, even if a row
                    // was being edited.
                    this.hidTpsStlId.Value = string.Empty;
                    btnInsert.Visible = true;
                    btnBack.Visible = true;
                    btnUpate.Visible = false;
                    btnCancel.Visible = false;
                }
                else
                {
                    MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(this.GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Runs on every request. The script, the grid and validation flags, the header and the
        /// PageIni() onload call are registered each time.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/TransportProvider/TpsXScheduleTimeLimits.js");

                this.HasGrid = true;
                this.HasValidation = true;

                this.LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // The dropdowns are filled only on the first request. Reloading them on a postback
                // would clear their items before the button handlers read SelectedValue.
                if (!Page.IsPostBack)
                {
                    this.LoadComboScheduleTimeLimits();
                    this.LoadComboScheduleHoursGroup();

                    this.Interface_LoadTpsXScheduleTimeLimits();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Returns the form to insert mode. Setting SelectedValue to "-1" works only because both
        /// combo loaders add that placeholder item.
        /// </summary>
        private void Interface_ClearFields()
        {
            this.hidTpsStlId.Value = string.Empty;

            this.ddlScheduleTimeLimits.SelectedValue = "-1";
            this.ddlScheduledHoursGroup.SelectedValue = "-1";

            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }

        /// <summary>
        /// Serves both insert and update; the mode comes from whether hidTpsStlId is set, not from
        /// which button was clicked. For example, with hidTpsStlId "15", a time-limit selection "3"
        /// and no hours group selected, the collection holds TPSSTL_ID 15, TPS_ID, STL_ID "3",
        /// SHOG_ID null, status "A", the current time and the session user.
        /// </summary>
        private void Interface_SaveRegister()
        {
            decimal nTpsId = 0;
            OperationResult oResult = new OperationResult();
            DataFieldCollection oDFCol = new DataFieldCollection();

            try
            {
                /* BUSCA DO TPS_ID PARAMETRO(req querystring) */
                if (!string.IsNullOrEmpty(Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name]))
                {
                    nTpsId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString[TpsxScheduleTimeLimitsTd._TPS_ID.Name]);

                    /* TPSSTL_ID ENVIAR SE FOR ALTERAÇÃO */
                    if (!string.IsNullOrEmpty(this.hidTpsStlId.Value))
                    {
                        oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidTpsStlId.Value));
                    }

                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPS_ID, nTpsId);
                    
                    // The placeholder "-1" is stored as null rather than sent as an id.
                    if (this.ddlScheduleTimeLimits.SelectedValue != "-1")
                    {
                        oDFCol.Add(TpsxScheduleTimeLimitsTd._STL_ID, this.ddlScheduleTimeLimits.SelectedValue);
                    }
                    else
                    {
                        oDFCol.Add(TpsxScheduleTimeLimitsTd._STL_ID, null);
                    }

                    if (this.ddlScheduledHoursGroup.SelectedValue != "-1")
                    {
                        oDFCol.Add(TpsxScheduleTimeLimitsTd._SHOG_ID, this.ddlScheduledHoursGroup.SelectedValue);
                    }
                    else
                    {
                        oDFCol.Add(TpsxScheduleTimeLimitsTd._SHOG_ID, null);
                    }

                    // Every save writes status "A" and stamps the registration date and user,
                    // including on an update.
                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_STATUS, "A");
                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, DateTime.Now);
                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, SessionUser.TruncName);

                    oResult = TpsXScheduleTimeLimits.SaveRegister(oDFCol, LocalInstance.ConnectionInfo);

                    if (oResult.IsValid == true)
                    {
                        MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                        // Clearing comes before the reload because the reload resets the buttons
                        // and hidden field but not the dropdown selections.
                        this.Interface_ClearFields();
                        this.Interface_LoadTpsXScheduleTimeLimits();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(this.GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        
        #endregion

        #region [Pagelife]

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion

        #region [Botões]

        /// <summary>
        /// Behaves the same as btnUpdate_Click; only button visibility separates the two modes.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // hidTpsId is set only when the list loaded with a TPS_ID present, so otherwise
            // RowEditId is sent empty.
            Response.Redirect("TransportProviderStoreForm.aspx" + "?RowEditId=" + hidTpsId.Value);
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            this.Interface_ClearFields();
        }

        #endregion        

        #region [Grid]

        /// <summary>
        /// EditRow expects the argument "tpsstlId;stlId;shogId", for example "15;3;7". Because
        /// empty entries are removed, "15;;7" splits into 2 parts and the command is ignored.
        /// DeleteRow expects a single TPSSTL_ID.
        /// </summary>
        protected void grdTpsXScheduleTimeLimits_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditRow")
            {
                string sGetValOfCommandArguments = e.CommandArgument.ToString();
                string[] oGetValOfCommandArguments = sGetValOfCommandArguments.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                if (oGetValOfCommandArguments.Length == 3)
                {
                    hidTpsStlId.Value= oGetValOfCommandArguments[0].ToString();
                    ddlScheduleTimeLimits.SelectedValue = oGetValOfCommandArguments[1].ToString();
                    ddlScheduledHoursGroup.SelectedValue = oGetValOfCommandArguments[2].ToString();

                    // Hides insert and back while editing, so a save or cancel is needed before
                    // leaving edit mode.
                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;

                    ddlScheduleTimeLimits.Focus();
                }
            }
            else if (e.CommandName == "DeleteRow")
            {
                CYREVIA.Mercury.DataObjects.OperationResult oResult = new CYREVIA.Mercury.DataObjects.OperationResult();
                CYREVIA.Mercury.DataObjects.DataFieldCollection oDFCol = new CYREVIA.Mercury.DataObjects.DataFieldCollection();

                decimal nRowEditTpsStlId;
                // If the argument cannot be parsed, Delete is not called. The REGISTER_NON_EXISTS
                // exception is stored on the result instead, and the checks below report that
                // result.
                if (decimal.TryParse(e.CommandArgument.ToString(), out nRowEditTpsStlId))
                {
                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_ID, nRowEditTpsStlId);
                    // The delete also sends the current time and the session user along with the
                    // row id.
                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, DateTime.Now);
                    oDFCol.Add(TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, SessionUser.TruncName);
                    oResult = TpsXScheduleTimeLimits.Delete(oDFCol, LocalInstance.ConnectionInfo);
                }
                else
                {
                    oResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (oResult.IsValid == true)
                {
                    // Clearing the form also cancels any edit in progress, so a deleted row's id
                    // cannot stay in hidTpsStlId.
                    this.Interface_ClearFields();
                    this.Interface_LoadTpsXScheduleTimeLimits();
                    MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// On data rows only, attaches a browser confirm to the imbDelete button. If the user
        /// declines, the click returns false and the DeleteRow postback is not sent.
        /// </summary>
        protected void grdTpsXScheduleTimeLimits_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton btnImgDelete = (ImageButton)e.Row.FindControl("imbDelete");
                btnImgDelete.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        #endregion

        #region [Paginacao]

        /// <summary>
        /// Called by the paging control through IPaging. It ignores the paging argument and reads
        /// the page from the control's atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadTpsXScheduleTimeLimits(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
