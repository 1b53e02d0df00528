/*
 * Runs the card-owner name query in two ways: a paged form that copies each filter field into a
 * SelectCommand and returns one page, and an unpaged form that passes the whole filter to a
 * SqlQuery. Both return the data or a wrapped exception in an OperationResult instead of throwing.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;

using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Cards
    {
        public static OperationResult GetCardOwner(ConnectionInfo pConnInfo, DataFieldCollection pParameters, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                string lCommand = QueryDictionaries.CardQd.qGetNameUsersByCard;

                SelectCommand lSelectCommand = new SelectCommand(lCommand);

                // Each key's DBType byte is cast to ItemType, which keeps the kind because the
                // DataFieldType constants are built from ItemType values. A null pParameters
                // throws here and comes back through the catch.
                foreach (DataField lDataField in pParameters.Keys)
                {
                    lSelectCommand.Fields.Add(lDataField.Name, pParameters[lDataField], (CYREVIA.Framework.DataBase.ItemType)lDataField.DBType);
                }

               // pPage and pRowCount go straight to ReturnData, which does the paging.
               lReturn.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        public static OperationResult GetCardOwner(ConnectionInfo pConnInfo, DataFieldCollection pParameters)
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

                SqlQuery lSqlQuery = new SqlQuery(lDataBase, QueryDictionaries.CardQd.qGetNameUsersByCard);
                
                // Unlike the paged overload, the collection is added in one call, with no
                // per-field type given here.
                lSqlQuery.AddParameter(pParameters);
                
                lReturn.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }


    }
}
