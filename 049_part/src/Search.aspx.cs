/*
 * Turns a request into a PDF. The query string gives the Crystal Reports template, file title and
 * parameters. The page deletes earlier PDFs from the export folder, loads the template, and
 * applies the application's database logon to it. It then sets the parameters, exports the PDF and
 * injects a header script that navigates the window to the file's URL. gReport is shared between
 * Page_Load and ApplyPermission, so the template must be loaded before permissions are applied.
 * Errors are written to the response instead of being thrown.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Web.Configuration;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

public partial class _ReportViewer_Search : BasePage
{
    #region  Fields 

    /// <summary>
    /// Set in Page_Load and read by ApplyPermission; it stays null if Page_Load fails before
    /// creating it.
    /// </summary>
    private ReportDocument gReport;

    #endregion

    #region Métodos

    protected void Page_Load(object sender, EventArgs e)
    {
        string AppPath = HttpContext.Current.Request.ApplicationPath;
        string SchemeName = "";
        // Any non-empty SSL setting, even "false", selects https. A root application path "/"
        // becomes empty so the URL does not get a double slash.
        if (!String.IsNullOrEmpty(WebConfigurationManager.AppSettings["SSL"])) { SchemeName = string.Format("https://{0}{1}/", HttpContext.Current.Request.ServerVariables["HTTP_HOST"], (AppPath.Equals("/") ? string.Empty : AppPath)); }
        else { SchemeName = string.Format("http://{0}{1}/", HttpContext.Current.Request.ServerVariables["HTTP_HOST"], (AppPath.Equals("/") ? string.Empty : AppPath)); }

        string  strWebPath = string.Empty;   
        string strReportName = string.Empty;
        try
        {

            if (!System.IO.Directory.Exists(ConfigurationManager.AppSettings["ReportStorage"] + @"/Report"))
            {
                System.IO.Directory.CreateDirectory(ConfigurationManager.AppSettings["ReportStorage"] + @"/Report");
            }

            System.IO.DirectoryInfo oDir = new System.IO.DirectoryInfo(ConfigurationManager.AppSettings["ReportStorage"].ToString() + @"/Report");
            // Every PDF in the export folder is removed on each request, so only the newest export
            // remains.
            System.IO.FileInfo[] arrFiles = (from p in oDir.GetFiles("*.pdf")
                                             where p.Extension == ".pdf"
                                             select p).ToArray();
            foreach (System.IO.FileInfo oFile in arrFiles)
            {
                // Attributes are reset so read-only files can still be deleted.
                oFile.Attributes = System.IO.FileAttributes.Normal;
                System.IO.File.Delete(oFile.FullName);
            }

            gReport = new ReportDocument();
            string strFileName = Request.QueryString["Title"].ToString();
            strWebPath = Request.QueryString["Report"].ToString();
            // The Report value is appended directly to the storage folder, so it needs a leading
            // separator to resolve inside it.
            gReport.Load(ResolveInsideFolder(ConfigurationManager.AppSettings["ReportStorage"].ToString(), strWebPath));
            // Must follow Load, because ApplyPermission walks the loaded report's tables.
            ApplyPermission();
            // Parameters arrive as name=value pairs joined by '§'. An entry without '=' makes
            // arrParams[1] throw, and the catch below reports it.
            string[] ArrayParameter = Request.QueryString["Parameters"].Split('§');
            foreach (string strParameter in ArrayParameter)
            {
                string[] arrParams = strParameter.Split('=');
                int iValue;
                DateTime dValue;
                // The type is tried in order: int, then DateTime, then string. For example
                // "Year=2023" sets 2023 as an int, "Start=2023-01-05" sets a date, and "Name=abc"
                // sets text.
                if (int.TryParse(arrParams[1], out iValue))
                {
                    gReport.SetParameterValue(arrParams[0], iValue);
                }
                else
                    if (DateTime.TryParse(arrParams[1], out dValue))
                    {
                        gReport.SetParameterValue(arrParams[0], dValue);
                    }
                    else
                    {
                        gReport.SetParameterValue(arrParams[0], arrParams[1].ToString());
                    }
            }
            // Set after the loop, so they override any same-named query parameter.
            gReport.SetParameterValue("HeaderInfo", string.Empty);
            gReport.SetParameterValue("LogoPath", string.Empty);
            // The tick count makes each exported file name distinct across requests with the same
            // title.
            strReportName = strFileName + DateTime.Now.Ticks + ".pdf";
            gReport.ExportToDisk(ExportFormatType.PortableDocFormat, ResolveInsideFolder(ConfigurationManager.AppSettings["ReportStorage"].ToString() + @"/Report", @"\" + strReportName));
            // The link uses a fixed virtual path, so the PDF is reachable only if the storage
            // Report folder is served there.
            strWebPath = SchemeName + "Seltefen/ReportViewer/Reports/Report/" + strReportName;


            Literal literal6 = new Literal();

            literal6.Text = "\n<script type=\"text/javascript\">    \r\n\r\n";

            literal6.Text += "//essa funcao foi incluida via AddJavaScriptBodyOnLoad do master. \r\n\r\n";

            // The URL is escaped so quotes in it cannot end the single-quoted string. '_self'
            // replaces the current page with the PDF.
            literal6.Text = literal6.Text + "window.open('" + HttpUtility.JavaScriptStringEncode(strWebPath) + "', '_self')";
            literal6.Text += "\r\n     \r\n\r\n";

            literal6.Text += "</script>   \r\n\r\n";

            this.Page.Header.Controls.Add(literal6);

        }
        catch (Exception ex)
        {
            Response.Write(ex.Message.ToString());
        }
        finally
        {
            if (gReport != null)
            {
                gReport.Close();
            }
        }
    }

        /// <summary>
        /// Clears the title and registers a script that resizes the browser window to 100 by 100.
        /// </summary>
        private void ConfigPage()
    {
        try
        {
            Page.Title = "";
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "resize", "<script language=javascript>window.resizeTo(100,100)</script>");
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }

    private void LoadReport()
    {
    }

    /// <summary>
    /// Joins by plain string concatenation, not Path.Combine. With base "C:\Reports", "\Sales.rpt"
    /// resolves to "C:\Reports\Sales.rpt" and is returned, while "\..\x.rpt" resolves to "C:\x.rpt"
    /// and throws.
    /// </summary>
    private static string ResolveInsideFolder(string baseFolder, string relativePath)
    {
        // The trailing separator keeps a sibling such as "C:\ReportsOld" from passing the prefix
        // test.
        string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
            .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        string fullPath = System.IO.Path.GetFullPath(baseFolder + relativePath);
        if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
        {
            throw new UnauthorizedAccessException("The requested file is outside the report storage folder.");
        }
        return fullPath;
    }


    /// <summary>
    /// Gives every table in the main report and in each subreport the same credentials. A failure
    /// only writes a stack trace, so Page_Load continues.
    /// </summary>
    private void ApplyPermission()
    {
        try
        {
            TableLogOnInfo TableLogon;
            ConnectionInfo info = new ConnectionInfo();



                // For ORACLE the server name takes DataBaseName and the database name takes
                // DataSource; other types use the reverse.
                if (CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataBaseType == DataBaseType.ORACLE)
                {
                    info.ServerName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataBaseName;
                    info.DatabaseName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataSource;
                }
                else
                {
                    info.ServerName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataSource;
                    info.DatabaseName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataBaseName;
                }
            info.UserID = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.User;
            info.Password = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.Password;

            foreach (CrystalDecisions.CrystalReports.Engine.Table t in gReport.Database.Tables)
            {
                // The table's existing logon info is reused, so only its connection details are
                // replaced.
                TableLogon = t.LogOnInfo;
                TableLogon.ConnectionInfo = info;
                t.ApplyLogOnInfo(TableLogon);
            }

            foreach (ReportDocument myReportDocument1 in gReport.Subreports)
            {
                foreach (CrystalDecisions.CrystalReports.Engine.Table t in myReportDocument1.Database.Tables)
                {
                    TableLogon = t.LogOnInfo;
                    TableLogon.ConnectionInfo = info;
                    t.ApplyLogOnInfo(TableLogon);
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }

    #endregion

}
