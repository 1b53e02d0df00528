/*
 * Validates, saves, deletes, lists and fetches records keyed by CLRETPSG_ID, placing returned data
 * and caught exceptions in an OperationResult. SaveRegister creates one transaction and routes the
 * values to Update when CLRETPSG_ID is among the keys, otherwise to Insert. It then commits or
 * rolls back on the returned result's validity. Insert and Update run their validation before
 * calling ClrExternalTranspPassengersDo and leave the transaction open for the caller. Delete
 * manages a transaction of its own, List builds a filtered, paged query, and GetRow reads one row
 * by id.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ClrExternalTranspPassengers
    {
        /// <summary>
        /// Required checks for CLRC_ID, TP_ID, CLRCT_ID and the passenger quantity run only if
        /// conversion validation left the result valid; the id key is absent on this path.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._TP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRCT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRETPSG_PSGQTY, pValues, pResult);
            }
        }

        /// <summary>
        /// Adds the CLRETPSG_ID key to the insert checks because an update needs the row's id.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRETPSG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._TP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRCT_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalTranspPassengersTd._CLRETPSG_PSGQTY, pValues, pResult);
            }
        }

        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTr = null;
            OperationResult vResult = null;

            try
            {
                vResult = new OperationResult();

                if (vResult.IsValid)
                {
                    vTr = new Transaction(Instance.CreateDatabase(pConnInfo));

                    // ContainsKey decides the path, so any entry under CLRETPSG_ID, whatever its
                    // value, sends the values to Update.
                    if (pValues.ContainsKey(ClrExternalTranspPassengersTd._CLRETPSG_ID))
                        vResult = Update(vTr, pValues);
                    else
                        vResult = Insert(pConnInfo, vTr, pValues);

                    // The result tested here is the one returned by Insert or Update, which
                    // replaced the fresh result created above.
                    if (vResult.IsValid)
                        vTr.Commit();
                    else
                        vTr.Rollback();
                }
            }
            catch (Exception ex)
            {
                // Rollback is skipped when the transaction was never created.
                if (vTr != null)
                    vTr.Rollback();

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// A validation failure skips the data-layer call and returns an id of 0.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal vCLRETPSG_ID = 0;
            OperationResult vResult = null;

            try
            {
                vResult = new OperationResult();

                ValidateInsert(pValues, vResult);

                if (vResult.IsValid)
                {
                    vResult.ChildOperationResults.Add(ClrExternalTranspPassengersDo.Insert(pValues, pTransaction, pConnInfo));
                    // The last child result is the one from the insert just added; its
                    // ReturnObject is converted to the new id, with null becoming 0.
                    vCLRETPSG_ID = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count-1].ReturnObject);

                    if (vResult.IsValid)
                        vResult.AddOperationMessage("InsertSucessfuly");
                }

                vResult.ReturnObject = vCLRETPSG_ID;
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Works on a transaction supplied by the caller and does not end it, so several updates
        /// can share one commit.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal vCLRETPSG_ID = 0;
            OperationResult vResult = new OperationResult();

            try
            {
                ValidateUpdate(pValues, vResult);

                if (vResult.IsValid)
                {
                    vResult.ChildOperationResults.Add(ClrExternalTranspPassengersDo.Update(pTransaction, pValues));
                    // The returned id is read from the input values, so a CLRETPSG_ID of 7 in
                    // pValues yields ReturnObject 7.
                    vCLRETPSG_ID = pValues[ClrExternalTranspPassengersTd._CLRETPSG_ID].DBToDecimal();

                    if (vResult.IsValid)
                        vResult.AddOperationMessage("UpdateSucessfuly");
                }

                vResult.ReturnObject = vCLRETPSG_ID;
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// No validation happens before the delete; the data layer receives the values as given,
        /// and this method commits or rolls back its own transaction.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult vResult = null;
            Transaction vTransaction = null;

            try
            {
                vResult = new OperationResult();
                //Create transaction
                DataBase vConnection = Instance.CreateDatabase(pConnInfo);
                vTransaction = new Transaction(vConnection);

                vResult.ChildOperationResults.Add(ClrExternalTranspPassengersDo.Delete(vTransaction, pValues));

                // The delete is kept only when the result is still valid after adding the
                // data-layer result.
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
                if (vTransaction != null)
                    vTransaction.Rollback();

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Appends an AND condition to the base query for each of CLRC_ID, TP_ID and CLRCT_ID found
        /// in the filters, pairing each &gt;&gt;name placeholder with a parameter of the same name.
        /// For example, filters holding only CLRCT_ID 3 add a single condition and one parameter.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            DataBase vConnection;
            SelectCommand vSelect;
            FieldList vParameters = new FieldList();
            string vStr;
            OperationResult vResult = new OperationResult();

            try
            {
                vConnection = Instance.CreateDatabase(pConnInfo);
                vStr = ClrExternalTranspPassengersQd.qList;

                if (pFilterValues.ContainsKey(ClrExternalTranspPassengersTd._CLRC_ID))
                {
                    vStr += " AND " + ClrExternalTranspPassengersTd.TableAlias + "." + ClrExternalTranspPassengersTd._CLRC_ID.Name + " = >>" + ClrExternalTranspPassengersTd._CLRC_ID.Name;
                    vParameters.Add(ClrExternalTranspPassengersTd._CLRC_ID.Name, pFilterValues[ClrExternalTranspPassengersTd._CLRC_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(ClrExternalTranspPassengersTd._TP_ID))
                {
                    vStr += " AND " + ClrExternalTranspPassengersTd.TableAlias + "." + ClrExternalTranspPassengersTd._TP_ID.Name + " = >>" + ClrExternalTranspPassengersTd._TP_ID.Name;
                    vParameters.Add(ClrExternalTranspPassengersTd._TP_ID.Name, pFilterValues[ClrExternalTranspPassengersTd._TP_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(ClrExternalTranspPassengersTd._CLRCT_ID))
                {
                    vStr += " AND " + ClrExternalTranspPassengersTd.TableAlias + "." + ClrExternalTranspPassengersTd._CLRCT_ID.Name + " = >>" + ClrExternalTranspPassengersTd._CLRCT_ID.Name;
                    // Filter values are converted with DBToDecimal before binding.
                    vParameters.Add(ClrExternalTranspPassengersTd._CLRCT_ID.Name, pFilterValues[ClrExternalTranspPassengersTd._CLRCT_ID].DBToDecimal());
                }

                // Sorting uses CLRC_ID then TP_ID, both ascending; rows that share those keys get
                // no further ordering.
                vStr += " ORDER BY " + ClrExternalTranspPassengersTd._CLRC_ID.Name + ", " + ClrExternalTranspPassengersTd._TP_ID.Name + " ASC";

                vSelect = new SelectCommand(vStr);
                vSelect.Fields.AddRange(vParameters);

                // Returns only the requested page, with pPage and pRowCount passed through
                // unchanged.
                vResult.ReturnObject = vSelect.ReturnData(vConnection, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// When no row has the given id, Rows[0] throws; the catch records this as
        /// OperationException and ReturnObject stays null.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal PClrEtpsgId)
        {
            DataBase vConnection;
            SqlQuery vGetRow;
            OperationResult vResult = new OperationResult();

            try
            {
                vConnection = Instance.CreateDatabase(pConnInfo);
                vGetRow = new SqlQuery(vConnection, ClrExternalTranspPassengersQd.qGetRow);

                vGetRow.AddParameter(ClrExternalTranspPassengersTd._CLRETPSG_ID.Name, PClrEtpsgId);

                vResult.ReturnObject = vGetRow.ExecuteDataTable().Rows[0];
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
