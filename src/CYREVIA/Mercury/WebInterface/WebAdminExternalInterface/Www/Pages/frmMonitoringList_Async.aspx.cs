/*
 * Serves a paged, filterable list of scheduler executions, plus a plain-text answer giving the
 * latest version number. Page_Load handles only the version query.
 * Interface_LoadExecutedSachedulerList turns request parameters into filter fields, and PopulaGrid
 * turns those fields into a query. PopulaGrid then binds one page of results and updates the
 * paging control. PopulateSource reloads the grid at that control's current page. Two hidden grid
 * columns carry the ids that gvExecutedScheduler_RowCommand uses to build the details link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmMonitoringList_Async : BaseSeltefenPage, IPaging, System.Web.SessionState.IRequiresSessionState
    {
        private string gUrl;
        private decimal gNumberMaxRec;
        private decimal gType;
        private DateTime gStartDate;
        private DateTime gEndDate;
        private string gStatus;
        private decimal gVersion;
        protected GridView gvExecutedScheduler;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected Panel pnlGrid;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// A _Type of "-1" leaves the type at 0, and that 0 is what GetLastVersion receives. The
        /// result is written as bare text and Response.End cuts off the normal page output, so the
        /// caller reads only the number.
        /// </summary>
        private void GetLatestVersion()
        {
            decimal lType = 0;
            decimal lLatestVersion = 0;

            if (Page.Request["_Type"].ToString() != "-1")
                lType = Convert.ToDecimal(Page.Request["_Type"]);

            lLatestVersion = ExecutedScheduler.GetLastVersion(LocalInstance.ConnectionInfo, lType);

            Response.Write(lLatestVersion.ToString());
            Response.End();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            gNumberMaxRec = -1;

            // Only the exact query value "1" triggers the version lookup; without it Page_Load
            // does nothing beyond resetting gNumberMaxRec.
            if (Request.QueryString["GetLatestVersion"] != null &&
                Request.QueryString["GetLatestVersion"].ToString() == "1")
            {
                GetLatestVersion();
            }
        }
        /// <summary>
        /// Each filter parameter uses "-1" for "not set", mapped to a neutral value that PopulaGrid
        /// skips. That value is 0 for type and version, DateTime.MinValue for dates, and "-1" for
        /// status. For example, _Type=-1 and _Version=3 filter by version 3 only.
        /// </summary>
        private void Interface_LoadExecutedSachedulerList()
        {

            if (!string.IsNullOrEmpty(Page.Request["_NumberMaxRec"]))
            {
                gNumberMaxRec = Convert.ToDecimal(Page.Request["_NumberMaxRec"]);
            }
            if (!string.IsNullOrEmpty(Page.Request["_Url"]))
            {
                gUrl = Page.Request["_Url"].ToString();
            }
            if (Page.Request["_Type"].ToString() != "-1")
            {
                gType = Convert.ToDecimal(Page.Request["_Type"]);
            }
            else
            {
                gType = 0;
            }
            if (Page.Request["_StartDate"].ToString() != "-1")
            {
                gStartDate = Convert.ToDateTime(Page.Request["_StartDate"]);
            }
            else
            {
                gStartDate = DateTime.MinValue;
            }
            if (Page.Request["_EndDate"].ToString() != "-1")
            {
                gEndDate = Convert.ToDateTime(Page.Request["_EndDate"]);
            }
            else
            {
                gEndDate = DateTime.MinValue;
            }
            if (Page.Request["_Status"].ToString() != "-1")
            {
                gStatus = Page.Request["_Status"].ToString();
            }
            else
            {
                gStatus = "-1";
            }
            if (Page.Request["_Version"].ToString() != "-1")
            {
                gVersion = Convert.ToDecimal(Page.Request["_Version"]);
            }
            else
            {
                gVersion = 0;
            }

            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        public void PopulaGrid(int pPage)
        {
            DataFieldCollection pFieldCollection = new DataFieldCollection();

            try
            {
                // A field is added only when its value differs from the neutral default, so an
                // empty collection lists every execution.
                if (gType > 0)
                    pFieldCollection.Add(ExecutedSchedulerTd._SCHPRC_ID, gType);
                if (gStartDate != DateTime.MinValue)
                    pFieldCollection.Add(ExecutedSchedulerTd._ESCH_STARTDATE, gStartDate);
                if(gEndDate != DateTime.MinValue)
                    pFieldCollection.Add(ExecutedSchedulerTd._ESCH_ENDDATE, gEndDate);
                if (gStatus != "-1")
                    pFieldCollection.Add(ExecutedSchedulerTd._ESCH_EXECSTATUS, gStatus);
                if (gVersion > 0)
                    pFieldCollection.Add(ExecutedSchedulerTd._EVI_VERSION, gVersion);

                // The page size comes from the validated settings, while pPage selects which page
                // of that size is returned.
                OperationResult pResult = ExecutedScheduler.List(LocalInstance.ConnectionInfo, pFieldCollection, pPage,
                                                                 Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                                                                
                if (pResult.IsValid)
                {
                    // Columns 8 and 9 are made visible around DataBind so their cells receive text
                    // while rows are built. Hiding them afterwards keeps that text in the rows for
                    // gvExecutedScheduler_RowCommand but leaves it out of the rendered table.
                    gvExecutedScheduler.Columns[8].Visible = true;
                    gvExecutedScheduler.Columns[9].Visible = true;

                    CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)pResult.ReturnObject;

                    gvExecutedScheduler.DataSource = data.dataTable;
                    gvExecutedScheduler.DataBind();

                    this.Wuc_Paginacao1.Paging(data.paging);

                    gvExecutedScheduler.Columns[8].Visible = false;
                    gvExecutedScheduler.Columns[9].Visible = false;
                }

            }
            catch
            {
            }
        }
        protected void gvExecutedScheduler_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Status codes R, P and E become localized labels, so "P" shows as the
                    // Processed text; any other code stays as stored.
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
            catch (Exception ex) { throw ex ; }
        }

        protected void gvExecutedScheduler_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            String lUrl;

            if (e.CommandName == "Edit")
            {
                // Retrieve the row index stored in the 
                // CommandArgument property.
                int index = Convert.ToInt32(e.CommandArgument);

                // Retrieve the row that contains the button 
                // from the Rows collection.
                GridViewRow row = gvExecutedScheduler.Rows[index];

                // Cells 8 and 9 hold the execution id and process id that were filled in during
                // PopulaGrid's binding. An empty gUrl leaves the link relative, starting at
                // "Seltefen/".
                lUrl = GetLocalBaseUrl(gUrl) + "Seltefen/Admin/EOD/frmMonitoringDetails.aspx?RowEditId=" + row.Cells[8].Text + "&_ProcessId=" + row.Cells[9].Text;

                Response.Redirect(lUrl);
            }
        }


        /// <summary>
        /// A non-empty URL is kept only if, resolved against the current request URL, it has the
        /// same scheme and server, compared without regard to case. A relative path therefore
        /// passes, while an absolute URL to another host falls back to the application root "~/".
        /// </summary>
        private string GetLocalBaseUrl(string pUrl)
        {
            if (string.IsNullOrEmpty(pUrl))
                return pUrl;

            Uri lTarget;
            if (Uri.TryCreate(Request.Url, pUrl, out lTarget) &&
                Uri.Compare(lTarget, Request.Url, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
                return pUrl;

            return "~/";
        }

        /// <summary>
        /// The paging argument is ignored; the grid is reloaded from the paging control's current
        /// page using the filters already held in the fields.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
          
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }
    }
}
