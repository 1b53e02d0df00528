/*
 * Reads order data by order id, both paged: List returns the card order rows of one order, and
 * GetRequesteInformation returns the request information for it. Each method takes only the OD_ID
 * entry from the value collection, converts it to decimal and binds it under OD_ID's column name.
 * It then runs its stored query on a new database object, and any error is stored as
 * OperationException.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;

using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class CardOrderMt
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pOrderMtValues, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                string lQuery = CardOrderMtQd.qCardOrderMtListByOrderMt;
                FieldList lFieldList = new FieldList();
                // Other entries of pOrderMtValues are ignored. The stored query must contain a
                // marker with the same name as OrderMtTd._OD_ID.
                lFieldList.Add(
                    OrderMtTd._OD_ID.Name,
                    pOrderMtValues[OrderMtTd._OD_ID].DBToDecimal());

                SelectCommand lCommand = new SelectCommand(lQuery);
                lCommand.Fields.AddRange(lFieldList);
                       
                // pPage and pRowCount go to ReturnData unchanged to choose the page and its size.
                lReturn.ReturnObject = lCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }

        public static OperationResult GetRequesteInformation(ConnectionInfo pConnInfo, DataFieldCollection pOrderMtValues, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                string lQuery = CardOrderMtQd.qRequestInformation;
                FieldList lFieldList = new FieldList();
                // Same binding as List; only the query text differs.
                lFieldList.Add(
                    OrderMtTd._OD_ID.Name,
                    pOrderMtValues[OrderMtTd._OD_ID].DBToDecimal());

                SelectCommand lCommand = new SelectCommand(lQuery);
                lCommand.Fields.AddRange(lFieldList);

                lReturn.ReturnObject = lCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }
            return lReturn;
        }


    }
}
