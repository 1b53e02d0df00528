// Control fields of _rc_ReportViewer_Search (no designer file came with the page): the controls its code-behind uses.
public partial class _rc_ReportViewer_Search {
    
    protected global::CrystalDecisions.Web.CrystalReportViewer crvReport;
}
