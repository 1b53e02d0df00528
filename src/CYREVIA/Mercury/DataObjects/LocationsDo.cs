/*
 * Inserts, updates and deletes rows of the locations table within a caller's transaction. Each
 * method returns an OperationResult that carries any exception from the database work instead of
 * throwing it. Insert takes the key from the caller's values rather than a sequence: conversion
 * checks run first, and only if they leave the result valid are the listed table fields written
 * and ReturnObject set to true. Update matches rows by the location code, and Delete runs a
 * parameterized DELETE on the same code.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LocationsDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult operResult = new OperationResult(LocationsTd.TableName, "Locations");

            // Validation writes into operResult; if it leaves the result invalid, nothing is
            // executed and the result is returned as validation left it.
            ValidateInsert(pValues, operResult);

            if (operResult.IsValid)
            {
                try
                {
                    InsertCommand ins = new InsertCommand(LocationsTd.TableName);

                    operResult.Trace("LocationsDo: Adicionando campos ao objeto de insert");

                    foreach (DataField dbField in pValues.Keys)
                    {
                        if (LocationsTd.TableFields.Contains(dbField))
                            ins.Fields.Add(dbField.Name, pValues[dbField]);
                    }

                    operResult.Trace("LocationsDo: Executando o Insert");
                    ins.Execute(pTransaction);
                    // Set only after Execute returns, so true means the insert ran without an
                    // exception.
                    operResult.ReturnObject = true;

                }
                catch (Exception ex)
                {
                    operResult.OperationException = new SerializableException(ex);
                }
            }

            return operResult;
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult operResult = new OperationResult(LocationsTd.TableName, "Locations");

            // No validation runs before this check, so its outcome rests only on the new result
            // object's own state.
            if (operResult.IsValid)
            {
                try
                {
                    UpdateCommand upd = new UpdateCommand(LocationsTd.TableName);
                    upd.Condition = string.Format(" WHERE {0} = <<{0} ", LocationsTd._LOC_CODE.Name);

                    foreach (DataField dbField in pValues.Keys)
                    {
                        // Fields in PKFields fill the WHERE parameters; other listed fields fill
                        // the SET list, and keys outside the table definition are dropped.
                        if (LocationsTd.PKFields.Contains(dbField))
                        {
                            upd.Conditions.Add(dbField.Name, pValues[dbField],
                                               (ItemType)((int)dbField.DBType));
                        }
                        else if (LocationsTd.TableFields.Contains(dbField))
                        {
                            upd.Fields.Add(dbField.Name, pValues[dbField],
                                           (ItemType)((int)dbField.DBType));
                        }
                    }

                    operResult.Trace("LocationsDo: Executando o Update");
                    upd.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    operResult.OperationException = new SerializableException(ex);
                }
            }
            return operResult;
        }

        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pLocationsValues)
        {
            OperationResult lResult = new OperationResult(LocationsTd.TableName, "Pos_Locations");
            // Delete has no IsValid check; it attempts the statement and records any failure in
            // the result.
            try
            {
                var lSql = new SqlQuery(pTransaction,
                                        @"
                                                      DELETE FROM 
                                                          LOCATIONS
                                                      WHERE
                                                          LOC_CODE = >>LOC_CODE
					                                  ");
                // The location code is bound as text via DBToString, whatever its stored type, to
                // the >>LOC_CODE marker.
                lSql.AddParameter(LocationsTd._LOC_CODE.Name, pLocationsValues[LocationsTd._LOC_CODE].DBToString());

                lResult.Trace("LocationsDo: Executando o Delete");
                lSql.ExecuteNonQuery();
            }
            catch (Exception vEx)
            {
                lResult.OperationException = new SerializableException(vEx);
            }

            return lResult;

        }
    }
}
