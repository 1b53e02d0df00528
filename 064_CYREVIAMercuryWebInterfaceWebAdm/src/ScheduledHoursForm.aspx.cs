/*
 * Code-behind of a form that inserts or edits one scheduled-hours record: an hour, a maximum
 * quantity and the group it belongs to. On the first request Page_Load fills the group drop-down
 * and reads RowEditId from the query string. A non-empty value loads that record into the fields;
 * otherwise the fields are blanked for an insert. The record id is kept in the hidRowEditId hidden
 * field, and the save handler reads it from there on the postback. Saving builds a
 * DataFieldCollection from the controls, passes it to ScheduledHours.SaveRegister and returns to
 * the list page when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ScheduledHoursForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Attributes
        /// <summary>
        /// Record id read from the query string on the first request only; it is not kept across
        /// postbacks, so later requests rely on hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;
        #endregion

        #region Properties

        /// <summary>
        /// Hides the base Profile with a typed view of the current context profile; the cast throws
        /// if the configured profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion
        #region Methods

        private void LoadComboScheduleHoursGroup()
        {
            // Clearing first keeps repeated calls from stacking duplicate items in the list.
            ddlScheduledHoursGroup.Items.Clear();
            // Keeps the placeholder added below (value "-1", index 0) in place when DataBind
            // appends the group rows after it.
            ddlScheduledHoursGroup.AppendDataBoundItems = true;

            // Configura o texto e o valor a serem exibidos
            ddlScheduledHoursGroup.DataTextField = TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC.Name;
            ddlScheduledHoursGroup.DataValueField = TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name;

            // Adiciona o item execidivel
            ddlScheduledHoursGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // ReturnObject is cast straight to a DataTable, whose SHOG_DESC and SHOG_ID columns
            // feed the text and value fields set above.
            ddlScheduledHoursGroup.DataSource = (System.Data.DataTable)ScheduledHoursGroup.List(LocalInstance.ConnectionInfo).ReturnObject;

            ddlScheduledHoursGroup.DataBind();
        }


        /// <summary>
        /// Runs on every request; any exception from setup or from first-load data access is shown
        /// as an error alert instead of failing the page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                BackPageButton = btnBack;
                HasValidation = true;
                HasMaskedInput = true;

                this.LoadHeader();

                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                this.MasterPage.AddJavaScriptBodyOnLoad(
                                    "SetDatepickers();");

                // On postbacks the controls keep their posted values, so loading only on the first
                // request avoids overwriting what the user typed.
                if (!Page.IsPostBack)
                {


                    LoadEditMode();


                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// An absent or empty RowEditId means insert, and hidRowEditId is set to "0". Otherwise the
        /// value is parsed, kept in gRowEditId and copied into the hidden field so the save
        /// postback still knows which record it edits.
        /// </summary>
        private void LoadEditMode()
        {
            bool blnEditMode;
            this.LoadComboScheduleHoursGroup();

            // Verifica se é modo de edição
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                blnEditMode = false;
                hidRowEditId.Value = new decimal(0).ToString();
            }
            else
            {
                blnEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (blnEditMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }
        }

        /// <summary>
        /// Resets the form for insert: placeholder selected, text boxes empty and the button
        /// captioned for insert.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            ddlScheduledHoursGroup.SelectedIndex = 0;
            txtHours.Text = string.Empty;
            txtMaxQtde.Text = string.Empty;

        }

        /// <summary>
        /// Fetches the record by SHO_ID and copies the first row's hour, maximum quantity and group
        /// id into the controls. No row gives a not-found alert, and a failed query gives an error
        /// alert.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            System.Data.DataTable _dt;
            OperationResult _OpRes;
            DataFieldCollection _dataFieldColl = new DataFieldCollection();

            _dataFieldColl.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, gRowEditId);

            _OpRes = ScheduledHours.List(LocalInstance.ConnectionInfo, _dataFieldColl);

            if (_OpRes.IsValid)
            {
                _dt = (System.Data.DataTable)_OpRes.ReturnObject;

                if (_dt.Rows.Count > 0)
                {
                    //Preenche os campos 
                    txtHours.Text = _dt.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_HOUR.Name].ToString();
                    txtMaxQtde.Text = _dt.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_QTYMAX.Name].ToString();
                    // Selecting by value needs the group list already bound, which LoadEditMode
                    // does before calling this.
                    ddlScheduledHoursGroup.SelectedValue = _dt.Rows[0][TableDefinitions.ScheduledHoursTd._SHOG_ID.Name].ToString(); 
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(_OpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Collects the form values and saves them; the group check runs before anything is sent,
        /// so a missing group stops here with an alert.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult _opRes;
            DataFieldCollection _dataFieldCollection = new DataFieldCollection();

            //Preenche o dataField.
            _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_HOUR, txtHours.Text);
            _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_QTYMAX, txtMaxQtde.Text);

            // DropDownList.Text returns the selected value, so this rejects both an empty
            // selection and the "-1" placeholder; the group id is then parsed from that same
            // value.
            if (ddlScheduledHoursGroup.Text != string.Empty && ddlScheduledHoursGroup.SelectedValue != "-1")
            {
                _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHOG_ID, ddlScheduledHoursGroup.Text.DBToDecimal());
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidScheduledGroup").ToString(), BaseMaster.JavaScriptAlertType.Error);
                return;
            }

            // Every save writes status "A" and stamps the current time and the session user name.
            _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_STATUS, "A");

            _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_REGDATE, DateTime.Now);
            _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_REGUSER, SessionUser.TruncName);

            //Caso seja alteração, preenchemos o campo SHO_ID para alteração.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // Only a positive hidden id adds SHO_ID, so the "0" set in insert mode sends none.
                // For example, RowEditId=12 gives hidRowEditId "12" and SHO_ID 12.
                _dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, hidRowEditId.Value.DBToDecimal());
            }
            _opRes = ScheduledHours.SaveRegister(LocalInstance.ConnectionInfo, _dataFieldCollection);

            if (_opRes.IsValid)
            {
                MasterPage.JavaScriptAlert(_opRes.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                // After a successful save the browser is sent to the list page.
                Response.Redirect("../Scheduled/ScheduledHoursList.aspx");
            }
            else
            {
                MasterPage.JavaScriptAlert(_opRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("ScheduledHoursList.aspx");
        }
        #endregion
    }
}
