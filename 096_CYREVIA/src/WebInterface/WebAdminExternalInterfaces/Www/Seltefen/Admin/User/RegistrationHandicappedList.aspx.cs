/*
 * Lists users for the handicapped registration screen, filtered by name, mother's name and birth
 * date, ten rows per page. On the first request the page hides the pager. The filter button
 * reloads from page 1. The pager control calls PopulateSource to load the page it now shows. A
 * "SelectRow" command on a grid row redirects to the registration form for that user id. Failures
 * from loading or listing are reported to the browser as JavaScript alerts instead of being
 * thrown.
 */
#region
using System;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Utils;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

#endregion

namespace  WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User
{
    public partial class RegistrationHandicappedList : BaseSeltefenPage, IPaging
    {
        #region "Private methods"

        private void Interface_PageLoad()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                LoadHeader();

                // The pager stays hidden until a search has bound rows to the grid; on postbacks
                // its visibility is left as the last load set it.
                if (!Page.IsPostBack)
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadHandicappedList() {
            // A new filter always starts again at the first page, index 1 as the pager counts.
            Interface_LoadStudentHistoryList(1);

        }
        private void Interface_LoadStudentHistoryList(int pPage)
        {
            try {
                var filter = new DataFieldCollection();            
                int count;

                // The name is trimmed, the mother's name is upper-cased but not trimmed, and the
                // birth date goes in as the raw text of the masked box.
                if (!String.IsNullOrEmpty(txtName.Text.Trim()))
                    filter.Add(TableDefinitions.UserTd._USR_NAME, txtName.Text.Trim());

                if (!String.IsNullOrEmpty(txtNameMother.Text))
                    filter.Add(TableDefinitions.UserTd._USR_NAMEMOTHER, txtNameMother.Text.ToUpper());
                
                if (!String.IsNullOrEmpty(txtBirthDate.Text))
                    filter.Add(TableDefinitions.UserTd._USR_BIRTHDATE, txtBirthDate.Text);

                // The total-count entry goes in with 0, and the list call reports the real total
                // through its out parameter.
                filter.Add(DataObjectsTd.StudentHistoryTd._P_TOTAL_COUNT, 0);


                // The page size of 10 here must match registersperpage and the divisor below, or
                // the pager and the grid disagree.
                var result = Handicapped.List(LocalInstance.ConnectionInfo,  filter,  pPage, 10,out count);


                if (result.IsValid)
                {
                    int total = 0;
                    grdHistory.DataSource = result.ReturnObject;
                    grdHistory.DataBind();

                    if (filter.ContainsKey(DataObjectsTd.StudentHistoryTd._P_TOTAL_COUNT))
                        total = count;

                    // The page count is the integer total divided by 10, plus one; a total of 25
                    // gives 25 / 10 + 1 = 3 pages.
                    Wuc_Paginacao1.Paging(new Data.Paging
                    {
                        atualpagenumber = pPage,
                        numberofpages = total / 10 + 1,
                        numberofregisters = total,
                        registersperpage = 10
                    });

                    // The pager is shown only when the bound page has at least one row.
                    Wuc_Paginacao1.Visible = grdHistory.Rows.Count > 0;

                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex) {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion  
        #region "Eventos"

        protected void Page_Load(Object sender, EventArgs e)
        {
            Interface_PageLoad();
            // The session message is alerted on every load while it is set, because this page
            // never removes it.
            if (Session["HistoryMsg"] != null) {
                MasterPage.JavaScriptAlert(Session["HistoryMsg"].ToString(), Sucess);
            }
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadHandicappedList();
        }

        protected void grdHistory_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }


        protected void grdHistory_RowCommand(object sender, GridViewCommandEventArgs e)
        {           
            var key = e.CommandArgument;
            var result = new OperationResult();
            if (e.CommandName == "SelectRow")
            {
                var url = MasterPage.BaseURL + string.Concat("Seltefen/Admin/User/RegistrationHandicappedForm.aspx?UsrId=", key);
                // Response.Redirect(url) ends the response, so for "SelectRow" the alert code
                // below is not reached. Other commands use a freshly created OperationResult.
                Response.Redirect(url);
            }

            if (result.IsValid)
            {        
                MasterPage.JavaScriptAlert("Operação realizada com sucesso.", Sucess); 
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }

        }
        #endregion
        #region "IPaging implementation"

        public void PopulateSource(Data.Paging paging)
        {
            try
            {
                // The page number comes from the pager's atualpage property; the paging argument
                // is not read.
                Interface_LoadStudentHistoryList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion
    }
}
