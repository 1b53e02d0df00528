namespace CYREVIA.Mercury.DataObjects
{
  using CYREVIA.Framework.DataBase;
  using System;

  /// <summary>
  /// Facade over RequestFormDo; no validation is run, so IsValid on a new result always lets the
  /// call through.
  /// </summary>
  public static class RequestForm
  {
    /// <summary>
    /// Lists the request form.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    /// <param name="pPage">The p page.</param>
    /// <param name="pRowCount">The p row count.</param>
    public static OperationResult ListRequestForm(
      ConnectionInfo pConnInfo,
      DataFieldCollection pValues,
      int pPage,
      int pRowCount
      )
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        // IsValid is checked on a fresh OperationResult, so this branch is always taken unless the
        // constructor sets it to false.
        if (returnValue.IsValid)
        {
          // pPage and pRowCount are forwarded unchecked, so zero or negative values reach the
          // query as given.
          returnValue = RequestFormDo.ListRequestForm(pConnInfo, pValues, pPage, pRowCount);
        }
      }
      catch (Exception ex)
      {
        // returnValue is non-null here only if the constructor succeeded; the exception text is
        // kept in serializable form for remote callers.
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Gets the request form.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult GetRequestForm(
    ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        if (returnValue.IsValid)
        {
          returnValue = RequestFormDo.GetRequestForm(pConnInfo, pValues);
        }
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Adds the request form.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult AddRequestForm(
    ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        if (returnValue.IsValid)
        {
          // A duplicate or constraint failure surfaces through OperationException, not as a thrown
          // exception.
          returnValue = RequestFormDo.AddRequestForm(pConnInfo, pValues);
        }
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Updates the request form.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult UpdateRequestForm(
    ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        if (returnValue.IsValid)
        {
          // The row to update is identified entirely by pValues; nothing here checks that a key
          // field is present.
          returnValue = RequestFormDo.UpdateRequestForm(pConnInfo, pValues);
        }
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }
  }
}
