/*
 * Gathers a command's text and its Oracle parameters, then hands both to the static DataAccess
 * methods to run. Callers add parameters first and then call one of the execute methods, which
 * reuse the same Parameters list.
 */
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Data;

public class DataAccessCommand
{
    public string InnerCommand { get; set; } = string.Empty;
    public List<OracleParameter> Parameters { get; set; } = new List<OracleParameter>();
    /// <summary>
    /// Only ExecuteNonQuery reads this flag; the table and scalar methods do not pass it on.
    /// </summary>
    private bool IsProcedure { get; set; }

        public DataAccessCommand(string pCommandText, bool pProcedure)
        {
            IsProcedure = pProcedure;
            InnerCommand = pCommandText;
            Parameters = new List<OracleParameter>();
        }

        /// <summary>
        /// IsProcedure keeps its default of false with this constructor.
        /// </summary>
        public DataAccessCommand(string pCommandText)
        {
            InnerCommand = pCommandText;
            Parameters = new List<OracleParameter>();
        }

        public void AddParameter(string pParameter, object pValue)
        {
            Parameters.Add(new OracleParameter(pParameter, pValue));
        }

        /// <summary>
        /// The given value is still set on the parameter, whose Direction is Output.
        /// </summary>
        public void AddOutputParameter(string pParameter, object pValue)
        {
            OracleParameter param = new OracleParameter(pParameter, pValue)
            {
                Direction = ParameterDirection.Output
            };
            Parameters.Add(param);
        }

        public DataTable GetDataTable()
        {
            return DataAccess.GetDataTable(InnerCommand, Parameters);
        }

        /// <summary>
        /// pMaxRecords is passed unchanged to DataAccess.GetDataTable.
        /// </summary>
        public DataTable GetDataTable(int pMaxRecords)
        {
            return DataAccess.GetDataTable(InnerCommand, Parameters, pMaxRecords);
        }

        public int ExecuteNonQuery()
        {
            return DataAccess.ExecuteNonQuery(InnerCommand, Parameters, IsProcedure);
        }

        public object ExecuteScalar()
        {
            return DataAccess.ExecuteScalar(InnerCommand, Parameters);
        }
}
