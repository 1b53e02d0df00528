/*
 * Calls four Oracle stored procedures for line integration records: one write that runs inside a
 * transaction the caller passes in, and three reads that each open a database from connection
 * info. Each method builds an ordered list of parameters, fills each input from a
 * DataFieldCollection by key, attaches the list to a SqlQuery and runs the procedure. The first
 * three parameters are the same in all four methods (version, numeric result code, result
 * message), and the code and message are read back by position 1 and 2, so the order of the list
 * is part of the contract with the database. Failures come back inside the OperationResult and are
 * not thrown: a rejected result code becomes an error message and a caught exception becomes
 * OperationException. The read methods return the result of ExecuteDataTableProc, paged and sorted
 * only when the caller asks for it.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Static class with no fields. Each method creates its own SqlQuery, parameter list and
    /// OperationResult, so calls share no state inside this class.
    /// </summary>
    public static class LineIntegrationDo
    {


        /// <summary>
        /// Metodo para inserir integração tronco / linha
        /// </summary>
        /// <param name="pValues">Valores dos registros</param>
        /// <param name="pTransaction">Transação referente a esse metodo</param>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Built with the table name and the class name. Its IsValid flag is checked below
            // before any database work, and what can make it invalid is decided inside
            // OperationResult itself.
            OperationResult verRetorno = new OperationResult(LineIntegrationTd.TableName, "LineIntegrationDo");
            // One variable is reused for every parameter. Each block first assigns a fresh object
            // from CreateParameter and only then sets its properties, so the objects already added
            // to the list are never changed.
            IDataParameter par;
            // The order of this list is the order the procedure receives the parameters, and it is
            // also the order behind the indices read after execution (1 = P_RESULT, 2 =
            // P_RESULT_MSG, 3 = P_LI_ID). A new parameter must go after these three, or the reads
            // at the end will pick up the wrong values.
            List<IDataParameter> paramList = new List<IDataParameter>();
            // Declared before the try with a null value. It is assigned on the first line inside
            // the try.
            SqlQuery sql = null;

            // When the result is not valid, the whole body is skipped and the result is returned
            // as it was built, without calling the procedure.
            if (verRetorno.IsValid)
            {
                // Everything from creating the query to reading the outputs is inside this try, so
                // a failure at any step, including a field conversion, ends in the catch below and
                // not in the caller.
                try
                {
                    // The query is bound to the caller's transaction and does not open a
                    // connection of its own, so this write joins whatever unit of work the caller
                    // has open.
                    sql = new SqlQuery(pTransaction, "WADM_ADD_LINEINTEGRATION");

                    // Parameter 0. All four methods start their list with this same version
                    // parameter.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_PROC_VERSION";
                    par.Direction = ParameterDirection.Input;
                    // The version is set from a string literal even though the declared type is
                    // UInt32. The same literal appears in all four methods, so a change here has
                    // to be made in each of them.
                    par.Value = "12001";
                    paramList.Add(par);

                    // Parameter 1 is the result code. Its value is compared with "0" after
                    // execution to tell success from failure.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_RESULT";
                    par.Direction = ParameterDirection.Output;
                    // The output starts at 0 here. The three read methods add their result
                    // parameter with no starting value.
                    par.Value = 0;
                    paramList.Add(par);

                    // Parameter 2 carries the procedure's message text, which becomes the error
                    // message when the result code is not "0".
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.VarChar;
                    ((OracleParameter)par).Size = 200;
                    par.ParameterName = "P_RESULT_MSG";
                    par.Direction = ParameterDirection.Output;
                    par.Value = string.Empty;
                    paramList.Add(par);

                    // Parameter 3 is both sent and returned. Whatever the procedure leaves in it
                    // becomes ReturnObject on success, so the caller gets the record id back from
                    // this parameter.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ID";
                    // InputOutput is needed because a plain Input parameter would not be read
                    // back, and index 3 would return only what was sent.
                    par.Direction = ParameterDirection.InputOutput;
                    // If the caller supplied an id it is sent as a decimal; otherwise DBNull goes
                    // in and the procedure decides what to write back.
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ID))
                        par.Value = pValues[LineIntegrationTd._LI_ID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);
                    
                    // The origin type is declared Char and taken with ToString(), not converted to
                    // a number like the id fields.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.Char;
                    par.ParameterName = "P_LI_ORIG_TYPE";
                    par.Direction = ParameterDirection.Input;
                    // Same pattern as the fields below: a missing key becomes DBNull and does not
                    // throw, so a caller may leave any of these optional fields out.
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_TYPE))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_TYPE].ToString();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // This parameter and the next four (P_LI_ORIG_LMID, P_LI_ORIG_LGID,
                    // P_LI_ORIG_LIG_ID, P_LI_ORIG_DIR) describe the origin side. Each is declared
                    // UInt32 and filled through DBToDecimal.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ORIG_LIID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_LIID))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_LIID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Second origin identifier. A missing key becomes DBNull.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ORIG_LMID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_LMID))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_LMID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Third origin identifier, converted the same way as the two before it.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ORIG_LGID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_LGID))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_LGID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Fourth origin identifier.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ORIG_LIG_ID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_LIG_ID))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_LIG_ID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The origin direction is sent as a number like the identifiers. A missing key
                    // becomes DBNull.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ORIG_DIR";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_DIR))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_DIR].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);
                    
                    // Start of the destination side, which mirrors the origin block: a Char type
                    // field followed by numeric identifiers and a direction.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.Char;
                    par.ParameterName = "P_LI_DEST_TYPE";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_DEST_TYPE))
                        par.Value = pValues[LineIntegrationTd._LI_DEST_TYPE].ToString();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // This parameter and the next three (P_LI_DEST_LMID, P_LI_DEST_LGID,
                    // P_LI_DEST_DIR) mirror the origin numeric fields, again UInt32 through
                    // DBToDecimal.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_DEST_LIID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_DEST_LIID))
                        par.Value = pValues[LineIntegrationTd._LI_DEST_LIID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Destination identifier, same conversion as its origin counterpart.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_DEST_LMID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_DEST_LMID))
                        par.Value = pValues[LineIntegrationTd._LI_DEST_LMID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Destination identifier, same conversion as its origin counterpart.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_DEST_LGID";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_DEST_LGID))
                        par.Value = pValues[LineIntegrationTd._LI_DEST_LGID].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The destination direction is sent as a number. A missing key becomes DBNull.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_DEST_DIR";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_DEST_DIR))
                        par.Value = pValues[LineIntegrationTd._LI_DEST_DIR].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Declared Number, not UInt32 like the identifier fields above, although it is
                    // still filled through DBToDecimal.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.Number;
                    par.ParameterName = "P_LI_INTEG_VALUE";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_INTEG_VALUE))
                        par.Value = pValues[LineIntegrationTd._LI_INTEG_VALUE].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The integration time is also declared Number.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.Number;
                    par.ParameterName = "P_LI_INTEG_TIME";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_INTEG_TIME))
                        par.Value = pValues[LineIntegrationTd._LI_INTEG_TIME].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The integration type is declared UInt32 here. The read methods declare their
                    // filter of the same name as Number.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_INTEG_TYPE";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_INTEG_TYPE))
                        par.Value = pValues[LineIntegrationTd._LI_INTEG_TYPE].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The status is a Char taken with ToString(). The List method filters on it
                    // with the same key.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.Char;
                    par.ParameterName = "P_LI_STATUS";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_STATUS))
                        par.Value = pValues[LineIntegrationTd._LI_STATUS].ToString();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The only date input of the write. It is converted with DBToDateTime, and a
                    // missing key becomes DBNull.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.DateTime;
                    par.ParameterName = "P_LI_REGDATE";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_REGDATE))
                        par.Value = pValues[LineIntegrationTd._LI_REGDATE].DBToDateTime();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // A VarChar input with no Size set, unlike the result message output above.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.VarChar;
                    par.ParameterName = "P_LI_REGUSER";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_REGUSER))
                        par.Value = pValues[LineIntegrationTd._LI_REGUSER].ToString();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Origin and destination section numbers follow. Both are UInt32 from
                    // DBToDecimal, and each becomes DBNull when its key is missing.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_ORIG_SECTION";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_ORIG_SECTION))
                        par.Value = pValues[LineIntegrationTd._LI_ORIG_SECTION].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // Destination section, same handling as the origin section.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.UInt32;
                    par.ParameterName = "P_LI_DEST_SECTION";
                    par.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(LineIntegrationTd._LI_DEST_SECTION))
                        par.Value = pValues[LineIntegrationTd._LI_DEST_SECTION].DBToDecimal();
                    else
                        par.Value = DBNull.Value;
                    paramList.Add(par);

                    // The last input of the write. Unlike every other field in this method it is
                    // not guarded by ContainsKey.
                    par = sql.DataBase.CreateParameter();
                    ((OracleParameter)par).OracleType = OracleType.Number;
                    par.ParameterName = "P_FL_UPDONLYSTATUS";
                    par.Direction = ParameterDirection.Input;
                    // The key is read directly, so callers of Save must put this flag in pValues.
                    // Whatever the collection does for a missing key happens here, inside the try,
                    // so an exception would surface as OperationException.
                    par.Value = pValues[LineIntegrationTd._FL_UPDONLYSTATUS].DBToDecimal();
                    paramList.Add(par);
                    
                    // The parameters are attached in list order only after all of them are built.
                    // Nothing is added to sql.Parameters before this line.
                    sql.Parameters.AddRange(paramList);

                    // Runs the procedure without reading rows. The outputs at indices 1 to 3 are
                    // filled by this call.
                    sql.ExecuteNonQueryProc();

                    // Only the text "0" counts as success. For example a code of 0 goes to the
                    // else branch, a code of 5 records the message, and a DBNull code becomes an
                    // empty string after ToString(), which is also taken as failure.
                    if (sql.Parameters[1].Value.ToString() != "0")
                    {
                        // On failure, ReturnObject is left unset and only the message from
                        // parameter 2 is recorded.
                        verRetorno.AddErrorMessage(sql.Parameters[2].Value.ToString());
                    }
                    else
                        verRetorno.ReturnObject = sql.Parameters[3].Value;
                }
                catch (Exception erro)
                {
                    // The exception is wrapped and stored, not rethrown, so callers must check
                    // OperationException as well as the error messages.
                    verRetorno.OperationException = new SerializableException(erro);
                }
            }

            // Every path returns the result object, whether the result was invalid from the start,
            // the procedure failed, it succeeded, or an exception was caught.
            return verRetorno;
        }
        /// <summary>
        /// Metodo para listar os registros da tabela de Integração Tronco / Linha
        /// </summary>
        /// <param name="pConnInfo">Informações referente a conexão com a base de dados</param>
        /// <param name="pFieldValues">Campos que serão utilizados para a consulta</param>
        /// <param name="pSortExpression">Expressões que serão utilizados para a ordenação</param>
        /// <param name="pPage">Paginação</param>
        /// <param name="pRowCount">Contador de paginação</param>
        /// <returns>Retorna um datatable com registros da consulta</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // Built with no arguments, and unlike Save there is no IsValid check before the query
            // runs.
            OperationResult verRetorno = new OperationResult();
            List<IDataParameter> paramList = new List<IDataParameter>();
            IDataParameter par;

            // The database is created outside the try, so an exception from CreateDatabase reaches
            // the caller directly and is not stored in OperationException.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The query is built on the database created above, not on a transaction, so this
                // read runs on its own connection.
                var sql = new SqlQuery(db, "WADM_SEL_LINEINTEGRATION");

                // Parameter 0, the same version parameter with the same literal as Save.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.UInt32;
                par.ParameterName = "P_PROC_VERSION";
                par.Direction = ParameterDirection.Input;
                par.Value = "12001";
                paramList.Add(par);

                // Parameter 1 is the result code, read by index after execution. It has no
                // starting value.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.UInt32;
                par.ParameterName = "P_RESULT";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Parameter 2 is the message output, with a 1000-character buffer.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                ((OracleParameter)par).Size = 1000;
                par.ParameterName = "P_RESULT_MSG";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Every filter from here to the cursor is optional. A missing key sends DBNull,
                // except P_ORIG_DESC.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                // The origin description filter is the only input in this file that sends
                // string.Empty, not DBNull, when its key is missing, so the procedure receives
                // different values for "not given" here and for P_DEST_DESC.
                par.ParameterName = "P_ORIG_DESC";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_DESC))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_DESC].ToString();
                else
                    par.Value = string.Empty;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Origin start and end identifiers form a pair of filters. Each half is optional
                // on its own.
                par.ParameterName = "P_ORIG_START_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_START_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_START_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Upper half of the origin pair. A missing key becomes DBNull.
                par.ParameterName = "P_ORIG_END_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_END_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_END_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Origin type filter, declared Number.
                par.ParameterName = "P_ORIG_TP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_TP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_TP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // The destination filters mirror the origin ones: an id, a description, a start
                // and end pair, and a type.
                par.ParameterName = "P_DEST_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                par.ParameterName = "P_DEST_DESC";
                par.Direction = ParameterDirection.Input;
                // When missing, the destination description falls back to DBNull, unlike the
                // origin description above.
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_DESC))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_DESC].ToString();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Destination start and end identifiers, each optional on its own.
                par.ParameterName = "P_DEST_START_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_START_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_START_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_DEST_END_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_END_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_END_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Destination type filter, declared Number.
                par.ParameterName = "P_DEST_TP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_TP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_TP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // The integration type filter uses the same key as the Save parameter of the same
                // name, but is declared Number here.
                par.ParameterName = "P_LI_INTEG_TYPE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_INTEG_TYPE))
                    par.Value = pFieldValues[LineIntegrationTd._LI_INTEG_TYPE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Char;
                // Status filter, sent as a Char string.
                par.ParameterName = "P_LI_STATUS";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_STATUS))
                    par.Value = pFieldValues[LineIntegrationTd._LI_STATUS].ToString();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Start and end value filters are sent as decimals. Either may be left out and
                // goes as DBNull.
                par.ParameterName = "P_START_VALUE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._START_VALUE))
                    par.Value = pFieldValues[LineIntegrationTd._START_VALUE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Upper value filter. A missing key becomes DBNull.
                par.ParameterName = "P_END_VALUE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._END_VALUE))
                    par.Value = pFieldValues[LineIntegrationTd._END_VALUE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // The issuer and application filters both use keys from LineIntegrationTd.
                par.ParameterName = "P_ISS_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ISS_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ISS_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                // Application filter, converted through DBToDecimal.
                par.ParameterName = "P_APP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._APP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._APP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.DateTime;
                // The date filter is converted with DBToDateTime. A missing key becomes DBNull.
                par.ParameterName = "P_LID_DATE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LID_DATE))
                    par.Value = pFieldValues[LineIntegrationTd._LID_DATE].DBToDateTime();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                // The integration code is taken as a string. A missing key becomes DBNull.
                par.ParameterName = "P_INTEG_CODE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._INTEG_CODE))
                    par.Value = pFieldValues[LineIntegrationTd._INTEG_CODE].ToString();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The cursor is the last parameter. The procedure returns its rows through it,
                // while the result code and message still sit at indices 1 and 2 in front of all
                // the filters.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Cursor;
                par.ParameterName = "P_CUR";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);


                // The whole list is attached in one call, which keeps the index positions equal to
                // the order of building.
                sql.Parameters.AddRange(paramList);

                // Paging is used only when the caller asks for it. With a null or empty sort, page
                // 0 and row count 0, the plain overload runs. Any non-empty sort or non-zero page
                // or count, for example an empty sort with page 2 and count 20, uses the overload
                // that takes all three.
                if (String.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    verRetorno.ReturnObject = sql.ExecuteDataTableProc();
                else
                    verRetorno.ReturnObject = sql.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // Only the text "1" counts as failure here, while Save rejects anything other than
                // "0". A code of 2, or a DBNull that reads as an empty string, leaves no error
                // message.
                if (sql.Parameters[1].Value.ToString() == "1")
                {
                    // ReturnObject was already set above, so on failure the result holds both the
                    // table and the message.
                    verRetorno.AddErrorMessage(sql.Parameters[2].Value.ToString());
                }
            }
            catch (Exception erro)
            {
                // As in Save, the exception is stored and not rethrown. If it happens during
                // execution, ReturnObject stays unset.
                verRetorno.OperationException = new SerializableException(erro);
            }

            // Returned on both the normal path and the caught path.
            return verRetorno;
        }
        /// <summary>
        /// Metodo para listar os registros da tabela de Integração Tronco / Linha com grupos de operações
        /// </summary>
        /// <param name="pConnInfo">Informações referente a conexão com a base de dados</param>
        /// <param name="pFieldValues">Campos que serão utilizados para a consulta</param>
        /// <param name="pSortExpression">Expressões que serão utilizados para a ordenação</param>
        /// <param name="pPage">Paginação</param>
        /// <param name="pRowCount">Contador de paginação</param>
        /// <returns>Retorna um datatable com registros da consulta</returns>
        public static OperationResult ListOperationGroup(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // Same structure as List: no IsValid check, and the result is filled from the query
            // outcome.
            OperationResult verRetorno = new OperationResult();
            List<IDataParameter> paramList = new List<IDataParameter>();
            IDataParameter par;

            // Created outside the try, as in List, so a failure here propagates to the caller.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            try
            {
                // A different procedure that shares most filter keys with List but drops the
                // description, status and date filters and adds the operation group filters near
                // the end.
                var sql = new SqlQuery(db, "WADM_SEL_GROUPOPERATION");

                // Parameter 0, the same version parameter and literal as the other methods.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.UInt32;
                par.ParameterName = "P_PROC_VERSION";
                par.Direction = ParameterDirection.Input;
                par.Value = "12001";
                paramList.Add(par);

                // Parameter 1, the result code read back by index.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.UInt32;
                par.ParameterName = "P_RESULT";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Parameter 2, the message output with a 1000-character buffer.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                ((OracleParameter)par).Size = 1000;
                par.ParameterName = "P_RESULT_MSG";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Origin filters begin here. Each sends DBNull when its key is missing, including
                // the text filters of this method.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Origin start and end identifiers, each optional.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_START_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_START_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_START_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Upper half of the origin pair.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_END_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_END_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_END_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Origin type filter.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_TP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_TP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_TP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination filters mirror the origin ones, without a description.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_DEST_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination start and end identifiers, each optional.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_DEST_START_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_START_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_START_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Upper half of the destination pair.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_DEST_END_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_END_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_END_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination type filter.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_DEST_TP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_TP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_TP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Integration type filter, declared Number as in List.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_INTEG_TYPE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_INTEG_TYPE))
                    par.Value = pFieldValues[LineIntegrationTd._LI_INTEG_TYPE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Value range filters, sent as decimals. Either bound may be missing.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_START_VALUE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._START_VALUE))
                    par.Value = pFieldValues[LineIntegrationTd._START_VALUE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Upper value bound. A missing key becomes DBNull.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_END_VALUE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._END_VALUE))
                    par.Value = pFieldValues[LineIntegrationTd._END_VALUE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Issuer filter under the plain ISS_ID key. A separate group-specific issuer key
                // follows further down.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ISS_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ISS_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ISS_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Application filter under the plain APP_ID key. A group-specific application key
                // follows further down.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_APP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._APP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._APP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The integration code is sent as a string when present.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                par.ParameterName = "P_INTEG_CODE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._INTEG_CODE))
                    par.Value = pFieldValues[LineIntegrationTd._INTEG_CODE].ToString();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // From here to the cursor come the operation group filters. They use their own
                // keys in LineIntegrationTd, separate from the plain value, issuer, application
                // and date keys above.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_VALUE_GROUPOPERATION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._VALUE_GROUPOPERATION))
                    par.Value = pFieldValues[LineIntegrationTd._VALUE_GROUPOPERATION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The type of the group value, sent as a decimal.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_TYPE_VALUE_GROUPOPERATION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._TYPE_VALUE_GROUPOPERATION))
                    par.Value = pFieldValues[LineIntegrationTd._TYPE_VALUE_GROUPOPERATION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The group mode, sent as a decimal.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_MODE_GROUPOPERATION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._MODE_GROUPOPERATION))
                    par.Value = pFieldValues[LineIntegrationTd._MODE_GROUPOPERATION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Group-specific issuer, independent of P_ISS_ID above. The two may carry
                // different values.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ISS_ID_GROUPOPERATION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ISS_ID_GROUPOPERATION))
                    par.Value = pFieldValues[LineIntegrationTd._ISS_ID_GROUPOPERATION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Group-specific application, independent of P_APP_ID above.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_APP_ID_GROUPOPERATION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._APP_ID_GROUPOPERATION))
                    par.Value = pFieldValues[LineIntegrationTd._APP_ID_GROUPOPERATION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Group date filter, converted with DBToDateTime. A missing key becomes DBNull.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.DateTime;
                par.ParameterName = "P_DATE_GROUPOPERATION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DATE_GROUPOPERATION))
                    par.Value = pFieldValues[LineIntegrationTd._DATE_GROUPOPERATION].DBToDateTime();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The cursor output comes last, as in List, and the procedure returns its rows
                // through it.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Cursor;
                par.ParameterName = "P_CUR";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Attached in build order, so indices 1 and 2 still point to the result code and
                // message.
                sql.Parameters.AddRange(paramList);

                // Same paging rule as List: the plain overload runs only when the sort is null or
                // empty and both page and row count are 0.
                if (String.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    verRetorno.ReturnObject = sql.ExecuteDataTableProc();
                else
                    verRetorno.ReturnObject = sql.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // As in List, only the text "1" records an error, and the already assigned
                // ReturnObject is kept next to the message.
                if (sql.Parameters[1].Value.ToString() == "1")
                {
                    verRetorno.AddErrorMessage(sql.Parameters[2].Value.ToString());
                }
            }
            catch (Exception erro)
            {
                // The exception is stored in the result and not rethrown.
                verRetorno.OperationException = new SerializableException(erro);
            }

            // Returned on both the normal path and the caught path.
            return verRetorno;
        }
        /// <summary>
        /// Metodo para listar os registro da tabela de Integração Tronco / Linha para implementação de integração
        /// </summary>
        /// <param name="pConnInfo">Informações referente a conexão com a base de dados</param>
        /// <param name="pFieldValues">Campos que serão utilizados para a consulta</param>
        /// <param name="pSortExpression">Expressões que serão utilizados para a ordenação</param>
        /// <param name="pPage">Paginação</param>
        /// <param name="pRowCount">Contador de paginação</param>
        /// <returns>Retorna um datatable com registros da consulta</returns>
        public static OperationResult GetBatchIntegration(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // Same structure as the other two reads: no validity check, and the outcome goes into
            // this result.
            OperationResult verRetorno = new OperationResult();
            List<IDataParameter> paramList = new List<IDataParameter>();
            IDataParameter par;

            // Created outside the try, so a failure to create the database reaches the caller as
            // an exception.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            try
            {
                // A third read procedure. Its filters mix LineIntegrationTd keys with one key from
                // LineIntegTimeGroupsTd further down.
                var sql = new SqlQuery(db, "WADM_GETBATCHINTEGRATION");

                // Parameter 0, the same version parameter and literal as the other methods.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.UInt32;
                par.ParameterName = "P_PROC_VERSION";
                par.Direction = ParameterDirection.Input;
                par.Value = "12001";
                paramList.Add(par);

                // Parameter 1, the result code read back by index.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.UInt32;
                par.ParameterName = "P_RESULT";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Parameter 2, the message output with a 1000-character buffer.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                ((OracleParameter)par).Size = 1000;
                par.ParameterName = "P_RESULT_MSG";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Origin and destination ids only. This procedure takes no start and end id range
                // for the destination.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination id, converted through DBToDecimal.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_DEST_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._DEST_ID))
                    par.Value = pFieldValues[LineIntegrationTd._DEST_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The direction filters use the same keys as the Save parameters of the same
                // names, declared Number here.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_ORIG_DIR";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_ORIG_DIR))
                    par.Value = pFieldValues[LineIntegrationTd._LI_ORIG_DIR].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination direction, same handling as the origin direction.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_DEST_DIR";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_DEST_DIR))
                    par.Value = pFieldValues[LineIntegrationTd._LI_DEST_DIR].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The section filters also reuse the Save keys, declared Number.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_ORIG_SECTION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_ORIG_SECTION))
                    par.Value = pFieldValues[LineIntegrationTd._LI_ORIG_SECTION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination section. A missing key becomes DBNull.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_DEST_SECTION";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_DEST_SECTION))
                    par.Value = pFieldValues[LineIntegrationTd._LI_DEST_SECTION].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Origin start and end identifiers, each optional.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_START_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_START_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_START_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Upper half of the origin pair.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_END_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_END_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_END_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The parameter name differs from its key: P_APP_ISS_ID is filled from the plain
                // ISS_ID key, so callers set ISS_ID to fill it.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_APP_ISS_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ISS_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ISS_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Application filter under the APP_ID key.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_APP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._APP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._APP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Integration type filter, declared Number.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_INTEG_TYPE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_INTEG_TYPE))
                    par.Value = pFieldValues[LineIntegrationTd._LI_INTEG_TYPE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Date filter, converted with DBToDateTime.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.DateTime;
                par.ParameterName = "P_LID_DATE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LID_DATE))
                    par.Value = pFieldValues[LineIntegrationTd._LID_DATE].DBToDateTime();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The only key taken from LineIntegTimeGroupsTd and not from LineIntegrationTd.
                // Callers must put it in pFieldValues under that definition's name.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LITG_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegTimeGroupsTd._LITG_ID))
                    par.Value = pFieldValues[LineIntegTimeGroupsTd._LITG_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Integration time and value filters reuse the Save keys, here as optional
                // decimals.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_INTEG_TIME";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_INTEG_TIME))
                    par.Value = pFieldValues[LineIntegrationTd._LI_INTEG_TIME].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Integration value filter. A missing key becomes DBNull.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_INTEG_VALUE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_INTEG_VALUE))
                    par.Value = pFieldValues[LineIntegrationTd._LI_INTEG_VALUE].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Origin type filter.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_ORIG_TP_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._ORIG_TP_ID))
                    par.Value = pFieldValues[LineIntegrationTd._ORIG_TP_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Integration code, sent as a string when present.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.VarChar;
                par.ParameterName = "P_INTEG_CODE";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._INTEG_CODE))
                    par.Value = pFieldValues[LineIntegrationTd._INTEG_CODE].ToString();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The parameter names are shortened to SECEXIT while the keys are
                // _LI_ORIG_SECTIONEXIT and _LI_DEST_SECTIONEXIT, so searching by one name will not
                // find the other.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_ORIG_SECEXIT";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_ORIG_SECTIONEXIT))
                    par.Value = pFieldValues[LineIntegrationTd._LI_ORIG_SECTIONEXIT].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // Destination section exit, read from the SECTIONEXIT key.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LI_DEST_SECEXIT";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LI_DEST_SECTIONEXIT))
                    par.Value = pFieldValues[LineIntegrationTd._LI_DEST_SECTIONEXIT].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The last filter before the cursor. A missing key becomes DBNull.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Number;
                par.ParameterName = "P_LIVT_ID";
                par.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationTd._LIVT_ID))
                    par.Value = pFieldValues[LineIntegrationTd._LIVT_ID].DBToDecimal();
                else
                    par.Value = DBNull.Value;
                paramList.Add(par);

                // The cursor output comes last, and the procedure returns its rows through it.
                par = sql.DataBase.CreateParameter();
                ((OracleParameter)par).OracleType = OracleType.Cursor;
                par.ParameterName = "P_CUR";
                par.Direction = ParameterDirection.Output;
                paramList.Add(par);

                // Attached in build order, which keeps the result code at index 1 and the message
                // at index 2.
                sql.Parameters.AddRange(paramList);

                // Same paging rule as the other reads. For example a sort of "X" with page 0 and
                // count 0 still takes the paged overload, because the sort is not empty.
                if (String.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    verRetorno.ReturnObject = sql.ExecuteDataTableProc();
                else
                    verRetorno.ReturnObject = sql.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // Only "1" is treated as failure, and ReturnObject assigned just above stays in
                // place next to the message.
                if (sql.Parameters[1].Value.ToString() == "1")
                {
                    verRetorno.AddErrorMessage(sql.Parameters[2].Value.ToString());
                }
            }
            catch (Exception erro)
            {
                // The exception is wrapped and stored in the result, not rethrown.
                verRetorno.OperationException = new SerializableException(erro);
            }

            // Returned on both the normal path and the caught path. Callers inspect error messages
            // and OperationException to tell the two apart.
            return verRetorno;
        }
    }
}
