/*
 * Manages point infrastructure records, each tied to a validation point through VPT_ID and placed
 * in order by PTI_SEQUENCE. SaveRegister opens one transaction and routes to the private Update or
 * Insert depending on whether PTI_ID is present. Each of those validates first and then delegates
 * the write to PointInfrastructureDo. Insert gives a new row the sequence after the highest active
 * one, and UpdatePositionsByValPointId renumbers one validation point's active rows from 1 while
 * keeping their order. Delete keeps the row and only marks it inactive, and List returns only
 * active rows, so inactive records drop out of both numbering steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;


namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
  [Serializable]
  public class PointInfrastructure
    {
    public PointInfrastructure()
    {
    }

    /// <summary>
    /// An insert must carry its validation point, a description, registration data and a status.
    /// PTI_ID is not required because the row does not exist yet. The required checks run only when
    /// conversion succeeded.
    /// </summary>
    private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
        if (pResult.IsValid)
        {
          GenericDataObject.ValidateRequired(PointInfrastructureTd._DVM_ID, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_DESC, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_REGDATE, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_REGUSER, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_STATUS, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._VPT_ID, pValues, pResult);          
        }
    }

    /// <summary>
    /// Applies the same checks as ValidateInsert plus PTI_ID, because an update must name the row
    /// it changes.
    /// </summary>
    private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
    {
      GenericDataObject.ValidateConversion(pValues, pResult);
        if (pResult.IsValid)
        {
          GenericDataObject.ValidateRequired(PointInfrastructureTd._DVM_ID, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_DESC, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_REGDATE, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_REGUSER, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_STATUS, pValues, pResult);
          GenericDataObject.ValidateRequired(PointInfrastructureTd._VPT_ID, pValues, pResult);          
          GenericDataObject.ValidateRequired(PointInfrastructureTd._PTI_ID, pValues, pResult);          

        }
    }

    /// <summary>
    /// Runs the chosen write inside one transaction and returns the result of Update or Insert
    /// itself, including its message and decimal ReturnObject.
    /// </summary>
    public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      Transaction vTransaction = null;
      OperationResult vOpResult = null;

      try 
      {
        vOpResult = new OperationResult();
        vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
        // The presence of the PTI_ID key, not its value, decides between update and insert.
        if (pValues.ContainsKey(PointInfrastructureTd._PTI_ID))
          vOpResult = Update(vTransaction, pConnInfo, pValues);
        else
          vOpResult = Insert(pConnInfo, vTransaction, pValues);
        
        // A validation failure inside Update or Insert also makes this result invalid, so the
        // empty transaction is rolled back.
        if (vOpResult.IsValid)
          vTransaction.Commit();
        else
          vTransaction.Rollback();

      }
      catch (Exception ex)
      {
        vOpResult.OperationException = new SerializableException(ex);
      }
      return vOpResult;
        
    }

    /// <summary>
    /// Deletes logically: the row is updated to the inactive status instead of being removed.
    /// </summary>
    public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pPointInfrastructureValues)
    {

      OperationResult vResult = null;
      Transaction vTransaction = null;

            try
            {
                vResult = new OperationResult();
                DataBase pDB = Instance.CreateDatabase(pConnInfo);
                vTransaction = new Transaction(pDB);
                // Adds the inactive status to the caller's own collection, so that collection is
                // changed after the call. Once the update succeeds, List no longer returns the
                // row.
                pPointInfrastructureValues.Add(PointInfrastructureTd._PTI_STATUS, RegStatus.Inactive); 
                // The caller's values must identify the row, because they go straight to
                // PointInfrastructureDo.Update without the validation that SaveRegister applies.
                vResult.ChildOperationResults.Add(PointInfrastructureDo.Update(vTransaction,pPointInfrastructureValues));

                if (vResult.IsValid)
                {
                  vResult.AddOperationMessage("DELETE_SUCCESSFUL");
                  vTransaction.Commit();
                }
                else
                {
                  vTransaction.Rollback();
                }

            }
            catch (Exception ex)
            {
                // Rolls back only if the transaction was created before the exception.
                if (vTransaction != null)
                    vTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
     
    }

    /// <summary>
    /// Renumbers the active points of the validation point given by VPT_ID to 1, 2, 3 and so on,
    /// all in one transaction.
    /// </summary>
    public static OperationResult UpdatePositionsByValPointId(DataFieldCollection pFieldValues, ConnectionInfo pConnInfo)
    {
      DataTable vDtBoardingPoints;
      Decimal NextSequence = 1;
      DataFieldCollection vPointsField;
      Transaction vTransaction = null;
      DataBase vDB;
      OperationResult vOperationResult = new OperationResult();

      try
      {
        vDB  = Instance.CreateDatabase(pConnInfo);
        vTransaction = new Transaction(vDB);
        vPointsField = new DataFieldCollection();
        vPointsField.Add(PointInfrastructureTd._VPT_ID, 
        pFieldValues[PointInfrastructureTd._VPT_ID].DBToDecimal());
        // List returns only active rows, sorted by PTI_SEQUENCE ascending, so the loop keeps their
        // relative order. For example, sequences 2, 5 and 9 become 1, 2 and 3. Inactive rows keep
        // their old sequence.
        vDtBoardingPoints  = (DataTable)List(pConnInfo,vPointsField).ReturnObject;

        foreach(DataRow vDrBoardingPoints in vDtBoardingPoints.Rows)
        {
          vPointsField = new DataFieldCollection();
        // Each update sends only the row's PTI_ID and its new sequence.
        vPointsField.Add(PointInfrastructureTd._PTI_ID, vDrBoardingPoints[PointInfrastructureTd._PTI_ID.Name].DBToDecimal());
        vPointsField.Add(PointInfrastructureTd._PTI_SEQUENCE, NextSequence);
        vOperationResult = PointInfrastructureDo.Update(vTransaction,vPointsField);
          // The loop stops at the first failed update, and NextSequence advances only after a
          // success, so no number is skipped.
          if (!vOperationResult.IsValid) { break; } else { NextSequence++; }
        }
      }
      catch (Exception ex)
      {
        vOperationResult.OperationException = new SerializableException(ex);  
      }

      // A null transaction means CreateDatabase or the Transaction constructor failed, so there is
      // nothing to commit or roll back.
      if (vTransaction == null)
        return vOperationResult;
      // Commit happens only after the loop, so one failed row also undoes the renumbering already
      // applied to earlier rows.
      if (vOperationResult.IsValid)
      vTransaction.Commit();
      else
      vTransaction.Rollback();

      return vOperationResult;
    }

    /// <summary>
    /// Validation problems are returned before any write. On success ReturnObject holds the child
    /// update's return value converted to decimal.
    /// </summary>
    private static OperationResult Update(
                                          Transaction pTransaction,
                                          ConnectionInfo pConnInfo,
                                          DataFieldCollection pPointInfrastructureValues)
    {
      OperationResult vResult = null;

      try
      {
          vResult = new OperationResult();
          ValidateUpdate(pPointInfrastructureValues, vResult);
            if (!vResult.IsValid)
                return vResult;

            //Add Update Result to operation child results
            vResult.ChildOperationResults.Add(PointInfrastructureDo.Update(pTransaction,pPointInfrastructureValues));
            if (vResult.IsValid)
            {
              vResult.ReturnObject = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count - 1].ReturnObject);
              vResult.AddOperationMessage("UpdatePointInfrastructureSucessfuly");
            }
      }
      catch (Exception ex)
      {
          vResult.OperationException = new SerializableException(ex);
      }
      return vResult;

    }

    /// <summary>
    /// Validates first, then sets PTI_SEQUENCE in the caller's collection through GetNextSequence,
    /// and only then inserts inside pTransaction. ReturnObject holds the child insert's return
    /// value as a decimal.
    /// </summary>
    private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pPointInfrastructureValues)
    {
      OperationResult vResult = null;

      try
      {
          vResult = new OperationResult();
          ValidateInsert(pPointInfrastructureValues, vResult);
          // A rejected insert returns here, before any sequence is computed or any existing points
          // are queried.
          if (!vResult.IsValid)
            return vResult;
        //calculate next sequence
          pPointInfrastructureValues.Add(PointInfrastructureTd._PTI_SEQUENCE ,GetNextSequence(pConnInfo, pPointInfrastructureValues));
          //Add Insert Result to operation child results
          vResult.ChildOperationResults.Add(PointInfrastructureDo.Insert(pPointInfrastructureValues,pTransaction,pConnInfo));
          // The last child result is the insert just added, which is why its ReturnObject is read.
          if (vResult.IsValid)
          {
            vResult.ReturnObject = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count-1].ReturnObject);
            vResult.AddOperationMessage("InsertPointInfrastructureSucessfuly");
          }
      }
      catch (Exception ex)
      {
          vResult.OperationException = new SerializableException(ex);
      }
      return vResult;
    }

    public static OperationResult List (ConnectionInfo pConnInfo, DataFieldCollection pPointInfrastructure)
    {
      //Declare variables
      DataBase vDB;
      SelectCommand vCommand;
      FieldList vFildList = new FieldList();
      OperationResult vOpResult = new OperationResult();
      
      string vQuery;
      try
      {

        #region Assigns the values​​of the query 
        vDB = Instance.CreateDatabase(pConnInfo);
        // Optional filters follow with a leading AND, so the base list query must already end in a
        // condition.
        vQuery = PointInfrastructureQd.qPointInfrastructureList;
        //Clave Primaria
                if (pPointInfrastructure.ContainsKey(PointInfrastructureTd._VPT_ID))
                {
          vQuery += " AND " + PointInfrastructureTd.TableAlias + "." + PointInfrastructureTd._VPT_ID.Name + " = >>" + PointInfrastructureTd._VPT_ID.Name;
          // The identifier values are bound as strings, under parameters named after their fields.
          vFildList.Add(PointInfrastructureTd._VPT_ID.Name, pPointInfrastructure[PointInfrastructureTd._VPT_ID].DBToString());
                 }
        if (pPointInfrastructure.ContainsKey(PointInfrastructureTd._PTI_ID))
        {
          vQuery += " AND " + PointInfrastructureTd.TableAlias + "." + PointInfrastructureTd._PTI_ID.Name + " = >>" + PointInfrastructureTd._PTI_ID.Name;
          vFildList.Add(PointInfrastructureTd._PTI_ID.Name, pPointInfrastructure[PointInfrastructureTd._PTI_ID].DBToString());
        }
        // The active-status condition is always added after the optional filters, with
        // RegStatus.Active written as a quoted literal and the column named without a table alias.
        vQuery += " AND " + PointInfrastructureTd._PTI_STATUS.Name + " = '" + RegStatus.Active + "'";
        // ORDER BY must remain the last clause, so any new filter has to be appended before the
        // status condition. GetNextSequence and the renumbering both rely on this ascending order.
        vQuery += " ORDER BY " + PointInfrastructureTd._PTI_SEQUENCE.Name + " ASC" ;
        #endregion
        
        //Create an instance for the DbCommand object 
        vCommand = new SelectCommand(vQuery);
        //Add the fields to the DbCommand 
        vCommand.Fields.AddRange(vFildList);
        //Retorna los datos
        vOpResult.ReturnObject = vCommand.ReturnData(vDB);
      }
      catch (Exception ex)
      {
        vOpResult.OperationException = new SerializableException(ex);
      }

      return vOpResult;
    }

    /// <summary>
    /// Uses List with the caller's values as filters, so with VPT_ID set it sees only that
    /// validation point's active rows, and with PTI_ID set it sees only that row. List opens its
    /// own database from pConnInfo, separate from any transaction the caller holds.
    /// </summary>
    public static Decimal GetNextSequence(ConnectionInfo pConnInfo, DataFieldCollection pValues)
    {
      DataTable vResult =((DataTable)List(pConnInfo, pValues).ReturnObject);
      // By default the sequence is 1
      Decimal vSequence = 1;
      // With ascending order the last row carries the largest sequence. For example, sequences 1,
      // 2 and 5 give 6, and no rows give the default of 1.
      if (vResult.Rows.Count > 0)
        vSequence = Convert.ToDecimal(vResult.Rows[vResult.Rows.Count - 1][PointInfrastructureTd._PTI_SEQUENCE.Name]) + 1;
      return vSequence;
    }
 
 
  }
}
