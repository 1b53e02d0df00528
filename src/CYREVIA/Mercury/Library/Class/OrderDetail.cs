/*
 * Reads order detail rows for one order id from the database and returns them in two shapes.
 * ListByOdId returns the raw detail rows joined to their type description as a DataTable.
 * ListDataByOdId returns one summary line per detail, with a code and value taken from a different
 * source table for each detail type, passed through the page and page-size arguments. Both open a
 * fresh connection from DataBase.Instance per call, and both rethrow any failure wrapped in a new
 * Exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Holds no instance state, so each call builds its own command and connection and calls do not
    /// depend on one another.
    /// </summary>
    public sealed class OrderDetail : Base.Object
    {
        #region Declarations 

        /// <summary>
        /// The INNER JOIN to ORDERDETAILTYPE drops any detail whose ODT_ID has no matching type
        /// row, and no status filter is applied, so every detail of the order is returned whatever
        /// its ODDT_STATUS.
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
                                                        OD_ID = >>OD_ID ";

        /// <summary>
        /// Three UNION ALL branches each keep one detail type and must return the same three
        /// columns in the same order. Type 1 takes the code and provider match from RECHARGEORDERMT
        /// and sums its RECHARGEORDERDT amounts. Type 2 takes code and value from CARDORDERMT. Type
        /// 3 reads ODDT_ORDER_ID and ODDT_ORDEVALUE straight from the detail. Details of any other
        /// type produce no row, and a type 1 order with no RECHARGEORDERDT rows gets a NULL value
        /// from SUM.
        /// </summary>
        private const string gListAllOrderTypesByOdId = @"
                                                        SELECT
                                                           ROM.ROM_RECEIPTNBR AS ORDER_CODE,
                                                           ODT.ODT_DESC,
                                                           (SELECT SUM (ROD_AMOUNT) FROM RECHARGEORDERDT ROD WHERE ROM.ROM_TRANID = ROD.ROM_TRANID) AS ORDER_VALUE
                                                        FROM
                                                           ORDERMT OD INNER JOIN ORDERDETAIL ODD ON OD.OD_ID = ODD.OD_ID
                                                           INNER JOIN ORDERDETAILTYPE ODT ON ODD.ODT_ID = ODT.ODT_ID AND ODT.ODT_ID = 1
                                                           INNER JOIN RECHARGEORDERMT ROM ON ODD.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID
                                                        WHERE
                                                          OD.OD_ID = >>OD_ID
                                                          
                                                        UNION ALL 

                                                        SELECT
                                                           COM.COM_ID AS ORDER_CODE,
                                                           ODT.ODT_DESC,
                                                           COM.COM_VALUE AS ORDER_VALUE
                                                        FROM
                                                           ORDERMT OD INNER JOIN ORDERDETAIL ODD ON OD.OD_ID = ODD.OD_ID
                                                           INNER JOIN ORDERDETAILTYPE ODT ON ODD.ODT_ID = ODT.ODT_ID AND ODT.ODT_ID = 2
                                                           INNER JOIN CARDORDERMT COM ON ODD.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID
                                                        WHERE
                                                          OD.OD_ID = >>OD_ID  

                                                        UNION ALL 
                                                          
                                                        SELECT
                                                           ODD.ODDT_ORDER_ID AS ORDER_CODE,
                                                           ODT.ODT_DESC,
                                                           ODD.ODDT_ORDEVALUE AS ORDER_VALUE
                                                        FROM
                                                           ORDERMT OD INNER JOIN ORDERDETAIL ODD ON OD.OD_ID = ODD.OD_ID
                                                           INNER JOIN ORDERDETAILTYPE ODT ON ODD.ODT_ID = ODT.ODT_ID AND ODT.ODT_ID = 3
                                                        WHERE
                                                          OD.OD_ID = >>OD_ID
                                                         ";


        #endregion

        #region CRUD 

        /// <summary>
        /// Returns the full result of the first query as a DataTable, one row per matching detail.
        /// </summary>
        public System.Data.DataTable ListByOdId(decimal pOdId)
        {
            try
            {
                var _Connection = DataBase.Instance.CreateDatabase();
                var _BaseCommand = new SelectCommand(gQUERYORDERDETAILBYODID);
                // The field name matches the >>OD_ID marker in the query text, and the same order
                // id value goes with it.
                _BaseCommand.Fields.Add("OD_ID", pOdId);

                return _BaseCommand.ReturnData(_Connection);
            }
            catch (Exception eException)
            {
                // The original error is kept as the inner exception, so callers catch a plain
                // Exception and must look at InnerException for the cause.
                throw new Exception("Erro ao retornar registro da tabela ORDERDETAIL", eException);
            }
        }
        #endregion

        #region LIST

        /// <summary>
        /// Unlike ListByOdId, this uses the three-branch union query and returns the framework's
        /// Data type instead of a DataTable.
        /// </summary>
        public Data ListDataByOdId(decimal pOdId, int pPage, int pNumberOfRegisters)
        {
            Data _Data = null;
            try
            {
                var _BaseCommand = new SelectCommand(gListAllOrderTypesByOdId);
                // The union query repeats >>OD_ID in all three branches, while this single field
                // entry is added under that one name.
                _BaseCommand.Fields.Add("OD_ID", pOdId);
                // The page number and page size go to ReturnData unchanged; this method does not
                // check or adjust them.
                _Data = _BaseCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);
            }
            catch (Exception eException)
            {
                throw new Exception("Erro ao retornar registros da tabela ORDERDETAIL", eException);
            }

            return _Data;
        }
        #endregion
    }
}
