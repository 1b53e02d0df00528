/*
 * Lists executed scheduler runs in a paged grid filtered by request values, and also answers a
 * plain-text query for the latest version of a type. When the query string carries
 * GetLatestVersion=1, Page_Load writes that version and ends the response. Otherwise, request
 * values are parsed into the g* fields, where "-1" means no filter. PopulaGrid then turns only the
 * set filters into query parameters, binds one page and passes the paging data to the pager
 * control, which calls PopulateSource on page changes. Row events translate status codes and build
 * a detail link from hidden columns 8 and 9.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.EOD;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using CYREVIA.Framework.Text;

using System.Data;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;


#endregion


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmMonitoringList_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        protected System.Web.Profile.DefaultProfile Profile { 
            // Reaches the profile through the page's HttpContext; the result is null if the
            // context profile is not a DefaultProfile.
            get {return ((Page)this).Context.Profile as System.Web.Profile.DefaultProfile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return ((Page)this).Context.ApplicationInstance; }
        }

        /// <summary>
        /// Filter state for the current request. PopulaGrid reads these fields, so they must be
        /// filled before it runs; zero, DateTime.MinValue and "-1" mean that filter is not applied.
        /// </summary>
        string gUrl;
        decimal gNumberMaxRec;
        decimal gType;
        DateTime gStartDate;
        DateTime gEndDate;
        string gStatus;
        decimal gVersion;

        /// <summary>
        /// Obtem a última versão cadastrada para o tipo informado
        /// </summary>
        private void GetLatestVersion()
        {
            // A _Type of "-1" leaves EviId at 0, so the lookup runs for type 0.
            decimal EviId = 0;
            decimal LatestVersion = 0;

            if (Request["_Type"].ToString() != "-1")
                EviId = Convert.ToDecimal(Request["_Type"]);

            LatestVersion = ExecutedScheduler.GetLastVersion(LocalInstance.ConnectionInfo, EviId);

            Response.Write(LatestVersion.ToString());
            // Ending the response here stops the rest of the page from rendering, so the caller
            // receives only the version number as text.
            Response.End();
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Stays -1 unless a later _NumberMaxRec value overwrites it.
            gNumberMaxRec = -1;

            if (Request.QueryString["GetLatestVersion"] != null && Request.QueryString["GetLatestVersion"].ToString() == "1")
            {
                this.GetLatestVersion();
            }
        }

        /// <summary>
        /// Monta a pagina com os dados passados via Request.
        /// </summary>
        private void Interface_LoadExecutedSachedulerList()
        {
            if (!string.IsNullOrEmpty(Page.Request["_NumberMaxRec"]))
                gNumberMaxRec = Convert.ToDecimal(Page.Request["_NumberMaxRec"]);

            if (!string.IsNullOrEmpty(Page.Request["_Url"]))
                gUrl = Page.Request["_Url"].ToString();

            // The sentinel "-1" is mapped to 0, which PopulaGrid treats as no type filter because
            // it only filters when gType > 0. For example, _Type=-1 produces no _SCHPRC_ID
            // parameter.
            if (Page.Request["_Type"].ToString() != "-1")
                gType = Convert.ToDecimal(Page.Request["_Type"]);
            else
                gType = 0;

            // A start or end date of "-1" becomes DateTime.MinValue, which PopulaGrid skips.
            if (Page.Request["_StartDate"].ToString() != "-1")
                gStartDate = Convert.ToDateTime(Page.Request["_StartDate"]);
            else
                gStartDate = DateTime.MinValue;

            if (Page.Request["_EndDate"].ToString() != "-1")
                gEndDate = Convert.ToDateTime(Page.Request["_EndDate"]);
            else
                gEndDate = DateTime.MinValue;

            if (Page.Request["_Status"].ToString() != "-1")
                gStatus = Page.Request["_Status"].ToString();
            else
                gStatus = "-1";

            if (Page.Request["_Version"].ToString() != "-1")
                gVersion = Convert.ToDecimal(Page.Request["_Version"]);
            else
                gVersion = 0;

            // Reloads the page the pager currently shows, so the new filters keep the current page
            // position.
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        ///  Responsavel por popular o gridview
        /// </summary>
        public void PopulaGrid(int pPage)
        {
            DataFieldCollection parameter = new DataFieldCollection();

            try
            {
                OperationResult result = null;
                    
                // Each filter is added only when it differs from its "not set" value, so an empty
                // collection lists every run.
                if(gType > 0)
                    parameter.Add(TableDefinitions.ExecutedSchedulerTd._SCHPRC_ID, gType);

                if (gStartDate != DateTime.MinValue)
                    parameter.Add(TableDefinitions.ExecutedSchedulerTd._ESCH_STARTDATE, gStartDate);

                if (gEndDate != DateTime.MinValue)
                    parameter.Add(TableDefinitions.ExecutedSchedulerTd._ESCH_ENDDATE, gEndDate);

                if (gStatus != "-1")
                    parameter.Add(TableDefinitions.ExecutedSchedulerTd._ESCH_EXECSTATUS, gStatus);

                if (gVersion > 0)
                    parameter.Add(TableDefinitions.ExecutedSchedulerTd._EVI_VERSION, gVersion);

                // The page size comes from the validated settings, and pPage selects which slice
                // the list call returns.
                result = ExecutedScheduler.List(LocalInstance.ConnectionInfo, parameter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize) );

                if (result.IsValid)
                {
                    // Columns 8 and 9 are made visible only while binding so their cells receive
                    // values. They are hidden again afterwards, but RowCommand still reads those
                    // cell texts to build the detail link.
                    gvExecutedScheduler.Columns[8].Visible = true;
                    gvExecutedScheduler.Columns[9].Visible = true;


                    CYREVIA.Framework.DataBase.Data returnedData = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;

        			gvExecutedScheduler.DataSource = returnedData.dataTable;
					gvExecutedScheduler.DataBind();


                    // Gives the pager the paging data from this result so its page count and
                    // current page match the bound rows.
                    Wuc_Paginacao1.Paging(returnedData.paging);

                    gvExecutedScheduler.Columns[8].Visible = false;
                    gvExecutedScheduler.Columns[9].Visible = false;
                }
            }
            catch 
            {
            }
        }

       

        protected void gvExecutedScheduler_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    // Cell 4 holds the raw execution status code. R, P and E are replaced with
                    // localized text, and any other code is shown unchanged.
                    switch (e.Row.Cells[4].Text)
                    {
                        case "R":
                            e.Row.Cells[4].Text = GetLocalResourceObject("InExec").ToString();
                            break;
                        case "P":
                            e.Row.Cells[4].Text = GetLocalResourceObject("Processed").ToString();
                            break;
                        case "E":
                            e.Row.Cells[4].Text = GetLocalResourceObject("Error").ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected void gvExecutedScheduler_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string str_redirect;
                
                // CommandArgument is the row index within the rows of the currently bound page,
                // not a record id.
                int index   = Convert.ToInt32(e.CommandArgument);
                 
                System.Web.UI.WebControls.GridViewRow selectedRow = gvExecutedScheduler.Rows[index];
                // Cells 8 and 9 carry the row's id and process id into the details page query
                // string. Their text is present because of the visibility toggle in PopulaGrid.
                str_redirect = gUrl + "Seltefen/Admin/EOD/frmMonitoringDetails.aspx?RowEditId=" + selectedRow.Cells[8].Text + "&_ProcessId=" + selectedRow.Cells[9].Text;

                Response.Redirect(str_redirect);
            }
        }

        ///// <summary>
        ///// Metodo exigido pela interface IPaging, implementado para popular a classe componente
        ///// de paginação sempre que a página for alterada.
        ///// </summary>
        ///// <param name="paging">Parametro obrigatorio para interger IPaging</param>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not used. The grid is rebuilt for the pager's current page
            // using the filter fields already held.
            this.PopulaGrid(Wuc_Paginacao1.atualpage);
        
        }

        
    }
}
