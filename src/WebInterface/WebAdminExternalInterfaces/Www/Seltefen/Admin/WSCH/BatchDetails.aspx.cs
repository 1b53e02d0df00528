/*
 * Shows the students of one batch in a paged grid filtered by student name, and lets the user
 * remove checked students from the batch. The batch id arrives on the query string and is kept in
 * session through lBatchId, and each data load reads it back from there. Page_Load, the filter
 * button and the pager all reach Interface_LoadDetailBatch, which asks the data layer for one page
 * of ten rows. Removal deletes each checked row by its grid data key, then recounts the batch and
 * reloads page one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;


namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public class SeltefenAdminWschBatchDetails : BaseSeltefenPage, IPaging
    {
        #region Controles

        protected Label litNameStudent;
        protected TextBox txtNameStudent;
        protected Button btnFilter;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnAppPath;
        protected GridView grdDetailBatch;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected Button btnRemoveStudents;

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

        /// <summary>
        /// Batch id kept in session under "BatchId" so it survives between requests. The getter
        /// returns 0 when nothing is stored, and int.Parse throws if the stored text is not a
        /// number.
        /// </summary>
        private int lBatchId
        {
            get
            {
                if (Session["BatchId"] != null)
                {
                    return int.Parse(Session["BatchId"].ToString());
                }
                return 0;
            }

            set { Session["BatchId"] = value; }
        }

        #endregion Propriedades

        #region Interface IPaging
        /// <summary>
        /// The pager calls this when the user changes page. The paging argument is not read; the
        /// page number comes from the pager control's atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadDetailBatch(Wuc_Paginacao1.atualpage);
        }
        #endregion

        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            // The batch id is stored and the page set up only when the request carries BatchId.
            // Without it nothing is loaded or bound by this handler.
            if (Request["BatchId"] != null)
            {
                lBatchId = int.Parse(Request["BatchId"].ToString());
                Interface_LoadPage();
            }            
        }

        protected void btnRemoveStudents_OnClick(object sender, EventArgs e)
        {
            OperationResult o = new OperationResult();

            bool foiSelecionado = false;
            int _iCCAID;
            // Each checked row is removed with its own call, so o ends up holding only the last
            // removal's result. The recount result below then replaces it and decides which alert
            // is shown.
            foreach (GridViewRow _oDataGridItem in grdDetailBatch.Rows)
            {
                if (((CheckBox)_oDataGridItem.FindControl("chkRow")).Checked == true)
                {
                    // The row's data key is the id sent to RemoveStudentBatch. If it does not
                    // parse, TryParse leaves _iCCAID at 0 and that 0 is still sent.
                    int.TryParse(grdDetailBatch.DataKeys[_oDataGridItem.RowIndex].Value.ToString(), out _iCCAID);

                    o = DataObjects.Batch.RemoveStudentBatch(LocalInstance.ConnectionInfo, _iCCAID, SessionUser.Name);
                    foiSelecionado = true;
                }
            }

            if (foiSelecionado)
            {
                // The recount runs once, after all removals, for the batch id read from session. A
                // null result shows no alert at all.
                o = DataObjects.Batch.UpdateBatchCount(LocalInstance.ConnectionInfo, lBatchId, SessionUser.Name);
               

                if (o != null)
                {
                    if (o.IsValid)
                    {
                        // The reload goes back to page one and keeps the current name filter.
                        Interface_LoadDetailBatch();
                        MasterPage.JavaScriptAlert("Alunos Removidos do lote", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                        
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert("Erro ao remover os alunos do lote. Tente novamente.");
                        
                    }
                }
                
            }
            else
            {
                MasterPage.JavaScriptAlert("Selecione os aluno para remover do lote.", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                
            }
        }

        #endregion Eventos

        #region Métodos

        private void Interface_LoadPage()
        {
            try
            {
                HasJQueryAlert = true;
                HasGrid = true;
                LoadHeader();

                // Hiding the pager, building the hidden URL and the first data load only happen on
                // the first request. Postbacks rely on view state and on the button and pager
                // handlers.
                if (!Page.IsPostBack)
                {
                    Wuc_Paginacao1.Visible = false;

                    // hdnAppPath is built in two steps: scheme, "://" and host here, then the
                    // application path plus "/Seltefen/Admin/WSCH/BatchList.aspx" after the grid
                    // loads.
                    hdnAppPath.Value = string.Format("{0}://{1}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.ServerVariables["HTTP_HOST"]);
                    Interface_LoadDetailBatch();
                    hdnAppPath.Value += HttpContext.Current.Request.ApplicationPath + "/Seltefen/Admin/WSCH/BatchList.aspx";
                }
            }            
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadDetailBatch()
        {
            Interface_LoadDetailBatch(1);
        }

        /// <summary>
        /// Sends the batch id and the name text as filters; the name is sent even when empty. It
        /// asks for page pPage with ten rows, and the returned Data carries both the table and the
        /// paging info that the pager displays.
        /// </summary>
        private void Interface_LoadDetailBatch(int pPage)
        {
            try
            {
                DataFieldCollection lDataFieldCollection = new DataFieldCollection();


                lDataFieldCollection.Add(DataObjectsTd.BatchTd._PRB_ID, lBatchId);
                lDataFieldCollection.Add(DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAME, txtNameStudent.Text);
                OperationResult OR = DataObjects.Batch.ListStudentBatch(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, 10);

                if (OR.IsValid)
                {

                    Data Data = (Data)OR.ReturnObject;

                    grdDetailBatch.DataSource = Data.dataTable;
                    grdDetailBatch.DataBind();

                    Wuc_Paginacao1.Paging(Data.paging);
                    // The pager is hidden when the requested page has no rows.
                    Wuc_Paginacao1.Visible = Data.dataTable.Rows.Count > 0;
                }
                else
                {
                    // Errors from the data layer and exceptions are both shown as browser alerts
                    // rather than thrown.
                    MasterPage.JavaScriptAlert(OR.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion Métodos

        /// <summary>
        /// Filtering always restarts at page one.
        /// </summary>
        protected void btnFilter_OnClick(object sender, EventArgs e)
        {
            Interface_LoadDetailBatch(1);
        }
    }
}
