/*
 * Returns an HTML fragment showing how one scheduled execution was distributed, for a caller that
 * loads it asynchronously. Page_Load reads the execution id from the request and checks that
 * execution's status. Only then does it bind the distribution grid. It renders DivMain alone into
 * the response and ends it. During binding, gvList_RowDataBound replaces empty cells with
 * localized text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmDistributionList_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Stays 0 when the request carries no _EditId, and that 0 is then passed as the id to both
        /// the status and the distribution lookups.
        /// </summary>
        private decimal gEditId;
        protected GridView gvList;
        protected Panel pnlDistribution;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivMain;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(Page.Request["_EditId"]))
            {
                gEditId = Convert.ToDecimal(Page.Request["_EditId"]);
            }
            // Only an execution whose status is "P" gets its distribution bound; any other status
            // hides the distribution panel instead, so the grid is never filled.
            if (ExecutedScheduler.GetExecutedStatus(LocalInstance.ConnectionInfo, gEditId).Equals("P"))
                LoadDistribution();
            else
                pnlDistribution.Visible = false;

            // The response holds only the HTML of DivMain: it is rendered into an in-memory
            // string, written out, and Response.End stops the page lifecycle so no other page
            // markup follows.
            System.Text.StringBuilder strBuilderHtml = new System.Text.StringBuilder();
            System.IO.StringWriter strWriter = new System.IO.StringWriter(strBuilderHtml);
            System.Web.UI.HtmlTextWriter htmlTextWriter = new HtmlTextWriter(strWriter);
            try
            {
                DivMain.RenderControl(htmlTextWriter);
            }
            catch{ }

            Response.Write(strBuilderHtml.ToString());
            Response.End();
        }
        

        private void LoadDistribution()
        {
            gvList.DataSource = ExecutedScheduler.GetDataDistribution(LocalInstance.ConnectionInfo, gEditId);
            gvList.DataBind();
        }

        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // GridView renders null or empty bound values as "&nbsp;", so that literal
                    // marks a missing value and is swapped for a localized text.
                    if (e.Row.Cells[2].Text == "&nbsp;")
                    {
                        e.Row.Cells[2].Text = GetLocalResourceObject("NotActive").ToString();
                    }
                    if (e.Row.Cells[1].Text == "&nbsp;")
                    {
                        e.Row.Cells[1].Text = GetLocalResourceObject("NotSend").ToString();
                    }
                }
            }
            catch(Exception ex) { throw ex; }
        }

        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
           
        }
    }
}
