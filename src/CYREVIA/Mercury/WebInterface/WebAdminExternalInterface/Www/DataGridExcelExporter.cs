using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// Sends a bound grid to the browser as an Excel download: the grid's HTML with the Excel
    /// content type, under the file name given. The page must override VerifyRenderingInServerForm,
    /// because the grid is rendered outside its form.
    /// </summary>
    public class DataGridExcelExporter
    {
        private Control mGrid;

        public DataGridExcelExporter(Control pGrid)
        {
            mGrid = pGrid;
        }

        public void Export(string pFileName)
        {
            HttpResponse lResponse = HttpContext.Current.Response;

            StringWriter lStringWriter = new StringWriter();
            HtmlTextWriter lHtmlTextWriter = new HtmlTextWriter(lStringWriter);
            mGrid.RenderControl(lHtmlTextWriter);

            lResponse.Clear();
            lResponse.Buffer = true;
            lResponse.ContentType = "application/vnd.ms-excel";
            lResponse.AddHeader("Content-Disposition", "attachment; filename=" + pFileName);
            lResponse.Write(lStringWriter.ToString());
            lResponse.End();
        }
    }
}
