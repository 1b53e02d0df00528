/*
 * Deletes, inserts and updates UserRechargePermission rows inside a caller's transaction, which
 * none of these methods commits or rolls back. Each method catches exceptions and stores them on
 * the returned OperationResult. Delete clears every row for one user, and DeleteByUsrDest removes
 * the rows matching user, destination user, application and issuer. Insert numbers a new row
 * through DataBaseSequence.GetNext given the user's _USR_ID. Update builds its WHERE clause from
 * whichever identifying fields are present in the values.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserRechargePermissionDo
    {
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pUserValues)
        {
            var lResult = new OperationResult();
            try
            {
                // Every row of the user is deleted with no further filter; a user with three
                // permissions loses all three.
                string lSQL = @"DELETE FROM
                                    USERRECHARGEPERMISSION
                               WHERE
                                    USR_ID = >>USR_ID";

                SqlQuery lSQLQuery = new SqlQuery(pTransaction, lSQL);

                // The user value is converted with DBToDecimal before it is bound to the >>USR_ID
                // parameter.
                lSQLQuery.AddParameter(UserDocumentsTd._USR_ID.Name, (Extensions.DBToDecimal(pUserValues[UserDocumentsTd._USR_ID])));

                lSQLQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }


        public static OperationResult DeleteByUsrDest(Transaction pTransaction, DataFieldCollection pUserValues)
        {
            var lResult = new OperationResult();
            try
            {
                // All four conditions must hold, so a row that differs in any of user,
                // destination, application or issuer is kept.
                string lSQL = @"DELETE FROM
                                        USERRECHARGEPERMISSION
                                   WHERE
                                            USR_ID      = >>USR_ID 
                                        AND USR_ID_DEST = >>USR_ID_DEST
                                        AND APP_ID      = >>APP_ID
                                        AND ISS_ID      = >>ISS_ID";

                SqlQuery lSQLQuery = new SqlQuery(pTransaction, lSQL);

                // Each identifier is converted with DBToDecimal and bound under the name the SQL
                // refers to after >>.
                lSQLQuery.AddParameter(UserRechargePermissionTd._USR_ID.Name, (Extensions.DBToDecimal(pUserValues[UserRechargePermissionTd._USR_ID])));
                lSQLQuery.AddParameter(UserRechargePermissionTd._USR_ID_DEST.Name, (Extensions.DBToDecimal(pUserValues[UserRechargePermissionTd._USR_ID_DEST])));
                lSQLQuery.AddParameter(UserRechargePermissionTd._ISS_ID.Name, (Extensions.DBToDecimal(pUserValues[UserRechargePermissionTd._ISS_ID])));
                lSQLQuery.AddParameter(UserRechargePermissionTd._APP_ID.Name, (Extensions.DBToDecimal(pUserValues[UserRechargePermissionTd._APP_ID])));

                lSQLQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            var lResult = new OperationResult(UserRechargePermissionTd.TableName, UserRechargePermissionTd.TableName);

            try
            {
                InsertCommand lCommand = new InsertCommand(UserRechargePermissionTd.TableName);

                // The user's _USR_ID is passed to GetNext as an item together with the table and
                // the _USRRP_SEQNBR column, and the number returned becomes the new row's sequence
                // number.
                List<DBItem> Items = new List<DBItem>();
                Items.Add(new DBItem(UserRechargePermissionTd._USR_ID.Name, Extensions.DBToDecimal(pValues[UserRechargePermissionTd._USR_ID])));

                var lValue = DataBaseSequence.GetNext(UserRechargePermissionTd.TableName, UserRechargePermissionTd._USRRP_SEQNBR.Name, pConnInfo, Items);

                // The number is added to the caller's pValues before the insert, so the collection
                // is changed by this call.
                pValues.Add(UserRechargePermissionTd._USRRP_SEQNBR, lValue);

                lResult.Trace("UserRechargePermissionDo: Adicionando campos ao objeto de insert");

                foreach (var lItem in pValues.Keys)
                {
                    // Only keys in TableFields are inserted; other entries in pValues are ignored.
                    if (UserRechargePermissionTd.TableFields.Contains(lItem))
                        lCommand.Fields.Add(lItem.Name, pValues[lItem],(ItemType)lItem.DBType);
                }

                lResult.Trace("UserRechargePermissionDo: Executando o Insert");

                lCommand.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            var lResult = new OperationResult(UserRechargePermissionTd.TableName, UserRechargePermissionTd.TableName);

            try
            {
                var lCommand = new UpdateCommand(UserRechargePermissionTd.TableName);
                lResult.Trace("UserRechargePermission: Adicionando campos ao objeto de update");
                // The four identifying fields are left out of the SET list; every other key,
                // _USRRP_SEQNBR included, is written as a column value.
                foreach (var lItem in pValues.Keys)
                {
                    if ((lItem != UserRechargePermissionTd._USR_ID) && (lItem != UserRechargePermissionTd._USR_ID_DEST) &&
                        (lItem != UserRechargePermissionTd._APP_ID) && (lItem != UserRechargePermissionTd._ISS_ID))
                    {
                        lCommand.Fields.Add(lItem.Name, pValues[lItem], (ItemType) lItem.DBType);
                    }
                }

                // The WHERE text grows from whichever identifying keys are present, with " AND "
                // put before every condition after the first. With _USR_ID and _APP_ID present it
                // becomes "WHERE " plus the _USR_ID condition, " AND ", then the _APP_ID
                // condition, and both values go into Conditions.
                var lWhere = "WHERE ";
                if ((pValues.ContainsKey(UserRechargePermissionTd._USR_ID)))
                {
                    if (lWhere.Trim() != "WHERE") lWhere += " AND ";
                    lWhere += UserRechargePermissionTd._USR_ID.Name + " = >>" + UserRechargePermissionTd._USR_ID.Name;
                    // Each condition value is converted with DBToDecimal and registered under the
                    // same name the WHERE text uses after >>.
                    lCommand.Conditions.Add(UserRechargePermissionTd._USR_ID.Name, (Extensions.DBToDecimal(pValues[UserRechargePermissionTd._USR_ID])));
                }

                if ((pValues.ContainsKey(UserRechargePermissionTd._USR_ID_DEST)))
                {
                    if (lWhere.Trim() != "WHERE") lWhere += " AND ";
                    lWhere += UserRechargePermissionTd._USR_ID_DEST.Name + " = >>" + UserRechargePermissionTd._USR_ID_DEST.Name;
                    lCommand.Conditions.Add(UserRechargePermissionTd._USR_ID_DEST.Name, (Extensions.DBToDecimal(pValues[UserRechargePermissionTd._USR_ID_DEST])));
                }

                if ((pValues.ContainsKey(UserRechargePermissionTd._APP_ID)))
                {
                    if (lWhere.Trim() != "WHERE") lWhere += " AND ";
                    lWhere += UserRechargePermissionTd._APP_ID.Name + " = >>" + UserRechargePermissionTd._APP_ID.Name;
                    lCommand.Conditions.Add(UserRechargePermissionTd._APP_ID.Name, (Extensions.DBToDecimal(pValues[UserRechargePermissionTd._APP_ID])));
                }

                if ((pValues.ContainsKey(UserRechargePermissionTd._ISS_ID)))
                {
                    if (lWhere.Trim() != "WHERE") lWhere += " AND ";
                    lWhere += UserRechargePermissionTd._ISS_ID.Name + " = >>" + UserRechargePermissionTd._ISS_ID.Name;
                    lCommand.Conditions.Add(UserRechargePermissionTd._ISS_ID.Name, (Extensions.DBToDecimal(pValues[UserRechargePermissionTd._ISS_ID])));
                }

                // When given, _USRRP_SEQNBR narrows the match to one numbered permission; the same
                // value is also in the SET list above.
                if ((pValues.ContainsKey(UserRechargePermissionTd._USRRP_SEQNBR)))
                {
                    if (lWhere.Trim() != "WHERE") lWhere += " AND ";
                    lWhere += UserRechargePermissionTd._USRRP_SEQNBR.Name + " = >>" + UserRechargePermissionTd._USRRP_SEQNBR.Name;
                    lCommand.Conditions.Add(UserRechargePermissionTd._USRRP_SEQNBR.Name, (Extensions.DBToDecimal(pValues[UserRechargePermissionTd._USRRP_SEQNBR])));
                }

                // The assembled text becomes the command's condition just before execution.
                lCommand.Condition = lWhere;

                lResult.Trace("UserRechargePermission: Executando o Update");
                lCommand.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                // A failed update is reported only through the result; the caller's transaction is
                // left for the caller to end.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
    }
}
