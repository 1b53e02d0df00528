/*
 * Wraps one SQL query and several stored procedures for the EOD packages. These look up depots, a
 * package's inventory-element code and latest version, its export locations and file names, and
 * its ini settings, and insert a distribution record. Each method builds a SqlQuery on the
 * caller's Transaction. When the database is Oracle, it adds parameters in a fixed order, runs the
 * call and packs the data or errors into a fresh OperationResult, so exceptions never leave these
 * methods. The class keeps no state besides the constant ini query, and no call order is enforced
 * between the methods.
 */
namespace CYREVIA.Mercury.DataObjects.EOD
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.MessageBroker;


    /// <summary>
    /// Callers should check the returned OperationResult for error messages rather than catching
    /// exceptions. Every public method catches any Exception and turns its message into an error
    /// entry.
    /// </summary>
    public static class EODBinFileDistributorDo
    {
        //constantes
        private const string gGetFileIniConfig = @"SELECT EPKG_INIFILENAME, 
                                                          EPKG_INIFILECODE
                                                     FROM EOD_PACKAGES
                                                    WHERE EPKG_ID = >>EPKG_ID";
    
        #region Metodos Públicos

        /// <summary>
        /// Devuelve los datos correspondientes a los depositos
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pScheduledId"></param>
        /// <returns></returns>
        public static OperationResult GetDepots(Transaction pTransaction, int pScheduledId)
        {
            // Stays null until the procedure wrapper is built; after that, the wrapper carries
            // both the parameters and their output values.
            SqlQuery result = null;
            string Stored = string.Empty;

            // One result object carries both outputs: ReturnObjectDataTable receives the cursor
            // rows and AddErrorMessage records failures. The caller may therefore get a table and
            // an error together.
            OperationResult oResult = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                // The second argument is the name of the stored procedure to run, not SQL text.
                // ExecuteDataTableProc later runs it as a procedure.
                result = new SqlQuery(pTransaction, "EOD_RETURNDEPOTS");
        
                // Parameters are built only for Oracle, so any other database type reaches
                // AddRange with an empty list.
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    // CreateParameter is cast to OracleParameter so that the Oracle-specific
                    // OracleType and the cursor type can be set.
                    OracleParameter parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    // The first input passes the constant 10001, parsed from a string into a uint,
                    // under the name P_PROC_VERSION. The same value is sent by each procedure call
                    // in this class.
                    parameter.Value = uint.Parse("10001");
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    // Output status code, seeded with 0. Its position matters: it must stay the
                    // second parameter added, because the check after execution reads it as
                    // Parameters[1].
                    parameter.Value = 0;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    // Caps the returned message at 200 characters. This parameter must stay third,
                    // because the error path reads it as Parameters[2].
                    parameter.Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = string.Empty;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.Object;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Cursor;
                    parameter.ParameterName = "P_CURSOR_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    // A REF CURSOR output. The procedure returns its rows through this parameter,
                    // and ExecuteDataTableProc delivers them as the DataTable.
                    parameter.Value = new DataTable();
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_SCH_ID";
                    parameter.Direction = ParameterDirection.Input;
                    // Here the schedule id comes after the cursor. Only the first three positions
                    // are read back by index, so the cursor and id may sit in either order without
                    // changing the checks.
                    parameter.Value = pScheduledId;
                    parameters.Add(parameter);
                }

                // AddRange keeps the list order, so the indexes used below line up with the order
                // of the Add calls above.
                result.Parameters.AddRange(parameters);
                oResult.ReturnObjectDataTable = result.ExecuteDataTableProc();
                // The status is compared as text, so only an exact "0" counts as success. For
                // example, a status of 1 adds the P_RESULT_MSG text as an error, while the table
                // that was already assigned stays in the result.
                if (result.Parameters[1].Value.ToString() != "0")
                        oResult.AddErrorMessage(result.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Any failure is reduced to its message text, including a failed cast, a bad
                // parameter or an error raised by the procedure. ReturnObjectDataTable is left
                // unset if execution never completed.
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }
        
        /// <summary>
        /// Obtiene la versión más reciente del archivo binario
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pEviCode"></param>
        /// <returns></returns>
        public static OperationResult GetLastVersion(Transaction pTransaction, string pEviCode)
        {
            SqlQuery result = null;
            string Stored = string.Empty;

            OperationResult oResult = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();
            try
            {
                // Calls a stored function whose result comes back through a ReturnValue parameter
                // instead of a status/message pair.
                result = new SqlQuery(pTransaction, "EOD_GETLASTVERSIONINFO");

                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    OracleParameter parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    // This call names its version input P_FUNC_VERSION and sends 10001 as a
                    // decimal, not a uint. EOD_GETEVICODE later does the same.
                    parameter.ParameterName = "P_FUNC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = decimal.Parse("10001");
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    // The code is sent as VarChar limited to 10 characters, the same width
                    // GetEviCode uses for the code it returns.
                    parameter.Size = 10;
                    parameter.ParameterName = "P_EVI_CODE";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEviCode;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_RETURNVALUE";
                    // The ReturnValue parameter gets no initial Value; the function call fills it.
                    parameter.Direction = ParameterDirection.ReturnValue;
                    parameters.Add(parameter);
                }

                result.Parameters.AddRange(parameters);
                // Runs as a non-query, because the only data needed comes back through the
                // ReturnValue parameter.
                result.ExecuteNonQueryProc();
                // Parameters[2] is P_RETURNVALUE because it was the third one added. The value is
                // unboxed straight to decimal, so a value of any other runtime type (including
                // DBNull) throws, and the catch records it as an error with no ReturnObject.
                oResult.ReturnObject = (decimal)result.Parameters[2].Value;
            }
            catch (Exception ex)
            {
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }

        /// <summary>
        /// Obtiene el codigo del elemento de inventario correspondiente a un paquete de EOD
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pEpkgId"></param>
        /// <returns></returns>
        public static OperationResult GetEviCode(Transaction pTransaction, int pEpkgId)
        {
            SqlQuery result = null;
            string Stored = string.Empty;

            OperationResult oResult = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();
            try
            {
                // Resolves the inventory-element code for a package id through a stored function,
                // with the same function-call layout as GetLastVersion.
                result = new SqlQuery(pTransaction, "EOD_GETEVICODE");

                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    OracleParameter parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_FUNC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = decimal.Parse("10001");
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_EPKG_ID";
                    parameter.Direction = ParameterDirection.Input;
                    // The package id goes in as an Oracle Number, while the int parameter is
                    // passed unchanged.
                    parameter.Value = pEpkgId;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    // The function's VarChar return is sized at 10, so a longer code would not fit
                    // this parameter.
                    parameter.Size = 10;
                    parameter.ParameterName = "P_RETURNVALUE";
                    parameter.Direction = ParameterDirection.ReturnValue;
                    parameters.Add(parameter);
                }

                result.Parameters.AddRange(parameters);
                result.ExecuteNonQueryProc();
                // The value is cast to string. A null reference passes the cast and becomes a null
                // ReturnObject, while a DBNull value fails the cast and is recorded as an error.
                oResult.ReturnObject = (string)result.Parameters[2].Value;
            }
            catch (Exception ex)
            {
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }

        /// <summary>
        /// Obtiene los datos correspondientes a las localizaciones de exportación
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pEpkg_id"></param>
        /// <returns></returns>
        public static OperationResult GetExportLocations(Transaction pTransaction, int pEpkg_id)
        {
            SqlQuery result = null;
            string Stored = string.Empty;

            OperationResult oResult = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                // Uses the same status/message/cursor layout as GetDepots; it differs only in the
                // procedure name and the package-id input.
                result = new SqlQuery(pTransaction, "EOD_EXPORTLOCATIONS");

                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    OracleParameter parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = uint.Parse("10001");
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = string.Empty;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    // The parameter name P_EPGK_ID is sent exactly as written. Names are what tie
                    // these values to the procedure's arguments, so this one has to match the
                    // procedure's declared name.
                    parameter.ParameterName = "P_EPGK_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEpkg_id;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.Object;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Cursor;
                    parameter.ParameterName = "P_CURSOR_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = new DataTable();
                    // The cursor is added last here, after the package id. Indexes 1 and 2 still
                    // point to P_RESULT and P_RESULT_MSG.
                    parameters.Add(parameter);
                }

                result.Parameters.AddRange(parameters);
                oResult.ReturnObjectDataTable = result.ExecuteDataTableProc();
                // The same text check against "0" as in GetDepots; a non-zero status adds the
                // procedure's message as an error.
                if (result.Parameters[1].Value.ToString() != "0")
                        oResult.AddErrorMessage(result.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }

        /// <summary>
        /// Obtiene los datos correspondientes al nombre del archivo correspondientes a las localizaciones de exportación
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pEpkg_id"></param>
        /// <param name="pEvi_Code"></param>
        /// <param name="pEvi_version"></param>
        /// <returns></returns>
        public static OperationResult GetFileName(Transaction pTransaction, int pEpkg_id, string pEvi_Code, int pEvi_version)
        {
            SqlQuery result = null;
            string Stored = string.Empty;

            OperationResult oResult = new OperationResult();

            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                // Takes three inputs, the package id, the code and the version, and returns the
                // matching file-name rows through a cursor.
                result = new SqlQuery(pTransaction, "EOD_FILENAME");

                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    OracleParameter parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = uint.Parse("10001");
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = string.Empty;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    // Unlike the other methods, the package id and the version are typed as
                    // OracleType.Int32, though DbType still says VarNumeric.
                    parameter.OracleType = System.Data.OracleClient.OracleType.Int32;
                    parameter.ParameterName = "P_EPKG_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEpkg_id;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.Size = 10;
                    parameter.ParameterName = "P_EVI_CODE";
                    parameter.Direction = ParameterDirection.Input;
                    // Uses the same 10-character VarChar limit for the code as GetLastVersion and
                    // GenerateDataDistribution.
                    parameter.Value = pEvi_Code;
                    parameters.Add(parameter);
                    
                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Int32;
                    parameter.ParameterName = "P_EVI_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEvi_version;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)result.DataBase.CreateParameter();
                    parameter.DbType = DbType.Object;
                    parameter.OracleType = System.Data.OracleClient.OracleType.Cursor;
                    parameter.ParameterName = "P_CURSOR_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    // The cursor is the seventh and last parameter. Only indexes 1 and 2 are read
                    // back after execution.
                    parameter.Value = new DataTable();
                    parameters.Add(parameter);
                }

                result.Parameters.AddRange(parameters);
                oResult.ReturnObjectDataTable = result.ExecuteDataTableProc();
                // As in the other cursor calls, the table is assigned before the status check, so
                // a failing status still leaves the rows in the result.
                if (result.Parameters[1].Value.ToString() != "0")
                        oResult.AddErrorMessage(result.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                oResult.AddErrorMessage(ex.Message);
            }

            return oResult;
        }

        /// <summary>
        /// Obtiene la configuración para la generacion del .ini en base al elemento de inventario
        /// </summary>
        /// <returns></returns>
        public static OperationResult GetFileIniInfo(Transaction pTransaction,
                                                     int pEpkgId)
        {
            SqlQuery qGetFileIniInfo = null;
            OperationResult oResult = new OperationResult();

            try
            {
                // Unlike the other methods, this one runs inline SQL from the class constant. The
                // placeholder in that text is named EPKG_ID, the same name given to AddParameter.
                qGetFileIniInfo = new SqlQuery(pTransaction, gGetFileIniConfig);
                // The name passed here must match the placeholder in gGetFileIniConfig. If either
                // one is renamed alone, they no longer line up.
                qGetFileIniInfo.AddParameter("EPKG_ID", pEpkgId);
                // The query selects the ini file name and ini file code columns for one package
                // row. That row comes back as a DataRow.
                DataRow dr = qGetFileIniInfo.ExecuteDataRow();
                oResult.ReturnObject = dr;
                // On success the method returns from inside the try, so the return after the catch
                // is reached only when an exception was recorded.
                return oResult;

            }
            catch (System.Exception oEx)
            {
                oResult.AddErrorMessage(oEx.Message);
            }
            // Reached only from the catch, with an error message and no ReturnObject.
            return oResult;
        }

        /// <summary>
        /// Guardar los datos de distribucio dependiendo del deposito para posteriormente diuitlizado por los distribuidores
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pEviCode"></param>
        /// <param name="pEviVersion"></param>
        /// <param name="pDepotId"></param>
        /// <param name="pTransportProvider"></param>
        /// <param name="pRegUser"></param>
        /// <returns></returns>
        public static OperationResult GenerateDataDistribution(Transaction pTransaction, 
                                                                         string pEviCode,
                                                                         int pEviVersion, 
                                                                         int pDepotId, 
                                                                         int pTransportProvider, 
                                                                         string pRegUser)
        {
            // Seeds the value of the P_DD_SEQNBR output parameter; the method does not read this
            // output back after execution.
            int ddSeqNbr = 0;
            // Seed value for the P_RESULT output, so the status parameter starts at 0 before the
            // call.
            int result = 0;
            OracleParameter parameter;
            SqlQuery qDistribution = null;
            string Stored = string.Empty;
            DataTable resultFT = new DataTable();
            OperationResult pOperationResult = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            try
            {

                // Runs the procedure that inserts the distribution row. Its status and message
                // come back in the same second and third positions as the cursor procedures use.
                qDistribution = new SqlQuery(pTransaction, "INS_DATADISTRIBUTION");

                // A new list replaces the one from the declaration, so parameters from an earlier
                // run never carry over.
                parameters = new List<IDataParameter>();

                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    // Only OracleType is set here, with no DbType; the Number type alone describes
                    // each numeric value.
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = uint.Parse("10001");
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = result;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    // The empty string variable seeds the 200-character message output, matching
                    // the size used by the other calls.
                    parameter.Value = Stored;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.Size = 10;
                    parameter.ParameterName = "P_EL_CODE";
                    parameter.Direction = ParameterDirection.Input;
                    // The code parameter is sent under the name P_EL_CODE, limited to 10
                    // characters.
                    parameter.Value = pEviCode;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_DP_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pDepotId;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_DD_BATCHID";
                    parameter.Direction = ParameterDirection.Input;
                    // The version argument is sent as the P_DD_BATCHID parameter, so a record's
                    // batch id equals the version the caller passed.
                    parameter.Value = pEviVersion;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_DD_SEQNBR";
                    parameter.Direction = ParameterDirection.Output;
                    // P_DD_SEQNBR is an output, so the procedure chooses the sequence number; the
                    // value seeded here is not a key the caller picks.
                    parameter.Value = ddSeqNbr;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_TP_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pTransportProvider;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.Size = 1;
                    parameter.ParameterName = "P_DD_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    // Every record created by this method starts with the fixed one-character
                    // status "W"; the parameter size of 1 matches that single character.
                    parameter.Value = "W";
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.DateTime;
                    parameter.ParameterName = "P_DD_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    // DateTime.Now is the local clock of the calling process at the time the
                    // parameter is built, not a time taken on the database server.
                    parameter.Value = DateTime.Now;
                    parameters.Add(parameter);

                    parameter = (OracleParameter)qDistribution.DataBase.CreateParameter();
                    parameter.OracleType = System.Data.OracleClient.OracleType.VarChar;
                    // The registering user is limited to 20 characters.
                    parameter.Size = 20;
                    parameter.ParameterName = "P_DD_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pRegUser;
                    parameters.Add(parameter);

                    // Here the parameters are added and executed inside the Oracle branch, so for
                    // other database types nothing runs and the result has no messages.
                    qDistribution.Parameters.AddRange(parameters);
                    qDistribution.ExecuteNonQueryProc();
                    // Unlike the cursor methods, the status is converted to an int before the
                    // check. For example, a returned 1 records the P_RESULT_MSG text as an error.
                    if (Convert.ToInt32(qDistribution.Parameters[1].Value) != 0)
                    {
                        pOperationResult.AddErrorMessage(qDistribution.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // On success the operation message is the text of P_RESULT itself, which
                        // this branch has already checked to be zero, so callers receive "0" and
                        // not the procedure's message.
                        pOperationResult.AddOperationMessage(qDistribution.Parameters[1].Value.ToString());
                    }
                }
                else
                { }
            }
            catch (System.Exception ex)
            {
                // An exception, for example from the conversion or from the procedure, becomes an
                // error message. Whether the insert stays in place depends on how the caller's
                // Transaction is completed.
                pOperationResult.AddErrorMessage(ex.Message);
            }

            // The caller gets either one error message or one operation message from the Oracle
            // path, and neither from other database types.
            return pOperationResult;
        }

        #endregion Metodos Públicos
    }
}
