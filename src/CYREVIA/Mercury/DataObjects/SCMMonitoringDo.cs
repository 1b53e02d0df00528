/*
 * Reads monitoring data for credit series through three Oracle stored procedures: one returns
 * several cursors at once, and two return a single table each. Every method creates its database
 * from connection info and builds parameters in the same order: version input, result code output,
 * message output, then optional filters and cursor outputs. Each method reads the code and message
 * back at indexes 1 and 2. Filters absent from pFieldValues are sent as DBNull. A nonzero result
 * code adds the procedure's message to the returned OperationResult, and exceptions are stored in
 * its OperationException instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{ 
    public static class SCMMonitoringDo
    {
        /// <summary>
        /// Fetches monitoring data for an optional CRS_ID filter in one call. It declares three
        /// cursor outputs, for credit series, SAM account and threshold config, at indexes 4, 5 and
        /// 6. The result comes from ExecuteDataTablesProc, the multi-table executor, rather than
        /// the single-table executor used by the other two methods.
        /// </summary>
        public static OperationResult GetSCMMonitoringData(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult vOperationResult = new OperationResult();
            List<IDataParameter> vpParameters = new List<IDataParameter>();
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery vSqlProc = new SqlQuery(vDataBase, "WADM_SEL_SCMMONITORINGDATA");

                //Procedure parameters
                IDataParameter vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_PROC_VERSION";
                vpParameter.Direction = ParameterDirection.Input;
                vpParameter.Value = 13001;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_RESULT";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vpParameter).Size = 1000;
                vpParameter.ParameterName = "P_RESULT_MSG";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                // Index 3: the CRS_ID filter, converted with DBToUInt16 before it is assigned to a
                // Number-typed parameter. Without the key, DBNull is sent.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Number;
                vpParameter.ParameterName = "P_CRS_ID";
                vpParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(CreditSeriesTd._CRS_ID))
                {
                    vpParameter.Value = pFieldValues[CreditSeriesTd._CRS_ID].DBToUInt16();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);
                // The first of three cursor outputs, all placed after the single input filter.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR_CREDITSERIES";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR_SAMACCOUNT";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR_THRESHOLDCONFIG";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);

                vSqlProc.Parameters.AddRange(vpParameters);

                // ReturnObject is set before the result code is checked, so on a nonzero code the
                // caller gets the returned tables together with the error message.
                vOperationResult.ReturnObject = vSqlProc.ExecuteDataTablesProc();
                // Any code other than "0" marks a failure, and the message output at index 2 is
                // copied into the result.
                if (vSqlProc.Parameters[1].Value.ToString() != "0")
                {
                    vOperationResult.AddErrorMessage(vSqlProc.Parameters[2].Value.ToString());
                }
            }
            catch (Exception vException)
            {
                vOperationResult.OperationException = new SerializableException(vException);
            }

            return vOperationResult;
        }
        /// <summary>
        /// Lists credit series filtered by an optional status. It follows the same build, execute
        /// and check steps as GetSCMMonitoringData, but with one cursor output and the single-table
        /// executor.
        /// </summary>
        public static OperationResult ListCreditSeries(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult vOperationResult = new OperationResult();
            List<IDataParameter> vpParameters = new List<IDataParameter>();
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery vSqlProc = new SqlQuery(vDataBase, "WADM_SEL_CREDITSERIES");
                //Procedure parameters
                IDataParameter vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_PROC_VERSION";
                vpParameter.Direction = ParameterDirection.Input;
                vpParameter.Value = 13001;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_RESULT";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vpParameter).Size = 1000;
                vpParameter.ParameterName = "P_RESULT_MSG";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                // Index 3: the status filter, sent as text. When the key is absent, DBNull is sent
                // and filtering is left to the procedure.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.VarChar;
                vpParameter.ParameterName = "P_CRS_STATUS";
                vpParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(CreditSeriesTd._CRS_STATUS))
                {
                    vpParameter.Value = pFieldValues[CreditSeriesTd._CRS_STATUS].ToString();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);
                // Index 4: the only cursor output, which follows the status filter.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);

                vSqlProc.Parameters.AddRange(vpParameters);

                vOperationResult.ReturnObject = vSqlProc.ExecuteDataTableProc();
                if (vSqlProc.Parameters[1].Value.ToString() != "0")
                {
                    vOperationResult.AddErrorMessage(vSqlProc.Parameters[2].Value.ToString());
                }
            }
            catch (Exception vException)
            {
                vOperationResult.OperationException = new SerializableException(vException);
            }

            return vOperationResult;
        }
        /// <summary>
        /// Lists generic threshold configuration rows with two optional filters, GTT_ID and
        /// GTC_STATUS, and one cursor output at index 5.
        /// </summary>
        public static OperationResult ListThresholdConfig(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult vOperationResult = new OperationResult();
            List<IDataParameter> vpParameters = new List<IDataParameter>();
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery vSqlProc = new SqlQuery(vDataBase, "WADM_SEL_GENERICTHRESHOLDCONF");
                //Procedure parameters
                IDataParameter vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_PROC_VERSION";
                vpParameter.Direction = ParameterDirection.Input;
                vpParameter.Value = 13001;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_RESULT";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vpParameter).Size = 1000;
                vpParameter.ParameterName = "P_RESULT_MSG";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                // Index 3: the GTT_ID filter is assigned as the value's string form on a
                // Number-typed parameter.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Number;
                vpParameter.ParameterName = "P_GTT_ID";
                vpParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(GenericThresholdConfigTd._GTT_ID))
                {
                    vpParameter.Value = pFieldValues[GenericThresholdConfigTd._GTT_ID].ToString();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);
                // Index 4: the status filter. The two filters are checked independently, so
                // either, both or neither may be sent as DBNull.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.VarChar;
                vpParameter.ParameterName = "P_GTC_STATUS";
                vpParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(GenericThresholdConfigTd._GTC_STATUS))
                {
                    vpParameter.Value = pFieldValues[GenericThresholdConfigTd._GTC_STATUS].ToString();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);

                vSqlProc.Parameters.AddRange(vpParameters);

                vOperationResult.ReturnObject = vSqlProc.ExecuteDataTableProc();
                // This is the same check as in the other methods: a nonzero code adds the message,
                // while the table stays in ReturnObject.
                if (vSqlProc.Parameters[1].Value.ToString() != "0")
                {
                    vOperationResult.AddErrorMessage(vSqlProc.Parameters[2].Value.ToString());
                }
            }
            catch (Exception vException)
            {
                // Exceptions from creating parameters, executing, or reading outputs are stored
                // here, and the partly filled result is still returned.
                vOperationResult.OperationException = new SerializableException(vException);
            }

            return vOperationResult;
        }
    }
}
