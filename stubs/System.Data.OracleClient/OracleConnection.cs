// Stand-in for the Oracle client (System.Data.OracleClient): the provider factory, connection,
// transaction and data adapter. The connection is a MySqlConnector connection to MariaDB running in
// sql_mode=ORACLE; keys of the connection string that MySqlConnector does not know are dropped.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>Named by machine.config's "System.Data.OracleClient" row; DbProviderFactories reads Instance.</summary>
    public sealed class OracleClientFactory : DbProviderFactory
    {
        public static readonly OracleClientFactory Instance = new OracleClientFactory();

        public override DbCommand CreateCommand() { return new OracleCommand(); }
        public override DbConnection CreateConnection() { return new OracleConnection(); }
        public override DbParameter CreateParameter() { return new OracleParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new OracleDataAdapter(); }
    }

    public sealed class OracleConnection : DbConnection
    {
        private string gConnectionString = string.Empty;
        private MySqlConnection gInner;

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            gConnectionString = connectionString;
        }

        internal MySqlConnection Inner
        {
            get { return gInner; }
        }

        public override string ConnectionString
        {
            get { return gConnectionString; }
            set { gConnectionString = value ?? string.Empty; }
        }

        public override string Database { get { return gInner != null ? gInner.Database : string.Empty; } }
        public override string DataSource { get { return gInner != null ? gInner.DataSource : string.Empty; } }
        public override string ServerVersion { get { return gInner != null ? gInner.ServerVersion : string.Empty; } }
        public override ConnectionState State { get { return gInner != null ? gInner.State : ConnectionState.Closed; } }

        public override void Open()
        {
            if (gInner == null) gInner = new MySqlConnection(ToMySql(gConnectionString));
            gInner.Open();
        }

        public override void Close()
        {
            if (gInner != null) gInner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            gInner.ChangeDatabase(databaseName);
        }

        public new OracleCommand CreateCommand()
        {
            return new OracleCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (isolationLevel == IsolationLevel.Unspecified) isolationLevel = IsolationLevel.ReadCommitted;
            // Any isolation level is handed to MariaDB here, while System.Data.OracleClient
            // accepts only ReadCommitted and Serializable. Before the first Open gInner is null,
            // so this throws NullReferenceException where the Oracle client throws
            // InvalidOperationException.
            return new OracleTransaction(this, gInner.BeginTransaction(isolationLevel));
        }

        public static void ClearAllPools()
        {
            MySqlConnection.ClearAllPools();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && gInner != null)
            {
                gInner.Dispose();
                gInner = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>Keeps the keys MySqlConnector knows ("Data Source", "User ID", "Password", "Port",
        /// "Database", pooling...) and adds what the stand-in relies on.</summary>
        private static string ToMySql(string pConnectionString)
        {
            DbConnectionStringBuilder lSource = new DbConnectionStringBuilder();
            lSource.ConnectionString = pConnectionString;
            MySqlConnectionStringBuilder lTarget = new MySqlConnectionStringBuilder();
            foreach (string lKey in lSource.Keys)
            {
                // Unknown keys are dropped silently here; System.Data.OracleClient rejects a
                // keyword it does not support with ArgumentException.
                try { lTarget[lKey] = lSource[lKey]; }
                catch (ArgumentException) { }
            }
            // OUT parameters travel in user variables; a command enlists in the connection's
            // transaction whether or not its Transaction was set, as with Oracle.
            lTarget.AllowUserVariables = true;
            lTarget.IgnoreCommandTransaction = true;
            lTarget.TreatTinyAsBoolean = false;
            lTarget.GuidFormat = MySqlGuidFormat.None;
            return lTarget.ConnectionString;
        }
    }

    /// <summary>Connection reads null once the transaction is committed or rolled back.</summary>
    public sealed class OracleTransaction : DbTransaction
    {
        private OracleConnection gConnection;
        private readonly MySqlTransaction gInner;
        private readonly IsolationLevel gIsolationLevel;

        internal OracleTransaction(OracleConnection pConnection, MySqlTransaction pInner)
        {
            gConnection = pConnection;
            gInner = pInner;
            gIsolationLevel = pInner.IsolationLevel;
        }

        public new OracleConnection Connection { get { return gConnection; } }
        protected override DbConnection DbConnection { get { return gConnection; } }
        public override IsolationLevel IsolationLevel { get { return gIsolationLevel; } }

        public override void Commit()
        {
            gInner.Commit();
            gConnection = null;
        }

        public override void Rollback()
        {
            gInner.Rollback();
            gConnection = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) gInner.Dispose();
            gConnection = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>Filling is DbDataAdapter's own, over OracleCommand's reader.</summary>
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
