/*
 * Returns an HTML fragment with the process type, start and end dates and status of one executed
 * scheduler run for file generation, chosen by the _EditId query value. Page_Load fills the
 * literals through PopulateItens, renders only DivMain into a string, writes it as the response
 * and ends the response. Through IRequiresSessionState the handler has session state.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Framework.Text;
using CYREVIA.Framework.DataBase;
using System.IO;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmGenerationFile_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        private decimal gEditId;

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without _EditId, gEditId stays 0 and the filter uses 0; a non-numeric value throws
            // from Convert.ToDecimal, which is not caught here.
            if (!String.IsNullOrEmpty(Page.Request["_EditId"]))
                gEditId = Convert.ToDecimal(Page.Request["_EditId"]);

            this.PopulateItens();

            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            // Renders just DivMain into the StringBuilder, not the whole page.
            DivMain.RenderControl(htw);

            Page.Response.Write(
                    #region builder
                    sb.ToString()
                    #endregion
                );
            // Ends the response so no full page markup follows the fragment.
            Response.End();
        }
        #endregion

        #region Methods

        private void PopulateItens()
        {

            OperationResult result;
            DataRow drInfo;
            DataFieldCollection filter;

            filter = new DataFieldCollection();
            filter.Add(ExecutedSchedulerTd._ESCH_ID, gEditId);

            try
            {
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ExecutedScheduler.List(LocalInstance.ConnectionInfo, filter);

                if (result.IsValid)
                {
                    // Only the first row of the result is read.
                    drInfo = ((DataTable)result.ReturnObject).Rows[0];

                    litTypeValue.Text = drInfo["SCHPRC_DESC"].ToString();
                    litStartGenerationValue.Text = drInfo["ESCH_STARTDATE"].ToString();
                    // A DBNull start or end date shows as an empty string.
                    litEndGenerationValue.Text = drInfo["ESCH_ENDDATE"].ToString();

                    // Only R, P and E set the status text; any other code leaves the literal
                    // unchanged.
                    switch (drInfo["ESCH_EXECSTATUS"].ToString())
                    {
                        case "R": litStatusValue.Text = GetLocalResourceObject("InExec").ToString();
                            break;
                        case "P": litStatusValue.Text = GetLocalResourceObject("Processed").ToString();
                            break;
                        case "E": litStatusValue.Text = GetLocalResourceObject("Error").ToString();
                            break;
                    }
                }
            }
            catch
            {

            }
        }

        #endregion
    }
}
