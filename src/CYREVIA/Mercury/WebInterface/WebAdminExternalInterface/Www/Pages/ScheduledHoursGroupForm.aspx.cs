/*
 * Code-behind of a single page that lists scheduled-hours groups in a paged grid and inserts,
 * edits and deletes them in place. The grid loads on the first request and again after each save,
 * delete or page change, using the page number held by the Wuc_Paginacao1 control. An EditRow
 * command copies the row's id and description into hidShogId and txtShogDesc and swaps the
 * Insert/Back buttons for Update/Cancel. Both save buttons call the same routine, which sends
 * SHOG_ID only when hidShogId is filled. Clearing the fields or reloading the grid switches the
 * buttons back to insert mode.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ScheduledHoursGroupForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Property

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
        private void Interface_LoadScheduledHoursGroup()
        {
            Interface_LoadScheduledHoursGroup(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Loads one page of groups using the configured page size. The result's ReturnObject holds
        /// both the table for the grid and the paging data handed to the pager, and the pager is
        /// hidden when the page has no rows.
        /// </summary>
        private void Interface_LoadScheduledHoursGroup(int pPage)
        {
            OperationResult _opResult = new OperationResult();
            _opResult = ScheduledHoursGroup.List(LocalInstance.ConnectionInfo, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (_opResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data _data = (CYREVIA.Framework.DataBase.Data)_opResult.ReturnObject;


                grdScheduledHoursGroup.DataSource = _data.dataTable;
                grdScheduledHoursGroup.DataBind();
                Wuc_Paginacao1.Paging(_data.paging);


                if (_data.dataTable.Rows.Count == 0)
                    Wuc_Paginacao1.Visible = false;
                else
                    Wuc_Paginacao1.Visible = true;

                // Each successful reload puts the buttons back in insert mode.
                btnInsert.Visible = true;
                btnBack.Visible = true;
                btnUpate.Visible = false;
                btnCancel.Visible = false;

            }
            else
            {
                MasterPage.JavaScriptAlert(_opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                BackPageButton = btnBack;
                HasGrid = true;

                this.LoadHeader();

                // The grid loads here only on the first request; later loads come from the save,
                // delete and paging handlers.
                if (!Page.IsPostBack)
                {
                    this.Interface_LoadScheduledHoursGroup();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }


        /// <summary>
        /// Returns the form to insert mode; the empty hidShogId makes the next save send no
        /// SHOG_ID.
        /// </summary>
        private void Interface_ClearFields()
        {
            hidShogId.Value = string.Empty;
            txtShogDesc.Text = string.Empty;

            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }

        private void Interface_SaveRegister()
        {
            OperationResult _opResult = new OperationResult();
            System.Globalization.CultureInfo _cultureInfo = new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture);
            DataFieldCollection _DataFieldCollection = new DataFieldCollection();

            try
            {
                
                // A filled hidShogId, set by the EditRow command, adds SHOG_ID to the fields;
                // otherwise none is sent.
                if (!string.IsNullOrEmpty(hidShogId.Value))
                {
                    _DataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID, hidShogId.Value.DBToDecimal());
                }

                _DataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC, txtShogDesc.Text);
                // Every save writes status "A" with the current time and the session user name.
                _DataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_STATUS, "A");
                _DataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGDATE, DateTime.Now);
                _DataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGUSER, SessionUser.TruncName);

                _opResult = ScheduledHoursGroup.SaveRegister(_DataFieldCollection, LocalInstance.ConnectionInfo);

                if (_opResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(_opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                    // On success the form is reset before the grid reloads, leaving it ready for a
                    // new insert.
                    Interface_ClearFields();
                    this.Interface_LoadScheduledHoursGroup();



                }
                else
                {
                    MasterPage.JavaScriptAlert(_opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("ScheduledHoursList.aspx");
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
           // Update and Insert call the same routine; hidShogId alone decides whether SHOG_ID is
           // sent.
           Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        /// <summary>
        /// Handles the grid's row buttons: EditRow fills the form for editing, and DeleteRow
        /// deletes the group and reloads the grid.
        /// </summary>
        protected void grdScheduledHoursGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] aryParamTokens;
            decimal _temp;
            OperationResult _opResult;
            DataFieldCollection _dataFieldCollection;

            if (e.CommandName == "EditRow")
            {
                // The EditRow argument is "id;description", split on ';' with empty parts dropped.
                // Exactly two parts are needed: "5;Morning" gives id "5" and description
                // "Morning". A description containing ';', or an empty one, gives another count,
                // and the click does nothing.
                aryParamTokens = e.CommandArgument.ToString()
                                       .Split(new string[] { ";" }
                                       , StringSplitOptions.RemoveEmptyEntries);

                if (aryParamTokens.Length == 2)
                {
                    hidShogId.Value = aryParamTokens[0].ToString();
                    txtShogDesc.Text = aryParamTokens[1].ToString();


                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;
                    txtShogDesc.Focus();
                }
            }

            if (e.CommandName == "DeleteRow")
            {
                _opResult = new OperationResult();
                _dataFieldCollection = new DataFieldCollection();

                // The DeleteRow argument is the bare id. A value that does not parse as a decimal
                // skips Delete and puts a REGISTER_NON_EXISTS exception on the result instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out _temp))
                {
                    _dataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID, _temp);
                    // The delete also sends the current time and session user.
                    _dataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGDATE, DateTime.Now);
                    _dataFieldCollection.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGUSER, SessionUser.TruncName);

                    _opResult = ScheduledHoursGroup.Delete(_dataFieldCollection, LocalInstance.ConnectionInfo);
                }
                else
                {

                    _opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (_opResult.IsValid)
                {
                    // After a delete the form is reset, which drops any edit in progress, and the
                    // grid reloads.
                    Interface_ClearFields();
                    this.Interface_LoadScheduledHoursGroup();
                    MasterPage.JavaScriptAlert(_opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(_opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }

            }
        }

        protected void grdScheduledHoursGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton _btnDelete = (ImageButton)e.Row.FindControl("imbDelete");

                // Each data row's delete button asks for confirmation in the browser; returning
                // false from OnClientClick cancels the postback, so DeleteRow runs only after the
                // user confirms.
                _btnDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // Implements IPaging by reloading from the pager's current page; the paging argument
            // itself is not read.
            this.Interface_LoadScheduledHoursGroup(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
