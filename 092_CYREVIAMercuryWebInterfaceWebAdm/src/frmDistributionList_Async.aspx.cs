/*
 * Returns an HTML fragment for an asynchronous request. It reads the record id from the request
 * and checks the executed-scheduler status for that id: the distribution grid is bound only when
 * the status is "P", and otherwise the distribution panel is hidden. DivMain is then rendered into
 * a string and written as the entire response, so the normal page output never follows. While rows
 * are bound, localized text replaces empty cells.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

//CYREVIA
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using OD = CYREVIA.Mercury.DataObjects;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmDistributionList_Async : BaseSeltefenPage
    {
        #region Atributes

        /// <summary>
        /// Id taken from the _EditId request value; it stays 0 when that value is missing or empty,
        /// and the status lookup then runs with 0.
        /// </summary>
        decimal gEditId;
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // This writer chain collects DivMain's markup in sb so that the fragment can be sent
            // on its own instead of through the normal page render.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StringWriter sw = new System.IO.StringWriter(sb);
            HtmlTextWriter writer = new HtmlTextWriter(sw);

            if (!string.IsNullOrEmpty(this.Page.Request["_EditId"])) { this.gEditId = Convert.ToDecimal(this.Page.Request["_EditId"]); }

            // Any status other than "P" leaves the grid unbound and the panel hidden, so the
            // fragment carries no distribution rows.
            if (OD.WebAdminExternalInterfaces.ExecutedScheduler.GetExecutedStatus(LocalInstance.ConnectionInfo, this.gEditId).Equals("P"))
            {
                this.LoadDistribution();
            }
            else { this.pnlDistribution.Visible = false; }

            // A failure while rendering is swallowed, and whatever markup reached sb before it is
            // still written below.
            try
            {
                this.DivMain.RenderControl(writer);
            }
            catch { }

            Response.Write(sb.ToString());
            // Response.End stops the request here, so only the fragment above is returned and the
            // page's own render never runs.
            Response.End();
        }
      
        #endregion

        #region Methods

        private void LoadDistribution()
        {
            // Uses the gEditId set in Page_Load, so this must run after that assignment.
            this.gvList.DataSource = OD.WebAdminExternalInterfaces.ExecutedScheduler.GetDataDistribution(LocalInstance.ConnectionInfo, this.gEditId);
            this.gvList.DataBind();
        }
        #endregion

        #region Grid Events
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    // GridView writes an empty cell as "&nbsp;"; empty cells get localized text
                    // instead: column 2 gets "NotActive", column 1 gets "NotSend".
                    if (e.Row.Cells[2].Text == "&nbsp;") e.Row.Cells[2].Text = base.GetLocalResourceObject("NotActive").ToString();
                    if (e.Row.Cells[1].Text == "&nbsp;") e.Row.Cells[1].Text = base.GetLocalResourceObject("NotSend").ToString();  

                }
            }
            catch (Exception ex) { throw ex; }
        }
      
        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }
        #endregion

    }
}
