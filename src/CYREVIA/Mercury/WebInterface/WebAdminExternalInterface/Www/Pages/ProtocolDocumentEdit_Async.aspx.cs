/*
 * Sends the stored .rpt template of the protocol document named by the DOCP_ID query string as a
 * file download. If the id is missing or empty, the lookup is not valid, no row comes back, or the
 * template column is DBNull, the method writes nothing and the page renders as usual.
 */
using System;
using System.Web;
using CYREVIA.Mercury.DataObjects;
using System.Security;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProtocolDocumentEdit_Async : BaseSeltefenPage
    {
        #region Eventos
        protected void Page_Load(object sender, EventArgs e)
        {
            DownloadRpt();
        }
        #endregion

        #region Métodos
        protected void DownloadRpt()
        {
            string lPath = string.Empty;
            string lTipoDocumento = string.Empty;
            int lDOCP_ID;
            byte[] lFileRPT = null;

            try
            {
                if (Request.QueryString["DOCP_ID"] != null && !string.IsNullOrEmpty(Request.QueryString["DOCP_ID"]))
                {
                    // A non-numeric DOCP_ID throws a FormatException, which is thrown again to the
                    // caller.
                    lDOCP_ID = Convert.ToInt32(Request.QueryString["DOCP_ID"]);

                    OperationResult lOperationResult = CYREVIA.Mercury.DataObjects.DocumentProtocol.GetReportFile(LocalInstance.ConnectionInfo, lDOCP_ID);
                    if (lOperationResult.IsValid)
                    {
                        System.Data.DataRow lRow = (System.Data.DataRow)lOperationResult.ReturnObject;
                        if (lRow != null && !(lRow[TableDefinitions.DocumentProtocolTd._DOCP_RPT.Name] is DBNull))
                        {
                            // A template column holding DBNull, which happens when a record was
                            // saved without a file, writes no file.
                            lFileRPT = (byte[])lRow[TableDefinitions.DocumentProtocolTd._DOCP_RPT.Name];
                            // Every record downloads under the same fixed file name.
                            lPath = "Relatorio.rpt";

                            // Clears any buffered output so the response body holds only the
                            // template bytes.
                            Response.Clear();
                            Response.AddHeader("Content-Disposition", "Attachment; Filename=" + lPath);
                            Response.AddHeader("Content-Length", lFileRPT.Length.ToString());
                            Response.ContentType = "application/octet-stream";
                            Response.BinaryWrite(lFileRPT);
                            Response.Flush();
                            // Suppressing content and completing the request ends the pipeline
                            // without rendering the page markup after the bytes, and without the
                            // thread abort that Response.End raises.
                            Response.SuppressContent = true;
                            HttpContext.Current.ApplicationInstance.CompleteRequest();
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
