// Stand-in for CrystalDecisions.Shared (SAP Crystal Reports for .NET): the log-on data a report's
// tables are given and the viewer's tool-panel choice. Plain holders of what the pages set.
namespace CrystalDecisions.Shared
{
    public enum ToolPanelViewType
    {
        None = 0,
        GroupTree = 1,
        ParameterPanel = 2
    }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public class TableLogOnInfo
    {
        private ConnectionInfo gConnectionInfo = new ConnectionInfo();

        public ConnectionInfo ConnectionInfo
        {
            get { return gConnectionInfo; }
            set { gConnectionInfo = value; }
        }
    }
}
