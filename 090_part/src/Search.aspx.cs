/*
 * An ASP.NET page that, on load, turns a Crystal Reports file named in the query string into a PDF
 * and sends the browser to it. It first deletes old PDFs from the Report subfolder of the
 * ReportStorage folder. It then loads the report and gives every table of the report and its
 * subreports the database logon from LocalInstance. Next it sets the query-string parameters,
 * exports the PDF, and adds a script that opens the PDF's URL. The report is held in gReport and
 * must be loaded before ApplyPermission runs. It is closed in a finally block.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CYREVIA.Mercury.Common;
using CYREVIA.Mercury.Util.Utility;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.Lib.Security.Permission;
using CYREVIA.Mercury.DataObjects;

public partial class _ReportViewer_Search : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;

    /// <summary>
    /// Casts the request's profile to DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Instância do documento do Crystal Report.
    /// </summary>
    private CrystalDecisions.CrystalReports.Engine.ReportDocument gReport = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        string appPath = HttpContext.Current.Request.ApplicationPath;
        string url = "";
        if (!string.IsNullOrEmpty(System.Web.Configuration.WebConfigurationManager.AppSettings["SSL"]))
        {
            url = string.Format("https://{0}{1}/"
                                 , HttpContext.Current.Request.ServerVariables["HTTP_HOST"]
                                 , (appPath.Equals("/")) ? string.Empty : appPath);
        }
        else
        {
            url = string.Format("http://{0}{1}/"
                                 , HttpContext.Current.Request.ServerVariables["HTTP_HOST"]
                                 , (appPath.Equals("/")) ? string.Empty : appPath);
        }

        string pdf = string.Empty;
        string nomeDaArquivoPdf = string.Empty;

        try
        {
            // Creating the folder first means GetFiles below has a directory to list on the first
            // run.
            if (!Directory.Exists(ConfigurationManager.AppSettings["ReportStorage"] + "/Report"))
            {
                Directory.CreateDirectory(ConfigurationManager.AppSettings["ReportStorage"] + "/Report");
            }

            DirectoryInfo dir = new DirectoryInfo(ConfigurationManager.AppSettings["ReportStorage"].ToString() + "/Report");
            // Files last written more than Session.Timeout minutes ago are removed. With a timeout
            // of 20, a PDF written 25 minutes ago is deleted. Setting the attributes to Normal
            // lets read-only files be deleted too.
            FileInfo[] pdfList = dir.GetFiles("*.pdf").Where(p => p.Extension == ".pdf" && p.LastWriteTime < DateTime.Now.AddMinutes(-Session.Timeout))
                                                      .ToArray();
            foreach (FileInfo finfo in pdfList)
            {
                finfo.Attributes = FileAttributes.Normal; File.Delete(finfo.FullName);
            }

            #region *** Abre e configura o relatorio ***

            gReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

            // A missing Title or Report key throws here. The catch below then writes the message
            // to the response.
            string tituloPDF = Request.QueryString["Title"].ToString();
            pdf = Request.QueryString["Report"].ToString();


            // The Report value is appended to the storage path as it is. IsInsideFolder rejects
            // values that resolve outside that folder, such as ones using "..".
            string reportFile = ConfigurationManager.AppSettings["ReportStorage"].ToString() + pdf;
            if (!IsInsideFolder(ConfigurationManager.AppSettings["ReportStorage"].ToString(), reportFile))
                throw new ArgumentException("Relatório inválido.");

            // Loading must come before ApplyPermission, because the tables and subreports it walks
            // exist only after Load.
            gReport.Load(reportFile);
            ApplyPermission();

            // The expected format is name=value pairs joined by '§', e.g.
            // "Year=2020§Start=2020-01-01§Name=abc". Each value is tried as an int, then as a
            // DateTime, and otherwise stays a string, so "2020" becomes an int. A pair without '='
            // throws IndexOutOfRangeException. A value containing '=' keeps only the text before
            // its first '='.
            string[] strParameters = Request.QueryString["Parameters"].Split('§');

            foreach (string parameters in strParameters)
            {
                string[] PnameAndValue = parameters.Split('=');
                int intValue = 0;
                if (int.TryParse(PnameAndValue[1], out intValue))
                    gReport.SetParameterValue(PnameAndValue[0], intValue);
                else
                {
                    DateTime dtValue;
                    if (DateTime.TryParse(PnameAndValue[1], out dtValue))
                        gReport.SetParameterValue(PnameAndValue[0], dtValue);
                    else
                    {
                        gReport.SetParameterValue(PnameAndValue[0], PnameAndValue[1].ToString() );
                    }
                }
            }

            //PREENCHE parametro do cabeçalho com dados vazios.
            gReport.SetParameterValue("HeaderInfo", string.Empty);
            // Because these two calls come after the loop, they override any HeaderInfo or
            // LogoPath passed in the query string.
            gReport.SetParameterValue("LogoPath", string.Empty);
            #endregion

            #region *** Exporta o relatorio para PDF. ***
            // Appending DateTime.Now.Ticks makes each export's name distinct: Title "Vendas" gives
            // a name like "Vendas638400000000000000.pdf".
            nomeDaArquivoPdf = tituloPDF + DateTime.Now.Ticks + ".pdf";
            string arquivoSaida = ConfigurationManager.AppSettings["ReportStorage"].ToString() + @"/Report\" + nomeDaArquivoPdf;
            // The title becomes part of the file path, so the output is checked against the Report
            // subfolder before writing.
            if (!IsInsideFolder(ConfigurationManager.AppSettings["ReportStorage"].ToString() + "/Report", arquivoSaida))
                throw new ArgumentException("Título inválido.");
            gReport.ExportToDisk(ExportFormatType.PortableDocFormat, arquivoSaida);
            #endregion

            #region *** Post do PDF gerado. ***
            // The URL path is fixed text, not derived from ReportStorage. The PDF is only
            // reachable if that web path serves the same Report folder.
            pdf = url + "Seltefen/ReportViewer/Reports/Report/" + nomeDaArquivoPdf;

            Literal lt = new Literal();

            // The script goes into the page header and opens the PDF in the same window.
            // JavaScriptStringEncode escapes quotes in the URL so the string literal stays intact.
            lt.Text = "\n" +
                  "<script type=\"text/javascript\">    \r\n\r\n";
                  lt.Text += "//essa funcao foi incluida via AddJavaScriptBodyOnLoad do master. \r\n\r\n";
                  lt.Text += "window.open('" + HttpUtility.JavaScriptStringEncode(pdf) + "', '_self')";
                  lt.Text += "\r\n     \r\n\r\n";
                  lt.Text +=
              "</script>" +
             "   \r\n\r\n";

             this.Page.Header.Controls.Add(lt);
             #endregion

        }
        catch (Exception ex)
        {
            // On any failure the exception message is written to the response, and no redirect
            // script is added.
            Response.Write(ex.Message.ToString());
        }
        finally
        {
            // gReport is still null if the failure happened before it was created.
            if (gReport != null)
                gReport.Close();
        }
    }

    private void ConfigPage()
    {
        try
        {

            this.Page.Title = "";
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "resize", "<script language=javascript>window.resizeTo(100,100)</script>");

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
    /// Resolves both paths to full form and checks that the path starts with the root, ignoring
    /// case. A trailing separator is appended so that "C:\Rep" does not match "C:\Reports2\x.rpt".
    /// An empty base folder means the current directory.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            root += Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
#region *** Metodos de configuracao do Report ***
    /// <summary>
    /// Builds one ConnectionInfo and applies it to every table of the main report and of each
    /// subreport. If this fails, the stack trace is written to the response and Page_Load carries
    /// on with parameters and export.
    /// </summary>
    private void ApplyPermission()
    {
        try
        {
            #region *** Credenciais abaixo ***

            TableLogOnInfo loi;
            ConnectionInfo connInfo = new ConnectionInfo();

            if (LocalInstance.ConnectionInfo.DataBaseType == CYREVIA.Mercury.DataObjects.Common.EDataBaseType.MSSql)
            {
                connInfo.ServerName = LocalInstance.ConnectionInfo.DataBaseName;
                connInfo.DatabaseName = LocalInstance.ConnectionInfo.DataSource;
            }
            else
            {
                connInfo.ServerName = LocalInstance.ConnectionInfo.DataSource;
                connInfo.DatabaseName = LocalInstance.ConnectionInfo.DataBaseName;
            }

            connInfo.UserID = LocalInstance.ConnectionInfo.User;
            connInfo.Password = LocalInstance.ConnectionInfo.Password;

            /* Atribui permissao para relatorio principal */
            foreach (CrystalDecisions.CrystalReports.Engine.Table tb in gReport.Database.Tables)
            {
                // Each table's LogOnInfo is read, given the shared connection, and passed back
                // through ApplyLogOnInfo to take effect.
                loi = tb.LogOnInfo;
                loi.ConnectionInfo = connInfo;
                tb.ApplyLogOnInfo(loi);
            }

            /* Atribui permissao para todos subrelatorio que existir */
            foreach (ReportDocument subReport in gReport.Subreports)
            {
                foreach (CrystalDecisions.CrystalReports.Engine.Table tb in subReport.Database.Tables)
                {
                    loi = tb.LogOnInfo;
                    loi.ConnectionInfo = connInfo;
                    tb.ApplyLogOnInfo(loi);
                }
            }
            #endregion

        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }
    #endregion
}
