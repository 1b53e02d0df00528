using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// User-type categories (USERTYPES.UT_TYPE) as CardsxUsersxTypes compares them. UT_TYPE holds
    /// the InsertCardType codes (ProcessRechargeInfoToUser and CardxUserType cast one to the other),
    /// so the values are taken from there.
    /// </summary>
    public static class Constants
    {
        public const decimal USERTYPE_PERSONNEL = (decimal)InsertCardType.Personnel;
        public const decimal USERTYPE_STUDENT = (decimal)InsertCardType.Student;
        public const decimal USERTYPE_ELDERLIES = (decimal)InsertCardType.Elders;
        public const decimal USERTYPE_HANDICAPPED = (decimal)InsertCardType.Handicapped;
        public const decimal USERTYPE_RECHARGEMACHINE = (decimal)InsertCardType.RechargeInfo;
        public const decimal USERTYPE_SYSTEMUSER = (decimal)InsertCardType.SystemUser;
        /// <summary>
        /// Common user with a recharge card (RECHARGEINFO like the recharge machine): InsertCardType.Comum.
        /// </summary>
        public const decimal USERTYPE_RECHARGECARD = (decimal)InsertCardType.Comum;
        /// <summary>
        /// Attendant of a handicapped user: the code InsertCardType leaves free.
        /// </summary>
        public const decimal USERTYPE_HANDICAPPED_ATTENDANT = 6;
    }
}
