/*
 * Inserts rows that link a user to a user type into the UserXUserTypes table. Insert takes the
 * USRUT_SEQNBR value from the caller or from DataBaseSequence.GetNext, adds it to pValues,
 * validates, and executes on the given transaction. The number is returned in ReturnObject, and
 * failures are recorded in OperationException rather than thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.DataObjects
{
    public static class UserXUserTypesDo
    {
        /// <summary>
        /// All the required checks run even if type conversion fails, so one call can record
        /// several errors.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(UserXUserTypesTd._USR_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(UserXUserTypesTd._UT_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(UserXUserTypesTd._USRUT_SEQNBR, pValues, pResult);
            GenericDataObject.ValidateRequired(UserXUserTypesTd._USRUT_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(UserXUserTypesTd._USRUT_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserXUserTypesTd._USRUT_REGUSER, pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            return Insert(pValues, pTransaction, pConnInfo, 0);
        }

        /// <summary>
        /// The caller owns the transaction; this method neither creates, commits nor rolls it back.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo, decimal pSeqUsersxUserTypes)
        {
            decimal USRUT_SEQNBR;
            InsertCommand command;
            OperationResult result = new OperationResult(UserXUserTypesTd.TableName, "UserXUserTypes");
            List<DBItem> param = new List<DBItem>();

            try
            {
                command = new InsertCommand(UserXUserTypesTd.TableName);
                param.Add(new DBItem(UserXUserTypesTd._USR_ID.Name, pValues[UserXUserTypesTd._USR_ID]));
                result.Trace("UserXUserTypesDo: Pegando NextValue para USRUT_SEQNBR");
                // A value of 0 reads the next number, with the user id passed as a parameter.
                if (pSeqUsersxUserTypes == 0) USRUT_SEQNBR = DataBaseSequence.GetNext(UserXUserTypesTd.TableName, UserXUserTypesTd._USRUT_SEQNBR.Name, pConnInfo, param);
                else USRUT_SEQNBR = pSeqUsersxUserTypes;
                // ReturnObject is set before validation, so a failed result still carries the
                // number that was chosen.
                result.ReturnObject = USRUT_SEQNBR;
                pValues.Add(UserXUserTypesTd._USRUT_SEQNBR, USRUT_SEQNBR);
                ValidateInsert(pValues, result);
                if (!result.IsValid) return result;
                result.Trace("UserXUserTypesDo: Adicionando campos ao objeto de insert");
                foreach (DataField key in pValues.Keys)
                {
                    // Unlike the telephone inserts, no DBType is passed for each field.
                    command.Fields.Add(key.Name, pValues[key]);
                }
                result.Trace("UserXUserTypesDo: Executando o Insert");
                command.Execute(pTransaction);
            }
            catch (Exception ex)
            {

                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
    }
}
