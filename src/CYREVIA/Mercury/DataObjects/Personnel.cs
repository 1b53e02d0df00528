namespace CYREVIA.Mercury.DataObjects
{
  using System;
  using CYREVIA.Framework.DataBase;
  using CYREVIA.Mercury.DataObjects.DataObjects;
  using CYREVIA.Mercury.DataObjects.QueryDictionaries;
  using CYREVIA.Mercury.DataObjects.TableDefinitions;

  /// <summary>
  /// Static facade over PersonnelDo that turns any exception into an OperationResult instead of
  /// letting it escape to the caller.
  /// </summary>
  public static class Personnel
  {
    /// <summary>
    /// Adds the personnel.
    /// </summary>
    /// <param name="pConnInfo">The p connection info.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult AddPersonnel(
     ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      Transaction transaction = null;
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        if (returnValue.IsValid)
        {
          // The transaction built here is passed to PersonnelDo, so the rollback of a failed
          // insert undoes its work.
          transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
          returnValue = PersonnelDo.AddPersonnel(transaction, pValues);
          if (returnValue.IsValid)
            transaction.Commit();
          else
            transaction.Rollback();
        }
      }
      catch (Exception ex)
      {
        if (transaction != null)
          transaction.Rollback();

        // If the OperationResult constructor itself throws, returnValue is still null here and
        // this line raises a NullReferenceException.
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }

    /// <summary>
    /// Adds the personnel.
    /// </summary>
    /// <param name="pTransaction">The p transaction.</param>
    /// <param name="pValues">The p values.</param>
    public static OperationResult AddPersonnel(Transaction pTransaction, DataFieldCollection pValues)
    {
      OperationResult returnValue = null;
      try
      {
        returnValue = new OperationResult();
        if (returnValue.IsValid)
        {
          returnValue = PersonnelDo.AddPersonnel(pTransaction, pValues);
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
