using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// User-type categories (USERTYPES.UT_TYPE) as CardxUserType compares them; the same codes as
    /// InsertCardType and Constants.USERTYPE_*.
    /// </summary>
    public enum EnumUsers : int
    {
        PERSONNEL = (int)InsertCardType.Personnel,
        STUDENTS = (int)InsertCardType.Student,
        ELDERLIES = (int)InsertCardType.Elders,
        HANDICAPPED = (int)InsertCardType.Handicapped,
        /// <summary>
        /// Integrated recharge user (RECHARGEINFO).
        /// </summary>
        INTEGRATED = (int)InsertCardType.RechargeInfo,
        SYSTEM = (int)InsertCardType.SystemUser,
        /// <summary>
        /// Recharge user of a student list (RECHARGEINFO), as Constants.USERTYPE_RECHARGECARD.
        /// </summary>
        STUDENTLIST = (int)InsertCardType.Comum
    }
}
