// Stand-in for CrystalDecisions.CrystalReports.Engine (SAP Crystal Reports for .NET): a report
// document that loads a report file, keeps the parameter values and table log-on data it is given,
// and hands them to the viewer (CrystalDecisions.Web.CrystalReportViewer). The .rpt layout itself
// is not read: a report here has no tables and no subreports of its own.
using System;
using System.Collections.Generic;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private readonly Dictionary<string, object> gParameters = new Dictionary<string, object>();
        private readonly Database gDatabase = new Database();
        private readonly List<ReportDocument> gSubreports = new List<ReportDocument>();

        public string FileName { get; private set; }

        public bool IsLoaded { get { return FileName != null; } }

        public Database Database { get { return gDatabase; } }

        public IList<ReportDocument> Subreports { get { return gSubreports; } }

        /// <summary>Parameter values set so far, by name, in the order they were first set.</summary>
        public IDictionary<string, object> ParameterValues { get { return gParameters; } }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new LoadSaveReportException("Load report failed: " + filename);
            FileName = Path.GetFullPath(filename);
        }

        public void SetParameterValue(string name, object val)
        {
            if (!IsLoaded)
                throw new LoadSaveReportException("Load report failed: no report loaded");
            gParameters[name] = val;
        }

        public void Close()
        {
            FileName = null;
            gParameters.Clear();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class Database
    {
        private readonly List<Table> gTables = new List<Table>();

        public IList<Table> Tables { get { return gTables; } }
    }

    public class Table
    {
        private TableLogOnInfo gLogOnInfo = new TableLogOnInfo();

        public string Name { get; set; }

        public TableLogOnInfo LogOnInfo { get { return gLogOnInfo; } }

        public void ApplyLogOnInfo(TableLogOnInfo logonInfo)
        {
            gLogOnInfo = logonInfo;
        }
    }

    public class LoadSaveReportException : Exception
    {
        public LoadSaveReportException(string message) : base(message) { }
    }
}
