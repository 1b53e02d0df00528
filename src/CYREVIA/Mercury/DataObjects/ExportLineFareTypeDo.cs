/*
 * Calls two Oracle stored procedures for export line fare type records: Save writes one record
 * through a caller-supplied transaction, and List reads records on a database created from
 * connection info. Both methods build an ordered parameter list from a DataFieldCollection,
 * sending DBNull for any field key that is absent. They then run the procedure and read its status
 * and message outputs back by position in the parameter list. Failures come back inside the
 * OperationResult instead of being thrown: an exception is wrapped in a SerializableException, and
 * a failing procedure status becomes an error message. The two List overloads share one path,
 * where page 0 with row count 0 means no paging.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Stateless holder of the data access calls; nothing is kept between calls, so each call
    /// depends only on its own arguments and connection.
    /// </summary>
    public static class ExportLineFareTypeDo
    {
        /// <summary>
        /// Sends every field of one record to the add procedure inside pTransaction, so committing
        /// or rolling back stays with the caller. On success ReturnObject holds the P_ELFT_ID value
        /// as it stands after the procedure runs. On a nonzero status it holds nothing, and the
        /// message text is added as an error instead.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult lResult = new OperationResult();
            IDataParameter pvParameter;
            List<IDataParameter> pvParameters = new List<IDataParameter>();

            if (lResult.IsValid)
            {
                try
                {
                    // The query is bound to the caller's transaction rather than to a new
                    // connection, so this call joins whatever unit of work the caller opened.
                    SqlQuery lNQ = new SqlQuery(pTransaction, "WADM_ADD_EXPORTLINEFARETYPE");

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                    pvParameter.ParameterName = "P_PROC_VERSION";
                    pvParameter.Direction = ParameterDirection.Input;
                    // A fixed value sent with each call of this procedure; List sends the same
                    // value to its own procedure.
                    pvParameter.Value = "13001";
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Number;
                    // Output slot for the procedure's status code. It must stay second in the
                    // list, because the check after execution reads it as Parameters[1].
                    pvParameter.ParameterName = "P_RESULT";
                    pvParameter.Direction = ParameterDirection.Output;
                    pvParameter.Value = 0;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)pvParameter).Size = 200;
                    // Output slot for the status message, read as Parameters[2] when the status is
                    // not "0". Size sets the buffer for the returned text at 200 here, against
                    // 1000 in List.
                    pvParameter.ParameterName = "P_RESULT_MSG";
                    pvParameter.Direction = ParameterDirection.Output;
                    pvParameter.Value = string.Empty;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                    pvParameter.ParameterName = "P_ELFT_ID";
                    // InputOutput, so a caller may omit the id and send DBNull, and whatever the
                    // procedure writes back is what Save returns. It must stay fourth, because it
                    // is read as Parameters[3].
                    pvParameter.Direction = ParameterDirection.InputOutput;
                    // Each optional field follows this pattern: a present key is converted with a
                    // DBTo helper, and a missing key becomes DBNull, so the procedure receives a
                    // SQL NULL for it.
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_ID))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_ID].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Char;
                    pvParameter.ParameterName = "P_ELFT_ORIG_TYPE";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_ORIG_TYPE))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_ORIG_TYPE].ToString();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Int32;
                    pvParameter.ParameterName = "P_ELFT_LM_ID_DEST";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._LM_ID_DEST))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._LM_ID_DEST].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Int32;
                    pvParameter.ParameterName = "P_ELFT_LM_ID_ORIG";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._LM_ID_ORIG))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._LM_ID_ORIG].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Int32;
                    pvParameter.ParameterName = "P_ELFT_LG_ID_ORIG";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._LG_ID_ORIG))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._LG_ID_ORIG].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Int32;
                    pvParameter.ParameterName = "P_ELFT_DEST_SECENTRY";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_DEST_SECENTRY))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_DEST_SECENTRY].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Int32;
                    pvParameter.ParameterName = "P_ELFT_DEST_SECEXIT";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_DEST_SECEXIT))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_DEST_SECEXIT].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Int32;
                    pvParameter.ParameterName = "P_ELFT_EXTCODE";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_EXTCODE))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_EXTCODE].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Char;
                    pvParameter.ParameterName = "P_ELFT_STATUS";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_STATUS))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_STATUS].DBToString();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.DateTime;
                    pvParameter.ParameterName = "P_ELFT_REGDATE";
                    pvParameter.Direction = ParameterDirection.Input;
                    // The date is converted with DBToDateTime before it is bound to the DateTime
                    // parameter, so the stored value must be one that helper accepts.
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_REGDATE))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_REGDATE].DBToDateTime();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.VarChar;
                    pvParameter.ParameterName = "P_ELFT_REGUSER";
                    pvParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ExportLineFareTypeTd._ELFT_REGUSER))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._ELFT_REGUSER].DBToString();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    pvParameter = lNQ.DataBase.CreateParameter();
                    ((OracleParameter)pvParameter).OracleType = OracleType.Number;
                    pvParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    pvParameter.Direction = ParameterDirection.Input;
                    // Optional like the other fields: an absent key sends NULL, and the procedure
                    // decides how that value is used.
                    if (pValues.ContainsKey(ExportLineFareTypeTd._FL_UPDONLYSTATUS))
                        pvParameter.Value = pValues[ExportLineFareTypeTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        pvParameter.Value = DBNull.Value;
                    pvParameters.Add(pvParameter);

                    // Parameters go in by list order, and the status check relies on that order:
                    // index 1 is the status, 2 the message and 3 the id.
                    lNQ.Parameters.AddRange(pvParameters);
                    // Any provider or procedure exception jumps to the catch and skips the status
                    // check, so ReturnObject stays unset.
                    lNQ.ExecuteNonQueryProc();

                    // Status is compared as text, so "0" means success whatever numeric type the
                    // provider returns. Any other value, such as "1", turns the message into an
                    // error. If the status comes back as DBNull, ToString gives an empty string,
                    // which is not "0", so it also counts as a failure.
                    if (lNQ.Parameters[1].Value.ToString() != "0") 
                        lResult.AddErrorMessage(lNQ.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lNQ.Parameters[3].Value;
                }
                catch (Exception Ex)
                {
                    // The exception is captured, not rethrown, and the transaction is left
                    // untouched; the caller must inspect OperationException and decide whether to
                    // roll back.
                    lResult.OperationException = new SerializableException(Ex);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Unpaged form: passes 0 and 0, which the paged overload treats as a request to fetch
        /// every matching row.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Sends whichever fields are present in pFieldValues and returns the rows of the P_CUR
        /// cursor as a table in ReturnObject. pPage and pRowCount reach the paged execute unless
        /// both are zero.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, Int32 pPage, Int32 pRowCount)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> pvParameters = new List<IDataParameter>();
            // Unlike Save, this creates its own database from pConnInfo, so the read runs outside
            // any caller transaction.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
            
            try
            {
                SqlQuery lNQ = new SqlQuery(lDataBase, "WADM_SEL_EXPORTLINEFARETYPE");

                IDataParameter pvParameter;

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_PROC_VERSION";
                pvParameter.Direction = ParameterDirection.Input;
                pvParameter.Value = "13001";
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                // Same position as in Save, so Parameters[1] still reads the status after
                // execution.
                pvParameter.ParameterName = "P_RESULT";
                pvParameter.Direction = ParameterDirection.Output;
                pvParameter.Value = 0;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)pvParameter).Size = 1000;
                pvParameter.ParameterName = "P_RESULT_MSG";
                pvParameter.Direction = ParameterDirection.Output;
                pvParameter.Value = string.Empty;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_ID";
                // Input only here, unlike Save, so nothing is read back from the id after
                // execution.
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._ELFT_ID))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._ELFT_ID].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.Char;
                pvParameter.ParameterName = "P_ELFT_ORIG_TYPE";
                pvParameter.Direction = ParameterDirection.Input;
                // Same present-or-DBNull pattern as Save; any of these fields can be left out of
                // pFieldValues.
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._ELFT_ORIG_TYPE))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._ELFT_ORIG_TYPE].DBToString();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_LM_ID_DEST";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._LM_ID_DEST))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._LM_ID_DEST].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_LM_ID_ORIG";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._LM_ID_ORIG))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._LM_ID_ORIG].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_LG_ID_ORIG";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._LG_ID_ORIG))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._LG_ID_ORIG].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_DEST_SECENTRY";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._ELFT_DEST_SECENTRY))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._ELFT_DEST_SECENTRY].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_DEST_SECEXIT";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._ELFT_DEST_SECEXIT))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._ELFT_DEST_SECEXIT].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.UInt32;
                pvParameter.ParameterName = "P_ELFT_EXTCODE";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._ELFT_EXTCODE))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._ELFT_EXTCODE].DBToDecimal();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.Char;
                pvParameter.ParameterName = "P_ELFT_STATUS";
                pvParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ExportLineFareTypeTd._ELFT_STATUS))
                    pvParameter.Value = pFieldValues[ExportLineFareTypeTd._ELFT_STATUS].DBToString();
                else
                    pvParameter.Value = DBNull.Value;
                pvParameters.Add(pvParameter);

                pvParameter = lNQ.DataBase.CreateParameter();
                ((OracleParameter)pvParameter).OracleType = OracleType.Cursor;
                // Output cursor with no value set; the DataTable execute fills its result from
                // this cursor, so it must be in the list before execution.
                pvParameter.ParameterName = "P_CUR";
                pvParameter.Direction = ParameterDirection.Output;
                pvParameters.Add(pvParameter);

                lNQ.Parameters.AddRange(pvParameters);
                // Both zero selects the unpaged call. Any other pair goes to the paged overload:
                // page 2 with 50 rows does, and so does page 3 with row count 0, because only both
                // values being zero counts as unpaged.
                if (pPage == 0 && pRowCount == 0)
                    lResult.ReturnObject = lNQ.ExecuteDataTableProc();
                else
                    lResult.ReturnObject = lNQ.ExecuteDataTableProc(pPage, pRowCount);

                // Only a status of exactly "1" is treated as an error here, while Save rejects
                // anything other than "0", so another nonzero status would pass silently. The
                // table is already in ReturnObject, so an error result still carries whatever rows
                // came back.
                if (lNQ.Parameters[1].Value.ToString() == "1") lResult.AddErrorMessage(lNQ.Parameters[2].Value.ToString());
            }
            catch (Exception Ex)
            {
                // If execution itself threw, ReturnObject was never assigned and the caller sees
                // only the wrapped exception.
                lResult.OperationException = new SerializableException(Ex);
            }

            // Callers must check both the error messages and OperationException, since a returned
            // result alone does not show success.
            return lResult;
        }
    }
}
