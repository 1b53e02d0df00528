// Control fields of _ReportViewer_Search (no designer file came with the page): the controls its code-behind uses.
public partial class _ReportViewer_Search {
    
    protected global::CrystalDecisions.Web.CrystalReportViewer crvReport;
}
