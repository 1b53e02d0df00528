/*
 * Static helpers that run one Oracle command per call. Each call opens a new OracleConnection from
 * the shared ConnectionString, runs SQL text or a stored procedure, and disposes the command and
 * connection before returning. GetDataTable fills a table with all rows, a capped number or a page
 * of rows; ExecuteNonQuery returns the affected row count; ExecuteScalar returns the first value;
 * and GetSingleRow uses GetDataTable to return one row or null. ConnectionString must be set
 * before the first call: DataAccessProcedure's constructor and some Paygate methods fill it from
 * the database setting when it is empty.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

public class DataAccess
{

    /// <summary>
    /// Shared by the whole process and read each time a connection opens. It is empty until a
    /// caller assigns it, and any change affects every later call.
    /// </summary>
    public static string ConnectionString = string.Empty;

    /// <summary>
    /// Runs pSelect as SQL text and loads every row of its result into a new table.
    /// </summary>
    public static DataTable GetDataTable(string pSelect)
    {
        using (DataTable lTable = new DataTable())
        {
            using (System.Data.Common.DbConnection lConnection = new OracleConnection())
            {
                lConnection.ConnectionString = ConnectionString;
                lConnection.Open();
                using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
                {
                    lCommand.CommandText = pSelect;
                    using (System.Data.Common.DbDataAdapter lAdapter = new OracleDataAdapter())
                    {
                        lAdapter.SelectCommand = lCommand;
                        // The connection is already open, so Fill leaves it open and the enclosing
                        // using block closes it.
                        lAdapter.Fill(lTable);
                    }
                }
            }

            // The table is returned from inside its using block and so is disposed on the way out.
            // DataTable.Dispose does not clear rows or columns, so callers can still read the
            // data.
            return lTable;
        }
    }

    /// <summary>
    /// Same as the overload above, but binds pParameters to the command first, so the SQL can use
    /// named placeholders.
    /// </summary>
    public static DataTable GetDataTable(string pSelect, List<OracleParameter> pParameters)
    {
        using (DataTable lTable = new DataTable())
        {
            using (System.Data.Common.DbConnection lConnection = new OracleConnection())
            {
                lConnection.ConnectionString = ConnectionString;
                lConnection.Open();
                using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
                {
                    lCommand.CommandText = pSelect;
                    foreach (OracleParameter lParameter in pParameters)
                        lCommand.Parameters.Add(lParameter);

                    using (System.Data.Common.DbDataAdapter lAdapter = new OracleDataAdapter())
                    {
                        lAdapter.SelectCommand = lCommand;
                        lAdapter.Fill(lTable);
                    }
                }
            }

            return lTable;
        }
    }


    public static DataTable GetDataTable(string pSelect, List<OracleParameter> pParameters, int pMaxRecords)
    {
        using (DataTable lTable = new DataTable())
        {
            using (System.Data.Common.DbConnection lConnection = new OracleConnection())
            {
                lConnection.ConnectionString = ConnectionString;
                lConnection.Open();
                using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
                {
                    lCommand.CommandText = pSelect;
                    foreach (OracleParameter lParameter in pParameters)
                        lCommand.Parameters.Add(lParameter);

                    using (System.Data.Common.DbDataAdapter lAdapter = new OracleDataAdapter())
                    {
                        lAdapter.SelectCommand = lCommand;
                        // Starting at record 0, pMaxRecords caps how many rows are loaded. Under
                        // the ADO.NET rule a maxRecords of 0 loads all rows.
                        lAdapter.Fill(0, pMaxRecords, lTable);
                    }
                }
            }

            return lTable;
        }
    }

    public static DataTable GetDataTable(string pSelect, int pStart, int Records)
    {
        using (DataTable lTable = new DataTable())
        {
            using (System.Data.Common.DbConnection lConnection = new OracleConnection())
            {
                lConnection.ConnectionString = ConnectionString;
                lConnection.Open();
                using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
                {
                    lCommand.CommandText = pSelect;
                    using (System.Data.Common.DbDataAdapter lAdapter = new OracleDataAdapter())
                    {
                        lAdapter.SelectCommand = lCommand;
                        // Paging is done on the client. For pStart 20 and Records 10, the adapter
                        // skips the first 20 result rows and keeps rows 20 to 29 (zero-based),
                        // while the full query still runs on the server.
                        lAdapter.Fill(pStart, Records, lTable);
                    }
                }
            }

            return lTable;
        }
    }

    /// <summary>
    /// Runs SQL text with bound parameters and returns the number of rows the provider reports as
    /// affected.
    /// </summary>
    public static int ExecuteNonQuery(string pSelect, List<OracleParameter> pParameters)
    {
        using (OracleConnection lConnection = new OracleConnection())
        {
            lConnection.ConnectionString = ConnectionString;
            lConnection.Open();
            using (OracleCommand lCommand = lConnection.CreateCommand())
            {
                lCommand.CommandText = pSelect;
                foreach (OracleParameter lParameter in pParameters)
                    lCommand.Parameters.Add(lParameter);

                return lCommand.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Runs pSelect as a stored procedure name with the given parameters and loads any rows it
    /// returns into a table.
    /// </summary>
    public static DataTable ExecuteDataTableProc(string pSelect, List<OracleParameter> pParameters)
    {
        using (DataTable lTable = new DataTable())
        {
            using (System.Data.Common.DbConnection lConnection = new OracleConnection())
            {
                lConnection.ConnectionString = ConnectionString;
                lConnection.Open();
                using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
                {
                    lCommand.CommandText = pSelect;
                    lCommand.CommandType = CommandType.StoredProcedure;
                    foreach (OracleParameter lParameter in pParameters)
                    {
                        lCommand.Parameters.Add(lParameter);
                    }

                    using (System.Data.Common.DbDataAdapter lAdapter = new OracleDataAdapter())
                    {
                        lAdapter.SelectCommand = lCommand;
                        lAdapter.Fill(lTable);
                    }
                }
            }

            return lTable;
        }
    }

    /// <summary>
    /// pSelect is run as a stored procedure name when pIsProcedure, else as SQL text. Output
    /// parameters are written back into the passed objects.
    /// </summary>
    public static int ExecuteNonQuery(string pSelect, List<OracleParameter> pParameters, bool pIsProcedure)
    {
        using (OracleConnection lConnection = new OracleConnection())
        {
            lConnection.ConnectionString = ConnectionString;
            lConnection.Open();
            using (OracleCommand lCommand = lConnection.CreateCommand())
            {
                lCommand.CommandType = pIsProcedure ? CommandType.StoredProcedure : CommandType.Text;
                lCommand.CommandText = pSelect;
                foreach (OracleParameter lParameter in pParameters)
                    lCommand.Parameters.Add(lParameter);

                return lCommand.ExecuteNonQuery();
            }
        }
    }

    public static int ExecuteNonQuery(string pSelect)
    {
        using (System.Data.Common.DbConnection lConnection = new OracleConnection())
        {
            lConnection.ConnectionString = ConnectionString;
            lConnection.Open();
            using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
            {
                lCommand.CommandText = pSelect;
                return lCommand.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Returns the first column of the first row, or null when there are no rows.
    /// ValidateRechargeOrderPayment reads its count(*) through the parameterless overload below.
    /// </summary>
    public static object ExecuteScalar(string pCommand, List<OracleParameter> pParameters)
    {
        using (OracleConnection lConnection = new OracleConnection())
        {
            lConnection.ConnectionString = ConnectionString;
            lConnection.Open();
            using (OracleCommand lCommand = lConnection.CreateCommand())
            {
                lCommand.CommandText = pCommand;
                foreach (OracleParameter lParameter in pParameters)
                    lCommand.Parameters.Add(lParameter);

                return lCommand.ExecuteScalar();
            }
        }
    }

    public static object ExecuteScalar(string pCommand)
    {
        using (System.Data.Common.DbConnection lConnection = new OracleConnection())
        {
            lConnection.ConnectionString = ConnectionString;
            lConnection.Open();
            using (System.Data.Common.DbCommand lCommand = lConnection.CreateCommand())
            {
                lCommand.CommandText = pCommand;
                return lCommand.ExecuteScalar();
            }
        }
    }

    /// <summary>
    /// Returns the first row of the result, or null when the result is empty. Callers order their
    /// SQL so the first row is the one they want, as Paygate's lookups do with order by orderid
    /// desc.
    /// </summary>
    public static DataRow GetSingleRow(string pSelect)
    {
        using (DataTable lTable = GetDataTable(pSelect))
        {
            if (lTable.Rows.Count == 0)
                return null;

            return lTable.Rows[0];
        }
    }
}
