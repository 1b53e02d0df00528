/*
 * Calls six database routines and returns each one's outcome in an OperationResult. Four hand back
 * a DataTable read from a cursor, one returns a decimal from a function's return value, and one
 * returns a string output. Each call builds its own DataBase from the ConnectionInfo and wraps it
 * in a SqlQuery named after the routine. It then fills a parameter list in the exact order the
 * routine declares, executes, and reads output values back by position. Five of the routines share
 * a header of P_PROC_VERSION, P_RESULT and P_RESULT_MSG at positions 0 to 2, and a P_RESULT other
 * than zero becomes an error message carrying P_RESULT_MSG. The class holds no state between
 * calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.EOD
{
    /// <summary>
    /// Each method builds parameters only for Oracle and returns an OperationResult; failures are
    /// recorded as error messages on it and never thrown to the caller.
    /// </summary>
    public static class EODBinGeneratorDo
    {
        /// <summary>
        /// Retorna informações do Package File
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão</param>
        /// <param name="pIdFileType">Id do pacote</param>
        /// <param name="pProviderFlag">Flag do provedor</param>
        /// <returns>Información del Package</returns>
        public static OperationResult ReturnFiles(ConnectionInfo pConnInfo,
                                                   Int32 pIdFileType,
                                                   EODFilesMtTd.ProviderFlag pProviderFlag)
        {
            IDataParameter oParameter;
            // oListParam collects every parameter first; they reach the query only through the
            // AddRange call after the Oracle branch, in the order they were added here.
            List<IDataParameter> oListParam = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            CYREVIA.Framework.DataBase.DataBase oDataBase;
            // or is created before the try so that the success path and the catch write into the
            // same result, which is returned in every case.
            OperationResult or = new OperationResult();
            String sError = String.Empty;

            try
            {
                // This method and ReturnProviders and GetEODPackage build the database through
                // Instance.CreateDatabase, while the others construct DataBase directly from the
                // connection string.
                oDataBase = Instance.CreateDatabase(pConnInfo);
                // The SqlQuery is bound to the stored procedure EOD_PACKAGEFILE; the name and the
                // parameter list built below must both match that procedure for the call to bind.
                oSqlQuery = new SqlQuery(oDataBase, "EOD_PACKAGEFILE");

                // For any other database type no parameters are added, so the procedure runs with
                // an empty parameter list.
                if (pConnInfo.DataBaseType == (Int32)DataBaseType.Oracle)
                {
                    // CreateParameter comes from the DataBase, and the result is cast to
                    // OracleParameter to set OracleType; that cast relies on the Oracle connection
                    // handing back an OracleParameter, which is why it sits inside this branch.
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    // OracleType is set after DbType, and in System.Data.OracleClient the two
                    // properties are linked, so the later OracleType setting is the one that
                    // decides how the value is bound.
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_PROC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    // The procedure version is sent as a number; 10001 here must match what the
                    // procedure expects.
                    oParameter.Value = uint.Parse("10001");
                    // P_PROC_VERSION sits at index 0, ahead of the two result outputs that the
                    // code reads after execution.
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    // P_RESULT has to stay at index 1 and P_RESULT_MSG at index 2, because the
                    // check after execution reads them by position, not by name.
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // Seeding the output with 0 gives it a numeric starting value; the procedure
                    // overwrites it during the call.
                    oParameter.Value = 0;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.String;
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 200;
                    // The Size of 200 set just above bounds the message text the procedure can
                    // hand back through this output.
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = String.Empty;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_EPKG_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    // pIdFileType is sent under the name P_EPKG_ID as an Int32 number.
                    oParameter.Value = pIdFileType;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_EFM_PROVIDERFLAG";
                    oParameter.Direction = ParameterDirection.Input;
                    // The enum is cast to Int32 so the procedure receives its numeric value.
                    oParameter.Value = (Int32)pProviderFlag;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.Object;
                    ((OracleParameter)oParameter).OracleType = OracleType.Cursor;
                    oParameter.ParameterName = "P_CURSOR_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // Here the cursor output starts as null, while ReturnLayout and
                    // ReturnDataFiles start it as an empty DataTable. In both cases the rows come
                    // from the table that ExecuteDataTableProc returns.
                    oParameter.Value = null;
                    oListParam.Add(oParameter);
                }

                // Parameters are added in one step after the whole list is built. Parameters
                // therefore holds them in the same order as oListParam, which the index reads
                // below depend on.
                oSqlQuery.Parameters.AddRange(oListParam);
                // The table is stored before P_RESULT is checked. A call whose P_RESULT is not
                // zero still returns whatever table the procedure produced, alongside the error
                // message. ReturnProviders differs on this point.
                or.ReturnObjectDataTable = oSqlQuery.ExecuteDataTableProc();
                // A result other than "0" is treated as failure and the procedure's message is
                // added. If the procedure leaves P_RESULT null, Value.ToString() throws, and the
                // catch below records that message instead.
                if (oSqlQuery.Parameters[1].Value.ToString() != "0")
                    or.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept; the exception type and stack trace are not carried into
                // the result.
                or.AddErrorMessage(ex.Message);
            }
            return or;
        }

        /// <summary>
        /// Retorna informações do Layout
        /// </summary>
        /// <param name="pIdFile">Id do arquivo</param>
        /// <param name="pConnInfo">Informações de conexão</param>
        /// <returns>Información del Layout</returns>
        public static OperationResult ReturnLayout(Int32 pIdFile,
                                                   ConnectionInfo pConnInfo)
        {
            IDataParameter oParameter;
            List<IDataParameter> oListParam = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            CYREVIA.Framework.DataBase.DataBase oDataBase;
            OperationResult or = new OperationResult();
            String sError = String.Empty;

            try
            {
                // The Int32 DataBaseType on ConnectionInfo is cast straight to the framework's
                // DataBaseType enum, so its numeric values must line up with that enum's members.
                oDataBase = new CYREVIA.Framework.DataBase.DataBase((CYREVIA.Framework.DataBase.DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                // EOD_LAYOUT takes the same three-parameter header as ReturnFiles, followed by one
                // file id input and then the cursor.
                oSqlQuery = new SqlQuery(oDataBase, "EOD_LAYOUT");

                if (pConnInfo.DataBaseType == (Int32)DataBaseType.Oracle)
                {
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_PROC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = uint.Parse("10001");
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = 0;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.String;
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 200;
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = String.Empty;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_EFM_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    // pIdFile is the only input to this procedure: the layout is looked up by
                    // P_EFM_ID alone.
                    oParameter.Value = pIdFile;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.Object;
                    ((OracleParameter)oParameter).OracleType = OracleType.Cursor;
                    oParameter.ParameterName = "P_CURSOR_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // The DataTable assigned to the cursor output is only an initial value; the
                    // rows come from ExecuteDataTableProc.
                    oParameter.Value = new DataTable();
                    oListParam.Add(oParameter);
                }
                oSqlQuery.Parameters.AddRange(oListParam);
                or.ReturnObjectDataTable = oSqlQuery.ExecuteDataTableProc();
                // This is the same check as in ReturnFiles and relies on the same header
                // positions. For example, a P_RESULT of 3 gives "3", which differs from "0", so
                // the text in P_RESULT_MSG is added as an error.
                if (oSqlQuery.Parameters[1].Value.ToString() != "0")
                    or.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                or.AddErrorMessage(ex.Message);
            }
            return or;
        }

        /// <summary>
        /// Reads the providers for a scheduler id. Here the table is attached only when P_RESULT is
        /// 0, so on failure ReturnObjectDataTable is left unset.
        /// </summary>
        public static OperationResult ReturnProviders(ConnectionInfo pConnInfo, int pSchedulerId)
        {
            // The result object is created before anything else so the catch at the end always has
            // somewhere to record a failure.
            OperationResult or = new OperationResult();
            IDataParameter oParameter;
            List<IDataParameter> oListParam = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            CYREVIA.Framework.DataBase.DataBase oDataBase = null;
            string sError = string.Empty;
            int liResult = 0;
            // ldt is handed to the cursor parameter as its starting value. It is then replaced by
            // the table ExecuteDataTableProc returns, so the table placed on the result is always
            // the executed one.
            DataTable ldt = new DataTable();

            try
            {
                oDataBase = Instance.CreateDatabase(pConnInfo);
                oSqlQuery = new SqlQuery(oDataBase, "EOD_RETURNPROVIDERS");

                oListParam = new List<IDataParameter>();
                // Unlike ReturnFiles, ReturnLayout and ReturnDataFiles, the adding, executing and
                // checking all sit inside this branch. For any other database type the procedure
                // is never run, and the result comes back with no messages and no table.
                if (pConnInfo.DataBaseType == (Int32)DataBaseType.Oracle)
                {
                    // PARAM PROC_VERSION
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    // Here only OracleType is set on the parameters, with no DbType; the linked
                    // DbType follows from the OracleType chosen.
                    oParameter.ParameterName = "P_PROC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    // This procedure expects version 10004, unlike the other calls in this class,
                    // which send 10001.
                    oParameter.Value = uint.Parse("10004");
                    oListParam.Add(oParameter);
                    // PARAM PROC_VERSION

                    // PARAM RESULT
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    // P_RESULT is the second parameter added, so it lands at index 1, where the
                    // Convert.ToInt32 check below looks for it.
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // liResult and sError only seed the output values; they are never read back
                    // from the parameters.
                    oParameter.Value = liResult;
                    oListParam.Add(oParameter);
                    // PARAM RESULT

                    // PARAM RESULT_MSG
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 200;
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = sError;
                    oListParam.Add(oParameter);
                    // PARAM RESULT_MSG

                    // PARAM CURSOR
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Cursor;
                    // The cursor is fourth and P_SCH_ID is fifth, unlike ReturnFiles where the
                    // inputs come before the cursor, so the list order must follow this
                    // procedure's signature.
                    oParameter.ParameterName = "P_CURSOR_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = ldt;
                    oListParam.Add(oParameter);
                    // PARAM CURSOR

                    // PARAM SCH_ID
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_SCH_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    // pSchedulerId is the last parameter and the only caller-supplied input. It is
                    // sent as a Number after the cursor, matching this procedure's order.
                    oParameter.Value = pSchedulerId;
                    oListParam.Add(oParameter);
                    // PARAM SCH_ID

                    // ADD PARAM INTO SQLQUERY
                    oSqlQuery.Parameters.AddRange(oListParam);

                    // EXECUTE PROCEDURE AND RETUURN DT
                    ldt = oSqlQuery.ExecuteDataTableProc();

                    // Convert.ToInt32 handles either a number or a string; a DBNull result would
                    // throw and end up in the catch.
                    if (Convert.ToInt32(oSqlQuery.Parameters[1].Value) != 0)
                    {
                        // If P_RESULT comes back as the number 5 or the string "5",
                        // Convert.ToInt32 gives 5, so this branch runs and the text at index 2,
                        // P_RESULT_MSG, becomes the error message.
                        or.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        or.ReturnObjectDataTable = ldt;
                        // On success the result code, for example "0", is also added as an
                        // operation message.
                        or.AddOperationMessage(oSqlQuery.Parameters[1].Value.ToString());
                    }
                }
            }
            catch (Exception oEx)
            {
                // Any exception ends here and is turned into an error message, whether it comes
                // from building the database, casting a parameter, executing, or converting the
                // outputs. ReturnObjectDataTable then stays unset.
                or.AddErrorMessage(oEx.Message);
            }
            return or;
        }

        /// <summary>
        /// Retorna informações do Data Files
        /// </summary>
        /// <param name="pFileId">pFileId</param>
        /// <param name="pCompanyId">pCompanyId</param>
        /// <param name="pEviCode">pEviCode</param>
        /// <param name="pEviVersion">pEviVersion</param>
        /// <param name="pConnInfo">pConnInfo</param>
        public static OperationResult ReturnDataFiles(Int32 pFileId,
                                                      int pCompanyId,
                                                      String pEviCode,
                                                      int pEviVersion,
                                                      ConnectionInfo pConnInfo)
        {
            IDataParameter oParameter;
            List<IDataParameter> oListParam = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            CYREVIA.Framework.DataBase.DataBase oDataBase;
            OperationResult or = new OperationResult();
            String sError = String.Empty;

            try
            {
                oDataBase = new CYREVIA.Framework.DataBase.DataBase((CYREVIA.Framework.DataBase.DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                // EOD_DATAFILES takes the header, then file id, EVI code, EVI version and provider
                // id, then the cursor. The list below must keep exactly that order.
                oSqlQuery = new SqlQuery(oDataBase, "EOD_DATAFILES");

                if (pConnInfo.DataBaseType == (Int32)DataBaseType.Oracle)
                {
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_PROC_VERSION";
                    // The procedure version 10001 is parsed as a uint, as in ReturnFiles and
                    // ReturnLayout.
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = uint.Parse("10001");
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = 0;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.String;
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 200;
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = String.Empty;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    // Here the numeric inputs use DbType.Decimal with OracleType.Number, which is
                    // the same Oracle type the other methods set.
                    oParameter.DbType = DbType.Decimal;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_EFM_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    // pFileId is sent as P_EFM_ID, the same parameter name ReturnLayout uses for
                    // its file id.
                    oParameter.Value = pFileId;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.String;
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    oParameter.ParameterName = "P_EVI_CODE";
                    oParameter.Direction = ParameterDirection.Input;
                    // This P_EVI_CODE input gets no Size, unlike the 10-character P_EVI_CODE
                    // parameters in ReturnLastVersion and GetEODPackage.
                    oParameter.Value = pEviCode;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.Decimal;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_EVI_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = pEviVersion;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.Decimal;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_PROVIDER_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    // pCompanyId is sent as P_PROVIDER_ID. It comes last among the inputs even
                    // though it is the method's second argument, because the list follows the
                    // procedure's order, not the method signature.
                    oParameter.Value = pCompanyId;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.Object;
                    ((OracleParameter)oParameter).OracleType = OracleType.Cursor;
                    oParameter.ParameterName = "P_CURSOR_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // The empty DataTable is only the cursor's starting value; the rows placed on
                    // the result come from ExecuteDataTableProc below.
                    oParameter.Value = new DataTable();
                    oListParam.Add(oParameter);
                }

                oSqlQuery.Parameters.AddRange(oListParam);
                or.ReturnObjectDataTable = oSqlQuery.ExecuteDataTableProc();
                if (oSqlQuery.Parameters[1].Value.ToString() != "0")
                    or.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                or.AddErrorMessage(ex.Message);
            }
            return or;
        }

        /// <summary>
        /// Retorna última versão do EVI
        /// </summary>
        /// <param name="pConnInfo">pConnInfo</param>
        /// <param name="pEviCode">pEviCode</param>
        public static OperationResult ReturnLastVersion(ConnectionInfo pConnInfo,
                                                        String pEviCode)
        {
            IDataParameter oParameter;
            List<IDataParameter> oListParam = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            CYREVIA.Framework.DataBase.DataBase oDataBase;
            OperationResult or = new OperationResult();
            String sError = String.Empty;

            try
            {
                oDataBase = new CYREVIA.Framework.DataBase.DataBase((CYREVIA.Framework.DataBase.DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                // EOD_GETLASTVERSIONINFO is called as a function. It has no P_RESULT or
                // P_RESULT_MSG, and its answer comes back only through the ReturnValue parameter
                // added below.
                oSqlQuery = new SqlQuery(oDataBase, "EOD_GETLASTVERSIONINFO");

                if (pConnInfo.DataBaseType == (Int32)DataBaseType.Oracle)
                {
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    // The version input here is named P_FUNC_VERSION, not P_PROC_VERSION as in the
                    // procedure calls, so the name must match the function's own signature.
                    oParameter.ParameterName = "P_FUNC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    // This value is sent as P_FUNC_VERSION and parsed as a decimal, not a uint.
                    oParameter.Value = decimal.Parse("10001");
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.String;
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 10;
                    oParameter.ParameterName = "P_EVI_CODE";
                    oParameter.Direction = ParameterDirection.Input;
                    // pEviCode is sent as a VarChar with the Size of 10 set just above.
                    oParameter.Value = pEviCode;
                    oListParam.Add(oParameter);

                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_RETURNVALUE";
                    // The return value parameter is added last and so sits at index 2, the
                    // position read after execution.
                    oParameter.Direction = ParameterDirection.ReturnValue;
                    oListParam.Add(oParameter);
                }

                oSqlQuery.Parameters.AddRange(oListParam);
                // ExecuteNonQueryProc is used because no rows come back; the only result is the
                // value left in the ReturnValue parameter.
                oSqlQuery.ExecuteNonQueryProc();
                // The unboxing cast needs the value to be a boxed decimal. A null or DBNull return
                // throws here, and the catch records it as an error message.
                or.ReturnObject = (decimal)oSqlQuery.Parameters[2].Value;
            }
            catch (Exception ex)
            {
                or.AddErrorMessage(ex.Message);
            }
            // On success ReturnObject holds a boxed decimal. A caller must unbox it as decimal
            // first, because a direct (int) cast on the object would throw.
            return or;
        }

        /// <summary>
        /// Looks up a package id and, when P_RESULT is 0, returns the package's EVI code as a
        /// string in ReturnObject.
        /// </summary>
        public static OperationResult GetEODPackage(ConnectionInfo pConnInfo, int pEpkgId)
        {
            OperationResult or = new OperationResult();
            IDataParameter oParameter;
            List<IDataParameter> oListParam = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            CYREVIA.Framework.DataBase.DataBase oDataBase = null;
            string sError = string.Empty;
            int liResult = 0;
            // lsEviCode seeds the P_EVI_CODE output with an empty string. It is later overwritten
            // with the code the procedure returns.
            string lsEviCode = string.Empty;
            DataTable ldt = new DataTable();

            try
            {
                oDataBase = Instance.CreateDatabase(pConnInfo);
                // EOD_GETEODPACKAGE returns its answer in an output parameter, not a cursor, so it
                // is run with ExecuteNonQueryProc and no DataTable is attached.
                oSqlQuery = new SqlQuery(oDataBase, "EOD_GETEODPACKAGE");

                oListParam = new List<IDataParameter>();
                // As in ReturnProviders, everything runs inside this branch. For any other
                // database type the method returns a result with no message and no ReturnObject.
                if (pConnInfo.DataBaseType == (Int32)DataBaseType.Oracle)
                {
                    // PARAM PROC_VERSION
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_PROC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = uint.Parse("10001");
                    oListParam.Add(oParameter);
                    // PARAM PROC_VERSION

                    // PARAM RESULT
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = liResult;
                    oListParam.Add(oParameter);
                    // PARAM RESULT

                    // PARAM RESULT_MSG
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 200;
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = sError;
                    oListParam.Add(oParameter);
                    // PARAM RESULT_MSG

                    // PARAM EPKG_ID
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    // Only P_EPKG_ID sets a DbType in this method; the other parameters set
                    // OracleType alone.
                    oParameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_EPKG_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = pEpkgId;
                    oListParam.Add(oParameter);
                    // PARAM EPKG_ID

                    // PARAM P_EVI_CODE
                    oParameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = 10;
                    // The Size of 10 bounds the buffer for the returned EVI code, matching the
                    // Size used for P_EVI_CODE in ReturnLastVersion.
                    oParameter.ParameterName = "P_EVI_CODE";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = lsEviCode;
                    oListParam.Add(oParameter);
                    // PARAM P_EVI_CODE

                    // ADD PARAM INTO SQLQUERY
                    oSqlQuery.Parameters.AddRange(oListParam);

                    // EXECUTE PROCEDURE
                    oSqlQuery.ExecuteNonQueryProc();

                    // This is the same check as ReturnProviders: any P_RESULT that converts to a
                    // non-zero value, such as 2 or "2", is a failure. A DBNull result throws and
                    // reaches the catch.
                    if (Convert.ToInt32(oSqlQuery.Parameters[1].Value) != 0)
                    {
                        // On failure ReturnObject is left unset, and lsEviCode keeps its empty
                        // starting string.
                        or.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // Index 4 is P_EVI_CODE, the fifth parameter added above, so the order
                        // must stay as built.
                        lsEviCode = oSqlQuery.Parameters[4].Value.ToString();
                        or.ReturnObject = lsEviCode;
                        // The result code, which converts to 0 on this branch, is also added as an
                        // operation message next to the EVI code.
                        or.AddOperationMessage(oSqlQuery.Parameters[1].Value.ToString());
                    }
                }
            }
            catch (Exception oEx)
            {
                // Any exception from building, executing or reading the outputs becomes an error
                // message, and ReturnObject stays unset.
                or.AddErrorMessage(oEx.Message);
            }
            return or;
        }
    }
}
