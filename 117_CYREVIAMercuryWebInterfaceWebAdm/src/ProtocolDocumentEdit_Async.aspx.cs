/*
 * Sends a stored report file back to the browser as a download. Page_Load calls DownloadRpt, which
 * reads the DOCP_ID query value and asks DocumentProtocol.GetReportFile for the matching record.
 * It then writes that record's report bytes as an attachment named Relatorio.rpt. If the id is
 * missing, the lookup is not valid, or no row comes back, nothing is written.
 */
using System;
using System.Web.UI;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalDefinitions;
using System.Data;
using System.Web;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProtocolDocumentEdit_Async : BaseSeltefenPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            DownloadRpt();
        }

        #region Eventos de Relatotio.

        protected void DownloadRpt()
        {
            string lStrFileName = string.Empty;
            string lStrTipoDocumento = string.Empty;
            int lIntDOCP_ID;
            byte[] lBytArr = null;

            try
            {
                //Obtem o Id do documento do protocolo.
                if (Request.QueryString["DOCP_ID"] != null && !String.IsNullOrEmpty(Request.QueryString["DOCP_ID"]))
                {
                    // Convert.ToInt32 throws on a non-numeric or out-of-range value, and the catch
                    // below passes that exception on.
                    lIntDOCP_ID = Convert.ToInt32(Request.QueryString["DOCP_ID"]);

                    OperationResult result = DocumentProtocol.GetReportFile(LocalInstance.ConnectionInfo, lIntDOCP_ID);

                    if (result.IsValid)
                    {
                        // On success ReturnObject holds a single DataRow, and the report bytes
                        // come from its DOCP_RPT column.
                        DataRow lDtrRpt = (DataRow)result.ReturnObject;

                        if (lDtrRpt != null)
                        {
                            lBytArr = (byte[])lDtrRpt[TableDefinitions.DocumentProtocolTd._DOCP_RPT.Name];
                            lStrFileName = "Relatorio.rpt";

                            //Download.
                            Response.Clear();
                            // The file name is fixed, so every download arrives as Relatorio.rpt
                            // whatever the document.
                            Response.AddHeader("Content-Disposition", "Attachment; Filename=" + lStrFileName);
                            Response.AddHeader("Content-Length", lBytArr.Length.ToString());
                            Response.ContentType = "application/octet-stream";
                            Response.BinaryWrite(lBytArr);
                            // Ends the request after the bytes are written, so no page markup is
                            // added to the file.
                            HttpContext.Current.ApplicationInstance.CompleteRequest();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
