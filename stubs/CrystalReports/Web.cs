// Stand-in for CrystalDecisions.Web.CrystalReportViewer (SAP Crystal Reports for .NET): the web
// control the report pages configure and give a ReportDocument. It renders the report's file name
// and the parameter values set on it as an HTML table; the display switches are kept as set.
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Web
{
    [ToolboxData("<{0}:CrystalReportViewer runat=server></{0}:CrystalReportViewer>")]
    public class CrystalReportViewer : WebControl
    {
        public CrystalReportViewer() : base(HtmlTextWriterTag.Div) { }

        public object ReportSource { get; set; }
        public bool EnableParameterPrompt { get; set; }
        public bool HasRefreshButton { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }
        public bool HasExportButton { get; set; }
        public bool HasZoomFactorList { get; set; }
        public bool ReuseParameterValuesOnRefresh { get; set; }
        public bool HasDrilldownTabs { get; set; }
        public bool EnableDrillDown { get; set; }
        public bool DisplayPage { get; set; }
        public bool DisplayToolbar { get; set; }
        public bool HasPageNavigationButtons { get; set; }
        public bool SeparatePages { get; set; }
        public bool ShowAllPageIds { get; set; }
        public bool AutoDataBind { get; set; }
        public bool HasToggleParameterPanelButton { get; set; }
        public bool HasToggleGroupTreeButton { get; set; }
        public bool BestFitPage { get; set; }

        /// <summary>
        /// Unlike the Crystal Reports viewer, which draws the report's pages with its toolbar and
        /// panels, this stub writes only the report's name and its parameter values; DisplayPage is
        /// the only display switch it reads.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            ReportDocument lReport = ReportSource as ReportDocument;
            if (lReport == null || !lReport.IsLoaded || !DisplayPage)
                return;
            writer.Write("<h3>");
            writer.Write(HttpUtility.HtmlEncode(Path.GetFileNameWithoutExtension(lReport.FileName)));
            writer.Write("</h3><table class=\"crystalParameters\">");
            foreach (KeyValuePair<string, object> lParameter in lReport.ParameterValues)
            {
                writer.Write("<tr><th>");
                writer.Write(HttpUtility.HtmlEncode(lParameter.Key));
                writer.Write("</th><td>");
                writer.Write(HttpUtility.HtmlEncode(lParameter.Value == null ? string.Empty : lParameter.Value.ToString()));
                writer.Write("</td></tr>");
            }
            writer.Write("</table>");
        }
    }
}
