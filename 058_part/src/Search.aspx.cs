/*
 * Loads a Crystal Reports file named in the query string from the folder set by the ReportStorage
 * app setting and points every table of it and its subreports at the LocalInstance database
 * connection. It then fills the report's parameters from the query string and binds the report to
 * the crvReport viewer. All of this runs in OnInit in the order load, log on, configure viewer,
 * set parameters, bind. OnUnload closes and releases the document held in gReport. Any failure
 * during init is traced, and the page shows a short message instead of the report.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.IO;
using System.Web.SessionState;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.ControllerWeb;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;



public partial class _ReportViewer_Search : BasePage, IRequiresSessionState
{
    /// <summary>
    /// Lives from OnInit until OnUnload, which closes, disposes and clears it, so a repeated unload
    /// skips the release.
    /// </summary>
    private ReportDocument gReport;

    protected new System.Web.Profile.DefaultProfile Profile
    {      
        get
        { 
            return (System.Web.Profile.DefaultProfile)this.Context.Profile; 
        }
    }

    protected new System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    void ConfigPage()
    {
        try
        {
            Page.Title = "";
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "resize"
                                                       , "<script language=javascript>window.resizeTo(100,100)</script>"
        );
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }
    void LoadReport()
    {
    }

    protected override void OnInit(EventArgs e)
    {
        try
        {
            gReport = new ReportDocument();
            // A missing Title or Report value makes ToString throw, and the catch below turns that
            // into the generic message.
            string Title = Request.QueryString["Title"].ToString();
            string ReportToSearch = Request.QueryString["Report"].ToString();


            string ReportStorage = ConfigurationManager.AppSettings["ReportStorage"].ToString();
            // This is plain concatenation, so the setting needs a trailing separator: "C:\Reports"
            // + "a.rpt" gives "C:\Reportsa.rpt", which IsInsideFolder rejects.
            string ReportPath = ReportStorage + ReportToSearch;
            // Rejects names such as "..\x.rpt" that resolve outside the storage folder before
            // anything is loaded.
            if (!IsInsideFolder(ReportStorage, ReportPath))
            {
                throw new ArgumentException("Invalid report name.", "Report");
            }

            gReport.Load(ReportPath);

            // Must follow Load, because it walks the tables of the loaded document.
            ApplyPermission();
            ConfigReportViewer();
            string ParameterPath = Request.QueryString["Parameters"];
            string[] Parameters;
            string[] Parameter;
            // The expected form is "name=value|name=value": for example, "a=1|b=2" sets a to "1"
            // and b to "2". A segment without '=' throws, and text after a second '=' is dropped.
            // A missing Parameters value throws on Split.
            Parameters = ParameterPath.Split('|');
            foreach (string p in Parameters)
            {
                Parameter = p.Split('=');
                gReport.SetParameterValue(Parameter[0], Parameter[1]);
            }

            // These run after the loop, so they override any HeaderInfo or LogoPath passed in the
            // query string.
            gReport.SetParameterValue("HeaderInfo", string.Empty);
            gReport.SetParameterValue("LogoPath", string.Empty);

            // Bound last so the viewer receives a report with logon and parameters already
            // applied.
            crvReport.ReportSource = gReport;
            Page.Title = Title;
        }
        catch (Exception ex)
        {
            // The full exception goes only to the trace output, and the user sees fixed text.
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
        // The report is released before the base unload runs.
        base.OnUnload(e);
    }
    /// <summary>
    /// Both paths are made absolute, so ".." segments are resolved before comparing, and an empty
    /// base means the current directory. The trailing separator stops "C:\Reports" from accepting
    /// "C:\ReportsOld\x.rpt". The comparison ignores case.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    void ApplyPermission()
    {
        try
        {
            TableLogOnInfo tableLogonInfo;
            ConnectionInfo crConnectionInfo = new ConnectionInfo();
            if (LocalInstance.ConnectionInfo.DataBaseType == CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Controller.ConnectionInfo.DataBaseTypes.Sql2000)
            {
                crConnectionInfo.ServerName = LocalInstance.ConnectionInfo.DataSource;
                crConnectionInfo.DatabaseName = LocalInstance.ConnectionInfo.DataBaseName;
            }
            else
            {
                crConnectionInfo.ServerName = LocalInstance.ConnectionInfo.DataSource;
                crConnectionInfo.DatabaseName = LocalInstance.ConnectionInfo.DataBaseName;
            }
            // One ConnectionInfo object is assigned to every table of the main report and its
            // subreports.
            crConnectionInfo.UserID = LocalInstance.ConnectionInfo.User;
            crConnectionInfo.Password = LocalInstance.ConnectionInfo.Password;

            foreach (CrystalDecisions.CrystalReports.Engine.Table CrTable in gReport.Database.Tables)
            {
                // Each table's logon info is changed and then applied back through ApplyLogOnInfo.
                tableLogonInfo = CrTable.LogOnInfo;
                tableLogonInfo.ConnectionInfo = crConnectionInfo;
                CrTable.ApplyLogOnInfo(tableLogonInfo);
            }

            // Subreports keep their own table collections, which the loop above does not reach.
            foreach (ReportDocument subRpt in gReport.Subreports)
            {
                foreach (CrystalDecisions.CrystalReports.Engine.Table CrTable in subRpt.Database.Tables)
                {
                    tableLogonInfo = CrTable.LogOnInfo;
                    tableLogonInfo.ConnectionInfo = crConnectionInfo;
                    CrTable.ApplyLogOnInfo(tableLogonInfo);
                }
            }
        }
        catch (Exception ex)
        {
            // A failure here only writes the stack trace, and OnInit goes on to configure and bind
            // the report.
            Response.Write(ex.StackTrace.ToString());
        }
    }
    void ConfigReportViewer()
    {
        try
        {
            crvReport.HasDrilldownTabs = true;

            crvReport.EnableDrillDown = true;
            crvReport.DisplayPage = true;
            // With reuse and the prompt both off, parameter values come only from the code in
            // OnInit.
            crvReport.ReuseParameterValuesOnRefresh = false;
            crvReport.DisplayToolbar = true;
            crvReport.HasPageNavigationButtons = true;
            crvReport.SeparatePages = true;
            crvReport.ShowAllPageIds = false;
            crvReport.AutoDataBind = true;
            crvReport.EnableParameterPrompt = false;
            crvReport.HasToggleParameterPanelButton = false;
            crvReport.HasToggleGroupTreeButton = false;
            crvReport.ToolPanelView = ToolPanelViewType.None;
            crvReport.BestFitPage = true;
            crvReport.BorderStyle = System.Web.UI.WebControls.BorderStyle.None;
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }    
}
