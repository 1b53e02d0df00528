/*
 * Wraps a set of Oracle stored procedures that insert, update, transfer and query stock records,
 * each called through the framework's SqlQuery and answered with an OperationResult. Every public
 * method builds a fresh list of OracleParameters in a fixed order: procedure version, status code,
 * status message, then the procedure's own inputs, outputs and often a result cursor. It runs the
 * procedure and reads the status code and message back by position (indexes 1 and 2), so the order
 * of the Add calls is part of how each method works. Insert and Update run on the caller's
 * Transaction and are first screened by a private Validate helper, while the readers open a
 * DataBase from a ConnectionInfo or take one directly. Exceptions raised inside each try block are
 * stored in OperationException rather than rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;

using DataObjectTables = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no fields. Every method creates its own OperationResult, parameter list and SqlQuery
    /// on each call, so nothing carries over from one call to the next. All procedure names and
    /// parameter names are literal strings that must match the database side exactly.
    /// </summary>
    public static class StockDo
    {
        #region | Validations |

        /// <summary>
        /// Records problems on pResult instead of returning them, and Insert reads pResult.IsValid
        /// afterwards to decide whether to touch the database at all. Type conversion is checked
        /// first. The required-field checks run only when conversion passed, so input with a bad
        /// value reports the conversion problem and skips the presence checks. STK_DESC is not in
        /// the required set, which is why Insert binds it with a ContainsKey fallback to DBNull.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Each of these nine calls is made whatever the previous one found, so every
                // required field is checked against the same pValues and pResult in one pass. They
                // do not stop at the first missing field.
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._SL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._CC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._PRD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_MINQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_MAXQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_AVAILQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Screens Update input the same way ValidateInsert does: conversion first, then ten
        /// presence checks only if conversion passed. Compared with Insert, it adds STK_ID and
        /// ONLY_UPD_STATUS and drops STK_AVAILQTY. Update sends no available-quantity parameter, so
        /// that field plays no part in this path.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._SL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._PRD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._CC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_MINQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_MAXQTY, pValues, pResult);
                // STK_ID is what Update binds as the input P_STK_ID. In Insert the same parameter
                // name is an output that carries the new key back.
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_ID, pValues, pResult);
                // Forwarded by Update as the P_FL_UPDONLYSTATUS input after DBToDecimal. This code
                // only passes the value on, so what it changes on the database side is up to
                // UPD_STOCK.
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._ONLY_UPD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._STK_STATUS, pValues, pResult);


            }
        }

        /// <summary>
        /// Used by both GetProductXStockLocations overloads. Only PRD_ID is required, so CC_ID and
        /// SL_ID stay optional filters there and are sent as DBNull when they are absent.
        /// </summary>
        private static void ValidateGetProductXStockLocations(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._PRD_ID, pValues, pResult);
            }
        }

        /// <summary>
        /// Used by both GetStockLocationsXProduct overloads. It requires CC_ID and SL_ID, while
        /// those methods bind only SL_ID and PRD_ID to the procedure. A caller must therefore
        /// supply CC_ID to get past validation even though that value is not sent.
        /// </summary>
        private static void ValidateGetStockLocationByProduct(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._CC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataObjectTables.StockTd._SL_ID, pValues, pResult);
            }
        }

        #endregion

        #region | Methods |

        /// <summary>
        /// Adds one stock row through INS_STOCK on the caller's transaction. If validation fails,
        /// nothing is executed and the result carries only the validation findings. On a status
        /// code of "0", ReturnObject receives the value of the P_STK_ID output. Any other code adds
        /// P_RESULT_MSG as an error and leaves ReturnObject unassigned here. For example, if the
        /// procedure reports status 0 and key 57, the caller gets ReturnObject 57 and no error
        /// message.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();

            SqlQuery query = null;

            try
            {
                //VALIDATES THE MANDATORY FIELDS
                ValidateInsert(pValues, result);

                //EXECUTES ADA PROCEDURE TO INSERT

                if (result.IsValid)
                {

                    // The query is bound to pTransaction, and nothing in this method commits or
                    // rolls back. That decision stays with whoever owns the transaction, together
                    // with any other work done on it.
                    query = new SqlQuery(pTransaction, "INS_STOCK");

                    // Position 0. After execution the status, message and new key are read at
                    // indexes 1, 2 and 3, so P_RESULT, P_RESULT_MSG and P_STK_ID must remain the
                    // second, third and fourth entries added.
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = "11001";
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Status code output. Below, only the exact text "0" counts as success. Any
                    // other value is reported as an error, including a DBNull, whose ToString is
                    // an empty string.
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parameters.Add(parameter);

                    // The message output is declared with Size 200, smaller than the 1000 used by
                    // the other methods in this class. It is read only when the status code is not
                    // "0".
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = string.Empty;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Output parameter that receives the key of the row just inserted. Its value
                    // is copied into ReturnObject only on the success branch.
                    parameter.ParameterName = "P_STK_ID";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 80;
                    // The description is optional because ValidateInsert does not require it. A
                    // missing key sends DBNull instead of reading the collection; a present one is
                    // sent as its string form, with the parameter declared Size 80.
                    parameter.ParameterName = "P_STK_DESC";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._STK_DESC))
                        parameter.Value = pValues[DataObjectTables.StockTd._STK_DESC].ToString();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    // The three quantities go through DBToDecimal and are typed Number. Their keys
                    // are among those ValidateInsert requires, so they are read without a
                    // ContainsKey check. Any exception from the read or the conversion lands in
                    // the catch below.
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_STK_MINQTY";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._STK_MINQTY].DBToDecimal();
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_STK_MAXQTY";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._STK_MAXQTY].DBToDecimal();
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Number;
                    parameter.ParameterName = "P_STK_AVAILQTY";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._STK_AVAILQTY].DBToDecimal();
                    parameters.Add(parameter);

                    // Status is sent as the value's string form with a Char type and no explicit
                    // size. The Update path declares the same parameter with Size 1.
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Char;
                    parameter.ParameterName = "P_STK_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._STK_STATUS].ToString();
                    parameters.Add(parameter);

                    // The registration date is converted with DBToDateTime, and the registering
                    // user is sent as text. Both keys are required by ValidateInsert.
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    parameter.ParameterName = "P_STK_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._STK_REGDATE].DBToDateTime();
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    parameter.ParameterName = "P_STK_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._STK_REGUSER].ToString();
                    parameters.Add(parameter);

                    // The cost-centre, product and location ids are converted with DBToDecimal but
                    // declared UInt32. Only decimal values are bound to these parameters here.
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parameter.ParameterName = "P_CC_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._CC_ID].DBToDecimal();
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parameter.ParameterName = "P_PRD_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    parameter.ParameterName = "P_SL_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();

                    parameters.Add(parameter);
                    // All fourteen parameters are added in one go after they are built, so their
                    // positions 0 to 13 follow the order of the Add calls above. The reads by
                    // index below depend on that order.
                    query.Parameters.AddRange(parameters);
                    // Runs INS_STOCK as a non-query procedure. If it throws, the status checks
                    // below are skipped and the exception is stored by the catch.
                    query.ExecuteNonQueryProc();

                    // Worked example: P_RESULT "0" gives ReturnObject set to P_STK_ID's value.
                    // P_RESULT "3" adds the text of P_RESULT_MSG as an error and leaves
                    // ReturnObject as it was.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from validation, parameter building, execution or the read-back are
                // all wrapped here instead of being rethrown. Callers need to inspect
                // OperationException as well as the messages.
                result.OperationException = new SerializableException(ex);
            }

            // Reached on every path through the try block: validation failure, procedure error,
            // success, or caught exception.
            return result;
        }

        /// <summary>
        /// Changes a stock row through UPD_STOCK on the caller's transaction, with the row given by
        /// STK_ID. Unlike Insert, it never sets ReturnObject. Success adds the operation message
        /// "UPDATE_SUCCESFULLY", and failure adds the procedure's P_RESULT_MSG as an error. Every
        /// input is bound with a ContainsKey check, and an absent key is sent as DBNull. No
        /// available quantity is sent.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            // These locals only seed the values of the first three parameters. The outcome is read
            // back from sq.Parameters after execution, never from these variables.
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            int PROC_VERSION = 11001;
            try
            {
                //VERIFICO CAMPOS OBLIGATORIOS
                ValidateUpdate(pFieldValues, result);

                //EJECUTO SP DB
                if (result.IsValid)
                {
                    // The query is tied to pTransaction, so the update shares the caller's
                    // transaction. This method neither commits it nor rolls it back.
                    SqlQuery sq = new SqlQuery(pTransaction, "UPD_STOCK");

                    // The procedure version is given as the integer local. Indexes 1 and 2 are
                    // read after execution, so P_RESULT and P_RESULT_MSG must stay second and
                    // third in this list.
                    IDataParameter p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.UInt32;
                    p.ParameterName = "P_PROC_VERSION";
                    p.Direction = ParameterDirection.Input;
                    p.Value = PROC_VERSION;
                    parameters.Add(p);

                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.Int32;
                    p.ParameterName = "P_RESULT";
                    p.Direction = ParameterDirection.Output;
                    p.Value = RESULT;
                    parameters.Add(p);

                    // The message output is declared with Size 1000 here, and it is read only when
                    // the status code is not "0".
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.VarChar;
                    ((OracleParameter)p).Size = 1000;
                    p.ParameterName = "P_RESULT_MSG";
                    p.Direction = ParameterDirection.Output;
                    p.Value = RESULT_MSG;
                    parameters.Add(p);

                    // Input here, carrying the key of the row to change. In Insert a parameter of
                    // the same name is an output returning a new key.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.UInt32;
                    p.ParameterName = "P_STK_ID";
                    p.Direction = ParameterDirection.Input;

                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_ID))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_ID].DBToDecimal();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    // The description is optional, as in Insert. A missing key sends DBNull, and a
                    // present one is sent as its string form, with the parameter declared Size 80.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.VarChar;
                    ((OracleParameter)p).Size = 80;
                    p.ParameterName = "P_STK_DESC";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_DESC))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_DESC].ToString();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    // The three ids follow the same pattern. When present they are converted with
                    // DBToDecimal into UInt32 parameters; when absent they are sent as DBNull.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.UInt32;
                    p.ParameterName = "P_CC_ID";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._CC_ID))
                        p.Value = pFieldValues[DataObjectTables.StockTd._CC_ID].DBToDecimal();
                    else
                        p.Value = DBNull.Value;
                    parameters.Add(p);

                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.UInt32;
                    p.ParameterName = "P_SL_ID";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                        p.Value = pFieldValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.UInt32;
                    p.ParameterName = "P_PRD_ID";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                        p.Value = pFieldValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    // Minimum and maximum quantities are converted with DBToDecimal and declared
                    // Int32 on this path, while Insert declares the same names as Number.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.Int32;
                    p.ParameterName = "P_STK_MINQTY";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_MINQTY))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_MINQTY].DBToDecimal();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.Int32;
                    p.ParameterName = "P_STK_MAXQTY";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_MAXQTY))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_MAXQTY].DBToDecimal();
                    else
                        p.Value = DBNull.Value;
                    parameters.Add(p);

                    // Declared Char with Size 1, so the status is bound as a single-character
                    // value. Insert's version of this parameter has no size set.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.Char;
                    ((OracleParameter)p).Size = 1;
                    p.ParameterName = "P_STK_STATUS";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_STATUS))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_STATUS].ToString();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    // The registration date and user are forwarded when present. The user
                    // parameter is declared Size 20 here, whereas Insert gives it no size.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.DateTime;
                    p.ParameterName = "P_STK_REGDATE";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_REGDATE))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_REGDATE].DBToDateTime();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.VarChar;
                    ((OracleParameter)p).Size = 20;
                    p.ParameterName = "P_STK_REGUSER";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._STK_REGUSER))
                        p.Value = pFieldValues[DataObjectTables.StockTd._STK_REGUSER].ToString();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);
                    // Value taken from ONLY_UPD_STATUS through DBToDecimal and sent as a UInt32
                    // flag. It is the last input, at index 13.
                    p = sq.DataBase.CreateParameter();
                    ((OracleParameter)p).OracleType = OracleType.UInt32;
                    p.ParameterName = "P_FL_UPDONLYSTATUS";
                    p.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(DataObjectTables.StockTd._ONLY_UPD_STATUS))
                        p.Value = pFieldValues[DataObjectTables.StockTd._ONLY_UPD_STATUS].DBToDecimal();
                    else
                        p.Value = DBNull.Value;

                    parameters.Add(p);

                    // Fourteen parameters in all: version, status, message, STK_ID, description,
                    // the three ids, min and max quantity, status, date, user and the flag, at
                    // indexes 0 to 13.
                    sq.Parameters.AddRange(parameters);
                    sq.ExecuteNonQueryProc();

                    // Worked example: a status of "0" adds "UPDATE_SUCCESFULLY" as an operation
                    // message. A status of "2" adds the procedure's message as an error. A DBNull
                    // status also reads as not "0" and takes the error branch.
                    if (sq.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(sq.Parameters[2].Value.ToString());
                    else result.AddOperationMessage("UPDATE_SUCCESFULLY");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from ValidateUpdate or a key lookup, is stored
                // here. The method then returns normally.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        //METODO AGREGADO PARA TRANSFERENCIA DE TARJETAS
        public static OperationResult TransferDeliveredCard(Transaction pTransaction, decimal pIntSnr, string pReceiverName)
        {
            // Calls WSTM_TRANSFERDELIVEREDCARD on the caller's transaction with a card serial and
            // a receiver name. There is no validation step, so the procedure runs on whatever
            // arguments are given. Success adds the operation message "TRANSFER_SUCCESFULLY", and
            // any status other than "0" adds P_RESULT_MSG as an error. ReturnObject is never set.
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            // This procedure is called with a different version value from the other procedures in
            // this class. The value is shared by both TransferDeliveredCard overloads.
            int PROC_VERSION = 11002;
            try
            {
                // Runs on pTransaction. Any commit or rollback is left to the caller.
                SqlQuery sq = new SqlQuery(pTransaction, "WSTM_TRANSFERDELIVEREDCARD");

                IDataParameter p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.UInt32;
                p.ParameterName = "P_PROC_VERSION";
                p.Direction = ParameterDirection.Input;
                p.Value = PROC_VERSION;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.Int32;
                p.ParameterName = "P_RESULT";
                p.Direction = ParameterDirection.Output;
                p.Value = RESULT;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.VarChar;
                ((OracleParameter)p).Size = 1000;
                p.ParameterName = "P_RESULT_MSG";
                p.Direction = ParameterDirection.Output;
                p.Value = RESULT_MSG;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.UInt32;
                p.ParameterName = "P_CRD_INTSNR";
                p.Direction = ParameterDirection.Input;
                // pIntSnr is bound unchanged as a UInt32 input at index 3. Neither argument is
                // checked for range, emptiness or null in this method.
                p.Value = pIntSnr;

                parameters.Add(p);
                // The receiver name is a VarChar input with no declared size, at index 4, and it
                // is the last parameter in this overload.
                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.VarChar;
                p.ParameterName = "P_RECEIVERNAME";
                p.Direction = ParameterDirection.Input;
                p.Value = pReceiverName;
                parameters.Add(p);

                // Five parameters, indexes 0 to 4. The status and message are read back at 1 and
                // 2, as in the other procedure calls.
                sq.Parameters.AddRange(parameters);
                sq.ExecuteNonQueryProc();

                // Worked example: a status of "0" adds "TRANSFER_SUCCESFULLY". Any other value,
                // such as "1", adds the message returned in P_RESULT_MSG as an error.
                if (sq.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(sq.Parameters[2].Value.ToString());
                else
                    result.AddOperationMessage("TRANSFER_SUCCESFULLY");
            }

            catch (Exception ex)
            {
                // Exceptions from parameter creation or execution are wrapped, and the result is
                // returned without rethrowing.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        //METODO AGREGADO PARA TRANSFERENCIA DE TARJETAS - Nueva versión en la que envía el ID de la agencia (+Agregado)
        public static OperationResult TransferDeliveredCard(Transaction pTransaction, decimal pIntSnr, string pReceiverName, decimal pSU_ID)
        {
            // Same procedure, version value and parameter order as the three-argument overload,
            // with P_SU_ID appended as the last input. Because it is added at the end, at index 5,
            // the status and message stay at indexes 1 and 2, and the result handling is
            // identical.
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            int PROC_VERSION = 11002;
            try
            {
                // Bound to pTransaction, like the three-argument overload.
                SqlQuery sq = new SqlQuery(pTransaction, "WSTM_TRANSFERDELIVEREDCARD");

                IDataParameter p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.UInt32;
                p.ParameterName = "P_PROC_VERSION";
                p.Direction = ParameterDirection.Input;
                p.Value = PROC_VERSION;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.Int32;
                p.ParameterName = "P_RESULT";
                p.Direction = ParameterDirection.Output;
                p.Value = RESULT;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.VarChar;
                ((OracleParameter)p).Size = 1000;
                p.ParameterName = "P_RESULT_MSG";
                p.Direction = ParameterDirection.Output;
                p.Value = RESULT_MSG;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.UInt32;
                p.ParameterName = "P_CRD_INTSNR";
                p.Direction = ParameterDirection.Input;
                p.Value = pIntSnr;
                parameters.Add(p);

                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.VarChar;
                p.ParameterName = "P_RECEIVERNAME";
                p.Direction = ParameterDirection.Input;
                p.Value = pReceiverName;
                parameters.Add(p);

                // pSU_ID is bound unchanged as a UInt32 input. It is not checked in any way before
                // execution.
                p = sq.DataBase.CreateParameter();
                ((OracleParameter)p).OracleType = OracleType.UInt32;
                p.ParameterName = "P_SU_ID";
                p.Direction = ParameterDirection.Input;
                p.Value = pSU_ID;
                parameters.Add(p);

                sq.Parameters.AddRange(parameters);
                sq.ExecuteNonQueryProc();

                // Same outcome rules as the other overload: "0" adds "TRANSFER_SUCCESFULLY", and
                // anything else adds the procedure's message as an error.
                if (sq.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(sq.Parameters[2].Value.ToString());
                else
                    result.AddOperationMessage("TRANSFER_SUCCESFULLY");
            }

            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }



        /// <summary>
        /// Reads one page of SEL_PRODUCTXSTKLOCATION rows for pPRD_ID through a DataBase opened
        /// from pConnInfo, with no validation step. ReturnObject is assigned before the status is
        /// checked, so it holds the fetched data even when an error message is added. Only a status
        /// of exactly "1" is reported as an error; other nonzero codes pass silently.
        /// </summary>
        public static OperationResult GetStockByProduct(ConnectionInfo pConnInfo, int pPRD_ID, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            // RESULT and RESULT_MSG only preset the output parameters. data starts as null and is
            // replaced by the paged result after execution.
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            Data data = null;
            // Created before the try block, so an exception from CreateDatabase reaches the caller
            // directly instead of being stored in OperationException. The same holds in every
            // reader here except GetQtyPrintQueue.
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(DB, "SEL_PRODUCTXSTKLOCATION");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                // pPRD_ID is bound directly as a UInt32 input at index 3. Nothing here rejects
                // zero or negative ids.
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pPRD_ID;
                parameters.Add(parameter);

                // Cursor output at index 4. Its Value is never read afterwards, because the rows
                // come back as the return value of ExecuteDataTableProc.
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // pPage and pRowCount are passed on unchecked. How a page of 0 or a negative row
                // count is treated is up to ExecuteDataTableProc.
                data = query.ExecuteDataTableProc(pPage, pRowCount);

                result.ReturnObject = data;

                // Only "1" triggers the error path here, unlike the write methods, which treat
                // anything but "0" as failure. For example, a status of "2" leaves the result
                // without any error message.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Reads one page from SEL_STOCKXLOCATION for a product, optionally narrowed to one
        /// location. There is no validator. PRD_ID is read straight from pValues, SL_ID is
        /// optional, and the data is returned even when a status of "1" adds an error.
        /// </summary>
        public static OperationResult GetStockLocationByProduct(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            Data data = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Runs on a DataBase built from pConnInfo rather than a transaction, so this read
                // is independent of any caller transaction.
                SqlQuery query = new SqlQuery(DB, "SEL_STOCKXLOCATION");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                // Read without a ContainsKey check or a prior validation. What happens when the
                // key is missing depends on the collection's indexer, and any exception it raises
                // is caught below.
                parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                // An absent SL_ID is sent as DBNull, so the procedure receives only the product
                // when no location is given.
                if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // Paged overload of ExecuteDataTableProc. The returned data is stored before the
                // status check.
                data = query.ExecuteDataTableProc(pPage, pRowCount);

                result.ReturnObject = data;

                // Same rule as the other readers: only "1" is turned into an error, and the data
                // already set stays in ReturnObject.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Reads SEL_STKLOCATIONXPRODUCT for one stock location, optionally narrowed to a product,
        /// with no paging. SL_ID is read directly from pValues with no validator, and PRD_ID falls
        /// back to DBNull. The result is a DataTable stored in ReturnObject before the status is
        /// checked.
        /// </summary>
        public static OperationResult GetProductByStockLocation(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            // Declared as a DataTable because the unpaged overload of ExecuteDataTableProc is used
            // below. The paged readers hold their result in Data instead.
            DataTable returnTable = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);
            int RESULT = 0;
            string RESULT_MSG = string.Empty;

            try
            {
                SqlQuery query = new SqlQuery(DB, "SEL_STKLOCATIONXPRODUCT");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                // Read with no ContainsKey check. Any exception from a missing key or a failed
                // conversion ends up in OperationException.
                parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                // The product filter is optional; leaving the key out sends DBNull at index 4.
                if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;

                parameters.Add(parameter);
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnTable;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // Without page arguments, the whole result of the cursor at index 5 comes back as
                // one DataTable.
                returnTable = query.ExecuteDataTableProc();
                result.ReturnObject = returnTable;

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }


        /// <summary>
        /// Reads one page of SEL_STOCKXPRODUCTS for the location in pValues. SL_ID is read directly
        /// with no validator, and there are no other filters. Data is returned even when a status
        /// of "1" adds an error.
        /// </summary>
        public static OperationResult GetStockByStockLocation(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            Data data = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(DB, "SEL_STOCKXPRODUCTS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                // The only filter, read without a ContainsKey check. A missing key depends on the
                // indexer's behaviour, and any exception is stored by the catch.
                parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // pPage and pRowCount go straight to the framework without any checks of their
                // own.
                data = query.ExecuteDataTableProc(pPage, pRowCount);
                result.ReturnObject = data;

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Same SEL_STOCKXPRODUCTS call as the paged overload, but the location id is passed as a
        /// decimal and the whole result comes back unpaged. The output parameters get no preset
        /// values, and the version is given as an integer. The error rule is unchanged: only "1"
        /// adds the message.
        /// </summary>
        public static OperationResult GetStockByStockLocation(ConnectionInfo pConnInfo, decimal pSL_ID)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(DB, "SEL_STOCKXPRODUCTS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // Given as an integer here, whereas the DataFieldCollection overload passes the
                // same version as a string.
                parameter.Value = 11001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                // pSL_ID is bound unchanged. No lookup in a collection is involved, so a missing
                // key cannot occur on this path.
                parameter.Value = pSL_ID;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // The unpaged result goes straight into ReturnObject before the status check.
                result.ReturnObject = query.ExecuteDataTableProc();

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }


        /// <summary>
        /// Reads one page of SEL_STOCK, with cost-centre, location and product as optional filters.
        /// There is no validator. With an empty pValues all three filters are sent as DBNull, and
        /// the choice of rows is left to the procedure. Data is returned even when a status of "1"
        /// adds an error message.
        /// </summary>
        public static OperationResult GetStock(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            Data data = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(DB, "SEL_STOCK");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                //OUT
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                // The cursor is added at index 3, ahead of the inputs. Only indexes 1 and 2 are
                // read back, so its position does not affect the status handling.
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parameters.Add(parameter);

                //IN
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_CC_ID";
                parameter.Direction = ParameterDirection.Input;
                // Each filter follows the same pattern: converted with DBToDecimal when the key is
                // present, DBNull otherwise. For example, pValues holding only SL_ID 4 sends
                // DBNull, 4 and DBNull for CC_ID, SL_ID and PRD_ID.
                if (pValues.ContainsKey(DataObjectTables.StockTd._CC_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._CC_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // The paged result for pPage and pRowCount is returned as Data and stored before
                // the status check.
                data = query.ExecuteDataTableProc(pPage, pRowCount);

                result.ReturnObject = data;

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Paged read of SEL_PRODUCTXSTOCKLOCATION for a product, with cost-centre and location as
        /// optional filters. ValidateGetProductXStockLocations must pass first. When it does not,
        /// no query is built and ReturnObject is not set. The DataBase is created before the try
        /// block, so a failure while opening it is thrown to the caller.
        /// </summary>
        public static OperationResult GetProductXStockLocations(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            Data data = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Records on result whether PRD_ID is present and convertible. The IsValid check
                // below decides whether the procedure runs at all.
                ValidateGetProductXStockLocations(pValues, result);

                if (result.IsValid)
                {
                // Built only after validation passes, so invalid input never reaches the database.
                SqlQuery query = new SqlQuery(DB, "SEL_PRODUCTXSTOCKLOCATION");

                    IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                // The cursor sits at index 3, before the inputs. The status and message remain at
                // 1 and 2.
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                // Product, cost-centre and location are bound in that order at indexes 4 to 6.
                // Each missing key is sent as DBNull.
                if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_CC_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._CC_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._CC_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // pPage and pRowCount are handed to the framework unchanged.
                data = query.ExecuteDataTableProc(pPage, pRowCount);

                result.ReturnObject = data;

                // Only "1" is reported as an error. The paged data is kept in ReturnObject either
                // way.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Unpaged counterpart of the overload above: same validator, same procedure and the same
        /// parameter order. Here the output parameters have no preset values and the status is
        /// typed Int32. The full result table is stored in ReturnObject before the status check.
        /// </summary>
        public static OperationResult GetProductXStockLocations(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // When validation fails, the method returns with only the validation findings and
                // no data.
                ValidateGetProductXStockLocations(pValues, result);

                if (result.IsValid)
                {
                    SqlQuery query = new SqlQuery(DB, "SEL_PRODUCTXSTOCKLOCATION");

                    IDataParameter parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = "11001";
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Int32;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1000;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                    parameter.ParameterName = "P_CUR";
                    parameter.Direction = ParameterDirection.Output;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PRD_ID";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_CC_ID";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._CC_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._CC_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_SL_ID";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    query.Parameters.AddRange(parameters);
                    // Unpaged overload; the whole cursor result is returned as one table.
                    result.ReturnObject = query.ExecuteDataTableProc();

                    // As elsewhere among the readers, only a status of "1" becomes an error
                    // message.
                    if (query.Parameters[1].Value.ToString() == "1")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Paged read of SEL_STOCKLOCATIONXPRODUCT with location and product as inputs. It is gated
        /// by ValidateGetStockLocationByProduct, so CC_ID and SL_ID must both be present and
        /// convertible before anything runs. CC_ID is not sent to the procedure. The result is
        /// returned even when a status of "1" adds an error.
        /// </summary>
        public static OperationResult GetStockLocationsXProduct(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            Data data = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The validator's findings go onto result. A failure skips the query entirely.
                ValidateGetStockLocationByProduct(pValues, result);

                if (result.IsValid)
                {
                    SqlQuery query = new SqlQuery(DB, "SEL_STOCKLOCATIONXPRODUCT");

                    IDataParameter parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = "11001";
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = RESULT;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1000;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = RESULT_MSG;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                    parameter.ParameterName = "P_CUR";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = data;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_SL_ID";
                    parameter.Direction = ParameterDirection.Input;
                    // SL_ID has to pass the validator to reach this point, but it is still bound
                    // through the same ContainsKey pattern as the optional product filter that
                    // follows.
                    if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PRD_ID";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    query.Parameters.AddRange(parameters);
                    // Paged execution with the caller's page and row count, neither of which is
                    // checked here.
                    data = query.ExecuteDataTableProc(pPage, pRowCount);
                    result.ReturnObject = data;

                    if (query.Parameters[1].Value.ToString() == "1")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());


                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Unpaged counterpart of the paged GetStockLocationsXProduct: same validator, procedure
        /// and inputs. Outputs get no preset values and the status is Int32. The complete table is
        /// returned before the status check.
        /// </summary>
        public static OperationResult GetStockLocationsXProduct(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // CC_ID and SL_ID are required by this validator, although only SL_ID and PRD_ID
                // are bound below.
                ValidateGetStockLocationByProduct(pValues, result);

                if (result.IsValid)
                {
                    SqlQuery query = new SqlQuery(DB, "SEL_STOCKLOCATIONXPRODUCT");

                    IDataParameter parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = "11001";
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Int32;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1000;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                    parameter.ParameterName = "P_CUR";
                    parameter.Direction = ParameterDirection.Output;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_SL_ID";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PRD_ID";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                        parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                    else
                        parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    query.Parameters.AddRange(parameters);
                    // The unpaged result is stored directly; there is no local copy.
                    result.ReturnObject = query.ExecuteDataTableProc();

                    if (query.Parameters[1].Value.ToString() == "1")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Reads WSTM_SEL_STOCKLEVELBYLOCATION without paging, using location, product and
        /// product-type ids as optional filters. No validator runs, so an empty pValues sends three
        /// DBNull filters. The returned DataTable is stored before the status check, and only a
        /// status of "1" adds an error.
        /// </summary>
        public static OperationResult GetStockLevelByLocation(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int RESULT = 0;
            string RESULT_MSG = string.Empty;
            DataTable data = null;
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Runs on a DataBase opened from pConnInfo; no caller transaction is involved.
                SqlQuery query = new SqlQuery(DB, "WSTM_SEL_STOCKLEVELBYLOCATION");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = RESULT_MSG;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                // Location and product come from the StockTd key set. Each is converted when
                // present and sent as DBNull otherwise.
                if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRDT_ID";
                parameter.Direction = ParameterDirection.Input;
                // This key comes from ProductsTd, not StockTd. A caller must use the products key
                // name, or the filter is silently sent as DBNull.
                if (pValues.ContainsKey(DataObjectTables.ProductsTd._PRDT_ID))
                    parameter.Value = pValues[DataObjectTables.ProductsTd._PRDT_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // Unpaged execution. The table is kept in data and then placed in ReturnObject.
                data = query.ExecuteDataTableProc();

                result.ReturnObject = data;

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Calls the same procedure as GetStockLevelByLocation, with the same three optional
        /// filters in the same order. It differs only in passing the version as an integer, leaving
        /// the outputs without preset values and assigning the table directly to ReturnObject. It
        /// has the same "1"-only error rule.
        /// </summary>
        public static OperationResult GetStockLevel(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            DataBase DB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(DB, "WSTM_SEL_STOCKLEVELBYLOCATION");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // Integer version, where GetStockLevelByLocation passes the same value as a
                // string.
                parameter.Value = 11001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_SL_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._SL_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._SL_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(DataObjectTables.StockTd._PRD_ID))
                    parameter.Value = pValues[DataObjectTables.StockTd._PRD_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PRDT_ID";
                parameter.Direction = ParameterDirection.Input;
                // The product-type filter again uses the ProductsTd key, so a StockTd-named entry
                // would not be picked up.
                if (pValues.ContainsKey(DataObjectTables.ProductsTd._PRDT_ID))
                    parameter.Value = pValues[DataObjectTables.ProductsTd._PRDT_ID].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // The table is stored before the status is read, so it is present even on the
                // error branch.
                result.ReturnObject = query.ExecuteDataTableProc();

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Asks WSTM_GET_QTYAVAILBUREAU for an available quantity and returns it as a string in
        /// ReturnObject. It uses a DataBase supplied by the caller instead of opening one, so the
        /// caller decides which connection or session is used. All four ids arrive as strings. Any
        /// status other than "0" adds the procedure's message as an error and leaves ReturnObject
        /// unassigned.
        /// </summary>
        public static OperationResult GetQtyAvailBureau(DataBase pDataBase, string pPRD_ID, string pCD_ID, string pCTY_ID, string pRPCB_ID)
        {
            // The caller's DataBase is used as given; this method does not create or open one.
            DataBase DB = pDataBase;
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                SqlQuery query = new SqlQuery(DB, "WSTM_GET_QTYAVAILBUREAU");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_PRD_ID";
                parameter.Direction = ParameterDirection.Input;
                // The string ids are assigned as they are to Int32 parameters, with no parsing in
                // this method. Any conversion happens in the provider at execution, and an
                // exception it raises is stored by the catch.
                parameter.Value = pPRD_ID;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_CD_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pCD_ID;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_CTY_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pCTY_ID;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RPCB_ID";
                parameter.Direction = ParameterDirection.Input;
                // Fourth and last input, at index 6, followed by the quantity output at index 7.
                parameter.Value = pRPCB_ID;
                parameters.Add(parameter);
               
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                // Output at index 7, the position read back on success. Adding or reordering
                // parameters ahead of it would change which value is returned.
                parameter.ParameterName = "P_QTY_AVAILBUREAU";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // Non-query execution. The quantity comes back only through the output parameter.
                query.ExecuteNonQueryProc();

                // Worked example: status "0" and P_QTY_AVAILBUREAU 42 give ReturnObject "42". A
                // DBNull quantity would give an empty string. Status "1" instead adds the message,
                // and no quantity is returned.
                if (query.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
                else
                    result.ReturnObject = query.Parameters[7].Value.ToString();
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Fetches the WSTM_SEL_QTYPRINTQUEUE result with no filters. Unlike the other readers, it
        /// creates its DataBase inside the try block, so a connection failure is stored in
        /// OperationException rather than thrown. It also treats any status other than "0" as an
        /// error, while keeping the table in ReturnObject.
        /// </summary>
        public static OperationResult GetQtyPrintQueue(ConnectionInfo pConnInfo)
        {
            DataBase DataB;
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();

            try
            {
                // Opened inside try, so an exception from CreateDatabase is wrapped like any other
                // failure.
                DataB = Instance.CreateDatabase(pConnInfo);

                SqlQuery query = new SqlQuery(DataB, "WSTM_SEL_QTYPRINTQUEUE");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 11001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                // Only the cursor follows the three standard parameters, at index 3. The procedure
                // receives no inputs beyond the version.
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // The unpaged table is assigned before the status is examined, so it is present
                // even when an error is added.
                result.ReturnObject = query.ExecuteDataTableProc();

                // The stricter test used by the write methods: "1", "2" or a DBNull status all add
                // P_RESULT_MSG as an error.
                if (query.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // A wrapped exception leaves ReturnObject unset if it happens before execution
                // returns.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        #endregion
    }
}
