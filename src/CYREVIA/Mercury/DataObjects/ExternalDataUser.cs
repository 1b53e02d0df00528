/*
 * Reads external data user records through SQL queries and a system parameter lookup, wrapping
 * results and errors in an OperationResult rather than throwing. Each method builds its database
 * access from the given connection info. Callers read the table from ReturnObject and check
 * OperationException. The lookup by conditions also flags users that are missing or already
 * imported.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public class ExternalDataUser
    {
        public static OperationResult GetExternalDataUser(ConnectionInfo pConnectionInfo, DataFieldCollection pConditionField)
        {
            OperationResult or = new OperationResult();
            try
            {

                // Checks each condition value for emptiness and records a Required_ error carrying
                // that field's name. It returns as soon as the result is no longer valid, so no
                // query runs in that case.
                foreach(var i in pConditionField.Keys)
                {
                    if (string.IsNullOrEmpty(pConditionField[i].ToString())) or.OperationException = new SerializableException(new Exception("Required_" + i.Name));
                    if (!or.IsValid) return or;
                }
                string sql = ExternalDataUsersQd.qExternalDataUserList;
                SqlQuery qry = new SqlQuery(Instance.CreateDatabase(pConnectionInfo), sql);
                // All condition fields are passed together as query parameters.
                qry.AddParameter(pConditionField);
                var dt = qry.ExecuteDataTable();
                // The table is stored before the checks below, so callers receive it even
                // alongside a not-found or already-imported error.
                or.ReturnObject = dt;
                if (dt.Rows.Count == 0)
                {
                    or.OperationException = new SerializableException(new Exception("ExternalDataUser_Non_Exists"));
                }
                if (dt.Rows.Count > 0)
                {

                    // Only the first row's status is compared; a match with the imported status
                    // rejects the user.
                    if (dt.Rows[0][ExternalDataUserTd._EDUSR_STATUS.Name].ToString() == ExternalDataUserTd.EDUSR_STATUS_Imported)
                    {
                        or.OperationException = new SerializableException(new Exception("ExternalDataUser_has_already_imported"));
                        return or;
                    }
                }
            }
            catch (Exception ex)
            {
                or.OperationException = new SerializableException(ex);
            }
            return or;
        }

        public static OperationResult GetExternalDataUserByEusrId(decimal pEusrId, ConnectionInfo pConnectionInfo)
        {
            OperationResult or = new OperationResult();
            // Created outside the try block, so a failure here is not turned into an
            // OperationResult error.
            DataBase db = Instance.CreateDatabase(pConnectionInfo);
            try
            {
                SqlQuery qry = new SqlQuery(db, ExternalDataUsersQd.qExternalDataUserByEdusrId);
                qry.AddParameter(ExternalDataUserTd._EDUSR_ID.Name, pEusrId);
                or.ReturnObject = qry.ExecuteDataTable();

            }
            catch (Exception ex)
            {
                or.OperationException = new SerializableException(ex);
            }
            return or;
        }

        public static OperationResult GetSearchExternalUserField(ConnectionInfo pConnectionInfo, string pSpType)
        {
            OperationResult or = new OperationResult();
            try
            {
                // Replaces the empty result with the lookup of the enabled system parameter of the
                // given type.
                or = Select.SystemParameter(pSpType, SystemParameterTd.Values.Enabled.ToString(), pConnectionInfo);
            }
            catch (Exception)
            {
                // On failure the new, empty result is returned with no exception recorded.
                return or;
            }
            return or;
        }
    }
}
