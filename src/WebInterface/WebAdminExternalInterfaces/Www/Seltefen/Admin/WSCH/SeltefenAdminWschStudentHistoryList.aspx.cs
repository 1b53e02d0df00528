/*
 * Lists student history records in a paged grid filtered by student name, school and situation,
 * and lets the user open a record's details or mark it inactive. The first request fills the
 * school and situation dropdowns from the data layer. When the query string names a school through
 * EscolaId, that school is preselected and the list loads at once; otherwise the grid stays empty
 * until the filter is used. The filter button, the pager and that first load all go through
 * Interface_LoadStudentHistoryList, which builds a filter set from the non-empty inputs and asks
 * for ten rows per page.
 */
using System;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Framework.DataBase;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public class SeltefenAdminWschStudentHistoryList : BaseSeltefenPage, IPaging
    {
        #region Controles

        protected System.Web.UI.WebControls.Label litNameStudent;
        protected System.Web.UI.WebControls.TextBox txtNameStudent;
        protected System.Web.UI.WebControls.Label litNameSchool;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlNameSchool;
        protected System.Web.UI.WebControls.Label litSituation;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlSituation;
        protected System.Web.UI.WebControls.Button btnFilter;
        protected System.Web.UI.WebControls.GridView grdHistory;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        #endregion Controles

        #region Propriedades

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion Propriedades
       
        #region Eventos da tela

        /// <summary>
        /// Sets the base-page flags for masked input and the grid before LoadHeader. Everything
        /// after that runs only on the first request.
        /// </summary>
        private void Interface_PageLoad()
        {
            try
            {
               
                HasMaskedInput = true;
                HasGrid = true;

                LoadHeader();
                
                if(!Page.IsPostBack)
                {
                    string _looking4SchoolNumber = Request.QueryString["EscolaId"];
                    Wuc_Paginacao1.Visible = false;
                    
                    // The same provider list backs the school dropdown in both branches below;
                    // only the branch without EscolaId adds a blank first entry.
                    ddlNameSchool.DataSource = Provider.ListIdAndDesc(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
                    if(_looking4SchoolNumber != null)
                    {
                        ddlNameSchool.DataValueField = "PRV_ID";
                        ddlNameSchool.DataTextField = "ESCOLA";
                        ddlNameSchool.DataBind();

                        // FindByValue returns null when no item has that value. An EscolaId that
                        // is not in the provider list therefore throws here, and the catch below
                        // turns the exception into an alert.
                        ddlNameSchool.Items.FindByValue(_looking4SchoolNumber.ToString()).Selected = true;
                        Interface_LoadStudentHistoryList(1);
                        
                    }
                    else
                    {
                        ddlNameSchool.DataValueField = "PRV_ID";
                        ddlNameSchool.DataTextField = "ESCOLA";
                        ddlNameSchool.DataBind();
                        // The blank item has an empty value, so when it is selected
                        // Interface_LoadStudentHistoryList sends no school filter.
                        ddlNameSchool.Items.Insert(0, new System.Web.UI.WebControls.ListItem { Text = "", Value = "", Selected = true });
                    }

                    ddlSituation.DataSource = DataObjects.PreRegistrationSituation.List(LocalInstance.ConnectionInfo).ReturnObject;
                    ddlSituation.DataValueField = "PRS_CODE";
                    ddlSituation.DataTextField = "PRS_DESC";
                    ddlSituation.DataBind();
                    // The same blank entry is placed first and selected in the situation dropdown,
                    // so when it is selected no situation filter is sent.
                    ddlSituation.Items.Insert(0, new System.Web.UI.WebControls.ListItem { Text = "", Value = "", Selected = true });



                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }

        }

        private void Interface_LoadStudentHistoryList()
        {
            Interface_LoadStudentHistoryList(1);
        }

        /// <summary>
        /// Only non-empty inputs become filters. The name is trimmed, and the school and situation
        /// values are upper-cased before they are sent.
        /// </summary>
        private void Interface_LoadStudentHistoryList(int pPage)
        {

            try
            {
                DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                if (!string.IsNullOrEmpty(txtNameStudent.Text.Trim()))
                {
                    lDataFieldCollection.Add(DataObjectsTd.StudentHistoryTd._PRSTU_NAME, txtNameStudent.Text.Trim());
                }

                if (!string.IsNullOrEmpty(ddlNameSchool.Value))
                {
                    lDataFieldCollection.Add(DataObjectsTd.StudentHistoryTd._PRV_ID, ddlNameSchool.Value.ToUpper());
                }

                if (!string.IsNullOrEmpty(ddlSituation.Value))
                {
                    lDataFieldCollection.Add(DataObjectsTd.StudentHistoryTd._PRS_CODE, ddlSituation.Value.ToUpper());
                }

                int lCount;
                // Asks for page pPage with ten rows per page, and lCount receives a total count
                // from the data layer.
                OperationResult StudentHistoryOR = DataObjects.StudentHistory.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, 10, out lCount);

                if (StudentHistoryOR.IsValid)
                {

                    int iTotalRowReturned = 0;

                    grdHistory.DataSource = StudentHistoryOR.ReturnObject;
                    grdHistory.DataBind();

                    // The total replaces zero only when the filter set holds the total-count key;
                    // otherwise the pager is built from a total of zero.
                    if (lDataFieldCollection.ContainsKey(DataObjectsTd.StudentHistoryTd._P_TOTAL_COUNT))
                    {
                        iTotalRowReturned = lCount;
                    }

                    // The page count is total / 10 + 1 with integer division. For example, a total
                    // of 25 gives 3 pages and a total of 0 gives 1.
                    Wuc_Paginacao1.Paging(new Data.Paging
                    {
                        atualpagenumber = pPage,
                        numberofpages = (iTotalRowReturned / 10) + 1,
                        numberofregisters = iTotalRowReturned,
                        registersperpage = 10
                    });

                    // The pager is hidden when the bound page has no rows.
                    Wuc_Paginacao1.Visible = grdHistory.Rows.Count > 0;
                }
                else
                {
                    MasterPage.JavaScriptAlert(StudentHistoryOR.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion Métodos

        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad(); 

            // A message stored in session under "HistoryMsg" is shown as a success alert on each
            // request where it is set. This page does not clear it.
            if (Session["HistoryMsg"] != null)
            {
                MasterPage.JavaScriptAlert(Session["HistoryMsg"].ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
            }            
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadStudentHistoryList();
        }

        protected void grdHistory_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            
        }

        /// <summary>
        /// The command argument is the row's history id. It is used both in the details URL and as
        /// the key of the update.
        /// </summary>
        protected void grdHistory_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            object historyId = e.CommandArgument;

            
            OperationResult updateOR = new OperationResult();

            // Response.Redirect ends the request, so the result alert at the end of this method is
            // reached only for other commands.
            if (e.CommandName == "SelectRow")
            {

                String schID = ddlNameSchool.Value;
                if (!string.IsNullOrEmpty(schID))
                {
                    string appPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/StudentHistoryDetails.aspx?StudentId=" + historyId;
                    Response.Redirect(appPath);
                }
                else
                {
                    // With no school selected, the details page also receives _EscolaId=0 after
                    // the student id.
                    string appPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/StudentHistoryDetails.aspx?StudentId=" + historyId + "&_EscolaId=" + 0;
                    Response.Redirect(appPath);
                }
                
            }
            else if (e.CommandName == "DeleteRow")
            {

                // DeleteRow does not remove the record. It calls Update to set status "I" and
                // stamps the record with the current time and the session user's name.
                DataFieldCollection dataCollectionColl = new DataFieldCollection{
                        { DataObjectsTd.StudentHistoryTd._PRSTU_ID , historyId },
                        { DataObjectsTd.StudentHistoryTd._PRSTU_STATUS , "I" },
                        { DataObjectsTd.StudentHistoryTd._PRSTU_REGDATE , DateTime.Now },
                        { DataObjectsTd.StudentHistoryTd._PRSTU_REGUSER , SessionUser.Name }
                   };

                updateOR = DataObjects.StudentHistory.Update(LocalInstance.ConnectionInfo, dataCollectionColl);
            }
            
            if (updateOR.IsValid)
            {
                MasterPage.JavaScriptAlert("Operação realizada com sucesso.", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
            }
            else
            {
                MasterPage.JavaScriptAlert(updateOR.GetErrorMessages());
            }
        }

        #endregion
        #region Interface IPaging

        /// <summary>
        /// The pager calls this on a page change. The page number is read from the pager control,
        /// not from the paging argument, and exceptions are shown as alerts.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            try
            {
                Interface_LoadStudentHistoryList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }

        #endregion
        }
    }
}
