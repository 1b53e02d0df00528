using System;
using System.Collections.Generic;
using System.Data.OracleClient;

/// <summary>
/// Collects the parameters for one stored procedure call. Output values are written back into the
/// same OracleParameter objects, so callers read them from Parameters after execution.
/// </summary>
public class DataAccessProcedure
{
    private string _procedureName;
    private List<OracleParameter> _parameters;

    private string ProcedureName
    {
        get { return this._procedureName; }
        set { this._procedureName = value; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataAccessProcedure" /> class.
    /// </summary>
    /// <param name="pProcedureName">Name of the p procedure.</param>
    public DataAccessProcedure(string pProcedureName)
    {
        this.ProcedureName = pProcedureName;
        this.Parameters = new List<OracleParameter>();

        // The connection string is static and is filled from the "database" setting only while it
        // is empty. Later changes to that setting are not picked up by this process.
        if (string.IsNullOrEmpty(DataAccess.ConnectionString))
            DataAccess.ConnectionString = CYREVIA.Mercury.TranGate.SettingsPaygate.GetSetting("database");
    }

    /// <summary>
    /// Gets or sets the parameters.
    /// </summary>
    /// <value>The parameters.</value>
    public List<OracleParameter> Parameters
    {
        get { return this._parameters; }
        set { this._parameters = value; }
    }

    /// <summary>
    /// Adds the parameter.
    /// </summary>
    /// <param name="pParameter">M the parameter.</param>
    /// <param name="pValue">The p value.</param>
    public void AddParameter(string pParameter, object pValue)
    {
        // Input parameter whose OracleType is inferred from pValue.
        this.Parameters.Add(new OracleParameter(pParameter, pValue));
    }

    /// <summary>
    /// Adds the parameter.
    /// </summary>
    /// <param name="pParameter">M the parameter.</param>
    /// <param name="pValue">The p value.</param>
    /// <param name="pDirection">The p direction.</param>
    /// <param name="pType">Type of the p.</param>
    public void AddParameter(string pParameter, object pValue, System.Data.ParameterDirection pDirection, OracleType pType)
    {
        OracleParameter lPrm = new OracleParameter();
        lPrm.ParameterName = pParameter;
        lPrm.OracleType = pType;
        lPrm.Direction = pDirection;
        lPrm.Value = pValue;
        this.Parameters.Add(lPrm);
    }

    /// <summary>
    /// Executes the procedure.
    /// </summary>
    /// <returns></returns>
    public System.Data.DataTable ExecuteProcedure()
    {
        return DataAccess.ExecuteDataTableProc(ProcedureName, Parameters);
    }

    /// <summary>
    /// Executes the NONQUERY.
    /// </summary>
    /// <returns></returns>
    public int ExecuteNonQuery()
    {
        // The procedure's output parameters are filled in the objects held by Parameters.
        return DataAccess.ExecuteNonQuery(ProcedureName, Parameters, true);
    }

}
