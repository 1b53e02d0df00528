/*
 * Maintains use restriction groups through stored procedures, and validation points through
 * generated insert and update commands. Each procedure call builds a parameter list in a fixed
 * order: a version input, the P_RESULT code and P_RESULT_MSG text as outputs, then the entity's
 * values. After execution it reads the code, the message and the id back by position. Insert and
 * Update run inside a caller's transaction, while the two List overloads open a database from
 * connection info and return the rows of an output cursor, one filtered and paged, the other by a
 * single id. ValidationPointDo follows the sequence-then-insert pattern keyed on _VPT_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UseRestrictionGroupsDo
    {
        /// <summary>
        /// Calls INS_USERESTRICTIONGROUPS. On success ReturnObject is the new group id the
        /// procedure writes to P_URG_ID; otherwise the procedure's message is added as an error.
        /// Description, status, registration date and registration user must all be present in
        /// pValues, since each is read without a ContainsKey check.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(UseRestrictionGroupsTd.TableName, "UseRestrictionGroupsDo");
            IDataParameter parameter;
            List<IDataParameter> parList = new List<IDataParameter>();
            SqlQuery query = null;

            if (result.IsValid)
            {
                try
                {

                    //Create Procedure
                    query = new SqlQuery(pTransaction, "INS_USERESTRICTIONGROUPS");

                    //Create General parameters
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    // The version is given as a string though the parameter is typed UInt32. The
                    // same value is sent by each of the four procedure calls in this file.
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = "11001";
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    // P_RESULT is the procedure's status code. The check after execution treats
                    // any value other than 0 as failure.
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 200;
                    // Size bounds the returned message text at 200 for this output parameter.
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = String.Empty;
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    // P_URG_ID is an output here, so the procedure supplies the new id. It must
                    // stay the fourth parameter because it is read back as Parameters[3].
                    parameter.ParameterName = "P_URG_ID";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_URG_DESC";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_DESC].ToString();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Char;
                    parameter.ParameterName = "P_URG_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_STATUS].ToString();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_URG_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_REGDATE].DBToDateTime();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_URG_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_REGUSER].ToString();
                    parList.Add(parameter);

                    // AddRange keeps the list order, and status, message and id are read below as
                    // Parameters[1], [2] and [3]. Adding, removing or reordering any of the first
                    // four entries therefore changes which value is read.
                    query.Parameters.AddRange(parList);
                    query.ExecuteNonQueryProc();

                    // The code is compared as text. For example, a P_RESULT of 0 gives "0" and the
                    // id is returned, while 1 or any other number reports P_RESULT_MSG instead.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;

                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }

        /// <summary>
        /// Calls UPD_USERESTRICTIONGROUPS with the same leading parameters as Insert, but P_URG_ID
        /// is an input, so on success ReturnObject is the id value that was sent. Only the
        /// description is optional. Id, status, registration date, registration user and
        /// _FL_UPDONLYSTATUS must all be in pValues.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult(UseRestrictionGroupsTd.TableName, "UseRestrictionGroupsDo");
            IDataParameter parameter;
            List<IDataParameter> parList = new List<IDataParameter>();
            SqlQuery query = null;

            if (result.IsValid)
            {
                try
                {

                    //Create Procedure
                    query = new SqlQuery(pTransaction, "UPD_USERESTRICTIONGROUPS");

                    //Create General parameters
                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = "11001";
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = 0;
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = String.Empty;
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_URG_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_ID].DBToDecimal();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_URG_DESC";
                    parameter.Direction = ParameterDirection.Input;
                    // A missing description is passed as DBNull, so the procedure receives a
                    // database NULL for it rather than an empty string.
                    if (pValues.ContainsKey(UseRestrictionGroupsTd._URG_DESC))
                        parameter.Value = pValues[UseRestrictionGroupsTd._URG_DESC].ToString();
                    else
                        parameter.Value = System.DBNull.Value;
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Char;
                    parameter.ParameterName = "P_URG_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_STATUS].ToString();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_URG_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_REGDATE].DBToDateTime();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_URG_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._URG_REGUSER].ToString();
                    parList.Add(parameter);

                    parameter = query.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Int32;
                    // The flag's stored value is sent in string form to a parameter typed Int32.
                    parameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pValues[UseRestrictionGroupsTd._FL_UPDONLYSTATUS].ToString();
                    parList.Add(parameter);

                    query.Parameters.AddRange(parList);
                    query.ExecuteNonQueryProc();

                    // This is the same positional read as Insert: a nonzero status reports the
                    // message. Otherwise Parameters[3] holds the P_URG_ID input, so the caller
                    // gets back its own id.
                    if (query.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(query.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = query.Parameters[3].Value;

                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }

        /// <summary>
        /// Filtered, paged listing. Each of _URG_ID, _URG_DESC and _URG_STATUS that is present in
        /// pFieldValues becomes a filter, and any that is absent is sent as DBNull. pPage and
        /// pRowCount are passed to ExecuteDataTableProc. The method takes no Transaction; its
        /// database is created from pConnInfo.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parList = new List<IDataParameter>();
            Data data = null;
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery query = new SqlQuery(database, "WADM_SEL_USERESTRICTIONGROUPS");

                //Create General parameters
                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = String.Empty;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_URG_ID";
                parameter.Direction = ParameterDirection.Input;
                // For example, a collection holding only _URG_STATUS sends DBNull for both id and
                // description and filters on status alone.
                if (pFieldValues.ContainsKey(UseRestrictionGroupsTd._URG_ID))
                    parameter.Value = pFieldValues[UseRestrictionGroupsTd._URG_ID].DBToDecimal();
                else
                    parameter.Value = System.DBNull.Value;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_URG_DESC";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UseRestrictionGroupsTd._URG_DESC))
                    parameter.Value = pFieldValues[UseRestrictionGroupsTd._URG_DESC].ToString();
                else
                    parameter.Value = System.DBNull.Value;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_URG_STATUS";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UseRestrictionGroupsTd._URG_STATUS))
                    parameter.Value = pFieldValues[UseRestrictionGroupsTd._URG_STATUS].ToString();
                else
                    parameter.Value = System.DBNull.Value;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parList.Add(parameter);

                query.Parameters.AddRange(parList);

                data = query.ExecuteDataTableProc(pPage, pRowCount);

                // ReturnObject is set before the status check, so a result carrying an error
                // message can still carry the returned data.
                result.ReturnObject = data;

                // Only a status of exactly "1" is treated as an error here, unlike Insert and
                // Update, which treat any nonzero value as failure. A status of 2, for example,
                // adds no message.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }

            return result;
        }

        /// <summary>
        /// Single-id lookup on the same procedure. pURG_ID is the only filter, description and
        /// status are sent as DBNull, and ExecuteDataTableProc is called without paging arguments.
        /// ReturnObject is a DataTable here rather than the Data object of the paged overload.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, int pURG_ID)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parList = new List<IDataParameter>();
            DataTable data = null;
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery query = new SqlQuery(database, "WADM_SEL_USERESTRICTIONGROUPS");

                //Create General parameters
                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "11001";
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = String.Empty;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_URG_ID";
                parameter.Direction = ParameterDirection.Input;
                // The int is passed directly here, while the paged overload converts the stored
                // value with DBToDecimal.
                parameter.Value = pURG_ID;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_URG_DESC";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_URG_STATUS";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = DBNull.Value;
                parList.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = data;
                parList.Add(parameter);

                query.Parameters.AddRange(parList);

                data = query.ExecuteDataTableProc();

                result.ReturnObject = data;

                // As in the paged overload, only status "1" adds the message, and the table is
                // returned either way.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }

            return result;
        }
    }

    /// <summary>
    /// Neither method runs a validation step before its IsValid check, so that check sees a freshly
    /// constructed result.
    /// </summary>
    public static class ValidationPointDo
    {
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult(ValidationPointTd.TableName, "ValidationPointDo");
            InsertCommand command;

            if (result.IsValid)
            {
                try
                {
                    command = new InsertCommand(ValidationPointTd.TableName);

                    result.Trace("ValidationPointDo: Pegando Sequence");
                    // The id comes from the sequence through pConnInfo, not the transaction. It is
                    // added to the caller's pValues before fields are copied, so it reaches the
                    // insert only through the TableFields filter below.
                    decimal _VPT_ID = DataBaseSequence.GetNext(pConnInfo, ValidationPointTd.SequenceName);
                    result.Trace("ValidationPointDo: Adicionando campos ao objeto de insert");
                    pValues.Add(ValidationPointTd._VPT_ID, _VPT_ID);

                    foreach (DataField field in pValues.Keys)
                        if (ValidationPointTd.TableFields.Contains(field))
                            command.Fields.Add(field.Name, pValues[field]);

                    result.Trace("ValidationPointDo: Executando o Insert");
                    command.Execute(pTransaction);

                    // The generated id is returned as a decimal, while Update returns the id as a
                    // string.
                    result.ReturnObject = _VPT_ID;
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult(ValidationPointTd.TableName, "ValidationPointDo");
            UpdateCommand command;

            if (result.IsValid)
            {
                try
                {
                    command = new UpdateCommand(ValidationPointTd.TableName);
                    // Rows are matched only on _VPT_ID. Key fields go to Conditions through the
                    // else-if below and are never placed in Fields.
                    command.Condition = string.Format(" WHERE {0} = <<{0} ", ValidationPointTd._VPT_ID.Name);

                    foreach (DataField field in pValues.Keys)
                        if (ValidationPointTd.PKFields.Contains(field))
                            command.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else if (ValidationPointTd.TableFields.Contains(field))
                            command.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    result.Trace("ValidationPointDo: Executando o Update");
                    command.Execute(pTransaction);

                    // Update requires _VPT_ID in pValues, since it is read here for the return
                    // value as well as for the condition.
                    result.ReturnObject = pValues[ValidationPointTd._VPT_ID].ToString();
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }
    }
}
