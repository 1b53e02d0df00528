/*
 * Builds filtered database reads over a sections table and its parent line-details rows, and wraps
 * inserts, updates and deletes in transactions. Each read starts from a base query in
 * PosDevicexLineDetailsSectionsQd. For each key found in the caller's DataFieldCollection it
 * appends " AND column = >>column" and adds a FieldList parameter under the same column name, then
 * runs the text through SelectCommand. Errors are stored in OperationResult.OperationException
 * instead of being thrown, except in ExistConfiguration, which returns false. Each write that
 * takes only a ConnectionInfo opens its own Transaction, does the work, and commits only if the
 * result is valid.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects
{
    using QueryDictionaries;
    using TableDefinitions;

    [Serializable]
    public class PosDevicexLineDetailsSections
    {
        /// <summary>
        /// Returns one page of section rows; pPage and pRowCount go straight to ReturnData. With no
        /// recognised keys in pLineDetailsValues the base query runs unfiltered. The appended
        /// filters are joined with AND, so the base query must already end in a condition that AND
        /// can follow.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pLineDetailsValues, int pPage, int pRowCount)
        {
            DataBase lDataBase;
            SelectCommand lSelCmd;
            FieldList lListFields = new FieldList();
            String lQuery;
            OperationResult lResult = new OperationResult();
            try
            {

                lDataBase = Instance.CreateDatabase(pConnInfo);

                lQuery = PosDevicexLineDetailsSectionsQd.qAllFieldsFromPosDevicexLineDetailsSections;

               
                // Each filter is added only when its key is present. For example, if only _PDLD_ID
                // holds 5, the query gains one clause and the FieldList gains one parameter named
                // after that column with value 5.
                if(pLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_ID))
                {
                    // The ">>" token followed by the column name must match the name used in
                    // lListFields.Add below, or the value will not bind to this clause.
                    lQuery += " AND " +
                              PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name, pLineDetailsValues[PosDevicexLineDetailsSectionsTd._PDLDS_ID].DBToDecimal());
                }
               
                if (pLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLD_ID))
                {
                    lQuery += " AND " +
                              PosDevicexLineDetailsSectionsTd._PDLD_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLD_ID.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLD_ID.Name, pLineDetailsValues[PosDevicexLineDetailsSectionsTd._PDLD_ID].DBToDecimal());
                }

                if (pLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._LDR_ID))
                {
                    lQuery += " AND " +
                              PosDevicexLineDetailsSectionsTd._LDR_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._LDR_ID.Name;
                    // Unlike the other id filters, _LDR_ID is bound as a string rather than
                    // converted with DBToDecimal.
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._LDR_ID.Name, pLineDetailsValues[PosDevicexLineDetailsSectionsTd._LDR_ID].ToString());
                }

                if (pLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR))
                {
                    lQuery += " AND " +
                              PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR.Name, pLineDetailsValues[PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR].DBToDecimal());
                }

                if (pLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS))
                {
                    lQuery += " AND " +
                              PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name;
                    // The status value is upper-cased before binding, so "a" and "A" both filter
                    // as "A".
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name, pLineDetailsValues[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString().ToUpper());
                }


                lSelCmd = new SelectCommand(lQuery);
                lSelCmd.Fields.AddRange(lListFields);
                // Parameters are attached only after every clause has been appended, so the
                // FieldList and the query text stay in step.
                lResult.ReturnObject = lSelCmd.ReturnData(lDataBase, pPage, pRowCount);

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }


        /// <summary>
        /// Counts matching configurations and reports whether at least one exists. Any exception,
        /// including a connection failure, yields false, so callers cannot tell an error from an
        /// empty result.
        /// </summary>
        public static bool ExistConfiguration(ConnectionInfo pConnInfo, DataFieldCollection pLineDetailsValues)
        {
            DataBase lDataBase;
            SelectCommand lSelCmd;
            String lQuery;
            int lRegNbr = 0;

            FieldList lListFields = new FieldList();

            try
            {

                lDataBase = Instance.CreateDatabase(pConnInfo);

                // This base query uses the aliases PDLD and PDLDS, and the filters below refer to
                // those aliases. Renaming either alias in the query dictionary would break the
                // appended clauses.
                lQuery = PosDevicexLineDetailsSectionsQd.qExistConfiguration;


                // These filters use keys from PosdeviceXLineDetailsTd, the parent line-details
                // columns. Only the last filter uses the sections table.
                if (pLineDetailsValues.ContainsKey(PosdeviceXLineDetailsTd._PDLD_ID))
                {
                    lQuery += " AND PDLD." +
                              PosdeviceXLineDetailsTd._PDLD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_ID.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._PDLD_ID.Name, pLineDetailsValues[PosdeviceXLineDetailsTd._PDLD_ID].DBToDecimal());
                }

                if (pLineDetailsValues.ContainsKey(PosdeviceXLineDetailsTd._LD_ID))
                {
                    lQuery += " AND PDLD." +
                              PosdeviceXLineDetailsTd._LD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._LD_ID.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._LD_ID.Name, pLineDetailsValues[PosdeviceXLineDetailsTd._LD_ID].DBToDecimal());
                }

                if (pLineDetailsValues.ContainsKey(PosdeviceXLineDetailsTd._PD_CODE))
                {
                    lQuery += " AND PDLD." +
                              PosdeviceXLineDetailsTd._PD_CODE.Name + " = >>" + PosdeviceXLineDetailsTd._PD_CODE.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._PD_CODE.Name, pLineDetailsValues[PosdeviceXLineDetailsTd._PD_CODE].DBToDecimal());
                }

                if (pLineDetailsValues.ContainsKey(PosdeviceXLineDetailsTd._PDLD_STATUS))
                {
                    lQuery += " AND PDLD." +
                              PosdeviceXLineDetailsTd._PDLD_STATUS.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_STATUS.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._PDLD_STATUS.Name, pLineDetailsValues[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString().ToUpper());
                }

                if (pLineDetailsValues.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS))
                {
                    lQuery += " AND PDLDS." +
                              PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name, pLineDetailsValues[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString().ToUpper());
                }


                lSelCmd = new SelectCommand(lQuery);
                lSelCmd.Fields.AddRange(lListFields);
                // ReturnScalar's value is converted with Convert.ToInt32. A count of 0 returns
                // false, and any positive count returns true.
                lRegNbr = Convert.ToInt32(lSelCmd.ReturnScalar(lDataBase));

                if (lRegNbr > 0)
                    return true;


                return false;

            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Returns every matching section joined to its line details, with no paging, unlike List.
        /// Keys from both table definitions are accepted, and each is prefixed with the alias of
        /// the table it belongs to.
        /// </summary>
        public static OperationResult ListSelectedSections(ConnectionInfo pConnInfo, DataFieldCollection pFieldSections)
        {
            OperationResult lResult = new OperationResult();
            DataBase lDataBase;
            SelectCommand lSelCmd;
            FieldList lListFields = new FieldList();
            String lQuery;
            try
            {

                lDataBase = Instance.CreateDatabase(pConnInfo);

                // The _PDLD_ID key taken from the sections definition is qualified with the PDLD
                // alias, so it filters on the parent row's column rather than the section's.
                lQuery = PosDevicexLineDetailsSectionsQd.qSelectedSection;

                if (pFieldSections.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLD_ID))
                {
                    lQuery += " AND PDLD." +
                              PosDevicexLineDetailsSectionsTd._PDLD_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLD_ID.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLD_ID.Name, pFieldSections[PosDevicexLineDetailsSectionsTd._PDLD_ID].DBToDecimal());
                }

                if (pFieldSections.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_ID))
                {
                    lQuery += " AND PDLDS." +
                              PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_ID.Name, pFieldSections[PosDevicexLineDetailsSectionsTd._PDLDS_ID].DBToDecimal());
                }

                if (pFieldSections.ContainsKey(PosdeviceXLineDetailsTd._LD_ID))
                {
                    lQuery += " AND PDLD." +
                              PosdeviceXLineDetailsTd._LD_ID.Name + " = >>" + PosdeviceXLineDetailsTd._LD_ID.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._LD_ID.Name, pFieldSections[PosdeviceXLineDetailsTd._LD_ID].DBToDecimal());
                }

                if (pFieldSections.ContainsKey(PosdeviceXLineDetailsTd._PD_CODE))
                {
                    lQuery += " AND PDLD." +
                              PosdeviceXLineDetailsTd._PD_CODE.Name + " = >>" + PosdeviceXLineDetailsTd._PD_CODE.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._PD_CODE.Name, pFieldSections[PosdeviceXLineDetailsTd._PD_CODE].DBToDecimal());
                }

               
                if (pFieldSections.ContainsKey(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS))
                {
                    lQuery += " AND PDLDS." +
                                PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name + " = >>" + PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name;
                    lListFields.Add(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS.Name, pFieldSections[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString().ToUpper());
                }

                if (pFieldSections.ContainsKey(PosdeviceXLineDetailsTd._PDLD_STATUS))
                {
                    lQuery += " AND PDLD." +
                                PosdeviceXLineDetailsTd._PDLD_STATUS.Name + " = >>" + PosdeviceXLineDetailsTd._PDLD_STATUS.Name;
                    lListFields.Add(PosdeviceXLineDetailsTd._PDLD_STATUS.Name, pFieldSections[PosdeviceXLineDetailsTd._PDLD_STATUS].ToString().ToUpper());
                }


                lSelCmd = new SelectCommand(lQuery);
                lSelCmd.Fields.AddRange(lListFields);
                // The ReturnData overload without page arguments is used here, so the full result
                // set comes back.
                lResult.ReturnObject = lSelCmd.ReturnData(lDataBase);

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }


        /// <summary>
        /// Inserts one section row inside the caller's transaction and puts the new row's id, as
        /// returned by the data object, in ReturnObject. The caller is responsible for committing
        /// or rolling back. pConnInfo is not used by this overload.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = null;

            try
            {
                lResult = new OperationResult();

                decimal lPOSDEVICEXLINEDETAILSSECTIONID;

                DataFieldCollection lPosDevicexLineSectionValues;

                if (!lResult.IsValid)
                    return lResult;

                lPosDevicexLineSectionValues = new DataFieldCollection();

                // Only these six fields are copied from pValues, each converted to a string. Any
                // other keys the caller passes are ignored by the insert.
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLD_ID, pValues[PosDevicexLineDetailsSectionsTd._PDLD_ID].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._LDR_ID, pValues[PosDevicexLineDetailsSectionsTd._LDR_ID].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString());

                // The decimal returned here becomes ReturnObject below. Any exception from the
                // insert goes to the catch, which leaves ReturnObject unset.
                lPOSDEVICEXLINEDETAILSSECTIONID = PosDevicexLineDetailsSectionsDo.InsertPosDevicexLineDetailsSections(lPosDevicexLineSectionValues, pTransaction);

                if (!lResult.IsValid)
                    return lResult;

                if (lResult.IsValid)
                    lResult.AddOperationMessage("InsertSucessfuly");

                // The message key "InsertSucessfuly" is added before this line. Callers that look
                // for it must use that exact spelling.
                lResult.ReturnObject = lPOSDEVICEXLINEDETAILSSECTIONID;

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// The Transaction is created outside the try, so a failure to create the database or
        /// transaction propagates to the caller. The inner Insert catches its own exceptions, so
        /// this catch mainly covers failures in Commit or Rollback.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult();
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // lResult is replaced by the inner result. An exception caught below is therefore
                // recorded on that result, not on the one created above.
                lResult = Insert(pConnInfo, lTransaction, pValues);
                if (lResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {

                if (lTransaction != null)
                    lTransaction.Rollback();

                lResult.OperationException = new SerializableException(ex);

            }

            return lResult;

        }

        /// <summary>
        /// Runs the transactional Update in its own transaction. As with Insert, the transaction is
        /// built before the try, so setup failures reach the caller.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult();
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                lResult = Update(pConnInfo, lTransaction, pValues);
                // This overload commits only when the inner Update reports a valid result, and
                // rolls back otherwise, like the Insert and Delete overloads.
                if (lResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();

            }
            catch (Exception ex)
            {

                if (lTransaction != null)
                    lTransaction.Rollback();

                lResult.OperationException = new SerializableException(ex);

            }

            return lResult;
        }




        /// <summary>
        /// Updates one section row inside the caller's transaction. The data object's outcome is
        /// recorded as a child result rather than returned directly.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = null;

            try
            {
                lResult = new OperationResult();

                DataFieldCollection lPosDevicexLineSectionValues;

                if (!lResult.IsValid)
                    return lResult;

                lPosDevicexLineSectionValues = new DataFieldCollection();
  
                
                // _PDLDS_ID is always sent, presumably as the row key. The remaining fields depend
                // on the status.
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_ID, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_ID].ToString());

                // The comparison is ordinal and case-sensitive, so only the exact string "A" skips
                // these three fields. With "A" only the id, registration date, user and status are
                // sent. With "I" or "a", the line-details id, LDR id and section number are also
                // sent.
                if (!pValues[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString().Equals("A"))
                {
                    lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._LDR_ID, pValues[PosDevicexLineDetailsSectionsTd._LDR_ID].ToString());
                    lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLD_ID, pValues[PosDevicexLineDetailsSectionsTd._PDLD_ID].ToString());
                    lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_SECTIONNBR].ToString());
                }
                // These three fields are added for every status, after the conditional ones.
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_REGDATE].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_REGUSER].ToString());
                lPosDevicexLineSectionValues.Add(PosDevicexLineDetailsSectionsTd._PDLDS_STATUS, pValues[PosDevicexLineDetailsSectionsTd._PDLDS_STATUS].ToString());


                // pConnInfo and pTransaction are both passed to the data object, so the update
                // takes part in the caller's transaction.
                lResult.ChildOperationResults.Add(PosDevicexLineDetailsSectionsDo.Update(lPosDevicexLineSectionValues, pConnInfo, pTransaction));

                if (!lResult.IsValid)
                    return lResult;

                // On success the message key "InsertSucessfuly" is added, the same key Insert
                // uses, so callers cannot tell an update from an insert by this message.
                if (lResult.IsValid)
                    lResult.AddOperationMessage("InsertSucessfuly");

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }


        /// <summary>
        /// Removes sections by calling PosDevicexLineDetailsSectionsDo.Inactivate with the caller's
        /// values in a transaction it opens and owns. It commits only when the result is valid.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pPosDeviceLineDetailsValues)
        {
            OperationResult lResult = null;

            Transaction lTransaction = null;
            DataBase lDataBase;

            try
            {
                lResult = new OperationResult();
                lDataBase = Instance.CreateDatabase(pConnInfo);
                // The transaction is created inside the try. If CreateDatabase throws,
                // lTransaction stays null, which the null check in the catch relies on.
                lTransaction = new Transaction(lDataBase);

        
                // The whole input collection is passed through unchanged, so which rows are
                // affected is decided entirely by Inactivate.
                lResult.ChildOperationResults.Add(PosDevicexLineDetailsSectionsDo.Inactivate(lTransaction, pPosDeviceLineDetailsValues));

                // The "DELETE_SUCCESSFUL" message is added before Commit. If Commit then throws,
                // the result carries both that message and the exception.
                if (lResult.IsValid)
                {
                    lResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    lTransaction.Commit();
                }
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {

                // Rollback is attempted only if the transaction was created. A failure in Rollback
                // itself would escape this method.
                if (lTransaction != null)
                    lTransaction.Rollback();

                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }


    }
}
