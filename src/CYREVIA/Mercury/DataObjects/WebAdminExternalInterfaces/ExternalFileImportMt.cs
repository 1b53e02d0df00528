/*
 * Lists imported external files with optional filters and records the rejection of exported users
 * or of card records. List starts from a dictionary query, adds one AND condition for each entry
 * in the filter collection, and returns one page with the newest rows first. TreatRejection
 * validates its input and then picks a branch from ERJFT_ID and ERJT_ID. One branch clears a
 * user's export date and moves the matching UserExport row from "A" to "R"; the other moves an
 * ExternalRecordCardDt row from "E" to "R". Each branch opens its own transaction and commits only
 * if its updates succeeded, and any other combination of values changes nothing.
 */
using System;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ExternalFileImportMt
    {
        /// <summary>
        /// Method that return all records in ExternalFileImportMt Table with search params
        /// </summary>
        /// <param name="pConnInfo">Connection info</param>
        /// <param name="pEFI_Values">Search params</param>
        /// <param name="pRowCount">Rows of grid</param>
        /// <param name="pPage">Page of grid</param>
        /// <returns>DataTable with retuned values</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pEFI_Values, Int32 pPage, Int32 pRowCount)
        {
            DataBase.DataBase db = null;
            SelectCommand cmd;
            FieldList fieldList = new FieldList();
            string query;
            OperationResult returnOR = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                // WHERE 1 = 1 lets every filter begin with AND. With an empty filter collection no
                // condition is added, and all rows are listed page by page.
                query = ExternalFileImportMtQd.qExternalFileImportMtGroupDetail + " WHERE 1 = 1 ";

                // Each key becomes a condition on the column with the same name, compared against
                // a >>Name token. The value is added to fieldList under that same name.
                foreach (DataField property in pEFI_Values.Keys)
                {
                    if (property.DBType == DataFieldType.Integer)
                    {
                        query += " AND " + property.Name + " = " + " >>" + property.Name;
                        fieldList.Add(property.Name, pEFI_Values[property]);
                    }
                    else if (property.DBType == DataFieldType.DateTime)
                    {
                        // Dates are compared by day, because trunc on both sides drops the time. A
                        // filter holding 14:30 on some day matches rows from any time on that day.
                        query += " AND trunc(" + property.Name + ") = " + " Trunc( >>" + property.Name + " ) ";
                        fieldList.Add(property.Name, pEFI_Values[property]);
                    }
                    else
                    {
                        query += " AND " + property.Name + " = " + " >>" + property.Name;
                        // Values of any other type are turned into text and upper-cased before
                        // they are bound. A filter of "abc" is sent as "ABC", while the column is
                        // compared as stored.
                        fieldList.Add(property.Name, pEFI_Values[property].DBToString().ToUpper());
                    }
                }
                // Rows with the newest registration come first, and EFI_ID descending orders rows
                // that share a registration date.
                query += " ORDER BY EFID_REGDATE DESC, EFI_ID DESC";

                cmd = new SelectCommand(query);
                cmd.Fields.AddRange(fieldList);

                returnOR.ReturnObject = cmd.ReturnData(db, pPage, pRowCount);

            }
            catch (Exception e)
            {
                // A null filter collection or any database error lands here. It is returned in
                // OperationException, and no ReturnObject is set.
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }

        /// <summary>
        /// Method that marks a rejected user export or card record as rejected
        /// </summary>
        /// <param name="pConnInfo">Connection info</param>
        /// <param name="pValues">Rejection values</param>
        /// <returns>Result of the operation</returns>
        public static OperationResult TreatRejection(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult returnOR = new OperationResult();
            // The time is taken once, so every row written in one call carries the same
            // registration date.
            DateTime regDate = DateTime.Now;
            DataBase.Transaction trans = null;

            List<DataField> mandatoryUserExportBatch = new List<DataField>() { ExternalRejectCardTd._ERJFT_ID, ExternalRejectCardTd._ERJT_ID };

            DataFieldCollection auxValues = null;
            DataFieldCollection auxFilter = null;

            string msg = string.Empty;

            // Conversion and the two required keys are checked outside the try, so a failure here
            // throws to the caller instead of coming back in the result.
            GenericDataObject.ValidateConversion(pValues, returnOR);

            if (!returnOR.IsValid)
            {
                msg = "Erro na conversão do(s) campo(s): " + returnOR.GetFullInvalidField().ToString();
                throw new Exception(msg);
            }

            foreach (DataField df in mandatoryUserExportBatch)
            {
                GenericDataObject.ValidateRequired(df, pValues, returnOR);
            }

            if (!returnOR.IsValid)
            {
                msg = "Campo(s) requerido(s): " + returnOR.GetFullInvalidField().ToString();
                throw new Exception(msg);
            }

            try
            {
                // The branches compare the text form of each value, so an integer 1 reads as "1".
                // If ERJFT_ID is "1" but ERJT_ID is not "45", or ERJFT_ID is neither "1" nor "3",
                // no transaction is opened and the still-valid result is returned with nothing
                // changed.
                if (pValues[ExternalRejectCardTd._ERJFT_ID].ToString() == "1")
                {
                    if (pValues[ExternalRejectCardTd._ERJT_ID].ToString() == "45")
                    {
                        // These checks run inside the try. A missing USR_ID or USRE_ID is thrown,
                        // caught below and returned in OperationException, and since trans is
                        // still null, no rollback happens.
                        GenericDataObject.ValidateRequired(ExternalRejectCardTd._USR_ID, pValues, returnOR);
                        GenericDataObject.ValidateRequired(UserExportTd._USRE_ID, pValues, returnOR);

                        if (!returnOR.IsValid)
                        {
                            msg = "Campo(s) requerido(s): " + returnOR.GetFullInvalidField().ToString();
                            throw new Exception(msg);
                        }

                        returnOR.Trace("Abrir transação ...");
                        // The transaction is opened only after this branch's inputs pass, so the
                        // User and UserExport updates below are committed or rolled back together.
                        trans = new DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                        auxValues = new DataFieldCollection();
                        auxValues.Add(UserTd._USR_ID, pValues[ExternalRejectCardTd._USR_ID]);
                        // USR_EXPORTDATE is cleared to null. The user row is identified only by
                        // the USR_ID inside the values, because UserDo.Update is given no separate
                        // filter. USRE_REGUSER is recorded as the acting user for both updates.
                        auxValues.Add(UserTd._USR_EXPORTDATE, null);
                        auxValues.Add(UserTd._USR_REGDATE, regDate);
                        auxValues.Add(UserTd._USR_REGUSER, pValues[UserExportTd._USRE_REGUSER]);

                        returnOR.ChildOperationResults.Add(UserDo.Update(trans, auxValues));

                        if (returnOR.IsValid == false)
                        {
                            msg = "Erro atualizando User.";
                            returnOR.OperationException = new SerializableException(new Exception(msg));
                            trans.Rollback();
                            return returnOR;
                        }

                        auxValues = new DataFieldCollection();
                        auxFilter = new DataFieldCollection();

                        auxFilter.Add(UserExportTd._USRE_ID, pValues[UserExportTd._USRE_ID]);
                        // The filter also requires USRE_RECSTATUS "A", so only a UserExport row
                        // still in that status is moved to "R".
                        auxFilter.Add(UserExportTd._USRE_RECSTATUS, "A");

                        auxValues.Add(UserExportTd._USRE_RECSTATUS, "R");
                        auxValues.Add(UserExportTd._USRE_REGDATE, regDate);
                        auxValues.Add(UserExportTd._USRE_REGUSER, pValues[UserExportTd._USRE_REGUSER]);

                        returnOR.ChildOperationResults.Add(UserExportDo.Update(pConnInfo, trans, auxValues, auxFilter));

                        if (returnOR.IsValid == false)
                        {
                            msg = "Erro atualizando UserExport.";
                            returnOR.OperationException = new SerializableException(new Exception(msg));
                            trans.Rollback();
                            return returnOR;
                        }
                    }
                }
                else if (pValues[ExternalRejectCardTd._ERJFT_ID].ToString() == "3")
                {
                    // All four keys must be present, and the update below filters on ERCD_ID and
                    // status.
                    GenericDataObject.ValidateRequired(ExternalRecordCardDtTd._ERCD_ID, pValues, returnOR);
                    GenericDataObject.ValidateRequired(CardStockTd._ISS_ID, pValues, returnOR);
                    GenericDataObject.ValidateRequired(CardStockTd._CD_ID, pValues, returnOR);
                    GenericDataObject.ValidateRequired(CardStockTd._CRD_SNR, pValues, returnOR);

                    if (!returnOR.IsValid)
                    {
                        msg = "Campo(s) requerido(s): " + returnOR.GetFullInvalidField().ToString();
                        throw new Exception(msg);
                    }

                    returnOR.Trace("Abrir transação ...");
                    trans = new DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                    auxValues = new DataFieldCollection();
                    auxFilter = new DataFieldCollection();

                    auxFilter.Add(ExternalRecordCardDtTd._ERCD_ID, pValues[ExternalRecordCardDtTd._ERCD_ID]);
                    // Only a card record currently in status "E" is moved to "R", and ERCD_REGUSER
                    // is recorded as the acting user.
                    auxFilter.Add(ExternalRecordCardDtTd._ERCD_STATUS, "E");

                    auxValues.Add(ExternalRecordCardDtTd._ERCD_STATUS, "R");
                    auxValues.Add(ExternalRecordCardDtTd._ERCD_REGDATE, regDate);
                    auxValues.Add(ExternalRecordCardDtTd._ERCD_REGUSER, pValues[ExternalRecordCardDtTd._ERCD_REGUSER]);

                    returnOR.ChildOperationResults.Add(ExternalRecordCardDtDo.Update(pConnInfo, trans, auxValues, auxFilter));

                    if (returnOR.IsValid == false)
                    {
                        msg = "Erro atualizando UserExport.";
                        returnOR.OperationException = new SerializableException(new Exception(msg));
                        trans.Rollback();
                        return returnOR;
                    }
                }

                // trans is null when neither branch ran, so in that case there is nothing to
                // commit or roll back.
                if (trans != null)
                {
                    if (returnOR.IsValid)
                        trans.Commit();
                    else
                        trans.Rollback();
                }

            }
            catch (Exception e)
            {
                // Catches exceptions from the branch validations and from the updates. An open
                // transaction is rolled back before the exception is stored in the result.
                if (trans != null)
                    trans.Rollback();
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }
    }
}
