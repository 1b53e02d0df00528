/*
 * Wraps Oracle stored procedures that load imported data, plus a work-table purge and two bulk
 * status updates on the departure table. Each Import method builds an ordered list of parameters
 * on a SqlQuery bound to the caller's Transaction, runs the procedure, and reads back the result
 * code and message by index. That list always starts with a version input, then P_RESULT, then
 * P_RESULT_MSG, so indexes 1 and 2 hold the outputs. Any exception inside an Import method becomes
 * code 1 with its message. DeleteTempTable works on a DataBase instead of a Transaction, and the
 * two status methods use UpdateCommand and report errors through an OperationResult.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data-access helpers for fiscal-receipt imports. Each Import method wraps one Oracle
    /// stored procedure and reports its outcome through a numeric code plus a message instead of by
    /// throwing.
    /// </summary>
    public static class PosFiscalDo
    {

        /// <summary>
        /// Empties WRK_ECFEXTUSERTYPES on the given database connection rather than in a
        /// transaction. It returns true on success; on failure it returns false and puts the
        /// message and stack trace in pMsg.
        /// </summary>
        public static bool DeleteTempTable(DataBase pDataBase, out string pMsg)
        {
            // Starts false and is set to true only after the DELETE returns without throwing, so
            // any failure on the way leaves the method returning false.
            var res = false;
            // As an out parameter, pMsg has to be assigned on every path; setting it empty first
            // means a successful call hands back an empty message and only the catch fills it.
            pMsg = string.Empty;
            try
            {

                // This has no WHERE clause, so every row in the work table is removed.
                var query = new SqlQuery(pDataBase, "DELETE FROM WRK_ECFEXTUSERTYPES");

                // This uses the DataBase overload of SqlQuery, not the Transaction overload the
                // Import methods use. The count of deleted rows is ignored, so deleting zero rows
                // from an already empty table still counts as success.
                query.ExecuteNonQuery();

                // Reached only when ExecuteNonQuery returned normally; it is the single place that
                // turns the result into success.
                res = true;
            }
            catch(Exception ex)
            {
                // Exceptions are swallowed here; only the false return and pMsg signal the
                // failure.
                pMsg = string.Format("Erro excluindo regitros de WRK_ECFEXTUSERTYPES: {0} - {1} ", ex.Message, ex.StackTrace);
            }

            // The caller gets false together with a non-empty pMsg, or true together with an empty
            // pMsg.
            return res;
        }

        /// <summary>
        /// Calls IMP_ECF_IMPORTECFPOINTXPRICEMT inside the caller's transaction. It returns the
        /// procedure's P_RESULT code, or 1 if the call throws, and always sets pMsgError. The new
        /// row id goes into P_ECFNTPMT_ID but is not returned.
        /// </summary>
        public static decimal ImportEcfPointXPriceMT(Transaction pTransaction, out string pMsgError, decimal pECFPNT_ID_ORIG, decimal pECFPNT_ID_DEST, decimal pECFRT_ID, decimal pECFPDT_VALUEFARE, DateTime pECFPDT_VALIDITYSTART, decimal pVL_TAXA, decimal pVL_SEGURO, decimal pVL_PEDAGIO, decimal pVL_OUTROS, string pUserName)
        {
            // The 0 here is replaced on every path that reaches the return: either by P_RESULT
            // after the call or by 1 in the catch.
            var result = 0M;
            // One variable is reused for every parameter. Each CreateParameter call makes a new
            // object and that object is added to the list before the variable is reassigned, so
            // every entry in the list stays distinct.
            IDataParameter param;
            // Parameters are collected here in declaration order and only handed to the query once
            // all are built, so their position in this list becomes their index in
            // query.Parameters.
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            // Everything from building the query to reading the outputs sits inside one try, so a
            // failure at any step, including argument truncation, ends in the same catch.
            try
            {
                // The SqlQuery gets the procedure name as its text and is bound to the caller's
                // transaction, so the procedure runs within that transaction rather than on its
                // own.
                query = new SqlQuery(pTransaction, "IMP_ECF_IMPORTECFPOINTXPRICEMT");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // Every Import method in this class sends this version input as its first
                // parameter, at index 0.
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // The same string constant is sent by every Import method in this class, even
                // though the parameter is declared with a numeric OracleType.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Float;
                // P_RESULT is declared Float in this method, while the other Import methods
                // declare it UInt32; in each method it is read back as a decimal.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                // The 0 set before the call is only a starting value; after a successful call the
                // value read at index 1 is whatever the procedure wrote.
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 2000;
                // This message buffer is sized 2000, while the other Import methods size
                // P_RESULT_MSG at 200. A VarChar output needs a size so the provider has room for
                // the text that comes back.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                // The id of the new row is returned here at index 3, but the method reads only
                // indexes 1 and 2, so the caller never receives it.
                param.ParameterName = "P_ECFNTPMT_ID";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                // The origin and destination point ids and the route id below are declared Int32
                // and get the caller's decimals directly, with no rounding or range check in this
                // method.
                param.ParameterName = "P_ECFPNT_ID_ORIG";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFPNT_ID_ORIG;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                param.ParameterName = "P_ECFPNT_ID_DEST";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFPNT_ID_DEST;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                param.ParameterName = "P_ECFRT_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFRT_ID;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Float;
                // The fare is declared Float, while the four charge amounts further down are
                // declared Double.
                param.ParameterName = "P_ECFPDT_VALUEFARE";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFPDT_VALUEFARE;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                // The validity start is sent as the full DateTime the caller passed; no time part
                // is removed here.
                param.ParameterName = "P_ECFPDT_VALIDITYSTART";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFPDT_VALIDITYSTART;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Double;
                // The four charge amounts follow in this order: P_VL_TAXA, P_VL_SEGURO,
                // P_VL_PEDAGIO, P_VL_OUTROS. Each is a Double input set from the matching decimal
                // argument.
                param.ParameterName = "P_VL_TAXA";
                param.Direction = ParameterDirection.Input;
                param.Value = pVL_TAXA;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Double;
                param.ParameterName = "P_VL_SEGURO";
                param.Direction = ParameterDirection.Input;
                param.Value = pVL_SEGURO;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Double;
                param.ParameterName = "P_VL_PEDAGIO";
                param.Direction = ParameterDirection.Input;
                param.Value = pVL_PEDAGIO;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Double;
                param.ParameterName = "P_VL_OUTROS";
                param.Direction = ParameterDirection.Input;
                param.Value = pVL_OUTROS;
                listParam.Add(param);
                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                // The user name goes last in this list. Its Size of 20 matches the truncation
                // applied to the value below.
                param.ParameterName = "P_ECFPDT_REGUSER";
                param.Direction = ParameterDirection.Input;
                // Cuts the user name to the 20-character size of the parameter; for example, a
                // 25-character name keeps only its first 20 characters. An empty string passes
                // through unchanged, and a null name throws and ends in the catch.
                param.Value = (pUserName.Length > 20 ? pUserName.Substring(0, 20) : pUserName);
                listParam.Add(param);

                // Parameters are bound in list order, which must match the procedure's signature.
                query.Parameters.AddRange(listParam);

                // The outputs are read from query.Parameters right after this call, so the
                // procedure's result code and message are expected in the parameter objects that
                // were added above.
                query.ExecuteNonQueryProc();

                // P_RESULT and P_RESULT_MSG are read back by position, so they must stay second
                // and third in the list; inserting a parameter before them would make these reads
                // return the wrong values.
                result = query.Parameters[1].Value.DBToDecimal();
                // If the message comes back as DBNull, ToString returns an empty string, so the
                // caller receives "" rather than a null reference.
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // Any exception, including a null string argument hitting .Length above, is turned
                // into result 1 with the exception message. It is never rethrown, so callers must
                // check the returned code.
                result = 1;
                // Only the exception message is kept here, not the stack trace that
                // DeleteTempTable appends to its message.
                pMsgError = ex.Message;
            }

            // The caller has to look at both the returned code and pMsgError; the method itself
            // never throws.
            return result;
        }

        /// <summary>
        /// Imports one line through IMP_ECF_IMPORTLINE. It returns the P_RESULT code, or 1 on an
        /// exception.
        /// </summary>
        public static decimal ImportLine(Transaction pTransaction, out string pMsgError, decimal pIdLine, string pDesc, string pDescShort, string pUserName)
        {
            // Same flow as ImportEcfPointXPriceMT: build the ordered parameters, run the
            // procedure, and read indexes 1 and 2, or return 1 from the catch.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The query is bound to the caller's transaction, just like every other Import
                // method here.
                query = new SqlQuery(pTransaction, "IMP_ECF_IMPORTLINE");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // This is the same version string that every Import method sends at index 0.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // In this method P_RESULT is declared UInt32.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                // A 200-character buffer is declared for the returned message.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The line id comes from the caller and goes in as UInt32. This procedure has no
                // id output, so the method ends up with only the code and the message.
                param.ParameterName = "P_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pIdLine;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 50;
                param.ParameterName = "P_DESC";
                param.Direction = ParameterDirection.Input;
                // Descriptions longer than 50 characters are cut to their first 50 to fit the
                // parameter size.
                param.Value = (pDesc.Length > 50 ? pDesc.Substring(0, 50) : pDesc);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_DESCSHORT";
                param.Direction = ParameterDirection.Input;
                // The short description is limited to 20 characters.
                param.Value = (pDescShort.Length > 20 ? pDescShort.Substring(0, 20) : pDescShort);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                // Truncates the same way as in the other methods: a 22-character name is sent as
                // its first 20 characters, while a name of 20 or fewer characters is sent
                // unchanged.
                param.ParameterName = "P_REGUSER";
                param.Direction = ParameterDirection.Input;
                param.Value = (pUserName.Length > 20 ? pUserName.Substring(0, 20) : pUserName);
                listParam.Add(param);

                // All eight parameters are added at once, in list order, which also fixes their
                // indexes.
                query.Parameters.AddRange(listParam);

                // Any provider error raised here, such as a parameter that doesn't match the
                // procedure, ends in the catch below.
                query.ExecuteNonQueryProc();

                // These reads by index depend on P_RESULT and P_RESULT_MSG being added second and
                // third.
                result = query.Parameters[1].Value.DBToDecimal();
                // An empty string from DBNull is possible here, the same as in
                // ImportEcfPointXPriceMT.
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // 1 is used for every exception, whatever its cause; the message text is what
                // separates one failure from another.
                result = 1;
                pMsgError = ex.Message;
            }

            // The code is either the procedure's or the 1 from the catch.
            return result;
        }

        /// <summary>
        /// Imports one departure through IMP_ECF_IMPORTLINEDEPARTURE. The created id goes to the
        /// P_ECFLD_ID output, which is not returned to the caller.
        /// </summary>
        public static decimal ImportLineDeParture(Transaction pTransaction, out string pMsgError, decimal pECFLN_ID, decimal pLDR_ID, DateTime pECFLD_TIME, string pUserName, decimal pECFLD_EXTSRVCODE)
        {
            // The flow matches ImportLine, plus one extra output for the new departure id.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The procedure runs in the caller's transaction.
                query = new SqlQuery(pTransaction, "IMP_ECF_IMPORTLINEDEPARTURE");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // The version input is the same for every Import method.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The new departure's id lands at index 3, but it isn't read back.
                param.ParameterName = "P_ECFLD_ID";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The line id and, after it, P_LDR_ID are sent as UInt32 inputs set from the
                // caller's decimals.
                param.ParameterName = "P_ECFLN_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFLN_ID;
                listParam.Add(param);


                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_LDR_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pLDR_ID;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                // The departure time is passed as the full DateTime with its date included.
                param.ParameterName = "P_ECFLD_TIME";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFLD_TIME;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_ECFLD_REGUSER";
                param.Direction = ParameterDirection.Input;
                // A null user name throws on .Length here and turns the call into result 1 with
                // the exception message.
                param.Value = (pUserName.Length > 20 ? pUserName.Substring(0, 20) : pUserName);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The external service code comes after the user name, so the parameter order here
                // differs from the argument order of the method.
                param.ParameterName = "P_ECFLD_EXTSRVCODE";
                param.Direction = ParameterDirection.Input;
                param.Value = pECFLD_EXTSRVCODE;
                listParam.Add(param);

                // All nine parameters are added in list order.
                query.Parameters.AddRange(listParam);

                // If this throws, nothing is read back and the catch decides the result.
                query.ExecuteNonQueryProc();

                // The result code and message come from parameters 1 and 2, so their position in
                // the list is fixed.
                result = query.Parameters[1].Value.DBToDecimal();
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // The exception becomes code 1, and its message replaces any message from the
                // procedure.
                result = 1;
                pMsgError = ex.Message;
            }

            // The returned code is the only result besides pMsgError; the departure id is not
            // returned.
            return result;
        }

        /// <summary>
        /// Imports one stop through IMP_ECF_IMPORTPOINT. The id is sent as InputOutput, so the
        /// procedure receives pECFPNT_ID as its starting value.
        /// </summary>
        public static decimal ImportPoint(Transaction pTransaction, out string pMsgError, decimal pECFPNT_ID, string pECFPNT_CODE, string pECFPNT_DESC, string pUserName)
        {
            // This follows the same pattern as the other Import methods, with the id passed both
            // in and out at index 3.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The procedure runs in the caller's transaction.
                query = new SqlQuery(pTransaction, "IMP_ECF_IMPORTPOINT");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // Same version input as the other Import methods.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // P_RESULT is declared UInt32 here.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Input/Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The procedure can write back into this InputOutput parameter, but only indexes 1
                // and 2 are read. Because pECFPNT_ID is passed by value, the caller's variable
                // never changes.
                param.ParameterName = "P_ECFPNT_ID";
                param.Direction = ParameterDirection.InputOutput;
                param.Value = pECFPNT_ID;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 15;
                param.ParameterName = "P_ECFPNT_CODE";
                param.Direction = ParameterDirection.Input;
                // The code is limited to 15 characters, so a 16-character code loses its last
                // character.
                param.Value = (pECFPNT_CODE.Length > 15 ? pECFPNT_CODE.Substring(0, 15) : pECFPNT_CODE);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 50;
                // The description is cut to 50 characters, so a 60-character description keeps
                // only its first 50.
                param.ParameterName = "P_ECFPNT_DESC";
                param.Direction = ParameterDirection.Input;
                param.Value = (pECFPNT_DESC.Length > 50 ? pECFPNT_DESC.Substring(0, 50) : pECFPNT_DESC);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_ECFPNT_REGUSER";
                param.Direction = ParameterDirection.Input;
                // The user name is cut to 20 characters, just like in every other Import method.
                param.Value = (pUserName.Length > 20 ? pUserName.Substring(0, 20) : pUserName);
                listParam.Add(param);

                // The list order fixes the indexes read below.
                query.Parameters.AddRange(listParam);

                // A failure here skips the reads below and goes to the catch.
                query.ExecuteNonQueryProc();

                // The code and message are read from indexes 1 and 2, as in every Import method.
                result = query.Parameters[1].Value.DBToDecimal();
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // Any exception, including a null code, description or user name, gives result 1.
                result = 1;
                pMsgError = ex.Message;
            }

            // The caller receives only the code and pMsgError; the id stays in the parameter
            // object.
            return result;
        }

        /// <summary>
        /// Sends a whole file's text to IMP_ECF_IMPORTROUTEXPOINT as a CLOB, so content beyond
        /// VARCHAR2 limits can be passed. The caller's user name is still cut to 20 characters.
        /// </summary>
        public static decimal ImportRouteXPoint(Transaction pTransaction, out string pMsgError, string pFileContent , string pUserName)
        {
            // This method passes one large text value instead of separate fields, and otherwise
            // follows the usual flow.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The procedure runs in the caller's transaction.
                query = new SqlQuery(pTransaction, "IMP_ECF_IMPORTROUTEXPOINT");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // Same version input as the other Import methods.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // P_RESULT is declared UInt32 here.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                // The returned message gets a 200-character buffer.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_CONTENT";
                param.Direction = ParameterDirection.Input;
                // The content is passed as given; a null content goes to the procedure without a
                // length check.
                param.Value = pFileContent;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_REGUSER";
                param.Direction = ParameterDirection.Input;
                // Only the user name is cut to 20 characters in this method; the file content is
                // not shortened.
                param.Value = (pUserName.Length > 20 ? pUserName.Substring(0, 20) : pUserName);
                listParam.Add(param);

                // The five parameters are added in list order.
                query.Parameters.AddRange(listParam);

                // The whole content is sent in this single call.
                query.ExecuteNonQueryProc();

                // The code and message are read from indexes 1 and 2.
                result = query.Parameters[1].Value.DBToDecimal();
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // A null user name throws on .Length and ends here as result 1.
                result = 1;
                pMsgError = ex.Message;
            }

            // The caller gets the code and pMsgError.
            return result;
        }

        /// <summary>
        /// Imports state taxes through IMP_ECF_IMPORTTAXES for one state code. The new tax id is in
        /// the P_TAX_ID output.
        /// </summary>
        public static decimal ImportTaxes(Transaction pTransaction, out string pMsgError, string pCD_STATE, string pUserName)
        {
            // This is the usual Import flow, with an extra output at index 3 for the tax id.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The procedure runs in the caller's transaction.
                query = new SqlQuery(pTransaction, "IMP_ECF_IMPORTTAXES");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // Same version input as the other Import methods.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // P_RESULT is declared UInt32 here.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                // The returned message gets a 200-character buffer.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The tax id is written at index 3 and not read back by this method.
                param.ParameterName = "P_TAX_ID";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 2;
                param.ParameterName = "P_CD_STATE";
                param.Direction = ParameterDirection.Input;
                // Only the first two characters of the state code are sent; for example, a longer
                // string such as "SPX" becomes "SP".
                param.Value = (pCD_STATE.Length > 2 ? pCD_STATE.Substring(0, 2) : pCD_STATE);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_TAX_REGUSER";
                param.Direction = ParameterDirection.Input;
                // The user name is cut to 20 characters.
                param.Value = (pUserName.Length > 20 ? pUserName.Substring(0, 20) : pUserName);
                listParam.Add(param);

                // The six parameters are added in list order.
                query.Parameters.AddRange(listParam);

                // A failure here goes to the catch without reading any output.
                query.ExecuteNonQueryProc();

                // The code and message are read from indexes 1 and 2.
                result = query.Parameters[1].Value.DBToDecimal();
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // A null state code or user name throws on .Length and becomes result 1 here.
                result = 1;
                pMsgError = ex.Message;
            }

            // The caller gets the code and pMsgError; the tax id is not returned.
            return result;
        }

        
        /// <summary>
        /// Inserts one external passenger type row into the work table through
        /// INS_WRK_ECFEXTUSERTYPES. Every string argument must be non-null, or the length checks
        /// throw and the method returns 1.
        /// </summary>
        public static decimal ImportTmpExternalUserTypes(Transaction pTransaction, out string pMsgError, string pCode, string pDesc, decimal pValue, decimal pLine, string pClass, string pOrgao, string pTP, bool pCleanTable)
        {
            // This follows the same Import pattern, with a work-table row id output at index 3 and
            // a clean-table flag as the last input.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The procedure runs in the caller's transaction.
                query = new SqlQuery(pTransaction, "INS_WRK_ECFEXTUSERTYPES");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // Same version input as the other Import methods.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // P_RESULT is declared UInt32 here.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                // The returned message gets a 200-character buffer.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The id of the inserted work-table row is written at index 3 and is not read.
                param.ParameterName = "P_WRKECFEXTUT_ID";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 5;
                param.ParameterName = "P_WRKECFEXTUT_CODE";
                param.Direction = ParameterDirection.Input;
                // The code is cut to 5 characters; the other text fields are cut to 20.
                param.Value = (pCode.Length > 5 ? pCode.Substring(0, 5) : pCode);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFEXTUT_DESC";
                param.Direction = ParameterDirection.Input;
                param.Value = (pDesc.Length > 20 ? pDesc.Substring(0, 20) : pDesc);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Float;
                // The value is declared Float and set from the decimal argument as given.
                param.ParameterName = "P_WRKECFEXTUT_VALUE";
                param.Direction = ParameterDirection.Input;
                param.Value = pValue;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The procedure-side parameter name is spelled differently from the other
                // WRKECFEXTUT names, and it must match the procedure exactly as written.
                param.ParameterName = "P_WKRECFEXTUT_LINE";
                param.Direction = ParameterDirection.Input;
                // The line number goes in as UInt32 from the caller's decimal.
                param.Value = pLine;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFEXTUT_CLASS";
                param.Direction = ParameterDirection.Input;
                param.Value = (pClass.Length > 20 ? pClass.Substring(0, 20) : pClass);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFEXTUT_ORGAO";
                param.Direction = ParameterDirection.Input;
                param.Value = (pOrgao.Length > 20 ? pOrgao.Substring(0, 20) : pOrgao);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFEXTUT_TP";
                param.Direction = ParameterDirection.Input;
                param.Value = (pTP.Length > 20 ? pTP.Substring(0, 20) : pTP);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_CLEANTABLE";
                param.Direction = ParameterDirection.Input;
                // The flag goes to the procedure as 1 or 0; what it clears is decided inside the
                // procedure.
                param.Value = (pCleanTable ? 1 : 0);
                listParam.Add(param);

                // The eleven parameters are added in list order.
                query.Parameters.AddRange(listParam);

                // A failure here goes to the catch.
                query.ExecuteNonQueryProc();

                // The code and message are read from indexes 1 and 2.
                result = query.Parameters[1].Value.DBToDecimal();
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // An exception from any of the five string arguments or from the call ends here as
                // result 1.
                result = 1;
                pMsgError = ex.Message;
            }

            // The caller gets the code and pMsgError; the row id is not returned.
            return result;
        }


        /// <summary>
        /// Inserts one departure into the work table through INS_WRK_ECFLINEDEPARTURE. The string
        /// arguments must be non-null for the same reason as above.
        /// </summary>
        public static decimal ImportTmpLineDeParture(Transaction pTransaction, out string pMsgError, decimal pLine, decimal pService, string pBlank, string pTP, DateTime pTime, decimal pOrig, decimal pDest, string pLRD, bool pCleanTable)
        {
            // This follows the same Import pattern, with a work-table id output at index 3 and the
            // clean-table flag as the last input.
            var result = 0M;
            IDataParameter param;
            List<IDataParameter> listParam = new List<IDataParameter>();
            SqlQuery query = null;

            try
            {
                // The procedure runs in the caller's transaction.
                query = new SqlQuery(pTransaction, "INS_WRK_ECFLINEDEPARTURE");

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // Same version input as the other Import methods.
                param.Value = "10001";
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // P_RESULT is declared UInt32 here.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                // The returned message gets a 200-character buffer.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = String.Empty;
                listParam.Add(param);

                // Output
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The id of the inserted work-table row is written at index 3 and is not read.
                param.ParameterName = "P_WRKECFLD_ID";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The line and service numbers go in as UInt32 from the caller's decimals.
                param.ParameterName = "P_WRKECFLD_LINE";
                param.Direction = ParameterDirection.Input;
                param.Value = pLine;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_WRKECFLD_SERVICE";
                param.Direction = ParameterDirection.Input;
                param.Value = pService;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFLD_BLANK";
                param.Direction = ParameterDirection.Input;
                // The text is cut to 20 characters; a 25-character value keeps its first 20.
                param.Value = (pBlank.Length > 20 ? pBlank.Substring(0, 20) : pBlank);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFLD_TP";
                param.Direction = ParameterDirection.Input;
                // This value is cut to 20 characters as well.
                param.Value = (pTP.Length > 20 ? pTP.Substring(0, 20) : pTP);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                param.ParameterName = "P_WRKECFLD_TIME";
                param.Direction = ParameterDirection.Input;
                // The departure time is sent as the full DateTime.
                param.Value = pTime;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                // The origin and destination are UInt32 inputs taken from the caller's decimals.
                param.ParameterName = "P_WRKECFLD_ORIG";
                param.Direction = ParameterDirection.Input;
                param.Value = pOrig;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_WRKECFLD_DEST";
                param.Direction = ParameterDirection.Input;
                param.Value = pDest;
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 20;
                param.ParameterName = "P_WRKECFLD_LDR";
                param.Direction = ParameterDirection.Input;
                // The pLRD value is bound to P_WRKECFLD_LDR, truncated to 20 characters.
                param.Value = (pLRD.Length > 20 ? pLRD.Substring(0, 20) : pLRD);
                listParam.Add(param);

                // Input
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_CLEANTABLE";
                param.Direction = ParameterDirection.Input;
                // This is passed as 1 for true and 0 for false, just as in
                // ImportTmpExternalUserTypes.
                param.Value = (pCleanTable ? 1 : 0);
                listParam.Add(param);

                // The twelve parameters are added in list order.
                query.Parameters.AddRange(listParam);

                // A failure here goes to the catch.
                query.ExecuteNonQueryProc();

                // The code and message are read from indexes 1 and 2.
                result = query.Parameters[1].Value.DBToDecimal();
                pMsgError = query.Parameters[2].Value.ToString();
            }
            catch (Exception ex)
            {
                // A null string argument or a failed call ends here as result 1.
                result = 1;
                pMsgError = ex.Message;
            }

            // The caller gets the code and pMsgError; the work-table id is not returned.
            return result;
        }

        /// <summary>
        /// Sets ECFLD_STATUS to pStatus on the departure table. Failures are stored in the returned
        /// OperationResult and never thrown.
        /// </summary>
        public static OperationResult UpdateStatusAll(Transaction pTransaction, String pStatus)
        {
            // The result object is built from the table name and a label string. The update runs
            // only if IsValid is true; otherwise the same object is returned without running
            // anything.
            OperationResult operationResult = new OperationResult(EcfLineDePartureTd.TableName, "EcfLineDePartureDo");

            if (operationResult.IsValid)
            {
                try
                {
                    // The command targets the departure table by the name taken from its table
                    // definition.
                    UpdateCommand cmd = new UpdateCommand(EcfLineDePartureTd.TableName);

                    // The column's database type comes from the table definition and is cast to
                    // ItemType. pStatus is passed as given, with no null or length check in this
                    // method.
                    cmd.Fields.Add(EcfLineDePartureTd._ECFLD_STATUS.Name, pStatus, (ItemType)EcfLineDePartureTd._ECFLD_STATUS.DBType);

                    // The condition is always true, so every row of the table is updated, not just
                    // a subset.
                    cmd.Condition = " WHERE 1 = 1 ";

                    // A trace message is recorded on the result before the update runs.
                    operationResult.Trace("EcfLineDePartureDo: Executando o Update");
                    // Runs in the caller's transaction; if it throws, the exception is stored on
                    // the result.
                    cmd.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    operationResult.OperationException = new SerializableException(ex);
                }
            }


            // The same object is returned whether the update succeeded, failed, or was skipped
            // because IsValid was false.
            return operationResult;
        }

        /// <summary>
        /// Changes every departure whose status is 'X' to 'I', in the caller's transaction. Rows
        /// with any other status are left untouched.
        /// </summary>
        public static OperationResult InactivateStatusX(Transaction pTransaction)
        {
            // Built the same way as in UpdateStatusAll; nothing runs unless IsValid is true.
            OperationResult operationResult = new OperationResult(EcfLineDePartureTd.TableName, "EcfLineDePartureDo");

            if (operationResult.IsValid)
            {
                try
                {
                    // The command targets the departure table by its defined name.
                    UpdateCommand cmd = new UpdateCommand(EcfLineDePartureTd.TableName);

                    // The new value 'I' is a fixed literal typed with the column's ItemType from
                    // the table definition.
                    cmd.Fields.Add(EcfLineDePartureTd._ECFLD_STATUS.Name, "I", (ItemType)EcfLineDePartureTd._ECFLD_STATUS.DBType);

                    // This literal has to match the status values as they are stored; no parameter
                    // is used for 'X'.
                    cmd.Condition = " WHERE ECFLD_STATUS = 'X'";

                    // A trace message is recorded on the result before execution.
                    operationResult.Trace("EcfLineDePartureDo: Executando o Update");
                    // Runs in the caller's transaction. If no row has status 'X', the update
                    // changes nothing and still counts as success.
                    cmd.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    // The exception is wrapped so the result can be serialized; callers must
                    // inspect OperationException to detect failure.
                    operationResult.OperationException = new SerializableException(ex);
                }
            }


            // The caller checks OperationException on the returned object to tell success from
            // failure.
            return operationResult;
        }
    }
}
