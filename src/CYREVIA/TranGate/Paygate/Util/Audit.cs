/*
 * Writes one audit record per call by running PRC_INSERTAUDITEVENT with the given source and text
 * and a fixed log type of 3. Paygate uses it to log validation and update outcomes. The
 * procedure's output parameters are added but never read.
 */
namespace CYREVIA.TranGate.Paygate.Util
{
    public static class Audit
    {
        public static void InsertEvent(string pSource, string pEventText)
        {
            DataAccessProcedure _dtAcess =
                new DataAccessProcedure("PRC_INSERTAUDITEVENT");
            _dtAcess.AddParameter("P_PROC_VERSION", 14001,
                System.Data.ParameterDirection.Input,
                System.Data.OracleClient.OracleType.UInt32);

            _dtAcess.AddParameter("P_RESULT", 0,
                System.Data.ParameterDirection.Output,
                System.Data.OracleClient.OracleType.UInt32);
            _dtAcess.AddParameter("P_RESULT_MSG", string.Empty,
                System.Data.ParameterDirection.Output,
                System.Data.OracleClient.OracleType.VarChar);

            _dtAcess.AddParameter("P_LOGTEXT", pEventText, System.Data.ParameterDirection.Input,
                System.Data.OracleClient.OracleType.VarChar);
            _dtAcess.AddParameter("P_SOURCE", pSource, System.Data.ParameterDirection.Input,
                System.Data.OracleClient.OracleType.VarChar);
            _dtAcess.AddParameter("P_LOGTYPE", 3, System.Data.ParameterDirection.Input,
                System.Data.OracleClient.OracleType.Int32);

            // Nothing here catches exceptions, so a failed insert reaches the caller, including
            // the Paygate catch blocks that call InsertEvent.
            _dtAcess.ExecuteNonQuery();

        }
    }
}
