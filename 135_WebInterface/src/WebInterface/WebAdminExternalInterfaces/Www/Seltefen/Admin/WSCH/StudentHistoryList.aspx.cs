/*
 * Drives an admin page that lists student history records, ten per page, filtered by student name,
 * school and situation. On first load it fills the school and situation dropdowns, and when the
 * query string carries EscolaId it preselects that school and loads page 1 at once. The filter
 * button, the pager callback and that first load all funnel into one loader. It builds the filter
 * collection from the controls and binds the grid and pager. Grid row commands either redirect to
 * the details page or mark a record inactive.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System;
using System.Web.SessionState;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.WebControls;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschStudentHistoryList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {

        private void Interface_PageLoad()
        {
            try
            {
                base.HasMaskedInput = true;
                base.HasGrid = true;
                // Header setup runs on every request, postbacks included; only the block below is
                // limited to the first request.
                base.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    var _EscolaId = Request.QueryString["EscolaId"];
                    Wuc_Paginacao1.Visible = false;

                    // The school list source is assigned once, before the branch, and both
                    // branches bind it with the same value and text fields.
                    ddlNameSchool.DataSource = Provider.ListIdAndDesc(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;

                    if (_EscolaId == null)
                    {
                        ddlNameSchool.DataValueField = "PRV_ID";
                        ddlNameSchool.DataTextField = "ESCOLA";
                        ddlNameSchool.DataBind();

                        // An empty first item, selected, lets the user leave the school filter
                        // unset, since the loader skips empty values.
                        ddlNameSchool.Items.Insert(0, new ListItem()
                        {
                            Text = "",
                            Value = "",
                            Selected = true
                        });
                    }
                    else
                    {
                        ddlNameSchool.DataValueField = "PRV_ID";
                        ddlNameSchool.DataTextField = "ESCOLA";
                        ddlNameSchool.DataBind();

                        // If no school item has the value from the query string, FindByValue
                        // returns null, and the resulting exception is caught below and shown as
                        // an alert.
                        ddlNameSchool.Items.FindByValue(_EscolaId).Selected = true;

                        Interface_LoadStudentHistoryList(1);
                    }

                    //Situação
                    ddlSituation.DataSource = DataObjects.PreRegistrationSituation.List(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo).ReturnObject;
                    ddlSituation.DataValueField = "PRS_CODE";
                    ddlSituation.DataTextField = "PRS_DESC";
                    ddlSituation.DataBind();

                    // The empty leading item makes "no situation" the default, which leaves the
                    // situation filter out of the query.
                    ddlSituation.Items.Insert(0, new ListItem()
                    {
                        Text = "",
                        Value = "",
                        Selected = true
                    });
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MSGTypes.Danger);
            }
        }

        #region Loaders
        void Interface_LoadStudentHistoryList() { Interface_LoadStudentHistoryList(1); }
        /// <summary>
        /// Loads page pPage, which is one-based, with a fixed size of ten rows; the overload
        /// without arguments always loads page 1.
        /// </summary>
        void Interface_LoadStudentHistoryList(Int32 pPage)
        {
            try
            {
                var _FilterValues = new DataFieldCollection();

                // Each filter is added only when its control holds a value, so an all-empty form
                // sends an empty collection.
                if (!String.IsNullOrEmpty(txtNameStudent.Text.Trim())) _FilterValues.Add(DataObjectsTd.StudentHistoryTd._PRSTU_NAME, txtNameStudent.Text.Trim());
                if (!String.IsNullOrEmpty(ddlNameSchool.Value)) _FilterValues.Add(DataObjectsTd.StudentHistoryTd._PRV_ID, ddlNameSchool.Value.ToUpper());
                if (!String.IsNullOrEmpty(ddlSituation.Value)) _FilterValues.Add(DataObjectsTd.StudentHistoryTd._PRS_CODE, ddlSituation.Value.ToUpper());

                int Total;
                OperationResult _OperationResult;
                _OperationResult = DataObjects.StudentHistory.List(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, _FilterValues, pPage, 10, out Total);
                
                if (_OperationResult.IsValid)
                {
                    var _TotalQT = 0;
                    grdHistory.DataSource = _OperationResult.ReturnObject;
                    grdHistory.DataBind();

                    // _TotalQT takes the count returned by List only when the filter collection
                    // holds the total-count key; otherwise it stays 0 and the pager reports one
                    // page and no records.
                    if (_FilterValues.ContainsKey(DataObjectsTd.StudentHistoryTd._P_TOTAL_COUNT))
                        _TotalQT = Total;

                    Wuc_Paginacao1.Paging(new Data.Paging()
                    {
                        atualpagenumber = pPage,
                        numberofpages = (_TotalQT / 10) + 1,
                        numberofregisters = _TotalQT,
                        registersperpage = 10
                    });

                    // The pager is shown only when the grid received at least one row.
                    Wuc_Paginacao1.Visible = grdHistory.Rows.Count > 0;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_OperationResult.GetErrorMessages(), MSGTypes.Danger);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MSGTypes.Danger);
            }
        }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad();

            // A message stored in session under HistoryMsg is shown as a success alert on each
            // request where it is present.
            if (Session["HistoryMsg"] != null)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(Session["HistoryMsg"].ToString(), MSGTypes.Success);
            }
        }

        protected void btnFilter_Click(object sender, EventArgs e) { Interface_LoadStudentHistoryList(); }

        protected void grdHistory_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// For SelectRow, CommandArgument is used directly as the student id in the redirect URL;
        /// for DeleteRow, it is the id written back with inactive status.
        /// </summary>
        protected void grdHistory_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            Object _StudentId = e.CommandArgument;
            OperationResult _OperationResult = new OperationResult();

            if (e.CommandName == "SelectRow") 
            {
                String _EscolaId = ddlNameSchool.Value;

                if (!String.IsNullOrEmpty(_EscolaId))
                {
                    String _URL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/WSCH/StudentHistoryDetails.aspx?StudentId=" + _StudentId;
                    // Response.Redirect ends the request, so the result alert at the end runs only
                    // for the other command names.
                    Response.Redirect(_URL);
                }
                else
                {
                    // With no school selected, the details URL gets an extra _EscolaId parameter
                    // set to 0.
                    String _URL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/WSCH/StudentHistoryDetails.aspx?StudentId=" + _StudentId + "&_EscolaId=" + 0;
                    Response.Redirect(_URL);
                }

            }
            else if (e.CommandName == "DeleteRow")
            {
                // Deleting is a status update: the record gets status "I" plus the current time
                // and the session user's name, and the grid is not reloaded here.
                var _DtFilter = new DataFieldCollection();

                _DtFilter.Add(DataObjectsTd.StudentHistoryTd._PRSTU_ID, _StudentId);
                _DtFilter.Add(DataObjectsTd.StudentHistoryTd._PRSTU_STATUS, "I" );
                _DtFilter.Add(DataObjectsTd.StudentHistoryTd._PRSTU_REGDATE, DateTime.Now);
                _DtFilter.Add(DataObjectsTd.StudentHistoryTd._PRSTU_REGUSER, this.SessionUser.Name);

                _OperationResult = DataObjects.StudentHistory.Update(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, _DtFilter);
            }


            if (_OperationResult.IsValid)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert("Operação realizada com sucesso.", MSGTypes.Success);
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(_OperationResult.GetErrorMessages(), MSGTypes.Danger);
            }
        }

        #endregion
        #region IPaging
        public void PopulateSource(Data.Paging paging)
        {
            try
            {
                // The paging argument is not read; the page number comes from the pager control's
                // atualpage.
                Interface_LoadStudentHistoryList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MSGTypes.Danger);
            }
        }
        #endregion
    }
}
