/*
 * ASP.NET Web Forms admin page that searches users by name, mother's name and birth date and shows
 * the results ten at a time in a grid with a pager control. Page_Load prepares the page, the
 * filter button runs the search from the first page, and the pager calls back through
 * PopulateSource to reload whichever page it now holds. Each load rebuilds its filter from the
 * current text boxes, so paging uses whatever the fields hold at that moment. Selecting a row
 * opens the form for that user, and failures are shown as browser alerts of type 0 instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using static CYREVIA.Framework.DataBase.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User
{
    public partial class RegistrationHandicappedList : BaseSeltefenPage, IPaging
    {

        #region Métodos

        /// <summary>
        /// Runs on every request, before the session message is checked in Page_Load. The pager is
        /// hidden only on the first request, before any search has filled the grid.
        /// </summary>
        private void Interface_PageLoad()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                LoadHeader();
                if (!IsPostBack)
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0); //Erro
            }
        }


        private void Interface_LoadHandicappedList()
        {
            // A new filter always starts from the first page (1, as the pager counts).
            Interface_LoadStudentHistoryList(1);
        }

        /// <summary>
        /// Builds the filter only from boxes that are not empty. The name is trimmed, the mother's
        /// name is upper-cased but not trimmed, and the birth date is passed as typed.
        /// </summary>
        private void Interface_LoadStudentHistoryList(int pPage)
        {
            try
            {
                var dataFields = new DataFieldCollection();
                if (!string.IsNullOrEmpty(txtName.Text.Trim()))
                {
                    dataFields.Add(UserTd._USR_NAME, txtName.Text.Trim());
                }

                if (!string.IsNullOrEmpty(txtNameMother.Text))
                {
                    dataFields.Add(UserTd._USR_NAMEMOTHER, txtNameMother.Text.ToUpper());
                }

                if (!string.IsNullOrEmpty(txtBirthDate.Text))
                {
                    dataFields.Add(UserTd._USR_BIRTHDATE, txtBirthDate.Text);
                }

                // The total-count key makes the check below take count as the total.
                dataFields.Add(StudentHistoryTd._P_TOTAL_COUNT, 0);
                
                int count;
                // Asks for page pPage with 10 rows per page. count receives the total number of
                // matching records, which sizes the pager below.
                var operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Handicapped.List(LocalInstance.ConnectionInfo, dataFields, pPage, 10, out count);
                if (operationResult.IsValid)
                {
                    var regs = 0;
                    grdHistory.DataSource = operationResult.ReturnObject;
                    grdHistory.DataBind();
                    // regs is count when the filter collection carries the total-count key, as it
                    // does from above.
                    if (dataFields.ContainsKey(StudentHistoryTd._P_TOTAL_COUNT))
                    {
                        regs = count;
                    }
                    Wuc_Paginacao1.Paging(new global::CYREVIA.Framework.DataBase.Data.Paging
                    {
                        atualpagenumber = pPage,
                        numberofpages = regs / 10 + 1,
                        numberofregisters = regs,
                        registersperpage = 10
                    });
                    // The pager shows only when the requested page returned rows.
                    Wuc_Paginacao1.Visible = (grdHistory.Rows.Count > 0);
                }
                else
                {
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), 0); //Erro   
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0); //Erro
            }
        }

        #endregion

        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad();

            // The stored message is not cleared here, so it is alerted as a success (type 1) on
            // every load while the session still holds it.
            if (Session["HistoryMsg"] != null)
            {
                MasterPage.JavaScriptAlert(Session["HistoryMsg"].ToString(), 1); //Sucesso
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
            var id = e.CommandArgument;
            var operationResult = new OperationResult();
            if (e.CommandName == "SelectRow")
            {
                // The CommandArgument is passed unchanged as the UsrId query value.
                // Response.Redirect with one argument ends the response, so the alert check below
                // is not reached for this command.
                var URL = MasterPage.BaseURL + "Seltefen/Admin/User/RegistrationHandicappedForm.aspx?UsrId=" + id;
                Response.Redirect(URL);
            }

            if (operationResult.IsValid)
            {
                MasterPage.JavaScriptAlert("Operação realizada com sucesso.", 1); //Sucesso
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), 0); //Erro
            }
        }

        public void PopulateSource(global::CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            try
            {
                // Ignores the paging argument and reloads from the pager's own current page,
                // reading the filter boxes again.
                Interface_LoadStudentHistoryList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0); //Erro
            }

        }

        #endregion
    }
}
