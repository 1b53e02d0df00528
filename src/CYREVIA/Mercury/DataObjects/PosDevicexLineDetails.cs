/*
 * Builds and runs SQL for the link between POS devices and line details: filtered, paged listings,
 * a scalar id lookup, inserts, updates and a soft delete. Each query method starts from a base
 * query in PosDevicexLineDetailsQd, appends "AND column = >>name" clauses with a FieldList entry
 * of the same name for the value, and returns the rows or scalar in OperationResult.ReturnObject.
 * Failures are caught and stored as OperationException rather than thrown. Writes go through
 * PosdeviceXLineDetailsDo and PosDevicexLineDetailsSectionsDo inside a Transaction, and each
 * operation comes in two forms: one that joins a caller's transaction and one that owns and
 * commits its own.
 */
using System;
using System.Collections;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    [Serializable()]
    public class PosDevicexLineDetails
    {

        /// <summary>
        /// Paged search over the device and line-detail join, where each key present in
        /// pLineDetailsValues adds one condition and absent keys add none. With an empty collection
        /// the base query runs unchanged. Every clause starts with AND, so it needs a condition
        /// already in the base query, and the POS. and LD. prefixes need aliases that the base
        /// query defines.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pLineDetailsValues, Int32 pPage, Int32 pRowCount)
        {
            CYREVIA.Framework.DataBase.DataBase database;
            SelectCommand command;
            FieldList fList = new FieldList();
            string query;
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                query = PosDevicexLineDetailsQd.qLineDetailsFromPosDevicexLineDetails;


                // The ">>" marker and the fList entry share the column name, so the clause text
                // and the bound value stay paired. Only the value goes into fList, never into the
                // SQL text.
                if (pLineDetailsValues.ContainsKey(PosdeviceXLineDetailsTd._PD_CODE))
                {
                    query += " AND POS." + PosdeviceXLineDetailsTd._PD_CODE.Name + " = >>" + PosdeviceXLineDetailsTd._PD_CODE.Name;
                    fList.Add(PosdeviceXLineDetailsTd._PD_CODE.Name, pLineDetailsValues[PosdeviceXLineDetailsTd._PD_CODE].DBToDecimal());
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LD_ID))
                {
                    query += " AND LD." + LineDetailsTd._LD_ID.Name + " = >>" + LineDetailsTd._LD_ID.Name;
                    fList.Add(LineDetailsTd._LD_ID.Name, pLineDetailsValues[LineDetailsTd._LD_ID].DBToDecimal());
                }
                if (pLineDetailsValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_DESC))
                {
                    // Description filters match substrings: an input of "abc" binds "%ABC%", which
                    // matches any value containing ABC. The input is upper-cased before it is
                    // wrapped.
                    query += " AND LD." + TableDefinitions.LineDetailsTd._LD_DESC.Name + " LIKE >>" + TableDefinitions.LineDetailsTd._LD_DESC.Name;
                    fList.Add(TableDefinitions.LineDetailsTd._LD_DESC.Name, "%" + pLineDetailsValues[TableDefinitions.LineDetailsTd._LD_DESC].ToString().ToUpper() + "%");
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LD_DESCSHORT))
                {
                    query += " AND LD." + LineDetailsTd._LD_DESCSHORT.Name + " LIKE >>" + LineDetailsTd._LD_DESCSHORT.Name;
                    fList.Add(LineDetailsTd._LD_DESCSHORT.Name, "%" + pLineDetailsValues[LineDetailsTd._LD_DESCSHORT].ToString().ToUpper() + "%");
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LD_EXTCODE))
                {
                    query += " AND LD." + LineDetailsTd._LD_EXTCODE.Name + " = >>" + LineDetailsTd._LD_EXTCODE.Name;
                    // External code is bound as a string for an exact match, while the numeric
                    // keys are converted with DBToDecimal.
                    fList.Add(LineDetailsTd._LD_EXTCODE.Name, pLineDetailsValues[LineDetailsTd._LD_EXTCODE].ToString());
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LD_PBMULTFACT))
                {
                    query += " AND LD." + LineDetailsTd._LD_PBMULTFACT.Name + " = >>" + LineDetailsTd._LD_PBMULTFACT.Name;
                    fList.Add(LineDetailsTd._LD_PBMULTFACT.Name, pLineDetailsValues[LineDetailsTd._LD_PBMULTFACT].DBToDecimal());

                }
                if (pLineDetailsValues.ContainsKey(TableDefinitions.LineDetailsTd._LD_SECTIONSQTY))
                {
                    query += " AND LD." + TableDefinitions.LineDetailsTd._LD_SECTIONSQTY.Name + " = >>" + TableDefinitions.LineDetailsTd._LD_SECTIONSQTY.Name;
                    fList.Add(TableDefinitions.LineDetailsTd._LD_SECTIONSQTY.Name, pLineDetailsValues[TableDefinitions.LineDetailsTd._LD_SECTIONSQTY].DBToDecimal());
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LD_TPINTCODE))
                {
                    query += " AND LD." + LineDetailsTd._LD_TPINTCODE.Name + " = >>" + LineDetailsTd._LD_TPINTCODE.Name;
                    fList.Add(LineDetailsTd._LD_TPINTCODE.Name, pLineDetailsValues[LineDetailsTd._LD_TPINTCODE].DBToDecimal());
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LDT_CODE))
                {
                    query += " AND LD." + LineDetailsTd._LDT_CODE.Name + " = >>" + LineDetailsTd._LDT_CODE.Name;
                    fList.Add(LineDetailsTd._LDT_CODE.Name, pLineDetailsValues[LineDetailsTd._LDT_CODE].DBToDecimal());
                }
                if (pLineDetailsValues.ContainsKey(LineDetailsTd._LD_STATUS))
                {
                    query += " AND LD." + LineDetailsTd._LD_STATUS.Name + " = >>" + LineDetailsTd._LD_STATUS.Name;
                    // Status is upper-cased before the exact comparison, so "a" binds as "A".
                    fList.Add(LineDetailsTd._LD_STATUS.Name, pLineDetailsValues[LineDetailsTd._LD_STATUS].ToString().ToUpper());
                }

                // This status filter applies to the link row (POS alias), unlike the line-detail
                // status filter above, which applies to LD. A caller may set both.
                if (pLineDetailsValues.ContainsKey(PosdeviceXLineDetailsTd._PDLD_STATUS))
                {
                    query += " AND POS." + PosdeviceXLineDetailsTd._PDLD_STATUS.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_STATUS.Name;
                    fList.Add(PosdeviceXLineDetailsTd._PDLD_STATUS.Name, pLineDetailsValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString().ToUpper());
                }
                // The command is built only after every clause is added, because SelectCommand
                // takes the finished SQL text. fList supplies the values for the markers.
                command = new SelectCommand(query);
                command.Fields.AddRange(fList);
                result.ReturnObject = command.ReturnData(database, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Paged listing restricted to a set of device codes, built as an IN list written straight
        /// into the SQL text, with no bound fields.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, System.Collections.ArrayList pSetPD_Code, Int32 pPage, Int32 pRowCount)
        {
            CYREVIA.Framework.DataBase.DataBase database;
            SelectCommand command;
            FieldList fList = new FieldList();
            string query;
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                query = PosDevicexLineDetailsQd.qLineDetailsFromPosDevicexLineDetails;


                // The closing parenthesis is added inside the loop after the last element, or by
                // the empty-list branch below. Both branches must close it.
                query += " AND POS." + PosDeviceTd._PD_CODE.Name + " IN (";
                if (pSetPD_Code.Count > 0)
                {
                    int i = 0;
                    // Each element is unboxed as Int32, so the list must hold Int32 values. Any
                    // other type throws InvalidCastException, which the catch records in the
                    // result.
                    foreach (int n in pSetPD_Code)
                    {
                        query += n;

                        // Worked case: for codes [3, 7], the loop writes "3," and then "7)",
                        // giving "IN (3,7)". The counter i marks the last element so the comma is
                        // replaced by the parenthesis.
                        if (i == pSetPD_Code.Count - 1)
                            query += ")";
                        else
                            query += ",";
                        i++;
                    }
                }
                else
                    query += "NULL)";


                command = new SelectCommand(query);
                command.Fields.AddRange(fList);
                result.ReturnObject = command.ReturnData(database, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;

        }
        /// <summary>
        /// Returns, unpaged, every link row for one device code. Delete calls this to find the link
        /// ids to inactivate.
        /// </summary>
        public static OperationResult List_PDLD(ConnectionInfo pConnInfo, decimal pPD_CODE)
        {
            CYREVIA.Framework.DataBase.DataBase database;
            SelectCommand command;
            FieldList fList = new FieldList();
            string query;
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                query = PosDevicexLineDetailsQd.qGetPDLD_ID;
                // The column has no alias and the marker is written literally as PD_CODE. The
                // field name from PosDeviceTd._PD_CODE.Name must therefore be PD_CODE for the
                // value to bind.
                query += " AND PD_CODE = >>PD_CODE";
                fList.Add(PosDeviceTd._PD_CODE.Name, pPD_CODE);
                command = new SelectCommand(query);
                command.Fields.AddRange(fList);
                result.ReturnObject = command.ReturnData(database);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Unpaged line details for one device. No clause is appended here, so the base query
        /// itself must contain the marker that the PD_CODE field fills.
        /// </summary>
        public static OperationResult List_LineDetails(ConnectionInfo pConnInfo, decimal pPD_CODE)
        {
            CYREVIA.Framework.DataBase.DataBase database;
            SelectCommand command;
            FieldList fList = new FieldList();
            string query;
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                query = PosDevicexLineDetailsQd.qLineDetails_PosDevicexLineDetails;

                fList.Add(PosDeviceTd._PD_CODE.Name, pPD_CODE);
                command = new SelectCommand(query);
                command.Fields.AddRange(fList);
                result.ReturnObject = command.ReturnData(database);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Paged listing of line details with no filter and no bound fields, so the base query is
        /// run exactly as stored.
        /// </summary>
        public static OperationResult List_LineDetails(ConnectionInfo pConnInfo, Int32 pPage, Int32 pRowCount)
        {
            CYREVIA.Framework.DataBase.DataBase database;
            SelectCommand command;
            string query;
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                query = PosDevicexLineDetailsQd.qLineDetails;
                command = new SelectCommand(query);

                result.ReturnObject = command.ReturnData(database, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Looks up a single link value with ReturnScalar, filtered by any of device code,
        /// line-detail id and status found in pValues. The conditions use unaliased column names
        /// against the base query.
        /// </summary>
        public static OperationResult GetPDLD_ID(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            CYREVIA.Framework.DataBase.DataBase database;
            SelectCommand command;
            string query;
            FieldList fList = new FieldList();
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                query = PosDevicexLineDetailsQd.qGetPDLD_ID;
                command = new SelectCommand(query);

                if (pValues.ContainsKey(PosdeviceXLineDetailsTd._PD_CODE))
                {
                    query += " AND " + PosdeviceXLineDetailsTd._PD_CODE.Name + " = >>" + PosdeviceXLineDetailsTd._PD_CODE.Name;
                    fList.Add(PosdeviceXLineDetailsTd._PD_CODE.Name, pValues[PosdeviceXLineDetailsTd._PD_CODE].DBToDecimal());
                }
                if (pValues.ContainsKey(PosdeviceXLineDetailsTd._LD_ID))
                {
                    query += " AND " + PosdeviceXLineDetailsTd._LD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._LD_ID.Name;
                    fList.Add(PosdeviceXLineDetailsTd._LD_ID.Name, pValues[PosdeviceXLineDetailsTd._LD_ID].DBToDecimal());
                }
                if (pValues.ContainsKey(PosdeviceXLineDetailsTd._PDLD_STATUS))
                {
                    query += " AND " + PosdeviceXLineDetailsTd._PDLD_STATUS.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_STATUS.Name;
                    // Status is upper-cased here as in the listings, so lowercase input still
                    // matches.
                    fList.Add(PosdeviceXLineDetailsTd._PDLD_STATUS.Name, pValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString().ToUpper());
                }

                command = new SelectCommand(query);
                command.Fields.AddRange(fList);
                // ReturnScalar places one value in ReturnObject rather than a DataTable, so
                // callers must cast it accordingly.
                result.ReturnObject = command.ReturnScalar(database);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Inserts one link row inside the caller's transaction without committing. The caller owns
        /// Commit and Rollback.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                if (!result.IsValid)
                    return result;

                // Only these five values are copied from pPosDeviceValues, each converted to a
                // string. The indexer is read for each key without a ContainsKey check, so all
                // five keys must be supplied.
                DataFieldCollection rec = new DataFieldCollection();

                rec.Add(PosdeviceXLineDetailsTd._LD_ID, pPosDeviceValues[PosdeviceXLineDetailsTd._LD_ID].ToString());
                rec.Add(PosdeviceXLineDetailsTd._PD_CODE, pPosDeviceValues[PosdeviceXLineDetailsTd._PD_CODE].ToString());
                rec.Add(PosdeviceXLineDetailsTd._PDLD_REGDATE, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_REGDATE].ToString());
                rec.Add(PosdeviceXLineDetailsTd._PDLD_REGUSER, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_REGUSER].ToString());
                rec.Add(PosdeviceXLineDetailsTd._PDLD_STATUS, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString());

                // The decimal returned by the data object becomes ReturnObject, giving callers the
                // new row's id.
                decimal pdID = PosdeviceXLineDetailsDo.InsertPosDevicexLineDetails(rec, pTransaction);
                if (!result.IsValid)
                    return result;

                if (result.IsValid)
                    result.AddOperationMessage("InsertSucessfuly");

                result.ReturnObject = pdID;
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Opens its own transaction, runs the transactional Insert, and then commits.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues)
        {
            OperationResult result = new OperationResult();
            Transaction pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // The inner overload catches its own exceptions and stores them in the returned
                // result rather than throwing. Commit is therefore reached even when that result
                // carries an exception, and this catch mainly sees failures of Commit itself.
                result = Insert(pConnInfo, pTransaction, pPosDeviceValues);



                pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes any work done in this method's own transaction. The result
                // assigned from the inner call, or the initial one, receives the exception.
                if (pTransaction != null)
                    pTransaction.Rollback();
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Self-contained update: it wraps the transactional Update in a new transaction and
        /// commits, following the same pattern as the self-contained Insert.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceValues)
        {
            OperationResult result = new OperationResult();
            Transaction pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                result = Update(pConnInfo, pTransaction, pPosDeviceValues);

                pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (pTransaction != null)
                    pTransaction.Rollback();
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Updates one link row, identified by its link id, inside the caller's transaction. The
        /// data object's result is added as a child result rather than replacing this one.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                if (!result.IsValid)
                    return result;

                DataFieldCollection rec = new DataFieldCollection();

                rec.Add(PosdeviceXLineDetailsTd._PDLD_ID, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_ID].ToString());

                // Line-detail id and device code are written only when the status is exactly "A".
                // The comparison is case-sensitive and not trimmed, so "a" or "I" updates just the
                // id, dates, user and status.
                if (pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString().Equals("A"))
                {
                    rec.Add(PosdeviceXLineDetailsTd._LD_ID, pPosDeviceValues[PosdeviceXLineDetailsTd._LD_ID].ToString());
                    rec.Add(PosdeviceXLineDetailsTd._PD_CODE, pPosDeviceValues[PosdeviceXLineDetailsTd._PD_CODE].ToString());
                }

                rec.Add(PosdeviceXLineDetailsTd._PDLD_REGDATE, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_REGDATE].ToString());
                rec.Add(PosdeviceXLineDetailsTd._PDLD_REGUSER, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_REGUSER].ToString());
                rec.Add(PosdeviceXLineDetailsTd._PDLD_STATUS, pPosDeviceValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString());

                // Adding the child result is what lets the IsValid check below see a failure
                // reported by the data object.
                result.ChildOperationResults.Add(PosdeviceXLineDetailsDo.Update(rec, pConnInfo, pTransaction));
                if (!result.IsValid)
                    return result;

                if (result.IsValid)
                    result.AddOperationMessage("InsertSucessfuly");
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// Soft delete: it inactivates section rows and then link rows instead of removing them. A
        /// null pTransaction makes the method create, commit and roll back its own transaction. A
        /// non-null one is used as given and left for the caller to finish.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceLineDetailsValues)
        {
            OperationResult result = new OperationResult();
            Transaction _transaction = null;
            CYREVIA.Framework.DataBase.DataBase database;

            DataFieldCollection _LineDetailsValues = new DataFieldCollection();
            decimal _ID = 0;
            DataTable dtPDLD;
            try
            {
                if (pTransaction != null)
                    _transaction = pTransaction;
                else
                {
                    database = Instance.CreateDatabase(pConnInfo);
                    _transaction = new Transaction(database);
                }

                // With a link id supplied, one link is inactivated. Its sections go first and the
                // link itself only if that succeeded, so a link is never inactivated while its
                // section step has failed.
                if (pPosDeviceLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLD_ID))
                {
                    result.ChildOperationResults.Add(PosDevicexLineDetailsSectionsDo.Inactivate(_transaction, pPosDeviceLineDetailsValues));
                    if (result.IsValid)
                    {
                        result.ChildOperationResults.Add(PosdeviceXLineDetailsDo.Inactivate(_transaction, pPosDeviceLineDetailsValues));

                        if (!result.IsValid)
                        {
                            // Commit or rollback happens only for a transaction created here. A
                            // caller's transaction is never finished by this method.
                            if (pTransaction == null)
                                _transaction.Rollback();
                        }
                        else
                        {
                            result.AddOperationMessage("DELETE_SUCCESSFUL");
                            if (pTransaction == null)
                                _transaction.Commit();
                        }
                    }
                    else
                    {
                        if (pTransaction == null)
                            _transaction.Rollback();
                    }
                }
                else
                {
                    // Without a link id, every link of the given device is inactivated. The ids
                    // come from List_PDLD, which opens its own database from pConnInfo and so
                    // reads outside _transaction. Its result replaces the current one, and the
                    // child results below are added to it.
                    result = List_PDLD(pConnInfo, pPosDeviceLineDetailsValues[PosdeviceXLineDetailsTd._PD_CODE].DBToDecimal());
                    dtPDLD = (DataTable)result.ReturnObject;
                    foreach (DataRow dr in dtPDLD.Rows)
                    {
                        _ID = dr[PosdeviceXLineDetailsTd._PDLD_ID.Name].DBToDecimal();
                        _LineDetailsValues.Add(PosDevicexLineDetailsSectionsTd._PDLD_ID, _ID);
                        // A section id in the input, when present, is passed along with each link
                        // id to narrow the sections that are inactivated.
                        if (pPosDeviceLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_ID))
                            _LineDetailsValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_ID, pPosDeviceLineDetailsValues[PosDevicexLineDetailsSectionsTd._PDLDS_ID].DBToDecimal());

                        result.ChildOperationResults.Add(PosDevicexLineDetailsSectionsDo.Inactivate(_transaction, _LineDetailsValues));
                        if (result.IsValid)
                        {
                            // The collection is cleared so that the link inactivation receives
                            // only the link id, without the section id.
                            _LineDetailsValues.Clear();
                            _LineDetailsValues.Add(PosdeviceXLineDetailsTd._PDLD_ID, _ID);
                            result.ChildOperationResults.Add(PosdeviceXLineDetailsDo.Inactivate(_transaction, _LineDetailsValues));
                            // Within the loop a failure is thrown rather than returned, so the
                            // catch below rolls back every link already inactivated when the
                            // transaction is owned here.
                            if (!result.IsValid)
                                throw new Exception(result.OperationException.Message);
                        }
                        else
                            throw new Exception(result.OperationException.Message);
                    }
                    // The success message and the commit come only after every row has been
                    // processed. A device with no links still reports DELETE_SUCCESSFUL.
                    result.AddOperationMessage("DELETE_SUCCESSFUL");

                    if (pTransaction == null)
                        _transaction.Commit();
                }

            }
            catch (Exception ex)
            {
                // Rollback runs only for a transaction this method created. With a caller's
                // transaction, the exception is just recorded in the result.
                if (_transaction != null && pTransaction == null)
                    _transaction.Rollback();
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
    }
}
