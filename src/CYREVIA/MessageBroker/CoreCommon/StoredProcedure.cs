/*
 * A caller builds the command from a procedure name, adds parameters with AddParameter or
 * AddOutputBlob, then calls ExecuteNonQuery and reads output blobs from gBlobFields. Dispose
 * releases the connection and the command. The connection is opened only on execution, so adding
 * parameters needs no open connection. After execution, each blob entry holds a byte array when
 * the provider returned a Stream, null when it returned DBNull, and the provider's value
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.IO;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Runs one stored procedure through the provider that Database picks for the database type.
    /// Output blobs registered with AddOutputBlob are read into gBlobFields after execution, keyed
    /// by parameter name.
    /// </summary>
    public class StoredProcedure : IDisposable
    {
        public DbCommand _InnerCommand;
        public Dictionary<string, object> gBlobFields;

        public StoredProcedure(string pProcedureName, string pDatabaseType, string pConnectionString)
        {
            DbConnection lConnection = Database.Database_GetConnection(pDatabaseType);
            lConnection.ConnectionString = Database.EncryptedSupport(pConnectionString);

            _InnerCommand = lConnection.CreateCommand();
            _InnerCommand.CommandType = CommandType.StoredProcedure;
            _InnerCommand.CommandText = pProcedureName;
        }

        public void AddParameter(string pName, object pValue, ParameterDirection pDirection, int pSize)
        {
            DbParameter lParameter = _InnerCommand.CreateParameter();
            lParameter.ParameterName = pName;
            lParameter.Direction = pDirection;
            lParameter.Size = pSize;
            // A null value is sent as DBNull.Value, so the procedure receives a SQL null.
            lParameter.Value = pValue ?? DBNull.Value;
            _InnerCommand.Parameters.Add(lParameter);
        }

        public void AddOutputBlob(string pName, object pValue)
        {
            DbParameter lParameter = _InnerCommand.CreateParameter();
            lParameter.ParameterName = pName;
            lParameter.Direction = ParameterDirection.Output;

            // The Oracle provider needs OracleType.Blob to return blob data; other providers get
            // DbType.Binary.
            if (lParameter is OracleParameter)
                ((OracleParameter)lParameter).OracleType = OracleType.Blob;
            else
                lParameter.DbType = DbType.Binary;

            lParameter.Value = pValue ?? DBNull.Value;
            _InnerCommand.Parameters.Add(lParameter);

            if (gBlobFields == null)
                gBlobFields = new Dictionary<string, object>();

            // This value only holds the name's place: ExecuteNonQuery overwrites it with the
            // parameter's output value. Adding the same name twice keeps one dictionary entry.
            gBlobFields[pName] = pValue;
        }

        public int ExecuteNonQuery()
        {
            // The connection is opened only when closed, so a second ExecuteNonQuery on the same
            // instance reuses the open connection.
            if (_InnerCommand.Connection.State != ConnectionState.Open)
                _InnerCommand.Connection.Open();

            int lResult = _InnerCommand.ExecuteNonQuery();

            if (gBlobFields != null)
            {
                // The keys are copied into a list first, because the loop assigns into gBlobFields
                // and enumerating its Keys directly would fail on that change.
                foreach (string lName in new List<string>(gBlobFields.Keys))
                {
                    object lValue = _InnerCommand.Parameters[lName].Value;

                    if (lValue is Stream)
                    {
                        // The stream is copied from its current position into memory, so the
                        // caller gets a plain byte array.
                        using (MemoryStream lBuffer = new MemoryStream())
                        {
                            ((Stream)lValue).CopyTo(lBuffer);
                            lValue = lBuffer.ToArray();
                        }
                    }

                    gBlobFields[lName] = lValue is DBNull ? null : lValue;
                }
            }

            return lResult;
        }

        public void Dispose()
        {
            if (_InnerCommand != null)
            {
                if (_InnerCommand.Connection != null)
                    _InnerCommand.Connection.Dispose();

                _InnerCommand.Dispose();
            }
        }
    }
}
