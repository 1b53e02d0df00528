/*
 * Holds the query giving the earliest and latest SAB_DATE in SAMBALANCE; the class has no other
 * state.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
namespace CYREVIA.Mercury.Library.Class
{
    public class SamBalance
    {
        public const string CONST_ValidDates = @"SELECT MIN(SAB_DATE) AS MIN_SABDATE, MAX(SAB_DATE) AS MAX_SABDATE
                                                 FROM SAMBALANCE";
        public SamBalance() { }
    }
}
