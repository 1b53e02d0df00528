/***********************************************************************
 ApplicationXLineMTDo -> ApplicationsXLineMT
 Description: Data Object
 ***********************************************************************/

using System;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using Db = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects 
{
  
  /// <summary>
  /// Stateless static helper with no fields. Each public method builds its own parameter list and
  /// calls one stored procedure through the framework query object. The outcome comes back in an
  /// OperationResult instead of being thrown, so callers must check IsValid, the messages and
  /// OperationException after every call.
  /// </summary>
  public static class ApplicationXLineMTDo
  {
    #region ValidationMethods
    /// <summary>
    /// Conversion checks run first. The required-field checks for all five columns are called one
    /// after another on the same pResult, and no check is skipped because an earlier one reported a
    /// problem.
    /// </summary>
    private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
      
      // Required checks run only when conversion passed, so a badly typed value yields conversion
      // errors alone and never a mix of both kinds.
      if (pResult.IsValid)
      {
        /*REQUIRED VALIDATIONS*/
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._APP_ID , pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._ISS_ID , pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._LM_ID , pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._APPLM_REGDATE , pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._APPLM_REGUSER , pValues, pResult);
      }
    }
    
    /// <summary>
    /// Delete checks only the two key columns, because the delete call sends nothing else; LM_ID
    /// and the registration fields are not checked.
    /// </summary>
    private static void ValidateDelete(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
      
      if (pResult.IsValid) 
      {
        /*REQUIRED VALIDATIONS*/
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._APP_ID, pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationsXLineMTTd._ISS_ID, pValues, pResult);
      }
    }
    #endregion
    
    #region Methods
    
    /// <summary>
    /// Realiza un borrado físico de la entidad en la tabla correspondiente
    /// </summary>
    /// <param name="pTransaction">Transaction</param>
    /// <param name="pFieldValues">Propiedades de la clase</param>
    /// <returns>Objeto con resultados de operación</returns>
    public static OperationResult Delete(Db.Transaction pTransaction, DataFieldCollection pFieldValues)
    {
      // The result is created before the try so that validation problems, procedure errors and
      // caught exceptions all return in the same object.
      OperationResult result = new OperationResult();
      List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
      
      try 
      {
        ValidateDelete(pFieldValues, result);
        // If validation left the result invalid, no procedure is called and the result returns
        // holding only the validation messages.
        if (result.IsValid) 
        {
          // The query joins the caller's transaction, so this delete commits or rolls back with
          // the rest of that transaction; nothing in this method commits.
          Db.SqlQuery query = new Db.SqlQuery(pTransaction, "DEL_APPLICATIONSXLINEMT"); 
  
          System.Data.IDataParameter param;
          
          /*TECHNICAL FIELDS*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          // The three technical parameters must stay first and in this order. After execution,
          // P_RESULT is read as Parameters[1] and P_RESULT_MSG as Parameters[2] by position, so
          // adding a parameter ahead of them breaks the outcome check.
          param.ParameterName = "P_PROC_VERSION";
          param.Direction = System.Data.ParameterDirection.Input;
          // Fixed value sent as P_PROC_VERSION on every call, as an integer here and in Insert.
          param.Value = 11001;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Int32;
          param.ParameterName = "P_RESULT";
          param.Direction = System.Data.ParameterDirection.Output;
          // Starting value for the output status; the code afterwards treats the text "0" as
          // success.
          param.Value = 0;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)param).Size = 1000;
          // Size gives the output VarChar a 1000-character buffer for the message the procedure
          // returns.
          param.ParameterName = "P_RESULT_MSG";
          param.Direction = System.Data.ParameterDirection.Output;
          param.Value = string.Empty;
          parameters.Add(param);
          
          /*PRIMARY KEY*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_APP_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          // A key missing from the collection is sent as DBNull; a present key is converted with
          // DBToDecimal first.
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._APP_ID))
            param.Value = pFieldValues[ApplicationsXLineMTTd._APP_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_ISS_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._ISS_ID))
            param.Value = pFieldValues[ApplicationsXLineMTTd._ISS_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          // The order in which the list was built is the order that the index-based reads of
          // Parameters[1] and Parameters[2] depend on.
          query.Parameters.AddRange(parameters);
          query.ExecuteNonQueryProc();
          
          // Any P_RESULT other than "0" counts as failure, and P_RESULT_MSG becomes the error
          // text. For example, status 3 adds one error and no success message, while status 0 adds
          // only the DELETE_SUCCESFULLY operation message.
          if (query.Parameters[1].Value.ToString() != "0")
            result.AddErrorMessage(query.Parameters[2].Value.ToString());
          else 
            result.AddOperationMessage("DELETE_SUCCESFULLY");
  
        }
      }
      catch (Exception ex) 
      {
        // Any exception, including a failed OracleParameter cast or a database error, is wrapped
        // and stored on the result instead of being passed up to the caller.
        result.OperationException = new SerializableException(ex);
      }
      
      return result;
    }
    
    /// <summary>
    /// Adición registros compatibles con transacciones externas
    /// </summary>
    /// <param name="pTransaction">Transaction</param>
    /// <param name="pFieldValues">Propiedades de la clase</param>
    /// <returns>Objeto con resultados de operación</returns>
    public static OperationResult Insert(Db.Transaction pTransaction, DataFieldCollection pFieldValues)
    {
      OperationResult result = new OperationResult();
      List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
      
      try 
      {
        // Same validate-then-call flow as Delete, but all five required fields are checked.
        ValidateInsert(pFieldValues, result);
        if (result.IsValid)
        {
          // Bound to the caller's transaction like Delete, so a rollback by the caller also undoes
          // this insert.
          Db.SqlQuery query = new Db.SqlQuery(pTransaction,"INS_APPLICATIONSXLINEMT"); 
  
          System.Data.IDataParameter param;
          
          /*TECHNICAL FIELDS*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_PROC_VERSION";
          param.Direction = System.Data.ParameterDirection.Input;
          param.Value = 11001;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Int32;
          param.ParameterName = "P_RESULT";
          param.Direction = System.Data.ParameterDirection.Output;
          param.Value = 0;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)param).Size = 1000;
          param.ParameterName = "P_RESULT_MSG";
          param.Direction = System.Data.ParameterDirection.Output;
          param.Value = string.Empty;
          parameters.Add(param);
          
          /*FIELDS*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          // Field parameters come after the three technical ones. Their relative order does not
          // affect the outcome check, which looks only at positions 1 and 2.
          param.ParameterName = "P_LM_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._LM_ID))
            param.Value = pFieldValues[ApplicationsXLineMTTd._LM_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_ISS_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._ISS_ID))
            param.Value = pFieldValues[ApplicationsXLineMTTd._ISS_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_APP_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._APP_ID))
            param.Value = pFieldValues[ApplicationsXLineMTTd._APP_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.DateTime;
          // The registration date goes through DBToDateTime and is bound as an Oracle DateTime,
          // not as a number like the id columns.
          param.ParameterName = "P_APPLM_REGDATE";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._APPLM_REGDATE))
            param.Value = pFieldValues[ApplicationsXLineMTTd._APPLM_REGDATE].DBToDateTime();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
          // The registering user is sent as text through ToString, and this input VarChar is given
          // no explicit Size.
          param.ParameterName = "P_APPLM_REGUSER";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationsXLineMTTd._APPLM_REGUSER))
            param.Value = pFieldValues[ApplicationsXLineMTTd._APPLM_REGUSER].ToString();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          query.Parameters.AddRange(parameters);
          query.ExecuteNonQueryProc();
          
          // Same outcome rule as Delete: a nonzero P_RESULT adds its message as an error, and zero
          // adds INSERT_SUCCESFULLY.
          if (query.Parameters[1].Value.ToString() != "0")
            result.AddErrorMessage(query.Parameters[2].Value.ToString());
          else 
            result.AddOperationMessage("INSERT_SUCCESFULLY");
          
        }
      }
      catch (Exception ex)
      {
        result.OperationException = new SerializableException(ex);
      }
      
      return result;
    }
    
    /// <summary>
    /// Generación de consulta sobre la tabla correspondiente a esta entidad
    /// </summary>
    /// <param name="pConnInfo">Connection Information</param>
    /// <param name="pValues">Propiedades de la clase</param>
    /// <returns>Objeto con resultados de operación</returns>
    public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      // List runs no validation, so both filter keys are optional here and an absent one is sent
      // as DBNull.
      OperationResult result = new OperationResult();
      
      List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
      System.Data.DataTable table = null;      
      
      // Unlike Insert and Delete, List opens its own database from the connection info instead of
      // joining a caller's transaction. The call sits outside the try, so a failure here reaches
      // the caller as an exception rather than through OperationException.
      Db.DataBase database = Instance.CreateDatabase(pConnInfo);
      
      try 
      {
        Db.SqlQuery query = new Db.SqlQuery(database, "WADM_SEL_APPLICATIONSXLINEMT"); 
        
        System.Data.IDataParameter param;
        
        /*TECHNICAL FIELDS*/
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
        param.ParameterName = "P_PROC_VERSION";
        param.Direction = System.Data.ParameterDirection.Input;
        // The version is set here as the string "11001" on a UInt32-typed parameter, where Insert
        // and Delete set an integer.
        param.Value = "11001";
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
        param.ParameterName = "P_RESULT";
        param.Direction = System.Data.ParameterDirection.Output;
        param.Value = 0;
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
        ((System.Data.OracleClient.OracleParameter)param).Size = 1000;
        param.ParameterName = "P_RESULT_MSG";
        param.Direction = System.Data.ParameterDirection.Output;
        param.Value = string.Empty;
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
        param.ParameterName = "P_APP_ID";
        param.Direction = System.Data.ParameterDirection.Input;
        if(pValues.ContainsKey(ApplicationsXLineMTTd._APP_ID))
          param.Value = pValues[ApplicationsXLineMTTd._APP_ID].DBToDecimal();
        else
          param.Value = DBNull.Value;
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
        param.ParameterName = "P_ISS_ID";
        param.Direction = System.Data.ParameterDirection.Input;
        if(pValues.ContainsKey(ApplicationsXLineMTTd._ISS_ID))
          param.Value = pValues[ApplicationsXLineMTTd._ISS_ID].DBToDecimal();
        else
          param.Value = DBNull.Value;
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Cursor;
        param.ParameterName = "P_CUR";
        param.Direction = System.Data.ParameterDirection.Output;
        // The table is still null here, so the cursor starts empty. The rows returned come from
        // the value ExecuteDataTableProc returns, not from reading this parameter afterwards.
        param.Value = table;
        parameters.Add(param);
        
        query.Parameters.AddRange(parameters);
        table = query.ExecuteDataTableProc();
        
        // The table is stored before the status is checked, so callers get whatever
        // ExecuteDataTableProc returned even when an error message is added.
        result.ReturnObject = table;
        // Only a status of exactly "1" is reported. For example, 0 or 2 add no message here,
        // whereas Insert and Delete treat every nonzero value as failure.
        if (query.Parameters[1].Value.ToString() == "1")
          result.AddErrorMessage(query.Parameters[2].Value.ToString());
      }
      catch (Exception ex) 
      {
        // If the exception happens before the table is stored, ReturnObject stays unset and the
        // caller sees only the exception.
        result.OperationException = new SerializableException(ex);
      }
      
      return result;
    }
    #endregion
  }
}
