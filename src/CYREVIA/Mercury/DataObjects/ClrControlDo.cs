/*
 * Builds stored-procedure calls and one generic update for the table named by
 * ClrControlTd.TableName, returning each outcome in an OperationResult instead of throwing. Insert
 * and the three process methods follow one pattern: they pick a procedure name by database type,
 * build a fixed-order parameter list (version, result code, result message, id, then data), run
 * it, and read the outputs back by position. Update builds an UpdateCommand from whichever fields
 * the caller supplied. All methods run on the caller's Transaction, so committing or rolling back
 * stays with the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.SqlClient;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Stateless helper: every method builds its own command and result, so calls share nothing but
	/// the Transaction passed in.
	/// </summary>
	public static class ClrControlDo
    {
        /// <summary>
        /// Calls the insert procedure with the period, dates, status and registering user from
        /// pValues; on success ReturnObject holds the value the procedure writes to P_CLRC_ID.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
            // The result is created before any database work so that a validation failure or a
            // caught exception can still be returned to the caller.
            OperationResult result = new OperationResult(ClrControlTd.TableName, "ClrControlDo");
 		    
            // One parameter variable is reused for each entry; every block creates a fresh
            // parameter before setting it, so no settings carry over.
            IDataParameter param;
            // Parameters are collected here and attached in one AddRange call, so the list order
            // is the order the reads by index further down depend on.
            List<IDataParameter> Parameters = new List<IDataParameter>();
            SqlQuery cmdSql = null;

            // If the result is not valid at creation, no command is built and the result comes
            // back unchanged.
            if (result.IsValid)
            {
                // Any failure below, including a cast to the wrong provider parameter type, is
                // stored on the result rather than thrown to the caller.
                try
                {
                    // Oracle resolves the procedure by its bare name; other databases get the
                    // MERCURY schema prefix.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        cmdSql = new SqlQuery(pTransaction, "INS_CLRCONTROL");
                    else
                        cmdSql = new SqlQuery(pTransaction, "MERCURY.INS_CLRCONTROL");

                    // CreateParameter must return an OracleParameter on Oracle and a SqlParameter
                    // otherwise, or the casts below throw and end up in OperationException.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    // Every procedure call in this class sends the same version value as its first
                    // parameter.
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "10001";
                    Parameters.Add(param);

                    // P_RESULT must stay at position 1, because it is read back by index after
                    // execution.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    // Initial values on output parameters only give them a defined value before
                    // the call; the procedure overwrites them.
                    param.Value = 0;
                    Parameters.Add(param);

                    // Output strings need an explicit Size so the provider can reserve room for
                    // them; a message here can hold up to 200 characters.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 200;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 200;
                    }
                    // P_RESULT_MSG must stay at position 2; its text becomes the error message
                    // when P_RESULT is not zero.
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = String.Empty;
                    Parameters.Add(param);

                    // P_CLRC_ID is an output at position 3 and is the value returned to the caller
                    // on success.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_CLRC_ID";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    Parameters.Add(param);
                    

                    // The data parameters start at position 4; their order only has to match what
                    // the procedure expects, since nothing reads them by index.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 20;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 20;
                    }
                    param.ParameterName = "P_CLRC_PERIOD";
                    param.Direction = ParameterDirection.Input;
                    // The period is sent as its string form, up to 20 characters.
                    param.Value = pValues[ClrControlTd._CLRC_PERIOD].ToString();
                    Parameters.Add(param);



                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.DateTime;
                    param.ParameterName = "P_CLRC_STARTDATE";
                    param.Direction = ParameterDirection.Input;
                    // The date fields are converted with DBToDateTime before binding, as are the
                    // end date and registration date below.
                    param.Value = pValues[ClrControlTd._CLRC_STARTDATE].DBToDateTime();
                    Parameters.Add(param);


                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.DateTime;
                    param.ParameterName = "P_CLRC_ENDDATE";
                    param.Direction = ParameterDirection.Input;
                    param.Value = pValues[ClrControlTd._CLRC_ENDDATE].DBToDateTime();
                    Parameters.Add(param);


                    // Status is bound as a single character.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.Char;
                        ((OracleParameter)param).Size = 1;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Char;
                        ((SqlParameter)param).Size = 1;
                    }
                    param.ParameterName = "P_CLRC_STATUS";
                    param.Direction = ParameterDirection.Input;
                    // Only the string form of the status value is sent.
                    param.Value = pValues[ClrControlTd._CLRC_STATUS].ToString();
                    Parameters.Add(param);


                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.DateTime;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.DateTime;
                    param.ParameterName = "P_CLRC_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    param.Value = pValues[ClrControlTd._CLRC_REGDATE].DBToDateTime();
                    Parameters.Add(param);


                    // The registering user is bound as text of up to 20 characters.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 20;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 20;
                    }
                    param.ParameterName = "P_CLRC_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    param.Value = pValues[ClrControlTd._CLRC_REGUSER].ToString();
                    Parameters.Add(param);



                    // Parameters are attached only after the whole list is built, so the positions
                    // 0 to 3 used below hold version, result, message and id.
                    cmdSql.Parameters.AddRange(Parameters);
                    cmdSql.ExecuteNonQueryProc();

                    // The result code is compared as text: "0" is success and any other value
                    // records P_RESULT_MSG as an error. For example, a code of 5 adds the message,
                    // and ReturnObject stays unset.
                    if (cmdSql.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(cmdSql.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = cmdSql.Parameters[3].Value;
                }
                catch (Exception exc)
                {
                    // The exception is wrapped so the result can carry it across a serialization
                    // boundary; the caller must check OperationException, because nothing is
                    // rethrown.
                    result.OperationException = new SerializableException(exc);
                }
            }

			// The same result object is returned on every path: success, procedure error,
			// exception or failed validation.
			return result;
        }

        /// <summary>
        /// Updates one row through a generic UpdateCommand rather than a procedure, so the same
        /// code runs on Oracle and on other databases without a name or type switch.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Note the parameter order here: the Transaction comes first, unlike the other
            // methods.
            OperationResult result = new OperationResult(ClrControlTd.TableName, "ClrControlDo");

            if (result.IsValid)
            {
                try
                {
                    // The command targets the same table name used to label the OperationResult.
                    UpdateCommand cmd = new UpdateCommand(ClrControlTd.TableName);
                    // Produces a condition such as " WHERE N = <<N " when the id field's name is
                    // N; the <<N placeholder names the value that the Conditions entries below
                    // supply.
                    cmd.Condition = string.Format(" WHERE {0} = <<{0} ", ClrControlTd._CLRC_ID.Name);

                    // Only the fields the caller put in pValues are used, so columns left out keep
                    // their stored values.
                    foreach (DataField df in pValues.Keys)
                    {
                        // Primary-key fields are tested first, so a key is only ever a condition
                        // and never one of the columns being set.
                        if (ClrControlTd.PKFields.Contains(df))
                        {
                            // The field's DBType is cast to ItemType so the command can bind the
                            // value with the matching type.
                            cmd.Conditions.Add(df.Name, pValues[df], (ItemType)df.DBType);
                        }
                        else if (ClrControlTd.TableFields.Contains(df))
                        {
                            // Fields that belong to the table but not to the key become SET
                            // columns; keys of pValues that are in neither list are skipped
                            // silently.
                            cmd.Fields.Add(df.Name, pValues[df], (ItemType)df.DBType);
                        }
                    }

                    // The trace entry is written before execution, so it appears even when the
                    // update then fails.
                    result.Trace("ClrControlDo: Executando o Update");

                    // Any failure here is stored on the result like in the other methods; the
                    // number of affected rows is not checked.
                    cmd.Execute(pTransaction);
                }
                catch (Exception exc)
                {
                    // Wrapped and stored, not rethrown; callers must inspect OperationException.
                    result.OperationException = new SerializableException(exc);
                }
            }

            // On success ReturnObject is left unset; the caller only gets the status and any trace
            // or error.
            return result;
        }

        /// <summary>
        /// Runs the open procedure for an existing control record, identified by its id in pValues,
        /// and records the user who runs it.
        /// </summary>
        public static OperationResult ClrOpenProcess(DataFieldCollection pValues, Transaction pTransaction)
        {
            // As in Insert, the result is created before the database work so it is returned on
            // every path.
            OperationResult result = new OperationResult(ClrControlTd.TableName, "ClrControlDo");

            IDataParameter param;
            List<IDataParameter> Parameters = new List<IDataParameter>();
            SqlQuery cmdSql = null;

            if (result.IsValid)
            {
                try
                {
                    // The procedure name is chosen the same way as in Insert: bare on Oracle,
                    // MERCURY-prefixed elsewhere.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        cmdSql = new SqlQuery(pTransaction, "WADM_CLROPENPROCESS");
                    else
                        cmdSql = new SqlQuery(pTransaction, "MERCURY.WADM_CLROPENPROCESS");

                    // The version, result code and message parameters match Insert's in type,
                    // order and position, so the index reads below work the same way.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "10001";
                    Parameters.Add(param);

                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    Parameters.Add(param);

                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 200;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 200;
                    }
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = String.Empty;
                    Parameters.Add(param);

                    // Unlike Insert, P_CLRC_ID is an input here, carrying the id of the record to
                    // open.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_CLRC_ID";
                    param.Direction = ParameterDirection.Input;
                    // The id is converted with DBToDecimal before binding.
                    param.Value = pValues[ClrControlTd._CLRC_ID].DBToDecimal();
                    Parameters.Add(param);

                    // The registering user is sent with the same 20-character limit as in Insert.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 20;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 20;
                    }
                    param.ParameterName = "P_CLRC_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    param.Value = pValues[ClrControlTd._CLRC_REGUSER].ToString();
                    Parameters.Add(param);


                    // Positions after AddRange: 0 version, 1 result code, 2 message, 3 the input
                    // id, 4 the user.
                    cmdSql.Parameters.AddRange(Parameters);
                    cmdSql.ExecuteNonQueryProc();

                    // A result code of "0" means success; any other value adds P_RESULT_MSG as an
                    // error.
                    if (cmdSql.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(cmdSql.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = cmdSql.Parameters[3].Value;

                }
                catch (Exception exc)
                {
                    // Exceptions are kept on the result, as in Insert.
                    result.OperationException = new SerializableException(exc);
                }
            }
            // Callers must check both the error messages and OperationException to tell success
            // from failure.
            return result;
        }

        /// <summary>
        /// Runs the partial-close procedure for the record whose id is in pValues; this procedure
        /// takes no user parameter.
        /// </summary>
        public static OperationResult ClrPartialCloseProcess(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Built first so the method can always return a result object.
            OperationResult result = new OperationResult(ClrControlTd.TableName, "ClrControlDo");

            IDataParameter param;
            List<IDataParameter> Parameters = new List<IDataParameter>();
            SqlQuery cmdSql = null;

            if (result.IsValid)
            {
                try
                {
                    // Same naming rule as the other procedures: bare on Oracle, MERCURY-prefixed
                    // elsewhere.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        cmdSql = new SqlQuery(pTransaction, "WADM_CLRPARTIALCLOSEPROCESS");
                    else
                        cmdSql = new SqlQuery(pTransaction, "MERCURY.WADM_CLRPARTIALCLOSEPROCESS");

                    // The first three parameters follow the shared layout of version, result code
                    // and message.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "10001";
                    Parameters.Add(param);

                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    Parameters.Add(param);

                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 200;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 200;
                    }
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = String.Empty;
                    Parameters.Add(param);

                    // On SQL Server this id is declared as Decimal; the other methods declare it
                    // as Int.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Decimal;
                    param.ParameterName = "P_CLRC_ID";
                    param.Direction = ParameterDirection.Input;
                    // The id comes from pValues through DBToDecimal.
                    param.Value = pValues[ClrControlTd._CLRC_ID].DBToDecimal();
                    Parameters.Add(param);


                    // With only four parameters, position 3 is the input id.
                    cmdSql.Parameters.AddRange(Parameters);
                    cmdSql.ExecuteNonQueryProc();

                    // Success is a result code of "0"; ReturnObject is then taken from position 3,
                    // which in this call is the id input.
                    if (cmdSql.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(cmdSql.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = cmdSql.Parameters[3].Value;

                }
                catch (Exception exc)
                {
                    // The exception is stored on the result and not rethrown.
                    result.OperationException = new SerializableException(exc);
                }
            }
            // The caller inspects this result to decide whether to commit the transaction.
            return result;
        }


        /// <summary>
        /// Runs the final-close procedure for the record whose id is in pValues, with the same
        /// parameter layout as the partial close.
        /// </summary>
        public static OperationResult ClrFinalCloseProcess(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Created up front so the method can return a result on every path.
            OperationResult result = new OperationResult(ClrControlTd.TableName, "ClrControlDo");

            IDataParameter param;
            List<IDataParameter> Parameters = new List<IDataParameter>();
            SqlQuery cmdSql = null;

            if (result.IsValid)
            {
                try
                {
                    // Same naming rule: the schema prefix is added only for non-Oracle databases.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        cmdSql = new SqlQuery(pTransaction, "WADM_CLRFINALCLOSEPROCESS");
                    else
                        cmdSql = new SqlQuery(pTransaction, "MERCURY.WADM_CLRFINALCLOSEPROCESS");

                    // The version, result code and message parameters follow the layout shared by
                    // every procedure in this class.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "10001";
                    Parameters.Add(param);

                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    Parameters.Add(param);

                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        ((OracleParameter)param).OracleType = OracleType.VarChar;
                        ((OracleParameter)param).Size = 200;
                    }
                    else
                    {
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.VarChar;
                        ((SqlParameter)param).Size = 200;
                    }
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = String.Empty;
                    Parameters.Add(param);

                    // The id is declared Int on SQL Server here, as in ClrOpenProcess.
                    param = cmdSql.DataBase.CreateParameter();
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)param).OracleType = OracleType.UInt32;
                    else
                        ((SqlParameter)param).SqlDbType = System.Data.SqlDbType.Int;
                    param.ParameterName = "P_CLRC_ID";
                    param.Direction = ParameterDirection.Input;
                    // The id is read from pValues and converted with DBToDecimal.
                    param.Value = pValues[ClrControlTd._CLRC_ID].DBToDecimal();
                    Parameters.Add(param);


                    // Four parameters in total, so index 3 below refers to this id input.
                    cmdSql.Parameters.AddRange(Parameters);
                    cmdSql.ExecuteNonQueryProc();

                    // A code other than "0" adds the message as an error; otherwise ReturnObject
                    // gets the value at position 3.
                    if (cmdSql.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(cmdSql.Parameters[2].Value.ToString());
                    else
                        result.ReturnObject = cmdSql.Parameters[3].Value;

                }
                catch (Exception exc)
                {
                    // The exception is stored on the result and not thrown.
                    result.OperationException = new SerializableException(exc);
                }
            }
            // As in every method here, the transaction is neither committed nor rolled back; that
            // is left to the caller.
            return result;
        }
        
    }
}
