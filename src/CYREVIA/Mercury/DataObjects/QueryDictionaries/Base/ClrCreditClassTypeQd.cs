/*
 * Holds the SQL that lists CLRCREDITCLASSTYPE ids beside a column the caller puts in place of {0};
 * no row is filtered out.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    class ClrCreditClassTypeQd
    {
        #region Queries

        public static string qLoadCombo
        {
            get
            {
                return @"SELECT 
                             CLRCCT_ID, {0}
                         FROM 
                             CLRCREDITCLASSTYPE                           
						";
            }
        }

        #endregion
    }
}
