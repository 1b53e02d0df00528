/*
 * Shows a Crystal Reports file, named in the query string, in a report viewer. OnInit builds the
 * path from the ReportStorage setting and refuses any path that resolves outside that folder. It
 * then loads the report, points every main-report and subreport table at the connection held by
 * LocalInstance, configures the viewer and sets parameters from the query string. The loaded
 * document lives in gReport, which OnInit creates and OnUnload closes and disposes. Loading must
 * come before the logon and parameter steps, since both work on the loaded document.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Security;
using CYREVIA.Mercury.DataObjects;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

public class _ReportViewer_Search : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BasePage , System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected CrystalDecisions.Web.CrystalReportViewer crvReport;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Holds the report for one request only: it is null before OnInit and is reset to null after
    /// OnUnload.
    /// </summary>
    private CrystalDecisions.CrystalReports.Engine.ReportDocument gReport = null;


     /// <summary>
     /// Hides the base member so the request's profile is exposed typed as DefaultProfile.
     /// </summary>
     new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

    /// <summary>
    /// A NullReferenceException caught here sends the user to the time-out page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
            try
            {
            }
            catch(NullReferenceException ex)
            {
               base.Response.Redirect("../Pages/wfm_TimeOut.aspx");
            } 
            
         
    }

    private void ConfigPage()
    {
        try
        {
            this.Page.Title = "";
            // When the script runs in the browser, it resizes the window to 100 by 100 pixels.
            this.Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "resize", "<script language=javascript>window.resizeTo(100,100)</script>" );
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
    /// Report work happens during Init, so the viewer already has its ReportSource before later
    /// page stages run.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        try
        {
            
            gReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            string title = Request.QueryString["Title"].ToString()  ;
            string file = Request.QueryString["Report"].ToString()  ;
          

            string storage = ConfigurationManager.AppSettings["ReportStorage"].ToString();
            // The name is joined by plain concatenation, so ReportStorage needs a trailing
            // separator. For example, C:\Reports\ with Report=sales.rpt gives
            // C:\Reports\sales.rpt, while C:\Reports gives C:\Reportssales.rpt, which
            // IsInsideFolder rejects.
            string reportPath = storage + file;
            if (!IsInsideFolder(storage, reportPath))
            {
                throw new HttpException(404, "Report not found.");
            }

            gReport.Load(reportPath);

            ApplyPermission();
            ConfigReportViewer();

            string[] parameters;
            string[] pair;

            // Parameters holds name=value pairs separated by '|'. For example,
            // Year=2020|Region=North sets Year to "2020" and Region to "North", both as strings.
            parameters = Request.QueryString["Parameters"].Split('|');
            foreach (String val in parameters)
            { 
               

                // Only the text between the first and second '=' becomes the value, so a value
                // that contains '=' is cut short.
                pair = val.Split('=');

                gReport.SetParameterValue(pair[0], pair[1]);

                
            }
            
            // These are set after the loop, so they override any query-string values with the same
            // names.
            gReport.SetParameterValue("HeaderInfo", "");
            gReport.SetParameterValue("LogoPath", "");

            crvReport.ReportSource = gReport;

            this.Page.Title = title;
            

        }
        catch (Exception ex)
        {
            // The 404 thrown above is also caught here, so an out-of-folder request gets this
            // message rather than a 404 status.
            System.Diagnostics.Trace.TraceError(ex.ToString());
            Response.Write("The report could not be displayed.");
        }
    }

    protected override void OnUnload(EventArgs e)
    {
        // The null check and reset stop a second unload from closing a disposed document.
        // base.OnUnload runs only after the report is released.
        if (gReport != null)
        {
            gReport.Close();
            gReport.Dispose();
            gReport = null;
        }
        base.OnUnload(e);
    }

  

    /// <summary>
    /// Both paths are fully resolved first, so ".." segments are collapsed before the check. For
    /// example, C:\Reports\..\x.rpt becomes C:\x.rpt and fails.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        // The trailing separator stops a sibling folder such as C:\Reports2\a.rpt from matching
        // root C:\Reports.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        // When the folder is empty, the root is the current directory and the path is resolved
        // relative to it.
        string full = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Path.Combine(".", path) : path);
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    private void ApplyPermission()
    {
        try
        {

          

            TableLogOnInfo tableInfo;

            // Every table shares this one ConnectionInfo, so all tables log on with the same
            // server, database and credentials.
            ConnectionInfo connectionInfo = new ConnectionInfo();
             
            if (LocalInstance.ConnectionInfo.DataBaseType == DataBaseType.SQLServer)
            { 
 
                connectionInfo.ServerName = LocalInstance.ConnectionInfo.DataSource; 
                connectionInfo.DatabaseName = LocalInstance.ConnectionInfo.DataBaseName;
             
            }
            else
            {
             
                connectionInfo.ServerName = LocalInstance.ConnectionInfo.DataSource;
                connectionInfo.DatabaseName = LocalInstance.ConnectionInfo.DataBaseName;
            }

           

            connectionInfo.UserID = LocalInstance.ConnectionInfo.User;
            connectionInfo.Password = LocalInstance.ConnectionInfo.Password;



            foreach (CrystalDecisions.CrystalReports.Engine.Table table in this.gReport.Database.Tables)
            {


                tableInfo = table.LogOnInfo;


                

                tableInfo.ConnectionInfo = connectionInfo;
                table.ApplyLogOnInfo(tableInfo);


            }

            // The loop above does not reach subreport tables, so each subreport's tables get the
            // same logon here.
            foreach (CrystalDecisions.CrystalReports.Engine.ReportDocument subReport in this.gReport.Subreports)
            {
                foreach (CrystalDecisions.CrystalReports.Engine.Table table in subReport.Database.Tables)
                {
                    tableInfo = table.LogOnInfo;
                    tableInfo.ConnectionInfo = connectionInfo;
                    table.ApplyLogOnInfo(tableInfo);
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

            // The viewer never prompts for parameters; their values come from the query string in
            // OnInit.
            crvReport.EnableParameterPrompt = false;

            crvReport.HasToggleParameterPanelButton = false;
            crvReport.HasToggleGroupTreeButton = false;


            crvReport.ToolPanelView = CrystalDecisions.Web.ToolPanelViewType.None;

            
            crvReport.BestFitPage = true;

            crvReport.BorderStyle = BorderStyle.None;

        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }

}
