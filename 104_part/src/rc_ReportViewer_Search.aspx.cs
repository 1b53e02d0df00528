/*
 * Shows one fixed Crystal report for a single bill closure in the page's crvReport viewer. OnInit
 * loads the report file from a path relative to the page, sets the viewer's display options
 * through ConfigReportViewer, passes the BillClosureId query-string value as the report parameter
 * pm_IdBillClosure and binds the document to the viewer. The loaded ReportDocument is held in
 * gReport for the page's lifetime and is closed and disposed in OnUnload. Exceptions in these
 * steps are caught, and their stack trace is written into the response.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CrystalDecisions.Web;
using CrystalDecisions.CrystalReports.Engine;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

public partial class _rc_ReportViewer_Search : BasePage
{
    /// <summary>
    /// Created in OnInit and released in OnUnload; it stays null only if OnInit failed before
    /// creating the document, which the null check on unload allows for.
    /// </summary>
    protected ReportDocument gReport = null;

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
    { }

    private void ConfigPage()
    {
        try
        {
            Page.Title = "";
            crvReport.EnableParameterPrompt = false;
            crvReport.HasRefreshButton = false;
            crvReport.ToolPanelView = ToolPanelViewType.None;
            crvReport.HasExportButton = true;
            crvReport.HasZoomFactorList = true;
            crvReport.ReuseParameterValuesOnRefresh = true;

            // Registered under the key "resize", so a second registration with the same page type
            // and key adds nothing.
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

    protected override void OnInit(EventArgs e)
    {
        try
        {
            gReport = new ReportDocument();
            // Server.MapPath resolves this relative path against the page's folder, so moving the
            // page changes which report file is found.
            gReport.Load(Server.MapPath("../TalteTor/Reports/rptBillClosure.rpt"));
            ConfigReportViewer();

            // A request without BillClosureId yields null here, so the ToString call throws and
            // the catch below writes the stack trace instead of binding the report.
            gReport.SetParameterValue("pm_IdBillClosure", Request.QueryString["BillClosureId"].ToString());


            crvReport.ReportSource = gReport;
            Page.Title = "Fechamento de Fatura";
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        if (gReport != null)
        {
            gReport.Close();
            gReport.Dispose();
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
