/*
 * Shows a Crystal report chosen by query string in the crvReport viewer. OnInit resolves the
 * Report name against the ReportStorage app setting, loads it into gReport, and points the tables
 * of the report and its subreports at the local database. It then sets viewer options and fills
 * parameters from Parameters before binding the document and setting the page title from Title.
 * Any failure in OnInit is traced and replaced by a short message. OnUnload closes, disposes and
 * clears gReport before the base unload runs.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CrystalDecisions.Web;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

public partial class _ReportViewer_Search : BasePage
{
    /// <summary>
    /// Owned by this page for one request: created in OnInit, then released and reset to null in
    /// OnUnload.
    /// </summary>
    private ReportDocument gReport = null;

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
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        { }
        catch (NullReferenceException)
        {
            Response.Redirect("../Pages/wfm_TimeOut.aspx");

        }
    }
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
    /// Joins storage and report by plain concatenation, then requires the full result to lie under
    /// the folder named by storage. When storage does not end in a slash, the folder holding it is
    /// used instead, so storage can act as a name prefix.
    /// </summary>
    private static string ResolveReportPath(string storage, string report)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(storage) ? "." : storage);
        // For example, storage C:\Reports\rpt_ gives root C:\Reports, so report a.rpt resolves to
        // C:\Reports\rpt_a.rpt and is accepted.
        if (!string.IsNullOrEmpty(storage) && !storage.EndsWith("\\") && !storage.EndsWith("/"))
            root = Path.GetDirectoryName(root) ?? root;
        // The trailing separator keeps a sibling such as C:\ReportsOld from passing the prefix
        // test for root C:\Reports.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            root += Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(storage + report);
        // With storage C:\Reports\ and report ..\x.rpt, the full path is C:\x.rpt, which lies
        // outside root, so a 404 HttpException is thrown; OnInit's catch turns it into its generic
        // message.
        if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            throw new HttpException(404, "Report not found");
        return fullPath;
    }

    protected override void OnInit(EventArgs e)
    {
        try
        {
            gReport = new ReportDocument();
            string _sTitle = Request.QueryString["Title"].ToString();
            string _sReport = Request.QueryString["Report"].ToString();
            // ApplyPermission walks the loaded document's tables, so it must run after Load.
            gReport.Load(ResolveReportPath(System.Configuration.ConfigurationManager.AppSettings["ReportStorage"].ToString(), _sReport));
            ApplyPermission();
            ConfigReportViewer();

            string _sParameters = Request.QueryString["Parameters"];
            // Parameters has the form name=value|name=value; for example, Id=5|Type=A sets Id to 5
            // and Type to A. A missing Parameters value makes Split throw on null.
            string[] _sParameter = _sParameters.Split('|');
            String[] splitedParameterList;
            foreach (string _sParameterItem in _sParameter)
            {
                String parameterItem = _sParameterItem;
                splitedParameterList = parameterItem.Split('=');
                // Only the text between the first and second '=' becomes the value, so a=b=c sets
                // a to b. An item with no '=' throws IndexOutOfRangeException, which ends OnInit
                // in its catch.
                gReport.SetParameterValue(splitedParameterList[0], splitedParameterList[1]);
            }

            // These are set after the loop, so they overwrite any HeaderInfo or LogoPath given in
            // the query string.
            gReport.SetParameterValue("HeaderInfo", string.Empty);
            gReport.SetParameterValue("LogoPath", string.Empty);

            crvReport.ReportSource = gReport;
            Page.Title = _sTitle;
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.ToString());
            Response.Write("The report could not be loaded.");
        }
    }

    protected override void OnUnload(EventArgs e)
    {
        if (gReport != null)
        {
            gReport.Close();
            gReport.Dispose();
            gReport = null;
        }
        base.OnUnload(e);
    }

    /// <summary>
    /// Builds one ConnectionInfo from LocalInstance.ConnectionInfo and applies that same instance
    /// to every table of the main report and of each direct subreport; errors are caught and their
    /// stack trace is written out.
    /// </summary>
    private void ApplyPermission()
    {
        try
        {
            TableLogOnInfo tableLogOnInfo;

            ConnectionInfo connectionInfo = new ConnectionInfo();
            // Both branches take ServerName and DatabaseName from DataSource and DataBaseName,
            // whatever DataBaseType is.
            if (CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataBaseType == 0)
            {
                    connectionInfo.ServerName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataSource;
                    connectionInfo.DatabaseName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataBaseName;
            }
            else
            {
                connectionInfo.ServerName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataSource;
                connectionInfo.DatabaseName = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.DataBaseName;
            }

            connectionInfo.UserID = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.User;
            connectionInfo.Password = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo.Password;

            foreach (CrystalDecisions.CrystalReports.Engine.Table table in gReport.Database.Tables)
            {
                tableLogOnInfo = table.LogOnInfo;
                tableLogOnInfo.ConnectionInfo = connectionInfo;
                table.ApplyLogOnInfo(tableLogOnInfo);
            }
            // Only subreports listed directly under gReport are visited.
            foreach (ReportDocument reportDocument in gReport.Subreports)
            {
                foreach (CrystalDecisions.CrystalReports.Engine.Table table in reportDocument.Database.Tables)
                {
                    tableLogOnInfo = table.LogOnInfo;
                    tableLogOnInfo.ConnectionInfo = connectionInfo;
                    table.ApplyLogOnInfo(tableLogOnInfo);
                }
            }

        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }

    private void ConfigReportViewer()
    {
        try
        {
            crvReport.HasDrilldownTabs = true;
            crvReport.EnableDrillDown = true;
            crvReport.DisplayPage = true;
            crvReport.ReuseParameterValuesOnRefresh = false;
            crvReport.DisplayToolbar = true;
            crvReport.HasPageNavigationButtons = true;
            crvReport.SeparatePages = true;
            crvReport.ShowAllPageIds = false;
            crvReport.AutoDataBind = true;
            // Parameter values are supplied from the query string in OnInit, so the viewer is not
            // allowed to prompt for them.
            crvReport.EnableParameterPrompt = false;
            crvReport.HasToggleParameterPanelButton = false;
            crvReport.HasToggleGroupTreeButton = false;
            crvReport.ToolPanelView = ToolPanelViewType.None;
            crvReport.BestFitPage = true;
            crvReport.BorderStyle = BorderStyle.None;
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }
}
