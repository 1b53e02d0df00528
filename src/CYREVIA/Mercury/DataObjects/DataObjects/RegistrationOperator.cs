namespace CYREVIA.Mercury.DataObjects.DataObjects
{
  using System;
  using CYREVIA.Framework.DataBase;
  using CYREVIA.Mercury.DataObjects.DataObjectsDo;
  using System.Collections.Generic;


  /// <summary>
  /// Capa lógica del registro de operadores
  /// </summary>
  [Serializable]
  public static class RegistrationOperator
  {
    /// <summary>
    /// Lista logica de operadores
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    /// <param name="pPageSize">The p page size.</param>
    /// <param name="pRowCount">The p row count.</param>
    /// <param name="pTotalCount">The p total count.</param>
    public static OperationResult List(
      ConnectionInfo pConnInfo,
      DataFieldCollection pValues,
      int pPageSize,
      int pRowCount,
      out int pTotalCount)
    {
      OperationResult returnValue = null;
      int total = 0;
      try
      {
        returnValue = new OperationResult();
        // Validate records conversion errors in returnValue; if IsValid turns false, no query runs
        // and pTotalCount stays 0.
        Validate(pValues, returnValue);
        if (returnValue.IsValid)
        {
          returnValue = RegistrationOperatorDo.List(pConnInfo, pValues, pPageSize, pRowCount, out pTotalCount);
          // The out value is copied to a local so it can be reassigned on every path, which the
          // compiler requires before return.
          total = pTotalCount;
        }
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }
      // On an exception or failed validation the caller always receives a total of 0.
      pTotalCount = total;
      return returnValue;
    }

    /// <summary>
    /// Insert logica de operadores
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // Rows are only inserted after the field values convert to their declared types.
        Validate(pValues, returnValue);
        if (returnValue.IsValid)
        {
          returnValue = RegistrationOperatorDo.Insert(pConnInfo, pValues);
        }
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Gets logica de operadores
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        Validate(pValues, returnValue);
        if (returnValue.IsValid)
        {
          returnValue = RegistrationOperatorDo.Get(pConnInfo, pValues);
        }
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Blocks the period.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pUseName">Name of the p use.</param>
    /// <param name="pRegdate">The p regdate.</param>
    /// <param name="pCitId">The p cit identifier.</param>
    public static OperationResult BlockPeriod(ConnectionInfo pConnInfo, string pUseName, DateTime pRegdate, int pCitId)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // No Validate call here, so pUseName, pRegdate and pCitId go straight to the data layer.
        returnValue = RegistrationOperatorDo.BlockPeriod(pConnInfo, pUseName, pRegdate, pCitId);
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Unblockoperator: Permite desbloquear un operador por su usuario y su Id
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pProId">The p pro identifier.</param>
    /// <param name="pUserName">Name of the user.</param>
    /// <param name="pRegdate">The registration date.</param>
    public static OperationResult UnblockOperator(ConnectionInfo pConnInfo, int pProId, string pUserName, DateTime pRegdate)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        returnValue = RegistrationOperatorDo.UnblockOperator(pConnInfo, pProId, pUserName, pRegdate);
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Resets the password.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pPrvId">The p PRV identifier.</param>
    /// <param name="pUserName">Name of the user.</param>
    /// <param name="pRegdate">The registration date.</param>
    public static OperationResult ResetPassword(ConnectionInfo pConnInfo, int pPrvId, string pUserName, DateTime pRegdate)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // The list is created first so the catch block can append to it even when the data layer
        // throws.
        returnValue.ErrorMessages = new List<string>();
        returnValue = RegistrationOperatorDo.ResetPassword(pConnInfo, pPrvId, pUserName, pRegdate);
        // On success ErrorMessages is set to null, so callers must handle null and not only an
        // empty list.
        returnValue.ErrorMessages = null;
      }
      catch (Exception ex)
      {
        // If RegistrationOperatorDo returned a result and a later line threw, ErrorMessages may
        // already be null and this Add would throw.
        returnValue.ErrorMessages.Add(ex.Message);
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Inserts the director.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pPrvId">The p PRV identifier.</param>
    /// <param name="pPassword">The password.</param>
    /// <param name="pUserName">Name of the user.</param>
    /// <param name="pRegdate">The registration date.</param>
    public static OperationResult InsertDirector(ConnectionInfo pConnInfo, int pPrvId, string pPassword, string pUserName, DateTime pRegdate)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // Same pattern as ResetPassword: the list exists only for the failure path and is cleared
        // on success.
        returnValue.ErrorMessages = new List<string>();
        returnValue = RegistrationOperatorDo.InsertDirector(pConnInfo, pPrvId, pPassword, pUserName, pRegdate);
        returnValue.ErrorMessages = null;
      }
      catch (Exception ex)
      {
        returnValue.ErrorMessages.Add(ex.Message);
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Generates the all password.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pUserName">Name of the user.</param>
    /// <param name="pRegdate">The registration date.</param>
    /// <param name="pCitId">The p cit identifier.</param>
    public static OperationResult GenerateAllPassword(ConnectionInfo pConnInfo, string pUserName, DateTime pRegdate, int pCitId)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // Same pattern as ResetPassword: the list exists only for the failure path and is cleared
        // on success.
        returnValue.ErrorMessages = new List<string>();
        returnValue = RegistrationOperatorDo.GenerateAllPassword(pConnInfo, pUserName, pRegdate, pCitId);
        returnValue.ErrorMessages = null;
      }
      catch (Exception ex)
      {
        returnValue.ErrorMessages.Add(ex.Message);
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Exports the operator.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pCitId">The p cit identifier.</param>
    public static OperationResult ExportOperator(ConnectionInfo pConnInfo, int pCitId)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // The returned object is passed through as is; the export format is chosen in
        // RegistrationOperatorDo.
        returnValue = RegistrationOperatorDo.ExportOperator(pConnInfo, pCitId);
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Adds conversion errors to pResult, leaving IsValid false when any value in pValues fails to
    /// convert.
    /// </summary>
    private static void Validate(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
    }
  }
}
