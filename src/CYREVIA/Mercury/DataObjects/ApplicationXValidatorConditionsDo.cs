/***********************************************************************
 ApplicationXValidatorConditionsDo -> ApplicationsXValidatorConditions
 Description: Data Object
 ***********************************************************************/

using System;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using Db = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects 
{
  
  /// <summary>
  /// Static helper with no state that links a validator condition to an issuer and application
  /// through three stored procedures. Write calls run inside a caller-supplied transaction, and
  /// List opens its own connection. Every method reports through an OperationResult instead of
  /// throwing.
  /// </summary>
  public static class ApplicationXValidatorConditionsDo
  {
    #region ValidationMethods
    /// <summary>
    /// Conversion is checked first. Then ISS_ID, APP_ID and VC_ID must all be present, each checked
    /// separately into the same pResult.
    /// </summary>
    private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
      
      // A conversion failure skips the required checks, so the caller sees only conversion
      // problems in that case.
      if (pResult.IsValid)
      {
        /*REQUIRED VALIDATIONS*/
        GenericDataObject.ValidateRequired(ApplicationXValidatorConditionsTd._ISS_ID , pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationXValidatorConditionsTd._APP_ID , pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationXValidatorConditionsTd._VC_ID , pValues, pResult);
      }
    }
    
    /// <summary>
    /// Only ISS_ID and APP_ID are required for a delete; VC_ID is neither checked nor sent by
    /// Delete.
    /// </summary>
    private static void ValidateDelete(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
      
      if (pResult.IsValid) 
      {
        /*REQUIRED VALIDATIONS*/
        GenericDataObject.ValidateRequired(ApplicationXValidatorConditionsTd._ISS_ID, pValues, pResult);
        GenericDataObject.ValidateRequired(ApplicationXValidatorConditionsTd._APP_ID, pValues, pResult);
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
      // One result object gathers validation messages, the procedure's outcome or a caught
      // exception, whichever happens.
      OperationResult result = new OperationResult();
      List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
      
      try 
      {
        ValidateDelete(pFieldValues, result);
        // An invalid result ends the method before any database work, and the validation messages
        // are returned unchanged.
        if (result.IsValid) 
        {
          // The query runs on the caller's transaction, so committing or rolling back this delete
          // is the caller's job.
          Db.SqlQuery query = new Db.SqlQuery(pTransaction, "DEL_APPSXVALIDATORCONDITIONS"); 
  
          System.Data.IDataParameter param;
          
          /*TECHNICAL FIELDS*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          // The technical parameters must stay in positions 0, 1 and 2, because the status and
          // message are read back later as Parameters[1] and Parameters[2].
          param.ParameterName = "P_PROC_VERSION";
          param.Direction = System.Data.ParameterDirection.Input;
          param.Value = 11001;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Int32;
          param.ParameterName = "P_RESULT";
          param.Direction = System.Data.ParameterDirection.Output;
          // Output status; after execution, the text "0" means success.
          param.Value = 0;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)param).Size = 1000;
          // The explicit 1000 size gives the output message parameter room for the procedure's
          // text.
          param.ParameterName = "P_RESULT_MSG";
          param.Direction = System.Data.ParameterDirection.Output;
          param.Value = string.Empty;
          parameters.Add(param);
          
          /*PRIMARY KEY*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_ISS_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          // The issuer key is converted with DBToDecimal when present, or sent as DBNull when
          // absent.
          if(pFieldValues.ContainsKey(ApplicationXValidatorConditionsTd._ISS_ID))
            param.Value = pFieldValues[ApplicationXValidatorConditionsTd._ISS_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_APP_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationXValidatorConditionsTd._APP_ID))
            param.Value = pFieldValues[ApplicationXValidatorConditionsTd._APP_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          // Parameters are attached in the order the list was built, which keeps the status and
          // message at indexes 1 and 2.
          query.Parameters.AddRange(parameters);
          query.ExecuteNonQueryProc();
          
          // A status of "0" adds DELETE_SUCCESFULLY. Any other value, for example 5, adds the
          // procedure's message as an error instead.
          if (query.Parameters[1].Value.ToString() != "0")
            result.AddErrorMessage(query.Parameters[2].Value.ToString());
          else 
            result.AddOperationMessage("DELETE_SUCCESFULLY");
  
        }
      }
      catch (Exception ex) 
      {
        // Exceptions, such as a CreateParameter result that is not an OracleParameter or a
        // procedure failure, are captured on the result and not rethrown.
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
        // All three ids must pass validation before the insert procedure is called.
        ValidateInsert(pFieldValues, result);
        if (result.IsValid)
        {
          // Joins the caller's transaction, so several inserts and deletes can be committed or
          // undone together by the caller.
          Db.SqlQuery query = new Db.SqlQuery(pTransaction,"INS_APPSXVALIDATORCONDITIONS"); 
  
          System.Data.IDataParameter param;
          
          /*TECHNICAL FIELDS*/
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_PROC_VERSION";
          param.Direction = System.Data.ParameterDirection.Input;
          // Same fixed version value as Delete, sent as an integer input.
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
          // The three ids follow the technical parameters; moving them does not affect the outcome
          // check, which reads only positions 1 and 2.
          param.ParameterName = "P_ISS_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationXValidatorConditionsTd._ISS_ID))
            param.Value = pFieldValues[ApplicationXValidatorConditionsTd._ISS_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          param.ParameterName = "P_APP_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationXValidatorConditionsTd._APP_ID))
            param.Value = pFieldValues[ApplicationXValidatorConditionsTd._APP_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          param = query.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
          // VC_ID is sent only by Insert; Delete and List do not use it.
          param.ParameterName = "P_VC_ID";
          param.Direction = System.Data.ParameterDirection.Input;
          if(pFieldValues.ContainsKey(ApplicationXValidatorConditionsTd._VC_ID))
            param.Value = pFieldValues[ApplicationXValidatorConditionsTd._VC_ID].DBToDecimal();
          else
            param.Value = DBNull.Value;
          parameters.Add(param);
          
          query.Parameters.AddRange(parameters);
          query.ExecuteNonQueryProc();
          
          // A nonzero status adds its message as an error, and zero adds INSERT_SUCCESFULLY.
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
      // List runs no validation, so either filter key may be absent and is then sent as DBNull.
      OperationResult result = new OperationResult();
      
      List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
      System.Data.DataTable table = null;      
      
      // A separate database is opened from the connection info rather than a transaction. This
      // happens before the try, so a failure here is thrown to the caller instead of being
      // recorded on the result.
      Db.DataBase database = Instance.CreateDatabase(pConnInfo);
      
      try 
      {
        Db.SqlQuery query = new Db.SqlQuery(database, "WADM_SEL_APPSXVALIDATORCOND"); 
        
        System.Data.IDataParameter param;
        
        /*TECHNICAL FIELDS*/
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
        param.ParameterName = "P_PROC_VERSION";
        param.Direction = System.Data.ParameterDirection.Input;
        // Here the version value is given as a string, while Insert and Delete give an integer.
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
        param.ParameterName = "P_ISS_ID";
        param.Direction = System.Data.ParameterDirection.Input;
        if(pValues.ContainsKey(ApplicationXValidatorConditionsTd._ISS_ID))
          param.Value = pValues[ApplicationXValidatorConditionsTd._ISS_ID].DBToDecimal();
        else
          param.Value = DBNull.Value;
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
        param.ParameterName = "P_APP_ID";
        param.Direction = System.Data.ParameterDirection.Input;
        if(pValues.ContainsKey(ApplicationXValidatorConditionsTd._APP_ID))
          param.Value = pValues[ApplicationXValidatorConditionsTd._APP_ID].DBToDecimal();
        else
          param.Value = DBNull.Value;
        parameters.Add(param);
        
        param = query.DataBase.CreateParameter();
        ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Cursor;
        param.ParameterName = "P_CUR";
        param.Direction = System.Data.ParameterDirection.Output;
        // The table is still null at this point; the DataTable that callers receive is the return
        // value of ExecuteDataTableProc.
        param.Value = table;
        parameters.Add(param);
        
        query.Parameters.AddRange(parameters);
        table = query.ExecuteDataTableProc();
        
        // The table is assigned before the status check, so it is returned alongside any error
        // message.
        result.ReturnObject = table;
        // Only the exact status "1" adds an error here. Other nonzero values leave the result
        // without messages, unlike Insert and Delete, which treat any nonzero status as failure.
        if (query.Parameters[1].Value.ToString() == "1")
          result.AddErrorMessage(query.Parameters[2].Value.ToString());
      }
      catch (Exception ex) 
      {
        // If execution throws, ReturnObject is never set and the wrapped exception is the only
        // outcome.
        result.OperationException = new SerializableException(ex);
      }
      
      return result;
    }
    #endregion
  }
}
