/*
 * Runs the Oracle search procedure WADM_SEL_USERTEMPORARYINFO with optional filters taken from a
 * field collection and returns one page of matching rows. Each filter key missing from
 * pFieldValues is sent as NULL. Numeric keys pass through DBToDecimal, the birth date through
 * DBToDateTime, and text keys through ToString(). As in the other data objects here, the first
 * three parameters are a fixed version value, a numeric status output and a message output that
 * are read back by position. Exceptions inside the try block end up in the returned
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds a single query method and no state; each call creates its own database object from the
    /// connection info.
    /// </summary>
    public static class UserTemporaryInfoDo
    {
        /// <summary>
        /// Returns as ReturnObject whatever the paged ExecuteDataTableProc yields for the given
        /// page and row count.
        /// </summary>
        public static OperationResult List(
            ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult lOr = new OperationResult();
            List<IDataParameter> lInParams = new List<IDataParameter>();

            try
            {
                // Database creation sits inside the try here, so a connection failure is reported
                // through OperationException rather than thrown, unlike the photo List.
                SqlQuery lDb = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WADM_SEL_USERTEMPORARYINFO");
                #region Procedure Parameters

                IDataParameter lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_PROC_VERSION";
                lInParam.Direction = ParameterDirection.Input;
                lInParam.Value = 14001;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_RESULT";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lInParam).Size = 1000;
                lInParam.ParameterName = "P_RESULT_MSG";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                // Numeric filters all follow one pattern: a present key is converted with
                // DBToDecimal, and an absent key becomes NULL.
                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_ISS_ID";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._ISS_ID))
                    lInParam.Value = Extensions.DBToDecimal(pFieldValues[UserTemporaryInfoTd._ISS_ID]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_CD_ID";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._CD_ID))
                    lInParam.Value = Extensions.DBToDecimal(pFieldValues[UserTemporaryInfoTd._CD_ID]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_CRD_SNR";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._CRD_SNR))
                    lInParam.Value = Extensions.DBToDecimal(pFieldValues[UserTemporaryInfoTd._CRD_SNR]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                lInParam.ParameterName = "P_DT_ID";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._DT_ID))
                    lInParam.Value = Extensions.DBToDecimal(pFieldValues[UserTemporaryInfoTd._DT_ID]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                lInParam.ParameterName = "P_UTI_DOCUMENTNBR";
                lInParam.Direction = ParameterDirection.Input;
                // Text filters call ToString() directly, so a key that is present with a null
                // value throws NullReferenceException, which the catch below records.
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._UTI_DOCUMENTNBR))
                    lInParam.Value = pFieldValues[UserTemporaryInfoTd._UTI_DOCUMENTNBR].ToString();
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Number;
                // Second document type and number pair, filled the same way as the first; either
                // pair may be absent independently.
                lInParam.ParameterName = "P_DT_ID_2";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._DT_ID_2))
                    lInParam.Value = Extensions.DBToDecimal(pFieldValues[UserTemporaryInfoTd._DT_ID_2]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                lInParam.ParameterName = "P_UTI_DOCUMENTNBR2";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._UTI_DOCUMENTNBR2))
                    lInParam.Value = pFieldValues[UserTemporaryInfoTd._UTI_DOCUMENTNBR2].ToString();
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.VarChar;
                lInParam.ParameterName = "P_UTI_PHONENBR";
                lInParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._UTI_PHONENBR))
                    lInParam.Value = pFieldValues[UserTemporaryInfoTd._UTI_PHONENBR].ToString();
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.DateTime;
                lInParam.ParameterName = "P_UTI_BIRTHDATE";
                lInParam.Direction = ParameterDirection.Input;
                // A present birth date is converted with DBToDateTime; an absent one is sent as
                // NULL.
                if (pFieldValues.ContainsKey(UserTemporaryInfoTd._UTI_BIRTHDATE))
                    lInParam.Value = Extensions.DBToDateTime(pFieldValues[UserTemporaryInfoTd._UTI_BIRTHDATE]);
                else
                    lInParam.Value = DBNull.Value;
                lInParams.Add(lInParam);

                lInParam = lDb.DataBase.CreateParameter();
                ((OracleParameter)lInParam).OracleType = OracleType.Cursor;
                // Output cursor that carries the matching rows.
                lInParam.ParameterName = "P_CUR";
                lInParam.Direction = ParameterDirection.Output;
                lInParams.Add(lInParam);

                #endregion
                // The status and message reads below use indices 1 and 2, so any new parameter
                // must go after the first three.
                lDb.Parameters.AddRange(lInParams);
                // This method always uses the paged overload, even for page 0 and row count 0; it
                // has no unpaged branch like the photo List.
                lOr.ReturnObject = lDb.ExecuteDataTableProc(pPage, pRowCount);

                // Any status other than the text 0 adds the message as an error, while the rows
                // already stored in ReturnObject stay there.
                if (lDb.Parameters[1].Value.ToString() != "0")
                    lOr.AddErrorMessage(lDb.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // The exception is stored instead of being rethrown, so the caller always receives
                // lOr.
                lOr.OperationException = new SerializableException(ex);
            }
            return lOr;
        }
    }
}
