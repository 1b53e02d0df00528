using System;
using System.Data.Common;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// One SQL text run on its own connection, opened through the provider that Database picks
    /// for the database type.
    /// </summary>
    public class SqlQuery : IDisposable
    {
        private DbCommand _command;

        public SqlQuery(string pQuery, string pDatabaseType, string pConnectionString)
        {
            DbConnection lConnection = Database.Database_GetConnection(pDatabaseType);
            lConnection.ConnectionString = Database.EncryptedSupport(pConnectionString);

            _command = lConnection.CreateCommand();
            _command.CommandText = pQuery;
        }

        public object ExecuteScalar()
        {
            _command.Connection.Open();
            return _command.ExecuteScalar();
        }

        public void Dispose()
        {
            _command.Connection.Dispose();
            _command.Dispose();
        }
    }
}
