/*
 * Checks whether a credit series id exists by counting CREDITSERIES rows, either on a new database
 * from DataBase.Instance or inside a caller's transaction. It also holds combo queries that label
 * each series as 'Série' followed by its id, in Oracle and SQL Server syntax, highest id first.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class CreditSeries
    {
        /// <summary>
        /// COUNT(1) always yields one number; any nonzero count means the series exists.
        /// </summary>
        public const string CONST_ExistsCreditSeries = @"SELECT COUNT(1) FROM CREDITSERIES WHERE CRS_ID = >>CRS_ID";

        /// <summary>
        /// Oracle concatenates with ||, while the SQL Server form needs an explicit CAST before +.
        /// </summary>
        public const string CONST_PopulateCombo_Oracle = @"SELECT CRS_ID, 'Série ' || CRS_ID AS CRS_DESC 
                                        FROM CREDITSERIES
                                        ORDER BY CRS_ID DESC";

        public const string CONST_PopulateCombo_Sql = @"SELECT CRS_ID, 'Série ' + CAST(CRS_ID AS VARCHAR) AS CRS_DESC 
                                        FROM CREDITSERIES
                                        ORDER BY CRS_ID DESC";

        public CreditSeries()
        {
        }

        public static bool ExistsCreditSeries(decimal pCRS_ID)
        {
            try
            {
                SelectCommand lSelectCommand = new SelectCommand(CONST_ExistsCreditSeries);
                lSelectCommand.Fields.Add("CRS_ID", pCRS_ID);

                return Convert.ToDecimal(lSelectCommand.ReturnScalar(DataBase.Instance.CreateDatabase())) == 0 ? false : true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Running inside the caller's transaction means rows inserted earlier in that uncommitted
        /// transaction are counted too.
        /// </summary>
        public static bool ExistsCreditSeries(decimal pCRS_ID, Transaction pTransaction)
        {
            try
            {
                SelectCommand lSelectCommand = new SelectCommand(CONST_ExistsCreditSeries);
                lSelectCommand.Fields.Add("CRS_ID", pCRS_ID);

                return Convert.ToDecimal(lSelectCommand.ReturnScalar(pTransaction)) == 0 ? false : true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
