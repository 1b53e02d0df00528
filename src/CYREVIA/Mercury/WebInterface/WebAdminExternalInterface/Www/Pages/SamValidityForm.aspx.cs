/*
 * An ASP.NET Web Forms page that shows SamValidityParameter records in a paged grid, adds new
 * records from three text boxes, and switches a record between active and inactive from a button
 * in each grid row. Page_Load applies the user's permissions, which set gCanEdit, and fills the
 * grid only on the first request. Row binding reads gCanEdit to enable or disable each row's
 * status button and packs the row index, ID and status into that button's command argument.
 * RowCommand unpacks that argument to save a status-only update. Saves and pager clicks all reload
 * the grid through Interface_LoadList at the pager's current page, and errors are shown as
 * JavaScript alerts rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class SamValidityForm : BaseSeltefenPage, IPaging
    {
        # region Custom DefaultProfile
        protected DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the request's profile is not a
                // DefaultProfile.
                return (DefaultProfile)this.Context.Profile;
            }
        }
        #endregion
        # region Page local variables
        protected System.Web.UI.WebControls.Literal litCONFIRMSTATUSCHANGEINACTIVE;
        protected System.Web.UI.WebControls.Literal litCONFIRMSTATUSCHANGEACTIVE;
        protected System.Web.UI.WebControls.Literal litMISSINGDATA;
        protected System.Web.UI.WebControls.Literal litNEGATIVEDATA;
        protected System.Web.UI.WebControls.Literal litWARNINGXVALIDITY;

        protected System.Web.UI.WebControls.Literal litSVP_FINALDATE;
        protected System.Web.UI.WebControls.Literal litSVP_STARTDATE;
        protected System.Web.UI.WebControls.TextBox txtSVP_STARTDATE;

        protected System.Web.UI.WebControls.Literal litSVP_QTYDAYSVALIDITY;
        protected System.Web.UI.WebControls.TextBox txtSVP_QTYDAYSVALIDITY;

        protected System.Web.UI.WebControls.Literal litSVP_QTYDAYSWARNING;
        protected System.Web.UI.WebControls.TextBox txtSVP_QTYDAYSWARNING;

        protected System.Web.UI.WebControls.Button btnInsert;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.GridView grdSamValidityParameter;
        protected WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Set by ApplyPermissions on every request and read by
        /// grdSamValidityParameter_RowDataBound, so the grid must not be bound before
        /// ApplyPermissions runs.
        /// </summary>
        private bool gCanEdit;
        #endregion
        # region Apply Permissions
        /// <summary>
        ///		Apply permissions of user over page elements.
        ///		Make specific preparations in request of permission.
        /// </summary>
        private void ApplyPermissions()
        {
            // Insert and edit rights are checked separately: a user may be able to add records but
            // still be unable to change their status.
            btnInsert.Enabled = this.Permissions.CanInsert(MenuOption.SVP);
            gCanEdit = this.Permissions.CanEdit(MenuOption.SVP);
            // Without edit rights the alert appears on every load, postbacks included, not only on
            // the first visit.
            if (!gCanEdit)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString());
            }
        }
        #endregion
        # region Page loading events
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                HasCalendar = true;
                HasGrid = true;
                LoadHeader();

                // Runs before the grid is first bound below, so gCanEdit is already set when rows
                // are bound.
                ApplyPermissions();
                // On postbacks the grid is not rebound here; the handlers that change data, and
                // the pager through PopulateSource, call Interface_LoadList themselves.
                if (!Page.IsPostBack)
                {
                    Interface_LoadList(); //popula o grid
                }
            }
            catch (Exception gEx)
            {
                MasterPage.JavaScriptAlert(gEx.Message);
            }
        }

        /// <summary>
        ///     Seleciona a lista de dias de validade e alerta, e popula o grid.
        /// </summary>
        private void Interface_LoadList()
        {
            // Reloads the page the pager currently shows, so after a save or status change the
            // user stays on the same grid page.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }


        private void Interface_LoadList(int pPage)
        {
            OperationResult gResult;

            // Passed to List empty; this page adds no field values to it.
            DataFieldCollection gDataFieldCollection = new DataFieldCollection();


            try
            {
                // The page size setting goes through Convert.ToInt32, so a non-numeric setting
                // throws FormatException, which the catch below turns into an alert.
                gResult = SamValidityParameter.List(LocalInstance.ConnectionInfo, gDataFieldCollection,
                                                    pPage,
                                                    Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (gResult.IsValid)
                {
                    Data gData = (Data)gResult.ReturnObject;

                    grdSamValidityParameter.DataSource = gData.dataTable;
                    grdSamValidityParameter.DataBind();

                    Wuc_Paginacao1.Paging(gData.paging);

                    // The pager is hidden whenever the requested page returns no rows.
                    Wuc_Paginacao1.Visible = gData.dataTable.Rows.Count > 0;
                }
                else
                {
                    MasterPage.JavaScriptAlert(gResult.GetErrorMessages());
                }
            }
            catch (Exception gEx)
            {
                MasterPage.JavaScriptAlert(gEx.Message);
            }
        }
        #endregion
        # region Private Methods

        private void Interface_SaveRegister()
        {
            try
            {
                OperationResult gResult;
                DataFieldCollection gDataFieldCollection = new DataFieldCollection();

                // Blank boxes are left out of the collection entirely rather than sent as empty
                // strings, and filled ones are sent as raw text without parsing here.
                if (!String.IsNullOrEmpty(txtSVP_STARTDATE.Text))
                {
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_STARTDATE, txtSVP_STARTDATE.Text);
                }
                if (!String.IsNullOrEmpty(txtSVP_QTYDAYSVALIDITY.Text))
                {
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_QTYDAYSVALIDITY, txtSVP_QTYDAYSVALIDITY.Text);
                }
                if (!String.IsNullOrEmpty(txtSVP_QTYDAYSWARNING.Text))
                {
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_QTYDAYSWARNING, txtSVP_QTYDAYSWARNING.Text);
                }
                // A new record always starts active and is stamped with the server's local time
                // and the session user's name.
                gDataFieldCollection.Add(SamValidityParameterTd._SVP_STATUS, RegStatus.Active);
                gDataFieldCollection.Add(SamValidityParameterTd._SVP_REGDATE, DateTime.Now);
                gDataFieldCollection.Add(SamValidityParameterTd._SVP_REGUSER, SessionUser.TruncName);

                gResult = SamValidityParameter.Save(LocalInstance.ConnectionInfo, gDataFieldCollection);
                if (gResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(gResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);

                    // The inputs are cleared only on success, so after a failed save the user can
                    // correct what they typed.
                    txtSVP_QTYDAYSVALIDITY.Text = String.Empty;
                    txtSVP_QTYDAYSWARNING.Text = String.Empty;
                    txtSVP_STARTDATE.Text = String.Empty;
                }
                else
                {
                    MasterPage.JavaScriptAlert(gResult.GetErrorMessages());
                }
                // The grid is reloaded whether the save succeeded or failed.
                Interface_LoadList();
            }
            catch (Exception gEx)
            {
                MasterPage.JavaScriptAlert(gEx.Message);
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Page_Load runs before the button and grid events, so by the time those handlers rebind
        /// the grid, ApplyPermissions has already set gCanEdit.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        ///     Botão que aciona o metodo para inclusão de registro
        /// </summary>
        protected void btnInsert_Click(Object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        ///		Voltar para a página anterior.
        /// </summary>
        protected void btnBack_Click(Object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        ///     Alterar o status do registro
        /// </summary>
        protected void grdSamValidityParameter_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            // The argument has the form "rowIndex-id-status" built in RowDataBound; for example
            // "2-15-" followed by the status splits into row 2, ID 15 and the status. This relies
            // on neither the ID nor the status containing a hyphen.
            string gSVP_ID = (string)e.CommandArgument;
            string[] ItemToChange = gSVP_ID.Split('-');

            // The cast and the row lookup happen before CommandName is checked and outside the
            // try, so an exception here is not turned into an alert.
            GridViewRow gRow = grdSamValidityParameter.Rows[Convert.ToInt16(ItemToChange[0])];

            if (e.CommandName == "ChangeStatus")
            {
                try
                {
                    OperationResult gResult;
                    DataFieldCollection gDataFieldCollection = new DataFieldCollection();

                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_ID, ItemToChange[1]);
                    // Cells 1 to 3 supply the start date, validity days and warning days from the
                    // row's displayed text; cell 1 holds the dd/MM/yyyy text written by
                    // RowDataBound.
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_STARTDATE, gRow.Cells[1].Text);
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_QTYDAYSVALIDITY, gRow.Cells[2].Text);
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_QTYDAYSWARNING, gRow.Cells[3].Text);

                    // Toggles the status: a record whose packed status equals RegStatus.Active is
                    // saved as Inactive, and any other value is saved as Active.
                    if (ItemToChange[2].Equals(RegStatus.Active))
                    {
                        gDataFieldCollection.Add(SamValidityParameterTd._SVP_STATUS, RegStatus.Inactive);
                    }
                    else
                    {
                        gDataFieldCollection.Add(SamValidityParameterTd._SVP_STATUS, RegStatus.Active);
                    }

                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_REGDATE, DateTime.Now);
                    gDataFieldCollection.Add(SamValidityParameterTd._SVP_REGUSER, SessionUser.TruncName);

                    // The flag value 1 marks this save as a status-only update, although the row's
                    // other values are still sent with it.
                    gDataFieldCollection.Add(SamValidityParameterTd._FL_UPDONLYSTATUS, 1);

                    gResult = SamValidityParameter.Save(LocalInstance.ConnectionInfo, gDataFieldCollection);
                    if (gResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(gResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);

                        // The entry text boxes are cleared here as well, so any half-typed new
                        // record is lost after a successful status change.
                        txtSVP_QTYDAYSVALIDITY.Text = String.Empty;
                        txtSVP_QTYDAYSWARNING.Text = String.Empty;
                        txtSVP_STARTDATE.Text = String.Empty;
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(gResult.GetErrorMessages());
                    }
                    
                    // Reloads the grid so each row's icon and command argument show the new
                    // status.
                    Interface_LoadList();
                   
                }
                catch (Exception gEx)
                {
                    MasterPage.JavaScriptAlert(gEx.Message);
                }
            }
        }

        protected void grdSamValidityParameter_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows have a record and a status
            // button.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView Record = (DataRowView)e.Row.DataItem;

                TableCell cellStartDate = e.Row.Cells[1];
                
                ImageButton btnStatusChange;

                // Replaces the bound start date with dd/MM/yyyy text, which RowCommand later reads
                // back from this cell; Convert.ToDateTime throws if the value is DBNull.
                DateTime gDateTemp = Convert.ToDateTime(Record[SamValidityParameterTd._SVP_STARTDATE.Name]);
                cellStartDate.Text = gDateTemp.ToString("dd/MM/yyyy");

                btnStatusChange = (ImageButton)e.Row.FindControl("btnEdit");

                // Without edit rights the button gets the disabled image and is not enabled, and
                // no command argument is set on it.
                if (btnStatusChange != null && !gCanEdit)
                {
                    btnStatusChange.ImageUrl = "~/Images/relat_b_disabled.gif";
                    btnStatusChange.Enabled = false;
                }
                else
                {
                    // Active rows get the delete icon and ConfirmStatusChange(1), inactive rows
                    // the reactivate icon and ConfirmStatusChange(0); when that script returns
                    // false, the OnClientClick code returns false and the postback is cancelled.
                    if (Record[SamValidityParameterTd._SVP_STATUS.Name].Equals(RegStatus.Active))
                    {
                        btnStatusChange.ImageUrl = ResolveUrl("~/Images/icon-delete.gif");
                        btnStatusChange.OnClientClick = "if(!ConfirmStatusChange(1)) return (false);";
                    }
                    else
                    {
                        btnStatusChange.ImageUrl = ResolveUrl("~/Images/icon-reativar.gif");
                        btnStatusChange.OnClientClick = "if(!ConfirmStatusChange(0)) return (false);";
                    }
                    // For row 2 with ID 15 this yields "2-15-" followed by the status text; the
                    // trailing empty string adds nothing.
                    btnStatusChange.CommandArgument = e.Row.RowIndex.ToString() +
                                                                     "-" +
                                                                     Record[SamValidityParameterTd._SVP_ID.Name].
                                                                         ToString() +
                                                                     "-" +
                                                                     Record[SamValidityParameterTd._SVP_STATUS.Name].
                                                                         ToString() +
                                                                     "";
                }
            }
        }
        #endregion

        #region IPaging Members
        /// <summary>
        ///		Populates grid with source data. This method is required by IPaging interface.
        ///		Called by user control when a paging link is clicked.
        /// </summary>
        /// <param name="paging">
        ///		Data paging class. Contains pagination attributes like: total records, total pages, current page, etc.
        ///		Although it is not used, this is the declared parameter in IPaging interface.
        ///	</param>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is ignored; the current page is read from the pager control
            // instead.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
