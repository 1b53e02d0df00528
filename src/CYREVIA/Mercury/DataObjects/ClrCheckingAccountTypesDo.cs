/*
 * Adds and changes rows of the ClrCheckingAccountTypesTd table on either an Oracle database or,
 * for every other DataBaseType, a SqlClient database, choosing per call from the transaction.
 * Insert calls a stored procedure. It builds typed parameters in a fixed order, runs the procedure
 * inside the caller's transaction, and reads the status and the new id back from the output
 * parameters by position. Update instead builds an UpdateCommand from whichever fields the caller
 * supplies. Both methods catch every exception and store it on the returned OperationResult, so
 * callers must inspect that result rather than wait for a throw.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using System.Data;
    using System.Data.OracleClient;
    using System.Data.SqlClient;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    using CYREVIA.Framework.DataBase;

    public static class ClrCheckingAccountTypesDo
    {
        #region Metodos..
        /// <summary>
        /// Incluir 'ClrCheckingAccountTypesDo'
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // The result object is created before anything else, so an early return or a caught
            // exception still hands back an OperationResult tagged with this table and class name.
            var lOPR = new OperationResult(ClrCheckingAccountTypesTd.TableName, "ClrCheckingAccountTypesDo");
            IDataParameter lParameter;
            var lParameters = new List<IDataParameter>();
            SqlQuery lProc = null;

            // If the freshly built result already reports itself invalid, nothing is sent to the
            // database and that result is returned unchanged.
            if (!lOPR.IsValid)
                return lOPR;

            try
            {
                // Oracle calls the procedure by its bare name, while every other database type
                // calls it with the MERCURY schema prefix.
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    lProc = new SqlQuery(pTransaction, "INS_CLRCHECKINGACCOUNTTYPES");                
                else
                    lProc = new SqlQuery(pTransaction, "MERCURY.INS_CLRCHECKINGACCOUNTTYPES");                


                // Every parameter follows one pattern: cast to OracleParameter or SqlParameter to
                // set the provider type. A provider object of the other class makes the cast throw
                // InvalidCastException, which ends up in the catch below.
                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                // The same fixed version value goes out as the first input on every call.
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "10001";
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                // This is the status output. Because it is added second, it is read back as
                // Parameters[1] after execution.
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.VarChar;
                    ((SqlParameter)lParameter).Size = 200;
                }
                // Variable-length output parameters need a nonzero Size in ADO.NET, so 200 is the
                // longest message the procedure can return here.
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                // The id is an output, not an input. The procedure assigns it, and a successful
                // call reads it back as Parameters[3].
                lParameter.ParameterName = "P_CLRCAT_ID";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 20;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.VarChar;
                    ((SqlParameter)lParameter).Size = 20;
                }
                lParameter.ParameterName = "P_CLRCAT_DESC";
                lParameter.Direction = ParameterDirection.Input;
                // Values are looked up in pValues by the table definition's fields. If a stored
                // value is null, calling ToString on it throws, and the catch turns that into an
                // OperationException.
                lParameter.Value = pValues[ClrCheckingAccountTypesTd._CLRCAT_DESC].ToString();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    ((OracleParameter)lParameter).Size = 1;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Char;
                    ((SqlParameter)lParameter).Size = 1;
                }
                lParameter.ParameterName = "P_CLRCAT_DEBITCREDIT";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT].ToString();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    ((OracleParameter)lParameter).Size = 1;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Char;
                    ((SqlParameter)lParameter).Size = 1;
                }
                lParameter.ParameterName = "P_CLRCAT_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCheckingAccountTypesTd._CLRCAT_STATUS].ToString();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.DateTime;
                lParameter.ParameterName = "P_CLRCAT_REGDATE";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCheckingAccountTypesTd._CLRCAT_REGDATE].DBToDateTime();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 20;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.VarChar;
                    ((SqlParameter)lParameter).Size = 20;
                }
                lParameter.ParameterName = "P_CLRCAT_REGUSER";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCheckingAccountTypesTd._CLRCAT_REGUSER].ToString();
                lParameters.Add(lParameter);



                // All parameters are attached in one step, so the order of the Add calls above
                // fixes the indexes 1, 2 and 3 used after execution.
                lProc.Parameters.AddRange(lParameters);
                lProc.ExecuteNonQueryProc();

                // For example, a returned status of 0 stores the generated id in ReturnObject. Any
                // other status, such as 1, adds the P_RESULT_MSG text as an error and leaves
                // ReturnObject unassigned.
                if (lProc.Parameters[1].Value.ToString() != "0")
                    lOPR.AddErrorMessage(lProc.Parameters[2].Value.ToString());
                else
                    lOPR.ReturnObject = lProc.Parameters[3].Value;
            
            
            }
            catch (Exception e)
            {
                // No failure is rethrown, whether it comes from a cast, a null value or the
                // database. The caller sees it only through OperationException.
                lOPR.OperationException = new SerializableException(e);
            }

            return lOPR;                        
        }
        /// <summary>
        /// Atualizar 'ClrCheckingAccountTypesDo'
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lOPR = new OperationResult(ClrCheckingAccountTypesTd.TableName, "ClrCheckingAccountTypesDo");

            if (!lOPR.IsValid)
                return lOPR;

            try
            {
                UpdateCommand lCmd = new UpdateCommand(ClrCheckingAccountTypesTd.TableName);

                // The WHERE text uses the id column's name twice: once as the column and once
                // after the << marker. Key values added to Conditions below go in under the same
                // field names.
                lCmd.Condition = String.Format(" WHERE {0} = <<{0} ", ClrCheckingAccountTypesTd._CLRCAT_ID.Name);

                foreach (DataField lField in pValues.Keys)
                {
                    // Key fields go only into Conditions, never into the SET list, so this method
                    // cannot change a row's key. Fields found in neither PKFields nor TableFields
                    // are skipped.
                    if(ClrCheckingAccountTypesTd.PKFields.Contains(lField))
                        { lCmd.Conditions.Add(lField.Name, pValues[lField], (ItemType)(int)lField.DBType); }
                    else if (ClrCheckingAccountTypesTd.TableFields.Contains(lField))
                        { lCmd.Fields.Add(lField.Name, pValues[lField], (ItemType) (int) lField.DBType); }

                }                
                lOPR.Trace("ClrCheckingAccountTypesDo: Executando o Update");
                // The command runs in the caller's transaction, and nothing here checks how many
                // rows it changed.
                lCmd.Execute(pTransaction);
            }
            catch (Exception e)
            {
                lOPR.OperationException = new SerializableException(e);
            }

            // Unlike Insert, Update sets no ReturnObject and adds no error messages of its own. A
            // failure inside the try shows only as OperationException.
            return lOPR;
        }
        #endregion
    }
}
