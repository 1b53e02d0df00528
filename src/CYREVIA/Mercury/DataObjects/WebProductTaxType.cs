/*
 * Lists web product tax types and defines their numeric codes. List runs qList on a new database
 * instance and returns the rows as a DataTable in ReturnObject, with any exception stored in
 * OperationException.
 */
using System;
using System.Collections.Generic;
using APBFD = CYREVIA.Framework.DataBase;
using APBM = CYREVIA.Framework.Math;

namespace CYREVIA.Mercury.DataObjects
{
    public class WebProductTaxType
    {
        /// <summary>
        /// The explicit values keep the codes fixed at 1 and 2 even if the members are reordered.
        /// </summary>
        public enum Type
        {
            TaxaPorValor = 1,
            TaxaPorPorcentagem = 2
        }

        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            APBFD.DataBase db;
            APBFD.SqlQuery query;
            OperationResult returnValue = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                query = new APBFD.SqlQuery(db, QueryDictionaries.WebProductTaxTypeQd.qList);

                returnValue.ReturnObject = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }
    }
}
