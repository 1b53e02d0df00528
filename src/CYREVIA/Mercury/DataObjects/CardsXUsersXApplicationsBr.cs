/*
 * Queries the card–user–application table for unblocking, credit transfer and sequence updates,
 * each returning a DataTable or a captured exception in an OperationResult. Unblocking binds
 * caller fields as parameters, while credit transfer writes origin and destination values into the
 * query text as numeric literals. The update path increments a sequence number, then reads the row
 * back in the same transaction.
 */
using System;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    #region Class CardsXUsersXApplicationsBr
    /// <summary>
    /// Business Rules for CardsXUsersXApplications.
    /// </summary>
    public static class CardsXUsersXApplicationsBr
    {
        public static OperationResult ReturnCardsXUsersXApplicationsToUnblockCard(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            System.Data.DataTable lDataTable;
            DataBase lDataBase;

            OperationResult oResult = new OperationResult();
            string lQueryText = string.Empty;
            try
            {
                lDataBase = Instance.CreateDatabase(pConnectionInfo);
                lQueryText = CardsXUsersXApplicationsQd.qReturnCardsXUsersXApplicationsToUnblockCard;
                SqlQuery query = new SqlQuery(lDataBase, lQueryText);
                // Every key becomes a parameter named after its field, so pValues must supply the
                // names the unblock query refers to.
                foreach (DataField lDataField in pValues.Keys)
                {
                    query.AddParameter(lDataField.Name, pValues[lDataField]);
                }
                lDataTable = query.ExecuteDataTable();
                oResult.ReturnObject = lDataTable;
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }

        public static OperationResult ReturnCardsXUsersXApplicationsToTransferCredit(ConnectionInfo pConnectionInfo, DataFieldCollection pValuesOrig
            , DataFieldCollection pValuesDest)
        {
            OperationResult oResult = new OperationResult();
            try
            {
                DataBase lDataBase = Instance.CreateDatabase(pConnectionInfo);
                // The DataBase overload catches its own errors, so this catch only sees failures
                // from CreateDatabase. oResult is replaced by the inner result.
                oResult = ReturnCardsXUsersXApplicationsToTransferCredit(lDataBase, pValuesOrig, pValuesDest);
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }

        public static OperationResult ReturnCardsXUsersXApplicationsToTransferCredit(DataBase pDataBase
            , DataFieldCollection pValuesOrig, DataFieldCollection pValuesDest)
        {
            System.Data.DataTable lDataTable;

            OperationResult oResult = new OperationResult();
            string lQueryText = string.Empty;
            try
            {
                lQueryText = CardsXUsersXApplicationsQd.qReturnCardsXUsersXApplicationsToTransferCredit;
                DataField lDataField;
                foreach (DataField lField in pValuesOrig.Keys)
                {
                    lDataField = lField;
                    // Origin ISS_ID, CD_ID and CRD_SNR fill the >>NAME_ORIG markers; for example,
                    // CD_ID 42 turns >>CD_ID_ORIG into 42. Every occurrence is replaced, and keys
                    // with other names are skipped.
                    if (lDataField.Name == CardsXUsersXApplicationsTd._ISS_ID.Name
                        || lDataField.Name == CardsXUsersXApplicationsTd._CD_ID.Name
                        || lDataField.Name == CardsXUsersXApplicationsTd._CRD_SNR.Name)
                    {
                        lQueryText = lQueryText.Replace(">>" + lDataField.Name + "_ORIG",
                            ToNumericLiteral(pValuesOrig[lDataField]));
                    }
                    else if (lDataField.Name == CardsXUsersXApplicationsTd._APP_ID.Name)
                        lQueryText = lQueryText.Replace("1 = 1", lDataField.Name + " = " +
                            ToNumericLiteral(pValuesOrig[lDataField]));
                    else if (lDataField.Name == CardsXUsersXApplicationsTd._APP_ISS_ID.Name)
                        lQueryText = lQueryText.Replace("2 = 2", lDataField.Name + " = " +
                            ToNumericLiteral(pValuesOrig[lDataField]));
                }
                // Destination fields fill only the >>NAME_DEST markers, and application filters
                // come from the origin set alone.
                foreach (DataField lField in pValuesDest.Keys)
                {
                    lDataField = lField;
                    if (lDataField.Name == CardsXUsersXApplicationsTd._ISS_ID.Name
                        || lDataField.Name == CardsXUsersXApplicationsTd._CD_ID.Name
                        || lDataField.Name == CardsXUsersXApplicationsTd._CRD_SNR.Name)
                    {
                        lQueryText = lQueryText.Replace(">>" + lDataField.Name + "_DEST",
                            ToNumericLiteral(pValuesDest[lDataField]));
                    }
                }
                // No parameters are added, because every value is now a literal in the text. A
                // marker with no matching key stays in the query unchanged.
                SqlQuery query = new SqlQuery(pDataBase, lQueryText);
                lDataTable = query.ExecuteDataTable();
                oResult.ReturnObject = lDataTable;
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }

        /// <summary>
        /// Each spliced value passes through decimal, so a non-numeric value throws and the
        /// caller's catch records it. The invariant culture keeps the point as the separator, so
        /// 12.50m becomes 12.50 whatever the server locale.
        /// </summary>
        private static string ToNumericLiteral(object pValue)
        {
            return Convert.ToDecimal(pValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public static OperationResult ReturnCardsXUsersXApplicationsUpdated(Transaction pTransaction, DataFieldCollection pValues)
        {
            System.Data.DataTable lDataTable;
            OperationResult oResult = new OperationResult();
            string lQueryText = string.Empty;
            try
            {
                // The increment runs first so that the select below, in the same transaction,
                // returns the row with the new sequence value.
                oResult.Trace("CardsXUsersXApplications: Incrementando CRDUSRAPP_CACSEQNBR...");
                // Its OperationResult is kept as a child rather than inspected, so the select
                // still runs if the increment reports an exception without throwing.
                oResult.ChildOperationResults.Add(
                    CardsXUsersXApplicationsDo.UpdateIncrementCRDUSRAPP_CACSEQNBR(null, pTransaction, pValues));

                // Select da tabela CardsXUsersXApplications.
                lQueryText = CardsXUsersXApplicationsQd.qReturnCardsXUsersXApplicationsById;
                SqlQuery query = new SqlQuery(pTransaction, lQueryText);
                // The same pValues drive both the increment and the select, so both steps target
                // the rows those fields identify.
                foreach (DataField lDataField in pValues.Keys)
                {
                    query.AddParameter(lDataField.Name, pValues[lDataField]);
                }
                oResult.Trace("CardsXUsersXApplications: Consultando...");
                lDataTable = query.ExecuteDataTable();

                oResult.ReturnObject = lDataTable;
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }
    }
    #endregion Class CardsXUsersXApplicationsBr
}
