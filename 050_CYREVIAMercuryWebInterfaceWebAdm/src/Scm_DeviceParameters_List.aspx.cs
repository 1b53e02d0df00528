/*
 * Lists the parameters of one device in a paged grid and lets the user open a row for editing or
 * add a new one. The device id is read from the "SD_ID" session entry on every load, so that entry
 * must be set before the page is opened. The grid is filled on the first GET and when the pager
 * calls PopulateSource. Both load paths use the pager control's current page. No filter boxes are
 * shown, and no rows are deleted.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Scm_DeviceParameters_List : BaseSeltefenPage, IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Properties

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        #endregion

        #region LOAD List
        private void Interface_LoadPos_DeviceParametersList()
        {
            // Uses the pager's current page rather than page 1, so the first load starts wherever
            // the pager control is positioned.
            Interface_LoadPos_DeviceParametersList(Wuc_Paginacao.atualpage);
        }

        private void Interface_LoadPos_DeviceParametersList(int pPage)
        {
            DataObjects.OperationResult operationresult = new DataObjects.OperationResult();
            DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();

            // Convert.ToDecimal turns a missing (null) session value into 0, so without "SD_ID"
            // the list is filtered on device id 0.
            decimal SD_ID = Convert.ToDecimal(Session["SD_ID"]);

            fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceParametersTd._SD_ID, SD_ID);

            // The page size setting is converted to int; on success ReturnObject is a Data object
            // holding the rows and the paging state.
            operationresult = CYREVIA.Mercury.DataObjects.ScmDeviceParameters.List(LocalInstance.ConnectionInfo,
                                                              fieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationresult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data tbl = (CYREVIA.Framework.DataBase.Data)operationresult.ReturnObject;
                grdScm_DeviceParameters.DataSource = tbl.dataTable;
                grdScm_DeviceParameters.DataBind();
                // The pager receives the paging state and later drives PopulateSource.
                Wuc_Paginacao.Paging(tbl.paging);
            }
            else
            {
                // On failure the grid is left as it was and only an error alert is shown.
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(operationresult), MasterPages.AlertService.Types.Error);
            }
        }
        #endregion

        #region INTERFACE — LOAD PAGE
        /// <summary>
        ///     Carrega a página Baseado nos parametros passados
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();  // Carrega Informaçoes do Header da Pagina
                // Postbacks do not rebuild the grid here; only PopulateSource does.
                if (!Page.IsPostBack)
                {
                    Interface_LoadPos_DeviceParametersList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.AlertService.Types.Error);
            }


        }
        #endregion

        #region Events
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnInsertParameter_Click(object sender, EventArgs e)
        {
            // Relative redirect to the form with no RowEditId, which opens it for a new record.
            Response.Redirect("Scm_DeviceParameters_Form.aspx");
        }

        protected void grdScm_DeviceParameters_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string BaseURL;

                // The command argument is the row index on the current grid page; the record key
                // comes from the row's hidRowId hidden field.
                int rowIndex = Convert.ToInt32((e.CommandArgument));

                GridViewRow selectedRow = grdScm_DeviceParameters.Rows[rowIndex];
                HiddenField hidRowId = (HiddenField)selectedRow.FindControl("hidRowId");

                // The edit URL is built from the master page's BaseURL plus the row key as
                // RowEditId.
                BaseURL = MasterPage.BaseURL + "Seltefen/POSSys/Scm_DeviceParameters_Form.aspx?RowEditId=" + hidRowId.Value;

                Response.Redirect(BaseURL);
            }
        }
        protected void grdScm_DeviceParameters_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        protected void btnBack_Click(object sender, System.EventArgs e)
        {
            GoBackPage();
        }

        #region PAGINACAO

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not used; the page number is read from the pager control.
            Interface_LoadPos_DeviceParametersList(Wuc_Paginacao.atualpage);
        }

        #endregion
        #endregion
    }
}
