/*
 * Writes rows of the equivalence values table in two ways: Insert runs a stored procedure with
 * typed parameters built for either Oracle or SQL Server, and Update builds an UpdateCommand from
 * whatever fields the caller supplies. Both methods run inside a Transaction the caller passes in.
 * Neither method throws: each catches any exception into the OperationResult it returns. Insert
 * reads the procedure's status, message and new key back from output parameters by position, so
 * the order in which it adds parameters matters.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;
using System.Diagnostics;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
  public static class ClrEquivalenceValuesDo
  {
    #region Insert
    /// <summary>
    /// Runs the insert procedure inside pTransaction. On success, ReturnObject holds the new id
    /// from P_CLREV_ID. When P_RESULT is nonzero, the text of P_RESULT_MSG is added as an error
    /// message instead.
    /// </summary>
    public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
    {
      // The body runs only when this result reports IsValid; otherwise the result is returned
      // without touching the database.
      OperationResult vReturn = new OperationResult(ClrEquivalenceValuesTd.TableName, "ClrEquivalenceValuesDo");

      System.Data.IDataParameter vDataParameter;
      // Parameters are gathered here and attached in one AddRange after all are built. The order
      // they are added fixes the indexes read after execution: 1 is P_RESULT, 2 is P_RESULT_MSG
      // and 3 is P_CLREV_ID.
      List<System.Data.IDataParameter> vParameterCollection = new List<System.Data.IDataParameter>();
      SqlQuery vSqlQuery = null;

      if (vReturn.IsValid)
      {
        try
        {
          // Oracle calls the procedure by its bare name; every other database type gets the
          // MERCURY schema prefix and is handled with SqlClient parameter types.
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            vSqlQuery = new SqlQuery(pTransaction, "INS_CLREQUIVALENCEVALUES");
          else
            vSqlQuery = new SqlQuery(pTransaction, "MERCURY.INS_CLREQUIVALENCEVALUES"); 

          // Every parameter follows the same steps: create it from the query's database, set the
          // provider-specific type (and size for text), then set name, direction and value.
          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.UInt32;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.Int;
          vDataParameter.ParameterName = "P_PROC_VERSION";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
          vDataParameter.Value = "10001";//Versão do código
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.UInt32;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.Int;
          // Output status of the procedure. It must stay second in the list, because it is read
          // back as Parameters[1], where "0" means success.
          vDataParameter.ParameterName = "P_RESULT";
          vDataParameter.Direction = System.Data.ParameterDirection.Output;
          vDataParameter.Value = 0;
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
          {
            ((OracleParameter)vDataParameter).OracleType = OracleType.VarChar;
            ((OracleParameter)vDataParameter).Size = 200;
          }
          else
          {
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.VarChar;
            ((System.Data.SqlClient.SqlParameter)vDataParameter).Size = 200;
          }
          // Output message, sized to 200 characters. It is read as Parameters[2] only when the
          // status is not "0".
          vDataParameter.ParameterName = "P_RESULT_MSG";
          vDataParameter.Direction = System.Data.ParameterDirection.Output;
          vDataParameter.Value = string.Empty;
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.UInt32;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.Int;
          // Output key of the inserted row, preset to 0. It must stay fourth, because on success
          // it is read as Parameters[3] and returned as ReturnObject.
          vDataParameter.ParameterName = "P_CLREV_ID";
          vDataParameter.Direction = System.Data.ParameterDirection.Output;
          vDataParameter.Value = 0;
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.UInt32;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.Int;
          vDataParameter.ParameterName = "P_CLRCG_ID";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
		  // Input values are looked up in pValues by their ClrEquivalenceValuesTd field
		  // definitions, starting with this foreign id.
		  vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLRCG_ID].DBToDecimal();
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
          {
            ((OracleParameter)vDataParameter).OracleType = OracleType.VarChar;
            ((OracleParameter)vDataParameter).Size = 20;
          }
          else
          {
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.VarChar;
            ((System.Data.SqlClient.SqlParameter)vDataParameter).Size = 20;
          }
          vDataParameter.ParameterName = "P_CLREV_DESC";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
          // The description is passed as the string form of the field value, in a 20-character
          // parameter.
          vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLREV_DESC].ToString();
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.DateTime;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.DateTime;
          vDataParameter.ParameterName = "P_CLREV_STARTDATE";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
		  // Start date, converted from the field value with DBToDateTime.
		  vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLREV_STARTDATE].DBToDateTime();
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.Number;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.Decimal;
          vDataParameter.ParameterName = "P_CLREV_PERCENTAGE";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
          // The percentage is passed as its string form, while the parameter is typed Number on
          // Oracle and Decimal elsewhere.
          vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLREV_PERCENTAGE].ToString();
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
          {
            ((OracleParameter)vDataParameter).OracleType = OracleType.Char;
            ((OracleParameter)vDataParameter).Size = 1;
          }
          else
          {
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.Char;
            ((System.Data.SqlClient.SqlParameter)vDataParameter).Size = 1;
          }
          vDataParameter.ParameterName = "P_CLREV_STATUS";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
          // Status goes in a single-character parameter.
          vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLREV_STATUS].ToString();
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            ((OracleParameter)vDataParameter).OracleType = OracleType.DateTime;
          else
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.DateTime;
          vDataParameter.ParameterName = "P_CLREV_REGDATE";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
		  // Registration date, converted with DBToDateTime like the start date.
		  vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLREV_REGDATE].DBToDateTime();
          vParameterCollection.Add(vDataParameter);

          vDataParameter = vSqlQuery.DataBase.CreateParameter();
          if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
          {
            ((OracleParameter)vDataParameter).OracleType = OracleType.VarChar;
            ((OracleParameter)vDataParameter).Size = 20;
          }
          else
          {
            ((System.Data.SqlClient.SqlParameter)vDataParameter).SqlDbType = System.Data.SqlDbType.VarChar;
            ((System.Data.SqlClient.SqlParameter)vDataParameter).Size = 20;
          }
          vDataParameter.ParameterName = "P_CLREV_REGUSER";
          vDataParameter.Direction = System.Data.ParameterDirection.Input;
          // Registering user, passed as text in a 20-character parameter.
          vDataParameter.Value = pValues[ClrEquivalenceValuesTd._CLREV_REGUSER].ToString();
          vParameterCollection.Add(vDataParameter);

          // All parameters are attached together here, so nothing reaches the query until the full
          // list is built.
          vSqlQuery.Parameters.AddRange(vParameterCollection);
          vSqlQuery.ExecuteNonQueryProc();

          // The status is compared as text, so a returned value of 0 of any numeric type still
          // counts as success.
          if (vSqlQuery.Parameters[1].Value.ToString() != "0")
            vReturn.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
          else
            vReturn.ReturnObject = vSqlQuery.Parameters[3].Value;
        }
        catch (Exception e)
        {
          // The exception is wrapped and stored rather than rethrown. Callers must check
          // OperationException as well as the error messages.
          vReturn.OperationException = new SerializableException(e);
        }
      }
      return vReturn;
    }
    #endregion

    #region Update
    /// <summary>
    /// Updates one row, picked by its primary key, inside the caller's transaction. Unlike Insert,
    /// this takes the transaction first and sets no ReturnObject.
    /// </summary>
    public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
    {
      UpdateCommand vCommand;

      OperationResult vReturn = new OperationResult(TableDefinitions.ClrEquivalenceValuesTd.TableName, "ClrEquivalenceValuesDo");

      if (vReturn.IsValid)
      {
        try
        {
          vCommand = new UpdateCommand(ClrEquivalenceValuesTd.TableName);

          // The condition names the CLREV_ID column with a <<-prefixed placeholder of the same
          // name; the key value itself is added to Conditions in the loop below.
          vCommand.Condition = string.Format(" WHERE {0} = <<{0} ", ClrEquivalenceValuesTd._CLREV_ID.Name);

          // Each field in pValues is sorted: primary-key fields become conditions, other table
          // fields become SET values, and fields of neither kind are skipped. For example, pValues
          // holding CLREV_ID and CLREV_STATUS updates only the status of the row with that id.
          foreach (DataField vDataField in pValues.Keys)
          {
            if (TableDefinitions.ClrEquivalenceValuesTd.PKFields.Contains(vDataField))
              vCommand.Conditions.Add(vDataField.Name, pValues[vDataField], (ItemType)vDataField.DBType);
            else if (TableDefinitions.ClrEquivalenceValuesTd.TableFields.Contains(vDataField))
              vCommand.Fields.Add(vDataField.Name, pValues[vDataField], (ItemType)vDataField.DBType);
          }

          // Records a trace entry on the result before the command runs.
          vReturn.Trace("ClrEquivalenceValuesDo: Executando o Update");
          // Runs in the caller's transaction; this method neither commits nor rolls back.
          vCommand.Execute(pTransaction);

        }
        catch (Exception e)
        {
          vReturn.OperationException = new SerializableException(e);
        }
      }
      // Returned whether or not the update succeeded; callers inspect it for an
      // OperationException.
      return vReturn;
    }
    #endregion
  }
}
