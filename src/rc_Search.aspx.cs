/*
 * Shows one fixed bill closure report, loaded from a path relative to the page, and takes its only
 * parameter, pm_IdBillClosure, from the BillClosureId query value. OnInit loads the file,
 * configures crvReport, sets the parameter and binds the report. OnUnload closes and disposes
 * gReport after the base unload. Errors during init are rethrown unchanged, so the request fails
 * instead of showing a message.
 */
using System;
using System.Web.SessionState;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

public partial class _rc_ReportViewer_Search : BasePage, IRequiresSessionState
{
    /// <summary>
    /// OnUnload disposes this field but leaves it set.
    /// </summary>
    protected ReportDocument gReport;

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
            crvReport.EnableParameterPrompt = false;
            crvReport.HasRefreshButton = false;
            crvReport.ToolPanelView = ToolPanelViewType.None;
            crvReport.HasExportButton = true;
            crvReport.HasZoomFactorList = true;
            // This is the opposite of ConfigReportViewer's setting, so whichever of the two runs
            // later decides the value.
            crvReport.ReuseParameterValuesOnRefresh = true;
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

            // MapPath resolves the relative path against the current page's folder, so moving the
            // page changes which file is found.
            gReport.Load(Server.MapPath("../CityBus/Reports/rptBillClosure.rpt"));

            ConfigReportViewer();

            // A missing BillClosureId throws here, and the value is passed as a string.
            gReport.SetParameterValue("pm_IdBillClosure", Request.QueryString["BillClosureId"].ToString());


            crvReport.ReportSource = gReport;
            Page.Title = "Fechamento de Fatura";
        }
        catch (Exception)
        {
            // A bare throw keeps the original stack trace.
            throw;
        }
    }

    protected override void OnUnload(EventArgs e)
    {
        // Here the base unload runs before the report is released, the reverse of the search
        // page's order.
        base.OnUnload(e);
        if (gReport != null)
        {
            gReport.Close();
            gReport.Dispose();
        }
    }
    void ConfigReportViewer()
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
            crvReport.BorderStyle = System.Web.UI.WebControls.BorderStyle.None;
        }
        catch (Exception ex)
        {
            Response.Write(ex.StackTrace.ToString());
        }
    }
}
