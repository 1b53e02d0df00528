/*
 * Builds the Oracle stored-procedure calls that save and list firmware version rows for each
 * device type, and returns the outcome of each call inside an OperationResult. Save runs on a
 * Transaction the caller passes in. List instead creates its own database from a ConnectionInfo.
 * Both methods add the same three leading parameters first: the interface version, the result code
 * and the result message. After the call they read the code and the message back by positions 1
 * and 2. The two-argument List forwards to the paged overload with zero for both the page and the
 * row count, which selects the unpaged call.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Data access for firmware versions per device type, through Oracle stored procedures.
    /// Failures come back inside the OperationResult and are never thrown.
    /// </summary>
    public static class DeviceFirmwareVersionDo
    {
        /// <summary>
        /// Inserts or updates one firmware version in the caller's transaction. The device type,
        /// the code, the version, the start date, the status, the registration date and the
        /// registration user are required, because they are read without a ContainsKey check. Only
        /// the id, the end date and the update-only-status flag are optional.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Save's result is created with the table name and this class's name, while List's
            // result uses the parameterless constructor.
            OperationResult pOR = new OperationResult(DeviceFirmwareVersionTd.TableName, "DeviceFirmwareVersionDo");
            // The parameters are gathered in a local list and attached in one step after all of
            // them are built. Any failure while reading pValues therefore happens before a single
            // parameter reaches the query.
            List<IDataParameter> pIDataParameters = new List<IDataParameter>();
            try
            {
                // This one variable is reused for every parameter. Each CreateParameter call
                // replaces the reference only after the previous parameter has been added to the
                // list, so the list holds distinct parameter objects.
                IDataParameter pIDataParameter;
                // The output values are read back by position: 1 result code, 2 message, 3 id. The
                // order in which the parameters are added must stay fixed.
                SqlQuery pSqlQuery = new SqlQuery(pTransaction, "WADM_ADD_DEVICEFIRMWAREVERSION");
                // The cast to OracleParameter assumes that the query's DataBase creates Oracle
                // parameters. If it does not, the cast throws, and the catch block below turns
                // that into OperationException.
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_PROC_VERSION";
                pIDataParameter.Direction = ParameterDirection.Input;
                // The interface version expected by this procedure family, which differs from the
                // payment-mode procedures; it must change together with the database side.
                pIDataParameter.Value = 13001;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_RESULT";
                // No value is set on this output. The procedure fills it, and the code reads it
                // back at position 1 as the success or failure code.
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)pIDataParameter).Size = 1000;
                // An output VarChar needs a size to receive text, so the procedure's message can
                // come back with at most 1000 characters.
                pIDataParameter.ParameterName = "P_RESULT_MSG";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DFV_ID";
                // InputOutput: an id sent in selects an update, and the procedure returns the id
                // it wrote.
                pIDataParameter.Direction = ParameterDirection.InputOutput;
                // The (object) cast gives the decimal and DBNull.Value a common type, so both can
                // sit in one conditional expression. Without the cast the two branches have no
                // common type and the line would not compile.
                pIDataParameter.Value = pValues.ContainsKey(DeviceFirmwareVersionTd._DFV_ID) ? (object)pValues[DeviceFirmwareVersionTd._DFV_ID].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DVT_ID";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DVT_ID].DBToDecimal();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DSU_CODE";
                pIDataParameter.Direction = ParameterDirection.Input;
                // The code field is converted with DBToDecimal and sent as a Number, in the same
                // way as the two ids around it, not as text.
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DSU_CODE].DBToDecimal();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DFV_VERSION";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DFV_VERSION].DBToDecimal();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.DateTime;
                pIDataParameter.ParameterName = "P_DFV_DATESTART";
                pIDataParameter.Direction = ParameterDirection.Input;
                // The start date is converted with DBToDateTime and always sent. Only the end date
                // below has a DB null fallback.
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DFV_DATESTART].DBToDateTime();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.DateTime;
                pIDataParameter.ParameterName = "P_DFV_DATEEND";
                pIDataParameter.Direction = ParameterDirection.Input;
                // The end date is optional and goes as DB null when absent, which leaves the
                // version with no end date on the database side.
                pIDataParameter.Value = pValues.ContainsKey(DeviceFirmwareVersionTd._DFV_DATEEND) ? (object)pValues[DeviceFirmwareVersionTd._DFV_DATEEND].DBToDateTime() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                pIDataParameter.ParameterName = "P_DFV_STATUS";
                pIDataParameter.Direction = ParameterDirection.Input;
                // Status is sent as the string form of whatever the field holds, through ToString,
                // with no conversion. The registration user below is sent the same way.
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DFV_STATUS].ToString();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.DateTime;
                pIDataParameter.ParameterName = "P_DFV_REGDATE";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DFV_REGDATE].DBToDateTime();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                pIDataParameter.ParameterName = "P_DFV_REGUSER";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues[DeviceFirmwareVersionTd._DFV_REGUSER].ToString();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                pIDataParameter.Direction = ParameterDirection.Input;
                // Defaults to 0 when the flag is absent, rather than to DB null like the other
                // optional fields.
                pIDataParameter.Value = pValues.ContainsKey(DeviceFirmwareVersionTd._FL_UPDONLYSTATUS) ? (object)pValues[DeviceFirmwareVersionTd._FL_UPDONLYSTATUS].DBToDecimal() : 0;
                pIDataParameters.Add(pIDataParameter);
                // The positional reads after the call depend on Parameters keeping the order in
                // which this list was built. Inserting a parameter before P_DFV_ID would shift the
                // id away from index 3.
                pSqlQuery.Parameters.AddRange(pIDataParameters);
                // The procedure is run without a result set, so the code, the message and the
                // written id all come back through the output and input-output parameters.
                pSqlQuery.ExecuteNonQueryProc();
                // Any code other than "0" counts as failure and carries the procedure's message;
                // otherwise the written id becomes ReturnObject.
                if (pSqlQuery.Parameters[1].Value.ToString() != "0")
                    pOR.AddErrorMessage(pSqlQuery.Parameters[2].Value.ToString());
                else
                    pOR.ReturnObject = pSqlQuery.Parameters[3].Value;
            }
            catch (Exception pExcp)
            {
                // Any exception, including a missing required key, is wrapped into the result
                // instead of escaping.
                pOR.OperationException = new SerializableException(pExcp);
            }
            // After the try block pOR carries one of three things: the written id, the procedure's
            // error message, or a wrapped exception. Callers need to look at each of them.
            return pOR;
        }

        /// <summary>
        /// Unpaged listing; 0 and 0 mean no paging.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Lists firmware versions filtered by id, device type, code, version and date range;
        /// absent filters go as DB null. This overload pages only when pPage or pRowCount is
        /// non-zero.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult pOR = new OperationResult();
            List<IDataParameter> pIDataParameters = new List<IDataParameter>();
            // The database is created before the try block, so a failure here is not caught. It
            // reaches the caller as a thrown exception, unlike the failures inside the try.
            DataBase pDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                IDataParameter pIDataParameter;
                // The query runs directly on this DataBase and not on a Transaction, so the
                // listing is not tied to any transaction the caller holds.
                SqlQuery pSqlQuery = new SqlQuery(pDB, "WADM_SEL_DEVICEFIRMWAREVERSION");
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_PROC_VERSION";
                pIDataParameter.Direction = ParameterDirection.Input;
                // This is the same interface version that Save sends. Both procedures of this
                // class get 13001, so a change on the database side means changing both lines.
                pIDataParameter.Value = 13001;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_RESULT";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)pIDataParameter).Size = 1000;
                pIDataParameter.ParameterName = "P_RESULT_MSG";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DFV_ID";
                // Here the id is an Input only and acts as a filter, whereas Save sends the same
                // parameter name as InputOutput.
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pFieldValues.ContainsKey(DeviceFirmwareVersionTd._DFV_ID) ? (object)pFieldValues[DeviceFirmwareVersionTd._DFV_ID].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DVT_ID";
                pIDataParameter.Direction = ParameterDirection.Input;
                // Every filter follows the ContainsKey pattern. An empty pFieldValues therefore
                // sends DB null for all six filters and leaves the choice of rows to the
                // procedure.
                pIDataParameter.Value = pFieldValues.ContainsKey(DeviceFirmwareVersionTd._DVT_ID) ? (object)pFieldValues[DeviceFirmwareVersionTd._DVT_ID].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DSU_CODE";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pFieldValues.ContainsKey(DeviceFirmwareVersionTd._DSU_CODE) ? (object)pFieldValues[DeviceFirmwareVersionTd._DSU_CODE].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_DFV_VERSION";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pFieldValues.ContainsKey(DeviceFirmwareVersionTd._DFV_VERSION) ? (object)pFieldValues[DeviceFirmwareVersionTd._DFV_VERSION].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.DateTime;
                pIDataParameter.ParameterName = "P_DFV_DATESTART";
                pIDataParameter.Direction = ParameterDirection.Input;
                // The start and end dates are passed separately, and the code does not check their
                // order. An end date before the start date goes to the procedure as given.
                pIDataParameter.Value = pFieldValues.ContainsKey(DeviceFirmwareVersionTd._DFV_DATESTART) ? (object)pFieldValues[DeviceFirmwareVersionTd._DFV_DATESTART].DBToDateTime() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.DateTime;
                pIDataParameter.ParameterName = "P_DFV_DATEEND";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pFieldValues.ContainsKey(DeviceFirmwareVersionTd._DFV_DATEEND) ? (object)pFieldValues[DeviceFirmwareVersionTd._DFV_DATEEND].DBToDateTime() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Cursor;
                // This output cursor is the source of the rows for the table-returning call below.
                pIDataParameter.ParameterName = "P_CUR";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pSqlQuery.Parameters.AddRange(pIDataParameters);
                // For example, List(conn, f, 0, 0) takes the unpaged branch. List(conn, f, 2, 0)
                // or List(conn, f, 0, 50) takes the paged branch even though one of the two values
                // is zero, and ExecuteDataTableProc decides what that zero means.
                if (pPage == 0 && pRowCount == 0)
                    pOR.ReturnObject = pSqlQuery.ExecuteDataTableProc();
                else
                    pOR.ReturnObject = pSqlQuery.ExecuteDataTableProc(pPage, pRowCount);
                // This check runs after the table is filled, so ReturnObject can hold a table even
                // when an error is reported.
                if (pSqlQuery.Parameters[1].Value.ToString() != "0")
                    pOR.AddErrorMessage(pSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception pExcp)
            {
                // Failures from the procedure call or from reading the output values end up here.
                // If the exception came after the fill, ReturnObject may already hold a table.
                pOR.OperationException = new SerializableException(pExcp);
            }
            return pOR;
        }
    }
}
