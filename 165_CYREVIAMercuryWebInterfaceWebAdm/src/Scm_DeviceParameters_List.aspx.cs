/*
 * Lists, page by page, the parameters of the device whose ID is held in Session["SD_ID"]. The grid
 * is loaded on the first request, and after that only through PopulateSource when the paging
 * control changes page. The Edit command opens the parameter form with the row's hidden ID as
 * RowEditId. The insert button opens the same form without that value.
 */
using DataObjects.Util;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Scm_DeviceParameters_List : BaseSeltefenPage, IPaging
    {
        private void Interface_LoadPos_DeviceParametersList()
        {
            // Reloads at the page the paging control currently shows.
            Interface_LoadPos_DeviceParametersList(this.Wuc_Paginacao.atualpage);
        }

        private void Interface_LoadPos_DeviceParametersList(Int32 pPage)
        {
            // Service result
            OperationResult wOperationResult = new OperationResult();

            //Filters
            DataFieldCollection wDataFieldCollection = new DataFieldCollection();

            // Convert.ToDecimal gives 0 for a missing session value, so the filter then asks for
            // device ID 0.
            wDataFieldCollection.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, Convert.ToDecimal(Session["SD_ID"]));

            //Call Service
            wOperationResult = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, wDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (wOperationResult.IsValid)
            {
                Data wDataResult = (Data)wOperationResult.ReturnObject;
                this.grdScm_DeviceParameters.DataSource = wDataResult.dataTable;
                this.grdScm_DeviceParameters.DataBind();

                // The pager is updated from the same result so its state matches the bound rows.
                this.Wuc_Paginacao.Paging(wDataResult.paging);
            }
            else
            {
                this.BaseMaster.JavaScriptAlert(wOperationResult.GetErrorMessages(), Snd.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    this.Interface_LoadPos_DeviceParametersList();
                }
            }
            catch (Exception exception)
            {
                this.BaseMaster.JavaScriptAlert(exception.Message, Snd.Error);
            }
        }



        #region Page events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnInsertParameter_Click(object sender, EventArgs e)
        {
            Response.Redirect("Scm_DeviceParameters_Form.aspx");
        }

        protected void grdScm_DeviceParameters_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string url;

            if (e.CommandName == "Edit")
            {
                // CommandArgument is the row's index within the currently bound page, used to find
                // the row and its hidRowId hidden field.
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdScm_DeviceParameters.Rows[rowIndex];

                HiddenField value = (HiddenField)row.FindControl("hidRowId");

                // The edit URL is built from the master page's base URL, while the insert button
                // uses a path relative to this page.
                url = this.BaseMaster.BaseURL + "Seltefen/POSSys/Scm_DeviceParameters_Form.aspx?RowEditId=" + value.Value;
                Response.Redirect(url);
            }
        }

        protected void grdScm_DeviceParameters_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion

        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadPos_DeviceParametersList(this.Wuc_Paginacao.atualpage);
        }

    }

}
