/*
 * Returns the status of one executed scheduler run as a bare HTML fragment rather than a full
 * page. Page_Load reads the run id from _EditId. PopulateItens looks up that run and fills the
 * literals inside DivMain. Then only DivMain is rendered into a string, written to the response,
 * and the response is ended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Web.SessionState;
using CYREVIA.Mercury.DataObjects;
using Operator = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using System.IO;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmGenerationFile_Async : BaseSeltefenPage
    {
        /// <summary>
        /// Id of the executed scheduler run to show; it stays 0 when _EditId is absent or empty.
        /// </summary>
        private decimal gEditId;
        protected void Page_Load(object sender, EventArgs e)
        {


            if (!string.IsNullOrEmpty(Request["_EditId"]))
            {
                gEditId = Convert.ToDecimal(Request["_EditId"]);
            }

            PopulateItens();

            StringBuilder sb = new StringBuilder();
            StringWriter tw = new StringWriter(sb);
            HtmlTextWriter hw = new HtmlTextWriter(tw);

            // Rendering DivMain alone into the StringBuilder keeps the form and page markup out of
            // the output, so the caller gets just the inner block.
            DivMain.RenderControl(hw);

            Response.Write(sb.ToString());
            // Ending the response here stops the normal page render, which would otherwise append
            // the whole page after the fragment.
            Response.End();
        }

        #region Populate Itens
        private void PopulateItens()
        {
            OperationResult results;
            DataRow _Row;
            CYREVIA.Mercury.DataObjects.DataFieldCollection lFields = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            lFields.Add(TableDefinitions.ExecutedSchedulerTd._ESCH_ID, gEditId);
            

            try
            {
                results = Operator.ExecutedScheduler.List(LocalInstance.ConnectionInfo, lFields);
                if (results.IsValid)
                {
                    _Row = ((DataTable)results.ReturnObject).Rows[0];
                    litTypeValue.Text = _Row["SCHPRC_DESC"].ToString();
                    litStartGenerationValue.Text = _Row["ESCH_STARTDATE"].ToString();
                    litEndGenerationValue.Text = _Row["ESCH_ENDDATE"].ToString();
                    // Status codes R, P and E map to localized text; any other code leaves
                    // litStatusValue as it was.
                    switch (_Row["ESCH_EXECSTATUS"].ToString())
                    {
                        case "R":
                            litStatusValue.Text = GetLocalResourceObject("InExec").ToString();
                            break;
                        case "P":
                            litStatusValue.Text = GetLocalResourceObject("Processed").ToString();
                            break;
                        case "E":
                            litStatusValue.Text = GetLocalResourceObject("Error").ToString();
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
