/*
 * Returns an HTML fragment for one executed-scheduler record instead of a full page. Page_Load
 * reads the record id from the _EditId request value into gEditId. PopulateItens then looks the
 * record up through ExecutedScheduler.List and fills the version, status, start and end literals.
 * Finally only DivMain is rendered to a string, written to the response, and the response is
 * ended, so the caller receives just that div's markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Collections.Generic;
using System.Text;
using System.IO;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmGenerationVersion_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region[Controls]

        protected Literal litGenerationVersion;
        protected Literal litVersion;
        protected Literal litVersionNumber;
        protected Literal litStatusVersion;
        protected Literal litStatusVersionValue;
        protected Literal litStartGenerationVersion;
        protected Literal litStartGenerationVersionValue;
        protected Literal litEndGenerationVersion;
        protected Literal litEndGenerationVersionValue;
        protected HtmlGenericControl DivMain;
        protected HtmlForm form1;

        #endregion[Controls]

        #region[Properties]

        /// <summary>
        /// Record id used as the ESCH_ID filter in PopulateItens. It stays 0 when the request
        /// carries no _EditId value.
        /// </summary>
        private decimal gEditId;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion[Properties]

        #region[Page Events Overrides]

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Page.Request["_EditId"]))
            {
                // This conversion sits outside PopulateItens' try block, so a non-numeric _EditId
                // throws a FormatException here.
                gEditId = Convert.ToDecimal(Page.Request["_EditId"]);
            }
            // Must run before the render below so the literals inside DivMain already hold the
            // record's values.
            PopulateItens();
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            DivMain.RenderControl(htw);
            Response.Write(sb.ToString());
            // Ending the response here stops the normal page render from adding the full page
            // markup after the fragment.
            Response.End();
        }

        #endregion[Page Events Overrides]

        #region[Private Methods]

        private void PopulateItens()
        {
            OperationResult operationResult;
            DataRow dataRowResult;

            DataFieldCollection dataFieldCollectionResult = new DataFieldCollection();
            dataFieldCollectionResult.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._ESCH_ID, gEditId);
            try
            {
                operationResult = ExecutedScheduler.List(LocalInstance.ConnectionInfo, dataFieldCollectionResult);
                if (operationResult.IsValid)
                {
                    // Only the first row is read. If the table is empty, Rows[0] throws and the
                    // empty catch leaves every literal unchanged.
                    dataRowResult = ((DataTable)operationResult.ReturnObject).Rows[0];
                    litVersionNumber.Text = dataRowResult["EVI_VERSION"].ToString();
                    // R maps to InExec, P to Processed and E to Error. Any other code leaves
                    // litStatusVersionValue as it is.
                    switch (dataRowResult["ESCH_EXECSTATUS"].ToString())
                    {
                        case "R":
                            litStatusVersionValue.Text = GetLocalResourceObject("InExec").ToString();
                            break;
                        case "P":
                            litStatusVersionValue.Text = GetLocalResourceObject("Processed").ToString();
                            break;
                        case "E":
                            litStatusVersionValue.Text = GetLocalResourceObject("Error").ToString();
                            break;
                        default:
                            break;
                    }

                    // Values are shown through ToString, so a DateTime follows the current
                    // culture's format and a DBNull shows as an empty string.
                    litStartGenerationVersionValue.Text = dataRowResult["ESCH_STARTDATE"].ToString();
                    litEndGenerationVersionValue.Text = dataRowResult["ESCH_ENDDATE"].ToString();
                }
            }
            catch
            {
            }
        }

        #endregion[Private Methods]
    }
}
