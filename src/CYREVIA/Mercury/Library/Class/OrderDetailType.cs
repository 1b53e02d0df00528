/*
 * Gives access to order detail types. ListByOdId returns a single row of active order details with
 * their type description for one order id. gSQL_ListForCombo supplies SQL text that lists detail
 * types 1 and 2. The query runs on a fresh connection from DataBase.Instance and rethrows failures
 * wrapped in a new Exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class OrderDetailType : Base.Object
    {
        #region Declarations

        /// <summary>
        /// Same join as the unfiltered detail query, but the extra ODDT_STATUS = 'A' condition
        /// keeps only details stored with that status.
        /// </summary>
        private const string gQUERYORDERDETAILBYODID = @"
                                                SELECT 
                                                   ODDT_ID,
                                                   OD_ID, 
                                                   ODDT.ODT_ID, 
                                                   ODDT_ORDER_ID,
                                                   ODDT_ORDEVALUE,
                                                   ODDT_CREDITVALUE,
                                                   ODDT_STATUS,
                                                   ODDT_REGDATE,
                                                   ODDT_REGUSER,
                                                   ODT.ODT_DESC
                                                   
                                                FROM 
                                                                ORDERDETAIL ODDT
                                                   INNER JOIN   ORDERDETAILTYPE ODT    ON ODDT.ODT_ID = ODT.ODT_ID  
                                                   
                                                WHERE 
                                                        OD_ID = >>OD_ID 
                                                   AND  ODDT_STATUS = 'A' ";


        #endregion

        #region CRUD

        /// <summary>
        /// Returns a DataRow rather than a table, obtained through ReturnDataRow on the
        /// status-filtered query.
        /// </summary>
        public System.Data.DataRow ListByOdId(decimal pOdId)
        {
            try
            {
                var _Connection = DataBase.Instance.CreateDatabase();
                var _BaseCommand = new SelectCommand(gQUERYORDERDETAILBYODID);
                _BaseCommand.Fields.Add("OD_ID", pOdId);
                return _BaseCommand.ReturnDataRow(_Connection);
            }
            catch (Exception eException)
            {
                // Wraps the failure and keeps the cause as InnerException, so callers see a plain
                // Exception type.
                throw new Exception("Erro ao retornar registro da tabela ORDERDETAIL", eException);
            }
        }
        #endregion

        #region SQL Commands

        /// <summary>
        /// Static, so it can be read without an instance. It returns query text, not data, leaving
        /// the caller to run it. The IN (1,2) filter keeps type 3 out of the list.
        /// </summary>
        public static string gSQL_ListForCombo
        {
            get
            {
                return @"
                         SELECT 
                            ODTP.ODT_ID, ODTP.ODT_DESC, ODTP.ODT_TYPE 
                         FROM 
                            ORDERDETAILTYPE ODTP
                         WHERE
                            ODTP.ODT_ID IN (1,2)
                        ";
            }
        }

        #endregion
    }
}
